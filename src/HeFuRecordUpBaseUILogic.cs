using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;

/// <summary>
/// 合服累计登录、充值、消费界面基类: the role's total since the merge (TotalLabel) and one row per tier of
/// the event's table (ItemGrid, rows cloned from ItemPrefab, named by the tier ID): what the tier needs, its
/// goods, and a claim button for a tier reached and not yet taken. The server's info (3297) holds a
/// ResNYActivityTotalConsumData: the total and each tier's state (0 not reached, 1 can take, 2 taken).
/// </summary>
public class HeFuRecordUpBaseUILogic : TMUIBase
{
    protected const string n_CloseBtn = "CloseBtn";
    protected const string n_TotalLabel = "TotalLabel";
    protected const string n_ItemGrid = "ItemGrid";
    protected const string n_ItemPrefab = "ItemPrefab";
    protected const string n_NeedLabel = "NeedLabel";
    protected const string n_GoodsLabel = "GoodsLabel";
    protected const string n_GetBtn = "GetBtn";
    protected const string n_HaveGetObj = "HaveGetObj";

    protected UIGrid m_ItemGrid;
    protected GameObject m_ItemPrefab;

    /// <summary>
    /// 档的行: 档ID -> row
    /// </summary>
    protected Dictionary<int, GameObject> m_Rows = new Dictionary<int, GameObject>();

    public ResHFActivityData m_ActivityData;
    public ResHFActivityAwardData m_AwardData;

    /// <summary>
    /// 活动类型 (the tab's, sent in the requests)
    /// </summary>
    protected virtual HeFuHuoDongType GetHeFuHuoDongType()
    {
        return HeFuHuoDongType.TotalLogin;
    }

    /// <summary>
    /// 读哪张表
    /// </summary>
    protected virtual HeFuActivitiesType GetActivitiesType()
    {
        return HeFuActivitiesType.ETotalLogin;
    }

    /// <summary>
    /// 表里的各档: derived windows call AddRow for each row of their table
    /// </summary>
    protected virtual void AddRows()
    {
    }

    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        TMButton closeBtn = GetTMButton(n_CloseBtn);
        if (closeBtn != null)
        {
            closeBtn.MouseLeftButtonUp = OnCloseBtnClick;
        }
        m_ItemGrid = GetGrid(n_ItemGrid);
        m_ItemPrefab = GetGameObject(n_ItemPrefab);
        m_ItemPrefab.SetActive(false);
        m_Rows.Clear();
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        HeFuRecordUpManager.Instance.OpenedActivityType = GetActivitiesType();
        HeFuRecordUpManager.Instance.InitLocalDic();
        AddRows();
        m_ItemGrid.Reposition();
        HeFuRecordUpManager.Instance.CMD_SPR_MERGESERVER_INFOS_UpMsg(GetHeFuHuoDongType());
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    /// <summary>
    /// 一档: need 为要的天数或钻石, goods 为奖励 "物品,数量,...|..."
    /// </summary>
    protected void AddRow(int id, int need, string goods)
    {
        GameObject row = NGUITools.AddChild(m_ItemGrid.gameObject, m_ItemPrefab);
        row.name = id.ToString();
        row.SetActive(true);
        GetLabel(n_NeedLabel, row).text = need.ToString();
        GetLabel(n_GoodsLabel, row).text = GoodsManager.GetGoodsListText(UIHelper.ParseRewardGoodsList(goods));
        TMButton getBtn = GetTMButton(n_GetBtn, row);
        getBtn.isEnabled = false;
        getBtn.MouseLeftButtonUp = delegate(GameObject s)
        {
            HeFuRecordUpManager.Instance.CMD_SPR_MERGESERVER_AWARD_UpMsg(GetHeFuHuoDongType(), id);
        };
        GetGameObject(n_HaveGetObj, row).SetActive(false);
        m_Rows[id] = row;
    }

    /// <summary>
    /// 一档的状态: 0 未达到(按钮不可点), 1 可领, 2 已领
    /// </summary>
    private void SetRowState(GameObject row, int state)
    {
        TMButton getBtn = GetTMButton(n_GetBtn, row);
        getBtn.gameObject.SetActive(state != 2);
        getBtn.isEnabled = state == 1;
        GetGameObject(n_HaveGetObj, row).SetActive(state == 2);
    }

    public void RefreshActivityInfo(ResHFActivityData data)
    {
        m_ActivityData = data;
        ResNYActivityTotalConsumData info = DataHelperEx.BytesToObject<ResNYActivityTotalConsumData>(data.objArray, 0, data.objArray.Length);
        if (info == null)
        {
            return;
        }
        GetLabel(n_TotalLabel).text = info.nTotalConsum.ToString();
        for (int i = 0; info.consumList != null && i < info.consumList.Count; i++)
        {
            GameObject row;
            if (m_Rows.TryGetValue(info.consumList[i].id, out row))
            {
                SetRowState(row, info.consumList[i].state);
            }
        }
    }

    /// <summary>
    /// 领取结果: 1 成功, 否则提示错误
    /// </summary>
    public void RefreshAwardResult(ResHFActivityAwardData data)
    {
        m_AwardData = data;
        if (data.resCode != 1)
        {
            HeFuRecordUpManager.Instance.ShowErrorCodeMsg((MergeActivityErrorCode)data.resCode);
            return;
        }
        GameObject row;
        if (m_Rows.TryGetValue(data.value, out row))
        {
            SetRowState(row, 2);
        }
    }

    public override void Close()
    {
        m_Rows.Clear();
        base.Close();
    }
}
