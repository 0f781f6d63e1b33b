/*
 * A full-screen list of VIP dungeons built from the activity table rows of one group. For each row
 * it looks up the dungeon config and the role's per-dungeon record, then fills a cloned
 * VIPFuBenItemLogic row. Each row gets OnItemClick, which expands the clicked row and collapses
 * all the others. The list is rebuilt after each layout load.
 */
using System.Collections.Generic;
using AldaRix.Common;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;

/// <summary>
/// VIP副本
/// </summary>
public class VIPFuBenLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";
    private const string n_ItemGrid = "ItemGrid";
    private const string n_VIPFuBenItem = "VIPFuBenItem";

    /// <summary>
    /// 活动表里VIP副本那几行的活动组(每行一个VIP副本, HuoDongMap 为它的副本)
    /// </summary>
    private const int VIPFuBenTeam = 53;

    private TMButton m_CloseBtn;
    private List<VIPFuBenItemLogic> m_Items = new List<VIPFuBenItemLogic>();

    public VIPFuBenLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_VIPFuBenUIlogic;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = true;
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_VIPFUBEN_PATH);
        OpenForm();
    }

    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        m_CloseBtn = GetTMButton(n_CloseBtn);
        if (m_CloseBtn != null)
        {
            m_CloseBtn.MouseLeftButtonUp = OnCloseBtnClick;
        }
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        ShowItems();
    }

    /// <summary>
    /// 每个VIP副本一项: 名字, 要的VIP等级, 今天的进入次数, 奖励, 自己最快的通关; 它的进入按钮进副本
    /// </summary>
    private void ShowItems()
    {
        UIGrid grid = GetGrid(n_ItemGrid);
        GameObject template = GetGameObject(n_VIPFuBenItem);
        // m_Items holds the rows so that OnItemClick can reach all of them.
        m_Items.Clear();
        ListView<ActivityAllVO> list = ActivityAllVO.GetAllDataByTeamType(VIPFuBenTeam);
        for (int i = 0; i < list.Count; i++)
        {
            FuBenVO fuben = FuBenVO.GetFuBenVOById(list[i].HuoDongMap);
            // A row whose HuoDongMap has no dungeon config is skipped, but index still counts it,
            // so row indexes can skip numbers.
            if (null == fuben)
            {
                continue;
            }
            // data can be null when the role has no record for this dungeon; the counts then
            // default to 0.
            FuBenData data = Global.GetFuBenData(fuben.ID);
            GameObject go = NGUITools.AddChild(grid.gameObject, template);
            go.name = fuben.ID.ToString();
            go.SetActive(true);
            // The template must carry a VIPFuBenItemLogic component.
            VIPFuBenItemLogic item = go.GetComponent<VIPFuBenItemLogic>();
            item.index = i;
            item.copyID = fuben.ID;
            item.MapCode = fuben.MapCode;
            item.ItemName = list[i].HuoDongName;
            item.OpenVipNum = list[i].NeedVip;
            item.kaiQiTiaoJian = fuben.MinLevel.ToString();
            item.SaoDangYaoqiu = string.Empty;
            item.MaxEnterNum = fuben.EnterNumber;
            item.EnterNum = null != data ? data.EnterNum : 0;
            item.FinishNum = null != data ? data.FinishNum : 0;
            item.rewardGoods = fuben.RewardGoods;
            // No ranking is filled here: the top name stays empty and the time stays -1.
            item.TopName = string.Empty;
            item.TopTime = -1;
            // The fastest-clear fields are filled only after at least one finish. A FinishNum
            // above 0 means data was not null, since it defaults to 0 otherwise.
            item.MySpeed = item.FinishNum > 0 ? Global.Data.roleData.RoleName : string.Empty;
            item.MySpeedTime = item.FinishNum > 0 ? data.QuickPassTimer : -1;
            item.InitData(OnItemClick);
            m_Items.Add(item);
        }
        grid.Reposition();
    }

    /// <summary>
    /// 点了一项: 展开它的信息, 收起其他的
    /// </summary>
    private void OnItemClick(VIPFuBenItemLogic item)
    {
        for (int i = 0; i < m_Items.Count; i++)
        {
            // Only the row that is the clicked item shows its info.
            m_Items[i].ShowInfoMsg(m_Items[i] == item);
        }
    }
}
