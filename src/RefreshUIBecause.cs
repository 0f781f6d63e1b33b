/// <summary>
/// 角色界面刷新的原因 (RoleUILogic.RefreshUI)
/// </summary>
public enum RefreshUIBecause
{
    Data,       //数据变化
    UseGood,    //使用了物品
}
