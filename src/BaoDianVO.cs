/*
 * Config row for a menu entry: name, image, link targets, tab and type, plus level, task, VIP and
 * ZhuanSheng requirements. GetAllData returns the loaded list.
 */
using AldaRix.Common;
using Mellalia.Xml;

public class BaoDianVO : TableVO
{
    public string Image;
    public bool KuaFuIsHide;
    public int Link;
    public string Name;
    public int NeedLevel;
    public int NeedTask;
    public int NeedVIPLevel;
    public int NeedZhuanSheng;
    public int SubLink;
    public string TabType;
    public int Type;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseStr("Image", ref Image);
        // Read as an integer: any nonzero value is true, and a missing attribute is false.
        KuaFuIsHide = xml.GetAttributeInt("KuaFuIsHide", 0) != 0;
        xml.ParseInt("Link", ref Link);
        xml.ParseStr("Name", ref Name);
        xml.ParseInt("NeedLevel", ref NeedLevel);
        xml.ParseInt("NeedTask", ref NeedTask);
        xml.ParseInt("NeedVIPLevel", ref NeedVIPLevel);
        xml.ParseInt("NeedZhuanSheng", ref NeedZhuanSheng);
        xml.ParseInt("SubLink", ref SubLink);
        xml.ParseStr("TabType", ref TabType);
        xml.ParseInt("Type", ref Type);

        // Name is parsed as a localization key and then replaced by its text; Image and TabType
        // stay raw.
        Name = TMLocalization.Get(Name);
    }

    public static ListView<BaoDianVO> GetAllData()
    {
        return ConfigVO<BaoDianVO>.Instance.GetDataList();
    }
}
