/*
 * Shows a full-screen window with one piece of equipment, its forge level and the cost of the next
 * level. The static curData chooses the item. RefreshUI re-reads it by DbID, falls back to the
 * first worn item, then fills the labels from the CQQiangHuaVO row for the next level. The forge
 * button sends the item's Id to the server, and NotifyForgetResult swaps in the updated goods and
 * refreshes.
 */
using AldaRix.GameFramework.Logic;
using Server.Data;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 炼炉强化
/// </summary>
public class NewQiangHuaLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";
    private const string n_EquipName_Lbl = "EquipName_Lbl";
    private const string n_QiangHuaLevel_Lbl = "QiangHuaLevel_Lbl";
    private const string n_CostMoney_Lbl = "CostMoney_Lbl";
    private const string n_CostStone_Lbl = "CostStone_Lbl";
    private const string n_QiangHuaBtn = "QiangHuaBtn";

    private TMButton m_CloseBtn;
    private UILabel m_EquipName_Lbl;
    private UILabel m_QiangHuaLevel_Lbl;
    private UILabel m_CostMoney_Lbl;
    private UILabel m_CostStone_Lbl;
    private TMButton m_QiangHuaBtn;

    public NewQiangHuaLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_LianLuQiangHua;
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
        LoadUIByPath(UIConst.UI_NEWQIANGHUA_PATH);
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
        m_EquipName_Lbl = GetLabel(n_EquipName_Lbl);
        m_QiangHuaLevel_Lbl = GetLabel(n_QiangHuaLevel_Lbl);
        m_CostMoney_Lbl = GetLabel(n_CostMoney_Lbl);
        m_CostStone_Lbl = GetLabel(n_CostStone_Lbl);
        m_QiangHuaBtn = GetTMButton(n_QiangHuaBtn);
        if (m_QiangHuaBtn != null)
        {
            m_QiangHuaBtn.MouseLeftButtonUp = OnQiangHuaBtnClick;
        }
        RefreshUI();
    }

    /// <summary>
    /// 强化: 把要强化的装备发给服务器, 回复 866 (QingHuaRespond)
    /// </summary>
    private void OnQiangHuaBtnClick(GameObject go)
    {
        // With no item selected, no request is sent and no wait indicator is shown.
        if (curData == null)
        {
            return;
        }
        // The wait indicator is shown before the request goes out.
        Super.ShowNetWaiting();
        GameInstance.Game.SpriteQiangHua(curData.Id);
    }

    /// <summary>
    /// 显示要强化的装备(没有指定时为身上的第一件), 它的强化等级和强化到下一级的花费(CQQiangHua 表)
    /// </summary>
    public void RefreshUI()
    {
        // 背包整个换过(RESETBAG)后按 DbID 取现在的数据
        curData = curData != null ? GoodsManager.GetGoodsDataByDbID(curData.Id) : null;
        // Falls back to whichever worn item the dictionary enumerates first.
        if (curData == null)
        {
            foreach (GoodsData goods in GoodsManager.GetUsingGoodsDataList().Values)
            {
                curData = goods;
                break;
            }
        }
        // Also stops when the labels were not found, as when this runs before InitializeComponent.
        if (curData == null || m_EquipName_Lbl == null)
        {
            return;
        }
        m_EquipName_Lbl.text = GoodsManager.GetGoodsNameByID(curData.GoodsID);
        m_QiangHuaLevel_Lbl.text = "+" + curData.Forge_level;
        // Looks up the next level's row; for example, +7 reads row 8. When there is no row, the
        // max-level text shows and the stone cost is cleared.
        CQQiangHuaVO vo = ConfigVO<CQQiangHuaVO>.Instance.GetData(curData.Forge_level + 1);
        if (vo == null)
        {
            m_CostMoney_Lbl.text = TMLocalization.Get("STR_YIDADAOQIANGHUASHANG4248");
            m_CostStone_Lbl.text = string.Empty;
            return;
        }
        m_CostMoney_Lbl.text = vo.Money.ToString();
        // The stone text is the name followed by owned/required, for example 12/10; it is empty
        // when the row needs no material.
        m_CostStone_Lbl.text = vo.Prop_0_Id > 0 ? string.Format("{0} {1}/{2}", GoodsManager.GetGoodsNameByID(vo.Prop_0_Id), GoodsManager.GetTotalGoodsCountByID(vo.Prop_0_Id), vo.Prop_0_Count) : string.Empty;
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    /// <summary>
    /// 要强化的装备 (打开前设置)
    /// </summary>
    public static GoodsData curData;

    /// <summary>
    /// 强化的结果 (0 成功, 其余的提示 QingHuaRespond 已给出): 换成新的装备数据, 刷新等级和花费
    /// </summary>
    public void NotifyForgetResult(int result, long goodsDbID, int forgeLevel, int materialCost, int binding)
    {
        // If the goods is not found the old curData stays, and RefreshUI still re-reads it by
        // DbID.
        GoodsData goods = GoodsManager.GetGoodsDataByDbID(goodsDbID);
        if (goods != null)
        {
            curData = goods;
        }
        RefreshUI();
    }
}
