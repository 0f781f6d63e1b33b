// The engine's settings for the game, shared by the host and the tests that start the game: the folders
// (the repo's shipped game resources src/Res, the launch settings in src/Res/StreamingAssets, a folder for
// PlayerPrefs), the platform the player runs as and the account its sign-in stand-in signs in as.
using System;
using System.IO;
using System.Runtime.CompilerServices;
using Msdk;
using UnityEngine;

public static class HostSettings
{
    /// <summary>
    /// The repository root (the folder holding Game.slnx): above the program, above the working folder,
    /// or above the folder this file was built from.
    /// </summary>
    public static string FindRepoRoot()
    {
        string[] starts = { AppContext.BaseDirectory, Directory.GetCurrentDirectory(), SourceFolder() };
        for (int i = 0; i < starts.Length; i++)
        {
            string dir = starts[i];
            while (!string.IsNullOrEmpty(dir) && !File.Exists(Path.Combine(dir, "Game.slnx")))
            {
                dir = Path.GetDirectoryName(dir);
            }
            if (!string.IsNullOrEmpty(dir))
            {
                return dir;
            }
        }
        return Directory.GetCurrentDirectory();
    }

    /// <summary>
    /// Sets the engine's folders and platform for a run of the game from the repository at repo, with
    /// PlayerPrefs kept in dataDir, and the account a login signs in as: the given one, or without one the
    /// account kept in dataDir (made up on the first run there).
    /// </summary>
    public static void Apply(string repo, string dataDir, string account = null)
    {
        Application.persistentDataPath = dataDir;
        Application.streamingAssetsPath = Path.Combine(repo, "src", "Res", "StreamingAssets");
        // A phone player: UpdateUILogic.InitRootParams reads the launch settings (version.xml, all on
        // 127.0.0.1) on every platform but the editor and the Windows player.
        Application.platform = RuntimePlatform.Android;
        AldaRix.GameEngine.Logic.XmlManager.GameResRoot = Path.Combine(repo, "src", "Res");
        // the game's resources are also what Resources.Load<TextAsset> reads (the language list, the string tables)
        EngineLoop.ResourcesFolder = Path.Combine(repo, "src", "Res");
        if (string.IsNullOrEmpty(account))
        {
            string file = Path.Combine(dataDir, "account.txt");
            if (!File.Exists(file))
            {
                File.WriteAllText(file, "player-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            }
            account = File.ReadAllText(file).Trim();
        }
        SignInAs(account);
    }

    /// <summary>
    /// The account that the platform's sign-in stand-in signs in as from now on, at a QQ, WeChat or guest
    /// login (the host's --account).
    /// </summary>
    public static void SignInAs(string account)
    {
        WGPlatform.Account = account;
    }

    private static string SourceFolder([CallerFilePath] string sourceFile = "")
    {
        return Path.GetDirectoryName(sourceFile);
    }

    /// <summary>
    /// The host's click on an object: on an object of the game's scene (a sprite on the map: it carries a
    /// GObjectOwner) a tap on the touch screen where the camera shows it, read by the game in the next frame;
    /// on anything else the UI kit's click. False when the scene object is not on the screen (nothing tapped).
    /// </summary>
    public static bool Click(GameObject go)
    {
        if (go.GetComponents<AldaRix.GameEngine.Logic.GObjectOwner>().Length > 0)
        {
            return Input.TapOn(go);
        }
        UICamera.Notify(go, "OnClick", null);
        return true;
    }
}
