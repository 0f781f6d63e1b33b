/*
 * Full-screen window that lists pet group configs and marks the groups whose required pets are all
 * equipped. Open first gathers the equipped GoodsIDs and sorts the group list, then loads the
 * layout. On load finish a coroutine spawns the item views, two per frame. Item views are pooled
 * in zuhes, and zuHeTags holds a parallel in-use flag for each one. Close calls Reset, which
 * clears the flags and the equipped list and stops the coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using AldaRix.UIEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.Common;

public class PetZuHeUI : TMUIBase
{
    #region UI Comp
    private const string Grid = "Grid";
    private const string Panel = "Panel";
    private const string PetShowItemTmp = "PetShowItemTmp";

    private UnityEngine.GameObject m_Grid;
    private UIScrollView m_panel;
    private UnityEngine.GameObject m_PetShowItemTmp;
    #endregion

    private ListView<PetGroupPropertyVO> zuHePetList;               //宠物组合列表
    /// <summary>
    /// This holds the GoodsID of each equipped pet; LoadStaticInfo rebuilds it and every activity
    /// check reads it.
    /// </summary>
    private List<int> usingPetList;                                 
    /// <summary>
    /// Entry i flags zuhes[i]: 1 means in use and 0 means free for reuse.
    /// </summary>
    private List<int> zuHeTags = new List<int>();
    private ListView<UnityEngine.Transform> zuhes = new ListView<UnityEngine.Transform>();
    private IEnumerator m_ShowZuHeRoutine;

    /// <summary>
    /// 界面类型
    /// </summary>
    /// <returns></returns>
    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindow_JingLin_ZuHe;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }

    /// <summary>
    /// 打开界面
    /// </summary>
    public override void Open()
    {
        m_bIsFullScreenUI = true;

        // Reopening an open window closes it first, so Reset runs before the lists are rebuilt.
        if (isOpen())
            Close();

        base.Open();

        LoadStaticInfo();
        // 加载界面
        LoadUIByPath(UIConst.UI_JINGLING_PETZUHE_PATH);

        OpenForm();
    }


    /// <summary>
    /// UI中的控件必须都是unity预置体，而且不能是ngui的因为ngui的控件ref为空
    /// </summary>
    /// <param name="bSuccess"></param>
    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        GetComponent();
    }


    /// <summary>
    /// UI初始化，初始化静态数据数据
    /// </summary>
    /// <param name="bSuccess"></param>
    protected override void OnUILoadFinish(bool bSuccess)
    {
        RefreshStaticUI();
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    public override void Close()
    {
        Reset();
        base.Close();
    }

    /// <summary>
    /// 滚动框
    /// </summary>
    private void RefreshZuHe()
    {
        if (zuHeTags != null)
            zuHeTags.Clear();

        if (zuHeTags == null)
            zuHeTags = new List<int>();

        // The coroutine handle is kept so Reset can stop a spawn that is still running.
        if (aTmUIPanel != null)
        {
            m_ShowZuHeRoutine = DelayShowZuHeList();
            StartCoroutine(m_ShowZuHeRoutine, "PetZuHeUI.DelayShowZuHeList", false);
        }
    }

    private IEnumerator DelayShowZuHeList()
    {
        int index = 0;

        m_Grid.GetComponent<UIGrid>().ClearListBox();

        if (zuHePetList != null)
        {
            foreach (PetGroupPropertyVO petPropertyVo in zuHePetList)
            {
                // The routine yields before items 0, 2, 4 and so on, so five groups are spread
                // over three frames.
                if (index % 2 == 0)
                    yield return null;

                SpawnPetShowItem(petPropertyVo);
                index++;
            }
        }
        m_Grid.GetComponent<UIGrid>().Reposition();

        // Scrolling is enabled only when more than three item views exist in the pool.
        m_panel.enabled = zuhes.Count > 3;
    }

    private void SpawnPetShowItem(PetGroupPropertyVO petPropertyVo)
    {
        // IndexOf(0) returns the first free pooled view; -1 means a new clone of the template is
        // made under the grid at unit scale and zero position.
        int tag = zuHeTags.IndexOf(0);
        UnityEngine.Transform petShowItem = null;
        if (tag < 0)
        {
            petShowItem = UnityEngine.Object.Instantiate(m_PetShowItemTmp).transform;
            petShowItem.transform.parent = m_Grid.transform;
            petShowItem.transform.localScale = UnityEngine.Vector3.one;
            petShowItem.transform.localPosition = UnityEngine.Vector3.zero;

            zuhes.Add(petShowItem);
            zuHeTags.Add(1);
        }
        else
        {
            petShowItem = zuhes[tag];
            zuHeTags[tag] = 1;
        }

        petShowItem.gameObject.SetActive(true);
        petShowItem.GetComponent<PetShowItem>().groupProperty = petPropertyVo;
        // A group is active only when every ID in NeedPetID is among the equipped pets.
        petShowItem.GetComponent<PetShowItem>().isActive = isActivePetZuHe(petPropertyVo.NeedPetID);
        petShowItem.GetComponent<PetShowItem>().RefreshZhuZhanEffect();

        m_Grid.GetComponent<UIGrid>().Reposition();
    }

    /// <summary>
    /// This counts the listed IDs that are equipped: for "101,102,103" with 101 and 103 equipped it
    /// returns 2. int.Parse throws on any entry that is not a number.
    /// </summary>
    private int GetActiveCount(string goods)
    {
        string[] goodsArray = goods.Split(',');
        int result = 0;
        for (int i = 0; i < goodsArray.Length; i++)
        {
            if (usingPetList.Contains(int.Parse(goodsArray[i])))
            {
                result++;
            }
        }
        return result;
    }

    /// <summary>
    /// Split always returns at least one element, so this is the number of comma-separated entries;
    /// an empty string gives 1.
    /// </summary>
    private int GetNeedCount(string goods)
    {
        string[] goodsArray = goods.Split(',');
        if (goodsArray == null || goodsArray.Length <= 0)
        {
            return 0;
        }
        else
        {
            return goodsArray.Length;
        }
    }

    private bool isActivePetZuHe(string goods)
    {
        string[] goodsArray = goods.Split(',');
        for (int i = 0; i < goodsArray.Length; i++)
        {
            if (!usingPetList.Contains(int.Parse(goodsArray[i])))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Active groups sort before inactive ones, and active groups that need more pets come first.
    /// For inactive groups the count compared is the full entry count, so more entries come first
    /// and ties fall back to ascending ID. For example, among inactive groups one with 4 entries
    /// precedes one with 2.
    /// </summary>
    private int SortPetCompare(PetGroupPropertyVO obj1, PetGroupPropertyVO obj2)
    {
        bool obj1Active = isActivePetZuHe(obj1.NeedPetID);
        int obj1ActiveCount = obj1Active ? GetActiveCount(obj1.NeedPetID) : obj1.NeedPetID.Split(',').Length;
        int obj1NeedCount = GetNeedCount(obj1.NeedPetID);

        bool obj2Active = isActivePetZuHe(obj2.NeedPetID);
        int obj2ActiveCount = obj2Active ? GetActiveCount(obj2.NeedPetID) : obj2.NeedPetID.Split(',').Length;
        int obj2NeedCount = GetNeedCount(obj2.NeedPetID);

        if (obj1Active && obj2Active)
        {
            return obj2NeedCount.CompareTo(obj1NeedCount);
        }
        else if (obj1Active && !obj2Active)
        {
            return -1;
        }
        else if (!obj1Active && obj2Active)
        {
            return 1;
        }
        else
        {
            if (obj1ActiveCount != obj2ActiveCount)
                return obj2ActiveCount.CompareTo(obj1ActiveCount);

            else
                return obj1.ID.CompareTo(obj2.ID);
        }
    }

    /// <summary>
    /// 加载静态数据
    /// </summary>
    private void LoadStaticInfo()
    {
        if (usingPetList != null)
        {
            usingPetList.Clear();
            usingPetList = null;
        }
        usingPetList = new List<int>();
        // The equipped list comes from Global.Data.equipPet; if that is null or empty, no group
        // can be active.
        if (Global.Data.equipPet != null && Global.Data.equipPet.Count > 0)
        {
            foreach (Server.Data.GoodsData petData in Global.Data.equipPet)
            {
                usingPetList.Add(petData.GoodsID);
            }
        }
        zuHePetList = ConfigVO<PetGroupPropertyVO>.Instance.GetDataList();
        // The config list is sorted in place, and the comparer reads usingPetList, so the sort
        // must come after the rebuild above.
        zuHePetList.Sort(SortPetCompare);
    }

    /// <summary>
    /// 获得子组件
    /// </summary>
    private void GetComponent()
    {
        m_Grid = GetGameObject(Grid);
        m_panel = GetUIScrollView(Panel);
        m_PetShowItemTmp = GetGameObject(PetShowItemTmp);
    }

    private void RefreshStaticUI()
    {
        RefreshZuHe();
    }

    private void Reset()
    {
        if (zuHeTags != null)
            zuHeTags.Clear();

        if (usingPetList != null)
            usingPetList.Clear();

        if (aTmUIPanel != null)
        {
            if (m_ShowZuHeRoutine != null)
                TMUIBaseManager.GetInstance().Runner.StopCoroutine(m_ShowZuHeRoutine);
            m_ShowZuHeRoutine = null;
        }


    }
}
