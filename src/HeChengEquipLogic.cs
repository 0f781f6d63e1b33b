/*
 * Lists every bag item that is not in use and has an advancement row in the synthesis table, each
 * with a button that places it. The placed item's name, the item it advances into, the material
 * counts and the gold cost fill the fixed labels. The advance button sends the role ID and the
 * placed item's DbID. HandJinJie takes the reply, places the new item on success, and refreshes.
 * Subclasses override UIPath, JinJieCmd and JinJieID. OpenWith opens any such window with an item
 * already placed.
 */
using System.Collections.Generic;
using Server.Data;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 装备进阶: 背包里能进阶的装备(物品表 NewJinJie 为合成表的进阶行, 一件一行, 以DbID为名, 放入按钮), 放入的装备,
/// 进阶成的装备, 材料和金币; 进阶按钮发 HECHENG_EQUIP (715).
/// 铭文进阶与大天使合成是同样的界面, 只是窗口, 布局, 进阶行的来处和请求不同
/// </summary>
public class HeChengEquipLogic : TMUIBase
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
    /// 装备进阶 "角色ID:装备DbID", 回复"结果(1成功):代码:新装备DbID"
    /// </summary>
    private const int CMD_SPR_HECHENG_EQUIP = 715;

    private TMButton m_CloseBtn;
    private GameObject m_EquipGrid;
    private GameObject m_EquipItem;
    private UILabel m_EquipName_Lbl;
    private UILabel m_NewEquipName_Lbl;
    private UILabel m_NeedGoods_Lbl;
    private UILabel m_CostMoney_Lbl;
    private List<GameObject> m_Items = new List<GameObject>();

    public HeChengEquipLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_HeCheng_Equip;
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
        LoadUIByPath(UIPath());
        OpenForm();
    }

    protected virtual string UIPath()
    {
        return UIConst.UI_HECHENGEQUIP_PATH;
    }

    /// <summary>
    /// 进阶按钮发的请求
    /// </summary>
    protected virtual int JinJieCmd()
    {
        return CMD_SPR_HECHENG_EQUIP;
    }

    /// <summary>
    /// 物品的进阶行(合成表ID), 不能进阶时为0
    /// </summary>
    protected virtual int JinJieID(GoodsData goods)
    {
        // Returns 0 both when the goods ID has no row in the goods table and when its NewJinJie is
        // 0.
        GoodVO vo = ConfigVO<GoodVO>.Instance.GetData(goods.GoodsID);
        return null != vo ? vo.NewJinJie : 0;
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
        // Clears the placed item so that reopening the window starts with nothing placed.
        m_CurGoods = null;
        m_Items.Clear();
        base.Close();
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    /// <summary>
    /// 放入的装备
    /// </summary>
    public GoodsData m_CurGoods;

    /// <summary>
    /// 打开装备合成, 放入 goods
    /// </summary>
    public static void OpenHeChengEquip(GoodsData goods)
    {
        OpenWith(E_UIWindows_Type.E_UIWindows_HeCheng_Equip, goods);
    }

    /// <summary>
    /// 打开窗口 type, 放入 goods
    /// </summary>
    protected static void OpenWith(E_UIWindows_Type type, GoodsData goods)
    {
        // Opens the window first and then looks up its instance. If that instance is not a
        // HeChengEquipLogic, the cast gives null and goods is dropped.
        DalbeNo.UI(type, true, false, true, true);
        HeChengEquipLogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(type) as HeChengEquipLogic;
        if (logic != null)
        {
            logic.m_CurGoods = goods;
            // Refreshes again so the placed item shows even if the window has already built its
            // rows.
            logic.RefreshUI();
        }
    }

    public void Reset()
    {
        m_CurGoods = null;
    }

    /// <summary>
    /// 合成结果: 成功时放入新的装备 newDbID
    /// </summary>
    public void HandJinJie(bool success, long newDbID)
    {
        // On failure the placed item stays as it was, and the refresh only updates the counts.
        if (success)
        {
            m_CurGoods = GoodsManager.GetGoodsDataByDbID(newDbID);
        }
        RefreshUI();
    }

    /// <summary>
    /// 物品的进阶(合成表的行), 不能进阶时为null
    /// </summary>
    private HeChengVO GetJinJieVO(GoodsData goods)
    {
        // Null goods, or an ID of 0 or less, gives null, which blanks the detail labels.
        int id = null != goods ? JinJieID(goods) : 0;
        return id > 0 ? ConfigVO<HeChengVO>.Instance.GetData(id) : null;
    }

    private void OnJinJieBtnClick(GameObject go)
    {
        if (m_CurGoods != null)
        {
            // The message is the role ID and the DbID joined by a colon, for example 1001:5002,
            // sent under the command from JinJieCmd. Nothing is sent while no item is placed.
            GameInstance.Game.SendData(string.Format("{0}:{1}", Global.Data.RoleID, m_CurGoods.Id), JinJieCmd());
        }
    }

    /// <summary>
    /// 背包里能进阶的一件一行; 放入的, 进阶成的, 材料(有的/需要的)和金币; 装备进阶记下有没有能进阶的
    /// </summary>
    public void RefreshUI()
    {
        // Returns without touching anything, including the detail labels, when the grid or the
        // template is missing.
        if (m_EquipGrid == null || m_EquipItem == null)
        {
            return;
        }
        for (int i = 0; i < m_Items.Count; i++)
        {
            Destroy(m_Items[i]);
        }
        m_Items.Clear();
        bool canJinJie = false;
        List<GoodsData> bag = Global.Data.roleData.GoodsDataList;
        for (int i = 0; bag != null && i < bag.Count; i++)
        {
            GoodsData goods = bag[i];
            HeChengVO jinJie = GetJinJieVO(goods);
            // Skips items where Using is greater than 0 and items with no advancement row.
            if (goods.Using > 0 || jinJie == null)
            {
                continue;
            }
            // Becomes true once any listed item's material count and gold both meet its row's
            // requirements.
            canJinJie = canJinJie || (GoodsManager.GetTotalGoodsCountByID(jinJie.NeedGoodsID) >= jinJie.NeedGoodsCount && Global.Data.roleData.Money1 >= jinJie.Money);
            GameObject item = NGUITools.AddChild(m_EquipGrid, m_EquipItem);
            item.SetActive(true);
            item.name = goods.Id.ToString();
            GetLabel(n_Name_Lbl, item).text = GoodsManager.GetGoodsNameByID(goods.GoodsID);
            // Placing an item only records this iteration's goods and rebuilds the whole view.
            GetTMButton(n_FangRuBtn, item).MouseLeftButtonUp = delegate (GameObject s)
            {
                m_CurGoods = goods;
                RefreshUI();
            };
            m_Items.Add(item);
        }
        // Only the base window type reports the flag, so subclasses share the list logic without
        // overwriting the equipment flag.
        if (UIWinowsType() == E_UIWindows_Type.E_UIWindows_HeCheng_Equip)
        {
            HeChengLogic.SetCanHeCheng(HeChengLogic.RongHeLogic.RongHe_ZHUANGBEI, canJinJie);
        }
        if (m_EquipGrid.GetComponent<UIGrid>() != null)
        {
            m_EquipGrid.GetComponent<UIGrid>().repositionNow = true;
        }

        // The placed item need not appear in the list, because OpenWith can place any item. Its
        // details come from its own advancement row.
        HeChengVO vo = GetJinJieVO(m_CurGoods);
        m_EquipName_Lbl.text = m_CurGoods != null ? GoodsManager.GetGoodsNameByID(m_CurGoods.GoodsID) : string.Empty;
        m_NewEquipName_Lbl.text = vo != null ? GoodsManager.GetGoodsNameByID(vo.GoodsID) : string.Empty;
        m_NeedGoods_Lbl.text = vo != null ? string.Format("{0} {1}/{2}", GoodsManager.GetGoodsNameByID(vo.NeedGoodsID), GoodsManager.GetTotalGoodsCountByID(vo.NeedGoodsID), vo.NeedGoodsCount) : string.Empty;
        m_CostMoney_Lbl.text = vo != null ? vo.Money.ToString() : string.Empty;
    }
}
