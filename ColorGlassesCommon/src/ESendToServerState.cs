using System;

namespace ColorGlassesCommon
{
    /// <summary>
    /// Where a locally kept item stands with the server. Saved as a number, so new states go only
    /// at the end.
    /// </summary>
    [Serializable]
    public enum ESendToServerState
    {
        /// <summary>
        /// 0, so a new item that nobody marked is sent.
        /// </summary>
        NeedSend = 0,
        WasSent,
        DBSaved
    }
}
