using System;
using System.Collections;
using ColorGlassesCommon;
using UnityEngine;

/// <summary>
/// Talks to the game server: each request is posted as the Base64 of its serialized object, and the
/// answer text goes back to the caller with whether it failed. It signs the player in when the
/// social identity is known, uploads the player's saves and the level results.
/// </summary>
public class ServerConnectorScript : MonoBehaviour
{
	public EServerType m_ServerType;
	public string m_LiveServerPath;
	public string m_TestServerPath;

	public string m_PlayerDataAshx = "RequestPlayerData.ashx";
	public string m_PlayerSaveAshx = "SavePlayerData.ashx";
	public string m_LevelResultAshx = "LevelResult.ashx";

	private static ServerConnectorScript m_Instance;

	public static ServerConnectorScript Instance
	{
		get { return m_Instance; }
	}

	public static ServerConnectorScript GetInstance()
	{
		return m_Instance;
	}

	void Awake()
	{
		m_Instance = this;
	}

	void Start()
	{
		// The identity may have been set before this Start, or it comes later through the event.
		SocialBaseScript social = SocialBaseScript.GetInstance();
		social.OnSocialUserDefined += (sender, args) => RequestPlayerData(args.SocialID);
		if (social.GetPlayerSocialId().m_SocialType != ESocialType.None)
			RequestPlayerData(social.GetPlayerSocialId());
	}

	public void SendRequest<T>(T in_Request, string in_Ashx, Action<string, bool> in_OnAnswer)
	{
		AdvWWWForm form = new AdvWWWForm();
		form.AddField("Request", ObjectSerializator.SaveToBase64String(in_Request));
		Post(in_Ashx, form, in_OnAnswer);
	}

	public void SendFullPlayerSave(CFullPlayerSave in_Save, uint in_PackNumber)
	{
		SendRequest(in_Save, m_PlayerSaveAshx, (answer, isError) => GameSaver.Instance.OnFullPlayerSaveResponse(in_PackNumber, !isError));
	}

	public void SendLevelResult(CFullLevelResult in_Result)
	{
		AdvWWWForm form = new AdvWWWForm();
		in_Result.SaveToAdvWWWForm(form);
		Post(m_LevelResultAshx, form, null);
	}

	/// <summary>
	/// The server answers with the player's save, which gives a new player an ID.
	/// </summary>
	private void RequestPlayerData(SSocialID in_SocialID)
	{
		CRequestDataBySocial request = new CRequestDataBySocial
		{
			m_SocialID = in_SocialID,
			m_AlreadyKnownPlayerID = GameSaver.Instance.GetPlayerID(),
		};
		SendRequest(request, m_PlayerDataAshx, (answer, isError) =>
		{
			if (!isError)
				GameSaver.Instance.OnNewSaveFromServer(ObjectSerializator.LoadFromBase64String<CFullPlayerSave>(answer));
		});
	}

	private string GetServerPath()
	{
		string path = m_ServerType == EServerType.live ? m_LiveServerPath : m_TestServerPath;
		return BundleInfo.ApplyVersioningInfo(path);
	}

	private void Post(string in_Ashx, AdvWWWForm in_Form, Action<string, bool> in_OnAnswer)
	{
		StartCoroutine(PostSR(GetServerPath() + in_Ashx, in_Form, in_OnAnswer));
	}

	private IEnumerator PostSR(string in_Url, AdvWWWForm in_Form, Action<string, bool> in_OnAnswer)
	{
		WWW www = new WWW(in_Url, in_Form.Form);
		while (!www.isDone)
			yield return null;

		bool isError = www.error != null;
		if (isError)
			Debug.LogWarning(in_Url + ": " + www.error);
		if (in_OnAnswer != null)
			in_OnAnswer(isError ? www.error : www.text, isError);
	}
}
