/*
 * Config row with FlagName and ShengJiZiJin kept as raw strings. GetAllData returns the loaded
 * list, and GetData looks up one row by its key.
 */
using AldaRix.Common;
using Mellalia.Xml;

public class BangHuiShenJiVO : TableVO
{
    public string FlagName;
    public string ShengJiZiJin;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseStr("FlagName", ref FlagName);
        xml.ParseStr("ShengJiZiJin", ref ShengJiZiJin);

    }

    public static ListView<BangHuiShenJiVO> GetAllData()
    {
        return ConfigVO<BangHuiShenJiVO>.Instance.GetDataList();
    }

    /// <summary>
    /// 战盟等级 level 的一行，没有时为 null
    /// </summary>
    public static BangHuiShenJiVO GetData(int level)
    {
        return ConfigVO<BangHuiShenJiVO>.Instance.GetData(level);
    }
}
