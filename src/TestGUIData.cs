using System.Collections.Generic;

/// <summary>
/// 测试界面(TestCodeUILogic)的数据: 上次输入的参数, 要显示的测量值和开关
/// </summary>
public static class TestGUIData
{
    /// <summary>
    /// 切换分辨率时换回的分辨率 (按设计分辨率 1334x750 开始)
    /// </summary>
    public static int ScreenWidth = 1334;
    public static int ScreenHeight = 750;

    public static float VoiceLength;
    public static float TransmitLength;

    /// <summary>
    /// 解密场景包: 包名和开始、结束的用时(秒)
    /// </summary>
    public static string DecryptName = string.Empty;
    public static float DecryptBeginTime;
    public static float DecryptEndTime;

    /// <summary>
    /// 刷物品的参数
    /// </summary>
    public static string GoodsID = string.Empty;
    public static string GoodsCount = string.Empty;
    public static string GoodsBind = string.Empty;
    public static string GoodsLevel = string.Empty;
    public static string GoodsAppLev = string.Empty;
    public static string GoodsLuck = string.Empty;
    public static string GoodsExcelence = string.Empty;

    /// <summary>
    /// 刷套装的参数
    /// </summary>
    public static string SuitID = string.Empty;
    public static string SuitColorLevel = string.Empty;

    /// <summary>
    /// 交易所搜索的参数
    /// </summary>
    public static string SaleType = string.Empty;
    public static string SaleID = string.Empty;
    public static string SaleMoney = string.Empty;
    public static string SaleColor = string.Empty;
    public static string SaleDesc = string.Empty;

    /// <summary>
    /// testproc 命令的进程号
    /// </summary>
    public static int TP_ProcID;

    /// <summary>
    /// 显示阻挡, 显示周围格子
    /// </summary>
    public static bool ShowZuDang;
    public static bool ShowZhouWei;

    /// <summary>
    /// 属性来源: 每个来源的名字和它的各项属性值 (按 ExtPropIndexes 的顺序)
    /// </summary>
    public static List<string> Props_Titles = new List<string>();
    public static List<double[]> Props_VArray = new List<double[]>();
}
