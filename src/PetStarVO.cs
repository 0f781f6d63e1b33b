/*
 * Loads star-table rows from XML and answers lookups by scanning the whole config list, matching
 * StarID against a pet's goods ID. GetJueJi(bool) keeps a static cache of the deployed pet's
 * JueJi, and the cache stays valid until a caller passes refresh as true. GetSkillIdByIdAndTag
 * parses ActivateMagics to find the lowest star that unlocks a given tag.
 */
using AldaRix.Common;
using AldaRix.GameEngine.Logic;
using Mellalia.Xml;
using Server.Data;

/// <summary>
/// 精灵升星表：每行是一只精灵（StarID 为精灵物品 ID）的一个星级。
/// ActivateMagics 为这一星激活的技能 "标签,技能ID|标签,技能ID"，JueJi 为这一星的绝技。
/// </summary>
public class PetStarVO : TableVO
{
    public string ActivateMagics;
    public int StarID;
    public int StarLevel;
    public int petId;
    public int JueJi;

    /// <summary>
    /// 当前出战精灵的绝技（GetJueJi 缓存）
    /// </summary>
    private static int m_CurJueJi = -1;
    /// <summary>
    /// Stays false until the first GetJueJi(bool) call fills the cache and is never set back to
    /// false, so after that only refresh = true recomputes the value.
    /// </summary>
    private static bool m_JueJiReady = false;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseStr("ActivateMagics", ref ActivateMagics);
        xml.ParseInt("StarID", ref StarID);
        xml.ParseInt("StarLevel", ref StarLevel);
        xml.ParseInt("petId", ref petId);
        // JueJi is read with -1 as the fallback argument, which matches the -1 that both GetJueJi
        // overloads use for none.
        JueJi = xml.GetAttributeInt("JueJi", -1);
    }

    /// <summary>
    /// 表里最高的星级
    /// </summary>
    public static int MaxStarLevel
    {
        get
        {
            // Starts at 0, so an empty table reports 0.
            int max = 0;
            ListView<PetStarVO> dataList = ConfigVO<PetStarVO>.Instance.GetDataList();
            for (int i = 0; i < dataList.Count; i++)
            {
                if (dataList[i].StarLevel > max)
                {
                    max = dataList[i].StarLevel;
                }
            }

            return max;
        }
    }

    /// <summary>
    /// 精灵 starID 在星级 level 的一行，没有时为 null
    /// </summary>
    public static PetStarVO GetPetVOByStarIdAndLevel(int starID, int level)
    {
        ListView<PetStarVO> dataList = ConfigVO<PetStarVO>.Instance.GetDataList();
        for (int i = 0; i < dataList.Count; i++)
        {
            // Returns the first matching row in table order, so a later duplicate (StarID,
            // StarLevel) pair is never reached.
            if (dataList[i].StarID == starID && dataList[i].StarLevel == level)
            {
                return dataList[i];
            }
        }

        return null;
    }

    public static PetStarVO GetVOBylevelAndId(int goodsID, int level)
    {
        return GetPetVOByStarIdAndLevel(goodsID, level);
    }

    /// <summary>
    /// 物品 goodsID 对应的精灵 ID（petId 列），没有时为 -1
    /// </summary>
    public static int GetPetIDByGoodID(int goodsID)
    {
        ListView<PetStarVO> dataList = ConfigVO<PetStarVO>.Instance.GetDataList();
        for (int i = 0; i < dataList.Count; i++)
        {
            // Any row of the pet can answer, because the first row with this StarID is returned
            // whatever its star level.
            if (dataList[i].StarID == goodsID)
            {
                return dataList[i].petId;
            }
        }

        return -1;
    }

    /// <summary>
    /// 精灵 goodsID 在星级 level 的绝技，没有时为 -1
    /// </summary>
    public static int GetJueJi(int goodsID, int level)
    {
        PetStarVO vo = GetPetVOByStarIdAndLevel(goodsID, level);
        return vo != null ? vo.JueJi : -1;
    }

    /// <summary>
    /// 出战精灵（BagIndex 为 0）的绝技，没有出战精灵时为 -1。refresh 为 true 时重新计算（换精灵后）
    /// </summary>
    public static int GetJueJi(bool refresh)
    {
        // Recomputes on the first call or when asked to; otherwise it returns the cached value
        // even if the deployed pet has changed since.
        if (refresh || !m_JueJiReady)
        {
            m_CurJueJi = -1;
            if (Global.Data != null && Global.Data.equipPet != null)
            {
                for (int i = 0; i < Global.Data.equipPet.Count; i++)
                {
                    GoodsData goodsData = Global.Data.equipPet[i];
                    // AppendPropLev of the deployed pet is used as the star level for the row
                    // lookup.
                    if (goodsData != null && goodsData.BagIndex == 0)
                    {
                        m_CurJueJi = GetJueJi(goodsData.GoodsID, goodsData.AppendPropLev);
                        break;
                    }
                }
            }

            // Set even when no pet was found, so a -1 result is cached as well.
            m_JueJiReady = true;
        }

        return m_CurJueJi;
    }

    /// <summary>
    /// 精灵 goodsID 的标签 tag 技能第一次在哪一星激活，没有时为 null
    /// </summary>
    public static PetSkillActivate GetSkillIdByIdAndTag(int goodsID, int tag)
    {
        PetStarVO found = null;
        int skillID = 0;
        ListView<PetStarVO> dataList = ConfigVO<PetStarVO>.Instance.GetDataList();
        for (int i = 0; i < dataList.Count; i++)
        {
            PetStarVO vo = dataList[i];
            // Skips rows of other pets and rows whose activation text is empty or "-1".
            if (vo.StarID != goodsID || string.IsNullOrEmpty(vo.ActivateMagics) || vo.ActivateMagics == "-1")
            {
                continue;
            }

            // Once a match exists, only rows with a strictly lower star level are parsed, so the
            // lowest star wins and, among equal stars, the earlier row wins.
            if (found != null && vo.StarLevel >= found.StarLevel)
            {
                continue;
            }

            string[] items = vo.ActivateMagics.Split('|');
            for (int j = 0; j < items.Length; j++)
            {
                // Each item has the form "tag,skillId" and items with fewer than two numbers are
                // ignored; for example "3,1001|5,1002" with tag 5 gives skill 1002 at this row's
                // star.
                int[] values = XElementExtend.SplitToInts(items[j], ',');
                if (values.Length >= 2 && values[0] == tag)
                {
                    found = vo;
                    skillID = values[1];
                    break;
                }
            }
        }

        if (found == null)
        {
            return null;
        }

        PetSkillActivate activate = new PetSkillActivate();
        activate.skillId = skillID;
        activate.star = found.StarLevel;
        return activate;
    }
}
