/*
 * Loads one row of the ornament advancement table from XML and offers lookups over all loaded
 * rows. CopyFrom runs the base parse first, then fills the cost and stat fields and builds
 * JinJiePropertyDic from the JinJieProperty text through ShiPinManager.ParseProperty. GetDataByID
 * and GetDataListByJinJieID scan the whole row list from ConfigVO on every call, so their cost
 * grows with the table size.
 */
using System.Collections.Generic;
using AldaRix.Common;
using Mellalia.Xml;

/// <summary>
/// 饰品进阶表：每行是进阶组 JinJieID 的第 JieShu 阶；JinJieProperty 为 "字段,数值|字段,数值"
/// </summary>
public class ShiPinJinJieVO : TableVO
{
    public int JinJieID;
    public float Grow;
    public int JieShu;
    public string JinJieProperty;
    public Dictionary<string, float> JinJiePropertyDic;
    public int JinJieZhanLi;
    public int MoneyCost;
    public Dictionary<int, int> CostGoods;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        // CostGoods is rebuilt on every CopyFrom, so it is empty rather than null when the column
        // is missing or blank.
        CostGoods = new Dictionary<int, int>();
        string costGoods = xml.GetAttributeStr("CostGoods");
        if (!string.IsNullOrEmpty(costGoods))
        {
            // The column format is "goodsID,count|goodsID,count", so "1001,5|1002,2" gives
            // {1001:5, 1002:2}. Items with fewer than two numbers are skipped, and a repeated
            // goods id keeps the last count.
            string[] items = costGoods.Split('|');
            for (int i = 0; i < items.Length; i++)
            {
                int[] values = XElementExtend.SplitToInts(items[i], ',');
                if (values.Length >= 2)
                {
                    CostGoods[values[0]] = values[1];
                }
            }
        }
        xml.ParseInt("MoneyCost", ref MoneyCost);
        xml.ParseInt("JinJieID", ref JinJieID);
        xml.ParseFloat("Grow", ref Grow);
        xml.ParseInt("JieShu", ref JieShu);
        xml.ParseStr("JinJieProperty", ref JinJieProperty);
        xml.ParseInt("JinJieZhanLi", ref JinJieZhanLi);
        // This runs after ParseStr, so the dictionary is built from this row's own JinJieProperty
        // text.
        JinJiePropertyDic = ShiPinManager.ParseProperty(JinJieProperty);
    }

    /// <summary>
    /// 进阶组 jinJieID 的第 jieShu 阶，没有时为 null
    /// </summary>
    public static ShiPinJinJieVO GetDataByID(int jinJieID, int jieShu)
    {
        ListView<ShiPinJinJieVO> dataList = ConfigVO<ShiPinJinJieVO>.Instance.GetDataList();
        for (int i = 0; i < dataList.Count; i++)
        {
            // The first row that matches both group and step wins, and a later duplicate row is
            // never returned.
            if (dataList[i].JinJieID == jinJieID && dataList[i].JieShu == jieShu)
            {
                return dataList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// 进阶组 jinJieID 的各阶，按表里的顺序
    /// </summary>
    public static ListView<ShiPinJinJieVO> GetDataListByJinJieID(int jinJieID)
    {
        ListView<ShiPinJinJieVO> list = new ListView<ShiPinJinJieVO>();
        ListView<ShiPinJinJieVO> dataList = ConfigVO<ShiPinJinJieVO>.Instance.GetDataList();
        for (int i = 0; i < dataList.Count; i++)
        {
            if (dataList[i].JinJieID == jinJieID)
            {
                list.Add(dataList[i]);
            }
        }

        return list;
    }
}
