/// <summary>
/// 神盾的配置数据
/// </summary>
public static class HolyShieldData
{
    /// <summary>
    /// 神盾 holyShieldID 的生命上限（HolyShield 表的 ShieldHP 列），没有这一行时为 0
    /// </summary>
    public static int GetHolyShieldHPMax(int holyShieldID)
    {
        HolyShieldVO vo = ConfigVO<HolyShieldVO>.Instance.GetData(holyShieldID);
        return null != vo ? (int)vo.ShieldHP : 0;
    }
}
