/*
 * Serializable request naming an order by player, platform and order ID.
 */
using System;

namespace ColorGlassesCommon
{
    [Serializable]
    public class RequestOrderInfo
    {
        public long PlayerID;
        public string PlatformID;
        public string OrderID;
    }
}
