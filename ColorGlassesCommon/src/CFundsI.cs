using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ColorGlassesCommon
{
    /// <summary>
    /// A set of funds, one entry per fund ID. A fund without an entry counts as 0.
    /// </summary>
    [Serializable]
    public class CFundsI
    {
        public List<CFundI> m_FundList = new List<CFundI>();

        public CFundsI()
        {
        }

        /// <summary>
        /// Holds a copy of the fund, so changing this set leaves the given fund as it was.
        /// </summary>
        public CFundsI(CFundI in_Fund)
        {
            m_FundList.Add(new CFundI(in_Fund.m_ID, in_Fund.Count));
        }

        public CFundsI(string in_Name, int in_Count)
        {
            m_FundList.Add(new CFundI(in_Name, in_Count));
        }

        /// <summary>
        /// Null when the set has no entry for the ID.
        /// </summary>
        public CFundI GetFund(long in_ID)
        {
            return m_FundList.Find(f => f.m_ID == in_ID);
        }

        /// <summary>
        /// True when the set has no entries at all; entries with a count of 0 still count.
        /// </summary>
        public bool IsEmpty()
        {
            return m_FundList.Count == 0;
        }

        /// <summary>
        /// True when this set holds at least the needed amount of every fund in in_Need.
        /// out_NotEnough gets what is missing, fund by fund (empty when nothing is), e.g. having 30
        /// Diamonds and needing 100 gives Diamonds:70. in_Unused is always passed false by the
        /// callers and changes nothing here.
        /// </summary>
        public bool IsInclude(CFundsI in_Need, out CFundsI out_NotEnough, bool in_Unused)
        {
            // Summed first, so a fund listed twice in in_Need is needed in its total amount.
            CFundsI totalNeed = new CFundsI();
            totalNeed.Change(in_Need, true);
            out_NotEnough = new CFundsI();
            foreach (CFundI need in totalNeed.m_FundList)
            {
                CFundI have = GetFund(need.m_ID);
                int haveCount = have != null ? have.Count : 0;
                if (haveCount < need.Count)
                {
                    out_NotEnough.Change(new CFundsI(new CFundI(need.m_ID, need.Count - haveCount)), true);
                }
            }
            return out_NotEnough.IsEmpty();
        }

        /// <summary>
        /// Adds (or with in_bAdd false subtracts) each fund of in_Delta, creating entries for
        /// funds this set doesn't hold yet. Nothing stops a count from going below 0; callers
        /// check IsInclude first.
        /// </summary>
        public void Change(CFundsI in_Delta, bool in_bAdd)
        {
            foreach (CFundI delta in in_Delta.m_FundList)
            {
                CFundI fund = GetFund(delta.m_ID);
                if (fund == null)
                {
                    fund = new CFundI(delta.m_ID, 0);
                    m_FundList.Add(fund);
                }
                fund.AddCount(in_bAdd ? delta.Count : -delta.Count);
            }
        }

        public void Clear()
        {
            m_FundList.Clear();
        }

        /// <summary>
        /// The deserializer does not run constructors, so a save without the list still gets one.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext in_Context)
        {
            if (m_FundList == null)
                m_FundList = new List<CFundI>();
        }

        public override string ToString()
        {
            return "[" + string.Join(", ", m_FundList) + "]";
        }
    }
}
