/*
 * Loads an avatar image from a path lazily, advanced by polling. The first GetTexture or
 * IsPicReady call starts the WWW request. A later call after it finishes takes the texture and
 * drops the request. An empty path counts as ready, with a null texture.
 */
using System;
using UnityEngine;

public class CAvatarPic
{
	public readonly string m_sImgPath;
	Texture2D m_Tex;
	WWW m_www;
	
	public CAvatarPic(string in_sImgPath)
	{
		this.m_sImgPath = in_sImgPath;
		this.m_Tex = null;
		this.m_www = null;
	}

	public CAvatarPic(Texture2D texture)
	{
		m_sImgPath = string.Empty;
		m_Tex = texture;
		m_www = null;
	}

	private static bool IsImgValid (string in_sImg)
	{
		return !String.IsNullOrEmpty (in_sImg);
	}
	
	public override string ToString ()
	{
		return string.Format("img: {0}, tex {1}, www {2}", m_sImgPath, m_Tex, m_www);
	}


	public Texture2D GetTexture()
	{
		StartLoadPic ();
		return m_Tex;
	}
	
	public void StartLoadPic()
	{
		if (m_Tex == null && IsImgValid (m_sImgPath))
		{
			if (m_www == null)
			{
				m_www = new WWW (m_sImgPath);
			}
			else if(m_www.isDone)
			{
				m_Tex = m_www.texture;
				m_www = null;
			}
		}
	}

	public bool IsPicReady()
	{
		StartLoadPic ();
		return m_Tex != null || !IsImgValid(m_sImgPath);
	}
}
