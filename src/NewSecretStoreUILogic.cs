/*
 * Shows a full-screen store window that sells one direct-purchase item per stage. UIPath,
 * StoreInfo and RequestAward are virtual, so a subclass can reuse this window with another layout,
 * store data and claim request. After loading, InitController fills the labels from the
 * ZhiGouItemVO for the store's currStage. Buy sends a purchase-state request for that item, and
 * Get asks for the award.
 */
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;

/// <summary>
/// 新神秘商人
/// </summary>
public class NewSecretStoreUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public NewSecretStoreUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_NewSecretStore;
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
        LoadUIByPath(UIPath());
        OpenForm();
    }

    /// <summary>
    /// BuyBtn and GetBtn are looked up without a null check, so the layout must contain both.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        m_CloseBtn = GetTMButton(n_CloseBtn);
        if (m_CloseBtn != null)
        {
            m_CloseBtn.MouseLeftButtonUp = OnCloseBtnClick;
        }
        GetTMButton("BuyBtn").MouseLeftButtonUp = OnBuyBtnClick;
        GetTMButton("GetBtn").MouseLeftButtonUp = OnGetBtnClick;
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        InitController();
    }

    protected virtual string UIPath()
    {
        return UIConst.UI_NEWSECRETSTORE_PATH;
    }

    /// <summary>
    /// 这个商人的数据
    /// </summary>
    protected virtual SecreStoreInfo StoreInfo()
    {
        return Global.Data.newSecreStoreInfo;
    }

    /// <summary>
    /// 领取买下的物品的请求
    /// </summary>
    protected virtual void RequestAward()
    {
        GameInstance.Game.CMD_SPR_NEWSECRESTORE_AWARD_Request();
    }

    /// <summary>
    /// 商人这一期卖的直购项 (SecreStoreInfo.currStage)
    /// </summary>
    private ZhiGouItemVO CurItem()
    {
        SecreStoreInfo info = StoreInfo();
        // Null store info or no matching item gives null, which makes Buy do nothing and leaves
        // the labels unfilled.
        return null != info ? ZhiGouVO.GetZhiGouItemVOByID(info.currStage) : null;
    }

    /// <summary>
    /// 买: 直购下单 (CANBUYZHIGOU), 服务器回复后平台支付
    /// </summary>
    private void OnBuyBtnClick(GameObject go)
    {
        ZhiGouItemVO item = CurItem();
        if (null != item)
        {
            GameInstance.Game.SendZhiGouStateRequest(item.ProductID, item.Value, item.StraightBuyID);
        }
    }

    /// <summary>
    /// 领取买下的物品
    /// </summary>
    private void OnGetBtnClick(GameObject go)
    {
        RequestAward();
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    /// <summary>
    /// 商店的控件已就绪 (打开后服务器数据到达)
    /// </summary>
    public bool m_IsInited = false;

    public void InitController()
    {
        // Set before the item check, so it is true even when nothing could be shown.
        m_IsInited = true;
        ZhiGouItemVO item = CurItem();
        if (null == item)
        {
            return;
        }
        GetLabel("ItemName").text = item.Name;
        GetLabel("ItemDes").text = item.Des;
        GetLabel("Price").text = item.jiage;
        int goodsID = 0;
        // If Goods is not a plain integer, goodsID stays 0 and the label is left empty.
        int.TryParse(item.Goods, out goodsID);
        GetLabel("Goods").text = goodsID > 0 ? GoodsManager.GetGoodsNameByID(goodsID) : string.Empty;
    }

    /// <summary>
    /// 平台支付的结果
    /// </summary>
    public void PaySuccessCallBack(bool success, int zhiGouID, string jsonMsg)
    {
        // A failure shows nothing; zhiGouID and jsonMsg are not read here.
        if (success)
        {
            Super.HintMainText(TMLocalization.Get("STR_CAOZUOCHENGGONG5924"));
        }
    }
}
