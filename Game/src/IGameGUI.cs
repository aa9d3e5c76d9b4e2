using UnityEngine;

/// <summary>
/// What the mouse tracker needs from the game's interface: GUI hit tests, the selection rectangle and
/// screen to GUI coordinates.
/// </summary>
public interface IGameGUI
{
	bool IsHitInGUI(Vector2 screenPos);
	void DropSelectRect();
	void SetSelectRect(Rect in_SelectRect);
	Vector2 MouseToGUICoord(Vector2 in_MouseCoord);
}
