// Stand-in for the CubeApm performance agent: marks the start and end of a level load. Nothing is uploaded;
// each finished load is kept with how long it took.
using System.Collections.Generic;
using UnityEngine;

public static class CubeApmAgent
{
    public static string loadingLevel;

    public static readonly List<KeyValuePair<string, float>> loadedLevels = new List<KeyValuePair<string, float>>();

    private static float s_LoadStart;

    public static void MarkLoadlevel(string levelName)
    {
        loadingLevel = levelName;
        s_LoadStart = Time.realtimeSinceStartup;
    }

    public static void MarkLoadlevelCompleted()
    {
        if (loadingLevel == null)
        {
            return;
        }
        loadedLevels.Add(new KeyValuePair<string, float>(loadingLevel, Time.realtimeSinceStartup - s_LoadStart));
        loadingLevel = null;
    }
}
