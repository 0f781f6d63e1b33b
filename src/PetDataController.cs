/*
 * Static cache of the player's pet state, shared by the pet windows. Incoming pet data is merged
 * into Global.Data.allPet by DbID. Removing a pet takes it out of allPet, equipPet and the new-pet
 * marks together. The collection set is read lazily from role data the first time it is used.
 * Group bonuses count a pet as collected when it is either in the collection or currently owned,
 * while fragment counts, upgrade checks and property values are computed on demand from config
 * tables and the role's goods.
 */
using System.Collections.Generic;
using AldaRix.Common;
using AldaRix.GameEngine.Logic;
using Server.Data;
using UnityEngine;

/// <summary>
/// 精灵 (宠物) 数据: 拥有的 (Global.Data.allPet) 与上阵的 (Global.Data.equipPet) 精灵, 新得到的精灵标记,
/// 图鉴, 羁绊, 精灵碎片, 资质显示, 升级升星的红点和属性计算
/// </summary>
public class PetDataController
{
    /// <summary>
    /// 精灵碎片的物品类别; 碎片的 ToTypeProperty 为 "精灵ID,合成需要的数量" (通用碎片的精灵ID为 0)
    /// </summary>
    private const int PET_SUIPIAN_CATEGORY = 34;

    /// <summary>
    /// 橙色 (最高) 资质
    /// </summary>
    private const int ORANGE_QUALITY = 4;

    /// <summary>
    /// 资质的颜色 (按资质从低到高)
    /// </summary>
    private static readonly string[] ZIZHI_COLORS = new string[] { "ffffff", "7ae47a", "52c5e1", "d169ff", "ff9b2f" };

    /// <summary>
    /// 新得到、还没看过的精灵 (DbID)
    /// </summary>
    private static List<long> m_NewPetList = new List<long>();

    /// <summary>
    /// 图鉴里已收集的精灵 (精灵ID)
    /// </summary>
    private static HashSet<int> m_TuJian = new HashSet<int>();

    /// <summary>
    /// 图鉴已从角色数据读过; 清空后 (重新进入游戏) 第一次用到时再读
    /// </summary>
    private static bool m_TuJianRead = false;

    /// <summary>
    /// Every read goes through this property, so the saved collection is loaded before the set is
    /// queried or extended. SetTuJian marks the set as read only when role data exists, so without
    /// role data each access retries the load.
    /// </summary>
    private static HashSet<int> TuJian
    {
        get
        {
            if (!m_TuJianRead)
            {
                SetTuJian();
            }
            return m_TuJian;
        }
    }

    /// <summary>
    /// 本次登录得到的橙色精灵 (DbID)
    /// </summary>
    private static List<long> m_OrangePets = new List<long>();

    /// <summary>
    /// 已激活的精灵组合 (PetGroupPropertyVO 的 ID)
    /// </summary>
    public static List<int> ActivatedGroups = new List<int>();

    #region 查找

    public static GoodsData GetPetDataByListAndDBID(List<GoodsData> list, long dbID)
    {
        if (list == null)
        {
            return null;
        }
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] != null && list[i].Id == dbID)
            {
                return list[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 列表中精灵 petID (PetStarVO.petId) 的一只, 没有时为 null
    /// </summary>
    public static GoodsData GetPetDataByListAndID(List<GoodsData> list, int petID)
    {
        if (list == null)
        {
            return null;
        }
        for (int i = 0; i < list.Count; i++)
        {
            // Compares the pet id derived from each entry's GoodsID, so any copy of the same pet
            // matches and the first one in list order is returned.
            if (list[i] != null && PetStarVO.GetPetIDByGoodID(list[i].GoodsID) == petID)
            {
                return list[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 已拥有精灵 petID
    /// </summary>
    public static bool IsAvivate(List<GoodsData> list, int petID)
    {
        return GetPetDataByListAndID(list, petID) != null;
    }

    /// <summary>
    /// 上阵的精灵中 DbID 或精灵ID 为 id 的一只, 没有上阵时为 null
    /// </summary>
    public static GoodsData IsEquipPet(long id)
    {
        List<GoodsData> list = Global.Data.equipPet;
        if (list == null)
        {
            return null;
        }
        for (int i = 0; i < list.Count; i++)
        {
            // The same value is tested both as a DbID and as a pet id, so the first entry that
            // matches either one is returned.
            if (list[i] != null && (list[i].Id == id || PetStarVO.GetPetIDByGoodID(list[i].GoodsID) == id))
            {
                return list[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 助战 (出战) 的精灵
    /// </summary>
    public static bool IsZhuZhanPet(long dbID)
    {
        return Global.Data.roleData != null && Global.Data.roleData.PetDbID == dbID;
    }

    #endregion

    #region 得到和失去

    /// <summary>
    /// 得到了精灵 goodsID: 收入图鉴
    /// </summary>
    public static void OnGetPet(int goodsID)
    {
        int petID = PetStarVO.GetPetIDByGoodID(goodsID);
        // Goods whose pet id is negative are not added. Reading through TuJian loads the saved
        // list first, so this id is added on top of it.
        if (petID >= 0)
        {
            TuJian.Add(petID);
        }
    }

    /// <summary>
    /// 精灵数据到达: 放入拥有的精灵; isNew 时标记为新精灵
    /// </summary>
    public static void HandlerPet(GoodsData pet, bool isNew = false)
    {
        if (pet == null)
        {
            return;
        }
        // An entry with the same DbID is replaced instead of appended, so repeated updates for one
        // pet keep allPet free of duplicates.
        AddToAllPet(pet);
        if (isNew && !m_NewPetList.Contains(pet.Id))
        {
            m_NewPetList.Add(pet.Id);
        }
        // Orange tracking does not depend on isNew: any arriving pet of quality 4 or higher is
        // recorded once per DbID.
        if (pet.Quality >= ORANGE_QUALITY && !m_OrangePets.Contains(pet.Id))
        {
            m_OrangePets.Add(pet.Id);
        }
    }

    /// <summary>
    /// 背包里进了精灵: 放入拥有的精灵并标记为新精灵
    /// </summary>
    public static void AutoEquipPet(GoodsData pet)
    {
        HandlerPet(pet, true);
    }

    /// <summary>
    /// Requires Global.Data.allPet to exist. Example: a pet with Id 9 already at index 2 is
    /// overwritten in place, while Id 10, which is absent, is appended at the end.
    /// </summary>
    private static void AddToAllPet(GoodsData pet)
    {
        for (int i = 0; i < Global.Data.allPet.Count; i++)
        {
            if (Global.Data.allPet[i].Id == pet.Id)
            {
                Global.Data.allPet[i] = pet;
                return;
            }
        }
        Global.Data.allPet.Add(pet);
    }

    public static List<long> GetNewGetPetList()
    {
        return m_NewPetList;
    }

    public static void RemoveNewPet(long dbID)
    {
        m_NewPetList.Remove(dbID);
    }

    /// <summary>
    /// 精灵没有了 (放生、分解)
    /// </summary>
    public static void RemovePet(GoodsData pet)
    {
        if (pet == null)
        {
            return;
        }
        // The pet is removed from the owned list, then the equipped list, then the new mark, so it
        // leaves every list this class keeps.
        RemoveByID(Global.Data.allPet, pet.Id);
        RemoveEquipPet(pet);
        m_NewPetList.Remove(pet.Id);
    }

    /// <summary>
    /// 精灵下阵
    /// </summary>
    public static void RemoveEquipPet(GoodsData pet)
    {
        if (pet != null)
        {
            RemoveByID(Global.Data.equipPet, pet.Id);
        }
    }

    /// <summary>
    /// 背包里删除了物品: 是精灵时也从精灵列表删除
    /// </summary>
    public static void RemoveSpecialPet(GoodsData goods)
    {
        // Only goods whose GoodsID maps to a pet id of 0 or more are treated as pets.
        if (goods != null && PetStarVO.GetPetIDByGoodID(goods.GoodsID) >= 0)
        {
            RemovePet(goods);
        }
    }

    private static void RemoveByID(List<GoodsData> list, long dbID)
    {
        if (list == null)
        {
            return;
        }
        // Walks backwards so that RemoveAt does not shift entries not yet visited. Every entry
        // with the DbID is removed, not just the first.
        for (int i = list.Count - 1; i >= 0; i--)
        {
            if (list[i] != null && list[i].Id == dbID)
            {
                list.RemoveAt(i);
            }
        }
    }

    public static void ClearOrangePet()
    {
        m_OrangePets.Clear();
        m_NewPetList.Clear();
    }

    #endregion

    #region 图鉴与羁绊

    /// <summary>
    /// 读角色的图鉴 (FairyQualityTuJian "精灵ID,精灵ID,…")
    /// </summary>
    public static void SetTuJian()
    {
        m_TuJian.Clear();
        // The set is marked read only when role data exists, so a call made before role data
        // arrives leaves the lazy load pending.
        m_TuJianRead = Global.Data.roleData != null;
        string tuJian = Global.Data.roleData != null ? Global.Data.roleData.FairyQualityTuJian : null;
        if (string.IsNullOrEmpty(tuJian))
        {
            return;
        }
        // Both ',' and '|' separate ids, and entries that do not convert to a positive id are
        // dropped; e.g. "3|7,0" gives 3 and 7.
        string[] ids = tuJian.Split(',', '|');
        for (int i = 0; i < ids.Length; i++)
        {
            int id = Global.SafeConvertToInt32(ids[i]);
            if (id > 0)
            {
                m_TuJian.Add(id);
            }
        }
    }

    /// <summary>
    /// 图鉴里已收集了精灵 petID
    /// </summary>
    public static bool IsInTuJian(int petID)
    {
        return TuJian.Contains(petID);
    }

    public static void ClearTuJian()
    {
        m_TuJian.Clear();
        // Resetting the flag makes the next TuJian read reload from role data, and the activated
        // group ids are dropped along with it.
        m_TuJianRead = false;
        ActivatedGroups.Clear();
    }

    /// <summary>
    /// 重新计算激活的精灵组合: 组合需要的精灵都收集到了
    /// </summary>
    public static void ActivatePetGroup()
    {
        // Rebuilt from scratch on every call from the full group table. The -1 excuses no pet,
        // since parsed ids are always positive.
        ActivatedGroups.Clear();
        ListView<PetGroupPropertyVO> groups = ConfigVO<PetGroupPropertyVO>.Instance.GetDataList();
        for (int i = 0; i < groups.Count; i++)
        {
            if (IsGroupComplete(groups[i], -1))
            {
                ActivatedGroups.Add(groups[i].ID);
            }
        }
    }

    /// <summary>
    /// 精灵 petID 所在的组合里其它精灵都收集过
    /// </summary>
    public static bool IsExistsJiBan(int petID)
    {
        ListView<PetGroupPropertyVO> groups = ConfigVO<PetGroupPropertyVO>.Instance.GetDataList();
        for (int i = 0; i < groups.Count; i++)
        {
            // Example: a group needing "5,7" makes IsExistsJiBan(5) true once pet 7 is collected
            // or owned, whether or not pet 5 itself is.
            List<int> need = ParseIDs(groups[i].NeedPetID);
            if (need.Contains(petID) && IsGroupComplete(groups[i], petID))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 组合的精灵 (除 exceptPetID 外) 都已收集
    /// </summary>
    private static bool IsGroupComplete(PetGroupPropertyVO group, int exceptPetID)
    {
        List<int> need = ParseIDs(group.NeedPetID);
        if (need.Count <= 0)
        {
            return false;
        }
        for (int i = 0; i < need.Count; i++)
        {
            // A needed pet counts if it is in the collection or present in allPet.
            if (need[i] != exceptPetID && !TuJian.Contains(need[i]) && !IsAvivate(Global.Data.allPet, need[i]))
            {
                return false;
            }
        }
        return true;
    }

    private static List<int> ParseIDs(string ids)
    {
        List<int> list = new List<int>();
        if (string.IsNullOrEmpty(ids))
        {
            return list;
        }
        string[] fields = ids.Split(',', '|');
        for (int i = 0; i < fields.Length; i++)
        {
            int id = Global.SafeConvertToInt32(fields[i]);
            if (id > 0)
            {
                list.Add(id);
            }
        }
        return list;
    }

    #endregion

    #region 碎片

    /// <summary>
    /// 物品是精灵碎片
    /// </summary>
    public static bool IsPetSuiPian(int goodsID)
    {
        GoodVO vo = ConfigVO<GoodVO>.Instance.GetData(goodsID);
        return vo != null && vo.Categoriy == PET_SUIPIAN_CATEGORY;
    }

    /// <summary>
    /// 物品是通用精灵碎片 (不属于某一只精灵)
    /// </summary>
    public static bool IsCommonSuiPian(int goodsID)
    {
        int petID;
        int need;
        // Relies on ParseSuiPian leaving petID at -1 when the item cannot be parsed, so an
        // unparsed item never matches the common id 0.
        return IsPetSuiPian(goodsID) && ParseSuiPian(goodsID, out petID, out need) && petID == 0;
    }

    private static bool ParseSuiPian(int goodsID, out int petID, out int need)
    {
        petID = -1;
        need = 0;
        GoodVO vo = ConfigVO<GoodVO>.Instance.GetData(goodsID);
        if (vo == null || string.IsNullOrEmpty(vo.ToTypeProperty))
        {
            return false;
        }
        // Only the first two comma fields are read; e.g. "12,30" yields pet 12 needing 30 pieces.
        string[] fields = vo.ToTypeProperty.Split(',');
        if (fields.Length < 2)
        {
            return false;
        }
        petID = Global.SafeConvertToInt32(fields[0]);
        need = Global.SafeConvertToInt32(fields[1]);
        return true;
    }

    /// <summary>
    /// 精灵 petID 的碎片: 拥有的数量, 每个碎片物品的份数 (1), 合成需要的数量
    /// </summary>
    public static void GetPetSuiPian(int petID, out int suiPian, out int suiPianPer, out int suiPianMax)
    {
        suiPian = 0;
        suiPianPer = 1;
        suiPianMax = 0;
        List<GoodsData> goodsList = Global.Data.roleData != null ? Global.Data.roleData.GoodsDataList : null;
        if (goodsList == null)
        {
            return;
        }
        for (int i = 0; i < goodsList.Count; i++)
        {
            int id;
            int need;
            if (IsPetSuiPian(goodsList[i].GoodsID) && ParseSuiPian(goodsList[i].GoodsID, out id, out need) && id == petID)
            {
                // Counts add up across every stack of this pet's fragments, while the required
                // amount comes from the last matching stack. Example: stacks of 3 and 5 configured
                // as "12,20" give suiPian 8 and suiPianMax 20.
                suiPian += goodsList[i].GCount;
                suiPianMax = need;
            }
        }
    }

    #endregion

    #region 资质与成长

    /// <summary>
    /// 资质图标的名字
    /// </summary>
    public static string GetPetZiZhi(GoodsData pet)
    {
        // Quality is clamped to 0 through 4 before formatting, so quality 7 gives "ZiZhi_4" and a
        // null pet gives "ZiZhi_0".
        return string.Format("ZiZhi_{0}", pet != null ? Mathf.Clamp(pet.Quality, 0, ZIZHI_COLORS.Length - 1) : 0);
    }

    /// <summary>
    /// 资质的文字 (带颜色)
    /// </summary>
    public static string GetPetZiZhiText(GoodsData pet)
    {
        int quality = pet != null ? Mathf.Clamp(pet.Quality, 0, ZIZHI_COLORS.Length - 1) : 0;
        // The number shown is one higher than the stored quality and is wrapped in the colour tag;
        // e.g. quality 2 gives "[52c5e1]3[-]".
        return string.Format("[{0}]{1}[-]", ZIZHI_COLORS[quality], quality + 1);
    }

    /// <summary>
    /// 资质标签按资质着色
    /// </summary>
    public static void SetZiZhiLabColor(UILabel label, int zizhi)
    {
        if (label == null)
        {
            return;
        }
        // The colour string is parsed as base-16 into a uint, and grades out of range clamp to the
        // first or last entry.
        label.color = DalbeNo.HexToColorEx(System.Convert.ToUInt32(ZIZHI_COLORS[Mathf.Clamp(zizhi, 0, ZIZHI_COLORS.Length - 1)], 16));
    }

    /// <summary>
    /// 还能升级: 等级没到上限且有灵晶
    /// </summary>
    public static bool CanLevelUp(GoodsData pet)
    {
        if (pet == null || Global.Data.roleData == null)
        {
            return false;
        }
        // Any positive amount of the currency counts; the cost of the next level is not checked
        // here.
        return pet.Forge_level < PetLevelUpVO.GetMaxLevel(pet.GoodsID) && Global.Data.roleData.FairyLingJingMoney > 0;
    }

    /// <summary>
    /// 还能升星: 星级没到上限且碎片够了
    /// </summary>
    public static bool CanStarUp(GoodsData pet)
    {
        if (pet == null || pet.Forge_Star >= PetStarVO.MaxStarLevel)
        {
            return false;
        }
        int suiPian;
        int per;
        int max;
        GetPetSuiPian(PetStarVO.GetPetIDByGoodID(pet.GoodsID), out suiPian, out per, out max);
        // A requirement of zero, which results when no matching fragment stack is held, always
        // blocks star-up.
        return max > 0 && suiPian >= max;
    }

    /// <summary>
    /// 精灵的一项属性: 物品属性 propIndex 随等级和星级成长 (每级 1%, 每星 10%);
    /// percentIndex 为精灵基础属性 (PetVO.BasecProperty) 的下标, isMin 取最小 / 最大值中的一个
    /// </summary>
    public static float CalcuateCurrentPropertyNew(GoodsData pet, PetStarVO starVO, PetVO petVO, PetTuPoVO tuPoVO, PetLevelUpVO levelVO, int propIndex, int percentIndex = -1, bool isMin = true)
    {
        if (pet == null)
        {
            return 0f;
        }
        // The base value is the item's EquipProps entry at propIndex, or 0 when the index is out
        // of range or the item has no config.
        GoodVO vo = ConfigVO<GoodVO>.Instance.GetData(pet.GoodsID);
        float baseValue = 0f;
        if (vo != null && vo.EquipProps != null && propIndex >= 0 && propIndex < vo.EquipProps.Length)
        {
            baseValue = (float)vo.EquipProps[propIndex];
        }
        if (tuPoVO != null)
        {
            baseValue += isMin ? tuPoVO.minAttack : tuPoVO.maxAttack;
        }
        // When starVO is given, its level replaces the pet's own star, so a star level other than
        // the current one can be evaluated.
        int star = starVO != null ? starVO.StarLevel : pet.Forge_Star;
        // Example: a base of 100 at level 10 and star 2 gives 100 * (1 + 0.10 + 0.2) = 130.
        return baseValue * (1f + pet.Forge_level * 0.01f + star * 0.1f);
    }

    #endregion
}
