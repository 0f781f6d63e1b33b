/*
 * Runs a tower-climbing activity window on top of ActivityShowUIBaseLogic. Setup wires the
 * challenge and sweep buttons and asks the server for tower info. The reply arrives in
 * NotifyTiaozhanData with the player's layer and sweep count. From it the window builds one page
 * of up to _max floor rows, picks the current floor's VO and fills the info panel. Each row's
 * GameObject name holds "layer|map ID", which EnterFuBen, ClickItemObj and SetChooseItem parse
 * back. A sweep is confirmed in a message box and sent as a command, and OnSaoDangOver lowers the
 * local remaining count and rewrites info row 4.
 */
using AldaRix.Common;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Scene;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Server.Data;
using Server.Tools;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 活动界面显示类
/// </summary>
public class ActivityShiLuoZhiTaUILogic : ActivityShowUIBaseLogic
{
    #region 静态
    /// <summary>
    /// 成员变量，用于活动剩余时间显示
    /// </summary>
    protected const string n_ActivityLeftTimeSp = "ActivityLeftTimeSp";
    /// <summary>
    /// 成员变量，用于活动剩余时间显示
    /// </summary>
    protected const string n_ActivityLeftTimeLb = "ActivityLeftTimeLb";

    /// <summary>
    /// Child object names looked up under m_ActivityPanel when the window binds its widgets.
    /// </summary>
    protected const string DiffcultItem = "DiffcultItem";
    protected const string Grid = "Grid";
    protected const string BtnTeamList = "BtnTeamList";
    protected const string BtnSaoDang = "BtnSaoDang";

    /// <summary>
    /// Child names looked up inside each floor row object.
    /// </summary>
    protected const string bg = "bg";
    protected const string Num0 = "Num0";
    protected const string Num1 = "Num1";
    protected const string ChooseState = "ChooseState";
    #endregion

    #region 成员变量

    // 活动剩余天数
    protected UISprite m_ActivityLeftTimeSp;
    // 活动剩余天数
    protected UILabel m_ActivityLeftTimeLb;

    /// <summary>
    /// Row template, cloned into m_Grid by ItemObjPool when the grid has fewer children than rows
    /// to show.
    /// </summary>
    private GameObject m_DiffcultItem;

    protected UIGrid m_Grid;


    private TMButton m_BtnTeamList;
    private TMButton m_BtnSaoDang;

    /// <summary>
    /// Tower activity VOs, loaded in OnUILoadFinish and set to null in Close. NotifyTiaozhanData
    /// and InitItemList index it without a null check, so it must be loaded before server data
    /// arrives.
    /// </summary>
    protected AldaRix.Common.ListView<ActivityAllVO> m_VoDatas;

    /// <summary>
    /// VO of the player's current floor, chosen in NotifyTiaozhanData. It keeps its previous value
    /// when no VO matches.
    /// </summary>
    protected ActivityAllVO _curVO;

    /// <summary>
    /// Floor the player is on, clamped to MaxLevel.
    /// </summary>
    protected int _myCurrentLayer = 0;

    /// <summary>
    /// Floors per page. A layer's page is ceil(layer / _max): layer 7 with _max 5 gives page 2.
    /// </summary>
    protected int _max = 5;

    private int _maxLayer = 0;
    /// <summary>
    /// Read from config on every access, not cached.
    /// </summary>
    private int totalSweepNum {
        get {
            return ConfigSystemParam.GetMaxShaodangNum();
        }
    }
    /// <summary>
    /// Sweeps left: totalSweepNum minus the server's used count, then lowered locally after each
    /// sweep.
    /// </summary>
    private int _reminSweepNum = 0;

    /// <summary>
    /// Set when the server's current layer is past MaxLevel, meaning the top floor is cleared.
    /// </summary>
    private bool _isPassed = false;

    #region 层数

    /// <summary>
    /// 最小ID
    /// </summary>
    public static int MinLevelFuBenID
    {
        // Reads element 0 of the configured index range. Any exception, such as a missing or too
        // short array, yields 0.
        get
        {
            int minLevel;
            try
            {
                minLevel = ConfigSystemParam.GetPataIndexRange()[0];
            }
            catch (Exception)
            {
                minLevel = 0;
            }
            return minLevel;
        }
    }

    /// <summary>
    /// 最大层数
    /// </summary>
    public static int MaxLevel
    {
        // Converts the last map ID into a floor step through ShiLuoZhiTaInfoLogic.
        get
        {
			return ShiLuoZhiTaInfoLogic.GetStepByID(MaxLevelFuBenID);
        }
    }
    /// <summary>
    /// 最大ID
    /// </summary>
    public static int MaxLevelFuBenID
    {
        // Reads element 1 of the same range, with the same fallback to 0.
        get
        {
            int maxLevel;
            try
            {
                maxLevel = ConfigSystemParam.GetPataIndexRange()[1];
            }
            catch (Exception)
            {
                maxLevel = 0;
            }
            return maxLevel;
        }
    }
    #endregion

    #region 选择项物体
    /// <summary>
    /// Row currently highlighted. Its name's second field supplies the map ID that EnterFuBen
    /// enters.
    /// </summary>
    protected GameObject chooseItemObj;
    #endregion
    #endregion

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_ShiLuoZhiTa;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
    }

    public override void Open()
    {
        base.Open();
    }

    /// <summary>
    /// Binds widgets and attaches both button handlers. Before entering, the challenge handler
    /// rejects a forbidden module, a cross-server map and any non-normal scene class. It ends by
    /// showing the network wait and querying tower info, answered through NotifyTiaozhanData.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);

        m_ActivityLeftTimeSp = GetSprite(n_ActivityLeftTimeSp, m_ActivityPanel);
        m_ActivityLeftTimeLb = GetLabel(n_ActivityLeftTimeLb, m_ActivityPanel);


        m_DiffcultItem = GetGameObject(DiffcultItem, m_ActivityPanel);
        m_Grid = GetGrid(Grid, m_ActivityPanel);

        m_BtnTeamList = GetTMButton(BtnTeamList, m_ActivityPanel);
        m_BtnSaoDang = GetTMButton(BtnSaoDang, m_ActivityPanel);
        m_BtnTeamList.MouseLeftButtonUp = delegate(GameObject s)
        {
            if (Global.IsForbidFun((int)Module.Fb))
            {
                return;
            }

            if (Global.isKuaFuMap(-1))
            {
                Super.HintMainText(TMLocalization.Get("STR_CHUYUSHENYUANSHIJIE2626"));
                return;
            }
            if (Global.GetMapSceneUIClass(-1) != SceneUIClasses.Normal)
            {
                Super.HintMainText(TMLocalization.Get("STR_DANGQIANCHANGJINGBUNENG5276"));
                return;
            }

            EnterFuBen();
        };


        m_BtnSaoDang.MouseLeftButtonUp = OnSaoDangBtnClick;

        Super.ShowNetWaiting();
        GameInstance.Game.SpriteQureyWanmotaInfo();
    }

    protected override void InitializeComponent_Local()
    {
        // Repositions the base enter button, whose click handler is empty here.
        m_BtnEnter.transform.localPosition = new Vector3(270f, -270f, -300f);
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        
        base.OnUILoadFinish(bSuccess);

        m_VoDatas = GetVoData(ActivityTeamType.WanMoTa);
        
        StartCount(true);

        SetDescWidth(600);

        // InitData is empty, so rows are only built once server data arrives.
        InitData();
    }

    protected override void OnBtnCloseClick(GameObject obj)
    {
        base.OnBtnCloseClick(obj);
        Close();
    }

    /// <summary>
    /// Does nothing when no row is selected. Otherwise it parses the map ID from the selected row's
    /// name, finds the VO and enters only when the role level is at least MinLevel.
    /// </summary>
    private void EnterFuBen()
    {
        if (chooseItemObj != null)
        {
            ActivityAllVO vo = ActivityAllVO.GetDataByHuoDongMap(int.Parse(chooseItemObj.name.Split('|')[1]));
            if (vo != null)
            {
                if (vo.MinLevel <= Global.Data.roleData.Level)
                {
                    Super.ShowNetWaiting();
                    Global.SendEvent("3000", TMLocalization.Get("STR_WANMOTATIAOZHANCI5277"));
					GameInstance.Game.SpriteEnterFuBen(vo.HuoDongMap, false);
                }
                else
                {
                    Super.HintMainText(TMLocalization.Get("STR_DENGJIBUZU5278"));
                }
            }
        }
    }

    /// <summary>
    /// Empty so the base enter button does nothing; entry goes through m_BtnTeamList.
    /// </summary>
    protected override void OnBtnEnterClick(GameObject obj)
    {
    }

    public void OnSaoDangBtnClick(GameObject go)
    {
        if (Global.IsForbidFun((int)Module.Fb))
        {
            return;
        }

        if (Global.isKuaFuMap())
        {
            Super.HintMainText(TMLocalization.Get("STR_CHUYUSHENYUANSHIJIE2626"));
            return;
        }
        
        // Checked locally before any cost prompt.
        if (_reminSweepNum <= 0)
        {
            Super.HintMainText(TMLocalization.Get("STR_SAODANGCISHUBUZU5279"));
            return;
        }
        // The cost comes from a system parameter. The currency text falls back to a localized word
        // unless a currency symbol parser is registered.
        int cost = ConfigSystemParam.GetSystemParamIntNumByName("SaoDangCostJinBi");
        string gold = TMLocalization.Get("STR_Common_Gold");
        ISymbolParamParser parser = null;
        if (SymbolPaserManager.Inst.TryGetSymbolParser(SymbolFlag.Currency, out parser))
        {
            gold = parser.Encode((int)MoneyType.BindGold, 1);
        }

        // The last format argument is the floor being swept. After clearing everything it is the
        // current layer; otherwise it is one below, since the current layer is not yet beaten
        // (current 7 gives 6).
        DalbeNo.MessageBox(string.Format(TMLocalization.Get("STR_QUERENXIAOHAOSAODANG5280"),
            gold,
            cost,
            1, 
            _isPassed ? _myCurrentLayer : _myCurrentLayer - 1), delegate(GameObject e)
        {
            // Gold is checked against Money1 only when the player confirms, not when the box
            // opens.
            if(cost > Global.Data.roleData.Money1)
            {
                Super.HintMainText(TMLocalization.Get("STR_JINBIBUZUSAODANG5281"));
                return;
            }
            // The command payload is built from the role ID alone.
            string arg = TMTools.GetStringWithSplitStr(":", Global.Data.RoleID);
            SendMessage(TCPGameServerCmds.CMD_SPR_PATA_SWEEP, arg);
        }, null, string.Empty, string.Empty, true, -1, null, null, true);
        
    }

    public override string GetPrefabPath()
    {
        return UIConst.UI_WANMOTA_PATH;
    }

    private void StartCount(bool updateImmediately = true)
    {
    }
    /// <summary>
    /// 关闭界面
    /// </summary>
    public override void Close()
    {
        // Drops the VO list so a later reopen reloads it in OnUILoadFinish.
        m_VoDatas = null;
        base.Close();
    }
    #region 活动数据
    /// <summary>
    /// 初始化数据
    /// </summary>
    public void InitData()  
    {
        
    }
    #endregion

    /// <summary>
    /// Challenge button text, sweep button state and counters are updated before result is checked,
    /// so a failed reply still changes them.
    /// </summary>
    public void NotifyTiaozhanData(int result, int currentLayer, int maxLayer,int saodangNum, int saodangIndex, int isReboot, int myJilu)
    {
        // With MaxLevel 30 and currentLayer 31, the tower counts as passed and _myCurrentLayer is
        // clamped to 30.
        _isPassed = currentLayer > MaxLevel;
        if (_isPassed)
        {
            m_BtnTeamList.Label.text = TMLocalization.Get("STR_YITONGGUAN5182");
            m_BtnTeamList.isEnabled = false;
        }
        else
        {
            m_BtnTeamList.Label.text = TMLocalization.Get("STR_TIAOZHAN74");
            m_BtnTeamList.isEnabled = true;
        }
        // Sweeping needs at least one cleared floor, so it is enabled only above layer 1.
        m_BtnSaoDang.isEnabled = currentLayer > 1;
        _myCurrentLayer = Mathf.Min(MaxLevel, currentLayer);
        _maxLayer = maxLayer;
        _reminSweepNum = totalSweepNum - saodangNum;
        // -1 shows a fixed failure text; any other negative code is substituted into a second
        // text.
        if (result<0)
        {
            if (result == -1)
            {
                Super.HintMainText(TMLocalization.Get("STR_HUOQUXINXISHIBAI5282"));
            }
            else
            {
                Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_HUOQUXINXISHIBAI5283"), result));
            }
            return;
        }
        if (result == 0)
        {
            InitItemList(_myCurrentLayer);
            // Loads the range for the current page. Element 0 is read as a one-based page number,
            // and elements 1 and 2 as inclusive map ID bounds.
            string[] strs = ConfigSystemParam.GetPataIndexRange((int)(Math.Ceiling((double)_myCurrentLayer / _max)));
            if (strs==null)
            {
                return;
            }
            int min = LibExt.SafeToInt32(strs[1]);
            int max = LibExt.SafeToInt32(strs[2]);
            int imgCount = Int32.Parse(strs[0])-1;
            int currCount = 1;
            // Scans forward through VOs in the map range. The nth match is floor imgCount*_max+n,
            // so layer 8 on page 2 is the third match.
            for (int i = 0; i < m_VoDatas.Count; i++)
            {
                if (m_VoDatas[i].HuoDongMap >= min && m_VoDatas[i].HuoDongMap <= max)
                {
                    if (_myCurrentLayer == imgCount * _max + currCount)
                    {
                        _curVO = m_VoDatas[i];
                        break;
                    }
                    else
                    {
                        currCount++;
                    }
                }
            }
            // Runs before the _curVO null check, so the row highlight still moves when no VO
            // matched.
            SetChooseItem(_myCurrentLayer);
            if (_curVO==null)
            {
                return;
            }
            Dictionary<int, string> dic = new Dictionary<int, string>
            {
                {0, TMLocalization.Get("STR_JINRUDENGJI5218")+Global.SetLevel(_curVO.MinLevel)+TMLocalization.Get("STR_YISHANG291")},
                {1, TMLocalization.Get("STR_HUODONGSHIJIAN5219") + _curVO.HuoDongTime },
                {2, TMLocalization.Get("STR_HUODONGRENSHU5220") +  _curVO.HuoDongNum}
            };
            if (Context.IsMultiLanguage)
            {
                // Shows currentLayer - 1, the last floor cleared.
                dic.Add(3, string.Format(TMLocalization.Get("STR_WODEJILUDICENG309"), (currentLayer-1).ToString()));
            }
            else
            {
                dic.Add(3, TMLocalization.Get("STR_WODEJILU5285") + (currentLayer-1)+TMLocalization.Get("STR_CENG5286"));
            }
            // The count is drawn white while sweeps remain and red when none are left.
            dic.Add(4, TMLocalization.Get("STR_SAODANGCISHU5287") + (_reminSweepNum > 0 ? "[FFFFFF]" : "[F94F4F]") + saodangNum + "/" + totalSweepNum);

            SetInfoData(dic);
        }
    }

    /// <summary>
    /// Hides every row, then walks the VOs backwards so pooled row 0 gets the page's top floor,
    /// with currCount running from _max down. Floors up to currCeng get the reached styling with
    /// text in Num0. Higher floors use the "02" backgrounds, text in Num1 and a boss icon when
    /// BossId is not -1.
    /// </summary>
    public void InitItemList(int currCeng)
    {
        
        for (int i = 0; i < m_Grid.transform.childCount; i++)
        {
            m_Grid.transform.GetChild(i).gameObject.SetActive(false);
        }

        string[] strs = ConfigSystemParam.GetPataIndexRange((int)(Math.Ceiling((double)currCeng / _max)));
        if (strs == null)
        {
            return;
        }

        int min = LibExt.SafeToInt32(strs[1]);
        int max = LibExt.SafeToInt32(strs[2]);
        int imgCount = Int32.Parse(strs[0]) - 1;
        int currCount = _max;
        int show = 0;
        for (int i = m_VoDatas.Count - 1; i >= 0; i--)
        {
            if ((m_VoDatas[i].HuoDongMap >= min && m_VoDatas[i].HuoDongMap <= max))
            {
                GameObject itemObj = ItemObjPool(show);
                show++;
                // Page 2 with currCount 3 names the row "8|" followed by its map ID.
                itemObj.name = (imgCount * _max + currCount).ToString() + "|" + m_VoDatas[i].HuoDongMap.ToString();
                UILabel l0 = GetLabel(Num0, itemObj);
                UILabel l1 = GetLabel(Num1, itemObj);
                UISprite bgSprite = GetSprite(bg, itemObj);
                if (currCeng >= imgCount * _max + currCount)
                {
                    l0.text = (imgCount * _max + currCount).ToString();
                    l1.text = string.Empty;
                    if (m_VoDatas[i].BossId != -1)
                    {
                        bgSprite.spriteName = "PaTa_BOSSBG";
                    }
                    else
                    {
                        bgSprite.spriteName = "PaTa_BG";
                    }
                    itemObj.GetComponent<BoxCollider>().enabled = true;
                }
                else
                {
                    itemObj.GetComponent<BoxCollider>().enabled = true;
                    l1.text = (imgCount * _max + currCount).ToString();
                    l0.text = string.Empty;
                    UISprite boss = GetSprite("Boss", itemObj);
                    if (m_VoDatas[i].BossId != -1)
                    {
                        bgSprite.spriteName = "PaTa_BOSSBG02";
                        boss.gameObject.SetActive(true);
                    }
                    else
                    {
                        bgSprite.spriteName = "PaTa_BG02";
                        boss.gameObject.SetActive(false);
                    }
                }
                // Resizes the row to the sprite just assigned.
                bgSprite.MakePixelPerfect();


                // The row's own highlight sprite gets the boss or normal background.
                UISprite chooseSprite = GetSprite(ChooseState, itemObj);
                if (chooseSprite!=null)
                {
                    if (m_VoDatas[i].BossId != -1)
                    {
                        chooseSprite.spriteName = "PaTa_BOSSBG01";
                    }
                    else
                    {
                        chooseSprite.spriteName = "PaTa_BG01";
                    }
                    chooseSprite.MakePixelPerfect();
                }

                // Every shown row is clickable; ClickItemObj decides what a click does.
                UIEventListener.Get(itemObj).onClick = ClickItemObj;

                currCount--;
            }
            
        }

        
        m_Grid.Reposition();
    }
    
    /// <summary>
    /// Only the current floor can be selected. A higher floor shows a "clear the earlier floor"
    /// hint and a lower one an "already cleared" hint.
    /// </summary>
    public void ClickItemObj(GameObject obj)
    {
        int targetLayer = int.Parse(obj.name.Split('|')[0]);
        if (_myCurrentLayer == targetLayer)
        {
            SetChooseItem(int.Parse(obj.name.Split('|')[0]));
        }
        else if(targetLayer > _myCurrentLayer)
        {
            Super.HintMainText(TMLocalization.Get("STR_QINGTONGGUANQIANZHICENG5288"));
        }
        else
        {
            Super.HintMainText(TMLocalization.Get("STR_YITONGGUANGAICENG5289"));
        }
    }

    /// <summary>
    /// Reuses the grid child at index i, otherwise clones the template. Either way the row is
    /// activated.
    /// </summary>
    public GameObject ItemObjPool(int i = 0)
    {
        GameObject itemObj = null;
        if (i < m_Grid.transform.childCount)
        {
            itemObj = m_Grid.transform.GetChild(i).gameObject;
        }
        else
        {
            itemObj = NGUITools.AddChild(m_Grid.gameObject, m_DiffcultItem);
        }
        itemObj.SetActive(true);
        return itemObj;
    }

    #region 选中的物体
    
    /// <summary>
    /// Returns early when that layer is already selected. Otherwise it hides the old highlight,
    /// shows the new one and refreshes the panel from _curVO rather than from the clicked row.
    /// While the tower is unfinished, the challenge button needs enough role level, and first-clear
    /// rewards show when _curVO's step is at or above the current layer.
    /// </summary>
    public void SetChooseItem(int chooseItemId)
    {
        if (chooseItemObj != null && chooseItemObj.name.Split('|')[0] == chooseItemId.ToString())
        {
            return;
        }
        if (chooseItemObj != null)
        {
            UISprite s0 = GetSprite(ChooseState, chooseItemObj);
            if (s0!=null)
            {
                s0.gameObject.SetActive(false);
            }
        }

        for (int i = 0; i < m_Grid.transform.childCount; i++)
        {
            // The loop stops only once a row with a highlight sprite is found; a matching row
            // without one is still kept as chooseItemObj.
            if (m_Grid.transform.GetChild(i)!=null  && m_Grid.transform.GetChild(i).gameObject.name.Split('|')[0] == chooseItemId.ToString())
            {
                chooseItemObj = m_Grid.transform.GetChild(i).gameObject;
                UISprite s0 = GetSprite(ChooseState, chooseItemObj);
                if (s0 != null)
                {
                    s0.gameObject.SetActive(true);
                    break;
                }
            }
        }

        if (_curVO!=null)
        {
            SetBaseInfo(_curVO);
            if (!_isPassed)
            {
                if (_curVO.MinLevel > Global.Data.roleData.Level)
                {
                    m_BtnTeamList.isEnabled = false;
                }
                else
                {
                    m_BtnTeamList.isEnabled = true;
                }
            }
			int layerByFuBenID = ShiLuoZhiTaInfoLogic.GetStepByID(_curVO.HuoDongMap);
            if (layerByFuBenID >= _myCurrentLayer && !_isPassed)
            {
                FubenMapVO data = ConfigVO<FubenMapVO>.Instance.GetData(_curVO.HuoDongMap);
                if (data != null)
                {
                    AddRewardGoods(data.FirstGoodsID);
                }
            }
        }
    }

    /// <summary>
    /// The shown used count is total minus remaining: a total of 3 with 1 remaining after the
    /// decrement gives "2/3".
    /// </summary>
    public void OnSaoDangOver()
    {
        _reminSweepNum--;
        ModifyInfoData(4, TMLocalization.Get("STR_SAODANGCISHU5287") + (_reminSweepNum > 0 ? "[FFFFFF]" : "[F94F4F]") + (totalSweepNum - _reminSweepNum) + "/" + totalSweepNum);
    }

    /// <summary>
    /// 扫荡奖励领取成功(花了 cost 钻石)
    /// </summary>
    public void NotifyLingquJiangli(int cost)
    {
        // Shows a generic success hint.
        Super.HintMainText(TMLocalization.Get("STR_CAOZUOCHENGGONG5924"));
    }
    #endregion
}
