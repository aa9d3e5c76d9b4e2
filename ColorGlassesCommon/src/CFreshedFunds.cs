using System;
using System.Runtime.Serialization;

namespace ColorGlassesCommon
{
    /// <summary>
    /// Funds plus the time of their last change. Device and server each keep a copy, and the copy
    /// changed last wins when they meet.
    /// </summary>
    [Serializable]
    public class CFreshedFunds
    {
        public CFundsI m_Funds = new CFundsI();
        /// <summary>
        /// UTC; MinValue for funds never changed, so any changed copy is newer.
        /// </summary>
        public DateTime m_FundFreshDate = DateTime.MinValue;

        /// <summary>
        /// Takes a copy of in_Funds when it was changed later than this one and returns true;
        /// an older or equally old copy changes nothing and returns false.
        /// </summary>
        public bool Fresh(CFreshedFunds in_Funds)
        {
            if (in_Funds == null || in_Funds.m_FundFreshDate <= m_FundFreshDate)
                return false;

            CFundsI funds = new CFundsI();
            if (in_Funds.m_Funds != null)
                funds.Change(in_Funds.m_Funds, true);
            m_Funds = funds;
            m_FundFreshDate = in_Funds.m_FundFreshDate;
            return true;
        }

        /// <summary>
        /// Applies the change and stamps it with the current time, so this copy wins the next
        /// Fresh against an unchanged one.
        /// </summary>
        public void Change(CFundsI in_Delta, bool in_bAdd)
        {
            m_Funds.Change(in_Delta, in_bAdd);
            m_FundFreshDate = DateTime.UtcNow;
        }

        /// <summary>
        /// The deserializer does not run constructors or field initializers, so a save without
        /// funds still gets an empty set.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext in_Context)
        {
            if (m_Funds == null)
                m_Funds = new CFundsI();
        }

        public override string ToString()
        {
            return string.Format("funds {0} at {1:u}", m_Funds, m_FundFreshDate);
        }
    }
}
