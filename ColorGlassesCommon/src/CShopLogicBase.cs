using System;

namespace ColorGlassesCommon
{
    /// <summary>
    /// Shop rules shared by the game and the server.
    /// </summary>
    [Serializable]
    public class CShopLogicBase
    {
        /// <summary>
        /// The reason logged for the price paid for a thing.
        /// </summary>
        public static readonly FundModReason CreateThingReason = FundModReason.BuyThing;

        /// <summary>
        /// The reason logged for the price paid for a fund.
        /// </summary>
        public static readonly FundModReason CreateFundReason = FundModReason.BuyFund;
    }
}
