/*
 * Shows the count of one fund, named in the inspector, on this object's UILabel, and refreshes it
 * whenever GameSaver reports a change. When funds are added and a tween effect is assigned, it
 * shows the added amount on the effect and tweens it toward this label. Start subscribes to both
 * GameSaver events and OnDestroy unsubscribes.
 */
using UnityEngine;
using ColorGlassesCommon;

public class FundTrackerForLabel : MonoBehaviour
{
    public string m_FundName;
    public GameObject m_TweenEffect;
    
    private long m_FundID;

    private void Start()
    {
        m_FundID = CFundI.ParseID(m_FundName);
        // Removed again in OnDestroy, so a destroyed tracker is no longer called.
        GameSaver.Instance.OnFundsChanged += GameSaver_OnFundsChanged;
        GameSaver.Instance.OnFundsChangedUI += GameSaver_OnFundsChangedUI;

        UpdateFundCount();
    }

    private void OnDestroy()
    {
        GameSaver.Instance.OnFundsChanged -= GameSaver_OnFundsChanged;
        GameSaver.Instance.OnFundsChangedUI -= GameSaver_OnFundsChangedUI;
    }

    private void GameSaver_OnFundsChanged()
    {
        UpdateFundCount();
    }

    private void GameSaver_OnFundsChangedUI(CFundsI funds, bool add)
    {
        // Only additions animate, and only when an effect object is set.
        if (!m_TweenEffect || !add)
            return; 

        CFundI fund = funds.GetFund(m_FundID);
        // A fund missing from the change set, or a zero change, plays nothing.
        if (fund != null && fund.Count != 0)
            PlayTweenEffect(fund.Count);
    }

    private void PlayTweenEffect(int fundDelta)
    {
        m_TweenEffect.SetActive(true);

        UILabel label = m_TweenEffect.GetComponentInChildren<UILabel>();
        if (label != null) label.text = fundDelta.ToString();

        TweenPosition tweenPosition = m_TweenEffect.GetComponentInChildren<TweenPosition>();
        // The target is the offset from the effect to this label in top-level NGUI coordinates.
        tweenPosition.to = NGUISupport.GetTOPNGUICoord(transform) - NGUISupport.GetTOPNGUICoord(m_TweenEffect.transform);

        NGUISupport.PlayTweensInChildren(m_TweenEffect, true, -1, AnimationOrTween.DisableCondition.DisableAfterForward);
    }

    private void UpdateFundCount()
    {
        UILabel label = GetComponent<UILabel>();
        if (label != null)
            label.text = GetFundCount().ToString();
    }
    
    private int GetFundCount()
    {
        return GameSaver.Instance.GetFundCount(m_FundID);
    }
}
