/// <summary>
/// 物品提示的发送者: the icon a goods tip was opened from (a GoodsIcon); the tip hands its
/// choices back to it.
/// </summary>
public interface IGoodTipSender
{
}
