using Server.Data;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 争霸信息栏
/// </summary>
public class ShenYuanZhengBaInfoLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public ShenYuanZhengBaInfoLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_ShenYuanZhengBa_InfoUI;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_MainUIClose;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = false;
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_SHENYUANZHENGBAINFO_PATH);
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
        Close();
    }

    /// <summary>
    /// 旗帜的位置(界面打开时由数据管理器更新)
    /// </summary>
    public static KFLDQiZhiPos qizhiPosData;

    /// <summary>
    /// 最近一次的场景信息
    /// </summary>
    public KFLDSceneSimpleInfo SceneInfo;

    /// <summary>
    /// 场景信息更新了
    /// </summary>
    public void SetSceneInfo(KFLDSceneSimpleInfo info)
    {
        SceneInfo = info;
    }

    public override void Close()
    {
        qizhiPosData = null;
        SceneInfo = null;
        base.Close();
    }
}
