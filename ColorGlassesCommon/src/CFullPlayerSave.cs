/*
 * Serializable snapshot of one player's save: player ID, funds, saved levels and owned Things,
 * with a one-line text summary of their counts.
 */
using System;
using System.Collections.Generic;

namespace ColorGlassesCommon
{
    [Serializable]
    public class CFullPlayerSave
    {
        /// <summary>
        /// Stays -1 until a player ID is assigned.
        /// </summary>
        public long                 m_PlayerID = -1;
        public CFreshedFunds        m_FreshedFunds = new CFreshedFunds();
        public List<CLevelSave>     m_lstLevels = new List<CLevelSave>();
        public List<Thing>          m_Things = new List<Thing>();

        public override string ToString()
        {
            return string.Format("plid {0}, {1}, saved levels {2}, Things {3}", m_PlayerID, m_FreshedFunds.ToString(), m_lstLevels.Count,m_Things.Count);
        }
    }
}
