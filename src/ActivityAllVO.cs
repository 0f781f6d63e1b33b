/*
 * One row of the activity configuration table. CopyFrom reads each column from an XML element into
 * a public field, then replaces the display texts with their localized strings. The static helpers
 * search the rows held by ConfigVO<ActivityAllVO>, either by group (ActivityTeam) or by map
 * (HuoDongMap). The lookups walk the list in table order, so when several rows share a group or
 * map, the first one wins. They need the table to be loaded through ConfigVO beforehand, and they
 * only read it.
 */
using AldaRix.Common;
using Mellalia.Xml;

public class ActivityAllVO : TableVO
{
    public string ActivityDate;
    public string ActivityIcon;
    public string ActivityLogo;
    public string ActivityName;
    public int ActivityOrder;
    public string ActivityPic;
    public int ActivityTab;
    public int ActivityTeam;
    public int ActivityTime;
    public int ActivityType;
    public string AwardGoods;
    public int BattleTime;
    public int BossId;
    public int ClearTime;
    public int ComZhanLi;
    public string Explain;
    public string HuoDongDes;
    public string HuoDongLevel;
    public int HuoDongMap;
    public string HuoDongName;
    public string HuoDongNum;
    public string HuoDongTime;
    public int MaxLevel;
    public int MeiJu;
    public int MinLevel;
    public string ModelId;
    public string NeedGoods;
    public string NeedLevel;
    public int NeedShenGeLevel;
    public int NeedTask;
    public int NeedVip;
    public int NeedZhanMengLevel;
    public int NeedZhuanZhi;
    public string OpenTime;
    public string PicId;
    public int ReadyTime;
    public string StartTips;
    public int TipsLastTime;
    public int param1;
    public int param2;

    public override void CopyFrom(XElement xml)
    {
        // The base class reads its shared columns before the fields declared here are parsed.
        base.CopyFrom(xml);
        xml.ParseInt("ActivityType", ref ActivityType);
        xml.ParseInt("BattleTime", ref BattleTime);
        xml.ParseStr("AwardGoods", ref AwardGoods);
        xml.ParseStr("ActivityDate", ref ActivityDate);
        xml.ParseStr("ActivityIcon", ref ActivityIcon);
        xml.ParseStr("ActivityLogo", ref ActivityLogo);
        xml.ParseStr("ActivityName", ref ActivityName);
        xml.ParseInt("ActivityOrder", ref ActivityOrder);
        xml.ParseStr("ActivityPic", ref ActivityPic);
        xml.ParseInt("ActivityTab", ref ActivityTab);
        xml.ParseInt("ActivityTeam", ref ActivityTeam);
        xml.ParseInt("ActivityTime", ref ActivityTime);
        xml.ParseInt("BossId", ref BossId);
        xml.ParseInt("ClearTime", ref ClearTime);
        xml.ParseInt("ComZhanLi", ref ComZhanLi);
        xml.ParseStr("Explain", ref Explain);
        xml.ParseStr("HuoDongDes", ref HuoDongDes);
        xml.ParseStr("HuoDongLevel", ref HuoDongLevel);
        xml.ParseInt("HuoDongMap", ref HuoDongMap);
        xml.ParseStr("HuoDongName", ref HuoDongName);
        xml.ParseStr("HuoDongNum", ref HuoDongNum);
        xml.ParseStr("HuoDongTime", ref HuoDongTime);
        xml.ParseInt("MaxLevel", ref MaxLevel);
        xml.ParseInt("MeiJu", ref MeiJu);
        xml.ParseInt("MinLevel", ref MinLevel);
        xml.ParseStr("ModelId", ref ModelId);
        xml.ParseStr("NeedGoods", ref NeedGoods);
        xml.ParseStr("NeedLevel", ref NeedLevel);
        xml.ParseInt("NeedShenGeLevel", ref NeedShenGeLevel);
        xml.ParseInt("NeedTask", ref NeedTask);
        xml.ParseInt("NeedVip", ref NeedVip);
        xml.ParseInt("NeedZhanMengLevel", ref NeedZhanMengLevel);
        xml.ParseInt("NeedZhuanZhi", ref NeedZhuanZhi);
        xml.ParseStr("OpenTime", ref OpenTime);
        xml.ParseStr("PicId", ref PicId);
        xml.ParseInt("ReadyTime", ref ReadyTime);
        xml.ParseStr("StartTips", ref StartTips);
        xml.ParseInt("TipsLastTime", ref TipsLastTime);
        xml.ParseInt("param1", ref param1);
        xml.ParseInt("param2", ref param2);

        // Localization runs after parsing, so these five fields end up holding the text looked up
        // by the key read from the table. Other string columns, such as AwardGoods, HuoDongTime or
        // NeedGoods, stay exactly as read.
        ActivityName = TMLocalization.Get(ActivityName);
        Explain = TMLocalization.Get(Explain);
        HuoDongDes = TMLocalization.Get(HuoDongDes);
        HuoDongName = TMLocalization.Get(HuoDongName);
        StartTips = TMLocalization.Get(StartTips);
    }

    /// <summary>
    /// Enumerates the loaded rows as int-keyed pairs. Callers read each row from Current.Value and
    /// must call MoveNext before the first read.
    /// </summary>
    public static DictionaryView<int, ActivityAllVO>.Enumerator GetEnumrator()
    {
        return ConfigVO<ActivityAllVO>.Instance.GetData().GetEnumerator();
    }

    /// <summary>
    /// 活动分组（ActivityTeam 列）为 teamType 的第一行，没有时为 null
    /// </summary>
    public static ActivityAllVO GetDataByTeamType(int teamType)
    {
        ListView<ActivityAllVO> dataList = ConfigVO<ActivityAllVO>.Instance.GetDataList();
        // Linear scan: the first row in table order whose ActivityTeam matches is returned, so
        // later rows with the same group are never reached through this method.
        for (int i = 0; i < dataList.Count; i++)
        {
            if (dataList[i].ActivityTeam == teamType)
            {
                return dataList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// 活动分组为 teamType 的所有行，按表里的顺序
    /// </summary>
    public static ListView<ActivityAllVO> GetAllDataByTeamType(int teamType)
    {
        // A new list is built on every call, so callers may change it without touching the table.
        // It is empty, never null, when no row matches.
        ListView<ActivityAllVO> list = new ListView<ActivityAllVO>();
        ListView<ActivityAllVO> dataList = ConfigVO<ActivityAllVO>.Instance.GetDataList();
        for (int i = 0; i < dataList.Count; i++)
        {
            if (dataList[i].ActivityTeam == teamType)
            {
                list.Add(dataList[i]);
            }
        }

        return list;
    }

    /// <summary>
    /// 活动地图为 mapCode 的第一行，没有时为 null
    /// </summary>
    public static ActivityAllVO GetDataByHuoDongMap(int mapCode)
    {
        ListView<ActivityAllVO> dataList = ConfigVO<ActivityAllVO>.Instance.GetDataList();
        for (int i = 0; i < dataList.Count; i++)
        {
            // Same first-match scan as the group lookup, keyed on the map column instead. Rows
            // sharing a map code after the first are ignored.
            if (dataList[i].HuoDongMap == mapCode)
            {
                return dataList[i];
            }
        }

        return null;
    }
}
