/*
 * Shows and hides a panel through NGUISupport.PlayTweens, and sets the game object active directly
 * when that call returns false. Close does nothing when the panel is already hidden. The panel can
 * open itself on enable, raises OnDisableEvent on each disable, and drops those handlers on
 * application quit.
 */
using System;
using UnityEngine;

public class BaseUIPanel : MonoBehaviour {

	public bool _openOnEnable;

	public event Action OnDisableEvent;

	public virtual bool visible
	{
		get { return gameObject.activeSelf; }
		set { gameObject.SetActive(value); }
	}
		
	protected void OnEnable()
	{
		if(_openOnEnable)
		{
			Open();
		}
	}
	protected void OnDisable()
	{
		if(OnDisableEvent != null)
			OnDisableEvent();
	}

	public void Open()
	{
		if (!NGUISupport.PlayTweens(gameObject, true, -1, AnimationOrTween.DisableCondition.DisableAfterReverse))
		{
			visible = true;
		}
	}
	public void Close()
	{
		if (visible && !NGUISupport.PlayTweens(gameObject, false, -1, AnimationOrTween.DisableCondition.DisableAfterReverse))
		{
			visible = false;
		}
	}

	public void Toggle()
	{
		if (!NGUISupport.PlayTweens(gameObject, !visible, -1, AnimationOrTween.DisableCondition.DisableAfterReverse))
		{
			visible = !visible;
		}
	}

	public void DelayedClose()
	{
		// A zero-delay Invoke runs Close later rather than within this call.
		Invoke("Close", 0);
	}

	protected void ClearDisableEvent()
	{
		OnDisableEvent = null;
	}

	protected void OnApplicationQuit()
	{
		ClearDisableEvent();
	}
}
