using UnityEngine;

/// <summary>
/// Receives what CMouseTracker makes of the mouse or touch input.
/// </summary>
public interface IMouseTrackerOwner
{
	bool OnLMBPress(Vector3 in_Position);
	bool OnLMBClick(Vector3 in_Position, bool in_bDblClick);
	void OnSelectRect(Rect in_SelectRect);
	void OnLMBWorldClick(RaycastHit in_Hit, bool in_bDblClick);
	int GetLayerMaskForFirstClick();
	float GetSphereCastRadius();
	MonoBehaviour GetComponent();
	float GetMultiClickInterval();
	IGameGUI GetGameGUI();
}
