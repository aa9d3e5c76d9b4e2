using System;

namespace ColorGlassesCommon
{
    /// <summary>
    /// A player's best result on one level: the best score and whether the goal was ever reached.
    /// A struct compared by value, so copies never share state and equal results compare equal.
    /// </summary>
    [Serializable]
    public struct CLevelValue
    {
        private long m_Score;
        private bool m_Completed;

        public CLevelValue(long in_Score, bool in_Completed = false)
        {
            m_Score = in_Score;
            m_Completed = in_Completed;
        }

        public long Score
        {
            get { return m_Score; }
        }

        public bool Completed
        {
            get { return m_Completed; }
        }

        /// <summary>
        /// Keeps the higher of the stored and the given score. Returns true when the given one was
        /// higher; out_Best gets the score kept either way.
        /// </summary>
        public bool SetScore(long in_Score, out long out_Best)
        {
            bool improved = in_Score > m_Score;
            if (improved)
                m_Score = in_Score;
            out_Best = m_Score;
            return improved;
        }

        /// <summary>
        /// True only on the first completion; completing again changes nothing.
        /// </summary>
        public bool SetCompleted()
        {
            if (m_Completed)
                return false;
            m_Completed = true;
            return true;
        }

        public void Reset()
        {
            m_Score = 0;
            m_Completed = false;
        }

        /// <summary>
        /// True when this value is better than in_Other and no worse in anything: a score at least
        /// as high, completed if in_Other is, and not equal to it. So when one has the higher score
        /// and the other the completion, neither is improved over the other, and taking one whole
        /// never drops the other's completion.
        /// </summary>
        public bool IsImproved(CLevelValue in_Other)
        {
            bool noWorse = m_Score >= in_Other.m_Score && (m_Completed || !in_Other.m_Completed);
            return noWorse && this != in_Other;
        }

        public bool Equals(CLevelValue other)
        {
            return m_Score == other.m_Score && m_Completed == other.m_Completed;
        }

        public override bool Equals(object obj)
        {
            return obj is CLevelValue && Equals((CLevelValue)obj);
        }

        public override int GetHashCode()
        {
            return m_Score.GetHashCode() ^ (m_Completed ? 1 << 30 : 0);
        }

        public static bool operator ==(CLevelValue obj1, CLevelValue obj2)
        {
            return obj1.Equals(obj2);
        }

        public static bool operator !=(CLevelValue obj1, CLevelValue obj2)
        {
            return !obj1.Equals(obj2);
        }

        public override string ToString()
        {
            return string.Format("score {0}{1}", m_Score, m_Completed ? ", completed" : string.Empty);
        }
    }
}
