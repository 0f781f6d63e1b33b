/*
 * Loads the shield reputation table. Each level row parses its Item children into ShengWangItemVO
 * objects and indexes them by Star in AllItemVO. GetItem finds a row by level and then an item by
 * star. The two static list builders turn that item's Props into parallel lists of display names
 * and formatted values, in the same order. ShengWangItemVO parses Props from a string of pairs
 * split on '|' and ','.
 */
using System.Collections.Generic;
using System.Globalization;
using Mellalia.Xml;

/// <summary>
/// 声望（盾牌）表：每行一阶（ID 为阶数），子元素 Item 为这一阶的各星
/// </summary>
public class ShengWangVO : TableVO
{
    /// <summary>
    /// 星级 → 这一星
    /// </summary>
    public Dictionary<int, ShengWangItemVO> AllItemVO = new Dictionary<int, ShengWangItemVO>();

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        List<XElement> listElement = xml.ElementsList("Item");
        for (int i = 0; i < listElement.Count; i++)
        {
            ShengWangItemVO item = new ShengWangItemVO();
            item.CopyFrom(listElement[i]);
            // A later Item with the same Star replaces the earlier one.
            AllItemVO[item.Star] = item;
        }
    }

    private static ShengWangItemVO GetItem(int level, int star)
    {
        ShengWangVO vo = ConfigVO<ShengWangVO>.Instance.GetData(level);
        ShengWangItemVO item = null;
        if (vo != null)
        {
            // A missing star leaves item null, and both list builders then return null.
            vo.AllItemVO.TryGetValue(star, out item);
        }

        return item;
    }

    /// <summary>
    /// 盾牌 level 阶 star 星的各属性值（与 GetDunPaiPropsNameList 同序），没有这一星时为 null
    /// </summary>
    public static List<string> GetDunPaiPropsStrList(int level, int star)
    {
        ShengWangItemVO item = GetItem(level, star);
        if (item == null)
        {
            return null;
        }

        List<string> list = new List<string>();
        for (int i = 0; i < item.Props.Count; i++)
        {
            RoleTipVO tip = RoleTipVO.GetVoByZiDuan(item.Props[i].Key);
            float value = item.Props[i].Value;
            // Fields whose RoleTipVO Type is 0 show as a percentage, so 0.125 becomes "12.5%". All
            // other fields, including those with no RoleTipVO, are truncated to int, so 12.9 shows
            // as "12".
            list.Add(tip != null && tip.Type == 0 ? (value * 100).ToString("0.##") + "%" : ((int)value).ToString());
        }

        return list;
    }

    /// <summary>
    /// 盾牌 level 阶 star 星的各属性名，没有这一星时为 null
    /// </summary>
    public static List<string> GetDunPaiPropsNameList(int level, int star)
    {
        ShengWangItemVO item = GetItem(level, star);
        if (item == null)
        {
            return null;
        }

        List<string> list = new List<string>();
        for (int i = 0; i < item.Props.Count; i++)
        {
            list.Add(RoleTipVO.GetNameByZiDuan(item.Props[i].Key));
        }

        return list;
    }
}

/// <summary>
/// 声望一阶中的一星：Star、升到这一星要的声望 NeedShengWang、属性 Props（"字段,数值|字段,数值"）
/// </summary>
public class ShengWangItemVO : TableVO
{
    public int Star;
    public int NeedShengWang;
    public List<KeyValuePair<string, float>> Props = new List<KeyValuePair<string, float>>();

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("Star", ref Star);
        xml.ParseInt("NeedShengWang", ref NeedShengWang);
        string props = xml.GetAttributeStr("Props");
        // A missing or empty Props attribute leaves the Props list empty.
        if (string.IsNullOrEmpty(props))
        {
            return;
        }

        string[] items = props.Split('|');
        for (int i = 0; i < items.Length; i++)
        {
            string[] fields = items[i].Split(',');
            float value;
            // Pairs with fewer than two fields or an unparsable number are dropped, and anything
            // after the second field is ignored. Parsing uses the invariant culture, so the
            // decimal separator is always '.'. For example, "Attack, 1.5" gives key Attack and
            // value 1.5.
            if (fields.Length >= 2 && float.TryParse(fields[1].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                Props.Add(new KeyValuePair<string, float>(fields[0].Trim(), value));
            }
        }
    }
}
