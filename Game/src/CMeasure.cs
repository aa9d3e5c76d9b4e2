/*
 * Adds up real time per named phase: each Check adds the seconds since the last Start, Check or
 * Clear to that phase's total and restarts the timer, so a run of Checks splits one timeline into
 * phases. ToString reports the totals that are above zero.
 */
using System.Collections.Generic;
using UnityEngine;

public class CMeasure
{
    private double m_TimeStamp;
    private readonly List<double> m_PhaseTimes;

    public CMeasure()
    {
        m_PhaseTimes = new List<double>();
        // Adds one zeroed slot for each enum value from First up to, but not including, Last.
        for (var en = EMeasureName.First; en != EMeasureName.Last; en++)
        {
            m_PhaseTimes.Add(0);
        }

        m_TimeStamp = Time.realtimeSinceStartup;
    }

    public void Clear()
    {
        for (var en = EMeasureName.First; en != EMeasureName.Last; en++)
        {
            m_PhaseTimes[(int) en] = 0;
        }

        m_TimeStamp = Time.realtimeSinceStartup;
    }

    public void Start()
    {
        m_TimeStamp = Time.realtimeSinceStartup;
    }

    public void Check(EMeasureName in_MeasureName)
    {
        var now = Time.realtimeSinceStartup;
        var diff = now - m_TimeStamp;
        m_PhaseTimes[(int) in_MeasureName] = m_PhaseTimes[(int) in_MeasureName] + diff;
        m_TimeStamp = Time.realtimeSinceStartup;
    }

    public override string ToString()
    {
        var res = string.Empty;

        for (var en = EMeasureName.First; en != EMeasureName.Last; en++)
        {
            // Phases never checked stay at zero and are left out; a phase with 0.125 s prints as
            // "name: 0.12500; ".
            if (m_PhaseTimes[(int) en] <= 0) continue;
            res = res + en + ": " + m_PhaseTimes[(int) en].ToString("F5") + "; ";
        }

        return res;
    }
}
