/*
 * Logic for a cross-server boss activity window. Open picks the activity record that matches the
 * role's level and parses its opening times. After the UI loads, it requests the monster list,
 * fills the info panel, loads the boss model and starts a countdown that refreshes once per
 * second. HandleInfo and HandleMsg are public entry points: HandleInfo stores monster states and
 * redraws the panel, and HandleMsg clears the pending flag that Open sets. Entering the map is
 * refused while that flag is set, below the minimum level, when already on the map, during
 * ChuanGong, or without enough money and VIP level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using AldaRix.Common;
using AldaRix.Drawing;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Server;
using Server.Data;
using Server.Tools;
using UnityEngine;
using TMAudio;

/// <summary>
/// 活动界面-魂盾魔王-逻辑
/// </summary>
public class HunDunActivityUILogic : ActivityShowUIBaseLogic
{
    #region 变量

    protected const string n_ActivityLeftTimeLb = "ActivityLeftTimeLb";

    private const string ModelObj = "ModelObj";

    /// <summary>
    /// Countdown label, found under m_ActivityPanel by n_ActivityLeftTimeLb and rewritten by
    /// UpdateOneSec.
    /// </summary>
    protected UILabel m_ActivityLeftTimeLb;


    /// <summary>
    /// Parent for the loaded boss model; it is placed and scaled to 0.7 in
    /// InitializeComponent_Local.
    /// </summary>
    private GameObject m_ModelObj;

    /// <summary>
    /// 当前活动数据
    /// </summary>
    private ActivityAllVO curActivityVo;

    //时间计数器
    private float m_TimeDelta;
    /// <summary>
    /// Set by StartCount; Update only accumulates time while it is true.
    /// </summary>
    private bool m_CountTime;

    /// <summary>
    /// 当前已经开启时间
    /// </summary>
    private List<DateTime> OpenTime = new List<DateTime>();

    protected StringBuilder m_StringBuilder = new StringBuilder();

    /// <summary>
    /// Parsed from the record's OpenTime in LoadStaticInfo and passed to every countdown call.
    /// </summary>
    public List<KeyValuePair<int, int>> beginTimeList = new List<KeyValuePair<int, int>>();

    /// <summary>
    /// Null until HandleInfo stores a reply; while null, RefreshMapInfo leaves out the
    /// remaining-count line and GetAliveCount returns 0.
    /// </summary>
    private KuaFuMonsterStateList mosnStateList;

    protected int timeToOpen;

    /// <summary>
    /// Set when Open sends the condition request off the cross-server map and cleared by HandleMsg;
    /// GotoMap does nothing while it is true.
    /// </summary>
    private bool isSend = false;
    #endregion


    #region 基础重写

    public override AldaRix.UIEngine.E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_KunDunNinXi;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
    }

    public override void Open()
    {
        #region 是否为跨服地图
        if (!Global.isKuaFuMap())
        {
            isSend = true;
            GameInstance.Game.SendRequestKuaFuCondition();
        }
        #endregion

        // Runs before base.Open so curActivityVo and beginTimeList are filled before the base
        // opening work.
        LoadStaticInfo();
        base.Open();
    }   

    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        GetComonenet();
    }

    protected override void InitializeComponent_Local()
    {
        m_ModelObj.transform.localPosition = new Vector3(320f, -220f, -500f);
        m_ModelObj.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        m_BtnHint.transform.localPosition = new Vector3(-30f, 187f, -300f);

    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        base.OnUILoadFinish(bSuccess);
        // The panel is first drawn without monster states; HandleInfo redraws it once a reply is
        // stored.
        RequestAliveMonsterList();
        RefreshStaticInfo();
    }
    #endregion

    #region 界面方法
    /// <summary>
    /// 加载基础信息和时间信息
    /// </summary>
    private void LoadStaticInfo()
    {
        ListView<ActivityAllVO> actList = GetVoData(ActivityTeamType.HunDunMoWang);

        if (actList != null && actList.Count > 0)
        {
            ListView<ActivityAllVO>.Enumerator enumerator = actList.GetEnumerator();
            // Every record is checked, so the last one whose MinLevel..MaxLevel range holds the
            // role level wins. With ranges 1-100 and 80-200, a level-90 role gets the 80-200
            // record.
            while (enumerator.MoveNext())
            {
                int min = enumerator.Current.MinLevel;
                int max = enumerator.Current.MaxLevel;
                int roleLv = Global.Data.roleData.Level;
                if (roleLv >= min && roleLv <= max)
                {
                    curActivityVo = enumerator.Current;
                }
            }
            // No range matched, so the first record is used instead.
            if (curActivityVo == null)
            {
                curActivityVo = actList[0];
            }
            if (curActivityVo != null)
            {
                beginTimeList = UIHelper.ParserTimeListString(curActivityVo.OpenTime);
            }

        }
    }
    /// <summary>
    /// 刷新基础信息和时间信息
    /// </summary>
    private void RefreshStaticInfo()
    {
        // Without a record nothing is drawn and the countdown never starts.
        if (curActivityVo == null)
        {
            return;
        }
        SetBaseInfo(curActivityVo);
        RefreshMapInfo();
        int level = 0;
        // ModelId is read as model,level,scale and the third field is the level; a missing field
        // or a bad number is logged and the level stays 0.
        try
        {
            level = Convert.ToInt32(curActivityVo.ModelId.Split(',')[2]);//modelid模型,等级,加载缩放系数
        }
        catch (Exception e)
        {
            MUDebug.LogError(new string[] { e.ToString() });
        }
        // The model loads through a callback; OnMonsterLoadCompleted attaches it under m_ModelObj.
        UIHelper.LoadMonsterRes(m_ModelObj.GetComponent<Modal3DShow>(), curActivityVo.BossId, level, OnMonsterLoadCompleted);
        if (curActivityVo!=null)
        {
            string openTime = curActivityVo.OpenTime;
            if (!string.IsNullOrEmpty(openTime))
            {
                // Each comma-separated entry is split on '-' and its start is parsed as a
                // DateTime. For example, "10:00-10:30,20:00-20:30" adds 10:00 and 20:00 of the
                // current day to OpenTime.
                string[] timeAry = openTime.Split(',');
                if (timeAry != null && timeAry.Length > 0)
                {
                    string time = null;
                    for (int i = 0; i < timeAry.Length; i++)
                    {
                        time = timeAry[i];
                        if (!string.IsNullOrEmpty(time))
                        {
                            string[] timeV2 = time.Split('-');
                            if (timeV2 != null && timeV2.Length>0)
                            {
                                if (!string.IsNullOrEmpty(timeV2[0]))
                                {
                                    OpenTime.Add(DateTime.Parse(timeV2[0]));
                                }
                            }
                        }
                    }

                }
            }
        }
        // Starts the timer with one immediate label update.
        StartCount();
    }
    /// <summary>
    /// 刷新信息面板
    /// </summary>
    private void RefreshMapInfo()
    {
        // Lines are the level range and the activity time, then the map name when the map has
        // config, then the remaining count once monster states exist.
        List<string> infoString = new List<string>();
        infoString.Add(string.Format(TMLocalization.Get("STR_TUIJIANDENGJI389"), Global.SetLevel(curActivityVo.MinLevel, true, true), Global.SetLevel(curActivityVo.MaxLevel, true, true)));
        infoString.Add(string.Format(TMLocalization.Get("STR_HUODONGSHIJIAN5210"), curActivityVo.HuoDongTime));
        SettingMapVO mv = ConfigVO<SettingMapVO>.Instance.GetData(curActivityVo.HuoDongMap);
        if (mv != null)
        {
            infoString.Add(string.Format(TMLocalization.Get("STR_SHUAXINDIDIAN5300"), mv.Name));
        }
        if (mosnStateList!=null && mosnStateList.data!=null)
        {
            // Shows alive entries against all entries; five states with three equal to 1 give 3
            // and 5.
            infoString.Add(string.Format(TMLocalization.Get("STR_SHENGYUSHULIANG6271"), GetAliveCount(), mosnStateList.data.Count));
        }
        SetInfoData(infoString);
    }
    /// <summary>
    /// 加载模型回调
    /// </summary>
    /// <param name="data"></param>
    /// <param name="go"></param>
    private void OnMonsterLoadCompleted(MonsterNPCLoaderData data, GameObject go)
    {
        // Names the model after its type id, parents it under m_ModelObj and sets the Stand flag
        // when an Animator is present.
        go.name = data.typeID.ToString();
        go.transform.parent = m_ModelObj.transform;
        Animator t_animation = go.GetComponent<Animator>();
        if (null != t_animation)
        {
            t_animation.SetBool("Stand", true);
        }
    }


    /// <summary>
    /// Counts entries whose MonsterState is exactly 1; any other value counts as not alive.
    /// </summary>
    private int GetAliveCount()
    {
        int aliveCount = 0;
        if (mosnStateList==null || mosnStateList.data==null || mosnStateList.data.Count<=0)
        {
            return aliveCount;
        }
        for (int i = 0; i < mosnStateList.data.Count; i++)
        {
            if (mosnStateList.data[i].MonsterState ==1)
            {
                aliveCount += 1;
            }
        }
        return aliveCount;
    }
    /// <summary>
    /// 获取界面控件
    /// </summary>
    private void GetComonenet()
    {
        m_ActivityLeftTimeLb = GetLabel(n_ActivityLeftTimeLb, m_ActivityPanel);
        m_ModelObj = GetGameObject(ModelObj);
    }

    /// <summary>
    /// 点击传送按钮
    /// </summary>
    /// <param name="go"></param>
    protected override void OnBtnEnterClick(GameObject go)
    {
        base.OnBtnEnterClick(go);
        if (curActivityVo != null)
        {
            // A role below MinLevel gets a hint and stays put; without a record the level check is
            // skipped.
            if (Global.Data.roleData.Level < curActivityVo.MinLevel)
            {
                Super.HintMainText(TMLocalization.Get("STR_XUYAODADAOJINRU5233"), 0, MainHintLogic.HintIconType.Goods);
                return;
            }
        }
        GotoMap();
    }

    /// <summary>
    /// Checks run in order: pending condition request, already on the activity map, ChuanGong
    /// action, then money. The pending case returns silently, and each other failure shows a hint
    /// and stops.
    /// </summary>
    private void GotoMap()
    {
        if (isSend==true)
        {
            return;
        }
        int typeID = curActivityVo.BossId;
        int mapCode = curActivityVo.HuoDongMap;

        if (Global.Data.roleData.MapCode == mapCode)
        {
            Super.HintMainText(TMLocalization.Get("STR_YIJINGDAODADANGQIAN2253"), 0, MainHintLogic.HintIconType.Goods);
            return;
        }


        if (PlayZone.GetInstance().scene.Leader.Action == GActions.ChuanGong)
        {
            Super.HintMainText(TMLocalization.Get("STR_ZHENGZAILINGHUNCHUANDAO2251"), 0, MainHintLogic.HintIconType.Goods);
            return;
        }
        else
        {
            SettingMapVO mapData = ConfigVO<SettingMapVO>.Instance.GetData(mapCode);

            // Cost is 2000 when the map has no config; otherwise it is the map's ShiJieChuanSong.
            int cost = 2000;
            if (mapData != null)
            {
                cost = mapData.ShiJieChuanSong;
            }

            // A VIP level at or above the VIPChuanSong parameter skips the money check. With the
            // parameter at 4, VIP level 3, cost 2000 and Money1 1500, the trip is blocked.
            bool isVIP = VipManager.GetVIPLeve() < Convert.ToInt32(ConfigSystemParam.GetSystemParamByName("VIPChuanSong", true)) ? false : true;
            if (isVIP == false && cost > AldaRix.GameEngine.Logic.Global.Data.roleData.Money1)
            {
                Super.HintMainText(TMLocalization.Get("STR_JINBIBUZUWUFA2249"), 0, MainHintLogic.HintIconType.Goods);
                return;
            }

            Global.Data.GameScene.StopAutoFollowFight();


            // Requests the move, issues the UI call for the cross-server activity list window,
            // then closes this window.
            GameInstance.Game.SpriteGotToMap(mapCode);

            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_KuaFuActivity,false,false,true,true);

            Close();

        }
    }

    /// <summary>
    /// 传送点检查
    /// </summary>
    /// <param name="type">类型</param>
    /// <param name="taskID">相关任务ID</param>
    /// <param name="NPCID">相关NPCID</param>
    /// <param name="mapCode">地图码</param>
    /// <param name="toPosX">传送点X</param>
    /// <param name="toPosY">传送点Y</param>
    /// <param name="forceTansport">强制传送(不扣钱)</param>
    private bool TansportPoint(int type, int taskID, int npcID, int mapCode, int toPosX, int toPosY, bool forceTansport = false)
    {
        Point endPoint = new Point(toPosX, toPosY);

        // A -1 coordinate shows a path-format error; the method still returns true, as it does on
        // every path.
        if (endPoint.X == -1 || endPoint.Y == -1)
        {
            //提示NPC位置错误
            GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox,
            StringUtil.substitute(TMLocalization.Get("STR_LUJINGXINXIGESHI2884")));
            return true;
        }

        // A forced trip jumps directly only when Super.CanTransport allows it, and otherwise does
        // nothing; an unforced trip starts auto pathfinding to the point.
        if (forceTansport)
        {
            if (Super.CanTransport(mapCode))
            {
                GameInstance.Game.SpriteTaskTransport(mapCode, endPoint.X, endPoint.Y, 0);
            }
        }
        else
        {
            //寻路移动
            Global.Data.GameScene.AutoFindRoad(mapCode, endPoint);
        }

        return true;
    }

    /// <summary>
    /// Uses the same cost and VIP rule as GotoMap, but checks money before the same-map test.
    /// OnPreChangeMap can stop the trip, and a help-system click is recorded before moving.
    /// </summary>
    private void TransToMap(int mapCode)
    {
        if (PlayZone.GetInstance().scene.Leader.Action == GActions.ChuanGong)
        {
            Super.HintMainText(TMLocalization.Get("STR_ZHENGZAILINGHUNCHUANDAO2251"), 0, MainHintLogic.HintIconType.Goods);
            return;
        }

        SettingMapVO data = ConfigVO<SettingMapVO>.Instance.GetData(mapCode);

        int cost = 2000;
        if (data != null)
        {
            cost = data.ShiJieChuanSong;
        }

        bool isVIP = VipManager.GetVIPLeve() < Convert.ToInt32(ConfigSystemParam.GetSystemParamByName("VIPChuanSong", true)) ? false : true;
        if (isVIP == false && cost > AldaRix.GameEngine.Logic.Global.Data.roleData.Money1)
        {
            Super.HintMainText(TMLocalization.Get("STR_JINBIBUZUWUFA2249"), 0, MainHintLogic.HintIconType.Goods);
            return;
        }

        //瞬间传送检查次数啥的
        if (PlayZone.OnPreChangeMap(mapCode))
        {
            return;
        }           

        if(Global.Data.roleData.MapCode == mapCode)
        {
            Super.HintMainText(DalbeNo.GetStringByLocalization("STR_MA_SAME_MAP"), 0, MainHintLogic.HintIconType.Goods);
            return;
        }

        Global.Data.GameScene.StopAutoFollowFight();      
        SystemHelpMgr.OnAction(UIObjIDs.WorldMapTrans, HelpStateEvents.Clicked, mapCode);
        GameInstance.Game.SpriteGotToMap(mapCode);

        Close();
    }

    protected override void OnBtnCloseClick(GameObject go)
    {
        // Closes through DalbeNo.UI with this window's own type instead of calling the base
        // handler.
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_KunDunNinXi, false, false, true, true, null);
    }
    #endregion
    #region 计数倒计时
    /// <summary>
    /// 开始计数倒计时
    /// </summary>
    /// <param name="updateImmediately">
    /// 是否立即刷新一次
    /// </param>
    private void StartCount(bool updateImmediately = true)
    {
        m_CountTime = true;
        m_TimeDelta = 0;
        if (updateImmediately)
        {
            UpdateOneSec();
        }
    }
    private void UpdateOneSec()
    {
        // Writes the next-opening text from beginTimeList; the out value lands in timeToOpen.
        m_ActivityLeftTimeLb.text = ActivityTipManager.GetActivityTimeStrNext(beginTimeList, out timeToOpen,string.Empty);
    }

    //每帧跑
    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
        if (m_CountTime)
        {
            m_TimeDelta += deltaTime;
            // Past one second the label refreshes and one second is subtracted, keeping the rest:
            // 0.6 plus a 0.5 frame gives 1.1, one refresh, with 0.1 carried. At most one refresh
            // happens per frame.
            if (m_TimeDelta > 1)
            {
                UpdateOneSec();
                m_TimeDelta--;
            }
        }
    }
    #endregion
    public void HandleInfo(KuaFuMonsterStateList result)
    {
        // Stores the monster states and redraws the info panel so the remaining count appears.
        mosnStateList = result;
        RefreshMapInfo();
    }

    public void HandleMsg()
    {
        // Clears the pending flag so GotoMap can go ahead.
        isSend = false;
    }

    #region 前端UI路径
    public override string GetPrefabPath()
    {
        return UIConst.UI_ACTIVITY_KUNDUNNINXI_PATH;
    }
    #endregion

    #region For Send Msg
    public static void RequestAliveMonsterList()
    {
        // Static, so it needs no window instance; builds the payload with TMTools and sends the
        // cross-server monster query.
        String msg = TMTools.GetStringWithSplitStr(":", 1);
        GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_QUERY_KFSMONSTER_ITEM, msg);
    }
    #endregion
}
