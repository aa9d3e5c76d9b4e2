/*
 * Serializable request holding a social-network ID and a player ID the sender already knows.
 */
using System;

namespace ColorGlassesCommon
{
	[Serializable]
	public class CRequestDataBySocial
	{
		public SSocialID m_SocialID;
		public long      m_AlreadyKnownPlayerID;

		public override string ToString()
		{
			return string.Format("socid {0}, plid {1}", m_SocialID, m_AlreadyKnownPlayerID);
		}
	}
}
