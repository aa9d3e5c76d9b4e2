using System;
using System.Collections.Generic;
using ColorGlassesCommon;
using UnityEngine;

/// <summary>
/// Holds the signed-in social identity. Setting a user parameter, such as the device GUID, signs in
/// under that network and tells the listeners, the server connector among them.
/// </summary>
public class SocialBaseScript : MonoBehaviour
{
	/// <summary>
	/// Complex IDs ("Type:ID") of the authors, who may open the console on the live server.
	/// </summary>
	public List<string> m_AuthorIds = new List<string>();

	public event EventHandler<CSocialUserDefinedEventArgs> OnSocialUserDefined;

	private static SocialBaseScript m_Instance;
	private SSocialID m_PlayerSocialId = new SSocialID(ESocialType.None, string.Empty);

	public static SocialBaseScript GetInstance()
	{
		return m_Instance;
	}

	void Awake()
	{
		m_Instance = this;
	}

	public SSocialID GetPlayerSocialId()
	{
		return m_PlayerSocialId;
	}

	public bool IsAuthorLogged()
	{
		return m_AuthorIds.Contains(m_PlayerSocialId.GetComplexID());
	}

	public void RemoveSocial(SSocialID in_SocialID)
	{
		if (m_PlayerSocialId == in_SocialID)
			m_PlayerSocialId = new SSocialID(ESocialType.None, string.Empty);
	}

	/// <summary>
	/// The parameter name is the network's ESocialType name, e.g. "Guid".
	/// </summary>
	public void SetUserParam(string in_ParamName, string in_Value)
	{
		m_PlayerSocialId = new SSocialID(SSocialID.stringToSocialType(in_ParamName), in_Value);
		if (OnSocialUserDefined != null)
			OnSocialUserDefined(this, new CSocialUserDefinedEventArgs(m_PlayerSocialId));
	}
}
