/*
 * Base for list cells: subclasses override the empty refresh and selection hooks, and Click
 * reports the cell to OnSelectItemHandler when one is set.
 */
using UnityEngine;

public class XBaseCell : MonoBehaviour
{
    public System.Action<XBaseCell> OnSelectItemHandler;

    public int CellIndex
    {
        get;
        set;
    }
 

    public virtual void OnRefreshItemData(object o)
    {
       
    }
    public virtual void OnSelectedItem(bool selected)
    {
       
    }

    public void Click()
    {
        if (OnSelectItemHandler != null) 
        {
            OnSelectItemHandler(this);
        }
    }
}
