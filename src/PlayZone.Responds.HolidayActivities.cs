/*
 * Handles server replies for holiday activities, server-merge events, recharge feedback, daily
 * online rewards, equipment insurance and mood setting as part of the PlayZone class. Most
 * handlers follow one path: check the field count with AssertNetworkException and return when it
 * fails, parse the string fields into numbers, then write them into Global data or into a UI
 * window. A window is updated only when it is both instantiated and open. Recharge-feedback
 * replies go from QUERY_REPAYACTIVEINFORespond and GET_REPAYACTIVEAWARDRespond into
 * SetChongZhiHuiKuiUI, which dispatches on the window ID in fields[2]. The award handler reorders
 * its fields first so that this index lines up, and it uses GetErrMsg to turn negative codes into
 * localized text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ProtoBuf;
using ICSharpCode.SharpZipLib.Zip;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Common;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;

public partial class PlayZone : BasePlayZone, AldaRix.GameFramework.Logic.ISystemHelpPart
{
    /// <summary>
    /// SPRFUBENGETEQUIPCOUNT = 90778,//请求副本或精英副本野外掉落次数（32903+5875）
    /// fields[0] 是掉落次数
    /// </summary>
    /// <param name="e"></param>
    private void SPRFUBENGETEQUIPCOUNT(MUSocketConnectEventArgs e)
    {
        // Requires exactly one field. When the check fails the handler returns, so fields[0] is
        // read only after the count is confirmed.
        if (AssertNetworkException(e.fields.Length == 1, e.fields.Length, (TCPGameServerCmds)e.CmdID) == false)
        {
            return;
        }

        // The remaining drop count reported by the server.
        int LastEquipCount = ConvertExt.SafeConvertToInt32(e.fields[0]);

        // Both window lookups are as-casts, which give null when no instance exists or the type
        // differs. Each window is therefore checked for null and isOpen before the count is
        // pushed, and a closed window gets no update from this reply.
        EMoGuangChangInfoLogic LogicInfo = GameUIFrameLogic.GetInstance().GetUIInstanceByType( E_UIWindows_Type.E_UIWindows_EMoGuangChangInfo) as EMoGuangChangInfoLogic;
        if (LogicInfo != null && LogicInfo.isOpen())
        {
            LogicInfo.RefreshLastEquipCount(LastEquipCount);
        }
        YongZheTaskLogic yongZheTaskLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType( E_UIWindows_Type.E_UIWindows_YongZheTask) as YongZheTaskLogic;
        if (yongZheTaskLogic != null && yongZheTaskLogic.isOpen())
        {
            // The label is the count followed by a localized suffix, for example 3 becomes "3"
            // plus the STR_GE616 text. The first argument, 2, is passed as given.
            yongZheTaskLogic.ShowBloodCastInfo(2, LastEquipCount + TMLocalization.Get("STR_GE616"));
        }        
    }

    /// <summary>
    /// GETJIERIZENGSONGRespond = 90795
    /// 领取节日赠送（32903+5892，32903的模块）        
    /// </summary>
    /// <param name="e"></param>
    private void GETJIERIZENGSONGRespond(MUSocketConnectEventArgs e)
    {
        // Exactly two fields are expected: a result code and a remaining-times count.
        if (AssertNetworkException(e.fields.Length == 2, e.fields.Length, (TCPGameServerCmds)e.CmdID) == false)
        {
            return;
        }

        int nRet = ConvertExt.SafeConvertToInt32(e.fields[0]);
        int lastTimes = ConvertExt.SafeConvertToInt32(e.fields[1]);
    }

    /// <summary>
    /// 服务器发来的节日PK信息。
    /// </summary>
    private void QUERYJIERIPTCZWResponed( MUSocketConnectEventArgs e )
    {
        // Stays null unless a binary payload is present and deserializes into a ranking list.
        List<Server.Data.InputKingPaiHangData> datas = null;
        
        // bytesData is checked for null before deserializing, unlike the ranking handlers further
        // down that read bytesData.Length directly.
        if ( e.bytesData != null )
        {
            datas = DataHelperEx.BytesToObject<List<Server.Data.InputKingPaiHangData>>( e.bytesData, 0, e.bytesData.Length );
        }
        // A missing payload and a failed deserialization both end here. This is the only path in
        // the method that hides the network-waiting indicator.
        if ( datas == null)
        {
            AldaRix.GameFramework.Logic.Super.HideNetWaiting();
            return;
        }
    }

    /// <summary>
    /// LINGQUZENGSONGBANGResponed ＝ 90797。
    /// 领取赠送榜（32903+5894，32903的模块）
    /// </summary>
    /// <param name="e"></param>
    private void LINGQUZENGSONGBANGResponed(MUSocketConnectEventArgs e)
    {
        // Same two-field layout as the gift reply above: result code, then remaining times.
        if (AssertNetworkException(e.fields.Length == 2, e.fields.Length, (TCPGameServerCmds)e.CmdID) == false)
        {
            return;
        }

        int errorCode = ConvertExt.SafeConvertToInt32(e.fields[0]);
        int lastTimes = ConvertExt.SafeConvertToInt32(e.fields[1]);
    }

    /// <summary>
    /// LINGQUSHOUJIBANGResponed = 90798。
    /// 领取首级榜（32903+5895，32903的模块）
    /// </summary>
    /// <param name="e"></param>
    private void LINGQUSHOUJIBANGResponed(MUSocketConnectEventArgs e)
    {
        // Two fields are needed here as well, read in the same order.
        if (AssertNetworkException(e.fields.Length == 2, e.fields.Length, (TCPGameServerCmds)e.CmdID) == false)
        {
            return;
        }

        int errorCode = ConvertExt.SafeConvertToInt32(e.fields[0]);
        int lastTimes = ConvertExt.SafeConvertToInt32(e.fields[1]);
    }

    /// <summary>
    /// QUERYJIERIDENGLURespond = 9021
    /// 请求节日登陆（26513+556，26513是21模块，没有单独的）
    /// fields[0] ,1可领取，0不可领取
    /// fields[0] 为领取状态
    /// fields[1] 为累计天数
    /// fields[2] 为当前领取天的奖品ID
    /// fieles[3] 是当前可领取天的倍数
    /// </summary>
    /// <param name="e"></param>
    private void QUERYJIERIDENGLURespond(MUSocketConnectEventArgs e)
    {
        // Four fields are expected, in the order the summary lists: claim status, accumulated
        // days, gift ID and multiplier.
        if (AssertNetworkException(e.fields.Length == 4, e.fields.Length, (TCPGameServerCmds)e.CmdID) == false)
        {
            return;
        }

        int statu = ConvertExt.SafeConvertToInt32(e.fields[0]);
        int deng = ConvertExt.SafeConvertToInt32(e.fields[1]);
        int giftID = ConvertExt.SafeConvertToInt32(e.fields[2]);
        int sMulity = ConvertExt.SafeConvertToInt32(e.fields[3]);
    }

    /// <summary>
    /// 查询节日VIP（26513+557，26513是21模块，没有单独的）
    /// fields[0] 为领取状态
    /// fields[1] 领取了多少节日VIP奖品
    /// fields[2] 当前节日VIP累计金额
    /// fields[3] 没有领取的节日VIP的Group
    /// </summary>
    /// <param name="e"></param>
    private void QUERYJIERIVIPRespond(MUSocketConnectEventArgs e)
    {
        // Four fields: claim status, VIP rewards claimed, accumulated amount and the unclaimed
        // group.
        if (AssertNetworkException(e.fields.Length == 4, e.fields.Length, (TCPGameServerCmds)e.CmdID) == false)
        {
            return;
        }

        int statu = ConvertExt.SafeConvertToInt32(e.fields[0]);
        int vipCount = ConvertExt.SafeConvertToInt32(e.fields[1]);
        int vip = ConvertExt.SafeConvertToInt32(e.fields[2]);
        int group = ConvertExt.SafeConvertToInt32(e.fields[3]);
    }
    /// <summary>
    /// 查询节日充值赠送（26513＋558，26513是21模块，没有单独的）
    /// fields[0] 领取的状态
    /// fields[1] 领取的方式
    /// fields[2] 元宝
    /// fields[3] 充值天数
    /// fields[4] 领取天数
    /// </summary>
    /// <param name="e"></param>
    private void QUERYJIERICZSONGRespond(MUSocketConnectEventArgs e)
    {
        // Five fields are needed; the fourth and fifth are the recharge and claim day counts.
        if (AssertNetworkException(e.fields.Length == 5, e.fields.Length, (TCPGameServerCmds)e.CmdID) == false)
        {
            return;
        }

        int statu = ConvertExt.SafeConvertToInt32(e.fields[0]);
        int modle = ConvertExt.SafeConvertToInt32(e.fields[1]);
        int yuanbao = ConvertExt.SafeConvertToInt32(e.fields[2]);
        int chognzhi = ConvertExt.SafeConvertToInt32(e.fields[3]);
        int lingqu = ConvertExt.SafeConvertToInt32(e.fields[4]);
    }
    /// <summary>
    /// 查询节日返利（26513+559，26513是21模块，没有单独的）
    /// fields[0] 领取的状态
    /// fields[1] 已领 0 否 1 领取了没
    /// </summary>
    /// <param name="e"></param>
    private void QUERYJIERIFANLIRespond(MUSocketConnectEventArgs e)
    {
        // Two status fields, both parsed with SafeConvertToInt32.
        if (AssertNetworkException(e.fields.Length == 2, e.fields.Length, (TCPGameServerCmds)e.CmdID) == false)
        {
            return;
        }

        int statu = ConvertExt.SafeConvertToInt32(e.fields[0]);
        int statu2 = ConvertExt.SafeConvertToInt32(e.fields[1]);
    }

    /// <summary>
    /// 查询节日充值赠送活动领取
    /// fields[0] 返回值
    /// fields[1] 领取方式
    /// </summary>
    /// <param name="e"></param>
    private void QUERYJIERIZENGSONGCHAXUNRespond(MUSocketConnectEventArgs e)
    {
        // Three fields are required: return code, claim mode, and the ingot amount at index 2.
        if (AssertNetworkException(e.fields.Length == 3, e.fields.Length, (TCPGameServerCmds)e.CmdID) == false)
        {
            return;
        }

        int retCode = ConvertExt.SafeConvertToInt32(e.fields[0]);
        int modle = ConvertExt.SafeConvertToInt32(e.fields[1]);
        int yuanbao = ConvertExt.SafeConvertToInt32(e.fields[2]);
    }

    /// <summary>
    /// JIERIGIVETOOTHERRespond 
    /// 赠送元宝（32903+5893，32903的模块）
    /// fields[0] 为返回值
    /// fields[1] 已赠送的次数
    /// fields[2] 要赠送的目标
    /// fields[3] 赠送的元宝数
    /// </summary>
    /// <param name="e"></param>
    private void JIERIGIVETOOTHERRespond(MUSocketConnectEventArgs e)
    {
        // Four fields: return code, times already given, target and ingot amount, each parsed as
        // an integer.
        if (AssertNetworkException(e.fields.Length == 4, e.fields.Length, (TCPGameServerCmds)e.CmdID) == false)
        {
            return;
        }

        int statu = ConvertExt.SafeConvertToInt32(e.fields[0]);
        int sendedCount = ConvertExt.SafeConvertToInt32(e.fields[1]);
        int giveTo = ConvertExt.SafeConvertToInt32(e.fields[2]);
        int yuanbao = ConvertExt.SafeConvertToInt32(e.fields[3]);
    }

    /// <summary>
    /// 节日领取元宝 
    /// (32903+5890，32903的模块)
    /// fields[0] 为返回值
    /// fields[1] 已领取的次数
    /// </summary>
    /// <param name="e"></param>
    private void JIERILINGQUTOOTHERRespond(MUSocketConnectEventArgs e)
    {
        // Two fields: return code and claim count.
        if (AssertNetworkException(e.fields.Length == 2, e.fields.Length, (TCPGameServerCmds)e.CmdID) == false)
        {
            return;
        }

        int statu = ConvertExt.SafeConvertToInt32(e.fields[0]);
        int sendedCount = ConvertExt.SafeConvertToInt32(e.fields[1]);
    }

    /// <summary>
    /// 查询节日连冲赠送奖品（25512+563，25512是22模块）
    /// fields[0] 为什么状态
    /// </summary>
    /// <param name="e"></param>
    private void QUERYJIERILIANXUCHONGZHIResponed(MUSocketConnectEventArgs e)
    {
        // Uses >= 1 rather than an exact count, so replies that carry extra fields also pass the
        // check.
        if (AssertNetworkException((e.fields.Length >= 1), e.fields.Length, (TCPGameServerCmds)e.CmdID) == false)
        {
            return;
        }
    }
    /// <summary>
    /// 领取连续充值赠送（25512+561，25512是22模块）
    /// fields[0] 返回值
    /// </summary>
    /// <param name="e"></param>
    private void GETJIERILIANXUCHONGZHIResponed(MUSocketConnectEventArgs e)
    {
        // Requires at least three fields; any beyond index 2 are ignored.
        if (AssertNetworkException((e.fields.Length >= 3), e.fields.Length, (TCPGameServerCmds)e.CmdID) == false)
        {
            return;
        }

        int retCode = ConvertExt.SafeConvertToInt32(e.fields[0]);
        int giftID = ConvertExt.SafeConvertToInt32(e.fields[1]);
        int group = ConvertExt.SafeConvertToInt32(e.fields[2]);
    }
    /// <summary>
    /// 节日累积（26512+566）
    /// </summary>
    /// <param name="e"></param>
    private void QUERYJIERICZLEIJIRespond(MUSocketConnectEventArgs e)
    {
        if (AssertNetworkException(e.fields.Length == 4, e.fields.Length, (TCPGameServerCmds)e.CmdID) == false)
        {
            return;
        }

        // Convert.ToInt32 throws FormatException on a non-numeric string and returns 0 for a null
        // one. Unlike SafeConvertToInt32 above, a malformed field here ends the handler with an
        // exception.
        int total = Convert.ToInt32(e.fields[0]);
        int retCode = Convert.ToInt32(e.fields[1]);
        int statu = Convert.ToInt32(e.fields[2]);
        int content = Convert.ToInt32(e.fields[3]);
    }

    /// <summary>
    /// 节日累积消费（26512+567）
    /// </summary>
    /// <param name="e"></param>
    private void QUERYJIERITOTALCONSUMERespond(MUSocketConnectEventArgs e)
    {
        // Same four-field layout as the accumulation reply: total, return code, status, content.
        if (AssertNetworkException(e.fields.Length == 4, e.fields.Length, (TCPGameServerCmds)e.CmdID) == false)
        {
            return;
        }

        int total = Convert.ToInt32(e.fields[0]);
        int retCode = Convert.ToInt32(e.fields[1]);
        int statu = Convert.ToInt32(e.fields[2]);
        int content = Convert.ToInt32(e.fields[3]);
    }
    /// <summary>
    /// 查询节日遮罩（25512+568）
    /// </summary>
    /// <param name="e"></param>
    private void QUERYJIERIZIKARespond(MUSocketConnectEventArgs e)
    {
        // Three fields are required, although only indices 0 and 1 are converted here.
        if (AssertNetworkException(e.fields.Length == 3, e.fields.Length, (TCPGameServerCmds)e.CmdID) == false)
        {
            return;
        }

        int retCode = Convert.ToInt32(e.fields[0]);
        int total = Convert.ToInt32(e.fields[1]);
    }


    /// <summary>
    /// QUERYJIERIXIAOFEIKINGRespond
    /// 节日消费排名（25512+569）
    /// </summary>
    /// <param name="e"></param>
    private void QUERYJIERIXIAOFEIKINGRespond(MUSocketConnectEventArgs e)
    {
        // bytesData is dereferenced without a null check, so this handler relies on a binary
        // payload always being present.
        Server.Data.JieriCZKingData info = DataHelperEx.BytesToObject<Server.Data.JieriCZKingData>(e.bytesData, 0, e.bytesData.Length);
    }
    /// <summary>
    /// QUERYJIERICZKINGRespond
    /// 节日充值排名（25512+570）
    /// </summary>
    /// <param name="e"></param>
    private void QUERYJIERICZKINGRespond(MUSocketConnectEventArgs e)
    {
        // Uses the same ranking type and the same unchecked read of bytesData as the consumption
        // ranking above.
        Server.Data.JieriCZKingData info = DataHelperEx.BytesToObject<Server.Data.JieriCZKingData>(e.bytesData, 0, e.bytesData.Length);
    }

    /// <summary>
    /// QUERYJIERIBOSSRespond ， 节日充值BOSS（25512+579）
    /// </summary>
    /// <param name="e"></param>
    private void QUERYJIERIBOSSRespond(MUSocketConnectEventArgs e)
    {
        // Exactly one field is expected.
        if (AssertNetworkException(e.fields.Length == 1, e.fields.Length, (TCPGameServerCmds)e.CmdID) == false)
        {
            return;
        }

        // The boss information is kept as the raw string and is not parsed.
        string bossInfo = e.fields[0];
    }
    /// <summary>
    /// 节日消费称号更新（25512+583）
    /// </summary>
    /// <param name="e"></param>
    private void CHGJIERICHENGHAORespond(MUSocketConnectEventArgs e)
    {
        if (AssertNetworkException(e.fields.Length == 2, e.fields.Length, (TCPGameServerCmds)e.CmdID) == false)
        {
            return;
        }

        // Both values use Convert.ToInt32, so non-numeric fields throw before the scene is told
        // anything.
        int Quality = Convert.ToInt32(e.fields[0]);
        int Level = Convert.ToInt32(e.fields[1]);

        // Quality and level go straight to the scene's ServerJieriChengHaoChanged in the order
        // received.
        scene.ServerJieriChengHaoChanged(Quality, Level);
    }
    /// <summary>
    /// JIERIACT_STATERespond ＝ 26516 查询节日活动已经没有开启/未开启的状态
    /// 三个状态：没有开启 0，开启N/A 10  ，开启，可用 1，N/A 2。
    /// </summary>
    /// <param name="e"></param>
    private void JIERIACT_STATERespond(MUSocketConnectEventArgs e)
    {
        // Two fields are expected: the activity state and a second state value.
        if (AssertNetworkException(e.fields.Length == 2, e.fields.Length, (TCPGameServerCmds)e.CmdID) == false)
        {
            return;
        }
        // The value ranges follow the summary: 0 not open, 1 open and usable, 2 and 10 as listed
        // there.
        int activeState = ConvertExt.SafeConvertToInt32(e.fields[0]);
        int batState = ConvertExt.SafeConvertToInt32(e.fields[1]);
    }

    /// <summary>
    /// QUERYHEFUDALIBAORespond ＝ 26517 请求合服大礼包（25513+584）
    /// 合服大礼包查询
    /// </summary>
    /// <param name="e"></param>
    private void QUERYHEFUDALIBAORespond(MUSocketConnectEventArgs e)
    {
        // Three fields: the VIP cost, a can-get flag and a get flag.
        if (AssertNetworkException(e.fields.Length == 3, e.fields.Length, (TCPGameServerCmds)e.CmdID) == false)
        {
            return;
        }

        int costVip = Convert.ToInt32(e.fields[0]);
        int canGet = Convert.ToInt32(e.fields[1]);
        int getFlag = Convert.ToInt32(e.fields[2]);
    }
    /// <summary>
    /// 合服重登特权查询（25513+585）
    /// </summary>
    /// <param name="e"></param>
    private void QUERYHEFUVIPRespond(MUSocketConnectEventArgs e)
    {
        // Four fields, all converted with Convert.ToInt32.
        if (AssertNetworkException(e.fields.Length == 4, e.fields.Length, (TCPGameServerCmds)e.CmdID) == false)
        {
            return;
        }

        int totalAccount = Convert.ToInt32(e.fields[0]);
        int retCode = Convert.ToInt32(e.fields[1]);
        int vip = Convert.ToInt32(e.fields[2]);
        int group = Convert.ToInt32(e.fields[3]);
    }
    /// <summary>
    /// 合服重登转送查询（25513+586）
    /// </summary>
    /// <param name="e"></param>
    private void QUERYHEFUCZSONGRespond(MUSocketConnectEventArgs e)
    {
        // Five fields: return code, total, status, recharge days and claim days.
        if (AssertNetworkException(e.fields.Length == 5, e.fields.Length, (TCPGameServerCmds)e.CmdID) == false)
        {
            return;
        }

        int retCode = Convert.ToInt32(e.fields[0]);
        int totalAccount = Convert.ToInt32(e.fields[1]);
        int statu = Convert.ToInt32(e.fields[2]);
        int chognzhi = Convert.ToInt32(e.fields[3]);
        int lingqu = Convert.ToInt32(e.fields[4]);
    }
    /// <summary>
    /// 合服重登返利查询（25513+587）
    /// </summary>
    /// <param name="e"></param>
    private void QUERYHEFUFANLIRespond(MUSocketConnectEventArgs e)
    {
        // Deserializes the same king-ranking type as the holiday rankings, again without checking
        // bytesData for null.
        Server.Data.JieriCZKingData info = DataHelperEx.BytesToObject<Server.Data.JieriCZKingData>(e.bytesData, 0, e.bytesData.Length);
    }
    /// <summary>
    /// QUERYHEFUPKKINGRespond ＝ 26527（VipInfo = 25513 583 合服领取返利排名），请求合服VIP排名（25513+583）
    /// </summary>
    /// <param name="e"></param>
    private void QUERYHEFUPKKINGRespond(MUSocketConnectEventArgs e)
    {
        // Merge ranking replies use HeFuPKKingData rather than JieriCZKingData.
        Server.Data.HeFuPKKingData info = DataHelperEx.BytesToObject<Server.Data.HeFuPKKingData>(e.bytesData, 0, e.bytesData.Length);
    }

    /// <summary>
    /// QUERYHEFUWCKINGRespond ＝ 26531（Cost_VipInfo = 25513 587 合服消费VIP）请求合服玩充VIP排名
    /// </summary>
    /// <param name="e"></param>
    private void QUERYHEFUWCKINGRespond(MUSocketConnectEventArgs e)
    {
        // The same type and unchecked payload read as the merge VIP ranking above.
        Server.Data.HeFuPKKingData info = DataHelperEx.BytesToObject<Server.Data.HeFuPKKingData>(e.bytesData, 0, e.bytesData.Length);
    }    

    /// <summary>
    /// QUERY_REPAYACTIVEINFORespond = 22520
    /// 查询充值回馈活动领取状态
    /// </summary>
    /// <param name="e"></param>
    private void QUERY_REPAYACTIVEINFORespond(MUSocketConnectEventArgs e)
    {
        // Requires exactly three fields.
        if (AssertNetworkException(e.fields.Length == 3, e.fields.Length, (TCPGameServerCmds)e.CmdID) == false)
        {
            return;
        }
        // The waiting indicator is hidden only after the count check, so a reply with the wrong
        // count leaves it showing.
        AldaRix.GameFramework.Logic.Super.HideNetWaiting();
        // activityStatus holds the field count, not a value from the reply. Past the check it is
        // 3, so ids comes from fields[2] and the first branch runs.
        int activityStatus = e.fields.Length;

        int ids = activityStatus != 3 ? Convert.ToInt32(e.fields[3]) : Convert.ToInt32(e.fields[2]);

        if (activityStatus == 3)
        {
            // isInit true marks this as the initial load, and it is forwarded to the windows whose
            // refresh accepts it.
            SetChongZhiHuiKuiUI(e, true); //连续充值
        }
        else if (activityStatus == 4)
        {
        }
    }

    /// <summary>
    /// 设置充值回馈状态。
    /// </summary>
    public void SetChongZhiHuiKuiUI(MUSocketConnectEventArgs e, bool isInit)
    {
        // A null e does nothing. Otherwise fields[2] must be numeric, because Convert.ToInt32
        // throws on any other text.
        if (e != null)
        {
            string idStr = e.fields[2];
            int ids = Convert.ToInt32(idStr);

            // Only the listed window IDs have an effect. ShouChong_new is matched but does
            // nothing, and any other ID leaves all state untouched.
            switch (ids)
            {
                case ((int)FuLiWindowID.ShouChong2):
                    // Stores the same array instance as e.fields, not a copy, so Global.Data sees
                    // the element order the caller left it in.
                    Global.Data.leijiState = e.fields;
                    FuLiGiftShouChongLogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_FuLiGiftShouChong) as FuLiGiftShouChongLogic;

                    if (logic != null && logic.isOpen())
                    {
                        logic.ReSetUIByCommd(e.fields, isInit);
                    }

                    MainUILogic mainUILogic = GameUIFrameLogic.GetInstance().m_MainUILogic;
                    if (mainUILogic != null && mainUILogic.isOpen())
                    {
                        // The main-screen icon is recomputed even when the claim window is closed.
                        bool isCanGet = false;
                        int stateValue = -1;
                        string fStrQianLiBianZhen = e.fields[0];
                        // fields[0] is a comma-separated list of states. The icon lights as soon
                        // as one entry parses to 0 or 1, so "2,1,2" lights it and "2,2" does not.
                        string[] stateArr = fStrQianLiBianZhen.Split(new char[] { ',' });
                        if (stateArr != null)
                        {
                            for (int i = 0; i < stateArr.Length; i++)
                            {
                                // int.TryParse writes 0 when it fails. An entry that is not a
                                // number, such as the empty token in "2,,2", therefore also counts
                                // as 0 and lights the icon.
                                int.TryParse(stateArr[i], out stateValue);
                                if (stateValue >= 0 && stateValue <= 1)
                                {
                                    isCanGet = true;
                                    break;
                                }
                            }
                        }
                        // Always called with the computed flag, which clears the icon when no
                        // entry matched.
                        mainUILogic.SetShouchongIcon(isCanGet);
                    }
                    break;
                case ((int)FuLiWindowID.ShouChong_new):
                    break;
                case ((int)FuLiWindowID.ChongZhi):
                    // For this ID the array is kept in firstState instead of leijiState, and the
                    // window is refreshed through ReSetFistUIByCommd.
                    Global.Data.firstState = e.fields;
                    FuLiGiftShouChongLogic fuLiLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_FuLiGiftShouChong) as FuLiGiftShouChongLogic;

                    if (fuLiLogic != null && fuLiLogic.isOpen())
                    {
                        fuLiLogic.ReSetFistUIByCommd(e.fields);
                    }

                    break;
                case ((int)FuLiWindowID.Chong):
                    {
                        FuLiGiftChongZhiLogic logic3 = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_FuLiGiftChongZhi) as FuLiGiftChongZhiLogic;
                        if (logic3 != null && logic3.isOpen())
                        {
                            // The recharge window receives the caller's isInit flag along with the
                            // fields.
                            logic3.ReSetUIByCommd(e.fields, isInit);
                        }
                        break;
                    }
                case ((int)FuLiWindowID.TeHui):
                    {
                        FuLiGiftTeHuiLogic teHuiLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_FuLiGiftTeHui) as FuLiGiftTeHuiLogic;
                        if (teHuiLogic != null && teHuiLogic.isOpen())
                        {
                            // The discount window takes the fields through InitChongzhiFanliData
                            // and is given no isInit flag.
                            teHuiLogic.InitChongzhiFanliData(e.fields);
                        }
                        break;
                    }
            }
        }
    }

    /// <summary>
    /// GET_REPAYACTIVEAWARDRespond = 22521
    /// 领取充值回馈活动奖励
    /// </summary>
    /// <param name="e"></param>
    private void GET_REPAYACTIVEAWARDRespond(MUSocketConnectEventArgs e)
    {
        // Requires at least three fields, because the reorder below moves index 2.
        if (AssertNetworkException((e.fields.Length >= 3), e.fields.Length, (TCPGameServerCmds)e.CmdID) == false)
        {
            return;
        }

        if (e == null)
        {
            return;
        }
        // vit and ID are read before the reorder, so they come from the server's order: the result
        // code at index 0 and the window ID at index 1.
        int vit = Convert.ToInt32(e.fields[0]);
        int ID = Convert.ToInt32(e.fields[1]);
        if (e.fields.Length >= 3)
        {
            // Rotates the first three fields right by one, turning [a,b,c] into [c,a,b]. For
            // example, ["0","7","x"] becomes ["x","0","7"], so index 2 holds window ID 7 where
            // SetChongZhiHuiKuiUI expects it. Fields beyond index 2 stay in place.
            string temp = e.fields[0];
            e.fields[0] = e.fields[2];
            string temp2 = e.fields[1];
            e.fields[1] = temp;
            e.fields[2] = temp2;
        }

        // After the rotation this equals ID read above.
        int ids = Convert.ToInt32(e.fields[2]);
        if (ids == (int)FuLiWindowID.TeHui)
        {
            FuLiGiftTeHuiLogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_FuLiGiftTeHui) as FuLiGiftTeHuiLogic;
            if (logic != null && logic.isOpen())
            {
                // The discount window is unlocked for any result code, before success is checked.
                logic.isLock = false;
            }            
        }
        // Only result 0 refreshes the windows; the rotated array goes in with isInit false.
        if (vit == 0)
        {
            //这里需要重置玩家的相关活动信息
            //挪到了以下方法中
            SetChongZhiHuiKuiUI(e, false);
        }
        else
        {
            // Any nonzero code is mapped through GetErrMsg. GetErrMsg returns an empty string for
            // positive codes.
            string tip = GetErrMsg(vit);
            AldaRix.GameFramework.Logic.Super.HintMainText(Server.Tools.StringUtil.substitute(Global.GetLang(tip)), 0, MainHintLogic.HintIconType.Goods, -1, -1);
        }
    }

    /// <summary>
    /// Maps a negative result code to localized text through a fixed switch. Non-negative codes
    /// produce no message.
    /// </summary>
    public string GetErrMsg(int errCode)
    {
        string errMsg = string.Empty;
        if (errCode < 0)
        {
            switch (errCode)
            {
                case -100:
                    errMsg = TMLocalization.Get("STR_HEFUHUODONGSHUJU265");
                    break;
                case -60:
                    errMsg = TMLocalization.Get("STR_HUODONGCANSHUCUOWU266");
                    break;
                case -1:
                    errMsg = TMLocalization.Get("STR_HUODONGBUCUNZAI2873");
                    break;
                case -5:
                    errMsg = TMLocalization.Get("STR_MEIRICHONGZHIHAOLI2874");
                    break;
                case -10:
                    errMsg = TMLocalization.Get("STR_TASK_DAILYTASK_ALREAD_GET");
                    break;
                case -20:
                    errMsg = TMLocalization.Get("STR_BEIBAOKONGJIANBUZU2613");
                    break;
                case -30:
                    errMsg = TMLocalization.Get("STR_TIAOJIANBUMANZU2876");
                    break;
                case -40:
                    errMsg = TMLocalization.Get("STR_BUZAILINGQUSHIJIAN2877");
                    break;
                case -50:
                    errMsg = TMLocalization.Get("STR_BUZAIPEIZHIDELING2878");
                    break;
                default:
                    // An unlisted negative code, for example -7, yields the generic text with the
                    // code formatted into it.
                    errMsg = string.Format(TMLocalization.Get("STR_QITACUOWUCUOWU4147"), errCode);
                    break;
            }
        }
        // Codes of zero and above skip the switch and return string.Empty.
        return errMsg;
    }

    /// <summary>
    /// UPDATEEVERYDAYONLINEAWARDGIFTINFORespond = 20690
    /// 更新每日在线奖励的状态
    /// </summary>
    /// <param name="e"></param>
    private void UPDATEEVERYDAYONLINEAWARDGIFTINFORespond(MUSocketConnectEventArgs e)
    {
        // There is no field-count check, and indices 1 to 3 are read, so a reply with fewer than
        // four fields throws IndexOutOfRangeException. The clock base below is Time.time in
        // milliseconds rounded up, for example 12.3456 s becomes 12346.
        AldaRix.GameFramework.Logic.Super.HideNetWaiting();
        //将当前玩家在线时间设置为服务器的玩家在线时间，进行显示用              
        Global.Data.roleData.DayOnlineSecond = Convert.ToInt32(e.fields[1]);

        //将整个进程的计时器归0
        Global.g_nLoginTime2 = Mathf.CeilToInt(Time.time * 1000);

        // fields[2] is the current award step; it is written to the same field as in the claim
        // reply below.
        Global.Data.MyHuoDongData.EveryDayOnLineAwardStep = Convert.ToInt32(e.fields[2]);
        // The goods ID is kept as the raw string.
        Global.Data.MyHuoDongData.EveryDayOnLineAwardGoodsID = e.fields[3];

        // The online window re-reads its draw count only if it is open.
        FuLiPartOnlineLogic logicInfo = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_FuLiZaiXian ) as FuLiPartOnlineLogic;
        if (logicInfo != null && logicInfo.isOpen())
        {
            logicInfo.GetMeiRiZaiXianChouJiangNum();
        }
    }

    /// <summary>
    /// GETEVERYDAYONLINEAWARDGIFTRespond = 20691
    /// 领取每天在线奖励
    /// </summary>
    /// <param name="e"></param>
    private void GETEVERYDAYONLINEAWARDGIFTRespond(MUSocketConnectEventArgs e)
    {
        // The indicator is hidden before any check, so it clears even when the reply is null or
        // short.
        AldaRix.GameFramework.Logic.Super.HideNetWaiting();
        if (e.fields == null)
        {
            return;
        }
        // fields[4] is read below, so at least five fields are needed. Four or fewer leave all
        // state unchanged.
        if (e.fields.Length <= 4)
        {
            return;
        }
        Global.Data.MyHuoDongData.EveryDayOnLineAwardStep = Convert.ToInt32(e.fields[2]);

        //被抽取的BUF
        int mChouJiangBufID = Convert.ToInt32(e.fields[3]);
        // Only values greater than 1 reset the clock base and store fields[3] itself as
        // DayOnlineSecond. Values of 0 or 1 leave both as they were.
        if (1 < mChouJiangBufID)//有BUF被抽取，将BUF设置为服务器上的时间
        {
            Global.g_nLoginTime2 = Mathf.CeilToInt(Time.time * 1000);

            //将当前玩家在线时间设置为服务器的玩家在线时间，进行显示用
            Global.Data.roleData.DayOnlineSecond = mChouJiangBufID;
        }


        // fields[1] is the draw result code that selects the branch below.
        int mChouJiangState = Convert.ToInt32(e.fields[1]);
        // -1 shows the first hint only when fields[4] is 0 or less. A -1 with a positive fields[4]
        // falls through to the else branch, as does any value other than -2 and -3.
        if (mChouJiangState == -1 && 0 >= (Convert.ToInt32(e.fields[4])))
        {
            AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_JINRIJIANGLIYIJING4148"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
        }
        else if (mChouJiangState == -2)
        {
            // -2 is only logged; no hint is shown to the player.
            MUDebug.Log("配置文件错误");
        }
        else if (mChouJiangState == -3)
        {
            AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_HUANMEIDAOLINGQUXIA4149"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
        }
        else
        {
            FuLiPartOnlineLogic logicInfo = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_FuLiZaiXian) as FuLiPartOnlineLogic;
            if (logicInfo != null && logicInfo.isOpen())
            {
                // The whole event argument is handed to the window, which reads the fields itself.
                logicInfo.MeiZiZaiXianChouJiangWuPin(e);
            }
        }
    }


    /// <summary>
    /// 激活下一个元素等级
    /// ACTIVATNEXTLEVELRONGYURespond = 215902
    /// </summary>
    /// <param name="e"></param>
    private void ACTIVATNEXTLEVELRONGYURespond(MUSocketConnectEventArgs e)
    {
        // Four fields are required: the error code, then the current level, the current experience
        // and the team value.
        if (AssertNetworkException(e.fields.Length == 4, e.fields.Length, (TCPGameServerCmds)e.CmdID) == false)
        {
            return;
        }
        //检验Respond是否成功，错误代码： 
        //0--成功； 1 --资源不足； 2  ---战队等级不足；3--神职等级已满；-1 --系统错误


        int Error = Convert.ToInt32(e.fields[0]);
        // These three values are read only after fields[0] has been converted; error codes follow
        // the list above.
        int ShenzhiCurrentLevel = Convert.ToInt32(e.fields[1]);
        int ShenzhiCurrentExp = Convert.ToInt32(e.fields[2]);
        int TeamModelValue = Convert.ToInt32(e.fields[3]);

    }
    /// <summary>
    /// 选择BUFFER
    /// ACTIVATRONGYUBUFFERRespond = 21591
    /// </summary>
    /// <param name="e"></param>
    private void ACTIVATRONGYUBUFFERRespond(MUSocketConnectEventArgs e)
    {
        //检验Respond是否成功，错误代码： 
        //0--成功； 1--系统错误
        if (AssertNetworkException(e.fields.Length == 2, e.fields.Length, (TCPGameServerCmds)e.CmdID) == false)
        {
            // A reply with other than two fields stops here.
            return;
        }

        // fields[0] is the error code and fields[1] the chosen ID.
        int Error = Convert.ToInt32(e.fields[0]);
        int ID = Convert.ToInt32(e.fields[1]);
    }


    #region 投保
    /// <summary>
    /// 发起投保
    /// </summary>
    private void Toubao_Response(MUSocketConnectEventArgs e)
    {
        // At least one field is needed, because only fields[0] is read.
        if (this.AssertNetworkException(e.fields.Length >= 1, e.fields.Length, (TCPGameServerCmds)e.CmdID) == false)
        {
            return;
        }

        // Hidden after the count check, so a reply with no fields keeps the indicator visible.
        AldaRix.GameFramework.Logic.Super.HideNetWaiting();

        // The code is cast to EquipInsureErrorCode. Success and any value outside the listed cases
        // show no hint.
        switch ((EquipInsureErrorCode)Global.SafeConvertToInt32(e.fields[0]))
        {
            case EquipInsureErrorCode.Error:
                AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_CHUXIANYICHANG4150"));
                break;
            case EquipInsureErrorCode.Success:
                break;
            case EquipInsureErrorCode.ExceedMaxCount:
                AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_TOUBAOCISHUJIANGCHAO4151"));
                break;
            case EquipInsureErrorCode.GoodsNone:
                AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_WUPINBUCUNZAI4152"));
                break;
            case EquipInsureErrorCode.MaxCount:
                AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_YIDATOUBAOCISHU4153"));
                break;
            case EquipInsureErrorCode.NotInsure:
                AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_BUKETOUBAO4154"));
                break;
            case EquipInsureErrorCode.YuanBaoNotEnough:
                AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_ZUANSHIBUZUWUFA4155"));
                break;
        }
    }
    #endregion


    #region 好友模块

    /// <summary>
    /// 心情设置
    /// </summary>
    private void FriendsMood_Response(MUSocketConnectEventArgs e)
    {
        // Requires exactly two fields: the result code and the new mood text.
        if (this.AssertNetworkException(e.fields.Length == 2, e.fields.Length, (TCPGameServerCmds)e.CmdID) == false)
        {
            return;
        }

        int retCode = Global.SafeConvertToInt32(e.fields[0]);
        string fStrnContent = string.Empty;
        // Only Success stores fields[1] as the player's mood and shows a confirmation. NotenoughZS
        // and Fail return without any message.
        switch (retCode)
        {
            case (int)STBillBoard.NotenoughZS://钻石不足
                break;
            case (int)STBillBoard.Success://成功
                {
                    fStrnContent = e.fields[1];
                    Global.Data.roleData.strFeeling = fStrnContent;
                    AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_XINQINGSHEZHICHENGGONG4156"));
                }
                break;
            case (int)STBillBoard.Fail://失败
                break;
        }
    }
    #endregion

    /// <summary>
    /// 圣物升级
    /// </summary>
    /// <param name="e"></param>
    [Obsolete("删除圣物代码")]
    private void ShengWu_LevelUp(MUSocketConnectEventArgs e)
    {
    }
}
