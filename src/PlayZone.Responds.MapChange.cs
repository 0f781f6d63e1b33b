/*
 * Handles map-change and two related server messages for the PlayZone partial class.
 * MAPCHANGERespond decodes an SCMapChange packet: a non-negative State records the new instance
 * ID, closes or toggles scene-bound windows, stops or starts the time-limit bar, then calls
 * ServerMapConversion. ServerMapConversion acts only when the packet's role ID is the local role;
 * it writes the new map and position into Global.Data.roleData and calls ShowLoadingMap.
 * ShowLoadingMap frees resources, opens the loading window and hides Root; its WorkFinished
 * callback runs CompleteMapConversion, which loads the scene and clears WaitingForMapChange. A
 * negative State clears that flag directly and shows a message picked by its code.
 */
using UnityEngine;
using Server.Tools;
using System;
using Server;
using Server.Protocol;
using Server.Data;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using AldaRix.GameFramework;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine;

public partial class PlayZone : BasePlayZone, ISystemHelpPart
{
    ///
    ///切换地图
    ///
    private void MAPCHANGERespond(MUSocketConnectEventArgs e)
    {
        // Stays null unless decoding completes, so a partly filled packet is never used; the null
        // check after the try block is the only guard against a parse failure.
        SCMapChange mapCha = null;

        try
        {
            // Decoding into a temporary and assigning it only after fromBytes returns means an
            // exception leaves mapCha null rather than half-populated.
            SCMapChange tempMapCha = new SCMapChange();
            // Decodes the whole byte buffer, from offset 0 to its full length.
            tempMapCha.fromBytes(e.bytesData, 0, e.bytesData.Length);
            mapCha = tempMapCha;
        }
        catch (Exception ex)
        {
           // The exception is logged and swallowed; control then reaches the null check and the
           // method returns without touching any state.
           MUDebug.LogError("AAA2" + ex);
        }
        if (mapCha == null)
            return;

        // Non-negative values mean the map change was accepted; negative values are failure codes
        // handled in the else branch further down.
        int State = mapCha.State;
        // Everything in this branch before ServerMapConversion runs while roleData.MapCode still
        // holds the map being left, because only ServerMapConversion overwrites it.
        if (State >= 0)//地图交换
        {
            // 离开地图: 这一场战斗的安全日志结束
            GameSecRoundEndFlowLogHpMp.StartLog(false);
            // The instance ID is stored before the main UI refreshes its change-map button with
            // the same value.
            Global.Data.roleData.MapInstID = mapCha.NewMapInstID;
            //刷新更换副本地图按钮
            if (GameUIFrameLogic.GetInstance().m_MainUILogic != null
                && GameUIFrameLogic.GetInstance().m_MainUILogic.isOpen())
            {
                // Only refreshed when the main UI exists and is open; a closed main UI is skipped
                // here.
                GameUIFrameLogic.GetInstance().m_MainUILogic.InitChangeMapBtn(mapCha.NewMapInstID);
            }
            // An open NPC dialog is closed so it does not carry over into the new map.
            NPCDialogUILogic temNpcUi = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_NPCDialogUI) as NPCDialogUILogic;
            if (temNpcUi != null && temNpcUi.isOpen())
            {
                temNpcUi.Close();
            }
            // The public and public-left panels below are closed only when this window instance
            // exists, whether or not it is open; the top and new-left panels after this block are
            // checked regardless.
            XingChenHuanJingLogic temXingChenHuanJingLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_XingChenHuanJing) as XingChenHuanJingLogic;
            // A null result means the window was never created, and in that case the two nested
            // panel closes are skipped entirely.
            if (temXingChenHuanJingLogic != null)
            {
                if (temXingChenHuanJingLogic.isOpen())
                {
                    temXingChenHuanJingLogic.Close();
                }
                // Taken from a fixed field on the frame logic rather than looked up by window
                // type.
                PublicUILogic temPublicUILogic = GameUIFrameLogic.GetInstance().m_iPublicUILogic;
                if (temPublicUILogic != null && temPublicUILogic.isOpen())
                {
                    temPublicUILogic.Close();
                }
                PublicLeftUILogic temPublicLeftUILogic = GameUIFrameLogic.GetInstance().m_iPublicLeftUILogic;
                if (temPublicLeftUILogic != null && temPublicLeftUILogic.isOpen())
                {
                    temPublicLeftUILogic.Close();
                }
            }
            // Closed whenever it is open, independent of the XingChenHuanJing check above.
            PublicTopUILogic temPublicTopUILogic = GameUIFrameLogic.GetInstance().m_iPublicTopUILogic;
            if (temPublicTopUILogic != null && temPublicTopUILogic.isOpen())
            {
                // This panel is closed through ClosePublic, not through Close like the other
                // panels.
                temPublicTopUILogic.ClosePublic();
            }
            PublicNewLeftUILogic temPublicNewLeftUILogic = GameUIFrameLogic.GetInstance().m_iPublicNewLeftUILogic;
            if (temPublicNewLeftUILogic != null && temPublicNewLeftUILogic.isOpen())
            {
                temPublicNewLeftUILogic.Close();
            }
            //就把角色退出地图交换消息以后的所有消息都关闭掉
            GameUIFrameLogic.GetInstance().CloseMainUILevel();

            //处理下一个地图的提示信息
            SystemHelpMgr.ShowSystemHelp(SystemHelpModes.LeaveMap, Global.Data.roleData.MapCode);

            //恶魔广场新手引导
            if (Global.Data.roleData.MapCode == 6090)
                this.DoAction(2000, 1);

            #region 处理是否需要停止计时器
            // True only when the player is currently in a MingJie map and the destination is not
            // one; moving between two MingJie maps leaves it false.
            bool needStopMingJieTimer = (Global.IsInMingJieMap() && !Global.IsMingJieMap(mapCha.NewMapCode));
            // Same rule for GuMu maps: leaving a GuMu map for a map of another kind sets this
            // flag.
            bool needStopGuMuTimer = (Global.IsInGuMuMap() && !Global.IsGuMuMap(mapCha.NewMapCode));

            //明界、古墓离开地图以后，中途不做处理；
            if (needStopMingJieTimer || needStopGuMuTimer)
            {
                // The bar may not exist, so both the stop and the start steps are guarded.
                if (SysTimeLimitBar != null)
                {
                    SysTimeLimitBar.StopTimer();
                }
            }
            #endregion

            #region 处理是否需要开启定时器
            // The start check uses only the destination code. For example, moving from one MingJie
            // map to another skips the stop above but still calls StartTimer with the new code.
            int tMapCode = mapCha.NewMapCode;
            if (Global.IsMingJieMap(tMapCode) || Global.IsGuMuMap(tMapCode))
            {
                if (SysTimeLimitBar != null)
                {
                    SysTimeLimitBar.StartTimer(tMapCode);
                }
            }
            #endregion

            //清除定仙兽当前房间数据
            if (ConfigMap.GetMapType(Global.Data.roleData.MapCode) == MapTypes.DianJiangCopy)//如果没有切到定仙副本，就要清除缓存
            {
                // MapCode still holds the old map here, so the cached room data is dropped when
                // the map being left is of type DianJiangCopy.
                Global.Data.CurrentDJRoomData = null;
                Global.Data.CurrentDJRoomRolesData = null;
            }

            //切换地图
            ServerMapConversion(mapCha.RoleID, mapCha.TeleportID, mapCha.NewMapCode, mapCha.ToNewMapX, mapCha.ToNewMapY, mapCha.ToNewDiection);

            // Taken after ServerMapConversion, so it reflects whatever map state that call has
            // left in Global.Data.
            SceneUIClasses sc = Global.GetMapSceneUIClass();

            // In a CangBaoTuCopy scene, auto fight is started with -1 unless it is already
            // running.
            if (sc == SceneUIClasses.CangBaoTuCopy && !Global.IsAutoFighting())
            {
                Global.Data.GameScene.StartAutoFight(-1);
            }

            // The current message box is told about the new scene class first; in the Other case
            // below it is then closed outright.
            if (MsgBoxUILogic.Current != null)
            {
                MsgBoxUILogic.Current.OnSceneChange(sc);
            }

            // Only the Other class runs the long window cleanup. Every other class only hides the
            // function-preview panel.
            switch (sc)
            {
                // Each block in this case looks a window up by type and closes it only if it
                // exists and is open, so a missing window is skipped.
                case SceneUIClasses.Other:
                    {
                        //隔离序号格子关闭              
                        LeaderDecoManager.Inst.LockedSpriteID = -1;
                        // Called right after the locked sprite ID is reset to -1 and before any
                        // activity windows are closed.
                        TMUIBase.SetNewStageShow();
                        ChiSeYaoSaiTaskUILogic tTmpUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ChiSeYaoSaiRaskUILogic) as ChiSeYaoSaiTaskUILogic;
                        if (tTmpUI != null && tTmpUI.isOpen())
                        {
                            tTmpUI.Close();
                        }
                        CopyJieSuanUILogic tJsUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_CopyJieSuanLogic) as CopyJieSuanUILogic;
                        if (tJsUI != null && tJsUI.isOpen())
                        {
                            tJsUI.Close();
                        }
                        JuQingFuBenTaskLogic temJuQingBenTaskLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_JuQingFuBenTaskLogic) as JuQingFuBenTaskLogic;
                        if (temJuQingBenTaskLogic != null && temJuQingBenTaskLogic.isOpen())
                        {
                            temJuQingBenTaskLogic.Close();
                        }
                        QiYuFuBenTaskUILogic tQYFb = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_QiYuFuBenTaskUI) as QiYuFuBenTaskUILogic;
                        if (tQYFb != null && tQYFb.isOpen())
                        {
                            tQYFb.Close();
                        }
                        RiChangJinBiTaskLogic temRiChangJinBiTaskLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_JinBiTask) as RiChangJinBiTaskLogic;
                        if (temRiChangJinBiTaskLogic != null && temRiChangJinBiTaskLogic.isOpen())
                        {
                            temRiChangJinBiTaskLogic.Close();
                        }

                        RiChangJingYanTaskLogic temRiChangJingYanTaskLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_JingYanTask) as RiChangJingYanTaskLogic;
                        if (temRiChangJingYanTaskLogic != null && temRiChangJingYanTaskLogic.isOpen())
                        {
                            temRiChangJingYanTaskLogic.Close();
                        }

                        VIPFuBenTaskLogic temVIPFuBenTaskLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_VIPFuBenTaskLogic) as VIPFuBenTaskLogic;
                        if (temVIPFuBenTaskLogic != null && temVIPFuBenTaskLogic.isOpen())
                        {
                            temVIPFuBenTaskLogic.Close();
                        }

                        EMoFightingInfoLogic temEMoFightingInfoLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_EMoFightingInfo) as EMoFightingInfoLogic;
                        if (temEMoFightingInfoLogic != null && temEMoFightingInfoLogic.isOpen())
                        {
                            temEMoFightingInfoLogic.Close();
                        }

                        WangZheXiaGuInfo temWangZheXiaGuInfo = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_WangZheXiaGuInfo) as WangZheXiaGuInfo;
                        if (temWangZheXiaGuInfo != null && temWangZheXiaGuInfo.isOpen())
                        {
                            temWangZheXiaGuInfo.Close();
                        }
                        YongZheShiLianInfoLogic temYongZheShiLianInfoLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_YongZheShiLianInfo) as YongZheShiLianInfoLogic;
                        if (temYongZheShiLianInfoLogic != null && temYongZheShiLianInfoLogic.isOpen())
                        {
                            temYongZheShiLianInfoLogic.Close();
                        }

                        TieXueLuJingInfoLogic temTieXueLuJingInfoLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_TieXueLuJingInfo) as TieXueLuJingInfoLogic;
                        if (temTieXueLuJingInfoLogic != null && temTieXueLuJingInfoLogic.isOpen())
                        {
                            temTieXueLuJingInfoLogic.Close();
                        }

                        DragonBattleInfoLogic temDragonBattleInfoLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_DragonBattleInfo) as DragonBattleInfoLogic;
                        if (temDragonBattleInfoLogic != null && temDragonBattleInfoLogic.isOpen())
                        {
                            temDragonBattleInfoLogic.Close();
                        }

                        ShiLuoZhiTaInfoLogic temShiLuoZhiTaInfo = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ShiLuoZhiTaInfo) as ShiLuoZhiTaInfoLogic;
                        if (temShiLuoZhiTaInfo != null && temShiLuoZhiTaInfo.isOpen())
                        {
                            temShiLuoZhiTaInfo.Close();
                        }

                        // Reached through a static Instance and closed with only a null check,
                        // with no isOpen test.
                        ClimbingTowerInfoBaseLogic temClimbingTowerInfo = ClimbingTowerInfoBaseLogic.Instance;
                        if (temClimbingTowerInfo != null)
                        {
                            temClimbingTowerInfo.Close();
                        }


                        YongZheTaskLogic temYongZheTaskLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_YongZheTask) as YongZheTaskLogic;
                        if (temYongZheTaskLogic != null && temYongZheTaskLogic.isOpen())
                        {
                            temYongZheTaskLogic.Close();
                        }

                        BossJiTanInfoLogic temBossJiTanInfoLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_BossJiTanInfo) as BossJiTanInfoLogic;
                        if (temBossJiTanInfoLogic != null && temBossJiTanInfoLogic.isOpen())
                        {
                            temBossJiTanInfoLogic.Close();
                        }

                        JingJiChangInfoLogic temJingJiChangInfoLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_JingJiChangInfo) as JingJiChangInfoLogic;
                        if (temJingJiChangInfoLogic != null && temJingJiChangInfoLogic.isOpen())
                        {
                            temJingJiChangInfoLogic.Close();
                        }

                        YongZheShiLianInfoLogic temYongZheShiLianInfoLogic10 = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_YongZheShiLianInfo) as YongZheShiLianInfoLogic;
                        if (temYongZheShiLianInfoLogic10 != null && temYongZheShiLianInfoLogic10.isOpen())
                        {
                            temYongZheShiLianInfoLogic10.Close();
                        }

                        ZuDuiBossInfoUILogic temZuDuiBossInfoUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ZuDuiBossInfo) as ZuDuiBossInfoUILogic;
                        if (temZuDuiBossInfoUILogic != null && temZuDuiBossInfoUILogic.isOpen())
                        {
                            temZuDuiBossInfoUILogic.Close();
                        }

                        FightTeamArenaInfoLogic temFightTeamArenaInfoLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_FightTeamArenaInfoUI) as FightTeamArenaInfoLogic;
                        if (temFightTeamArenaInfoLogic != null && temFightTeamArenaInfoLogic.isOpen())
                        {
                            temFightTeamArenaInfoLogic.Close();
                        }

                        FightTeamPKInfoLogic temFightTeamPKInfoLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_FightTeamPKInfoUI) as FightTeamPKInfoLogic;
                        if (temFightTeamPKInfoLogic != null && temFightTeamPKInfoLogic.isOpen())
                        {
                            temFightTeamPKInfoLogic.Close();
                        }

                        LostTowerInfoUILogic temLTUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_LostTowerInfo) as LostTowerInfoUILogic;
                        if (temLTUI != null && temLTUI.isOpen())
                        {
                            temLTUI.Close();
                        }

                        CastleWarInfoUILogic temCastleWarInfoUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_CastleWarInfoUI) as CastleWarInfoUILogic;
                        if (temCastleWarInfoUILogic != null && temCastleWarInfoUILogic.isOpen())
                        {
                            temCastleWarInfoUILogic.Close();
                        }

                        AngelPalaceInfoUILogic temAngelPalaceInfoUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_AngelPalaceInfoUI) as AngelPalaceInfoUILogic;
                        if (temAngelPalaceInfoUILogic != null && temAngelPalaceInfoUILogic.isOpen())
                        {
                            temAngelPalaceInfoUILogic.Close();
                        }

                        LostCityInfoUILogic temLostCityInfoUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_LostCityInfo) as LostCityInfoUILogic;
                        if (temLostCityInfoUILogic != null && temLostCityInfoUILogic.isOpen())
                        {
                            temLostCityInfoUILogic.Close();
                        }

                        ShuiJingHuanJingTaskLogic tXinChenTask = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_XinChenTask) as ShuiJingHuanJingTaskLogic;
                        if (tXinChenTask != null && tXinChenTask.isOpen())
                        {
                            tXinChenTask.Close();
                        }

                        // Closed after OnSceneChange above has already been called on the same
                        // box.
                        if (MsgBoxUILogic.Current != null) //关闭原场景的消息
                            MsgBoxUILogic.Current.Close();

                        //刷新功能预告界面
                        GongNengYuGaoUILogic tGongNengYuGaoUILogic = GameUIFrameLogic.GetInstance().m_iGongNengYuGaoUILogic;
                        // Set visible only in the Other class; the default branch sets the same
                        // flag to false.
                        if (tGongNengYuGaoUILogic != null && tGongNengYuGaoUILogic.isOpen())
                        {
                            tGongNengYuGaoUILogic.bSetVisible = true;
                        }
                    } break;

                // Every scene class other than Other falls here and only hides the
                // function-preview panel.
                default:
                    {
                        //刷新功能预告界面
                        GongNengYuGaoUILogic tGongNengYuGaoUILogic = GameUIFrameLogic.GetInstance().m_iGongNengYuGaoUILogic;
                        if (tGongNengYuGaoUILogic != null && tGongNengYuGaoUILogic.isOpen())
                        {
                            // Mirrors the Other branch, which sets this flag to true.
                            tGongNengYuGaoUILogic.bSetVisible = false;
                        }
                    } break;
            }
            // 进入非战盟领地

            if (sc != SceneUIClasses.ZhanMengLingDi)
                Global.Data.roleData.ChuanGongData = null;

            // The ShenYuanZhengBa info window is closed whenever the new scene is not one of its
            // scenes; the ShowScenePanel call below uses the same test.
            if (!Global.IsShenYuanZhengBaScene(sc))
            {
                ShenYuanZhengBaInfoLogic adminShenYuanLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ShenYuanZhengBa_InfoUI) as ShenYuanZhengBaInfoLogic;
                if (adminShenYuanLogic != null && adminShenYuanLogic.isOpen())
                {
                    adminShenYuanLogic.Close();
                }
            }

            // The BaBieTa info window is closed outside its own scene class.
            if (sc != SceneUIClasses.BaBieTa)
            {
                BaBieTaInfoUILogic tInfoLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_BaBieTaInfo) as BaBieTaInfoUILogic;

                if (tInfoLogic != null && tInfoLogic.isOpen())
                {
                    tInfoLogic.Close();
                }
            }
            // Closed outside HuanYingSiYuan; ShowScenePanel below passes the matching condition
            // for the same window type.
            if (sc != SceneUIClasses.HuanYingSiYuan)
            {
                HuanYingSiYuanInfoLogic tHuanYingSiYuanInfoLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_HuanYingSiYuanInfo) as HuanYingSiYuanInfoLogic;
                if (tHuanYingSiYuanInfoLogic != null && tHuanYingSiYuanInfoLogic.isOpen())
                {
                    tHuanYingSiYuanInfoLogic.Close();
                }
            }
            // 进入赤色要塞: 要塞的任务界面(离开按钮, 结算的离开都由它来)
            if (sc == SceneUIClasses.PKKing)
            {
                // The task window is opened only on entering a PKKing scene; the Other case above
                // closes it.
                DalbeNo.UI(E_UIWindows_Type.E_UIWindows_ChiSeYaoSaiRaskUILogic, true, false, true, true, null);
            }
            // 日常金币副本, 经验副本的任务面板: 进入时打开, 离开时关闭
            ShowScenePanel(E_UIWindows_Type.E_UIWindows_JinBiTask, sc == SceneUIClasses.JinBiFuBen);
            // Each ShowScenePanel call pairs a window type with a bool that is true only in that
            // window's own scene class.
            ShowScenePanel(E_UIWindows_Type.E_UIWindows_JingYanTask, sc == SceneUIClasses.JingYanFuBen);
            // 爬塔的这一层还要杀的怪物, 幻影寺院的信息, 血色城堡的任务面板(排行)
            ShowScenePanel(E_UIWindows_Type.E_UIWindows_LevelPT, sc == SceneUIClasses.PaTa);
            // Passes the same scene condition as the close check above for this window type.
            ShowScenePanel(E_UIWindows_Type.E_UIWindows_HuanYingSiYuanInfo, sc == SceneUIClasses.HuanYingSiYuan);
            // This window type is paired with the BloodCastle scene class.
            ShowScenePanel(E_UIWindows_Type.E_UIWindows_YongZheTask, sc == SceneUIClasses.BloodCastle);
            // 深渊争霸的领地里: 争霸信息栏
            ShowScenePanel(E_UIWindows_Type.E_UIWindows_ShenYuanZhengBa_InfoUI, Global.IsShenYuanZhengBaScene(sc));

            //离开王者争霸观战场景时恢复主角显示
            if (Global.IsPKKingGuanZhan && Global.GetMapSceneUIClass() != SceneUIClasses.PKKing)
            {
                // When spectating ended, the main object is shown again if it exists. Clearing the
                // flag afterwards makes this restore run once per spectating session.
                if (Global.mainGameobj != null)
                {
                    Global.mainGameobj.SetActive(true);
                }
                // Cleared even when mainGameobj is null, so a later map change does not repeat
                // this branch.
                Global.IsPKKingGuanZhan = false;
            }

            //刷新主界面的位置
            MainUILogic tMainUILogic = GameUIFrameLogic.GetInstance().m_MainUILogic;
            // Anchors and sprite points are only adjusted while the main UI is open.
            if (tMainUILogic != null && tMainUILogic.isOpen())
            {
                // Read again after ServerMapConversion rather than reusing sc.
                SceneUIClasses curSceneUIClass = Global.GetMapSceneUIClass();

                switch (curSceneUIClass)
                {
                    // These five scene classes hide both the left and the right-top anchors; any
                    // other class shows both again, so leaving such a scene restores them.
                    case SceneUIClasses.JingJiChang:
                    case SceneUIClasses.Challenge_KF:
                    case SceneUIClasses.Challenge:
                    case SceneUIClasses.YongZheShiLian:
                    case SceneUIClasses.ZhanMengJingjiChang:
                        tMainUILogic.m_LeftAnchor.SetActive(false);
                        tMainUILogic.m_RightTopAnchor.SetActive(false);
                        break;
                    default:
                        tMainUILogic.m_LeftAnchor.SetActive(true);
                        tMainUILogic.m_RightTopAnchor.SetActive(true);
                        break;
                }

                //清除 所有地图精灵点
                tMainUILogic.ClearAllSpritePoint();

                switch (curSceneUIClass)
                {
                    case SceneUIClasses.TieXueLuJing:
                    case SceneUIClasses.WangZheXiaGu:
                    case SceneUIClasses.DragonBattle:
                        tMainUILogic.SetContinueKillCountActive(false);
                        break;
                    default:
                        tMainUILogic.SetContinueKillCountActive(false);
                        break;
                }
                // Called last in this block, after the anchors, sprite points and kill-count
                // display are set.
                tMainUILogic.CheckRealTimeState();
            }
        }
        else
        {
            // No loading will follow a failed change, so the waiting flag and the changing-map
            // window are cleared here. On success, CompleteMapConversion does the same steps
            // instead.
            Global.Data.WaitingForMapChange = false;
            // Hidden here because, on failure, the loading callback that would otherwise hide it
            // never runs.
            Super.HideChangingMapWindow(Root);
            //State小于0时,进入地图失败;
            switch (State)
            {
                // Each known failure code gets its own handling. Any code not listed falls to the
                // default branch, which shows a generic message with State substituted; for
                // example, State -5 shows that message with -5.
                case -1001:
                    {
                        // Shown as an error together with a box.
                        GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, StringUtil.substitute(TMLocalization.Get("STR_JIAOSEZHUANSHENGCISHU4283")));
                    } break;
                case -1002:
                    {
                        GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, StringUtil.substitute(TMLocalization.Get("STR_JIAOSEJIBIEBUGOU4284")));
                    } break;
                // Shows the team message box with false instead of an error message.
                case -1004:
                    {
                        TeamManager.ShowInCopyTeamMsgBox(false);
                    } break;
                // These two codes fall through to an empty block and show nothing.
                case -1003:
                case -10010:
                    {
                    } break;
                // Shown as a main hint text rather than as an error box.
                case -1000:
                    {
                        Super.HintMainText(TMLocalization.Get("STR_GAIRUKOUWUFAJIN4285"));
                    } break;
                // This code also ends silently.
                case -102:
                    {

                    } break;
                // Only clears the leader-teleport flag and shows nothing.
                case -107:
                    {
                        Global.Data.LeaderTeleporting = false;
                    } break;
                default:
                    {
                        // State is passed to substitute along with the localized text.
                        GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, StringUtil.substitute(TMLocalization.Get("STR_QIEHUANDITUSHICUO4286"), State));
                    } break;
            }
        }
        //刷新组队列表位置
        if (GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic != null)
        {
            // Runs after both the success and the failure branch, so the team list is refreshed on
            // every decoded packet.
            GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic.RefreshTeamList();
        }
    }



    /// <summary>
    /// 显示切换地图加载界面
    /// </summary>
    protected void ShowLoadingMap()
    {
        // Both bounds are inclusive, so the range is 20000 to 20100.
        const int MIN = 20000, MAX = 20100;

        // Auto fight is kept only when both the previous and the new map code fall inside the
        // range. For example, last 20005 and new 20050 keep it; last 1 and new 20050 cancel it.
        if (Global.Data.LastMapCode < MIN || Global.Data.LastMapCode > MAX
          || Global.Data.roleData.MapCode < MIN || Global.Data.roleData.MapCode > MAX)
        {
            // Called with reason None and true as the second argument.
            scene.CancelAutoFight(AutoFightStopReason.None, true);
        }

        // Unused assets, monster HUD info and item info are released before the loading window
        // opens.
        MuAssetManager.Instance.UnLoadAllUnuseResource();
        MonsterInfoManager.Instance.ClearHUDInfo();
        ItemInfoManager.Instance.ReleaseAllInfo();

        // NPC dialog windows are cancelled before the main UI's map image is released.
        CancelNPCDialogWindows();

        if (GameUIFrameLogic.GetInstance().m_MainUILogic != null && GameUIFrameLogic.GetInstance().m_MainUILogic.isOpen())
        {
            // The map image is released only when the main UI is open.
            GameUIFrameLogic.GetInstance().m_MainUILogic.GetMapNetImage().ReleaseImage(false);
        }
        //显示地图加载界面
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_LoadingMapUI);

        // Looked up after DalbeNo.UI has opened it, so the instance is taken from the frame logic
        // by type.
        LoadingMapUILogic loadingMapUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_LoadingMapUI) as LoadingMapUILogic;
        // By now ServerMapConversion has already written the destination into roleData.MapCode, so
        // this is the new map.
        loadingMapUI.MapCode = Global.Data.roleData.MapCode;
        // The load type is set to 0 for this path.
        loadingMapUI.LoadType = 0;
        // Root stays hidden until WorkFinished decides whether to show it again.
        Root.Visibility = false;//隐藏屏幕;
        // Assigned after the window is opened; everything that needs the loaded map runs in this
        // callback.
        loadingMapUI.WorkFinished = delegate(object s2, EventArgs e2)
        {
            // The scene is loaded and the waiting flag cleared before Root visibility is decided.
            this.CompleteMapConversion();
            // Root stays hidden when TriggerTaskPlot returns true and is shown otherwise.
            Root.Visibility = TriggerTaskPlot(SystemHelpModes.ToMap) ? false : true;
            MainUILogic mulogic2 = GameUIFrameLogic.GetInstance().m_MainUILogic;
            if (mulogic2 != null && mulogic2.isOpen())
            {
                int mc = Global.Data.roleData.MapCode;
                // The second argument is true only for map codes from 20000 to 20099 inclusive;
                // for example, 20050 gives true and 20100 gives false.
                mulogic2.ShowMapTip(0.3f, mc >= 20000 && mc <= 20099, mc);
                mulogic2.UpdatePreActivity();
            }
            // The joystick is shown after the map tip and pre-activity update.
            ShowJoystickUI();

            #region 进入跨服地图弹出提示处理
            // The hint appears on every cross-server map except HuanYingSiYuan and BaBieTa scenes.
            if (Global.isKuaFuMap())
            {
                SceneUIClasses sc = Global.GetMapSceneUIClass();
                if (sc != SceneUIClasses.HuanYingSiYuan && sc != SceneUIClasses.BaBieTa)
                {
                    Super.HintMainText(TMLocalization.Get("STR_NINYIJINRUZIYOU217"));
                }
            }
            #endregion
        };
    }

    /// <summary>
    /// 服务器触发切换地图
    /// </summary>
    private void ServerMapConversion(int roleID, int teleportID, int mapCode, int mapX, int mapY, int diection)
    {
        try
        {
            // Packets for any other role ID change nothing and start no loading.
            if (Global.Data.RoleID == roleID)
            {
                // The previous code is saved before it is overwritten; ShowLoadingMap compares
                // both values against its range.
                Global.Data.LastMapCode = Global.Data.roleData.MapCode;
                Global.Data.roleData.MapCode = mapCode;
                Global.Data.roleData.PosX = mapX;
                Global.Data.roleData.PosY = mapY;
                // Position and direction are stored here and read back by CompleteMapConversion
                // when it loads the scene.
                Global.Data.roleData.RoleDirection = diection;
                //改变地图
                ShowLoadingMap();
            }
        }
        catch (Exception ex)
        {
            // Any exception is logged and not rethrown, so MAPCHANGERespond continues with its UI
            // steps.
            MUDebug.LogException(ex);
        }

    }

    /// <summary>
    /// 完成地图转换,地图精灵初始化
    /// </summary>
    protected void CompleteMapConversion()
    {
        // The scene is loaded at the position and direction that ServerMapConversion stored.
        LoadScene(Global.Data.roleData.MapCode, Global.Data.roleData.PosX, Global.Data.roleData.PosY, Global.Data.roleData.RoleDirection);

        // The map name is looked up by the current map code and shown with the map-name font size.
        SystemHintWindow.AddMapHintText(65290u, SettingMapVOLogic.GetMapNameByCodeEx(Global.Data.roleData.MapCode), FontSizeMgr.MapNameFontSize);
        // Play starts before the waiting flag is cleared and the changing-map window is hidden.
        StartPlayGame();
        // Clearing this flag here is the success counterpart of the failure branch in
        // MAPCHANGERespond.
        Global.Data.WaitingForMapChange = false;
        Super.HideChangingMapWindow(Root);
        //处理地图进入提示信息
        SystemHelpMgr.ShowSystemHelp(SystemHelpModes.ToMap, Global.Data.roleData.MapCode);
        // Runs after the map-entry system help for the same map code.
        this.TriggerTaskPlot(SystemHelpModes.ToMap);
        ShowMapNamePrompt(Global.Data.roleData.MapCode);
    }

    public void ShowMapNamePrompt(int mapCode)
    {
    }

    /// <summary>
    /// 改变角色的潜能形象
    /// </summary>
    private void CHANGEPETAITYPERespond(MUSocketConnectEventArgs e)
    {
        // The message must carry exactly four fields; any other count returns without changes.
        if (
        !AssertNetworkException((e.fields.Length == 4),
        e.fields.Length, (TCPGameServerCmds)e.CmdID))
            return;

        // A non-negative result counts as success; anything below zero shows the failure message.
        int result = Convert.ToInt32(e.fields[0]);

        if (result >= 0)
        {
            int roleID = Convert.ToInt32(e.fields[1]);
            int petID = Convert.ToInt32(e.fields[2]);
            int ride = Convert.ToInt32(e.fields[3]);

            string mesInfo = string.Empty;
            // A ride value of 1 selects one localized text and every other value selects the
            // other.
            if (ride == 1)
            {
                mesInfo = StringUtil.substitute(TMLocalization.Get("STR_ZHAOHUANCHONGWUCHUYU4288"));
            }
            else
            {
                mesInfo = StringUtil.substitute(TMLocalization.Get("STR_ZHAOHUANCHONGWUCHUYU4289"));
            }
            // Both success texts are shown through the same Error type and ErrAndBox mode as the
            // failure text.
            GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, mesInfo);
        }
        else
        {
            GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, StringUtil.substitute(TMLocalization.Get("STR_QIEHUANCHONGWUGONGJI4290")));
        }
    }

    /// <summary>
    /// 服务器新的物品包出现，需要在地图上绘制新的精灵
    /// </summary>
    private void NEWGOODSPACKRespond(MUSocketConnectEventArgs e)
    {
        // The payload arrives already decoded as an object; a null payload or one of another type
        // is ignored.
        NewGoodsPackData vNewGoodsPackData = e.objectData as NewGoodsPackData;
        if (vNewGoodsPackData == null)
            return;

        // The scene receives the goods-pack data to place the new pack on the map.
        scene.ServerNewGoodsPack(vNewGoodsPackData);
    }

    /// <summary>
    /// 删除地上对象
    /// </summary>
    /// <param name="autoID"></param>
    private void DelGoodsPackLogic(int autoID)
    {
    }
}
