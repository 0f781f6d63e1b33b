/*
 * Runs a point-exchange window that trades a role's point balance for goods. It reads the exchange
 * rows whose type matches the static BaoType, makes one tab per row and one grid cell per goods
 * entry in the selected row. Opening loads the config rows, then loads the UI, and component init
 * asks the server for exchange counts. OnUILoadFinish hands RefreshStaticUI to the base as
 * OnInitLocalFinish; that method fills the balance, tip, tabs and grid. Server replies come back
 * through the LoadDuiHuanDir overloads and RefreshItem, which update cells in place by parsing
 * each cell's "goodsId|index" name. Closing puts BaoType back to EquipItem.
 */
using AldaRix.Common;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Server.Data;
using System.Collections.Generic;
using UnityEngine;
using BaoType = NewDragonUILogic.BaoType;

public class BaoZangJiFenLogic : TMUIBase
{
    private UISprite m_icon1;
    private UISprite m_icon2;
    private UISprite m_icon;
    private UILabel m_tip;
    private GameObject m_TmpBtn;
    private GameObject m_CloseBtn;
    private UILabel m_CoinCount;
    private UIGrid m_BtnGrid;
    private UIGrid m_ItemGrid;
    private GameObject m_Item;
    private UITexture m_bak;

    /// <summary>
    /// Keyed by exchange config id; each value is the goods list parsed from that row's DuiHuanItem
    /// string. Its keys drive both the tab buttons and which row the grid shows.
    /// </summary>
    private DictionaryView<int, List<GoodsData>> duiHuanDir;
    /// <summary>
    /// Holds the selected exchange config id (a duiHuanDir key), not a BaoType value. Cost and
    /// limit lookups for every cell use it.
    /// </summary>
    private int curBaoType;
    /// <summary>
    /// Written only by the DigScore setter; the getter ignores it and reads role data live.
    /// </summary>
    private long digScore;
    private List<GameObject> btnsList = new List<GameObject>();
    /// <summary>
    /// The two numbers from the "GetJiFen" system param, used in the tip text and for icon offsets.
    /// They stay 0 when the param is missing or does not split into exactly two parts.
    /// </summary>
    private int[] jifenArray = new int[2];

    /// <summary>
    /// Goods id mapped to the count already exchanged, which is subtracted from each slot's limit.
    /// It is replaced whole or updated per goods by the LoadDuiHuanDir overloads.
    /// </summary>
    private Dictionary<int, int> logDic;

    private const string FAIRYSCORE = "LingJingJF";

    private const string JULONGSCORE = "JuLongJF";

    private const string ShiPinSCORE = "ShiPinJF";

    private const string CloseBtn = "CloseBtn";
    private const string CoinCount = "CoinCount";
    private const string BtnGrid = "BtnGrid";
    private const string ItemGrid = "ItemGrid";
    private const string Item = "Item";
    private const string TmpBtn = "TmpBtn";
    private const string DuiHuanBtn = "DuiHuanBtn";
    private const string Iconbg = "Iconbg";
    private const string Title = "Title";
    private const string hasLab = "hasLab";
    private const string tip = "tip";
    private const string ShouQing = "ShouQing";
    private const string bak = "bak";
    private const string icon = "icon";
    private const string icon1 = "icon1";
    private const string icon2 = "icon2";


    /// <summary>
    /// Shared by every instance. It picks the balance, the point sprite and the config rows. Close
    /// resets it to EquipItem, so any other type must be set again before each Open.
    /// </summary>
    public static BaoType BaoType = BaoType.EquipItem;

    /// <summary>
    /// Reads and writes are not symmetric. The getter returns the live role balance for BaoType, or
    /// 0 for any other type. The setter only stores the value and writes the label, so a set value
    /// is not read back.
    /// </summary>
    public long DigScore
    {
        get
        {
            if (BaoType == BaoType.EquipItem)
                return Global.Data.roleData.DigScore;
            else if (BaoType == BaoType.Pet)
                return Global.Data.roleData.FairyScore;
            else if (BaoType == BaoType.ShiPin)
                return Global.Data.roleData.OrnamentScore;
            return 0;
        }

        set
        {
            digScore = value;
            if (m_CoinCount != null)
                m_CoinCount.text = digScore.ToString();
        }
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWIndows_BaoZangJiFen;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
    }

    /// <summary>
    /// Reopening while open closes first, so state is rebuilt. LoadStaticInfo runs before the UI
    /// loads, so duiHuanDir is filled by the time RefreshStaticUI builds tabs and cells.
    /// </summary>
    public override void Open()
    {
        if (isOpen())
        {
            Close();
        }
        m_bIsFullScreenUI = false;
        base.Open();
        LoadStaticInfo();
        LoadUIByPath(UIConst.UI_BAOZANGJIFEN_PATH);
        int tmpTopDepth = GameUIFrameLogic.GetTopDepthByWindowLevel(UIWindowLevel());
        // The window depth is assigned only when the level's top depth is below 10000. For
        // example, a top depth of 9000 gives 10010, while a top depth of 12000 leaves
        // m_nWindowDepth untouched.
        if (tmpTopDepth < 10000)
        {
            tmpTopDepth = 10000;
            m_nWindowDepth = tmpTopDepth + 10;
        }
        OpenForm();
        TMAudio.TMAudioManager.Instance.PlaySound("INTERFACE_Window_OpenTreasure", 1, 0, false);
    }

    /// <summary>
    /// Sends the exchange-count request for the current BaoType before caching the controls in
    /// GetComponent.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        RequestDuiHuan((int)BaoType);
        GetComponent();
    }

    protected override void InitializeComponent_Local()
    {
        // Changes the template cell, so clones made from m_Item by NGUITools.AddChild copy the
        // unsnapped 210-wide button target.
        GetTMButton(DuiHuanBtn, m_Item).pixelSnap = false;
        GetTMButton(DuiHuanBtn, m_Item).target.width = 210;
    }

    /// <summary>
    /// Asks for exchange counts as "roleId:type" and does nothing outside gameplay. The overload
    /// taking two ints sends an actual exchange request instead.
    /// </summary>
    private void RequestDuiHuan(int type)
    {
        if (!Global.Data.PlayGame)
        {
            return;
        }
        string strInfo = "";
        strInfo = TMTools.GetStringWithSplitStr(":", Global.Data.RoleID, type);
        GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_DIG_DUIHUAN_TIMES, strInfo);
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        OnInitLocalFinish = () =>
        {
            RefreshStaticUI();
        };
    }

    public override void Close()
    {
        // Reset runs first: it restores BaoType to EquipItem and removes the blur from m_bak.
        Reset();
        base.Close();
    }

    private void LoadStaticInfo()
    {
        // Entries are only added when missing, and the dictionary is rebuilt on each load, so only
        // rows for the current point type remain.
        duiHuanDir = new DictionaryView<int, List<GoodsData>>();
        // Expected as two comma-separated integers; int.Parse throws if either part is not
        // numeric.
        string jifenStr = ConfigSystemParam.GetSystemParamByName("GetJiFen");
        if (!string.IsNullOrEmpty(jifenStr))
        {
            string[] jifenStrArray = jifenStr.Split(',');
            if (jifenStrArray != null && jifenStrArray.Length == 2)
            {
                jifenArray[0] = int.Parse(jifenStrArray[0]);
                jifenArray[1] = int.Parse(jifenStrArray[1]);
            }
        }

        DictionaryView<int, BaoZangDuiHuanVO> tmpDictionary = ConfigVO<BaoZangDuiHuanVO>.Instance.GetData();
        if (tmpDictionary != null && tmpDictionary.Count > 0)
        {
            DictionaryView<int, BaoZangDuiHuanVO>.Enumerator items = tmpDictionary.GetEnumerator();
            string itemStr2 = string.Empty;
            int id = -1;
            int type = -1;
            // Every config row is scanned; rows of other types are skipped. A row with an empty
            // DuiHuanItem string gets no entry, so it has no tab.
            while (items.MoveNext())
            {
                type = items.Current.Value.BaoZangType;
                if (type != (int)BaoType)
                {
                    continue;
                }
                id = items.Current.Key;
                itemStr2 = items.Current.Value.DuiHuanItem;
                if (!string.IsNullOrEmpty(itemStr2) && !duiHuanDir.ContainsKey(id))
                {
                    duiHuanDir.Add(id, GoodsManager.GetDummyGoodsDataList(itemStr2));
                }
            }
        }
    }

    /// <summary>
    /// The default of -1 selects the first key in duiHuanDir's enumeration order. A non-negative
    /// argument is taken as the config id itself. The method then rebuilds all grid cells for that
    /// row.
    /// </summary>
    private void RefreshCurSelectBaoZang(int type = -1)
    {
        if (type < 0)
        {
            if (duiHuanDir != null && duiHuanDir.Count > 0)
            {
                int[] keys = new int[duiHuanDir.Keys.Count];
                duiHuanDir.Keys.CopyTo(keys, 0);
                if (keys != null && keys.Length > 0)
                {
                    curBaoType = keys[0];
                }
            }
        }
        else
        {
            curBaoType = type;
        }
        SelectTabBtn(curBaoType.ToString());
        // The grid is cleared before the early returns below, so an empty dictionary or a missing
        // config row leaves an empty grid with the tab still highlighted.
        m_ItemGrid.Clear();
        if (duiHuanDir == null || duiHuanDir.Count <= 0)
        {
            return;
        }
        BaoZangDuiHuanVO duiVo = ConfigVO<BaoZangDuiHuanVO>.Instance.GetData(curBaoType);
        if (duiVo == null)
        {
            return;
        }
        DictionaryView<int, List<GoodsData>>.Enumerator enumDir = duiHuanDir.GetEnumerator();
        List<GoodsData> dataList = null;
        // Linear search for the selected key; dataList stays null if the id is not in duiHuanDir.
        while (enumDir.MoveNext())
        {
            if (enumDir.Current.Key == curBaoType)
            {
                dataList = enumDir.Current.Value;
                break;
            }
        }
        if (dataList == null || dataList.Count <= 0)
        {
            return;
        }
        if (m_Item == null)
        {
            return;
        }
        UISprite icon_bg = null;
        TMButton btn_shouqing = null;
        UILabel label_name = null;
        UILabel label_count = null;
        UILabel countLab = null;
        UISprite addSprite = null;
        GoodsData tmpData = null;

        // The loop index i is the slot index passed to GetJiFenByTag and GetLimitTimeByTag, so
        // list order must match the config's slot order.
        for (int i = 0; i < dataList.Count; i++)
        {
            tmpData = dataList[i];
            GameObject go = NGUITools.AddChild(m_ItemGrid.gameObject, m_Item);
            if (null == go)
                continue;
            go.SetActive(true);
            addSprite = GetSprite(icon, go);
            icon_bg = GetSprite(Iconbg, go);
            btn_shouqing = GetTMButton(DuiHuanBtn, go);
            label_name = GetLabel(Title, go);
            label_count = GetLabel(hasLab, go);
            countLab = GetLabel(CoinCount, go);
#region add 道具
            // Encodes goods id and slot, for example goods 2001 at slot 3 gives "2001|3". The
            // click handler, RefreshDuiHuanCount and RefreshItem all parse this name.
            go.name = tmpData.GoodsID + "|" + i;
            GoodVO tmpVo = ConfigVO<GoodVO>.Instance.GetData(tmpData.GoodsID);
            if (tmpVo == null)
            {
                // Uses break rather than continue: a goods id with no GoodVO ends the build. This
                // cell stays as the raw template, and later entries get no cell.
                break;
            }
            GoodsIcon item = GetGoodsIcon(tmpData);
            if (item != null)
            {
                item.SetPartent(go.transform);
                item.transform.localPosition = new Vector3(58, 58, 0);

                // Hides every child of the icon except the one named "GoodImg", leaving only the
                // picture.
                for (int j = 0; j < item.transform.childCount; j++)
                {
                    Transform child = item.transform.GetChild(j);
                    if (child != null && !child.name.Equals("GoodImg"))
                    {
                        child.gameObject.SetActive(false);
                    }
                }
                // Lets a drag that starts on the icon scroll the grid instead of being swallowed.
                item.gameObject.AddComponent<UIDragScrollView>();
                item.OnMouseButtonUp = (s) =>
                {
                    TMTools.ShowTip(item, TipTypes.GoodsText, GoodsOwnerTypes.None, item.goodsData, true);
                };
            }

            // Prefixes the quality colour tag; "[-]" ends the colour so later text is unaffected.
            label_name.text = GoodsManager.GetColorByQuality(tmpVo.GoodsQuality) + tmpVo.Title + "[-]"; ;
            icon_bg.spriteName = GetSpriteNameByQuality(tmpVo.GoodsQuality);
            addSprite.spriteName = GetSpriteName();
            // The held count of this goods; 0 is shown in red.
            int hasCount = GoodsManager.GetTotalGoodsCountByID(tmpVo.ID);
            if (hasCount > 0)
            {
                label_count.text = hasCount.ToString();
            }
            else
            {
                label_count.text = "[f94f4f]0[-]";
            }

            // The slot's cost, shown red when the live balance is below it. For example, a cost of
            // 500 against a balance of 300 gives red "500".
            int need = duiVo.GetJiFenByTag(i);
            if (DigScore < need)
            {
                if (countLab != null)
                {
                    countLab.text = "[f94f4f]" + need + "[-]";
                }
            }
            else
            {
                if (countLab != null)
                {
                    countLab.text = need.ToString();
                }
            }
#endregion

            // Reads the slot index from the parent cell's name when clicked, so the cost is looked
            // up again against the live balance. A short balance opens the guide for the current
            // type, and a full bag shows a hint. Only when both checks pass is the exchange sent.
            btn_shouqing.MouseLeftButtonUp = (btnObj) =>
            {
                int tmpIndex = int.Parse(btnObj.transform.parent.name.Split('|')[1]);
                int tmpNeedJiFen = duiVo.GetJiFenByTag(tmpIndex);
                if (DigScore < tmpNeedJiFen)
                {
                    if (BaoType == BaoType.EquipItem)
                        Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedDragonJifen);
                    else if (BaoType == BaoType.Pet)
                        Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedPetJifeng);
                    else if (BaoType == BaoType.ShiPin)
                        Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedShiPinJifeng);
                    return;
                }
                if (GoodsManager.IsBagFull())
                {
                    Super.HintMainText(TMLocalization.Get("STR_BEIBAOYIMANBUNENG5678"), 0, MainHintLogic.HintIconType.Goods);
                    return;
                }
                // Part 0 of the cell name is the goods id sent to the server.
                RequestDuiHuan(int.Parse(btnObj.transform.parent.name.Split('|')[0]), (int)BaoType);
            };
        }
        // Lays out the new cells and scrolls the list back to its start. It then applies the
        // remaining counts from logDic.
        m_ItemGrid.Reposition();
        Transform parent = m_ItemGrid.transform.parent;
        if (parent != null)
        {
            UIScrollView panel = parent.GetComponent<UIScrollView>();
            if (panel != null)
            {
                panel.ResetPosition();
            }
        }
        RefreshDuiHuanCount();
    }

    /// <summary>
    /// Maps quality 1 to 4 to frame sprites; any other quality gives an empty name.
    /// </summary>
    private string GetSpriteNameByQuality(int quality)
    {
        string spriteName = string.Empty;
        switch (quality)
        {
            case 1:
                spriteName = "ShangChengLv";
                break;
            case 2:
                spriteName = "ShangChengLan";
                break;
            case 3:
                spriteName = "ShangChengZi";
                break;
            case 4:
                spriteName = "ShangChengCheng";
                break;
        }
        return spriteName;
    }

    private void GetComponent()
    {
        m_icon1 = GetSprite(icon1);
        m_icon2 = GetSprite(icon2);
        m_icon = GetSprite(icon);
        m_bak = GetUITexture(bak);
        m_tip = GetLabel(tip);
        m_TmpBtn = GetGameObject(TmpBtn);
        m_Item = GetGameObject(Item);
        m_ItemGrid = GetGrid(ItemGrid);
        m_BtnGrid = GetGrid(BtnGrid);

        m_CloseBtn = GetGameObject(CloseBtn);
        m_CoinCount = GetLabel(CoinCount);

        // Looks up the registered instance of this window type rather than using this, and closes
        // it only if it is open.
        UIEventListener.Get(m_CloseBtn).onClick = (s) =>
        {
            BaoZangJiFenLogic mLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWIndows_BaoZangJiFen) as BaoZangJiFenLogic;
            if (mLogic != null && mLogic.isOpen())
            {
                mLogic.Close();
            }
        };
    }

    private void Reset()
    {
        BaoType = BaoType.EquipItem;
        UIManage.CloseBlurBak(m_bak);
    }

    /// <summary>
    /// Pushes the live balance into the label through the setter; for any other BaoType the label
    /// is left as it was.
    /// </summary>
    public void RefreshMoney()
    {
        if (BaoType == BaoType.EquipItem)
        {
            DigScore = Global.Data.roleData.DigScore;
        }
        else if (BaoType == BaoType.Pet)
        {
            DigScore = Global.Data.roleData.FairyScore;
        }
        else if (BaoType == BaoType.ShiPin)
        {
            DigScore = Global.Data.roleData.OrnamentScore;
        }
    }

    private void RefreshStaticUI()
    {
        RefreshMoney();
        // Fills the two GetJiFen numbers into the localized tip.
        m_tip.text = string.Format(TMLocalization.Get("STR_JULONGBIDANCHOUKE5679"), jifenArray[0], jifenArray[1]);
        RefreshLeftBtns();
        RefreshCurSelectBaoZang();
        UIManage.AddBlurBak(m_bak);
        string spriteName = GetSpriteName();
        m_icon.spriteName = spriteName;
        m_icon1.spriteName = spriteName;
        m_icon2.spriteName = spriteName;
        // Shifts the icons by the digit counts of the two numbers. For example, 100 and 50 give
        // addW = -141 + 3*2 + 140 = 5 and addW1 = 5 + 200 + (2+6)*2 = 221.
        int addW = -141 + jifenArray[0].ToString().Length * 2 + 140;
        int addW1 = addW + 200 + (jifenArray[1].ToString().Length + 6) * 2;
        m_icon1.transform.localPosition = new Vector3(addW, 213, 0);
        m_icon2.transform.localPosition = new Vector3(addW1, 213, 0);
        // When Context.IsDNY, three languages replace the computed positions with fixed ones and
        // also move icon2's parent.
        if (TMLocalization.CurLanguage == "th" && Context.IsDNY)
        {
            m_icon1.transform.localPosition = new Vector3(116, 213, 0);
            m_icon2.transform.localPosition = new Vector3(318, 213, 0);
            m_icon2.transform.parent.localPosition = new Vector3(-105, 0, 0);
        }
        else if (TMLocalization.CurLanguage == "ina" && Context.IsDNY)
        {
            m_icon1.transform.localPosition = new Vector3(120, 213, 0);
            m_icon2.transform.localPosition = new Vector3(450, 213, 0);
            m_icon2.transform.parent.localPosition = new Vector3(-140, 0, 0);
        }
        else if (TMLocalization.CurLanguage == "en" && Context.IsDNY)
        {
            m_icon1.transform.localPosition = new Vector3(90, 213, 0);
            m_icon2.transform.localPosition = new Vector3(430, 213, 0);
            m_icon2.transform.parent.localPosition = new Vector3(-130, 0, 0);
        }
    }

    /// <summary>
    /// EquipItem, Pet and ShiPin each map to their point sprite; any other type gives an empty
    /// name.
    /// </summary>
    private string GetSpriteName()
    {
        string spriteName = string.Empty;
        if (BaoType == BaoType.EquipItem)
            spriteName = JULONGSCORE;
        else if (BaoType == BaoType.Pet)
            spriteName = FAIRYSCORE;
        else if (BaoType == BaoType.ShiPin)
            spriteName = ShiPinSCORE;
        return spriteName;
    }

    /// <summary>
    /// Sends "roleId:goodsId:baoType", with the role id taken from the current network session. It
    /// returns without sending outside gameplay or when Net is null.
    /// </summary>
    private void RequestDuiHuan(int goodsId, int baoType)
    {
        if (!Global.Data.PlayGame)
        {
            return;
        }
        if (GameUIFrameLogic.GetInstance().Net == null)
        {
            return;
        }
        string strInfo = TMTools.GetStringWithSplitStr(":", GameUIFrameLogic.GetInstance().Net.GetCurrentSession().RoleID, goodsId, baoType);
        GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_DIG_DUIHUAN_ITEM, strInfo);
    }

    /// <summary>
    /// Rebuilds one tab per duiHuanDir key. Each tab is named with the key, so its click handler
    /// parses the name back into the config id to select.
    /// </summary>
    private void RefreshLeftBtns()
    {
        btnsList.Clear();
        m_BtnGrid.Clear();
        if (m_TmpBtn == null || duiHuanDir == null || duiHuanDir.Count <= 0)
        {
            return;
        }
        int[] keys = new int[duiHuanDir.Keys.Count];
        duiHuanDir.Keys.CopyTo(keys, 0);
        if (keys != null && keys.Length > 0)
        {
            for (int i = 0; i < keys.Length; i++)
            {
                GameObject tmpBtn = NGUITools.AddChild(m_BtnGrid.gameObject, m_TmpBtn.gameObject);
                if (tmpBtn != null)
                {
                    btnsList.Add(tmpBtn);
                    // The tab template's first child must hold the title label.
                    UILabel tmpLabel = tmpBtn.transform.GetChild(0).GetComponent<UILabel>();
                    if (tmpLabel != null)
                    {
                        BaoZangDuiHuanVO tmpVo = ConfigVO<BaoZangDuiHuanVO>.Instance.GetData(keys[i]);
                        if (tmpVo != null)
                        {
                            tmpLabel.text = tmpVo.TypeTitle;
                        }
                    }
                    tmpBtn.name = keys[i].ToString();
                    UIEventListener.Get(tmpBtn).onClick = (s) =>
                    {
                        if (s == null)
                        {
                            return;
                        }
                        string name = s.name;
                        if (!string.IsNullOrEmpty(name))
                        {
                            RefreshCurSelectBaoZang(int.Parse(name));
                        }
                    };
                }
            }
        }
        m_BtnGrid.Reposition();
    }

    /// <summary>
    /// Gives the tab whose name matches the "_01" sprite and every other tab "_02". Each tab must
    /// carry a UISprite.
    /// </summary>
    private void SelectTabBtn(string name)
    {
        if (btnsList == null || btnsList.Count <= 0)
        {
            return;
        }
        for (int i = 0; i < btnsList.Count; i++)
        {
            if (btnsList[i].name.Equals(name))
            {
                btnsList[i].GetComponent<UISprite>().spriteName = "2JiYeQian_01";
            }
            else
            {
                btnsList[i].GetComponent<UISprite>().spriteName = "2JiYeQian_02";
            }
        }
    }

    /// <summary>
    /// Replaces the whole used-count map, then refreshes every cell.
    /// </summary>
    public void LoadDuiHuanDir(Dictionary<int, int> logDic)
    {
        this.logDic = logDic;
        RefreshDuiHuanCount();
    }

    /// <summary>
    /// Handles one count update: a type other than the current BaoType is ignored. Otherwise the
    /// goods entry is inserted or overwritten, and only that goods' cell is refreshed.
    /// </summary>
    public void LoadDuiHuanDir(int type, int goodsId, int lastCount)
    {
        if ((int)BaoType != type)
        {
            return;
        }
        if (logDic == null)
            logDic = new Dictionary<int, int>();
        if (logDic.ContainsKey(goodsId))
            logDic[goodsId] = lastCount;
        else
            logDic.Add(goodsId, lastCount);
        RefreshDuiHuanCount(goodsId);
    }

    /// <summary>
    /// Remaining count equals the slot limit minus the used count from logDic. For example, limit 5
    /// with 2 used gives 3: labelled text plus "3)" and enabled. A result of 0 disables the button,
    /// uses the sold-out text and shows the ShouQing overlay. A count of -1 is below 1, so it gets
    /// the sold-out text, yet it stays enabled with no overlay. With -1 as the argument every cell
    /// is updated.
    /// </summary>
    public void RefreshDuiHuanCount(int goodsId = -1)
    {
        List<Transform> tmpLst = m_ItemGrid.GetChildList();
        if (tmpLst != null && tmpLst.Count > 0)
        {
            foreach (Transform tf in tmpLst)
            {
                int good = int.Parse(tf.gameObject.name.Split('|')[0]);
                int index = int.Parse(tf.gameObject.name.Split('|')[1]);
                BaoZangDuiHuanVO duiVo = ConfigVO<BaoZangDuiHuanVO>.Instance.GetData(curBaoType);
                if (duiVo != null)
                {
                    int count = duiVo.GetLimitTimeByTag(index);
                    if (logDic != null && logDic.ContainsKey(good))
                        count -= logDic[good];
                    if (goodsId >= 0)
                    {
                        if (goodsId == good)
                        {
                            TMButton btn_shouqing = GetTMButton(DuiHuanBtn, tf.gameObject);
                            GameObject bgObj = GetGameObject(ShouQing, tf.gameObject);
                            if (btn_shouqing != null)
                            {
                                if (count >= 1)
                                    btn_shouqing.Text = TMLocalization.Get("STR_DUIHUAN5680") + count + ")";
                                else
                                    btn_shouqing.Text = TMLocalization.Get("STR_DUIHUAN121");
                                btn_shouqing.isEnabled = count > 0 || count == -1;
                            }
                            if (bgObj != null)
                            {
                                bgObj.SetActive(!(count > 0 || count == -1));
                            }
                            // Stops at the first cell whose goods id matches, so a goods listed in
                            // two slots has only its first cell updated.
                            break;
                        }
                    }
                    else
                    {
                        TMButton btn_shouqing = GetTMButton(DuiHuanBtn, tf.gameObject);
                        GameObject bgObj = GetGameObject(ShouQing, tf.gameObject);
                        if (btn_shouqing != null)
                        {
                            if (count >= 1)
                                btn_shouqing.Text = TMLocalization.Get("STR_DUIHUAN5680") + count + ")";
                            else
                                btn_shouqing.Text = TMLocalization.Get("STR_DUIHUAN121");
                            btn_shouqing.isEnabled = count > 0 || count == -1;
                        }
                        if (bgObj != null)
                        {
                            bgObj.SetActive(!(count > 0 || count == -1));
                        }
                    }

                }
            }
        }
    }


    /// <summary>
    /// After a goods change of the current type, checks every cell's cost against the live balance.
    /// It updates the held count only on cells whose goods id matches the goods found by dbId. It
    /// returns early when the type differs or the dbId is not found.
    /// </summary>
    public void RefreshItem(int type, long dbId)
    {
        if ((int)BaoType != type)
        {
            return;
        }
        GoodsData data = GoodsManager.GetGoodsDataByDbID(dbId);
        if (data == null)
        {
            return;
        }
        int goods = data.GoodsID;
        List<Transform> tmpLst = m_ItemGrid.GetChildList();
        if (tmpLst != null && tmpLst.Count > 0)
        {
            foreach (Transform tf in tmpLst)
            {
                int good = int.Parse(tf.gameObject.name.Split('|')[0]);
                int index = int.Parse(tf.gameObject.name.Split('|')[1]);
                UILabel countLab = GetLabel(CoinCount, tf.gameObject);
                BaoZangDuiHuanVO duiVo = ConfigVO<BaoZangDuiHuanVO>.Instance.GetData(curBaoType);
                if (duiVo != null)
                {
                    int need = duiVo.GetJiFenByTag(index);
                    if (DigScore < need)
                    {
                        if (countLab != null)
                        {
                            countLab.text = "[f94f4f]" + need + "[-]";
                        }
                    }
                    else
                    {
                        if (countLab != null)
                        {
                            countLab.text = need.ToString();
                        }
                    }
                }
                if (good == goods)
                {
                    UILabel label_count = GetLabel(hasLab, tf.gameObject);
                    if (label_count != null && countLab != null)
                    {
                        int hasCount = GoodsManager.GetTotalGoodsCountByID(goods);
                        if (hasCount > 0)
                        {
                            label_count.text = hasCount.ToString();
                        }
                        else
                        {
                            label_count.text = "[f94f4f]0[-]";
                        }
                    }
                }

            }
        }
    }
}
