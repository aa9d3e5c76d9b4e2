using System;

namespace ColorGlassesCommon
{
    /// <summary>
    /// One change of a player's fund, sent to the server's log.
    /// </summary>
    [Serializable]
    public class FundChangedLogMessage
    {
        public readonly long          m_PlayerID;
        public readonly long          m_FundID;
        /// <summary>
        /// Signed: negative when the fund was spent.
        /// </summary>
        public readonly int           m_Diff;
        /// <summary>
        /// The fund's balance after the change.
        /// </summary>
        public readonly int           m_Balance;
        public readonly FundModReason m_Reason;
        public readonly string        m_Details;

        public FundChangedLogMessage(long in_PlayerID, long in_FundID, int in_Diff, int in_Balance, FundModReason in_Reason, string in_Details)
        {
            m_PlayerID = in_PlayerID;
            m_FundID = in_FundID;
            m_Diff = in_Diff;
            m_Balance = in_Balance;
            m_Reason = in_Reason;
            m_Details = in_Details;
        }
    }
}
