/*
 * Keeps the latest server replies for the 卖王 pages in static fields, and sends the last-king
 * request. Each Respond method receives a MUSocketConnectEventArgs. Most store its fields array
 * whole, replacing the previous reply. Support and join instead turn the first field into an
 * on-screen hint through ShowResult. All state is static: the arrays stay null and KingRoomID
 * stays empty until the matching reply arrives.
 */
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Logic;
using System.Collections.Generic;
using UnityEngine;

public class MaiWangDataManager
{

    // 卖王 (主播): 界面信息 3100, 支持 3101, 分页 3102, 参加 3103, 搜索 3104, 上一任王 3105, 王的房间 3106
    private const int CMD_MAIWANG_LAST_KING = 3105;

    /// <summary>
    /// 各个回应的最新数据 (服务器字段原样)
    /// </summary>
    public static string[] UIInfo;
    public static string[] PageInfo;
    public static string[] SearchResult;
    public static string[] LastKingData;

    /// <summary>
    /// 当前王的语音房间
    /// </summary>
    public static string KingRoomID = string.Empty;

    /// <summary>
    /// 向服务器取上一任王的信息 (聊天的卖王页显示)
    /// </summary>
    public static void RequestLastKingData()
    {
        // The only payload is the current role ID written as a string.
        GameInstance.Game.SendData(string.Format("{0}", Global.Data.RoleID), CMD_MAIWANG_LAST_KING);
    }

    public static void RespondUIInfo(MUSocketConnectEventArgs e)
    {
        // The reply's own array is stored by reference and overwrites the previous reply.
        UIInfo = e.fields;
    }

    /// <summary>
    /// 支持的结果: 第一个字段为结果
    /// </summary>
    public static void RespondSupport(MUSocketConnectEventArgs e)
    {
        ShowResult(e);
    }

    public static void RespondPageInfo(MUSocketConnectEventArgs e)
    {
        PageInfo = e.fields;
    }

    /// <summary>
    /// 参加的结果: 第一个字段为结果
    /// </summary>
    public static void RespondJoin(MUSocketConnectEventArgs e)
    {
        ShowResult(e);
    }

    public static void RespondSearch(MUSocketConnectEventArgs e)
    {
        SearchResult = e.fields;
    }

    public static void RespondLastKingData(MUSocketConnectEventArgs e)
    {
        LastKingData = e.fields;
    }

    public static void RespondKingRoomID(MUSocketConnectEventArgs e)
    {
        // A missing or empty field list resets the room to empty rather than keeping the previous
        // room.
        KingRoomID = (e.fields != null && e.fields.Length > 0) ? e.fields[0] : string.Empty;
    }

    private static void ShowResult(MUSocketConnectEventArgs e)
    {
        // A reply with no fields shows no hint at all.
        if (e.fields == null || e.fields.Length < 1)
        {
            return;
        }
        // A negative result is a failure code appended to the failure text, so "-2" shows that
        // text followed by -2. Zero and positive values show the success text.
        int result = Global.SafeConvertToInt32(e.fields[0]);
        if (result < 0)
        {
            Super.HintMainText(TMLocalization.Get("STR_CAOZUOSHIBAI") + result);
        }
        else
        {
            Super.HintMainText(TMLocalization.Get("STR_CAOZUOCHENGGONG5924"));
        }
    }
}
