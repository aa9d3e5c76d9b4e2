// Stand-in for NGUI's tweens: the AnimationOrTween enums, UITweener and TweenPosition. A tween plays
// while enabled: after its delay the factor runs from 0 to 1 (or back) over duration seconds of real
// time; a Once tween then switches itself off, which is how the scripts see that it has finished.
using UnityEngine;

namespace AnimationOrTween
{
	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1
	}

	public enum DisableCondition
	{
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1
	}
}

public abstract class UITweener : MonoBehaviour
{
	public enum Style
	{
		Once
	}

	public Style style = Style.Once;
	public float delay;
	public float duration = 1f;
	public int tweenGroup;
	public bool ignoreTimeScale = true;

	private float mFactor;
	private float mSign = 1f;
	private bool mStarted;
	private float mDelayLeft;

	/// <summary>The direction of the last Play (Forward until played in reverse).</summary>
	public AnimationOrTween.Direction direction
	{
		get { return mSign < 0 ? AnimationOrTween.Direction.Reverse : AnimationOrTween.Direction.Forward; }
	}

	public void Play(bool forward)
	{
		mSign = forward ? 1f : -1f;
		enabled = true;
	}

	public void PlayForward()
	{
		Play(true);
	}

	/// <summary>Back to the start of the current direction, the delay to wait again.</summary>
	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = mSign < 0 ? 1f : 0f;
		OnUpdate(mFactor, false);
	}

	protected virtual void Update()
	{
		float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (!mStarted)
		{
			mStarted = true;
			mDelayLeft = delay;
		}
		if (mDelayLeft > 0)
		{
			mDelayLeft -= delta;
			if (mDelayLeft > 0)
				return;
			delta = -mDelayLeft;
		}
		mFactor += mSign * (duration > 0 ? delta / duration : 1000f);

		if (style == Style.Once && (mSign > 0 ? mFactor >= 1f : mFactor <= 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			OnUpdate(mFactor, true);
			mStarted = false;
			enabled = false;
			return;
		}
		OnUpdate(mFactor, false);
	}

	/// <summary>Applies the tween at factor (0..1).</summary>
	protected abstract void OnUpdate(float factor, bool isFinished);
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		transform.localPosition = from * (1f - factor) + to * factor;
	}
}
