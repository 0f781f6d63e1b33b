using System.Collections.Generic;
using AldaRix.GameFramework.Logic;
using Server.Data;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 大天使合成: 背包里能进阶成大天使装备的(物品表 JinJie 为合成表的进阶行, 一件一行, 以DbID为名, 放入按钮), 放入的装备,
/// 进阶成的装备, 材料和金币; 进阶按钮发 MUEQUIPUPGRADE (608), 装备就地换成进阶成的
/// </summary>
public class DaTianShiLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";
    private const string n_EquipGrid = "EquipGrid";
    private const string n_EquipItem = "EquipItem";
    private const string n_Name_Lbl = "Name_Lbl";
    private const string n_FangRuBtn = "FangRuBtn";
    private const string n_EquipName_Lbl = "EquipName_Lbl";
    private const string n_NewEquipName_Lbl = "NewEquipName_Lbl";
    private const string n_NeedGoods_Lbl = "NeedGoods_Lbl";
    private const string n_CostMoney_Lbl = "CostMoney_Lbl";
    private const string n_JinJieBtn = "JinJieBtn";

    /// <summary>
    /// 大天使进阶 "角色ID:装备DbID", 回复"结果(>=0成功):类型:装备DbID"
    /// </summary>
    private const int CMD_SPR_MUEQUIPUPGRADE = 608;

    private TMButton m_CloseBtn;
    private GameObject m_EquipGrid;
    private GameObject m_EquipItem;
    private UILabel m_EquipName_Lbl;
    private UILabel m_NewEquipName_Lbl;
    private UILabel m_NeedGoods_Lbl;
    private UILabel m_CostMoney_Lbl;
    private List<GameObject> m_Items = new List<GameObject>();

    public DaTianShiLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_DaTianShi;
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
        LoadUIByPath(UIConst.UI_DATIANSHI_PATH);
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
        m_EquipGrid = GetGameObject(n_EquipGrid);
        m_EquipItem = GetGameObject(n_EquipItem);
        if (m_EquipItem != null)
        {
            m_EquipItem.SetActive(false);
        }
        m_EquipName_Lbl = GetLabel(n_EquipName_Lbl);
        m_NewEquipName_Lbl = GetLabel(n_NewEquipName_Lbl);
        m_NeedGoods_Lbl = GetLabel(n_NeedGoods_Lbl);
        m_CostMoney_Lbl = GetLabel(n_CostMoney_Lbl);
        TMButton jinJie = GetTMButton(n_JinJieBtn);
        if (jinJie != null)
        {
            jinJie.MouseLeftButtonUp = OnJinJieBtnClick;
        }
        RefreshUI();
    }

    public override void Close()
    {
        m_CurEquip = null;
        m_Items.Clear();
        base.Close();
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    /// <summary>
    /// 要进阶的装备
    /// </summary>
    public GoodsData m_CurEquip;

    /// <summary>
    /// 打开大天使进阶界面, 放入装备 equip
    /// </summary>
    public static void OpenDatianShi(GoodsData equip)
    {
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_DaTianShi, true, false, true, true);
        DaTianShiLogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_DaTianShi) as DaTianShiLogic;
        if (logic != null)
        {
            logic.m_CurEquip = equip;
            logic.RefreshUI();
        }
    }

    /// <summary>
    /// 进阶结果: 成功 (>= 0) 时放入的是进阶后的装备(同一DbID, 新数据已随背包发来), 失败时提示错误码
    /// </summary>
    public void HandJinJie(int ret)
    {
        if (ret >= 0)
        {
            m_CurEquip = m_CurEquip != null ? GoodsManager.GetGoodsDataByDbID(m_CurEquip.Id) : null;
        }
        else
        {
            Super.HintMainText(TMLocalization.Get("STR_CAOZUOSHIBAI") + ret);
        }
        RefreshUI();
    }

    /// <summary>
    /// 装备的进阶(合成表的行), 不能进阶时为null
    /// </summary>
    private static HeChengVO GetJinJieVO(GoodsData goods)
    {
        GoodVO vo = null != goods ? ConfigVO<GoodVO>.Instance.GetData(goods.GoodsID) : null;
        return null != vo && vo.JinJie > 0 ? ConfigVO<HeChengVO>.Instance.GetData(vo.JinJie) : null;
    }

    private void OnJinJieBtnClick(GameObject go)
    {
        if (m_CurEquip != null)
        {
            GameInstance.Game.SendData(string.Format("{0}:{1}", Global.Data.RoleID, m_CurEquip.Id), CMD_SPR_MUEQUIPUPGRADE);
        }
    }

    /// <summary>
    /// 背包里能进阶的装备一件一行; 放入的装备, 进阶成的装备, 材料(有的/需要的)和金币
    /// </summary>
    public void RefreshUI()
    {
        if (m_EquipGrid == null || m_EquipItem == null)
        {
            return;
        }
        for (int i = 0; i < m_Items.Count; i++)
        {
            Destroy(m_Items[i]);
        }
        m_Items.Clear();
        List<GoodsData> bag = Global.Data.roleData.GoodsDataList;
        for (int i = 0; bag != null && i < bag.Count; i++)
        {
            GoodsData goods = bag[i];
            HeChengVO jinJie = GetJinJieVO(goods);
            if (goods.Using > 0 || jinJie == null)
            {
                continue;
            }
            GameObject item = NGUITools.AddChild(m_EquipGrid, m_EquipItem);
            item.SetActive(true);
            item.name = goods.Id.ToString();
            GetLabel(n_Name_Lbl, item).text = GoodsManager.GetGoodsNameByID(goods.GoodsID);
            GetTMButton(n_FangRuBtn, item).MouseLeftButtonUp = delegate (GameObject s)
            {
                m_CurEquip = goods;
                RefreshUI();
            };
            m_Items.Add(item);
        }
        if (m_EquipGrid.GetComponent<UIGrid>() != null)
        {
            m_EquipGrid.GetComponent<UIGrid>().repositionNow = true;
        }

        HeChengVO vo = GetJinJieVO(m_CurEquip);
        m_EquipName_Lbl.text = m_CurEquip != null ? GoodsManager.GetGoodsNameByID(m_CurEquip.GoodsID) : string.Empty;
        m_NewEquipName_Lbl.text = vo != null ? GoodsManager.GetGoodsNameByID(vo.GoodsID) : string.Empty;
        m_NeedGoods_Lbl.text = vo != null ? string.Format("{0} {1}/{2}", GoodsManager.GetGoodsNameByID(vo.NeedGoodsID), GoodsManager.GetTotalGoodsCountByID(vo.NeedGoodsID), vo.NeedGoodsCount) : string.Empty;
        m_CostMoney_Lbl.text = vo != null ? vo.Money.ToString() : string.Empty;
    }
}
