using UnityEngine;

namespace AldaRix.GameEngine
{
    /// <summary>
    /// 画刷: how text or a shape is filled.
    /// </summary>
    public class Brush
    {
    }

    /// <summary>
    /// 纯色画刷 from a 0xAARRGGBB value.
    /// </summary>
    public class SolidColorBrush : Brush
    {
        public uint ARGB;

        public SolidColorBrush(uint argb)
        {
            ARGB = argb;
        }

        public Color Color
        {
            get
            {
                return new Color(((ARGB >> 16) & 0xff) / 255f, ((ARGB >> 8) & 0xff) / 255f, (ARGB & 0xff) / 255f, ((ARGB >> 24) & 0xff) / 255f);
            }
        }

        /// <summary>
        /// NGUI颜色码 such as "[ff0000]".
        /// </summary>
        public string ColorCode
        {
            get { return "[" + (ARGB & 0xffffff).ToString("x6") + "]"; }
        }
    }

    /// <summary>
    /// 图片画刷: a picture given by its path.
    /// </summary>
    public class ImageBrush : Brush
    {
        public string ImageSource;

        public ImageBrush()
        {
        }

        public ImageBrush(string imageSource)
        {
            ImageSource = imageSource;
        }
    }
}
