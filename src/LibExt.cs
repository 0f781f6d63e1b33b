/// <summary>
/// 安全的数字转换: 不能转换时得到默认值
/// </summary>
public static class LibExt
{
    public static int SafeToInt32(string str, int defaultValue = 0)
    {
        int ret;
        if (!string.IsNullOrEmpty(str) && int.TryParse(str.Trim(), out ret))
        {
            return ret;
        }
        return defaultValue;
    }

    public static long SafeToInt64(string str, long defaultValue = 0)
    {
        long ret;
        if (!string.IsNullOrEmpty(str) && long.TryParse(str.Trim(), out ret))
        {
            return ret;
        }
        return defaultValue;
    }
}
