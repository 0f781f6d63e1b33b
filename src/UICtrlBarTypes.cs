/// <summary>
/// 主界面操作条的按钮种类 (PlayZone.UICtrlBarNotify)
/// </summary>
public enum UICtrlBarTypes
{
    RightButton,    //右侧按钮
    SkillButton,    //技能按钮
}
