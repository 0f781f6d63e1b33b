/*
 * Collects announcement lines per tab. Each loaded row reads its Name attribute and turns every
 * RecruitOld child into a PLGonggaoItemVO, appending it to a static list keyed by that name.
 * GetGongGaoItemVoByPingTai then hands those lists to callers.
 */
using System.Collections.Generic;
using Mellalia.Xml;
using AldaRix.GameEngine.Logic;
public class PLGonggaoVO : TableVO
{
    
    public PLGonggaoVO()
    {
        
    }

    //每个选项卡 Name 字段标识选项卡名
    private static Dictionary<string, List<PLGonggaoItemVO>> dict = new Dictionary<string, List<PLGonggaoItemVO>>();

    public override void CopyFrom(XElement xml)
    {
        xml.ParseInt("ID", ref ID);
        string Name = XmlManager.GetXElementAttributeStr(xml, "Name");
        // Only children tagged RecruitOld are read. Rows that share a Name merge into one list, in
        // load order.
        List<XElement> list = xml.ElementsList("RecruitOld");
        foreach (XElement element in list)
        {
            PLGonggaoItemVO data = new PLGonggaoItemVO();
            data.CopyFrom(element);
            if (dict.ContainsKey(Name))
            {
                dict[Name].Add(data);
            }
            else
            {
                List<PLGonggaoItemVO> listGonggaoVO = new List<PLGonggaoItemVO>();
                listGonggaoVO.Add(data);
                dict.Add(Name, listGonggaoVO);
            }
        }
    }

    /// <summary>
    /// Hands back the stored list rather than a copy, so a caller's changes reach later callers.
    /// Returns null for a name no row used.
    /// </summary>
    public static List<PLGonggaoItemVO> GetGongGaoItemVoByPingTai(string PingTai)
    {
        if (dict.ContainsKey(PingTai))
            return dict[PingTai];
        else
        {
            return null;
        }
    }

}
