/// <summary>
/// 特定的Buffer编号
/// </summary>
public enum BufferID
{
    BufferID_VIP,
}
