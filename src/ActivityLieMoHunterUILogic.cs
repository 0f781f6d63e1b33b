/*
 * Builds an activity window that lists one selectable boss entry per configured map, shows the
 * chosen entry's details and respawn countdown, and sends the player toward that boss. Opening the
 * window first asks the server for boss status, and when the UI finishes loading the entry list is
 * built and the first entry is selected. Server replies passed to RefreshInfo are kept in
 * bossDatas, which drives the red-dot tips and the countdown label through a negative
 * nTimeSpaceToResurgence meaning the boss is up. The Enter button runs level and map checks before
 * GotoMap picks a teleport or auto-pathing route and closes the activity windows.
 */
using AldaRix.Common;
using AldaRix.Drawing;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Server.Data;
using Server.Tools;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

public class ActivityLieMoHunterUILogic : ActivityShowUIBaseLogic
{
    #region 实例变量
    /// <summary>
    /// Child object names looked up under m_ActivityPanel in InitializeComponent to fill the
    /// matching m_ fields below.
    /// </summary>
    protected const string n_TopSp = "TopSp";
    protected const string n_DownSp = "DownSp";
    protected const string n_ActivityLeftTimeLb = "ActivityLeftTimeLb";
    protected const string n_BossItem = "BossItem";
    protected const string n_ModelObj = "ModelObj";
    protected const string n_ScrollView = "ScrollView";
    protected const string n_ProgressBar = "ProgressBar";
    protected const string n_Grid = "Grid";

    protected UISprite m_TopSp;
    protected UISprite m_DownSp;
    protected UILabel m_ActivityLeftTimeLb;
    protected GameObject m_BossItem;
    protected GameObject m_ModelObj;
    protected UIScrollView m_ScrollView;
    protected UIProgressBar m_ProgressBar;
    protected UIGrid m_Grid;

    /// <summary>
    /// One item component per created boss entry, in VO order with null VOs skipped;
    /// RefreshRedPoint and OnBossItemClick walk this list.
    /// </summary>
    protected ListView<ActivityLieMoHunterItemUI> m_ItemUIs = new ListView<ActivityLieMoHunterItemUI>();

    private bool EnableModal = false;
    /// <summary>
    /// Seconds gathered in Update since the last UpdateOneSec tick; it is reset on StartCount and
    /// Close.
    /// </summary>
    private float m_TimeDelta;

    private bool m_CountTime;

    protected ListView<ActivityAllVO> m_VODatas;
    protected StringBuilder m_StringBuilder = new StringBuilder();
    protected ActivityLieMoHunterItemUI m_CurItemUI;
    protected ActivityAllVO m_CurVO;

    private DictionaryView<int, BossData> bossInfoDict;
    /// <summary>
    /// Latest boss status reply, kept only when RefreshInfo is called with isFromNet and a non-null
    /// reply.
    /// </summary>
    private HuntingRarityMonsterActivityInfoRet bossDatas;

    String KillUserName = TMLocalization.Get("STR_Common_None");
    #endregion

    #region 方法
    public ActivityLieMoHunterUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_ActivityLieMoHunter;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
    }

    /// <summary>
    /// The status request is sent before base.Open so the reply can arrive while the window is
    /// still loading.
    /// </summary>
    public override void Open()
    {
        //打开界面就请求数据
        SpriteHunterRarityInfo();
        base.Open();
    }

    public static void SpriteHunterRarityInfo()
    {
        if (!Global.Data.PlayGame)
        {
            return; //不在游戏里面获取会报错闪退
        }

        // The payload is the role ID run through the ":" split helper and is sent under
        // CMD_HUNTER_RARITY_INFO.
        String infoStr = TMTools.GetStringWithSplitStr(":", Global.Data.roleData.RoleID);
        GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_HUNTER_RARITY_INFO, infoStr);
    }

    /// <summary>
    /// Fetches the child widgets by name, pushes the model holder to z -800, and hooks the scroll
    /// bar so the top and bottom arrow sprites hide near each end.
    /// </summary>
    protected override void InitializeComponent(Boolean bSuccess)
    {
        base.InitializeComponent(bSuccess);

        m_TopSp = GetSprite(n_TopSp, m_ActivityPanel);
        m_DownSp = GetSprite(n_DownSp, m_ActivityPanel);
        m_ActivityLeftTimeLb = GetLabel(n_ActivityLeftTimeLb, m_ActivityPanel);
        m_BossItem = GetGameObject(n_BossItem, m_ActivityPanel);
        m_ModelObj = GetGameObject(n_ModelObj, m_ActivityPanel);
        m_ScrollView = GetUIScrollView(n_ScrollView, m_ActivityPanel);
        m_ProgressBar = GetUIProgressBar(n_ProgressBar, m_ActivityPanel);
        m_Grid = GetGrid(n_Grid, m_ActivityPanel);

        Vector3 pos = this.m_ModelObj.transform.localPosition;
        m_ModelObj.transform.localPosition = new Vector3(pos.x, pos.y, -800);

        if (m_ProgressBar != null)
        {
            EventDelegate.Add(this.m_ProgressBar.onChange, delegate()
            {
                this.m_TopSp.gameObject.SetActive(true);
                this.m_DownSp.gameObject.SetActive(true);

                if (this.m_ProgressBar.value <= 0.10f)
                {
                    this.m_TopSp.gameObject.SetActive(false);
                }
                if (this.m_ProgressBar.value >= 0.90f)
                {
                    this.m_DownSp.gameObject.SetActive(false);
                }

                return;
            });
        }
    }

    /// <summary>
    /// Applies fixed positions, widths and borders to the hint button, info grid, boss item
    /// template, scroll view and one background sprite of the base layout.
    /// </summary>
    protected override void InitializeComponent_Local()
    {
        this.m_BtnHint.transform.localPosition = new Vector3(20f, 187, 300f);
        this.m_InfoGrid.transform.localPosition = new Vector3(-430f, 30, 300f);

        this.m_BossItem.GetComponent<UISprite>().width = 220;
        this.m_BossItem.transform.Find("choosen").GetComponent<UISprite>().width = 220;
        this.m_BossItem.transform.Find("HongDian").localPosition = new Vector3(90f, 10f, 0f);
        this.m_ScrollView.transform.localPosition = new Vector3(365f, 38, 0f);
        this.m_BaseObj.FindChild("BasePanel/BgObj/Sprite5").GetComponent<UISprite>().width = 500;
        this.m_BaseObj.FindChild("BasePanel/BgObj/Sprite5").GetComponent<UISprite>().border = new Vector4(100f, 100f, 0f, 0f);
    }

    /// <summary>
    /// InitData runs after the base load so the grid, template and scroll view are already
    /// assigned; hiding the left-time label's parent is wrapped in try so a missing parent does not
    /// stop the enter-button text from being set.
    /// </summary>
    protected override void OnUILoadFinish(Boolean bSuccess)
    {
        base.OnUILoadFinish(bSuccess);

        InitData();

        try
        {
            this.m_ActivityLeftTimeLb.transform.parent.gameObject.SetActive(false);
        }
        catch (Exception)
        { 
        }
        SetDescWidth(600);
        m_BtnEnter.Label.text = TMLocalization.Get("STR_QIANWANG78");
    }

    /// <summary>
    /// Turns on the one-second tick in Update and restarts its accumulator, optionally refreshing
    /// the label at once instead of after the first second.
    /// </summary>
    private void StartCount(Boolean updateImmediately = true)
    {
        m_CountTime = true;
        m_TimeDelta = 0f;

        if (updateImmediately)
        {
            UpdateOneSec();
        }
    }

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);

        if (m_CountTime)
        {
            m_TimeDelta += deltaTime;

            // Only one tick fires per frame and the excess carries over: frames of 0.6 and 0.6
            // give 1.2, which ticks once and leaves 0.2.
            if (m_TimeDelta > 1f)
            {
                UpdateOneSec();
                m_TimeDelta -= 1f;
            }
        }
    }

    public override void Close()
    {
        this.m_CountTime = false;
        this.m_TimeDelta = 0f;

        base.Close();
    }

    /// <summary>
    /// True when any entry for mapCode in the last reply has a negative respawn value, which this
    /// class treats as the boss being up; false with no reply.
    /// </summary>
    private bool HasBossAlive(int mapCode)
    {
        if (null != bossDatas && null != bossDatas.rarityMonsterInfoList)
        {

            for (int i = 0; i < bossDatas.rarityMonsterInfoList.Count; i++)
            {
                if (bossDatas.rarityMonsterInfoList[i].nMapID != mapCode)
                    continue;
                if (bossDatas.rarityMonsterInfoList[i].nTimeSpaceToResurgence < 0)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Updates the countdown label for the selected entry only; with no reply yet the label is
    /// cleared, and with a reply but no entry for the map the label is left unchanged.
    /// </summary>
    private void UpdateOneSec()
    {
        if (null != m_CurItemUI)
        {
            if (null != bossDatas && null != bossDatas.rarityMonsterInfoList)
            {
                RarityMonsterInfo info = bossDatas.rarityMonsterInfoList.Find((monsterInfo) =>
                {
                    return monsterInfo.nMapID == this.m_CurItemUI.data.HuoDongMap;
                });

                if (null != info)
                {
                    if (info.nTimeSpaceToResurgence < 0)
                    {
                        this.m_ActivityLeftTimeLb.text = TMLocalization.Get("STR_YISHUAXIN3581");
                    }
                    else
                    {
                        // The stored value is divided by 10000, the corrected local time is
                        // subtracted and the result is divided by 1000; a difference of 65,000
                        // gives 65, shown through FormatSecs, while any negative result shows the
                        // refreshed text.
                        long sec = (info.nTimeSpaceToResurgence / 10000 - Global.GetCorrectLocalTime()) / 1000;
                        m_ActivityLeftTimeLb.text = sec >= 0 ? UIHelper.FormatSecs(sec, "-") : TMLocalization.Get("STR_YISHUAXIN3581");
                    }
                }
            }
            else
            {
                this.m_ActivityLeftTimeLb.text = string.Empty;
            }
        }
    }

    /// <summary>
    /// Checks run in order: cross-server map, role level against the selected VO's MinLevel, then
    /// the bag-full prompt when that alert setting is on, which calls GotoMap only through its
    /// callback.
    /// </summary>
    protected override void OnBtnEnterClick(GameObject go)
    {
        if (Global.isKuaFuMap(-1, true))
        {
            Super.HintMainText(TMLocalization.Get("STR_CHUYUSHENYUANSHIJIE2626"), 0);
            return;
        }

        if (null != m_CurVO && Global.Data.roleData.Level < m_CurVO.MinLevel)
        {
            Super.HintMainText(TMLocalization.Get("STR_XUYAODADAOJINRU5233"), 0);
            return;
        }

        if (Global.Data.AutoAlertBackpackIsFull)
            DalbeNo.CheckBagFullCanEnterActivity(() => { GotoMap(); });
        else
            GotoMap();
    }

    protected override void OnBtnCloseClick(GameObject go)
    {
        base.OnBtnCloseClick(go);
        Close();
    }

    public override string GetPrefabPath()
    {
        return UIConst.UI_HUNTERRARITY_PATH;
    }

    /// <summary>
    /// Clones the hidden BossItem template under the grid once per non-null VO, names each clone by
    /// its index in m_VODatas, wires its click, and sets it Locked when the role level is below
    /// MinLevel.
    /// </summary>
    private void InitData()
    {
        m_VODatas = GetVoData(ActivityTeamType.LieMoXingDong);
        if (null == m_VODatas || m_VODatas.Count <= 0)
            return;

        m_ItemUIs.Clear();
        for (int i = 0; i < m_VODatas.Count; i++)
        {
            ActivityAllVO vo = m_VODatas[i];
            if (null == vo)
                continue;

            GameObject bossItemObj = NGUITools.AddChild(this.m_Grid.gameObject, this.m_BossItem);
            bossItemObj.SetActive(true);
            bossItemObj.name = i.ToString();

            UIEventListener.Get(bossItemObj).onClick = this.OnBossItemClick;

            ActivityLieMoHunterItemUI bossItemUI = bossItemObj.GetComponent<ActivityLieMoHunterItemUI>();
            this.m_ItemUIs.Add(bossItemUI);

            SettingMapVO settingMapVo = ConfigVO<SettingMapVO>.Instance.GetData(vo.HuoDongMap);

            bossItemUI.bossName.text = settingMapVo.Name;
            bossItemUI.data = vo;

            if (Global.Data.roleData.Level < vo.MinLevel)
            {
                bossItemUI.SetState(ActivityLieMoHunterItemUI.HunterItemState.Locked);
            }
            else
            {
                bossItemUI.SetState(ActivityLieMoHunterItemUI.HunterItemState.Normal);
            }
        }

        // Selecting the first entry fills the detail panel before the grid is laid out; if that
        // entry is Locked the click only shows the level hint and nothing is selected.
        this.OnBossItemClick(this.m_ItemUIs[0].gameObject);

        m_Grid.Reposition();
        m_ScrollView.ResetPosition();
    }

    /// <summary>
    /// Clicking the already selected entry (same VO ID) does nothing; a Locked entry shows the
    /// required level and keeps the current selection.
    /// </summary>
    private void OnBossItemClick(GameObject go)
    {
        ActivityLieMoHunterItemUI itemUI = go.GetComponent<ActivityLieMoHunterItemUI>();

        if (null != this.m_CurVO && itemUI.data.ID == this.m_CurVO.ID)
            return;

        if (itemUI.State == ActivityLieMoHunterItemUI.HunterItemState.Locked)
        {
            Super.HintMainText(string.Format(TMLocalization.Get("STR_XUYAOKAIQI287"), (Global.SetLevel(itemUI.data.MinLevel, true, true))), 0);
            return;
        }

        // Every selection marker is cleared first so only the clicked entry stays highlighted.
        for (int i = 0; i < this.m_ItemUIs.Count; i++)
        {
            if (null != this.m_ItemUIs[i])
                this.m_ItemUIs[i].selectObj.SetActive(false);
        }

        itemUI.selectObj.SetActive(true);

        this.SetCurShow(itemUI);
    }

    /// <summary>
    /// With isFromNet false the cached reply is untouched and only the four detail rows, keyed 0 to
    /// 3 from the current VO's level range, time, number and level fields, are rebuilt.
    /// </summary>
    public void RefreshInfo(HuntingRarityMonsterActivityInfoRet infoRet, bool isFromNet = true)
    {
        if (isFromNet && null != infoRet)
        {
            bossDatas = infoRet;
            RefreshRedPoint();
        }

        if (null == this.m_CurVO)
            return;

        Dictionary<int, string> dict = new Dictionary<int, string>();
        // The recommended-level line picks one of two texts depending on whether the role is below
        // MinLevel.
        dict.Add(0, string.Format(Global.Data.roleData.Level < m_CurVO.MinLevel ? TMLocalization.Get("STR_TUIJIANDENGJI5265") : TMLocalization.Get("STR_TUIJIANDENGJI5264"), Global.SetLevel(m_CurVO.MinLevel, true, true), Global.SetLevel(m_CurVO.MaxLevel, true, true)));//tuijiandengji
        dict.Add(1, string.Format(TMLocalization.Get("STR_HUODONGSHIJIAN5210"), m_CurVO.HuoDongTime));
        dict.Add(2, string.Format(TMLocalization.Get("STR_HUODONGRENSHU5211"), m_CurVO.HuoDongNum));
        dict.Add(3, string.Format(TMLocalization.Get("STR_SHUAXINGESHU5266"), m_CurVO.HuoDongLevel));

        this.SetInfoData(dict);
    }

    /// <summary>
    /// The tip dot on each entry shows only when a boss is up on that entry's map and the entry is
    /// not Locked.
    /// </summary>
    private void RefreshRedPoint()
    {
        if (this.m_ItemUIs == null) return;

        for (int i = 0; i < this.m_ItemUIs.Count; i++)
        {
            bool hasBossAlive = HasBossAlive(this.m_ItemUIs[i].data.HuoDongMap);

            bool isLocked = this.m_ItemUIs[i].State == ActivityLieMoHunterItemUI.HunterItemState.Locked;

            this.m_ItemUIs[i].tip.SetActive(hasBossAlive && !isLocked);
        }
    }

    /// <summary>
    /// Order matters: the current item and VO are set before the detail rows and base info are
    /// drawn, and UpdateOneSec runs last so the countdown matches the new selection.
    /// </summary>
    private void SetCurShow(ActivityLieMoHunterItemUI itemUI)
    {
        this.m_CurItemUI = itemUI;
        this.m_CurVO = itemUI.data;

        this.RefreshInfo(null, false);

        this.SetBaseInfo(m_CurVO, true);

        // The 3D model branch runs only while EnableModal is true, replacing any model already
        // under m_ModelObj.
        if (this.EnableModal)
        {
            NGUITools.DestroyGameObjectChild(this.m_ModelObj);

            int scale = 0;

            try
            {
                // Scale is the third comma-separated part of ModelId, so "10,20,3" gives 3; a
                // short or non-numeric value is logged and scale stays 0.
                scale = Convert.ToInt32(this.m_CurVO.ModelId.Split(',')[2]);
            }
            catch (Exception e)
            {
                MUDebug.LogError(e.ToString());
            }

            UIHelper.LoadMonsterRes(this.m_ModelObj.GetComponent<Modal3DShow>(), this.m_CurVO.BossId, scale, this.OnMonsterLoadCompleted);
        }

        UpdateOneSec();
    }

    /// <summary>
    /// Parents the loaded monster under the model holder, names it by its type ID, and sets the
    /// Stand animator flag when an Animator exists.
    /// </summary>
    private void OnMonsterLoadCompleted(MonsterNPCLoaderData data, GameObject go)
    {
        go.name = data.typeID.ToString();
        go.transform.parent = this.m_ModelObj.transform;
        Animator animator = go.GetComponent<Animator>();
        if (null != animator)
        {
            animator.SetBool("Stand", true);
        }
    }

    /// <summary>
    /// Resolves the map from the boss's monster config and uses type 2 so TansportPoint looks up a
    /// monster position; a map whose level exceeds the role's is refused.
    /// </summary>
    private void GotoMap()
    {
        if (null == m_CurVO)
            return;

        int monsterID = m_CurVO.BossId;
        MonsterVO monsterVO = ConfigVO<MonsterVO>.Instance.GetData(monsterID);
        int mapCode = Global.GetNPCOrMonsterMapCodeByID(monsterVO.MapCode);
        int type = 2;
        int npcID = monsterID;

        SettingMapVO settingMapVo = ConfigVO<SettingMapVO>.Instance.GetData(mapCode);
        if (null == settingMapVo)
            return;

        if (settingMapVo.Level > Global.Data.roleData.Level)
        {
            Super.HintMainText(TMLocalization.Get("STR_MAP_CANNOT_TRANSPORT"), 0);
            return;
        }

        bool forceTansport = false;
        int neededVIPLevel = VipManager.GetBossChuanSongVIPLv();
        // Reaching the VIP level from GetBossChuanSongVIPLv switches from auto-pathing to direct
        // teleport.
        forceTansport = VipManager.GetVIPLeve() >= neededVIPLevel ? true : false;
        TansportPoint(type, -1, npcID, mapCode, -1, -1, forceTansport);
        Global.GlobalEventDispatcher.dispatchEvent(
                        new PlayGameContolEvent(PlayGameControlEvents.EventWindowOperation, WindowOperationTypes.CloseActivityWindow));

        // The event window is closed through the dispatcher and the base activity window through
        // DalbeNo before this window closes.
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_BaseActivityUIlogic, false, false, true, true);
        this.Close();
    }

    /// <summary>
    /// Chooses a destination by sprite type: monster or NPC positions come from map config, any
    /// other type uses the given default coordinates.
    /// </summary>
    public static Point GetPoint(GSpriteTypes type, int spriteID, int mapCode, int defaultPosX = -1, int defaultPosY = -1)
    {
        Point desPoint;
        if (type == GSpriteTypes.Monster)
        {
            desPoint = ConfigMap.GetMonsterPointByID(mapCode, spriteID);
        }
        else if (type == GSpriteTypes.NPC)
        {
            desPoint = ConfigMap.GetNPCPointByID(mapCode, spriteID);
        }
        else
        {
            desPoint = new Point(defaultPosX, defaultPosY);
        }
        return desPoint;
    }

    /// <summary>
    /// Type 2 reads a monster point and type 3 an NPC point from map config; any other type uses
    /// toPosX and toPosY directly.
    /// </summary>
    private bool TansportPoint(int type, int taskID, int npcID, int mapCode, int toPosX, int toPosY, bool forceTansport = false)
    {
        Point point;
        if (type == 2)
        {
            point = ConfigMap.GetMonsterPointByID(mapCode, npcID);
        }
        else if (type == 3)
        {
            point = ConfigMap.GetNPCPointByID(mapCode, npcID);
        }
        else
        {
            point = new Point(toPosX, toPosY);
        }

        //配置表中没有加载到NPC或Monster的位置信息
        if (point.X == -1 || point.Y == -1)
        {
            GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, StringUtil.substitute(TMLocalization.Get("STR_LUJINGXINXIGESHI2884"), new object[] { }));
            return true;
        }

        // Forced travel teleports only when CanTransport allows it for the map; otherwise type 2
        // paths to the map, type 3 paths to the point and opens the NPC dialog, and other types
        // path to the point.
        if (forceTansport)
        {
            if (Super.CanTransport(mapCode, true, false, true))
                GameInstance.Game.SpriteTaskTransport(mapCode, point.X, point.Y);
        }
        else
        {
            bool bResult = false;
            if (type == 2)
            {
                bResult = Global.Data.GameScene.AutoFindRoadToMap(mapCode);
            }
            else if (type == 3)
            {
                bResult = Global.Data.GameScene.AutoFindRoad(mapCode, point, 2, ExtActionTypes.EXTACTION_NPCDLG);
            }
            else
            {
                bResult = Global.Data.GameScene.AutoFindRoad(mapCode, point);
            }
        }

        return true;
    }
    #endregion
}
