/*
 * Shows the player's current buffs as pooled BuffMiniItem rows in a scrolling grid inside a
 * window. Open loads the layout. InitializeComponent wires the controls and publishes Instance,
 * and Close clears it. RefreshDataList rebuilds the rows from Global.Data.roleData.BuffDataList,
 * while AddBuff, RemoveBuff and RefreshBuffItem change one row at a time, matched by BuffID. After
 * each change the grid is repositioned, the scroll view reset and ResizeBack fits the background
 * to the row count, closing the window when no rows remain.
 */
using UnityEngine;
using System.Collections.Generic;
using Server.Data;
using AldaRix.UIEngine;
using AldaRix.GameEngine.Logic;

public class DeBuffUILogic : TMUIBase
{
	const string CloseBtn = "CloseBtn";
	const string BuffList = "BuffList";
	const string ListGrid = "ListGrid";
	/// <summary>
	/// Assigned at the end of InitializeComponent and set to null in Close, so it is non-null only
	/// after the controls have been wired.
	/// </summary>
	public static DeBuffUILogic Instance;
    
    /// <summary>
    /// Used by the drag handler to spring the list back to (0,-4,0).
    /// </summary>
    public SpringPanel sp;
    
	private TMButton m_CloseBtn;
	private UIScrollView m_BuffList;
	private UIGrid m_ListGrid;
    private UISprite bgImg;
    /// <summary>
    /// Every row ever created; rows are hidden rather than destroyed and handed out again by
    /// BuffObjPool.
    /// </summary>
    List<BuffMiniItem> BuffObjList = new List<BuffMiniItem>();
    
    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_DeBuff;
    }
    
    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_MainUIClose;
    }
    
	public override void Open()
	{
        // An already open window is closed first, so the layout is always loaded and wired afresh.
        if (isOpen())
		{
            Close();
		}
		
		base.Open();
		LoadUIByPath(UIConst.UI_DEBUFF_PATH);
		OpenForm();
	}
	
	public override void Close()
	{
		base.Close();
		Instance = null;
	}
	
	protected override void InitializeComponent(bool bSuccess)
	{
		m_CloseBtn = GetTMButton(CloseBtn);
		m_BuffList = GetUIScrollView(BuffList);
		m_ListGrid = GetGrid(ListGrid);
        bgImg = GetGameObject("bgImg").GetComponent<UISprite>();
        m_BuffList.onDragFinished = delegate
        {
            if (m_ListGrid.GetChildList().Count <= 3)
            {
                if (sp != null)
                {
                    sp.target = new Vector3(0,-4,0);
                    sp.enabled = true;
                }
            }
        };
		m_CloseBtn.MouseLeftButtonUp = delegate(GameObject s)
		{
            Close();
            PlayZone.GetInstance().CloseBuffListPart();
		};
		Instance = this;
	}
	
	protected override void InitializeComponent_Local()
	{
        m_BuffList.GetComponent<UIPanel>().baseClipRegion = new Vector4(58, 31, 380, 220);
        m_BuffList.transform.parent.Find("bgImg").GetComponent<UISprite>().width = 400;
	}
    
    public void UpdateData()
    {
        RefreshDataList();
    }

	public void RefreshDataList()
	{
        // Hide all pooled rows so buffs no longer in the role data disappear; AddItem then fills
        // rows for the current list.
        for (int i = 0; i < BuffObjList.Count; i++)
        {
            BuffObjList[i].gameObject.SetActive(false);
        }
        // With no role data or buff list every row stays hidden, and ResizeBack below still runs
        // and closes the window if the grid is empty.
        if (Global.Data.roleData != null && Global.Data.roleData.BuffDataList != null)
        {
            for (int i = 0; i < Global.Data.roleData.BuffDataList.Count; i++)
            {
                AddItem(Global.Data.roleData.BuffDataList[i]);
            }

            m_ListGrid.Reposition();
            m_BuffList.ResetPosition();
        }
        ResizeBack();
	}
    
    void ResizeBack()
    {
        // One row gives a height of 100, two give 170, three or more give 250; zero rows fall to
        // 250 and then close the window.
        List<Transform> list = m_ListGrid.GetChildList();
        if (list.Count == 1)
            bgImg.height = 100;
        else if (list.Count == 2)
            bgImg.height = 170;
        else
            bgImg.height = 250;
        if (list.Count <= 0)
            Close();
    }
    
    public void AddBuff(Server.Data.BuffData data)
    {
        AddItem(data) ;
        m_ListGrid.Reposition();
        m_BuffList.ResetPosition();
        ResizeBack();
    }

    public void RemoveBuff(int BuffID)
    {
        int num = 0;
        // Hides only the first row whose buff has the given BuffID, then refreshes the layout.
        for (int i = 0; i < m_ListGrid.transform.childCount; i++)
        {
            BuffMiniItem item = U3DUtils.AS<BuffMiniItem>(m_ListGrid.GetListboxAt(i));
            if (item != null && item.GetBuffData().BuffID == BuffID)
            {
                item.gameObject.SetActive(false);
                break;
            }
            if (item != null && item.gameObject.activeSelf)
            {
                num++;
            }
        }
        m_ListGrid.Reposition();
        m_BuffList.ResetPosition();
        ResizeBack();
    }
	
	private void CheckBufferDataList()
	{
		long currentTime = Global.GetCorrectLocalTime();
        
        for (int i =0;i<m_ListGrid.GetChildList().Count;i++)
		{
            BuffMiniItem buffItem = U3DUtils.AS<BuffMiniItem>(m_ListGrid.GetListboxAt(i));
            BuffData bufferData = buffItem.GetBuffData();
			// Rows that hold no buff data are removed from the grid, and when none remain the buff
			// list part of PlayZone is closed.
			if(bufferData == null)
			{
				m_ListGrid.RemoveListboxAt(i);
            }
		}
        if (m_ListGrid.GetChildList().Count <= 0)
        {

            PlayZone.GetInstance().CloseBuffListPart();
        }
	}
    
    public void RefreshBuffItem(BuffData buffData)
    {
        // Only the first row with a matching BuffID is updated; if none matches nothing changes.
        foreach (GameObject obj in m_ListGrid.ListBox)
        {
            if (obj == null)
                continue;
            BuffMiniItem item = obj.GetComponent<BuffMiniItem>();
            if (item != null)
            {
                BuffData bufferData = item.GetBuffData();
                if (bufferData != null && bufferData.BuffID == buffData.BuffID)
                {
                    item.SetBuffData(buffData);
                    break;
                }
            }


        }
    }
	
	public void AddItem(BuffData bufferData)
    {
        List<Transform> child = m_ListGrid.GetChildList();
        // A buff that already has a row only updates that row's data and returns, keeping one row
        // per BuffID.
        for (int i =0;i< child.Count;i++)
		{

            BuffMiniItem buffitem = child[i].GetComponent<BuffMiniItem>();
            if (buffitem == null)
            {
                continue;
            }
            BuffData buffdata = buffitem.GetBuffData();
            if (buffdata != null && buffdata.BuffID == bufferData.BuffID)
            {
                buffitem.SetBuffData(bufferData);
                return;
            }

        }
            // A larger pool after the call means BuffObjPool created a new row, and only a new row
            // is added to the grid's list box; a reused row was added when it was first created.
            int pooledCount = BuffObjList.Count;
            BuffMiniItem newItem = BuffObjPool();
            if (BuffObjList.Count > pooledCount)
                m_ListGrid.AddChildToListBox(newItem);
            newItem.SetBuffData(bufferData);
            int type = 0;
            int id = -1;
            string bufferIcon = GetBufferIconString(bufferData, ref type, ref id);
            // Builds a 54x54 icon with no background size and no cooldown mask, tagged with the
            // buff data, showing its text in the row's LeftTime label with a localized tooltip
            // prefix.
            GStillIcon tmpIcon = U3DUtils.NEW<GStillIcon>("Buff/DBBufferBoxItem");
            tmpIcon.ShowText = true;
            tmpIcon.ShowCDMask = false;
            tmpIcon.Width = 54;
            tmpIcon.Height = 54;
            tmpIcon.BgTxt.width = 0;
            tmpIcon.BgTxt.height = 0;
            tmpIcon.BodyURL = bufferIcon;
            tmpIcon.IconType = GStillIcon.GSillIconType.Buff;
            tmpIcon.Tag = bufferData;
            tmpIcon.type = type;
            tmpIcon.GoodsID = id;
            tmpIcon.TipType = 5;
            tmpIcon._SkillText = newItem.LeftTime;
            tmpIcon.ShowTipPre = TMLocalization.Get("STR_SHENGYUSHIJIAN315");
            newItem.SetBuffIcon(tmpIcon);
            U3DUtils.AddChild(newItem.BuffObj, tmpIcon.gameObject, true,false);
            newItem.gameObject.SetActive(true);
		
		m_ListGrid.Reposition();
	}

    BuffMiniItem BuffObjPool()
    {
        BuffMiniItem Obj = null;
        // Returns the first hidden row, reactivated; otherwise instantiates a new row from the
        // prefab and records it in the pool.
        for (int i = 0; i < BuffObjList.Count; i++)
        {
            if (!BuffObjList[i].gameObject.activeSelf)
            {
                BuffObjList[i].gameObject.SetActive(true);
                return BuffObjList[i];
            }
        }
        Obj = U3DUtils.NEW<BuffMiniItem>("DeBuffUI/BuffMiniItem");
        Obj.gameObject.SetActive(true);
        BuffObjList.Add(Obj);
        return Obj;
    }

	private string GetBufferIconString(BuffData bufferData,ref int type ,ref int id)
	{
        // The icon path comes from the BuffIcon of this buff's info record.
        BuffInfoVO buffInfo = BuffInfoVO.GetBuffInfoVO(bufferData);
        return PathUtils.GetSkillBuffIconString(buffInfo.BuffIcon);
	}
	
	protected override void OnUILoadFinish(bool bSuccess)
	{
	}
}
