/*
 * Describes one row of a buff table loaded from XML. Its display text is localized and its
 * Property string is split into a name-to-value dictionary. GetCountByType gathers all rows of one
 * Type.
 */
using System;
using System.Collections.Generic;

using AldaRix.Common;

using Mellalia.Xml;


public class CQQiangHuaBuffVO : TableVO
{
    public int Value_1;

    public int Value_2;

    public string Show_Value = string.Empty;

    public string Property;  //属性

    public int Type;  //类型

    public int ZhanLi;  

    public override void CopyFrom(XElement xml)
    {
        xml.ParseInt("ID", ref ID);
        xml.ParseInt("Value_1", ref Value_1);
        xml.ParseInt("Value_2", ref Value_2);
        xml.ParseStr("Show_Value", ref Show_Value);
        Show_Value = TMLocalization.Get(Show_Value);
        xml.ParseStr("Property", ref Property);
        xml.ParseInt("Type", ref Type);
        xml.ParseInt("ZhanLi", ref ZhanLi);
        // propertyDir stays null when Property is missing or empty.
        if (!string.IsNullOrEmpty(Property))
        {
            propertyDir = UIHelper.GetSplitDicStr(Property, '|', ',');
        }
         
    }

    public Dictionary<string, float> propertyDir; 

    /// <summary>
    /// Returns null rather than an empty list when the table is empty or no row has the given Type,
    /// so callers must check for null.
    /// </summary>
    public static ListView<CQQiangHuaBuffVO> GetCountByType(int type)
    {
        ListView<CQQiangHuaBuffVO> ret = null;
        ListView<CQQiangHuaBuffVO> dataList = ConfigVO<CQQiangHuaBuffVO>.Instance.GetDataList();
        if (dataList != null && dataList.Count > 0)
        {
            for (int i = 0; i < dataList.Count; i++)
            {
                if (dataList[i].Type == type)
                {
                    if (ret == null)
                    {
                        ret = new ListView<CQQiangHuaBuffVO>();
                    }
                    ret.Add(dataList[i]);
                }
            }
        }

        return ret;
    }


}
