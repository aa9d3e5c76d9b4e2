using System;
using GalneLor;

namespace ColorGlassesCommon
{
    /// <summary>
    /// What a level asks of the player, with its parameters. m_sParam holds text: the objects to
    /// collect as "Prefab:count,Prefab:count" for CollectObjects, the shop name for Shop.
    /// m_iParams holds numbers: Key is the colour index (ClearFromColor, CollectColorCells) or the
    /// smallest group size (Chain), Value the count to reach (CollectColorCells, Chain).
    /// </summary>
    [Serializable]
    public class CGameGoal
    {
        public EGameGoal      m_Goal;
        public string         m_sParam;
        public Pair<int, int> m_iParams;

        public CGameGoal(EGameGoal in_Goal)
            : this(in_Goal, string.Empty)
        {
        }

        public CGameGoal(EGameGoal in_Goal, string in_sParam)
        {
            m_Goal = in_Goal;
            m_sParam = in_sParam;
        }

        /// <summary>
        /// A goal with one number, such as the score step of a GetStar level. It goes to
        /// m_iParams.Key, where the one-number goals (ClearFromColor's colour) are read; Value is 0.
        /// </summary>
        public CGameGoal(EGameGoal in_Goal, int in_iParam)
            : this(in_Goal, string.Empty)
        {
            m_iParams = new Pair<int, int>(in_iParam, 0);
        }

        public bool Equals(CGameGoal other)
        {
            if (ReferenceEquals(null, other)) return false;
            return m_Goal == other.m_Goal
                && string.Equals(m_sParam, other.m_sParam)
                && m_iParams.Key == other.m_iParams.Key
                && m_iParams.Value == other.m_iParams.Value;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as CGameGoal);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int hash = (int)m_Goal;
                hash = hash * 397 ^ (m_sParam != null ? m_sParam.GetHashCode() : 0);
                hash = hash * 397 ^ m_iParams.Key;
                return hash * 397 ^ m_iParams.Value;
            }
        }

        public override string ToString()
        {
            return string.Format("{0}({1};{2},{3})", m_Goal, m_sParam, m_iParams.Key, m_iParams.Value);
        }
    }
}
