using System;

namespace ColorGlassesCommon
{
    /// <summary>
    /// One level's saved result, identified by the level's core params; this is what goes to and
    /// comes from the server.
    /// </summary>
    [Serializable]
    public class CLevelSave
    {
        public CLevelCoreParams m_CoreParams;
        public CLevelValue      m_Value;

        public CLevelSave(CLevelCoreParams in_CoreParams, CLevelValue in_Value)
        {
            m_CoreParams = in_CoreParams;
            m_Value = in_Value;
        }

        /// <summary>
        /// The value is a struct and so is copied; the core params, which name the level, are
        /// shared.
        /// </summary>
        public CLevelSave(CLevelSave in_Src)
        {
            m_CoreParams = in_Src.m_CoreParams;
            m_Value = in_Src.m_Value;
        }

        public override string ToString()
        {
            return string.Format("{0}: {1}", m_CoreParams, m_Value);
        }
    }
}
