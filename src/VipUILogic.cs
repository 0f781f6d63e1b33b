/*
 * A full-screen VIP window. Once loaded, it shows the current VIP level and, if the table has a
 * next level, that level's ID and NeedExp.
 */
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// VIP
/// </summary>
public class VipUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public VipUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_VipUI;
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
        LoadUIByPath(UIConst.UI_VIP_PATH);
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

    protected override void OnUILoadFinish(bool bSuccess)
    {
        RefreshVipInfo();
    }

    /// <summary>
    /// 主角的VIP等级, 和下一级要的VIP经验 (MuVip 表的 NeedExp; 到了最高一级时不显示下一级)
    /// </summary>
    public void RefreshVipInfo()
    {
        int level = VipManager.GetVIPLeve();
        GetLabel("VipLevel").text = level.ToString();
        // The next level is the table row with ID level + 1; for example, at VIP 5 it reads row 6.
        MuVipVO next = ConfigVO<MuVipVO>.Instance.GetData(level + 1);
        // NextPart is hidden when no such row exists, so the labels inside it are written only
        // when it is shown.
        GetGameObject("NextPart").SetActive(next != null);
        if (next != null)
        {
            GetLabel("NextVipLevel").text = next.ID.ToString();
            GetLabel("NeedExp").text = next.NeedExp.ToString();
        }
    }
}
