/*
 * Runs the warehouse window: it opens full-screen, loads its layout, and once loading finishes
 * makes sure the bag window and the new backpack window are open before showing stored goods.
 * Stored goods come from the server when the cached list is empty; otherwise the cache is redrawn
 * at once. Almost all drawing goes through the cached BeiBaoLogic, which is switched into CangKu
 * mode, given a tab and told to clear its icon cache and redraw. Static helpers find the open
 * warehouse instance so other code can add or remove icons without holding a reference.
 */
using System.Collections.Generic;
using AldaRix.Common;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Server;
using Server.Data;
using UnityEngine;

/// <summary>
/// 仓库界面
/// </summary>
public class CangKuUILogic : TMUIBase
{
    private GameObject m_SelectSprite;

    /// <summary>
    /// Set in OnUILoadFinish and null before then, which is why every method using it checks for
    /// null first.
    /// </summary>
    public NewBackpackUILogic backpack;

    public BeiBaoLogic beiLogic;

    /// <summary>
    /// 获取UI类型
    /// </summary>
    /// <returns></returns>
    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_CangKu;
    }

    /// <summary>
    /// 获取UI窗口层级 决定UI窗口间相互关系
    /// </summary>
    /// <returns></returns>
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
        // Reopening closes first, and Close runs Reset, so the bag window is shut and then
        // reopened in OnUILoadFinish.
        if (isOpen())
        {
            Close();
        }
        base.Open();
        m_bIsOpen = true;
        LoadUIByPath(UIConst.UI_DRAGONBAOCANGKU_PATH);
        LoadStaticInfo();
        OpenForm();
    }

	/// <summary>
	/// Initializes the component. （Load UI call the backcall function then call InitializeComponent）
	/// </summary>
	protected override void InitializeComponent(bool bSuccess)
	{
		base.InitializeComponent(bSuccess);
		GetComponent();
	}


    protected override void OnUILoadFinish(bool bSuccess)
	{
		
		// The bag window is cached in beiLogic whether it was already open or has just been opened
		// here.
		BeiBaoLogic beiBao = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_BeiBao) as BeiBaoLogic;
		if (beiBao != null && beiBao.isOpen() == false)
		{
			beiBao.Open();
		}
		beiLogic = beiBao;
        backpack = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_NewBackPack) as NewBackpackUILogic;
        if (backpack != null && backpack.isOpen() == false)
		{
			backpack.Open();
		}

		// Called after both windows are open, so the cached-data branch has an open beiLogic to
		// draw into.
		GetCangKuData();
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
	/// 发送获得包裹数据申请 RolePackageGridData
	/// </summary>
	private void GetCangKuData()
	{
        // Goes to the server only when the cached list is null or empty, and returns silently when
        // not in game or when there is no network object.
        if (Global.Data.PortableGoodsDataList == null || Global.Data.PortableGoodsDataList.Count <= 0)
        {
            if (Global.Data.PlayGame == false)
            {
                return;
            }

            if (GameUIFrameLogic.GetInstance().Net == null)
            {
                return;
            }
            // The request payload joins the current session's role ID and -1000 with a colon
            // separator.
            string s = TMTools.GetStringWithSplitStr(":", GameUIFrameLogic.GetInstance().Net.GetCurrentSession().RoleID, -1000);
            GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_GETGOODSLISTBYSITE, s);
        }
        else
        {
            RefreshStaticUI();
        }
	}

	/// <summary>
	/// Loads the static info.
	/// </summary>
	private void LoadStaticInfo()
	{
	}
	
	public void ShowCangKuBar()
	{
		// The bar is not shown when function 361 is forbidden or the new bag system has not been
		// opened.
		bool isForbidFun = Global.IsForbidFun(361, false);
        bool isOpen = GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.NewBagSystem);
        if (isForbidFun || isOpen == false)
        {
            return;
        }
		if (beiLogic != null && beiLogic.isOpen())
		{
			beiLogic.ShowCangKuBar();
		}
	}

	/// <summary>
	/// 重置
	/// </summary>
	private void Reset()
	{
		BeiBaoLogic beiBao = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_BeiBao) as BeiBaoLogic;
		if (beiBao != null && beiBao.isOpen())
		{
			beiBao.Close();
		}
	}

	/// <summary>
	/// UI与相关脚本关联变量赋值
	/// </summary>
	private void GetComponent()
	{
	}
	
	/// <summary>
	/// 刷新仓库UI
	/// </summary>
	public void RefreshCangKu(bool isBag = true)
	{
		// CurIndex is only updated when a storage entry exists for selectIndex, so it always holds
		// the last tab actually drawn.
		var cangkuItem = Global.Data.roleData.GetCangKuByID(BeiBaoLogic.selectIndex);
		if (cangkuItem != null)
		{
			RefreshCangKu(cangkuItem, isBag);
			BeiBaoLogic.CurIndex = BeiBaoLogic.selectIndex;
		}
	}
	
	/// <summary>
	/// 彻底销毁仓库里的道具
	/// </summary>
	public void DestoryGoodsInCangKu(MsgBagGoodsDestoryRsp rsp)
	{
		if (beiLogic != null && beiLogic.isOpen())
		{
			beiLogic.BaoMode = BaoGuoMode.CangKu;
			// The goods list is edited only when the type maps to an index above zero; the first
			// goods with a matching database ID is removed, then the loop stops.
			int tempIndex = BagSystemVO.GetIndexByID(rsp.m_type);
			if (tempIndex > 0)
			{
				List<GoodsData> dataList = Global.Data.NewCangKuGoodsDataList; 
				if (dataList != null)
				{
					for (int i = 0; i < dataList.Count;i ++)
					{
						GoodsData goodsData = dataList[i];
						if (goodsData != null && goodsData.Id == rsp.m_goodsDbId)
						{
							dataList.Remove(goodsData);
							break;
						}
					}
				}
				// Redraws only when the tab being shown matches the destroyed goods' type; other
				// tabs pick up the change when next drawn.
				if (BeiBaoLogic.CurIndex == rsp.m_type)
				{
					beiLogic.ClearGoodIconCacahe();
					beiLogic.RefreshGoods();
				}
			}
		}
		// The hint is shown even when the bag window is closed; reasons other than 1 and 2 show no
		// hint.
		if (rsp.m_reason == 1)
		{
			Super.HintMainText(DalbeNo.GetStringByLocalization("STR_CANGKU_PASSTIME"));
		}
		else if (rsp.m_reason == 2)
		{
			Super.HintMainText(DalbeNo.GetStringByLocalization("STR_CANGKU_USED"));
		}
	}
	
	public void RefreshCD()
	{
		BeiBaoLogic beiBao = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_BeiBao) as BeiBaoLogic;
		if (beiBao != null && beiBao.isOpen())
		{
			beiBao.ChangeZhengLiCD();
		}
	}

    public void RefreshCangKu(BagGridData data, bool isBag = true)
    {
		if (beiLogic != null && beiLogic.isOpen())
		{
			beiLogic.BaoMode = BaoGuoMode.CangKu;
			// A null data gives tab 0, which is what RefreshStaticUI relies on when it passes
			// null.
			int index = 0;
			if (data != null)
			{
				index = BagSystemVO.GetIndexByID(data.m_type);
			}
			beiLogic.ChangeTab(index);
            beiLogic.ClearGoodIconCacahe();
			beiLogic.RefreshGoods();
		}
    }

	public void RefreshToTop()
	{
		if (beiLogic != null && beiLogic.isOpen())
        {
			beiLogic.RefreshToTop();
		}
	}
    /// <summary>
    /// 刷新静态UI
    /// </summary>
    public void RefreshStaticUI()
    {
        RefreshCangKu(null, true);
    }
	
	/// <summary>
	/// 关闭仓库
	/// </summary>
	public void CloseBeiBao()
	{
		if (beiLogic != null && beiLogic.isOpen())
		{
			beiLogic.Close();
		}
	}
	
	/// <summary>
	/// 从道具中移除仓库道具
	/// </summary>
	public static  void RemoveGoods(GoodsData data)
	{
		// Does nothing unless the warehouse window exists, is open and has its bag logic.
		CangKuUILogic instance = GameUIFrameLogic.GetInstance()
                .GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_CangKu) as CangKuUILogic;
		if (instance != null && instance.isOpen() && instance.beiLogic != null)
		{
			instance.beiLogic.RemoveHouseCangkuIcon(data);
		}
	}

	/// <summary>
	/// 添加仓库到道具中
	/// </summary>
	public static void AddGoods(GoodsData gd)
	{
		CangKuUILogic instance = GameUIFrameLogic.GetInstance()
                .GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_CangKu) as CangKuUILogic;
		if (instance != null && instance.isOpen() && instance.beiLogic != null)
		{
			instance.beiLogic.AddHouseCangkuIcon(gd);
		}
	}

	/// <summary>
	/// 添加仓库到龙皇包内
	/// </summary>
	public void AddGood(GoodsData gd)
	{
		// Moves an item out of the warehouse view and into the backpack; RemoveGood does the
		// reverse and places the icon on tab CurIndex.
		if (beiLogic != null)
		{
			beiLogic.RemoveHouseCangkuIcon(gd);
		}
        if (backpack != null)
		{
			backpack.AddBackpackGoods(gd);
		}
	}

	/// <summary>
	/// 移除龙皇包内到仓库道具
	/// </summary>
	public void RemoveGood(GoodsData gd)
	{
		if (beiLogic != null)
		{
			beiLogic.AddHouseCangkuIcon(gd, BeiBaoLogic.CurIndex);
		}
        if (backpack != null)
		{
			backpack.RemoveBackpackGoods(gd);
		}
	}
}
