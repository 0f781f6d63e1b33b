/// <summary>
/// 物品提示批量使用的按钮类型 (GoodIconTip.ShowPiliangUsePart); no line names a member yet.
/// </summary>
public enum TipUserBtnType
{
}
