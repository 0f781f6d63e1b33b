/*
 * Drives several parts of the main screen: the queue timer and its cancel button, the skill-scheme
 * switch buttons, long-press repeat of the normal attack, and the pre-activity tips. The queue
 * label and the tip list are refreshed once per second: UpdateRankTime and
 * UpdatePreActivity(float) each add up frame deltas and act when the total passes one second.
 * RefreshSchemeBtnsPart fills schemeIds, and the four scheme click handlers later index into it.
 * RedPointHandle receives registered tip changes and adds or removes entries in mPreActivityDict
 * and activityEndTime. UpdatePreActivity(float) and ResetPreActivity then walk or clear those
 * entries.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using AldaRix;
using AldaRix.Common;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework;
using AldaRix.GameFramework.Logic;

using AldaRix.UIEngine;
using Server;


public partial class MainUILogic : TMUIBase
{
    /// <summary>
    /// Looks up a tip in two levels, role id then task id. Returns null when the outer map is null
    /// or empty, when the role is missing, when its inner map is null, or when the task id is not
    /// in that map.
    /// </summary>
    private YaoQingLogic GetYaoQingTipByRoleId(int roleId, int taskId)
    {
        if (yaoQingTipDir == null || yaoQingTipDir.Count <= 0) return null;
        if (!yaoQingTipDir.ContainsKey(roleId)) return null;
        Dictionary<int, YaoQingLogic> taskIdTips = yaoQingTipDir[roleId];
        if (taskIdTips != null && taskIdTips.ContainsKey(taskId))
            return taskIdTips[taskId];
        return null;
    }
    /// <summary>
    /// Reacts only to XuanShangTask. It opens the task window, then gets the live instance from the
    /// frame. If that instance is open, it switches to the bounty task page. Other tip types are
    /// ignored.
    /// </summary>
    private void OnAgreeEnd(YaoQingTipType type)
    {
        //如果赏金任务的托付状态发生变化,
        if (type == YaoQingTipType.XuanShangTask)
        {
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_TaskUI, true, true, true, true, null);
            TaskUILogic w = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_TaskUI) as TaskUILogic;
            if (w != null && w.isOpen())
                w.ShowXuanShangTaskUI(null);
        }
    } 

    #region 排行榜信息

    /// <summary>
    /// While CloseGongNeng is set, requests to show the button are dropped but requests to hide it
    /// still go through. In that state the button can only be turned off.
    /// </summary>
    public void SetJoinBtnActive(bool active)
    {
        // 掠夺周
        if(CloseGongNeng)
        {
            if (active)
                return;
        }

        m_RTopBtnJoin.gameObject.SetActive(active);

    }

    //排行时间
    void UpdateRankTime(float delta)
    {
        // Returns before adding the delta, so no time builds up while nothing is queued. When a
        // queue starts later, the first refresh still waits for a full second.
        if (m_CurJoinType == JoinItemType.None) return;
        m_RankTimeDelta += delta;
        if (m_RankTimeDelta > 1)
        {
            // Subtracting 1 instead of resetting keeps the leftover time. For example, deltas 0.6
            // + 0.5 = 1.1 trigger one refresh and leave 0.1. There is at most one refresh per
            // call, even if a single delta is larger than 2.
            m_RankTimeDelta -= 1;
            UpdateRank();
        }
    }
    void UpdateRank()
    {
        // For each queue type with a stored start time, elapsed seconds are the corrected local
        // time minus that start, divided by 1000, so both values are milliseconds. RewardTask and
        // DuoRenFuBen leave the label unchanged.
        switch (m_CurJoinType)
        {
            case JoinItemType.None:
                break;
            case JoinItemType.RewardTask:
                break;
            case JoinItemType.BingHuo:
                {
                    long time = (Global.GetCorrectLocalTime() - WangZheXiaGuManager.SignUpTime) / 1000;
                    // Under an hour the label uses the minutes:seconds formatter, otherwise the
                    // hours formatter. For example, a difference of 125000 ms gives 125 s and
                    // takes the first branch.
                    if (time < 3600)
                        m_RankTimeLb.text = UIHelper.FormatSecsMS(time, "00:00");
                    else
                        m_RankTimeLb.text = UIHelper.FormatSecs2(time, "01:00:00");
                }
                break;
			case JoinItemType.DuoRenFuBen:
                break;
            
            case JoinItemType.TieXueLuJing:
                {
                    long time = (Global.GetCorrectLocalTime() - TieXueLuJingManager.SignUpTime) / 1000;
                    if (time < 3600)
                        m_RankTimeLb.text = UIHelper.FormatSecsMS(time, "00:00");
                    else
                        m_RankTimeLb.text = UIHelper.FormatSecs2(time, "01:00:00");
                }
                break;

            case JoinItemType.DragonBattle:
                {
                    long time = (Global.GetCorrectLocalTime() - DragonBattleManager.SignUpTime) / 1000;
                    if (time < 3600)
                        m_RankTimeLb.text = UIHelper.FormatSecsMS(time, "00:00");
                    else
                        m_RankTimeLb.text = UIHelper.FormatSecs2(time, "01:00:00");
                }
                break;

            case JoinItemType.FightTeamArena:
                {
                    // The arena reads its match start from FightTeamArenaUILogic rather than from
                    // a manager's SignUpTime like the other queue types.
                    long time = (Global.GetCorrectLocalTime() - FightTeamArenaUILogic.StartMatchTime) / 1000;
                    if (time < 3600)
                        m_RankTimeLb.text = UIHelper.FormatSecsMS(time, "00:00");
                    else
                        m_RankTimeLb.text = UIHelper.FormatSecs2(time, "01:00:00");
                }
                break;

            case JoinItemType.HuanYingSiYuan:
                {
                    long time = (Global.GetCorrectLocalTime() - HuanYingSiYuanManager.SignUpTime) / 1000;
                    if (time < 3600)
                        m_RankTimeLb.text = UIHelper.FormatSecsMS(time, "00:00");
                    else
                        m_RankTimeLb.text = UIHelper.FormatSecs2(time, "01:00:00");
                }
                break;
        }

    }

    public void SetCurRankingType(JoinItemType type)
    {
        // The type is stored before the button check, so UpdateRankTime follows the new type even
        // when m_RankingBtn is not assigned. The check uses Unity's object truth test, which is
        // also false for a destroyed object.
        m_CurJoinType = type;
        if (m_RankingBtn)
        {
            var item_on = type != JoinItemType.None;
            m_RankingBtn.gameObject.SetActive(item_on);

            // Only when the button becomes visible does this re-lay out mPreActivityTable and fill
            // the label at once, instead of waiting for the next one-second tick.
            if (item_on)
            {
                mPreActivityTable.Reposition();
                UpdateRank();
            }
        }
    }


    private void OnRankBtnClick(GameObject o)
    {
        string Msg = TMLocalization.Get("STR_NINSHIFOUQUEDINGYAO6480");//"您确定要退出匹配吗？"

        // The confirmation delegate is built once, cached in dxj and reused by every later click.
        if (dxj == null)
        {
            dxj = new UIEventListener.VoidDelegate((GameObject e)=> {
                // The queue type is read from JoiningDataManager when the player confirms, not
                // from m_CurJoinType. Queue types without a case do nothing.
                JoinItemType curtype= JoiningDataManager.CurRankingType;
                switch (curtype)
                {
                    case JoinItemType.BingHuo:
                        WangZheXiaGuManager.RequestJoin(false);
                        break;
                    case JoinItemType.TieXueLuJing:
                        TieXueLuJingManager.RequestJoin(false);
                        break;
                    case JoinItemType.DragonBattle:
                        DragonBattleManager.RequestJoin(false);
                        break;
                    case JoinItemType.FightTeamArena:
                        //取消匹配
                        FightTeamArenaUILogic.UnSignMatch();
                        break;
                    case JoinItemType.HuanYingSiYuan:
                        HuanYingSiYuanManager.RequestJoin(false);
                        break;
                }
            });
        }

        DalbeNo.MessageBox(Msg, dxj);
    }

    #endregion

    #region 掠夺周

    private void OnRightBot_BtnScheme1Click(GameObject go)
    {
        // Each of the four scheme buttons passes the id stored at its own position.
        // RefreshSchemeBtnsPart must have run first so that schemeIds holds at least four entries.
        OnSchemeClick(schemeIds[0]);
    }

    private void OnRightBot_BtnScheme2Click(GameObject go)
    {
        OnSchemeClick(schemeIds[1]);
    }

    private void OnRightBot_BtnScheme3Click(GameObject go)
    {
        OnSchemeClick(schemeIds[2]);
    }

    private void OnRightBot_BtnScheme4Click(GameObject go)
    {
        OnSchemeClick(schemeIds[3]);
    }

    private void OnSuperRClick(GameObject go)
    {
        // The configured value is used as a format string: its {0} receives the query string built
        // below. When it is missing or empty, a hint is shown and nothing is opened.
        string url = ConfigSystemParam.GetSystemParamByName("SuperRURL");
        bool check = string.IsNullOrEmpty(url);
        if (check)
        {
            Super.HintMainText(TMLocalization.Get("STR_ZIDUANPEIZHICUOWU409"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            return;
        }

        string append = string.Format("?game_id={0}&source={1}&role_id={2}&role_name={3}&area_id={4}&partition_id={5}&system_id={6}&plat_id={7}",
                                        1255, Msdk.WGPlatformUnity.GetSuperChannel(), Global.Data.RoleID, PlatSDKMgr.UrlEncode(Global.Data.roleData.RoleName),
                                        PlatSDKMgr.MSDKAreaId(), Global.Data.GameServerID, Msdk.WGPlatformUnity.GetPlatform(true), (int)PlatSDKMgr.MsdkPlatform);
        string openUrl = string.Format(url, append);
        Msdk.WGPlatform.Instance.WGOpenUrl(openUrl);

        // Saves today's corrected date in short "d" format under a key per role, then hides the
        // red point for this icon.
        PlayerPrefs.SetString("XinYueSuperR" + Global.Data.RoleID, AldaRix.GameEngine.Logic.Global.GetCorrectDateTime().ToString("d"));
        SetXinYueRedPointShow(ActivityTipTypes.MainIconSuperR, false);
    }

    private void OnRightBot_BtnSwitchClick(GameObject go)
    {
        // 掠夺周
        if(CloseGongNeng)
        {
            Super.HintMainText(TMLocalization.Get("STR_GONGNENGSHANGWEIKAIQI6481"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            return;
        }

        // isScheme is true when the normal button group was showing. In that case the two groups
        // swap so the scheme group appears, and only then are its labels refreshed.
        bool isScheme = m_RBotBtnsPart.activeSelf;
        m_RBotBtnsPart.SetActive(!isScheme);
        m_RBotSchemeBtnsPart.SetActive(isScheme);
        if (isScheme)
        {
            RefreshSchemeBtnsPart();
        }
    }

    public void RefreshSchemeBtnsPart()
    {
        // These stay -1 when role data is missing. The first button then shows -1, and schemeIds
        // ends up with five entries.
        int scheme = -1;
        int cost = -1;
        if (Global.Data != null && Global.Data.roleData != null)
        {
            scheme = Global.Data.roleData.ZhanHunSchemeID;
            cost = Global.Data.roleData.ZhanHunSchemes.Count;
        }

        // 显示当前方案
        m_RightBot_BtnScheme1.Label.text = string.Format(TMLocalization.Get("STR_JINENGZU6482"), scheme);
        List<TMButton> schemeBtns = new List<TMButton>();
        schemeBtns.Add(m_RightBot_BtnScheme1);
        schemeBtns.Add(m_RightBot_BtnScheme2);
        schemeBtns.Add(m_RightBot_BtnScheme3);
        schemeBtns.Add(m_RightBot_BtnScheme4);

        // The first slot always holds the current scheme. The remaining schemes 1 to 4 fill the
        // other slots in order. For example, current scheme 3 gives schemeIds [3,1,2,4], and
        // buttons two to four are labelled 1, 2 and 4.
        schemeIds.Clear();
        schemeIds.Add(scheme);
        for (int i = 1; i <= 4; ++i)
        {
            if (i == scheme)
            {
                continue;
            }
            int btnIdx = schemeIds.Count;
            // This bound keeps a fifth id, which appears only when the current scheme is outside 1
            // to 4, from labelling a button that does not exist. The id is still added to the
            // list.
            if (btnIdx < schemeBtns.Count)
            {
                if (SkillManager.IsZhanHunSchemeUnLocked(i))
                {
                    schemeBtns[btnIdx].Label.text = string.Format(TMLocalization.Get("STR_JINENGZU6482"), i);
                }
                else
                {
                    schemeBtns[btnIdx].Label.text = string.Format(TMLocalization.Get("STR_WEIJIESUO6483"), i);
                }
            }
            schemeIds.Add(i);
        }
    }

    void OnSchemeClick(int idx)
    {
        // Clicking the scheme already in use opens the skill equip window. An unlocked other
        // scheme sends the select request. A locked scheme shows a hint that contains its id.
        if (Global.Data != null && Global.Data.roleData != null && (idx == Global.Data.roleData.ZhanHunSchemeID))
        {
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_EquipSkill, true, false, true, true, null);
        }
        else if (SkillManager.IsZhanHunSchemeUnLocked(idx))
        {
            SendSelectZhanHunSchemeMsg(idx);
        }
        else
        {
            Super.HintMainText(string.Format(TMLocalization.Get("STR_ZHANHUNYEWEIJIESUO6484"), idx), 0, MainHintLogic.HintIconType.Goods, -1, -1);
        }
        
    }

    #region 发送协议

    void SendSelectZhanHunSchemeMsg(int schemeID)
    {
    }

    #endregion

    #endregion

    #region 长按普攻

    void StartLongPressAttack(GSkillIcon icon)
    {
        // The flag is checked on every loop of LongPressInvoke. Any earlier routine is stopped
        // first, so only one repeat loop runs on aTmUIPanel at a time.
        m_isPressNormalAttack = true;

        if (longPressRoutine != null)
            aTmUIPanel.StopCoroutine(longPressRoutine);
        longPressRoutine = aTmUIPanel.StartCoroutine(LongPressInvoke(icon));
    }

    void StopLongPressAttack(GSkillIcon icon)
    {
        // Clearing the flag ends a running loop at its next check. The routine is also stopped
        // directly, and the handle is set to null so a later start does not try to stop it again.
        m_isPressNormalAttack = false;
        if(longPressRoutine != null)
            aTmUIPanel.StopCoroutine(longPressRoutine);
        longPressRoutine = null;
    }

    // 推出身位按键自动释放技能
    public void CheckPressSkillAutoUse()
    {
        // Fires the pressed icon again only when it is in the LianJi state and its first skill's
        // config entry exists with SkillType 11.
        if (SkillIconPressed != null && SkillIconPressed.Data.SkillState == SkillIconState.LianJi)
        {
            MagicInfoVO vo = ConfigVO<MagicInfoVO>.Instance.GetData(SkillIconPressed.Data.FirstSkillID);
            if (vo !=  null && vo.SkillType == 11)
            {
                PressSkillIcon(SkillIconPressed);
            }
        }
    }

    private IEnumerator LongPressInvoke(GSkillIcon icon)
    {
        // The first repeat happens only after one full interval, so a short tap does not count as
        // a long press.
        yield return longPressInterval;

        bool isPress = true;
        while (isPress && m_isPressNormalAttack)
        {
            if (icon != null && icon.StillIcon != null)
            {
                // Ends the loop when UICamera reports that the icon is no longer pressed. The
                // continue re-tests the loop condition, which is now false.
                bool check = UICamera.IsPressed(icon.StillIcon.gameObject);
                if (!check)
                {
                    isPress = false;
                    continue;
                }
            }

            PressSkillIcon(icon);
            // After each press, the loop goes on only while exactly one touch is stationary or
            // moving. With zero touches, or two or more, it stops after this press.
            isPress = (Input.touchCount == 1 && (Input.GetTouch(0).phase == TouchPhase.Stationary || Input.GetTouch(0).phase == TouchPhase.Moved));
            yield return longPressInterval;
        }

        // Clears the handle when the loop ends by itself, so StopLongPressAttack does not try to
        // stop a routine that has already finished.
        longPressRoutine = null;
    }

    #endregion

    #region 活动信息
    
    private ActivityAllVO GetCurVo(ActivityTeamType teamType)
    {
        ActivityAllVO curVo = null;

        ListView<ActivityAllVO> voList = ActivityShowUIBaseLogic.GetVoData(teamType);

        // Returns null for a missing or empty list, missing role data, or a level above every
        // range that is not below the first entry's MinLevel.
        if (voList != null && voList.Count > 0 && Global.Data != null && Global.Data.roleData != null)
        {
            int minLevel = voList[0].MinLevel;
            foreach (ActivityAllVO vo in voList)
            {
                int minLv = vo.MinLevel;
                int maxLv = vo.MaxLevel;
                var roleData = Global.Data.roleData;

                int reallyLevel = 0;
                reallyLevel = roleData.Level;

                // Every entry is tested, so the last match wins. An entry matches when the level
                // is inside its range, or when the level is below the first entry's MinLevel,
                // which makes all entries match. For ranges [10-49, 50-99], level 60 picks the
                // second, and level 5 also picks the second, the last one.
                if ((reallyLevel >= minLv && reallyLevel <= maxLv) || reallyLevel < minLevel)
                {
                    curVo = vo;
                }
            }
        }

        return curVo;
    }

    private void InitPreActivity()
    {
        // Both named types and numeric ids are routed to RedPointHandle. UpdatePreActivity()
        // copies the state of some numeric ids onto named types.
        ActivityTipManager.RegActivityTipItem(ActivityTipTypes.BangHuiKaoHuo, RedPointHandle);
        ActivityTipManager.RegActivityTipItem(ActivityTipTypes.BangHuiDaTi, RedPointHandle);

        ActivityTipManager.RegActivityTipItem(1017, RedPointHandle);
        ActivityTipManager.RegActivityTipItem(1010, RedPointHandle);
        ActivityTipManager.RegActivityTipItem(1009, RedPointHandle);
        ActivityTipManager.RegActivityTipItem(22010, RedPointHandle);
        ActivityTipManager.RegActivityTipItem(22012, RedPointHandle);
        ActivityTipManager.RegActivityTipItem(22028, RedPointHandle);
        ActivityTipManager.RegActivityTipItem(23200, RedPointHandle);
        ActivityTipManager.RegActivityTipItem(21015, RedPointHandle);
        ActivityTipManager.RegActivityTipItem(22042, RedPointHandle);
        ActivityTipManager.RegActivityTipItem(22043, RedPointHandle);
    }

    public void UpdatePreActivity()
    {
        // Outside the main city, the first group of named tips is not touched. The second group is
        // also updated on cross-server maps.
        SceneUIClasses uiClass = Global.GetMapSceneUIClass(-1);
        if (uiClass == SceneUIClasses.MainCity)
        {
            var item = ActivityTipManager.GetActivityTipItem(22010);
            if (item != null)
                ActivityTipManager.SetActivityTipItemActive(ActivityTipTypes.IronBlood, item.IsActive);
            item = ActivityTipManager.GetActivityTipItem(1017);
            if (item != null)
                ActivityTipManager.SetActivityTipItemActive(ActivityTipTypes.XueSeChengBao, item.IsActive);
            item = ActivityTipManager.GetActivityTipItem(22028);
            if (item != null)
                ActivityTipManager.SetActivityTipItemActive(ActivityTipTypes.LostCity, item.IsActive);
            item = ActivityTipManager.GetActivityTipItem(22012);
            if (item != null)
                ActivityTipManager.SetActivityTipItemActive(ActivityTipTypes.ChiSeYaoShai, item.IsActive);
            item = ActivityTipManager.GetActivityTipItem(1009);
            if (item != null)
                ActivityTipManager.SetActivityTipItemActive(ActivityTipTypes.AngelTemple, item.IsActive);
        }
        if (uiClass == SceneUIClasses.MainCity  || Global.isKuaFuMap(-1))
        {
            var item = ActivityTipManager.GetActivityTipItem(23200);
            if (item != null)
                ActivityTipManager.SetActivityTipItemActive(ActivityTipTypes.BaBieTa_InTime, item.IsActive);
            item = ActivityTipManager.GetActivityTipItem(21015);
            if (item != null)
                ActivityTipManager.SetActivityTipItemActive(ActivityTipTypes.ShenYuanZhengBa, item.IsActive);
        }
    }

    private void RedPointHandle(int type, ActivityTipItem e)
    {
        // Only the types handled below map to a team. Any other type leaves teamType at None and
        // returns.
        ActivityTipTypes eType = (ActivityTipTypes)type;
        ActivityTeamType teamType = ActivityTeamType.None;
        bool isByTime = false;
        switch (eType)
        {
            case ActivityTipTypes.BangHuiKaoHuo:
                {
                    // 帮会考核
                    teamType = ActivityTeamType.ZhanMengKaoHuo;
                    isByTime = true;
                }
                break;
            case ActivityTipTypes.BangHuiDaTi:
                {
                    // 帮会答题
                    teamType = ActivityTeamType.ZhanMengDaTi;
                    isByTime = true;
                }
                break;
            case ActivityTipTypes.IronBlood:
                teamType = ActivityTeamType.TieXueLuJing;
                break;
            case ActivityTipTypes.ChiSeYaoShai:
                teamType = ActivityTeamType.ChiSeYaoSai;
                break;
            case ActivityTipTypes.XueSeChengBao:
                teamType = ActivityTeamType.XueSeChengBao;
                break;
            case ActivityTipTypes.LostCity:
                teamType = ActivityTeamType.LostCity;
                break;
            case ActivityTipTypes.DaimonSquare:
                teamType = ActivityTeamType.EMoGuangChang;
                break;
            case ActivityTipTypes.AngelTemple:
                teamType = ActivityTeamType.AngelPalace;
                break;
            case ActivityTipTypes.WeddingPartyHaoHua:
                teamType = ActivityTeamType.WeddingPartyHaoHua;
                break;
            case ActivityTipTypes.WeddingPartyNormal:
                teamType = ActivityTeamType.WeddingPartyNormal;
                break;
            case ActivityTipTypes.BaBieTa_InTime:
                teamType = ActivityTeamType.BaBieTa;
                break;
            case ActivityTipTypes.ShenYuanZhengBa:
                teamType = ActivityTeamType.ShenYuanZhengBa;
                break;
		default:
                break;
        }
        if (teamType == ActivityTeamType.None) return;

        if(isByTime)
        {
            if (e.IsActive)
            {
                // An entry is added only if none exists, so a repeated activation keeps the first
                // deadline. The deadline is 300 seconds of real time after activation.
                // Deactivation removes it, so the next activation starts a fresh window.
                if (!activityEndTime.ContainsKey((int)teamType))
                {
                    activityEndTime.Add((int)teamType, UnityEngine.Time.realtimeSinceStartup + 300);

                }
            }
            else
            {
                if (activityEndTime.ContainsKey((int)teamType))
                    activityEndTime.Remove((int)teamType);
            }
        }
        
        ActivityAllVO vo = GetCurVo(teamType);
        //是否已经创建过
        TMUIModulePanel activityTip = null ;

        PreActivity existPA = null;
        // activityTip stays null when no tip exists for this team. The inactive branch below
        // relies on that.
        if (mPreActivityDict.TryGetValue((int)teamType, out existPA))
        {
            activityTip = existPA.activityTip;
        }

        if (e.IsActive)
        {
            // A fresh PreActivity is built on every activation. It carries the chosen config entry
            // and, when one exists, the start times parsed from its OpenTime.
            var pa = new PreActivity();
            pa.curTeamType = teamType;
            pa.curActivityVo = vo;

            if (vo != null)
            {
                var dt = UIHelper.ParserTimeListString(vo.OpenTime);
                pa.beginTimeList = dt;
            }

            if (pa.CanShow())
            {
                ShowPreActivity(pa);
            }
            else if (mPreActivityDict.ContainsKey((int)pa.curTeamType))
            {
                DestoryActivityTips(mPreActivityDict[(int)pa.curTeamType]);
            }
        }
        else
        {
            if (vo != null)
            {
                ActivityAllVO comVo = GetCurVo(teamType);
                // On deactivation, an existing tip is destroyed only when a config entry was
                // found, the repeated lookup agrees on ActivityTeam, and a tip panel already
                // exists.
                if (comVo != null && (comVo.ActivityTeam == vo.ActivityTeam) && activityTip != null)
                {
                    DestoryActivityTips(existPA);
                }
                
            }
        }
    }

    private void ResetPreActivity()
    {
        if (aTmUIPanel != null) aTmUIPanel.Callback = null;
        showNormal = false;
        // These are the numeric ids that are unregistered here, each with the flag true.
        ActivityTipManager.UnRegActivityTipItem(1017, RedPointHandle, true);
        ActivityTipManager.UnRegActivityTipItem(1010, RedPointHandle, true);
        ActivityTipManager.UnRegActivityTipItem(22007, RedPointHandle, true);
        ActivityTipManager.UnRegActivityTipItem(22008, RedPointHandle, true);
        ActivityTipManager.UnRegActivityTipItem(1009, RedPointHandle, true);
        ActivityTipManager.UnRegActivityTipItem(22010, RedPointHandle, true);
        ActivityTipManager.UnRegActivityTipItem(22012, RedPointHandle, true);
        ActivityTipManager.UnRegActivityTipItem(22028, RedPointHandle, true);
        ActivityTipManager.UnRegActivityTipItem(23200, RedPointHandle, true);
        ActivityTipManager.UnRegActivityTipItem(21015, RedPointHandle, true);
        ActivityTipManager.UnRegActivityTipItem(22042, RedPointHandle, true);
        ActivityTipManager.UnRegActivityTipItem(22043, RedPointHandle, true);

        
        if (null != mPreActivityTable)
        {
            //因为DestroyActivityTips内部会修改mPreActivityDict，所以此处不能直接遍历mPreActivityDict，而是先拷贝出来再进行遍历
            List<PreActivity> pas = new List<PreActivity>(mPreActivityDict.Values);
            for (int i = 0; i < pas.Count; ++i)
            {
                DestoryActivityTips(pas[i]);
            }
        }

        // Also empties the dictionary when mPreActivityTable is null. In that case no tip was
        // destroyed and the entries are simply dropped.
        mPreActivityDict.Clear();
    }

    private bool RefreshSpecialActivity(PreActivity preActivity)
    {
        // ts stays -1 when the team has no deadline, and such entries always return true.
        float ts = -1;
        ActivityTeamType teamType = preActivity.curTeamType;
        TMUIModulePanel activityTip = preActivity.activityTip;
        if (activityEndTime.ContainsKey((int)teamType))
        {
            ts = activityEndTime[(int)teamType];
        }

        // Once real time reaches the stored deadline, the tip is destroyed if present and false is
        // returned. For example, activation at 100 s gives a deadline of 400 s, and a check at 401
        // s returns false.
        if (ts >= 0 && UnityEngine.Time.realtimeSinceStartup >= ts)
        {
            if (activityTip != null)
            {
                DestoryActivityTips(preActivity);
            }
            return false;
        }
        return true;
    }

    private void UpdatePreActivity(float delta)
    {
        // This per-frame overload is separate from the parameterless UpdatePreActivity, which
        // syncs tip states. Here the delta adds up and each tip's time is refreshed once per
        // second, with the leftover time kept.
        mPreActivityDalta += delta;

        if (mPreActivityDalta > 1)
        {
            //为避免UpdateTime里会调用DestroyActivityTips修改mPreActivityDict，所以先拷贝到新的集合里再进行遍历
            List<PreActivity> pas = new List<PreActivity>(mPreActivityDict.Values);
            for (int i = 0; i < pas.Count; ++i)
            {
                var e = pas[i];
                UpdateTime(e);
            }

            mPreActivityDalta -= 1;
        }
    }
    #endregion
}
