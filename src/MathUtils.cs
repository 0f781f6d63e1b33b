/// <summary>
/// 数学工具
/// </summary>
public static class MathUtils
{
    public static int GMax(int a, int b)
    {
        return a > b ? a : b;
    }
}
