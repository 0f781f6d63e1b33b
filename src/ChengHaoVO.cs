/*
 * Describes one title row from XML and offers static lookups over the loaded title table. Each row
 * links to goods in two ways: itemInfo starts with an item ID that is used to look up or count the
 * player's goods, and title is used as a GoodVO ID for the icon and the stat list. The static
 * finders scan the table in enumeration order and return null or -1 when nothing matches.
 * GetChengHaoXMLDataByTabId trims a caller's dictionary down to one UI tab.
 */
using System;
using System.Collections.Generic;

using Mellalia.Xml;

using AldaRix.Common;
using Server.Data;
using AldaRix.GameEngine.Logic;

/// <summary>
/// Also serves as a comparer that orders titles by ascending ID.
/// </summary>
public class ChengHaoVO : TableVO, IComparer<ChengHaoVO>
{
	public int tab;
	
	public string itemInfo;
	
	public int title;
	
	public string text;

    public int type;

    public int time;

    public int notice;

    public int sort;

    public int multiple;

    public string Name;

    /// <summary>
    /// 是否是腾讯独占的称号，0表示不是，1表示是
    /// </summary>
    public int IsTencent = 0;

    /// <summary>
    /// 激活组，组数据相同就认为是同一种称号
    /// </summary>
    public int ActivateGroup = 0;

    public override void CopyFrom(XElement xml)
    {
        xml.ParseInt("ID", ref this.ID);
        xml.ParseInt("Tab", ref this.tab);
        xml.ParseStr("Item", ref this.itemInfo);
        xml.ParseInt("Title", ref this.title);
        xml.ParseStr("Text", ref this.text);
        xml.ParseInt("Type", ref this.type);
        xml.ParseInt("Time", ref this.time);
        xml.ParseInt("Notice", ref this.notice);
        xml.ParseInt("Sort", ref this.sort);
        xml.ParseInt("Multiple", ref this.multiple);
        xml.ParseStr("Name", ref this.Name);
        xml.ParseInt("IsTencent", ref this.IsTencent);
        xml.ParseInt("ActivateGroup", ref this.ActivateGroup);
        // Only text is localized here; Name keeps its raw XML value.
        this.text = TMLocalization.Get(this.text);

    }

    public GoodsData GetGoodData()
    {
        // itemInfo begins with an item ID before the first comma, so "3001,1" gives 3001. Only
        // that first part is used.
        string[] need = itemInfo.Split(',');

        int itemId = 0;
        GoodsData goodData = null;
        if (need.Length > 0 && int.TryParse(need[0], out itemId))
        {
            List<GoodsData> goodsList = GoodsManager.GetGoodsDataListByID(itemId);
            if (goodsList != null && goodsList.Count > 0)
            {
                // Returns the first goods entry for the item, or null if the ID does not parse or
                // no goods exist for it.
                goodData = goodsList[0];
            }
        }

        return goodData;
    }

    /// <summary>
    /// Linear scan that returns the first row whose title matches, or null if none does.
    /// </summary>
    public static ChengHaoVO GetChengHaoVOByTitle(int title)
    {
        using (DictionaryView<int, ChengHaoVO>.Enumerator iter = GetEnumerator())
        {
            while (iter.MoveNext())
            {
                KeyValuePair<int, ChengHaoVO> oneConfig = iter.Current;
                if (oneConfig.Value.title == title)
                {
                    return iter.Current.Value;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Same scan as GetChengHaoVOByTitle, but returns the table key, or -1 when no title matches.
    /// </summary>
    public static int GetChengHaoIndexByTitle(int title)
    {
        using (DictionaryView<int, ChengHaoVO>.Enumerator iter = GetEnumerator())
        {
            while (iter.MoveNext())
            {
                KeyValuePair<int, ChengHaoVO> oneConfig = iter.Current;
                if (oneConfig.Value.title == title)
                {
                    return iter.Current.Key;
                }
            }
        }

        return -1;
    }

    /// <summary>
    /// 获得称号图标URL
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static string GetTitleImgURL(int id)
    {
        // Takes a title table key, not a title. The row's title is then used as the GoodVO ID
        // whose icon code forms the image path. Returns null when either lookup fails.
        ChengHaoVO chengHaoVo = ConfigVO<ChengHaoVO>.Instance.GetData(id);
        if(chengHaoVo!=null)
        {
            GoodVO goodVo = ConfigVO<GoodVO>.Instance.GetData(chengHaoVo.title);
            if(null!=goodVo)
            {
                string iconCode = goodVo.IconCode;
                iconCode = "NetImages/GameRes/MU2Images/Goods/" + iconCode + ".png";
                return iconCode;
            }
        }
        return null;
    }
    
    /// <summary>
    /// 获取称号ICON图片
    /// </summary>
    /// <param name="title"></param>
    /// <returns></returns>
    public static string GetChengHaoImgURL(int title)
    {
        // Unlike GetTitleImgURL, the argument here is already the GoodVO ID.
        GoodVO goodVo = ConfigVO<GoodVO>.Instance.GetData(title);
        if (null != goodVo)
        {
            string iconCode = goodVo.IconCode;
            iconCode = "NetImages/GameRes/MU2Images/Goods/" + iconCode + ".png";
            return iconCode;
        }

        return null;
    }

    /// <summary>
    /// 通过称号ITEMID 获取ICON路径
    /// </summary>
    /// <param name="itemid"></param>
    /// <returns></returns>
    public static string GetTitleImgURLByItem(int itemid)
    {
        using (DictionaryView<int, ChengHaoVO>.Enumerator iter = ConfigVO<ChengHaoVO>.Instance.GetData().GetEnumerator())
        {
            while (iter.MoveNext())
            {
                if (iter.Current.Value == null)
                    continue;
                // A null itemInfo is treated as empty. If the matching row has no GoodVO, the scan
                // goes on to later rows.
                if (Global.SafeConvertToInt32((iter.Current.Value.itemInfo ?? string.Empty).Split(',')[0]) == itemid)
                {
                    GoodVO goodVo = ConfigVO<GoodVO>.Instance.GetData(iter.Current.Value.title);
                    if (null != goodVo)
                    {
                        string iconCode = goodVo.IconCode;
                        iconCode = "NetImages/GameRes/MU2Images/Goods/" + iconCode + ".png";
                        return iconCode;
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// 判断是否拥有称号对应的物品
    /// </summary>
    /// <returns></returns>
    public bool IsEnough()
    {
        string[] need = itemInfo.Split(',');

        int totalCount = 0;
        int itemId = 0;
        if (need.Length > 0 && int.TryParse(need[0], out itemId))
        {
            // True when the player holds at least one of the item named first in itemInfo; an item
            // ID that does not parse gives false.
            totalCount = GoodsManager.GetTotalGoodsCountByID(itemId);
        }

        return totalCount >= 1;
    }

    /// <summary>
    /// Returns an enumerator over the shared title table; callers in this class dispose it with
    /// using.
    /// </summary>
    public static DictionaryView<int, ChengHaoVO>.Enumerator GetEnumerator()
    {
        DictionaryView<int, ChengHaoVO> data = ConfigVO<ChengHaoVO>.Instance.GetData();

        return data.GetEnumerator();
    }

    public enum ChengHaoUITab
    {
        /// <summary>
        /// These values equal the Tab column, which GetChengHaoXMLDataByTabId compares against.
        /// </summary>
        PuTong = 1,

        HuoDong = 2
    }


    /// <summary>
    /// Builds display strings for each positive stat of the title's goods, keyed by the stat name
    /// from RoleTipVO. Index 0 of EquipProps is never read, and an entry whose name repeats
    /// overwrites the earlier one.
    /// </summary>
    public Dictionary <string,string> GetProperty()
    {
        Dictionary<string, string> propertyDict = new Dictionary<string, string>();

        GoodVO goodVo = ConfigVO<GoodVO>.Instance.GetData(title);
        if (goodVo != null)
        {
            GoodsData goodData = GoodsManager.GetDummyGoodsData(goodVo.ID);
            double[] attval = goodVo.EquipProps;
            int occ = AldaRix.GameEngine.Logic.Global.Data.roleData.Occupation;
            
            string key = string.Empty;
            for (int i = 1; i < attval.Length; i++)
            {
                double attributeValue = attval[i];
                if (attributeValue > 0)
                {
                    key = RoleTipVO.GetNameByID(i);
                    RoleTipVO roleTipVO = ConfigVO<RoleTipVO>.Instance.GetData(i);

                    // Indices 3 to 10 hold min and max pairs shown as "min-max"; attval[3] = 5 and
                    // attval[4] = 12 give "5-12", and the i++ below skips the max. Occupation 0 or
                    // 2 drops the 9-10 pair, and every other occupation drops the 7-8 pair.
                    if (i >= 3 && i <= 10)
                    {
                        if (occ == 0 || occ == 2)
                        {
                            if (i >= 9 && i <= 10)
                                continue;
                        }
                        else
                        {
                            if (i >= 7 && i <= 8)
                                continue;
                        }

                        if (propertyDict.ContainsKey(key))
                        {
                            propertyDict[key] = attval[i] + "-" + attval[i + 1];
                        }
                        else
                        {
                            propertyDict.Add(key, attval[i] + "-" + attval[i + 1]);
                        }
                        i++;
                    }
                    else if (roleTipVO.Type == 0)
                    {
                        if (propertyDict.ContainsKey(key))
                        {
                            // RoleTipVO Type 0 marks a fraction shown as a percentage, so 0.05
                            // becomes "5%". Other types show the raw number.
                            propertyDict[key] = (attval[i] * 100) + "%";
                        }
                        else
                        {
                            propertyDict.Add(key, (attval[i] * 100) + "%");
                        }
                    }
                    else
                    {
                        if (propertyDict.ContainsKey(key))
                        {
                            propertyDict[key] = attval[i].ToString();
                        }
                        else
                        {
                            propertyDict.Add(key, attval[i].ToString());
                        }
                    }
                }
            }
        }

        return propertyDict;
    }

    /// <summary>
    /// Filters the caller's dictionary in place and keeps only rows whose tab equals the given tab.
    /// A value outside the two defined tabs leaves the dictionary unchanged.
    /// </summary>
    public static void GetChengHaoXMLDataByTabId(ref Dictionary<int, ChengHaoVO> data, ChengHaoVO.ChengHaoUITab tabEnum)
    {
        int tabId = (int)tabEnum;
        if (tabEnum == ChengHaoVO.ChengHaoUITab.HuoDong || tabEnum == ChengHaoVO.ChengHaoUITab.PuTong)
        {
            var configEnumerator = data.GetEnumerator();
            // Keys are gathered first and removed after the loop, because removing from a
            // Dictionary while enumerating it invalidates the enumerator.
            List<int> removeKeys = new List<int>();
            
            while (configEnumerator.MoveNext())
            {
                
                if (tabId != configEnumerator.Current.Value.tab)
                {
                    removeKeys.Add(configEnumerator.Current.Key);
                }
            }

            for (int i = 0; i < removeKeys.Count; i++)
            {
                data.Remove(removeKeys[i]);
            }
        }
    }

    /// <summary>
    /// Returns 0 for equal IDs. Used only to order titles by ID.
    /// </summary>
    public int Compare(ChengHaoVO x, ChengHaoVO y)
    {
        if (x.ID > y.ID)
            return 1;

        if (x.ID == y.ID)
            return 0;

        return -1;
    }
}
