// Stand-in for the NGUI UIPopupList: a drop-down choice of strings; choosing one runs onChange
// (UIPopupList.current is the list).
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : MonoBehaviour
{
    public static UIPopupList current;

    [System.NonSerialized]
    public List<EventDelegate> onChange = new List<EventDelegate>();

    private string m_Selected;

    public string value
    {
        get { return m_Selected; }
        set
        {
            if (m_Selected == value)
            {
                return;
            }
            m_Selected = value;
            if (current == null)
            {
                current = this;
                EventDelegate.Execute(onChange);
                current = null;
            }
        }
    }
}
