/*
 * Holds one tier of gem point bonuses, with its attributes parsed into an ID → value map. The rows
 * also format those attributes as colored lines. A static lookup uses a point total to find a
 * player's current, next and previous tiers.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using AldaRix.Common;
using Mellalia.Xml;

/// <summary>
/// 宝石点数奖励：每行一档，TotalPoint 从小到大；Attribute 为 "属性ID,数值|属性ID,数值"
/// </summary>
public class GemStoneAttributeVO : TableVO
{
    public int TotalPoint;
    public string Title;
    public Dictionary<int, float> Attributes = new Dictionary<int, float>();

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("TotalPoint", ref TotalPoint);
        xml.ParseStr("Title", ref Title);
        Title = TMLocalization.Get(Title);

        string attribute = xml.GetAttributeStr("Attribute");
        if (!string.IsNullOrEmpty(attribute))
        {
            // "3,100|7,0.05" gives {3: 100, 7: 0.05}. Entries with fewer than two fields or
            // unparsable numbers are skipped, and a repeated ID keeps the last value. The
            // invariant culture means the decimal separator is always '.'.
            string[] items = attribute.Split('|');
            for (int i = 0; i < items.Length; i++)
            {
                string[] fields = items[i].Split(',');
                int id;
                float value;
                if (fields.Length >= 2 && int.TryParse(fields[0].Trim(), out id)
                    && float.TryParse(fields[1].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                {
                    Attributes[id] = value;
                }
            }
        }
    }

    public string GetTitle()
    {
        return Title;
    }

    /// <summary>
    /// 各属性一行（"名称 +数值"，比例型按百分比），已激活为绿色，否则为灰色；
    /// 不足 lineNum 行时补空行。lineCount 为属性行数
    /// </summary>
    public string GetAttributeStr(bool isActive, int lineNum, out int lineCount)
    {
        StringBuilder sb = new StringBuilder();
        string color = isActive ? "00ff00" : "8e8e8f";
        lineCount = 0;
        foreach (KeyValuePair<int, float> attribute in Attributes)
        {
            // Integer attributes are truncated toward zero. Others are scaled by 100 and shown
            // with up to two decimals: 0.05 gives "5%" and 0.125 gives "12.5%".
            string value = RoleTipVO.IsInt(attribute.Key) ? ((int)attribute.Value).ToString() : (attribute.Value * 100).ToString("0.##") + "%";
            sb.Append("[" + color + "]" + RoleTipVO.GetNameByID(attribute.Key) + " +" + value + "[-]");
            sb.AppendLine();
            lineCount++;
        }

        // Padding adds blank lines but does not raise lineCount: with 2 attributes and lineNum 4,
        // two blank lines are added and lineCount stays 2.
        for (int i = lineCount; i < lineNum; i++)
        {
            sb.AppendLine();
        }

        return sb.ToString();
    }

    /// <summary>
    /// 按宝石点数 point 找档位：current 为已达到的最高一档（一档都没达到时为第一档），next 为它的下一档；
    /// 返回 current 的上一档。startIndex_valueDic 为 current 的各属性
    /// </summary>
    public static GemStoneAttributeVO GetCurrentGemStoneAttributeVO(int point, out Dictionary<int, float> startIndex_valueDic, out GemStoneAttributeVO current, out GemStoneAttributeVO next)
    {
        startIndex_valueDic = new Dictionary<int, float>();
        current = null;
        next = null;
        ListView<GemStoneAttributeVO> dataList = ConfigVO<GemStoneAttributeVO>.Instance.GetDataList();
        // An empty table returns null and leaves current and next null.
        if (dataList.Count == 0)
        {
            return null;
        }

        int index = 0;
        // The last tier whose TotalPoint is at or below the point total wins. With tiers 0/100/300
        // and 150 points, index is 1: current is the 100 tier, next is the 300 tier, and the 0
        // tier is returned. If the point total is below the first tier, index stays 0.
        for (int i = 0; i < dataList.Count; i++)
        {
            if (point >= dataList[i].TotalPoint)
            {
                index = i;
            }
        }

        current = dataList[index];
        next = index + 1 < dataList.Count ? dataList[index + 1] : null;
        foreach (KeyValuePair<int, float> attribute in current.Attributes)
        {
            startIndex_valueDic[attribute.Key] = attribute.Value;
        }

        return index > 0 ? dataList[index - 1] : null;
    }
}
