/*
 * Holds one row of the flower table. It offers a lookup by ID through the config cache and a list
 * of the flowers a given occupation may use.
 */
using AldaRix.Common;
using Mellalia.Xml;

public class XianHuaVO : TableVO
{
    public int Charm;
    public int Goods;
    public string Name;
    public string Stalls;
    public int ZuanShi;
    public int ZuanShiSwitch;
    public int Occupation;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        // This is read as an attribute that defaults to -1, so a row without Occupation is open to
        // every occupation in GetXianHuaListData.
        Occupation = xml.GetAttributeInt("Occupation", -1);
        xml.ParseInt("Charm", ref Charm);
        xml.ParseInt("Goods", ref Goods);
        xml.ParseStr("Name", ref Name);
        xml.ParseStr("Stalls", ref Stalls);
        xml.ParseInt("ZuanShi", ref ZuanShi);
        xml.ParseInt("ZuanShiSwitch", ref ZuanShiSwitch);

        Name = TMLocalization.Get(Name);
    }

    public static XianHuaVO GetXianHuaData(int goodsID)
    {
        return ConfigVO<XianHuaVO>.Instance.GetData(goodsID);
    }

    /// <summary>
    /// 能送给职业 occupation 的鲜花（Occupation 列为 -1 的不限职业），按表里的顺序
    /// </summary>
    public static ListView<XianHuaVO> GetXianHuaListData(int occupation)
    {
        // A new list is built on each call, but the VO objects in it are the cached rows
        // themselves.
        ListView<XianHuaVO> list = new ListView<XianHuaVO>();
        ListView<XianHuaVO> dataList = ConfigVO<XianHuaVO>.Instance.GetDataList();
        for (int i = 0; i < dataList.Count; i++)
        {
            // Any negative value counts as unrestricted, not just -1. For example, occupation 2
            // keeps rows marked -1 or 2 and skips rows marked 1.
            if (dataList[i].Occupation < 0 || dataList[i].Occupation == occupation)
            {
                list.Add(dataList[i]);
            }
        }

        return list;
    }
}
