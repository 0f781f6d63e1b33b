/*
 * Holds per-item state for two activity lists. Each type resolves its goal config by item id, and
 * the list item also sorts by claim state.
 */
using System;

public class XinFuKuangHuanItemData : System.IComparable
{
    public int                          curDay;

    public int                          tabId;
    public int                          tId;//主键
    public int                          itemId;
    private int                         mBtnState = 0;
    public Server.Data.SevenDaysActivityData serverData;


    public XinFuKuangHuanItemData()
    {

    }
    /// <summary>
    /// An id of 0 means the stored itemId is used. Any other id overwrites itemId before the config
    /// lookup.
    /// </summary>
    public XinFuKuangHuanGoalVO GetStaticData(int id = 0)
    {
        if (id == 0)
            id = itemId;
        else
            itemId = id;
        XinFuKuangHuanGoalVO vo = ConfigVO<XinFuKuangHuanGoalVO>.Instance.GetData(id);
        return vo;
    }


    /// <summary>
    /// Claimable (1) sorts first, then not claimable (0), then claimed (2). Items with the same
    /// state fall back to itemId in ascending order. For example, states 2, 0, 1 sort to 1, 0, 2. A
    /// null or non-item argument compares as equal.
    /// </summary>
    public int CompareTo(object obj)
    {
        XinFuKuangHuanItemData other = obj as XinFuKuangHuanItemData;
        if (other == null)
        {
            return 0;
        }
        if (this.mBtnState != other.mBtnState)
        {
            if (other.mBtnState == 2)
            {
                return -1;
            }
            else
                if (this.mBtnState == 2)
            {
                return 1;
            }
            else
                    if (other.mBtnState == 1)
            {
                return 1;
            }
            else
                        if (this.mBtnState == 1)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }
        // Equal itemIds compare as equal.
        return this.itemId.CompareTo(other.itemId);
    }

    public int BtnState 
    { 
        get {  return mBtnState; }
        set { mBtnState = value; }
    }//领取状态0不可领取1可以领取2已经领取

}


public class XinFuKuangHuanShopItemData
{
    public int                          curDay;

    public int                          tabId;
    public int                          tId;//主键
    public int                          itemId;
    private int                         mBtnState = 0;


    public XinFuKuangHuanShopItemData()
    {

    }
    /// <summary>
    /// Uses the same lookup rule as XinFuKuangHuanItemData.GetStaticData.
    /// </summary>
    public XinFuKuangHuanGoalVO GetStaticData(int id = 0)
    {
        if (id == 0)
            id = itemId;
        else
            itemId = id;
        XinFuKuangHuanGoalVO vo = ConfigVO<XinFuKuangHuanGoalVO>.Instance.GetData(id);
        return vo;
    }

    public int BtnState
    {
        get { return mBtnState; }
        set { mBtnState = value; }
    }//领取状态0不可领取1可以领取2已经领取

}
