/*
 * Each frame, checks the tweens assigned to Tweeners. Once none of them is enabled, it raises
 * onFinished, deactivates the object if every tween ended in the direction set by
 * disableWhenFinished, and clears Tweeners so this happens once per assignment. Nothing is checked
 * while neither disabling nor a listener is wanted.
 */
using UnityEngine;
using System;

class EndTweenDisabler : MonoBehaviour
{
    public AnimationOrTween.DisableCondition	disableWhenFinished = AnimationOrTween.DisableCondition.DisableAfterReverse;

	public event Action<EndTweenDisabler>		onFinished;

    public UITweener[]							Tweeners { get; set; }

	void Update ()
	{
        UITweener[] tweeners = Tweeners;
		
        if (disableWhenFinished != AnimationOrTween.DisableCondition.DoNotDisable || onFinished != null)
		{
        	if (tweeners != null)
			{
            	bool isFinished = true;
            	bool properDirection = true;

            	for (int i = 0, imax = tweeners.Length; i < imax; ++i)
				{
                	UITweener tw = tweeners[i];
                	
                    // One running tween means not finished, so the rest are not examined.
                    if (tw.enabled)
					{
                    	isFinished = false;
                    	break;
                    }
                	
                    // Compares the two enums by their numeric values.
                    if ((int)tw.direction != (int)disableWhenFinished)
                    {
                        properDirection = false;
                    }
            	}

            	if (isFinished)
				{
                	if (onFinished != null)
					{
                        onFinished(this);
                    }
            		
                    if (properDirection && disableWhenFinished != AnimationOrTween.DisableCondition.DoNotDisable)
                    {
                        NGUITools.SetActive(gameObject, false);
                    }
            		
                    // Clearing this stops repeated callbacks on later frames.
                    Tweeners = null;
            	}
        	}
    	}
	}
}
