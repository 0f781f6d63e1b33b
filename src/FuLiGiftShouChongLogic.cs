/*
 * Shows the first-charge reward and the cumulative-charge tiers, each with a diamond amount, a
 * reward text and a claim button whose look follows a server state. Tier amounts and rewards come
 * from ChongZhiHuiKuiVO for each activity. The state arrays come from Global.Data when the panel
 * loads, and from ReSetUIByCommd and ReSetFistUIByCommd after that. ShowTiers and SetState are
 * static, so FuLiGiftTeHuiLogic builds its tier list with the same code. Any panel passed to
 * ShowTiers must have nodes named TierGrid, TierItem, BtnGet, yiwancheng, ZuanShi_Lbl and
 * Award_Lbl.
 */
using System.Collections.Generic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 首充: 首充 (充值活动1) 和累计充值各档 (充值活动38) 要充的钻石, 奖励 (ChongZhiHuiKui.xml) 和状态 (0 未达到, 1 可领, 2 已领),
/// 可领的领取 (637); 充值按钮打开充值界面
/// </summary>
public class FuLiGiftShouChongLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";
    private const string n_ChongZhiBtn = "ChongZhiBtn";
    private const string n_FirstGet = "FirstBtnGet";
    private const string n_FirstDone = "FirstYiLingQu";
    private const string n_FirstZuanShi = "FirstZuanShi_Lbl";
    private const string n_FirstAward = "FirstAward_Lbl";
    private const string n_TierGrid = "TierGrid";
    private const string n_TierItem = "TierItem";
    private const string n_BtnGet = "BtnGet";
    private const string n_Done = "yiwancheng";
    private const string n_ZuanShi = "ZuanShi_Lbl";
    private const string n_Award = "Award_Lbl";

    /// <summary>
    /// 充值活动: 首充, 累计充值
    /// </summary>
    private const int FirstActivity = 1;
    private const int LeiJiActivity = 38;

    private TMButton m_CloseBtn;

    public FuLiGiftShouChongLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindow_FuLiGiftShouChong;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }

    /// <summary>
    /// If the window is already open it is closed first, so base.Open, the prefab load and OpenForm
    /// always start from a closed window.
    /// </summary>
    public override void Open()
    {
        m_bIsFullScreenUI = true;
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_FULIGIFTSHOUCHONG_PATH);
        OpenForm();
    }

    /// <summary>
    /// Handlers are set with =, which replaces any earlier delegate instead of adding one. The
    /// first-charge claim always asks for tier 0 of activity 1, which is the only tier
    /// ReSetFistUIByCommd displays.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        m_CloseBtn = GetTMButton(n_CloseBtn);
        if (m_CloseBtn != null)
        {
            m_CloseBtn.MouseLeftButtonUp = OnCloseBtnClick;
        }
        GetTMButton(n_ChongZhiBtn).MouseLeftButtonUp = OnChongZhiBtnClick;
        GetTMButton(n_FirstGet).MouseLeftButtonUp = delegate(GameObject go)
        {
            GameInstance.Game.GetPayActiveAward(FirstActivity, 0);
        };
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        // Both blocks are drawn from state arrays already held in Global.Data, so no query is sent
        // when the panel opens.
        ReSetUIByCommd(Global.Data.leijiState, true);
        ReSetFistUIByCommd(Global.Data.firstState);
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    private void OnChongZhiBtnClick(GameObject go)
    {
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_ChongZhi, true, true, true, true);
    }

    /// <summary>
    /// 领取按钮 (只在可领时能点) 和已领的标记
    /// </summary>
    private static void SetState(TMButton btnGet, GameObject done, int state)
    {
        // State 0 gives a visible but disabled button, 1 gives an enabled button, and 2 hides the
        // button and shows the done marker. Any other value, such as 3, gives a visible disabled
        // button with no marker.
        btnGet.gameObject.SetActive(state != 2);
        btnGet.isEnabled = state == 1;
        done.SetActive(state == 2);
    }

    /// <summary>
    /// 首充活动数据和首充奖励状态 (服务器字段原样)
    /// </summary>
    public string[] m_Fields;
    public string[] m_FirstFields;

    public void ReSetUIByCommd(string[] fields, bool isInit)
    {
        m_Fields = fields;
        // The index passed back by ShowTiers is the row position, which is also the position in
        // ChongZhiHuiKuiVO.GetTiers(38).
        ShowTiers(this, LeiJiActivity, fields, delegate(int index)
        {
            GameInstance.Game.GetPayActiveAward(LeiJiActivity, index);
        });
    }

    /// <summary>
    /// 充值活动 activity 的各档 (要充的钻石, 奖励; fields[0]: 各档的状态, 逗号分隔) 列在 ui 的 TierGrid 里;
    /// 点一档的领取按钮调用 onGet (档)
    /// </summary>
    public static void ShowTiers(TMUIBase ui, int activity, string[] fields, System.Action<int> onGet)
    {
        GameObject grid = ui.GetGameObject(n_TierGrid);
        GameObject template = ui.GetGameObject(n_TierItem);
        // The template stays hidden so that only its clones show, and old rows are removed before
        // new ones are added.
        template.SetActive(false);
        TMTools.ClearAllChild(grid.transform);
        // With null fields the grid is left empty. FuLiGiftTeHuiLogic uses this to clear the list
        // while its query is pending.
        if (fields == null)
        {
            return;
        }
        string[] states = fields[0].Split(',');
        List<ChongZhiHuiKuiVO> tiers = ChongZhiHuiKuiVO.GetTiers(activity);
        // The row count follows the state list, not the tier table. For example, "1,2,0" with two
        // configured tiers gives three rows: the first can be claimed, the second is marked done,
        // and the third keeps the template's labels with a disabled button.
        for (int i = 0; i < states.Length; i++)
        {
            // A copy is taken per pass so that each button's closure keeps its own row number.
            int index = i;
            GameObject item = NGUITools.AddChild(grid, template);
            item.name = index.ToString();
            item.SetActive(true);
            if (i < tiers.Count)
            {
                ShowTier(ui, item, tiers[i]);
            }
            TMButton btnGet = ui.GetTMButton(n_BtnGet, item);
            SetState(btnGet, ui.GetGameObject(n_Done, item), Global.SafeConvertToInt32(states[i]));
            btnGet.MouseLeftButtonUp = delegate(GameObject go)
            {
                onGet(index);
            };
        }
        // Reposition lays out the clones added in this pass.
        grid.GetComponent<UIGrid>().Reposition();
    }

    /// <summary>
    /// 一档要充的钻石和奖励
    /// </summary>
    private static void ShowTier(TMUIBase ui, GameObject item, ChongZhiHuiKuiVO tier)
    {
        ui.GetLabel(n_ZuanShi, item).text = tier.ZuanShi.ToString();
        ui.GetLabel(n_Award, item).text = GoodsManager.GetGoodsListText(GoodsManager.GetDummyGoodsDataList(tier.AwardGoods));
    }

    public void ReSetFistUIByCommd(string[] fields)
    {
        m_FirstFields = fields;
        List<ChongZhiHuiKuiVO> tiers = ChongZhiHuiKuiVO.GetTiers(FirstActivity);
        // If no first-charge tier is configured, the labels keep their prefab text.
        if (tiers.Count > 0)
        {
            GetLabel(n_FirstZuanShi).text = tiers[0].ZuanShi.ToString();
            GetLabel(n_FirstAward).text = GoodsManager.GetGoodsListText(GoodsManager.GetDummyGoodsDataList(tiers[0].AwardGoods));
        }
        // With null fields the button and marker keep their current state.
        if (fields != null)
        {
            SetState(GetTMButton(n_FirstGet), GetGameObject(n_FirstDone), Global.SafeConvertToInt32(fields[0]));
        }
    }
}
