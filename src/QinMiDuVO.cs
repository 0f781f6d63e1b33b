/*
 * Holds intimacy thresholds with localized names and maps an intimacy value to the first row whose
 * Value reaches it. LastVO caches the final row.
 */
using AldaRix.Common;
using Mellalia.Xml;

public class QinMiDuVO : TableVO
{
    public QinMiDuVO()
    {
        
    }

    static QinMiDuVO()
    {

    }

	//道具亲密度
	public	int	Value;

	//提示
	public	string	Name;

    private static QinMiDuVO m_LastVO;

    /// <summary>
    /// Caches the last row in enumeration order on first use. It is not recomputed if the config
    /// data is later reloaded.
    /// </summary>
    static public QinMiDuVO LastVO
    {
        get
        {
            if (m_LastVO == null)
            {
                var enumrator = ConfigVO<QinMiDuVO>.Instance.GetData().GetEnumerator();
                while (enumrator.MoveNext())
                {
                    m_LastVO = enumrator.Current.Value;
                };
            };
            return m_LastVO;
        }
    }
    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("Value", ref Value);
        xml.ParseStr("Name", ref Name);
        Name = TMLocalization.Get(Name);
    }

    public static QinMiDuVO GetDataByID(int id)
    {
        return ConfigVO<QinMiDuVO>.Instance.GetData(id);
    }

    /// <summary>
    /// Returns an enumerator over the live shared dictionary, not a copy.
    /// </summary>
    public static DictionaryView<int,QinMiDuVO>.Enumerator GetEnumrator()
    {
        DictionaryView<int,QinMiDuVO> dict =  ConfigVO<QinMiDuVO>.Instance.GetData();
        return dict.GetEnumerator();
    }

    /// <summary>
    /// Returns the first row whose Value is at least qinMiDuValue, which relies on rows being
    /// ordered by rising Value. Past every threshold it returns the last row, and with no rows it
    /// returns null. For example, with thresholds 100 and 300, a value of 250 gives the 300 row,
    /// and so does 500.
    /// </summary>
    public static QinMiDuVO GetDataByQinMiDuValue(int qinMiDuValue)
    {
        var etor = ConfigVO<QinMiDuVO>.Instance.GetData().GetEnumerator();
        QinMiDuVO qinmiVO = null;
        while (etor.MoveNext())
        {
            qinmiVO = etor.Current.Value;
            if (qinMiDuValue <= etor.Current.Value.Value)
            {
                return etor.Current.Value;
            }
        }

        etor.Dispose();
        return qinmiVO;
    }
}
