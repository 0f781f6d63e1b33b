/// <summary>
/// 特效渲染层次 relative to the UI widget it is shown with.
/// </summary>
public enum TMUIRendererQueue
{
    BehindWidget = 0,       //在控件后面
    InFrontOfWidget,        //在控件前面
    Overlay,                //在所有界面之上
}
