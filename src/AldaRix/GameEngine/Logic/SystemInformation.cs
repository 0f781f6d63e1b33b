/*
 * Builds plain-text reports about the device. One is a multi-line summary of the OS, platform,
 * CPU, managed memory and screen size; the other is a comma-separated list of every TextureFormat
 * name.
 */
using System;
using System.Text;
using UnityEngine;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 本机的软硬件信息 (聊天里的 -sysinfo / -tformat 指令)
    /// </summary>
    public static class SystemInformation
    {
        public static string GetSystemInfo()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("OS: ").Append(Environment.OSVersion).Append('\n');
            sb.Append("Platform: ").Append(Application.platform).Append('\n');
            sb.Append("CPU: ").Append(Environment.ProcessorCount).Append(" x ").Append(SystemInfo.processorFrequency).Append("MHz\n");
            // Memory is the managed heap size reported by GC, in whole megabytes with the
            // remainder dropped; 3,500,000 bytes shows as 3.
            sb.Append("Memory(MB): ").Append(GC.GetTotalMemory(false) / (1024 * 1024)).Append('\n');
            sb.Append("Screen: ").Append(Screen.width).Append('x').Append(Screen.height);
            return sb.ToString();
        }

        /// <summary>
        /// 引擎认识的纹理格式
        /// </summary>
        public static string GetSupportTextureFormats()
        {
            StringBuilder sb = new StringBuilder();
            foreach (TextureFormat format in Enum.GetValues(typeof(TextureFormat)))
            {
                // A separator goes before every name except the first, so the list has no trailing
                // comma.
                if (sb.Length > 0)
                {
                    sb.Append(", ");
                }
                sb.Append(format);
            }
            return sb.ToString();
        }
    }
}
