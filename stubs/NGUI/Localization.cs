// Stand-in for the NGUI Localization: the key → text dictionary is read from the "Localization" text
// resource on first use, or handed over by the game (LoadCSV); whether that gave any text is
// localizationHasBeenSet.
using UnityEngine;

public static class Localization
{
    private static bool s_Loaded;
    private static bool s_HasBeenSet;

    public static bool localizationHasBeenSet
    {
        get
        {
            if (!s_Loaded)
            {
                s_Loaded = true;
                TextAsset asset = Resources.Load<TextAsset>("Localization");
                s_HasBeenSet = asset != null && !string.IsNullOrEmpty(asset.text);
            }
            return s_HasBeenSet;
        }
    }

    /// <summary>
    /// The game's own string table (CSV bytes) handed over once loaded.
    /// </summary>
    public static bool LoadCSV(byte[] bytes)
    {
        s_Loaded = true;
        s_HasBeenSet = bytes != null && bytes.Length > 0;
        return s_HasBeenSet;
    }
}
