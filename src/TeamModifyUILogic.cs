/*
 * Shows a window where the player picks a team target and a level range and sends them as a team
 * change. Open loads the layout; InitializeComponent binds controls and defers InitData until the
 * local layout tweaks in InitializeComponent_Local are done. InitData builds one expandable entry
 * per target group, with its sub-entries, and selects a starting target through SetSelectType.
 * SetSelectType marks the matching entry, works out the level band for that target and fills two
 * scrolling level grids. Centering either grid updates m_MinLv or m_MaxLv, which the confirm
 * button sends to TeamUIManager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Server.Data;
using AldaRix.UIEngine;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Logic;

public class TeamModifyUILogic : TMUIBase
{
    #region 控件名称定义//----------------------------------

    protected const string n_BtnYes = "BtnYes";
    protected const string n_LvLb = "LvLb";
    protected const string n_mask = "mask";
    protected const string n_FubenSubItem = "FubenSubItem";
    protected const string n_FubenItem = "FubenItem";
    protected const string n_Item = "Item";
    protected const string n_TargetTable = "TargetTable";
    protected const string n_EndlessGrid1 = "EndlessGrid1";
    protected const string n_EndlessGrid2 = "EndlessGrid2";

    #endregion//---------------------------------------------------------

    #region 控件变量

    protected TMButton m_BtnYes;
    protected UILabel m_LvLb;
    protected GameObject m_mask;
    protected GameObject m_FubenSubItem;
    protected GameObject m_FubenItem;
    protected GameObject m_Item;
    protected UITable m_TargetTable;
    protected UIGrid m_EndlessGrid1;
    protected UIGrid m_EndlessGrid2;
    /// <summary>
    /// Centering callbacks on the two grids; they are the only writers of m_MinLv and m_MaxLv.
    /// </summary>
    UICenterOnChild m_CenterOnChild1;
    UICenterOnChild m_CenterOnChild2;

    #endregion

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_TeamNewModify;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
    }

    /// <summary>
    /// Closing an already open window first means each Open reloads the layout and rebuilds the
    /// lists from scratch.
    /// </summary>
    public override void Open()
    {
        if (isOpen())
        {
            Close();
        }

        //设置为当前活动窗口，打开UI视觉效果有切换  
        base.Open();

        //加载自己的ui
        LoadUIByPath(UIConst.UI_TEAM_MODIFY_PATH);
        OpenForm();
    }

    /// <summary>
    /// Stops a pending DelayCenterOn so it cannot run on a window that is closing.
    /// </summary>
    public override void Close()
    {
        if (aTmUIPanel != null)
        {
            aTmUIPanel.StopAllCoroutines();
        }
        base.Close();
    }

    /// <summary>
    /// Control lookups by name must succeed here, because every later step dereferences these
    /// fields without checks; InitData only runs once the local layout step has finished.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        //是否加载成功 如果不成功 触发回调后关闭界面
        if (!bSuccess)
        {
            Close();
            return;
        }

        m_BtnYes = GetTMButton(n_BtnYes);
        m_LvLb = GetLabel(n_LvLb);
        m_mask = GetGameObject(n_mask);
        m_FubenSubItem = GetGameObject(n_FubenSubItem);
        m_FubenItem = GetGameObject(n_FubenItem);
        m_Item = GetGameObject(n_Item);
        m_TargetTable = GetTable(n_TargetTable);
        m_EndlessGrid1 = GetGrid(n_EndlessGrid1);
        m_EndlessGrid2 = GetGrid(n_EndlessGrid2);
        m_CenterOnChild1 = m_EndlessGrid1.GetComponent<UICenterOnChild>();
        m_CenterOnChild2 = m_EndlessGrid2.GetComponent<UICenterOnChild>();
        m_CenterOnChild1.onCenter = OnCenterChange1;
        m_CenterOnChild2.onCenter = OnCenterChange2;
        OnInitLocalFinish = () =>
        {
            InitData();
        };
    }

    /// <summary>
    /// Fixed sizes, positions and clip regions that resize the shared prefab for this window; the
    /// level grids are clipped to 130 by 316 so each shows a narrow column.
    /// </summary>
    protected override void InitializeComponent_Local()
    {
        m_FubenItem.transform.Find("bg").GetComponent<UISprite>().width = 285;
        m_FubenItem.transform.Find("SelectSpr").GetComponent<UISprite>().width = 285;
        m_FubenItem.transform.Find("OpenStateSpr").localPosition = new Vector3(110, -27, 0);
        m_FubenItem.transform.GetComponent<BoxCollider>().size = new Vector3(285, 53, 1);
        m_FubenItem.transform.Find("SearchingFlag").localPosition = new Vector3(-120, -27, 0);
        m_FubenSubItem.transform.Find("Background").GetComponent<UISprite>().width = 264;
        m_FubenSubItem.transform.Find("SelectSpr").GetComponent<UISprite>().width = 250;
        m_mask.transform.parent.Find("BasePanel").Find("bg").Find("Bak").GetComponent<UISprite>().width = 660;
        m_mask.transform.parent.Find("BasePanel").Find("bg").Find("Bak (1)").GetComponent<UISprite>().width = 615;
        #region 副本列表
        m_TargetTable.transform.parent.parent.localPosition = new Vector3(-150, 12, 0);
        m_TargetTable.transform.parent.parent.Find("Sprite2").GetComponent<UISprite>().width = 290;
        m_TargetTable.transform.parent.GetComponent<UIPanel>().baseClipRegion = new Vector4(0, 0, 290, 388);
        #endregion

        #region 挑战目标和等级
        m_EndlessGrid1.transform.parent.parent.localPosition = new Vector3(150, -2, 0);
        m_EndlessGrid1.transform.parent.parent.Find("bg").GetComponent<UISprite>().width = 310;
        m_EndlessGrid1.transform.parent.parent.Find("bg").localPosition = new Vector3(0, 168, 0);
        m_EndlessGrid1.transform.parent.parent.Find("SelectTitle").GetComponent<UISprite>().width = 310;
        m_EndlessGrid1.transform.parent.parent.Find("SelectBg").GetComponent<UISprite>().width = 273;
        m_EndlessGrid1.transform.parent.localPosition = new Vector3(-70, m_EndlessGrid1.transform.parent.localPosition.y, 0);
        m_EndlessGrid2.transform.parent.localPosition = new Vector3(70, m_EndlessGrid2.transform.parent.localPosition.y, 0);
        m_EndlessGrid1.transform.parent.GetComponent<UIPanel>().baseClipRegion = new Vector4(0, 0, 130, 316);
        m_EndlessGrid2.transform.parent.GetComponent<UIPanel>().baseClipRegion = new Vector4(0, 0, 130, 316);
        #endregion
    }

    /// <summary>
    /// 界面加载完
    /// </summary>
    /// <param name="bSuccess">是否成功</param>
    protected override void OnUILoadFinish(bool bSuccess)
    {
        //按键事件响应注册
        m_BtnYes.MouseLeftButtonUp = OnBtnYesClick;

        // Clicking the dimmed background closes the window without sending anything.
        UIEventListener.Get(m_mask).onClick = e =>
        {
            Close();
        };
    }

    //-- 响应委托函数--//-----------------------------------
    //--------------------------------------------------
    private void OnBtnYesClick(GameObject go)
    {
        // Closing happens before the request, so it is sent even though the window is gone.
        Close();

        // Min and max are ordered here, so a reversed pick is swapped: m_MinLv 50 and m_MaxLv 30
        // send 30 to 50.
        TeamUIManager.RequestModifyTeam(Mathf.Min(m_MinLv, m_MaxLv), Mathf.Max(m_MinLv, m_MaxLv), m_TargetType);
    }

    /// <summary>
    /// Built once per InitData; SetSelectType scans these for the chosen type.
    /// </summary>
    private List<TeamTargetFubenItem> m_FubenItemList = new List<TeamTargetFubenItem>();
    private List<TeamTargetTeamItem> m_TeamItemList = new List<TeamTargetTeamItem>();
    /// <summary>
    /// Pools of level labels for the min and max grids; they only ever grow, and unused entries are
    /// hidden rather than destroyed.
    /// </summary>
    private List<GameObject> listGo1 = new List<GameObject>();
    private List<GameObject> listGo2 = new List<GameObject>();

    /// <summary>
    /// Clears both entry lists, then adds one entry per group and one sub-entry per open sub-target
    /// under it, and finally selects the team's current target.
    /// </summary>
    protected void InitData()
    {
        //清空数据
        m_FubenItemList.Clear();
        m_TeamItemList.Clear();

        //目标副本
        Dictionary<int, TeamUIManager.TeamTargetItemGroupData> dic = TeamUIManager.GetShowTeamGroupData();
        var enumerator = dic.GetEnumerator();
        while (enumerator.MoveNext())
        {
            var kvp = enumerator.Current;
            GameObject itemGo = NGUITools.AddChild(m_TargetTable.gameObject, m_FubenItem);
            itemGo.SetActive(true);
            TeamTargetFubenItem item = itemGo.GetComponent<TeamTargetFubenItem>();
            item.SetData(kvp.Value);
            UIEventListener.Get(itemGo).onClick = OnFubenItemClick;
            for (int i = 0; i < kvp.Value.OpenSubVODatas.Count; i++)
            {
                GameObject subItemGo = NGUITools.AddChild(item.grid.gameObject, m_FubenSubItem);
                subItemGo.SetActive(true);
                TeamTargetFubenSubItem subItem = subItemGo.GetComponent<TeamTargetFubenSubItem>();
                subItem.fubenItem = item;
                subItem.SetData(kvp.Value.OpenSubVODatas[i]);
                UIEventListener.Get(subItemGo).onClick = OnFubenSubItemClick;
                item.AddChild(subItemGo);
            }
            m_FubenItemList.Add(item);
        }
        // A current team target above zero wins; otherwise outdoors falls back to type 1 and other
        // maps use the map's special target type.
        SceneUIClasses curMapData = Global.GetMapSceneUIClass(-1);
        TeamUIManager.TeamTargetType fixedType = TeamUIManager.GetSpecialTargetType(curMapData);
        if (fixedType == TeamUIManager.TeamTargetType.OutSide)
        {
            //野外只有组队挑战
            SetSelectType(TeamUIManager.CurTeamTarget > 0 ? TeamUIManager.CurTeamTarget : 1, false);
        }
        else
        {
            SetSelectType(TeamUIManager.CurTeamTarget > 0 ? TeamUIManager.CurTeamTarget : (int)fixedType, false);
        }
    }

    /// <summary>
    /// Hides every entry's selection marker before selecting this one, so only one group shows as
    /// selected.
    /// </summary>
    private void SetSelectFubenItem(TeamTargetFubenItem item, bool isOpen)
    {
        m_FubenItemList.ForEach(e =>
        {
            e.selectGo.SetActive(false);
        });

        item.SetSelect(true);
        item.IsOpen = isOpen;
    }

    /// <summary>
    /// A group with sub-targets selects its first sub-target's type; a group without any selects
    /// its own type, with the group open state toggled.
    /// </summary>
    private void OnFubenItemClick(GameObject go)
    {
        TeamTargetFubenItem item = go.GetComponent<TeamTargetFubenItem>();
        TeamUIManager.TeamTargetItemGroupData data = item.GetData();
        if (data == null)
        {
            return;
        }
        if (data != null && data.OpenSubVODatas != null && data.OpenSubVODatas.Count > 0)
        {
            SetSelectType(data.OpenSubVODatas[0].type, true);
        }
        else
        {
            SetSelectType(data.type, true);
        }
    }

    /// <summary>
    /// Only sibling sub-entries under the same group are cleared before this one is selected.
    /// </summary>
    private void SetSelectSubFubenItem(TeamTargetFubenSubItem item)
    {
        item.fubenItem.Childs.ForEach(e =>
        {
            e.SetSelect(false);
        });
        item.SetSelect(true);
    }

    private void OnFubenSubItemClick(GameObject go)
    {
        TeamTargetFubenSubItem item = go.GetComponent<TeamTargetFubenSubItem>();
        SetSelectType(item.GetData().type);
    }

    /// <summary>
    /// Start at 1 and change only when a grid reports a centered label, so confirming before any
    /// centering sends 1 to 1.
    /// </summary>
    private int m_MinLv = 1;
    private int m_MaxLv = 1;

    /// <summary>
    /// Stays -1 until SetSelectType runs; it is sent as is on confirm.
    /// </summary>
    private int m_TargetType = -1;

    /// <summary>
    /// Records the type, highlights the entry that holds it, then rebuilds both level grids for the
    /// band that type allows.
    /// </summary>
    public void SetSelectType(int type, bool isAuto = false)
    {
        m_TargetType = type;
        // Filled only when isAuto; it remembers which groups were expanded so a click on an open
        // group collapses it.
        bool[] wasOpen = new bool[m_FubenItemList.Count];

        if (isAuto)
        {
            //将所有相关副本设置为关闭
            for (int i = 0; i < m_FubenItemList.Count; i++)
            {
                if (m_FubenItemList[i].GetData() == null)
                {
                    continue;
                }
                wasOpen[i] = m_FubenItemList[i].IsOpen;
                m_FubenItemList[i].IsOpen = false;
                m_FubenItemList[i].Childs.ForEach(e =>
                {
                    e.SetSelect(false);
                });
            }
        }

        // The first group with a matching sub-target wins and stops the search; a group whose own
        // type matches is selected but scanning goes on.
        for (int i = 0; i < m_FubenItemList.Count; i++)
        {
            if (m_FubenItemList[i].GetData() == null)
            {
                continue;
            }
            bool isFindIn = false;
            for (int j = 0; j < m_FubenItemList[i].Childs.Count; j++)
            {
                TeamTargetListVO data = m_FubenItemList[i].Childs[j].GetData();
                if (data != null && data.type == type)
                {
                    isFindIn = true;
                    // Passing !isAuto || !wasOpen[i] keeps the group open on programmatic
                    // selection and toggles it on a click.
                    SetSelectFubenItem(m_FubenItemList[i], !isAuto || !wasOpen[i]);
                    SetSelectSubFubenItem(m_FubenItemList[i].Childs[j]);
                    break;
                }
            }

            if (isFindIn)
            {
                break;
            }

            if (m_FubenItemList[i].GetData().type == type)
            {
                SetSelectFubenItem(m_FubenItemList[i], !isAuto || !wasOpen[i]);
            }
        }

        int minLv = 1;
        int maxLv = 100;

        int curMinLv = 1;
        int curMaxLv = 1;

        // Outdoors the band runs from the current map's configured level, at least 1, up to the
        // PlayerMaxLevel system parameter.
        if (type == (int)TeamUIManager.TeamTargetType.OutSide)
        {
            minLv = 1;

            SettingMapVO mapVO = ConfigVO<SettingMapVO>.Instance.GetData(Global.Data.roleData.MapCode);
            if (mapVO != null)
            {
                minLv = mapVO.Level;
            }
            if (minLv <= 0)
            {
                Debug.LogError("Settings.xml表中 地图等级配置错误 MapCode=" + Global.Data.roleData.MapCode);
            }
            minLv = Mathf.Max(1, minLv);
            maxLv = ConfigSystemParam.GetSystemParamIntNumByName("PlayerMaxLevel");
        }
        else
        {
            // GetLvLimit returns (-1, 0) when nothing matches, which becomes a band of 1 to 2.
            var res = GetLvLimit(Global.Data.roleData.Level, m_TargetType);
            minLv = res.Key > 0 ? res.Key : 1;
            maxLv = res.Value > 0 ? res.Value : 2;
        }

        // The team's saved range is preselected only when the team already has this target;
        // otherwise the whole band is preselected.
        if (Global.Data.CurrentCopyTeamData != null &&
            Global.Data.CurrentCopyTeamData.TeamTargetType == type)
        {
            curMinLv = Global.Data.CurrentCopyTeamData.MinLevel;
            curMaxLv = Global.Data.CurrentCopyTeamData.MaxLvl;
        }
        else
        {
            curMinLv = minLv;
            curMaxLv = maxLv;
        }
        curMinLv = Mathf.Max(curMinLv, 1);
        minLv = Mathf.Max(minLv, 1);
        // Grows both pools to the band size: band 51 to 100 needs 50 labels, so with 30 pooled 20
        // more are added; a negative delta adds none.
        int delta = maxLv - minLv + 1 - listGo1.Count;
        for (int i = 0; i < delta; i++)
        {
            GameObject go = NGUITools.AddChild(m_EndlessGrid1.gameObject, m_Item);
            listGo1.Add(go);
            var go2 = NGUITools.AddChild(m_EndlessGrid2.gameObject, m_Item);
            listGo2.Add(go2);
        }
        listGo1.ForEach(e =>
        {
            e.SetActive(false);
        });
        listGo2.ForEach(e =>
        {
            e.SetActive(false);
        });
        GameObject curGo1 = null;
        GameObject curGo2 = null;
        int value = 0;
        // Shows the first maxLv - minLv + 1 labels; with minLv 51, index 0 is level 51. A
        // preselected level outside the band leaves that grid's target null.
        for (int i = 0; i <= maxLv - minLv; i++)
        {
            value = i + minLv;
            if (curMinLv == value)
            {
                curGo1 = listGo1[i];
            }
            if (curMaxLv == value)
            {
                curGo2 = listGo2[i];
            }
            listGo1[i].SetActive(true);
            listGo1[i].GetComponent<UILabel>().text = Global.SetLevel(value, true, false);
            // The label name holds the plain level number that OnCenterChange1 and OnCenterChange2
            // parse back.
            listGo1[i].name = value.ToString();
            listGo2[i].SetActive(true);
            listGo2[i].GetComponent<UILabel>().text = Global.SetLevel(value, true, false);
            listGo2[i].name = value.ToString();
        }
        m_EndlessGrid1.Reposition();
        m_EndlessGrid2.Reposition();
        // Runs on the panel so Close can stop it.
        aTmUIPanel.StartCoroutine(DelayCenterOn(curGo1, curGo2));
    }

    /// <summary>
    /// Waits for the end of the frame before centering; each target is skipped when it is null or
    /// destroyed.
    /// </summary>
    IEnumerator DelayCenterOn(GameObject go1, GameObject go2)
    {
        yield return new WaitForEndOfFrame();
        if (m_CenterOnChild1 && go1)
        {
            m_CenterOnChild1.CenterOn(go1.transform);
        }
        if (m_CenterOnChild2 && go2)
        {
            m_CenterOnChild2.CenterOn(go2.transform);
        }
    }

    /// <summary>
    /// The target's Level text is split on '|' into bands and each band on ',' into min and max;
    /// for "1,50|51,100" and level 60 this returns (51, 100). Bands without exactly two parts are
    /// skipped.
    /// </summary>
    KeyValuePair<int, int> GetLvLimit(int lv, int targetType)
    {
        TeamTargetListVO vo = TeamTargetListVO.GetDataByType(targetType);

        //为空或者时野外
        if (vo == null)
        {
            return new KeyValuePair<int, int>(-1, 0);
        }

        var arr = vo.Level.Split('|');

        foreach (var level in arr)
        {
            var arr2 = level.Split(',');
            if (arr2.Length == 2)
            {
                // A band that is not numeric throws here.
                int min = int.Parse(arr2[0]);
                int max = int.Parse(arr2[1]);
                if (lv >= min && lv <= max)
                {
                    return new KeyValuePair<int, int>(min, max);
                }
            }
        }

        return new KeyValuePair<int, int>(-1, 0);
    }

    /// <summary>
    /// Fires when a label is centered; its name is the level number set in SetSelectType.
    /// </summary>
    private void OnCenterChange1(GameObject g)
    {
        m_MinLv = Convert.ToInt32(g.name);
    }

    private void OnCenterChange2(GameObject g)
    {
        m_MaxLv = Convert.ToInt32(g.name);
    }
}
