/*
 * Each time the panel is enabled, it shows the level's three star thresholds and animates the
 * score counting up from zero, filling one progress bar per star. Each star's effect starts once
 * the running score reaches its threshold. When counting ends, any earned diamonds are raised to
 * the funds UI.
 */
using UnityEngine;
using System.Collections;

public class StarsPanel : BaseUIPanel
{
    public UILabel m_LabelLevelScore;
    public UIProgressBar[] m_ProgressBars;
    public GameObject[] m_StarEffects;
    public float m_ProgressTime = 2;
    public int m_StepsPerSecond = 20;


    public StarsPanel()
    {
        Instance = this;
    }
    public static StarsPanel Instance { get; set; }




    void OnEnable()
    {
        base.OnEnable();
        Fillup();
    }

    private void Fillup()
    {
        GameLogicScript gameLogic = GameLogicScript.Instance;
        CLevelParams levelParams = gameLogic.GetCurrentGameParams();
        SetStarScoreText(0, levelParams.m_StarScore1);
        SetStarScoreText(1, levelParams.m_StarScore2);
        SetStarScoreText(2, levelParams.m_StarScore3);

        StartCoroutine(ProgressScores());
    }

    void SetStarScoreText(int i, int starScore)
    {
        m_ProgressBars[i].transform.Find("LabelScore").GetComponent<UILabel>().text = starScore.ToString();
    }

    IEnumerator ProgressScores()
    {
        // Effects are hidden first so each one replays when its threshold is reached in this run.
        foreach (var sf in m_StarEffects)
        {
            sf.SetActive(false);
        }

        yield return null;
        GameLogicScript gameLogic = GameLogicScript.Instance;
        GameSaver gameSaver = gameLogic.GetScoreSaver();
        CLevelParams levelParams = gameLogic.GetCurrentGameParams();
        long totalScore = gameLogic.GetScore();
        float timeStep = 1.0f / m_StepsPerSecond;
        // The step size makes counting take about m_ProgressTime seconds. A score of 1000 at 20
        // steps per second over 2 s gives 1000 / 40 = 25 per step and 40 steps; small scores step
        // by at least 1.
        int scoreIncPerStep = System.Math.Max(1, (int)(totalScore / (m_StepsPerSecond * m_ProgressTime)));
        long scoreTemp = 0;
        while (scoreTemp < totalScore)
        {
            // The last step is clamped so the shown score stops exactly at the total. A total of 0
            // skips the loop.
            scoreTemp += System.Math.Min(totalScore - scoreTemp, scoreIncPerStep);
            m_LabelLevelScore.text = scoreTemp.ToString();
            SetStarProgressValue(0, levelParams.m_StarScore1, scoreTemp);
            SetStarProgressValue(1, levelParams.m_StarScore2, scoreTemp);
            SetStarProgressValue(2, levelParams.m_StarScore3, scoreTemp);
            yield return new WaitForSeconds(timeStep);
        }

        if (gameLogic.DiamondsEarned != null)
        {
            gameSaver.RaiseFundsChangedUI(gameLogic.DiamondsEarned, true);
        }
    }

    private void SetStarProgressValue(int i, int starScore, long scoreTemp)
    {
        // Multiplying by 1.0f forces float division. The ratio can exceed 1, and the activeSelf
        // check starts each star's effect only once.
        float starProgress = 1.0f * scoreTemp / starScore;
        m_ProgressBars[i].value = starProgress;
        if (starProgress >= 1.0f && !m_StarEffects[i].activeSelf)
        {
            m_StarEffects[i].SetActive(true);
            UITweener[] tweens = m_StarEffects[i].GetComponentsInChildren<UITweener>();
            foreach (var item in tweens)
            {
                item.ResetToBeginning();
                item.PlayForward();
            }
        }
    }

    void OnClick()
    {
        Close();
    }
}
