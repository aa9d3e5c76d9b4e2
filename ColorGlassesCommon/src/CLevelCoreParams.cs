using System;

namespace ColorGlassesCommon
{
    /// <summary>
    /// What makes a level: its goal, board and rules. Two levels with equal core params are the
    /// same level, so saves and top lists are keyed by them and they compare by value.
    /// </summary>
    [Serializable]
    public class CLevelCoreParams
    {
        public ushort          m_BasePointCount;
        public CGameGoal       m_GameGoal;
        public EGameDifficulty m_Difficulty;
        public byte            m_ColorCount;
        public byte            m_MinSiteCount;
        /// <summary>
        /// 0 means no turn limit.
        /// </summary>
        public byte            m_MaxTurn;
        /// <summary>
        /// In seconds; 0 means no time limit.
        /// </summary>
        public ushort          m_MaxTime;
        /// <summary>
        /// Two seeds, the first in the high half; SetSeeds(s) stores s twice.
        /// </summary>
        public long            m_Seeds;
        /// <summary>
        /// The episode.
        /// </summary>
        public byte            m_GameType;

        public CLevelCoreParams()
        {
            m_GameGoal = new CGameGoal(EGameGoal.Undefined);
        }

        public CLevelCoreParams(EGameGoal in_GameGoal, ushort in_BasePointCount, byte in_ColorCount, EGameDifficulty in_Difficulty, byte in_GameType)
            : this(new CGameGoal(in_GameGoal), in_BasePointCount, in_ColorCount, in_Difficulty, in_GameType)
        {
        }

        public CLevelCoreParams(CGameGoal in_GameGoal, ushort in_BasePointCount, byte in_ColorCount, EGameDifficulty in_Difficulty, byte in_GameType)
        {
            m_GameGoal = in_GameGoal;
            m_BasePointCount = in_BasePointCount;
            m_ColorCount = in_ColorCount;
            m_Difficulty = in_Difficulty;
            m_GameType = in_GameType;
        }

        public void SetSeeds(int in_Seed)
        {
            SetSeeds(in_Seed, in_Seed);
        }

        public void SetSeeds(int in_Seed1, int in_Seed2)
        {
            m_Seeds = ((long)in_Seed1 << 32) | (uint)in_Seed2;
        }

        /// <summary>
        /// The level's seed. With two different seeds each call picks one of them at random, so a
        /// restart may get the other board.
        /// </summary>
        public int GetSeed()
        {
            int seed1 = (int)(m_Seeds >> 32);
            int seed2 = (int)m_Seeds;
            if (seed1 == seed2)
                return seed1;
            return Random.Shared.Next(2) == 0 ? seed1 : seed2;
        }

        public int GetMenuGroup()
        {
            return GetMenuGroup(m_GameType, m_Difficulty);
        }

        /// <summary>
        /// The episode and difficulty in one number, equal exactly when both are: type 1 on Hard
        /// (3) gives 0x103.
        /// </summary>
        public static int GetMenuGroup(byte in_GameType, EGameDifficulty in_Difficulty)
        {
            return (in_GameType << 8) | (byte)in_Difficulty;
        }

        public bool IsTimeRestriction()
        {
            return m_MaxTime > 0;
        }

        public bool IsTurnRestriction()
        {
            return m_MaxTurn > 0;
        }

        public bool Equals(CLevelCoreParams other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return m_BasePointCount == other.m_BasePointCount
                && Equals(m_GameGoal, other.m_GameGoal)
                && m_Difficulty == other.m_Difficulty
                && m_ColorCount == other.m_ColorCount
                && m_MinSiteCount == other.m_MinSiteCount
                && m_MaxTurn == other.m_MaxTurn
                && m_MaxTime == other.m_MaxTime
                && m_Seeds == other.m_Seeds
                && m_GameType == other.m_GameType;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as CLevelCoreParams);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int hash = m_BasePointCount;
                hash = hash * 397 ^ (m_GameGoal != null ? m_GameGoal.GetHashCode() : 0);
                hash = hash * 397 ^ (int)m_Difficulty;
                hash = hash * 397 ^ m_ColorCount;
                hash = hash * 397 ^ m_MinSiteCount;
                hash = hash * 397 ^ m_MaxTurn;
                hash = hash * 397 ^ m_MaxTime;
                hash = hash * 397 ^ m_Seeds.GetHashCode();
                return hash * 397 ^ m_GameType;
            }
        }

        /// <summary>
        /// Value equality; either side may be null.
        /// </summary>
        public static bool operator ==(CLevelCoreParams obj1, CLevelCoreParams obj2)
        {
            return ReferenceEquals(null, obj1) ? ReferenceEquals(null, obj2) : obj1.Equals(obj2);
        }

        public static bool operator !=(CLevelCoreParams obj1, CLevelCoreParams obj2)
        {
            return !(obj1 == obj2);
        }

        public override string ToString()
        {
            return string.Format("{0}, points {1}, colours {2}, {3}, type {4}, min sites {5}, turns {6}, time {7}, seeds {8}/{9}",
                m_GameGoal, m_BasePointCount, m_ColorCount, m_Difficulty, m_GameType, m_MinSiteCount, m_MaxTurn, m_MaxTime, (int)(m_Seeds >> 32), (int)m_Seeds);
        }
    }
}
