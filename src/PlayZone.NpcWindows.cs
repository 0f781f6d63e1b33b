/*
 * Handles clicks on sprites in the play zone, sprite deaths and the NPC dialog.
 * LeftButtonClickOnSprite is the entry point for clicks: it calls ShowObjectRoleFace, which fills
 * the other-role, CaiJi or monster face panel from the Global.Data dictionaries, and then runs the
 * action for the sprite type. ShowObjectRoleFace stores the selected target in ObjectFaceType and
 * objectFaceID, and SpriteDeadNotify reads them to clear the panels only when the shown target
 * dies. ShowNPCDialogWindow first lets HookOpenNPCDialogWindow divert special NPCs, then either
 * refreshes the existing NPCDialogWindow or creates NpcDialogPart and installs the DPSelectedItem
 * delegate that routes the player's menu choice.
 */
using AldaRix.GameEngine;
using AldaRix.GameEngine.GameCore;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;

using AldaRix.GameFramework;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using UnityEngine;
using System;
using Server.Data;
using Server.Tools;

public partial class PlayZone : BasePlayZone, ISystemHelpPart
{
    /// <summary>
    /// 点击物体显示造型
    /// </summary>
    /// <param name="e"></param>
    protected void ShowObjectRoleFace(SpriteNotifyEventArgs e)
    {
        // 点击物体显示造型
        OtherRoleInfoUILogic roleInfoLogic = GameUIFrameLogic.GetInstance().m_OtherRoleInfoUILogic;
        // Without the other-role panel logic the whole click is ignored, including monsters and
        // JunQi, which are shown on other panels.
        if (roleInfoLogic == null)
            return;
        // The panel is opened before the type branches so the isOpen checks in the Other and
        // FakeRole branches normally pass; if it still isn't open, those branches return right
        // after switching the main UI.
        if (roleInfoLogic.isOpen() == false)
        {
            roleInfoLogic.Open();
        }

        // Stored in fields so SpriteDeadNotify can compare a dying sprite's RoleID with
        // objectFaceID and clear the panels only for the selected target.
        this.ObjectFaceType = e.SpriteType;
        objectFaceID = e.RoleID;
        if (this.ObjectFaceType == GSpriteTypes.Other)
        {
            OtherFaceType = OtherFaceTypes.Other;
            RoleData roleData = null;
            // A role missing from Global.Data.OtherRoles leaves every panel as it was; nothing is
            // hidden.
            if (Global.Data.OtherRoles.ContainsKey(objectFaceID))
            {
                SwitchMainUI(true);
                // SetFaceVisiable indexes used in this method: 0 for role faces, 1 for ordinary
                // monsters and JunQi, 2 for BOSS and Card faces, 3 for CaiJi and JuQing, and -1
                // for any other sprite type.
                SetFaceVisiable(0);
                if (roleInfoLogic.isOpen() == false)
                    return;
                // roleData is used below without a null check, so the dictionary must not hold
                // null values for a key that ContainsKey reports.
                Global.Data.OtherRoles.TryGetValue(objectFaceID, out roleData);
                //造型界面
                roleInfoLogic.VSName = Global.FormatRoleName(roleData);
                // ShowName is built from zone ID and role name, while VSName above uses the
                // overload that takes the whole RoleData.
                roleInfoLogic.ShowName = Global.FormatRoleName(roleData.ZoneID, roleData.RoleName); ;
                roleInfoLogic.VLevel = "V" + roleData.VIPLevel.ToString();
                roleInfoLogic.RLevel = Global.FormatRoleLevel(roleData);
                roleInfoLogic.IsJoinBH = Global.IsBHJoin(roleData);
                roleInfoLogic.RoleID = roleData.RoleID;
                roleInfoLogic.OtherRoleData = roleData;
                // isTeam and TeamMode both come from TeamID > 0: TeamID 0 gives false, TeamID 7
                // gives true.
                roleInfoLogic.isTeam = (roleData.TeamID > 0 ? true : false);
                roleInfoLogic.ObjectFaceType = GSpriteTypes.Other;
                //准备职业路径
                String Occupation = PathUtils.GetOccupationHeadIcon(roleData.Occupation);
                // The photo uses the original occupation ID from CalcOriginalOccupationID together
                // with the role's openid and headIconURL.
                roleInfoLogic.SetRolePhoto(Global.CalcOriginalOccupationID(roleData.Occupation), roleData.openid, roleData.headIconURL);
                roleInfoLogic.SetInfoState(true);


                roleInfoLogic.StallName = roleData.StallName;

                // The text clamps negative life to 0, so LifeV -5 with MaxLifeV 100 shows "0/100";
                // the percent uses a double division, so LifeV 30 of 120 gives 0.25.
                roleInfoLogic.LifeText = (roleData.LifeV <= 0 ? 0 : roleData.LifeV).ToString() + "/" + roleData.MaxLifeV.ToString();
                // With MaxLifeV 0 the division is skipped and the panel keeps its previous
                // percent.
                if (roleData.MaxLifeV > 0)
                    roleInfoLogic.LifePercent = roleData.LifeV / (Double)roleData.MaxLifeV;
                if (roleData.MaxMagicV > 0)
                    roleInfoLogic.MagicPercent = roleData.SDPropertyVal / roleData.SDPropertyMaxVal;
                if (roleData.TeamID <= 0)
                    roleInfoLogic.TeamMode = false;
                else
                    roleInfoLogic.TeamMode = true;
            }
        }
        else if (this.ObjectFaceType == GSpriteTypes.FakeRole)
        {
            OtherFaceType = OtherFaceTypes.Other;
            FakeRoleData fakeRoleData = null;
            // Mirrors the Other branch but reads MyRoleDataMini; it sets neither OtherRoleData,
            // stall name, life nor magic values, so those keep whatever the panel showed last.
            if (Global.Data.FakeRoles.ContainsKey(objectFaceID))
            {
                SwitchMainUI(true);
                SetFaceVisiable(0);
                if (roleInfoLogic.isOpen() == false)
                    return;
                Global.Data.FakeRoles.TryGetValue(objectFaceID, out fakeRoleData);
                //造型界面
                roleInfoLogic.VSName = Global.FormatRoleName(fakeRoleData.MyRoleDataMini);
                roleInfoLogic.ShowName = Global.FormatRoleName(fakeRoleData.MyRoleDataMini);
                roleInfoLogic.VLevel = "V" + fakeRoleData.MyRoleDataMini.VIPLevel.ToString();
                roleInfoLogic.RLevel = Global.FormatRoleLevel(fakeRoleData.MyRoleDataMini);
                // RoleID on the panel is the FakeRoleID, the key used in Global.Data.FakeRoles.
                roleInfoLogic.RoleID = fakeRoleData.FakeRoleID;
                roleInfoLogic.ObjectFaceType = GSpriteTypes.FakeRole;
                //准备职业路径
                String Occupation = PathUtils.GetOccupationHeadIcon((int)Global.CalcOriginalOccupationID(fakeRoleData.MyRoleDataMini.Occupation));

                roleInfoLogic.SetRolePhoto(Global.CalcOriginalOccupationID(fakeRoleData.MyRoleDataMini.Occupation), fakeRoleData.MyRoleDataMini.openid, fakeRoleData.MyRoleDataMini.headIconURL);

                roleInfoLogic.SetInfoState(true);

                if (fakeRoleData.MyRoleDataMini.TeamID <= 0)
                    roleInfoLogic.TeamMode = false;
                else
                    roleInfoLogic.TeamMode = true;
            }
        }
        else if (ObjectFaceType == GSpriteTypes.Monster)
        {
            MonsterData monsterData = null;
            // Monster faces hide the role info block instead of calling SetFaceVisiable(0).
            if (Global.Data.SystemMonsters.TryGetValue(objectFaceID, out monsterData) == true)
            {
                SwitchMainUI(true);
                roleInfoLogic.SetInfoState(false);
                // TryGetValue can succeed with a stored null value; then only the main UI switch
                // and hidden role info take effect.
                if (monsterData == null)
                    return;
                // CaiJi and JuQing monsters get the CaiJi panel (index 3) instead of a monster
                // face; it is opened only if it exists and is closed.
                if (monsterData.MonsterType == (int)GMonsterTypes.CaiJi || monsterData.MonsterType == (int)GMonsterTypes.JuQing)
                {
                    if (GameUIFrameLogic.GetInstance().m_CaiJiLogic != null && GameUIFrameLogic.GetInstance().m_CaiJiLogic.isOpen() == false)
                        GameUIFrameLogic.GetInstance().m_CaiJiLogic.Open();
                    SetFaceVisiable(3);
                    OtherFaceType = OtherFaceTypes.CAIJI;
                }
                else
                {
                    // vo is dereferenced at once, so the MonsterVO config must hold an entry for
                    // every ExtensionID that can be clicked.
                    MonsterVO vo = ConfigVO<MonsterVO>.Instance.GetData(monsterData.ExtensionID);
                    // XueTiaoType picks the panel: the ordinary face is used when the array is not
                    // exactly two long or starts with 1, and the type is neither LongJuQing nor
                    // zhaomushibing. Example: {1} or {} goes to the ordinary face; {2,3} goes to
                    // the else branch, where the leading 2 selects the BOSS face; {3,0} reaches
                    // the else branch and changes nothing.
                    int[] xueTiaoType = vo.XueTiaoType;
                    //xueTiaoType[0] == 1 显示怪物
                    if ((xueTiaoType.Length != 2 || xueTiaoType[0] == 1) && monsterData.MonsterType != (int)GMonsterTypes.LongJuQing && monsterData.MonsterType != (int)GMonsterTypes.zhaomushibing)
                    {
                        OtherFaceType = OtherFaceTypes.Monster;
                        //怪物界面
                        var monsterFaceLogic = GameUIFrameLogic.GetInstance().m_MonsterFaceLogic;
                        // Monster fields are written only when the face panel is already open;
                        // otherwise only OtherFaceType and the SetFaceVisiable index change.
                        if (monsterFaceLogic != null && monsterFaceLogic.isOpen())
                        {
                            monsterFaceLogic.MonsterLevel = monsterData.MonsterLevel.ToString();
                            monsterFaceLogic.MonsterRoleID = monsterData.RoleID;
                            monsterFaceLogic.MonsterName = monsterData.RoleName;
                            if (monsterData.MaxLifeV > 0)
                                monsterFaceLogic.MonsterLifePercent = monsterData.LifeV / monsterData.MaxLifeV;
                            // The first element picks the bar: 1 shows the monster bar, 2 the boss
                            // bar, and an empty array hides both.
                            monsterFaceLogic.MonsterVisibility = vo.XueTiaoType.Length > 0 && vo.XueTiaoType[0] == 1;
                            monsterFaceLogic.BossVisibility = vo.XueTiaoType.Length > 0 && vo.XueTiaoType[0] == 2;
                        }
                        //如果是BOSS怪
                        if (monsterData.MonsterType == (int)GMonsterTypes.BOss)
                        {
                            // For BOss this repeats the hidden role info and leaves the
                            // SetFaceVisiable index unchanged.
                            roleInfoLogic.SetInfoState(false);
                        }
                        else if (monsterData.MonsterType == (int)GMonsterTypes.Card)
                        {
                            SetFaceVisiable(2);
                        }
                        else
                        {
                            SetFaceVisiable(1);
                        }
                    }
                    else
                    {
                        // In this branch only a leading 2 produces a face; any other first value
                        // leaves the faces and OtherFaceType as they were.
                        if (xueTiaoType.Length > 0 && xueTiaoType[0] == 2)
                        {
                            OtherFaceType = OtherFaceTypes.BOSS;
                            SetFaceVisiable(2);
                            //怪物界面
                            var monsterFaceLogic = GameUIFrameLogic.GetInstance().m_MonsterFaceLogic;
                            if (monsterFaceLogic.isOpen())
                            {
                                // The boss header and life setup are rebuilt only when the boss
                                // bar is hidden or shows a different ExtensionID, so clicking the
                                // same boss again keeps its bar setup and only UpdateLife below
                                // runs.
                                if (!monsterFaceLogic.BossVisibility || monsterFaceLogic.BossMonsterID != monsterData.ExtensionID)
                                {
                                    monsterFaceLogic.BossRoleID = monsterData.RoleID;
                                    monsterFaceLogic.BossLevel = monsterData.MonsterLevel.ToString();
                                    monsterFaceLogic.BossName = monsterData.RoleName;
                                    // The second element sets the bar count passed to SetLifeInfo:
                                    // {2,4} passes 4, while {2,1} or {2} passes 1.
                                    if (xueTiaoType.Length == 2 && xueTiaoType[0] == 2 && xueTiaoType[1] > 1)
                                        monsterFaceLogic.SetLifeInfo(monsterData.MaxLifeV, xueTiaoType[1], monsterData.MonsterLevel);
                                    else
                                        monsterFaceLogic.SetLifeInfo(monsterData.MaxLifeV, 1, monsterData.MonsterLevel);
                                }
                            }

                            if (monsterFaceLogic.isOpen())
                                monsterFaceLogic.SetGuiShu(true, true);
                            // UpdateLife runs whether or not the panel is open, after any header
                            // rebuild, so the bar reflects the current LifeV.
                            monsterFaceLogic.UpdateLife(monsterData.LifeV);
                        }
                    }
                }
            }

        }
        else if (ObjectFaceType == GSpriteTypes.JunQi)
        {
            JunQiData junQiData = null;
            // JunQi flags use the ordinary monster face, filled from JunQiData instead of
            // MonsterData.
            if (Global.Data.JunQis.TryGetValue(objectFaceID, out junQiData) == true)
            {
                SwitchMainUI(true);
                roleInfoLogic.SetInfoState(false);
                if (junQiData == null)
                    return;

                OtherFaceType = OtherFaceTypes.Monster;//军旗也是显示为怪物
                //怪物界面
                var monsterFaceLogic = GameUIFrameLogic.GetInstance().m_MonsterFaceLogic;
                if (monsterFaceLogic.isOpen())
                {
                    monsterFaceLogic.MonsterLevel = junQiData.JunQiLevel.ToString();
                    monsterFaceLogic.MonsterRoleID = junQiData.JunQiID;
                    monsterFaceLogic.MonsterName = junQiData.QiName;
                    if (junQiData.LifeV > 0)
                        monsterFaceLogic.MonsterLifePercent = junQiData.CurrentLifeV / (double)(junQiData.LifeV);
                    monsterFaceLogic.MonsterVisibility = true;
                }
                // Index 1 is set even when the monster face panel was closed and nothing was
                // filled in.
                SetFaceVisiable(1);
            }
        }
        else
            SetFaceVisiable(-1);
    }

    /// <summary>
    /// LoadRadarMap
    /// </summary>
    protected void LoadRadarMap()
    {
        // Both the mini-map name and the image path come from the player's current MapCode; for
        // example a picture code 12 yields "NetImages/MiniMap/12.png". Nothing happens while the
        // main UI is closed, so the call must be repeated once it opens, and the scaling is reset
        // to 0 for the new map.
        MainUILogic mainUIPart = GameUIFrameLogic.GetInstance().m_MainUILogic;
        if (mainUIPart != null && mainUIPart.isOpen())
        {
            mainUIPart.SetMiniMapName(StringUtil.substitute("{0}", SettingMapVOLogic.GetMapNameByCode(Global.Data.roleData.MapCode)));
            mainUIPart.SetMiniMapNetImage(StringUtil.substitute("NetImages/MiniMap/{0}.png", SettingMapVOLogic.GetMapPicCodeByCode(Global.Data.roleData.MapCode)));
            mainUIPart.ScalingX = 0;
            mainUIPart.ScalingY = 0;
        }

    }




    /// <summary>
    /// 是否显示了NPC对话窗口
    /// </summary>
    public Boolean IsShowNPCLuaDialogWindow()
    {
        // True only when the window object exists and its Visibility is true.
        Boolean isVisible = true;
        if (null != NPCLuaDialogWindow && NPCLuaDialogWindow.Visibility == isVisible)
            return true;
        return false;
    }

    /// <summary>
    /// 是否显示了NPC对话窗口
    /// </summary>
    public Boolean IsShowNPCDialogWindow()
    {
        // Same test as IsShowNPCLuaDialogWindow, applied to NPCDialogWindow.
        Boolean isVisible = true;
        if (null != NPCDialogWindow && NPCDialogWindow.Visibility == isVisible)
            return true;
        return false;
    }

    /// <summary>
    /// CloseNPCDialogWindow
    /// </summary>
    protected void CloseNPCDialogWindow()
    {
        // Child windows are cleaned up before hiding, and both pending click-get actions for CaiJi
        // objects and monster bodies are cancelled; without a window object nothing is cancelled
        // and the main UI is not switched back.
        if (null != NPCDialogWindow)
        {
            NpcDialogPart.CleanUpChildWindows();
            NPCDialogWindow.Visibility = false;
            //拾取中
            ObjectClickGetingMgr.CancelClickGetThing((int)ObjectClickGetIDs.CaijiObject);
            ObjectClickGetingMgr.CancelClickGetThing((int)ObjectClickGetIDs.GetMonsterBody);
            Super.SwitchSelfWindowAndMainUI(NPCDialogWindow.gameObject, false);
        }
    }


    /// <summary>
    /// HookOpenNPCDialogWindow
    /// </summary> 
    protected Boolean HookOpenNPCDialogWindow(int npcID, int npcExenstionID)
    {

        // Returning true tells ShowNPCDialogWindow and ShowNPCMoBaiWindow that the NPC is handled,
        // so this extension ID never gets a dialog.
        if (npcExenstionID == 1000002)
            return true;
        // 婚宴的NPC: 打开今天的婚宴列表
        if (null != WeddingPartyManager.GetWeddingReceptionVO_NpcId(npcExenstionID))
        {
            // NPCs that have a wedding reception config open the wedding party list instead of the
            // normal dialog.
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_WeddingPartyList, true, false, true, true);
            return true;
        }
        return false;


     }
    /// <summary>
    /// 显示NPC对话窗口
    /// </summary>
    protected void ShowNPCDialogWindow(int npcID, int npcExenstionID, Boolean caching = false, int mapCode = -1)
    {
        // A hooked NPC returns before CancelNPCDialogWindows, so any dialog already shown stays as
        // it is.
        if (HookOpenNPCDialogWindow(npcID, npcExenstionID))
            return;
        // Clicking the NPC whose dialog is already shown and loaded does nothing, so its data is
        // not fetched again.
        if (IsShowNPCDialogWindow() && NpcDialogPart != null && NpcDialogPart.isOpen() && npcID == NpcDialogPart.NpcID && npcExenstionID == NpcDialogPart.NpcExtensionID)
            return;
        // Runs before either path below, so any open NPC windows are cancelled whenever a new
        // dialog is about to be shown.
        CancelNPCDialogWindows();
        GSprite targetNPC = null;
        if (npcID > 0)
            targetNPC = ObjectsManager.FindSprite(npcID);
        // Two paths: with an existing NPCDialogWindow the dialog is only retitled and refreshed;
        // otherwise NpcDialogPart is prepared and the DPSelectedItem delegate is installed, which
        // happens only in the second path.
        if (null != NPCDialogWindow)
        {
            // Closing first cleans child windows and cancels pending click-gets before the window
            // is reused with the new title.
            if (NPCDialogWindow.Visibility == true)
                CloseNPCDialogWindow();
            NPCDialogWindow.TitleText = NPCInfoVOLogic.GetNPCNameByID(npcExenstionID);
            NPCDialogWindow.Visibility = true;
            LimitChildWindowRange(NPCDialogWindow);
            // NpcDialogPart is created lazily: DalbeNo.UI builds the window and the instance is
            // fetched by type; the "as" cast yields null on a type mismatch, which the later null
            // checks cover.
            if (null == NpcDialogPart)
            {
                DalbeNo.UI(E_UIWindows_Type.E_UIWindows_NPCDialogUI, true, true, true, true, null);
                NpcDialogPart = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_NPCDialogUI) as NPCDialogUILogic;
            }
            if (null != NpcDialogPart && NpcDialogPart.isOpen() == false)
            {
                NpcDialogPart.Open();
            }
            // NpcID and NpcExtensionID are set before GetNewData, the same order as the second
            // path; they are also what the early same-NPC test compares.
            if (null != NpcDialogPart && NpcDialogPart.bIsOpen == true)
            {
                ///在这里修改传入的参数访问
                NpcDialogPart.NpcID = npcID;
                NpcDialogPart.NpcExtensionID = npcExenstionID;
                NpcDialogPart.GetNewData();
                NpcDialogPart.WindowNPCDialogWindow = NPCDialogWindow;
                Super.SwitchSelfWindowAndMainUI(NPCDialogWindow.gameObject,true);
            }
        }
        else
        {
            // Unlike the first path, NpcDialogPart is used below without a null check after
            // creation.
            if (null == NpcDialogPart)
            {
                DalbeNo.UI(E_UIWindows_Type.E_UIWindows_NPCDialogUI, true, true, true, true, null);
                NpcDialogPart = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_NPCDialogUI) as NPCDialogUILogic;
            }
            NpcDialogPart.WindowNPCDialogWindow = NPCDialogWindow;
            // The delegate captures npcID, npcExenstionID, caching and mapCode from this call and
            // replaces any earlier handler. It always closes the dialog part first; a null
            // argument stops there without reporting to SystemHelpMgr.
            NpcDialogPart.DPSelectedItem = delegate (object s, DPSelectedItemEventArgs e)
            {
                NpcDialogPart.Close();
                if (e == null)
                    return;
                // IDType 0 treats e.ID as a task the player is already doing: the class comes from
                // DoingTaskID. Main and Branch remove the task-submit wizard and show the
                // doing-task window; Daily and Reward pass DoingTaskID on with mapCode; other
                // classes do nothing.
                if (e.IDType == 0)
                {
                    TaskData taskData = Super.GetTaskDataByTaskID(e.ID);
                    if (taskData != null)
                    {
                        Int32 taskClass = TaskVOLogic.GetTaskClassByID(taskData.DoingTaskID);
                        if (taskClass == (Int32)TaskClasses.Main)
                        {
                            RemoveSystemWizardWindow((int)WizardObjs.NPCTaskSubmit);
                            ShowNPCDoingTaskWindow(npcID, e.ID, npcExenstionID);
                        }
                        else if (taskClass == (Int32)TaskClasses.Branch)
                        {
                            RemoveSystemWizardWindow((int)WizardObjs.NPCTaskSubmit);
                            ShowNPCDoingTaskWindow(npcID, e.ID, npcExenstionID);
                        }
                        else if ((int)TaskClasses.Daily == taskClass) //日常委派任务
                        {
                            ShowRiChangTaskPart(npcID, taskData.DoingTaskID, npcExenstionID, mapCode);
                        }
                        else if (taskClass == (int)TaskClasses.Reward) //赏金任务
                        {
                            ShowTaskPart(npcID, taskData.DoingTaskID, npcExenstionID, mapCode, false, (int)TaskTypes.lasttime);
                        }
                    }
                }
                else if (e.IDType == 1)
                {
                    // IDType 1 reads the class straight from e.ID. Main and Branch pass the
                    // captured caching flag and true; Daily and Reward first send SpriteNewTask to
                    // the server, then show their part with true.
                    int taskClass = TaskVOLogic.GetTaskClassByID(e.ID);
                    if (taskClass == (int)TaskClasses.Main)
                    {
                        ShowNPCDoingTaskWindow(npcID, e.ID, npcExenstionID, caching, true);
                    }
                    else if (taskClass == (Int32)TaskClasses.Branch)
                    {
                        ShowNPCDoingTaskWindow(npcID, e.ID, npcExenstionID, caching, true);
                    }
                    else if ((int)TaskClasses.Daily == taskClass) //日常委派任务
                    {
                        //启动预请求任务接口
                        GameInstance.Game.SpriteNewTask(npcID, e.ID);
                        ShowRiChangTaskPart(npcID, e.ID, npcExenstionID, mapCode, true);
                    }
                    else if (taskClass == (int)TaskClasses.Reward)
                    {
                        //启动预请求任务接口
                        GameInstance.Game.SpriteNewTask(npcID, e.ID);
                        ShowTaskPart(npcID, e.ID, npcExenstionID, mapCode, true, (int)TaskTypes.lasttime);
                    }

                }
                else if (e.IDType == 2)
                {
                    // IDType 2 maps fixed e.ID values to functions; IDs 1, 8, 13 and 14 open the
                    // sale window with sale types 0 to 3, and an unlisted ID only reaches the
                    // SystemHelpMgr report.
                    if (e.ID == 1)
                    {
                        ShowNPCSaleWindow(npcID, 0);
                    }
                    else if (e.ID == 2)
                    {
                        ShowUI(ChuanQiUI.DuanZaoQianghua);
                    }
                    else if (e.ID == 5)
                    {
                        ShowEnchaseBijouWindow();
                    }
                    else if (e.ID == 6)
                    {
                        ShowUI(ChuanQiUI.HeChengZhuangBei);
                    }
                    else if (e.ID == 8)
                    {
                        ShowNPCSaleWindow(npcID, 1);
                    }
                    else if (e.ID == 13)
                    {
                        ShowNPCSaleWindow(npcID, 2);
                    }
                    else if (e.ID == 14)
                    {
                        ShowNPCSaleWindow(npcID, 3);
                    }
                    else if (e.ID == 40)
                    {
                        // When no equipment needs mending a hint is shown and the handler returns,
                        // skipping the SystemHelpMgr report at the end.
                        if (!EquipManager.IsAnyEquipNeedMend())
                        {
                            Super.HintMainText(TMLocalization.Get("STR_NINDANGQIANSHENSHANGPEI3217"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                            return;
                        }
                        GameInstance.Game.SpriteFetchVipDailyAward((int)GVipDailyAwardTypes.Repair);
                    }
                    else if (e.ID == 50)
                    {
                        StartSaleGoodsToNpc();
                    }
                    else if (e.ID == 60)
                    {
                        //弹出便携武器
                        ShowPortableBagWindow(false, false);
                    }
                    else if (e.ID == 70)
                    {
                        ShowUI(ChuanQiUI.ZhuangBeiHuiShou);//装备回收
                    }
                    else if (e.ID == 80)
                    {
                        ShowHuiZhangSHWindow();
                    }
                    else if (e.ID == 100)
                    {
                        ShowHunqiSHWindow();
                    }
                    else if (e.ID == 120)
                    {
                        //英雄之路          
                        int TaskID = 1521;
                        // IDs 120, 110 and 130 each open a UI only when CompletedMainTaskID is
                        // strictly greater than a fixed task ID; with CompletedMainTaskID equal to
                        // 1521 the hint naming that task is shown instead. taskVo is dereferenced,
                        // so the config must contain the ID.
                        TaskVO taskVo = ConfigVO<TaskVO>.Instance.GetData(TaskID);
                        string message = string.Format(TMLocalization.Get("STR_XUYAOWANCHENGZHUXIAN3361"), taskVo.Title);
                        if (Global.Data.roleData.CompletedMainTaskID > TaskID)
                            ShowUI(ChuanQiUI.YongZheZhiLu);
                        else
                            Super.HintMainText(message, 0, MainHintLogic.HintIconType.Goods, -1, -1);
                    }
                    else if (e.ID == 110)
                    {
                        //玩手场        
                        int TaskID = 1930;
                        // Same gate as above with a different fixed task ID and target UI.
                        TaskVO taskVo = ConfigVO<TaskVO>.Instance.GetData(TaskID);
                        string message = string.Format(TMLocalization.Get("STR_XUYAOWANCHENGZHUXIAN3362"), taskVo.Title);
                        if (Global.Data.roleData.CompletedMainTaskID > TaskID)
                            ShowUI(ChuanQiUI.WanShouChang);
                        else
                            Super.HintMainText(message, 0, MainHintLogic.HintIconType.Goods, -1, -1);
                    }
                    else if (e.ID == 130)
                    {
                        //组队副本        
                        int TaskID = 2910;
                        // Same gate again; the hint text is formatted from the task title in every
                        // case, even when the UI opens.
                        TaskVO taskVo = ConfigVO<TaskVO>.Instance.GetData(TaskID);
                        string message = string.Format(TMLocalization.Get("STR_XUYAOWANCHENGZHUXIAN3363"), taskVo.Title);
                        if (Global.Data.roleData.CompletedMainTaskID > TaskID)
                            ShowUI(ChuanQiUI.ZuDuiFuBen);
                        else
                            Super.HintMainText(message, 0, MainHintLogic.HintIconType.Goods, -1, -1);
                    }
                    else if (e.ID == 4000)
                    {
                        OPenHuoDongWindow((Int32)GActivityTypes.BattleFieldSignup);
                    }
                }
                else if (e.IDType == 3) //NPC内置脚本对话回调
                {
                    // IDType 3 forwards e.ID to the NPC script hint handler with 0 as the last
                    // argument.
                    ExecuteNPCScriptHint(npcID, e.ID, 0);
                }
                else if (e.IDType == 4)
                {
                    // IDType 4 passes e.ID directly as the sale type, unlike the fixed mapping
                    // under IDType 2.
                    ShowNPCSaleWindow(npcID, e.ID);
                }
                else if (e.IDType == 1000) //快速完成赏金任务（扣钱）
                {
                    // IDType 1000 asks the server to quick-complete task e.ID for the player's own
                    // RoleID.
                    GameInstance.Game.SpriteQuickCompleteTaskByID(Global.Data.roleData.RoleID, e.ID);
                }
                // Reached after every branch except a null argument and the repair case with
                // nothing to mend.
                SystemHelpMgr.OnAction(UIObjIDs.NpcDialogPart, HelpStateEvents.Actived);
            };
            // In this path the main UI is switched before the part is opened and loaded.
            if (NPCDialogWindow != null)
                Super.SwitchSelfWindowAndMainUI(NPCDialogWindow.gameObject, true);
            // With caching true the part is neither opened nor loaded, and the window is hidden at
            // the end, but the delegate above is still installed with the captured values.
            if (!caching)
            {
                if (true != NpcDialogPart.bIsOpen)
                    NpcDialogPart.Open();
                NpcDialogPart.NpcID = npcID;
                NpcDialogPart.NpcExtensionID = npcExenstionID;
                NpcDialogPart.GetNewData();
            }
            if (NPCDialogWindow != null)
                LimitChildWindowRange(NPCDialogWindow);
            // Hiding comes after LimitChildWindowRange, so a cached window keeps its clamped
            // position for later display.
            if (caching && NPCDialogWindow != null)
                NPCDialogWindow.Visibility = false;
        }
    }

    /// <summary>
    /// 关闭NPC膜拜窗口
    /// </summary>
    protected void CloseNPCMobaiWindow()
    {
    }

    /// <summary>
    /// ShowNPCMoBaiWindow
    /// </summary>
    /// <param name="npcID"></param>
    /// <param name="npcExenstionID"></param>
    protected void ShowNPCMoBaiWindow(int npcID, int npcExenstionID, Boolean caching = false, int mapCode = -1)
    {
        // Only the hook runs, so only NPCs that HookOpenNPCDialogWindow handles produce any
        // visible result here.
        if (HookOpenNPCDialogWindow(npcID, npcExenstionID))
            return;
    }

    /// <summary>
    /// 左键在精灵上面点下
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void LeftButtonClickOnSprite(object sender, SpriteNotifyEventArgs e)
    {
        // Cleared on every click, including RoleID -1, and set again only when an Other role is
        // clicked.
        Global.ViewSpriteID = 0;
        if (e.RoleID == -1)
            return;
        ///在这里修改点击处理事
        this.ShowObjectRoleFace(e);
        // The face panel is updated before the type actions below, so the clicked target shows
        // even when the action then does nothing.
        if (e.SpriteType == GSpriteTypes.Other)
        {
            Global.ViewSpriteID = e.RoleID;
        }
        else if (e.SpriteType == GSpriteTypes.NPC)
        {
            // For an NPC with IsGatherNPC, the current CaiJi is stopped with false and a new one
            // starts only when the NPC's extension ID equals TargetNPC1 of the main task; mainTask
            // is dereferenced, so a main task VO must exist.
            NPCInfoVO npcVO = ConfigVO<NPCInfoVO>.Instance.GetData(e.ExtensionID);
            if (null != npcVO && npcVO.IsGatherNPC == true)//采集NPC
            {
                GameUIFrameLogic.GetInstance().StopCaiJi(false);
                TaskVO mainTask = TaskUILogic.GetMainTaskVO(TaskClasses.Main);
                if (mainTask.TargetNPC1 == e.ExtensionID) //如果是当前交接任务的NPC
                {
                    GameUIFrameLogic.GetInstance().StartCaiJi(npcVO);
                }
            }
            else
            {
                // Other NPCs act only when ShowDlg is true; the sale window is closed and
                // destroyed and both references are nulled, so the next sale request builds them
                // again.
                if (e.ShowDlg == true)
                {
                    //关闭展示窗口
                    if (null != NPCSaleWindow)
                    {
                        CloseChildWindow(NPCSaleWindow);
                        NPCSaleWindow = null;
                        NpcSalePart.Destroy();
                        NpcSalePart = null;
                    }
                    // After the click processing, a turnable NPC is rotated to face the leader.
                    ProcessNpcClickOnStart(e);
                    GSprite sprite = ObjectsManager.FindSprite(e.RoleID);
                    if (sprite != null)
                    {
                        NpcSprite npcSprite = sprite as NpcSprite;
                        if (npcSprite != null && npcSprite.CanTurn() == true)
                        {
                            AldaRix.Drawing.Point curPos = Global.Data.GameScene.Leader.Coordinate;
                            // The direction goes from the leader's coordinate to the NPC's
                            // coordinate and is written only when it differs from the current one.
                            int curDirection = MovingUtils.GetDirectionByAspect(curPos.X, Global.Data.GameScene.Leader.Coordinate.Y, sprite.Coordinate.X, sprite.Coordinate.Y);
                            if (curDirection != sprite.Direction)
                                sprite.Direction = curDirection;
                        }
                    }
                }
            }
        }
        else if (e.SpriteType == GSpriteTypes.Monster) // 怪物采集或者宠物切换状态
        {
            MonsterData monsterData = null;
            // A monster missing from SystemMonsters does nothing. CaiJi starts a ByLife CaiJi
            // sized by MaxLifeV; JuQing stops any CaiJi with true and asks the server to start
            // one. These two tests come before the pet-owner test.
            Global.Data.SystemMonsters.TryGetValue(e.RoleID, out monsterData);
            if (monsterData != null)
            {
                if (monsterData.MonsterType == (int)GMonsterTypes.CaiJi)
                    GameUIFrameLogic.GetInstance().StartCaiJi(e.RoleID, monsterData.MaxLifeV, monsterData.RoleID,monsterData.ExtensionID, CaijiTypes.ByLife);
                else if (monsterData.MonsterType == (int)GMonsterTypes.JuQing)
                {
                    GameUIFrameLogic.GetInstance().StopCaiJi(true);
                    GameInstance.Game.SpriteStartCaiji(monsterData.RoleID);
                }
                else if (Global.Data.roleData.RoleID == monsterData.MasterRoleID) //是自己的宠物
                {
                    // Own pets toggle AI mode: Fighing becomes Normal and any other value becomes
                    // Fighing; the new value is stored locally and sent to the server.
                    if (monsterData.AiControlType == (int)GMonsterAiControlTypes.Fighing)
                        monsterData.AiControlType = (int)GMonsterAiControlTypes.Normal;
                    else
                        monsterData.AiControlType = (int)GMonsterAiControlTypes.Fighing;
                    GameInstance.Game.SpriteChangePetAiType(e.RoleID, monsterData.AiControlType);
                }
            }
        }
        else if (e.SpriteType == GSpriteTypes.Statue)
        {
            // Statues get the same sale-window teardown and click processing as NPCs, but without
            // turning.
            if (e.ShowDlg == true)
            {
                //关闭展示窗口
                if (null != NPCSaleWindow)
                {
                    CloseChildWindow(NPCSaleWindow);
                    NPCSaleWindow = null;
                    NpcSalePart.Destroy();
                    NpcSalePart = null;
                }
                ProcessNpcClickOnStart(e);
            }
        }
    }

    /// <summary>
    /// SpriteDeadNotify
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void SpriteDeadNotify(object sender, SpriteNotifyEventArgs e)
    {
        // The player's own death records the map code; another sprite's death matters only when it
        // is the selected target and the role panel is open.
        var idPart = e.RoleID;
        ///在这里修改死亡处理事件
        if (idPart == Global.Data.RoleID)
        {
            Global.Data.MapCodeAtDeath = Global.Data.roleData.MapCode;
        }
        else
        {
            OtherRoleInfoUILogic roleInfoLogic = GameUIFrameLogic.GetInstance().m_OtherRoleInfoUILogic;
            if (roleInfoLogic != null && roleInfoLogic.isOpen() && objectFaceID == e.RoleID)
            {
                roleInfoLogic.SetInfoState(false);
                // Any running CaiJi is finished on the server for the dead sprite and stopped
                // locally with true.
                if (GameUIFrameLogic.GetInstance().m_CaiJiLogic != null && GameUIFrameLogic.GetInstance().m_CaiJiLogic.isOpen())
                {
                    GameInstance.Game.SpriteFinishCaiji(e.RoleID);
                    GameUIFrameLogic.GetInstance().StopCaiJi(true);
                }
                var monsterFaceLogic = GameUIFrameLogic.GetInstance().m_MonsterFaceLogic;
                if (monsterFaceLogic != null && monsterFaceLogic.isOpen())
                {
                    // Both monster and boss bars are hidden, whichever one was showing.
                    monsterFaceLogic.MonsterVisibility = false;
                    monsterFaceLogic.BossVisibility = false;
                }
            }
        }
    }

    /// <summary>
    /// 怪物死亡
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="_e"></param>
    public void KillSpriteNotify(object sender, object _e)
    {
        // The "as" cast ignores arguments of other types; only monster kills trigger the
        // auto-fight wizard and rival removal, and the Global.Data checks skip the removal when no
        // scene exists.
        SpriteNotifyEventArgs e = _e as SpriteNotifyEventArgs;
        if (e != null && e.SpriteType == GSpriteTypes.Monster)
        {
            ShowEnterAutoFightWizard();
            if (Global.Data != null && Global.Data.GameScene != null)
                Global.Data.GameScene.RemoveLeaderRival(e.RoleID);
        }
    }
}
