/*
 * Holds the settings for one QiangMai rule, loaded on top of the base TableVO fields. Rows are
 * looked up by ID through the shared config store.
 */
using Mellalia.Xml;

public class QiangMaiVO : TableVO
{
    public QiangMaiVO()
    {
        
    }
    /// <summary>
    /// 消耗道具
    /// </summary>
    public string NeedGoods;
    /// <summary>
    /// 次数
    /// </summary>
    public int Times;
    /// <summary>
    /// 需要等级
    /// </summary>
    public int NeedLv;
    ///<summary>
    ///队伍最大数量 
    ///</summary>
    public int MaxPlayer;
    ///<summary>
    ///多少秒后强迈
    ///</summary>
    public int QiangMaiJianGe;
    /// <summary>
    /// 提示信息
    /// </summary>
    public string Tips;

    public override void CopyFrom(XElement xml)
    {
        // The base parser runs first for the inherited fields, and only then are this class's
        // attributes read.
        base.CopyFrom(xml);
        xml.ParseStr("NeedGoods", ref NeedGoods);
        xml.ParseInt("Times", ref Times);
        xml.ParseInt("NeedLv", ref NeedLv);
        xml.ParseInt("MaxPlayer", ref MaxPlayer);
        xml.ParseInt("QiangMaiJianGe", ref QiangMaiJianGe);

        xml.ParseStr("Tips", ref Tips);
        // Tips keeps the localized text rather than its key.
        Tips = TMLocalization.Get(Tips);
    }

    public static QiangMaiVO GetDataByID(int id)
    {
        // A direct keyed lookup in the shared ConfigVO store, not a scan.
        return ConfigVO<QiangMaiVO>.Instance.GetData(id);
    }
}
