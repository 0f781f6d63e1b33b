// Stand-in for the Midas payment plugin: the query for the marketing (discount) offers of a zone and role.
// There is no payment service here and nothing is paid, so there are no offers: the query is kept and a
// callback, if given, gets an empty answer.
using System;

public static class MidasMPplugin
{
    public static string zoneId;

    public static string roleId;

    public static void GetMpInfo(string zoneId, string roleId, Action<string> callback)
    {
        MidasMPplugin.zoneId = zoneId;
        MidasMPplugin.roleId = roleId;
        if (callback != null)
        {
            callback(string.Empty);
        }
    }
}
