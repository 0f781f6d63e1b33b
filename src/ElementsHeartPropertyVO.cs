/*
 * Parses one element heart property row from XML and finds a row by goods ID and level.
 */
using AldaRix.Common;
using Mellalia.Xml;

/// <summary>
/// 元素之心属性表：每行是一种元素之心 (GoodsID) 在一个等级 (Level) 的属性和战力, 以及升到下一级要的元素粉末
/// </summary>
public class ElementsHeartPropertyVO : TableVO
{
    public int GoodsID;
    public int Level;
    public string Property;
    public string PropertyID;
    public int ZhanLi;
    /// <summary>
    /// 从这一级升到下一级要的元素粉末
    /// </summary>
    public int NeedPowder;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("GoodsID", ref GoodsID);
        xml.ParseInt("Level", ref Level);
        // Property and PropertyID are kept as raw '|' strings; PropText in ElementHeartLvUpLogic
        // splits them.
        xml.ParseStr("Property", ref Property);
        xml.ParseStr("PropertyID", ref PropertyID);
        xml.ParseInt("ZhanLi", ref ZhanLi);
        xml.ParseInt("NeedPowder", ref NeedPowder);
    }

    /// <summary>
    /// 物品 goodsID 在等级 level 的一行，没有时为 null
    /// </summary>
    public static ElementsHeartPropertyVO GetDataByID(int goodsID, int level)
    {
        // A linear scan over every row returns the first match, so with duplicate GoodsID and
        // Level pairs the earlier row wins; null when nothing matches.
        ListView<ElementsHeartPropertyVO> list = ConfigVO<ElementsHeartPropertyVO>.Instance.GetDataList();
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].GoodsID == goodsID && list[i].Level == level)
            {
                return list[i];
            }
        }
        return null;
    }
}
