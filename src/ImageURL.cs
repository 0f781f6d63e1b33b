/// <summary>
/// 图片地址: a picture's path, local (from the resources) or from the resource server, as
/// ShowNetImage shows it.
/// </summary>
public class ImageURL
{
    public string URL;
    public bool IsLocal;

    public ImageURL(string url, bool isLocal)
    {
        URL = url;
        IsLocal = isLocal;
    }

    /// <summary>
    /// 显示到图片上
    /// </summary>
    public void ShowOn(ShowNetImage image)
    {
        if (image == null)
        {
            return;
        }
        image.IsLocal = IsLocal;
        image.URL = URL;
    }
}
