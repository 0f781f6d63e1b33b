/*
 * Builds the gem inlay window from the role's goods. RefreshUI rebuilds three grids from hidden
 * template rows: the worn equipment, the holes of the chosen piece, and the gems in the bag. Every
 * clone is kept in m_Items so the next refresh can destroy it. The chosen piece is m_CurEquip if
 * set, else the "bodyTag,pos" given to SetParam, else the first piece with holes, else the first
 * piece. Inlay buttons send role, equipment, first empty hole and gem to the server, and removal
 * goes through CMDSPRGEMREMOVEFROMEQUIP. OnGemChanged takes the equipment's new data, records
 * newly inlaid gems and redraws an open window.
 */
using Server.Data;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using System.Collections.Generic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 宝石镶嵌: 身上的装备(一件一行, 以DbID为名, 选择按钮), 选中装备的孔(Jewellist 一孔一行, 以孔位为名: 镶着的宝石和属性,
/// 卸下按钮), 背包里的宝石(一堆一行, 以DbID为名, 镶嵌按钮镶进第一个空孔)
/// </summary>
public class BaoShiEquipUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";
    private const string n_EquipName_Lbl = "EquipName_Lbl";
    private const string n_EquipGrid = "EquipGrid";
    private const string n_EquipItem = "EquipItem";
    private const string n_HoleGrid = "HoleGrid";
    private const string n_HoleItem = "HoleItem";
    private const string n_GemGrid = "GemGrid";
    private const string n_GemItem = "GemItem";
    /// <summary>
    /// These labels and buttons are looked up inside each cloned row, not in the window root.
    /// </summary>
    private const string n_Name_Lbl = "Name_Lbl";
    private const string n_Attrib_Lbl = "Attrib_Lbl";
    private const string n_Count_Lbl = "Count_Lbl";
    private const string n_SelectBtn = "SelectBtn";
    private const string n_ZhaiChuBtn = "ZhaiChuBtn";
    private const string n_XiangQianBtn = "XiangQianBtn";

    /// <summary>
    /// 镶嵌 "角色ID:装备DbID:孔位:宝石DbID", 回复装备的新数据 (GEMINSERTTOEQUIP)
    /// </summary>
    private const int CMD_SPR_GEMINSERTTOEQUIP = 1535;

    private TMButton m_CloseBtn;
    private UILabel m_EquipName_Lbl;
    private GameObject m_EquipGrid;
    private GameObject m_EquipItem;
    private GameObject m_HoleGrid;
    private GameObject m_HoleItem;
    private GameObject m_GemGrid;
    private GameObject m_GemItem;
    /// <summary>
    /// Holds every row cloned by AddItem. RefreshUI destroys them all before rebuilding, so a row
    /// missing from this list would never be removed.
    /// </summary>
    private List<GameObject> m_Items = new List<GameObject>();

    /// <summary>
    /// 打开时给的 "bodyTag,pos": 坐骑装备(1)或身上的装备(0), 装备位(物品的种类); 没有给时为-1
    /// </summary>
    private int m_BodyTag = 0;
    /// <summary>
    /// A value of -1 means no equipment slot was given, and IsChosen then falls back to the first
    /// piece that has holes.
    /// </summary>
    private int m_Pos = -1;

    /// <summary>
    /// 选中的装备
    /// </summary>
    private GoodsData m_CurEquip;

    public BaoShiEquipUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_EquipBaoShi;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = true;
        // Closing an already open window first means the layout load and OpenForm always start
        // from a closed window.
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_BAOSHIEQUIP_PATH);
        OpenForm();
    }

    /// <summary>
    /// Hides the three templates so only their clones show, though only when all three were found.
    /// Resetting m_CurEquip makes the first RefreshUI choose from the open parameters again.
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
        m_EquipGrid = GetGameObject(n_EquipGrid);
        m_EquipItem = GetGameObject(n_EquipItem);
        m_HoleGrid = GetGameObject(n_HoleGrid);
        m_HoleItem = GetGameObject(n_HoleItem);
        m_GemGrid = GetGameObject(n_GemGrid);
        m_GemItem = GetGameObject(n_GemItem);
        if (m_EquipItem != null && m_HoleItem != null && m_GemItem != null)
        {
            m_EquipItem.SetActive(false);
            m_HoleItem.SetActive(false);
            m_GemItem.SetActive(false);
        }
        m_CurEquip = null;
        RefreshUI();
    }

    public override void SetParam(object param)
    {
        base.SetParam(param);
        // Both fields are reset before parsing, so a missing, non-string or malformed parameter
        // leaves no preset slot.
        m_BodyTag = 0;
        m_Pos = -1;
        string text = param as string;
        // A null parameter becomes an empty array, which fails the length check below.
        string[] args = text != null ? text.Split(',') : new string[0];
        // Only exactly two parts are used. For example "1,5" gives m_BodyTag 1 and m_Pos 5, while
        // "5" or "1,5,2" leave m_Pos at -1.
        if (args.Length == 2)
        {
            m_BodyTag = Global.SafeConvertToInt32(args[0]);
            m_Pos = Global.SafeConvertToInt32(args[1]);
        }
    }

    public override void Close()
    {
        // The rows are only forgotten, not destroyed, so a later RefreshUI will not try to destroy
        // them.
        m_Items.Clear();
        base.Close();
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    /// <summary>
    /// 身上穿着的装备
    /// </summary>
    private static List<GoodsData> WornEquips()
    {
        List<GoodsData> list = new List<GoodsData>();
        List<GoodsData> goods = Global.Data.roleData.GoodsDataList;
        // The null check sits in the loop condition, so a null goods list yields an empty result.
        for (int i = 0; goods != null && i < goods.Count; i++)
        {
            GoodVO vo = ConfigVO<GoodVO>.Instance.GetData(goods[i].GoodsID);
            // A piece counts as worn when Using > 0 and its category is 0 to 32 other than 9 and
            // 10, or EquipManager treats it as mount equipment. Goods without config data are
            // skipped.
            if (goods[i].Using > 0 && vo != null && ((vo.Categoriy >= 0 && vo.Categoriy <= 32 && vo.Categoriy != 9 && vo.Categoriy != 10) || EquipManager.IsMountEquip(vo)))
            {
                list.Add(goods[i]);
            }
        }
        return list;
    }

    /// <summary>
    /// 装备的孔: Jewellist 各位的值 (小于10为空孔, 否则为镶着的宝石的DbID)
    /// </summary>
    private static string[] Holes(GoodsData equip)
    {
        // Jewellist holds one '|'-separated entry per hole, and a null piece or empty list gives
        // no holes. For example "a|b|" splits into three entries with the last one empty.
        return equip != null && !string.IsNullOrEmpty(equip.Jewellist) ? equip.Jewellist.Split('|') : new string[0];
    }

    /// <summary>
    /// 是不是选中的装备: 点过的那件; 没点过时打开时给的装备位上的, 没有给时第一件有孔的 (都没有时选第一件)
    /// </summary>
    private bool IsChosen(GoodsData equip)
    {
        if (m_CurEquip != null)
        {
            // Once the player has clicked a piece, matching is by db Id only.
            return equip.Id == m_CurEquip.Id;
        }
        if (m_Pos >= 0)
        {
            GoodVO vo = ConfigVO<GoodVO>.Instance.GetData(equip.GoodsID);
            // The category must equal m_Pos and the mount flag must equal (m_BodyTag == 1). A body
            // tag of 0 therefore matches only non-mount equipment.
            return vo.Categoriy == m_Pos && EquipManager.IsMountEquip(vo) == (m_BodyTag == 1);
        }
        // With no preset, any piece with at least one Jewellist entry qualifies.
        return Holes(equip).Length > 0;
    }

    /// <summary>
    /// 选中的装备, 各装备, 选中装备的孔, 背包里的宝石
    /// </summary>
    public void RefreshUI()
    {
        // Without every grid and template, for example before the layout has loaded, nothing is
        // drawn.
        if (m_EquipGrid == null || m_EquipItem == null || m_HoleGrid == null || m_HoleItem == null || m_GemGrid == null || m_GemItem == null)
        {
            return;
        }
        for (int i = 0; i < m_Items.Count; i++)
        {
            Destroy(m_Items[i]);
        }
        m_Items.Clear();
        List<GoodsData> equips = WornEquips();
        GoodsData cur = null;
        for (int i = 0; i < equips.Count; i++)
        {
            // The first match wins, and later matches are only listed.
            if (cur == null && IsChosen(equips[i]))
            {
                cur = equips[i];
            }
            // This is a per-iteration copy, so each select button's delegate captures its own
            // piece rather than the shared loop variable.
            GoodsData equip = equips[i];
            GameObject item = AddItem(m_EquipGrid, m_EquipItem, equip.Id.ToString());
            GetLabel(n_Name_Lbl, item).text = GoodsManager.GetGoodsNameByID(equip.GoodsID);
            GetTMButton(n_SelectBtn, item).MouseLeftButtonUp = delegate (GameObject s)
            {
                m_CurEquip = equip;
                // A click redraws everything, so the hole and gem buttons capture the new choice.
                RefreshUI();
            };
        }
        if (cur == null && equips.Count > 0)
        {
            cur = equips[0];
        }
        // Writing the result back makes a fallback choice stick: the next refresh matches it by
        // Id.
        m_CurEquip = cur;
        m_EquipName_Lbl.text = cur != null ? GoodsManager.GetGoodsNameByID(cur.GoodsID) : string.Empty;

        // A null cur gives no holes, so only the equipment and gem grids fill.
        string[] holes = Holes(cur);
        // This is the index of the first hole without a gem. It stays -1 when every hole is filled
        // or there are none, and the inlay buttons then refuse.
        int emptyHole = -1;
        for (int i = 0; i < holes.Length; i++)
        {
            if (string.IsNullOrEmpty(holes[i]))
            {
                // An empty entry gets no row, but the following holes keep their original indices,
                // which are what the server receives.
                continue;
            }
            // A value below GrooveState.clickable is an empty hole. Any other value is the db id
            // of the inlaid gem.
            long gemDbID = Global.SafeConvertToInt64(holes[i]);
            GameObject item = AddItem(m_HoleGrid, m_HoleItem, i.ToString());
            // When no gem is found, the row shows the not-inlaid text with no attribute and no
            // remove button.
            GoodsData gem = gemDbID >= (long)GrooveState.clickable ? GoodsManager.GetBaoShiDataByID(gemDbID) : null;
            string proName, proValue, addName, addValue;
            // Only the first attribute is shown here, and goods ID 0 yields empty strings.
            BaoShiEquipUILogic.GetOneAttribVal(gem != null ? gem.GoodsID : 0, out proName, out proValue, out addName, out addValue);
            GetLabel(n_Name_Lbl, item).text = gem != null ? GoodsManager.GetGoodsNameByID(gem.GoodsID) : TMLocalization.Get("STR_WEIXIANGQIAN2654");
            GetLabel(n_Attrib_Lbl, item).text = proName + proValue;
            // The for variable i is shared across iterations, so the removal delegate needs this
            // copy.
            int hole = i;
            TMButton zhaiChu = GetTMButton(n_ZhaiChuBtn, item);
            zhaiChu.gameObject.SetActive(gem != null);
            zhaiChu.MouseLeftButtonUp = delegate (GameObject s)
            {
                // Removing a gem needs at least one free bag slot, or a hint is shown and nothing
                // is sent.
                if (GoodsManager.LastBagCount() < 1)
                {
                    Super.HintMainText(TMLocalization.Get("STR_BEIBAOKONGJIANBUZU2613"), 0, MainHintLogic.HintIconType.Goods);
                    return;
                }
                GameInstance.Game.CMDSPRGEMREMOVEFROMEQUIP(cur.Id, hole);
            };
            // Only the first empty hole is recorded, so an inlay always fills the lowest free
            // index.
            if (gemDbID < (long)GrooveState.clickable && emptyHole < 0)
            {
                emptyHole = i;
            }
        }

        List<GoodsData> bag = Global.Data.roleData.GoodsDataList;
        for (int i = 0; bag != null && i < bag.Count; i++)
        {
            GoodVO vo = ConfigVO<GoodVO>.Instance.GetData(bag[i].GoodsID);
            // Only gem-category goods that are not in use are listed, one row per stack with its
            // count.
            if (bag[i].Using > 0 || vo == null || vo.Categoriy != (int)ItemCategories.Gem)
            {
                continue;
            }
            GoodsData gem = bag[i];
            GameObject item = AddItem(m_GemGrid, m_GemItem, gem.Id.ToString());
            GetLabel(n_Name_Lbl, item).text = GoodsManager.GetGoodsNameByID(gem.GoodsID);
            GetLabel(n_Count_Lbl, item).text = gem.GCount.ToString();
            GetTMButton(n_XiangQianBtn, item).MouseLeftButtonUp = delegate (GameObject s)
            {
                // 没有空孔的装备镶不进去
                if (cur == null || emptyHole < 0)
                {
                    Super.HintMainText(TMLocalization.Get("STR_WUFAZHONGFUXIANGQIAN479"), 0, MainHintLogic.HintIconType.Goods);
                    return;
                }
                // Sends "role:equipment:hole:gem". For example, role 7, equipment 100, hole 2 and
                // gem 555 give "7:100:2:555".
                GameInstance.Game.SendData(string.Format("{0}:{1}:{2}:{3}", Global.Data.RoleID, cur.Id, emptyHole, gem.Id), CMD_SPR_GEMINSERTTOEQUIP);
            };
        }
    }

    /// <summary>
    /// 在grid里加一行(从item复制, 以name为名)
    /// </summary>
    private GameObject AddItem(GameObject grid, GameObject template, string name)
    {
        // Clones the hidden template under the grid, shows it and names it. Registering it in
        // m_Items lets the next refresh destroy it.
        GameObject item = NGUITools.AddChild(grid, template);
        item.SetActive(true);
        item.name = name;
        m_Items.Add(item);
        return item;
    }

    /// <summary>
    /// 装备的宝石变了(镶嵌, 卸下的回复带来装备的新数据): 新镶上的宝石(Jewellist 里的DbID, JewellistGoodsId 同一位的物品ID)
    /// 记进身上的宝石; 打开着的界面刷新
    /// </summary>
    public static void OnGemChanged(GoodsData equip)
    {
        if (equip == null)
        {
            return;
        }
        // The worn gem list is created on first use.
        if (Global.Data.roleData.UsingGemGoodsList == null)
        {
            Global.Data.roleData.UsingGemGoodsList = new List<GoodsData>();
        }
        string[] holes = Holes(equip);
        // JewellistGoodsId runs parallel to Jewellist, and a null value is treated as empty. The
        // loop stops at the shorter of the two lists.
        string[] goodsIDs = (equip.JewellistGoodsId ?? string.Empty).Split('|');
        for (int i = 0; i < holes.Length && i < goodsIDs.Length; i++)
        {
            long gemDbID = Global.SafeConvertToInt64(holes[i]);
            // Only filled holes whose gem GetBaoShiDataByID cannot find yet are added.
            if (gemDbID >= (long)GrooveState.clickable && GoodsManager.GetBaoShiDataByID(gemDbID) == null)
            {
                // The new entry carries the hole's db id and the goods ID from the same position,
                // with a count of 1, and is marked in use.
                GoodsData gem = new GoodsData();
                gem.Id = gemDbID;
                gem.GoodsID = Global.SafeConvertToInt32(goodsIDs[i]);
                gem.GCount = 1;
                gem.Using = 1;
                Global.Data.roleData.UsingGemGoodsList.Add(gem);
            }
        }
        // The window is redrawn only if it is open; the recorded gems stay either way.
        BaoShiEquipUILogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_EquipBaoShi) as BaoShiEquipUILogic;
        if (logic != null && logic.isOpen())
        {
            logic.RefreshUI();
        }
    }

    /// <summary>
    /// 可镶嵌宝石: the role wears equipment and has a gem in the bag (type: BaoShiEquipType, None for
    /// any).
    /// </summary>
    public static bool CanEquipBaoShi(int type = BaoShiEquipType.None)
    {
        // Without loaded role data, bag goods and at least one worn item, the answer is false.
        if (Global.Data == null || Global.Data.roleData == null || Global.Data.roleData.GoodsDataList == null)
        {
            return false;
        }
        if (Global.Data.RoleUsingGoodsDataList == null || Global.Data.RoleUsingGoodsDataList.Count == 0)
        {
            return false;
        }
        List<GoodsData> bag = Global.Data.roleData.GoodsDataList;
        for (int i = 0; i < bag.Count; i++)
        {
            // Null and in-use goods are not offered as gems.
            if (bag[i] == null || bag[i].Using == 1)
            {
                continue;
            }
            GoodVO vo = ConfigVO<GoodVO>.Instance.GetData(bag[i].GoodsID);
            // Returns at the first Gem or EquipGem goods in the bag.
            if (vo != null && (vo.Categoriy == (int)ItemCategories.Gem || vo.Categoriy == (int)ItemCategories.EquipGem))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 当前装备可镶嵌
    /// </summary>
    public bool CanEquipGem()
    {
        // Is true only while this window is open.
        return isOpen() && CanEquipBaoShi();
    }

    /// <summary>
    /// 宝石镶嵌的装备位 (the goods' equipment category)
    /// </summary>
    public static int GetBaoShiEquipPosFromGoodsData(bool isMountEquip, GoodsData gd)
    {
        if (gd == null)
        {
            // Null goods, or goods without config data, give 0.
            return 0;
        }
        GoodVO vo = ConfigVO<GoodVO>.Instance.GetData(gd.GoodsID);
        return vo != null ? vo.Categoriy : 0;
    }

    /// <summary>
    /// 宝石属性: the gem's first attribute (name, value) and its second (name, value). With a colour the
    /// values are coloured; separator follows the names; withAdd false leaves the second empty.
    /// </summary>
    public static void GetOneAttribVal(int goodsID, out string proName, out string proValue, out string addName, out string addValue, string color = "", string separator = "", bool withAdd = true)
    {
        // All four outputs start empty, so missing config or no non-zero attribute leaves them
        // empty.
        proName = string.Empty;
        proValue = string.Empty;
        addName = string.Empty;
        addValue = string.Empty;
        GoodVO vo = ConfigVO<GoodVO>.Instance.GetData(goodsID);
        if (vo == null || vo.EquipProps == null)
        {
            return;
        }
        int found = 0;
        // EquipProps is indexed by attribute id, which is also the RoleTipVO key. The walk stops
        // after two non-zero entries.
        for (int i = 0; i < vo.EquipProps.Length && found < 2; i++)
        {
            if (vo.EquipProps[i] == 0)
            {
                continue;
            }
            RoleTipVO tip = ConfigVO<RoleTipVO>.Instance.GetData(i);
            string name = (tip != null ? tip.Name : i.ToString()) + separator;
            // The value shows as a percent only when the tip exists and its Type is not 1, so 0.25
            // gives "+25%". Otherwise it is truncated to an integer, so 12 gives "+12". A missing
            // tip also shows the index as the name.
            string value = (tip != null && tip.Type != 1) ? "+" + (vo.EquipProps[i] * 100) + "%" : "+" + (int)vo.EquipProps[i];
            if (!string.IsNullOrEmpty(color))
            {
                // The colour prefix is closed with NGUI's "[-]" tag.
                value = color + value + "[-]";
            }
            if (found == 0)
            {
                proName = name;
                proValue = value;
            }
            else if (withAdd)
            {
                addName = name;
                addValue = value;
            }
            found++;
        }
    }
}
