/*
 * Keeps the client's view of buffs in step with server messages and answers local questions about
 * them. Network handlers decode ADD, REMOVE, UPDATE, STATUS and EFFECTS payloads. They update the
 * local role's buff list, which Init shares by reference with Global.Data.roleData.BuffDataList,
 * and write status and effect bitmasks onto local-role, other-role and monster data. They then
 * refresh the buff box, the debuff window, hints and logs. Effect masks are compared by XOR, so
 * only changed bits add or remove effect objects; these load asynchronously and are stored on
 * sprites as children named by the effect key. CanMove, CanUseSkill and CanUseNormalSkill read the
 * local role's status mask to decide whether the player may act.
 */
using System;
using System.Collections.Generic;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.GameCore;
using AldaRix.GameFramework.Logic;
using Server.Data;
using UnityEngine;
using AldaRix.Common;
using UIEngine = AldaRix.UIEngine;

public class NewBuffManager
{
    /// <summary>
    /// Lazily created singleton. ResetBuffManager sets it back to null, so the next read of
    /// Instance builds a new manager whose buffList stays null until Init runs.
    /// </summary>
    private static NewBuffManager _Instance;
    public static NewBuffManager Instance
    {
        get
        {
            if (_Instance == null)
                _Instance = new NewBuffManager();
            return _Instance;
        }
    }

    public NewBuffManager() { }

    /// <summary>
    /// After Init this is the same List object as Global.Data.roleData.BuffDataList, so adds and
    /// removes made here are seen through role data too. The add and update handlers use it without
    /// a null check, so Init must have run first.
    /// </summary>
    public List<BuffData> buffList;

    public void Init()
    {
        // Creates an empty list when role data has none, so buffList is not null after Init.
        if (Global.Data.roleData.BuffDataList == null)
            Global.Data.roleData.BuffDataList = new List<BuffData>();
        _Instance.buffList = Global.Data.roleData.BuffDataList;

        BuffData buffData = null;
        // Turns each server RemainTime in seconds into an absolute end stamp in milliseconds on
        // Unity's Time.time clock. For example, Time.time 12.5 and RemainTime 30 give EndRealTime
        // 42500.
        for (int i = 0; i < _Instance.buffList.Count; i++)
        {
            buffData = _Instance.buffList[i];
            buffData.EndRealTime = (UnityEngine.Time.time + buffData.RemainTime) * 1000f;
        }
    }

    public static void ResetBuffManager()
    {
        _Instance = null;
    }

    #region Buff响应

    //ItemAction  BUFF_ADD  (G2C)
    //效果：角色进入游戏、增加buff 、有增加buff的消息发送的时候调用
    public static void BUFF_ADDRespond(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
    {
        // Decodes the whole payload; a null result means the message is ignored.
        BuffData objectData = DataHelperEx.BytesToObject<BuffData>(e.bytesData, 0, e.bytesData.Length);
        if (null == objectData)
            return;
        objectData.EndRealTime = (UnityEngine.Time.time + objectData.RemainTime) * 1000f;

        // For the buff id returned by BoomUILogic.GetWorldExpBuffID, a true result from
        // Global.IsForbidFun(20002, false) drops the message, so the buff is neither stored nor
        // shown.
        if (objectData.BuffID == BoomUILogic.GetWorldExpBuffID())
        {
            bool forbidfunresult = Global.IsForbidFun(20002, false);
            if (forbidfunresult)
                return;
        }

        // AddBuff is called without a role id, so it takes the local-role path.
        AddBuff(objectData);
    }

     /// <summary>
     /// Matches the incoming buff to an existing entry by ItemID, not BuffID. Only the local role's
     /// list and UI are changed; for any other role id the update is only logged, with its
     /// remaining time in milliseconds.
     /// </summary>
     private static void UpdateBuff(BuffData buffData, int roleID = -1)
     {
         // -1 stands for the local role.
         if (roleID == -1)
             roleID = Global.Data.RoleID;

         buffData.EndRealTime = (UnityEngine.Time.time + buffData.RemainTime) * 1000f;

         // Takes the first entry with the same ItemID; later entries with that ItemID are left
         // alone.
         List<BuffData>.Enumerator etor = Instance.buffList.GetEnumerator();
         BuffData oldBuffData = null;
         while (etor.MoveNext())
         {
             if (etor.Current.ItemID == buffData.ItemID)
             {
                 oldBuffData = etor.Current;
                 break;
             }
         }
         
         if (roleID == Global.Data.RoleID)
         {
             int remainTimeUpdate = 0;
             if (oldBuffData != null)
             {
                 // The old entry is replaced by removing it and appending the new one, so the
                 // updated buff moves to the end of the list.
                 Instance.buffList.Remove(oldBuffData);
                 Instance.buffList.Add(buffData);

                 // Logs how far the end time moved. For example, an old end of 40000 and a new end
                 // of 70000 record 30000; a shortened buff gives a negative value.
                 remainTimeUpdate = (int)(buffData.EndRealTime - oldBuffData.EndRealTime);

                 BuffInfoVO buffInfo = BuffInfoVO.GetBuffInfoVO(buffData);
                 {
                     // Only buffs whose config has an icon (BuffIcon not -1) are refreshed in the
                     // buff box and the debuff window, and the window only while it is open.
                     if (buffInfo.BuffIcon != -1)
                     {
                         if (null != DBBufferBox._Instance)
                         {
                             DBBufferBox._Instance.RefreshData(buffData);
                         }

                         DeBuffUILogic buffUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(UIEngine.E_UIWindows_Type.E_UIWindows_DeBuff) as DeBuffUILogic;
                         if (buffUILogic != null && buffUILogic.isOpen())
                         {
                             buffUILogic.RefreshBuffItem(buffData);
                         }
                     }
                 }
             }
             else
             {
                 // An update for an unknown ItemID is handled as a new buff, and the logged change
                 // is the full remaining time; for example, 30 seconds logs 30000.
                 remainTimeUpdate = buffData.RemainTime * 1000;

                 buffData.EndRealTime = (UnityEngine.Time.time + buffData.RemainTime) * 1000f;

                 Instance.buffList.Add(buffData);

                 BuffInfoVO buffInfo = BuffInfoVO.GetBuffInfoVO(buffData);

                 // A "3" in the config flags string shows a main-text hint with the buff name, id
                 // and level.
                 if (buffInfo.flags.Contains("3"))
                     Super.HintMainText(string.Format(TMLocalization.Get("STR_HUODEXIAOGUO2162"), buffInfo.BuffName), buffData.BuffID, MainHintLogic.HintIconType.Buff, buffData.BuffLevel);

                 if (buffInfo.BuffIcon != -1)
                 {
                     if (null != DBBufferBox._Instance)
                     {
                         DBBufferBox._Instance.AddIcon(buffData);
                     }

                     DeBuffUILogic buffUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(UIEngine.E_UIWindows_Type.E_UIWindows_DeBuff) as DeBuffUILogic;
                     if (buffUILogic != null && buffUILogic.isOpen())
                     {
                         buffUILogic.AddBuff(buffData);
                     }
                 }
             }
             SkillBuffLog.RecordBuffInfo(buffData.BuffID, buffData.BuffLevel, remainTimeUpdate);
         }
         else
         {
             SkillBuffLog.RecordOtherBuffInfo(buffData.BuffID, buffData.BuffLevel, roleID, buffData.RemainTime * 1000);
         }
     }

    /// <summary>
    /// With the default role id, entries are matched by BuffID. Every entry with that BuffID is
    /// overwritten in place, and the buff is appended only when none matched, so repeated adds do
    /// not grow the list. The hint is shown for any role, but icon and window updates happen only
    /// for the local role.
    /// </summary>
    private static void AddBuff(BuffData buffData, int roleID = -1)
    {
        if (roleID == -1)
        {
            roleID = Global.Data.RoleID;

            bool found = false;
            for (int i = 0; i < Instance.buffList.Count; i++)
            {
                if (buffData.BuffID == Instance.buffList[i].BuffID)
                {
                    found = true;
                    Instance.buffList[i] = buffData;
                }
            }

            if (!found)
            {
                Instance.buffList.Add(buffData);
            }
        }

        BuffInfoVO buffInfo = BuffInfoVO.GetBuffInfoVO(buffData);

        if (buffInfo.flags.Contains("3"))
            Super.HintMainText(string.Format(TMLocalization.Get("STR_HUODEXIAOGUO2162"), buffInfo.BuffName), buffData.BuffID, MainHintLogic.HintIconType.Buff, buffData.BuffLevel);

        // Icon updates need both a configured icon and the local role; the debuff window is only
        // updated while it is open.
        if (buffInfo.BuffIcon != -1)
        {
            if (roleID == Global.Data.RoleID)
            {
                if (null != DBBufferBox._Instance)
                {
                    DBBufferBox._Instance.AddIcon(buffData);
                }
            }

            if (roleID == Global.Data.RoleID)
            {
                DeBuffUILogic buffUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(UIEngine.E_UIWindows_Type.E_UIWindows_DeBuff) as DeBuffUILogic;
                if (buffUILogic != null && buffUILogic.isOpen())
                {
                    buffUILogic.AddBuff(buffData);
                }
            }
        }
    }
#endregion

    #region 删除
    //ItemAction  BUFF_REMOVE  (G2C)
    //效果：buff进入游戏和删除的时候接受
    public static void BUFF_REMOVERespond(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
    {
        BuffDataDelete bufferData = DataHelperEx.BytesToObject<BuffDataDelete>(e.bytesData, 0, e.bytesData.Length);
        if (null == bufferData)
            return;

        // Returns when no list is bound, for example after ResetBuffManager and before Init.
        if (null == Instance.buffList)
            return;

        // Removals for roles other than the local one are ignored.
        if (bufferData.RID == Global.Data.RoleID)
        {
            bool isLuckyBuff = false;
            if (Global.Data.roleData.BuffDataList != null)
            {
                // Checks whether the removed item holds the buff id named by the "LuckyBuff"
                // system parameter, matching both BuffID and ItemID. The result later decides
                // whether an open store window is refilled.
                for (int i = 0; i < Global.Data.roleData.BuffDataList.Count; i++)
                {
                    int luckBuffId = Convert.ToInt32(ConfigSystemParam.GetSystemParamByName("LuckyBuff", true));
                    if (Global.Data.roleData.BuffDataList[i].BuffID == luckBuffId
                        && Global.Data.roleData.BuffDataList[i].ItemID == bufferData.ItemID)
                    {
                        isLuckyBuff = true;
                        break;
                    }
                }
            }


			//获取buff
			BuffData buffData = null;
			int index = -1;
			// Looks the entry up by ItemID and skips null slots; if nothing matches, the message
			// is dropped with no UI change.
			for (int i = 0; i < Instance.buffList.Count; i++)
			{
				//some time buff data can be null
				if (Instance.buffList[i] == null)
					continue;
				
				if (Instance.buffList[i].ItemID == bufferData.ItemID)
				{
					buffData = Instance.buffList[i];
					index = i;
					break;
				}
			}
			if (index == -1) return;
			
			if (buffData != null)
			{
				// Remaining milliseconds at removal time. For a buff removed early with config
				// Duration 60000 and 15000 left, realduration 45000 goes to
				// SkillBuffLog.CalcRealTime. Buffs already past their end, or with no positive
				// Duration, are not recorded.
				int deltaTime = (int)(buffData.EndRealTime - Time.time * 1000);
				if (deltaTime > 0)
				{
					BuffInfoVO buffInfo = BuffInfoVO.GetBuffInfoVO(buffData.BuffID, buffData.BuffLevel);
					if (buffInfo != null && buffInfo.Duration > 0)
					{
						var realduration = buffInfo.Duration - deltaTime;
						if (realduration > 0)
						{
							SkillBuffLog.CalcRealTime(buffInfo, realduration, deltaTime);
						}
					}
				}
			}


            // Id and level are read before RemoveAt, because the index no longer reaches this
            // entry afterwards.
            int buffId = Instance.buffList[index].BuffID;
            int buffLevel = Instance.buffList[index].BuffLevel;

            Instance.buffList.RemoveAt(index);

           

            BuffInfoVO buffInfoVO=BuffInfoVO.GetBuffInfoVO(buffId, buffLevel);
            // Without a config entry the buff is still removed from the list, but no hint or UI
            // update happens.
            if (buffInfoVO == null ) return;

            if (buffInfoVO.flags.Contains("3"))
                Super.HintMainText(string.Format(TMLocalization.Get("STR_YICHUXIAOGUO2163"), buffInfoVO.BuffName),buffId, MainHintLogic.HintIconType.Buff, buffLevel);
         

            //幸运BUFF消失,关闭续费详情  
            if (isLuckyBuff)
            {
                // When the lucky buff goes away while the base store window is open, the window is
                // refilled. A current type whose name parses to 1200 switches to ZuanShiStore; any
                // other type is reloaded as the store type parsed from its name.
                GameStoreBaseUILogic storeBaseLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(UIEngine.E_UIWindows_Type.E_UIWindow_BaseStore) as GameStoreBaseUILogic;
                if (storeBaseLogic != null && storeBaseLogic.isOpen())
                {
                    if (Convert.ToInt32(storeBaseLogic.currStoreType.name) == 1200)
                    {
                        storeBaseLogic.SetUIData(GameStore.StoreType.ZuanShiStore);
                    }
                    else
                    {
                        storeBaseLogic.SetUIData((GameStore.StoreType)Convert.ToInt32(storeBaseLogic.currStoreType.name));
                    }
                }
            }

            // UI entries are removed by BuffID, although the list entry was found by ItemID.
            if (buffInfoVO.BuffIcon != -1)
            {
                if (DBBufferBox._Instance != null)
                {
                    DBBufferBox._Instance.RemoveBuff(buffId);
                }

                DeBuffUILogic buffUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(UIEngine.E_UIWindows_Type.E_UIWindows_DeBuff) as DeBuffUILogic;
                if (buffUILogic != null && buffUILogic.isOpen())
                {
                    buffUILogic.RemoveBuff(buffId);
                }
            }
        }
    }
    #endregion




    #region 更新
    //ItemAction BUFF_UPDATE（G2C）
    //效果：更新buff
    public static void BUFF_UPDATERespond(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
    {
        BuffDataUpdate bufferData = DataHelperEx.BytesToObject<BuffDataUpdate>(e.bytesData, 0, e.bytesData.Length);
        if (null == bufferData)
            return;

        // Passes the payload's role id on, so updates for other roles are only logged and leave
        // the local list alone.
        UpdateBuff(bufferData.BuffData, bufferData.RID);
    }
    #endregion

    #region 硬控状态
    //(BUFF_STATUS)                          (G2C)
    //效果：状态改变时发送状态到客户端
    public static void BUFF_STATUSRespond(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
    {
        // IntData carries the complete new status bitmask for RoleID, not a change.
        RoleIntData buffData = DataHelperEx.BytesToObject<RoleIntData>(e.bytesData, 0, e.bytesData.Length);
        if (null == buffData)
            return;

        int oldStatus = 0;
        // For the local role, the first set flag in the order XuanYun, DingShen, JianSu shows one
        // floating text over the leader; other set flags show nothing.
        if (buffData.RoleID == Global.Data.RoleID)//我自己
        {
			oldStatus = Global.Data.roleData.BuffStatus;
            Global.Data.roleData.BuffStatus = buffData.IntData;

            if ((Global.Data.roleData.BuffStatus & (int)BuffStatus.XuanYun) != 0)
            {
                HUDTextManager.ShowNumberText(Global.Data.GameScene.Leader, 0, DmgInfoType.Vertigo, false);
            }
            else if ((Global.Data.roleData.BuffStatus & (int)BuffStatus.DingShen) != 0)
            {
                HUDTextManager.ShowNumberText(Global.Data.GameScene.Leader, 0, DmgInfoType.DingShen, false);
            }
            else if ((Global.Data.roleData.BuffStatus & (int)BuffStatus.JianSu) != 0)
            {
                HUDTextManager.ShowNumberText(Global.Data.GameScene.Leader, 0, DmgInfoType.JianSu, false);
            }
        }
        else
        {
            // For other ids, the mask is written to other-role data, and for monsters to the live
            // sprite if one exists, otherwise to the monster data. An id found in neither
            // dictionary leaves oldStatus at 0, so the checks below treat every set bit as newly
            // set.
            if (Global.Data.OtherRoles.ContainsKey(buffData.RoleID))
            {
                oldStatus = Global.Data.OtherRoles[buffData.RoleID].BuffStatus;
                Global.Data.OtherRoles[buffData.RoleID].BuffStatus = buffData.IntData;
            }

            if (Global.Data.SystemMonsters.ContainsKey(buffData.RoleID))
            {
                MonsterSprite sprite = ObjectsManager.FindSprite(buffData.RoleID) as MonsterSprite;
                if (sprite != null)
                {
                    oldStatus = sprite.BuffStatus;
                    sprite.BuffStatus = buffData.IntData;
                }
                else
                {
                    oldStatus = Global.Data.SystemMonsters[buffData.RoleID].BuffStatus;
                    Global.Data.SystemMonsters[buffData.RoleID].BuffStatus = buffData.IntData;
                }
            }
        }

        // Each check compares one bit of oldStatus with the same bit of the new mask and acts only
        // when that bit changed.
        CheckHuiMingState(oldStatus, buffData);
        CheckFightingStatus(oldStatus, buffData);
        CheckGuarding(oldStatus, buffData);
        CheckVIPTryTeQuanStatus(oldStatus, buffData);
    }
    #endregion


    #region Buff特效
    //(BUFF_EFFECTS)                         (G2C)
    //效果：状态改变时发送状态到客户端
    public static void BUFF_EFFECTSRespond(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
    {
        // Effect messages are ignored until the game is being played, and no stored mask changes
        // before then.
        if (!Global.Data.PlayGame)
        {
            return;
        }

        RoleLongData buffData = DataHelperEx.BytesToObject<RoleLongData>(e.bytesData, 0, e.bytesData.Length);
        if (null == buffData)
            return;

        if (Global.Data.RoleID == buffData.RoleID)
        {
            // XOR gives the changed bits. ProcessEffects must run before the new mask is stored,
            // because it uses the old mask to tell additions from removals. For example, old
            // 0b0101 and new 0b0110 give 0b0011, which removes bit 0's effect and adds bit 1's.
            long changeRes = Global.Data.roleData.BuffEffects ^ buffData.LongData;
             ProcessEffects(buffData.RoleID, changeRes, Global.Data.roleData.BuffEffects);
             Global.Data.roleData.BuffEffects = buffData.LongData;     
        }
        else
        {
            // With no sprite, an other-role mask is still stored, but the effect calls find no
            // sprite and do nothing. A monster without a sprite is not updated at all, since only
            // OtherRoles is checked here.
            GSprite sprite = ObjectsManager.FindSprite(buffData.RoleID);
            if (sprite == null)
            {
                RoleData tmpRoleData;
                if (Global.Data.OtherRoles.TryGetValue(buffData.RoleID, out tmpRoleData))
                {
                    long changeRes = tmpRoleData.BuffEffects ^ buffData.LongData;
                     ProcessEffects(buffData.RoleID, changeRes, tmpRoleData.BuffEffects);
                    tmpRoleData.BuffEffects = buffData.LongData;
                    
                }
                return;
            }

            // Monster sprites read and store their masks in SystemMonsters; every other sprite
            // type uses OtherRoles.
            if (sprite.SpriteType == GSpriteTypes.Monster)
            {
                MonsterData tmpMonsterData;
                if (Global.Data.SystemMonsters.TryGetValue(buffData.RoleID, out tmpMonsterData))
                {
                    long changeRes = tmpMonsterData.BuffEffects ^ buffData.LongData;
                    ProcessEffects(buffData.RoleID, changeRes, tmpMonsterData.BuffEffects);
                    tmpMonsterData.BuffEffects = buffData.LongData;
                    
                }
            }
            else
            {
                RoleData tmpRoleData;
                if (Global.Data.OtherRoles.TryGetValue(buffData.RoleID, out tmpRoleData))
                {
                    long changeRes = tmpRoleData.BuffEffects ^ buffData.LongData;
                    ProcessEffects(buffData.RoleID, changeRes, tmpRoleData.BuffEffects);
                    tmpRoleData.BuffEffects = buffData.LongData;
                    
                }
            }
        }
    }

    /// <summary>
    /// Walks every configured effect key and treats the key as a bit index. A changed bit that was
    /// clear in the old mask adds the effect with the configured DisplayID; one that was set
    /// removes it. Bits with no config entry are ignored. C# uses only the low six bits of a long
    /// shift count, so keys are meant to stay within 0 to 63.
    /// </summary>
    public static void ProcessEffects(int roleID, long result, long buffeffects)
    {
        DictionaryView<int, BuffEffectVO> dict = ConfigVO<BuffEffectVO>.Instance.GetData();
         DictionaryView<int, BuffEffectVO>.Enumerator etor = dict.GetEnumerator();
         while (etor.MoveNext())
         {
             long itemID = 1L << etor.Current.Key;
             if ((itemID & result) != 0)
             {
                 if ((buffeffects & itemID) == 0)
                 {
                     AddSpriteEffect(roleID, etor.Current.Value.DisplayID, etor.Current.Key);
                 }
                 else
                 {
                     RemoveSpriteEffect(roleID, etor.Current.Key);
                 }
             }
                 
         }
    }

    /// <summary>
    /// Adds an effect for every set bit that has a config entry, without checking which effects the
    /// sprite already has.
    /// </summary>
    public static void InitBuffEffect(int roleID, long buffeffects)
    {
         DictionaryView<int, BuffEffectVO> dict = ConfigVO<BuffEffectVO>.Instance.GetData();
         DictionaryView<int, BuffEffectVO>.Enumerator etor = dict.GetEnumerator();
         while (etor.MoveNext())
         {
             long itemID = 1L << etor.Current.Key;
             if ((buffeffects & itemID) != 0)
                    AddSpriteEffect(roleID, etor.Current.Value.DisplayID, etor.Current.Key);
         }
    }

    // 闪避状态等不影响
    public static bool CanMove(bool showTips = false)
    {
        // A zero mask allows movement without further checks.
        if ((Global.Data.roleData.BuffStatus == 0))
        {
            return true;
        }

        // Only XuanYun, DingShen, FangZhu and ChuanDao block movement, checked in that order, and
        // only the first match is hinted. Flags such as JianSu do not block.
        if ((Global.Data.roleData.BuffStatus & (int)BuffStatus.XuanYun) != 0)
        {
            if (showTips)
                Super.HintMainText(string.Format(TMLocalization.Get("STR_NINDANGQIANCHUYUZHUANG2164"), TMLocalization.Get("STR_XUANYUN2165")));
            return false;
        }

        if ((Global.Data.roleData.BuffStatus & (int)BuffStatus.DingShen) != 0)
        {
            if (showTips)
                Super.HintMainText(string.Format(TMLocalization.Get("STR_NINDANGQIANCHUYUZHUANG2164"), TMLocalization.Get("STR_DINGSHEN2166")));
            return false;
        }

        if ((Global.Data.roleData.BuffStatus & (int)BuffStatus.FangZhu) != 0)
        {
            if (showTips)
                Super.HintMainText(string.Format(TMLocalization.Get("STR_NINDANGQIANCHUYUZHUANG2164"), TMLocalization.Get("STR_FANGZHU2167")));
            return false;
        }

        if ((Global.Data.roleData.BuffStatus & (int)BuffStatus.ChuanDao) != 0)
        {
            if (showTips)
                Super.HintMainText(string.Format(TMLocalization.Get("STR_NINDANGQIANCHUYUZHUANG2164"), TMLocalization.Get("STR_CHUANDAO794")));
            return false;
        }

        return true;
    }

    // 闪避状态等不影响

    public static bool CanUseSkill(int skillId, bool hint = false)
    {
        // A zero mask allows any skill id, even one with no MagicInfoVO.
        if ((Global.Data.roleData.BuffStatus == 0))
        {
            return true;
        }

        MagicInfoVO magicInfoVO = ConfigVO<MagicInfoVO>.Instance.GetData(skillId);
        // When any status is set, an unknown skill id is refused.
        if (magicInfoVO == null)
        {
            return false;
        }

        // 当前技能对状态无要求
        if (magicInfoVO.CheckStatusC == null)
        {
            return true;
        }

        // Each CheckStatusC id is mapped to a flag, and the skill is refused if that flag is set.
        // For example, ids {1, 4} with the JinYan bit set refuse the skill and hint the JinYan
        // name.
        for (int i = 0; i < magicInfoVO.CheckStatusC.Length; ++i)
        {
            BuffStatus status = GetBuffStatusById(magicInfoVO.CheckStatusC[i]);
            if ((((int)status) & Global.Data.roleData.BuffStatus) != 0)
            {
                if (hint)
                    Super.HintMainText(string.Format(TMLocalization.Get("STR_ZHUANGTAIXIABUNENGSHI2168"), GetBuffNameByBuffStatus(status)));
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Only single flags have names; None, combined masks and any other value return an empty
    /// string.
    /// </summary>
    public static string GetBuffNameByBuffStatus(BuffStatus buffStatus) 
    {
        switch (buffStatus)
        {
            case BuffStatus.None:
                break;
            case BuffStatus.XuanYun: return TMLocalization.Get("STR_XUANYUN2165");
            case BuffStatus.DingShen: return TMLocalization.Get("STR_DINGSHEN2166");
            case BuffStatus.JiaoXie: return TMLocalization.Get("STR_JIAOXIE2169");
            case BuffStatus.JinYan: return TMLocalization.Get("STR_JINYAN2170");
            case BuffStatus.FangZhu: return TMLocalization.Get("STR_FANGZHU2167");
            case BuffStatus.MianShang: return TMLocalization.Get("STR_MIANSHANG2171");
            case BuffStatus.JianSu: return TMLocalization.Get("STR_JIANSU2172");
            case BuffStatus.YinShen: return TMLocalization.Get("STR_YINSHEN2173");
            default:
                break;
        }

        return string.Empty;
    }

    /// <summary>
    /// Only ids 1 to 5 map to a flag. 0 and every other id give None, whose zero value never
    /// matches a status in CanUseSkill.
    /// </summary>
    private static BuffStatus GetBuffStatusById(int id)
    {
        switch (id)
        {
            case 0:
                return BuffStatus.None;
            case 1:
                return BuffStatus.XuanYun;
            case 2:
                return BuffStatus.DingShen;
            case 3:
                return BuffStatus.JiaoXie;
            case 4:
                return BuffStatus.JinYan;
            case 5:
                return BuffStatus.FangZhu;
            default:
                return BuffStatus.None;
        }
    }

    /// <summary>
    /// Only XuanYun blocks normal skills; every other flag allows them.
    /// </summary>
    public static bool CanUseNormalSkill()
    {
        if (Global.Data.roleData.BuffStatus == 0)
        {
            return true;
        }

        if ((Global.Data.roleData.BuffStatus & (int)BuffStatus.XuanYun) != 0)
        {
            return false;
        }

        return true;
    }
    /// <summary>
    /// Removes every effect child named by a set bit of the sprite's stored mask. The mask itself
    /// is not cleared, so the data still lists those effects.
    /// </summary>
    public static void RemoveAllBuffEffect(GSprite sprite)
    {
        if (sprite == null) return;

        long result = 0;
        // A monster or other-role sprite with no data entry keeps result at 0 and returns early;
        // other sprite types are not handled and also return.
        if (sprite.SpriteType == GSpriteTypes.Monster)
        {
            MonsterData data;
            if (Global.Data.SystemMonsters.TryGetValue(sprite.RoleID, out data))
            {
                if (data.BuffEffects == 0)
                {
                    return;
                }
                result = data.BuffEffects;
            }
        }
        else if (sprite.SpriteType == GSpriteTypes.LocalPlayer)
        {
            if(Global.Data.roleData.BuffEffects == 0)
            {
                return;
            }
            result = Global.Data.roleData.BuffEffects;
        }
        else if (sprite.SpriteType == GSpriteTypes.Other)
        {
           RoleData data;
           if (Global.Data.OtherRoles.TryGetValue(sprite.RoleID, out data))
           {
               if (data.BuffEffects == 0)
               {
                   return;
               }
               result = data.BuffEffects;
           }
        }
        if (result == 0)
        {
            return;
        }
        DictionaryView<int, BuffEffectVO> dict = ConfigVO<BuffEffectVO>.Instance.GetData();
        DictionaryView<int, BuffEffectVO>.Enumerator etor = dict.GetEnumerator();
        while (etor.MoveNext())
        {
            long itemID = 1L << etor.Current.Key;
            if ((itemID & result) != 0)
            {
                // Children are removed by the decimal key string, the same name OnFxLoadComplete
                // gives them.
                sprite.RemoveChild(etor.Current.Key.ToString());
            }

        }
    }

    public static void RemoveSpriteEffect(int spriteID, int idx)
    {
        // With no sprite found, nothing is logged or removed; otherwise the removal is logged
        // before the child named by the index is removed.
        GSprite sprite = ObjectsManager.FindSprite(spriteID);
        if (sprite == null)
            return;

        SkillBuffLog.RecordBuffEffectLog(spriteID, idx);
        
        sprite.RemoveChild(idx.ToString());
    }

    public static void AddSpriteEffect(int spriteID, int decroationID, int idx)
    {
        GSprite sprite = ObjectsManager.FindSprite(spriteID);
        // Skips missing sprites and dead ones (VLife 0 or below). The effect is logged before the
        // decoration lookup, so it is logged even when no DecorationVO exists for the id.
        if (sprite == null||(sprite.VLife <= 0))
            return;

        SkillBuffLog.AddBuffEffectLog(spriteID, idx);
        DecorationVO decorationVO = ConfigVO<DecorationVO>.Instance.GetData(decroationID);
        if (decorationVO == null)
            return;


        FxResLoaderData fxdata = new FxResLoaderData();
        fxdata.assetName = decorationVO.ResName;
        fxdata.objID = spriteID;
        fxdata.magicID = idx;
        fxdata.soundName = decorationVO.Sound;

        fxdata.localPosition = Vector3.zero;
        fxdata.localRotation = Quaternion.Euler(Vector3.zero);

        // The camera-shake flag is cleared for every sprite except the local player.
        if (sprite.SpriteType != GSpriteTypes.LocalPlayer)
            fxdata.m_isShakeCamera = false;

        // HangPos 0 leaves the effect without a parent. It takes its position from the model, or
        // on horseback from the hit point's offset to the model, and the sprite's rotation. 1
        // parents it to the model, 2 to a child named "buff", 3 to the hit point or else the
        // model, and any other value to a body child named by EffectControl.GetHangPosObjNameByID.
        if (decorationVO.HangPos == 0)
        {
            if (sprite.The3DGameObject != null)
            {
					fxdata.localPosition = sprite.The3DGameObject.transform.localPosition;

				//骑马时，模型Y值不对，用挂绑点本地位置作为特效位置
				if (sprite.OnHorse)
				{
					// Unity's implicit bool on HitPoint is false for a null or destroyed object.
					if (sprite.HitPoint)
					{
						fxdata.localPosition = sprite.HitPoint.position - sprite.The3DGameObject.transform.position;
					}
					else
					{
						fxdata.localPosition = sprite.The3DGameObject.transform.localPosition;
					}
				}
            }
            
            fxdata.localRotation = sprite.Rotation;
        }
        else if (decorationVO.HangPos == 1)
        {
            fxdata.parent = sprite.The3DGameObject.transform;
        }
        else if (decorationVO.HangPos == 2)
        {
            GameObject hudNode = U3DUtils.FindGameObjectByName(sprite.The3DGameObject, "buff");
            // Without a "buff" node the parent stays unset and the effect loads without one.
            if (hudNode != null)
            {
                fxdata.parent = hudNode.transform;
            }   
        }
        else if (decorationVO.HangPos == 3)
        {
            if (sprite.HitPoint)
                fxdata.parent = sprite.HitPoint;
            else
                fxdata.parent = sprite.The3DGameObject.transform;
        }
        else
        {
            GameObject go = U3DUtils.FindGameObjectByName(sprite.BodyObject, EffectControl.GetHangPosObjNameByID(decorationVO.HangPos));
            if (null != go)
            {
                fxdata.parent = go.transform;
            }
        }

        // Loading is asynchronous; OnFxLoadComplete looks the sprite up again because it may be
        // gone by then.
        new FxResLoader(fxdata, OnFxLoadComplete);
    }

    /// <summary>
    /// A null object means nothing loaded and nothing is attached. If the sprite vanished during
    /// loading, the new object is destroyed so it does not stay in the scene. Otherwise it is
    /// attached under its effect index name, which RemoveSpriteEffect and RemoveAllBuffEffect use
    /// to find it.
    /// </summary>
    static void OnFxLoadComplete(FxResLoaderData data, GameObject go)
    {
        if (null == go)
            return;

        GSprite sprite = ObjectsManager.FindSprite(data.objID);
        if (sprite == null)
        {
            GameObject.Destroy(go);
            return;
        }
        sprite.AddChild(data.magicID.ToString(), go);
    }   
    #endregion

    /// <summary>
    /// Acts only when the HuiMing bit changes. Clearing it passes 0 to ServerPurpleNameTicks for
    /// the role; setting it passes the current corrected local time.
    /// </summary>
    private static void CheckHuiMingState(int oldStatus, RoleIntData buffData)
    {
        int oldNativeStatus = oldStatus & (int)BuffStatus.HuiMing;
        int newNativeStatus = buffData.IntData & (int)BuffStatus.HuiMing;

        if (oldNativeStatus != newNativeStatus)
        {
            if (newNativeStatus == 0)
            {
                Global.Data.GameScene.ServerPurpleNameTicks(buffData.RoleID, 0);
            }
            else
            {
                Global.Data.GameScene.ServerPurpleNameTicks(buffData.RoleID, Global.GetCorrectLocalTime());
            }
        }

    }

    private static void CheckYinShenStatus(int oldStatus, RoleIntData buffData)
    {

    }

    private static void CheckFightingStatus(int oldStatus, RoleIntData buffData)
    {
        int oldNativeStatus = oldStatus & (int)BuffStatus.Fighting;
        int newNativeStatus = buffData.IntData & (int)BuffStatus.Fighting;

        if (oldNativeStatus != newNativeStatus)
        {
            // Because the bit changed, a clear old bit means the new bit is set, so isFighting
            // follows the new bit. The local role writes to the PlayZone scene leader, and other
            // roles to their sprite if one is found.
            bool isFighting = oldNativeStatus == 0 ? true : false;

            if (buffData.RoleID == Global.Data.RoleID)
            {
                PlayZone.GetInstance().scene.Leader.IsFighting = isFighting;
            }
            else
            {
                GSprite sprite = ObjectsManager.FindSprite(buffData.RoleID);
                if (sprite != null)
                {
                    sprite.IsFighting = isFighting;
                }
            }
        }
    }

    /// <summary>
    /// Set by CheckVIPTryTeQuanStatus for the local role; it is true after the VIPTeQuanTry bit
    /// becomes set.
    /// </summary>
    public static bool IsInVipTryTime = false;

    private static void CheckVIPTryTeQuanStatus(int oldStatus, RoleIntData buffData)
    {
        int oldNativeStatus = oldStatus & (int)BuffStatus.VIPTeQuanTry;
        int newNativeStatus = buffData.IntData & (int)BuffStatus.VIPTeQuanTry;

        if (oldNativeStatus != newNativeStatus)
        {
            // Entering the trial state only sets the flag. On leaving it, a role with VIP level
            // below 1 gets the E_UIWindows_VIPTeQuanTryUI window through DalbeNo.UI; otherwise a
            // hint with the current VIP level is shown.
            bool isTry = oldNativeStatus == 0 ? true : false;

            if (buffData.RoleID == Global.Data.RoleID)
            {
                IsInVipTryTime = isTry;
                if (isTry)
                {
                }
                else
                {
                    if (Global.Data.roleData.VIPLevel < 1)
                    {
                        DalbeNo.UI(UIEngine.E_UIWindows_Type.E_UIWindows_VIPTeQuanTryUI, true, false, true, true, 1);
                    }
                    else
                    {
                        Super.HintMainText(string.Format( TMLocalization.Get("STR_NINYICHENGWEITIYAN2174"), Global.Data.roleData.VIPLevel));
                    }

                }
            }
        }
    }

    private static void CheckGuarding(int oldStatus, RoleIntData buffData)
    {
        // int.MinValue has only the sign bit set (0x80000000), so this reads the top bit of the
        // status mask as the guarding flag.
        int oldNativeStatus = oldStatus & int.MinValue;
        int newNativeStatus = buffData.IntData & int.MinValue;

        if (oldNativeStatus != newNativeStatus)
        {
            bool isGuarding = oldNativeStatus == 0 ? true : false;

            if (buffData.RoleID == Global.Data.RoleID)
            {
                PlayZone.GetInstance().scene.Leader.IsGuarding = isGuarding;
            }
            else
            {
                GSprite sprite = ObjectsManager.FindSprite(buffData.RoleID);
                if (sprite != null)
                {
                    sprite.IsGuarding = isGuarding;
                }
            }
        }
    }

	//通过声望换经验物品获取buffID
	public static BuffInfoVO GetExpGoodsBindBufferID(int goodsId)
	{
		
		//解析goods数据
		GoodVO goodsVO = ConfigVO<GoodVO>.Instance.GetData(goodsId);
		if (goodsVO == null) return null;
		string execMagic = goodsVO.ExecMagic;
		if (execMagic == null || execMagic.Length <= 0) return null;
		
		// Expects ExecMagic shaped like "Name(101,2)". The text between the first '(' and the
		// first ')' is split on commas, and the first two parts become buff id 101 and level 2;
		// further parts are ignored. Missing goods, empty text, a missing parenthesis or fewer
		// than two parts return null.
		int begin = execMagic.IndexOf('(');
		int end   = execMagic.IndexOf(')');
		if (begin < 0 || end < 0) return null;	
		
		string subStr = execMagic.Substring(begin + 1, end - begin - 1);
		if (subStr == null) return null;
		string[] paramStrArry = subStr.Split(',');
		if (paramStrArry == null || paramStrArry.Length < 2) return null;

		string buffIDStr = paramStrArry[0];
		string bufflevelStr = paramStrArry[1];
		int buffID = Global.SafeConvertToInt32(buffIDStr);
		int buffLevel = Global.SafeConvertToInt32(bufflevelStr);

		BuffInfoVO buffInfo = BuffInfoVO.GetBuffInfoVO(buffID, buffLevel);

		return buffInfo;

	}


}
