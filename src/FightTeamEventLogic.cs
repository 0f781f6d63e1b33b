/*
 * Runs a two-tab window: an event log fetched from the server page by page, and a list of pending
 * applications. InitializeComponent binds the widgets and handlers, then requests event page 0 and
 * the faction detail. DisplayEventList appends each page of results and advances CurrentPage.
 * RefreshZhanMengInfo stores the faction detail, which the Apply tab needs before it will open.
 * The Apply tab builds rows from the shared Super.GData.BangHuiUIItemQueue into ApplyItemList, and
 * the agree and refuse buttons send one command per checked row, then remove that row from both
 * the queue and the list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using Server.Data;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;


// 战盟事件
public class FightTeamEventLogic : TMUIBase
{
    #region widget name

    private const string BtnTab_Event = "BtnTab_Event";
    private const string BtnTab_Apply = "BtnTab_Apply";
    private const string Apply_Btn_SelectAll = "Apply_Btn_SelectAll";
    private const string Btn_ApplyAgree = "Btn_ApplyAgree";
    private const string Btn_ApplyRefuse = "Btn_ApplyRefuse";
    private const string Event_Item_Spr_MengZhu = "Event_Item_Spr_MengZhu";
    private const string Event_Item_Spr_FuMengZhu = "Event_Item_Spr_FuMengZhu";
    private const string Apply_Item_Spr_CheckBox = "Apply_Item_Spr_CheckBox";
    private const string Apply_Spr_SelectAll = "Apply_Spr_SelectAll";
    private const string Event_Item_Lbl_Time = "Event_Item_Lbl_Time";
    private const string Event_Item_Lbl_PlayerName = "Event_Item_Lbl_PlayerName";
    private const string Event_Item_Lbl_VIP = "Event_Item_Lbl_VIP";
    private const string Event_Item_Lbl_Info = "Event_Item_Lbl_Info";
    private const string Apply_Item_Lbl_VIP = "Apply_Item_Lbl_VIP";
    private const string EventPanel = "EventPanel";
    private const string Event_Item = "Event_Item";
    private const string ApplyPanel = "ApplyPanel";
    private const string Apply_Item = "Apply_Item";
    private const string Event_ScrollBar = "Event_ScrollBar";
    private const string Event_ScrollView = "Event_ScrollView";
    private const string Apply_ScrollView = "Apply_ScrollView";
    private const string Event_Grid = "Event_Grid";
    private const string Apply_Grid = "Apply_Grid";
    private const string Apply_Item_NetImg_Photo = "Apply_Item_NetImg_Photo";

    #endregion

    #region UI component

    private TMButton m_BtnTab_Event;
    private TMButton m_BtnTab_Apply;
    private TMButton m_Apply_Btn_SelectAll;
    private TMButton m_Btn_ApplyAgree;
    private TMButton m_Btn_ApplyRefuse;
    private UISprite m_Event_Item_Spr_MengZhu;
    private UISprite m_Event_Item_Spr_FuMengZhu;
    private UISprite m_Apply_Item_Spr_CheckBox;
    private UISprite m_Apply_Spr_SelectAll;
    private UILabel m_Event_Item_Lbl_Time;
    private UILabel m_Event_Item_Lbl_PlayerName;
    private UILabel m_Event_Item_Lbl_VIP;
    private UILabel m_Event_Item_Lbl_Info;
    private UILabel m_Apply_Item_Lbl_VIP;
    private GameObject m_EventPanel;
    private GameObject m_Event_Item;
    private GameObject m_ApplyPanel;
    private GameObject m_Apply_Item;
    private GameObject m_Event_ScrollBar;
    private UIScrollView m_Event_ScrollView;
    private UIScrollView m_Apply_ScrollView;
    private UIGrid m_Event_Grid;
    private UIGrid m_Apply_Grid;
    private ShowNetImage m_Apply_Item_NetImg_Photo;
    private UIScrollBar m_Scrollbar;

    #endregion

    /// <summary>
    /// Next event page to request: reset to 0 by the Event tab, advanced after each page is shown,
    /// and capped at 9.
    /// </summary>
    private int CurrentPage;
    /// <summary>
    /// Rows built by DisplayApplyList; null until the Apply tab is first opened.
    /// </summary>
    private List<FightTeamEventItem> ApplyItemList;
    /// <summary>
    /// Set by RefreshZhanMengInfo; while it is null, clicking the Apply tab does nothing.
    /// </summary>
    private BangHuiDetailData ZhanMengData;


    #region implemented abstract members of TMUIBase

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_FightTeamEvent;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = true;

        // An open window is closed before it loads again, so the widgets are bound anew.
        if (isOpen())
        {
            Close();
        }

        //加载UI资源
        base.Open();

        LoadUIByPath(UIConst.UI_FightTeamEvent_PATH);
        OpenForm();
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
    }

    public override void Close()
    {
        //销毁UI
        base.Close();
    }

    /// <summary>
    /// A failed load closes the window. Otherwise the Apply tab starts hidden until
    /// RefreshZhanMengInfo shows it. The Event tab resets to page 0 and clears the grid before it
    /// requests a page. A drag that ends with the scrollbar past 0.92 asks for CurrentPage, which
    /// is the next page to fetch. Select-all flips its own sprite and copies that state to every
    /// row.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        #region from UI Script

        if (!bSuccess)
        {
            this.Close();
            return;
        }
        m_BtnTab_Event = GetTMButton(BtnTab_Event);
        m_BtnTab_Apply = GetTMButton(BtnTab_Apply);
        m_Apply_Btn_SelectAll = GetTMButton(Apply_Btn_SelectAll);
        m_Btn_ApplyAgree = GetTMButton(Btn_ApplyAgree);
        m_Btn_ApplyRefuse = GetTMButton(Btn_ApplyRefuse);
        m_Event_Item_Spr_MengZhu = GetSprite(Event_Item_Spr_MengZhu);
        m_Event_Item_Spr_FuMengZhu = GetSprite(Event_Item_Spr_FuMengZhu);
        m_Apply_Item_Spr_CheckBox = GetSprite(Apply_Item_Spr_CheckBox);
        m_Apply_Spr_SelectAll = GetSprite(Apply_Spr_SelectAll);
        m_Event_Item_Lbl_Time = GetLabel(Event_Item_Lbl_Time);
        m_Event_Item_Lbl_PlayerName = GetLabel(Event_Item_Lbl_PlayerName);
        m_Event_Item_Lbl_VIP = GetLabel(Event_Item_Lbl_VIP);
        m_Event_Item_Lbl_Info = GetLabel(Event_Item_Lbl_Info);
        m_Apply_Item_Lbl_VIP = GetLabel(Apply_Item_Lbl_VIP);
        m_EventPanel = GetGameObject(EventPanel);
        m_Event_Item = GetGameObject(Event_Item);
        m_ApplyPanel = GetGameObject(ApplyPanel);
        m_Apply_Item = GetGameObject(Apply_Item);
        m_Event_ScrollBar = GetGameObject(Event_ScrollBar);
        m_Event_ScrollView = GetUIScrollView(Event_ScrollView);
        m_Apply_ScrollView = GetUIScrollView(Apply_ScrollView);
        m_Event_Grid = GetGrid(Event_Grid);
        m_Apply_Grid = GetGrid(Apply_Grid);

        m_Scrollbar = m_Event_ScrollBar.GetComponent<UIScrollBar>();

        m_BtnTab_Event.Pressed = true;
        m_BtnTab_Apply.Pressed = false;
        m_BtnTab_Apply.gameObject.SetActive(false);
        #endregion


        #region logic code

        //handle event
        m_BtnTab_Event.MouseLeftButtonUp = (btnObj) =>
        {
            m_BtnTab_Event.Pressed = true;
            m_BtnTab_Apply.Pressed = false;
            CurrentPage = 0;
            m_Event_ScrollView.ResetPosition();
            TMTools.ClearAllChild(m_Event_Grid.transform);
            GameInstance.Game.SpriteGetZhanMengShiJianDetailCmd(CurrentPage);
            m_ApplyPanel.SetActive(false);
        };

        m_BtnTab_Apply.MouseLeftButtonUp = (btnObj) =>
		{
			if (ZhanMengData == null)
				return;

			m_BtnTab_Event.Pressed = false;
			m_BtnTab_Apply.Pressed = true;
			DisplayApplyList();
			m_EventPanel.SetActive(false);
		};
        m_Apply_Btn_SelectAll.MouseLeftButtonUp = (s) =>
		{
			m_Apply_Spr_SelectAll.enabled = !m_Apply_Spr_SelectAll.enabled;
			OnClickSelectAll(m_Apply_Spr_SelectAll.enabled);
		};

		//List ScrollView move to end reload data
		m_Event_ScrollView.onDragFinished = () =>
		{
			if (m_Scrollbar.value > 0.92)
				GameInstance.Game.SpriteGetZhanMengShiJianDetailCmd(CurrentPage);
		};
        m_Btn_ApplyAgree.MouseLeftButtonUp = (s) =>
		{
			OnSubmitAgree();
		};
        m_Btn_ApplyRefuse.MouseLeftButtonUp = (s) =>
		{
			OnSubmitRefuse();
		};
        //init data
        GameInstance.Game.SpriteGetZhanMengShiJianDetailCmd(CurrentPage);
        GameInstance.Game.SpriteQueryBangHuiDetail(Global.Data.roleData.Faction);

        #endregion
    }
    #endregion

    public void RefreshZhanMengInfo(BangHuiDetailData data)
	{
		ZhanMengData = data;
		// The Apply tab is shown only when the local role leads this faction or holds the
		// FUBANGZHU post in it.
		m_BtnTab_Apply.gameObject.SetActive(Global.IsBangHuiLeader(Global.Data.roleData, data) || Global.GetBangHuiZhiWuByRoleID(Global.Data.roleData,ZhanMengData) ==(int) EBAHNGHUI_ROLEZHIWU.FUBANGZHU);
	}

	//显示战盟事件列表
	public void DisplayEventList(List<ZhanMengShiJianData> list)
	{
		// The panel is shown even for an empty page. The early return leaves CurrentPage
		// unchanged, so the next drag asks for the same page again.
		m_EventPanel.SetActive(true);

		if(list==null||list.Count==0)
		{
			return;
		}

		for (int i = 0; i < list.Count; i++)
		{
			string info = string.Empty;
			// ShiJianType selects the message. Types outside 0 to 9 leave info empty, but a row is
			// still added.
			switch (list[i].ShiJianType)
			{
				case 0://创建了战盟
					info = TMLocalization.Get("STR_CHUANGJIANLIAOZHANMENG2969");
					break;
				case 1://离开了战盟
					info = TMLocalization.Get("STR_LIKAILIAOZHANMENG2970");
					break;
				case 2://加入了战盟
					info = TMLocalization.Get("STR_JIARULIAOZHANMENG2971");
					break;
				case 3://捐赠了
					{
						string Name = string.Empty;
						// SubValue2 picks the currency name: 1 is gold, 2 is diamond, and any
						// other value gives no name.
						if (list[i].SubValue2 == 1)
						{
							Name = TMLocalization.Get("STR_Common_Gold");
						}
						else if (list[i].SubValue2 == 2)
						{
							Name = TMLocalization.Get("STR_GUAJI_ZuanShi");
						}
						// A SubValue3 of -1 shows only the amount and currency. With SubValue1
						// 100, SubValue2 1 and SubValue3 5, the text reads: donate text, 100, gold
						// name, then the gain text, 5 and the contribution text.
						if (list[i].SubValue3 == -1)
						{
							info = TMLocalization.Get("STR_JUANZENGLIAO2972") + list[i].SubValue1 + Name;
						}
						else
						{
							info = TMLocalization.Get("STR_JUANZENGLIAO2972") + list[i].SubValue1 + Name + "," + TMLocalization.Get("STR_HUODE853") + list[i].SubValue3 + TMLocalization.Get("STR_ZHANMENGGONGXIAN2973") + "[-]";
						}
					}
					break;
				case 4://成为
					// Here SubValue1 is a post id, which Global.GetBHZhiWu turns into the post
					// name.
					info = TMLocalization.Get("STR_WEIREN2974") + list[i].OtherRoleName + TMLocalization.Get("STR_CHENGWEILIAO2975") + Global.GetBHZhiWu(list[i].SubValue1);
					break;
				case 5://辞去了职务
					info = TMLocalization.Get("STR_XIANBUZUO2976");
					break;
				case 6://捐赠了道具
					{
						string Name = TMLocalization.Get("STR_DAOJU156");
						if (list[i].SubValue3 == -1)
						{
							// Here SubValue1 is an item id, which GoodVOLogic turns into the item
							// name.
							info = TMLocalization.Get("STR_JUANZENGLIAO2972") + GoodVOLogic.GetGoodsNameByID(list[i].SubValue1) + Name + "[-]";
						}
						else
						{
							info = TMLocalization.Get("STR_JUANZENGLIAO2972") + GoodVOLogic.GetGoodsNameByID(list[i].SubValue1) + Name + "," + TMLocalization.Get("STR_HUODE853") + list[i].SubValue3 + TMLocalization.Get("STR_ZHANMENGGONGXIAN2973");
						}
					}
					break;
				case 7://击败了头目
					{
						// SubValue1 is a monster id from the MonsterVO config. The message shows
						// the monster's SName, passed through GetLang, in brackets.
						MonsterVO monsterVo = ConfigVO<MonsterVO>.Instance.GetData(list[i].SubValue1);
						int mapCode = AldaRix.GameEngine.Logic.Global.GetNPCOrMonsterMapCodeByID(monsterVo.MapCode);
						string mapName = SettingMapVOLogic.GetMapNameByCode(mapCode);

						string engToKor = monsterVo.SName;
						info = TMLocalization.Get("STR_JIBAILIAOZHANMENG364") + "【" + AldaRix.GameEngine.Logic.Global.GetLang(engToKor) + "】";
					}
					break;
				case 8://把战盟主交给
					info = string.Format(TMLocalization.Get("STR_BATICHUZHANMENG5784"), list[i].OtherRoleName);
					break;
				case 9://提升战盟至
					info = string.Format(TMLocalization.Get("STR_TISHENGZHANMENGZHI2980"), list[i].SubValue1);
					break;
			}
			// Each row clones the Event_Item template under the grid, so earlier pages stay in
			// place and new rows are appended.
			GameObject Item = NGUITools.AddChild(m_Event_Grid.gameObject, m_Event_Item);
			Item.SetActive(true);
			//设置数据
			string[] _date = list[i].CreateTime.Split(' ');
			string[] date = _date[0].Split('-');
			GetLabel(Event_Item_Lbl_Time, Item).text = string.Format(TMLocalization.Get("STR_NIANYUERI2981"), date[0], date[1], date[2]);
			if (list[i].RoleZhiWu == (int)EBAHNGHUI_ROLEZHIWU.BANGZHU)
			{
				GetSprite(Event_Item_Spr_MengZhu, Item).gameObject.SetActive(true);
			}
			else if (list[i].RoleZhiWu == (int)EBAHNGHUI_ROLEZHIWU.FUBANGZHU)
			{
				GetSprite(Event_Item_Spr_FuMengZhu, Item).gameObject.SetActive(true);
			}
			else
			{
				GetSprite(Event_Item_Spr_FuMengZhu, Item).gameObject.SetActive(false);
			}
			GetLabel(Event_Item_Lbl_PlayerName, Item).text = list[i].RoleName;
			GetLabel(Event_Item_Lbl_Info, Item).text = info;
		}
		// The next request then asks for the following page. Page 9 is the upper bound, so further
		// scrolling keeps asking for page 9.
		CurrentPage++;
		if (CurrentPage>=9)
		{
			CurrentPage = 9;
		}
		m_Event_Grid.Reposition();
	}


	//显示申请列表
	public void DisplayApplyList()
	{
		
		// Without the shared queue nothing happens. Otherwise every row is rebuilt from scratch
		// and ApplyItemList is replaced.
		if (Super.GData.BangHuiUIItemQueue == null)
			return;
		m_ApplyPanel.SetActive(true);
		m_Apply_ScrollView.ResetPosition();
		TMTools.ClearAllChild(m_Apply_Grid.transform);
		ApplyItemList = new List<FightTeamEventItem>();
		for (int i = 0; i < Super.GData.BangHuiUIItemQueue.Count; i++)
		{
			GameObject Item = NGUITools.AddChild(m_Apply_Grid.gameObject, m_Apply_Item);
			Item.SetActive(true);
			FightTeamEventItem SetItem = Item.GetComponent<FightTeamEventItem>();
			SetItem.SetItemInfo(Super.GData.BangHuiUIItemQueue[i]);
			// A row's agree button only toggles that row's check box; replies are sent by the
			// window's agree and refuse buttons.
			SetItem.Btn_Agree.MouseLeftButtonUp = (s) =>
			{
				SetItem.Spr_CheckBox.enabled = !SetItem.Spr_CheckBox.enabled;
			};
			ApplyItemList.Add(SetItem);
		}
		m_Apply_Grid.Reposition();
	}
	#region UI component action

	//全选
	void OnClickSelectAll(bool isActive)
	{
		// The list is null until the Apply tab is built, so select-all before then changes no
		// rows.
		if (ApplyItemList != null)
		{
			for (int i = 0; i < ApplyItemList.Count; i++)
			{
				ApplyItemList[i].Spr_CheckBox.enabled = isActive;
			}
		}
	}

	//提交
	void OnSubmitAgree()
	{
		int num = 0;
		//检查列表
		for (int i = 0; i < ApplyItemList.Count; i++)
		{
			// A checked row is removed from ApplyItemList in place, and the i-- below keeps the
			// row that moves into slot i from being skipped.
			if (ApplyItemList[i].Spr_CheckBox.enabled)
			{
				//发送同意消息
				if (ApplyItemList[i].BangHuiUIData.BangHuiCmd == 1)
				{
                    GameInstance.Game.AddBHMember(ApplyItemList[i].BangHuiUIData.BHID, ApplyItemList[i].BangHuiUIData.OtherRoleID, ApplyItemList[i].BangHuiUIData.OtherRoleName);					
				}
				else
				{
					GameInstance.Game.SpriteAgreeToBHMember(ApplyItemList[i].BangHuiUIData.OtherRoleID, ApplyItemList[i].BangHuiUIData.BHID, ApplyItemList[i].BangHuiUIData.BHName, 1);
				}
				//移除列表中的数据
				if (Super.GData.BangHuiUIItemQueue != null)
				{
					// The record also leaves the shared queue. Once the queue is empty, activity
					// tip 15002 is switched off.
					Super.GData.BangHuiUIItemQueue.Remove(ApplyItemList[i].BangHuiUIData);
					if (Super.GData.BangHuiUIItemQueue.Count == 0)
					{
						ActivityTipManager.SetActivityTipItemActive(15002,false);
					}

				}
				DestroyImmediate(ApplyItemList[i].gameObject);
				ApplyItemList.RemoveAt(i);
				i--;
				num++;
			}
		}
		// num counts the handled rows. Zero shows the nothing-selected hint; otherwise the done
		// hint shows and the grid lays out the remaining rows again.
		if (num <= 0)
		{
			Super.HintMainText(TMLocalization.Get("STR_WEIXUANZHONGRENHEYONG5785"));
		}
		else
		{
			Super.HintMainText(TMLocalization.Get("STR_SHENPIWANCHENG5786"));
			m_Apply_Grid.Reposition();
		}
	}

	//拒绝
	void OnSubmitRefuse()
	{
		int num = 0;
		//检查列表
		for (int i = 0; i < ApplyItemList.Count; i++)
		{
			if (ApplyItemList[i].Spr_CheckBox.enabled)
			{
				num++;

				//发送拒绝消息
				if (ApplyItemList[i].BangHuiUIData.BangHuiCmd == 1)
				{
					GameInstance.Game.SpriteRefuseApplyToBHMember(ApplyItemList[i].BangHuiUIData.BHID, ApplyItemList[i].BangHuiUIData.OtherRoleID);
				}
				else
				{
					GameInstance.Game.SpriteAgreeToBHMember(ApplyItemList[i].BangHuiUIData.OtherRoleID, ApplyItemList[i].BangHuiUIData.BHID, ApplyItemList[i].BangHuiUIData.BHName, 0);
				}
				//移除列表中的数据
				if (Super.GData.BangHuiUIItemQueue != null)
				{
					Super.GData.BangHuiUIItemQueue.Remove(ApplyItemList[i].BangHuiUIData);
					if (Super.GData.BangHuiUIItemQueue.Count == 0)
					{
						ActivityTipManager.SetActivityTipItemActive(15002,false);
					}
				}

				// This uses the same in-place removal as OnSubmitAgree.
				DestroyImmediate(ApplyItemList[i].gameObject);
				ApplyItemList.RemoveAt(i);
				i--;
			}

		}
		if (num <= 0)
		{
            Super.HintMainText(TMLocalization.Get("STR_WEIXUANZHONGRENHEYONG5785"));
		}
		else
		{
			Super.HintMainText(TMLocalization.Get("STR_SHENPIWANCHENG5786"));
			m_Apply_Grid.Reposition();
		}
    }
    #endregion
}
