/// <summary>
/// 冷却项: a goods or skill cooldown that started at StartTicks and lasts CDTicks (milliseconds).
/// </summary>
public class CoolDownItem
{
    public int ID;
    public long StartTicks;
    public long CDTicks;
}
