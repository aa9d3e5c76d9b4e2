// Stand-in for NGUI's SpringPanel and SpringPosition: while enabled they move their object's
// localPosition towards a target (exponential approach, strength per second of real time), then snap
// and switch themselves off; SpringPanel also raises onFinished.
using UnityEngine;

internal static class Spring
{
	/// <summary>One step from current towards target; true when it has arrived (and snapped).</summary>
	internal static bool Step(Transform t, Vector3 target, float strength)
	{
		float factor = 1f - Mathf.Clamp01((float)System.Math.Exp(-strength * Time.unscaledDeltaTime));
		Vector3 next = t.localPosition + (target - t.localPosition) * factor;
		if ((target - next).sqrMagnitude < 0.01f)
		{
			t.localPosition = target;
			return true;
		}
		t.localPosition = next;
		return false;
	}
}

public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public OnFinished onFinished;

	/// <summary>Starts (or restarts) the spring of go towards pos; earlier onFinished handlers are dropped.</summary>
	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel spring = go.GetComponent<SpringPanel>();
		if (spring == null)
			spring = go.AddComponent<SpringPanel>();
		spring.target = pos;
		spring.strength = strength;
		spring.onFinished = null;
		spring.enabled = true;
		return spring;
	}

	protected virtual void Update()
	{
		if (!Spring.Step(transform, target, strength))
			return;
		enabled = false;
		if (onFinished != null)
			onFinished();
	}
}

public class SpringPosition : MonoBehaviour
{
	public Vector3 target = Vector3.zero;
	public float strength = 10f;

	protected virtual void Update()
	{
		if (Spring.Step(transform, target, strength))
			enabled = false;
	}
}
