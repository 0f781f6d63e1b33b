/*
 * Keeps the client-side state for the cross-server territory contest and routes its server
 * traffic. The singleton manager caches the latest map snapshot and derives from it the player's
 * rank, the territory levels they may fight and whether a territory is open to them. Static
 * Request methods send role-keyed commands. The matching Respond methods deserialize replies and
 * forward them to the map, fight-request, award, info, result and navigation windows.
 * ClientLingDiInfo pairs a territory's config row with its server record, and the extension class
 * looks up a server item's config level.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Server.Data;
using AldaRix.GameEngine.Logic;

/// <summary>
/// Lazily created singleton; the cached snapshot lives on this instance, so whatever Destroy drops
/// is gone for later Instance callers.
/// </summary>
public class ShenYuanZhengBaDataManager
{
    static ShenYuanZhengBaDataManager _instance;
    ShenYuanZhengBaDataManager() { }
    public static ShenYuanZhengBaDataManager Instance
    {
        get
        {
            // Not locked, so it assumes all callers run on one thread, as Unity client code
            // normally does.
            if (_instance == null)
            {
                _instance = new ShenYuanZhengBaDataManager();
            }
            return _instance;
        }
    }

    KFLDMapSimpleData _simpleData = null;
    public KFLDMapSimpleData SimpleData
    {
        get { return _simpleData; }
        // Setting the snapshot also rebuilds AllInfor from the values of MapItemInfos, in
        // dictionary enumeration order. The same list object is cleared and refilled, so a
        // reference taken earlier from AllInfor sees the new contents. Before the first set
        // AllInfor is null. After setting null, or a snapshot with no dictionary, it is an empty
        // list.
        set {
            _simpleData = value;
            
            if (_allInfor != null)
                _allInfor.Clear();
            else
                _allInfor = new List<KFLDMapItem>();
            if (_simpleData != null)
            {
                Dictionary<int ,KFLDMapItem> dict = _simpleData.MapItemInfos;
                if (dict != null)
                {
                    var enumer = dict.GetEnumerator();
                    while (enumer.MoveNext())
                    {
                        _allInfor.Add(enumer.Current.Value);
                    }
                }
            }
        }
    }

    List<KFLDMapItem> _allInfor = null;
    public List<KFLDMapItem> AllInfor { get { return _allInfor; } }
    public KFLDKingInfo KingInfo { get { if (_simpleData == null) return null; return _simpleData.KingInfo; } }

    /// <summary>
    /// Picks one of four ranks from yesterday's holder (KingInfo) and the player's Faction and
    /// BHZhiWu. Example: KingInfo.BangHuiID 5 and Faction 5 give BA_ZHU when BHZhiWu is 1 and
    /// GUI_ZU otherwise. With Faction 7, or no KingInfo, the result is NORAML_MENG_ZHU when BHZhiWu
    /// is 1 and NORAML_CHENG_YUAN otherwise.
    /// </summary>
    public ShenYuanZhiWu GetCurrentPlayShenYuanZhiWu() 
    {
        KFLDKingInfo kinginfo = KingInfo;
        if (kinginfo == null)
        {//明天没有盟主
            //判断当前玩家是不是帮会
            if (Global.Data.roleData.BHZhiWu == 1)
                return ShenYuanZhiWu.SHEN_YUAN_ZHI_WU_NORAML_MENG_ZHU;
            else
                return ShenYuanZhiWu.SHEN_YUAN_ZHI_WU_NORAML_CHENG_YUAN;
        }

        //昨天有盟主
        if (Global.Data.roleData.Faction == kinginfo.BangHuiID && kinginfo.BangHuiID > 0)
        {//昨天的盟主和当前玩家是同一个帮会
            // The BangHuiID > 0 test above keeps a player whose Faction is 0 from matching a
            // holder record whose ID is also 0.
            if (Global.Data.roleData.BHZhiWu == 1)
                return ShenYuanZhiWu.SHEN_YUAN_ZHI_WU_BA_ZHU;
            else
                return ShenYuanZhiWu.SHEN_YUAN_ZHI_WU_GUI_ZU;
        }
        //谁是现在的盟主,判断当前玩家是不是帮会
        if (Global.Data.roleData.BHZhiWu == 1)
            return ShenYuanZhiWu.SHEN_YUAN_ZHI_WU_NORAML_MENG_ZHU;
        else
            return ShenYuanZhiWu.SHEN_YUAN_ZHI_WU_NORAML_CHENG_YUAN;
    }

    /// <summary>
    /// Returns 0 while no snapshot has been received. Otherwise it returns the snapshot's
    /// HistoryLDType, which the callers below treat as a LingDiLevel.
    /// </summary>
    public int GetCurrentPlayTakeLingDiMaxLevel()
    {
        if (_simpleData == null)
            return 0;
        return _simpleData.HistoryLDType;
    }

    public string GetCurrentPlayTakeLingDiMaxLevelStr()
    {
        return GetStrLevel(GetCurrentPlayTakeLingDiMaxLevel());
    }

    //可以打的领地等级
    public string GetCurrentPlayCanFightLingDiILevelStr()
    {
        // Builds the display text of fightable levels from the highest level held. LEVEL_NULL
        // gives C alone; C gives B and C. A or B return a single fixed localized text at once. Any
        // other value leaves the list empty, so the result is an empty string.
        int takeLevel = GetCurrentPlayTakeLingDiMaxLevel();
        List<int> listAllCanLevel = new List<int>();
        switch ((LingDiLevel)takeLevel)
        {
            case LingDiLevel.LEVEL_NULL:
                listAllCanLevel.Add((int)LingDiLevel.LEVEL_C);
                break;
            case LingDiLevel.LEVEL_A:
            case LingDiLevel.LEVEL_B:
                return TMLocalization.Get("STR_JIJIYIXIA528");
            case LingDiLevel.LEVEL_C:
                listAllCanLevel.Add((int)LingDiLevel.LEVEL_B);
                listAllCanLevel.Add((int)LingDiLevel.LEVEL_C);
                break;
        }

        var sb = new System.Text.StringBuilder();
        for (int i = 0; i < listAllCanLevel.Count; i++)
        {
            sb.Append(GetStrLevel(listAllCanLevel[i]));
            if (i != listAllCanLevel.Count - 1)
            {
                // The separator goes only between entries and depends on language: "、" for zh, a
                // space for th, ", " otherwise. Example: history C in English gives the B name, ",
                // ", then the C name.
                if (TMLocalization.CurLanguage == "zh")
                    sb.Append("、");
                else if (TMLocalization.CurLanguage == "th")
                    sb.Append(" ");
                else sb.Append(", ");
            }

        }
        string str = sb.ToString();
        sb = null;

        return str;
    }
    /// <summary>
    /// 是否解锁
    /// </summary>
    public bool isUnlock(int MapLevel) 
    {
        //判断是否达到条件
        int CurLevel = GetCurrentPlayTakeLingDiMaxLevel();
        // Builds the set of unlocked levels from the highest level held. NULL unlocks C; A or B
        // unlock A, B and C; C unlocks B and C. An unlisted history value unlocks nothing, so the
        // method returns false for every MapLevel.
        List<int> listCur = new List<int>();
        switch ((LingDiLevel)CurLevel)
        {
            case LingDiLevel.LEVEL_NULL:
                listCur.Add((int)LingDiLevel.LEVEL_C);
                break;
            case LingDiLevel.LEVEL_A:
            case LingDiLevel.LEVEL_B:
                listCur.Add((int)LingDiLevel.LEVEL_A);
                listCur.Add((int)LingDiLevel.LEVEL_B);
                listCur.Add((int)LingDiLevel.LEVEL_C);
                break;
            case LingDiLevel.LEVEL_C:
                listCur.Add((int)LingDiLevel.LEVEL_B);
                listCur.Add((int)LingDiLevel.LEVEL_C);
                break;
        }
        for (int i = 0; i < listCur.Count; ++i)
        {
            if (listCur[i] == MapLevel)
                return true;
        }
        return false;
    }
    /// <summary>
    /// 能否挑战(挑战时间)
    /// </summary>
    public bool isCanFight(ClientLingDiInfo lingDiInfo)
    {
        // A locked territory returns false. An unlocked one with server data is fightable only
        // when KFLDState equals 1. An unlocked one without server data returns true. zhengBaVo is
        // read without a null check, so it must be set.
        if (lingDiInfo == null) 
            return false;
        int level = lingDiInfo.zhengBaVo.MapLevel;
        bool bUnlock = isUnlock(level);
        if (bUnlock)
        {
            if (lingDiInfo.serverInfo != null)
            {
                return lingDiInfo.serverInfo.KFLDState == 1;
            }
        }
        return bUnlock;
    }

    /// <summary>
    /// Maps a level to its localized name. Any value that is not A, B or C, including the 0 from
    /// missing data or an item without config, gets the common "none" text.
    /// </summary>
    public static string GetStrLevel(int level)
    { 
        if (level == (int)LingDiLevel.LEVEL_A)
        {
            return TMLocalization.Get("STR_JI529");
        }
        else if (level == (int)LingDiLevel.LEVEL_B)
        {
            return TMLocalization.Get("STR_JI530");
        }
        else if (level == (int)LingDiLevel.LEVEL_C)
        {
            return TMLocalization.Get("STR_JI531");
        }
        else
        {
            return TMLocalization.Get("STR_Common_None");
        }
    }

    //服务器命令=============================
    public static bool RequestGetMapInfo()
    {
        // Each request returns false without sending when the player is not in game. Otherwise it
        // returns what SendMessage reports. The payload is RoleID, plus the territory ID where
        // given, joined with ":".
        if (Global.Data.PlayGame == false)
            return false;
        string cmd = TMTools.GetStringWithSplitStr(":", Global.Data.RoleID);
        bool OK = GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_KFLD_GET_MAP_INFO, cmd);
        return OK;
    }
    public static void RespondGetMapInfo(MUSocketConnectEventArgs e)
    {
        // The reply is deserialized from the whole byte buffer and given to the main map UI logic.
        // A null result is dropped silently, and SimpleData is not set here.
        KFLDMapSimpleData data = DataHelperEx.BytesToObject<KFLDMapSimpleData>(e.bytesData, 0, e.bytesData.Length);
        if (data == null)
            return;
        ShenYuanZhengBaMainUILogic.UpdateUIByData(data);
    }

    //郡领地点击信息
    public static bool RequestGetLingDiInfo(int LingDiId)
    {
        if (Global.Data.PlayGame == false)
            return false;
        string cmd = TMTools.GetStringWithSplitStr(":", Global.Data.RoleID, LingDiId);
        bool OK = GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_KFLD_GET_LINGDI_INFO, cmd);
        return OK;
    }
    public static void RespondGetLingDiInfo(MUSocketConnectEventArgs e)
    {
        KFLDFightInfoRes data = DataHelperEx.BytesToObject<KFLDFightInfoRes>(e.bytesData, 0, e.bytesData.Length);
        if (data == null)
            return;
        // Success opens the fight-request window. Failure still shows its hint through
        // GetErrorCodeIsSuccess.
        bool bSceneChange = false;
        if(GetErrorCodeIsSuccess(data.Res))
        {
            bSceneChange = true;
            ShenYuanZhengBaRequestFightUILogic.ShowRequestFightUI(data.FightInfo);
        }
        //当前场景状态发生变化
        if (bSceneChange != ShenYuanZhengBaMainUILogic.CurrentSelectLingDiClientIsCanFight)
        {
            MUDebug.LogError<string>("==============补救措施 刷新大地图信息================");
            RequestGetMapInfo();
        }
    }

    //挑战领地
    public static bool RequestEnterLingDiInfo(int LingDiId)
    {
        if (Global.Data.PlayGame == false)
            return false;
        string cmd = TMTools.GetStringWithSplitStr(":", Global.Data.RoleID, LingDiId);
        bool OK = GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_KFLD_ENTER_LINGDI, cmd);
        return OK;
    }
    public static void RespondEnterLingDiInfo(MUSocketConnectEventArgs e)
    {
        // Convert.ToInt32 throws on a non-numeric first field. A failure code shows its hint
        // inside GetErrorCodeIsSuccess.
        if (e.fields != null && e.fields.Length > 0)
        {
            int result = Convert.ToInt32(e.fields[0]);
            if (GetErrorCodeIsSuccess(result))
            { 
            
            }
            // The fight-request window is closed for any result, success or failure, once a result
            // field is present.
            ShenYuanZhengBaRequestFightUILogic.CloseRequestFightUI();
        }
    }

    //领取奖励
    public static bool RequestGetAwardInfo()
    {
        if (Global.Data.PlayGame == false)
            return false;
        string cmd = TMTools.GetStringWithSplitStr(":", Global.Data.RoleID);
        bool OK = GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_KFLD_GET_AWARD_INFO, cmd);
        return OK;
    }
    public static void RespondGetAwardInfo(MUSocketConnectEventArgs e)
    {
        // Unlike the map and territory replies, a null payload here is logged before returning.
        Server.Data.KFLDAwardData data = DataHelperEx.BytesToObject<KFLDAwardData>(e.bytesData, 0, e.bytesData.Length);
        if (data == null)
        {
            MUDebug.LogError<string>("RespondGetAwardInfo 参数错误");
            return;
        }
        // The award window opens only on a success code with a non-empty award dictionary. A
        // failure shows a hint, and an empty success shows nothing.
        if (GetErrorCodeIsSuccess(data.resultCode))
        {
            if (data.awardDict != null && data.awardDict.Count > 0)
            {
                ShenYuanZhengBaAwardUILogic.ShowAwardUI(data.awardDict);
            }
        }
        
    }

    //结算
    public static void RespondSceneJieSuanInfo(MUSocketConnectEventArgs e)
    {
        // Handles the end-of-battle result in order. It ignores the reply outside the contest
        // scene and plays a win or loss cutscene, each chosen by a named system parameter. It
        // closes other windows and hides the info, main and task windows. After a delay it shows
        // the result window.
        Server.Data.KFLDJieSuanData data = DataHelperEx.BytesToObject<KFLDJieSuanData>(e.bytesData, 0, e.bytesData.Length);
        if (data == null)
        {
            MUDebug.LogError<string>("RespondResultInfo 参数错误");
            return;
        }

        //判断是不是本地图.
        if (Global.IsShenYuanZhengBaScene(Global.GetMapSceneUIClass()) == false)
        {
            return;
        }

        if (data.Win == 1)
        {//胜利
            Super.CgCtrl.TriggleCgEvent(ConfigSystemParam.GetSystemParamIntNumByName("ShengSlow"));
        }
        else
        {//失败
            Super.CgCtrl.TriggleCgEvent(ConfigSystemParam.GetSystemParamIntNumByName("FuSlow"));
        }

        // The main UI and task box are hidden explicitly after the close call. They are restored
        // in the delayed callback, but the info window is not.
        GameUIFrameLogic.GetInstance().CloseOtherUI(E_UIWindow_Level.None);

        //把自己的UI都关闭掉.
        ShenYuanZhengBaInfoLogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ShenYuanZhengBa_InfoUI) as ShenYuanZhengBaInfoLogic;
        if (logic != null && logic.isOpen())
        {
            logic.bSetVisible = false;
        }

        if (GameUIFrameLogic.GetInstance().m_MainUILogic != null)
        {
            GameUIFrameLogic.GetInstance().m_MainUILogic.bSetVisible = false;
        }

        if (GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic != null)
        {
            GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic.bSetVisible = false;
        }
        // The callback runs later, so it re-fetches every window instead of keeping references
        // from before the delay.
        UIHelper.DelayInvoke(3, (s, e1) =>
        {
            if (GameUIFrameLogic.GetInstance().m_MainUILogic != null)
            {
                GameUIFrameLogic.GetInstance().m_MainUILogic.bSetVisible = true;
            }

            if (GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic != null)
            {
                GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic.bSetVisible = true;
            }

            const E_UIWindows_Type uiType = E_UIWindows_Type.E_UIWindows_ShenYuanZhengBa_ResultUI;
            ShenYuanZhengBaResultLogic resultLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(uiType) as ShenYuanZhengBaResultLogic;
            if (resultLogic != null)
            {
                // If the window is not open, it calls DalbeNo.UI with this type. isOpen is then
                // checked again, so data and the leave action are set only if the window actually
                // opened.
                if (!resultLogic.isOpen())
                {
                    DalbeNo.UI(uiType);
                }

                if (resultLogic.isOpen())
                {
                    // When the player leaves the result window, an NPC script is run with fixed
                    // arguments.
                    resultLogic.actLeave = () =>
                    {
                        GameInstance.Game.SpriteRunNPCScript(1000000, 10);
                    };
                    resultLogic.SetData(data);
                }
            }
        });
    }

    //场景信息同步
    public static void RespondSceneInfoSync(MUSocketConnectEventArgs e)
    {
        // Scene stats are applied only while the info window is open. Otherwise the update is
        // dropped and not cached.
        Server.Data.KFLDSceneSimpleInfo data = DataHelperEx.BytesToObject<KFLDSceneSimpleInfo>(e.bytesData, 0, e.bytesData.Length);
        if (data == null)
        {
            MUDebug.LogError<string>("RespondSceneInfoSync 参数错误");
            return;
        }

        ShenYuanZhengBaInfoLogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ShenYuanZhengBa_InfoUI) as ShenYuanZhengBaInfoLogic;
        if (logic != null && logic.isOpen())
        {
            logic.SetSceneInfo(data);
        }
    }

    //场域旗帜更新
    public static void RespondSceneQiZhiPos(MUSocketConnectEventArgs e)
    {
        KFLDQiZhiPos data = DataHelperEx.BytesToObject<KFLDQiZhiPos>(e.bytesData, 0, e.bytesData.Length);
        if (data == null)
        {
            MUDebug.LogError<string>("RespondSceneQiZhiPos 参数错误");
            return;
        }
        // Id is overwritten with 100 before the data is handed to any window, so consumers never
        // see the server's value.
        data.Id = 100;

        ShenYuanZhengBaInfoLogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ShenYuanZhengBa_InfoUI) as ShenYuanZhengBaInfoLogic;
        if (logic != null && logic.isOpen())
        {
            // The flag position goes into a static field on the info logic, and only while that
            // window is open. Afterwards the area-navigation map is refreshed independently if it
            // is open.
            ShenYuanZhengBaInfoLogic.qizhiPosData = data;
        }

        AreaNavigationUILogic logiclocal = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_AreaNavigation) as AreaNavigationUILogic;
        if (logiclocal != null && logiclocal.isOpen())
        {
            logiclocal.RefreshMonstersOnMapByShenYuanZhengBa(data);
        }
    }

    //错误信息提示
    static bool GetErrorCodeIsSuccess(int state, bool isShowErrorHint = true)
    {
        // Only KFLDERROR_SUCC returns true. Every listed failure code shows its localized hint
        // when isShowErrorHint is true, which is the default every caller here uses. NOTATTLD and
        // NOTINTIME share one hint. Any code outside the listed cases returns false with no hint.
        KFLDErrorCode code = (KFLDErrorCode)state;
        switch (code)
        {
            case KFLDErrorCode.KFLDERROR_SUCC:
                return true;
            case KFLDErrorCode.KFLDSERVERRES_NOTOWNBH:
                {
                    if (isShowErrorHint)
                    {
                        Super.HintMainText(TMLocalization.Get("STR_WEICANYUBENZHANMENG539"));
                    }
                } break;
            case KFLDErrorCode.KFLDSERVERRES_NOTINCD:
                {
                    if (isShowErrorHint)
                    {
                        Super.HintMainText(TMLocalization.Get("STR_BUNENGYOUDUIWU538"));
                    }
                } break;
            case KFLDErrorCode.KFLDSERVERRES_FIRSTDAY:
                {
                    if (isShowErrorHint)
                    {
                        Super.HintMainText(TMLocalization.Get("STR_SHANGCIHUODONGZHONGWEI537"));
                    }
                } break;
            case KFLDErrorCode.KFLDSERVERRES_ENDDAY:
                {
                    if (isShowErrorHint)
                    {
                        Super.HintMainText(TMLocalization.Get("STR_HUODONGJIESHUHOUJIN536"));
                    }
                } break;
            case KFLDErrorCode.KFLDSERVERRES_INENDCD:
                {
                    if (isShowErrorHint)
                    {
                        Super.HintMainText(TMLocalization.Get("STR_HUODONGYIJINGJIESHU1787"));
                    }
                } break;
            case KFLDErrorCode.KFLDSERVERRES_NOTATTLD:
            case KFLDErrorCode.KFLDSERVERRES_NOTINTIME:
                {
                    if (isShowErrorHint)
                    {
                        Super.HintMainText(TMLocalization.Get("STR_GAILINGDIZHENGBAYI534"));
                    }
                } break;
            case KFLDErrorCode.KFLDSERVERRES_NOTINSY:
                {
                    if (isShowErrorHint)
                    {
                        Super.HintMainText(TMLocalization.Get("STR_QINGQIANWANGSHENYUANWEI535"));
                    }
                } break;
            case KFLDErrorCode.KFLDSERVERRES_NOSY:
                {
                    if (isShowErrorHint)
                    {
                        Super.HintMainText(TMLocalization.Get("STR_HUODONGWEIKAIQI3139"));
                    }
                } break;
            case KFLDErrorCode.KFLDSERVERRES_SYNOTOPEN:
                {
                    if (isShowErrorHint)
                    {
                        Super.HintMainText(TMLocalization.Get("STR_GONGNENGWEIKAIQI2611"));
                    }
                } break;
            case KFLDErrorCode.KFLDSERVERRES_INLINGDI:
                {
                    if (isShowErrorHint)
                    {
                        Super.HintMainText(TMLocalization.Get("STR_NISUOZAIZHANMENGWU533"));
                    }
                } break;
            case KFLDErrorCode.KFLDSERVERRES_NUM:
                {
                    if (isShowErrorHint)
                    {
                        Super.HintMainText(TMLocalization.Get("STR_RENSHUDADAOSHANGXIAN532"));
                    }
                } break;
            case KFLDErrorCode.KFLDSERVERRES_FAIL:
                {
                    if (isShowErrorHint)
                    {
                        Super.HintMainText(TMLocalization.Get("STR_SHIBAI4751"));
                    }
                } break;
        }
        return false;
    }

    /// <summary>
    /// Only the static reference is cleared. The next Instance call builds a fresh manager with no
    /// snapshot, so AllInfor is null again.
    /// </summary>
    public void Destroy()
    {
        _instance = null;
    }
}

/// <summary>
/// 神渊征霸客户端领地数据
/// </summary>
public class ClientLingDiInfo
{
    /// <summary>
    /// 策划表数据
    /// </summary>
    public ShenYuanZhengBaVO zhengBaVo;

    /// <summary>
    /// 服务端数据
    /// </summary>
    public KFLDMapItem serverInfo;

    /// <summary>
    /// Both fields start null and must be filled by the creator. IsHaveTeamFight and GetKFLDState
    /// tolerate a missing serverInfo.
    /// </summary>
    public ClientLingDiInfo() { }

    /// <summary>
    /// A positive WinBangHuiID on the server record is what counts as an ongoing alliance fight. No
    /// server record means false.
    /// </summary>
    public bool IsHaveTeamFight()
    {
        if (serverInfo == null)
            return false;
        return serverInfo.WinBangHuiID > 0;
    }
    //是否正在战盟战
    public bool IsCurrentPlayTeamFight()
    {
        // The call above guarantees serverInfo is non-null before it is read on the next lines.
        bool isFight = IsHaveTeamFight();
        if (isFight == false)
            return false;
        return serverInfo.WinBangHuiID == Global.Data.roleData.Faction;
    }
    /// <summary>
    /// Returns -1 cast to KFLDState when there is no server record, so callers must allow a value
    /// outside the named states.
    /// </summary>
    public KFLDState GetKFLDState()
    {
        if (serverInfo == null)
            return (KFLDState)(-1);
        return (KFLDState)serverInfo.KFLDState;
    }

}
/// <summary>
/// Extension helpers that join a server map item to its config row by LingDiID.
/// </summary>
public static class ShenYuanZhengBaDataEx
{
    /// <summary>
    /// 策划表等级
    /// </summary>
    /// <param name="item"></param>
    /// <returns></returns>
    public static int level(this KFLDMapItem item)
    {
        // Returns 0 when the item is null or no config row exists for its LingDiID. Otherwise it
        // returns the row's MapLevel.
        int level = 0;
        if (item == null)
            return level;
        // The lookup runs on every call, with no caching.
        var vo = ShenYuanZhengBaVO.GetDataByID(item.LingDiID); 
        if(vo != null)
        {
            level = vo.MapLevel;
        }
        return level;
    } 
    /// <summary>
    /// Being an extension method, it can be called on a null item. level() then yields 0, which
    /// GetStrLevel turns into the "none" text.
    /// </summary>
    public static string StrLevel(this KFLDMapItem item)
    {
        return ShenYuanZhengBaDataManager.GetStrLevel(item.level());
    }
}
