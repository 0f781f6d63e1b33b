/*
 * Holds one achievement row read from XML and offers static scans over the loaded table by type,
 * ID and category. The table key ID comes from the ChengJiuID attribute, while the chengJiuID
 * field holds the ID attribute, so each name maps to the other's attribute. The single-result
 * lookups never return null; with no match they give a new, empty ChengJiuVO.
 */
using System;

using Mellalia.Xml;
using AldaRix.GameEngine.Logic;
using AldaRix.Common;

public class ChengJiuVO : TableVO
{
    /// <summary>
    /// 配置表 成就ID
    /// </summary>
    public int id;
    
    /// <summary>
    /// 成就类型
    /// </summary>
    public int chengJiuID;
    
    

    /// <summary>
    /// 下一个成就ID
    /// </summary>
    public int nextID;
    
    

    /// <summary>
    /// 成就名称
    /// </summary>
    public string name;
    


    /// <summary>
    /// 成就点
    /// </summary>
    public int chengJiu;

    /// <summary>
    /// 绑定钻石
    /// </summary>
    public int bindZuanShi;

    /// <summary>
    /// 绑定元宝
    /// </summary>
    public int bindYuanBao;

    /// <summary>
    /// 绑定金币
    /// </summary>
    public int bindMoney;

    /// <summary>
    /// 绑定物品
    /// </summary>
    public string BindGoods;

    
    /// <summary>
    /// Category value from the ChengJiuType attribute, used by GetChengJiuVOByChengJiuType.
    /// </summary>
    public int ChengJiuType;

    public int Condition;
    public int Notice;
    public int picID;
    public string description;
    public int NeedZhiXian;
    public string TaskAward;
    public string ChengHao;

    public override void CopyFrom(XElement xml)
    {
        // Missing integer attributes default to -1 rather than 0.
        ID = xml.GetAttributeInt("ChengJiuID", -1);
        chengJiuID = xml.GetAttributeInt("ID", -1);
        nextID = xml.GetAttributeInt("NextID", -1);

        name = TMLocalization.Get(xml.GetAttributeStr("Name"));

        chengJiu = xml.GetAttributeInt("ChengJiu", -1);
        bindZuanShi = xml.GetAttributeInt("BindZuanShi", -1);
        bindYuanBao = xml.GetAttributeInt("BindYuanBao", -1);
        bindMoney = xml.GetAttributeInt("BindMoney", -1);
        BindGoods = xml.GetAttributeStr("BindGoods");
        ChengJiuType = xml.GetAttributeInt("ChengJiuType", -1);
        // Only the first comma-separated part of Condition is kept, so "5,2" gives 5.
        string[] conditionArray = xml.GetAttributeStr("Condition").Split(',');
        Condition = Convert.ToInt32(conditionArray[0]); 
        
        Notice = xml.GetAttributeInt("Notice", -1);
        picID = xml.GetAttributeInt("TuPianID", -1);
        description = TMLocalization.Get(xml.GetAttributeStr("Description"));
        NeedZhiXian = xml.GetAttributeInt("NeedZhiXian", -1);
        TaskAward = xml.GetAttributeStr("TaskAward");

        ChengHao = xml.GetAttributeStr("ChengHao");
        
        
    }

    /// <summary>
    /// 根据成就类型
    /// </summary>
    /// <param name="ChengJiuTypeId"></param>
    /// <returns></returns>
    public static ListView<ChengJiuVO> GetChengJiuVOListByID(int ChengJiuTypeId)
    {
        // Collects every row whose chengJiuID equals the argument. The list is empty, not null,
        // when none match.
        DictionaryView<int, ChengJiuVO> d = ConfigVO<ChengJiuVO>.Instance.GetData();
        ListView<ChengJiuVO> data = new ListView<ChengJiuVO>();

        using (DictionaryView<int, ChengJiuVO>.Enumerator iter = d.GetEnumerator())
        {
            while (iter.MoveNext())
            {
                if (iter.Current.Value.chengJiuID == ChengJiuTypeId)
                {
                    data.Add(iter.Current.Value);
                }
            }
        }

        return data;
    }

    public static ChengJiuVO GetOneChengJiuVOListByID(int ChengJiuTypeId)
    {
        DictionaryView<int, ChengJiuVO> d = ConfigVO<ChengJiuVO>.Instance.GetData();
        // This empty instance is the result when nothing matches. The loop does not stop early, so
        // the last match in enumeration order wins.
        ChengJiuVO data = new ChengJiuVO();

        using (DictionaryView<int, ChengJiuVO>.Enumerator iter = d.GetEnumerator())
        {
            while (iter.MoveNext())
            {
                if (iter.Current.Value.chengJiuID == ChengJiuTypeId)
                {
                    data = iter.Current.Value;
                }
            }
        }

        return data;
    }

    public static ChengJiuVO GetChengJiuVOByID(int id)
    {
        DictionaryView<int, ChengJiuVO> d = ConfigVO<ChengJiuVO>.Instance.GetData();
        // Compares ID, the table key, the same way as GetChengJiuVOByChengJiuID, so both give the
        // same result for the same argument.
        ChengJiuVO data = new ChengJiuVO();

        using (DictionaryView<int, ChengJiuVO>.Enumerator iter = d.GetEnumerator())
        {
            while (iter.MoveNext())
            {
                if (iter.Current.Value.ID == id)
                {
                    data = iter.Current.Value;
                }
            }
        }

        return data;
    }

    public static ChengJiuVO GetChengJiuVOByChengJiuID(int ChengJiuID)
    {
        DictionaryView<int, ChengJiuVO> d = ConfigVO<ChengJiuVO>.Instance.GetData();
        // Matches on ID, like GetChengJiuVOByID. A row is found by its ChengJiuID attribute value
        // because that attribute fills ID.
        ChengJiuVO data = new ChengJiuVO();

        using (DictionaryView<int, ChengJiuVO>.Enumerator iter = d.GetEnumerator())
        {
            while (iter.MoveNext())
            {
                if (iter.Current.Value.ID == ChengJiuID)
                {
                    data = iter.Current.Value;
                }
            }
        }

        return data;
    }

    public static ListView<ChengJiuVO> GetChengJiuVOByChengJiuType(int ChengJiuTypeId)
    {
        DictionaryView<int, ChengJiuVO> d = ConfigVO<ChengJiuVO>.Instance.GetData();
        // Filters by the ChengJiuType column and returns an empty list when none match.
        ListView<ChengJiuVO> data = new ListView<ChengJiuVO>();

        using (DictionaryView<int, ChengJiuVO>.Enumerator iter = d.GetEnumerator())
        {
            while (iter.MoveNext())
            {
                if (iter.Current.Value.ChengJiuType == ChengJiuTypeId)
                {
                    data.Add(iter.Current.Value);
                }
            }
        }

        return data;
    }
}
