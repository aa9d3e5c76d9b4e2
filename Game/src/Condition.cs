/*
 * Level unlock condition of one of three kinds, built by static factories and checked against
 * saved scores and the previous level. CheckAll tests every condition of a level and can gather
 * localized reasons for a failure into a caller's list. A previous-level check can recurse into
 * CheckAll for that level when m_CheckPrevLevelUnlocked is set.
 */
using System.Collections.Generic;

    public class Condition
    {
        /// <summary>
        /// Selects the test; m_IntParam1 is the threshold for the score and star kinds, and Check
        /// never reads m_StringParam1.
        /// </summary>
        public EConditionType m_ConditionType;
        public string m_StringParam1;
        public int m_IntParam1;

        /// <summary>
        /// Defaults to a TotalResult condition with a threshold of 0.
        /// </summary>
        public Condition()
        {
            m_ConditionType = EConditionType.TotalResult;
            m_StringParam1 = string.Empty;
            m_IntParam1 = 0;
        }

        public static Condition TotalResult(int in_ScoreCount)
        {
            Condition cond = new Condition();
            cond.m_IntParam1 = in_ScoreCount;
            return cond;
        }

        public static Condition PrevLevelComplete()
        {
            Condition cond = new Condition();
            cond.m_ConditionType = EConditionType.PrevLevelComplete;
            return cond;
        }

        /// <summary>
        /// The threshold applies to the stars of the level that GetPrevParams returns for the
        /// owner.
        /// </summary>
        public static Condition PrevGameStarCount(int in_StarCount)
        {
            Condition cond = new Condition();
            cond.m_ConditionType = EConditionType.StarCount;
            cond.m_IntParam1 = in_StarCount;
            return cond;
        }

        public bool Check(CLevelParams in_Owner, GameLogicScript in_GameLogic, List<string> out_Reasons)
        {
            // Starts as true, so a type with no case here passes.
            bool result = true;

            switch (m_ConditionType)
            {
                case EConditionType.TotalResult:
                    result = in_GameLogic.GetScoreSaver().GetFullScore() >= m_IntParam1;
                    if (!result &&
                        out_Reasons != null)
                    {
                        string nStr = Localization.Get("Condition_TotalResult");
                        out_Reasons.Add(string.Format(nStr, m_IntParam1));
                    }
                    break;

                case EConditionType.StarCount:
                    CLevelParams prev = in_GameLogic.GetGameParams().GetPrevParams(in_Owner);
                    // If there is no previous level, the count stays int.MaxValue and the check
                    // passes; for example, a first level with threshold 3 is unlocked.
                    int nStarCount = int.MaxValue;

                    if (prev != null)
                    {
                        // Stars are read from the score saver.
                        nStarCount = prev.GetStarCount(in_GameLogic.GetScoreSaver());
                    }

                    result = nStarCount >= m_IntParam1;
                    if (!result &&
                        out_Reasons != null)
                    {
                        string nStr = Localization.Get("Condition_StarCount");
                        out_Reasons.Add(string.Format(nStr, m_IntParam1));
                    }
                    break;

                case EConditionType.PrevLevelComplete:
                    CLevelParams prev2 = in_GameLogic.GetGameParams().GetPrevParams(in_Owner);
                    // The previous level must be completed and, when m_CheckPrevLevelUnlocked is
                    // on, must also meet its own conditions, which can recurse down the chain of
                    // levels. That inner CheckAll gets no reason list, so it adds no reasons.
                    result = in_GameLogic.GetScoreSaver().IsLevelCompleted(prev2.m_CoreParams) && (!in_GameLogic.m_CheckPrevLevelUnlocked || CheckAll(prev2, in_GameLogic));
                    if (!result &&
                        out_Reasons != null)
                    {
                        string nStr = Localization.Get("Condition_PrevLevelComplete");
                        out_Reasons.Add(nStr);
                    }
                    break;

            }

            return result;
        }

        /// <summary>
        /// Returns true when the level has no condition list or when UnlockLevels is set; otherwise
        /// it returns true only if no condition fails.
        /// </summary>
        public static bool CheckAll(CLevelParams level, GameLogicScript gameLogic, List<string> out_Reasons = null)
        {
            if (level.m_Conditions == null)
            {
                return true;
            }

            if (gameLogic.UnlockLevels)
            {
                return true;
            }

            // Exists stops at the first failing condition, so each call adds at most one reason to
            // out_Reasons.
            return !level.m_Conditions.Exists(c => !c.Check(level, gameLogic, out_Reasons));
        }

    }
