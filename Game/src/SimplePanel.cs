/*
 * Panel that closes when clicked if m_CloseOnClick is set, and closes itself m_TimeVisible seconds
 * after each enable if that value is positive.
 */
using UnityEngine;

class SimplePanel : BaseUIPanel
{
    public int m_TimeVisible = 5;
    public bool m_CloseOnClick = true;

    void OnClick()
    {
        if(m_CloseOnClick)
        {
            Close();
        }
    }

    protected new void OnEnable()
    {
        if(m_TimeVisible > 0)
        {
            // Close is scheduled by name through Invoke.
            Invoke("Close", m_TimeVisible);
        }
        base.OnEnable();
    }
}
