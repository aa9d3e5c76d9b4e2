/*
 * Lets the player see and edit the GUID from GuidAuthorization while the options panel is open.
 * OnEnable loads the current value into the input. OnDisable sends the edited text to ChangeGuid
 * only if it differs from the loaded value. In the web player the GUID frame is hidden.
 */
using UnityEngine;

public class PanelOptionsScript : MonoBehaviour {
	public UILabel m_GuidEdit; 
    public GameObject m_GuidFrame;
	
	string m_GuidValue;
	
	// Use this for initialization
	void Awake () {
	    if ( Application.isWebPlayer )
        {
            if ( m_GuidFrame != null )
            {
                if ( m_GuidFrame.gameObject.activeSelf )
                {
                    m_GuidFrame.gameObject.SetActive(false);
                }
            }
        }
	}
	void Start () {
	
	}
	
	private void OnDisable()
	{
		// Nothing is sent when no GUID was loaded or the loaded one is blank. The edited label
		// text is compared with the value loaded in OnEnable.
		if ( !StringIsNullOrWhiteSpace( m_GuidValue ) && m_GuidValue != m_GuidEdit.text )
		{
			GuidAuthorization.Instance.ChangeGuid( m_GuidEdit.text );
		}
	}
	
	private void OnEnable()
	{
		if ( GuidAuthorization.Instance != null )
		{
			m_GuidValue = GuidAuthorization.Instance.Guid;
			m_GuidEdit.GetComponent<UIInput>().value = m_GuidValue;
		}
	}
	
	static bool StringIsNullOrWhiteSpace(string value)
	{
		// Treats null, empty or spaces-only strings as blank; for example, "  " counts as blank.
		return string.IsNullOrEmpty(value) || value.Trim().Length == 0;
	}
}
