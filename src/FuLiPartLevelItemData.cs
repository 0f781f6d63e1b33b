/*
 * Holds one level-reward entry of the welfare window: its config id, condition type and value,
 * reward goods, and claim state. IsSatisfyCondition checks the condition against the current role.
 * CompareTo sorts entries first by claim state and then by the level in the matching FuLiLevelVO
 * record.
 */
using Server.Data;
using System;
using System.Collections.Generic;
using UnityEngine;
using AldaRix.GameEngine.Logic;

public class FuLiPartLevelItemData : System.IComparable
{
    public int m_nEventID = 0;

    private int TiaoJianValueInstance = 0;
    public string TiaoJian;
    public int ID = -1;
    private int mConditionValue;
    private int mConditionType;

    private List<GoodsData> m_LstGoodsData = new List<GoodsData>();
    private FuLiPartLevelGainState m_GiftGainState = FuLiPartLevelGainState.CanNotGain;
    private string _GoodsList = string.Empty;

    /// <summary>
    /// Called with no argument, it looks up the stored ID. Called with an id, it first stores that
    /// id in ID, so later calls without an argument return the same record.
    /// </summary>
    public FuLiLevelVO GetStaticData(int id = -1)
    {
        if(id == -1)
            id = ID;
        else
            this.ID = id;
        var mData = ConfigVO<FuLiLevelVO>.Instance.GetData(id);

        return mData;
    }

    public FuLiPartLevelGainState GiftGainState
    {
        get { return m_GiftGainState; }
        set { m_GiftGainState = value; }
    }

    public int TiaoJianValue
    {
        get
        {
            return mConditionValue;
        }
        set
        {
            mConditionValue = value;
        }
    }

    public int TiaoJianType
    {
        get
        {
            return mConditionType;
        }
        set
        {
            mConditionType = value;
        }
    }

    public string GoodsList
    {
        get
        {
            return _GoodsList;
        }

        set
        {
            _GoodsList = value;
        }
    }

    public void LoadGoodsList(string goodsList, int moJing, int bindMoney)
    {

    }

    private void LoadOtherJiangLiGoodsList(int moJing, int bindMoney)
    {

    }

    /// <summary>
    /// Searches m_LstGoodsData one item at a time by goods id; an id of zero or less, or one that
    /// is not found, gives null.
    /// </summary>
    public GoodsData GetGoodsDataByID(int nID)
    {
        if(0 < nID && m_LstGoodsData != null)
        {
            for(int i = 0; i < m_LstGoodsData.Count; i++)
            {
                if(nID == m_LstGoodsData[i].GoodsID)
                    return m_LstGoodsData[i];
            }
        }

        return null;
    }

    /// <summary>
    /// 是否达到领取奖励条件
    /// </summary>
    /// <returns></returns>
    public bool IsSatisfyCondition()
    {
        // Type 0 compares the role level on its own. Type 1 counts each ChangeLifeCount as 180
        // levels, so 2 rebirths at level 50 give 2*180+50 = 410, which meets a value of 400. Any
        // other type is never satisfied.
        if(this.TiaoJianType == 0)
        {
            if(Global.Data.roleData.Level >= this.TiaoJianValue)
            {
                return true;
            }
            else
                return false;
        }
        else if(this.TiaoJianType == 1)
        {
            if((Global.Data.roleData.ChangeLifeCount * 180 + Global.Data.roleData.Level) >= this.TiaoJianValue)
            {
                return true;
            }
            else
                return false;
        }

        return false;
    }

    /// <summary>
    /// 返回值:-1,this在前;1,obj在前
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public int CompareTo(object obj)
    {
        // When the states differ, Gained entries always sort after every other state, and the
        // remaining states sort by ascending enum value. Equal states fall back to the level
        // comparison below.
        FuLiPartLevelItemData newObj = obj as FuLiPartLevelItemData;
        if(m_GiftGainState > newObj.m_GiftGainState)
        {
            //可领取的优先级排最上
            if(newObj.m_GiftGainState == FuLiPartLevelGainState.Gained)
                return -1;
            else
                return 1;
        }
        else if(m_GiftGainState < newObj.m_GiftGainState)
        {
            //可领取的优先级排最上
            if(newObj.m_GiftGainState == FuLiPartLevelGainState.Gained)
                return -1;
            else if(m_GiftGainState == FuLiPartLevelGainState.Gained)//前面是可领取状态，后面是未达成
                return 1;

            return -1;
        }

        // Ties in state are broken by the level in the config record, with the lower level first.
        FuLiLevelVO currItem = this.GetStaticData();
        FuLiLevelVO newItem = newObj.GetStaticData();

        if(currItem.level > newItem.level)
            return 1;
        else if(currItem.level < newItem.level)
            return -1;
        else
            return 0;
    }

    public void LoadGoodsList()
    {

    }

}
