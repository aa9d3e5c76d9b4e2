namespace ColorGlassesCommon
{
	/// <summary>
	/// Important: some code relies on actual enum values, so don't modify them manually
	/// </summary>
    public enum EStopGameReason : byte
   	{
    	/// <summary>
    	/// Values run from 0 in order, so new reasons belong only at the end.
    	/// </summary>
    	TimesUp = 0,
		TurnsOver,
		Disassembled,
		Restart,
		EscapeToMenu,
		ByHelp,
		GoalAchieved
		,Undefined
	};
}
