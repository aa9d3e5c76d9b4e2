using System;

namespace ColorGlassesCommon
{
	/// <summary>
	/// Important: some code relies on actual enum values, so don't modify them manually
	/// </summary>
	[Serializable]
	public enum FundModReason
	{
		/// <summary>
		/// Values are implicit and stored or sent as numbers, so add new reasons only at the end.
		/// </summary>
		BuyThing = 0,
		BuyFund,
		LevelScore,
		Money,      
		Console,    
		Meister,    
		LevelLife,  
		UnlockLevel 
		,Bought    
        ,Advertising
        ,WinReward
        ,Regened
	}
}
