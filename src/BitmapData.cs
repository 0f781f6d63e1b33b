using UnityEngine;

/// <summary>
/// 位图: a picture of width x height, transparent or not, first filled with fillColor
/// (0xAARRGGBB); a Downloader fills it with the picture it fetches.
/// </summary>
public class BitmapData
{
    public int width;
    public int height;
    public bool transparent;
    public uint fillColor;
    public Texture2D texture;

    public BitmapData(int width, int height, bool transparent, uint fillColor)
    {
        this.width = width;
        this.height = height;
        this.transparent = transparent;
        this.fillColor = fillColor;
    }

    /// <summary>
    /// 换成下载到的图片
    /// </summary>
    public void SetTexture(Texture2D tex)
    {
        texture = tex;
        if (tex != null)
        {
            width = tex.width;
            height = tex.height;
        }
    }
}
