/*
 * Static helpers on the shared Global class read the player's numbers and supply small utilities.
 * Role stats come from a (level, index) scheme applied either to the local role's
 * Data.CurrentPropData or to the inspected role's OtherRoleUILogic.equipPropsData. Both prop
 * objects must be filled before these getters are called, or every lookup returns -1. Other
 * helpers resolve currency balances from Data.roleData, walk occupation promotion chains by
 * arithmetic on occupation IDs, and format master levels with Roman numerals. Lazily filled static
 * caches (task-plot XML, castle monster ID arrays) are built on first use and reused afterwards.
 */
using System;
using System.Collections.Generic;


using UnityEngine;
using Server.Data;

using ProtoBuf;

using AldaRix.GameEngine.GameCore;
using AldaRix.GameEngine.Network;

using AldaRix.Common;
using System.Net.Sockets;
using System.IO;
using Server.Tools;
using Mellalia.Xml;

namespace AldaRix.GameEngine.Logic
{
	public static partial class Global
	{
        /// <summary>
        /// Reads a common-use integer parameter from the RoleData passed in rather than from the
        /// local player's data, so it also works for other roles. A null role, a null dictionary
        /// and a missing key all give 0, so callers cannot tell "unset" from a stored zero.
        /// </summary>
        public static int GetRoleCommonUseParamsValueForOtherRole2(RoleData roleData, int index)
        {
            if (null == roleData || null == roleData.RoleCommonUseIntPamams) return 0;
            // ContainsKey before the indexer avoids the KeyNotFoundException the Dictionary
            // indexer throws for a missing key.
            if (roleData.RoleCommonUseIntPamams.ContainsKey(index))
            {
                return roleData.RoleCommonUseIntPamams[index];
            }

            return 0;
        }

        /// <summary>
        /// Enum-typed overload; it casts to int and defers to the integer version so both share one
        /// lookup path.
        /// </summary>
        public static int GetRoleCommonUseParamsValueForOtherRole2(RoleData roleData, RoleCommonUseIntParamsIndexs index)
        {
            return GetRoleCommonUseParamsValueForOtherRole2(roleData, (int)index);
        }

        /// <summary>
        /// 判断系统是否开启
        /// </summary>
        /// <param name="sytemIndex"></param>
        /// <returns></returns>
        private static bool IsSystemOpen(int sytemIndex)
        {
            // All system-open switches are packed into the single OtherFlags integer of the local
            // role, one bit per system index.
            int value = GetRoleCommonUseParamsValue((int)RoleCommonUseIntParamsIndexs.OtherFlags);
            // Bit test: for sytemIndex 3 the mask is 1 << 3 = 8, so a stored value of 12 (binary
            // 1100) reports open and a value of 4 reports closed.
            return (value & (1 << sytemIndex)) > 0;
        }

        /// <summary>
        /// 获取开启功能总数
        /// </summary>
        /// <returns></returns>
        public static int GetMaxActiveSystemIndex()
        {
            // The result is a count of set flag bits, not the highest open index.
            int nActiveNum = 0;
            // Only indices from StarSystem up to, but not including, Max are counted; flag bits
            // below StarSystem are ignored.
            for (int i = (int)ActiveSystemIndexTypes.StarSystem; i < (int)ActiveSystemIndexTypes.Max; i++)
            {
                if (IsSystemOpen(i)) ++nActiveNum; 
            }
            return nActiveNum;
        }

        #region 获取角色属性
        /// <summary>
        /// 获取角色的最大攻击力值
        /// </summary>
        /// <returns></returns>
        public static int GetMaxAttackV()
        {
            // -1 marks "no prop data yet"; GetCurrentRoleProp makes the same check, so the guard
            // only keeps the cast below from running on a missing object.
            if (null == Data.CurrentPropData) return -1; // 错误的编码值   
            // Level 2 is the numeric/combined category, resolved through RoleTipVO; the (int) cast
            // truncates any fractional part toward zero.
            return (int)GetCurrentRoleProp(2, (int)GoodsPropTypes.MaxAttackV); 
        }

        /// <summary>
        /// 获取角色的最大魔攻力值
        /// </summary>
        /// <returns></returns>
        public static int GetMaxMAttackV()
        {
            if (null == Data.CurrentPropData) return -1; // 错误的编码值   
            return (int)GetCurrentRoleProp(2, (int)GoodsPropTypes.MaxMAttackV); 
        }

        /// <summary>
        /// 获取角色的最大道术攻击力值
        /// </summary>
        /// <returns></returns>
        public static int GetMaxDSAttackV()
        {
            if (null == Data.CurrentPropData) return -1; // 错误的编码值       
            return (int)GetCurrentRoleProp(2, (int)GoodsPropTypes.MaxDSAttackV);               
        }
        #endregion

        /// <summary>
        /// 用于检索角色属性值, level表示属性大类, index是大类下面每项索引，Level:
        /// 0 - 天赋属性的特殊字段, 
        /// 1 - 天生属性(4大全局属性), 
        /// 2 - 数值与组合类, 
        /// 3 - 显示增幅，
        /// 4 - 无显示增幅     
        /// 5 - 属性上限      
        /// 6 - 显示属性上限     
        /// </summary>
        public static double GetOtherRoleProp(int level, int index)
        {
            // Any level outside 0..6, or an index that no branch handles, falls through and
            // returns this 0.
            double value = 0;
            // -1 is the sentinel for "inspected role's props not loaded"; it also leaks into the
            // level 0 index 1 subtraction below if the data disappears mid-call.
            if (null == OtherRoleUILogic.equipPropsData) return -1; // 错误的编码值
            // Level 0: index 0 is the total points granted by levelling, and index 1 is what
            // remains after the four talent allocations are subtracted.
            if (0 == level)
            {
                if (0 == index)
                {
                    value = OtherRoleUILogic.equipPropsData.PointsByLevelUp;
                }
                else if (1 == index)
                {
                    // Remaining points are derived recursively. For example, PointsByLevelUp 100
                    // with talent allocations 10, 20, 5 and 15 yields 100 - 50 = 50.
                    value = OtherRoleUILogic.equipPropsData.PointsByLevelUp;
                    // Each of the four talent slots is fetched through the level named
                    // LevelTypes.TianFuProp, so changing that enum value changes what is
                    // subtracted here.
                    for (int i = 0; i < 4; ++i) // 4种天赋属性分配的点数
                    {
                        value -= GetOtherRoleProp((int)LevelTypes.TianFuProp, i); 
                    }
                }
            }
            else if (1 == level)
            {
                // Level 1 maps indices 0..3 to Strength, Intelligence, Dexterity and Constitution;
                // negative or larger indices leave 0.
                if (index < 4)
                {
                    switch (index)
                    {
                        case 0:
                            value = OtherRoleUILogic.equipPropsData.Strength;
                            break;
                        case 1:
                            value = OtherRoleUILogic.equipPropsData.Intelligence;
                            break;
                        case 2:
                            value = OtherRoleUILogic.equipPropsData.Dexterity;
                            break;
                        case 3:
                            value = OtherRoleUILogic.equipPropsData.Constitution;
                            break;
                    }
                }
            }
            else if (2 == level)
            {
                // 获取表达式, 名称
                string EXPROP = ((ExtProp)index).ToString();
                // The ExtProp member name is the lookup key. An index with no named ExtProp member
                // turns into its decimal digits, and those digits are then looked up as is.
                RoleTipVO vo = RoleTipVO.GetVoByZiDuan(EXPROP);
                if (null == vo)
                {
                    value = 0;
                    return value;
                }
                int ID = vo.ID;

                // The config row's ID, not the original index, selects the value inside the prop
                // data.
                value = OtherRoleUILogic.equipPropsData.GetProperty(ID);
            }
            else if (3 == level)
            {

                // Unlike the other levels, the displayed boosts are keyed by 23..26 rather than
                // 0..3; any other index stays 0.
                switch (index)
                {
                    case 23:
                        value = OtherRoleUILogic.equipPropsData.TEMPStrength;
                        break;
                    case 24:
                        value = OtherRoleUILogic.equipPropsData.TEMPIntelligsence;
                        break;
                    case 25:
                        value = OtherRoleUILogic.equipPropsData.TEMPDexterity;
                        break;
                    case 26:
                        value = OtherRoleUILogic.equipPropsData.TEMPConstitution;
                        break;
                    default:
                        break;
                }
            }
            else if (4 == level)
            {
                // Level 4 is the base stat minus its displayed boost, e.g. Strength 120 with
                // TEMPStrength 30 gives 90.
                if (index < 4)
                {
                    switch (index)
                    {
                        case 0:
                            value = OtherRoleUILogic.equipPropsData.Strength - OtherRoleUILogic.equipPropsData.TEMPStrength;
                            break;
                        case 1:
                            value = OtherRoleUILogic.equipPropsData.Intelligence - OtherRoleUILogic.equipPropsData.TEMPIntelligsence;
                            break;
                        case 2:
                            value = OtherRoleUILogic.equipPropsData.Dexterity - OtherRoleUILogic.equipPropsData.TEMPDexterity;
                            break;
                        case 3:
                            value = OtherRoleUILogic.equipPropsData.Constitution - OtherRoleUILogic.equipPropsData.TEMPConstitution;
                            break;
                    }
                }
            }
            else if (5 == level)
            {
                // Level 5 returns the raw limit fields for the four base stats, indices 0..3 only.
                if (index < 4)
                {
                    switch (index)
                    {
                        case 0:
                            value = OtherRoleUILogic.equipPropsData.StrengthLimitTime;
                            break;
                        case 1:
                            value = OtherRoleUILogic.equipPropsData.IntelligenceLimitTime;
                            break;
                        case 2:
                            value = OtherRoleUILogic.equipPropsData.DexterityLimitTime;
                            break;
                        case 3:
                            value = OtherRoleUILogic.equipPropsData.ConstitutionLimitTime;
                            break;
                    }
                }
            }
            else if (6 == level)
            {
                // Level 6 adds the limit field to the current stat, e.g. StrengthLimitTime 50 plus
                // Strength 120 gives 170.
                if (index < 4)
                {
                    switch (index)
                    {
                        case 0:
                            value = OtherRoleUILogic.equipPropsData.StrengthLimitTime + OtherRoleUILogic.equipPropsData.Strength;
                            break;
                        case 1:
                            value = OtherRoleUILogic.equipPropsData.IntelligenceLimitTime + OtherRoleUILogic.equipPropsData.Intelligence;
                            break;
                        case 2:
                            value = OtherRoleUILogic.equipPropsData.DexterityLimitTime + OtherRoleUILogic.equipPropsData.Dexterity;
                            break;
                        case 3:
                            value = OtherRoleUILogic.equipPropsData.ConstitutionLimitTime + OtherRoleUILogic.equipPropsData.Constitution;
                            break;
                    }
                }
            }
            // All branches assign into a double so integer fields and GetProperty results share
            // one return type.
            return value;
        }

        /// <summary>
        /// Same level/index scheme as GetOtherRoleProp, but every read goes to the local player's
        /// Data.CurrentPropData. The two methods must be kept in step when a level or index is
        /// added.
        /// </summary>
        public static double GetCurrentRoleProp(int level, int index)
        {
            double value = 0;
            // -1 sentinel when the local prop data has not been received yet.
            if (null == Data.CurrentPropData) return -1; // 错误的编码值
            if(0 == level)
            {
                if(0 == index)
                {
                    value = Data.CurrentPropData.PointsByLevelUp;
                }
                else if(1 == index)
                {
                    // Remaining talent points: PointsByLevelUp minus the four allocations, each
                    // fetched recursively through LevelTypes.TianFuProp.
                    value = Data.CurrentPropData.PointsByLevelUp;
                    for (int i = 0; i < 4; ++i ) // 4种天赋属性分配的点数
                    {
                        value -= GetCurrentRoleProp((int)LevelTypes.TianFuProp, i);
                    }
                }
            }
            else if(1 == level)
            {
                if (index < 4) {
                    switch (index) {
                        case 0:
                            value= Data.CurrentPropData.Strength;                           
                            break;
                        case 1:
                            value = Data.CurrentPropData.Intelligence;
                            break;
                        case 2:
                            value = Data.CurrentPropData.Dexterity;
                            break;
                        case 3:
                            value = Data.CurrentPropData.Constitution;
                            break;
                    }
                }
            }
            else if(2 == level)
            {
                // 获取表达式, 名称
                string EXPROP = ((ExtProp)index).ToString();
                // The config row is found by the ExtProp member name; with no matching row the
                // method returns 0 immediately, skipping GetProperty.
                RoleTipVO vo = RoleTipVO.GetVoByZiDuan(EXPROP);
                if (null == vo)
                {
                    value = 0;
                    return value;
                }
                int ID = vo.ID; 

                value = Data.CurrentPropData.GetProperty(ID);
            }
            else if(3 == level)
            {

                // Displayed boosts again use indices 23..26, matching GetOtherRoleProp.
                switch (index)
                {
                    case 23:
                        value = Data.CurrentPropData.TEMPStrength;
                        break;
                    case 24:
                        value = Data.CurrentPropData.TEMPIntelligsence;
                        break;
                    case 25:
                        value = Data.CurrentPropData.TEMPDexterity;
                        break;
                    case 26:
                        value = Data.CurrentPropData.TEMPConstitution;
                        break;
                    default:
                        break;
                }
            }
            else if (4 == level)
            {
                if(index < 4) {
                    switch (index)
                    {
                        case 0:
                            value = Data.CurrentPropData.Strength - Data.CurrentPropData.TEMPStrength;
                            break;
                        case 1:
                            value = Data.CurrentPropData.Intelligence - Data.CurrentPropData.TEMPIntelligsence;
                            break;
                        case 2:
                            value = Data.CurrentPropData.Dexterity - Data.CurrentPropData.TEMPDexterity;
                            break;
                        case 3:
                            value = Data.CurrentPropData.Constitution - Data.CurrentPropData.TEMPConstitution;
                            break;
                    }
                }
            }
            else if (5 == level)
            {
                if(index < 4) {
                    switch (index)
                    {
                        case 0:
                            value = Data.CurrentPropData.StrengthLimitTime;
                            break;
                        case 1:
                            value = Data.CurrentPropData.IntelligenceLimitTime;
                            break;
                        case 2:
                            value = Data.CurrentPropData.DexterityLimitTime;
                            break;
                        case 3:
                            value = Data.CurrentPropData.ConstitutionLimitTime;
                            break;
                    }
                }
            }
            else if (6 == level)
            {
                if(index < 4) {
                    switch (index)
                    {
                        case 0:
                            value = Data.CurrentPropData.StrengthLimitTime + Data.CurrentPropData.Strength;
                            break;
                        case 1:
                            value = Data.CurrentPropData.IntelligenceLimitTime + Data.CurrentPropData.Intelligence;
                            break;
                        case 2:
                            value = Data.CurrentPropData.DexterityLimitTime + Data.CurrentPropData.Dexterity;
                            break;
                        case 3:
                            value = Data.CurrentPropData.ConstitutionLimitTime + Data.CurrentPropData.Constitution;
                            break;
                    }
                }
            }
            return value;
        }
        
        /// <summary>
        /// 用于检索角色属性值。（去过国师属性）
        /// Level:
        /// 0 - 天赋属性, 
        /// 1 - 天生属性, 
        /// 2 - 数值与组合类, 
        /// 3 - 显示增幅，
        /// 4 - 无显示增幅     
        /// 5 - 属性上限      
        /// 6 - 显示属性上限     
        /// </summary>
        public static double GetCurrentRolePropOutGuoShi(int level, int index)
        {
            // Variant used for figures that exclude the boost kept in the TEMP fields. Level 1
            // here already subtracts those boosts, and level 4 derives secondary values from that
            // reduced base.
            double value = 0;
            if (null == Data.CurrentPropData) return -1; // 错误的编码值
            if (0 == level)
            {
                if (0 == index)
                {
                    value = Data.CurrentPropData.PointsByLevelUp;
                }
                else if (1 == index)
                {
                    // Remaining talent points are computed exactly as in GetCurrentRoleProp; the
                    // recursion deliberately calls that method, not this one.
                    value = Data.CurrentPropData.PointsByLevelUp;
                    for (int i = 0; i < 4; ++i) // 4种天赋属性分配的点数
                    {
                        value -= GetCurrentRoleProp((int)LevelTypes.TianFuProp, i);
                    }
                }
            }
            else if (1 == level)
            {
                // Level 1 here equals level 4 of GetCurrentRoleProp: base stat minus its TEMP
                // boost. Level 4 below builds on these numbers.
                if (index < 4)
                {
                    switch (index)
                    {
                        case 0:
                            value = Data.CurrentPropData.Strength - Data.CurrentPropData.TEMPStrength;
                            break;
                        case 1:
                            value = Data.CurrentPropData.Intelligence - Data.CurrentPropData.TEMPIntelligsence;
                            break;
                        case 2:
                            value = Data.CurrentPropData.Dexterity - Data.CurrentPropData.TEMPDexterity;
                            break;
                        case 3:
                            value = Data.CurrentPropData.Constitution - Data.CurrentPropData.TEMPConstitution;
                            break;
                    }
                }
            }
            else if (2 == level)
            {
                // 获取表达式, 名称
                string EXPROP = ((ExtProp)index).ToString();
                // Level 2 is unchanged from GetCurrentRoleProp: name lookup through RoleTipVO, 0
                // when no row exists.
                RoleTipVO vo = RoleTipVO.GetVoByZiDuan(EXPROP);
                if (null == vo)
                {
                    value = 0;
                    return value;
                }
                int ID = vo.ID;

                value = Data.CurrentPropData.GetProperty(ID);
            }
            else if (3 == level)
            {

                switch (index)
                {
                    case 23:
                        value = Data.CurrentPropData.TEMPStrength;
                        break;
                    case 24:
                        value = Data.CurrentPropData.TEMPIntelligsence;
                        break;
                    case 25:
                        value = Data.CurrentPropData.TEMPDexterity;
                        break;
                    case 26:
                        value = Data.CurrentPropData.TEMPConstitution;
                        break;
                    default:
                        break;
                }
            }
            else if (4 == level)
            {
                // Level 4 derives a value per occupation by scaling one boost-free base stat.
                // Indices 7 and 8 use stat 0, indices 3 to 6 use stat 2, indices 9 and 10 use stat
                // 1, and index 13 uses stat 3. An occupation other than the four tested, or an
                // unlisted index, leaves 0.
                switch (index)
                {
                    // The occupation checks are independent ifs, not else-ifs, so they rely on the
                    // four Occupation values being distinct.
                    case 7:
                        if (Data.roleData.Occupation == (int)Occupation.YuMoGongJian)
                        {
                            // The double result is multiplied by a float literal that is widened
                            // to double, so results carry float rounding. For example, a
                            // boost-free Strength of 80 (100 minus 20) gives 80 * 2.4f ≈
                            // 192.0000076, not exactly 192.
                            value = GetCurrentRolePropOutGuoShi(1, 0) * 2.4f;
                        }
                        if (Data.roleData.Occupation == (int)Occupation.HuoYunDao1)
                        {
                            value = 0;
                        }
                        if (Data.roleData.Occupation == (int)Occupation.TianZhaoJiao)
                        {
                            value = GetCurrentRolePropOutGuoShi(1, 0) * 2.28f;
                        }
                        if (Data.roleData.Occupation == (int)Occupation.BaoLie)
                        {
                            value = 0;
                        }
                        break;
                    // Same stat 0 source as index 7 with larger factors; HuoYunDao1 and BaoLie get
                    // 0 for both.
                    case 8:
                        if (Data.roleData.Occupation == (int)Occupation.YuMoGongJian)
                        {
                            value = GetCurrentRolePropOutGuoShi(1, 0) * 3;
                        }
                        if (Data.roleData.Occupation == (int)Occupation.HuoYunDao1)
                        {
                            value = 0;
                        }
                        if (Data.roleData.Occupation == (int)Occupation.TianZhaoJiao)
                        {
                            value = GetCurrentRolePropOutGuoShi(1, 0) * 2.85f;
                        }
                        if (Data.roleData.Occupation == (int)Occupation.BaoLie)
                        {
                            value = 0;
                        }
                        break;
                    // Indices 3 to 6 all scale stat 2 (Dexterity minus its boost), with a separate
                    // factor for each occupation and each index.
                    case 3:
                        if (Data.roleData.Occupation == (int)Occupation.YuMoGongJian)
                        {
                            value = GetCurrentRolePropOutGuoShi(1, 2) * 3.04f;
                        }
                        if (Data.roleData.Occupation == (int)Occupation.HuoYunDao1)
                        {
                            value = GetCurrentRolePropOutGuoShi(1, 2) * 3.2f;
                        }
                        if (Data.roleData.Occupation == (int)Occupation.TianZhaoJiao)
                        {
                            value = GetCurrentRolePropOutGuoShi(1, 2) * 3.52f;
                        }
                        if (Data.roleData.Occupation == (int)Occupation.BaoLie)
                        {
                            value = GetCurrentRolePropOutGuoShi(1, 2) * 2.88f;
                        }
                        break;
                    case 4:
                        if (Data.roleData.Occupation == (int)Occupation.YuMoGongJian)
                        {
                            value = GetCurrentRolePropOutGuoShi(1, 2) * 3.8f;
                        }
                        if (Data.roleData.Occupation == (int)Occupation.HuoYunDao1)
                        {
                            value = GetCurrentRolePropOutGuoShi(1, 2) * 3.2f;
                        }
                        if (Data.roleData.Occupation == (int)Occupation.TianZhaoJiao)
                        {
                            value = GetCurrentRolePropOutGuoShi(1, 2) * 4.4f;
                        }
                        if (Data.roleData.Occupation == (int)Occupation.BaoLie)
                        {
                            value = GetCurrentRolePropOutGuoShi(1, 2) * 3.6f;
                        }
                        break;
                    case 5:
                        if (Data.roleData.Occupation == (int)Occupation.YuMoGongJian)
                        {
                            value = GetCurrentRolePropOutGuoShi(1, 2) * 3.36f;
                        }
                        if (Data.roleData.Occupation == (int)Occupation.HuoYunDao1)
                        {
                            value = GetCurrentRolePropOutGuoShi(1, 2) * 3.36f;
                        }
                        if (Data.roleData.Occupation == (int)Occupation.TianZhaoJiao)
                        {
                            value = GetCurrentRolePropOutGuoShi(1, 2) * 2.4f;
                        }
                        if (Data.roleData.Occupation == (int)Occupation.BaoLie)
                        {
                            value = GetCurrentRolePropOutGuoShi(1, 2) * 3.04f;
                        }
                        break;
                    case 6:
                        if (Data.roleData.Occupation == (int)Occupation.YuMoGongJian)
                        {
                            value = GetCurrentRolePropOutGuoShi(1, 2) * 4.2f;
                        }
                        if (Data.roleData.Occupation == (int)Occupation.HuoYunDao1)
                        {
                            value = GetCurrentRolePropOutGuoShi(1, 2) * 4.2f;
                        }
                        if (Data.roleData.Occupation == (int)Occupation.TianZhaoJiao)
                        {
                            value = GetCurrentRolePropOutGuoShi(1, 2) * 3f;
                        }
                        if (Data.roleData.Occupation == (int)Occupation.BaoLie)
                        {
                            value = GetCurrentRolePropOutGuoShi(1, 2) * 3.6f;
                        }
                        break;
                    // Indices 9 and 10 scale stat 1 (Intelligence minus its boost); only
                    // HuoYunDao1 and BaoLie get a non-zero value.
                    case 9:
                        if (Data.roleData.Occupation == (int)Occupation.YuMoGongJian)
                        {
                            value = 0;
                        }
                        if (Data.roleData.Occupation == (int)Occupation.HuoYunDao1)
                        {
                            value = GetCurrentRolePropOutGuoShi(1, 1) * 2.64f;
                        }
                        if (Data.roleData.Occupation == (int)Occupation.TianZhaoJiao)
                        {
                            value = 0;
                        }
                        if (Data.roleData.Occupation == (int)Occupation.BaoLie)
                        {
                            value = GetCurrentRolePropOutGuoShi(1, 1) * 2.4f;
                        }
                        break;
                    case 10:
                        if (Data.roleData.Occupation == (int)Occupation.YuMoGongJian)
                        {
                            value = 0;
                        }
                        if (Data.roleData.Occupation == (int)Occupation.HuoYunDao1)
                        {
                            value = GetCurrentRolePropOutGuoShi(1, 1) * 3.3f;
                        }
                        if (Data.roleData.Occupation == (int)Occupation.TianZhaoJiao)
                        {
                            value = 0;
                        }
                        if (Data.roleData.Occupation == (int)Occupation.BaoLie)
                        {
                            value = GetCurrentRolePropOutGuoShi(1, 1) * 3f;
                        }
                        break;
                    // Index 13 scales stat 3 (Constitution minus its boost) for all four
                    // occupations, e.g. 40 * 9f = 360 for HuoYunDao1.
                    case 13:
                        if (Data.roleData.Occupation == (int)Occupation.YuMoGongJian)
                        {
                            value = GetCurrentRolePropOutGuoShi(1,3)*10.5f;
                        }
                        if (Data.roleData.Occupation == (int)Occupation.HuoYunDao1)
                        {
                            value = GetCurrentRolePropOutGuoShi(1,3) * 9f;
                        }
                        if (Data.roleData.Occupation == (int)Occupation.TianZhaoJiao)
                        {
                            value = GetCurrentRolePropOutGuoShi(1,3)*12.5f;
                        }
                        if (Data.roleData.Occupation == (int)Occupation.BaoLie)
                        {
                            value = GetCurrentRolePropOutGuoShi(1,3)*10.5f;
                        }
                        break;

                }
            }
            // Levels 5 and 6 have no branch in this variant, so they return 0 instead of the limit
            // values GetCurrentRoleProp gives.
            return value;
        }

        /// <summary>
        /// Lazily builds and caches the top-level elements of Config/TaskPlot.Xml in
        /// _CachingTaskPlotItems.
        /// </summary>
        private static List<XElement> LoadCachingTaskPlotItems()
        {
            // Once set, even to an empty list, the cache is returned without touching the XML
            // again.
            if (null != _CachingTaskPlotItems)
            {
                return _CachingTaskPlotItems;
            }

            // The empty list is stored before loading, so a missing XML file leaves an empty cache
            // that later calls never retry.
            _CachingTaskPlotItems = new List<XElement>();
            //加载TaskPlotXML数据
            XElement xmlGameTaskPlot = XmlManager.GetIsolateResXml("Config/TaskPlot.Xml");
            if (null == xmlGameTaskPlot)
            {
                return _CachingTaskPlotItems;
            }

            // "*" selects every child element regardless of name; each one is copied into the
            // cache in document order.
            List<XElement> itemXmlList = XmlManager.GetXElementList(xmlGameTaskPlot, "*");
            for (int i = 0; i < itemXmlList.Count; ++i)
            {
                _CachingTaskPlotItems.Add(itemXmlList[i]);
            }

            return _CachingTaskPlotItems;
        }

        /// <summary>
        /// Finds the plot whose TriggerCondition equals mode and whose TimeParameters equals
        /// timeParameters, and returns its ID, or -1 if none matches.
        /// </summary>
        public static int GetTaskPlotItemByMode(int mode, int timeParameters)
        {
            TaskPlotVO taskPlotVO = null;
            // Reads the typed TaskPlotVO config rather than the XML cache above. The first match
            // in the collection's enumeration order wins if several rows share both values.
            foreach (KeyValuePair<int, TaskPlotVO> item in ConfigVO<TaskPlotVO>.Instance.GetData())
            {
                if (item.Value.TriggerCondition == mode && item.Value.TimeParameters == timeParameters)
                {
                    taskPlotVO = item.Value;
                    break;
                }

            }

            // -1 is the "no plot" result, so a plot with ID -1 could not be told apart from no
            // match.
            if (null != taskPlotVO) return taskPlotVO.ID;

            return -1;
        }

        /// <summary>
        /// 根据ID获取XML中对应的剧情信息.
        /// </summary>
        public static XElement GetTaskPlotXmlItemByID(int id)
        {
            // XmlManager is asked for the file on every call; a null result means the file is
            // unavailable and gives null.
            XElement xmlGameTaskPlot = XmlManager.GetIsolateResXml("Config/TaskPlot.Xml");
            if (null == xmlGameTaskPlot)
            {
                return null;
            }
            // Matches a "help" element whose ID attribute equals the id written as a decimal
            // string.
            return XmlManager.GetXElement(xmlGameTaskPlot, "help", "ID", id.ToString());
        }

        /// <summary>
        /// 更新一份游戏运行期间保持在内存的商城数据。
        /// 游戏期间数据直接从内存拿以减少每次造型查询数据库。
        /// </summary>
        public static void UpdataMallData(MallSaleData mallSaleData)
        {
            // The first update adopts the passed object itself as the stored mall data; later
            // updates merge field by field into it.
            if (null == Data.MallData)
            {
                Data.MallData = mallSaleData;
                return;
            }

            // Only strings that differ from string.Empty overwrite the stored copy, so an update
            // can send just the sections that changed. A null string is not equal to string.Empty
            // and therefore replaces the stored value.
            if (mallSaleData.MallXmlString != string.Empty)
            {
                Data.MallData.MallXmlString = mallSaleData.MallXmlString;
            }
            if (mallSaleData.MallTabXmlString != string.Empty)
            {
                Data.MallData.MallTabXmlString = mallSaleData.MallTabXmlString;
            }
            if (mallSaleData.QiangGouXmlString != string.Empty)
            {
                Data.MallData.QiangGouXmlString = mallSaleData.QiangGouXmlString;
            }
            // The recommended-ID list is replaced as a whole when present; a null list keeps the
            // existing one.
            if (null != mallSaleData.LisRecommendMallID)
            {
                Data.MallData.LisRecommendMallID = mallSaleData.LisRecommendMallID;
            }
        }

        /// <summary>
        /// 更新一份游戏运行期间保持在内存的活动数据。
        /// 游戏期间数据直接从内存拿,的活动数据。
        /// </summary>
        public static void UpdataActivitData(ActivitiesData activitData)
        {
            // Activity data has no merge step: each call replaces the stored reference entirely,
            // including with null.
            Data.ActivitData = activitData;
        }

        // 通过类型值获取角色拥有的“通用资源”数值
        public static long GetRoleOwnNumByMoneyType(int moneyType)
        {
            // Unlisted money types fall through the switch and report 0 owned.
            long value = 0;
            MoneyTypes moneyTypes = (MoneyTypes)moneyType;
            switch (moneyTypes)
            {
                // TongQian and YinLiang are two names for the same balance, both read from Money1.
                case MoneyTypes.TongQian:
                case MoneyTypes.YinLiang:
                    value = Data.roleData.Money1;
                    break;
                // Several currencies have no RoleData field and live in the common-use integer
                // parameters under the index listed for each case.
                case MoneyTypes.LieShaZhi:
                    value = GetRoleCommonUseParamsValue((int)RoleCommonUseIntParamsIndexs.Orange1);
                    break;
                case MoneyTypes.JiFenZhi:
                    value = GetRoleCommonUseParamsValue((int)RoleCommonUseIntParamsIndexs.Experience);
                    break;
                case MoneyTypes.JingYuanZhi:
                    value = GetRoleCommonUseParamsValue((int)RoleCommonUseIntParamsIndexs.Orange4);
                    break;
                case MoneyTypes.JunGongZhi:
                    value = GetRoleCommonUseParamsValue((int)RoleCommonUseIntParamsIndexs.PkPoint);
                    break;
                case MoneyTypes.ZhanHun:
                    value = GetRoleCommonUseParamsValue((int)RoleCommonUseIntParamsIndexs.SkillPoint);
                    break;
                case MoneyTypes.GodTreasureElite:
                    value = Data.roleData.ThearchyElite;
                    break;
                case MoneyTypes.GodTreasureKey:
                    value = Data.roleData.ThearchyKey;
                    break;
                // 充值金钱
                case MoneyTypes.YuanBao:
                    // YuanBao reads UserMoney while the bound variant reads Gold; the two are
                    // separate balances.
                    value = Data.roleData.UserMoney;
                    break;
                case MoneyTypes.BindYuanBao:
                    value = Data.roleData.Gold;
                    break;
                // 暗雷相关
                case MoneyTypes.DigMoney:
                    value = Data.roleData.DigMoney;
                    break;
                //灵魄粉末
                case MoneyTypes.PowderOfOrnament:
                    value = Data.roleData.LingWenOfOrnament;
                    break;
                //装备评分
                case MoneyTypes.EquipPower:
                    value = Data.roleData.EquipPower;
                    break;
                }

            return value;     
        }

        /// <summary>
        /// Counterpart of GetRoleOwnNumByMoneyType for the CostType enum. Shared currencies map to
        /// the same sources, e.g. ZhanHun reads SkillPoint in both, and RongLianZhi here reads the
        /// same Orange4 slot as JingYuanZhi.
        /// </summary>
        public static long GetRoleOwnNumByCostType(int moneyType)
        {
            long value = 0;
            CostType costTypes = (CostType)moneyType;
            switch (costTypes)
            {
                // JinBi and BJinBi both read Money1, just as TongQian and YinLiang do.
                case CostType.JinBi:
                case CostType.BJinBi:
                    value = Data.roleData.Money1;
                    break;
                case CostType.RongLianZhi:
                    value = GetRoleCommonUseParamsValue((int)RoleCommonUseIntParamsIndexs.Orange4);
                    break;
                case CostType.ZhanHun:
                    value = GetRoleCommonUseParamsValue((int)RoleCommonUseIntParamsIndexs.SkillPoint);
                    break;
                case CostType.GodTreasureKey:
                    value = Data.roleData.ThearchyKey;
                    break;
                case CostType.GodTreasureElite:
                    value = Data.roleData.ThearchyElite;
                    break;
                // LingLi is only reachable through CostType; MoneyTypes has no case for it.
                case CostType.GodHeadLingLi:
                    value = Data.roleData.LingLi;
                    break;
                case CostType.YuanBao:
                    value = Data.roleData.UserMoney;
                    break;
                case CostType.BYuanBao:
                    value = Data.roleData.Gold;
                    break;
                case CostType.PowderOfOrnament:
                    value = Data.roleData.LingWenOfOrnament;
                    break;
                case CostType.EquipPower:
                    value = Data.roleData.EquipPower;
                    break;
                // Any other cost type reports 0 owned.
                default:
                    break;

            }
            
            return value;
        }

        /// <summary>
        /// Returns milliseconds measured from MyDateTime.Before1970Ticks using local DateTime.Now.
        /// </summary>
        public static int GetMyTimer()
        {
            // A tick is 100 ns, so dividing by 10000 turns ticks into milliseconds; e.g.
            // 25,000,000 ticks become 2500 ms.
            long myTime = (System.DateTime.Now.Ticks - AldaRix.GameEngine.Network.Tools.MyDateTime.Before1970Ticks) / 10000;
            // The long-to-int cast runs unchecked by default and keeps only the low 32 bits of the
            // millisecond count.
            return (int)myTime;
        }

        /// <summary>
        /// 角色是否被冰冻住了
        /// </summary>
        /// <param name="sprite"></param>
        /// <returns></returns>
        public static bool IsDongJieSprite(GSprite sprite)
        {
            // A null sprite is treated as frozen.
            if (null == sprite) { return true; }

            RoleData rd = null;
            if (SpriteType.ACTOR == sprite.SpriteType)
            {
                // The local actor's freeze state comes from Data.roleData; any other sprite is
                // looked up in Data.OtherRoles by RoleID, and an unknown role counts as not
                // frozen.
                rd = Data.roleData;
            }
            else if (!Data.OtherRoles.TryGetValue(sprite.RoleID, out rd))
            {
                return false;
            }

            if (null == rd) { return false; }

            // Frozen only while DongJieStart is positive and the corrected local time is before
            // start + seconds * 1000. For example, start 5000 and 3 seconds is frozen up to, but
            // not including, 8000.
            if (rd.DongJieStart <= 0 || GetCorrectLocalTime() >= rd.DongJieStart + rd.DongJieSeconds * 1000)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// String replace(string source, string find, string replacement) All find and replace in string.
        /// </summary>
        /// <returns>String.</returns>
        /// <param name="source">Source.</param>
        /// <param name="find">Find.</param>
        /// <param name="replacement">Replacement.</param>
        public static string StringReplaceAll(string source, string find, string replacement)
        {
            // If any argument is null the result is string.Empty, not the source.
            string returnString = string.Empty;
            if (source != null && replacement != null && find != null)
            {
                // string.Replace replaces every occurrence, and throws ArgumentException when find
                // is empty.
                returnString = source.Replace(find, replacement);
            }
            return returnString;
        }

        /// <summary>
        /// 手机模拟器中对string.Trim()异常返回处理
        /// </summary>
        public static string StringTrim(string source) 
        {
            // A null source throws here. A string that trims to empty is returned at once without
            // calling StringUtil.
            string str = source.Trim();
            if (string.IsNullOrEmpty(str)) return str;

            // A non-blank string is passed untrimmed to StringUtil.trim, so the built-in Trim
            // result is used only to detect blank input.
            return Server.Tools.StringUtil.trim(source);
        }

        /// <summary>
        /// 数字格式化
        /// FormatStr("0000", 10);
        /// </summary>
        /// <param name="mask">Mask.</param>
        /// <param name="value">Value.</param>
        public static string FormatStr(string mask, string value)
        {
            // Left-pads value with the leading characters of mask: FormatStr("0000", "10") takes
            // "00" and returns "0010".
            string val = value;
            // When value is as long as or longer than mask, len is not positive and value comes
            // back unchanged, e.g. "12345" with mask "0000".
            int len = mask.Length - val.Length;
            if (len > 0)
            {
                // The padding comes from the start of mask, so a mask like "abcd" pads "7" to
                // "abc7".
                return mask.Substring(0, len) + val;
            }
            return val;
        }

        public static string FormatStr(string mask, int value)
        {
            return FormatStr(mask, value.ToString());
        }

        public static string FormatStr(string mask, double value)
        {
            return FormatStr(mask, value.ToString());
        }

        /// <summary>
        /// Maps a promoted occupation ID back to its base: IDs below 10 are already base, otherwise
        /// the tens digit minus one is taken. For example, 23 gives mod 3, then (23 - 3) / 10 - 1 =
        /// 1.
        /// </summary>
        public static AldaRix.GameEngine.Logic.Occupation CalcOriginalOccupationID(int nCurOcc)
        {
            if (nCurOcc < 10)
            {
                return (AldaRix.GameEngine.Logic.Occupation)nCurOcc;
            }

            int mod = nCurOcc % 10;
            return (AldaRix.GameEngine.Logic.Occupation)((nCurOcc - mod) / 10 - 1);
        }

        /// <summary>
        /// Returns the next occupation in a promotion chain. Base IDs jump to (base + 1) * 10 + 1,
        /// e.g. 1 becomes 21, and IDs above 10 simply add one, e.g. 21 becomes 22.
        /// </summary>
        public static Occupation CalcChangeOccupationID(Occupation occ)
        {
            int intOcc = (int)occ;
            // The test is strictly greater than 10, so an ID of exactly 10 takes the base formula
            // and gives 111.
            if (intOcc > 10)
            {
                return (Occupation)(intOcc + 1);
            }
            return (Occupation)((intOcc + 1) * 10 + 1);
        }

        // 校验所有当前职业的转职分支
        public static List<int> GetOccupationsInherit(int occupation)
        {
            // Builds the chain from the base occupation up to the given one, inclusive.
            List<int> list = new List<int>();
            // The walk always starts at the base ID, so passing a promoted ID still lists its
            // earlier stages.
            int iOccupation = (int)CalcOriginalOccupationID(occupation);
            do
            {
                list.Add(iOccupation);
                // Trace for 23: add 1, step to 21, add 21, then 22, then 23, then step to 24,
                // which exceeds 23 and ends the loop with [1, 21, 22, 23]. For a base ID such as 1
                // the list is just [1].
                iOccupation = (int)CalcChangeOccupationID((Occupation)iOccupation);
            } while (iOccupation <= occupation);
            return list;
        }

        // 有效的技能和职业关系 
        public static bool ValidOccupation(Occupation toOccupation, Occupation myOccupation = Occupation.None)
        {
            // Occupation.None on the target side means no requirement, so any role qualifies.
            if (toOccupation == Occupation.None)
            {
                return true;
            }

            if (myOccupation == Occupation.None)
            {
                // With no explicit occupation, the local player's current occupation is checked.
                myOccupation = (Occupation)Data.roleData.Occupation; 
            }

            if (toOccupation == myOccupation)
            {
                return true;
            }
            // The walk starts at the base occupation and steps through the chain until it passes
            // myOccupation, so every earlier stage of the player's chain is accepted.
            Occupation tempOccupation = CalcOriginalOccupationID((int)myOccupation);
            do
            {
                // 如果等级职业相同
                if (tempOccupation == toOccupation)
                {
                    return true;
                }
                // Example: with myOccupation 23 and toOccupation 21, the walk visits 1 and then 21
                // and returns true. A target of 24 is never reached before the loop stops.
                tempOccupation = CalcChangeOccupationID(tempOccupation);
            } while (tempOccupation <= myOccupation);

            return false;
        }

        /// <summary>
        /// With no role data the level is 1. With a negative zhuanSheng the current role level is
        /// used; otherwise the level argument comes back unchanged.
        /// </summary>
        public static int GetUnionLevel(int zhuanSheng = -1, int level = -1)
        {
            if(null == Data.roleData)
            {
                return 1;
            }

            if (zhuanSheng < 0)
            {
                return Data.roleData.Level;
            }

            // The zhuanSheng value only selects the branch; it is not combined with level.
            return level;
        }

        public static UnityEngine.Transform GetTargetTrans(GSprite sprite, string layerName, out UnityEngine.Vector3 meshSize, string[] ignoreList = null)
        {
            // The out parameter is zeroed first so a null sprite still returns a defined size.
            meshSize = UnityEngine.Vector3.zero;
            if (null == sprite) return null;

            //重置层级
            sprite.ModifyLayers(layerName, ignoreList);

            // The mesh size is read after ModifyLayers has applied layerName, skipping names in
            // ignoreList.
            meshSize = sprite.GetOrigMeshSize();

            return sprite.The3DGameObject.transform;
        }

        /// <summary>
        /// Gate monsters are recognized by a numeric rule first: IDs from 600000 up to 699999 whose
        /// last two digits are 06, e.g. 612306.
        /// </summary>
        public static bool IsBloodCastleChengMen(int monsterID)
        {
            if (monsterID >= 600000 && monsterID < 700000)
            {
                if(monsterID %100 == 6)
                {
                    return true;
                }
            }
            // Extra gate IDs come from the "ChengMeng" system parameter, parsed once and kept in a
            // static array.
            if(null == BloodCastleChengMenIDs)
            {
                BloodCastleChengMenIDs = ConfigSystemParam.GetSystemParamIntArrayByName("ChengMeng", ',');
                if (null == BloodCastleChengMenIDs)
                {
                    // If the parameter is missing, a one-element array holding 0 is cached
                    // instead, so the lookup is not repeated and only ID 0 matches.
                    BloodCastleChengMenIDs = new int[1];
                }
            }

            for (int i = 0; i < BloodCastleChengMenIDs.Length; i++)
            {
                if (monsterID == BloodCastleChengMenIDs[i])
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same lazily cached lookup as the gate check but against the "LingGuan" parameter and
        /// without the numeric ID rule.
        /// </summary>
        public static bool IsBloodCastleLingGuan(int monsterID)
        {
            if (null == BloodCastleLingGuanIDs)
            {
                BloodCastleLingGuanIDs = ConfigSystemParam.GetSystemParamIntArrayByName("LingGuan", ',');
                if (null == BloodCastleLingGuanIDs)
                {
                    // A missing parameter caches {0}, so later calls skip parsing and only ID 0
                    // matches.
                    BloodCastleLingGuanIDs = new int[1];
                }
            }

            for (int i = 0; i < BloodCastleLingGuanIDs.Length; i++)
            {
                if (monsterID == BloodCastleLingGuanIDs[i])
                {
                    return true;
                }
            }
            return false;
        }

        //判断新服活动是否结束
        public static bool IsXinFuActivityEnd()
        {
            // Compares the corrected current time with a time derived from the role's
            // KaifuDaysNum.
            bool result = false;
            int kaifuday = Data.roleData.KaifuDaysNum;
            // The end time comes from GetHuodongTimeDateTime with the day count and a 0:00:00 time
            // of day.
            DateTime endTime = Global.GetHuodongTimeDateTime(kaifuday, 0, 0, 0);
            DateTime currentTime = Global.GetCorrectDateTime();
            // The comparison is strict, so at exactly the end time the activity still counts as
            // running.
            if (currentTime > endTime)
            {
                result = true;
            }
            return result;
        }

        // 获取某位置对应的高度
        public static Vector3 GetGroundPos(float x, float z, float y = 0f)
        {
            // Delegates to U3DUtils; y is passed through unchanged to the ground query.
            Vector3 pos = U3DUtils.GetGroundPosition(x, z, y);
            return pos;
        }

        /// <summary>
        /// Decodes UTF-8 after skipping every leading byte above 127, such as the EF BB BF
        /// byte-order mark.
        /// </summary>
        public static string GetUTF8StringFromBytes(byte[] bytes)
        {
            int iStart = 0;
            // The skip stops at the first byte of 127 or below, so multi-byte characters later in
            // the buffer are kept. If the very first character is non-ASCII, its leading bytes are
            // dropped as well.
            for (int i = 0; i < bytes.Length && bytes[i] > 127; ++i)
            {
                ++iStart;
            }

            // If every byte is above 127, iStart equals the length and the result is an empty
            // string.
            string s = System.Text.Encoding.UTF8.GetString(bytes, iStart, bytes.Length-iStart);
            return s;
        }

        /// <summary>
        /// Writes the whole array to path and returns true, or logs the exception and returns
        /// false. No exception reaches the caller.
        /// </summary>
        public static bool SaveBytesToFile(string path, byte[] bytes)
        {
            try
            {
                // Any existing file is removed first; FileMode.Create below would also truncate
                // it.
                if (File.Exists(path)) { File.Delete(path); }
                int idx = path.LastIndexOf('/');
                // Parent folders are created from the part of the path before the last '/'. A path
                // that uses only backslashes skips this step.
                if (-1 != idx) { Directory.CreateDirectory(path.Substring(0, idx)); }
                using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
                {                    
                    fs.Write(bytes, 0, bytes.Length);
                    fs.Flush();
                    fs.Close();
                    fs.Dispose();
                }
                return true;
            }
            catch (System.Exception ex)
            {
                // All failures (access, I/O, bad path) are logged and reported through the false
                // return.
                MUDebug.LogException(ex);
            }
            return false;
        }

        /// <summary>
        /// 读取Xml中的字符串数据，返回值，如果出错，则返回 string.Empty;
        /// </summary>
        public static string ReadXmlConfigStr(XElement xml, string root, string attrribName)
        {
            // A null document gives string.Empty, the documented error value.
            if (null == xml) { return string.Empty; }

            XElement xRoot = null;

            // An empty or null root reads the attribute from xml itself instead of a child
            // element.
            if (string.IsNullOrEmpty(root))
            {
                xRoot = xml;
            }
            else
            {
                // A missing child element leads to string.Empty below.
                xRoot = XmlManager.GetXElement(xml, root);
            }

            if (null == xRoot) { return string.Empty; }

            return XmlManager.GetXElementAttributeStr(xRoot, attrribName);
        }

        /// <summary>
        /// 读取Xml中的整数数据，返回值 如果出错，则返回 -1;
        /// </summary>
        public static int ReadXmlConfigInt(XElement xml, string root, string attrribName)
        {
            // -1 is the error value for a null document or missing element. Unlike the string
            // reader, root is always resolved as a child element here, with no empty-root
            // shortcut.
            if (null == xml) { return -1; }
            XElement xRoot = XmlManager.GetXElement(xml, root);
            if (null == xRoot) { return -1; }
            return XmlManager.GetXElementAttributeInt(xRoot, attrribName);
        }

        /// <summary>
        /// Master tiers begin at level 400, and each further 100 levels adds one tier.
        /// </summary>
        public static int GetDaShiLevel(int level)
        {
            if (level < 400) return 0;
            // Examples: 400 and 499 give tier 1, 500 gives tier 2, and 399 gives 0.
            return (level - 400 ) / 100 + 1;
        }

        /// <summary>
        /// Converts a raw level into the level shown inside its master tier, counted from 1.
        /// </summary>
        public static int GetNormalLevel(int level)
        {
            int dashiLevel = GetDaShiLevel(level);
            // Below 400 the raw level is returned; otherwise 400 becomes 1, 499 becomes 100, and
            // 523 becomes 24.
            if (dashiLevel <= 0) return level;
            else return level - (dashiLevel - 1) * 100 - 399;
        }

        /// <summary>
        /// Builds display text for a level. Below 400 it shows the plain number, optionally inside
        /// the localized STR_JI1986 format; above that it shows a Roman-numeral master tier plus
        /// the level within that tier.
        /// </summary>
        public static string SetLevel(int level, bool showColor=true, bool showFont=true)
        {
            // showColor has no effect below 400; only showFont chooses between the localized
            // format and the bare number.
            if (level < 400)
            {
                if (showFont)
                    return string.Format(TMLocalization.Get("STR_JI1986"), level);
                else 
                    return string.Format("{0}", level);
            }
            int dashiLevel = GetDaShiLevel(level);
            // Same arithmetic as GetNormalLevel: for 523 the tier is 2 and the shown level is 523
            // - 100 - 399 = 24.
            int normalLvel = level - (dashiLevel - 1) * 100 - 399;
            if (showColor)
            {
                // The coloured form concatenates the STR_DASHI71 text, the Roman numeral, "[-] "
                // and the level, formatted with STR_JI1986 only when showFont is true.
                string Dashi = TMLocalization.Get("STR_DASHI71") + GetLaDingNum(dashiLevel) + "[-] " + string.Format(TMLocalization.Get("STR_JI1986"), normalLvel);
                if (!showFont)
                {
                    Dashi = TMLocalization.Get("STR_DASHI71") + GetLaDingNum(dashiLevel) + "[-] " + normalLvel;
                }
                return Dashi;
            }
            else
            {
                // Without colour the whole text comes from one localized template, STR_DASHIJI72
                // or STR_DASHI73, taking the numeral as argument 0 and the level as argument 1.
                if (showFont)
                    return string.Format(TMLocalization.Get("STR_DASHIJI72"), GetLaDingNum(dashiLevel), normalLvel);
                else 
                    return string.Format(TMLocalization.Get("STR_DASHI73"), GetLaDingNum(dashiLevel), normalLvel);
            }
        }

        // 阿拉伯数字转罗马数字
        public static string GetLaDingNum(int num)
        {
            // Only 1 to 12 map to Roman numerals.
            switch (num)
            {
                case 1: return "I";
                case 2: return "II";
                case 3: return "III";
                case 4: return "IV";
                case 5: return "V";
                case 6: return "VI";
                case 7: return "VII";
                case 8: return "VIII";
                case 9: return "IX";
                case 10: return "X";
                case 11: return "XI";
                case 12: return "XII";
                // Any other value, including 0, negatives and 13 or more, is returned as decimal
                // digits, e.g. 13 gives "13".
                default: return num.ToString();
            }
        }
    }
}
