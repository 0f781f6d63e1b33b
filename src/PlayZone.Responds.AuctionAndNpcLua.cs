/*
 * Handles server replies for the team auction, H5 activity links, disconnects, anti-addiction
 * notices, admiration, prosperity, a power reward activity, function preview and NPC clicks. Each
 * handler decodes its payload, either from bytesData with DataHelperEx.BytesToObject or from the
 * string fields, and stores any global state in Global.Data or MainUILogic statics. It then pushes
 * the result into the matching window only when that window instance exists and is open, so
 * replies that arrive while a window is closed are dropped. Anti-addiction notices share
 * Global.Data.AntiAddictDataList: CMD_FCM_REMINDED_Respond fills it, ShowAntiAddictData displays
 * its head entry, and ConfimAntiAddict reports that entry back to the server and removes it.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using Server.Data;
using AldaRix.GameEngine;
using UnityEngine;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Logic;

public partial class PlayZone : BasePlayZone, AldaRix.GameFramework.Logic.ISystemHelpPart
{


    /// <summary>
    /// Bid reply: Ret 1 means success and any other value goes through the shared error-hint table.
    /// An open auction window then patches the single returned item, or, when no item came back,
    /// reloads the whole list.
    /// </summary>
    private void CMD_SPR_BANGHUI_PAIMAI_BIDDING_Respond(MUSocketConnectEventArgs e)
    {
        BangHuiPaiMaiBiddingRes op = DataHelperEx.BytesToObject<BangHuiPaiMaiBiddingRes>(e.bytesData, 0, e.bytesData.Length);

        if (op == null)
        {
            MUDebug.LogError("CMD_SPR_BANGHUI_PAIMAI_BIDDING_Respond 参数错误");
            return;
        }

        if (op.Ret == 1)
        {
            Super.HintMainText(TMLocalization.Get("STR_JINGPAICHENGGONG4754"));//竞拍成功
        }
        else
        {
            showBangHuiPaiMainBuyErrorHint((ErrorCode)op.Ret);
        }

        FightTeamAuctionLogic fightTeamAuctionLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_FightTeamAuctionUI) as FightTeamAuctionLogic;
        if (fightTeamAuctionLogic != null && fightTeamAuctionLogic.isOpen())
        {
            if (op.ItemInfo != null)
                fightTeamAuctionLogic.updateRankItemInfor(op.ItemInfo);
            else
            {

                // With no item in the reply, these four codes (table cases 14, 13, 12 and 6) leave
                // the list as it is; every other code asks the server for a fresh list.
                if (op.Ret == -1
                     || op.Ret == -2
                     || op.Ret == -3
                     || op.Ret == -9)
                {
                    return;
                }

                fightTeamAuctionLogic.requestPaimaiInfoList();
            }
        }

    }

    /// <summary>
    /// Buy reply, handled exactly like the bid reply, with a different success text.
    /// </summary>
    private void CMD_SPR_BANGHUI_PAIMAI_BUY_Respond(MUSocketConnectEventArgs e)
    {
        BangHuiPaiMaiBuyRes op = DataHelperEx.BytesToObject<BangHuiPaiMaiBuyRes>(e.bytesData, 0, e.bytesData.Length);

        if (op == null)
        {
            MUDebug.LogError("CMD_SPR_BANGHUI_PAIMAI_BUY_Respond 参数错误");
            return;
        }

        if (op.Ret == 1)
        {
            Super.HintMainText(TMLocalization.Get("STR_GOUMAICHENGGONG4755"));//购买成功
        }
        else
        {
            showBangHuiPaiMainBuyErrorHint((ErrorCode)op.Ret);
        }

        FightTeamAuctionLogic fightTeamAuctionLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_FightTeamAuctionUI) as FightTeamAuctionLogic;
        if (fightTeamAuctionLogic != null && fightTeamAuctionLogic.isOpen())
        {
            if (op.ItemInfo != null)
                fightTeamAuctionLogic.updateRankItemInfor(op.ItemInfo);
            else
            {
                // Same skip rule as the bid reply: for these codes, no list reload is requested
                // when no item is returned.
                if (op.Ret == -1
                    || op.Ret == -2
                    || op.Ret == -3
                    || op.Ret == -9)
                {
                    return;
                }

                fightTeamAuctionLogic.requestPaimaiInfoList();
            }
        }
    }

    /// <summary>
    /// A null payload still reaches the open record window as a null list, so that window must
    /// accept null.
    /// </summary>
    private void CMD_SPR_BANGHUI_PAIMAI_QUERY_RECORD_Respond(MUSocketConnectEventArgs e)
    {
        FightTeamAuctionRecordAllItemInforData data = DataHelperEx.BytesToObject<FightTeamAuctionRecordAllItemInforData>(e.bytesData, 0, e.bytesData.Length);

        FightTeamAuctionRecodLogic fightTeamAuctionRecodLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_FightTeamAuctionRecordUI) as FightTeamAuctionRecodLogic;
        if (fightTeamAuctionRecodLogic != null && fightTeamAuctionRecodLogic.isOpen())
        {
            fightTeamAuctionRecodLogic.setFightTeamAllData(data == null ? null : data.listItemUIInfo);
        }
    }

    /// <summary>
    /// Fills the player's own record list in the same record window, and forwards null when
    /// decoding fails.
    /// </summary>
    private void CMD_SPR_BANGHUI_PAIMAI_QUERY_MY_RECORD_Respond(MUSocketConnectEventArgs e)
    {
        MyAuctionRecordAllItemInforData data = DataHelperEx.BytesToObject<MyAuctionRecordAllItemInforData>(e.bytesData, 0, e.bytesData.Length);

        FightTeamAuctionRecodLogic fightTeamAuctionRecodLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_FightTeamAuctionRecordUI) as FightTeamAuctionRecodLogic;
        if (fightTeamAuctionRecodLogic != null && fightTeamAuctionRecodLogic.isOpen())
        {
            fightTeamAuctionRecodLogic.setMyAllData(data == null ? null : data.listItemUIInfo);
        }
    }

    /// <summary>
    /// A null payload counts as zero money, so the window shows 0 and the tip is switched off.
    /// </summary>
    private void CMD_SPR_BANGHUI_PAIMAI_PUSH_FEN_HONG_MONEY_Respond(MUSocketConnectEventArgs e)
    {
        BangHuiPaiFenHongInfo fenHongInfo = DataHelperEx.BytesToObject<BangHuiPaiFenHongInfo>(e.bytesData, 0, e.bytesData.Length);

        int fenhongmoney = fenHongInfo == null ? 0 : fenHongInfo.fenHongMoney;
        FightTeamAuctionLogic mLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_FightTeamAuctionUI) as FightTeamAuctionLogic;
        if (mLogic != null && mLogic.isOpen())
        {
            mLogic.SetFenHongMoney(fenhongmoney);
        }
        // The tip is updated even when the auction window is closed, and it stays lit only while
        // the amount is above zero.
        ActivityTipManager.SetActivityTipItemActive(22029, fenhongmoney > 0);
    }

    private void CMD_SPR_BANGHUI_PAIMAI_TAKE_FENGHONG_Respond(MUSocketConnectEventArgs e)
    {

    }
   

    /// <summary>
    /// Shifts the code by 15 so that server codes -15 through 1 become cases 0 through 16. For
    /// example, Ret -15 gives case 0 and Ret -1 gives case 14. Codes 0 and 1 show nothing, and any
    /// code outside -15..1 matches no case and is silently ignored.
    /// </summary>
    private void showBangHuiPaiMainBuyErrorHint(ErrorCode Ret)
    {
        switch ((int)Ret + 15)
        {
            //服务器返回的竟拍错误码
            case 0:
                Super.HintMainText(TMLocalization.Get("STR_DENGLUSHIXIAOZUANSHI4092"));//钻石不足
                break;

            case 1:
                Super.HintMainText(TMLocalization.Get("STR_BEIBAOYIMANQINGLI2618"));//背包已满
                break;

            case 2:
                Super.HintMainText(TMLocalization.Get("STR_WUPINYIBEIQITA4765"));//物品竞拍价格已发生变化
                break;

            case 3:
                Super.HintMainText(TMLocalization.Get("STR_JINGJIABUNENGCHAOGUO4764"));//竞拍价不能超过一口价
                break;

            case 4:
                Super.HintMainText(TMLocalization.Get("STR_WUPINXINXIYIFA4763"));//物品信息已失效
                break;

            case 5:
                Super.HintMainText(TMLocalization.Get("STR_WUPINBUZAIPEIZHI4762"));//物品不在配置内
                break;

            case 6:
                Super.HintMainText(TMLocalization.Get("STR_QIANBUGOU4761"));//战盟贡献值不足
                break;

            case 7:
                Super.HintMainText(TMLocalization.Get("STR_WUPINJIAGEYIFA4760"));//物品价格货币类型出错
                break;

            case 8:
                Super.HintMainText(TMLocalization.Get("STR_YIJINGJIAOYIWANCHENG4759"));
                break;

            case 9:
                Super.HintMainText(TMLocalization.Get("STR_ZHUANGTAICUOWU4758"));//状态错误
                break;

            case 10:
                Super.HintMainText(TMLocalization.Get("STR_BUSHISHILUOZHICHENG4757"));//不是拍卖最低价
                break;

            case 11:
                Super.HintMainText(TMLocalization.Get("STR_WUPINBUCUNZAI4152"));//物品不存在
                break;

            case 12:
                Super.HintMainText(TMLocalization.Get("STR_MEIYOUBANGHUI4126"));//没有战盟
                break;

            case 13:
                Super.HintMainText(TMLocalization.Get("STR_JIAOSEBUCUNZAI4756"));//角色不存在
                break;

            case 14:
                Super.HintMainText(TMLocalization.Get("STR_SHIBAI4751"));//失败
                break;

            case 15:
                break;

            case 16:
                break;
        }
    }

    /// <summary>
    /// The reply is read according to MainUILogic.H5YunYinAction, which the caller sets before the
    /// request. 3 opens one linked activity directly, 1 opens the activity window, and any other
    /// value only decides whether the entry icon is visible.
    /// </summary>
    private void CMD_SPR_YUN_YING_ACTIVITY_H5_INFO_Respond(MUSocketConnectEventArgs e)
    {
        YunYingActivityH5Data serverData = DataHelperEx.BytesToObject<YunYingActivityH5Data>(e.bytesData, 0, e.bytesData.Length);
        if (MainUILogic.H5YunYinAction == 3)// Server端直接拉取连接要打开某个活动
        {
            // Only the activity whose ID equals DAO_JU_CHENG_ID is handled in this mode; any other
            // target ID leaves the reply unused.
            long destActivityID = MainUILogic.destH5YunYinActivityID;
            if (destActivityID == YunYingActivityH5UILogic.DAO_JU_CHENG_ID)
            {
                // An empty or missing list hints that the activity is not open and hides the
                // main-UI icon before returning.
                if (serverData == null || serverData.listActivityH5Data == null || serverData.listActivityH5Data.Count <= 0)
                {
                    Super.HintMainText(TMLocalization.Get("STR_HUODONGZANWEIKAIQI4766"));//活动未开启
                    MainUILogic mainUILogic = GameUIFrameLogic.GetInstance().m_MainUILogic;
                    if (mainUILogic != null && mainUILogic.isOpen())
                    {
                        mainUILogic.SetIsShowYunYingActivityH5Icon(false);
                    }
                    return;
                }
                // A target missing from the list yields no URL, so nothing is launched.
                string url = serverData.GetUrlByID(destActivityID);
                if (!string.IsNullOrEmpty(url))
                {
                    PlatSDKMgr.LaunchH5Pay(url);
                }
            }
        }
        else if (MainUILogic.H5YunYinAction == 1)// 点击Uiicon显示活动
        {
            if (serverData == null || serverData.listActivityH5Data == null || serverData.listActivityH5Data.Count <= 0)
            {
                Super.HintMainText(TMLocalization.Get("STR_HUODONGZANWEIKAIQI4766"));//活动未开启
                MainUILogic mainUILogic = GameUIFrameLogic.GetInstance().m_MainUILogic;
                if (mainUILogic != null && mainUILogic.isOpen())
                {
                    mainUILogic.SetIsShowYunYingActivityH5Icon(false);
                }
                return;
            }
            YunYingActivityH5UILogic yunYingActivityH5UILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_YunYingActivityH5) as YunYingActivityH5UILogic;
            // If the window is closed it is opened first. The isOpen check below is then read
            // again, so data is filled only if the window is open after that call.
            if (yunYingActivityH5UILogic != null && !yunYingActivityH5UILogic.isOpen())
            {
                DalbeNo.UI(E_UIWindows_Type.E_UIWindows_YunYingActivityH5,true,true,true,true);
            }
            if (yunYingActivityH5UILogic != null && yunYingActivityH5UILogic.isOpen())
            {
                yunYingActivityH5UILogic.SetAllData(serverData.listActivityH5Data);
                // Selection defaults to the first activity. A destination ID of -1 means no
                // specific target, and any other ID is mapped to its index in the list.
                int index = 0;
                if (MainUILogic.destH5YunYinActivityID != -1)
                {
                    index = serverData.GetActivityIndexByID(MainUILogic.destH5YunYinActivityID);
                }
                yunYingActivityH5UILogic.SelectActvityByIndex(index);
            }
        }
        else
        {
            // The icon needs a non-empty list and, in addition, a QQ or Weixin login platform;
            // both conditions must hold.
            bool show = (serverData != null && serverData.listActivityH5Data != null && serverData.listActivityH5Data.Count > 0);
            // qq平台才显示
            Msdk.ePlatform platform = PlatSDKMgr.MsdkPlatform;
            show = show && (platform == Msdk.ePlatform.ePlatform_QQ || platform == Msdk.ePlatform.ePlatform_Weixin);
            // The result is kept in a static so it still applies when the main UI opens later,
            // even if it is closed now.
            MainUILogic.serverH5IconIsShow = show;
            MainUILogic mainUILogic = GameUIFrameLogic.GetInstance().m_MainUILogic;
            if (mainUILogic != null && mainUILogic.isOpen())
            {
                mainUILogic.SetIsShowYunYingActivityH5Icon(show);
            }
        }
    }



    //断开连接

    private void CMD_SPR_NETBROKEN_Respond(MUSocketConnectEventArgs e)
    {
        // The socket is closed and automatic reconnection is turned off while the dialog is up;
        // the callback turns it back on only when the player confirms, just before returning to
        // login.
        CloseSocket();
        ReconnectionUI.isNeedReconnection = false;
        MsgBoxUILogic msgLogic = DalbeNo.MessageBoxStyle1(TMLocalization.Get("STR_NINYIDUANKAILIANJIE4767"), new UIEventListener.VoidDelegate(
                      (UnityEngine.GameObject go) =>
                      {
                          ReconnectionUI.isNeedReconnection = true;
                          ReturnLogin();
                      }
               ),false);
        // The close button is forced visible so the dialog can also be dismissed without
        // confirming.
        UIButton cloesBtn = msgLogic.GetButton("Close");
        cloesBtn.gameObject.SetActive(true);
        msgLogic.SetParam(new int[] { -1, 0 });
    }

    // 服务器下发防沉迷的提示/禁止登陆的提示
    void CMD_FCM_REMINDED_Respond(MUSocketConnectEventArgs e)
    {
        // A payload that fails to decode is logged and dropped, so the queue stays as it was.
        AntiAddictionData aaData = DataHelperEx.BytesToObject<AntiAddictionData>(e.bytesData, 0, e.bytesData.Length);
        if (aaData == null)
        {
            MUDebug.Log("防沉迷的数据异常");
            return;
        }

        if (MUDebug.IsOpenDebug)
            DebugOutLogFile.OutLog("1" + aaData.ToString());
        // Priority rule: while the stored entry has report_type 3 or more, a new entry below 3 is
        // ignored. Otherwise the list is cleared and replaced. For example, a stored 3 with an
        // incoming 1 keeps the 3, and a stored 1 with an incoming 3 replaces it.
        if (Global.Data.AntiAddictDataList.Count != 0)
        {
            if (Global.Data.AntiAddictDataList[0].report_type >= 3 && aaData.report_type < 3)
                return;
            else
                Global.Data.AntiAddictDataList.Clear();
        }

        Global.Data.AntiAddictDataList.Add(aaData);

        SceneUIClasses mapSceneClass = Global.GetMapSceneUIClass(-1);

        if (MUDebug.IsOpenDebug)
            DebugOutLogFile.OutLog("2" + aaData.ToString());
        // 如果地图未加载完或者等待服务端返回地图数据 则写入列表就返回 等地图加载完成后显示
        if (!SceneUIClasses.Fighting.Equals(mapSceneClass) || Global.Data.WaitingForMapChange)
        {
            // Showing is deferred to the loading screen, which calls back once the map is ready.
            // The entry stays queued in the meantime.
            LoadingMapUILogic.SetAntiAddiction(() =>
            {
                ShowAntiAddictData();
            });
            return;
        }
        if (MUDebug.IsOpenDebug)
            DebugOutLogFile.OutLog("3" + aaData.ToString());

        // 如果指示框大于一个则不弹出 等待点击确认之后下一条弹出
        if (Global.Data.AntiAddictDataList.Count > 1)
        {
            return;
        }
        if (MUDebug.IsOpenDebug)
            DebugOutLogFile.OutLog("4" + aaData.ToString());

        ShowAntiAddictData();

    }

    /// <summary>
    /// 显示防沉迷的消息框
    /// </summary>
    public void ShowAntiAddictData()
    {
        // Nothing is shown when Global.Data or the list is missing or empty.
        if (Global.Data == null || Global.Data.AntiAddictDataList == null || Global.Data.AntiAddictDataList.Count == 0)
            return;

        // 重连以后 可能之前的会有没关闭的情况
        if (mAddictionMsgBoxLogic != null && mAddictionMsgBoxLogic.isOpen())
        {
            mAddictionMsgBoxLogic.Close();
            mAddictionMsgBoxLogic = null;
        }

        AntiAddictionData aaData = Global.Data.AntiAddictDataList[0];
        if (MUDebug.IsOpenDebug)
            DebugOutLogFile.OutLog("55" + aaData.ToString());
        // Confirming sends the same entry back to the server under CMD_FCM_REMINDED. This callback
        // does not remove it from the list.
        MsgBoxUILogic msgLogic = DalbeNo.MessageBoxStyle1(Global.FormatServerInfoMsg(aaData.msg), (dataObj) =>
        {
            if (aaData != null)
                GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_FCM_REMINDED, DataHelperEx.ObjectToBytes<AntiAddictionData>(aaData));
        }, false);
      
        msgLogic.SetParam(new int[] { -1, 0 });

        //如果有倒计时时间则需要添加UI上的倒计时
        if (aaData.report_type >= 3)
        {
            // Entries of type 3 or more get a countdown from the KickAddictionTime config. A
            // negative value falls back to 30 seconds, while 0 is used as is.
            int kickOutLoginTime = ConfigSystemParam.GetSystemParamIntNumByName("KickAddictionTime");
            if (kickOutLoginTime < 0)
                kickOutLoginTime = 30;
            msgLogic.SetBackTime(kickOutLoginTime);
        }

        msgLogic.Style.BtnType = MsgBoxUILogic.MsgBoxBtnType.Addiction;
        // The box is kept so a later call can close it before showing the next notice.
        mAddictionMsgBoxLogic = msgLogic;
    }

    /// <summary>
    /// Reports the head entry to the server and then removes it, which advances the queue. It does
    /// nothing on an empty or missing list.
    /// </summary>
    void ConfimAntiAddict(GameObject go)
    {
        if (Global.Data == null || Global.Data.AntiAddictDataList == null || Global.Data.AntiAddictDataList.Count == 0)
            return;

        AntiAddictionData aaData = Global.Data.AntiAddictDataList[0];
        GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_FCM_REMINDED, DataHelperEx.ObjectToBytes<AntiAddictionData>(aaData));
        Global.Data.AntiAddictDataList.RemoveAt(0);
    }

    /// <summary>
    /// Admiration data is applied only to a current admire window that is open; a failed decode is
    /// dropped silently.
    /// </summary>
    private void CMD_SPR_GET_ADMIRE_Respond(MUSocketConnectEventArgs e)
    {
        AdmireInfo mAdmireInfo = DataHelperEx.BytesToObject<AdmireInfo>(e.bytesData, 0, e.bytesData.Length);
        if (mAdmireInfo == null)
        {
            return;
        }
        MoBaiLogic mMoBaiLogic = MoBaiLogic.getCurrentMoBaiLogic() as MoBaiLogic;
        if (mMoBaiLogic != null && mMoBaiLogic.isOpen())
        {
            mMoBaiLogic.InitAllData(mAdmireInfo);
        }
    }

    //膜拜
    private void CMD_SPR_ADD_ADMIRE_Respond(MUSocketConnectEventArgs e)
    {
        // The result hint is shown for every code, and the count is updated only on
        // Admire_Successful when a second field is present.
        if (e.fields != null && e.fields.Length > 0)
        {
            int retValue = Global.SafeConvertToInt32(e.fields[0]);
            MoBaiLogic.ShowErrMessage((AdmireErrorCode)retValue);
            if (retValue == (int)AdmireErrorCode.Admire_Successful && e.fields.Length > 1)
            {
                int moBaiCiShu = Global.SafeConvertToInt32(e.fields[1]);
                TMUIBase dlg = MoBaiLogic.getCurrentMoBaiLogic();
                if (dlg != null)
                {
                    MoBaiLogic mMoBaiLogic = dlg as MoBaiLogic;
                    if (mMoBaiLogic != null && mMoBaiLogic.isOpen())
                    {
                        mMoBaiLogic.SetMoBaiCiShu(moBaiCiShu);
                    }
                }
            }
        }
    }
	
    private void CMD_SPR_BANGHUI_PROSPERITY_INFOSRespond(MUSocketConnectEventArgs e)
    {
        if (e != null && e.fields != null && e.fields.Length > 0)
        {
            // The three fields are stored in order in Global.Data: server level cap, top player
            // level and world experience bonus. The window is then refreshed from those values.
            Global.Data.ServerMaxLevel = Global.SafeConvertToInt32(e.fields[0]);
            Global.Data.PlayerMaxLevel = Global.SafeConvertToInt32(e.fields[1]);
            Global.Data.WorldExpAdd = Global.SafeConvertToInt32(e.fields[2]);
            MUDebug.Log(string.Format("服务器更新繁荣度数据|等级上限:{0}|最高等级{1}|经验加成{2}", Global.Data.ServerMaxLevel, Global.Data.PlayerMaxLevel, Global.Data.WorldExpAdd));
            BoomUILogic mBoomLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_BoomUI) as BoomUILogic;
            if (mBoomLogic != null && mBoomLogic.isOpen())
            {
                mBoomLogic.RefreshUI();
            }
        }
    }

	/// <summary>
    /// 战力活动数据返回
    /// </summary>
    /// <param name="e"></param>
    private void QJZL_QUERYRespond(MUSocketConnectEventArgs e)
    {
        HaiFanTianTakeGoods2Data data = DataHelperEx.BytesToObject<HaiFanTianTakeGoods2Data>(e.bytesData,0,e.bytesData.Length);
        // Stays null when the payload or its exchange string is empty, and the window receives
        // that null.
        Dictionary<int, int> taskGoods2Kv = null;
        if (data != null)
        {
            string exchangeInfo = data.exchangeInfo;
            // 不为空则代表需要转换
            if (!string.IsNullOrEmpty(exchangeInfo))
            {
                // The exchange string is split into a dictionary using '|' and ',' as separators.
                taskGoods2Kv = UIHelper.GetSplitDic(exchangeInfo, '|', ',');
            }
        }

        FuLiPartTravelLogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_FuLiTravel) as FuLiPartTravelLogic;
        if (logic != null && logic.isOpen())
        {
            logic.UpdateZhanLiGiftGainStates(taskGoods2Kv);
            logic.RefreshServerGood(data == null ? null : data.taskGoods2Dic);
        }
    }


    /// <summary>
    /// 战力活动数据返回
    /// </summary>
    /// <param name="e"></param>
    private void QJZL_ITEMRespond(MUSocketConnectEventArgs e)
    {
        // At least one field, the result code, is required; otherwise the reply is dropped.
        if (!AssertNetworkException(e.fields.Length >= 1, e.fields.Length, (TCPGameServerCmds)e.CmdID))
            return;

        int ret = int.Parse(e.fields[0]);   // 返回值
        int taskId = -1;        // 成功返回的任务Id（仅成功返回）
        int num = 0;         // 当前领奖的次数（仅成功返回）

        // Task ID and claim count arrive only on success. When they are absent, they keep -1 and
        // 0.
        if (e.fields.Length >= 2)
        {
            taskId = int.Parse(e.fields[1]);
        }
        if (e.fields.Length >= 3)
        {
            num = int.Parse(e.fields[2]);
        }

        // Only 0 updates the gift state. Codes -1 through -4 show a hint, and any other code does
        // nothing.
        if (ret == 0)
        {
            FuLiPartTravelLogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_FuLiTravel) as FuLiPartTravelLogic;
            if (logic != null && logic.isOpen())
            {
                logic.UpdateZhanLiGiftGainState(taskId, num);
            }
        }
        else if (ret == -1)
        {
            Super.HintMainText(TMLocalization.Get("STR_SHIBAILIAO4641"));
        }
        else if (ret == -2)
        {
            Super.HintMainText(TMLocalization.Get("STR_MEIYOUZUGOUDEDUI4642"));
        }
        else if (ret == -3)
        {
            Super.HintMainText(TMLocalization.Get("STR_MEIYOUZUGOUDEXIAO4643"));
        }
        else if (ret == -4)
        {
            Super.HintMainText(TMLocalization.Get("STR_HUODONGSHIJIANYIJIE4644"));
        }


    }
    private void CMD_SPR_FLUASH_FUNC_PREVIEWRespond(MUSocketConnectEventArgs e)
    {
        // Exactly one field is expected. The 64-bit value is narrowed to int before it is stored
        // as the main task number.
        if (!AssertNetworkException(e.fields.Length == 1, e.fields.Length, (TCPGameServerCmds)e.CmdID)) return;

        // The number is stored only when role data exists, and the preview window is redrawn only
        // if it is already open.
        long mainTaskNumber = Global.SafeConvertToInt64(e.fields[0]);
        if (GameInstance.Game.CurrentSession.roleData != null)
        {
            GameInstance.Game.CurrentSession.roleData.MainTaskNum = (int)mainTaskNumber;
            if (GameUIFrameLogic.GetInstance().m_iGongNengYuGaoUILogic != null && GameUIFrameLogic.GetInstance().m_iGongNengYuGaoUILogic.bIsOpen)
            {
                GameUIFrameLogic.GetInstance().m_iGongNengYuGaoUILogic.Show();
            }
        }
    }

    private void CLICKONRespond(MUSocketConnectEventArgs e)
    {
        // NPC click replies are ignored entirely while the role manager window is open, so
        // Global.Data.npcData is not updated either.
        RoleManagerUILogic mRoleManagerUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_RoleManagerUI) as RoleManagerUILogic;

        if (mRoleManagerUILogic != null && mRoleManagerUILogic.isOpen())
        {
            return;
        }

        NPCData data = DataHelperEx.BytesToObject<NPCData>(e.bytesData, 0, e.bytesData.Length);
        if (data != null)
        {
            // The NPC data is stored globally before the click result is processed, so that code
            // can read it from Global.Data.
            Global.Data.npcData = data;
            ProcessNpcClickOnResult(data);
        }
    }

    private void EXCUTENPCLUATALKRespond(MUSocketConnectEventArgs e)
    {
    }

    private void EXCUTENPCLUAFUNCTIONRespond(MUSocketConnectEventArgs e)
    {
    }
}
