/*
 * Event arguments carrying one social ID, fixed in the constructor.
 */
using System;
using ColorGlassesCommon;

public class CSocialUserDefinedEventArgs : EventArgs
{
	private readonly SSocialID m_SocialID;
	public CSocialUserDefinedEventArgs(SSocialID in_SocialID)
	{
		this.m_SocialID = in_SocialID;
	}

	public SSocialID SocialID
	{
		get { return m_SocialID; }
	}
}
