/// <summary>
/// 子窗口的遮罩: none, a transparent cover (clicks outside are caught) or a dimmed one.
/// </summary>
public enum ChildWindowModalType
{
    None = 0,
    TransBak,
    Translucent,
}
