// Stand-in for the engine (UnityEngine): Screen, the display size (kept as set; default 1280x720), and
// ScreenOrientation.
namespace UnityEngine
{
    public enum ScreenOrientation
    {
        Unknown = 0,
        Portrait = 1,
        PortraitUpsideDown = 2,
        LandscapeLeft = 3,
        LandscapeRight = 4,
    }

    public static class Screen
    {
        private static int s_Width = 1280;
        private static int s_Height = 720;
        private static bool s_FullScreen;

        public static int width
        {
            get { return s_Width; }
        }

        public static int height
        {
            get { return s_Height; }
        }

        public static bool fullScreen
        {
            get { return s_FullScreen; }
            set { s_FullScreen = value; }
        }

        /// <summary>
        /// Applies at once here, while Unity switches the resolution only when the current frame
        /// ends.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            s_Width = width;
            s_Height = height;
            s_FullScreen = fullscreen;
        }
    }
}
