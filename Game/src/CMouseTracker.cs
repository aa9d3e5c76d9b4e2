/*
 * Turns mouse or touch input into clicks, double clicks, scene hits and selection rectangles for
 * an owner. Each Update takes one input source from GetWorkingInput and runs a press, hold,
 * release sequence. A press records time and position. A hold past the displacement threshold
 * defines a rectangle. A release reports either that rectangle or a click. Clicks go first to the
 * owner, then to sphere casts.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public partial class CMouseTracker
{
	const bool m_bDebugOutput = false;
	const float m_fMaxClickDisplaceSqrMm = 25f;
	const float m_fClickTime = 1f; //one second is for click pass in the slow devices

	readonly float m_fMaxClickDisplaceSqr = 1000f;

	float m_fLastLMBDown;
	Vector2 m_vLastLMBDown = Vector2.zero;
	float m_fLastLMBClick;
	Vector2 m_vLastLMBClick = Vector2.zero;
	Rect m_SelectRect;

	private readonly IMouseTrackerOwner m_Owner;
	private bool m_bPressed;
	private bool m_bSelectRectDefined;

	readonly bool m_bMultitouch;
	readonly MouseSource m_MouseSource;
	readonly TouchSource m_TouchSource;

	public CMouseTracker(IMouseTrackerOwner in_Owner)
	{
		// Converts the square-millimetre threshold to squared dots, 25 × (dpi / 25.4)²; at 254 dpi
		// that gives 2500, a 50-dot radius. When dpi is unknown, 1000 is kept.
		if (Screen.dpi > 0)
			m_fMaxClickDisplaceSqr = m_fMaxClickDisplaceSqrMm / 25.4f * Screen.dpi * Screen.dpi / 25.4f;

		m_Owner = in_Owner;
		RectSelection = true;
		// In the editor multitouch stays false, so the mouse source is used; only one of the two
		// sources is ever created.
		if (!Application.isEditor)
			m_bMultitouch = Input.multiTouchEnabled;
		if (m_bMultitouch)
			m_TouchSource = new TouchSource();
		else
			m_MouseSource = new MouseSource();
	}

	public bool RectSelection { get; set; }

	private bool IsOverGUI(Vector3 position)
	{
		return m_Owner.GetGameGUI().IsHitInGUI(position);
	}

	public Vector2 GetMousePosition()
	{
		InputSource src = GetWorkingInput();
		return src == null ? Vector2.zero : src.Position;
	}

	public void Update()
	{
		InputSource src = GetWorkingInput();
		if (src == null) return;
		if (src.IsDown)
		{
			m_vLastLMBDown = src.Position;
			m_fLastLMBDown = Time.realtimeSinceStartup;
			m_bPressed = true;
		}
		else if (m_bPressed)
		{
			if (src.IsUp)
			{
				m_bPressed = false;

				// A release that ends a rectangle drag reports the rectangle and clears it, and is
				// not also treated as a click.
				if (m_bSelectRectDefined)
				{
					m_Owner.OnSelectRect(m_SelectRect);
					m_bSelectRectDefined = false;
					m_Owner.GetGameGUI().DropSelectRect();
				}
				else
				{
					float fTimeDelta = Time.realtimeSinceStartup - m_fLastLMBDown;
					// A click needs both little movement since the press and a press shorter than
					// m_fClickTime.
					if (GetSqrDistShiftMouse(m_vLastLMBDown, src.Position) < m_fMaxClickDisplaceSqr && fTimeDelta < m_fClickTime)
					{
						// It is a double click when this click lands near the previous click and
						// within one second of it.
						bool dblClick = GetSqrDistShiftMouse(m_vLastLMBClick, src.Position) < m_fMaxClickDisplaceSqr && Time.realtimeSinceStartup - m_fLastLMBClick < m_fClickTime;

						m_fLastLMBClick = Time.realtimeSinceStartup;
						m_vLastLMBClick = src.Position;

						// If the owner handles the click, no scene ray cast happens.
						if (m_Owner.OnLMBClick(src.Position, dblClick))
							return;

						Ray r = Camera.main.ScreenPointToRay(src.Position);
						int layerMask = m_Owner.GetLayerMaskForFirstClick();
						float radius = m_Owner.GetSphereCastRadius();

						RaycastHit[] hitAll = null;
						// A mask of -1 skips the cast-all path; otherwise every hit within 500
						// units is reported by a coroutine.
						if (layerMask != -1)
						{
							hitAll = Physics.SphereCastAll(r, radius, 500f, layerMask);
							m_Owner.GetComponent().StartCoroutine(WorldClickAll(hitAll, dblClick));
						}
						// Falls back to a single sphere cast on default layers when no mask was
						// given or the cast-all hit nothing.
						if (hitAll == null || hitAll.Length == 0)
						{
							RaycastHit hit;
							if (Physics.SphereCast(r, radius, out hit)) //--> OnLMBWorldClick()
								m_Owner.OnLMBWorldClick(hit, dblClick);
						}
					}
				}
			}
			else if (src.IsHoldDown)
			{
				if (!m_Owner.OnLMBPress(src.Position))
				{
					// process selection rectangle
					if (RectSelection)
					{
						// On touch devices a one-finger drag builds a rectangle only while shift
						// or alt is pressed.
						if (m_bMultitouch && !(IsShiftSelect() || IsAltSelect()))
							return; // Select rect with multiple fingers is an ordinary event and is possible even now without selection keys
						Rect selectRect;
						// The rectangle appears only after the drag exceeds the click threshold,
						// and then follows the pointer each frame.
						if (GetSqrDistShiftMouse(m_vLastLMBDown, src.Position, out selectRect) > m_fMaxClickDisplaceSqr)
						{
							m_SelectRect = selectRect;
							m_bSelectRectDefined = true;
							m_Owner.GetGameGUI().SetSelectRect(m_SelectRect);
						}
					}
				}
			}
		}
	}

	private IEnumerator WorldClickAll(IEnumerable<RaycastHit> hits, bool isDblClick)
	{
		foreach (RaycastHit hit in hits)
		{
			if (hit.collider != null)
			{
				m_Owner.OnLMBWorldClick(hit, isDblClick);
				yield return new WaitForSeconds(m_Owner.GetMultiClickInterval());
			}
		}
	}

	private interface InputSource
	{
		bool IsDown { get; }
		bool IsUp { get; }
		bool IsHoldDown { get; }
		Vector2 Position { get; }
	}

	/// <summary>
	/// Holds a snapshot of one touch; setting touchIndex copies the Touch at that index, and -1
	/// resets it to a default Touch.
	/// </summary>
	private class TouchSource : InputSource
	{
		private Touch _touch;
		private int _touchIndex = -1;

		public TouchSource()
		{
			fingerId = -1;
		}

		public int touchIndex { get { return _touchIndex; } set {
			_touchIndex = value;
			_touch = (_touchIndex != -1) ? Input.GetTouch(_touchIndex) : new Touch();
		}}
		public int fingerId { get; set; }

		public bool IsDown { get { return _touch.phase == TouchPhase.Began; } }

		public bool IsUp { get { return _touch.phase == TouchPhase.Ended; } }

		public bool IsHoldDown { get { return _touch.phase == TouchPhase.Stationary || _touch.phase == TouchPhase.Moved; } }

		public Vector2 Position { get { return _touch.position; } }
	}

	private class MouseSource : InputSource
	{
		private string _buttonName = "LMB";

		public MouseSource()
		{
		}

		public bool IsDown { get { return Input.GetButtonDown(_buttonName); } }

		public bool IsUp { get { return Input.GetButtonUp(_buttonName); } }

		public bool IsHoldDown { get { return Input.GetButton(_buttonName); } }

		public Vector2 Position { get { return Input.mousePosition; } }
	}

	/// <summary>
	/// With a mouse, returns nothing while the pointer is over the GUI, unless a rectangle drag is
	/// under way, so a drag may continue across the GUI. With touch, picks the first touch not over
	/// the GUI, or the finger driving the current rectangle even when it is over the GUI.
	/// </summary>
	private InputSource GetWorkingInput()
	{
		if (!m_bMultitouch)
		{
			if (!m_bSelectRectDefined && IsOverGUI(m_MouseSource.Position))
				return null;
			return m_MouseSource;
		}
		if (Input.touchCount == 0)
			return null;
		for (int i = 0; i != Input.touchCount; ++i)
		{
			Touch t = Input.GetTouch(i);
			if (IsOverGUI(t.position) && !(m_bSelectRectDefined && t.fingerId == m_TouchSource.fingerId))
				continue;
			m_TouchSource.touchIndex = i;
			m_TouchSource.fingerId = t.fingerId;
			return m_TouchSource;
		}
		return null;
	}

	bool IsShiftSelect()
	{
		return KeyButtonHandler.IsShiftPressed();
	}

	bool IsAltSelect()
	{
		return KeyButtonHandler.IsAltPressed();
	}

	public Vector2 ScreenToGUI(Vector2 screenSpace)
	{
		return m_Owner.GetGameGUI().MouseToGUICoord(screenSpace);
	}

	/// <summary>
	/// Bounds every touch that is not cancelled, ended ones included, in GUI space, and reports the
	/// rectangle once fewer than two touches remain active. With two fingers down, touchesNotEnded
	/// is 2 and the rectangle is only shown; when one lifts, the count is 1, so it is reported and
	/// dropped.
	/// </summary>
	void HandleMultitouch()
	{
		int touchCount = Input.touchCount;
		int touchesNotEnded= 0;
		Rect rect = new Rect();
		bool rectIsDefined = false;

		for (int i = 0; i != touchCount; ++i)
		{
			Touch t = Input.GetTouch(i);
			Vector2 guiSpace = ScreenToGUI(t.position);
			switch (t.phase)
			{
				case TouchPhase.Canceled: // Number of touches will be one less in the next Move and End phases
					continue;
				case TouchPhase.Ended:
					IncludePoint(ref rectIsDefined, ref rect, guiSpace);
					break;
				default:
					++touchesNotEnded;
					IncludePoint(ref rectIsDefined, ref rect, guiSpace);
					break;
			}
		}

		if (rectIsDefined && RectSelection)
		{
			m_bSelectRectDefined = true;
			m_SelectRect = rect;
			m_Owner.GetGameGUI().SetSelectRect(m_SelectRect);
		}
		if (touchesNotEnded < 2 && rectIsDefined)
		{
			m_bSelectRectDefined = false;
			m_Owner.OnSelectRect(rect);
			m_Owner.GetGameGUI().DropSelectRect();
		}
	}

	/// <summary>
	/// The first point collapses the rectangle to zero size at that point; later points only widen
	/// its bounds.
	/// </summary>
	private void IncludePoint(ref bool rectIsDefined, ref Rect rect, Vector2 point)
	{
		if (rectIsDefined)
		{
			rect.xMax = Mathf.Max(point.x, rect.xMax);
			rect.yMax = Mathf.Max(point.y, rect.yMax);
			rect.xMin = Mathf.Min(point.x, rect.xMin);
			rect.yMin = Mathf.Min(point.y, rect.yMin);
		}
		else
		{
			rectIsDefined = true;
			rect.xMax = rect.xMin = point.x;
			rect.yMax = rect.yMin = point.y;
		}
	}

	float GetSqrDistShiftMouse(Vector2 in_vPrevPosition, Vector2 currentPosition)
	{
		Vector3 vDummy;
		return GetSqrDistShiftMouse(in_vPrevPosition, currentPosition, out vDummy);
	}

	float GetSqrDistShiftMouse(Vector2 in_vPrevPosition, Vector2 currentPosition, out Vector3 out_vLinkLT_RB)
	{
		Vector3 prev = m_Owner.GetGameGUI().MouseToGUICoord(in_vPrevPosition);
		Vector3 current = m_Owner.GetGameGUI().MouseToGUICoord(currentPosition);

		out_vLinkLT_RB = current - prev;
		return out_vLinkLT_RB.sqrMagnitude;
	}

	/// <summary>
	/// For example, a press at GUI (10, 20) and the pointer at (40, 5) give a rectangle from x 10
	/// to 40 and y 5 to 20, and return 30² + 15² = 1125.
	/// </summary>
	float GetSqrDistShiftMouse(Vector2 in_vPrevPosition, Vector2 currentPosition, out Rect out_SelectRect)
	{
		// The rectangle spans the press and current points in GUI coordinates.
		bool rectIsDefined = false;
		out_SelectRect = new Rect();
		IncludePoint(ref rectIsDefined, ref out_SelectRect, ScreenToGUI(in_vPrevPosition));
		IncludePoint(ref rectIsDefined, ref out_SelectRect, ScreenToGUI(currentPosition));
		return GetSqrDistShiftMouse(in_vPrevPosition, currentPosition);
	}
}
