/*
 * Handles server responses for the dig and ornament draw features. Each handler reads either the
 * text fields or the serialized byte payload of the event. Some handlers update the local player's
 * role data and refresh the currency display. Others pass the decoded result to a UI window, but
 * only when that window exists and is open, so data that arrives while the window is closed is
 * dropped rather than kept. Currency handlers act only when the first field matches the local
 * RoleID. They treat the second field as the new absolute total, not as a change.
 */
using System.Net.Sockets;
using UnityEngine;
using System.Collections.Generic;
using Server.Data;
using Server.Tools;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Mellalia.Contract.Data;

public partial class PlayZone : BasePlayZone, ISystemHelpPart
{
    /// <summary>
    /// Fields are roleId, then the new dig currency total. The total replaces the stored value. For
    /// example, stored 100 and received 130 shows a gain hint of 30 and stores 130. Received 80
    /// shows no hint and stores 80.
    /// </summary>
    private void CMD_DIGMONEY_CHANGE_Respond(MUSocketConnectEventArgs e)
    {
        if (e.fields != null && e.fields.Length >= 2)
        {
            int roleId = Global.SafeConvertToInt32(e.fields[0]);
            int digMoney = int.Parse(e.fields[1]);
            if (Global.Data.roleData.RoleID == roleId)
            {
                // Only increases produce a hint. Equal or lower totals are stored silently.
                if (Global.Data.roleData.DigMoney < digMoney)
                {
                    int num = digMoney - Global.Data.roleData.DigMoney;
                    Super.HintMainText(TMLocalization.Get("STR_HUODEJULONGBI3493") + num);
                }

                Global.Data.roleData.DigMoney = digMoney;
                UIGlobal.RefreshHuoBi(19);
            }
        }
    }

    /// <summary>
    /// Same flow as the dig currency handler, but for FairyLingJingMoney. The difference is shown
    /// with its own localized prefix, and the refresh call passes -1 instead of 19.
    /// </summary>
    private void CMD_FAIRYLINGJINGMONEY_CHANGE_Respond(MUSocketConnectEventArgs e)
    {
        if (e.fields != null && e.fields.Length >= 2)
        {
            int roleId = Global.SafeConvertToInt32(e.fields[0]);
            int lingjingMoney = int.Parse(e.fields[1]);
            if (Global.Data.roleData.RoleID == roleId)
            {
                if (Global.Data.roleData.FairyLingJingMoney < lingjingMoney)
                {
                    int num = lingjingMoney - Global.Data.roleData.FairyLingJingMoney;
                    Super.HintMainText(TMLocalization.Get("STR_HUODELINGJING1") + num);
                }

                Global.Data.roleData.FairyLingJingMoney = lingjingMoney;
                UIGlobal.RefreshHuoBi(-1);
            }
        }
    }

    /// <summary>
    /// 锦鲤的剩余挖矿次数
    /// </summary>
    private void CMD_DIGSCORE_CHANGE_Respond(MUSocketConnectEventArgs e)
    {
        // Unlike the two currency handlers above, the score is stored without any hint, whether it
        // rises or falls.
        if (e.fields != null && e.fields.Length >= 2)
        {
            int roleId = Global.SafeConvertToInt32(e.fields[0]);
            int digScore = int.Parse(e.fields[1]);
            if (Global.Data.roleData.RoleID == roleId)
            {
                Global.Data.roleData.DigScore = digScore;
                UIGlobal.RefreshHuoBi(-1);
            }
        }
    }

    /// <summary>
    /// The payload is a serialized list of log entries. A null or empty list is ignored. Entries
    /// are appended to the dragon window only while it is open.
    /// </summary>
    private void CMD_SPR_DIG_GET_DIGLOGINFO_Respond(MUSocketConnectEventArgs e)
    {
        List<DigLog> log = DataHelperEx.BytesToObject<List<DigLog>>(e.bytesData, 0, e.bytesData.Length);
        if (log != null && log.Count > 0)
        {
            NewDragonUILogic win = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_NewDragonUI) as NewDragonUILogic;
            if (win != null)
            {
                if (win.isOpen())
                    win.AddLog(log);
            }
        }
    }

    private void CMD_SPR_DIG_DUIHUAN_TIMES_Respond(MUSocketConnectEventArgs e)
    {
        // The payload is decoded before the window is checked, so it is decoded even when the
        // window is closed.
        Dictionary<int, int> log = DataHelperEx.BytesToObject<Dictionary<int, int>>(e.bytesData, 0, e.bytesData.Length);
        BaoZangJiFenLogic win = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWIndows_BaoZangJiFen) as BaoZangJiFenLogic;
        if (win != null)
        {
            if (win.isOpen())
            {
                // A null or empty dictionary is passed on as null. The window then receives one
                // value for both cases.
                if (log != null && log.Count > 0)
                {
                    win.LoadDuiHuanDir(log);
                }
                else
                {
                    win.LoadDuiHuanDir(null);
                }
            }
        }
    }
    /// <summary>
    /// 收到双倍倒计时处理
    /// </summary>
    private void CMD_SPR_JULONG_MULTIPLE_TIME_Respond(MUSocketConnectEventArgs e)
    {
        if (e.fields != null && e.fields.Length >= 2)
        {
            // Fields are the start and end ticks. The event type is optional and stays 0 when only
            // two fields arrive.
            long startTime = long.Parse(e.fields[0]);
            long endTime = long.Parse(e.fields[1]);
            int juLongStarType = 0;
            if (e.fields.Length >= 3)
            {
                juLongStarType = int.Parse(e.fields[2]);  //巨龙之星活动类型
            }
            NewDragonUILogic win = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_NewDragonUI) as NewDragonUILogic;
            if (win != null)
            {
                if (win.isOpen())
                {
                    win.HandleTicks(startTime, endTime, juLongStarType);
                }
            }
        }
    }

    /// <summary>
    /// 饰品抽奖获取信息
    /// </summary>
    private void CMD_STOC_TTOO_GETINFO_RET_Respond(MUSocketConnectEventArgs e)
    {
        STTOO_GetInfo_Ret result = DataHelperEx.BytesToObject<STTOO_GetInfo_Ret>(e.bytesData, 0, e.bytesData.Length);
        // A null decode ends handling before the activity tip is touched.
        if (null == result)
        {
            return;
        }

        // A non-empty mapped error string means the request failed. The hint is shown, and neither
        // the window nor the free-draw tip is updated.
        string strTTOO = ShiPinManager.ErrorCodeHandler_ErrCode_TTOO(result.nErrCode);
        if (!string.IsNullOrEmpty(strTTOO))
        {
            Super.HintMainText(strTTOO);
            return;
        }
        NewDragonUILogic win = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_NewDragonUI) as NewDragonUILogic;
        if (win != null)
        {
            if (win.isOpen())
            {
                win.ProcessShiPinData(result);
            }
        }
        // The tip follows the free single-draw flag and is updated even when the window is closed.
        ActivityTipManager.SetActivityTipItemActive(ActivityTipTypes.ShiPinChouJiang, result.bHaveFreeOneDigChance);
    }

    /// <summary>
    /// 饰品抽奖返回
    /// </summary>
    private void CMD_STOC_TTOO_DIG_RET_Respond(MUSocketConnectEventArgs e)
    {
        STTOO_DIG_RET result = DataHelperEx.BytesToObject<STTOO_DIG_RET>(e.bytesData, 0, e.bytesData.Length);
        // The flag separates reward handling from the continue step. On a null payload or an error
        // code the award is skipped, but ContinueClick is still called whenever the window is
        // open.
        bool bNeedProcessSuccess = true;
        if (null == result)
        {
            bNeedProcessSuccess = false;
        }
        else
        {
            string strTTOO = ShiPinManager.ErrorCodeHandler_ErrCode_TTOO(result.nErrCode);
            if (!string.IsNullOrEmpty(strTTOO))
            {
                Super.HintMainText(strTTOO);
                bNeedProcessSuccess = false;
            }
        }

        NewDragonUILogic win = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_NewDragonUI) as NewDragonUILogic;
        if (win != null)
        {
            if (win.isOpen())
            {
                if (bNeedProcessSuccess)
                {
                    win.ProcessShiPinDigAward(result);
                }
                win.ContinueClick();
            }
        }
    }

    /// <summary>
    /// 饰品积分的变化
    /// </summary>
    private void CMD_STOC_UPDATE_ORNAMENT_SCORE_Respond(MUSocketConnectEventArgs e)
    {
        SUPDATE_ORNAMENT_SCORE result = DataHelperEx.BytesToObject<SUPDATE_ORNAMENT_SCORE>(e.bytesData, 0, e.bytesData.Length);

        if (null == result)
        {
            return;
        }

        // The ornament score is replaced with the server value, not added to.
        Global.Data.roleData.OrnamentScore = result.nOrnamentScore;
        UIGlobal.RefreshHuoBi(-1);
    }

    /// <summary>
    /// 巨龙是否双倍的状态
    /// </summary>
    private void CMD_SPR_CMD_SPR_QUERY_MULTIPLE_Respond(MUSocketConnectEventArgs e)
    {
        if (e.fields != null && e.fields.Length >= 2)
        {
            // bool.Parse accepts only the words True or False, in any case and with surrounding
            // whitespace. It throws on anything else, so the fields must be sent as those words
            // rather than 0 or 1.
            bool bJuLongMultiplier = bool.Parse(e.fields[0]);  //巨龙福卡是否双倍
            bool bShiPinMultiplier = bool.Parse(e.fields[1]);  //饰品福卡是否双倍
            NewDragonUILogic win = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_NewDragonUI) as NewDragonUILogic;
            if (win != null)
            {
                if (win.isOpen())
                {
                    win.SetIconIsDouble(bJuLongMultiplier, bShiPinMultiplier);
                }
            }
        }
    }

    private void CMD_SPR_DIG_BUY_GIFT_Respond(MUSocketConnectEventArgs e)
    {
        if (e.fields != null && e.fields.Length > 0)
        {
            // Only the first field, the gift id, is read. The gift window must be open to receive
            // it.
            var giftV2Id = int.Parse(e.fields[0]);
            LiBaoDetailUILogic win = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_GiftDragon) as LiBaoDetailUILogic;
            if (win != null)
            {
                if (win.isOpen())
                    win.HandleBuyGift(giftV2Id);
            }
        }
    }


}
