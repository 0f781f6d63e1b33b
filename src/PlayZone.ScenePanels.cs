/*
 * Matches one scene panel's open state to inScene: the window is looked up in GameUIFrameLogic,
 * nothing happens when it is missing or already matching, and otherwise DalbeNo.UI opens it or it
 * is closed.
 */
using AldaRix.GameEngine;
using AldaRix.UIEngine;

/// <summary>
/// 播放区域: 副本和活动场景里的面板
/// </summary>
public partial class PlayZone
{
    /// <summary>
    /// 场景的面板: 在它的场景里时打开(已开着时不动), 不在时关闭
    /// </summary>
    private static void ShowScenePanel(E_UIWindows_Type winType, bool inScene)
    {
        TMUIBase ui = GameUIFrameLogic.GetInstance().GetUIInstanceByType(winType);
        if (null == ui || inScene == ui.isOpen())
        {
            return;
        }
        if (inScene)
        {
            DalbeNo.UI(winType, true, false, true, true, null);
        }
        else
        {
            ui.Close();
        }
    }
}
