/// <summary>
/// 礼包购买窗口的礼包种类 (passed to the window by name)
/// </summary>
public enum TYPE_GIFT_BUY
{
    DragonMoney,
    GodKey,
}
