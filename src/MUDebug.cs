/*
 * Joins log arguments into one space-separated line and passes it to the matching
 * UnityEngine.Debug call. It offers object and generic overloads for plain logs, warnings and
 * errors, and LogException forwards exceptions unchanged.
 */
using System;
using System.Text;

/// <summary>
/// 游戏日志: 各参数连成一行交给引擎的Debug输出
/// </summary>
public static class MUDebug
{
    /// <summary>
    /// 是否输出调试日志(启动参数debug为1时打开)
    /// </summary>
    public static bool IsOpenDebug = false;

    private static string Join<T>(T[] args)
    {
        // A null array is written as the word "null" rather than throwing.
        if (null == args)
        {
            return "null";
        }
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < args.Length; i++)
        {
            // For example, ("hp", null, 3) becomes "hp null 3". Null items print as "null", and a
            // space separates items but never comes first.
            if (i > 0)
            {
                sb.Append(' ');
            }
            object arg = args[i];
            sb.Append(null == arg ? "null" : arg.ToString());
        }
        return sb.ToString();
    }

    public static void Log(params object[] args)
    {
        UnityEngine.Debug.Log(Join(args));
    }

    /// <summary>
    /// The generic overloads take typed arrays such as string[] or int[] directly and join them the
    /// same way.
    /// </summary>
    public static void Log<T>(params T[] args)
    {
        UnityEngine.Debug.Log(Join(args));
    }

    public static void LogWarning(params object[] args)
    {
        UnityEngine.Debug.LogWarning(Join(args));
    }

    public static void LogWarning<T>(params T[] args)
    {
        UnityEngine.Debug.LogWarning(Join(args));
    }

    public static void LogError(params object[] args)
    {
        UnityEngine.Debug.LogError(Join(args));
    }

    public static void LogError<T>(params T[] args)
    {
        UnityEngine.Debug.LogError(Join(args));
    }

    public static void LogException(Exception ex)
    {
        UnityEngine.Debug.LogException(ex);
    }
}
