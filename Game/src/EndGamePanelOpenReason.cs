/// <summary>
/// Why the end-of-game panel opens; each name is also the localization key of the panel's text.
/// </summary>
public enum EndGamePanelOpenReason
{
	None,
	Paused,
	Continue,
	ByHelp,
	Disassembled,
	GoalAchieved,
	TimesUp,
	TurnsOver,
}
