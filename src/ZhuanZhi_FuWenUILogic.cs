/*
 * A full-screen window that shows the role's current class change step, the next step and the
 * level that step needs, with a button that submits the change. RefreshUI runs once the layout
 * loads and may be called again from outside; it returns early while the window is closed. It
 * reads Occupation and ZhuanZhiLv from Global.Data.roleData and fills the labels through
 * ZhuanZhiVO lookups.
 */
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 转职符文: 角色的转职 (ZhuanZhi.xml), 下一转和它要的等级; 等级够了转职 (1508)
/// </summary>
public class ZhuanZhi_FuWenUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";
    private const string n_ZhuanZhiName_Lbl = "ZhuanZhiName_Lbl";
    private const string n_NextName_Lbl = "NextName_Lbl";
    private const string n_NeedLevel_Lbl = "NeedLevel_Lbl";
    private const string n_ZhuanZhiBtn = "ZhuanZhiBtn";

    private TMButton m_CloseBtn;
    private TMButton m_ZhuanZhiBtn;

    public ZhuanZhi_FuWenUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_ZhuanZhiFuWen;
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
        LoadUIByPath(UIConst.UI_ZHUANZHI_FUWEN_PATH);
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
        m_ZhuanZhiBtn = GetTMButton(n_ZhuanZhiBtn);
        if (m_ZhuanZhiBtn != null)
        {
            m_ZhuanZhiBtn.MouseLeftButtonUp = OnZhuanZhiBtnClick;
        }
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        RefreshUI();
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    private void OnZhuanZhiBtnClick(GameObject go)
    {
        // This handler only sends the request and does not refresh the labels itself.
        ZhuanZhiDataManager.SubmitZhuanZhi();
    }

    /// <summary>
    /// 当前的转职, 下一转和它要的等级 (没有下一转时为空)
    /// </summary>
    public void RefreshUI()
    {
        if (!isOpen())
        {
            return;
        }
        int occ = Global.Data.roleData.Occupation;
        int zhuanZhiLv = Global.Data.roleData.ZhuanZhiLv;
        GetLabel(n_ZhuanZhiName_Lbl).text = ZhuanZhiVO.GetZhuanZhiName(occ, zhuanZhiLv);
        // Steps count from 1, with 0 meaning none, so the next step is zhuanZhiLv + 1. Past the
        // last row, both lookups miss and give an empty name and a level of 0.
        GetLabel(n_NextName_Lbl).text = ZhuanZhiVO.GetZhuanZhiName(occ, zhuanZhiLv + 1);
        int needLevel = ZhuanZhiVO.GetMaxLvByZhuanZhiLv(occ, zhuanZhiLv + 1);
        // A level of 0 means there is no next row and leaves the label empty. For example, a row
        // (occ, 2) with MaxLevel 80 shows "80" for a role at step 1.
        GetLabel(n_NeedLevel_Lbl).text = needLevel > 0 ? needLevel.ToString() : string.Empty;
        if (m_ZhuanZhiBtn != null)
        {
            // The button state comes from TouXianUILogic's check, not from comparing needLevel
            // here.
            m_ZhuanZhiBtn.isEnabled = TouXianUILogic.CheckCanZhuanZhi();
        }
    }
}
