/*
 * A config row for a store tab. Name is localized after parsing, while Picture and the integer
 * Open are kept as read. GetAllStoreData returns the whole table.
 */
using AldaRix.Common;
using Mellalia.Xml;

public class ZhiGouTabVO : TableVO
{
    public string Name;
    public int Open;
    public string Picture;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseStr("Picture", ref Picture);
        xml.ParseStr("Name", ref Name);
        xml.ParseInt("Open", ref Open);

        Name = TMLocalization.Get(Name);
    }

    /// <summary>
    /// 直购商城的全部页签，按表里的顺序
    /// </summary>
    public static ListView<ZhiGouTabVO> GetAllStoreData()
    {
        return ConfigVO<ZhiGouTabVO>.Instance.GetDataList();
    }
}
