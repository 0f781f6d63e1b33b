/*
 * Runs the client side of the marriage party feature. Each static SEND_ method checks that the
 * game is being played, builds a request string and passes it to GameUIFrameLogic. The matching
 * RETURN_ handler parses the server fields or protobuf bytes, updates static state and refreshes
 * whichever party window is open. Time helpers join today's corrected date with clock strings from
 * WeddingReceptionVO rows and compare whole seconds since year 1 to tell whether booking or a
 * party is running. The open/close broadcast sets mIsOpen and mOpenOrCloseType, which decide which
 * wedding buildings the scene shows. All state is static, so every caller shares one copy.
 */
using System;
using System.Collections.Generic;
using System.Text;

using UnityEngine;

using ProtoBuf;

using Server.Tools;

using AldaRix.Common;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;

public class WeddingPartyManager
{
    #region Const
    /// <summary>
    /// Resource paths for the list row, luxury reward row and tab prefabs used by the party
    /// windows. Changing them requires moving the prefabs too.
    /// </summary>
    public const string WeddingPartyListItem_Path = "MU2Prefabs/NewUI/WeddingPartyUI/WeddingPartyListItem";
    public const string WeddingPartyUIHaoHuaRewardItem_Path = "MU2Prefabs/NewUI/WeddingPartyUI/WeddingPartyUIHaoHuaRewardItem";
    public const string WeddingPartyUITabItem_Path = "MU2Prefabs/NewUI/WeddingPartyUI/WeddingPartyUITabItem";
    #endregion

    #region Variables
    /// <summary>
    /// Party type the local player has taken part in. It is only stored and returned through
    /// TakePartWeddingPartyType.
    /// </summary>
    private static WeddingPartyType m_takePartWeddingPartyType;

    /// <summary>
    /// Lazily loaded join limits from the system parameter table. A value of 0 means "not loaded
    /// yet", so a configured limit of 0 is read again on every access.
    /// </summary>
    private static int m_everyOneEveryJoinMaxNum = 0;
    private static int m_everyOneEveryDayJoinMaxNum = 0;
    /// <summary>
    /// Role ids filled by the can-create and create responses and read back through the YuDing
    /// properties.
    /// </summary>
    private static int m_yuDingManRoleId = 0;
    private static int m_yuDingWoManRoleId = 0;
    /// <summary>
    /// Statue NPC id, cached by GetDiaoXiangNpcId. The value 0 means it has not been read from
    /// config yet.
    /// </summary>
    private static int DiaoXiangNpcId = 0;
    #endregion

    #region AutoMethod
    public WeddingPartyManager()
    {
    }

    #endregion

    /// <summary>
    /// Statue names taken from the luxury party statue message. GetDiaoXiangName gives an empty
    /// string until both are non-empty.
    /// </summary>
    public static string DiaoXiangManName = string.Empty;
    public static string DiaoXiangWoManName = string.Empty;
    /// <summary>
    /// Asks for the party list, sending only the local role id. RETURN_CMD_SPR_MARRY_PARTY_QUERY
    /// handles the reply.
    /// </summary>
    public static void SEND_CMD_SPR_MARRY_PARTY_QUERY()
    {
        if (!Global.Data.PlayGame)
        {
            return;
        }
        string msg = Global.Data.roleData.RoleID.ToString();
        GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_MARRY_PARTY_QUERY, msg);
    }

    /// <summary>
    /// The reply arrives as protobuf bytes, not split text fields, so the whole buffer is
    /// deserialized into MarryPartyDataToClient.
    /// </summary>
    public static void RETURN_CMD_SPR_MARRY_PARTY_QUERY(MUSocketConnectEventArgs e)
    {
        MarryPartyDataToClient result = DataHelperEx.BytesToObject<MarryPartyDataToClient>(e.bytesData, 0, e.bytesData.Length);

        // The result is passed on only when the party list window exists and is open. Otherwise it
        // is dropped and nothing is cached.
        WeddingPartyListUILogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_WeddingPartyList) as WeddingPartyListUILogic;
        if (logic != null && logic.isOpen())
        {
            logic.ReturnServerInfo(result);
        }
    }

    /// <summary>
    /// Asks to join the party identified by roleId. The message is "myRoleId:roleId", joined with
    /// ":".
    /// </summary>
    public static void SEND_CMD_SPR_MARRY_PARTY_JOIN(int roleId)
    {
        if (!Global.Data.PlayGame)
        {
            return;
        }

        // Shows the network wait indicator, which RETURN_CMD_SPR_MARRY_PARTY_JOIN hides once a
        // reply with at least two fields arrives.
        Super.ShowNetWaiting();

        //参数：角色ID：包办根ID
        string msg = TMTools.GetStringWithSplitStr(":", Global.Data.roleData.RoleID, roleId);

        GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_MARRY_PARTY_JOIN, msg);
    }

    /// <summary>
    /// Expects at least two fields, with fields[0] as the result code. A result of 1 needs no
    /// client action here. Any other value is shown as a hint through CheckIsHaveErrorCode.
    /// </summary>
    public static void RETURN_CMD_SPR_MARRY_PARTY_JOIN(MUSocketConnectEventArgs e)
    {
        if (e == null || e.fields == null || e.fields.Length == 0 || e.fields.Length < 2)
        {
            MUDebug.LogError("服务器数据错误_CMD_SPR_MARRY_PARTY_JOIN");
            return;
        }

        Super.HideNetWaiting();

        // int.Parse throws on a non-numeric field, so a malformed result code ends the handler
        // before any hint is shown.
        int result = int.Parse(e.fields[0]);
        if (result == 1)
        {
        }
        else
        {
            CheckIsHaveErrorCode(result);
        }

    }

    /// <summary>
    /// Asks whether a luxury party can be created. The type defaults to -1 and is sent as the whole
    /// message.
    /// </summary>
    public static void SEND_CMD_SPR_MARRY_PARTY_CAN_CREATE_LUXURYPARTY(int type = -1)
    {
        if (!Global.Data.PlayGame)
        {
            return;
        }
        string msg = type.ToString();
        GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_MARRY_PARTY_CAN_CREATE_LUXURYPARTY, msg);
    }

    /// <summary>
    /// Needs three fields. Only fields[1] and fields[2] are read here, and they become the two
    /// YuDing role ids.
    /// </summary>
    public static void RETURN_CMD_SPR_MARRY_PARTY_CAN_CREATE_LUXURYPARTY(MUSocketConnectEventArgs e)
    {
        if (e == null || e.fields == null || e.fields.Length == 0 || e.fields.Length < 3)
        {
            MUDebug.LogError("服务器数据错误_CMD_SPR_MARRY_PARTY_CAN_CREATE_LUXURYPARTY");
            return;
        }
        YuDingManRoleId = int.Parse(e.fields[1]);
        YuDingWoManRoleId = int.Parse(e.fields[2]);

        // Only one window is refreshed. If the party window is open it wins and the handler
        // returns, so the YuanFen window's button state is refreshed only when the party window is
        // closed.
        WeddingPartyUILogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_WeddingParty) as WeddingPartyUILogic;
        if (logic != null && logic.isOpen())
        {
            logic.RefreshRightBottomArenaInfo();
            return;
        }

        YuanFenUILogic ylogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_YuanFenUI) as YuanFenUILogic;
        if (ylogic != null && ylogic.isOpen())
        {
            ylogic.CheckIsDisplayJuBanWeddingPartyBtnState();
            return;
        }
    }

    /// <summary>
    /// Asks to create a party of the given type. The server reply goes to
    /// RETURN_CMD_SPR_MARRY_PARTY_CREATE.
    /// </summary>
    public static void SEND_CMD_SPR_MARRY_PARTY_CREATE(int type)
    {
        if (!Global.Data.PlayGame)
        {
            return;
        }
        string msg = type.ToString();
        GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_MARRY_PARTY_CREATE, msg);
    }

    /// <summary>
    /// Reads fields[0] as the result code. On 1 it reads fields[1], and on any other value it shows
    /// the matching error hint.
    /// </summary>
    public static void RETURN_CMD_SPR_MARRY_PARTY_CREATE(MUSocketConnectEventArgs e)
    {
        if (e == null || e.fields == null || e.fields.Length == 0 || e.fields.Length < 2)
        {
            MUDebug.LogError("服务器数据错误_CMD_SPR_MARRY_PARTY_CREATE");
            return;
        }

        int result = int.Parse(e.fields[0]);
        if (result == 1)
        {
            int documentNum = int.Parse(e.fields[1]);

            // Both YuDing properties get the same fields[1] value. Unlike the can-create reply,
            // this one does not carry two separate ids.
            YuDingManRoleId = documentNum;
            YuDingWoManRoleId = documentNum;

            WeddingPartyUILogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_WeddingParty) as WeddingPartyUILogic;
            if (logic != null && logic.isOpen())
            {
                // Passing true selects the other refresh path of RefreshRightBottomArenaInfo, not
                // the default one used by the can-create reply.
                logic.RefreshRightBottomArenaInfo(true);
            }
        }
        else
        {
            CheckIsHaveErrorCode(result);
        }
    }

    /// <summary>
    /// Asks for the player's join count with an empty message. The reply's first field is forwarded
    /// to the party window.
    /// </summary>
    public static void SEND_CMD_SPR_MARRY_PARTY_PLAYER_JOINNUM()
    {
        if (!Global.Data.PlayGame)
        {
            return;
        }
        GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_MARRY_PARTY_PLAYER_JOINNUM, string.Empty);
    }

    public static void RETURN_CMD_SPR_MARRY_PARTY_PLAYER_JOINNUM(MUSocketConnectEventArgs e)
    {
        if (e == null || e.fields == null || e.fields.Length == 0)
        {
            MUDebug.LogError("服务器数据错误_CMD_SPR_MARRY_PARTY_PLAYER_JOINNUM");
            return;
        }

        // Only fields[0] is read. It is handed to the window as the remaining join number without
        // any local arithmetic.
        int num = int.Parse(e.fields[0]);

        WeddingPartyUILogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_WeddingParty) as WeddingPartyUILogic;
        if (logic != null && logic.isOpen())
        {
            logic.RefreshTakePartWeddingPartyRemainNum(num);
        }
    }

    /// <summary>
    /// Needs four fields. Fields 2 and 3 are the two statue names, which are saved and then applied
    /// to the statue NPC's name.
    /// </summary>
    public static void RETURN_CMD_SPR_MARYY_PARTY_LUXURYPARTY_STATUENAME(MUSocketConnectEventArgs e)
    {
        if (e == null || e.fields == null || e.fields.Length == 0 || e.fields.Length < 4)
        {
            MUDebug.LogError("服务器数据错误_CMD_SPR_MARYY_PARTY_LUXURYPARTY_STATUENAME");
            return;
        }

        int weddingPartyId = int.Parse(e.fields[0]);
        int day = int.Parse(e.fields[1]);
        DiaoXiangManName = e.fields[2];
        DiaoXiangWoManName = e.fields[3];

        // If either name is empty, GetDiaoXiangName returns an empty string, so the NPC name is
        // set to empty.
        NPCInfoManager.Instance.SetNpcName(GetDiaoXiangNpcId(), GetDiaoXiangName());
    }

    /// <summary>
    /// Daily join limit read from "HunYanUseMaxNum". The result is cached once it is non-zero.
    /// </summary>
    public static int GetEveryOneEveryDayCanJoinMaxNum
    {
        get
        {
            if (m_everyOneEveryDayJoinMaxNum == 0)
            {
                m_everyOneEveryDayJoinMaxNum = ConfigSystemParam.GetSystemParamIntNumByName("HunYanUseMaxNum");
            }
            return m_everyOneEveryDayJoinMaxNum;
        }
    }

    /// <summary>
    /// Per-party join limit read from "HunYanUseMaxNumEachField", cached the same way as the daily
    /// limit.
    /// </summary>
    public static int GetEveryOneEveryCanJoinMaxNum
    {
        get
        {
            if (m_everyOneEveryJoinMaxNum == 0)
            {
                m_everyOneEveryJoinMaxNum = ConfigSystemParam.GetSystemParamIntNumByName("HunYanUseMaxNumEachField");
            }
            return m_everyOneEveryJoinMaxNum;
        }
    }

    /// <summary>
    /// Builds the statue caption as man's name, localized connector, woman's name. For example,
    /// names A and B give "A" + connector + "B".
    /// </summary>
    public static string GetDiaoXiangName()
    {
        if (string.IsNullOrEmpty(DiaoXiangManName) || string.IsNullOrEmpty(DiaoXiangWoManName))
        {
            return string.Empty;
        }
        StringBuilder sb = new StringBuilder();

        sb.Append(DiaoXiangManName);
        sb.Append(TMLocalization.Get("STR_HE468"));
        sb.Append(DiaoXiangWoManName);

        return sb.ToString();
    }


    /// <summary>
    /// Gives the tab label for a type value. Any value other than NORMAL, RICH or LUXURY gives an
    /// empty string.
    /// </summary>
    public static string GetWeddingTypeName(int type)
    {
        string result = string.Empty;
        switch ((WeddingPartyType)type)
        {
            case WeddingPartyType.NORMAL:
                result = TMLocalization.Get("STR_WeddingParty_PuTongWeddingPartyTabName");

                break;
            case WeddingPartyType.RICH:
                result = TMLocalization.Get("STR_WeddingParty_FengShengWeddingPartyTabName");

                break;
            case WeddingPartyType.LUXURY:
                result = TMLocalization.Get("STR_WeddingParty_HaoHuaWeddingPartyTabName");
                break;
        }

        return result;

    }
    #region Properties

    /// <summary>
    /// Plain static storage. Setting it triggers no refresh.
    /// </summary>
    public static WeddingPartyType TakePartWeddingPartyType
    {
        get
        {
            return m_takePartWeddingPartyType;
        }
        set
        {
            m_takePartWeddingPartyType = value;
        }
    }

    /// <summary>
    /// Set by the can-create and create replies. Setting them does not refresh any UI, so the
    /// handlers refresh windows themselves.
    /// </summary>
    public static int YuDingManRoleId
    {
        get
        {
            return m_yuDingManRoleId;
        }
        set
        {
            m_yuDingManRoleId = value;
        }
    }

    public static int YuDingWoManRoleId
    {
        get
        {
            return m_yuDingWoManRoleId;
        }
        set
        {
            m_yuDingWoManRoleId = value;
        }
    }
    #endregion

    #region Methods
    /// <summary>
    /// Decides from the booking value and the clock. It returns true when there is no marriage data
    /// or the booked day differs from today's offset day. It returns false when nothing is booked.
    /// On the booked day it returns whether that party type's end time has passed.
    /// </summary>
    public static bool isJuBanWeddingParty()
    {
        if (MarrySystemUIManager.mMarriageData == null)
        {
            return true;
        }
        // A HunYanStartDay of 0 or less means no booking, so the time checks below are skipped.
        if (MarrySystemUIManager.mMarriageData.HunYanStartDay <= 0)
        {
            return false;
        }

        DateTime dateNow = Global.GetCorrectDateTime();

        int nDayInWeek = Global.GetOffsetDay(dateNow);
        // HunYanStartDay packs the day in the tens and higher digits and the type in the units
        // digit. For example, 23 gives day 2 here and type 3 in GetJuXingWeddingPartyType.
        int day = MarrySystemUIManager.mMarriageData.HunYanStartDay / 10;

        if (day != nDayInWeek)
        {
            return true;
        }

        // Only reached on the booked day, so the end time built from today's date is the booked
        // party's end time.
        int type = GetJuXingWeddingPartyType();
        bool isOver = GetWeddingPartyIsOver((WeddingPartyType)type);

        //如果过期
        return isOver;
    }


    public static bool isYuDingWeddingParty()
    {
        // Unlike isJuBanWeddingParty, missing marriage data gives false here.
        if (MarrySystemUIManager.mMarriageData != null && MarrySystemUIManager.mMarriageData.HunYanStartDay > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the units digit of HunYanStartDay. Callers must first make sure mMarriageData is not
    /// null, because this method reads it without a check.
    /// </summary>
    public static int GetJuXingWeddingPartyType()
    {
        int type = (MarrySystemUIManager.mMarriageData.HunYanStartDay % 10);
        return type;
    }
    //获取当前等级的婚宴奖励经验
    public static int GetCurLevelWeddingPartyExpReward(int type)
    {
        // Scans the experience table for the first row with a matching type whose inclusive range
        // holds the role level. For example, level 50 matches a row with minlvl 40 and maxlvl 60.
        // If no row matches, the reward is 0.
        int reward = 0;
        int roleLevel = Global.Data.roleData.Level;

        WeddingExperienceVO vo = null;
        DictionaryView<int, WeddingExperienceVO>.Enumerator weddingExpVOEmr = WeddingExperienceVO.GetEnumrator();
        while (weddingExpVOEmr.MoveNext())
        {
            vo = weddingExpVOEmr.Current.Value;
            if (vo.type == type)
            {
                if (roleLevel >= vo.minlvl && roleLevel <= vo.maxlvl)
                {
                    reward = vo.exp;
                    break;
                }
            }
        }
        // The enumerator is disposed by hand because the loop uses MoveNext directly instead of
        // foreach.
        weddingExpVOEmr.Dispose();
        
        return reward;
    }

    //获取婚宴类型的开始时间和结束时间
    public static long GetWeddingPartyStartTime(WeddingPartyType type)
    {
        // Looks up the row for this type and takes its OtherStartTime clock string. It then parses
        // today's corrected date plus that time and returns whole seconds since year 1.
        WeddingReceptionVO vo = GetWeddingPartyVO((int)type);
        string startTime = vo.OtherStartTime;

        StringBuilder sb = new StringBuilder();
        DateTime dateNow = Global.GetCorrectDateTime();
        // ToShortDateString and DateTime.Parse both use the current culture, so the date written
        // here is read back in the same format.
        string dateStr = dateNow.ToShortDateString();
        sb.Append(dateStr);
        sb.Append(" ");
        sb.Append(startTime);

        DateTime beginTime = DateTime.Parse(sb.ToString());
        sb.Length = 0;


        // Ticks are 100 ns units, so dividing by 10,000,000 gives whole seconds since year 1. For
        // example, 20:00:00 on day N is N*86400 + 72000. The result is compared with
        // the corrected now in the same seconds since year 1.
        long bt = beginTime.Ticks / 10000000;

        return bt;
    }

    /// <summary>
    /// Same as the start-time version, but uses OtherEndTime. The result is the party end on
    /// today's date, in whole seconds.
    /// </summary>
    public static long GetWeddingPartyEndTime(WeddingPartyType type)
    {
        WeddingReceptionVO vo = GetWeddingPartyVO((int)type);

        string endTime = vo.OtherEndTime;
        StringBuilder sb = new StringBuilder();
        DateTime dateNow = Global.GetCorrectDateTime();
        string dateStr = dateNow.ToShortDateString();
        sb.Append(dateStr);
        sb.Append(" ");
        sb.Append(endTime);

        DateTime endDateTime = DateTime.Parse(sb.ToString());
        sb.Length = 0;

        long et = endDateTime.Ticks / 10000000;

        return et;
    }

    /// <summary>
    /// Overload that takes an already looked-up row, which skips the table scan done by the
    /// type-based version.
    /// </summary>
    public static long GetWeddingPartyEndTime(WeddingReceptionVO vo)
    {
        string endTime = vo.OtherEndTime;
        StringBuilder sb = new StringBuilder();
        DateTime dateNow = Global.GetCorrectDateTime();
        string dateStr = dateNow.ToShortDateString();
        sb.Append(dateStr);
        sb.Append(" ");
        sb.Append(endTime);

        DateTime endDateTime = DateTime.Parse(sb.ToString());
        sb.Length = 0;

        long et = endDateTime.Ticks / 10000000;

        return et;
    }

    /// <summary>
    /// Booking window start, built from RegistrationStartTime on today's date in whole seconds.
    /// </summary>
    public static long GetWeddingPartyBaoMingStartTime(WeddingPartyType type)
    {
        WeddingReceptionVO vo = GetWeddingPartyVO((int)type);
        string startTime = vo.RegistrationStartTime;

        StringBuilder sb = new StringBuilder();
        DateTime dateNow = Global.GetCorrectDateTime();
        string dateStr = dateNow.ToShortDateString();
        sb.Append(dateStr);
        sb.Append(" ");
        sb.Append(startTime);

        DateTime beginTime = DateTime.Parse(sb.ToString());
        sb.Length = 0;


        long bt = beginTime.Ticks / 10000000;

        return bt;
    }

    /// <summary>
    /// Booking window end, built from RegistrationEndTime on today's date in whole seconds.
    /// </summary>
    public static long GetWeddingPartyBaoMingEndTime(WeddingPartyType type)
    {
        WeddingReceptionVO vo = GetWeddingPartyVO((int)type);

        string endTime = vo.RegistrationEndTime;
        StringBuilder sb = new StringBuilder();
        DateTime dateNow = Global.GetCorrectDateTime();
        string dateStr = dateNow.ToShortDateString();
        sb.Append(dateStr);
        sb.Append(" ");
        sb.Append(endTime);

        DateTime endDateTime = DateTime.Parse(sb.ToString());
        sb.Length = 0;

        long et = endDateTime.Ticks / 10000000;

        return et;
    }


    /// <summary>
    /// Compares now with the start in the same whole-second unit. Exactly reaching the start second
    /// counts as started.
    /// </summary>
    public static bool GetWeddingPartyIsStart(WeddingPartyType type)
    {
        long startTime = GetWeddingPartyStartTime(type);
        long dateNow = Global.GetCorrectDateTime().Ticks / 10000000;
        bool isStart = (dateNow >= startTime);
        return isStart;
    }

    /// <summary>
    /// Reaching the end second counts as over, which matches the exclusive end used by
    /// IsCanYuDingTime.
    /// </summary>
    public static bool GetWeddingPartyIsOver(WeddingPartyType type)
    {
        long endTime = GetWeddingPartyEndTime(type);

        long dateNow = Global.GetCorrectDateTime().Ticks / 10000000;
        bool isOver = (dateNow >= endTime);
        return isOver;
    }

    //返回距离婚宴开始的剩余时间，如果婚宴已经开始了，返回距离婚宴结束的剩余时间
    public static int GetWeddingPartyRemainTime(WeddingPartyType type)
    {
        // Before the start it counts down to the start, and afterwards to the end. For example,
        // start 20:00 and end 21:00 give 600 at 19:50 and 1800 at 20:30. After 21:00 the value is
        // negative.
        long startTime = GetWeddingPartyStartTime(type);
        long endTime = GetWeddingPartyEndTime(type);
        long dateNow = Global.GetCorrectDateTime().Ticks / 10000000;
        int remainTime = 0;
        if (dateNow < startTime)
        {
            remainTime = (int)(startTime - dateNow);
        }
        else
        {
            remainTime = (int)(endTime - dateNow);
        }

        return remainTime;
    }

    /// <summary>
    /// Booking is allowed while start &lt;= now &lt; end. For example, with a window of 10:00 to
    /// 18:00, 18:00:00 itself is already outside it.
    /// </summary>
    public static bool IsCanYuDingTime(int type)
    {
        bool isShow = false;
        long yuDingStartTime = GetWeddingPartyBaoMingStartTime((WeddingPartyType)type);
        long yuDingEndTime = GetWeddingPartyBaoMingEndTime((WeddingPartyType)type);
        long dateNow = Global.GetCorrectDateTime().Ticks / 10000000;

        isShow = (dateNow >= yuDingStartTime && dateNow < yuDingEndTime);

        return isShow;
    }

    /// <summary>
    /// Gives the full party name for display. Types outside the three known values give an empty
    /// string.
    /// </summary>
    public static string GetWeddingPartyName(WeddingPartyType weddingPartyType)
    {
        string weddingPartyName = string.Empty;
        switch (weddingPartyType)
        {
            case WeddingPartyType.NORMAL:
                weddingPartyName = TMLocalization.Get("STR_WeddingParty_PuTongWeddingPartyName");
                break;
            case WeddingPartyType.RICH:
                weddingPartyName = TMLocalization.Get("STR_WeddingParty_FengShengWeddingPartyName");
                break;
            case WeddingPartyType.LUXURY:
                weddingPartyName = TMLocalization.Get("STR_WeddingParty_HaoHuaWeddingPartyName");
                break;
            default:
                break;
        }
        return weddingPartyName;
    }

    /// <summary>
    /// Linear scan of the reception table for the row whose ID equals the type value. It returns
    /// null when no row matches.
    /// </summary>
    public static WeddingReceptionVO GetWeddingPartyVO(int type)
    {
        WeddingReceptionVO vo = null;
        DictionaryView<int, WeddingReceptionVO>.Enumerator weddingReceptionVOVOEmr = WeddingReceptionVO.GetEnumrator();
        while (weddingReceptionVOVOEmr.MoveNext())
        {
            KeyValuePair<int, WeddingReceptionVO> kvp = weddingReceptionVOVOEmr.Current;

            if (kvp.Value.ID == type)
            {
                vo = weddingReceptionVOVOEmr.Current.Value;
                break;
            }
        }

        weddingReceptionVOVOEmr.Dispose();

        return vo;
    }

    /// <summary>
    /// Same linear scan as GetWeddingPartyVO, but matches on ActivityID. It returns the first match
    /// or null.
    /// </summary>
    public static WeddingReceptionVO GetWeddingPartyVO_ActivityAllID(int activityAllId)
    {
        WeddingReceptionVO vo = null;
        DictionaryView<int, WeddingReceptionVO>.Enumerator weddingReceptionVOVOEmr = WeddingReceptionVO.GetEnumrator();
        while (weddingReceptionVOVOEmr.MoveNext())
        {
            KeyValuePair<int, WeddingReceptionVO> kvp = weddingReceptionVOVOEmr.Current;

            if (kvp.Value.ActivityID == activityAllId)
            {
                vo = weddingReceptionVOVOEmr.Current.Value;
                break;
            }
        }

        weddingReceptionVOVOEmr.Dispose();

        return vo;
    }

    /// <summary>
    /// Same linear scan, matched on NPCID. It returns the first match or null.
    /// </summary>
    public static WeddingReceptionVO GetWeddingReceptionVO_NpcId(int npcId)
    {
        WeddingReceptionVO vo = null;
        DictionaryView<int, WeddingReceptionVO>.Enumerator weddingReceptionVOVOEmr = WeddingReceptionVO.GetEnumrator();
        while (weddingReceptionVOVOEmr.MoveNext())
        {
            KeyValuePair<int, WeddingReceptionVO> kvp = weddingReceptionVOVOEmr.Current;

            if (kvp.Value.NPCID == npcId)
            {
                vo = weddingReceptionVOVOEmr.Current.Value;
                break;
            }
        }

        weddingReceptionVOVOEmr.Dispose();

        return vo;
    }

    /// <summary>
    /// Reads "HunYanStatueEndShow" as a comma list and takes the second entry as the NPC id. The id
    /// is read once and cached while it is non-zero.
    /// </summary>
    public static int GetDiaoXiangNpcId()
    {
        if (DiaoXiangNpcId == 0)
        {
            string param = ConfigSystemParam.GetSystemParamByName("HunYanStatueEndShow");
            string[] strArr = param.Split(',');

            DiaoXiangNpcId = int.Parse(strArr[1]);
        }

        return DiaoXiangNpcId;
    }

    #region NoComplete



    /// <summary>
    /// Finds the party NPC's spot and starts auto pathing there. Any type other than LUXURY uses
    /// the RICH row's coordinates, so NORMAL and RICH lead to the same place.
    /// </summary>
    public static void AutoFindingNpcPoint(WeddingPartyType type)
    {
        WeddingReceptionVO vo = null;
        if (type != WeddingPartyType.LUXURY)
        {
            vo = GetWeddingPartyVO((int)WeddingPartyType.RICH);
        }
        else
        {
            vo = GetWeddingPartyVO((int)WeddingPartyType.LUXURY);
        }


        AldaRix.Drawing.Point point = new AldaRix.Drawing.Point(vo.XCoordinate, vo.YCoordinate);
        // A coordinate of -1 on either axis is treated as missing route data. An error box is
        // shown and no pathing starts.
        if (point.X == -1 || point.Y == -1)
        {
            GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, Server.Tools.StringUtil.substitute(TMLocalization.Get("STR_LUJINGXINXIGESHI2884")), 0, -1, -1, 0);
            return;
        }

        Global.Data.GameScene.AutoFindRoad(vo.MapID, point, 0);

    }










    #endregion






    #endregion
    #region UpdateDisplaySceneEntities

    /// <summary>
    /// Hides the root wedding object first, so every early return below leaves the buildings
    /// hidden. It turns them back on only when a party is open, its row exists and the player is on
    /// that row's map.
    /// </summary>
    public static void UpdateSceneWeddingPartyBuildingDisplayState()
    {
        GameObject scene = GameObject.Find("scene");
        if (scene == null)
        {
            return;
        }

        if (Global.Data.roleData == null)
        {
            return;
        }

        // Object names come from system params, with built-in defaults when the param is empty.
        string name = ConfigSystemParam.GetSystemParamByName("WeddingSceneName");
        if (string.IsNullOrEmpty(name))
        {
            name = "jiehun";
        }
        GameObject go = U3DUtils.FindGameObjectByName(scene, name);

        if (go == null)
        {
            return;
        }

        go.SetActive(false);

        // The stored open state and type come from RETURN_CMD_SPR_MARYY_PARTY_OPEN_AND_CLOSE, so
        // the scene follows the latest broadcast.
        if (mIsOpen && mOpenOrCloseType > 0)
        {
            WeddingReceptionVO vo = WeddingPartyManager.GetWeddingPartyVO(mOpenOrCloseType);

            if (vo == null)
            {
                return;
            }

            int mapCode = Global.Data.roleData.MapCode;
            if (vo.MapID != mapCode)
            {
                return;
            }

            go.SetActive(true);

            string name1 = ConfigSystemParam.GetSystemParamByName("WeddingSceneName_Normal");
            string name2 = ConfigSystemParam.GetSystemParamByName("WeddingSceneName_HaoHua");


            if (string.IsNullOrEmpty(name1))
            {
                name1 = "jiehun_diji";
            }
            if (string.IsNullOrEmpty(name2))
            {
                name2 = "jiehun_gaoji";

            }

            GameObject building_diji = U3DUtils.FindGameObjectByName(scene, name1);
            GameObject building_gaoji = U3DUtils.FindGameObjectByName(scene, name2);




            // Both sub-buildings are reset to hidden before one set is chosen, so switching party
            // types cannot leave the other building visible.
            if (building_diji != null)
            {
                building_diji.SetActive(false);
            }
            if (building_gaoji != null)
            {
                building_gaoji.SetActive(false);
            }


            // NORMAL and RICH show only the low building. Any other open type, such as LUXURY,
            // shows both buildings.
            if (mOpenOrCloseType == (int)WeddingPartyType.NORMAL ||
                mOpenOrCloseType == (int)WeddingPartyType.RICH)
            {
                if (building_diji != null)
                {
                    building_diji.SetActive(true);
                }
            }
            else
            {
                if (building_diji != null)
                {
                    building_diji.SetActive(true);
                }
                if (building_gaoji != null)
                {
                    building_gaoji.SetActive(true);
                }
            }
        }
    }
    /// <summary>
    /// Last open/close state from the server, read by UpdateSceneWeddingPartyBuildingDisplayState.
    /// It starts closed.
    /// </summary>
    public static bool mIsOpen = false;
    public static int mOpenOrCloseType;
    /// <summary>
    /// Needs two fields: fields[0] is the party type and fields[1] is 1 for open. Any other value
    /// means closed.
    /// </summary>
    public static void RETURN_CMD_SPR_MARYY_PARTY_OPEN_AND_CLOSE(MUSocketConnectEventArgs e)
    {

        if (e == null || e.fields == null || e.fields.Length == 0 || e.fields.Length < 2)
        {
            MUDebug.LogError("服务器数据错误_CMD_SPR_MARYY_PARTY_OPEN_AND_CLOSE");
            return;
        }
        mOpenOrCloseType = int.Parse(e.fields[0]);
        mIsOpen = (int.Parse(e.fields[1]) == 1) ? true : false;

        // Applies the new state to the scene right away. It also runs when the player is on
        // another map, in which case the buildings just stay hidden.
        UpdateSceneWeddingPartyBuildingDisplayState();
    }

    /// <summary>
    /// Turns a server result code into a localized hint. The CostDiamondError code reads its text
    /// through DalbeNo instead of TMLocalization.
    /// </summary>
    public static void CheckIsHaveErrorCode(int errorCode)
    {
        switch ((WeddingPartyErrorCode)errorCode)
        {
            case WeddingPartyErrorCode.Failed:
                Super.HintMainText(TMLocalization.Get("STR_WeddingParty_NoYuDingTimeTip"));
                break;
            case WeddingPartyErrorCode.PartyNotFound:
                Super.HintMainText(TMLocalization.Get("STR_WeddingParty_ErrorTip_PartyNotFound"));
                break;
            case WeddingPartyErrorCode.InvalidParam:
                Super.HintMainText(TMLocalization.Get("STR_WeddingParty_ErrorTip_InvalidParam"));
                break;
            case WeddingPartyErrorCode.BindDiamondNotEnoughMoney:
                Super.HintMainText(TMLocalization.Get("STR_WeddingParty_ErrorTip_BindDiamondNotEnoughMoney"));
                break;
            case WeddingPartyErrorCode.DiamondNotEnoughMoney:
                Super.HintMainText(TMLocalization.Get("STR_WeddingParty_ErrorTip_DiamondNotEnoughMoney"));
                break;
            case WeddingPartyErrorCode.JinBiNotEnoughMoney:
                Super.HintMainText(TMLocalization.Get("STR_WeddingParty_ErrorTip_JinBiNotEnoughMoney"));
                break;
            case WeddingPartyErrorCode.CostBindDiamondError:
                Super.HintMainText(TMLocalization.Get("STR_WeddingParty_ErrorTip_CostBindDiamondError"));
                break;
            case WeddingPartyErrorCode.CostDiamondError:
                Super.HintMainText(DalbeNo.GetStringByLocalization("STR_ERROR_TOKEN_LOSE"));
                break;
            case WeddingPartyErrorCode.CostJinBiError:
                Super.HintMainText(TMLocalization.Get("STR_WeddingParty_ErrorTip_CostJinBiError"));
                break;
            case WeddingPartyErrorCode.NotMarry:
                Super.HintMainText(TMLocalization.Get("STR_WeddingParty_ErrorTip_NotMarry"));
                break;
            case WeddingPartyErrorCode.AlreadyRequest:
                Super.HintMainText(TMLocalization.Get("STR_WeddingParty_ErrorTip_AlreadyRequest"));
                break;
            case WeddingPartyErrorCode.AlreadyStart:
                Super.HintMainText(TMLocalization.Get("STR_WeddingParty_ErrorTip_AlreadyStart"));
                break;
            case WeddingPartyErrorCode.NotOriginator:
                Super.HintMainText(TMLocalization.Get("STR_WeddingParty_ErrorTip_NotOriginator"));
                break;
            case WeddingPartyErrorCode.NotStart:
                Super.HintMainText(TMLocalization.Get("STR_WeddingParty_ErrorTip_NotStart"));
                break;
            case WeddingPartyErrorCode.ZeroPartyJoinCount:
                Super.HintMainText(TMLocalization.Get("STR_WeddingParty_ErrorTip_ZeroPartyJoinCount"));
                break;
            case WeddingPartyErrorCode.ZeroPlayerJoinCount:
                Super.HintMainText(TMLocalization.Get("STR_WeddingParty_ErrorTip_ZeroPlayerJoinCount"));
                break;
            case WeddingPartyErrorCode.NotOpen:
                Super.HintMainText(TMLocalization.Get("STR_WeddingParty_ErrorTip_NotOpen"));
                break;
            case WeddingPartyErrorCode.BagNotEnough:
                Super.HintMainText(TMLocalization.Get("STR_WeddingParty_ErrorTip_BagNotEnough"));
                break;
            case WeddingPartyErrorCode.NotInPartySignUp:
                Super.HintMainText(TMLocalization.Get("STR_WeddingParty_ErrorTip_NotInPartySignUp"));
                break;
            case WeddingPartyErrorCode.TodayHaveLuxuryParty:
                Super.HintMainText(TMLocalization.Get("STR_WeddingParty_ErrorTip_TodayHaveLuxuryParty"));
                break;
            case WeddingPartyErrorCode.InMapCopy:
                Super.HintMainText(TMLocalization.Get("STR_WeddingParty_ErrorTip_InMapCopy"));
                break;
            case WeddingPartyErrorCode.InKuaiFu:
                Super.HintMainText(TMLocalization.Get("STR_WeddingParty_ErrorTip_InKuaiFu"));
                break;
            case WeddingPartyErrorCode.NotJoinMySelfParty:
                Super.HintMainText(TMLocalization.Get("STR_WeddingParty_ErrorTip_NotJoinMySelfParty"));
                break;
            case WeddingPartyErrorCode.JoinPartyLevelNotEnough:
                Super.HintMainText(TMLocalization.Get("STR_WeddingParty_ErrorTip_JoinPartyLevelNotEnough"));
                break;
            // Codes not listed, including the success value, show nothing.
            default:
                break;
        }
    }

    #endregion

}
/// <summary>
/// Protobuf message for the party list reply. The ProtoMember numbers are wire tags and must stay
/// equal to the ones the server encodes with.
/// </summary>
[ProtoContract]
public class MarryPartyDataToClient
{
    /// <summary>
    /// The list starts empty so a reply with no parties still gives a non-null list after
    /// deserializing.
    /// </summary>
    [ProtoMember(1)]
    public List<MarryPartyDataEX> partyDataList = new List<MarryPartyDataEX>();

    [ProtoMember(2)]
    public int playerTodayJoinCount;
}

[ProtoContract]
public class MarryPartyDataEX
{
    [ProtoMember(1)]
    public MarryPartyData partyData;

    [ProtoMember(2)]
    public int playerPerPartyJoinCount;
}
