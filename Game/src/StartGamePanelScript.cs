/*
 * Each time the panel is enabled, it fills the level start window with the saved score, star
 * progress, localized game name and a goal description. Most goals use the localized format
 * "GameGoal_<goal>_StartWindow" filled with the goal's parameters. StartGame hides the panel and
 * resumes play through the main menu.
 */
using UnityEngine;
using System.Linq;

public class StartGamePanelScript : MonoBehaviour {
    public GameObject m_ScoreWidget;
    public GameObject m_StarWidget;
    public GameObject m_TypeGameWidget;
    public GameObject m_RuleWidget;

    void OnEnable()
    {
        CLevelParams levelParams = GameLogicScript.Instance.GetCurrentGameParams();
        GameSaver gameSaver = GameSaver.GetInstance();

        long score = gameSaver.GetScore(levelParams.m_CoreParams);
        float starCount = levelParams.GetStarCount_01(gameSaver);
        SMenuType menu = new SMenuType(levelParams.m_CoreParams.m_GameType, levelParams.m_CoreParams.m_Difficulty);

        NGUISupport.SetWidgetText(m_ScoreWidget, score.ToString());
        NGUISupport.SetWidgetProgress(m_StarWidget, starCount);
        NGUISupport.SetWidgetText(m_TypeGameWidget, menu.GetLocalizedGameName());

        string descrValue = System.String.Empty;
        switch (levelParams.m_CoreParams.m_GameGoal.m_Goal)
        {
            case ColorGlassesCommon.EGameGoal.FullClear:
            case ColorGlassesCommon.EGameGoal.GetStar:
                // Full clear and star goals reuse the menu's game description instead of a goal
                // template.
                descrValue = menu.GetLocalizedGameDescr();
                break;
            case ColorGlassesCommon.EGameGoal.ClearFromColor:
            case ColorGlassesCommon.EGameGoal.CollectColorCells:
                {
                    descrValue = Localization.Get("GameGoal_" + levelParams.m_CoreParams.m_GameGoal.m_Goal + "_StartWindow");
                    GalneLor.Pair<int, int> iParams = levelParams.m_CoreParams.m_GameGoal.m_iParams;
                    // iParams.Key indexes m_ColorNames. With Key 2 and Value 10, {0} becomes the
                    // localized third color name and {1} becomes 10.
                    string colorName = GameLogicScript.Instance.m_ColorNames[iParams.Key];
                    descrValue = string.Format(descrValue, Localization.Get(colorName), iParams.Value);
                }
                break;
            case ColorGlassesCommon.EGameGoal.Chain:
                {
                    GalneLor.Pair<int, int> iParams = levelParams.m_CoreParams.m_GameGoal.m_iParams;
              descrValue = Localization.Get("GameGoal_" + levelParams.m_CoreParams.m_GameGoal.m_Goal + "_StartWindow");
              // Chain templates receive both integer parameters directly.
              descrValue = string.Format(descrValue, iParams.Key, iParams.Value);
                }
                break;
            case ColorGlassesCommon.EGameGoal.CollectObjects:
                descrValue = Localization.Get("GameGoal_" + levelParams.m_CoreParams.m_GameGoal.m_Goal + "_StartWindow");
                var goalParametrs = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, int>>();
                GameLogicScript.ParseCollectObjectConditions(goalParametrs, levelParams.m_CoreParams.m_GameGoal);
                // The total of all object counts fills {0}; conditions of 5 and 3 give 8.
                descrValue = string.Format(descrValue, goalParametrs.Sum(item => item.Value));
                break;
            default:
                descrValue = Localization.Get("GameGoal_" + levelParams.m_CoreParams.m_GameGoal.m_Goal + "_StartWindow");
                break;
        }

        NGUISupport.SetWidgetText(m_RuleWidget, descrValue);
    }

    void OnDisable()
    {
    }

    public void StartGame()
    {
        gameObject.SetActive(false);
        MainMenuScript.Instance().ContinueGame();
    }
}
