/*
 * Builds one list page of friend, block or enemy entries inside a parent window, taking the rows
 * of Global.Data.FriendDataList whose FriendType equals PageType. Rows are created in code under a
 * Grid child and named after their DbID, which lets AddFriendItem spot an existing row; the grid's
 * Reposition then lays them out. The page does not act on clicks itself. It passes search and
 * remove clicks up through the SearchEventHandler and ShowConfirmWinCallback delegates that the
 * owning window assigns. PageType must be set before InitTextInPrefabs and before any refresh,
 * since both read it.
 */
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;
using Server.Data;
using UnityEngine;

/// <summary>
/// 好友类列表页 (好友 0 / 屏蔽 1 / 宿敌 2, PageType): 列出 Global.Data.FriendDataList 中这一类的角色.
/// 子对象: Title 标题, SearchBtn 搜索按钮(报告 SearchEventHandler), Grid 列表; 每一行为 Grid 下名为
/// DbID 的对象, 有名字 Name 和移除按钮 RemoveBtn(报告 ShowConfirmWinCallback: MyID=DbID, Flag 0 移除,
/// IDType=PageType, Title=角色名, Data=角色ID).
/// </summary>
public class FriendsPartPage : MonoBehaviour
{
    /// <summary>
    /// Compared with FriendData.FriendType. The values 0, 1 and 2 also choose the title in
    /// InitTextInPrefabs.
    /// </summary>
    public int PageType = 0;

    public DPSelectedItemEventHandler SearchEventHandler;
    public DPSelectedItemEventHandler ShowMenu;
    public DPSelectedItemEventHandler ShowConfirmWinCallback;

    /// <summary>
    /// Each read looks up the UIPanel and adds one if it is absent, so the first read can change
    /// the object.
    /// </summary>
    public UIPanel panel
    {
        get
        {
            UIPanel p = GetComponent<UIPanel>();
            if (null == p)
            {
                p = gameObject.AddComponent<UIPanel>();
            }
            return p;
        }
    }

    public void InitTextInPrefabs()
    {
        UILabel title = GetLabel(transform, "Title");
        if (null != title)
        {
            // Any other PageType leaves the prefab's title text as it is.
            switch (PageType)
            {
                case 0:
                    title.text = TMLocalization.Get("STR_HAOYOU978");
                    break;
                case 1:
                    title.text = TMLocalization.Get("STR_PINGBI1712");
                    break;
                case 2:
                    title.text = TMLocalization.Get("STR_SUDI51");
                    break;
            }
        }
        Transform searchBtn = transform.Find("SearchBtn");
        if (null != searchBtn)
        {
            // Assigns to onClick instead of adding to it, so calling InitTextInPrefabs again does
            // not add the handler twice.
            UIEventListener.Get(searchBtn.gameObject).onClick = OnSearchClick;
        }
    }

    /// <summary>
    /// 按 Global.Data.FriendDataList 重建列表
    /// </summary>
    public void RefreshItemsListPerpage(bool keepPosition)
    {
        Transform grid = GetGrid();
        // Walks the children from the end because each detach shifts the indexes. Detaching a row
        // before Destroy takes it out of the grid at once, since Destroy only completes later in
        // the frame, so the layout counts only the new rows.
        for (int i = grid.childCount - 1; i >= 0; i--)
        {
            GameObject child = grid.GetChild(i).gameObject;
            child.transform.parent = null;
            Destroy(child);
        }
        // A null Global.Data or a null list gives an empty page instead of an error.
        List<FriendData> list = null != Global.Data ? Global.Data.FriendDataList : null;
        if (null != list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                // Null entries are skipped, and rows keep the order of the list.
                if (null != list[i] && list[i].FriendType == PageType)
                {
                    AddRow(grid, list[i]);
                }
            }
        }
        Reposition(grid);
    }

    /// <summary>
    /// 列表里加一行 (已有这个角色时不加)
    /// </summary>
    public void AddFriendItem(FriendData data)
    {
        // Records of another page type are ignored, so one record can be offered to every page.
        if (null == data || data.FriendType != PageType)
        {
            return;
        }
        Transform grid = GetGrid();
        // An existing row with this DbID is left as it is. A changed name therefore shows only
        // after RefreshItemsListPerpage.
        if (null != grid.Find(data.DbID.ToString()))
        {
            return;
        }
        AddRow(grid, data);
        Reposition(grid);
    }

    private void AddRow(Transform grid, FriendData data)
    {
        // The row is named with the DbID text, for example "7"; the Find in AddFriendItem relies
        // on this name.
        GameObject row = new GameObject(data.DbID.ToString());
        row.transform.parent = grid;
        // Resets the scale after parenting, because changing the parent keeps the world scale.
        row.transform.localScale = Vector3.one;

        GameObject nameObj = new GameObject("Name");
        nameObj.transform.parent = row.transform;
        UILabel nameLabel = nameObj.AddComponent<UILabel>();
        nameLabel.text = data.OtherRoleName;

        GameObject removeBtn = new GameObject("RemoveBtn");
        removeBtn.transform.parent = row.transform;
        // The closure captures this row's data, so each button reports its own record. When no
        // callback is set, a click does nothing.
        UIEventListener.Get(removeBtn).onClick = delegate(GameObject go)
        {
            if (null == ShowConfirmWinCallback)
            {
                return;
            }
            DPSelectedItemEventArgs e = new DPSelectedItemEventArgs();
            // MyID carries the record key (DbID), while Data carries OtherRoleID. Flag 0 marks a
            // removal.
            e.MyID = data.DbID;
            e.Flag = 0;
            e.IDType = PageType;
            e.Title = data.OtherRoleName;
            e.Data = data.OtherRoleID;
            ShowConfirmWinCallback(this, e);
        };
    }

    private void OnSearchClick(GameObject go)
    {
        if (null != SearchEventHandler)
        {
            DPSelectedItemEventArgs e = new DPSelectedItemEventArgs();
            // Only IDType is filled, telling the receiver which list type to search for.
            e.IDType = PageType;
            SearchEventHandler(this, e);
        }
    }

    private Transform GetGrid()
    {
        // Creates an empty Grid with a UIGrid when the prefab has none, so callers always get a
        // parent.
        Transform grid = transform.Find("Grid");
        if (null == grid)
        {
            GameObject go = new GameObject("Grid");
            go.transform.parent = transform;
            go.AddComponent<UIGrid>();
            grid = go.transform;
        }
        return grid;
    }

    private static void Reposition(Transform grid)
    {
        // Without a UIGrid, rows stay where they were created.
        UIGrid uiGrid = grid.GetComponent<UIGrid>();
        if (null != uiGrid)
        {
            uiGrid.Reposition();
        }
    }

    private static UILabel GetLabel(Transform parent, string childName)
    {
        Transform child = parent.Find(childName);
        return null != child ? child.GetComponent<UILabel>() : null;
    }
}
