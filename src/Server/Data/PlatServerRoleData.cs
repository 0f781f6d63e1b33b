/*
 * Holds at most one QWUnit and its timestamp per OS key. SetData files a unit under its IosAndroid
 * string, using the empty key when that string is null. GetData and GetTick look entries up
 * through OSKey and return null or DateTime.MinValue when nothing is stored.
 */
using System;
using System.Collections.Generic;

namespace Server.Data
{
    public class PlatServerRoleData
    {
        public Dictionary<string, QWUnit> Units = new Dictionary<string, QWUnit>();

        public Dictionary<string, DateTime> Ticks = new Dictionary<string, DateTime>();

        public void SetData(QWUnit unit, DateTime tick)
        {
            if (null == unit)
            {
                return;
            }

            string key = unit.IosAndroid ?? "";
            Units[key] = unit;
            Ticks[key] = tick;
        }

        public QWUnit GetData(OSType os)
        {
            QWUnit unit = null;
            Units.TryGetValue(OSKey(os), out unit);
            return unit;
        }

        public DateTime GetTick(OSType os)
        {
            DateTime tick;
            if (Ticks.TryGetValue(OSKey(os), out tick))
            {
                return tick;
            }

            return DateTime.MinValue;
        }

        /// <summary>
        /// Every OSType other than IOS, including OSTYPE_IOS and All, maps to "1".
        /// </summary>
        public static string OSKey(OSType os)
        {
            // 与本地好友文件相同：IOS 为 "0"，Android 为 "1"
            return os == OSType.IOS ? "0" : "1";
        }
    }
}
