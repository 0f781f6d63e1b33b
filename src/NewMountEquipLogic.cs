using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 坐骑装备
/// </summary>
public class NewMountEquipLogic : TMUIBase
{
    /// <summary>
    /// 打开中的界面, 关闭后为 null
    /// </summary>
    public static NewMountEquipLogic Instance;

    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public NewMountEquipLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_NewMountEquip;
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
        Instance = this;
        LoadUIByPath(UIConst.UI_NEWMOUNTEQUIP_PATH);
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

    public override void Close()
    {
        Instance = null;
        base.Close();
    }

    /// <summary>
    /// 坐骑模型
    /// </summary>
    public Modal3DShow m_MountModal;

    /// <summary>
    /// 坐骑的装饰变了: 重新加载模型
    /// </summary>
    public void ReLoadModel()
    {
        if (m_MountModal == null)
        {
            GameObject go = GetGameObject("MountModal");
            m_MountModal = go != null ? go.GetComponent<Modal3DShow>() : null;
        }
        if (m_MountModal == null || Global.Data.roleData.mountsDataV2 == null)
        {
            return;
        }
        m_MountModal.Clear();
        UIHelper.LoadModelResource(m_MountModal, "Mount/" + Global.Data.roleData.mountsDataV2.MountID, 1f);
    }
}
