/*
 * Describes one row of the personal boss table, which links a dungeon to a boss and a difficulty.
 * The name and difficulty text are stored after localization. The static helpers find a dungeon's
 * row and gather all difficulty rows that share the same boss.
 */
using AldaRix.Common;
using Mellalia.Xml;

public class GeRenBossVO : TableVO
{
    public string DifficultyTypeText;
    public int FuBenID;
    public int DifficultyType;
    public int BossID;
    public string BossName;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("BossID", ref BossID);
        xml.ParseInt("DifficultyType", ref DifficultyType);
        xml.ParseStr("DifficultyTypeText", ref DifficultyTypeText);
        // The text fields hold the localized text, not the keys read from XML.
        DifficultyTypeText = TMLocalization.Get(DifficultyTypeText);
        xml.ParseInt("FuBenID", ref FuBenID);
        xml.ParseStr("BossName", ref BossName);
        BossName = TMLocalization.Get(BossName);
    }

    /// <summary>
    /// 副本 fuBenID 对应的个人 BOSS 行，没有时为 null
    /// </summary>
    public static GeRenBossVO GetBossData(int fuBenID)
    {
        ListView<GeRenBossVO> dataList = ConfigVO<GeRenBossVO>.Instance.GetDataList();
        for (int i = 0; i < dataList.Count; i++)
        {
            // If several rows share a FuBenID, the first one in table order is returned.
            if (dataList[i].FuBenID == fuBenID)
            {
                return dataList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// 与副本 fuBenID 同一个 BOSS（BossID 列）的各难度：难度 → 行
    /// </summary>
    public static DictionaryView<int, GeRenBossVO> GetBossDifficultyCopy(int fuBenID)
    {
        DictionaryView<int, GeRenBossVO> dict = new DictionaryView<int, GeRenBossVO>();
        GeRenBossVO boss = GetBossData(fuBenID);
        if (boss == null)
        {
            // An unknown dungeon gives an empty dictionary, never null.
            return dict;
        }

        ListView<GeRenBossVO> dataList = ConfigVO<GeRenBossVO>.Instance.GetDataList();
        for (int i = 0; i < dataList.Count; i++)
        {
            if (dataList[i].BossID == boss.BossID)
            {
                // Rows are keyed by difficulty, and a later row with the same BossID and
                // difficulty overwrites an earlier one. If dungeon 101's row has BossID 5, rows
                // (5, 1) and (5, 2) give {1: row, 2: row}.
                dict[dataList[i].DifficultyType] = dataList[i];
            }
        }

        return dict;
    }
}
