using System.Collections.Generic;
using System;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using Server.Data;
using AldaRix.GameEngine.Logic;
using UnityEngine;
using GameServer.Logic;
using AldaRix.UIEngine;
using System.Runtime.CompilerServices;
using System.Xml.Schema;
using System.Linq;

#if UNITY_EDITOR
using UnityEditor;
#endif

public partial class PlayZone : BasePlayZone, ISystemHelpPart
{
    private MsgBoxUILogic tanHeUI;
    #region 有关战盟
    private void CMD_SPR_BANGHUI_SKILLUP_Respond(MUSocketConnectEventArgs e)
    {
        BangHuiSkillUpgradeRes result = DataHelperEx.BytesToObject<BangHuiSkillUpgradeRes>(e.bytesData, 0, e.bytesData.Length);
            
        if (null != result)
        {
            switch (result.Ret)
            {
                case 0:

                    if (Global.Data != null && Global.Data.roleData != null)
                    {
                        if (Global.Data.roleData.LearnBangHuiSkill == null)
                        {
                            Global.Data.roleData.LearnBangHuiSkill = new Dictionary<int, int>();
                        }
                        if (Global.Data.roleData.LearnBangHuiSkill.ContainsKey(result.SkillID))
                        {
                            Global.Data.roleData.LearnBangHuiSkill[result.SkillID] = result.RetLev;
                        }
                        else
                        {
                            Global.Data.roleData.LearnBangHuiSkill.Add(result.SkillID, result.RetLev);
                        }
                    }

                    FightTeamSkillDetailUILogic skillUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_FightTeamSkillDetailUI) as FightTeamSkillDetailUILogic;
                    if (null != skillUI && skillUI.isOpen())
                    {
                        skillUI.RefreshItem(result);
                    }
                    break;
                case -1:
                    Super.HintMainText(TMLocalization.Get("STR_SHENGJISHIBAI238"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                    break;
                case -2:
                    Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedZhanGong, null, string.Empty, string.Empty);
                    BaodianUILogic guideUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_BaodianGuide) as BaodianUILogic;
                    if (null != guideUILogic && guideUILogic.isOpen() &&
                        null != guideUILogic.aTmUIPanel)
                    {
                        guideUILogic.aTmUIPanel.transform.localPosition = new Vector3(0, 0, -3001);
                    }
                    break;
                case -3:
                    Super.HintMainText(TMLocalization.Get("STR_SHENGJISHIBAICHAOGUO239"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                    break;
            }
        }
    }
    private void CMD_SPR_BANGHUI_SKILL_NOTIFY_Respond(MUSocketConnectEventArgs e)
    {
        Dictionary<int, int> dic = DataHelperEx.BytesToObject<Dictionary<int, int>>(e.bytesData, 0, e.bytesData.Length);
        
        if (null != dic && Global.Data != null && Global.Data.roleData != null)
        {
            if (Global.Data.roleData.LearnBangHuiSkill == null)
            {
                Global.Data.roleData.LearnBangHuiSkill = new Dictionary<int, int>();
            }
            foreach (var item in dic)
            {
                int nskillid = item.Key;
                int nskillLv = item.Value;
                if (Global.Data.roleData.LearnBangHuiSkill.ContainsKey(nskillid))
                {
                    Global.Data.roleData.LearnBangHuiSkill[nskillid] = nskillLv;
                }
                else 
                {
                    Global.Data.roleData.LearnBangHuiSkill.Add(nskillid, nskillLv);
                }
            }
        }
    }

    /// <summary>
    /// 收到新的入战盟申请
    /// </summary>
    private void CMD_NTF_BANGHUI_APPLER_MEMBERRespond(MUSocketConnectEventArgs e)
    {
        List<BangHuiApplyerData> alow = DataHelperEx.BytesToObject<List<BangHuiApplyerData>>(e.bytesData, 0, e.bytesData.Length);
        if (Super.GData.BangHuiUIItemQueue != null)
        {
            Super.GData.BangHuiUIItemQueue.RemoveAll(_a => _a.BangHuiCmd == 1);
            if (Super.GData.BangHuiUIItemQueue.Count == 0)
            {
                ActivityTipManager.SetActivityTipItemActive(15002, false);
            }
        }
        BangHuiApplyerData data = null;
        for (int i = 0; alow != null && i < alow.Count; i++)
        {
            data = alow[i];
            int nOtherRoleID = data.RoleId;
            string sOtherRoleName = data.Rolename;
            int occ = data.Occupation;
            int lvl = data.Level;
            int chl = data.ChangeLifeCount;
            int nBHID = data.ToBHId;
            string sBHName = data.ToBHName;
            int force = data.Combat;
            int nSex = data.Sex; // 性别
            int VipLv = data.VipLv;
            bool bIsOnline = data.IsOnline;
            int nZhuanZhiLv = data.ZhuanZhiLv;
            if (Global.Data.roleData.Faction == nBHID)
            {
                BangHuiUIItem item = new BangHuiUIItem
                {
                    BangHuiCmd = 1,
                    OtherRoleID = nOtherRoleID,
                    OtherRoleName = sOtherRoleName,
                    BHID = nBHID,
                    BHName = sBHName,
                    AddedTicks = Global.GetCorrectLocalTime(),
                    Occupation = occ,
                    Level = lvl,
                    CLevel = chl,
                    Force = force,
                    Sex = nSex,
                    VipLv = VipLv,
                    Time = Global.GetCorrectLocalTime(),
                    IsOnline = bIsOnline,
                    ZhuanZhiLv = nZhuanZhiLv,
                    openid = data.openid,
                    headIconURL = data.headIconURL,
                };
                Super.GData.BangHuiUIItemQueue.Add(item);
            }
        }
        ActivityTipManager.SetActivityTipItemActive(15002, Super.GData.BangHuiUIItemQueue != null && Super.GData.BangHuiUIItemQueue.Count > 0 && Global.Data.roleData.BHZhiWu == 1);
    }


    /// <summary>
    /// 申请加入战盟的结果
    /// </summary>
    private void APPLYTOBHMEMBERRespond(MUSocketConnectEventArgs e)
    {
        BangHuiApplyRet_2_client result = DataHelperEx.BytesToObject<BangHuiApplyRet_2_client>(e.bytesData, 0, e.bytesData.Length);
        if (null == result)
        {
            return;
        }

        if (result.RetCode >= 0)
        {
            FightTeamCreateLogic createTeamLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_FightTeamCreate) as FightTeamCreateLogic;
            if (null != createTeamLogic && createTeamLogic.isOpen())
            {
                createTeamLogic.NotifyApplyResult(result.AppliedBHList);
            }
        }
        else
        {
            switch (result.RetCode)
            {
                case -1012:
                    Super.HintMainText(TMLocalization.Get("STR_ZHANMENGRENSHUYIMAN4591"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                    break;
                case -1050:
                    Super.HintMainText(TMLocalization.Get("STR_TUICHUZHANMENGXIAOSHI4592"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                    break;
                case -603:
                    Super.HintMainText(TMLocalization.Get("STR_SHENQINGJIARUZHANMENG4593"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                    break;
                case -1052:
                    Super.HintMainText(TMLocalization.Get("STR_NINYIJINGZAIZHANMENG4594"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                    break;
                case -11:
                    Super.HintMainText(TMLocalization.Get("STR_CAOZUOSHIBAI4589"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                    break;
                case -1001:
                    Super.HintMainText(TMLocalization.Get("STR_SHENQINGJIARUDEZHAN4590"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                    break;
                default:
                    break;
            }
        }
    }
    /// <summary>
    /// 收到新的战盟邀请
    /// </summary>
    private void INVITETOBANGHUIRespond(MUSocketConnectEventArgs e)

    {
        BangHuiInviteResultData redPacketRes = DataHelperEx.BytesToObject<BangHuiInviteResultData>(e.bytesData, 0, e.bytesData.Length);
        if (null == redPacketRes)
        {
            return;
        }

        int otherRoleID = redPacketRes.roleID;
        string otherRoleName = redPacketRes.roleName;
        int bhid = redPacketRes.bhid;
        string bhName = redPacketRes.bhName;
        int nVip = redPacketRes.vip;
        int occ = redPacketRes.occ;
        int nSex = redPacketRes.sex;
        int nZhuanZhiLv = redPacketRes.zhuanZhiLv;
        if (Global.Data.roleData.Faction == 0)
        {
            BangHuiUIItem item = new BangHuiUIItem
            {
                BangHuiCmd = 2,
                OtherRoleID = otherRoleID,
                OtherRoleName = otherRoleName,
                BHID = bhid,
                BHName = bhName,
                VipLv = nVip,
                Occupation = occ,
                Sex = nSex,
                AddedTicks = Global.GetCorrectLocalTime(),
                ZhuanZhiLv = nZhuanZhiLv,
                openid = redPacketRes.openid,
                headIconURL = redPacketRes.headIconURL,
            };

            if (Super.GData.BangHuiUIItemQueue.Find(x => x.BangHuiCmd == 2 &&
                x.OtherRoleID == otherRoleID &&
                x.OtherRoleName == otherRoleName &&
                x.BHID == bhid &&
                x.BHName == bhName) == null)
            {
                Super.GData.BangHuiUIItemQueue.Add(item);
                ActivityTipManager.SetActivityTipItemActive(15002, Super.GData.BangHuiUIItemQueue != null && Super.GData.BangHuiUIItemQueue.Count > 0 && Global.Data.roleData.BHZhiWu == 1);
            }

            if (Global.Data.SysSetting.BangHuiJoin)
            {
                IsAddJoinBH(bhName, bhid, otherRoleID);
            }
            else
            {
                GameInstance.Game.SpriteAgreeToBHMember(otherRoleID, bhid, bhName, 0);
            }

        }
    }
    public void IsAddJoinBH(string BHName, int bhid, int otherRoleID)
    {
        DalbeNo.MessageBox(string.Format(TMLocalization.Get("STR_SHIFOUYAOJIARUZHAN4595"), BHName), delegate(GameObject sv)
        {
            GameInstance.Game.SpriteAgreeToBHMember(otherRoleID, bhid, BHName, 1);
        }, delegate(GameObject sv2)
        {
            GameInstance.Game.SpriteAgreeToBHMember(otherRoleID, bhid, BHName, 0);
        }, "");
    }
    /// <summary>
    /// 取消申请
    /// </summary>
    private void CMD_SPR_BANGHUI_CANCEL_APPLYRespond(MUSocketConnectEventArgs eventArgs)
    {
        if (!AssertNetworkException(eventArgs.fields.Length == 2, eventArgs.fields.Length, (TCPGameServerCmds)eventArgs.CmdID))
        {
            return;
        }
        int result = Convert.ToInt32(eventArgs.fields[0]);

        int roleID = Convert.ToInt32(eventArgs.fields[1]);

        if (result > 0)
        {
            FightTeamCreateLogic createTeamLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_FightTeamCreate) as FightTeamCreateLogic;
            if (null != createTeamLogic && createTeamLogic.isOpen())
            {
                createTeamLogic.NotifyApplyResult(roleID, result);
            }
        }
    }
    /// <summary>
    /// 联合伤害确认
    /// </summary>
    private void CMD_SPR_BANGHUI_TAN_HE_REQUESTRespond(MUSocketConnectEventArgs eventArgs)
    {
        if (!AssertNetworkException(eventArgs.fields.Length == 1, eventArgs.fields.Length, (TCPGameServerCmds)eventArgs.CmdID))
        {
            return;
        }
        int result = Convert.ToInt32(eventArgs.fields[0]);

        if (result > 0)
        {
            Super.HintMainText(TMLocalization.Get("STR_DANHEXIAOXIYIFA4596"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
        }
        else
        {
            switch (result)
            {
                case -22:
                    Super.HintMainText(TMLocalization.Get("STR_NINMEIYOUQUANXIANJIN4597"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                    break;
                case -1007:
                    Super.HintMainText(TMLocalization.Get("STR_ZHANMENGZHONGYIYOUREN4598"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                    break;
                case -1008:
                    Super.HintMainText(TMLocalization.Get("STR_NINYIJIARUDANHE4599"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                    break;
                case -1009:
                    Super.HintMainText(TMLocalization.Get("STR_MENGZHUXUXIAOSHIBU240"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                    break;
            }
        }
    }
    /// <summary>
    /// 刷新盟主头上的联合伤害确认信息
    /// </summary>
    private void CMD_SPR_BANGHUI_QUERY_TAN_HERespond(MUSocketConnectEventArgs e)
    {
        BangHuiTanHeData data = DataHelperEx.BytesToObject<BangHuiTanHeData>(e.bytesData, 0, e.bytesData.Length);
        if (null == data)
        {
            return;
        }

        if (tanHeUI == null)
        {
            if (data.JoinMembers != null && data.JoinMembers.ContainsKey(Global.Data.roleData.RoleID))
            {
                Super.HintMainText(TMLocalization.Get("STR_DANGQIANNIYIJINGCAN4601"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                return;
            }
            else
            {
                if (data.JoinMembers != null)
                {
                    tanHeUI = DalbeNo.MessageBox(string.Format(TMLocalization.Get("STR_FAQIDANHEMENGZHU4602"), data.RequestRole.Rolename) +
                    string.Format(TMLocalization.Get("STR_DANHERENSHU4603"), data.JoinMembers.Count, data.TotalRoleNum) + "\n" +
                        TMLocalization.Get("STR_DANHEXUANYANMENGZHU4604"), delegate(GameObject sv)
                    {
                        GameInstance.Game.SpriteZhanMengTanHe2Cmd();
                        tanHeUI = null;
                    }, delegate(GameObject sv)
                    {
                        tanHeUI = null;
                    }, TMLocalization.Get("STR_JIARU4563"), "");
                }
            }
        }
    }
    /// <summary>
    /// 有人参加自己发起的联合伤害确认
    /// </summary>
    private void CMD_SPR_BANGHUI_JOIN_TAN_HERespond(MUSocketConnectEventArgs eventArgs)
    {
        if (!AssertNetworkException(eventArgs.fields.Length == 1, eventArgs.fields.Length, (TCPGameServerCmds)eventArgs.CmdID))
        {
            return;
        }
        int result = Convert.ToInt32(eventArgs.fields[0]);

        if (result > 0)
        {
            Super.HintMainText(TMLocalization.Get("STR_DANHEXIAOXIYIFA4596"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
        }
        else
        {
            ShowZhanMengResultHint(result);
        }
    }
    #endregion
    #region 有关红包
    private void CMD_SPR_RED_PACKET_SENDRespond(MUSocketConnectEventArgs eventArgs)
    {
        if (!AssertNetworkException(eventArgs.fields.Length == 1, eventArgs.fields.Length, (TCPGameServerCmds)eventArgs.CmdID))
        {
            return;
        }
        int result = Convert.ToInt32(eventArgs.fields[0]);
        string errMsg = StdErrorCode.GetErrMsg(result, false);
        if (Global.IsForbidFun(180, false))
        {
            Super.HintMainText(TMLocalization.Get("STR_HONGBAOGONGNENGZANWEI194"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            return;
        }
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_RedBagSendUI, false, true, true, true, null);
        if (!string.IsNullOrEmpty(errMsg))
        {
            Super.HintMainText(errMsg, 0, MainHintLogic.HintIconType.Goods, -1, -1);
        }
        else if (result >= 0)
        {
            Super.HintMainText(TMLocalization.Get("STR_HONGBAOFASONGCHENGGONG195"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            RedBagUILogic redLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_RedBagUI) as RedBagUILogic;
            if (null != redLogic && redLogic.isOpen())
            {
                redLogic.OnRefreshClick();
            }
        }
    }

    private void CMD_SPR_RED_PACKET_GET_LISTRespond(MUSocketConnectEventArgs e)
    { 
        QueryRedPacketList redPacketRes = DataHelperEx.BytesToObject<QueryRedPacketList>(e.bytesData, 0, e.bytesData.Length);

        if (null == redPacketRes)
        {
            redPacketRes = new QueryRedPacketList();
        }

        RedBagUILogic.RedPacketDic.RefreshList(redPacketRes, Global.Data == null || Global.Data.roleData == null ? 0 : Global.Data.roleData.RoleID);

        RedBagUILogic redLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_RedBagUI) as RedBagUILogic;
        if (null != redLogic && redLogic.isOpen())
        {
            redLogic.RefreshSelectBtn();
            redLogic.RefreshList(redPacketRes, true);
        }
    }

    private void CMD_SPR_RED_PACKET_PICKRespond(MUSocketConnectEventArgs e)
    {
        RedPacketLookUpData redPacketRes = DataHelperEx.BytesToObject<RedPacketLookUpData>(e.bytesData, 0, e.bytesData.Length);

        if (null == redPacketRes)
        {
            redPacketRes = new RedPacketLookUpData();
        }
        if (Global.IsForbidFun(180, false))
        {
            Super.HintMainText(TMLocalization.Get("STR_HONGBAOGONGNENGZANWEI194"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            return;
        }
        string errMsg = StdErrorCode.GetErrMsg(redPacketRes.ErrorCode, false);
        if (string.IsNullOrEmpty(errMsg))
        {
            if (redPacketRes.ErrorCode != -227 && redPacketRes.RedPacketId > 0)
            {
                if (redPacketRes.OperationType == 1)
                {
                    DalbeNo.UI(E_UIWindows_Type.E_UIWindows_RedBagItemUI, true, false, true, true, null);
                }
                RedBagItemUILogic redItemLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_RedBagItemUI) as RedBagItemUILogic;
                if (null != redItemLogic && redItemLogic.isOpen() && redPacketRes.OperationType == 1)
                {
                    redItemLogic.ShowCloseItem(redPacketRes);
                }
            }
        }
        else
        {
            Super.HintMainText(errMsg, 0, MainHintLogic.HintIconType.Goods, -1, -1);
        }
    }

    private void CMD_SPR_RED_PACKET_LOOK_PICK_RECORDRespond(MUSocketConnectEventArgs e)
    {
        RedPacketPickData redPacketRes = DataHelperEx.BytesToObject<RedPacketPickData>(e.bytesData, 0, e.bytesData.Length);

        if (null == redPacketRes)
        {
            redPacketRes = new RedPacketPickData();
        }
        if (Global.IsForbidFun(180, false))
        {
            Super.HintMainText(TMLocalization.Get("STR_HONGBAOGONGNENGZANWEI194"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            return;
        }
        if (null != redPacketRes.PacketData)
        {
            if (null == RedBagUILogic.RedPacketDic)
            {
                RedBagUILogic.RedPacketDic = new RedPacketInitList();
            }
            if (null == RedBagUILogic.RedPacketDic.HadPickedList)
            {
                RedBagUILogic.RedPacketDic.HadPickedList = new List<long>();
            }
            if (!RedBagUILogic.RedPacketDic.HadPickedList.Contains(redPacketRes.PacketData.PacketId))
            {
                RedBagUILogic.RedPacketDic.HadPickedList.Add(redPacketRes.PacketData.PacketId);
            }
        }

        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_RedBagItemUI, true, false, true, true, null);
        RedBagItemUILogic redItemLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_RedBagItemUI) as RedBagItemUILogic;
        if (null != redItemLogic && redItemLogic.isOpen())
        {
            redItemLogic.ShowOpenItem(redPacketRes);
        }
    }

    private void CMD_SPR_RED_PACKET_GET_MY_RECORDRespond(MUSocketConnectEventArgs e)
    {
        RedPacketMyRecordData redPacketRes = DataHelperEx.BytesToObject<RedPacketMyRecordData>(e.bytesData, 0, e.bytesData.Length);

        if (null == redPacketRes)
        {
            redPacketRes = new RedPacketMyRecordData();
        }

        RedBagRecordUILogic redLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_RedBagRecordUI) as RedBagRecordUILogic;
        if (null != redLogic && redLogic.isOpen())
        {
            redLogic.RefreshUI(redPacketRes);
        }
    }

    private void CMD_SPR_RED_PACKET_NOTIFY_NEWRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 2, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        long openid = Global.SafeConvertToInt64(e.fields[0]);
        int redType = Global.SafeConvertToInt32(e.fields[1]);
        int fromRoleID = -1;
        if (Global.IsForbidFun(180, false))
        {
            Super.HintMainText(TMLocalization.Get("STR_HONGBAOGONGNENGZANWEI194"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            return;
        }
        if (Global.isKuaFuMap(-1, true))
        {
            return;
        }
        if (redType == 3)
        {
            fromRoleID = Global.SafeConvertToInt32(e.fields[2]);
        }
        RedBagVO redVo = ConfigVO<RedBagVO>.Instance.GetData(redType);
        if (null != redVo && redVo.NeedLv > 0 && Global.Data != null && null != Global.Data.roleData && Global.Data.roleData.Level < redVo.NeedLv)
        {
            return;
        }
        if (!RedBagUILogic.QueueRedBag.Contains(openid))
        {
            RedBagUILogic.QueueRedBag.Enqueue(openid);
        }
        if (fromRoleID > 0 && Global.Data != null && Global.Data.roleData != null && fromRoleID == Global.Data.roleData.RoleID)
        {
            
        }
        else
        {
            RedBagUILogic.RedPacketDic.AddRedBagID(openid, redType);
        }

        if (redType == 1)
        {
            ActivityTipManager.SetActivityTipItemActive(301, true);
        }
        else if (redType == 2)
        {
            ActivityTipManager.SetActivityTipItemActive(302, true);
        }
        else if (redType == 3)
        {
            ActivityTipManager.SetActivityTipItemActive(303, true);
        }

        MainUILogic mainUILogic = GameUIFrameLogic.GetInstance().m_MainUILogic;
        if (null != mainUILogic && mainUILogic.isOpen())
        {
            mainUILogic.RecieveRedBag(openid);
        }
    }

    private void CMD_SPR_RED_PACKET_INIT_DATARespond(MUSocketConnectEventArgs e)
    {
        if (Global.IsForbidFun(180, false))
        {
            return;
        }
        RedPacketInitList redPacketRes = DataHelperEx.BytesToObject<RedPacketInitList>(e.bytesData, 0, e.bytesData.Length);
        RedBagUILogic.RedPacketDic = redPacketRes;

        bool bShowWorld = false;
        bool bShowFaction = false;
        bool bShowPrivate = false;
        bShowWorld = RedBagUILogic.RedPacketDic.IsRedPointBtType(1);
        bShowFaction = RedBagUILogic.RedPacketDic.IsRedPointBtType(2);
        bShowPrivate = RedBagUILogic.RedPacketDic.IsRedPointBtType(3);
        ActivityTipManager.SetActivityTipItemActive(ActivityTipTypes.ChatWorld, bShowWorld);
        ActivityTipManager.SetActivityTipItemActive(ActivityTipTypes.ChatFaction, bShowFaction);
        ActivityTipManager.SetActivityTipItemActive(ActivityTipTypes.ChatPrivate, bShowPrivate);
    }
    /// <summary>
    /// 接收战盟列表
    /// </summary>
    private void CMD_SPR_SEARCH_BANGHUI_LISTRespond(MUSocketConnectEventArgs e)
    {
        BangHuiListData bhListData = DataHelperEx.BytesToObject<BangHuiListData>(e.bytesData, 0, e.bytesData.Length);
        if (null == bhListData || null == bhListData.BangHuiItemDataList || bhListData.BangHuiItemDataList.Count == 0)
        {
            Super.HintMainText(TMLocalization.Get("STR_WEIZHAODAOGAIZHANMENG4605"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
        }
        if (null != FightTeamCreateLogic.Instance)
        {
            FightTeamCreateLogic.Instance.GetDataFromServer(bhListData);
        }
        FightTeamListUILogic fightTeamListLogic = FightTeamListUILogic.Instance;
        if (null != fightTeamListLogic && fightTeamListLogic.isOpen())
        {
            fightTeamListLogic.DisplayZhanMengList(bhListData);
        }
    }
    #endregion
}
