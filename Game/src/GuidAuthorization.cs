/*
 * Keeps a per-device GUID identity in local storage and registers it with the social base as a
 * user parameter. Start loads the stored GUID, or makes a new one if none is saved. ChangeGuid
 * clears scores and removes the old social entry before storing and registering the new value.
 */
using ColorGlassesCommon;
using System;
using UnityEngine;

public class GuidAuthorization : MonoBehaviour
{
	public static GuidAuthorization Instance { get; private set; }

	readonly ESocialType m_SocialType = ESocialType.Guid; // Идентификатор соц. сети под которым осуществляется вход на сервер.
	private string m_Guid;

	public string Guid { get { return m_Guid; } }

	public bool ChangeGuid(string value)
	{
		try
		{
			// Used only as a format check; an invalid string returns false with nothing changed.
			new System.Guid(value);
		}
		catch (Exception)
		{
			return false;
		}
		GameLogicScript.Instance.ClearAllScore();
		// Must run before m_Guid is replaced, since the social ID it removes is built from the
		// current value.
		RemoveGuidInfo();
		m_Guid = value;
		SaveGuid();
		OnGuidChanged();
		return true;
	}

	void SaveGuid()
	{
		CLocalSaver.SetString("GUID", m_Guid);
	}

	void RemoveGuidInfo()
	{
		SocialBaseScript.GetInstance().RemoveSocial(new SSocialID(m_SocialType, m_Guid));
	}

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		m_Guid = CLocalSaver.GetString("GUID");

		if (string.IsNullOrEmpty(m_Guid))
		{
			m_Guid = System.Guid.NewGuid().ToString();
			SaveGuid();
		}

		if (!string.IsNullOrEmpty(m_Guid))
		{
			OnGuidChanged();
		}
	}

	private void OnGuidChanged()
	{
		SocialBaseScript.GetInstance().SetUserParam(m_SocialType.ToString(), m_Guid);
	}
}
