/*
 * Shows a full-screen window of today's direct-purchase gifts. On load it hides the row template
 * and queries the server. NotifyGiftList stores the reply, sets IsZhiGouOpen, and builds one row
 * with name and price per gift that has a ZhiGouItemVO. A free gift's button claims it from the
 * server; any other gift's button sends a purchase-state request with the item's product id, value
 * and StraightBuyID. NotifyGiftFree queries the list again after a free claim, and
 * PaySuccessCallBack shows a success hint on a successful payment.
 */
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Network;
using Server.Data;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 每日直购: 今天的礼包 (直购项) 的名字和价格, 买了几次; 免费的领取 (1307), 别的向服务器下单由平台支付
/// </summary>
public class FuLiPartZhiGouLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";
    private const string n_Grid = "Grid";
    private const string n_Item = "FuLiPartZhiGouItem";
    private const string n_Name_Lbl = "Name_Lbl";
    private const string n_Price_Lbl = "Price_Lbl";
    private const string n_BtnBuy = "BtnBuy";
    private const string n_Done = "yiwancheng";

    private TMButton m_CloseBtn;

    public FuLiPartZhiGouLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindow_FuLiItemZhiGou;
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
        LoadUIByPath(UIConst.UI_FULIPARTZHIGOU_PATH);
        OpenForm();
    }

    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        m_CloseBtn = GetTMButton(n_CloseBtn);
        if (m_CloseBtn != null)
        {
            m_CloseBtn.MouseLeftButtonUp = OnCloseBtnClick;
        }
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        GetGameObject(n_Item).SetActive(false);
        GameInstance.Game.SpriteQueryDailyZhiGouInfo();
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    /// <summary>
    /// 每日直购是否开放 (收到的礼包列表不为空)
    /// </summary>
    public static bool IsZhiGouOpen = true;

    /// <summary>
    /// 今日的直购礼包
    /// </summary>
    public DailyZhiGouGiftInfoList m_GiftList;

    /// <summary>
    /// 有免费礼包可领
    /// </summary>
    public bool m_IsGiftFree;

    public void NotifyGiftList(DailyZhiGouGiftInfoList list)
    {
        m_GiftList = list;
        // IsZhiGouOpen is static, so it outlives this window and holds the result of the last list
        // received.
        IsZhiGouOpen = list != null;
        GameObject grid = GetGameObject(n_Grid);
        GameObject template = GetGameObject(n_Item);
        TMTools.ClearAllChild(grid.transform);
        // A null giftList yields an empty grid rather than an error.
        for (int i = 0; list.giftList != null && i < list.giftList.Count; i++)
        {
            DailyZhiGouGiftInfo gift = list.giftList[i];
            ZhiGouItemVO item = ZhiGouVO.GetZhiGouItemVOByID(gift.GiftID);
            // Gifts whose GiftID has no ZhiGouItemVO are skipped and get no row.
            if (item == null)
            {
                continue;
            }
            GameObject go = NGUITools.AddChild(grid, template);
            go.name = item.ID.ToString();
            go.SetActive(true);
            GetLabel(n_Name_Lbl, go).text = item.Name;
            GetLabel(n_Price_Lbl, go).text = string.Format(TMLocalization.Get("STR_YUAN10"), item.jiage);
            // Only a free gift already bought at least once counts as taken; a paid gift keeps its
            // buy button whatever its BuyTimes.
            bool taken = gift.IsFree > 0 && gift.BuyTimes > 0;
            TMButton btnBuy = GetTMButton(n_BtnBuy, go);
            btnBuy.gameObject.SetActive(!taken);
            // gift and item are loop locals, so each delegate acts on its own row's gift.
            btnBuy.MouseLeftButtonUp = delegate(GameObject btn)
            {
                if (gift.IsFree > 0)
                {
                    GameInstance.Game.SpriteGetDailyZhiGouFreeGift();
                }
                else
                {
                    // 服务器回复订单(TENCENT_PAYTRY)后由平台支付
                    GameInstance.Game.SendZhiGouStateRequest(item.ProductID, item.Value, item.StraightBuyID);
                }
            };
            GetGameObject(n_Done, go).SetActive(taken);
        }
        grid.GetComponent<UIGrid>().Reposition();
    }

    /// <summary>
    /// 领到了免费礼包: 重新取今天的礼包
    /// </summary>
    public void NotifyGiftFree(bool isFree)
    {
        m_IsGiftFree = isFree;
        // This is the same query sent when the window loads.
        GameInstance.Game.SpriteQueryDailyZhiGouInfo();
    }

    /// <summary>
    /// 平台支付的结果: 成功时重新取礼包
    /// </summary>
    public void PaySuccessCallBack(bool success, int zhiGouID, string jsonMsg)
    {
        if (!success)
        {
            // A failed payment shows nothing.
            return;
        }
        Super.HintMainText(TMLocalization.Get("STR_CAOZUOCHENGGONG5924"));
    }
}
