using ColorGlassesCommon;
using UnityEngine;

// Класс предназначен для обработки друга.
// Он хранит всю информацию мз перечня social данных (аватар, социальный id) в пользовательских профайлах.
public class FriendData
{
	public SSocialID m_SocialID;
	public readonly string m_sHumanName;
	public CAvatarPic m_AvatarPic;

	/// <summary>
	/// The avatar is loaded lazily from imgPath.
	/// </summary>
	public FriendData(SSocialID in_SocialID, string humanName, string imgPath)
	{
		m_SocialID = in_SocialID;
		m_sHumanName = humanName;
		m_AvatarPic = new CAvatarPic (imgPath);
	}
	
	/// <summary>
	/// Uses a texture that is already loaded. The empty path means nothing is ever downloaded.
	/// </summary>
	public FriendData(SSocialID in_SocialID, string in_sName, Texture2D texture)
	{
		m_SocialID = in_SocialID;
		this.m_sHumanName = in_sName;
		m_AvatarPic = new CAvatarPic (texture);
	}

	public override string ToString()
	{
		// Social ID, name and avatar, joined by commas.
		return m_SocialID + "," + m_sHumanName + "," + m_AvatarPic;
	}
}
