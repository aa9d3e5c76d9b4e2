using UnityEngine;

/// <summary>
/// The form that the server connector posts; WWWForm itself is sealed.
/// </summary>
public class AdvWWWForm
{
	private readonly WWWForm m_Form = new WWWForm();

	public WWWForm Form
	{
		get { return m_Form; }
	}

	public void AddField(string in_Name, string in_Value)
	{
		m_Form.AddField(in_Name, in_Value);
	}
}
