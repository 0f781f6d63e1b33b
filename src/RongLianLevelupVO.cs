/*
 * Reads a level table where each row's Item children become RongLianLevelupItemVO entries in list,
 * and each row registers that list in a static map keyed by its own ID. The dict getter touches
 * the ConfigVO instance before returning the map, so the map is filled by the time a caller reads
 * it.
 */
using System.Collections.Generic;
using Mellalia.Xml;

/// <summary>
/// 熔炼升级表：每行一级（ID），子元素 Item 为这一级各属性的熔炼值（RongLianLevelupItemVO）
/// </summary>
public class RongLianLevelupVO : TableVO
{
    public List<RongLianLevelupItemVO> list = new List<RongLianLevelupItemVO>();

    private static Dictionary<int, List<RongLianLevelupItemVO>> m_Dict = new Dictionary<int, List<RongLianLevelupItemVO>>();

    /// <summary>
    /// 等级 → 这一级的各项
    /// </summary>
    public static Dictionary<int, List<RongLianLevelupItemVO>> dict
    {
        get
        {
            // 表在第一次用到时读，读的时候各行把自己放进来
            ConfigVO<RongLianLevelupVO> table = ConfigVO<RongLianLevelupVO>.Instance;
            return m_Dict;
        }
    }

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        List<XElement> listElement = xml.ElementsList("Item");
        for (int i = 0; i < listElement.Count; i++)
        {
            RongLianLevelupItemVO voItem = new RongLianLevelupItemVO();
            voItem.CopyFrom(listElement[i]);
            list.Add(voItem);
        }

        // A later row with the same ID replaces the earlier row's list.
        m_Dict[ID] = list;
    }
}
