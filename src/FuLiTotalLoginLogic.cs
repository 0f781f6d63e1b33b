/*
 * Shows a full-screen window of cumulative login rewards. On load it draws from the cached
 * MyHuoDongData, if any, then queries the server. The static OnTotalLoginInfo handles the reply by
 * updating IsActivityEnd and, when this window is open, redrawing it through RefreshData.
 * RefreshData lists one row per FuLiTotalLoginVO entry. It treats the entry's ID as the required
 * day count and bit i of LoginGiftState as the claimed flag for the i-th entry.
 */
using AldaRix.Common;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;

/// <summary>
/// 累计登录: 角色累计登录的天数 (HuodongData.LoginNum), 各档 (FuLiTotalLogin.xml) 的天数和奖励, 领过的
/// (LoginGiftState 的位); 天数够了的领取 (GETTOTALLOGINAWARD)
/// </summary>
public class FuLiTotalLoginLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";
    private const string n_LoginNum_Lbl = "LoginNum_Lbl";
    private const string n_Grid = "Grid";
    private const string n_Item = "Item";
    private const string n_Day_Lbl = "Day_Lbl";
    private const string n_Award_Lbl = "Award_Lbl";
    private const string n_BtnGet = "BtnGet";
    private const string n_Done = "yiwancheng";

    private TMButton m_CloseBtn;

    public FuLiTotalLoginLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindow_FuLiTotalLogin;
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
        LoadUIByPath(UIConst.UI_FULITOTALLOGIN_PATH);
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
        // Drawing the cached data first fills the window before the server reply arrives.
        if (null != Global.Data.MyHuoDongData)
        {
            RefreshData(Global.Data.MyHuoDongData);
        }
        GameInstance.Game.SpriteQueryTotalLoginInfoCmd();
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    /// <summary>
    /// 累计登录活动已结束 (各档都领过了)
    /// </summary>
    public static bool IsActivityEnd = false;

    /// <summary>
    /// 累计登录的信息到了 (QUERYTOTALLOGININFO): 各档都领过时活动结束
    /// </summary>
    public static void OnTotalLoginInfo(HuodongData data)
    {
        ListView<FuLiTotalLoginVO> list = ConfigVO<FuLiTotalLoginVO>.Instance.GetDataList();
        // all has one set bit per config entry: with 3 entries it is (1 << 3) - 1 = 7, binary 111.
        int all = (1 << list.Count) - 1;
        // With state 5 (binary 101) the middle tier is unclaimed, so 5 & 7 = 5, not 7, and the
        // activity is not over; an empty config never counts as ended.
        IsActivityEnd = list.Count > 0 && (data.LoginGiftState & all) == all;
        FuLiTotalLoginLogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_FuLiTotalLogin) as FuLiTotalLoginLogic;
        // The static flag updates even when the window is closed; only an open window is redrawn.
        if (null != logic && logic.isOpen())
        {
            logic.RefreshData(data);
        }
    }

    public void RefreshData(HuodongData data)
    {
        GetLabel(n_LoginNum_Lbl).text = data.LoginNum.ToString();
        GameObject grid = GetGameObject(n_Grid);
        GameObject template = GetGameObject(n_Item);
        TMTools.ClearAllChild(grid.transform);
        ListView<FuLiTotalLoginVO> list = ConfigVO<FuLiTotalLoginVO>.Instance.GetDataList();
        for (int i = 0; i < list.Count; i++)
        {
            int day = list[i].ID;
            // Bits follow config order, not day numbers: the second entry uses bit 1 (value 2)
            // whatever its day.
            bool gained = (data.LoginGiftState & (1 << i)) != 0;
            GameObject go = NGUITools.AddChild(grid, template);
            go.name = day.ToString();
            go.SetActive(true);
            GetLabel(n_Day_Lbl, go).text = day.ToString();
            GetLabel(n_Award_Lbl, go).text = GoodsManager.GetGoodsListText(GoodsManager.GetDummyGoodsDataList(list[i].AwardGoods));
            TMButton btnGet = GetTMButton(n_BtnGet, go);
            btnGet.gameObject.SetActive(!gained);
            // With LoginNum 3, a day-5 tier's button shows but is disabled.
            btnGet.isEnabled = data.LoginNum >= day;
            btnGet.MouseLeftButtonUp = delegate(GameObject btn)
            {
                // day is a loop local, so each button claims its own tier.
                GameInstance.Game.SpriteGetTotalLoginAward(day);
            };
            GetGameObject(n_Done, go).SetActive(gained);
        }
        grid.GetComponent<UIGrid>().Reposition();
    }
}
