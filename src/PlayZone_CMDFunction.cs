/*
 * Network response handlers for the partial PlayZone class that turn server replies into client
 * state and UI feedback. Each handler takes a MUSocketConnectEventArgs and reads either its string
 * fields or its bytesData, which DataHelperEx deserializes into a data object. It writes the
 * result into shared client state such as Global.Data, its roleData, or GoodsData entries found
 * through GoodsManager. It then notifies a window from GameUIFrameLogic, usually only when that
 * window exists and is open, or shows a localized hint through Super. Many handlers first check
 * the field count with AssertNetworkException and return untouched when the check fails.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Server.Data;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.GameCore;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using TMAudio;
using TMLocalizationInternal = TMLocalization;
public partial class PlayZone : BasePlayZone, AldaRix.GameFramework.Logic.ISystemHelpPart
{
    /// <summary>
    /// 融炼
    /// </summary>
    /// <param name="e"></param>
    void CMDRongLianResponse(MUSocketConnectEventArgs e)
    {
        // Field 0 is the result code; only 1 is handled here, so any other value leaves both items
        // unchanged and shows nothing.
        int result = Convert.ToInt32(e.fields[0]);
        if (result == 1)
        {
            //融炼成功
            Super.HintMainText(TMLocalization.Get("STR_ZHUANGBEIJICHENGCHENGGONG4664"));
            //新道具数据
            long newItemDBID = long.Parse(e.fields[1]);
            //消耗道具数据
            long oldItemDBID = long.Parse(e.fields[2]);

            // Fields 3-6 carry the refining level and value for the new item, then for the
            // consumed item, so a reply like "1|A|B|5|120|0|0" gives item A level 5 and value 120
            // and resets item B to 0/0.
            int newRongLiangLevel = int.Parse(e.fields[3]);
            int newRongLiangValue = int.Parse(e.fields[4]);
            int oldRongLiangLevel = int.Parse(e.fields[5]);
            int oldRongLiangValue = int.Parse(e.fields[6]);

            //更新两个道具数据
            GoodsData newItemData = GoodsManager.GetGoodsDataByDbID(newItemDBID);
            // Both items must still be known to GoodsManager, because their fields are written
            // straight away with no null check.
            GoodsData oldItemData = GoodsManager.GetGoodsDataByDbID(oldItemDBID);

            // The server's values replace the local ones outright instead of being added to them,
            // so a repeated reply is harmless.
            newItemData.RongLianLevel = newRongLiangLevel;
            newItemData.RongLianValue = newRongLiangValue;
            oldItemData.RongLianLevel = oldRongLiangLevel;
            oldItemData.RongLianValue = oldRongLiangValue;
        }
    }
    /// <summary>
    /// 符魔
    /// </summary>
    /// <param name="e"></param>
    void CMDFuMoResponse(MUSocketConnectEventArgs e)
    {
        // Unlike the refining reply, success here is 0, and the error codes -1, -2 and -3 map to
        // different hints.
        int result = Convert.ToInt32(e.fields[0]);
        if (result == 0)
        {
            // The window is looked up before the item is changed, but it is only refreshed after
            // the GoodsData fields below are written, so HandleFumo reads the new enchant values.
            EquipFuMoLogic tmp = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_FuMO) as EquipFuMoLogic;
            // Fields 1-5 are item database id, enchant type, type id, a double value and the
            // enchant goods id, in that order.
            long dbID = long.Parse(e.fields[1]);
            int resultType = int.Parse(e.fields[2]);
            int resultTypeID = int.Parse(e.fields[3]);
            double resultTypeValue = double.Parse(e.fields[4]);
            int fuMoGoodsID = int.Parse(e.fields[5]);
            GoodsData goodsData = GoodsManager.GetGoodsDataByDbID(dbID);
            goodsData.FuMoType = resultType;
            goodsData.FuMoTypeID = resultTypeID;
            goodsData.FuMoTypeValue = resultTypeValue;
            goodsData.FuMoGoodsID = fuMoGoodsID;
            // If the enchant window is closed or not created, the item data is still updated and
            // no hint is shown.
            if (tmp != null && tmp.isOpen())
            {
                tmp.HandleFumo();
            }            

        }
        else if (result == -1)
        {
            Super.HintMainText(TMLocalization.Get("STR_WEIZHICUOWU2481"));
        }
        else if(result == -2)
        {
            Super.HintMainText(TMLocalization.Get("STR_RONGLIANDENGJIMEIYOU4665"));
        }
        else if (result == -3)
        {
            Super.HintMainText(TMLocalization.Get("STR_SHUJUKUCUOWU4381"));
        }
    }

    /// <summary>
    /// 冒泡说话
    /// </summary>
    /// <param name="e"></param>
    void CMDNOTIFYTALKBUBBINGRespond(MUSocketConnectEventArgs e)
    {
        // Exactly two fields are expected: the speaking sprite's id and the talk entry id.
        if (!AssertNetworkException(e.fields.Length == 2, e.fields.Length, (TCPGameServerCmds)(e.CmdID))) return;
        int spriteID = int.Parse(e.fields[0]);
        int talkID = int.Parse(e.fields[1]);
        GSprite sprite = ObjectsManager.FindSprite(spriteID);
        // A bubble is created only for a sprite that is currently present and alive, so lines for
        // dead or unloaded sprites are dropped quietly.
        if (sprite != null && sprite.VLife > 0)
        {
            MaoPaoManager.Instance.CreateMaoPao(talkID, sprite);
        }
    }

    /// <summary>
    /// 拆解
    /// </summary>
    /// <param name="e"></param>
    void CMDCHAIJIEResponse(MUSocketConnectEventArgs e)
    {
        // Exactly one field, the result code, is expected. Codes 0 and any value outside -1 to -3
        // produce no hint.
        if (!AssertNetworkException(e.fields.Length == 1, e.fields.Length, (TCPGameServerCmds)(e.CmdID))) return;
        int result = Convert.ToInt32(e.fields[0]);
        if (result == 0)
        {
        }
        else if (result == -1)
        {
            Super.HintMainText(TMLocalization.Get("STR_WEIZHICUOWU2481"));
        }
        else if (result == -2)
        {
            Super.HintMainText(TMLocalization.Get("STR_RONGLIANDENGJIMEIYOU4665"));
        }
        else if (result == -3)
        {
            Super.HintMainText(TMLocalization.Get("STR_SHUJUKUCUOWU4381"));
        }
    }

    /// <summary>
    /// 宠物突破
    /// </summary>
    /// <param name="e"></param>
    void CMDPETTUPOResponse(MUSocketConnectEventArgs e)
    {
        // The optional second field is read into resultType when present and stays -1 otherwise.
        int result = Convert.ToInt32(e.fields[0]);
        int resultType = -1;
        if (e.fields.Length > 1)
            resultType = Convert.ToInt32(e.fields[1]);
        // Only 1 (success tip) and -6 (a localized hint) give feedback; -8, -5, -1 and any other
        // code end silently.
        switch (result)
        {
            case 1:
                {
                    ActivityTipManager.PetLevelUpTip();
                }
                break;

            case -8:
            case -5:
            case -1:
                break;
            case -6:
                {
                    Super.HintMainText(TMLocalization.Get("STR_DAOJUBUZU4483"));
                }
                break;
        }
    }

    /// <summary>
    /// 王冠提升
    /// </summary>
    /// <param name="e"></param>
    void ReputationCrownFlushResponse(MUSocketConnectEventArgs e)
    {
        // At least two fields are required; field 1 is the absolute crown level that replaces the
        // stored one.
        if (e.fields == null || e.fields.Length < 2)
        {
            return;
        }

        string roleName = e.fields[0];
        int reputationCrownLevel = Convert.ToInt32(e.fields[1]);

        Global.Data.roleData.ReputationCrownLevel = reputationCrownLevel;
    }

    /// <summary>
    /// 王冠升级，返回resultCode决定是否可升级
    /// </summary>
    /// <param name="e"></param>
    void ReputationCrownUpgradeResponse(MUSocketConnectEventArgs e)
    {
        // The single result code is cast straight to the window's ReputationCrownResultCode enum,
        // so a code outside the enum matches no case and is ignored.
        if (e.fields == null || e.fields.Length < 1)
        {
            return;
        }

        int resultCode = Convert.ToInt32(e.fields[0]);

        WangGuanUILogic.ReputationCrownResultCode reputationCrownResultCode = (WangGuanUILogic.ReputationCrownResultCode)resultCode;

        switch(reputationCrownResultCode)
        {
            case WangGuanUILogic.ReputationCrownResultCode.RCRC_SUCCESS:

                // The stored level is raised by one locally rather than read from the reply, so a
                // lost or duplicated reply puts it out of step until a flush reply sets the
                // absolute level again.
                Global.Data.roleData.ReputationCrownLevel++;

                // The crown window is refreshed only after the level is raised, so
                // OnCrownUpgradeResponse sees the new level.
                WangGuanUILogic wangguan = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_WangGuan) as WangGuanUILogic;

                if (wangguan != null && wangguan.isOpen())
                {
                    wangguan.OnCrownUpgradeResponse();
                }

                break;
            case WangGuanUILogic.ReputationCrownResultCode.RCRC_LACK:
                //声望不足

                Super.HintMainText(TMLocalization.Get("STR_SHENGWANGBUZUSHENGJI4666"));
                break;
            case WangGuanUILogic.ReputationCrownResultCode.RCRC_LEVEL_LIMIT_MAX:
                //当前王冠已经提升致最高级
                Super.HintMainText(TMLocalization.Get("STR_WANGGUANYIJINGTISHENG4667"));
                break;
            // Invalid data is acknowledged without a hint.
            case WangGuanUILogic.ReputationCrownResultCode.RCRC_DATA_INVALID:
                //数据异常
                break;
        }
    }

    /// <summary>
    /// Boss说话
    /// </summary>
    /// <param name="e"></param>
    void MONSTERTALKRespond(MUSocketConnectEventArgs e)
    {
        // Both fields must be present and parse as integers; any other field count drops the
        // message.
        if (e.fields != null && e.fields.Length == 2)
        {
            BossSayUILogic.BossSay(int.Parse(e.fields[0]), int.Parse(e.fields[1]));
        }
    }

    /// <summary>
    /// 战斗中无法进入副本
    /// </summary>
    void InFightCantGoActivity(MUSocketConnectEventArgs e)
    {
        // No fields are read. The network waiting indicator is hidden after the hint so the
        // pending request does not block the UI.
        Super.HintMainText(TMLocalization.Get("STR_DANGQIANZAIZHANDOUZHONG4668"));

        Super.HideNetWaiting();
    }

    /// <summary>
    /// 世界地图线路信息
    /// </summary>
    /// <param name="e"></param>
    void MapLineDataRespond(MUSocketConnectEventArgs e)
    {
        // The whole byte payload is deserialized into a ParallelInfo object; the line list is
        // shown only while the main UI is open, otherwise it is dropped.
        ParallelInfo tmp = DataHelperEx.BytesToObject<ParallelInfo>(e.bytesData, 0, e.bytesData.Length);

        if (tmp != null)
        {
            MainUILogic mainUI = GameUIFrameLogic.GetInstance().m_MainUILogic;

            if (mainUI != null && mainUI.isOpen())
            {
                mainUI.ShowMapLineInfo(tmp);
            }
        }
    }

    /// <summary>
    /// 购买VIP礼包状态返回
    /// </summary>
    /// <param name="e"></param>
    void CMD_SPR_VIP_BUYAWARDRespond(MUSocketConnectEventArgs e)
    {
        // Field 0 is the result and field 1 the gift level passed to the recharge window on
        // success.
        if (!AssertNetworkException(e.fields.Length == 2, e.fields.Length, (TCPGameServerCmds)(e.CmdID))) return;
        int resultType = Convert.ToInt32(e.fields[0]);
        int level = Convert.ToInt32(e.fields[1]);
        
        ChongZhiUILogic uiInstance = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ChongZhi) as ChongZhiUILogic;


        // A success only refreshes the recharge window when it is open; the purchase itself is not
        // written to client state here.
        if (resultType == 0)
        {

            if (uiInstance != null && uiInstance.isOpen())
            {
                uiInstance.HandleBought(level);
            }

        }

        else if (resultType == -2)
        {

            Super.HintMainText(TMLocalization.Get("STR_DANGQIANDENGJILIBAO4669"));

        }
        else if (resultType == -3)
        {

            Super.HintMainText(TMLocalization.Get("STR_PEIZHICUOWU4388"));

        }

        else if (resultType == -4)
        {

            Super.HintMainText(TMLocalization.Get("STR_GUIZUDENGJIBUGOU4670"));

        }

        else if (resultType == -5)
        {
            Super.HintMainText(TMLocalization.Get("STR_BEIBAOYIMANQINGQING4671"));
        }
        else if (resultType == -6)
        {
            Super.HintMainText(TMLocalization.Get("STR_ZUANSHIBUZU2988"));
        }
        else if (resultType == -8)
        {
            // Code -8 uses a modal box with a single confirm button instead of the floating hint
            // that the other codes use.
            MsgBoxUILogic.MsgBoxStyle msgBoxStyle = new MsgBoxUILogic.MsgBoxStyle();
            msgBoxStyle.BtnType = MsgBoxUILogic.MsgBoxBtnType.YesOnly;
            DalbeNo.MessageBox(TMLocalization.Get("STR_DENGLUSHIXIAOZUANSHI4092"), null, null, msgBoxStyle, String.Empty, String.Empty, true);
        }
   
    }
    
    /// <summary>
    /// 同步战报订单号
    /// </summary>
    /// <param name="e"></param>
    void COPYBATTLEID(MUSocketConnectEventArgs e)
    {
        // The fight id is stored first, because the log started right after it runs under this id.
        if (!AssertNetworkException(e.fields.Length == 1, e.fields.Length, (TCPGameServerCmds)(e.CmdID))) return;
        string fightID = e.fields[0];
        if (Global.Data != null)
        {
            Global.Data.CopyFightID = fightID;
            GameSecRoundEndFlowLogHpMp.StartLog(true);
        }
    }

    /// <summary>
    /// 从安全SDK中拿到的交易完成信息
    /// </summary>
    /// <param name="e"></param>
    void TRADECOMPLETESYNINFO(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length == 1, e.fields.Length, (TCPGameServerCmds)(e.CmdID))) return;
        string tradeInfo = e.fields[0];
        // The trade info is a '|'-separated string that must split into exactly five parts: trade
        // id, seller id, seller IP, seller job id and completion time. Any other count logs
        // nothing.
        string[] TradeInfoFields = tradeInfo.Split('|');
        if (TradeInfoFields.Length == 5)
        {
            //交易或拍卖：完成拍卖流程
            SafeTool.SetEvent(9, "string|DealAuctionID", TradeInfoFields[0]);//DealAuctionID:交易拍卖流水ID
            SafeTool.SetEvent(9, "string|SellerOpenID", TradeInfoFields[1]);//SellerOpenID:卖家OpenID
            SafeTool.SetEvent(9, "string|SellerUserIP", TradeInfoFields[2]);//SellerUserIP:卖家IP
            SafeTool.SetEvent(9, "int|SellerRoleJobID", TradeInfoFields[3]);//SellerRoleJobID:卖家职业ID

            // The time field is read as DateTime ticks. If it fails to parse, the ticks stay 0 and
            // the logged time becomes "0001-01-01 00:00:00".
            long longtradTime = 0;
            long.TryParse(TradeInfoFields[4], out longtradTime);
            DateTime dtsetTime = new DateTime(longtradTime);
            string setTimeToStr = dtsetTime.ToString("yyyy-MM-dd HH:mm:ss");//时间格式：2008-08-08 12:08:08
            SafeTool.SetEvent(9, "datetime|dtEventTime", setTimeToStr);//dtEventTime:交易完成时间

            // The same five values are written under event slot 9 and then slot 11, and each
            // slot's serialized string is sent through its own log call.
            GameInstance.Game.SpriteCopyBattleEndLog(SafeLogNetType.AuctionEndFlow, SafeTool.ToString(9));

            SafeTool.SetEvent(11, "string|DealAuctionID", TradeInfoFields[0]);//DealAuctionID:交易拍卖流水ID
            SafeTool.SetEvent(11, "string|SellerOpenID", TradeInfoFields[1]);//SellerOpenID:卖家OpenID
            SafeTool.SetEvent(11, "string|SellerUserIP", TradeInfoFields[2]);//SellerUserIP:卖家IP
            SafeTool.SetEvent(11, "int|SellerRoleJobID", TradeInfoFields[3]);//SellerRoleJobID:卖家职业ID
            SafeTool.SetEvent(11, "datetime|dtEventTime", setTimeToStr);//dtEventTime:交易完成时间

            GameInstance.Game.SpriteCopyBattleEndLog(SafeLogNetType.AuctionEndFlow, SafeTool.ToString(11));
        }
        TradeInfoFields = null;
    }

    #region -----------------冥想----------------

    void STARTMEDITATERespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length == 2, e.fields.Length, (TCPGameServerCmds)(e.CmdID))) return;

        // The state is applied only when field 0 matches the local role id; meditation replies for
        // other roles are ignored.
        int roleID = Convert.ToInt32(e.fields[0]);
        int meditateState = Convert.ToInt32(e.fields[1]);

        if(Global.Data != null && Global.Data.roleData != null)
        {
            if(Global.Data.roleData.RoleID == roleID)
            {
                Global.Data.MeditateState = meditateState;

                // A state of 0 or below means not meditating: a hint is shown and the reward bar
                // window is closed.
                if(meditateState <= 0)//未冥想状态下，提示并关闭奖励条
                {
                    Super.HintMainText(TMLocalization.Get("STR_MINGXIANGZHUANGTAIBEIZHONG4672"));

                    DalbeNo.UI(E_UIWindows_Type.E_UIWindows_MingXiangAwardBar, false, false, true, true);
                }
                else
                {
                    // When meditating, an existing bar is refreshed with the stored second counts;
                    // otherwise the bar window is opened.
                    if (MingXiangAwardBarUILogic.Instance != null)
                    {
                        MingXiangAwardBarUILogic.Instance.SetAwardInfo(Global.Data.MeditateSecs1, Global.Data.MeditateSecs2);
                    }
                    else
                    {
                        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_MingXiangAwardBar, true, false, true, true);
                    }
                }
            }
        }
    }

    #endregion

    #region 击杀世界BOSS相关
    /// <summary>
    /// 击杀世界BOSS----击杀世界BOSS的职业类型
    /// </summary>
    /// <param name="e"></param>
    void CMD_SPR_SYNC_BOSS_FIRST_ATTACKER_TYPE_Respond(MUSocketConnectEventArgs e)
    {
        // Field 0 is the role id and field 1 the job type that the boss ownership is recorded
        // under.
        if (!AssertNetworkException(e.fields.Length == 2, e.fields.Length, (TCPGameServerCmds)(e.CmdID))) return;

        int roleID = Convert.ToInt32(e.fields[0]);
        int firstAttackType = Convert.ToInt32(e.fields[1]);

        //自己的归属BOSS的职业类型处理
        if (roleID == Global.Data.RoleID)
        {
            // For the local player both the role data and the leader sprite are updated, and the
            // sprite only when one exists in the scene.
            Global.Data.roleData.FirstAttackerType = firstAttackType;
            if (scene.Leader != null)
            {
                scene.Leader.RoleBossBelongState = firstAttackType;
            }
        }
        else
        {
            //其他玩家
            RoleData otherRole = null;
            // Other players are updated only when their RoleData is already in OtherRoles; a
            // sprite lookup by the same id then updates its display state if the sprite is loaded.
            if (Global.Data.OtherRoles.TryGetValue(roleID, out otherRole))
            {
                otherRole.FirstAttackerType = firstAttackType;
                OtherRoleSprite sprite = ObjectsManager.FindSprite(roleID) as OtherRoleSprite;
                if (sprite != null)
                {
                    sprite.RoleBossBelongState = firstAttackType;
                }
            }
        }
    }
    #endregion
    #region 腾讯MSDK相关

    void CMD_SPR_TENCENT_PAY_OPENSTATUS_respond(MUSocketConnectEventArgs e)
    {
        MUDebug.Log("CMD_SPR_TENCENT_PAY_OPENSTATUS_respond");
        if (!AssertNetworkException(e.fields.Length == 2, e.fields.Length, (TCPGameServerCmds)(e.CmdID))) return;
        // Conversion failures in the two fields are caught and only logged, leaving the pay
        // settings as they were before the failure.
        try
        {
            MUDebug.Log(e.fields[0] + " CMD_SPR_TENCENT_PAY_OPENSTATUS field[1]=" + e.fields[1]);

            int PayOpen = Convert.ToInt32(e.fields[0]);
            int testFlags = Convert.ToInt32(e.fields[1]);

            Msdk.WGPlatformUnity._payOpen = PayOpen;
            // Any nonzero second field selects the test environment. For example, fields "1" and
            // "0" give _payOpen 1 and PayEnv "release".
            Msdk.WGPlatformUnity.PayEnv = testFlags != 0 ? "test" : "release";
            if (!Context.IsHaiwai)
            {
                Msdk.WGPlatformUnity.MsdkInit();
            }
            if (!Context.IsHaiwai)
            {
                // The server id and role id are turned into strings by appending an empty string
                // before they are passed to the plugin.
                MidasMPplugin.GetMpInfo(Global.Data.GameServerID + string.Empty, Global.Data.RoleID + string.Empty, null);
            }
        }
        catch (Exception ex)
        {
            MUDebug.Log(ex.ToString());
        }
    }
    #endregion 腾讯MSDK相关

    #region CMD_PARALLEL_CHANGE_Respond
    void CMD_PARALLEL_CHANGE_Respond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length == 1, e.fields.Length, (TCPGameServerCmds)(e.CmdID))) return;

        int line = Convert.ToInt32(e.fields[0]);
        // A negative line number means the switch failed. Zero or above needs no action here.
        if (line < 0)
        {
            // The hint names the followed teammate only while auto-follow fighting is active with
            // a valid follow target whose team data can be found.
            if (Global.Data.AutoFightData != null 
                && Global.Data.AutoFightData.FollowFighting 
                && Global.Data.AutoFightData.FollowRoleID > 0)
            {
                CopyTeamMemberData data = TeamUIManager.GetCopyMemberTeamData(Global.Data.AutoFightData.FollowRoleID);
                if (data != null)
                {
                    Super.HintMainText(string.Format(TMLocalization.Get("STR_SUOZAIXIANLUBAOMAN4673"), data.RoleName));
                }
            }

            // On failure, auto-follow fighting is always stopped, whether or not the hint was
            // shown.
            Global.Data.GameScene.StopAutoFollowFight();
        }
    }
    #endregion

    #region 宠物是否已达满级
    void CMD_SPR_HAVEALREADY_MAX_LEVEL_respond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length == 2, e.fields.Length, (TCPGameServerCmds)(e.CmdID))) return;

        int roleId      = Convert.ToInt32(e.fields[0]);
        
        // The message is shown only to the role named in field 0; field 1 is formatted as a server
        // info message.
        if (roleId == Global.Data.RoleID)
        {
            string content = Global.FormatServerInfoMsg(e.fields[1]);
            // The callback is created once and reused on later calls; it does nothing when the box
            // is closed.
            if (bhc == null)
            {
                bhc = (obj) =>
                {
                    return;
                };
            }
            DalbeNo.MessageBoxStyle1(content, bhc);
        }        
    }
    #endregion

    void CMD_SPR_FaHongBao_respond(MUSocketConnectEventArgs e)
    {
    }

    #region 附魔石追加
    /// <summary>
    /// 追加
    /// </summary>
    /// <param name="e"></param>
    void CMD_SPR_ZhuangBeiZhuiJia(MUSocketConnectEventArgs e)
    {
        // 隐藏请求等待界面
        Super.HideNetWaiting();

        // 新道具数据
        EquipZhuiJiaGoodsData _EquipZhuiJiaGoodsData = DataHelperEx.BytesToObject<EquipZhuiJiaGoodsData>(e.bytesData, 0, e.bytesData.Length);

        // The window instance is fetched once and used both to decide whether the local item list
        // is replaced and whether the UI is refreshed.
        LianLuZhuiJiaLogic LianLuZhuiJia = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_LianLuZhuiJia) as LianLuZhuiJiaLogic;

        //成功
        switch (_EquipZhuiJiaGoodsData.ResultType)
        {
            case (int)ZhuiJiaResultType.ERZ_SUCCESS:

                #region 成功
                // The role's item list is updated only when the window instance exists, even if it
                // is closed. Every entry with a matching Id is replaced by the server's copy.
                if (LianLuZhuiJia != null)
                {

                    for (int i = 0; i < Global.Data.roleData.GoodsDataList.Count; i++)
                    {
                        if (Global.Data.roleData.GoodsDataList[i].Id == _EquipZhuiJiaGoodsData.goodsData.Id)
                        {
                            Global.Data.roleData.GoodsDataList[i] = _EquipZhuiJiaGoodsData.goodsData;
                        }
                    }
                }

                if (LianLuZhuiJia != null && LianLuZhuiJia.isOpen())
                {
                    //成功特效
                    //显示装备上去属性特效
                    LianLuZhuiJia.m_ZhuiJia_effect.SetActive(false);
                    // The effect object is turned off and then on, so its OnEnable logic runs
                    // again and it replays even if it was already active.
                    LianLuZhuiJia.m_ZhuiJia_effect.SetActive(true);

                    // The name of the currently selected list button decides whether the equipped
                    // or bag list is rebuilt. The refresh flag is set and animation is turned off
                    // before the click handler runs.
                    if (LianLuZhuiJia.NowList.name == "ChuanDaiBtn")
                    {
                        LianLuZhuiJia.isReFresh = true;
                        LianLuZhuiJia.g_PlayAnim = false;
                        LianLuZhuiJia.m_ChuanDaiBtn_Click(LianLuZhuiJia.NowList);
                    }
                    else
                    {
                        LianLuZhuiJia.isReFresh = true;
                        LianLuZhuiJia.g_PlayAnim = false;
                        LianLuZhuiJia.m_BeiBaoBtn_Click(LianLuZhuiJia.NowList);
                    }

                    LianLuZhuiJia.SetLeftData();
                }

                // The mount item list is updated in both success and downgrade cases, whether or
                // not the window exists.
                GoodsManager.UpdateMountUsingGoodsDataList(_EquipZhuiJiaGoodsData.goodsData);

                //播放声音
                TMAudioManager.Instance.PlaySound("HUD_Strengthen_Additional", 1f, 0f, false);

                #endregion
                break;
            //失败
            case (int)ZhuiJiaResultType.ERZ_FAILURE:

                #region 失败
                // A plain failure only shows a hint; item data is left unchanged.
                string strError = TMLocalization.Get("STR_ZHUIJIASHIBAI4674");

                Super.HintMainText(strError);
                #endregion

                break;
            // A missing role gives no feedback.
            case (int)ZhuiJiaResultType.ERZ_ROLE_NOT_EXIST:
                break;
            case (int)ZhuiJiaResultType.ERZ_COMIT_FAILURE_VALUE_NOT_ENOUGH:
                #region 请先放入装备
                string str1 = TMLocalization.Get("STR_QINGXIANFANGRUZHUANGBEI4675");

                Super.HintMainText(str1);
                #endregion
                break;
            case (int)ZhuiJiaResultType.ERZ_COMIT_FAILURE_ALREADY_FULL_COUNT:
                #region 该道具已满强化次数
                string str3 = TMLocalization.Get("STR_CIZHUANGBEIYIDAZHUI4676");

                Super.HintMainText(str3);
                #endregion
                break;
            case (int)ZhuiJiaResultType.ERZ_COMIT_FAILURE_NOT_SATISFY_SUPERCOUNT:
                #region 该道具不能再追加了
                string str4 = TMLocalization.Get("STR_CIZHUANGBEIBUNENGZHUI4677");

                Super.HintMainText(str4);
                #endregion
                break;
            case (int)ZhuiJiaResultType.ERZ_COMIT_FAILURE_TOOLS_NOGOODS:
                #region 锤子不足
                string str5 = TMLocalization.Get("STR_ZHUIJIACAILIAOBUZU4678");

                Super.HintMainText(str5);
                #endregion
                break;
            case (int)ZhuiJiaResultType.ERZ_COMIT_FAILURE_JINBINOT_ENOUGH:
                #region 金币不足
                // Besides the hint, a guide window for getting gold is opened.
                string str6 = TMLocalization.Get("STR_JINBIBUZU4110");

                Super.HintMainText(str6);
                Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedJinbi);
                #endregion
                break;
            case (int)ZhuiJiaResultType.ERZ_FAILURE_JIANGJI:
                #region 追加失败将级
                // A downgrade on failure changes the item, so the same list replacement and
                // refresh as in success follow, without the effect or the sound.
                string strError1 = TMLocalization.Get("STR_ZHUIJIASHIBAIJIANGJI4679");

                Super.HintMainText(strError1);

                if (LianLuZhuiJia != null)
                {
                    for (int i = 0; i < Global.Data.roleData.GoodsDataList.Count; i++)
                    {
                        if (Global.Data.roleData.GoodsDataList[i].Id == _EquipZhuiJiaGoodsData.goodsData.Id)
                        {
                            Global.Data.roleData.GoodsDataList[i] = _EquipZhuiJiaGoodsData.goodsData;
                        }
                    }
                }

                if (LianLuZhuiJia != null && LianLuZhuiJia.isOpen())
                {                    
                    // In this branch isReFresh and g_PlayAnim are left at their current values
                    // before the click handler is called.
                    if (LianLuZhuiJia.NowList.name == "ChuanDaiBtn")
                    {
                        LianLuZhuiJia.m_ChuanDaiBtn_Click(LianLuZhuiJia.NowList);
                    }
                    else
                    {
                        LianLuZhuiJia.m_BeiBaoBtn_Click(LianLuZhuiJia.NowList);
                    }

                    LianLuZhuiJia.SetLeftData();
                }

                GoodsManager.UpdateMountUsingGoodsDataList(_EquipZhuiJiaGoodsData.goodsData);
                #endregion
                break;

        }
    }

    /// <summary>
    /// 追加消耗值、金币、技巧、锤子
    /// </summary>
    /// <param name="e"></param>
    void ZhuangBeiZhuiJiaReQureNextCMD(MUSocketConnectEventArgs e)
    {
        // The next-level cost data is passed to the window only while it is open; otherwise it is
        // dropped.
        EquipZhuiJiaNextLvProps _EquipZhuiJiaNextLvProps = DataHelperEx.BytesToObject<EquipZhuiJiaNextLvProps>(e.bytesData, 0, e.bytesData.Length);

        LianLuZhuiJiaLogic LianLuZhuiJia = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_LianLuZhuiJia) as LianLuZhuiJiaLogic;

        if (LianLuZhuiJia != null && LianLuZhuiJia.isOpen())
        {
            LianLuZhuiJia.SeverData(_EquipZhuiJiaNextLvProps); 
        }

    }

    #endregion
    #region 洛兰城战
    void CMD_SPR_LUOLANCHENGZHAN_CAMPFLAGS_Respond(MUSocketConnectEventArgs e)
    {
        // The camp flags are written both to role data and to the scene leader so the displayed
        // state matches the stored one.
        int campFlags	= Global.SafeConvertToInt32(e.fields[0]);
        if (Global.Data != null && Global.Data.roleData != null)
        {
            Global.Data.roleData.LuoLanCampFlag = campFlags;
            Global.Data.GameScene.Leader.LuoLanCampFlag = campFlags;
        }
    }

    void CMD_SPR_LUOLANCHENGZHAN_OPENTIPS_Respond(MUSocketConnectEventArgs e)
    {
        // Only a positive tip id shows the prompt; 0 or a negative id does nothing.
        int tipId = int.Parse(e.fields[0]);
        if(tipId > 0)
        {
            MsgBoxUILogic.MsgBoxStyle msgBoxStyle = new MsgBoxUILogic.MsgBoxStyle();

            // The list holding 0 is handed to the message box through showInThisScene, which
            // limits the scenes it appears in.
            msgBoxStyle.showInThisScene = new List<int>();
            msgBoxStyle.showInThisScene.Add(0);

            string tip = TMLocalization.Get("STR_ActivityTips_ChengZhan");

            // The confirm callback is created once and cached. It opens the castle war window
            // unless that window is already open, so repeated prompts do not stack windows.
            if(bhd == null)
            {
                bhd = (GameObject e1) =>
                {
                    TMUIBase castleWarMap = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_CastleWarUI);
                    if (castleWarMap != null && castleWarMap.isOpen())
                    {
                        return;
                    }
                    DalbeNo.UI(E_UIWindows_Type.E_UIWindow_CastleWarUI, true, true, true, true, null);
                    return;
                };
            }
            DalbeNo.MessageBox(tip, bhd, null, msgBoxStyle, TMLocalization.Get("STR_Tips_ChaKan"));
        }
    }

    void CMD_SPR_LUOLANCHENGZHAN_KILLDATA_Reapond(MUSocketConnectEventArgs e)
    {
        // A payload that fails to deserialize returns early, before any window is opened.
        WarBroadcastData tmp = DataHelperEx.BytesToObject<WarBroadcastData>(e.bytesData, 0, e.bytesData.Length);
        if (tmp == null)
            return; 

        Battle_BroadCast_Type type = (Battle_BroadCast_Type)tmp.type;

        var windows = GameUIFrameLogic.GetInstance();
        GodLikeUILogic _GodLikeUILogic = windows.GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_GodLike) as GodLikeUILogic;
        // The broadcast window is opened when it is missing or closed and is then looked up again,
        // because the earlier reference is null or stale; if it still cannot be found, the message
        // is dropped.
        if (_GodLikeUILogic == null || !_GodLikeUILogic.isOpen())
        {
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_GodLike, true, false, true, true);
            _GodLikeUILogic = windows.GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_GodLike) as GodLikeUILogic;
            if(_GodLikeUILogic == null)
                return;
        }
        // Continue-kill, end-of-continue-kill, banner and first-kill broadcasts are each copied
        // into a new GodLikeData, queued and followed by TweenFinish to move the queue forward.
        // The other types leave the window open with nothing queued.
        switch (type)
        {
            case Battle_BroadCast_Type.None:
                break;
            case Battle_BroadCast_Type.Type_ContinueKill:
                var _GodLikeData = new GodLikeData();
                _GodLikeData.Copy(tmp);
                _GodLikeUILogic.dataQueue.Enqueue(_GodLikeData);
                _GodLikeUILogic.TweenFinish();
                break;
            case Battle_BroadCast_Type.Type_EndTargetContinueKill:
                var ShutGodLikeData = new GodLikeData();
                ShutGodLikeData.Copy(tmp);
                _GodLikeUILogic.dataQueue.Enqueue(ShutGodLikeData);
                _GodLikeUILogic.TweenFinish();
                break;
            case Battle_BroadCast_Type.Type_BossBeHert:
                break;
            case Battle_BroadCast_Type.Type_GuangMu:
                var GuangMuData = new GodLikeData();
                GuangMuData.Copy(tmp);
                _GodLikeUILogic.dataQueue.Enqueue(GuangMuData);
                _GodLikeUILogic.TweenFinish();
                break;
            case Battle_BroadCast_Type.Type_ZLMonster:
                break;
            case Battle_BroadCast_Type.Type_FirstKill:
                var firstData = new GodLikeData();
                firstData.Copy(tmp);
                _GodLikeUILogic.dataQueue.Enqueue(firstData);
                _GodLikeUILogic.TweenFinish();
                break;
            default:
                break;
        }
    }
    #endregion

    #region 举报
    void JuBaoRespond(MUSocketConnectEventArgs e)
    {
        // A null event is logged and ignored; field 0 is read with no count check.
        if (e == null)
        {
            MUDebug.LogError("举报消息解析失败");
            return;
        }
        JuBaoUILogic _JuBao = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_JuBaoUI) as JuBaoUILogic;
        // "Success" and "Cooling" are compared exactly; for cooling, field 1 holds an integer
        // passed to the window. Any other status is ignored, and nothing is shown unless the
        // report window is open.
        if (e.fields[0].Equals("Success"))
        {
            if (_JuBao != null && _JuBao.isOpen())
                _JuBao.Success();
        }
        else if (e.fields[0].Equals("Cooling"))
        {
            if (_JuBao != null && _JuBao.isOpen())
                _JuBao.Cooling(int.Parse(e.fields[1]));
        }
    }
    #endregion
}
