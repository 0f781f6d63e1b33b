/*
 * Handles socket traffic for the play zone: it subscribes and removes the game's socket event
 * handlers, and turns individual server replies into state and UI updates. InitNetwork must run
 * before any reply arrives, and ClearNetwork undoes exactly what it subscribes. Each respond
 * method takes a MUSocketConnectEventArgs and reads either its split string fields or its byte
 * payload through DataHelperEx.BytesToObject. It writes results into Global.Data, role data or
 * per-role PlayerPrefs, then refreshes a window only if that window exists, and usually only if it
 * is open. The respond handlers share Global.Data.roleData, so the order of reads and writes
 * inside them matters.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AldaRix.GameFramework;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine;
using AldaRix.UIEngine;
using Server.Protocol;
using ProtoBuf;
using AldaRix;
using AldaRix.Common;
using Server.Data;
using TMAudio;
public partial class PlayZone : BasePlayZone , ISystemHelpPart
{
    /// <summary>
    /// Built lazily the first time a message box is needed and then reused, so repeated failures
    /// pass the same do-nothing delegate.
    /// </summary>
    static UIEventListener.VoidDelegate emptyMessageBoxCallback;

    /// <summary>
    /// Returns false only when a client exists but its socket is null or not connected; with no
    /// client at all it returns true. The handlers are subscribed before the check, and on the
    /// false path they are removed again.
    /// </summary>
    protected bool InitNetwork()
       {
           // The central manager's handler is added before this class's own handlers, so for each
           // command it runs first in the multicast order.
           GameInstance.Game.SocketCommand += GameSocketCenterManager.GetInstance().GameSocketCommand;

           //先确保只有一个连接唯一响应
           GameInstance.Game.SocketFailed += GameSocketFailed;
           GameInstance.Game.SocketSuccess += GameSocketSuccess;
           GameInstance.Game.SocketCommand += GameSocketCommand;

           if (GameInstance.Game.GameClient != null)
           {
               if (GameInstance.Game.GameClient.CurrentSocket == null || GameInstance.Game.GameClient.CurrentSocket.Connected == false)
               {
                   // Removes the handlers just added, so a false return leaves no subscriptions
                   // behind before the connection is torn down.
                   ClearNetwork();

                   GameInstance.Game.Disconnect();

                   // Builds failure arguments and routes them through the same GameSocketFailed
                   // handler that real socket failures use. The handler may change ShowMsgBox or
                   // ErrorMsg, which is why both are read back afterwards.
                   MUSocketConnectEventArgs MUSocke = new MUSocketConnectEventArgs();

                   // Formats the localized text with no arguments.
                   string ErrorMsg = string.Format(TMLocalization.Get("STR_LIANJIEYOUXIWUQI2203"));
                   MUSocke.ErrorMsg = ErrorMsg;
                   MUSocke.ReturnStartPage = true;
                   MUSocke.ShowMsgBox = true;
                   GameSocketFailed(this, MUSocke);

                   // The box appears only if the failure handler left ShowMsgBox set to true.
                   if (MUSocke.ShowMsgBox)
                   {
                       DalbeNo.MessageBoxStyle1(MUSocke.ErrorMsg, emptyMessageBoxCallback ?? (emptyMessageBoxCallback = delegate (GameObject s)
                       {
                       }));

                   }

                   return false;
               }
           }

           return true;

       }

    /// <summary>
    /// Removes the four subscriptions InitNetwork adds, so calling it a second time has no further
    /// effect. The last removal matches only if GetInstance returns the same object that was
    /// subscribed.
    /// </summary>
    protected void ClearNetwork()
    {
        GameInstance.Game.SocketFailed -= GameSocketFailed;
        GameInstance.Game.SocketSuccess -= GameSocketSuccess;
        GameInstance.Game.SocketCommand -= GameSocketCommand;
        GameInstance.Game.SocketCommand -= GameSocketCenterManager.GetInstance().GameSocketCommand;
    }

    /// <summary>
    /// Unsubscribes first and disconnects second, so this class's handlers are already detached
    /// when the connection goes away.
    /// </summary>
    protected void CloseNetwork()
    {
        ClearNetwork();
        GameInstance.Game.Disconnect();
    }

    /// <summary>
    /// Reads the return code from field 0. A code of 0 tells the open rebate window that the claim
    /// succeeded, -1002 shows one hint, and any other code shows a generic hint. With null or empty
    /// fields it only hides the waiting indicator.
    /// </summary>
    private void CMD_SPR_GET_CONSUME_FANLI_Respond(MUSocketConnectEventArgs e)
    {
        // Hides the waiting indicator before anything else, so it is dismissed whatever the
        // outcome.
        Super.HideNetWaiting();

        if (e.fields != null && e.fields.Length > 0)
        {
            int retCode =  Global.SafeConvertToInt32(e.fields[0]);
            if (retCode == 0)
            {
                //领取成功
                FuLiGiftXiaoFeiLogic uiLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_FuLiGiftXiaoFei) as FuLiGiftXiaoFeiLogic;
                if (uiLogic != null && uiLogic.isOpen())
                {
                    uiLogic.LingQuChengGong();
                }
            }
            else if(retCode == -1002)
            {
                Super.HintMainText(TMLocalization.Get("STR_WEIDACHENGMUBIAOBU3447"), 0, MainHintLogic.HintIconType.Goods);
            }
            else
            {
                Super.HintMainText(TMLocalization.Get("STR_LINGQUSHIBAI3448"), 0, MainHintLogic.HintIconType.Goods);
            }
        }
    }

    /// <summary>
    /// Passes the raw text of field 0 to the window unparsed, and only when the window is open.
    /// </summary>
    private void CMD_SPR_QUERY_CONSUME_FANLI_Respond(MUSocketConnectEventArgs e)
    {
        Super.HideNetWaiting();

        FuLiGiftXiaoFeiLogic uiLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_FuLiGiftXiaoFei) as FuLiGiftXiaoFeiLogic;
        if (uiLogic != null && uiLogic.isOpen())
        {
            uiLogic.RefreshData(e.fields[0]);
        }
    }

    /// <summary>
    /// Field 0 equal to 1 sets the open flag; any other number clears it. Fields 1 and 2, when
    /// present, are the start and end times with '&amp;' turned into ':', so "10&amp;30" becomes
    /// "10:30". When either field is missing, the previously stored time is kept.
    /// </summary>
    private void CMD_SPR_QUERY_7DAY_ISOPENRespond(MUSocketConnectEventArgs e)
    {
        Super.HideNetWaiting();

        if (e.fields != null && e.fields.Length > 0)
        {
            int newSerDay = Global.SafeConvertToInt32(e.fields[0]);
            Global.Data.xinFuKuangHuanIsOpen = (newSerDay == 1);
            if (e.fields.Length > 1)
            {
                Global.Data.xinfuKuangHuanStartTime = e.fields[1].Replace('&',':');
            }

            if (e.fields.Length > 2)
            {
                Global.Data.xinfuKuangHuanEndTime = e.fields[2].Replace('&', ':');
            }

            MUDebug.Log(string.Format("新服狂欢活动时间：{0}-{1}", Global.Data.xinfuKuangHuanStartTime, Global.Data.xinfuKuangHuanEndTime));
            // The main UI may not exist yet. The flag still stays in Global.Data for whoever reads
            // it later.
            if (GameUIFrameLogic.GetInstance().m_MainUILogic != null)
            {
                GameUIFrameLogic.GetInstance().m_MainUILogic.SetXinFuKuangHuanOpen(Global.Data.xinFuKuangHuanIsOpen);
            }
        }
    }

    /// <summary>
    /// Deserializes a map from int keys to lists of activity entries. This happens even when the
    /// window is closed. A null result is swapped for an empty map only on the path that calls the
    /// window, so the window never receives null.
    /// </summary>
    private void CMD_SPR_QUERY_7DAY_INFORespond(MUSocketConnectEventArgs e)
    {
        Super.HideNetWaiting();

        Dictionary<int, List<SevenDaysActivityData2Client>> bodyBase = DataHelperEx.BytesToObject<Dictionary<int, List<SevenDaysActivityData2Client>>>(e.bytesData, 0, e.bytesData.Length);
        XinFuKuangHuanLogic uiLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_SevenDayActivity) as XinFuKuangHuanLogic;
        if (uiLogic != null && uiLogic.isOpen())
        {
            if (bodyBase == null)
            {
                bodyBase = new Dictionary<int, List<SevenDaysActivityData2Client>>();
            }
            uiLogic.NotifyServerInitData(bodyBase);
        }
    }

    /// <summary>
    /// Needs at least seven fields. Field 3 is the discount and field 4 is the needed count, the
    /// reverse of the order the locals are declared in. Convert.ToInt32 throws a FormatException on
    /// non-numeric text.
    /// </summary>
    private void CMD_SPR_FEACH_7DAY_AWARDRespond(MUSocketConnectEventArgs e)
    {
        Super.HideNetWaiting();
        if (!AssertNetworkException(e.fields.Length >= 7, e.fields.Length, (TCPGameServerCmds)e.CmdID))
            return;
        int result = Convert.ToInt32(e.fields[0]);
        int awardIndex = Convert.ToInt32(e.fields[1]);
        int taskIndex = Convert.ToInt32(e.fields[2]);
        int needCount = Convert.ToInt32(e.fields[4]);
        int discount = Convert.ToInt32(e.fields[3]);
        int groupId = Convert.ToInt32(e.fields[5]);
        int isbuy = Convert.ToInt32(e.fields[6]);
        // Falls back to 2 when the server sends exactly seven fields; an eighth field overrides
        // it.
        int index = 2;
        if (e.fields.Length >= 8)
        {
            index = Convert.ToInt32(e.fields[7]);
        }
        XinFuKuangHuanLogic uiLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_SevenDayActivity) as XinFuKuangHuanLogic;
        if (uiLogic != null && uiLogic.isOpen())
        {
            // Argument order here is task index, needed count, discount, result, group, bought
            // flag, index.
            uiLogic.NotifyServerResult(taskIndex, needCount, discount, result, groupId, isbuy, index);
        }
    }

    /// <summary>
    /// Deserializes the task data and forwards it to the open window without a null check on the
    /// result.
    /// </summary>
    private void CMD_SPR_QUERY_7DAY_TASK_DATARespond(MUSocketConnectEventArgs e)
    {
        Super.HideNetWaiting();
        SevenTaskData bodyBase = DataHelperEx.BytesToObject<SevenTaskData>(e.bytesData, 0, e.bytesData.Length);
        XinFuKuangHuanLogic uiLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_SevenDayActivity) as XinFuKuangHuanLogic;
        if (uiLogic != null && uiLogic.isOpen())
        {
            uiLogic.RefreshAward(bodyBase);
        }
    }

    /// <summary>
    /// A code of 0 reads the item index from field 1 and refreshes that entry in the open window.
    /// The codes -1001 and -1002 show their own hints, and every other code shows the generic
    /// failure hint.
    /// </summary>
    private void CMD_SPR_GET_TASK_NUM_AWARDRespond(MUSocketConnectEventArgs e)
    {
        Super.HideNetWaiting();

        if (!AssertNetworkException(e.fields.Length >= 1, e.fields.Length, (TCPGameServerCmds)e.CmdID))
            return;

        int retCode = Convert.ToInt32(e.fields[0]);
        if (retCode == 0)
        {
            int selfIndex = Convert.ToInt32(e.fields[1]);
            XinFuKuangHuanLogic uiLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_SevenDayActivity) as XinFuKuangHuanLogic;
            if (uiLogic != null && uiLogic.isOpen())
            {
                uiLogic.RefreshAwardItem(selfIndex);
            }
        }
        else if (retCode == -1001)
        {
            Super.HintMainText(TMLocalization.Get("STR_JIANGLIYILINGQU3449"), 0, MainHintLogic.HintIconType.Goods);
        }
        else if (retCode == -1002)
        {
            // Uses the same text key as the -1002 branch of the consume rebate handler.
            Super.HintMainText(TMLocalization.Get("STR_WEIDACHENGMUBIAOBU3447"), 0, MainHintLogic.HintIconType.Goods);
        }
        else
        {
            Super.HintMainText(TMLocalization.Get("STR_LINGQUSHIBAI3448"), 0, MainHintLogic.HintIconType.Goods);
        }
    }

    /// <summary>
    /// Applies a full shield snapshot from the server. It marks the shield equipped and open,
    /// stores it on the role, and mirrors its level into common parameter 52. It then refreshes the
    /// scene and the ShengWang tip, and redraws the ShengWang window when it is open.
    /// </summary>
    private void DunPai_Data(MUSocketConnectEventArgs e)
    {
        ShieldData shieldData = DataHelperEx.BytesToObject<ShieldData>(e.bytesData, 0, e.bytesData.Length);


        // Looked up before the null check on the payload; the lookup yields null when the window
        // was never created.
        ShengWangUILogic shengwangUIlogic = GameUIFrameLogic.GetInstance().
                                                     GetUIInstanceByType(E_UIWindows_Type.
                                                                         E_UIWindows_ShengWang) as ShengWangUILogic;

        if (shieldData != null)
        {
            if (Global.Data != null && Global.Data.roleData != null)
            {
                ShieldData myshielddata = Global.Data.roleData.MyShieldData;
                // These two flags are forced to true on every snapshot, whatever the payload
                // carried.
                shieldData.IsEquip = true;
                shieldData.IsOpen = true;
                Global.Data.roleData.MyShieldData = shieldData;

                // Parameter 52 is only overwritten when the key already exists; this code never
                // adds it.
                if (shieldData != null && Global.Data.roleData.RoleCommonUseIntPamams!=null && Global.Data.roleData.RoleCommonUseIntPamams.ContainsKey(52))
                {
                    Global.Data.roleData.RoleCommonUseIntPamams[52] = shieldData.Level;
                }
                scene.ServerChangeCode(null);
            }
            // Runs whenever the payload deserialized, whether or not role data was there to
            // update.
            int hintValue = Global.GetRoleCommonUseParamsValue(RoleCommonUseIntParamsIndexs.ShengWang);
            ActivityTipManager.ShengHuiTip(hintValue);
            // Only the four success-like result types redraw the window, using the shield's Star
            // as the window index. The error results listed below do nothing here.
            switch (shieldData.ResultType)
            {
                case (int)ShieldErrorType.Succeed:
                case (int)ShieldErrorType.Created:
                case (int)ShieldErrorType.Upgrate:
                case (int)ShieldErrorType.ShengJie:
                    {
                        if (shengwangUIlogic != null && shengwangUIlogic.isOpen())
                        {
                            shengwangUIlogic.index = shieldData.Star;
                            shengwangUIlogic.ClearStar();
                            shengwangUIlogic.UpdateModel();
                            shengwangUIlogic.InitData();
                        }
                        break;
                    }
                case (int)ShieldErrorType.TitleNotExist:
                    {
                        break;
                    }
                case (int)ShieldErrorType.TalentLessLv:
                    {
                        break;
                    }
                case (int)ShieldErrorType.CoinNotEnough:
                    {
                        break;
                    }
                default:
                    break;

            }


            // Runs after the switch for every result type, so the part data is refreshed even on
            // error results.
            if (shengwangUIlogic != null && shengwangUIlogic.isOpen())
            {
                shengwangUIlogic.InitPartData(false);

            }
        }



    }

    /// <summary>
    /// Handles an upgrade reply. On the ShengJie result it opens the grade-up window with before
    /// and after values. It then charges the star cost against the window's ShengWang total, stores
    /// the new shield data and reacts per result.
    /// </summary>
    private void DunPai_Shield_Up(MUSocketConnectEventArgs e)
    {
        ShieldData shieldData = DataHelperEx.BytesToObject<ShieldData>(e.bytesData, 0, e.bytesData.Length);
        if (shieldData != null && shieldData.ResultType == (int)ShieldErrorType.ShengJie)
        {
            TMAudioManager.Instance.PlaySound("HUD_Spirit_UpgradeStar", 1);
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_GrapeUpSuccess, true, false);

            //升阶成功显示东西
            GradeUpSuccessLogic uiLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_GrapeUpSuccess) as GradeUpSuccessLogic;
            if (uiLogic != null)
            {
                // Role data still holds the old shield here, because the new data is only stored
                // further down. That is what makes the before and after columns differ; storing it
                // earlier would show the new values twice.
                if (Global.Data.roleData.MyShieldData != null)
                {
                    //升阶成功（2314：{0}阶）
                    DictionaryView<int, GradeUpData> datas = new DictionaryView<int, GradeUpData>();
                    // Row key 1 holds the level line, comparing the old level with the new one.
                    GradeUpData roleLvData = new GradeUpData(1,string.Format(TMLocalization.Get("STR_JIE2314"), Global.Data.roleData.MyShieldData.Level),
                                                             string.Format(TMLocalization.Get("STR_JIE2314"), shieldData.Level),
                                                             string.Empty);

                    datas.Add(1, roleLvData);
                    // The first and second lists are built from the old level and star; the third
                    // list comes from the new ones.
                    List<string> lists = ShengWangVO.GetDunPaiPropsStrList(Global.Data.roleData.MyShieldData.Level, Global.Data.roleData.MyShieldData.Star);
                    List<string> PropList = ShengWangVO.GetDunPaiPropsNameList(Global.Data.roleData.MyShieldData.Level, Global.Data.roleData.MyShieldData.Star);
                    List<string> afterlists = ShengWangVO.GetDunPaiPropsStrList(shieldData.Level, shieldData.Star);
                    if (lists != null && afterlists != null && PropList != null)
                    {
                        if (PropList.Count > 0)
                        {
                            for (int i = 0; i < PropList.Count; i++)
                            {
                               
                                // Attribute rows use keys 2+i. With three property names the rows
                                // are 2, 3 and 4, and any row is skipped when either value list
                                // has fewer than i+1 entries.
                                if (lists.Count > i && afterlists.Count>i)
                                {
                                    GradeUpData databefore = new GradeUpData(2 + i, string.Empty, string.Empty, string.Empty);
                                    databefore.AttName = PropList[i];
                                    databefore.BeforeVal = lists[i].ToString();
                                    databefore.AffterVal = afterlists[i].ToString();
                                    datas.Add(2+i, databefore);
                                }
                            }
                        }
                    }

                    uiLogic.ShowData(string.Empty,datas, 0);
                    // GetListTips fills the dictionary through the ref parameter, starting from
                    // null, and the result is then pushed to the tips.
                    Dictionary<int, bool> activityCountDict = null;
                    ActivityTabData.GetListTips(ref activityCountDict, ActivityType.ShengWang);
                    ActivityTabData.RefreshTips(activityCountDict);
                    activityCountDict = null;

                }
            }
        }

        // This also reads the old shield from role data, so the cost charged is the NeedShengWang
        // of the star being left. For example, a total of 500 with a need of 120 becomes 380. It
        // runs for every result type, not only upgrades.
        ShengWangUILogic shengwangUIlogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ShengWang) as ShengWangUILogic;
        if (shengwangUIlogic != null && shengwangUIlogic.isOpen() &&  Global.Data.roleData.MyShieldData!=null)
        {
            ShengWangVO shengwangvo = ConfigVO<ShengWangVO>.Instance.GetData(Global.Data.roleData.MyShieldData.Level);
            if (shengwangvo != null && shengwangvo.AllItemVO != null)
            {
                if(shengwangvo.AllItemVO.ContainsKey(Global.Data.roleData.MyShieldData.Star))
                {
                   
                    int NeedShengWang = shengwangvo.AllItemVO[Global.Data.roleData.MyShieldData.Star].NeedShengWang;
                    bool noneedshengwang = shengwangUIlogic.shengwang >= NeedShengWang;
                    shengwangUIlogic.shengwang -= NeedShengWang;
                } 
            }

            // The tip is updated with the total left after the deduction.
            ActivityTipManager.ShengHuiTip(shengwangUIlogic.shengwang);
        }

        // The new shield is stored here for every result. The switch then runs whenever the window
        // object exists, even if it is closed.
        if (shieldData != null)
        {
            Global.Data.roleData.MyShieldData = shieldData;

            if (shengwangUIlogic != null)
            {
                switch (shieldData.ResultType)
                {
                    case (int)ShieldErrorType.Succeed:
                        {
                            break;
                        }
                    // A newly created shield plays a sound and rebuilds the part data with true;
                    // the Upgrate result rebuilds it with false.
                    case (int)ShieldErrorType.Created:
                        {
                            TMAudioManager.Instance.PlaySound("HUD_Player_BadgeUpgrade", 1);
                            shengwangUIlogic.InitPartData(true);
                            break;
                        }
                    case (int)ShieldErrorType.Upgrate:
                        {
                            shengwangUIlogic.InitPartData(false);
                            break;
                        }
                    case (int)ShieldErrorType.ShengJie:
                        {
                            Super.HintMainText(TMLocalization.Get("STR_SHENGHUISHENGJIECHENGGONG3450"), 0, MainHintLogic.HintIconType.Goods);
                            // The next shield is opened and parameter 52 is mirrored only when
                            // role data and its parameter map exist, but the scene refresh below
                            // runs either way.
                            if (shieldData!=null && Global.Data != null && Global.Data.roleData != null && Global.Data.roleData.RoleCommonUseIntPamams!=null)
                            {
                                shengwangUIlogic.OpenNextDunPai(true, 1);        
                                if(Global.Data.roleData.RoleCommonUseIntPamams.ContainsKey(52))
                                {
                                    Global.Data.roleData.RoleCommonUseIntPamams[52] = shieldData.Level;
                                }
                            }
                             scene.ServerChangeCode(null);

                            break;
                        }
                    case (int)ShieldErrorType.TitleNotExist:
                        {
                            // Steps the window's index back by one; the TalentLessLv result does
                            // the same.
                            shengwangUIlogic.index--;
            
                            break;
                        }
                    case (int)ShieldErrorType.TalentLessLv:
                        {
                            shengwangUIlogic.index--;
                            break;
                        }
                    // An insufficient-coin result still rebuilds the part data, so the window
                    // shows the server's current state.
                    case (int)ShieldErrorType.CoinNotEnough:
                        {
                            shengwangUIlogic.InitPartData(false);
                            break;

                        }
                    default:
                        break;
                }


            }
        }


    }

    /// <summary>
    /// Stores the equip reply as the role's shield for every result type. Only the Created result
    /// asks the window, open or closed, to update its equip status.
    /// </summary>
    private void DunPai_Shield_Equip(MUSocketConnectEventArgs e)
    {
        ShieldData shieldData = DataHelperEx.BytesToObject<ShieldData>(e.bytesData, 0, e.bytesData.Length);
        ShengWangUILogic shengwangUIlogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ShengWang) as ShengWangUILogic;
        if (shieldData != null)
        {
            Global.Data.roleData.MyShieldData = shieldData;

            switch (shieldData.ResultType)
            {
                case (int)ShieldErrorType.Succeed:  
                    {
                        break;
                    }
                case (int)ShieldErrorType.Created:
                    {
                        if (shengwangUIlogic != null)
                        {
                            shengwangUIlogic.UpdateIsEquipStatus();
                        }
                     
                        break;
                    }
                case (int)ShieldErrorType.Upgrate:
                    {
                        break;
                    }
                case (int)ShieldErrorType.ShengJie:
                    {
                        break;
                    }
                case (int)ShieldErrorType.TitleNotExist:
                    {

                        break;
                    }
                case (int)ShieldErrorType.TalentLessLv:
                    {

                        break;
                    }
                case (int)ShieldErrorType.CoinNotEnough:
                    {
                        break;

                    }
                default:
                    break;
            }

            
        }

    }

    /// <summary>
    /// Reads the role id, a visibility flag and the shield level from fields 0 to 2, and reloads
    /// that role's shield sprite. Convert.ToBoolean accepts only "True" or "False" in any case and
    /// throws a FormatException on text such as "1".
    /// </summary>
    private void DunPai_Change(MUSocketConnectEventArgs e)
    {
        int roleID = Convert.ToInt32(e.fields[0]);
        bool bshow = Convert.ToBoolean(e.fields[1]);
        int shieldlv = Convert.ToInt32(e.fields[2]);
        scene.ReloadShieldSprite(roleID,bshow,shieldlv);
    }

    /// <summary>
    /// Updates the secret store state. The Sell and OutTime states reset the stored purchase id for
    /// this role to 0. A non-negative error code stores the info, toggles tip 3021 and refreshes
    /// the store UI. The codes -1 to -6 each show a hint, and any other negative code is ignored.
    /// </summary>
    private void CMD_SPR_SECRESTORE_INFO_Respond(MUSocketConnectEventArgs e)
    {
        SecreStoreInfo secreInfo = DataHelperEx.BytesToObject<SecreStoreInfo>(e.bytesData, 0, e.bytesData.Length);
        if (secreInfo != null)
        {
            if (secreInfo.state == (int)enSecreStoreState.Sell || secreInfo.state == (int)enSecreStoreState.OutTime)
            {
                //清除本地购买商品ItemID
                if (Global.Data != null)
                {
                    // The key includes the role id, so each role has its own entry. For example,
                    // role 1001 uses "SecretStoreBuyID1001".
                    PlayerPrefs.SetInt("SecretStoreBuyID" + Global.Data.RoleID, 0);
                }
            }

            if (secreInfo.errorCode >= 0)
            {
                //通知商城刷新数据
                if (Global.Data != null)
                {
                    Global.Data.secreStoreInfo = secreInfo;

                    // A stored purchase id above 0 turns a NotBegin state into Sell locally.
                    // GetInt returns 0 when the key is missing, so a role with no entry is never
                    // changed.
                    if (PlayerPrefs.GetInt("SecretStoreBuyID" + Global.Data.RoleID) > 0 
                        && Global.Data.secreStoreInfo.state == (int)enSecreStoreState.NotBegin)
                    {
                        Global.Data.secreStoreInfo.state = (int)enSecreStoreState.Sell;
                    }

                    // The tip 3021 is active only in the Enough state and switched off in every
                    // other state.
                    if (Global.Data.secreStoreInfo.state == (int)enSecreStoreState.Enough)
                    {
                        ActivityTipManager.SetActivityTipItemActive(3021, true);
                    }
                    else
                    {
                        ActivityTipManager.SetActivityTipItemActive(3021, false);
                    }
                }

                // The main UI store entry is refreshed only in the MainCity and ZhanMengLingDi
                // scenes. The store window below is re-initialised if open in any scene.
                SceneUIClasses mapClasss = Global.GetMapSceneUIClass();
                if (mapClasss == SceneUIClasses.MainCity ||
                    mapClasss == SceneUIClasses.ZhanMengLingDi)
                {//主城暂时显示
                    if (GameUIFrameLogic.GetInstance().m_MainUILogic != null)
                    {
                        GameUIFrameLogic.GetInstance().m_MainUILogic.UpdateSecretStore();
                    }
                }

                SecretStoreUILogic uiLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_SecretStore) as SecretStoreUILogic;
                if (uiLogic != null && uiLogic.isOpen())
                {
                    uiLogic.InitController();
                }
            }
            else if (secreInfo.errorCode == -1)
            {
                Super.HintMainText(TMLocalization.Get("STR_SHENMIMAIJIAWEIBEI3451"), 0, MainHintLogic.HintIconType.Goods);
            }
            else if (secreInfo.errorCode == -2)
            {
                Super.HintMainText(TMLocalization.Get("STR_SHENMISHANGRENPEIZHI3452"), 0, MainHintLogic.HintIconType.Goods);
            }
            else if (secreInfo.errorCode == -3)
            {
                Super.HintMainText(TMLocalization.Get("STR_MEIYOUGOUMAIBUNENG3453"), 0, MainHintLogic.HintIconType.Goods);
            }
            else if (secreInfo.errorCode == -4)
            {
                Super.HintMainText(TMLocalization.Get("STR_BUZAIHUODONGQIJIAN3454"), 0, MainHintLogic.HintIconType.Goods);
            }
            else if (secreInfo.errorCode == -5)
            {
                Super.HintMainText(TMLocalization.Get("STR_YIJINGLINGQUBUNENG3455"), 0, MainHintLogic.HintIconType.Goods);
            }
            else if (secreInfo.errorCode == -6)//系统屏蔽
            {
                Super.HintMainText(DalbeNo.GetStringByLocalization("STR_ERROR_SYSTEMOPEN"), 0, MainHintLogic.HintIconType.Goods);
            }
        }
    }

    /// <summary>
    /// Handles the store award reply. On a non-negative code it deletes the role's stored purchase
    /// id and stores the new info. Inside MainCity or ZhanMengLingDi it refreshes the main UI and,
    /// if the store window is open, calls DalbeNo.UI on it. The codes -1 to -5 show hints, and -6
    /// has no branch here.
    /// </summary>
    private void CMD_SPR_SECRESTORE_AWARD_Respond(MUSocketConnectEventArgs e)
    {
        SecreStoreInfo secreInfo = DataHelperEx.BytesToObject<SecreStoreInfo>(e.bytesData, 0, e.bytesData.Length);
        if (secreInfo.errorCode >= 0)
        {
            if (Global.Data != null)
            {
                //清除本地购买商品ItemID
                PlayerPrefs.DeleteKey("SecretStoreBuyID" + Global.Data.RoleID);
                // Writes the preference change to disk right away; the info handler's SetInt is
                // not followed by a Save.
                PlayerPrefs.Save();

                Global.Data.secreStoreInfo = secreInfo;
            }

            SceneUIClasses mapClasss = Global.GetMapSceneUIClass();
            if (mapClasss == SceneUIClasses.MainCity ||
                mapClasss == SceneUIClasses.ZhanMengLingDi)
            {//主城暂时显示
                if (GameUIFrameLogic.GetInstance().m_MainUILogic != null)
                {
                    GameUIFrameLogic.GetInstance().m_MainUILogic.UpdateSecretStore();
                }

                // Unlike the info handler, the store window is only acted on inside the scene
                // check.
                SecretStoreUILogic uiLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_SecretStore) as SecretStoreUILogic;
                if (uiLogic != null && uiLogic.isOpen())
                {
                    DalbeNo.UI(E_UIWindows_Type.E_UIWindows_SecretStore, false, false, true);
                }
            }
        }
        else if (secreInfo.errorCode == -1)
        {
            Super.HintMainText(TMLocalization.Get("STR_SHENMIMAIJIAWEIBEI3451"), 0, MainHintLogic.HintIconType.Goods);
        }
        else if (secreInfo.errorCode == -2)
        {
            Super.HintMainText(TMLocalization.Get("STR_SHENMISHANGRENPEIZHI3452"), 0, MainHintLogic.HintIconType.Goods);
        }
        else if (secreInfo.errorCode == -3)
        {
            Super.HintMainText(TMLocalization.Get("STR_MEIYOUGOUMAIBUNENG3453"), 0, MainHintLogic.HintIconType.Goods);
        }
        else if (secreInfo.errorCode == -4)
        {
            Super.HintMainText(TMLocalization.Get("STR_BUZAIHUODONGQIJIAN3454"), 0, MainHintLogic.HintIconType.Goods);
        }
        else if (secreInfo.errorCode == -5)
        {
            Super.HintMainText(TMLocalization.Get("STR_YIJINGLINGQUBUNENG3455"), 0, MainHintLogic.HintIconType.Goods);
        }
    }
} 
