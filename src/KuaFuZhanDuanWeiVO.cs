/*
 * Config rows holding only an icon name. GetAllData returns the whole loaded list from the shared
 * ConfigVO instance.
 */
using AldaRix.Common;
using Mellalia.Xml;

public class KuaFuZhanDuanWeiVO : TableVO
{
    public string Icon;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseStr("Icon", ref Icon);
    }

    public static ListView<KuaFuZhanDuanWeiVO> GetAllData()
    {
        return ConfigVO<KuaFuZhanDuanWeiVO>.Instance.GetDataList();
    }
}
