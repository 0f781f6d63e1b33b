/*
 * Handles server messages about monsters, bosses, buffs and auto-fight for the play zone. Each
 * handler decodes either the binary payload (e.bytesData) or the string fields (e.fields), then
 * updates shared client state in Global.Data, such as SystemMonsters, OtherRoles and
 * AutoFightData. After that it drives the scene, and drives UI windows mainly when they are
 * already open. MonsterAttackerChangeRespond only changes monsters that SYSTEM_MONSTERRespond has
 * already stored in SystemMonsters.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Common;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.GameCore;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Server.Data;
using Server.Tools;
using Object = UnityEngine.Object;

/// <summary>
/// 游戏中玩家的类
/// </summary>
public partial class PlayZone : BasePlayZone, ISystemHelpPart
{

    /// <summary>
    /// Registers or refreshes one monster from a MonsterData payload. A new RoleID is added to
    /// SystemMonsters and its starting HP is logged. A known RoleID has its stored object updated
    /// in place with CopyFrom, so anything holding that object sees the new values. Counters are
    /// then bumped, and dead monsters stop there. Live ones are queued into the scene, either as a
    /// robot role or as a plain monster.
    /// </summary>
    private void SYSTEM_MONSTERRespond(MUSocketConnectEventArgs e)
    {
        MonsterData mData = null;
        // Decode failures are logged and swallowed; the null check below then drops the message.
        try
        {
            mData = DataHelperEx.BytesToObject<MonsterData>(e.bytesData, 0, e.bytesData.Length);
        }
        catch (Exception ex)
        {
            MUDebug.LogError(ex);
        }
        if (null == mData)
        {
            //有数据错误
            return;
        }
        MonsterData monsterInfo;
        if (!Global.Data.SystemMonsters.TryGetValue(mData.RoleID, out monsterInfo))
        {
            Global.Data.SystemMonsters.Add(mData.RoleID, mData);
            GameSecRoundEndFlowLogHpMp.SafeLogEnemyInitHp(mData);
        }
        else
        {
            // Only on this update path is an open boss face panel refreshed with SetGuiShu(true,
            // true); a boss seen for the first time does not reach it.
            monsterInfo.CopyFrom(mData);

            if (mData.MonsterType == (int)ESMonsterType.Boss)
            {
                MonsterFaceLogic monsterFaceLogic = GameUIFrameLogic.GetInstance().m_MonsterFaceLogic;
                if (monsterFaceLogic != null && monsterFaceLogic.isOpen())
                {
                    monsterFaceLogic.SetGuiShu(true, true); 
                }
            }
        }

        // These counters run before the LifeV check, so they count every accepted message,
        // including updates to known monsters and dead ones.
        SafeTool.AddEvent((byte)EventParamType.Stata, "int|MonsterCount", 1);
        if (mData.MonsterType == (int)ESMonsterType.Boss)
        {
            SafeTool.AddEvent((byte)EventParamType.Stata, "int|BossCount", 1);
        }
        // A monster with LifeV zero or below stays in SystemMonsters but is not added to the scene
        // loading list.
        if (mData.LifeV <= 0)
        {
            return;
        }


        // A config entry with RobotID above zero makes the monster appear as a role: it is
        // converted to RoleData and stored in OtherRoles under the converted RoleID, overwriting
        // any earlier entry. It is then loaded at the monster's position and direction. A missing
        // config entry falls to the monster branch.
        MonsterVO monsterVO = MonsterVO.GetMonsterVOById(mData.ExtensionID);
        if (monsterVO != null && monsterVO.RobotID > 0)
        {
            RoleData otherRoleData = Global.MonsterData2RoleData(mData);
            // If the conversion yields null, the monster is tracked in SystemMonsters but never
            // shown in the scene.
            if (null == otherRoleData)
            {
                return;
            }

            if (Global.Data.OtherRoles.ContainsKey(otherRoleData.RoleID))
            {
                Global.Data.OtherRoles[otherRoleData.RoleID] = otherRoleData;
            }
            else
            {
                Global.Data.OtherRoles.Add(otherRoleData.RoleID, otherRoleData);
            }
            scene.AddRoleToLoadingList(otherRoleData, mData.PosX, mData.PosY, mData.RoleDirection, true);
        }
        else
        {
            scene.AddMonsterToLoadingList(mData, mData.PosX, mData.PosY, mData.RoleDirection);
        }
    }


    /// <summary>
    /// Expects exactly three fields: monster RoleID, attacker occupation and attacker RoleID. A
    /// monster not yet in SystemMonsters is ignored, so this attacker information is not kept for
    /// later.
    /// </summary>
    private void MonsterAttackerChangeRespond(MUSocketConnectEventArgs e)
    {
        if (!this.AssertNetworkException(e.fields.Length == 3, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }

        int monsterRoleID = ConvertExt.SafeConvertToInt32(e.fields[0]);
        int occupation = ConvertExt.SafeConvertToInt32(e.fields[1]);
        int roleID = ConvertExt.SafeConvertToInt32(e.fields[2]);

        MonsterData data = null;
        if (Global.Data.SystemMonsters.TryGetValue(monsterRoleID, out data))
        {
            data.Attacker_Occupation = occupation;
            data.Attacker_RoleID = roleID;
        }
    }

    /// <summary>
    /// 响应寻找怪物
    /// </summary>
    /// <param name="e"></param>
    private void FINDMONSTERRespond(MUSocketConnectEventArgs e)
    {
        SCFindMonster findMonsterData = null;
        try
        {
            // Decode errors return silently without logging.
            findMonsterData = new SCFindMonster();
            findMonsterData.fromBytes(e.bytesData, 0, e.bytesData.Length);
        }
        catch (System.Exception ex)
        {
            return;
        }
        if (findMonsterData == null)
        {
            return;
        }
        int roleID = findMonsterData.RoleID;
        int posX = findMonsterData.X;
        int posY = findMonsterData.Y;
        int leftMonsterNum = findMonsterData.Num;
        // The found position is only used when the message names the local player; messages for
        // other roles are dropped.
        if (Global.Data.roleData.RoleID == roleID)
        {
            scene.ServerFindMonster(roleID, posX, posY);
        }
    }

    /// <summary>
    /// Expects five fields, all parsed with Convert.ToInt32, which throws on non-numeric text.
    /// Index 4 is read into diEKilled and index 3 into zhaoHuanKilled. What happens next depends on
    /// the scene class returned by GetMapSceneUIClass(-1).
    /// </summary>
    private void COPYMAPMONSTERSNUMRespond(MUSocketConnectEventArgs e)
    {
        if (!this.AssertNetworkException(e.fields.Length == 5, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }

        int copyMapID = Convert.ToInt32(e.fields[0]);
        int leftSecs = Convert.ToInt32(e.fields[1]);
        int diZhenKilled = Convert.ToInt32(e.fields[2]);
        int diEKilled = Convert.ToInt32(e.fields[4]);
        int zhaoHuanKilled = Convert.ToInt32(e.fields[3]);
        if (Global.GetMapSceneUIClass(-1) == SceneUIClasses.PaTa)
        {
            //显示关卡评定波次统计
            ShiLuoZhiTaInfoLogic shiLuoZhiTaInfoLogic =
                GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ShiLuoZhiTaInfo) as ShiLuoZhiTaInfoLogic;
            if (null != shiLuoZhiTaInfoLogic && shiLuoZhiTaInfoLogic.isOpen())
            {
                // The value passed is fields[2] + fields[4] - fields[1] - fields[3]. For example,
                // fields 9,30,20,2,15 give 20 + 15 - 30 - 2 = 3. Nothing is shown while the window
                // is closed.
                shiLuoZhiTaInfoLogic.SetInfoParam(diZhenKilled + diEKilled- leftSecs- zhaoHuanKilled);
            }
        }
        else if (Global.GetMapSceneUIClass(-1) == SceneUIClasses.ShengTianTaTower)
        {
            // ShengTianTaTower scenes take no action for this message.
            return;
        }
        else
        {
            // Opens the award wizard only when fields[1] >= fields[2] and fields[3] >= fields[4].
            // With 9,30,20,2,15 the first test holds (30 >= 20) but 2 >= 15 fails, so nothing
            // opens.
            if (leftSecs >= diZhenKilled && zhaoHuanKilled >= diEKilled)
            {
                this.ShowGetCopyMapAwardWizard();
            }
        }
        return;
    }

    /// <summary>
    /// 响应组队BOSS数据
    /// </summary>
    /// <param name="e"></param>
    private void ZUDUI_BOSS_DATARespond(MUSocketConnectEventArgs e)
    {
    }

    /// <summary>
    /// 响应获取当前BOSS信息
    /// </summary>
    /// <param name="e"></param>
    private void GETBOSSINFODICTRespond(MUSocketConnectEventArgs e)
    {
        // The same dictionary, keyed by int, is passed to the activity tips and to each boss
        // window that applies.
        Dictionary<int, BossData> bossDict = DataHelperEx.BytesToObject<Dictionary<int, BossData>>(e.bytesData, 0, e.bytesData.Length);
        if (null == bossDict)
        {
            return;
        }

        // Activity tips always receive the data with true. The world boss window gets true and the
        // elite boss window gets false, each only while open.
        ActivityTipManager.OnGetBossInfoDict(bossDict, true);
        ActivityWorldBossUILogic worldBossUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_WorldBoss) as ActivityWorldBossUILogic;
        if (null != worldBossUI && worldBossUI.isOpen())
        {
            worldBossUI.NotifyResult(bossDict, true);
        }

        JingYingBossUILogic jingYingBossUI = JingYingBossUILogic.Instance;
        if (null != jingYingBossUI && jingYingBossUI.isOpen())
        {
            jingYingBossUI.NotifyResult(bossDict, false);
        }

        // In BossFamily or TeamAltar scenes, the BossJiTan info window is opened if needed before
        // showing the data, unlike the windows above, which are only updated when already open.
        if (Global.GetMapSceneUIClass(-1) == SceneUIClasses.BossFamily || Global.GetMapSceneUIClass(-1) == SceneUIClasses.TeamAltar)
        {
            BossJiTanInfoLogic bossJiTanInfoLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_BossJiTanInfo) as BossJiTanInfoLogic;
            if (null != bossJiTanInfoLogic)
            {
                if (!bossJiTanInfoLogic.isOpen())
                {
                    bossJiTanInfoLogic.Open();
                }
                bossJiTanInfoLogic.ShowMiWangBossInfo(bossDict);
            }
        }
    }

    /// <summary>
    /// Stores a buffer for the local player through BuffManager, then refreshes dependent UI.
    /// RefreshVIPIcon runs for every buffer whenever BufferBox exists. Only the two activity buffer
    /// IDs refresh the time-limit bar, passing -1 to RefreshLeftSecs.
    /// </summary>
    private void BUFFERDATARespond(MUSocketConnectEventArgs e)
    {
        BufferData bufferData = DataHelperEx.BytesToObject<BufferData>(e.bytesData, 0, e.bytesData.Length);
        if (null == bufferData)
        {
            return;
        }
        BuffManager.AddBufferData(bufferData);

        if (null != BufferBox)
        {
            this.RefreshVIPIcon();
        }
        if (bufferData.BufferID == (int)EBufferType.ActivityIDKey || bufferData.BufferID == (int)EBufferType.ActivityIDFlag)
        {
            if (null != SysTimeLimitBar)
            {
                SysTimeLimitBar.RefreshLeftSecs(-1);
            }
        }

        // Buffer 101 in HuanYingSiYuan scenes drives the ShengBei decoration on the local player.
        // A BufferVal of zero removes it; any other value sets the status effect with the buffer's
        // start time and duration. NOTIFYOTHERBUFFERDATARespond applies the same rule to other
        // roles.
        if (Global.GetMapSceneUIClass(-1) == SceneUIClasses.HuanYingSiYuan && bufferData.BufferID == 101)
        {
            if (bufferData.BufferVal == 0)
            {
                scene.RemoveShengbeiDec(Global.Data.RoleID, bufferData.BufferID);//生贝不再跟随玩家
            }
            else
            {
                scene.ServerRoleStatusChanged(Global.Data.RoleID, (int)ShowEquipEffectLogic.E_Equip_EffectType.ShengTianTaShengBei, bufferData.StartTime, bufferData.BufferSecs, bufferData.BufferID);//生贝跟随玩家生意贝吊坠
            }
        }

        
    }

    /// <summary>
    /// Handles buffer changes on other roles. Nothing happens when ObjectsManager has no sprite for
    /// the RoleID, so updates for roles not currently loaded are dropped.
    /// </summary>
    private void NOTIFYOTHERBUFFERDATARespond(MUSocketConnectEventArgs e)
    {
        OtherBufferData bufferData = DataHelperEx.BytesToObject<OtherBufferData>(e.bytesData, 0, e.bytesData.Length);
        if (null == bufferData)
        {
            return;
        }
        GSprite sprite = ObjectsManager.FindSprite(bufferData.RoleID);
        if (null != sprite)
        {
            // When the new-hand protection buffer ends (BufferSecs zero or below), the decoration
            // named by DecorationVO 11012 is removed. Its ResName is cut at the first dot, so
            // "abc.prefab" gives "abc".
            if (bufferData.BufferSecs <= 0 && bufferData.BufferID == (int)EBufferType.AutoFightNewHandProtect)
            {
                DecorationVO deco = ConfigVO<DecorationVO>.Instance.GetData(11012);
                string[] decoResNameParts = deco.ResName.Split('.');
                if (null != decoResNameParts && decoResNameParts.Length > 0)
                {
                    sprite.Remove(decoResNameParts[0]);
                }
            }
           

            if (Global.GetMapSceneUIClass(-1) == SceneUIClasses.HuanYingSiYuan && bufferData.BufferID == 101)
            {
                if (bufferData.BufferVal == 0)
                {
                    scene.RemoveShengbeiDec(bufferData.RoleID, bufferData.BufferID);//生贝不再跟随玩家
                }
                else
                {
                    scene.ServerRoleStatusChanged(bufferData.RoleID, (int)ShowEquipEffectLogic.E_Equip_EffectType.ShengTianTaShengBei, bufferData.StartTime, bufferData.BufferSecs, bufferData.BufferID);//生贝跟随玩家生意贝吊坠
                }
            }
        }
    }

    private void CMD_SPR_NEWVBODYRespond(MUSocketConnectEventArgs e)
    {
        VirtualBodyData vbData = null;
        try
        {
            // Decoding and AddVirtualSprite share one try, so an exception from the scene call is
            // logged the same way as a decode error.
            vbData = new VirtualBodyData();
            vbData.fromBytes(e.bytesData, 0, e.bytesData.Length);
            scene.AddVirtualSprite(vbData);
        }
        catch (System.Exception ex)
        {
            MUDebug.LogException(ex);
            return;
        }
    }

    /// <summary>
    /// Applies auto-fight state for the local player only; FightType decides what State means. Type
    /// 1 starts or stops auto-fight, type 2 concerns the resource-download auto-play window and
    /// type 3 reports remaining time. Type 4 passes State to SystemGuaJiUILogic.NotifyResult with a
    /// localized message.
    /// </summary>
    private void AUTOFIGHTRespond(MUSocketConnectEventArgs e)
    {
        SCAutoFight autoFightData = null;
        try
        {
            autoFightData = new SCAutoFight();
            autoFightData.fromBytes(e.bytesData, 0, e.bytesData.Length);
        }
        catch (System.Exception ex)
        {
            return;
        }
        if (autoFightData == null)
        {
            return;
        }

        int state = autoFightData.State;
        int roleID = autoFightData.RoleID;
        int fightType = autoFightData.FightType;
        int tag = autoFightData.Tag;
        // Checked before any field is used, so a message arriving without role data is ignored.
        if (Global.Data == null || Global.Data.roleData == null)
        {
            return;
        }

        if (roleID == Global.Data.roleData.RoleID)
        {
            if (fightType == 1)
            {
                // A negative State while Super.CgCtrl holds a CancelAutoFightORFindRoad item stops
                // auto-fight, increments CancelFightingNum and removes the decoration. A State
                // equal to DiYuZhongJie only shows a message with the current map name and leaves
                // Fighting unchanged. Every other State, negative or not, starts auto-fight,
                // resets the counter and sets the decoration and pick-up list.
                if (state < 0)
                {
                    if (null != Super.CgCtrl && null != Super.CgCtrl.GetCgItem(CGTriggleType.CancelAutoFightORFindRoad))
                    {
                        Global.Data.AutoFightData.Fighting = false;
                        Global.Data.AutoFightData.CancelFightingNum++;
                        //主页面取消挂机设置
                        scene.RemoveAutoFightDeco();
                        return;
                    }

                    if (state == (int)ESpecialMapID.DiYuZhongJie)
                    {
                        DalbeNo.MessageBoxStyle1(StringUtil.substitute(TMLocalization.Get("STR_DITUZHONGJINZHIGUA4179"),
                            SettingMapVOLogic.GetMapNameByCodeEx(Global.Data.roleData.MapCode)));
                    }
                    else
                    {
                        Global.Data.AutoFightData.Fighting = true;
                        Global.Data.AutoFightData.CancelFightingNum = 0;
                        scene.AddAutoFightDeco();
                        scene.SetAutoPickUpList();
                    }
                }
                else
                {
                    Global.Data.AutoFightData.Fighting = true;
                    Global.Data.AutoFightData.CancelFightingNum = 0;
                    scene.AddAutoFightDeco();
                    scene.SetAutoPickUpList();
                }
            }
            else if (fightType == 2)//下载资源挂机
            {
                // If a SystemGuaJi window instance exists it is refreshed; without one, a positive
                // State closes the auto-play window through ShowAutoPlayWindow(false, 0).
                SystemGuaJiUILogic sysGuaJiUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_SystemGuaJiUI) as SystemGuaJiUILogic;
                if (null != sysGuaJiUI)
                {
                    sysGuaJiUI.UpdateData();
                }
                else
                {
                    //关闭挂机窗口
                    if (state > 0)
                    {
                        ShowAutoPlayWindow(false, 0);
                    }
                }
            }
            else if (fightType == 3)//剩余时间
            {
                // ServerEnterAutoFightingProtect(0) runs for every type 3 message. Then
                // STATE_SUCCEED shows one error box and a negative State shows another with State
                // substituted in; other values show nothing.
                this.scene.ServerEnterAutoFightingProtect(0);
                if (state == (int)ReplyState.STATE_SUCCEED)//战斗时间满无法下载
                {
                    GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox,
                        StringUtil.substitute(TMLocalization.Get("STR_YIJINGTINGZHIGUAJI4180"))
                        , 0, -1, -1, 0);
                }
                else if (state < 0)     //剩余下载时间不够
                {
                    GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox,
                        StringUtil.substitute(TMLocalization.Get("STR_JIESHUZIDONGGUAJI4181"), state)
                        , 0, -1, -1, 0);
                }
            }
            else if (fightType == 4)
            {
                //关闭系统托管
                SystemGuaJiUILogic.NotifyResult(state, TMLocalization.Get("STR_ZHONGLISHENGWU4182"), new string[] { });
            }
        }
    }    
}
