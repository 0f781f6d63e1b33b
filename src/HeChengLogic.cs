/*
 * Shows one item merge. RefreshUI takes the first table row whose Type is RongHe_DAOJU, fills the
 * name, material and gold labels from it, and records through SetCanHeCheng whether the player has
 * enough material and gold. The merge button sends that row's ID to the server. RefreshData takes
 * the server's result, reloads the labels and hints success or failure. The static m_CanHeCheng
 * map is shared by every merge kind, so other code can read a kind's flag through CheckCanHeCheng
 * without this window being open.
 */
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using System.Collections.Generic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 道具合成
/// </summary>
public class HeChengLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";
    private const string n_GoodsName_Lbl = "GoodsName_Lbl";
    private const string n_NeedGoods_Lbl = "NeedGoods_Lbl";
    private const string n_CostMoney_Lbl = "CostMoney_Lbl";
    private const string n_HeChengBtn = "HeChengBtn";

    private TMButton m_CloseBtn;
    private UILabel m_GoodsName_Lbl;
    private UILabel m_NeedGoods_Lbl;
    private UILabel m_CostMoney_Lbl;
    private TMButton m_HeChengBtn;

    /// <summary>
    /// 显示的合成(合成表里道具合成的第一行)
    /// </summary>
    private HeChengVO m_CurVO;

    public HeChengLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_HeCheng_DaoJu;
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
        LoadUIByPath(UIConst.UI_HECHENG_PATH);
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
        m_GoodsName_Lbl = GetLabel(n_GoodsName_Lbl);
        m_NeedGoods_Lbl = GetLabel(n_NeedGoods_Lbl);
        m_CostMoney_Lbl = GetLabel(n_CostMoney_Lbl);
        m_HeChengBtn = GetTMButton(n_HeChengBtn);
        if (m_HeChengBtn != null)
        {
            m_HeChengBtn.MouseLeftButtonUp = OnHeChengBtnClick;
        }
        RefreshUI();
    }

    /// <summary>
    /// 合成: 服务器回 GET_MERGENEWGOODS (132) "角色ID:结果:新物品DbID:孔数"
    /// </summary>
    private void OnHeChengBtnClick(GameObject go)
    {
        if (m_CurVO != null)
        {
            GameInstance.Game.SpriteMergeNewGoods(m_CurVO.ID);
        }
    }

    /// <summary>
    /// 显示合成出的物品, 材料(背包里有的/需要的)和金币, 并记下能否合成
    /// </summary>
    public void RefreshUI()
    {
        m_CurVO = null;
        // Only the first matching row is used. With no RongHe_DAOJU row, m_CurVO stays null, the
        // labels keep their old text, the can-merge flag keeps its last value and the merge button
        // sends nothing.
        foreach (HeChengVO vo in ConfigVO<HeChengVO>.Instance.GetDataList())
        {
            if (vo.Type == (int)RongHeLogic.RongHe_DAOJU)
            {
                m_CurVO = vo;
                break;
            }
        }
        if (m_CurVO == null || m_GoodsName_Lbl == null)
        {
            return;
        }
        // have counts the material across the bag. For example, 3 owned against a NeedGoodsCount
        // of 5 shows "name 3/5" and records false even when there is enough gold.
        int have = GoodsManager.GetTotalGoodsCountByID(m_CurVO.NeedGoodsID);
        m_GoodsName_Lbl.text = GoodsManager.GetGoodsNameByID(m_CurVO.GoodsID);
        m_NeedGoods_Lbl.text = string.Format("{0} {1}/{2}", GoodsManager.GetGoodsNameByID(m_CurVO.NeedGoodsID), have, m_CurVO.NeedGoodsCount);
        m_CostMoney_Lbl.text = m_CurVO.Money.ToString();
        SetCanHeCheng(RongHeLogic.RongHe_DAOJU, have >= m_CurVO.NeedGoodsCount && Global.Data.roleData.Money1 >= m_CurVO.Money);
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    /// <summary>
    /// 合成的种类 (元素饰品 / 装备 / 道具 / 宝石 / 宝石精琢 / 果实)
    /// </summary>
    public enum RongHeLogic
    {
        RongHe_YUANSU,
        RongHe_ZHUANGBEI,
        RongHe_DAOJU,
        RongHe_BAOSHIBAOSHI,
        RongHe_BAOSHISIJI,
        RongHe_GUOSHI,
    }

    /// <summary>
    /// 各种类当前是否有可合成的 (合成界面计算后记下, 入口红点读取)
    /// </summary>
    private static Dictionary<RongHeLogic, bool> m_CanHeCheng = new Dictionary<RongHeLogic, bool>();

    public static bool CheckCanHeCheng(RongHeLogic type)
    {
        bool can;
        // A kind that was never set reads as false.
        return m_CanHeCheng.TryGetValue(type, out can) && can;
    }

    /// <summary>
    /// 记下种类 type 是否有可合成的
    /// </summary>
    public static void SetCanHeCheng(RongHeLogic type, bool can)
    {
        m_CanHeCheng[type] = can;
    }

    /// <summary>
    /// 合成结果: 成功 (>= 0) 提示成功, 否则提示失败; 刷新材料
    /// </summary>
    public void RefreshData(int result)
    {
        RefreshUI();
        // Any non-negative result counts as success. A negative one is appended to the failure
        // text, so -2 shows the failure string followed by -2.
        if (result >= 0)
        {
            Super.HintMainText(TMLocalization.Get("STR_CAOZUOCHENGGONG5924"));
        }
        else
        {
            Super.HintMainText(TMLocalization.Get("STR_CAOZUOSHIBAI") + result);
        }
    }
}
