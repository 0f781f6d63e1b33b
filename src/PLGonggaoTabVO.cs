/*
 * Groups announcement tab entries under the Name attribute of each loaded row, in a static
 * dictionary shared by all instances. A lookup by name only sees the rows that have already passed
 * through CopyFrom.
 */
using System.Collections.Generic;
using Mellalia.Xml;
public class PLGonggaoTabVO : TableVO
{
    public PLGonggaoTabVO()
    {

    }

    /// <summary>
    /// Keyed by the Name attribute. The lists only grow, since nothing in this class removes or
    /// clears entries.
    /// </summary>
    private static Dictionary<string, List<PLGonggaoTabItemVO>> dict = new Dictionary<string, List<PLGonggaoTabItemVO>>();
    public override void CopyFrom(XElement xml)
    {
        // ID is not read from the XML; each call adds one to this instance's current ID.
        ID++;
        string Name = string.Empty;
        xml.ParseStr("Name", ref Name);
        // Every child element, whatever its tag, becomes one PLGonggaoTabItemVO appended under
        // Name. A row with no child elements adds no key at all.
        IEnumerator<XElement> enumerator = xml.Elements().GetEnumerator();
        while (enumerator.MoveNext())
        {
            XElement current = enumerator.Current;
            //每条公告
            PLGonggaoTabItemVO data = new PLGonggaoTabItemVO();
            data.CopyFrom(current);
            if (dict.ContainsKey(Name))
            {
                dict[Name].Add(data);
            }
            else
            {
                List<PLGonggaoTabItemVO> list = new List<PLGonggaoTabItemVO>();
                list.Add(data);
                dict.Add(Name, list);
            }
        }

     
    }

    /// <summary>
    /// Returns the shared list itself, so callers see later additions, or null when no row had that
    /// name.
    /// </summary>
    public static List<PLGonggaoTabItemVO> GetGongGaoTabItemVoByPingTai(string PingTai)
    {
        if (dict.ContainsKey(PingTai))
            return dict[PingTai];
        else
        {
            return null;
        }
    }


}
