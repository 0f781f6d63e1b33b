/*
 * Runs the equipment append window. Tabs choose worn or bag items, and a toggle switches between
 * character and mount equipment. RefreshList rebuilds the rows, picks a selection and calls
 * SetLeftData, which refreshes the selected item from the bag, shows its append level, blanks the
 * next-level panel and requests the next-level cost for SeverData to display. Each row carries its
 * item's DbID as the name of an empty first child, which ItemPrefabClick reads back.
 */
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;

/// <summary>
/// 炼炉追加
/// </summary>
public class LianLuZhuiJiaLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public LianLuZhuiJiaLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_LianLuZhuiJia;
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
        LoadUIByPath(UIConst.UI_LIANLUZHUIJIA_PATH);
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
        m_ChuanDaiBtn = GetTMButton(n_ChuanDaiBtn);
        m_BeiBaoBtn = GetTMButton(n_BeiBaoBtn);
        m_QieHuan = GetTMButton(n_QieHuan);
        m_ItemPrefabGrid = GetGrid(n_ItemPrefabGrid);
        m_ItemPrefab = GetGameObject(n_ItemPrefab);
        m_ZhuiJia_effect = GetGameObject(n_ZhuiJia_effect);
        m_LeftNameLabel = GetLabel(n_LeftNameLabel);
        if (m_ChuanDaiBtn != null)
        {
            m_ChuanDaiBtn.MouseLeftButtonUp = m_ChuanDaiBtn_Click;
        }
        if (m_BeiBaoBtn != null)
        {
            m_BeiBaoBtn.MouseLeftButtonUp = m_BeiBaoBtn_Click;
        }
        if (m_QieHuan != null)
        {
            m_QieHuan.MouseLeftButtonUp = m_QieHuan_Click;
        }
        if (m_ItemPrefab != null)
        {
            m_ItemPrefab.SetActive(false);
        }
        if (m_ZhuiJia_effect != null)
        {
            m_ZhuiJia_effect.SetActive(false);
        }
        TMButton zhuiJiaBtn = GetTMButton(n_ZhuiJiaBtn);
        if (zhuiJiaBtn != null)
        {
            zhuiJiaBtn.MouseLeftButtonUp = ZhuiJiaBtn_Click;
        }
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        // Acts as a click on the worn tab, so NowList is set and the worn list is built as soon as
        // the layout is ready.
        if (m_ChuanDaiBtn != null)
        {
            m_ChuanDaiBtn_Click(m_ChuanDaiBtn.gameObject);
        }
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    private const string n_ChuanDaiBtn = "ChuanDaiBtn";
    private const string n_BeiBaoBtn = "BeiBaoBtn";
    private const string n_QieHuan = "QieHuan";
    private const string n_ItemPrefabGrid = "ItemPrefabGrid";
    private const string n_ItemPrefab = "ItemPrefab";
    private const string n_ZhuiJia_effect = "ZhuiJia_effect";
    private const string n_LeftNameLabel = "LeftNameLabel";
    private const string n_ZhuiJiaBtn = "ZhuiJiaBtn";

    /// <summary>
    /// 追加 (回复 CMD_SPR_ZhuangBeiZhuiJia) 和 下一级追加的消耗 (回复 ZhuangBeiZhuiJiaReQureNextCMD): "角色ID:装备DbID"
    /// </summary>
    private const int CMD_SPR_ZHUIJIA = 867;
    private const int CMD_SPR_ZHUIJIA_NEXT = 888;

    private TMButton m_ChuanDaiBtn;
    private TMButton m_BeiBaoBtn;
    private GameObject m_ItemPrefab;
    private UILabel m_LeftNameLabel;

    /// <summary>
    /// 人物装备 / 坐骑装备 的切换
    /// </summary>
    public TMButton m_QieHuan;

    /// <summary>
    /// 装备列表, 每行的第一个子节点以装备 DbID 为名
    /// </summary>
    public UIGrid m_ItemPrefabGrid;

    /// <summary>
    /// 追加成功的特效
    /// </summary>
    public GameObject m_ZhuiJia_effect;

    /// <summary>
    /// 当前的列表页按钮 (ChuanDaiBtn 穿戴中 / BeiBaoBtn 背包)
    /// </summary>
    public GameObject NowList;

    /// <summary>
    /// 列表重建时保留选中的装备
    /// </summary>
    public bool isReFresh = false;

    /// <summary>
    /// 列表出现时播放动画
    /// </summary>
    public bool g_PlayAnim = true;

    /// <summary>
    /// 显示坐骑装备
    /// </summary>
    private bool m_IsMountEquip = false;

    /// <summary>
    /// The item shown on the left. It is null when the list is empty, or when a kept selection is
    /// no longer in the list.
    /// </summary>
    private GoodsData m_SelectGoods;

    /// <summary>
    /// 下一级追加的属性和消耗
    /// </summary>
    public EquipZhuiJiaNextLvProps m_NextLvProps;

    public void m_ChuanDaiBtn_Click(GameObject go)
    {
        NowList = go;
        RefreshList(true);
    }

    public void m_BeiBaoBtn_Click(GameObject go)
    {
        NowList = go;
        RefreshList(false);
    }

    public void m_QieHuan_Click(GameObject go)
    {
        m_IsMountEquip = !m_IsMountEquip;
        // Keeps the current tab while switching between character and mount equipment. With no tab
        // chosen yet it falls back to the worn list.
        RefreshList(NowList == null || NowList.name == n_ChuanDaiBtn);
    }

    /// <summary>
    /// 重建装备列表: 穿戴中或背包里的 (人物或坐骑) 装备
    /// </summary>
    private void RefreshList(bool isUsing)
    {
        if (m_ItemPrefabGrid == null || m_ItemPrefab == null)
        {
            return;
        }
        // The previous selection is carried over only when isReFresh is set. The flag is used up
        // here, so the next rebuild selects the first row again.
        long selectID = (isReFresh && m_SelectGoods != null) ? m_SelectGoods.Id : -1;
        isReFresh = false;
        // Old rows and the selection are dropped before rebuilding, so nothing from the previous
        // filter survives.
        NGUITools.DestroyGameObjectChild(m_ItemPrefabGrid.gameObject);
        m_SelectGoods = null;
        List<GoodsData> goodsList = Global.Data.roleData.GoodsDataList;
        if (goodsList != null)
        {
            for (int i = 0; i < goodsList.Count; i++)
            {
                GoodsData goods = goodsList[i];
                // Using > 0 counts as worn, and the item is kept only when that matches the tab.
                if ((goods.Using > 0) != isUsing)
                {
                    continue;
                }
                GoodVO vo = ConfigVO<GoodVO>.Instance.GetData(goods.GoodsID);
                // Skips items without a GoodVO, items that are not equipment, and items whose
                // mount flag differs from the current toggle.
                if (vo == null || !GoodsManager.IsEquip(vo) || EquipManager.IsMountEquip(vo) != m_IsMountEquip)
                {
                    continue;
                }
                GameObject item = NGUITools.AddChild(m_ItemPrefabGrid.gameObject, m_ItemPrefab);
                item.SetActive(true);
                // This empty child, named with the DbID and moved to the first position, is how
                // ItemPrefabClick later identifies the row.
                GameObject key = new GameObject(goods.Id.ToString());
                key.transform.parent = item.transform;
                key.transform.SetAsFirstSibling();
                GetLabel("Name_Lbl", item).text = UIHelper.FormatGoodsName(goods, false);
                UIEventListener.Get(item).onClick = ItemPrefabClick;
                // Example: keeping id 77 selects the row whose Id is 77, and none if that item is
                // gone. With selectID -1 the first row added is chosen.
                if (goods.Id == selectID || (selectID < 0 && m_SelectGoods == null))
                {
                    m_SelectGoods = goods;
                }
            }
        }
        // Asks the grid to lay out the new rows, then refreshes the left panel even when nothing
        // is selected, so stale labels are cleared.
        m_ItemPrefabGrid.repositionNow = true;
        SetLeftData();
    }

    /// <summary>
    /// 选中列表中的一行 (子节点名为装备 DbID)
    /// </summary>
    public void ItemPrefabClick(GameObject go)
    {
        // A row with no child, or whose first child's name is not a number, is ignored, and the
        // current selection stays.
        if (go == null || go.transform.childCount <= 0)
        {
            return;
        }
        long dbID;
        if (!long.TryParse(go.transform.GetChild(0).name, out dbID))
        {
            return;
        }
        // Whatever the lookup returns becomes the selection; SetLeftData blanks the labels if it
        // is null.
        m_SelectGoods = GoodsManager.GetGoodsDataByDbID(dbID);
        SetLeftData();
    }

    /// <summary>
    /// 左侧显示选中的装备 (追加后按背包里的新数据)
    /// </summary>
    public void SetLeftData()
    {
        if (m_SelectGoods != null)
        {
            // Reading the item again by DbID picks up its new AppendPropLev after an append. If
            // the lookup returns null, the old object is kept.
            GoodsData newData = GoodsManager.GetGoodsDataByDbID(m_SelectGoods.Id);
            if (newData != null)
            {
                m_SelectGoods = newData;
            }
        }
        if (m_LeftNameLabel != null)
        {
            m_LeftNameLabel.text = m_SelectGoods != null ? UIHelper.FormatGoodsName(m_SelectGoods, false) : string.Empty;
        }
        GetLabel("Level_Lbl").text = m_SelectGoods != null ? m_SelectGoods.AppendPropLev.ToString() : string.Empty;
        // Blanks the next-level labels first, so values for the previously selected item are not
        // shown while the new request is out.
        SeverData(null);
        if (m_SelectGoods != null)
        {
            GameInstance.Game.SendData(string.Format("{0}:{1}", Global.Data.RoleID, m_SelectGoods.Id), CMD_SPR_ZHUIJIA_NEXT);
        }
    }

    /// <summary>
    /// 下一级追加的属性和消耗: 等级, 金币, 材料(拥有的/要的)
    /// </summary>
    public void SeverData(EquipZhuiJiaNextLvProps props)
    {
        m_NextLvProps = props;
        // Example: null props or NextLevel 0 blanks all four labels. NextLevel 5, needing 5 of a
        // material with 3 owned, shows 5 and "3/5".
        bool show = props != null && props.NextLevel > 0;
        GetLabel("NextLevel_Lbl").text = show ? props.NextLevel.ToString() : string.Empty;
        GetLabel("NeedJinBi_Lbl").text = show ? props.NeedJinBi.ToString() : string.Empty;
        GetLabel("NeedGoods_Lbl").text = show ? GoodsManager.GetGoodsNameByID(props.NeedGoodsID) : string.Empty;
        GetLabel("NeedGoodsNum_Lbl").text = show ? string.Format("{0}/{1}", GoodsManager.GetTotalGoodsCountByID(props.NeedGoodsID), props.NeedGoodsNum) : string.Empty;
    }

    /// <summary>
    /// 追加选中的装备
    /// </summary>
    public void ZhuiJiaBtn_Click(GameObject go)
    {
        // Nothing is sent without a selection. The message uses the same RoleID:DbID format as the
        // next-level request.
        if (m_SelectGoods != null)
        {
            GameInstance.Game.SendData(string.Format("{0}:{1}", Global.Data.RoleID, m_SelectGoods.Id), CMD_SPR_ZHUIJIA);
        }
    }

    /// <summary>
    /// 在 line 上画 count 条等分的刻度 (从 startX 起, 总宽 width)
    /// </summary>
    public static void SetKeDuLine(GameObject line, int count, int startX, int width)
    {
        // line is a template. Earlier copies that share its name under the same parent are
        // destroyed, the template is hidden, and count new copies are spread evenly.
        if (line == null)
        {
            return;
        }
        Transform parent = line.transform.parent;
        if (parent != null)
        {
            for (int i = parent.childCount - 1; i >= 0; i--)
            {
                Transform child = parent.GetChild(i);
                if (child != line.transform && child.name == line.name)
                {
                    Object.Destroy(child.gameObject);
                }
            }
        }
        line.SetActive(false);
        // A count of 0 or less leaves no ticks: the copies are already removed and the template is
        // hidden.
        if (count <= 0)
        {
            return;
        }
        // Dividing by count + 1 leaves a gap at both ends. For example, count 3, width 400 and
        // startX -200 give a step of 100 and ticks at -100, 0 and 100.
        float step = (float)width / (count + 1);
        for (int i = 1; i <= count; i++)
        {
            // Without a parent the template itself is moved on each pass, so it ends up active at
            // the last tick position.
            GameObject tick = parent != null ? NGUITools.AddChild(parent.gameObject, line) : line;
            // Giving each copy the template's name lets the cleanup at the top of the next call
            // find and remove it.
            tick.name = line.name;
            tick.SetActive(true);
            Vector3 pos = line.transform.localPosition;
            // Only x changes; y and z are copied from the template.
            tick.transform.localPosition = new Vector3(startX + step * i, pos.y, pos.z);
        }
    }
}
