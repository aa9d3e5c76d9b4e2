/*
 * Serializable shop article holding an ID, a price, and paid and free unit counts.
 */
using System;

namespace ColorGlassesCommon
{
    [Serializable]
    public class ServerArticle
    {
        public string Id;
        public int Count;
        public int CountFree;
        public int Price;

        /// <summary>
        /// Paid plus free units: Count 10 with CountFree 2 gives 12.
        /// </summary>
        public int TotalCount
        {
            get
            {
                return Count + CountFree;
            }
        }

    }
}
