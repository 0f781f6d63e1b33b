/*
 * Holds the shop table the server sends, keyed by goods ID. GetShopVO returns null when the table
 * is not set yet or the ID is absent.
 */
using System.Collections.Generic;
using Server.Data;

/// <summary>
/// 缤纷（品阶）商店的商品表：服务器下发（NotifyConfigInfo, ConfigType 2），商品ID → 商品
/// </summary>
public static class BinFenActiveShopData
{
    public static Dictionary<int, ColorfulShopTable> colorfulShopTable = null;

    public static ColorfulShopTable GetShopVO(int id)
    {
        ColorfulShopTable table = null;
        if (null != colorfulShopTable)
        {
            colorfulShopTable.TryGetValue(id, out table);
        }

        return table;
    }
}
