using System;

namespace ColorGlassesCommon
{
    /// <summary>
    /// The outcome of one finished game, sent to the server for statistics. Fixed once built.
    /// </summary>
    [Serializable]
    public class CStatisticLevelResult
    {
        public readonly EStopGameReason m_Reason;
        public readonly int             m_Seed;
        public readonly uint            m_GameTimeSec;
        public readonly ushort          m_Turns;
        public readonly long            m_Score;
        public readonly byte            m_StarCount;
        /// <summary>
        /// The level's place in the game's level list.
        /// </summary>
        public readonly short           m_LevelIndex;
        public readonly long            m_PlayerID;

        public CStatisticLevelResult(EStopGameReason in_Reason, int in_Seed, uint in_GameTimeSec, ushort in_Turns, long in_Score, byte in_StarCount, short in_LevelIndex, long in_PlayerID)
        {
            m_Reason = in_Reason;
            m_Seed = in_Seed;
            m_GameTimeSec = in_GameTimeSec;
            m_Turns = in_Turns;
            m_Score = in_Score;
            m_StarCount = in_StarCount;
            m_LevelIndex = in_LevelIndex;
            m_PlayerID = in_PlayerID;
        }
    }
}
