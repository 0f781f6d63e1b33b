// Stand-in for the UniWebView add-on's UniWebViewOrientation: the screen orientation a web view is laid
// out for.
public enum UniWebViewOrientation
{
    Portrait,
    LandScape,
}
