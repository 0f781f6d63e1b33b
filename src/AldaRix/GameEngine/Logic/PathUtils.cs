/*
 * Builds path strings for the local writable folder, the packaged assets folder, the resource
 * server and the game's icon images. Paths joined with Path.Combine have backslashes turned into
 * forward slashes, so they can be used as URLs. WebPath uses the server root from
 * Context.XapAbsoluteWebPath when it is set. When the root is empty it falls back to the packaged
 * assets folder, reached through the file scheme. The icon helpers put GameResImagePath in front
 * of a folder and file name chosen from a code.
 */
using System;
using System.IO;
using UnityEngine;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 资源路径: 资源服务器地址(启动参数XapWebPath, 没有时用本地StreamingAssets), 本地存储路径, 各种图标的路径
    /// </summary>
    public static class PathUtils
    {
        /// <summary>
        /// This prefix is put in front of image paths by GetGameResImageURL and the icon helpers.
        /// It ends with a slash, so the rest of the path joins directly.
        /// </summary>
        public const string GameResImagePath = "NetImages/GameRes/";

        /// <summary>
        /// 本地可写目录
        /// </summary>
        public static string PersistentDataPath
        {
            get { return Application.persistentDataPath; }
        }

        /// <summary>
        /// 本地可写目录下的文件
        /// </summary>
        public static string GetPersistentPath(string relativePath)
        {
            // A null relativePath becomes empty, which returns the folder itself. The Replace
            // gives forward slashes on platforms where Path.Combine inserts backslashes.
            return Path.Combine(Application.persistentDataPath, relativePath ?? string.Empty).Replace('\\', '/');
        }

        /// <summary>
        /// 安装包内的文件(只读)
        /// </summary>
        public static string SteamingAssetsPath_DontUseThis(string relativePath)
        {
            // Joins and replaces slashes the same way as GetPersistentPath, but starts from the
            // read-only packaged assets folder. WebPath uses it as its fallback.
            return Path.Combine(Application.streamingAssetsPath, relativePath ?? string.Empty).Replace('\\', '/');
        }

        /// <summary>
        /// 本地路径转为WWW可用的地址, 已是网址的不变
        /// </summary>
        public static string GetWWWPath(string path)
        {
            // Anything that already contains a scheme separator, such as the packaged assets path
            // on Unity's Android build, is returned unchanged. Null and empty are also returned as
            // they are. A plain local path like "/data/a.png" gets the file scheme in front.
            if (string.IsNullOrEmpty(path) || path.Contains("://"))
            {
                return path;
            }
            return "file://" + path;
        }

        /// <summary>
        /// 资源服务器上的资源地址
        /// </summary>
        public static string WebPath(string relativePath)
        {
            relativePath = relativePath ?? string.Empty;
            if (relativePath.Contains("://"))
            {
                return relativePath;
            }
            // A relative path that is already a full URL has returned above, so only a relative
            // path is joined to the root from here on.
            string root = Context.XapAbsoluteWebPath;
            if (string.IsNullOrEmpty(root))
            {
                return GetWWWPath(SteamingAssetsPath_DontUseThis(relativePath));
            }
            // The root is given a trailing slash, and leading slashes are stripped from the
            // relative path, so exactly one slash joins them. For example, root "res" and "/a.png"
            // become "res/a.png".
            if (!root.EndsWith("/"))
            {
                root += "/";
            }
            return root + relativePath.TrimStart('/');
        }

        /// <summary>
        /// 图片资源的相对路径(NetImages/GameRes/下)
        /// </summary>
        public static string GetGameResImageURL(string uri)
        {
            uri = uri ?? string.Empty;
            // A path that already has the prefix, or is a full URL, passes through unchanged, so
            // calling this twice does not double the prefix. For example, "/x.png" becomes
            // "NetImages/GameRes/x.png".
            if (uri.StartsWith(GameResImagePath) || uri.Contains("://"))
            {
                return uri;
            }
            return GameResImagePath + uri.TrimStart('/');
        }

        public static string GetOccupationHeadIcon(Occupation occupation)
        {
            return GetOccupationHeadIcon((int)occupation);
        }

        /// <summary>
        /// 职业头像
        /// </summary>
        public static string GetOccupationHeadIcon(int occupation)
        {
            // This default name covers 0 and every value outside 1 to 3. For example, 2 gives
            // ".../Icon/HuiBiao_GongShou.png".
            string name = "ZhanShi";
            switch (occupation)
            {
                case 1:
                    name = "FaShi";
                    break;
                case 2:
                    name = "GongShou";
                    break;
                case 3:
                    name = "ShengDaoShi";
                    break;
            }
            return string.Format("{0}MU2ImagesNew/Occupation/Icon/HuiBiao_{1}.png", GameResImagePath, name);
        }

        public static string GetSkillIconString(int iconCode)
        {
            return string.Format("{0}MU2Images/Skill/{1}.png", GameResImagePath, iconCode);
        }

        public static string GetSkillIconString(MagicInfoVO magicVO)
        {
            // A null magicVO falls back to icon code 0.
            return GetSkillIconString(null != magicVO ? magicVO.MagicIcon : 0);
        }

        public static string GetSkillBuffIconString(int iconCode)
        {
            return string.Format("{0}MU2Images/Buff/{1}.png", GameResImagePath, iconCode);
        }

        public static string GetBossIconString(int picCode)
        {
            return string.Format("{0}MU2Images/Boss/{1}.png", GameResImagePath, picCode);
        }
    }
}
