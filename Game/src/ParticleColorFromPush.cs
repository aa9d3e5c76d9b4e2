/*
 * On Awake, sets the particle system's start color to the game color of the last push, keeping the
 * system's original alpha.
 */
using UnityEngine;

public class ParticleColorFromPush : MonoBehaviour
{
	#region Unity
	void Awake()
	{
		AssignColor();
	}
	#endregion

	#region Public
	#endregion

	#region Private
	void AssignColor()
	{
		int nPushColorIndex = GameLogicScript.Instance.LastPush.ColorIndex;
		ParticleSystem ps = GetComponent<ParticleSystem>();

		float fAlpha = ps.startColor.a;
		Color calcColor = GameLogicScript.Instance.GetColor(nPushColorIndex);
		calcColor.a = fAlpha;
		ps.startColor = calcColor;
	}
	#endregion
}
