/*
 * Holds one row per outfit StarID and StarLevel. CopyFrom reads the fields and replaces
 * LiuGuangName and LiuGuangDes with localized text. GetDataListById gathers every row with a given
 * StarID into the shared static List. GetDataListByIdAndStar returns the first row matching both
 * StarID and StarLevel.
 */
using System.Collections.Generic;
using AldaRix.Common;
using AldaRix.GameEngine.Logic;
using Mellalia.Xml;
/// <summary>
/// 时装升星
/// </summary>
public class OutFitStarVO : TableVO
{
    /// <summary>
    /// 时装id
    /// </summary>
    public int StarID;
    /// <summary>
    /// 时装升星等级
    /// </summary>
    public int StarLevel;
    /// <summary>
    /// 升星消耗
    /// </summary>
    public string StarCost;
    /// <summary>
    /// 货币消耗
    /// </summary>
    public int MoneyCost;
    /// <summary>
    /// 属性加成百分比
    /// </summary>
    public float StarParam;
    /// <summary>
    /// 战力加成百分比
    /// </summary>
    public float SzhanliParam;
    /// <summary>
    /// 特殊属性
    /// </summary>
    public string StarProperty;
    /// <summary>
    /// 战力提升
    /// </summary>
    public int ZhanLiUp;

    /// <summary>
    /// 流光属性名称
    /// </summary>
    public string LiuGuangName;
    /// <summary>
    /// 流光属性图标
    /// </summary>
    public string LiuGuangIcon;
    /// <summary>
    /// 法宝额外属性，挂点
    /// </summary>
    public string GuaDian;
    /// <summary>
    /// 流光属性id
    /// </summary>
    public string LiuGuangId;
    /// <summary>
    /// 流光属性描述
    /// </summary>
    public string LiuGuangDes;
    /// <summary>
    /// 星级强化等级上下限
    /// </summary>
    public int OutFitLevelMax;
    /// <summary>
    /// A single shared buffer: each GetDataListById call clears and refills it, so a list returned
    /// earlier changes on the next call. Each CopyFrom also replaces it with a new empty list.
    /// </summary>
    public static ListView<OutFitStarVO> List;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("StarID", ref StarID);
        xml.ParseInt("StarLevel", ref StarLevel);
        xml.ParseStr("StarCost", ref StarCost);
        xml.ParseInt("MoneyCost", ref MoneyCost);
        xml.ParseFloat("StarParam", ref StarParam);
        xml.ParseFloat("SzhanliParam", ref SzhanliParam);
        xml.ParseStr("StarProperty", ref StarProperty);
        xml.ParseInt("ZhanLiUp", ref ZhanLiUp);
        xml.ParseStr("LiuGuangName", ref LiuGuangName);
        xml.ParseStr("LiuGuangIcon", ref LiuGuangIcon);
        xml.ParseStr("GuaDian", ref GuaDian);
        xml.ParseStr("LiuGuangId", ref LiuGuangId);
        xml.ParseStr("LiuGuangDes", ref LiuGuangDes);
        xml.ParseInt("OutFitLevelMax", ref OutFitLevelMax);

        // The parsed attribute values act as localization keys and are overwritten with the
        // localized text.
        LiuGuangName = TMLocalization.Get(LiuGuangName);
        LiuGuangDes = TMLocalization.Get(LiuGuangDes);

        List = new ListView<OutFitStarVO>();
    }

    public static OutFitStarVO GetDataByID(int id)
    {
        return ConfigVO<OutFitStarVO>.Instance.GetData(id);
    }

    public static DictionaryView<int, OutFitStarVO>.Enumerator GetEnumrator()
    {

        return ConfigVO<OutFitStarVO>.Instance.GetData().GetEnumerator();
    }

    public static ListView<OutFitStarVO> GetDataListById(long id)
    {
        // Reuses the static list instead of allocating a new one per call.
        if (List == null)
        {

            List = new ListView<OutFitStarVO>();
        }
        else
        {
            List.Clear();
        }

        var data = ConfigVO<OutFitStarVO>.Instance.GetDataList();
        // Rows keep the order of GetDataList; null entries are skipped and an empty list is
        // returned when no StarID matches.
        for (int i = 0; i < data.Count; i++)
        {
            if (data[i] != null && data[i].StarID == id)
            {
                List.Add(data[i]);
            }
        }
        return List;
    }

    public static OutFitStarVO GetDataListByIdAndStar(long id,int star)
    {
        // The scan stops at the first row in list order that matches both values; null means no
        // such row.
        var data = ConfigVO<OutFitStarVO>.Instance.GetDataList();
        for (int i = 0; i < data.Count; i++)
        {
            if (data[i] != null && data[i].StarID == id && data[i].StarLevel == star)
            {
                return data[i];
            }
        }
        return null;
    }
}
