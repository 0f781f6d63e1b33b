namespace AldaRix.UIEngine
{
    /// <summary>
    /// 窗口层级. The value of a level is also the base drawing depth of its windows
    /// (GameUIFrameLogic.GetTopDepthByWindowLevel falls back to it), so the levels are spaced
    /// apart and ordered: the frame compares them (MsgBox..Guide are the closable overlays, a
    /// full-screen window lies above MsgBox, a NormalTop window that wants to cover the rest goes
    /// past 10000, MaxLevel - 5 is still a level).
    /// </summary>
    public enum E_UIWindow_Level
    {
        None = 0,
        E_UIWindow_Level_MainUI = 1000,            //主界面
        E_UIWindow_Level_MainUIClose = 2000,       //主界面周围, 全屏界面打开时隐藏
        E_UIWindowLevel_3 = 2500,                  //主界面周围的红包等
        E_UIWindow_Level_MainUICloseTop = 3000,
        E_UIWindow_Level_Parent = 3500,            //带子界面的父界面
        E_UIWindow_Level_MsgBox = 4000,
        E_UIWindow_Level_NormalFullScreen = 4500,  //全屏界面
        E_UIWindow_Level_NormalTop = 6000,         //普通弹出界面
        E_UIWindow_Level_Guide = 8000,             //引导
        E_UIWindow_Level_Max_1 = 19000,
        E_UIWindow_Level_MaxLevel = 20000,
    }
}
