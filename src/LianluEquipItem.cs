/*
 * Sets up one row of the equipment list. In Awake it fills every inspector reference left empty:
 * it looks up a child by a fixed name, and where the child is missing it creates an empty one
 * under the row. The icon parent, name text, selection background and tag therefore always exist
 * after Awake. The put-in button is only looked up, never created.
 */
using UnityEngine;

/// <summary>
/// 炼炉 (追加 / 传承) 列表的一行: 装备图标、名字、选中底图、进炼标记和放入按钮。
/// 预设里缺的子节点在 Awake 时补上
/// </summary>
public class LianluEquipItem : MonoBehaviour
{
    /// <summary>
    /// 装备图标 (由列表放入)
    /// </summary>
    public GoodsIcon EquipIcon;

    /// <summary>
    /// 图标的父节点
    /// </summary>
    public Transform parenTrans;

    public TextBlock TxtEquipName;

    public UISprite SelectBak;

    /// <summary>
    /// 已开启进炼的标记
    /// </summary>
    public GameObject mJingLianTag;

    /// <summary>
    /// 放入按钮
    /// </summary>
    public TMButton m_fangruBtn;

    void Awake()
    {
        // Only references left empty in the inspector are resolved, so a prefab that already
        // assigns them keeps its own objects.
        if (parenTrans == null)
        {
            parenTrans = FindOrCreate("IconParent").transform;
        }
        if (TxtEquipName == null)
        {
            GameObject go = FindOrCreate("TxtEquipName");
            TxtEquipName = go.GetComponent<TextBlock>();
            if (TxtEquipName == null)
            {
                // A UILabel is placed on the name node before the TextBlock is added, and only
                // when none exists yet, so no duplicate label is created.
                if (go.GetComponent<UILabel>() == null)
                {
                    go.AddComponent<UILabel>();
                }
                TxtEquipName = go.AddComponent<TextBlock>();
            }
        }
        if (SelectBak == null)
        {
            GameObject go = FindOrCreate("SelectBak");
            SelectBak = go.GetComponent<UISprite>();
            if (SelectBak == null)
            {
                SelectBak = go.AddComponent<UISprite>();
            }
            // The selection background starts hidden. This happens only when it was resolved here,
            // not when the inspector already set it.
            go.SetActive(false);
        }
        if (mJingLianTag == null)
        {
            mJingLianTag = FindOrCreate("JingLianTag");
            mJingLianTag.SetActive(false);
        }
        if (m_fangruBtn == null)
        {
            // If the child is missing, m_fangruBtn stays null, so callers must null-check it.
            Transform t = transform.Find("FangRuBtn");
            if (t != null)
            {
                m_fangruBtn = t.GetComponent<TMButton>();
            }
        }
    }

    private GameObject FindOrCreate(string name)
    {
        Transform t = transform.Find(name);
        if (t != null)
        {
            return t.gameObject;
        }
        GameObject go = new GameObject(name);
        // Setting the parent keeps the world position, so local position and scale are reset to
        // put the new child at the row origin with unit scale.
        go.transform.parent = transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        return go;
    }
}
