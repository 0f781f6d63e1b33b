/*
 * Charm panel for Activity_Type.Type_FirstCharacter, opened the same way as the flower and
 * charge-rank panels. ShowActivity is public and static, and those panels also use it to draw
 * their activity. It reads one MsgMActivity: progress over target, reward goods and a state. The
 * state decides whether the claim button shows, whether it can be clicked, and whether the done
 * marker shows.
 */
using Server.Data;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 魅力: 角色的魅力和活动的目标, 奖励 (ACTIVITY_GET_INFO 类型0); 达到时领取 (ACTIVITY_AWARD)
/// </summary>
public class FuLiPartCharmUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";
    private const string n_Value_Lbl = "Value_Lbl";
    private const string n_Award_Lbl = "Award_Lbl";
    private const string n_BtnGet = "BtnGet";
    private const string n_Done = "yiwancheng";

    private TMButton m_CloseBtn;

    public FuLiPartCharmUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_FULIPARTCHARM;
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
        LoadUIByPath(UIConst.UI_FULIPARTCHARM_PATH);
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
        GetTMButton(n_BtnGet).MouseLeftButtonUp = delegate(GameObject go)
        {
            GameInstance.Game.SpriteActivityAward((int)Activity_Type.Type_FirstCharacter);
        };
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        GameInstance.Game.SpriteActivityGetInfo((int)Activity_Type.Type_FirstCharacter);
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    /// <summary>
    /// 活动 (ACTIVITY_GET_INFO) 的进度和目标, 奖励; 领取按钮在可领时能点, 领过的标记
    /// </summary>
    public static void ShowActivity(TMUIBase ui, MsgMActivity activity)
    {
        // For example, a value of 30 and a target of 100 give the text "30/100".
        ui.GetLabel(n_Value_Lbl).text = string.Format("{0}/{1}", activity.m_value, activity.m_target);
        ui.GetLabel(n_Award_Lbl).text = GoodsManager.GetGoodsListText(activity.m_goods);
        TMButton btnGet = ui.GetTMButton(n_BtnGet);
        // State 1 enables the button, state 2 hides it and shows the marker, and any other state
        // leaves a visible but disabled button.
        btnGet.gameObject.SetActive(activity.m_state != 2);
        btnGet.isEnabled = activity.m_state == 1;
        ui.GetGameObject(n_Done).SetActive(activity.m_state == 2);
    }

    public MsgMActivityRsp m_ActivityData;

    public void RefreshItem(MsgMActivityRsp data)
    {
        m_ActivityData = data;
        ShowActivity(this, data.m_activity);
    }
}
