/*
 * Handles a group of server replies and opens or closes game windows for the main play zone. Most
 * reply handlers read text fields or a byte body from the event args, update shared client state,
 * and then pass the result to a window. That state includes the direct-purchase open flag, the
 * share-award flag, the player's LingLi value and the per-role purchase keys in PlayerPrefs.
 * Windows are usually found by type through GameUIFrameLogic, opened with DalbeNo.UI if they are
 * closed, and only then given data, so the order "open, then fill" matters. The last region has
 * the map-change level check and a few fixed-result members.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Server.Data;
using AldaRix.UIEngine;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine;
using AldaRix.GameEngine.GameCore;
using AldaRix.GameEngine.Logic;

/// <summary>
/// 通用玩法处理模块
/// </summary>
public partial class PlayZone : BasePlayZone, ISystemHelpPart
{
    #region Network消息响应

    
    /// <summary>
    /// 服务器异常询问、错误
    /// </summary>
    /// <param name="e"></param>
    private void CMD_SPR_CHECK_KUAFU_CONDITION_FAILED_Respond(MUSocketConnectEventArgs e)
    {
        // With no fields nothing happens, and any code other than -1, -2 or -3 is ignored without
        // a hint.
        if (e.fields != null && e.fields.Length > 0)
        {
            int statusCheck = Global.SafeConvertToInt32(e.fields[0]);
            //跨服条件检查失败的原因
            if (statusCheck == -1)
            {
                // Each of the three failure codes asks the server for the cross-server condition
                // again before showing its own localized hint; the branches differ only in the
                // text shown.
                GameInstance.Game.SendRequestKuaFuCondition();
                Super.HintMainText(TMLocalization.Get("STR_FUWUQIHUANWEIJIE3499"));
            }
            else if (statusCheck == -2)
            {
                GameInstance.Game.SendRequestKuaFuCondition();
                Super.HintMainText(TMLocalization.Get("STR_XUWANCHENGWEIMIANKAI3500"));
 
            }
            else if (statusCheck == -3)
            {
                GameInstance.Game.SendRequestKuaFuCondition();
                Super.HintMainText(TMLocalization.Get("STR_DANGQIANBUSHISHENYUAN3501"));

            }
        }
    }
    /// <summary>
    /// Decodes the whole binary body into a gift list. The static open flag is reset first, so a
    /// missing or empty list leaves the direct-purchase feature marked closed.
    /// </summary>
    private void QUERYDAILYZHIGOUINFO(MUSocketConnectEventArgs e)
    {
        FuLiPartZhiGouLogic.IsZhiGouOpen = false;
        // Deserializes the full byte array from offset 0; the window lookup below does not depend
        // on the result.
        DailyZhiGouGiftInfoList guiftList = DataHelperEx.BytesToObject<DailyZhiGouGiftInfoList>(e.bytesData, 0, e.bytesData.Length);
        FuLiPartZhiGouLogic win = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_FuLiItemZhiGou) as FuLiPartZhiGouLogic;
        if (guiftList != null)
        {
            if (guiftList.giftList != null && guiftList.giftList.Count > 0)
            {
                // The flag becomes true only when the decoded list holds at least one gift.
                FuLiPartZhiGouLogic.IsZhiGouOpen = true; 
            }
                
            // An open window is told about the decoded object even when its inner list is null or
            // empty, so it can redraw with no gifts.
            if (win != null && win.isOpen())
            {
                win.NotifyGiftList(guiftList);
            }
        }
    }
    /// <summary>
    /// Handles the reply to a gift claim, where field 0 is a result code.
    /// </summary>
    private void QUERYDAILYZHIGOUGIFT(MUSocketConnectEventArgs e)
    {
        if (e.fields != null && e.fields.Length > 0)
        {
            int drawResault = Global.SafeConvertToInt32(e.fields[0]);
            switch (drawResault)
            {
                // Codes 0 and 1 are both treated as success and mark the gift as free in the open
                // window; 2, 3 and 4 each show a hint, and other codes do nothing.
                case 0:
                case 1:
                    {
                        FuLiPartZhiGouLogic win = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_FuLiItemZhiGou) as FuLiPartZhiGouLogic;
                        if (win != null && win.isOpen())
                        {
                            win.NotifyGiftFree(true);
                        }
                    }
                    break;
                case 2:
                    Super.HintMainText(TMLocalization.Get("STR_YILINGQUGUOJIANGLI3502"));
                    break;
                case 3:
                    Super.HintMainText(TMLocalization.Get("STR_GONGNENGWEIKAIFANG3503"));
                    break;
                case 4:
                    Super.HintMainText(TMLocalization.Get("STR_BEIBAOKONGJIANBUZU2613"));
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// 通知消息
    /// </summary>
    /// <param name="e"></param>
    private void CMD_CMD_SPR_NOTIFY_DIALOGBOX_MSG_Respond(MUSocketConnectEventArgs e)
    {
        if (e.fields != null && e.fields.Length > 0)
        {
            // The variable holds the whole first field after server-message formatting, and it is
            // shown as-is in a message box.
            string guildName = Global.FormatServerInfoMsg(e.fields[0]);
            DalbeNo.MessageBoxStyle1(guildName);
        }
    }

    /// <summary>
    /// 请求腾讯支付回复
    /// </summary>
    /// <param name="e"></param>
    private void CMD_SPR_TENCENT_PAYTRY_Respond(MUSocketConnectEventArgs e)
    {
		// Logs at error level on every call whether fields arrived, before any parsing.
		MUDebug.LogError(new string[]{"Error:"+ (e.fields != null)});
        if (e.fields != null)
        {
            // Fields are read by fixed position 0 to 4 with int.Parse, so a short array or a
            // non-numeric value throws here instead of being skipped.
            int ret = int.Parse(e.fields[0]);
            string Token = e.fields[1];  //交易单号
            int ChargeID = int.Parse(e.fields[2]);  //支付金额
            int ItemID = int.Parse(e.fields[3]);//道具编号
            int type = int.Parse(e.fields[4]);//订单来源
            MUDebug.LogError(new string[]{"ret:" + ret + ":" + Token + ":" + ChargeID + ":" + ItemID});
            // Zero or more starts the platform payment; -1 and -2 show hints; -100 clears the
            // locally stored purchase id; other negative codes do nothing.
            if (ret >= 0)
            {
                // The item must exist in the purchase table for this plate; if it is missing or
                // its entry is null, no payment starts and no hint is shown.
                ZhiGouVO data = ZhiGouVO.GetDataByPlate();
                if (data != null && data.AllItemVO != null && data.AllItemVO.ContainsKey(ItemID))
                {
                    var item = data.AllItemVO[ItemID];
                    if (item == null)
                        return;
                    string name = item.Name;
                    string des = item.Des;

                    // Starts the SDK purchase with the server token, the charge id, the item id as
                    // text, the item's name and description, and a quantity of 1. The lambda runs
                    // later when the SDK reports back.
                    PlatSDKMgr.StartZhigou(Token, ChargeID, ItemID.ToString(), name, des, 1,
                        (bool success, int zhigouID, string jsonMsg) =>
                        {
                            // On success, the order source `type`, captured from field 4, picks
                            // which window receives PaySuccessCallBack. A window that is not open
                            // gets nothing, type 5 goes straight to GameStore.instance without an
                            // open check, and unknown types are dropped.
                            if (success)
                            {
                                MUDebug.LogError(new string[]{"PAY TYPE:" + type});
                                //通知
                                switch (type)
                                {
                                    case 0: //密店
                                        SecretStoreUILogic win1 = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_SecretStore) as SecretStoreUILogic;
                                        if (win1 != null && win1.isOpen())
                                        {
                                            MUDebug.LogError(new string[]{"SS"});
                                            win1.PaySuccessCallBack(success, zhigouID, jsonMsg);
                                        }
                                        break;
                                    case 1://至尊礼包
                                        FuLiPartZhiGouLogic win2 = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_FuLiItemZhiGou) as FuLiPartZhiGouLogic;
                                        if (win2 != null && win2.isOpen())
                                        {
                                            MUDebug.LogError(new string[]{"ZhiGou"});
                                            win2.PaySuccessCallBack(success, zhigouID, jsonMsg);
                                        }
                                        break;
                                    case 2://月卡
                                        FuLiPartYueKaLogic win3 = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_FuLiPartYueKa) as FuLiPartYueKaLogic;
                                        if (win3 != null && win3.isOpen())
                                        {
                                            MUDebug.LogError(new string[]{"YueKa"});
                                            win3.PaySuccessCallBack(success, zhigouID, jsonMsg);
                                        }
                                        break;
                                    // Sources 3 and 4 share the same window and callback.
                                    case 3://星座伊命
                                    case 4://玉洁伊命
                                        NewSecretStoreUILogic win4 = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_NewSecretStore) as NewSecretStoreUILogic;
                                        if (win4 != null && win4.isOpen())
                                        {
                                            MUDebug.LogError(new string[]{"NSS"});
                                            win4.PaySuccessCallBack(success, zhigouID, jsonMsg);
                                        }
                                        break;
                                    case 5: //充神石
                                        GameStore.instance.PaySuccessCallBack(success,zhigouID,jsonMsg);
                                        break;
                                }
                            }
                            else
                            {
                                //取消服务器上保存的指购ID
                                GameInstance.Game.SendZhiGouStateRequest("clear", 0, zhigouID);
                            }
                        });
                }
            }
            else if (ret == -1)//没有此物品
            {
                Super.HintMainText(TMLocalization.Get("STR_GOUMAICANSHUCUOWU3504"));
            }
            else if (ret == -2)
            {
                Super.HintMainText(TMLocalization.Get("STR_NINYICHANGSHIGOUMAI3505"));
            }
            else if (ret == -100)
            {
                // For -100 the per-role purchase key is removed only when the item is known in the
                // purchase table.
                ZhiGouVO data = ZhiGouVO.GetDataByPlate();
                if (data != null && data.AllItemVO != null && data.AllItemVO.ContainsKey(ItemID))
                {
                    MUDebug.LogError(new string[]{"PAY TYPE:" + type});
                    switch (type)
                    {
                        // Sources 0, 3 and 4 share one key. Each key is a prefix plus the role id,
                        // so role 123 uses "SecretStoreBuyID123".
                        case 0: //密店
                        case 3: //星座伊命
                        case 4: //玉洁伊命
                            //删除本地存储购买ID
                            if (PlayerPrefs.HasKey("SecretStoreBuyID" + Global.Data.RoleID))
                            {
                                PlayerPrefs.DeleteKey("SecretStoreBuyID" + Global.Data.RoleID);
                            }
                            break;
                        case 1:
                            //删除本地存储购买ID
                            if (PlayerPrefs.HasKey("ZhiGouBuyID" + Global.Data.RoleID))
                            {
                                PlayerPrefs.DeleteKey("ZhiGouBuyID" + Global.Data.RoleID);
                            }
                            break;
                        case 2:
                            //删除本地存储购买ID
                            if (PlayerPrefs.HasKey("MonthCardBuyID" + Global.Data.RoleID))
                            {
                                PlayerPrefs.DeleteKey("MonthCardBuyID" + Global.Data.RoleID);
                            }
                            break;
                        default:
                            break;
                    }
                    // Save runs whenever the item was found, even if the source matched no case
                    // and nothing was deleted.
                    PlayerPrefs.Save();
                }
            }
        }
    }

    /// <summary>
    /// 玩家精力值改变
    /// </summary>
    /// <param name="e"></param>
    private void CMD_SHENGE_LINGLI_CHANGE_Respond(MUSocketConnectEventArgs e)
    {
        // Both the role id and the new value are needed; a shorter message is dropped.
        if (e.fields == null || e.fields.Length < 2)
        {
            return;
        }

        int roleid = int.Parse(e.fields[0]);
        int newVal = int.Parse(e.fields[1]);
        // Only a change for the local player is applied; messages about other roles are ignored.
        if (roleid == Global.Data.RoleID)
        {
            // The gain is measured against the old stored value. For example, an old value of 100
            // and a new value of 130 give an offset of 30, which the hint shows as the amount
            // gained; a decrease shows no hint.
            int offset = newVal - Global.Data.roleData.LingLi;
            if (offset > 0)
            {
                Super.HintMainText(string.Format(TMLocalization.Get("STR_HUODE260"), GoodVOLogic.GetGoodsNameByID(UIHelper.GetGoodIDByCurrencyType(MoneyTypes.GodHeadLingLi)),offset));
            }
            // Stored only after the offset is computed, because the offset needs the old value.
            Global.Data.roleData.LingLi = newVal;
            // Redraws the currency display for the LingLi attribute slot.
            UIGlobal.RefreshHuoBi((int)RoleAttributeListIndex.LingLi);
            MainUILogic win = GameUIFrameLogic.GetInstance().m_MainUILogic;
            if (win != null)
            {
                // The main UI's LingLi indicator is refreshed only while the awakening stage is
                // KeepActive.
                var state = ShenGeJueXingManager.JueXingState;
                if (state == GHAStageType.KeepActive)
                {
                    win.UpdateShenGeJueXingLingLiState();
                }
            }
            /// 神格精力相应改变
            ShenGeJueXingManager.RefreshShenGeJueXingRedPoint();
            // The red-point checks run after the new value is stored, so they see the updated
            // LingLi.
            GodHeadManager.Instance.DetectionRedPoint();
        }
    }
    /// <summary>
    /// Applies another role's new GodHead value to that role's sprite once the assertion confirms
    /// at least two fields; otherwise it returns early.
    /// </summary>
    private void CMD_CMD_SHENGE_ADVANCE_NOTIFYARROUND_Respond(MUSocketConnectEventArgs e)
    {
        //roleid lv
        if (!AssertNetworkException(e.fields.Length >= 2, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }

        int roleID = Global.SafeConvertToInt32(e.fields[0]);
        int godhead = Global.SafeConvertToInt32(e.fields[1]);
        // If the role has no sprite on the client, the update is dropped.
        RoleSpriteBase sp = ObjectsManager.FindSprite(roleID) as RoleSpriteBase;
        if (sp != null)
        {
            sp.GodHead = godhead;
        }
    }
    /// <summary>
    /// 服务器返回是否分享成功，是否可以领取分享奖励
    /// </summary>
    /// <param name="e"></param>
    private void CMD_SPR_FENXIANGAWARDRespond(MUSocketConnectEventArgs e)
    {
        // The network waiting indicator is hidden first, even when the reply has no fields.
        Super.HideNetWaiting();
        if (e.fields!=null && e.fields.Length>0)
        {
            int resault = Global.SafeConvertToInt32(e.fields[0]);
            // Only a result of 1 makes the award available; any other value clears the flag, and
            // the main UI red dot follows the flag.
            Global.isFenXiangAward = (resault == 1);
            if (GameUIFrameLogic.GetInstance().m_MainUILogic != null)
            {
                GameUIFrameLogic.GetInstance().m_MainUILogic.SetHongDianTakePhoto(Global.isFenXiangAward);
            }
        }
    }

    #endregion

    #region ISystemHelpPart

    /// <summary>
    /// 添加一个child窗口
    /// </summary>
    public static GChildWindow AddChildWindow(UserControl part, ChildWindowModalType modalType)
    {
        // Returns null when there is no PlayZone instance. Otherwise it creates the window,
        // initializes it with the part's name, adds it to the root and places the part at 0,0
        // inside it.
        GChildWindow win = null;
        if (null != GetInstance())
        {
            win = U3DUtils.NEW<GChildWindow>();
            Super.InitChildWindow(win, part.name);
            GetInstance().Root.Add(win);
            win.ModalType = modalType;
            win.SetContent(win.BodyPresenter, part, 0, 0);
            // Routes the part's own close request to CloseChildWindow below, which finds the
            // window through the part's parent.
            part.ChildWindowClose = GetInstance().CloseChildWindow;
        }
        return win;
    }
    /// <summary>
    /// 关闭子窗口
    /// </summary>
    public bool CloseChildWindow(object sender, EventArgs args)
    {
        // Returns true whether or not a window was found and closed; nothing happens when the part
        // or its parent is null.
        var part = sender as UserControl;
        if (null != part && null != part.parent)
        {
            GChildWindow win = part.parent.GetComponent<GChildWindow>();
            if (null != win)
            {
                Super.CloseChildWindow(GameAppRoot.m_MainGame.Stage, win);
            }
        }
        return true;
    }

    /// <summary>
    /// 关闭副本结算窗口
    /// </summary>
    public void CloseFuBenPassWindow()
    {
        // The field is cleared after closing, so a second call does nothing.
        if (null != FuBenPassWindow)
        {
            CloseChildWindow(FuBenPassWindow);
            FuBenPassWindow = null;
        }
    }
    /// <summary>
    /// 显示副本结算窗口
    /// </summary>
    public void ShowFuBenPassWindow(FuBenTongGuanData fuBenTongGuanData,CopyWolfAwardsData MijiData = null)
    {
        JieSuanData d = new JieSuanData();
        // Without MijiData the pass data gives the awards: its experience, gold and goods (one of
        // each), as a win.
        if (null == MijiData)
        {
            MijiData = new CopyWolfAwardsData { Exp = fuBenTongGuanData.AwardExp, Money = fuBenTongGuanData.AwardJinBi, GoodsList = new List<GoodsData>(), Result = 1 };
            // When the goods id list is null the loop does not run and the goods list stays empty;
            // ids [5, 5] give two entries, each with count 1.
            for (int i = 0; null != fuBenTongGuanData.GoodsIDList && i < fuBenTongGuanData.GoodsIDList.Count; i++)
            {
                MijiData.GoodsList.Add(new GoodsData { GoodsID = fuBenTongGuanData.GoodsIDList[i], GCount = 1 });
            }
        }
        d.JingYanRewardNum = MijiData.Exp;
        d.JinBiRewardNum = MijiData.Money;
        // g_GetExp and g_GetMoney are overwritten on every call, while g_GetMoney2 adds up. Gold
        // of 100 and then 50 leaves g_GetMoney at 50 and adds 150 to g_GetMoney2.
        DataStatistics.g_GetExp = d.JingYanRewardNum;
        DataStatistics.g_GetMoney = d.JinBiRewardNum;
        DataStatistics.g_GetMoney2 += d.JinBiRewardNum;
        d.ItemRewardList = MijiData.GoodsList;
        d.ActivityData = null;
        // Only a Result of 1 counts as a win; pass data turned into award data always has a Result
        // of 1.
        d.IsWin = (MijiData.Result == 1);
        d.CenterBtnName = TMLocalization.Get("STR_LIKAI86");
        // The centre button runs the NPC script with these fixed arguments when clicked.
        d.OneBtnCallBack = (s) =>
        {
            GameInstance.Game.SpriteRunNPCScript(1000000, 10);
        };
        // The settlement window is opened before its instance is fetched, and the cast result is
        // used without a null check.
        DalbeNo.UI(E_UIWindows_Type.E_UIWindow_CopyJieSuanLogic, true, false, true, true, null);
        var win = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_CopyJieSuanLogic) as CopyJieSuanUILogic;
        win.ShowJieSuanPanelType9(d);
    }


    /// <summary>
    /// 显示任务界面
    /// </summary>
    /// <param name="type">任务分类</param>
    public void ShowTaskWindow(TaskClasses type)
    {
        // Opens the task window if it is closed, then selects a tab. For types other than main or
        // daily, the window opens with no tab chosen.
        TaskUILogic taskWin = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_TaskUI) as TaskUILogic;
        if (!taskWin.isOpen())
        {
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_TaskUI, true, true, true, true, null);
        }
        if (type == TaskClasses.MainTask)
        {
            //主线任务                        
            taskWin.ShowMainTaskUI(null);
        }
        else if (type == TaskClasses.DailyTask)
        {
            //活动任务
            taskWin.ShowDailyTaskUI(null);
        }
    }

    /// <summary>
    /// Main, reward-board and activity types open the window at once. The daily type is opened only
    /// after the feature-unlock check, which shows a hint and returns if the feature is locked.
    /// Activity tasks open the window but choose no tab.
    /// </summary>
    public void ShowTaskPart(int npcID = 0, int taskID = 0, int npcExtensionID = 0, int mapCode = 0, bool newTask = false, int type = 0)
    {
        TaskUILogic taskUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_TaskUI) as TaskUILogic;

        if (type == (int)TaskClasses.MainTask
            || type == (int)TaskClasses.PanelComplete
            || type == (int)TaskClasses.ActivityTask)
        {
            if (!taskUI.isOpen())
            {
                DalbeNo.UI(E_UIWindows_Type.E_UIWindows_TaskUI, true, true, true, true, null);
            }
        }

        //显示主线任务UI
        if (type == (int)TaskClasses.MainTask)
        {
            taskUI.ShowMainTaskUI(null);
        }
        //显示日常任务UI
        else if (type == (int)TaskClasses.DailyTask)
        {
            if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.RiChangRenWu))
            {
                Super.HintMainText(TMLocalization.Get("STR_GONGNENGSHANGWEIKAIQI3444"));
                return;
            }

            if (!taskUI.isOpen())
            {
                DalbeNo.UI(E_UIWindows_Type.E_UIWindows_TaskUI, true, true, true, true, null);
            }
            taskUI.ShowDailyTaskUI(null);

            // The npc, task and map details are passed only when the window is actually open after
            // the open call.
            if (taskUI.isOpen())
            {
                taskUI.InitPartData(npcID, taskID, npcExtensionID, mapCode, newTask);
            }
        }
        //显示悬赏任务UI
        else if (type == (int)TaskClasses.PanelComplete)
        {
            // The reward-board tab is shown on a window that was opened above.
            taskUI.ShowXuanShangTaskUI(null);
        }
    }

    /// <summary>
    /// 显示经灵界面
    /// </summary>
    public void ShowJingLingPart(bool ShowYuansu = false)
    {
       
        int curLv = 0, needLv = 0, needGongnengPoint = 0;
        // Fills the current level, required level and required point count through ref, and uses
        // them in the hint when the system is locked; when it is unlocked the method returns
        // without doing more.
        if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.JingLingSystem, ref curLv, ref needLv, ref needGongnengPoint))
        {
            UIHelper.HintGongNengOpenCondition(GongNengIDs.JingLingSystem, curLv, needLv, needGongnengPoint, true);
            return;
        }
    }

    /// <summary>
    /// 关闭经灵窗口
    /// </summary>
    public void CloseJingLingPartWindow()
    {
    }

    /// <summary>
    /// 关闭任务界面
    /// </summary>
    public void CloseTaskPart()
    {
        // Uses the static TaskUILogic instance and closes it only if it is open.
        if (TaskUILogic.Instance.isOpen())
        {
            TaskUILogic.Instance.Close();
        }
    }


    /// <summary>
    /// 显示日常任务
    /// </summary>
    /// <param name="npcID">NPCID</param>
    /// <param name="taskID">任务的ID</param>
    /// <param name="npcExtensionID">备用参数</param>
    /// <param name="mapCode">所在地图</param>
    /// <param name="newTask">用来标记接受的是不是新开放任务</param>
    public void ShowRiChangTaskPart(int npcID, int taskID, int npcExtensionID, int mapCode, bool newTask = false)
    {
        ShowTaskPart(npcID, taskID, npcExtensionID, mapCode, newTask, (int)TaskClasses.DailyTask);
    }

    /// <summary>
    /// 关闭任务奖励界面
    /// </summary>
    public void CloseTaskOverWindow()
    {
        // Closes the task window without checking whether it is open first.
        TaskUILogic.Instance.Close();
    }

    #region GameEvents

    /// <summary>
    /// 血色堡垒结束面板
    /// </summary>
    public void ShowBloodCastleEndPart(bool success, int score, int expr, int jinBi,  string awardsString1, string awardsString2)
    {
        // Hides the network waiting indicator. If an end window exists, it is closed as a child
        // window, its game object is destroyed and the field is cleared, so a repeated call does
        // nothing.
        Super.HideNetWaiting();

        if (BloodCastleEndwindow != null)
        {
            CloseChildWindow(BloodCastleEndwindow);
            UnityEngine.GameObject.Destroy(BloodCastleEndwindow.gameObject);
            BloodCastleEndwindow = null;
        }
    }

    public void ShowAngleTempleAwardPart(ActivityJieSuanData result)
    {
        // Opens the settlement window only if it exists and is closed, then checks again that it
        // is open before filling it. A null instance shows nothing.
        var win = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_CopyJieSuanLogic) as CopyJieSuanUILogic;

        if (win != null && !win.isOpen())
        {
            
            DalbeNo.UI(E_UIWindows_Type.E_UIWindow_CopyJieSuanLogic, true, true, true, true, null);
        }

        if (win != null && win.isOpen())
        {
            JieSuanData d = new JieSuanData();
            d.CenterBtnName = TMLocalization.Get("STR_Close");
            d.OneBtnCallBack = (s) =>
            {
                GameInstance.Game.SpriteRunNPCScript(1000000, 10);
            };

            // The activity result is passed through whole, and panel type 3 draws it.
            d.ActivityData = result;
            win.ShowJieSuanPanelType3(d);
        }
    }

    /// <summary>
    /// 显示冰火战歌战局结果界面
    /// </summary>
    /// <param name="success"></param>
    /// <param name="awardsGoods"></param>
    public void ShowBattleEndPart(bool success, int score, int expr, int chengjiu, int jiaoTuanScore, int mengJunScore, int moJing, int paiMing, string awardsGoods)
    {
        // Always asks to open the settlement window, then fills it only if the instance exists and
        // is open.
        DalbeNo.UI(E_UIWindows_Type.E_UIWindow_CopyJieSuanLogic, true, false, true, true, null);
        var win = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_CopyJieSuanLogic) as CopyJieSuanUILogic;
        if (win != null && win.isOpen())
        {
            JieSuanData d = new JieSuanData();
            d.IsWin = success;
            // Score and rank are added under localized labels as player-info rows.
            d.PlayerInfo.Add(TMLocalization.Get("STR_HUODEJIFEN3506"),score);
            d.PlayerInfo.Add(TMLocalization.Get("STR_WODEPAIMING92"),paiMing);
            d.JingYanRewardNum = expr;
            d.ChengJiuRewardNum = chengjiu;
            // Only experience is written to the statistics here; gold is not recorded.
            DataStatistics.g_GetExp = d.JingYanRewardNum;
            d.MoTieRewardNum = moJing;
            // Reward goods are parsed from the text with the range 0 to Int32.MaxValue.
            List<GoodsData> list = UIHelper.ParseRewardGoodsList(awardsGoods, 0, Int32.MaxValue);
            d.ItemRewardList = list;
            d.CenterBtnName = TMLocalization.Get("STR_WOZHIDAOLIAO3507");

            win.ShowJieSuanPanelType2(d);
        }
    }

    /// <summary>
    /// 显示天使神殿顾物祭坛按钮
    /// </summary>
    protected void ShowAngleTempleGuWuIcon()
    {
        // The button is not shown when the current map's scene class, looked up with -1, is
        // KFXuHuanFuBen.
        if (Global.GetMapSceneUIClass(-1) == SceneUIClasses.KFXuHuanFuBen)
        {
            return;
        }
        MainUILogic win = GameUIFrameLogic.GetInstance().m_MainUILogic;

        if (win != null)
        {
            win.SetAngelGuWuActive(true);
            TMButton button = win.GetAngelGuWuBtn();

            // Assigning the handler replaces any earlier one, so repeated calls do not stack click
            // handlers.
            button.MouseLeftButtonUp = (UnityEngine.GameObject s) =>
            {
                DalbeNo.UI(E_UIWindows_Type.E_UIWindows_ZhanLiGuWu, true, false, true, true);
            };
        }
    }

    /// <summary>
    /// 隐藏天使神殿顾物祭坛按钮
    /// </summary>
    protected void HideAngleTempleGuWuIcon()
    {
        MainUILogic win = GameUIFrameLogic.GetInstance().m_MainUILogic;
        if (win != null)
        {
            win.SetAngelGuWuActive(false);
        }
    }

    /// <summary>
    /// 显示天使宝箱面板
    /// </summary>
    public void ShowAngelTemplebox()
    {
        var win = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_MoNengYaoSaiInfo) as MoNengYaoSaiInfoLogic;

        // Opens the panel only when an instance exists and is closed; a null instance leaves
        // nothing shown.
        if (win != null && win.isOpen() == false)
        {
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_MoNengYaoSaiInfo, true,false,true,true);
        }
    }

    /// <summary>
    /// 隐藏天使宝箱面板
    /// </summary>
    public void HideAngelTemplebox()
    {
        var win = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_MoNengYaoSaiInfo) as MoNengYaoSaiInfoLogic;

        if (win != null && win.isOpen())
        {
            win.Close();
        }
    }

    public void HideHuoDongInfoBox()
    {

    }

	/// <summary>
	/// 显示组队面板
	/// </summary>
	/// <param name="sceneUIClass">Scene user interface class.</param>
	public void ShowZuduiFubenDamageBox(SceneUIClasses sceneUIClass)
	{
		// Blood castle and demon scenes never get the damage box.
		if (sceneUIClass == SceneUIClasses.BloodCastle || sceneUIClass == SceneUIClasses.Demon)
			return;
        var win = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_ZuDuiDamageBox) as ZuduiFubenDamageBox;
		if (win != null && win.isOpen() == false)
		{
            DalbeNo.UI(E_UIWindows_Type.E_UIWindow_ZuDuiDamageBox, true, false, true, true);
			// Init runs only when the box is being opened, so an already open box is not
			// re-initialized with a new scene class.
			win.Init (sceneUIClass);
		}
	}

	/// <summary>
	/// 隐藏组队面板
	/// </summary>
	public void HideZuduiFubenDamageBox()
	{
        var win = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_ZuDuiDamageBox) as ZuduiFubenDamageBox;
		if (win != null && win.isOpen())
		{
			win.Close ();
		}
	}

    /// <summary>
    /// 显示冰火战歌战绩面板
    /// </summary>
    public void ShowBattleScoreBox()
    {
        var win = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_BingHuoZhanGeInfo) as BingHuoZhanGeInfoLogic;
        // Unlike the angel box, this panel is also opened when no instance exists yet.
        if (win == null || win.isOpen() == false)
        {
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_BingHuoZhanGeInfo,true,false,true,true);
        }
    }

    /// <summary>
    /// 隐藏冰火战歌战绩面板
    /// </summary>
    public void HideBattleScoreBox()
    {
        var win = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_BingHuoZhanGeInfo) as BingHuoZhanGeInfoLogic;
        if (win != null && win.isOpen())
        {
            // Hides the panel through DalbeNo.UI with its first flag set to false, not through
            // Close.
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_BingHuoZhanGeInfo,false,false,true,true);
        }
    }

    /// <summary>
    /// 显示倒计时面板
    /// </summary>
    public void ShowDaojishi()
    {

    }

    /// <summary>
    /// 关闭倒计时面板
    /// </summary>
    public void CloseDaojishiWindow()
    {
    }

    #endregion



    #endregion

    #region BasePlayZone
    /// <summary>
    /// Returns true to block the map change, after showing a hint. A mapCode of zero or less never
    /// blocks.
    /// </summary>
    public static bool OnPreChangeMap(int mapCode = -1, int hint = 0)
    {
        if (mapCode > 0)
        {
            int min_level = 0;
            int min_change_life = 0;
            // Fills the two minimums for the target map from the map config.
            ConfigMap.GetMapMinLevelAndZhuanSheng(mapCode, out min_change_life , out min_level  );

            // The player value is rebirth count times 400 plus level; for example, 2 rebirths at
            // level 30 give 830.
            int curPlayerLev = Global.Data.roleData.ChangeLifeCount * 400 + Global.Data.roleData.Level;

            int dstMapLev    = min_level * 400    +  min_change_life; 
            // The move is refused only when the player value is strictly lower than the map value;
            // an equal value passes.
            if (curPlayerLev < dstMapLev)
            {
                Super.HintMainText(TMLocalization.Get("STR_MAP_CANNOT_TRANSPORT"));
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 获取边界
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public Bounds GetBounds(int id)
    {
        // Gives a default Bounds with zero centre and zero size for any id.
        return new Bounds();
    }

    /// <summary>
    /// 执行精灵动作
    /// </summary>
    public void PreWizardExec()
    {
        // Closes all windows, NPC dialogs, the sale and stall windows, and then the two
        // message-box windows by name.
        CloseAllWindows();
        CloseNPCDialogWindow();
        CloseNPCDoingTaskWindow();
        CloseNPCSaleWindow();
        CloseStallLog();
        Super.CloseChildWindow(GameAppRoot.m_MainGame.Stage, "messageBoxWindow");
        Super.CloseChildWindow(GameAppRoot.m_MainGame.Stage, "MessageBoxExWindow");
    }

    /// <summary>
    /// 调用对象自身的方法
    /// 用于有包子间相互调用，调用者对被调用者不作判断
    /// </summary>
    /// <param name="id"></param>
    /// <param name="param"></param>
    public object DoAction(int id, int param)
    {
        // Returns the PlayZone itself whatever the id and param are.
        return this;
    }

    public int GetPartID()
    {
        // Always reports part id 0.
        return 0;
    }

    public void ClickNPC(int npcID, int mapCode = 1)
    {
        // The map's NPC click request gets npcID plus the fixed offset as its second argument and
        // the unchanged npcID as its third.
        GameInstance.Game.SpriteClickOnNPC(mapCode, npcID + 2130706432, npcID);
    }

    #endregion
}
