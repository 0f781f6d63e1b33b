using Server.Data;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 交易行购买
/// </summary>
public class BuyUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public BuyUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_Trade_Buy;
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
        LoadUIByPath(UIConst.UI_BUY_PATH);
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

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    /// <summary>
    /// 交易行物品列表 (the reply is MARKETGOODSLIST2, 659)
    /// </summary>
    private const int CMD_SPR_MARKETGOODSLIST2 = 659;

    /// <summary>
    /// 新交易行 (the new trade layouts)
    /// </summary>
    public static bool isNewJiaoYi = true;

    /// <summary>
    /// 打开时选中的分类和要搜索的物品名 (set by the guide before opening)
    /// </summary>
    public static int selectIndex = 0;
    public static string selectGoodsName = string.Empty;

    private SaleGoodsSearchResultData m_SearchResult;

    public static BuyUILogic Instance
    {
        get { return GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_Trade_Buy) as BuyUILogic; }
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        SendGoodsListRequest();
    }

    /// <summary>
    /// 请求物品列表 of the selected category (and name)
    /// </summary>
    public void SendGoodsListRequest()
    {
        GameInstance.Game.SendMessage((TCPGameServerCmds)CMD_SPR_MARKETGOODSLIST2, string.Format("{0}:{1}:{2}", Global.Data.roleData.RoleID, selectIndex, selectGoodsName));
    }

    /// <summary>
    /// 物品列表
    /// </summary>
    public void InitGoodItemList(SaleGoodsSearchResultData data)
    {
        m_SearchResult = data;
        selectGoodsName = string.Empty;
    }
}
