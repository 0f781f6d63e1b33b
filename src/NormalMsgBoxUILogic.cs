/*
 * Generic message box window. Open reloads its prefab, and InitializeComponent wires the Close, OK
 * and Cancel buttons. Callers set Message to show text and set OkDel or CancelDel to hear which
 * button was pressed.
 */
using Server.Data;
using AldaRix.Common;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 通用提示框
/// </summary>
public class NormalMsgBoxUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public NormalMsgBoxUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_NORMALMSGBOX;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_MsgBox;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = false;
        // Opening while already open closes the box first, so the form is always loaded fresh.
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_NORMALMSGBOX_PATH);
        OpenForm();
    }

    /// <summary>
    /// OK and Cancel each read their delegate, close the box and then call the delegate if one is
    /// set. CloseBtn only closes the box and calls neither delegate.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        m_CloseBtn = GetTMButton(n_CloseBtn);
        if (m_CloseBtn != null)
        {
            m_CloseBtn.MouseLeftButtonUp = OnCloseBtnClick;
        }
        TMButton okBtn = GetTMButton("OkBtn");
        if (okBtn != null)
        {
            okBtn.MouseLeftButtonUp = (go) =>
            {
                UIEventListener.VoidDelegate okDel = OkDel;
                Close();
                if (okDel != null)
                {
                    okDel(go);
                }
            };
        }
        TMButton cancelBtn = GetTMButton("CancelBtn");
        if (cancelBtn != null)
        {
            cancelBtn.MouseLeftButtonUp = (go) =>
            {
                UIEventListener.VoidDelegate cancelDel = CancelDel;
                Close();
                if (cancelDel != null)
                {
                    cancelDel(go);
                }
            };
        }
    }

    private void OnCloseBtnClick(GameObject go)
    {
        Close();
    }

    /// <summary>
    /// 内容和确定 / 取消的回调
    /// </summary>
    public string Message
    {
        get { return m_Message; }
        set
        {
            // Null is stored as an empty string. The label is updated only when MessageLabel can
            // be found; otherwise only the stored text changes.
            m_Message = value ?? string.Empty;
            UILabel label = GetLabel("MessageLabel");
            if (label != null)
            {
                label.text = m_Message;
            }
        }
    }

    private string m_Message = string.Empty;

    public UIEventListener.VoidDelegate OkDel;
    public UIEventListener.VoidDelegate CancelDel;

    /// <summary>
    /// 显示的物品
    /// </summary>
    public ListView<GoodsData> m_GoodsList = new ListView<GoodsData>();

    public void SetGoodsData(ListView<GoodsData> list)
    {
        // Null becomes an empty list, so m_GoodsList is never null after this call.
        m_GoodsList = list ?? new ListView<GoodsData>();
    }
}
