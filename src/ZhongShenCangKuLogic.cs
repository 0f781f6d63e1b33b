/*
 * Runs the full-screen ZhongShen warehouse window on top of the shared bag logic in BeiBaoLogic.
 * After loading, it reads the cooldown parameter and sends a request for the warehouse contents.
 * Received lists go through RefreshJinDanList into global data, sorted by bag slot.
 * RefreshStaticUI redraws the goods and attaches the shared backpack panel. Static helpers let
 * other code refresh or remove goods only while the window is open, and closing the window also
 * closes the shared backpack.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using AldaRix.GameEngine;
using AldaRix.UIEngine;
using Server.Data;
using AldaRix.GameEngine.Network;

public class ZhongShenCangKuLogic : BeiBaoLogic
{
    public CommonBackPackUILogic backpack;

    public ZhongShenCangKuLogic()
        : base()
    {
    }

    /// <summary>
    /// 获取该UI的类型
    /// </summary>
    /// <returns></returns>
    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_ZhongShenCangku;
    }

    /// <summary>
    /// 打开窗口时的UI层级
    /// </summary>
    /// <returns></returns>
    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }

    /// <summary>
    /// 打开UI界面
    /// </summary>
    public override void Open()
    {
        this.m_bIsFullScreenUI = true;
        // Reopening closes the open window first; m_bIsOpen is set before the prefab load starts.
        if (this.isOpen())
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
        // Reads the cooldown from the system parameter CangKuTime before sending the warehouse
        // data request.
        CdTime = ConfigSystemParam.GetSystemParamIntNumByName("CangKuTime");
        //获取中神藏库数据
        GameInstance.Game.SpriteGetZhongShenCangKuDataList(2001);
    }

    /// <summary>
    /// 关闭
    /// </summary>
    public override void Close()
    {
        // The shared backpack, which RefreshStaticUI opens attached to this panel, is closed
        // before the base close.
        Reset();
        base.Close();
    }

    /// <summary>
    /// 载入静态显示信息
    /// </summary>
    private void LoadStaticInfo()
    {
    }

    /// <summary>
    /// 重置界面
    /// </summary>
    private void Reset()
    {

        if (CommonBackPackUILogic.CommonBackInstance != null)
        {
            CommonBackPackUILogic.CommonBackInstance.Close();
        }
    }

    /// <summary>
    /// 获取框架资源
    /// </summary>
    private void GetComponent()
    {

    }

    /// <summary>
    /// 刷新金丹物品列表
    /// </summary>
    /// <param name="tmpGoodsDataList"></param>
    public void RefreshJinDanList(List<GoodsData> tmpGoodsDataList)
    {
        // A null list is stored as null; otherwise it is sorted in place by ascending BagIndex
        // before being stored globally.
        if (tmpGoodsDataList != null)
            tmpGoodsDataList.Sort(goodsDataList_Sort);
        AldaRix.GameEngine.Logic.Global.Data.ZhongShenGoodsDataList = tmpGoodsDataList;
    }

    private int goodsDataList_Sort(GoodsData x, GoodsData y)
    {
        // Subtraction comparer: negative when x sits in an earlier bag slot.
        return x.BagIndex - y.BagIndex;
    }

    /// <summary>
    /// 更新静态信息
    /// </summary>
    public void RefreshStaticUI()
    {
        // The warehouse mode is set before RefreshGoods runs.
        this.BaoMode = AldaRix.GameEngine.Logic.BaoGuoMode.ZhongShenCangKu;
        RefreshGoods();
        // Opens the shared backpack in BackPack mode, attached to this window's panel at its
        // origin, only if it is not already open. Any existing instance is then cached in
        // backpack.
        if (CommonBackPackUILogic.CommonBackInstance == null || !CommonBackPackUILogic.CommonBackInstance.isOpen())//背包
        {
            DalbeNo.AddCommonBackPack(this.m_aTMPanel.GetComponent<UIPanel>(), new Vector3(0, 0, 0),AldaRix.GameEngine.Logic.BaoGuoMode.BackPack);
        }
        var tmp = CommonBackPackUILogic.CommonBackInstance;
        if (tmp != null)
        {
            backpack = tmp;
        }
    }

    public static void RemoveGoods(GoodsData data)
    {
        // Acts only when the warehouse window exists and is open; otherwise the call does nothing.
        var instance = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ZhongShenCangku) as ZhongShenCangKuLogic;
        if (instance != null && instance.isOpen())
        {
            instance.RemoveZhongShenCangKuGoodIcon(data);
        }
    }

    public static void RefreshBaoZangGoods()
    {
        var instance = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ZhongShenCangku) as ZhongShenCangKuLogic;
        if (instance != null && instance.isOpen())
        {
            instance.RefreshGoods();
        }
    }

}
