/*
 * Face-to-face trade window. Open sets the static Instance, and after load the window adds the
 * common backpack to its panel, shows the other role's name and draws the current exchange data.
 * Every player action — put in, take back, money, confirm and close — becomes a GOODSEXCHANGE
 * request through SendExchange. The displayed trade changes only when RefreshExchangeData runs
 * again on new Global.Data. Close clears Instance and also closes the backpack.
 */
using System.Collections.Generic;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Common;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;

/// <summary>
/// 面对面交易: 对方的名字, 双方放入的物品和金币, 谁已确认; 旁边是交易用的背包(物品提示上"放入"放进交易).
/// 放入金币、确认、撤销都发GOODSEXCHANGE, 服务器推送交易的内容(EXCHANGEDATA)
/// </summary>
public class P2PTradeUILogic : TMUIBase
{
    /// <summary>
    /// 打开中的界面, 关闭后为 null
    /// </summary>
    public static P2PTradeUILogic Instance;

    private const string n_CloseBtn = "CloseBtn";
    private const string n_OtherName = "OtherName";
    private const string n_MyGoodsGrid = "MyGoodsGrid";
    private const string n_OtherGoodsGrid = "OtherGoodsGrid";
    private const string n_MyMoney = "MyMoney";
    private const string n_OtherMoney = "OtherMoney";
    private const string n_MoneyInput = "MoneyInput";
    private const string n_MyDone = "MyDone";
    private const string n_OtherDone = "OtherDone";
    private const string n_SureBtn = "SureBtn";

    /// <summary>
    /// 交易类型(GOODSEXCHANGE)
    /// </summary>
    private const int EXCHANGE_CANCEL = 4;
    private const int EXCHANGE_ADDGOODS = 5;
    private const int EXCHANGE_REMOVEGOODS = 6;
    private const int EXCHANGE_MONEY = 7;
    private const int EXCHANGE_DONE = 9;

    private TMButton m_CloseBtn;
    private UILabel m_OtherName;
    private GameObject m_MyGoodsGrid;
    private GameObject m_OtherGoodsGrid;
    private UILabel m_MyMoney;
    private UILabel m_OtherMoney;
    private UIInput m_MoneyInput;
    private GameObject m_MyDone;
    private GameObject m_OtherDone;
    private TMButton m_SureBtn;
    private List<GoodsIcon> m_Icons = new List<GoodsIcon>();

    public P2PTradeUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_P2PTrade;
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
        // Instance is set before the prefab loads and cleared again in Close.
        Instance = this;
        LoadUIByPath(UIConst.UI_P2PTRADE_PATH);
        OpenForm();
    }

    /// <summary>
    /// Submitting the money input sends its text as EXCHANGE_MONEY after
    /// ConvertExt.SafeConvertToInt32. SureBtn sends EXCHANGE_DONE with parameter 0.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        m_CloseBtn = GetTMButton(n_CloseBtn);
        if (m_CloseBtn != null)
        {
            m_CloseBtn.MouseLeftButtonUp = OnCloseBtnClick;
        }
        m_OtherName = GetLabel(n_OtherName);
        m_MyGoodsGrid = GetGameObject(n_MyGoodsGrid);
        m_OtherGoodsGrid = GetGameObject(n_OtherGoodsGrid);
        m_MyMoney = GetLabel(n_MyMoney);
        m_OtherMoney = GetLabel(n_OtherMoney);
        m_MyDone = GetGameObject(n_MyDone);
        m_OtherDone = GetGameObject(n_OtherDone);
        m_MoneyInput = GetUIInput(n_MoneyInput);
        if (m_MoneyInput != null)
        {
            EventDelegate.Add(m_MoneyInput.onSubmit, delegate
            {
                SendExchange(EXCHANGE_MONEY, ConvertExt.SafeConvertToInt32(m_MoneyInput.value));
            });
        }
        m_SureBtn = GetTMButton(n_SureBtn);
        if (m_SureBtn != null)
        {
            m_SureBtn.MouseLeftButtonUp = delegate (GameObject go) { SendExchange(EXCHANGE_DONE, 0); };
        }
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        // The backpack is attached to this window's UIPanel in BaoGuoMode.JiaoYi; Close later
        // closes CommonBackInstance.
        DalbeNo.AddCommonBackPack(m_aTMPanel.GetComponent<UIPanel>(), Vector3.zero, BaoGuoMode.JiaoYi);
        // m_OtherRoleID must already be set at this point. The name is looked up again now that
        // m_OtherName has been found.
        InitOtherRoleInfo(m_OtherRoleID);
        RefreshExchangeData();
    }

    /// <summary>
    /// 关闭即撤销交易
    /// </summary>
    private void OnCloseBtnClick(GameObject go)
    {
        // The cancel request goes out before the window closes, so closing always withdraws from
        // the trade.
        SendExchange(EXCHANGE_CANCEL, 0);
        CloseByPublicUI(null, false);
    }

    public override void Close()
    {
        Instance = null;
        // The icon list is emptied here without releasing each icon; only RefreshExchangeData
        // releases icons.
        m_Icons.Clear();
        if (CommonBackPackUILogic.CommonBackInstance != null)
        {
            CommonBackPackUILogic.CommonBackInstance.Close();
        }
        base.Close();
    }

    private void SendExchange(int exchangeType, long param)
    {
        // Every request carries the other role, the type code, the current Global.Data.ExchangeID
        // and one parameter. The parameter is the goods Id for add and remove, the amount for
        // money, and 0 otherwise.
        GameInstance.Game.SpriteGoodsExchange(m_OtherRoleID, exchangeType, Global.Data.ExchangeID, param);
    }

    /// <summary>
    /// 交易用的背包里点了"放入": 物品放进交易
    /// </summary>
    public void PutInGoods(GoodsData goods)
    {
        if (goods != null)
        {
            SendExchange(EXCHANGE_ADDGOODS, goods.Id);
        }
    }

    /// <summary>
    /// 交易的对方
    /// </summary>
    public int m_OtherRoleID;

    public void InitOtherRoleInfo(int otherRoleID)
    {
        m_OtherRoleID = otherRoleID;
        RoleData other;
        // When the label is missing or the role is not in OtherRoles, the name is left unchanged,
        // but m_OtherRoleID is still stored.
        if (m_OtherName != null && Global.Data.OtherRoles.TryGetValue(otherRoleID, out other))
        {
            m_OtherName.text = Global.FormatRoleName(other);
        }
    }

    /// <summary>
    /// 交易的物品变了 (Global.Data 里的交易数据): 双方的物品, 金币和是否已确认
    /// </summary>
    public void RefreshExchangeData()
    {
        ExchangeData data = Global.Data.ExchangeDataItem;
        // Old icons are released and the list is cleared before redrawing. Even when there is no
        // data, the grids end up empty.
        for (int i = 0; i < m_Icons.Count; i++)
        {
            ReleaseGoodIcons(m_Icons[i]);
        }
        m_Icons.Clear();
        if (data == null || m_MyGoodsGrid == null)
        {
            return;
        }
        // Exchange data is kept by requester and agreer, and this flag picks which side is "mine".
        // If this player requested the trade, RequestGoodsList fills my grid and AgreeGoodsList
        // fills the other's; otherwise the lists swap.
        bool isRequest = data.RequestRoleID == Global.Data.RoleID;
        ShowGoods(m_MyGoodsGrid, isRequest ? data.RequestGoodsList : data.AgreeGoodsList, true);
        ShowGoods(m_OtherGoodsGrid, isRequest ? data.AgreeGoodsList : data.RequestGoodsList, false);
        m_MyMoney.text = (isRequest ? data.RequestMoney : data.AgreeMoney).ToString();
        m_OtherMoney.text = (isRequest ? data.AgreeMoney : data.RequestMoney).ToString();
        // A done flag above 0 shows that side's confirmed mark.
        m_MyDone.SetActive((isRequest ? data.RequestDone : data.AgreeDone) > 0);
        m_OtherDone.SetActive((isRequest ? data.AgreeDone : data.RequestDone) > 0);
    }

    /// <summary>
    /// 一方放入的物品: 自己的在提示上可以取回
    /// </summary>
    private void ShowGoods(GameObject grid, List<GoodsData> goodsList, bool mine)
    {
        // A null list draws no icons, but the grid is still repositioned.
        for (int i = 0; goodsList != null && i < goodsList.Count; i++)
        {
            GoodsData goods = goodsList[i];
            GoodsIcon icon = GetGoodsIcon(goods);
            icon.SetIconParent(grid.transform);
            icon.OnMouseButtonUp = delegate (GameObject go)
            {
                // My goods open their tip as Exchange-owned, while the other side's goods open it
                // as OtherRole.
                TMTools.ShowTip(icon, TipTypes.GoodsText, mine ? GoodsOwnerTypes.Exchange : GoodsOwnerTypes.OtherRole, goods);
            };
            icon.DPSelectedItem = delegate (object sender, DPSelectedItemEventArgs e)
            {
                // Only icons on my side act on the take-back operation from the tip, by sending
                // EXCHANGE_REMOVEGOODS with the goods Id.
                if (mine && e.IDType == (int)TipsOperationTypes.Quhui)
                {
                    SendExchange(EXCHANGE_REMOVEGOODS, goods.Id);
                }
            };
            m_Icons.Add(icon);
        }
        UIGrid uiGrid = grid.GetComponent<UIGrid>();
        if (uiGrid != null)
        {
            uiGrid.repositionNow = true;
        }
    }

    /// <summary>
    /// 交易结束: 关闭
    /// </summary>
    public static void CloseP2PTrade()
    {
        // The window is found by its type rather than through Instance, and it is closed only if
        // it is open.
        P2PTradeUILogic ui = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_P2PTrade) as P2PTradeUILogic;
        if (ui != null && ui.isOpen())
        {
            ui.Close();
        }
    }
}
