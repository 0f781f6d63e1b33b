// Stand-in for the Midas payment plugin: the query for the marketing (discount) offers of a zone and role,
// and the purchase of a product. There is no payment service here and nothing is paid, so there are no
// offers and every purchase ends unpaid: the query or order is kept and a callback, if given, gets that
// answer.
using System;
using System.Collections.Generic;

public static class MidasMPplugin
{
    // The result code of a purchase that was not paid (0 would mean paid).
    public const int PayResultUnpaid = -1;

    public static string zoneId;

    public static string roleId;

    public static readonly List<string> orders = new List<string>();

    public static void GetMpInfo(string zoneId, string roleId, Action<string> callback)
    {
        MidasMPplugin.zoneId = zoneId;
        MidasMPplugin.roleId = roleId;
        if (callback != null)
        {
            callback(string.Empty);
        }
    }

    /// <summary>
    /// Buys count of productId for the role; the callback gets the result code and a JSON message.
    /// </summary>
    public static void Pay(string zoneId, string roleId, string productId, int count, Action<int, string> callback)
    {
        MidasMPplugin.zoneId = zoneId;
        MidasMPplugin.roleId = roleId;
        orders.Add(productId);
        if (callback != null)
        {
            callback(PayResultUnpaid, "{\"resultCode\":" + PayResultUnpaid + ",\"resultMsg\":\"unpaid\",\"productId\":\"" + productId + "\",\"count\":" + count + "}");
        }
    }
}
