/*
 * Shows an equipment's enchant panel and sends the enchant request. SetCurEquip and HandleFumo set
 * the equipment and call RefreshUI, which picks the enchant row through GetFuMoVO and splits its
 * material cost through GetNeedGoods. Both cost buttons run the same checks in OnFuMoBtnClick,
 * with cost type 0 or 1, before sending command 1917. The row is recomputed on every click.
 */
using Server.Data;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 装备附魔: 物品提示给的装备, 它的附魔属性, 附魔表(CQ_FuMo.xml 里 ID 不大于装备等级的最后一行)的材料和花费;
/// 金币附魔(绑定金币)和钻石附魔(绑定钻石)的按钮发附魔 (1917)
/// </summary>
public class EquipFuMoLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";
    private const string n_EquipName_Lbl = "EquipName_Lbl";
    private const string n_FuMo_Lbl = "FuMo_Lbl";
    private const string n_NeedGoods_Lbl = "NeedGoods_Lbl";
    private const string n_NeedJinBi_Lbl = "NeedJinBi_Lbl";
    private const string n_NeedZuanShi_Lbl = "NeedZuanShi_Lbl";
    private const string n_JinBiFuMoBtn = "JinBiFuMoBtn";
    private const string n_ZuanShiFuMoBtn = "ZuanShiFuMoBtn";

    /// <summary>
    /// 附魔 "角色ID:装备DbID:花费(0绑定金币 1绑定钻石)", 回复"结果:DbID:附魔种类:属性:值:附魔物品ID"
    /// </summary>
    private const int CMD_SPR_FUMO = 1917;

    private TMButton m_CloseBtn;
    private UILabel m_EquipName_Lbl;
    private UILabel m_FuMo_Lbl;
    private UILabel m_NeedGoods_Lbl;
    private UILabel m_NeedJinBi_Lbl;
    private UILabel m_NeedZuanShi_Lbl;

    public EquipFuMoLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_FuMO;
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
        LoadUIByPath(UIConst.UI_EQUIPFUMO_PATH);
        OpenForm();
    }

    /// <summary>
    /// Ends with RefreshUI, so an equipment set by SetCurEquip while the labels were still
    /// unassigned gets drawn here.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        m_CloseBtn = GetTMButton(n_CloseBtn);
        if (m_CloseBtn != null)
        {
            m_CloseBtn.MouseLeftButtonUp = OnCloseBtnClick;
        }
        m_EquipName_Lbl = GetLabel(n_EquipName_Lbl);
        m_FuMo_Lbl = GetLabel(n_FuMo_Lbl);
        m_NeedGoods_Lbl = GetLabel(n_NeedGoods_Lbl);
        m_NeedJinBi_Lbl = GetLabel(n_NeedJinBi_Lbl);
        m_NeedZuanShi_Lbl = GetLabel(n_NeedZuanShi_Lbl);
        GetTMButton(n_JinBiFuMoBtn).MouseLeftButtonUp = delegate (GameObject s) { OnFuMoBtnClick(0); };
        GetTMButton(n_ZuanShiFuMoBtn).MouseLeftButtonUp = delegate (GameObject s) { OnFuMoBtnClick(1); };
        RefreshUI();
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    /// <summary>
    /// 要附魔的装备
    /// </summary>
    public GoodsData m_CurEquip;

    public void SetCurEquip(GoodsData equip)
    {
        m_CurEquip = equip;
        // RefreshUI returns at once while the labels are unassigned, so this only draws once the
        // components exist.
        RefreshUI();
    }

    /// <summary>
    /// 附魔成功: 装备数据已由服务器更新, 按背包中的新数据刷新
    /// </summary>
    public void HandleFumo()
    {
        if (m_CurEquip != null)
        {
            // The equipment is reloaded from the bag by DbID; if it is gone, the old data stays.
            GoodsData newData = GoodsManager.GetGoodsDataByDbID(m_CurEquip.Id);
            if (newData != null)
            {
                m_CurEquip = newData;
            }
        }
        RefreshUI();
    }

    /// <summary>
    /// 装备的附魔表行: ID 不大于装备等级的最后一行
    /// </summary>
    private CQ_FuMoVO GetFuMoVO()
    {
        GoodVO goods = m_CurEquip != null ? ConfigVO<GoodVO>.Instance.GetData(m_CurEquip.GoodsID) : null;
        CQ_FuMoVO result = null;
        // Scans every row and keeps the last one in table order whose ID is not above the
        // equipment's ToLevel. For example, rows listed 1, 50, 100 with ToLevel 70 give row 50.
        // Null when no equipment is set, its GoodVO is missing or no row qualifies.
        foreach (CQ_FuMoVO vo in ConfigVO<CQ_FuMoVO>.Instance.GetDataList())
        {
            if (goods != null && vo.ID <= goods.ToLevel)
            {
                result = vo;
            }
        }
        return result;
    }

    /// <summary>
    /// 附魔的材料 "物品ID,数量"
    /// </summary>
    private static void GetNeedGoods(CQ_FuMoVO vo, out int goodsID, out int count)
    {
        // Only a two-part "id,count" value is read; any other shape gives 0 and 0.
        string[] need = vo.NeedGoods.Split(',');
        goodsID = need.Length == 2 ? Global.SafeConvertToInt32(need[0]) : 0;
        count = need.Length == 2 ? Global.SafeConvertToInt32(need[1]) : 0;
    }

    /// <summary>
    /// 装备, 它的附魔属性, 材料(有的/需要的), 绑定金币和绑定钻石的花费
    /// </summary>
    public void RefreshUI()
    {
        // The name label stands for the whole layout being ready; until it exists nothing is
        // drawn.
        if (m_EquipName_Lbl == null)
        {
            return;
        }
        CQ_FuMoVO vo = GetFuMoVO();
        m_EquipName_Lbl.text = m_CurEquip != null ? GoodsManager.GetGoodsNameByID(m_CurEquip.GoodsID) : string.Empty;
        // The enchant text is shown only when FuMoType is the PROP kind.
        m_FuMo_Lbl.text = m_CurEquip != null && m_CurEquip.FuMoType == (int)FuMoTypeEnum.PROP ? GoodsManager.GetFuMoZhuoYuePropStr(m_CurEquip.FuMoTypeID, m_CurEquip.FuMoTypeValue) : string.Empty;
        if (vo == null)
        {
            m_NeedGoods_Lbl.text = string.Empty;
            m_NeedJinBi_Lbl.text = string.Empty;
            m_NeedZuanShi_Lbl.text = string.Empty;
            return;
        }
        int goodsID, count;
        GetNeedGoods(vo, out goodsID, out count);
        // Shows the material name, the total owned and the amount needed, as in "name 3/5".
        m_NeedGoods_Lbl.text = string.Format("{0} {1}/{2}", GoodsManager.GetGoodsNameByID(goodsID), GoodsManager.GetTotalGoodsCountByID(goodsID), count);
        m_NeedJinBi_Lbl.text = vo.NeedJinBi.ToString();
        m_NeedZuanShi_Lbl.text = vo.NeedZuanShi.ToString();
    }

    /// <summary>
    /// 附魔: 材料不足时提示, 绑定金币(钻石)不足时打开获取的指引, 否则发附魔
    /// </summary>
    private void OnFuMoBtnClick(int costType)
    {
        CQ_FuMoVO vo = GetFuMoVO();
        // A non-null row means a current equipment with a GoodVO row exists, so m_CurEquip is set
        // at the send below.
        if (vo == null)
        {
            return;
        }
        int goodsID, count;
        GetNeedGoods(vo, out goodsID, out count);
        // Material is checked first, so a player short of both material and currency sees only the
        // material hint.
        if (GoodsManager.GetTotalGoodsCountByID(goodsID) < count)
        {
            Super.HintMainText(TMLocalization.Get("STR_CAILIAOBUZU241"), 0, MainHintLogic.HintIconType.Goods);
            return;
        }
        // Cost type 0 compares YinLiang with NeedJinBi, and cost type 1 compares Gold with
        // NeedZuanShi. A shortfall opens the matching guide instead of sending.
        if (costType == 0 && Global.Data.roleData.YinLiang < vo.NeedJinBi)
        {
            Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedJinbi);
            return;
        }
        if (costType == 1 && Global.Data.roleData.Gold < vo.NeedZuanShi)
        {
            Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedBindZuanShi);
            return;
        }
        GameInstance.Game.SendData(string.Format("{0}:{1}:{2}", Global.Data.RoleID, m_CurEquip.Id, costType), CMD_SPR_FUMO);
    }
}
