/*
 * Reports whether the device model, lower-cased, contains any entry from a fixed read-only list of
 * emulator marks.
 */
using UnityEngine;

/// <summary>
/// 是否运行在模拟器上 (按设备型号判断)
/// </summary>
public static class CheckSFAndWorker
{
    private static readonly string[] EmulatorMarks = new string[]
    {
        "emulator", "simulator", "sdk_gphone", "android sdk built for", "genymotion", "bluestacks", "nox", "mumu", "ldplayer",
    };

    public static bool checkNet()
    {
        // A null model becomes an empty string, which matches nothing and returns false. A model
        // such as "Genymotion Phone" matches once lower-cased.
        string model = (SystemInfo.deviceModel ?? string.Empty).ToLowerInvariant();
        for (int i = 0; i < EmulatorMarks.Length; i++)
        {
            if (model.Contains(EmulatorMarks[i]))
            {
                return true;
            }
        }
        return false;
    }
}
