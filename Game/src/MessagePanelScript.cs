/*
 * Shows a short text label at a touch point, plays its tweens in two phases, and then destroys the
 * whole panel object. ShowTextOnFingerPush places the child "Label" and sets its text.
 * SetTimePeriods then finds how long each tween group runs and points position tweens at an
 * optional goal. The coroutines run in a chain: wait for group 0 to finish, hold for m_Time, play
 * group 1, wait for it, then destroy. m_StartTwinTime and m_StopTwinTime are shared between these
 * steps.
 */
using UnityEngine;
using System.Collections;

public class MessagePanelScript : MonoBehaviour
{
	public float m_FingerLift;
	public float m_Time = 1.0f;
	public bool m_PlayTween = true;
	private float m_StartTwinTime = 0f;
	private float m_StopTwinTime = 0f;
	private GameObject m_TweenedObj;

	private GameObject TwinnedObject()
	{
		return this.gameObject.transform.Find( "Label" ).gameObject;
	}

	private void SetTimePeriods( Vector3? in_GoalPos )
	{
		// The tweens on the label are sorted by tweenGroup: group 0 opens the message and group 1
		// closes it.
		UITweener[] twins = m_TweenedObj.GetComponents<UITweener>();
		foreach ( UITweener twin in twins )
		{
			if ( twin.tweenGroup == 0 )
			{
				// Each group's time is its longest delay plus duration. For example, group 0
				// tweens with delay 0.2 and duration 0.5, and with delay 0 and duration 0.4, give
				// 0.7 seconds.
				m_StartTwinTime = Mathf.Max( m_StartTwinTime, twin.delay + twin.duration );
			}
			else if ( twin.tweenGroup == 1 )
			{
				m_StopTwinTime = Mathf.Max( m_StopTwinTime, twin.delay + twin.duration );
			}

			// The tween starts where the label was placed, and the goal, in screen pixels, is
			// turned into NGUI coordinates.
			if ( ( in_GoalPos != null ) )
			{
				TweenPosition twin_pos = twin as TweenPosition;
				if ( twin_pos != null )
				{
					twin_pos.from = m_TweenedObj.transform.localPosition;
					twin_pos.to = NGUISupport.ScreenToNGUI( in_GoalPos.Value );
				}
			}
		}
	}

	public void ShowTextOnFingerPush( string in_Text, Vector3 in_ScreenPos, Vector3? in_GoalPos = null )
	{
		m_TweenedObj = this.TwinnedObject();
		Vector3 nguiPos = NGUISupport.ScreenToNGUI( in_ScreenPos );
		// The label is raised by m_FingerLift in NGUI units so it sits above the finger.
		nguiPos.y += m_FingerLift;
		m_TweenedObj.transform.localPosition = nguiPos;
		TweenPosition pos_twin = m_TweenedObj.GetComponent<TweenPosition>();
		if ( pos_twin )
		{
			// The tween keeps its authored offset but moves with the label. For example, from
			// (0,0) to (0,50) at nguiPos (10,20) becomes from (10,20) to (10,70).
			Vector3 delta = ( pos_twin.to - pos_twin.from );
			pos_twin.from = nguiPos;
			pos_twin.to = nguiPos + delta;
		}
		UILabel label = m_TweenedObj.GetComponent<UILabel>();
		label.Update();
		label.text = in_Text;

		// When m_PlayTween is false, both times keep their current values, zero at first, so the
		// text shows for m_Time and the object is then destroyed.
		if ( m_PlayTween ) { SetTimePeriods( in_GoalPos ); }
		// Only group 0 starts here; group 1 is played later by ShowTime.
		NGUISupport.PlayTweens( m_TweenedObj, true, 0, AnimationOrTween.DisableCondition.DisableAfterReverse );
		if (m_StartTwinTime > 0)
		{
			this.StartCoroutine(this.WaitStartTwins());
		}
		else
		{
			this.StartCoroutine(this.ShowTime());
		}
	}

	IEnumerator WaitStartTwins()
	{
		yield return new WaitForSeconds ( m_StartTwinTime );
		this.StartCoroutine(this.ShowTime());
	}

	IEnumerator ShowTime()
	{
		yield return new WaitForSeconds ( m_Time );
		// The closing tweens, group 1, play now; Hide then waits for the group 1 time before
		// destroying the object.
		if (m_StopTwinTime > 0)
		{
			NGUISupport.PlayTweens( m_TweenedObj, true, 1, AnimationOrTween.DisableCondition.DisableAfterReverse );
			this.StartCoroutine(this.Hide());
		}
		else
		{
			Object.DestroyObject(this.gameObject);
		}
	}

	IEnumerator Hide()
	{
		yield return new WaitForSeconds ( m_StopTwinTime );
		Object.DestroyObject(this.gameObject);
	}

	private void Start()
	{
		UIPanel panel = this.gameObject.GetComponent<UIPanel>();
		panel.Update();
	}
}
