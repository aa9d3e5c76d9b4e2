/*
 * Serializable pairing of a fund value with a free-text details string.
 */
using System;

namespace ColorGlassesCommon
{
    [Serializable]
    public class OrderInfo
    {
        public CFundI Fund;
        public string Details;
    }
}
