using UnityEngine;
using System.Collections.Generic;

public static class NGUISupport
{	
	public static bool PlayTweensInChildren(GameObject gameObject, bool forward, int group = -1, AnimationOrTween.DisableCondition disableCondition = AnimationOrTween.DisableCondition.DisableAfterReverse) {
		return PlayTweensImpl(gameObject, forward, gameObject.GetComponentsInChildren<UITweener>(), group, disableCondition);
	}

	public static bool PlayTweens(GameObject gameObject, bool forward, int group = -1, AnimationOrTween.DisableCondition disableCondition = AnimationOrTween.DisableCondition.DisableAfterReverse)
	{
		return PlayTweensImpl(gameObject, forward, gameObject.GetComponents<UITweener>(), group, disableCondition);
	}

	/// <summary>
	/// Plays tweens matching the group, or all when group is -1, then sets up an EndTweenDisabler
	/// for the Once-style ones. Returns whether any tween matched.
	/// </summary>
	private static bool PlayTweensImpl(GameObject gameObject, bool forward, UITweener[] tweeners, int group, AnimationOrTween.DisableCondition disableCondition) {
		int activated = 0;
		var list = new List<UITweener>(tweeners.Length);
		foreach (var t in tweeners) {
			if (group == -1 || group == t.tweenGroup) {
				activated++;
				
				// The first Play sets the direction, and ResetToBeginning then restarts from the
				// start of that direction instead of reversing from the current point.
				t.Play(forward);
				// нет реверса, играть с начала
				t.ResetToBeginning();
				t.Play(forward);
				// отключать если onlyOnce
				if (t.style == UITweener.Style.Once)
					list.Add(t);
			}
		}
		
		// The object is activated first because its disabler only runs while the object is active.
		if (activated > 0 && disableCondition != AnimationOrTween.DisableCondition.DoNotDisable) {
			if (!gameObject.activeSelf)
				gameObject.SetActive(true);
			var tweenDisabler= gameObject.GetComponent<EndTweenDisabler> ();
			if (!tweenDisabler)
				tweenDisabler = gameObject.AddComponent<EndTweenDisabler> ();
			tweenDisabler.disableWhenFinished = disableCondition;
			tweenDisabler.Tweeners = list.ToArray ();
			tweenDisabler.enabled = true;
		}

		return activated != 0;		
	}
	/// <summary>
	/// проведем луч, если в gui, вернее если в выбранных классах 
	/// </summary>
	public static bool IsHitInGUI(Vector2 screenPos){
		return UICamera.Raycast(screenPos);
	}
	/// <summary>
	/// проведем луч, если в gui, вернее если в выбранных классах 
	/// </summary>
	public static bool IsHitInGUI(Vector2 screenPos, out string sGUIName){
		
		if (UICamera.Raycast(screenPos)){
			sGUIName = (UICamera.hoveredObject != null) ? UICamera.hoveredObject.name : string.Empty;
			return true;
		}
		sGUIName = string.Empty;
		return false;
	}
	
	//--------------------------------------------------
	/// <summary>
	/// возвращает координату в NGUI нативного разрешения
	/// </summary>
	public static Vector3 ScreenToNGUI(Vector3 screenPoint)
	{
		// Moves the origin from the bottom-left corner to screen centre, then scales to NGUI
		// units; e.g. on a 1280x720 screen with an active height of 720, (640,360) maps to (0,0).
		return ScaleForNGUI(screenPoint - new Vector3(Screen.width, Screen.height, 0f) * 0.5f);
	}
	
	/// <summary>
	/// возвращает НЕ произвольный вектор в СК NGUI в СК разрешения экрана
	/// </summary>
	public static Vector3 NGUIToScreen(Vector3 nguiPoint)
	{		
		// Uses the first UIRoot only; at least one must exist. Scale is screen height over active
		// height, the inverse of ScaleForNGUI.
		float h = UIRoot.list[0].activeHeight;
		float s = Screen.height / h;		
		nguiPoint.Scale(new Vector3(s,s,1));
		return nguiPoint + new Vector3(Screen.width, Screen.height, 0) * 0.5f;
	}
	
	/// <summary>
	///Масштабирование координат экрана к NGUI
	/// вернет произвольный вектор screenPoint в неоходимом масштабе для NGUI
	/// </summary>
	public static Vector3 ScaleForNGUI(Vector3 screenPoint)
	{		
		float h = UIRoot.list[0].activeHeight;
		float s = h / Screen.height;		
		screenPoint.Scale(new Vector3(s,s,1));
		return screenPoint;
	}
	
	/// <summary>
	/// Функция возвращает локальные координаты объекта относительно верхнего родителя.
	/// всегда требуется учитывать влияние матрицы масштабирования UI
	/// </summary>
	public static Vector3 GetTOPNGUICoord(Transform in_t)
	{
		// Adds up local positions all the way to the root and ignores parent scale and rotation,
		// so the result is only right when these are identity.
		Vector3 summ = in_t.localPosition;
		//так как top parent != null, то UIRect не используем
		for ( Transform par = in_t.parent; par != null; par = par.parent)
		{
			summ += par.localPosition;
		}

		return summ;
	}
	
	public static Vector3 GetNGUIElementCoordToScreen(this Transform in_t)
	{
		Vector3 localCoord =  GetTOPNGUICoord( in_t );
		return NGUIToScreen ( localCoord ); 
	}



	
	
	public static void SetWidgetText(GameObject in_Widget, string in_Text)
	{
		if (in_Widget == null)
		{
			return;
		}

		UILabel label = in_Widget.GetComponent<UILabel>();
		if (label != null)
		{
			label.text = in_Text;
		}
	}

	public static void SetWidgetProgress(GameObject in_Widget, float in_Value)
	{
		if (in_Widget == null)
		{
			return;
		}

		UISlider slider = in_Widget.GetComponent<UISlider>();
		if (slider != null)
		{
			slider.value = in_Value;
			slider.ForceUpdate();
		}
	}

	public static string NumToStringForGrid(uint in_Num)
	{
		// Zero-pads to five digits, e.g. 42 becomes "00042", so strings sort in numeric order;
		// longer numbers keep all their digits.
		return  in_Num.ToString("d5");
	}
}
