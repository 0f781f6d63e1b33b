/*
 * Drives the world-boss activity window. Open asks the server for boss kill values and boss info
 * before the base window opens. After the UI loads, InitData builds one list item per configured
 * world-boss record and selects the first, and StartCount begins a one-second tick that rewrites
 * the time-until-open label from beginTimeList. Selecting a boss runs SetCurShow, which rebuilds
 * the info lines through RefreshText, reloads the 3D model and reads the spawn time points.
 * RefreshText and NotifyResult are public entry points that take server data and update kill
 * counts, tips and item states. The enter button checks map and level, then travels to the boss
 * through GotoMap and TansportPoint.
 */
using Server.Data;
using Server.Tools;
using System;
using System.Collections.Generic;
using System.Text;
using Mellalia.Xml;
using UnityEngine;
using System.Linq;
using AldaRix.Common;
using AldaRix.Drawing;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using AldaRix;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;

public class ActivityWorldBossUILogic : ActivityShowUIBaseLogic
{
    #region Const
    protected const string n_TopSp = "TopSp";
    protected const string n_DownSp = "DownSp";
    protected const string n_ActivityLeftTimeLb = "ActivityLeftTimeLb";
    protected const string n_KillNumLb = "KillNumLb";
    protected const string n_BossItem = "BossItem";
    protected const string n_ModelObj = "ModelObj";
    protected const string n_ScrollView = "ScrollView";
    protected const string n_ProgressBar = "ProgressBar";
    protected const string n_Grid = "Grid";
    #endregion

    #region fields
    protected UISprite m_TopSp;
    protected UISprite m_DownSp;
    protected UILabel m_ActivityLeftTimeLb;
    protected UILabel m_KillNumLb;
    protected GameObject m_BossItem;
    protected GameObject m_ModelObj;
    protected UIScrollView m_ScrollView;
    protected UIProgressBar m_ProgressBar;
    protected UIGrid m_Grid;
    #endregion

    #region variables
    /// <summary>
    /// Seconds gathered since the last one-second tick; Update only advances it while m_CountTime
    /// is set.
    /// </summary>
    private float m_TimeDelta;
    private bool m_CountTime;
    protected ListView<ActivityAllVO> m_VODatas;
    protected ActivityAllVO m_CurVO;
    /// <summary>
    /// Filled by InitData in the order of m_VODatas; NotifyResult reads it with the same index as
    /// m_VODatas.
    /// </summary>
    protected ListView<ActivityBossItemUI> m_ItemUIs = new ListView<ActivityBossItemUI>();

    /// <summary>
    /// Last dictionary handed to NotifyResult, keyed by activity record ID.
    /// </summary>
    private Dictionary<int, BossData> bossInfoDict;
    /// <summary>
    /// Written as an out value by GetActivityTimeStrNext on each tick.
    /// </summary>
    protected int timeToOpen;
    /// <summary>
    /// Cache behind MaxKillCount; it stays 0 until the property first reads the system parameter.
    /// </summary>
    private int maxKillCount;
    #endregion
    public ActivityWorldBossUILogic()
        : base()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_WorldBoss;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
    }
    public override void Open()
    {
        GameInstance.Game.SpriteGetBossKillValue();
        GameInstance.Game.SpriteGetBossInfoDictData();
        base.Open();
    }

    /// <summary>
    /// Binds the panel widgets and pushes the model holder to z -800. The progress bar listener
    /// shows both scroll hints, then hides the top one at a value of 0.1 or less and the bottom one
    /// at 0.9 or more. For example, 0.5 shows both, 0.05 shows only the bottom one, and 0.95 shows
    /// only the top one.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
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
        m_KillNumLb = GetLabel(n_KillNumLb, m_ActivityPanel);

        Vector3 pos = m_ModelObj.transform.localPosition;
        m_ModelObj.transform.localPosition = new Vector3(pos.x, pos.y, -800f);

        if (m_ProgressBar != null)
        {
            EventDelegate.Add(m_ProgressBar.onChange, () =>
            {
                m_TopSp.gameObject.SetActive(true);
                m_DownSp.gameObject.SetActive(true);

                if (m_ProgressBar.value <= 0.1f)
                {
                    m_TopSp.gameObject.SetActive(false);
                }
                if (m_ProgressBar.value >= 0.9f)
                {
                    m_DownSp.gameObject.SetActive(false);
                }
            });
        }

    }
    /// <summary>
    /// Local layout: moves the enter button and the model holder and scales the model to 0.7 on
    /// each axis.
    /// </summary>
    protected override void InitializeComponent_Local()
    {
        m_BtnEnter.pixelSnap = true;
        m_BtnEnter.transform.localPosition = new Vector3(0f, -270f, 0f);
        m_ModelObj.transform.localPosition = new Vector3(190f, -220f, -800f);
        m_ModelObj.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
    }

    /// <summary>
    /// InitData runs before StartCount because selecting the first boss fills beginTimeList, which
    /// the immediate tick in StartCount reads.
    /// </summary>
    protected override void OnUILoadFinish(bool bSuccess)
    {
        base.OnUILoadFinish(bSuccess);
        InitData();
        StartCount();

        SetDescWidth(600);

        m_BtnEnter.Label.text = TMLocalization.Get("STR_QIANWANG78");
    }

    /// <summary>
    /// With updateImmediately left true, the label is filled at once instead of staying empty for
    /// the first second.
    /// </summary>
    private void StartCount(bool updateImmediately = true)
    {
        m_CountTime = true;
        m_TimeDelta = 0;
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

            // Subtracting 1 instead of zeroing keeps the leftover fraction, so 1.02 s leaves 0.02
            // s toward the next tick. At most one tick runs per frame, and exactly 1.0 s waits for
            // the next frame.
            if (m_TimeDelta > 1.0f)
            {
                UpdateOneSec();

                m_TimeDelta -= 1.0f;
            }
        }
    }
    
    public override void Close()
    {
        // Before closing, every configured BossInfoVO's HongDian is passed to
        // ConfigMisc.AddBossSelected and the daily-task boss tip is hidden. The timer is then
        // stopped so Update no longer ticks.
        DictionaryView<int, BossInfoVO> datas = ConfigVO<BossInfoVO>.Instance.GetData();
        if (datas != null)
        {
            DictionaryView<int, BossInfoVO>.Enumerator it = datas.GetEnumerator();
            while (it.MoveNext())
            {
                BossInfoVO vo = it.Current.Value;
                if (vo != null)
                    ConfigMisc.AddBossSelected(vo.HongDian);
            }
            // The enumerator is taken by hand, so it is disposed here once the loop ends.
            it.Dispose();
        }
        ActivityTipManager.SetActivityTipItemActive(ActivityTipIndex.DoDailyTask_BOSS, false);
        m_CountTime = false;
        m_TimeDelta = 0;

        base.Close();
    }

    private void UpdateOneSec()
    {
        // Also refreshes timeToOpen through the out parameter.
        m_ActivityLeftTimeLb.text = ActivityTipManager.GetActivityTimeStrNext(beginTimeList, out timeToOpen, string.Empty);
    }
    
    protected override void OnBtnEnterClick(GameObject go)
    {
        // The cross-server map check runs first, then the level check. With no selected record the
        // level check is skipped, and GotoMap returns at once.
        if (Global.isKuaFuMap(-1, true))
        {
            Super.HintMainText(TMLocalization.Get("STR_CHUYUSHENYUANSHIJIE2626"));
            return;
        }
        if (m_CurVO != null && Global.Data.roleData.Level < m_CurVO.MinLevel)
        {
            Super.HintMainText(TMLocalization.Get("STR_XUYAODADAOJINRU5233"));
            return;
        }

        GotoMap();
    }

    /// <summary>
    /// The base handler runs first, then this window's own Close, which clears the tips and stops
    /// the timer.
    /// </summary>
    protected override void OnBtnCloseClick(GameObject go)
    {
        base.OnBtnCloseClick(go);
        Close();
	}

    public override string GetPrefabPath()
    {
        return UIConst.UI_WORLDBOSS_PATH;
    }

    #region Data
    /// <summary>
    /// With no world-boss records the list stays empty and nothing is selected. Each item is cloned
    /// from the m_BossItem template under the grid and named by its index. It is locked while the
    /// role level is below the record's MinLevel. Its icon path uses the first comma field of
    /// ModelId.
    /// </summary>
    private void InitData()
    {
        m_VODatas = GetVoData(ActivityTeamType.ShiJieBoss);
        if (m_VODatas == null || m_VODatas.Count <= 0)
        {
            return;
        }

        m_ItemUIs.Clear();
        for (int i = 0; i < m_VODatas.Count; i++)
        {
            ActivityAllVO vo = m_VODatas[i];
            if (vo == null) continue;
            MonsterVO mo = MonsterVO.GetMonsterVOById(vo.BossId);
            int mapCode = Global.GetNPCOrMonsterMapCodeByID(mo.MapCode);

            GameObject obj = NGUITools.AddChild(m_Grid.gameObject, m_BossItem);
            obj.SetActive(true);
            obj.name = i.ToString();
            UIEventListener.Get(obj).onClick = OnBossItemClick;

            ActivityBossItemUI itemUI = obj.GetComponent<ActivityBossItemUI>();
            m_ItemUIs.Add(itemUI);
            itemUI.icon.ShowImage("NetImages/GameRes/MU2ImagesNew/activity/" + vo.ModelId.Split(',')[0]);
            itemUI.bossName.text = mo.SName;
            itemUI.data = vo;
            if (Global.Data.roleData.Level < vo.MinLevel)
            {
                itemUI.SetState(ActivityBossItemUI.BossState.Locked);
            }
            else
            {
                itemUI.SetState(ActivityBossItemUI.BossState.Normal);
            }

            // The first item is selected with isInit true, so its tip and selection mark are left
            // alone, unlike a real click.
            if (i == 0)
            {
                obj.GetComponent<UIToggle>().startsActive = true;
                OnBossClick(obj, true);
            }
        }

        // Repositioning happens once all children exist, then the scroll view returns to its
        // start.
        m_Grid.Reposition();
        m_ScrollView.ResetPosition();
    }

    private void OnBossItemClick(GameObject go)
    {
        OnBossClick(go);
    }

    /// <summary>
    /// Clicking the record that is already shown does nothing. Otherwise every selection marker is
    /// cleared, this one is lit, and the record becomes the current one through SetCurShow.
    /// </summary>
    private void OnBossClick(GameObject go, bool isInit = false)
    {
        ActivityBossItemUI itemUI = go.GetComponent<ActivityBossItemUI>();
        if (itemUI == null || itemUI.data == null)
        {
            return;
        }
        if (m_CurVO != null)
        {
            if (itemUI.data.ID == m_CurVO.ID)
            {
                return;
            }
        }

        for (int i = 0; i < m_ItemUIs.Count; i++)
        {
            if (m_ItemUIs[i] == null)
            {
                continue;
            }
            m_ItemUIs[i].selectObj.SetActive(false);
        }
        itemUI.selectObj.SetActive(true);

        // Only user clicks pass the boss's HongDian to AddBossSelected and hide the item's tip.
        if (!isInit)
        {
            if (itemUI.data.BossId > 0)
            {
                BossInfoVO vo = ConfigVO<BossInfoVO>.Instance.GetData(itemUI.data.BossId);
                if (vo != null)
                    ConfigMisc.AddBossSelected(vo.HongDian);
            }
            if (itemUI.tip != null)
            {
                itemUI.tip.SetActive(false);
            }
        }
        SetCurShow(itemUI.data);
    }

    /// <summary>
    /// Reads the first value of the "MonsterFallTimes" parameter array. It reads again on each
    /// access while the cached value is 0 or less.
    /// </summary>
    private int MaxKillCount
    {
        get
        {
            if (maxKillCount <= 0)
            {
                int[] systemArr = ConfigSystemParam.GetSystemParamIntArrayByName("MonsterFallTimes", ',');
                maxKillCount = systemArr[0];
            }
            return maxKillCount;
        }
    }

    /// <summary>
    /// The kill count comes from bossDatas by BossId, or 0 when that boss is absent. It is written
    /// to the sixth child (index 5) of the info grid, which must have more than five children.
    /// </summary>
    private void RefreshKillNum()
    {
        if (m_CurVO == null)
        {
            return;
        }
        int killNum = 0;
        if (bossDatas.ContainsKey(m_CurVO.BossId))
        {
            killNum = bossDatas[m_CurVO.BossId].KillNum;
        }

        if (m_InfoGridTrans == null || m_InfoGridTrans.childCount <= 5)
        {
            return;
        }

        Transform trans = m_InfoGridTrans.GetChild(5);
        if (trans == null)
        {
            return;
        }
        UILabel label = trans.GetComponent<UILabel>();
        if (label == null)
        {
            return;
        }

        // The third argument is empty until the kills reach the maximum. With 3 of 5 the suffix is
        // empty; with 5 of 5 the full-count text is appended.
        label.text = string.Format(TMLocalization.Get("STR_GUISHUCISHU243"), killNum, MaxKillCount, killNum != MaxKillCount ? string.Empty : TMLocalization.Get("STR_GUISHUYIMANWUSHANG244"));
        label.gameObject.SetActive(true);
    }

    private Dictionary<int, Server.Data.WorldBossData> bossDatas = new Dictionary<int, Server.Data.WorldBossData>();

    /// <summary>
    /// Server calls (isFromNet true with a dictionary) replace the cached bossDatas. Local calls
    /// pass null and false to rebuild the text from the cached data.
    /// </summary>
    public void RefreshText(Dictionary<int, Server.Data.WorldBossData> boss, bool isFromNet = true)
    {
        if (isFromNet && boss != null)
        {
            bossDatas = boss;
        }

        if (m_CurVO == null)
        {
            return;
        }

        var infos = new System.Collections.Generic.Dictionary<int, string>();
        // A role below MinLevel gets one recommended-level string and any other role gets the
        // other; both take the min and max levels.
        infos.Add(0, string.Format(Global.Data.roleData.Level < m_CurVO.MinLevel ? TMLocalization.Get("STR_TUIJIANDENGJI5265") : TMLocalization.Get("STR_TUIJIANDENGJI5264"), Global.SetLevel(m_CurVO.MinLevel, true, true), Global.SetLevel(m_CurVO.MaxLevel, true, true)));
        infos.Add(1, string.Format(TMLocalization.Get("STR_HUODONGSHIJIAN5210"), m_CurVO.HuoDongTime));
        infos.Add(2, string.Format(TMLocalization.Get("STR_HUODONGRENSHU5211"), m_CurVO.HuoDongNum));
        SettingMapVO smVO = ConfigVO<SettingMapVO>.Instance.GetData(m_CurVO.HuoDongMap);
        if (smVO != null)
        {
            infos.Add(3, string.Format(TMLocalization.Get("STR_SHUAXINDIDIANQUYU245"), smVO.Name));
        }
        else
        {
            MUDebug.LogError("SettingMap表缺少配置ID=" + m_CurVO.HuoDongMap);
        }
        infos.Add(4, string.Format(TMLocalization.Get("STR_GUAIWUSHUAXINGE246"), m_CurVO.HuoDongLevel));
        infos.Add(5, string.Format(TMLocalization.Get("STR_GUISHUCISHU247"), m_CurVO.ActivityType));
        SetInfoData(infos);
        // RefreshKillNum runs last, so it overwrites the grid child at index 5 after SetInfoData
        // fills the grid.
        RefreshKillNum();
    }

    protected System.Text.StringBuilder m_StringBuilder = new System.Text.StringBuilder();
    private List<System.DateTime> OpenTime = new List<DateTime>();
    protected List<KeyValuePair<int, int>> beginTimeList = new List<KeyValuePair<int, int>>();

    /// <summary>
    /// m_CurVO is set first because RefreshText and the rest of this method read it.
    /// </summary>
    private void SetCurShow(ActivityAllVO vo)
    {
        m_CurVO = vo;

        RefreshText(null, false);
        SetBaseInfo(vo, true);

        NGUITools.DestroyGameObjectChild(m_ModelObj);
        int level = 0;
        try
        {
            // The third comma field of ModelId is the model level; if it is missing or not a
            // number, the error is logged and level stays 0.
            level = Convert.ToInt32(vo.ModelId.Split(',')[2]);
        }
        catch (Exception ex)
        {
            MUDebug.LogError(ex.ToString());
        }
        UIHelper.LoadMonsterRes(m_ModelObj.GetComponent<Modal3DShow>(), vo.BossId, level, OnMonsterLoadCompleted);

        MonsterVO mVO = ConfigVO<MonsterVO>.Instance.GetData(vo.BossId);
        int mapCode = Global.GetNPCOrMonsterMapCodeByID(mVO.MapCode);
        // Spawn times come from the TimePoints attribute of this boss's Monster element in the
        // map's Monsters.Xml. Entries are split on '|', and fields within an entry on ','.
        XElement mapSettingXML = ConfigMap.GetGameMapSettingsXml(mapCode, StringUtil.substitute("Monsters.Xml", new object[0]));
        XElement monster = XmlManager.GetXElement(mapSettingXML, "Monster", "Code", vo.BossId.ToString());
        string timePoint = XmlManager.GetXElementAttributeStr(monster, "TimePoints");
        string[] timePoints = timePoint.Split('|');
        string treasureboxShowTips = string.Empty;
        OpenTime.Clear();
        for (int i = 0; i < timePoints.Length; i++)
        {
            string[] vas = timePoints[i].Split(',');
            if (i > 0)
            {
                treasureboxShowTips += "|";
            }
            try
            {
                // A first field that will not parse is logged and left out of OpenTime; the loop
                // goes on.
                OpenTime.Add(DateTime.Parse(vas[0]));
            }
            catch (Exception ex)
            {
                MUDebug.LogError(ex.Message);
                MUDebug.LogError("!!!!!!策划配置错误.........................");
            }

            if (vas.Length > 1)
            {
                treasureboxShowTips += this.ConvertWeek(vas[0]);
                for (int j = 1; j < vas.Length; j++)
                {
                    if (j > 1)
                    {
                        treasureboxShowTips += "|";
                    }
                    treasureboxShowTips += vas[1];
                }
            }
            else
            {
                treasureboxShowTips += vas[0];
            }
        }

        // The countdown uses the record's OpenTime string, not the XML time points.
        beginTimeList = UIHelper.ParserTimeListString(m_CurVO.OpenTime);

        // Ticks at once so the label matches the new boss without waiting for the timer.
        UpdateOneSec();  
    }

    /// <summary>
    /// Built lazily on first use, mapping the texts "0" to "6" to the numbers 0 to 6.
    /// </summary>
    private static Dictionary<string, int> bzk;
    /// <summary>
    /// Each of "0" to "6" returns its own localized key, so "3" gives STR_ZHOUSAN2318. Null or any
    /// other text returns an empty string.
    /// </summary>
    private string ConvertWeek(string str)
    {
        string key = str;
        if (key != null)
        {
            if (bzk == null)
            {
                Dictionary<string, int> dictionary = new Dictionary<string, int>(7);
                dictionary.Add("0", 0);
                dictionary.Add("1", 1);
                dictionary.Add("2", 2);
                dictionary.Add("3", 3);
                dictionary.Add("4", 4);
                dictionary.Add("5", 5);
                dictionary.Add("6", 6);
                bzk = dictionary;
            }
            int num;
            if (bzk.TryGetValue(key, out num))
            {
                switch (num)
                {
                    case 0:
                        return TMLocalization.Get("STR_ZHOURI2315");
                    case 1:
                        return TMLocalization.Get("STR_ZHOUYI2316");
                    case 2:
                        return TMLocalization.Get("STR_ZHOUER2317");
                    case 3:
                        return TMLocalization.Get("STR_ZHOUSAN2318");
                    case 4:
                        return TMLocalization.Get("STR_ZHOUSI2319");
                    case 5:
                        return TMLocalization.Get("STR_ZHOUWU2320");
                    case 6:
                        return TMLocalization.Get("STR_ZHOULIU2321");
                }
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Names the loaded model by its type ID and puts it under the model holder. Stand is set and
    /// the other motion flags are cleared, so the preview stays idle.
    /// </summary>
    private void OnMonsterLoadCompleted(MonsterNPCLoaderData data, GameObject go)
    {
        go.name = data.typeID.ToString();
        go.transform.parent = m_ModelObj.transform;

        Animator aniamtor = go.GetComponent<Animator>();
        if (null != aniamtor)
        {
            aniamtor.SetBool("Relax", false);
            aniamtor.SetBool("Run", false);
            aniamtor.SetBool("Walk", false);
            aniamtor.SetBool("Stand", true);
        }
    }

    /// <summary>
    /// Travels to the map where the boss's monster entry lives. The move is refused when that map's
    /// level is above the role's level, or silently when the map has no SettingMap entry. A VIP
    /// level at or above the boss-transport VIP level forces a direct transport. Type 2 makes
    /// TansportPoint look up the monster's position.
    /// </summary>
    private void GotoMap()
    {
        if (null == m_CurVO)
            return;

        int bossId = m_CurVO.BossId;
        MonsterVO mVO = ConfigVO<MonsterVO>.Instance.GetData(bossId);
        int mapCode = Global.GetNPCOrMonsterMapCodeByID(mVO.MapCode);
        int mapInt = 2;
        int npcId = bossId;
        SettingMapVO smVO = ConfigVO<SettingMapVO>.Instance.GetData(mapCode);
        if (smVO == null)
        {
            return;
        }
        if (smVO.Level > Global.Data.roleData.Level)
        {
            Super.HintMainText(TMLocalization.Get("STR_MAP_CANNOT_TRANSPORT"));
            return;
        }


        bool forceTansport = false;
        int bossChuanSongVipLevel = VipManager.GetBossChuanSongVIPLv();
        if (VipManager.GetVIPLeve() >= bossChuanSongVipLevel)
        {
            forceTansport = true;
        }

        TansportPoint(mapInt, -1, npcId, mapCode, -1, -1, forceTansport);

        // After travel starts, the activity windows are closed, including this one.
        Global.GlobalEventDispatcher.dispatchEvent(new PlayGameContolEvent(PlayGameControlEvents.EventWindowOperation, WindowOperationTypes.CloseActivityWindow));
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_BaseActivityUIlogic,false);
        this.Close();
    }

    /// <summary>
    /// Type 2 takes the monster's point on the map, type 3 an NPC's point, and any other type the
    /// given coordinates. A -1 coordinate shows an error message. A forced move transports directly
    /// when Super.CanTransport allows it; otherwise automatic pathfinding to the map or point is
    /// started. The method returns true on every path.
    /// </summary>
    private bool TansportPoint(int type, int taskID, int npcID, int mapCode, int toPosX, int toPosY, bool forceTansport = false)
    {
        Point position;
        if (type == 2)
        {
            position = ConfigMap.GetMonsterPointByID(mapCode, npcID);
        }
        else
        {
            if (type == 3)
            {
                position = ConfigMap.GetNPCPointByID(mapCode, npcID);
            }
            else
            {
                position = new Point(toPosX, toPosY);
            }
        }

        if (position.X == -1 || position.Y == -1)
        {
            GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, StringUtil.substitute(TMLocalization.Get("STR_LUJINGXINXIGESHI2884"), new object[0]));
            return true;
        }

        if (forceTansport)
        {
            if (Super.CanTransport(mapCode))
            {
                GameInstance.Game.SpriteTaskTransport(mapCode, position.X, position.Y, 0);
            }
        }
        else
        {
            bool flag2 = false;
            if (type == 2)
            {
                flag2 = Global.Data.GameScene.AutoFindRoadToMap(mapCode, 0, ExtActionTypes.EXTACTION_NONE, -1);
            }
            else if (type == 3)
            {
                flag2 = Global.Data.GameScene.AutoFindRoad(mapCode, position, 2, ExtActionTypes.EXTACTION_NPCDLG, -1, true);
            }
            else
            {
                flag2 = Global.Data.GameScene.AutoFindRoad(mapCode, position, 0, ExtActionTypes.EXTACTION_NONE, -1, true);
            }
        }
        return true;
    }

    #endregion

    /// <summary>
    /// The ShiJieBossSet parameter is loaded once, on the first world-boss call. A non-null
    /// dictionary needs m_VODatas and m_ItemUIs already filled by InitData. BossData is looked up
    /// by each record's ID, and records without an entry keep their current state.
    /// </summary>
    public void NotifyResult(Dictionary<int, BossData> bossInfoDict, bool isWorldBoss = false)
    {
        if (isWorldBoss && Global.Data.ShiJieBossSet == null)
        {
            Global.Data.ShiJieBossSet = ConfigSystemParam.GetSystemParamIntSetByName("BossStaticDataIDForChengJiu", ',');
        }

        if (bossInfoDict != null)
        {
            this.bossInfoDict = bossInfoDict;

            for (int i = 0; i < m_VODatas.Count; i++)
            {
                ActivityAllVO vo = m_VODatas[i];
                int id = vo.ID;
                int minLevel = vo.MinLevel;
                BossData bossData = null;
                bossInfoDict.TryGetValue(id, out bossData);
                if (bossData == null)
                {
                    continue;
                }

                ActivityBossItemUI itemUI = m_ItemUIs[i];
                if (null == itemUI)
                {
                    continue;
                }

                // The tip shows only when NextTime is empty, ChangeLifeCount*100+Level reaches
                // MinLevel, and the ID is in ShiJieBossSet. For example, 2 and 30 give 230, which
                // passes a MinLevel of 200.
                if (string.Empty == bossData.NextTime && Global.Data.roleData.ChangeLifeCount * 100 + Global.Data.roleData.Level >= minLevel && Global.Data.ShiJieBossSet.Contains(id))
                {
                    itemUI.tip.SetActive(true);
                }
                else
                {
                    itemUI.tip.SetActive(false);
                }

                //刷新状态
                if (Global.Data.roleData.Level < vo.MinLevel)
                {
                    itemUI.SetState(ActivityBossItemUI.BossState.Locked);
                }
                else
                {
                    if (bossData != null && bossData.KillMonsterName.Trim().Length > 0)
                    {
                        itemUI.SetState(ActivityBossItemUI.BossState.Die);
                    }
                    else
                    {
                        itemUI.SetState(ActivityBossItemUI.BossState.Normal);
                    }
                }
            }
        }
    }
}
