/*
 * Config row for one dungeon, filled from the XML attributes of the same names. CopyName and
 * Describe are read as localization keys and replaced by their localized text during loading. Rows
 * are found by ID through ConfigVO, or by scanning for the first row with a given TimesID.
 */
using AldaRix.Common;
using Mellalia.Xml;

public class FuBenVO : TableVO
{
    public string CopyName;
    public string Describe;
    public int DifficultyType;
    public int DownCopyID;
    public int EnterNumber;
    public int FinishNumber;
    public int FuBenLevel;
    public int FuBenUse;
    public int MapCode;
    public int MaxLevel;
    public int MinLevel;
    public string Preview2;
    public string RewardGoods;
    public int TabID;
    public int TaskID;
    public int TimesID;
    public int UpCopyID;
    public int ZhanLi;
    public int FinishCG;
    public int MaxTime;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("FinishCG", ref FinishCG);
        xml.ParseInt("MaxTime", ref MaxTime);
        xml.ParseInt("ZhanLi", ref ZhanLi);
        xml.ParseInt("FuBenLevel", ref FuBenLevel);
        xml.ParseStr("CopyName", ref CopyName);
        xml.ParseStr("Describe", ref Describe);
        xml.ParseInt("DifficultyType", ref DifficultyType);
        xml.ParseInt("DownCopyID", ref DownCopyID);
        xml.ParseInt("EnterNumber", ref EnterNumber);
        xml.ParseInt("FinishNumber", ref FinishNumber);
        xml.ParseInt("FuBenUse", ref FuBenUse);
        xml.ParseInt("MapCode", ref MapCode);
        xml.ParseInt("MaxLevel", ref MaxLevel);
        xml.ParseInt("MinLevel", ref MinLevel);
        xml.ParseStr("Preview2", ref Preview2);
        xml.ParseStr("RewardGoods", ref RewardGoods);
        xml.ParseInt("TabID", ref TabID);
        xml.ParseInt("TaskID", ref TaskID);
        xml.ParseInt("TimesID", ref TimesID);
        xml.ParseInt("UpCopyID", ref UpCopyID);

        // These fields hold display text rather than keys once this step runs.
        CopyName = TMLocalization.Get(CopyName);
        Describe = TMLocalization.Get(Describe);
    }

    public static FuBenVO GetFuBenVOById(int id)
    {
        // Looks the row up by ID in the ConfigVO table instead of scanning it.
        return ConfigVO<FuBenVO>.Instance.GetData(id);
    }

    /// <summary>
    /// 共用进入次数 TimesID 的第一个副本，没有时为 null
    /// </summary>
    public static FuBenVO GetFubenVOByTimeID(int timesID)
    {
        // Several dungeons can share one TimesID, and the first in table order is returned. For
        // example, rows 10 and 11 that both have TimesID 3 give row 10.
        ListView<FuBenVO> dataList = ConfigVO<FuBenVO>.Instance.GetDataList();
        for (int i = 0; i < dataList.Count; i++)
        {
            if (dataList[i].TimesID == timesID)
            {
                return dataList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// 每天最多进入次数（EnterNumber 列）；dayMaxCount 同为这个值
    /// </summary>
    public int GetFuBenMaxNumOfDay(out int dayMaxCount)
    {
        // Both the out value and the result are EnterNumber, so EnterNumber 3 gives 3 and 3. No
        // count of entries already used is subtracted.
        dayMaxCount = EnterNumber;
        return EnterNumber;
    }
}
