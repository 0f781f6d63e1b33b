/*
 * Shows a delete-role confirmation with a random four-character code that the player types into
 * Input. The buttons only report a choice through ItemEventHandler: ID 0 for OK, and ID 1 for
 * Cancel or Close. This class never compares the input with mYanZhengMa itself. With no handler
 * set, Cancel and Close just close the window. InitWarningTip sets the role name shown, empties
 * the input and draws a new code.
 */
using System;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 删除角色确认: 显示随机验证码, 玩家照着输入后点确定 (ID 0) 或取消 (ID 1), 由 ItemEventHandler 处理
/// </summary>
public class DeleteRoleUIPartLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";
    private const string n_OkBtn = "OkBtn";
    private const string n_CancelBtn = "CancelBtn";
    private const string n_WarningTip = "WarningTip";
    private const string n_Input = "Input";
    private const string n_YanZhengMa = "YanZhengMa";

    private const string YANZHENGMA_CHARS = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";
    private const int YANZHENGMA_LENGTH = 4;

    private TMButton m_CloseBtn;
    private TMButton m_OkBtn;
    private TMButton m_CancelBtn;
    private UILabel m_WarningTip;

    /// <summary>
    /// 玩家输入的验证码
    /// </summary>
    public UIInput mInput;

    /// <summary>
    /// 显示的验证码
    /// </summary>
    public UILabel mYanZhengMa;

    /// <summary>
    /// 要删除的角色
    /// </summary>
    public SelectRoleUILogic.RoleInfo m_RoleInfo;

    /// <summary>
    /// 确定 (ID 0) 或取消 (ID 1)
    /// </summary>
    public DPSelectedItemEventHandler ItemEventHandler;

    private string m_RoleName = string.Empty;

    public DeleteRoleUIPartLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_DeleteRoleUI;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = false;
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_DELETEROLEUIPART_PATH);
        OpenForm();
    }

    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        m_CloseBtn = GetTMButton(n_CloseBtn);
        m_OkBtn = GetTMButton(n_OkBtn);
        m_CancelBtn = GetTMButton(n_CancelBtn);
        m_WarningTip = GetLabel(n_WarningTip);
        mInput = GetUIInput(n_Input);
        mYanZhengMa = GetLabel(n_YanZhengMa);
        if (m_CloseBtn != null)
        {
            m_CloseBtn.MouseLeftButtonUp = OnCancelBtnClick;
        }
        if (m_OkBtn != null)
        {
            m_OkBtn.MouseLeftButtonUp = OnOkBtnClick;
        }
        if (m_CancelBtn != null)
        {
            m_CancelBtn.MouseLeftButtonUp = OnCancelBtnClick;
        }
        RefreshYanZhengMa();
    }

    /// <summary>
    /// 提示将删除角色 roleName, 并换一个验证码
    /// </summary>
    public void InitWarningTip(string roleName)
    {
        // A null name is stored as empty, so the tip label is never handed null.
        m_RoleName = roleName ?? string.Empty;
        if (m_WarningTip != null)
        {
            m_WarningTip.text = m_RoleName;
        }
        if (mInput != null)
        {
            // Emptying the input means text typed for an earlier code does not carry over to the
            // new one.
            mInput.value = string.Empty;
        }
        RefreshYanZhengMa();
    }

    private void RefreshYanZhengMa()
    {
        // Before the layout has loaded the label is null; InitializeComponent calls this method
        // again once the label exists.
        if (mYanZhengMa == null)
        {
            return;
        }
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        for (int i = 0; i < YANZHENGMA_LENGTH; i++)
        {
            // Random.Range with int bounds leaves out the upper bound, so indices run from 0 to 31
            // and any character of the pool can be picked. Four picks give 32^4 = 1,048,576
            // possible codes.
            sb.Append(YANZHENGMA_CHARS[UnityEngine.Random.Range(0, YANZHENGMA_CHARS.Length)]);
        }
        mYanZhengMa.text = sb.ToString();
    }

    private void OnOkBtnClick(GameObject go)
    {
        if (ItemEventHandler != null)
        {
            ItemEventHandler(this, new DPSelectedItemEventArgs() { ID = 0 });
        }
    }

    private void OnCancelBtnClick(GameObject go)
    {
        // With no handler, Cancel still closes the window, while OK does nothing.
        if (ItemEventHandler != null)
        {
            ItemEventHandler(this, new DPSelectedItemEventArgs() { ID = 1 });
        }
        else
        {
            Close();
        }
    }
}
