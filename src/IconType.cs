/// <summary>
/// 图标的种类 (GoodsIcon.iconType)
/// </summary>
public enum IconType
{
}
