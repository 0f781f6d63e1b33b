/*
 * A full-screen window for a list of H5 activities. SetAllData replaces the list and clears the
 * selection. SelectActvityByIndex picks one activity, shows its URL in Url_Lbl and rebinds OpenBtn
 * so that it opens that URL in the system browser. If the window is already open, Open closes it
 * before loading the prefab again, and the close button goes through CloseByPublicUI.
 */
using Server.Data;
using System.Collections.Generic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 精彩活动(H5)
/// </summary>
public class YunYingActivityH5UILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public YunYingActivityH5UILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_YunYingActivityH5;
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
        LoadUIByPath(UIConst.UI_YUNYINGACTIVITYH5_PATH);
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
    /// 道具城活动的ID(服务器要求直接打开它时走 H5 支付)
    /// </summary>
    public const long DAO_JU_CHENG_ID = 100;

    /// <summary>
    /// 运营的 H5 活动
    /// </summary>
    public List<ActivityH5Data> Activities = new List<ActivityH5Data>();

    /// <summary>
    /// 选中的活动序号
    /// </summary>
    public int SelectedIndex = -1;

    /// <summary>
    /// 全部活动
    /// </summary>
    public void SetAllData(List<ActivityH5Data> list)
    {
        Activities.Clear();
        if (list != null)
        {
            Activities.AddRange(list);
        }
        // The old index could point past the end of the new list, so it is reset to -1, which
        // means nothing is selected.
        SelectedIndex = -1;
    }

    /// <summary>
    /// 选中第 index 个活动：显示它的地址，打开按钮用浏览器打开
    /// </summary>
    public void SelectActvityByIndex(int index)
    {
        // An out-of-range index falls back to the first activity, or to -1 when the list is empty.
        // For example, index 5 with 3 activities selects 0.
        if (index < 0 || index >= Activities.Count)
        {
            index = Activities.Count > 0 ? 0 : -1;
        }
        SelectedIndex = index;
        ActivityH5Data data = index >= 0 ? Activities[index] : null;
        UILabel url = GetLabel("Url_Lbl");
        if (url != null)
        {
            url.text = data != null ? data.URL : string.Empty;
        }
        TMButton open = GetTMButton("OpenBtn");
        if (open != null)
        {
            // Assigning with = replaces the previous handler instead of adding another. The lambda
            // captures this call's data, so a later SetAllData does not change what the button
            // opens until an activity is selected again.
            open.MouseLeftButtonUp = (go) =>
            {
                if (data != null && !string.IsNullOrEmpty(data.URL))
                {
                    Application.OpenURL(data.URL);
                }
            };
        }
    }
}
