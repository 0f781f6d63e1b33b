// Stand-in for the GCloud update SDK: the app and resource versions its version check settles on. No
// update service runs here, so both stay empty (unknown) unless a caller sets them.
public static class GCloudUtils
{
    public static string CurAppVer = string.Empty;

    public static string CurResVer = string.Empty;
}
