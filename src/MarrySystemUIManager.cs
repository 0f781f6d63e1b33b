/*
 * Holds the client's view of the marriage feature and handles the server replies for it. Outgoing
 * steps check local rules in IsAchieveMarry before opening the proposal window, or send plain
 * colon-separated strings to the server. Incoming CMD_SPR_MARRY_* handlers first check the field
 * count with AssertNetworkException, then turn the numeric result into a hint through IsRequestOK.
 * Static state shared by every handler includes the player's own MarriageData, the spouse's
 * MarriageData_EX and a queue of role IDs whose proposals are pending. Each change to that queue
 * is mirrored into the hint queue UI through OnQiuHunListChange.
 */
using AldaRix;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Server.Data;
using Server.Tools;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Every member is static, so all handlers and windows share one copy of the marriage state for the
/// current client session.
/// </summary>
internal class MarrySystemUIManager
{
    /// <summary>
    /// Set only by CMD_SPR_MARRY_UPDATE and cleared by ResetMarryData, so it stays null until the
    /// first update arrives. Code that reads it must allow for null, as IsAchieveMarry does.
    /// </summary>
    private static MarriageData marriageData;
    /// <summary>
    /// Replaced only when CMD_SPR_MARRY_SPOUSE_DATA deserializes a non-null object. ResetMarryData
    /// leaves it untouched.
    /// </summary>
    private static MarriageData_EX otherMarriageData;
    /// <summary>
    /// Role IDs with a pending proposal, kept free of duplicates by AddHintQiuHunData. Its
    /// emptiness decides whether the QiuHunInfos hint is shown.
    /// </summary>
    private static List<int> mHintQiuHunQueueData = new List<int>();

    /// <summary>
    /// Built once on the first NotifyDivorce and reused for every later message box. The role ID is
    /// read when the button is clicked, so a cached handler still uses the current role.
    /// </summary>
    private static UIEventListener.VoidDelegate divorceAcceptHandler;
    private static UIEventListener.VoidDelegate divorceRejectHandler;

    /// <summary>
    /// Read-only view of the player's own marriage record; it is null before the first
    /// CMD_SPR_MARRY_UPDATE.
    /// </summary>
    public static MarriageData mMarriageData
    {
        get
        {
            return marriageData;
        }
    }

    /// <summary>
    /// Clearing the queue through ClearQiuHunData rather than calling List.Clear directly also
    /// removes the QiuHunInfos hint. otherMarriageData is not reset here.
    /// </summary>
    public static void ResetMarryData()
    {
        marriageData = null;
        ClearQiuHunData();
    }    

    /// <summary>
    /// Spouse record from the last non-null CMD_SPR_MARRY_SPOUSE_DATA, or null if none has arrived.
    /// </summary>
    public static MarriageData_EX mOtherMarriageData
    {
        get
        {
            return otherMarriageData;
        }
    }

    /// <summary>
    /// 显示求婚界面
    /// </summary>
    public static void ShowRequestMarryUI(RoleData roleData, RequestMarryUILogic.MarryUIType type = RequestMarryUILogic.MarryUIType.RequestMarry)
    {
        // The marriage rules are checked only when opening in RequestMarry mode, with hints on, so
        // any other MarryUIType skips straight to the forbid check.
        if ((type == RequestMarryUILogic.MarryUIType.RequestMarry) && !IsAchieveMarry(roleData, true))
        {
            return;
        }

        // Feature ID 84 is checked separately from the Marriage feature gate in IsAchieveMarry. A
        // forbidden feature stops here with a hint even after IsAchieveMarry passed.
        if (Global.IsForbidFun(84, false))
        {
            Super.HintMainText(TMLocalization.Get("STR_GONGNENGSHANGWEIKAIQI3444"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            return;
        }

        // The window is requested first and then looked up by type. ShowUI runs only if the lookup
        // finds an open RequestMarryUILogic, so a failed open returns silently.
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_RequestMarry, true, true, true, true, null);
        RequestMarryUILogic uIInstanceByType = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_RequestMarry) as RequestMarryUILogic;
        if ((uIInstanceByType != null) && uIInstanceByType.isOpen())
        {
            uIInstanceByType.ShowUI(roleData, type);
        }
    }

    /// <summary>
    /// 更新求婚数据
    /// </summary>
    public static void RequestDataList(bool hintError = false)
    {
        // Passing hintError lets the caller choose whether a closed feature shows a hint. When the
        // feature is closed, nothing is sent.
        if (GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.Marriage, hintError, false))
        {
            // The request body is only the player's own role ID, for example "1001". The reply
            // arrives in CMD_SPR_MARRY_GETMARRYAPPLY.
            string data = $"{Global.Data.roleData.RoleID}";
            GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_MARRY_GETMARRYAPPLY, data);
        }
    }

    /// <summary>
    /// 是否满足求婚条件
    /// </summary>
    public static bool IsAchieveMarry(RoleData otherRole, bool hint = false)
    {
        // Checks run in a fixed order: feature open, self not married, target level, then scene
        // and occupation pairing. The first failure returns false and shows only its own hint.
        if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.Marriage, hint, false))
        {
            return false;
        }

        // A byMarrytype above zero counts as married. Null data or a value of zero or below lets
        // the check continue.
        if ((mMarriageData != null) && (mMarriageData.byMarrytype > 0))
        {
            if (hint)
            {
                Super.HintMainText(TMLocalization.Get("STR_NINYIJIEHUNWUFA477"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            }
            return false;
        }

        // The level limit defaults to 200 and is replaced only by a positive config value. For
        // example, config 0 keeps 200 and config 150 gives 150, so a target at level 149 fails.
        int num = 200;
        if (ConfigSystemParam.GetSystemParamIntNumByName("RequestMarryLimitLv") > 0)
        {
            num = ConfigSystemParam.GetSystemParamIntNumByName("RequestMarryLimitLv");
        }

        // The level checked is the target's; the player's own level is not checked here.
        if (otherRole.Level < num)
        {
            if (hint)
            {
                Super.HintMainText(Global.GetLang($"{TMLocalization.Get("STR_DUIFANGDENGJIBUZU478")}{num}{TMLocalization.Get("STR_JIHOUCAINENGQIUHUN479")}"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            }

            return false;
        }

        // Only the Normal and ZhanMengLingDi scene classes reach the occupation check. Every other
        // scene class falls through to the final hint and returns false.
        switch (Global.GetMapSceneUIClass(-1))
        {
            case AldaRix.GameFramework.Logic.SceneUIClasses.Normal:
            case AldaRix.GameFramework.Logic.SceneUIClasses.ZhanMengLingDi:
                // Occupations form two groups, 0–1 and 2–3, and a pair from the same group is
                // rejected. For example, self 1 with target 0 fails, while self 1 with target 2
                // passes. An occupation outside 0–3 matches neither test, so it passes.
                if (((Global.Data.roleData.Occupation == 0) || (Global.Data.roleData.Occupation == 1)) && ((otherRole.Occupation == 0) || (otherRole.Occupation == 1)))
                {
                    if (hint)
                    {
                        Super.HintMainText(TMLocalization.Get("STR_QIUHUNSHUANGFANGXINGBIE481"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                    }
                    return false;
                }
                if (((Global.Data.roleData.Occupation == 2) || (Global.Data.roleData.Occupation == 3)) && ((otherRole.Occupation == 2) || (otherRole.Occupation == 3)))
                {
                    if (hint)
                    {
                        Super.HintMainText(TMLocalization.Get("STR_QIUHUNSHUANGFANGXINGBIE481"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                    }
                    return false;
                }
                return true;
        }

        if (hint)
        {
            Super.HintMainText(TMLocalization.Get("STR_DANGQIANCHANGJINGWUFA480"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
        }
        return false;
    }

    /// <summary>
    /// The reply carries three fields, but only the result in field 0 decides the outcome: a
    /// confirming hint on success, or the IsRequestOK hint otherwise.
    /// </summary>
    public static void CMD_SPR_MARRY_INIT(MUSocketConnectEventArgs e)
    {
        if (AssertNetworkException(e.fields.Length == 3, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            int result = Global.SafeConvertToInt32(e.fields[0]);
            int preParameter = Global.SafeConvertToInt32(e.fields[1]);
            int num3 = Global.SafeConvertToInt32(e.fields[2]);
            if (IsRequestOK(result, true))
            {
                Super.HintMainText(TMLocalization.Get("STR_YIFASONGQIUHUNXIN482"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            }
        }
    }

    /// <summary>
    /// Same shape as CMD_SPR_MARRY_INIT: three fields, and only field 0 is passed to IsRequestOK.
    /// Success shows a sent-confirmation hint.
    /// </summary>
    public static void CMD_SPR_MARRY_REPLY(MUSocketConnectEventArgs e)
    {
        if (AssertNetworkException(e.fields.Length == 3, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            int result = Global.SafeConvertToInt32(e.fields[0]);
            int num2 = Global.SafeConvertToInt32(e.fields[1]);
            int num3 = Global.SafeConvertToInt32(e.fields[2]);
            if (IsRequestOK(result, true))
            {
                Super.HintMainText(TMLocalization.Get("STR_FASONGCHENGGONG3963"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            }
        }
    }

    /// <summary>
    /// Returns the live list, not a copy. Changes made through this reference skip
    /// OnQiuHunListChange, so the hint queue would fall out of sync.
    /// </summary>
    public static List<int> HintQiuHunQueueDatas
    {
        get
        {
            return mHintQiuHunQueueData;
        }
    }

    /// <summary>
    /// The Contains guard keeps each role ID in the queue at most once. The hint refresh fires only
    /// when an ID is actually added.
    /// </summary>
    public static void AddHintQiuHunData(int roleID)
    {
        if (!mHintQiuHunQueueData.Contains(roleID))
        {
            mHintQiuHunQueueData.Add(roleID);
            OnQiuHunListChange();
        }
    }

    /// <summary>
    /// Removing an ID that is not queued does nothing and does not touch the hint queue.
    /// </summary>
    public static void RemoveHintQiuHunData(int roleID)
    {
        if (mHintQiuHunQueueData.Contains(roleID))
        {
            mHintQiuHunQueueData.Remove(roleID);
            OnQiuHunListChange();
        }
    }

    /// <summary>
    /// Unlike add and remove, this always calls OnQiuHunListChange, so the QiuHunInfos hint is
    /// removed even when the list was already empty.
    /// </summary>
    public static void ClearQiuHunData()
    {
        mHintQiuHunQueueData.Clear();
        OnQiuHunListChange();
    }

    /// <summary>
    /// Keeps the hint queue UI in step with the list. A non-empty list adds a QiuHunInfos hint and
    /// an empty list removes it. If m_HintQueueUILogic is not yet available, the change is skipped
    /// without retrying.
    /// </summary>
    private static void OnQiuHunListChange()
    {
        if ((mHintQiuHunQueueData != null) && (mHintQiuHunQueueData.Count > 0))
        {
            // AddNewHint is called on every successful add, not only when the list goes from empty
            // to one entry.
            HintQueueUILogic mHintQueueUILogic = GameUIFrameLogic.GetInstance().m_HintQueueUILogic;
            if (mHintQueueUILogic != null)
            {
                mHintQueueUILogic.AddNewHint(HintQueueUILogic.HintTypes.QiuHunInfos, new object[0]);
            }
        }
        else
        {
            HintQueueUILogic logic2 = GameUIFrameLogic.GetInstance().m_HintQueueUILogic;
            if (logic2 != null)
            {
                logic2.RemoveHint(HintQueueUILogic.HintTypes.QiuHunInfos, true);
            }
        }
    }

    public static void CMD_SPR_MARRY_NOTIFY(MUSocketConnectEventArgs e)
    {
        // Fields are: notify type, sender role ID, sender name, and a fourth field that is read
        // but not used below. Notify types with no branch, NotifyBenediction (3) and
        // NotifyCancelDivoce (4), are parsed and then ignored.
        if (AssertNetworkException(e.fields.Length == 4, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            MarryNotifyType nType = (MarryNotifyType)Global.SafeConvertToInt32(e.fields[0]);
            int roleID = Global.SafeConvertToInt32(e.fields[1]);
            string roleName = e.fields[2];
            string preParameterForNotifyDivorce = e.fields[3];
            RoleData item = null;
            // A known nearby role is taken from OtherRoles; otherwise a minimal RoleData is built
            // from the ID and name in the message. Only its RoleID is used later, and that equals
            // roleID either way.
            if ((Global.Data.OtherRoles != null) && Global.Data.OtherRoles.ContainsKey(roleID))
            {
                item = Global.Data.OtherRoles[roleID];
            }
            else
            {
                item = new RoleData();
                item.RoleID = roleID;
                item.RoleName = roleName;
            }
            if (nType == MarryNotifyType.NotifyInit)
            {
                // A proposal is not shown at once; it is queued so the hint queue can offer it.
                AddHintQiuHunData(item.RoleID);
            }
            else if (nType == MarryNotifyType.NotifyRejectInit)
            {
                // Rejection notices use a single-button box with no callbacks, so closing it sends
                // nothing back to the server.
                MsgBoxUILogic.MsgBoxStyle msgBoxStyle = new MsgBoxUILogic.MsgBoxStyle {
                    ContentTxtAlign = NGUIText.Alignment.Center,
                    BtnType = MsgBoxUILogic.MsgBoxBtnType.YesOnly,
                    IsShowCloseBtn = true,
                    ContentPivot = UIWidget.Pivot.Center,
                    closeIsHandleOk = false
                };
                DalbeNo.MessageBox(Global.GetLang(roleName + TMLocalization.Get("STR_JUJUELIAONIDEQIU483")), null, null, msgBoxStyle, string.Empty, string.Empty, true, -1, null, null, true);
            }
            else if (nType == MarryNotifyType.NotifyRejectDivorce)
            {
                MsgBoxUILogic.MsgBoxStyle style2 = new MsgBoxUILogic.MsgBoxStyle
                {
                    ContentTxtAlign = NGUIText.Alignment.Center,
                    BtnType = MsgBoxUILogic.MsgBoxBtnType.YesOnly,
                    IsShowCloseBtn = true,
                    ContentPivot = UIWidget.Pivot.Center,
                    closeIsHandleOk = false
                };
                DalbeNo.MessageBox(Global.GetLang(roleName + TMLocalization.Get("STR_JUJUELIAONIDELI484")), null, null, style2, string.Empty, string.Empty, true, -1, null, null, true);
            }
            else if (nType == MarryNotifyType.NotifyDivorce)
            {
                // BtnType All gives the divorce request two buttons, which are wired to the accept
                // and reject handlers below.
                MsgBoxUILogic.MsgBoxStyle style3 = new MsgBoxUILogic.MsgBoxStyle
                {
                    ContentTxtAlign = NGUIText.Alignment.Center,
                    BtnType = MsgBoxUILogic.MsgBoxBtnType.All,
                    IsShowCloseBtn = true,
                    ContentPivot = UIWidget.Pivot.Center,
                    closeIsHandleOk = false
                };
                string msg = string.Format(TMLocalization.Get("STR_SHENQINGYUNINZIYOU485"), roleName);

                if (divorceAcceptHandler == null)
                {
                    divorceAcceptHandler = delegate (GameObject sender)
                    {
                        // Accept sends "RoleID:2" to CMD_SPR_MARRY_DIVORCE; for role 1001 that is
                        // "1001:2". The value 2 equals MarryDivorceType.DivorceFreeAccept.
                        string data = $"{Global.Data.roleData.RoleID}:{2}";
                        GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_MARRY_DIVORCE, data);
                    };
                }

                if (divorceRejectHandler == null)
                {
                    divorceRejectHandler = delegate (GameObject sender)
                    {
                        // Reject sends "RoleID:3", matching MarryDivorceType.DivorceFreeReject.
                        // The server's answer comes back through the CMD_SPR_MARRY_DIVORCE handler
                        // below.
                        string str = $"{Global.Data.roleData.RoleID}:{3}";
                        GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_MARRY_DIVORCE, str);
                    };
                }

                DalbeNo.MessageBox(msg, divorceAcceptHandler, divorceRejectHandler, style3, string.Empty, string.Empty, true, -1, null, null, true);
            }
        }
    }

    public static void CMD_SPR_MARRY_DIVORCE(MUSocketConnectEventArgs e)
    {
        // Three fields are required, but only field 0 (result) and field 1 are read.
        if (AssertNetworkException(e.fields.Length == 3, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            int result = Global.SafeConvertToInt32(e.fields[0]);
            int preParameter = Global.SafeConvertToInt32(e.fields[1]);
            // Result -7 is MarryResult.TargetOffline. It is handled here with its own hint, so
            // IsRequestOK is not called and its offline hint is not shown.
            if (result == -7)
            {
                Super.HintMainText(TMLocalization.Get("STR_DUIFANGBUZAIXIANQING486"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            }
            else if (IsRequestOK(result, true) && (preParameter != 0))
            {
                Super.HintMainText(TMLocalization.Get("STR_LIHUNXIAOXIFASONG487"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            }
        }
    }

    public static void CMD_SPR_MARRY_AUTO_REJECT(MUSocketConnectEventArgs e)
    {
        // Field 1 carries the new auto-reject setting, where 1 means on and any other value means
        // off.
        if (AssertNetworkException(e.fields.Length == 2, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            int result = Global.SafeConvertToInt32(e.fields[0]);
            bool flag = Global.SafeConvertToInt32(e.fields[1]) == 1;
            if (IsRequestOK(result, true))
            {
                Super.HintMainText(TMLocalization.Get("STR_SHEZHICHENGGONG488"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                // The preference key joins the role ID and "autorefuse", so role 1001 writes
                // "1001autorefuse". Each character on the device keeps its own setting, stored as
                // 1 or 0 and only after the server confirms success.
                PlayerPrefs.SetInt(string.Concat(new object[] { Global.Data.roleData.RoleID, "autorefuse" }), !flag ? 0 : 1);
            }
        }
    }

    public static void CMD_SPR_MARRY_APPLYCDENDTIME(MUSocketConnectEventArgs e)
    {
        // Only the field count is checked, and a mismatch is logged; the reply's contents are not
        // used.
        if (!AssertNetworkException(e.fields.Length == 3, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
        }
    }

    public static void CMD_SPR_MARRY_BUY_RINGGOODS(MUSocketConnectEventArgs e)
    {
        // The wait indicator is hidden before validation, so it clears even when the reply has the
        // wrong field count or a failed result.
        Super.HideNetWaiting();
        if (AssertNetworkException(e.fields.Length == 2, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            int result = Global.SafeConvertToInt32(e.fields[0]);
            int num2 = Global.SafeConvertToInt32(e.fields[1]);
            // After a successful ring purchase, an open request window is refreshed; if the window
            // is closed, nothing else happens.
            if (IsRequestOK(result, true))
            {
                RequestMarryUILogic uIInstanceByType = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_RequestMarry) as RequestMarryUILogic;
                if ((uIInstanceByType != null) && uIInstanceByType.isOpen())
                {
                    uIInstanceByType.RefreshRequestUI();
                }
            }
        }
    }

    public static void CMD_SPR_MARRY_UPDATE(MUSocketConnectEventArgs e)
    {
        // The payload is a serialized MarriageData rather than text fields, so no field-count
        // check applies. A null result leaves all state unchanged.
        MarriageData item = DataHelperEx.BytesToObject<MarriageData>(e.bytesData, 0, e.bytesData.Length);
        if (item != null)
        {
            // Both DalbeNo.UI calls run for every non-null update, before the old and new marriage
            // types are compared.
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_GetRequestMarryListUI, false, false, true, true, null);
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_TeamNewInvite, false, false, true, true, null);
            // Moving from a negative byMarrytype to a positive one clears the proposal queue.
            // Moving from positive to negative shows a hint instead. A value of 0 on either side
            // triggers neither, and the very first update (old data null) skips both.
            if ((marriageData != null) && (marriageData.byMarrytype < 0) && (item.byMarrytype > 0))
            {
                ClearQiuHunData();
            }
            else if (((marriageData != null) && (marriageData.byMarrytype > 0)) && (item.byMarrytype < 0))
            {
                Super.HintMainText(TMLocalization.Get("STR_NINYIHUIGUIDANSHEN489"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            }
            // The new record is always stored. The YuanFen window is re-initialized only when the
            // marriage type changed or no record existed; for example, old -1 and new 1
            // re-initializes, while 1 and 1 only stores.
            if ((marriageData == null) || ((marriageData != null) && (marriageData.byMarrytype != item.byMarrytype)))
            {
                marriageData = item;
                YuanFenUILogic uIInstanceByType = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_YuanFenUI) as YuanFenUILogic;
                if ((uIInstanceByType != null) && uIInstanceByType.isOpen())
                {
                    uIInstanceByType.InitUI();
                }
            }
            else
            {
                marriageData = item;
            }
        }
    }

    public static void CMD_SPR_MARRY_SPOUSE_DATA(MUSocketConnectEventArgs e)
    {
        // A null deserialization keeps the previous spouse record rather than clearing it.
        MarriageData_EX item = DataHelperEx.BytesToObject<MarriageData_EX>(e.bytesData, 0, e.bytesData.Length);
        if (item != null)
        {
            otherMarriageData = item;
        }
    }

    public static void CMD_SPR_MARRY_GETSPINSTERHOOD(MUSocketConnectEventArgs e)
    {
        // Whether or not deserialization gives a list, an open invite window receives the value,
        // so a null list also reaches SetSearchSingleDatas. With the window closed, the data is
        // dropped.
        List<SpinsterhoodPlayerData> singleDatas = DataHelperEx.BytesToObject<List<SpinsterhoodPlayerData>>(e.bytesData, 0, e.bytesData.Length);
        TeamInviteListUILogic uIInstanceByType = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_TeamNewInvite) as TeamInviteListUILogic;
        if (singleDatas != null)
        {
            if ((uIInstanceByType != null) && uIInstanceByType.isOpen())
            {
                uIInstanceByType.SetSearchSingleDatas(singleDatas);
            }
        }
        else if ((uIInstanceByType != null) && uIInstanceByType.isOpen())
        {
            uIInstanceByType.SetSearchSingleDatas(singleDatas);
        }
    }

    public static void CMD_SPR_MARRY_GETMARRYAPPLY(MUSocketConnectEventArgs e)
    {
        // The list feeds two consumers: the proposal list window, if open, and the proposal queue,
        // whether or not the window is open.
        List<MarryApplyPlayerData> list = DataHelperEx.BytesToObject<List<MarryApplyPlayerData>>(e.bytesData, 0, e.bytesData.Length);
        GetRequestMarryListUILogic uIInstanceByType = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_GetRequestMarryListUI) as GetRequestMarryListUILogic;
        if ((uIInstanceByType != null) && uIInstanceByType.isOpen())
        {
            if (list != null)
            {
                uIInstanceByType.SetSearchRequestDatas(list);
            }
            else
            {
                // The no-proposals hint shows only while the window is open; with the window
                // closed, a null list just clears the queue.
                Super.HintMainText(TMLocalization.Get("STR_MEIYOUQIUHUNSHUJU490"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            }
        }
        // A null list clears the queue. A non-null list only adds IDs, so entries missing from it
        // stay. For example, queue [5] plus list [7, 8] becomes [5, 7, 8], and an empty list
        // changes nothing.
        if (list == null)
        {
            ClearQiuHunData();
        }
        else
        {
            for (int i = 0; i < list.Count; i++)
            {
                AddHintQiuHunData(list[i].m_nRoleID);
            }
        }
    }

    /// <summary>
    /// Turns a server result code into a bool and, if showHint is set, a hint. True is returned
    /// only for Success (1), FroceDivorceSucess (-22), DivorceFreeSucess (-23) and
    /// DivorceFreeCancelSucess (-24). Of these, Success and -22 are silent, while -23 and -24 show
    /// a hint. A code with no case, such as 2 or -40, returns false with no hint.
    /// </summary>
    public static bool IsRequestOK(int result, bool showHint = true)
    {
        bool flag = false;
        switch ((MarryResult)result)
        {
            case MarryResult.HaveRequestDivorce:
                if (showHint)
                {
                    Super.HintMainText(TMLocalization.Get("STR_NINYIXUANZEQITA522"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                }
                break;

            case MarryResult.HoldPartyNotDivorce:
                if (showHint)
                {
                    Super.HintMainText(TMLocalization.Get("STR_HUNYANQIJIANBUNENG521"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                }
                break;

            case MarryResult.ApplyDivorceNotExit:
                if (showHint)
                {
                    Super.HintMainText(TMLocalization.Get("STR_LIHUNSHENQINGYIGUO520"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                }
                break;

            case MarryResult.ApplyMarryNotExist:
                if (showHint)
                {
                    Super.HintMainText(TMLocalization.Get("STR_QIUHUNSHENQINGYIGUO519"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                }
                break;

            case MarryResult.MarryRingDataError:
                if (showHint)
                {
                    Super.HintMainText(TMLocalization.Get("STR_JIEHUNJIEZHISHUJU518"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                }
                break;

            case MarryResult.HaveRingNotBuy:
                if (showHint)
                {
                    Super.HintMainText(TMLocalization.Get("STR_YIYOUHUNJIEBUNENG517"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                }
                break;

            case MarryResult.CostRingFailed:
                if (showHint)
                {
                    Super.HintMainText(TMLocalization.Get("STR_JIEZHIBUZUQIUHUN516"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                }
                break;

            case MarryResult.Success:
                flag = true;
                break;

            // Failed is 0, so a zero result shows a failure hint when hints are on.
            case MarryResult.Failed:
                if (showHint)
                {
                    Super.HintMainText(TMLocalization.Get("STR_QINGQIUSHIBAI491"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                }
                break;

            case MarryResult.SelfMarried:
                if (showHint)
                {
                    Super.HintMainText(TMLocalization.Get("STR_NINYIJIEHUNWUFA492"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                }
                break;

            case MarryResult.SelfLevelNotEnough:
                if (showHint)
                {
                    Super.HintMainText(TMLocalization.Get("STR_DANGQIANNINDEZHUANSHENG493"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                }
                break;

            case MarryResult.SelfBusy:
                if (showHint)
                {
                    Super.HintMainText(TMLocalization.Get("STR_DANGQIANNINDEZHUANGTAI494"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                }
                break;

            case MarryResult.TargetMarried:
                if (showHint)
                {
                    Super.HintMainText(TMLocalization.Get("STR_QIUHUNDUIXIANGYIJING495"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                }
                break;

            case MarryResult.TargetBusy:
                if (showHint)
                {
                    Super.HintMainText(TMLocalization.Get("STR_DUIFANGZHENGMANGSHAOHOU496"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                }
                break;

            case MarryResult.TargetLevelNotEnough:
                if (showHint)
                {
                    Super.HintMainText(TMLocalization.Get("STR_DUIFANGZHUANSHENGDENGJI497"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                }
                break;

            case MarryResult.TargetOffline:
                if (showHint)
                {
                    Super.HintMainText(TMLocalization.Get("STR_DUIFANGYILIXIAN498"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                }
                break;

            case MarryResult.InvalidSex:
                if (showHint)
                {
                    Super.HintMainText(TMLocalization.Get("STR_JIEHUNDUIXIANGDEXING499"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                }
                break;

            case MarryResult.ApplyCD:
                if (showHint)
                {
                    Super.HintMainText(TMLocalization.Get("STR_DUIFANGSHANGWEIHUIFU500"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                }
                break;

            case MarryResult.ApplyTimeout:
                if (showHint)
                {
                    Super.HintMainText(TMLocalization.Get("STR_QIUHUNSHIJIANCHAOSHI501"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                }
                break;

            case MarryResult.MoneyNotEnough:
                if (showHint)
                {
                    Super.HintMainText(TMLocalization.Get("STR_ITEM_GOLD_NOTENOUGH"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                }
                break;

            case MarryResult.CostMoneyFailed:
                if (showHint)
                {
                    Super.HintMainText(TMLocalization.Get("STR_KOUCHUJINBISHIBAI209"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                }
                break;

            case MarryResult.DiamondNotEnough:
                if (showHint)
                {
                    Super.HintMainText(TMLocalization.Get("STR_ZUANSHIBUZU2988"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                }
                break;

            case MarryResult.CostDiamondFailed:
                if (showHint)
                {
                    Super.HintMainText(TMLocalization.Get("STR_KOUCHUZUANSHIBUZU502"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                }
                break;

            case MarryResult.BagNotEnough:
                if (showHint)
                {
                    Super.HintMainText(TMLocalization.Get("STR_BEIBAOYIMANQINGXIAN2697"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                }
                break;

            case MarryResult.NotMarried:
                if (showHint)
                {
                    Super.HintMainText(TMLocalization.Get("STR_MEIYOUJIEHUN503"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                }
                break;

            case MarryResult.AutoReject:
                if (showHint)
                {
                    Super.HintMainText(TMLocalization.Get("STR_DUIFANGYISHEZHIJU504"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                }
                break;

            case MarryResult.NotOpen:
                if (showHint)
                {
                    Super.HintMainText(TMLocalization.Get("STR_QIUHUNGONGNENGSHANGWEI505"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                }
                break;

            case MarryResult.TargetNotOpen:
                if (showHint)
                {
                    Super.HintMainText(TMLocalization.Get("STR_DUIFANGQIUHUNGONGNENG506"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                }
                break;

            case MarryResult.DeniedByCoupleAreanTime:
                if (showHint)
                {
                    Super.HintMainText(TMLocalization.Get("STR_QINGLVJINGJIHUODONG507"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                }
                break;

            case MarryResult.TargetNotExist:
                if (showHint)
                {
                    Super.HintMainText(TMLocalization.Get("STR_WANJIABUCUNZAI508"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                }
                break;

            // This success code returns true without a hint of its own, leaving the calling
            // handler to show any message.
            case MarryResult.FroceDivorceSucess:
                flag = true;
                break;

            case MarryResult.DivorceFreeSucess:
                if (showHint)
                {
                    Super.HintMainText(TMLocalization.Get("STR_ZIYOULIHUNCHENGGONG509"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                }
                flag = true;
                break;

            case MarryResult.DivorceFreeCancelSucess:
                if (showHint)
                {
                    Super.HintMainText(TMLocalization.Get("STR_QUXIAOZIYOULIHUN510"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                }
                flag = true;
                break;

            case MarryResult.InMapCopy:
                if (showHint)
                {
                    Super.HintMainText(TMLocalization.Get("STR_TESHUCHANGJINGZHONGBU511"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                }
                break;

            case MarryResult.InKuaiFu:
                if (showHint)
                {
                    Super.HintMainText(TMLocalization.Get("STR_ZAIKUAFUZHONGBUNENG512"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                }
                break;

            case MarryResult.TargetInMapCopy:
                if (showHint)
                {
                    Super.HintMainText(TMLocalization.Get("STR_DUIFANGZAITESHUCHANG513"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                }
                break;

            case MarryResult.TargetInKuaiFu:
                if (showHint)
                {
                    Super.HintMainText(TMLocalization.Get("STR_DUIFANGZAIKUAFUZHONG514"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                }
                break;

            case MarryResult.RingNoEnough:
                if (showHint)
                {
                    Super.HintMainText(TMLocalization.Get("STR_QIUHUNXUYAOZUANJIE515"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                }
                break;
        }
        return flag;
    }

    /// <summary>
    /// Returns the condition unchanged. On false, it logs a localized message with the received
    /// field count and, if given, the command name. Callers then skip the reply, so a malformed
    /// message has no effect beyond the log.
    /// </summary>
    protected static bool AssertNetworkException(bool result, int length, object msg = null)
    {
        if (result)
        {
            return true;
        }
        StringBuilder builder = new StringBuilder(TMLocalization.Get("STR_WANGLUOXIEYICUOWU136"));
        builder.Append(length);
        if (msg != null)
        {
            builder.Append(TMLocalization.Get("STR_MINGLING137")).Append(msg.ToString());
        }
        MUDebug.Log(new string[] { builder.ToString() });
        return false;
    }

    /// <summary>
    /// Values run from 0 to 3 in declaration order. The divorce message box sends 2
    /// (DivorceFreeAccept) and 3 (DivorceFreeReject) as numbers rather than through this enum.
    /// </summary>
    public enum MarryDivorceType
    {
        DivorceForce,
        DivorceFree,
        DivorceFreeAccept,
        DivorceFreeReject
    }

    /// <summary>
    /// Numeric values 0–5 follow declaration order and are compared with field 0 of
    /// CMD_SPR_MARRY_NOTIFY. Only NotifyInit, NotifyRejectInit, NotifyRejectDivorce and
    /// NotifyDivorce have handling.
    /// </summary>
    public enum MarryNotifyType
    {
        NotifyInit,
        NotifyRejectInit,
        NotifyRejectDivorce,
        NotifyBenediction,
        NotifyCancelDivoce,
        NotifyDivorce
    }

    /// <summary>
    /// Server result codes: Failed is 0, Success is 1, and every other code is negative.
    /// IsRequestOK maps each one to a hint, and four of them count as success.
    /// </summary>
    public enum MarryResult
    {
        Failed,
        Success,
        SelfMarried = -1,
        SelfLevelNotEnough = -2,
        SelfBusy = -3,
        TargetMarried = -4,
        TargetBusy = -5,
        TargetLevelNotEnough = -6,
        TargetOffline = -7,
        InvalidSex = -8,
        ApplyCD = -9,
        ApplyTimeout = -10,
        MoneyNotEnough = -11,
        CostMoneyFailed = -12,
        DiamondNotEnough = -13,
        CostDiamondFailed = -14,
        BagNotEnough = -15,
        NotMarried = -16,
        AutoReject = -17,
        NotOpen = -18,
        TargetNotOpen = -19,
        DeniedByCoupleAreanTime = -20,
        TargetNotExist = -21,
        FroceDivorceSucess = -22,
        DivorceFreeSucess = -23,
        DivorceFreeCancelSucess = -24,
        InMapCopy = -25,
        InKuaiFu = -26,
        TargetInMapCopy = -27,
        TargetInKuaiFu = -28,
        RingNoEnough = -29,
        CostRingFailed = -30,
        HaveRingNotBuy = -31,
        MarryRingDataError = -32,
        ApplyMarryNotExist = -33,
        ApplyDivorceNotExit = -34,
        HoldPartyNotDivorce = -35,
        HaveRequestDivorce = -36
    }
}
