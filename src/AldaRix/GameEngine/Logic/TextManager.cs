/*
 * Reads a whole text file below the resource root. The path is resolved through
 * XmlManager.GetFullPath, so a file name with different letter case is still found. Read errors
 * are logged with the requested name, and every failure yields null.
 */
using System;
using System.IO;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 游戏资源里的文本文件（屏蔽字表等）：Config/名字.txt
    /// </summary>
    public static class TextManager
    {
        /// <summary>
        /// 资源目录下 Config/name.txt 的全文，文件不存在或读不了时为 null
        /// </summary>
        public static string GetGameResTxt(string name)
        {
            string fullPath = XmlManager.GetFullPath("Config/" + name + ".txt");
            if (fullPath == null)
            {
                return null;
            }

            try
            {
                // ReadAllText detects the encoding from a byte order mark and otherwise reads the
                // file as UTF-8.
                return File.ReadAllText(fullPath);
            }
            catch (Exception ex)
            {
                MUDebug.LogError("TextManager: " + name + " " + ex.Message);
                return null;
            }
        }
    }
}
