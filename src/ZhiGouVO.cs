/*
 * Each plan row builds its own item dictionary, keyed by ID, while it is parsed. The static
 * lookups always go through GetDataByPlate, so each query uses whichever plan the ZhiGouPlate
 * system parameter selects at the moment of the call.
 */
using System.Collections.Generic;
using AldaRix.Common;
using Mellalia.Xml;

/// <summary>
/// 直购价格方案：每行一套方案，子元素 Item 为方案里的各直购项（ZhiGouItemVO，按项 ID）。
/// 当前用哪一套由系统参数 ZhiGouPlate 指定，没有指定时用第一套。
/// </summary>
public class ZhiGouVO : TableVO
{
    public DictionaryView<int, ZhiGouItemVO> AllItemVO = new DictionaryView<int, ZhiGouItemVO>();

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        List<XElement> listElement = xml.ElementsList("Item");
        for (int i = 0; i < listElement.Count; i++)
        {
            ZhiGouItemVO item = new ZhiGouItemVO();
            item.CopyFrom(listElement[i]);
            // Assigning through the indexer means a later Item with the same ID overwrites the
            // earlier one instead of throwing.
            AllItemVO[item.ID] = item;
        }
    }

    /// <summary>
    /// 当前使用的价格方案，表里一套都没有时为 null
    /// </summary>
    public static ZhiGouVO GetDataByPlate()
    {
        // If the parameter names a plan that was not loaded, vo is null and the code falls back to
        // the first row of the list. For example, ZhiGouPlate 3 with only plans 1 and 2 loaded
        // gives whichever of those comes first.
        ZhiGouVO vo = ConfigVO<ZhiGouVO>.Instance.GetData(ConfigSystemParam.GetSystemParamIntNumByName("ZhiGouPlate"));
        if (vo != null)
        {
            return vo;
        }

        ListView<ZhiGouVO> dataList = ConfigVO<ZhiGouVO>.Instance.GetDataList();
        return dataList.Count > 0 ? dataList[0] : null;
    }

    /// <summary>
    /// 当前方案里类型为 type 的直购项，没有方案时为 null
    /// </summary>
    public static DictionaryView<int, ZhiGouItemVO> GetZhiGouVOByType(int type)
    {
        ZhiGouVO vo = GetDataByPlate();
        if (vo == null)
        {
            return null;
        }

        // A new dictionary is built on every call, so the plan's own dictionary is never modified.
        // An empty result means the plan has no items of that type.
        DictionaryView<int, ZhiGouItemVO> dict = new DictionaryView<int, ZhiGouItemVO>();
        foreach (KeyValuePair<int, ZhiGouItemVO> item in vo.AllItemVO)
        {
            if (item.Value.type == type)
            {
                dict.Add(item.Key, item.Value);
            }
        }

        return dict;
    }

    /// <summary>
    /// 当前方案里 ID 为 id 的直购项，没有时为 null
    /// </summary>
    public static ZhiGouItemVO GetZhiGouItemVOByID(int id)
    {
        ZhiGouVO vo = GetDataByPlate();
        ZhiGouItemVO item = null;
        if (vo != null)
        {
            vo.AllItemVO.TryGetValue(id, out item);
        }

        return item;
    }
}
