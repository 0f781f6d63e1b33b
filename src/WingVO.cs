/*
 * Configuration row for one wing stage: a localized name, the star cap, the gold cost per star and
 * the advancement materials. Name is replaced by its localized text right after parsing.
 */
using Mellalia.Xml;

public class WingVO : TableVO
{
    public string Name;

    /// <summary>
    /// 本阶的星数上限
    /// </summary>
    public int StarNum;

    /// <summary>
    /// 升一星的金币
    /// </summary>
    public int StarJinBi;

    /// <summary>
    /// 进阶的材料 "物品ID,数量" (最高阶为空)
    /// </summary>
    public string JinJieGoods = string.Empty;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseStr("Name", ref Name);
        Name = TMLocalization.Get(Name);
        xml.ParseInt("StarNum", ref StarNum);
        xml.ParseInt("StarJinBi", ref StarJinBi);
        xml.ParseStr("JinJieGoods", ref JinJieGoods);
    }
}
