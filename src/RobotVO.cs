/*
 * Table row with Camp, Occupation, PetMode, Wing, ZuoQiMode and Equip columns. GetDataByID looks
 * up a row in the loaded table. GetEquipData parses the Equip text into pairs of item ID and
 * level.
 */
using System.Collections.Generic;
using Mellalia.Xml;

public class RobotVO : TableVO
{
    public int Camp;
    public int Occupation;
    public int PetMode;
    public int Wing;
    public int ZuoQiMode;
    public string Equip;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseStr("Equip", ref Equip);
        xml.ParseInt("Camp", ref Camp);
        xml.ParseInt("Occupation", ref Occupation);
        xml.ParseInt("PetMode", ref PetMode);
        xml.ParseInt("Wing", ref Wing);
        xml.ParseInt("ZuoQiMode", ref ZuoQiMode);
    }

    public static RobotVO GetDataByID(int id)
    {
        return ConfigVO<RobotVO>.Instance.GetData(id);
    }

    /// <summary>
    /// 机器人穿的装备（Equip 列 "物品ID,强化等级|…"）：物品ID → 强化等级；没有时为 null
    /// </summary>
    public List<KeyValuePair<int, int>> GetEquipData()
    {
        if (string.IsNullOrEmpty(Equip))
        {
            return null;
        }

        List<KeyValuePair<int, int>> list = new List<KeyValuePair<int, int>>();
        string[] items = Equip.Split('|');
        for (int i = 0; i < items.Length; i++)
        {
            int[] values = XElementExtend.SplitToInts(items[i], ',');
            // An empty split result is skipped, and an item without a second number gets level 0:
            // "1001,5|1002" gives (1001, 5) and (1002, 0).
            if (values.Length >= 1)
            {
                list.Add(new KeyValuePair<int, int>(values[0], values.Length >= 2 ? values[1] : 0));
            }
        }

        // The list keeps the order of the Equip text.
        return list;
    }
}
