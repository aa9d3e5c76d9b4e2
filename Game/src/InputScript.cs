/*
 * Owns a mouse tracker with rectangle selection off and answers its callbacks. Presses are always
 * consumed and clicks never are, so each click goes to a scene ray cast and on to the polygon it
 * hits.
 */
using UnityEngine;

public class InputScript : MonoBehaviour, IMouseTrackerOwner
{
	private CMouseTracker m_MouseTracker;

	#region IMouseTrackerOwner
	public bool OnLMBPress(Vector3 in_Position)
	{
		return true;
	}

	public bool OnLMBClick(Vector3 in_Position, bool in_bDblClick)
	{
		return false;
	}

	public void OnSelectRect(Rect in_SelectRect)
	{
	}

	public void OnLMBWorldClick(RaycastHit in_Hit, bool in_bDblClick)
	{
		// Hits without a VoronoiPoligonScript are ignored; the hit point goes to OnPush in screen
		// coordinates.
		VoronoiPoligonScript vpHit = in_Hit.collider.gameObject.GetComponent<VoronoiPoligonScript>();
		if (vpHit == null)
			return;

		Vector3 vScreenPos = camera.WorldToScreenPoint(in_Hit.point);
		vpHit.OnPush(vScreenPos);
	}

	public int GetLayerMaskForFirstClick()
	{
		return -1;
	}

	public float GetSphereCastRadius()
	{
		return 0.01f;
	}

	public MonoBehaviour GetComponent()
	{
		return this;
	}

	public float GetMultiClickInterval()
	{
		return 0.1f;
	}

	public IGameGUI GetGameGUI()
	{
		return MainMenuScript.Instance();
	}
	#endregion

	#region Unity
	void Start()
	{
		m_MouseTracker = new CMouseTracker(this)
		{
			RectSelection = false,
		};
	}

	void Update()
	{
		if (m_MouseTracker != null)
			m_MouseTracker.Update();
	}
	#endregion


}
