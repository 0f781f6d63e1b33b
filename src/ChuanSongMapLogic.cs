using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 传送地图: the list of maps the role can be sent to from the current one (curMapCode, -1 when the
/// role is not on a map that offers it).
/// </summary>
public class ChuanSongMapLogic : TMUIBase
{
    /// <summary>
    /// 打开传送时所在的地图
    /// </summary>
    public static int curMapCode = -1;

    private const string n_CloseBtn = "CloseBtn";
    private const string n_MapNameLabel = "MapNameLabel";

    public ChuanSongMapLogic()
    {
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
    }

    public override void Open()
    {
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_CHUANSONGMAP_PATH);
        OpenForm();
    }

    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        TMButton closeBtn = GetTMButton(n_CloseBtn);
        if (closeBtn != null)
        {
            closeBtn.MouseLeftButtonUp = (GameObject go) => { Close(); };
        }
        UILabel mapName = GetLabel(n_MapNameLabel);
        if (mapName != null && curMapCode >= 0)
        {
            mapName.text = SettingMapVOLogic.GetMapNameByCode(curMapCode);
        }
    }
}
