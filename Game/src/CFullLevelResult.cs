/*
 * Pairs a level's core parameters with its statistic result and writes both into a form as Base64
 * strings produced by ObjectSerializator.
 */
using ColorGlassesCommon;

public class CFullLevelResult
{
    public readonly CLevelCoreParams m_CoreParams;
    public readonly ColorGlassesCommon.CStatisticLevelResult m_Result;

    public CFullLevelResult(CLevelCoreParams in_CoreParams, ColorGlassesCommon.CStatisticLevelResult in_Result)
    {
        m_CoreParams = in_CoreParams;
        m_Result = in_Result;
    }

    /// <summary>
    /// Adds the "CoreParams" and "Result" fields to the form the caller passes in, rather than
    /// returning anything.
    /// </summary>
    public void SaveToAdvWWWForm(AdvWWWForm out_Form)
    {
        out_Form.AddField(@"CoreParams", ObjectSerializator.SaveToBase64String(m_CoreParams));
        out_Form.AddField(@"Result", ObjectSerializator.SaveToBase64String(m_Result));
    }
}
