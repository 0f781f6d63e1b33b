/*
 * A full-screen warehouse window built on the backpack base class. Opening loads the UI. After
 * load it reads the CangKuTime param into CdTime and requests the house goods list.
 * RefreshJinDanList stores that list sorted by BagIndex in global data. RefreshStaticUI switches
 * the mode, redraws goods and attaches the shared backpack panel, which Close closes again.
 */
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Server.Data;
using System.Collections.Generic;
using UnityEngine;

public class BaoZangLogic : BeiBaoLogic
{
  
    private GameObject m_SelectSprite;

    public CommonBackPackUILogic backpack;

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_DragonCangku;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = true;
        if (isOpen())
        {
            Close();
        }
        base.Open();
        m_bIsOpen = true;
        LoadUIByPath(UIConst.UI_CANGKUNEW_PATH);
        LoadStaticInfo();
        OpenForm();
    }

    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        GetComponent();
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        CdTime = ConfigSystemParam.GetSystemParamIntNumByName("CangKuTime");
        AldaRix.GameEngine.Network.GameInstance.Game.SpriteGetJinDanGoodsDataList((int)BackType.tBackHouse);
    }

    public override void Close()
    {
        Reset();
        base.Close();
    }

    private void LoadStaticInfo()
    {
        
    }

    private void Reset()
    {
        if (CommonBackPackUILogic.CommonBackInstance != null)
        {
            CommonBackPackUILogic.CommonBackInstance.Close();
        }
    }

    private void GetComponent()
    {
        
    }


    //加载精灵仓库道具
    public void RefreshJinDanList(List<GoodsData> tmpGoodsDataList)
    {
        if (tmpGoodsDataList != null)
        {
            // Sorts ascending by BagIndex, so indices 5 and 2 become 2 then 5. A null list is
            // stored as null.
            tmpGoodsDataList.Sort(this.goodsDataList_Sort);
        }
        Global.Data.JinDanGoodsDataList = tmpGoodsDataList;
    }

    private int goodsDataList_Sort(GoodsData x, GoodsData y)
    {
        return x.BagIndex - y.BagIndex;
    }

    public void RefreshStaticUI()
    {
        BaoMode = BaoGuoMode.JingLingCangKu;
        RefreshGoods();
        // A backpack panel is added only when none exists or the existing one is closed. That
        // panel is then kept in backpack.
        if (CommonBackPackUILogic.CommonBackInstance == null ||
           !CommonBackPackUILogic.CommonBackInstance.isOpen())
        {
            DalbeNo.AddCommonBackPack(m_aTMPanel.GetComponent<UIPanel>(), new Vector3(0, 0, 0), BaoGuoMode.BackPack);
        }
        CommonBackPackUILogic tmpBackPackLogic = CommonBackPackUILogic.CommonBackInstance;
        if (tmpBackPackLogic != null)
        {
            this.backpack = tmpBackPackLogic;
        }
    }

    /// <summary>
    /// Does nothing unless the warehouse window is registered and open.
    /// </summary>
    public static void RemoveGoods(GoodsData data)
    {
        BaoZangLogic tmpLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_DragonCangku) as BaoZangLogic;
        if (tmpLogic != null && tmpLogic.isOpen())
        {
            tmpLogic.RemoveHouseBaoZangGoodIcon(data);
        }
    }

    public static void RefreshBaoZangGoods()
    {
        BaoZangLogic tmpLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_DragonCangku) as BaoZangLogic;
        if (tmpLogic != null && tmpLogic.isOpen())
        {
            tmpLogic.RefreshGoods();
        }
    }
}
