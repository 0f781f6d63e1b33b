/*
 * Client-side logic for the QiangMai voice feature: it sends requests to the game server and
 * handles the replies. The on-mic role is cached in the static _QMData. Both on-mic data replies
 * and grab-mic result replies replace it. RespondRoomID reads it when building the voice priority
 * list, so the role must arrive before the room ID reply to get priority. The room reply sets up
 * MUVoiceManager for a QiangMai room and refreshes any open UI. Result codes from the grab and
 * room replies go through ErrorHandler, which shows one hint per code.
 */
using System.Collections.Generic;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework;
using AldaRix.GameFramework.Logic;
using ProtoBuf;
using Server.Data;
using UnityEngine;

#pragma warning disable 0618

/// <summary>
/// Protobuf contract shared with the server; the ProtoMember numbers are wire tags, so renumbering
/// or reusing them breaks decoding on either side.
/// </summary>
[ProtoContract]
public class QiangMaiRoleData
{
    [ProtoMember(1)]
    public int roleID;

    [ProtoMember(2)]
    public string openID;

    [ProtoMember(3)]
    public string nameStr;

    [ProtoMember(4)]
    public string pictureStr;

    /// <summary>
    /// RequestOnMic never sets stage or timeTick, so outgoing requests carry None and 0; only
    /// server replies fill them.
    /// </summary>
    [ProtoMember(5)]
    public QiangMaiDataManager.QiangMaiStage stage;

    [ProtoMember(6)]
    public long timeTick;
}

public class QiangMaiDataManager
{

    #region Property

    /// <summary>
    /// Null until a reply arrives. It is overwritten by every on-mic data or grab-result reply,
    /// even ones without a valid role.
    /// </summary>
    private static QiangMaiRoleData _QMData;
    public static QiangMaiRoleData QMData { get { return _QMData; } }

    private static QiangMaiVO _configVO;
    public static QiangMaiVO ConfigVO
    {
        // Config row 1 is loaded on first access and then cached; if the lookup returns null, the
        // next access retries it.
        get { if (_configVO == null) { _configVO = QiangMaiVO.GetDataByID(1); } return _configVO; }
    }
    #endregion

    #region Logic

    /// <summary>
    ///  请求获取正在直播的主播
    /// </summary>
    public static void RequestOnMicPeopleData()
    {
        GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_QiangMai_WebCastPeopleData, string.Empty);
    }

    /// <summary>
    ///  相应服务器发回的抢麦主播数据
    /// </summary>
    /// <param name="e"></param>
    public static void RespondOnMicPeopleData(MUSocketConnectEventArgs e)
    {
        // The cache is replaced before validation, so QMData can afterwards hold a role whose
        // roleID is 0 or negative.
        _QMData = DataHelperEx.BytesToObject<QiangMaiRoleData>(e.bytesData, 0, e.bytesData.Length);
        // A roleID of 0 or less counts as nobody on mic. The client leaves the voice room only
        // when it is currently in a QiangMai room, so other room types are left untouched.
        if (_QMData == null || _QMData.roleID <= 0)
        {
            MUDebug.LogWarning("服务器返回抢麦主播数据为 null");
            if (MUVoiceManager.GetInstance().IsInRoom && MUVoiceManager.GetInstance().realTimeRoomType == RealTimeRoomType.QiangMai)
            {
                MUVoiceManager.GetInstance().ExitRealTimeScene();
            }
        }
    }

    /// <summary>
    ///  请求抢麦
    /// </summary>
    /// <param name="openid"></param>
    /// <param name="roleID"></param>
    /// <param name="nameStr"></param>
    /// <param name="pictureStr"></param>
    public static void RequestOnMic(string openid, int roleID, string nameStr, string pictureStr)
    {
        QiangMaiRoleData info = new QiangMaiRoleData();
        info.openID = openid;
        info.nameStr = nameStr;
        info.roleID = roleID;
        info.pictureStr = pictureStr;

        // stage and timeTick keep their defaults, so the server only gets identity fields for the
        // grabbing role.
        byte[] socketData = DataHelperEx.ObjectToBytes<QiangMaiRoleData>(info);
        GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_QiangMai_StartQiangMai, socketData);
    }

    /// <summary>
    /// 响应抢麦结果
    /// </summary>
    /// <param name="e"></param>
    public static void RespondOnMicResult(MUSocketConnectEventArgs e)
    {
        QiangMaiResultData data = DataHelperEx.BytesToObject<QiangMaiResultData>(e.bytesData, 0, e.bytesData.Length);
        // The cache is replaced whatever the result code, so a failed grab can clear or change
        // QMData.
        _QMData = data.roleData;
        // Missing role data only counts as an error when the server reports success.
        if (data.result == (int)QiangMai_Error.Error_QiangMai_Succeed)
        {
            if (_QMData == null)
            {
                MUDebug.LogError("服务器返回抢麦主播数据为 null");
                if (MUVoiceManager.GetInstance().IsInRoom && MUVoiceManager.GetInstance().realTimeRoomType == RealTimeRoomType.QiangMai)
                {
                    MUVoiceManager.GetInstance().ExitRealTimeScene();
                }
            }

        }
        // Runs for every result code, including success, which shows no hint.
        ErrorHandler((QiangMai_Error)data.result);

    }

    /// <summary>
    /// 向服务器请求是否到抢麦聊天频道（进入1/取消0）
    /// </summary>
    /// <param name="inQiangMaiChannel"></param>
    public static void RequestSetInQiangMaiChannel(bool inQiangMaiChannel)
    {
        if(Context.IsDNY)
            return;
        int _in = inQiangMaiChannel ? 1 : 0;
        string _dataStr = TMTools.GetStringWithSplitStr(":", _in);
        MUDebug.LogError("加入1/取消0到抢麦聊天频道列表:" + _in);
        GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_QiangMai_WebCastRoomRole, _dataStr);
    }

    /// <summary>
    /// 请求抢麦房间ID
    /// </summary>
    public static void RequestRoomID()
    {
        GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_QiangMai_WebCastRoomID, string.Empty);
    }

    /// <summary>
    /// 响应抢麦房间ID
    /// </summary>
    /// <param name="e"></param>
    public static void RespondRoomID(MUSocketConnectEventArgs e)
    {
        // The reply needs at least two fields, the result code and the room ID; shorter replies
        // are reported through AssertNetworkException and ignored.
        if (!TMTools.AssertNetworkException(e.fields.Length >= 2, e.fields.Length, (TCPGameServerCmds)e.CmdID))
            return;

        // The voice-switch and simulator checks come before parsing; these exits show a hint and
        // leave the voice state unchanged.
        if (!MUVoiceManager.GetInstance().IsMuVoiceOpen("VoiceOpen"))
        {
            Super.HintMainText(TMLocalization.Get("STR_SHISHIYUYINZANWEI4541"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            return;
        }
        if (CheckSFAndWorker.checkNet() && !MUVoiceManager.GetInstance().IsSimulatorOpenVoice())
        {
            Super.HintMainText(TMLocalization.Get("STR_MONIQIHUANJINGBU229"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            return;
        }

        // Only a positive room ID leads to joining. Otherwise the code in fields[0] chooses the
        // hint; for example, "-3:0" shows the WebCasting hint.
        QiangMai_Error error = (QiangMai_Error)Global.SafeConvertToInt32(e.fields[0]);
        long roomID = Global.SafeConvertToInt64(e.fields[1]);
        MUDebug.LogError("获取抢麦房间ID：" + roomID);
        if (roomID > 0)
        {
            MUVoiceManager manager = MUVoiceManager.GetInstance();
            // Room IDs are compared as strings, so roomID 12345 must match RoomId "12345" exactly
            // to count as already listening.
            if (manager != null && manager.IsInRoom && manager.realTimeRoomType == RealTimeRoomType.QiangMai && string.Equals(manager.RoomId, roomID.ToString()))
            {
                //正在房间中
                Super.HintMainText(TMLocalization.Get("STR_QINGWUZHONGFUSHOUTING6514"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                return;
            }

            // The priority list holds the cached on-mic roleID when known and is otherwise empty,
            // so no speaker is prioritised.
            GVoicePriorityData priorityData = new GVoicePriorityData();
            priorityData.ID = roomID;
            priorityData.RoleIdList = new List<int>();
            if (QMData != null)
                priorityData.RoleIdList.Add(QMData.roleID);

            // Setting the room type first lets the same-room guard above, and
            // RespondOnMicPeopleData, recognise this room as QiangMai later.
            MUVoiceManager.GetInstance().realTimeRoomType = RealTimeRoomType.QiangMai;
            MUVoiceManager.GetInstance().SavePriorityList(priorityData);
            MUVoiceManager.GetInstance().isTrySpeakerOpen = true;
            MUVoiceManager.GetInstance().SetPriorityList(priorityData);

            // The main UI and chat UI are refreshed only when they are open; closed ones pick up
            // the state when they are next opened.
            if (GameUIFrameLogic.GetInstance().m_MainUILogic != null && GameUIFrameLogic.GetInstance().m_MainUILogic.isOpen())
                GameUIFrameLogic.GetInstance().m_MainUILogic.SetGFMBtnState(RealTimeRoomType.QiangMai);

            if (ChatUILogic.Instance != null && ChatUILogic.Instance.isOpen())
                ChatUILogic.Instance.RefreshQiangMaiUI();

        }
        else
        {
            // A room ID of 0 or less is not joined; the server's code is shown instead.
            ErrorHandler(error);
        }
    }

    /// <summary>
    /// 请求离开抢麦房间
    /// </summary>
    public static void RequestQuitQiangMaiRoom()
    {
        // Sent only while game data exists and PlayGame is set; the payload is the single value 1.
        if (Global.Data != null && Global.Data.PlayGame)
        {
            string _dataStr = TMTools.GetStringWithSplitStr(":", 1);
            GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_WebCast_LeaveRoom, _dataStr);
        }
    }

    /// <summary>
    /// 处理抢麦请求的返回结果
    /// </summary>
    /// <param name="error"></param>
    /// <returns></returns>
    private static bool ErrorHandler(QiangMai_Error error)
    {
        // Returns true only for Succeed. Fail, CostGoodsFail and any unlisted code show nothing
        // and return false.
        bool success = false;
        switch (error)
        {
            case QiangMai_Error.Error_QiangMai_Fail:
                break;
            case QiangMai_Error.Error_QiangMai_Succeed:
                {
                    success = true;
                }
                break;
            case QiangMai_Error.Error_QiangMai_LevelNotEnough:
                {
                    // Reading ConfigVO here may trigger the lazy config load; the required level
                    // fills the localized format string.
                    Super.HintMainText(string.Format(TMLocalization.Get("STR_JICAIKEQIANGMAI6533"), ConfigVO.NeedLv), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                }
                break;
            case QiangMai_Error.Error_QiangMai_WebCasting:
                {
                    Super.HintMainText(TMLocalization.Get("STR_SHANGMAIZHEZHIBOJIE6534"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                }
                break;
            case QiangMai_Error.Error_QiangMai_GoodsNotEnough:
                {
                    Super.HintMainText(TMLocalization.Get("STR_DAOJUBUZUQIANGMAI6535"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                }
                break;
            case QiangMai_Error.Error_QiangMai_CostGoodsFail:
                break;
            case QiangMai_Error.Error_QiangMai_WebCastNotStart:
                {
                    Super.HintMainText(TMLocalization.Get("STR_WURENSHANGMAIJINRU6536"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                }
                break;
            case QiangMai_Error.Error_QiangMai_WebCastRoomPlayerOver:
                {
                    Super.HintMainText(TMLocalization.Get("STR_ZHUBOFANGJIANYICHANG6537"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                }
                break;
        }

        return success;
    }
    #endregion

    /// <summary>
    /// Serialized in QiangMaiRoleData.stage by its numeric value, so the numbers must match the
    /// server's.
    /// </summary>
    public enum QiangMaiStage
    {
        None = 0,
        WaitMic = 1,
        OnMic = 2,
    }

    /// <summary>
    /// Codes are cast straight from server integers; a value not listed here matches no case in
    /// ErrorHandler and shows no hint.
    /// </summary>
    public enum QiangMai_Error
    {
        Error_QiangMai_Fail = 0,              //抢麦失败
        Error_QiangMai_Succeed = 1,              //抢麦成功
        Error_QiangMai_LevelNotEnough = -2,              //资格不足
        Error_QiangMai_WebCasting = -3,              //有主播正在开课
        Error_QiangMai_GoodsNotEnough = -4,              //道具不足
        Error_QiangMai_CostGoodsFail = -5,              //道具扣除失败
        Error_QiangMai_WebCastNotStart = -6,              //主播房间未开始
        Error_QiangMai_WebCastRoomPlayerOver = -7,              //人员已满
    }
}
