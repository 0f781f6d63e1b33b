/*
 * Tracks the local player's skill state on the client: cooldowns per role and cooldown group,
 * combo progress of each skill icon, which button slot each skill sits in, and lookups over the
 * role's learned skills and skill-scheme config. SkillIconData walks a NextSkillID chain from
 * MagicInfoVO config and steps along it as casts succeed. SkillManager builds one SkillIconData
 * per slotted skill in ResetSkillData, which must run before OnUseSkillOK, CanAutoUseSkillId or
 * GetSkillNumBySkillCode can find anything. A cast goes through AddSkillCoolDown, which advances
 * the combo first, then records its own and public cooldowns, raising NotifyAddCoolDown and
 * refreshing the main UI icons. Shared state lives in static dictionaries, most keyed by
 * Global.Data.RoleID.
 */
using Server.Data;
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.Common;

/// <summary>
/// 技能当前状态
/// 普通状态，可以释放
/// 连击状态，可以继续释放
/// </summary>
public enum SkillIconState
{
    /// <summary>
    /// Default value, so a newly built SkillIconData starts in this state before any MoveNext.
    /// </summary>
    Normal,
    /// <summary>
    /// Set only by SkillIconData.MoveNext when the group advances to a later skill in its chain.
    /// </summary>
    LianJi,
}
/// <summary>
/// icon上显示的技能数据
/// </summary>
public class SkillIconData
{
    /// <summary>
    /// 代表该技能是否可以继续连击
    /// 技能释放成功后，从运功技能模块推送消息设置为LianJi
    /// </summary>
    SkillIconState mSkillState;
    public SkillIconState SkillState
    {
        get { return mSkillState; }
    }
    /// <summary>
    /// The skill in the chain that the icon currently points at; it starts at the first skill and
    /// moves along NextSkillID.
    /// </summary>
    int curSkill;
    public int CurSkillID
    {
        get { return curSkill; }
    }
    /// <summary>
    /// 技能冷却时间列表,在外部进行修改
    /// </summary>
    Dictionary<int, int> skillDic;
    /// <summary>
    /// Returns a fresh enumerator each time, so callers can scan the chain's skill IDs without
    /// getting the dictionary itself.
    /// </summary>
    public Dictionary<int, int>.Enumerator SkillDicEnum
    {
        get { return skillDic.GetEnumerator(); }
    }
    /// <summary>
    /// 技能重置时间,该并不是冷却结束时间,主要是为了计算下一个技能的读条时间，加上canReset的判断
    /// </summary>
    long resetTimeTick;
    /// <summary>
    /// Zero after construction or Reset; otherwise the local time of the last advance plus that
    /// skill's ResetTime.
    /// </summary>
    public long CurResetTimeTick
    {
        get { return resetTimeTick; }
    }
    /// <summary>
    /// 当前图标ID，用于策划表的第一个技能ID
    /// </summary>
    int firstSkillID;
    public int FirstSkillID
    {
        get { return firstSkillID; }
    }
    /// <summary>
    /// Last skill ID put into skillDic; when curSkill reaches it, MoveNext wraps back to the first
    /// skill.
    /// </summary>
    int lastSkillID;//技能组最后一个技能的id

    /// <summary>
    /// Walks NextSkillID from skillId and stops at a missing config entry, a skill with SkillType 1
    /// (which is not added), or an ID of zero or less. Example: for 101→102→103 where 103 has
    /// SkillType 1, skillDic is {101,102} and lastSkillID is 102. If 101 has no config, skillDic
    /// stays empty and lastSkillID equals firstSkillID.
    /// </summary>
    public SkillIconData(int skillId)
    {
        curSkill = skillId;
        resetTimeTick = 0;
        skillDic = new Dictionary<int, int>();
        firstSkillID = skillId;
        lastSkillID = firstSkillID;
        while (skillId > 0)
        {
            MagicInfoVO info = ConfigVO<MagicInfoVO>.Instance.GetData(skillId);
            if (info == null)
            {
                return;
            }

            if (info.SkillType == 1)//终结技
            {
                return;
            }
            lastSkillID = skillId;
            // Records each step's ResetTime. Add throws if an ID shows up twice in the chain.
            skillDic.Add(skillId, info.ResetTime);
            skillId = info.NextSkillID;
        }
    }

    /// <summary>
    /// Steps the combo once. Using the 101→102 chain: from 101 it moves to 102 and enters LianJi;
    /// from 102, which is lastSkillID, it calls Reset and goes back to 101.
    /// </summary>
    public void MoveNext()
    {
        if (curSkill == lastSkillID)
        {
            Reset();
        }
        else
        {
            MagicInfoVO info = ConfigVO<MagicInfoVO>.Instance.GetData(curSkill);
            curSkill = info.NextSkillID;
            mSkillState = SkillIconState.LianJi;
            // Gives the time the next step's read-out is based on: the current local time plus the
            // ResetTime of the skill just cast.
            resetTimeTick = Global.GetCorrectLocalTime() + info.ResetTime;
        }
    }
    /// <summary>
    /// 重置技能状态
    /// </summary>
    public void Reset()
    {
        mSkillState = SkillIconState.Normal;
        curSkill = firstSkillID;
        resetTimeTick = 0;
    }
}


/// <summary>
/// Static, client-side skill bookkeeping shared by the UI and combat code; there is no instance
/// state.
/// </summary>
public class SkillManager
{
    /// <summary>
    /// 当前职业的技能冷却列表
    /// </summary>
    static Dictionary<int, Dictionary<int, CoolDownItem>> SkillCoolDownDict = new Dictionary<int, Dictionary<int, CoolDownItem>>();
    /// <summary>
    /// Raised with a null sender: with the full cooldown when one is added, and with ToDrawTicks 0
    /// when one is removed.
    /// </summary>
    public static System.EventHandler NotifyAddCoolDown;

    /// <summary>
    /// One SkillIconData per slotted skill for each role, rebuilt by ResetSkillData; slot 0 is the
    /// occupation's attack skill.
    /// </summary>
    private static DictionaryView<int, ListView<SkillIconData>> SkillIconDataDict = new DictionaryView<int, ListView<SkillIconData>>();//该职业的技能数据
    public static DictionaryView<int, ListView<SkillIconData>> SkillIconDatas
    {
        get { return SkillIconDataDict; }
    }

    private static int TotalSkillLevelCount = -1;


    #region Method


    /// <summary>
    /// A single instance reused by AddSkillCoolDown, so its fields are overwritten on every add.
    /// </summary>
    static CoolDownEventArgs cdArgs = new CoolDownEventArgs();
    public static bool SkillCoolDown(int magicCode)
    {
        return GetSkillCoolDownTicks(magicCode) > 0;
    }

    /// <summary>
    /// Returns the remaining cooldown of the skill's group, 0 when there is no entry or it has
    /// expired, and long.MaxValue when the skill has no config. Example: StartTicks 10000, CDTicks
    /// 5000, now 12000 gives 3000; now 16000 gives 0.
    /// </summary>
    public static long GetSkillCoolDownTicks(int magicCode)
    {
        CoolDownItem ReCDItem = null;
        if (SkillCoolDownDict.ContainsKey(Global.Data.RoleID))
        {        	
        	MagicInfoVO info = ConfigVO<MagicInfoVO>.Instance.GetData(magicCode);
        	if(info == null)
        	{
        		return long.MaxValue;
        	}
        	
        	// Skills that share a CDGroup share one cooldown entry; a skill with no group uses its
        	// own ID.
        	int magicGroupId = info.CDGroup <= 0 ? info.ID : info.CDGroup;
        	if (SkillCoolDownDict[Global.Data.RoleID].TryGetValue(magicGroupId, out ReCDItem))
            {
                long currTicks = Global.GetCorrectLocalTime();
                if (currTicks > ReCDItem.StartTicks + ReCDItem.CDTicks)
                {//冷却结束
                    return 0;
                }
                //正在冷却中
                long SkillRemainCooldown = ReCDItem.StartTicks + ReCDItem.CDTicks - currTicks;//技能剩余冷却时间
                // A remaining time over three full cooldowns can only happen when now is more than
                // two cooldowns before StartTicks. That case is reported as ready rather than as a
                // very long wait.
                if (SkillRemainCooldown > 3 * ReCDItem.CDTicks)
                {
                    return 0;
                }
                return SkillRemainCooldown;
            }
        }
        return 0;
    }

    public static Server.Data.ZhanHunSchemeData GetSkillSchemeData()
    {
        Server.Data.ZhanHunSchemeData schemeData = null;
        // Returns null when the role has no scheme table. The indexer below still expects
        // ZhanHunSchemeID to be a key in the table.
        if (null != Global.Data.roleData.ZhanHunSchemes)
        {
            schemeData = Global.Data.roleData.ZhanHunSchemes[Global.Data.roleData.ZhanHunSchemeID];
        }

        return schemeData;
    }

    /// <summary>
    /// Number of skills in the current scheme, or 0 when there is none.
    /// </summary>
    public static int GetHaveSkillNum()
    {
        int num = 0;

        Server.Data.ZhanHunSchemeData schemeData = GetSkillSchemeData();
        if (null != schemeData)
        {
            return schemeData.GetSkillNum();
        }

        return num;
    }

    /// <summary>
    /// 判断能否拖动技能区，大于4个技能方能拖动
    /// </summary>
    /// <returns></returns>
    public static bool CanDragSkillArea()
    {
        return GetHaveSkillNum() > 4;
    }

    /// <summary>
    /// 清除技能冷却时间
    /// </summary>
    /// <param name="magicCode"></param>
    public static void RemoveSkillCoolDownTicks(int magicCode)
    {
        if (SkillCoolDownDict.ContainsKey(Global.Data.RoleID))
        {
            MagicInfoVO info = ConfigVO<MagicInfoVO>.Instance.GetData(magicCode);
            if( info == null ){//不存在的技能还想释放,表格暂时未配,直接返回
                return;
            }
        	
        	int magicGroupId = info.CDGroup <= 0 ? info.ID : info.CDGroup;
            if (SkillCoolDownDict[Global.Data.RoleID].ContainsKey(magicGroupId))
            {
                SkillCoolDownDict[Global.Data.RoleID].Remove(magicGroupId);
                if (NotifyAddCoolDown != null)//冷却时间的图标
                {
                    CoolDownEventArgs args = new CoolDownEventArgs();
                    args.SkillID = magicGroupId;
                    args.ToDrawTicks = 0;
                    NotifyAddCoolDown(null, args);//技能图标刷新
                }
            }
        }
    }

    /// <summary>
    /// 增加技能冷却时间
    /// </summary>
    /// <param name="magicCode"></param>
    public static void AddSkillCoolDown(int magicCode, bool isDrawTicks = true)
    {
        // Advances the combo icon before any cooldown is recorded, even when the skill has no
        // config.
        OnUseSkillOK(magicCode, true);
        
        //更新技能公共冷却时间
        MagicInfoVO info = ConfigVO<MagicInfoVO>.Instance.GetData(magicCode);
        if (null == info)
        { 
            return;
        }
        // The same start time is used for the own cooldown and for every public cooldown set by
        // this cast.
        long currTick = Global.GetCorrectLocalTime();
        int cdTime = info.CDTime;
        if (cdTime > 0)
        {
            Dictionary<int, CoolDownItem> coolDownDict;
            if (!SkillCoolDownDict.TryGetValue(Global.Data.RoleID, out coolDownDict))
            {
                coolDownDict = new Dictionary<int, CoolDownItem>();
                SkillCoolDownDict[Global.Data.RoleID] = coolDownDict;
            }
            int key = info.CDGroup <= 0 ? info.ID : info.CDGroup;
            CoolDownItem Item;
            if ( !coolDownDict.TryGetValue(key, out Item))
            {
                Item = new CoolDownItem();
                Item.ID = key;
                coolDownDict.Add(key, Item);
            }
            Item.StartTicks = currTick;
            // CDTime is multiplied by 1000 to get CDTicks, e.g. CDTime 5 gives 5000. An existing
            // entry for the group is overwritten, so a recast restarts the full cooldown.
            Item.CDTicks = cdTime * 1000;

            if (NotifyAddCoolDown != null)//冷却时间的图标
            {
                cdArgs.SkillID = key;
                cdArgs.ToDrawTicks = cdTime * 1000;
                NotifyAddCoolDown(null, cdArgs);//技能图标刷新
            }
        }

        //技能公共CD
        int puCD = info.PubCDTime;
        if (puCD > 0 )
        {
            // With no main UI or no icon array, the method returns before any public cooldown is
            // applied.
            if (GameUIFrameLogic.GetInstance().m_MainUILogic == null)
                return;
            GSkillIcon[] skillIcon = GameUIFrameLogic.GetInstance().m_MainUILogic.SkillIcons;
            if (skillIcon == null) return;

            Dictionary<int, CoolDownItem> coolDownDict;
            if (!SkillCoolDownDict.TryGetValue(Global.Data.RoleID, out coolDownDict))
            {
                coolDownDict = new Dictionary<int, CoolDownItem>();
                SkillCoolDownDict[Global.Data.RoleID] = coolDownDict;
            }
            // Puts the public cooldown on every other slotted skill, skipping the skill just cast
            // so its own cooldown from above is kept. puCD is passed straight through as the
            // cdTicks value.
            for (int i = 0; i < skillIcon.Length; i++)
            {
                SkillData sd = GetSkillDataByID(skillIcon[i].TagCode);
                if (null == sd) continue;
                if (sd.SkillID == magicCode) continue;
                MagicInfoVO baseInfo = ConfigVO<MagicInfoVO>.Instance.GetData(sd.SkillID);
                if (baseInfo == null) continue;
                int key = baseInfo.CDGroup <= 0 ? baseInfo.ID : baseInfo.CDGroup;
                AddPublicCoolDownItem(coolDownDict, key, currTick, puCD);
            }
            if (GameUIFrameLogic.GetInstance().m_MainUILogic != null)
                GameUIFrameLogic.GetInstance().m_MainUILogic.RefreshSkillIcon(true);
        }

    }


    /// <summary>
    /// Adds a group entry if none exists; otherwise it replaces the entry only when the earlier
    /// cooldown has already ended, so a longer running cooldown is never cut short. Example: an
    /// entry starting at 1000 with 5000 ends at 6000, so a public cooldown starting at 3000 leaves
    /// it alone.
    /// </summary>
    private static void AddPublicCoolDownItem(Dictionary<int, CoolDownItem> coolDownDict, int id, long startTicks, long cdTicks)
    {
        CoolDownItem Item = null;
        if (!coolDownDict.TryGetValue(id, out Item))
        {
            Item = new CoolDownItem();
            Item.ID = id;
            Item.StartTicks = startTicks;
            Item.CDTicks = cdTicks;
            coolDownDict[id] = Item;
        }
        else
        {
            if (startTicks > Item.StartTicks + Item.CDTicks)
            {//上次冷却已结束，则替换
                Item.StartTicks = startTicks;
                Item.CDTicks = cdTicks;
            }
        }
    }
    /// <summary>
    /// Linear search of the role's learned skills; returns null when role data or the list is
    /// missing or there is no match.
    /// </summary>
    public static SkillData GetSkillDataByID(int skillID)
    {
        if (Global.Data.roleData == null || Global.Data.roleData.SkillDataList == null)
            return null;

        for (int i = 0; i < Global.Data.roleData.SkillDataList.Count; i++)//技能数据，如1号普工等
        {
            if (Global.Data.roleData.SkillDataList[i].SkillID == skillID)
                return Global.Data.roleData.SkillDataList[i];
        }
        return null;
    }
    /// <summary>
    /// Same search keyed on DbID. It checks only the list for null, not roleData.
    /// </summary>
    public static SkillData GetSkillDataByDbID(int skillDbID)
    {
        if (Global.Data.roleData.SkillDataList == null)
            return null;

        for (int i = 0; i < Global.Data.roleData.SkillDataList.Count; i++)
        {
            if (Global.Data.roleData.SkillDataList[i].DbID == skillDbID)
                return Global.Data.roleData.SkillDataList[i];
        }
        return null;
    }
    /// <summary>
    /// Appends the learned skill, creating the list if needed, then rebuilds all icon data and slot
    /// mappings through ResetSkillData.
    /// </summary>
    public static SkillData AddSkillData(int skillDbID, int skillID, int skillLevel)
    {
        if (Global.Data.roleData.SkillDataList == null)
            Global.Data.roleData.SkillDataList = new List<SkillData>();

        SkillData skillData = new SkillData(){
            DbID = skillDbID,
            SkillID = skillID,
            SkillLevel = skillLevel,
        };
        Global.Data.roleData.SkillDataList.Add(skillData);

        ResetSkillData();
        return skillData;
    }
    /// <summary>
    /// True as soon as any manually learned skill for the occupation is missing from the role's
    /// skills.
    /// </summary>
    public static bool HasNotLearnManuSkill()
    {
        List<int> listManuSkill = MagicInfoVO.GetManuLearnSkill(Global.Data.roleData.Occupation);
        for (int i = 0; i < listManuSkill.Count; ++i)
        {
            if (GetSkillDataByID(listManuSkill[i]) == null)
                return true;
        }

        return false; ;
    }
    /// <summary>
    /// Returns the first learned skill whose MagicType is negative when NumSkillID is unset (≤ 0).
    /// Otherwise it returns the learned skill equal to NumSkillID, but only if its MagicType is
    /// negative. It returns -1 when nothing matches.
    /// </summary>
    public static int GetNumSkillID()
    {
        if (Global.Data.roleData.SkillDataList == null)
            return -1;

        bool bNeedRoleDataSet = false;
        if (Global.Data.roleData.NumSkillID <= 0)
        {
            bNeedRoleDataSet = true;
        }
        for (int i = 0; i < Global.Data.roleData.SkillDataList.Count; ++i)
        {
            int skillID = Global.Data.roleData.SkillDataList[i].SkillID;
            var info = ConfigVO<MagicInfoVO>.Instance.GetData(skillID);
            if (info != null && info.MagicType < 0)
            {
                if (bNeedRoleDataSet || Global.Data.roleData.NumSkillID == skillID)
                    return skillID;
            }
        }

        return -1;
    }

    static int[] BaseSkillIDs = null;
    static int[] AutoFightSkillIDs = null;

    /// <summary>
    /// Clears the lazily built config caches so the next call reads them again.
    /// </summary>
    public static void ClearData()
    {
        BaseSkillIDs = null;
        AutoFightSkillIDs = null;
        magicDict = null;
    }

    /// <summary>
    /// 获取一个角色的普工技能
    /// </summary>
    /// <param name="occupation"></param>
    /// <returns></returns>
    public static int GetBaseSkillID(int occupation)
    {
        // Parses the comma-separated PuGongSkill parameter once and caches it. The array is
        // indexed by the original occupation ID, so the list must have an entry for every such ID.
        if (BaseSkillIDs == null)
        {
            var Skill = ConfigSystemParam.GetSystemParamByName("PuGongSkill", true);
            var array = Skill.Split(',');
            BaseSkillIDs = new int[array.Length];
            for (int i = 0; i < BaseSkillIDs.Length; ++i)
                BaseSkillIDs[i] = Convert.ToInt32(array[i]);
        }
        return BaseSkillIDs[(int)Global.CalcOriginalOccupationID(occupation)];
    }
    /// <summary>
    /// 产生默认技能时
    /// </summary>
    /// <param name="occupation"></param>
    /// <returns></returns>
    public static int GetDefaultSkillID(int occupation, int preferSkill = -1)
    {
       
        // A preferred skill is used only if the role has actually learned it.
        if (preferSkill > 0 && null != GetSkillDataByID(preferSkill))
        {
            return preferSkill;
        }

        if (AutoFightSkillIDs == null)
        {
            AutoFightSkillIDs = ConfigSystemParam.GetSystemParamIntArrayByName("AutoFightSkillIDs", ',');
        }
        // Falls back to the scene's default skill; -1 is returned when the role has not learned
        // it.
        int defaultID = Global.Data.GameScene.GetDefaultSkillID();
        if (null != GetSkillDataByID(defaultID))
        {
            int baseID = GetBaseSkillID(Global.Data.roleData.Occupation);
            // The occupation's base attack skill and the next two IDs are rejected, e.g. with base
            // 1000, IDs 1000 to 1002 give -1.
            if (defaultID >= baseID && defaultID <= baseID + 2)//就是普工，不能作为自动战斗的技能
            {
                defaultID = -1;
            }
        }
        else
        {
            if (AutoFightSkillIDs == null)
                return -1;
            return -1;
        }
        return defaultID;
    }
  
    // <summary>
    // 强化技能
    // </summary>
    // <param name="stContent">服务器返回的信息</param>
    public static int UpdateRoleSkillList(Server.Data.SCSkillLevelUp scskill)
    {
        SkillData skill = GetSkillDataByID(scskill.SkillID);
        if (null == skill)
            return -1;

        skill.SkillLevel = scskill.SkillLevel;
        skill.UsedNum = scskill.SkillUsedNum;
        
        return skill.SkillID;
    }


    /// <summary>
    /// 当前技能是否主动技能
    /// </summary>
    /// <param name="skillID"></param>
    /// <returns></returns>
    public static bool IsAutoFightSkill(int skillID)
    {
        if (skillID <= 0)
        {
            return false;
        }
        int[] curSkillArray = null;
        int officetype = (int)Global.CalcOriginalOccupationID(Global.Data.roleData.Occupation);
        Dictionary<int, int[]> dic = ConfigSystemParam.GetSystemParamIntDictByName("SheZhiMagic", '|', ',');
        if (dic.TryGetValue(officetype, out curSkillArray))
        {
            for (int i = curSkillArray.Length - 1; i >= 0; i--)
            {
                if (skillID == curSkillArray[i])
                {
                    return true;
                }
            }
        }
        return false;
    }

    // <summary>
    // 获取已解锁自动战斗技能ID
    // </summary>
    // <returns></returns>
    public static int GetAutoFightSkillID()
    {
        int[] curSkill = null;
        int officetype = (int)Global.CalcOriginalOccupationID(Global.Data.roleData.Occupation);
        int defaultID = GetBaseSkillID(officetype);

        Dictionary<int, int[]> dic = ConfigSystemParam.GetSystemParamIntDictByName("SheZhiMagic", '|', ',');
        if (dic.TryGetValue(officetype, out curSkill))
        {
            for (int i = curSkill.Length - 1; i >= 0; i--)
            {
                if (GetSkillDataByID(curSkill[i]) != null)
                {
                    defaultID = curSkill[i];
                    break;
                }
            }
        }
        return defaultID;
    }

    private static Dictionary<int, int[]> magicDict = null;
    /// <summary>
    /// Caches the parsed SheZhiMagic table on first use. Returns null when the occupation has no
    /// entry.
    /// </summary>
    public static int[] GetAutoFightSkillIDsByOcc(Occupation occ)
    {
        if (magicDict == null)
        {
            magicDict = ConfigSystemParam.GetSystemParamIntDictByName("SheZhiMagic", '|', ',');
        }
        int[] arr = null;
        if (magicDict.TryGetValue((int)occ, out arr))
        { }
        return arr;
    }

    // <summary>
    // 是否是快捷技能
    // </summary>
    // <param name="skillId"></param>
    // <returns></returns>
    public static bool IsQuikKeySkill(int skillId)
    {
        for (int i = 0; i < AldaRix.GameFramework.Logic.Super.GData.MainQuickKeyItems.Length; ++i)
        {
            var qkItem = AldaRix.GameFramework.Logic.Super.GData.MainQuickKeyItems[i];
            if (qkItem != null && qkItem.ID == skillId)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Per occupation, the attack combo chain: the base attack skill followed by up to five
    /// NextSkillID steps.
    /// </summary>
    private static Dictionary<int, List<int>> _attackSkillId = new Dictionary<int, List<int>>();

    // <summary>
    // 按连击次数获取普工技能ID
    // </summary>
    // <param name="occ"></param>
    // <returns></returns>
    public static int GetAttackSkillID(Occupation occ, int comboNum)
    {
        int occInt = (int)occ;
        List<int> skillIds;
        if (!_attackSkillId.TryGetValue(occInt, out skillIds))
        {
            skillIds = new List<int>();
            // The list goes into the cache before it is filled, and the chain is read once per
            // occupation.
            _attackSkillId.Add(occInt, skillIds);

            //所有连击技能id
            int baseSkillId = GetOccAttackSkillID(occ);
            skillIds.Add(baseSkillId);
            var magicItem = ConfigVO<MagicInfoVO>.Instance.GetData(baseSkillId);
            for (int i = 0; i < 5; ++i)
            {
                if (magicItem.NextSkillID > 0)
                {
                    skillIds.Add(magicItem.NextSkillID);
                    magicItem = ConfigVO<MagicInfoVO>.Instance.GetData(magicItem.NextSkillID);
                }
                else
                {
                    break;
                }
            }
        }

        if (skillIds == null) return -1;
        if (comboNum > skillIds.Count) 
        {
            Debug.LogError(string.Format("请求{0}连击普工技能id错误，职业{1}对应的普工技能组最大为{2}连击", comboNum, occ.ToString(), skillIds.Count));
            return -1;
        }
        return skillIds[comboNum - 1];
    }

    //icondata
    public static ListView<SkillIconData> GetAllSkillData()
    {
        if (SkillIconDataDict.ContainsKey(Global.Data.RoleID))
        {
            return SkillIconDataDict[Global.Data.RoleID];
        }
        return null;
    }
    /// <summary>
    /// Finds the icon entry whose chain starts at skillGroupID. A later position in the chain does
    /// not match.
    /// </summary>
    public static SkillIconData GetSkillIconData(int skillGroupID)
    {
        if (!SkillIconDataDict.ContainsKey(Global.Data.RoleID))
        {
            return null;
        }
        var skillDatas = SkillIconDataDict[Global.Data.RoleID];
        for (int i = 0; i < skillDatas.Count; i++)
        {
            if (skillDatas[i].FirstSkillID == skillGroupID)
            {
                return skillDatas[i];
            }
        }
        return null;
    }
    /// <summary>
    /// Rebuilds, for the current role, the icon list and the skill-to-slot map. Slot 0 is the
    /// occupation's attack skill, and slots 1 onward follow the current scheme's entries.
    /// </summary>
    public static void ResetSkillData()
    {
        if (!SkillIconDataDict.ContainsKey(Global.Data.RoleID))
        {
            SkillIconDataDict.Add(Global.Data.RoleID, new ListView<SkillIconData>());
        }
        else
        {
            SkillIconDataDict[Global.Data.RoleID].Clear();
        }

        List<int> listRoleSkill = new List<int>();
        //武器攻击技能，不管武器是否装备上都播
        int attackSkill = GetOccAttackSkillID(Global.Data.roleData.Occupation);
        listRoleSkill.Add(attackSkill);

        int[] curZhanHunSkills = GetCurZhanHunSkills();
        if (curZhanHunSkills != null)
        {
            for (int i = 0; i < curZhanHunSkills.Length; ++i)
            {
                listRoleSkill.Add(curZhanHunSkills[i]);
            }
        }

        // The slot map is cleared before slots are assigned again from scratch.
        ResetSkillDir();
        for (int i = 0; i < listRoleSkill.Count; ++i)
        {
            SkillData sd = GetSkillDataByID(listRoleSkill[i]);
            // An unlearned or empty entry is skipped, but the next skill keeps its own index i, so
            // slot numbers match scheme positions.
            if (null == sd) continue;

            // A learned skill with a positive RelateSkillID builds its icon chain from that ID
            // instead.
            SkillIconData data = new SkillIconData(sd.RelateSkillID <= 0 ? sd.SkillID : sd.RelateSkillID);

            SkillIconDataDict[Global.Data.RoleID].Add(data);

            AddSkill(data.CurSkillID, i);
        }

        MainUILogic mainUI = GameUIFrameLogic.GetInstance().m_MainUILogic;
        if (mainUI != null && mainUI.isOpen())
        {
            mainUI.RefreshSkillIcon(true);
        }
    }

    /// <summary>
    /// Finds the first icon group whose chain contains skillId and advances it one step, then
    /// refreshes icons without a full rebuild. Groups that do not contain the skill are left as
    /// they are.
    /// </summary>
    public static void OnUseSkillOK(int skillId, bool isServerCallBack = false)
    {
        MagicInfoVO magicInfo = ConfigVO<MagicInfoVO>.Instance.GetData(skillId);
        if (magicInfo == null) { return; }

        if (!SkillIconDataDict.ContainsKey(Global.Data.RoleID)) { return; }
        bool changed = false;
        var lst = SkillIconDataDict[Global.Data.RoleID];
        for (int i = 0; i < lst.Count; i++)
        {
            var enu = lst[i].SkillDicEnum;
            while (enu.MoveNext())
            {
                if (enu.Current.Key == skillId)
                {//切换下一个技能
                    // For a server callback of a SkillType 11 skill, the group is matched but not
                    // advanced; the comment says the client already switched when the cast
                    // started.
                    if (isServerCallBack && magicInfo.SkillType == 11)//切换技能时，这个时间要跳过，因为切换技能时前端会冷却，发起时直接切换下个技能
                    {

                    }
                    else
                    {
                        lst[i].MoveNext();
                    }
                    changed = true;
                    break;
                }
            }
            if (changed)
            {
                break;
            }
        }
        MainUILogic mainUI = GameUIFrameLogic.GetInstance().m_MainUILogic;
        if (mainUI != null && mainUI.isOpen())
        {
            mainUI.RefreshSkillIcon(false);
        }
    }

    /// <summary>
    /// True only when some icon group currently points at this skill, so only the current step of a
    /// combo qualifies.
    /// </summary>
    public static bool CanAutoUseSkillId(int skillID)
    {
        if (!SkillIconDataDict.ContainsKey(Global.Data.RoleID)) { return false; }

        var lst = SkillIconDataDict[Global.Data.RoleID];
        for (int i = 0; i < lst.Count; i++)
        {
            if (lst[i].CurSkillID == skillID)
            {
                return true;
            }
        }

        return false;
    }
    // <summary>
    // 战魂方案相关
    // </summary>
    // <param name="id"></param>
    // <returns></returns>
    public static bool IsZhanHunSchemeUnLocked(int id)
    {
        // Throws if the role's scheme table is null.
        return Global.Data.roleData.ZhanHunSchemes.ContainsKey(id);
    }

    public static Server.Data.ZhanHunSchemeData CurZhanHunScheme
    {
        get
        {
            return Global.Data.roleData.ZhanHunSchemes[Global.Data.roleData.ZhanHunSchemeID];
        }
    }

    /// <summary>
    /// 获取技能方案ID
    /// </summary>
    /// <returns></returns>
    public static int[] GetCurZhanHunSkills()
    {
        // The getter indexes the table directly, so the current scheme ID must be a key in it.
        if (CurZhanHunScheme == null) { return null; }

        // Same length as the scheme's slots. Empty slots and skill IDs with no learned data stay
        // 0.
        int[] skills = new int[CurZhanHunScheme.SkillIDs.Length];

        for (int i = 0; i < CurZhanHunScheme.SkillIDs.Length; i++)
        {
            int skillDataId = CurZhanHunScheme.SkillIDs[i];
            if (skillDataId <= 0) continue;
            SkillData skillData = SkillManager.GetSkillDataByID(skillDataId);
            if (null != skillData)
            {
                skills[i] = skillData.SkillID;
            }
            else
            {
                Debug.LogError("不存在的技能数据ID=" + skillDataId);
            }            
        }
        return skills;

    }

    //方案技能，点击方案时使用
    public static int[] GetZhanHunSchemeSkills(int id)
    {
        if (IsZhanHunSchemeUnLocked(id))
        {
            int[] setSkillIDs = Global.Data.roleData.ZhanHunSchemes[id].SkillIDs;
            int[] skillIDs = new int[setSkillIDs.Length];
            for (int i = 0; i < setSkillIDs.Length; i++)
            {
                SkillData skill = GetSkillDataByID(setSkillIDs[i]);
                if (null == skill || skill.SkillID != setSkillIDs[i]) { continue; }
                skillIDs[i] = skill.SkillID;
            }
            return skillIDs;
        }
        return null;
    }
    /// <summary>
    /// Reports the next skill in a chain. It returns false, with nextSkillId -1, when the skill has
    /// no config or no positive NextSkillID.
    /// </summary>
    public static bool GetLianXuMagicSkillID(int curSkillId, out int nextSkillId)
    {
        nextSkillId = -1;
        var magicItem = ConfigVO<MagicInfoVO>.Instance.GetData(curSkillId);
        if (null != magicItem)
        {
            if (magicItem.NextSkillID > 0)
            {
                nextSkillId = magicItem.NextSkillID;
                return true;
            }
        }
        return false;
    }
    /// <summary>
    ///  工 普工 三个普工不一样，用在出招东效里。
    /// </summary>
    /// <param name="occ"></param>
    /// <returns></returns>
    public static int GetOccAttackSkillID(Occupation occ)
    {
        //type=OccupationVO不是type=OccupationSkillInfoVO,出问题记得别搞错。。。
        OccupationVO magicItem = ConfigVO<OccupationVO>.Instance.GetData((int)occ);
        // Reads the occupation's normal attack skill; a missing OccupationVO entry throws here.
        return magicItem.NormSkills;
    }


    public static int GetOccAttackSkillID(int occ)
    {
        // Maps the raw occupation value to its original occupation before the lookup.
        Occupation occ2 = Global.CalcOriginalOccupationID(occ);
        return GetOccAttackSkillID(occ2);
    }
    /// <summary>
    /// Maps a skill to a slot index under its normalised key: it climbs ParentMagicID to the root
    /// skill, then uses the SkillActVO MainSkillID if one is set. A key that is already present is
    /// overwritten.
    /// </summary>
    private static void AddSkill(int key, int value)
    {
        MagicInfoVO baseVO = ConfigVO<MagicInfoVO>.Instance.GetData(key);
        if (baseVO == null) { return; }
        while (baseVO.ParentMagicID > 0)
        {
            baseVO = ConfigVO<MagicInfoVO>.Instance.GetData(baseVO.ParentMagicID);
        }
        key = baseVO.ID;

        SkillActVO actIDVO = ConfigVO<SkillActVO>.Instance.GetData(key);
        if (actIDVO != null && actIDVO.MainSkillID > 0)
        {
            key = actIDVO.MainSkillID;
        }

        if (skillDir.ContainsKey(key))
        {
            skillDir.Remove(key);
        }

        skillDir.Add(key, value);
    }

    /// <summary>
    /// Looks up the slot index with the same normalisation as AddSkill, so variants and child
    /// skills resolve to their root's slot; -1 when unmapped. A skill with no MagicInfoVO config
    /// throws.
    /// </summary>
    public static int GetSkillNumBySkillCode(int skillCode)
    {
        MagicInfoVO baseVO = ConfigVO<MagicInfoVO>.Instance.GetData(skillCode);
        while (baseVO.ParentMagicID > 0)
        {
            baseVO = ConfigVO<MagicInfoVO>.Instance.GetData(baseVO.ParentMagicID);
        }
        skillCode = baseVO.ID;

        SkillActVO actIDVO = ConfigVO<SkillActVO>.Instance.GetData(skillCode);
        if (actIDVO != null && actIDVO.MainSkillID > 0)
        {
            skillCode = actIDVO.MainSkillID;
        }

        if (skillDir.ContainsKey(skillCode))
        {
            return skillDir[skillCode];
        }
        return -1;
    }
    /// <summary>
    /// Normalised skill key to slot index; 0 is the attack skill.
    /// </summary>
    private static Dictionary<int, int> skillDir = new Dictionary<int, int>();
    private static void ResetSkillDir()
    {
        if (skillDir != null)
        {
            skillDir.Clear();
        }
        skillStr = string.Empty;
    }

    /// <summary>
    /// Last local cast time for each raw magicCode, used to measure the gap between two casts of
    /// the same skill.
    /// </summary>
    private static Dictionary<int, long> skillCastTime = new Dictionary<int, long>();
    private static string skillStr = string.Empty;
    /// <summary>
    /// Counts a hit for slotted non-attack skills only (slot above 0), and only when an enemy ID of
    /// 0 or more is given.
    /// </summary>
    public static void AddAttackCount(int magicCode, int enemyId = -1)
    {
        int num = GetSkillNumBySkillCode(magicCode);
        if (num <= 0) { return; }
        if (enemyId >= 0)
        {
            SafeTool.AddEvent(2, "int|PlayerSkillHitCount" + num, 1);

        }

    }

    /// <summary>
    /// Counts a cast per slot from 1 up and keeps the shortest gap between casts of the same code.
    /// Example: casts at 1000 and 3500 give 2500, which is stored if the stored value is larger or
    /// ≤ 0. The first cast only records its time.
    /// </summary>
    public static void AddSkillCount(int magicCode)
    {
        int num = GetSkillNumBySkillCode(magicCode);
        if (num < 0) { return; }
        if (num >= 1)
        {
            SafeTool.AddEvent(2, "int|PlayerSkillCount" + num, 1);
        }

        long currentTime = Global.GetCorrectLocalTime();
        long lastTime = 0;
        if (skillCastTime.TryGetValue(magicCode, out lastTime))
        {
            if (num >= 1)
            {
                int cacheTime = SafeTool.GetIntEvent(2, "int|PlayerSkillCD" + num);
                int jiange = (int)(currentTime - lastTime);
                if (jiange < cacheTime || cacheTime <= 0)
                {
                    SafeTool.SetEvent(2, "int|PlayerSkillCD" + num, jiange);
                }
            }
            // The time is recorded even for slot 0, whose gap is not stored.
            skillCastTime[magicCode] = currentTime;
        }
        else
        {
            skillCastTime.Add(magicCode, currentTime);
        }
    }
    /// <summary>
    /// Counts an icon click: slot 0 goes to the attack-button counter, other slots to their own
    /// numbered counters.
    /// </summary>
    public static void AddSkillIconEffectClick(int magicCode)
    {
        int num = GetSkillNumBySkillCode(magicCode);
        if (num < 0) { return; }
        if (num == 0)
        {
            SafeTool.AddEvent(2, "int|ButtonClickCountATK", 1);
        }
        else
        {
            SafeTool.AddEvent(2, "int|ButtonClickCount" + num, 1);
        }
    }

    /// <summary>
    /// Joins the current scheme's skills with '|', swapping in MainSkillID where one is configured.
    /// Example: [201,0,305] with no mappings gives "201|0|305"; no scheme gives an empty string.
    /// </summary>
    public static string GetSkillStr()
    {
        int[] skills = GetCurZhanHunSkills();
        StringBuilder sb = new StringBuilder();
        if (skills != null)
        {
            for (int i = 0; i < skills.Length; i++)
            {
                int first = skills[i];
                SkillActVO actIDVO = ConfigVO<SkillActVO>.Instance.GetData(skills[i]);
                if (actIDVO != null && actIDVO.MainSkillID > 0)
                {
                    first = actIDVO.MainSkillID;
                }
                sb.Append(first);
                if (i != skills.Length - 1)
                {
                    sb.Append('|');
                }

            }
        }

        return sb.ToString();
    }

    #endregion
}
