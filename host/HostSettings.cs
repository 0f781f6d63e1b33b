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

    /// <summary>
    /// The object at a path from a root, as the host's "show" prints it (null when it is not there or not active).
    /// A name after the first may end in [N]: the Nth of the siblings of that name (from 1; the name alone is the
    /// first), as rows cloned from one prefab are.
    /// </summary>
    public static GameObject Find(string path)
    {
        string[] parts = path.Split('/');
        int first = 1;
        while (first < parts.Length && Nth(parts[first], out _) == 0)
        {
            first++;
        }
        if (first >= parts.Length)
        {
            return GameObject.Find(path);
        }
        GameObject go = GameObject.Find(string.Join("/", parts, 0, first));
        for (int i = first; null != go && i < parts.Length; i++)
        {
            string name;
            int n = Math.Max(1, Nth(parts[i], out name));
            Transform t = go.transform;
            go = null;
            for (int c = 0; c < t.childCount && null == go; c++)
            {
                Transform child = t.GetChild(c);
                if (child && child.name == name && --n == 0)
                {
                    go = child.gameObject;
                }
            }
        }
        return null != go && go.activeInHierarchy ? go : null;
    }

    /// <summary>
    /// How "show" writes a child: its name, with [N] after it when it is the Nth (N from 2) of the siblings of that
    /// name, which Find reads back.
    /// </summary>
    public static string PathName(Transform t)
    {
        int n = 1;
        Transform parent = t.parent;
        for (int c = 0; null != parent && c < parent.childCount && parent.GetChild(c) != t; c++)
        {
            if (parent.GetChild(c) && parent.GetChild(c).name == t.name)
            {
                n++;
            }
        }
        return n > 1 ? t.name + "[" + n + "]" : t.name;
    }

    /// <summary>N of a name written "name[N]" (name without it), 0 for a plain name.</summary>
    private static int Nth(string part, out string name)
    {
        name = part;
        int open = part.LastIndexOf('[');
        int n;
        if (open > 0 && part.EndsWith("]") && int.TryParse(part.Substring(open + 1, part.Length - open - 2), out n) && n > 0)
        {
            name = part.Substring(0, open);
            return n;
        }
        return 0;
    }

    private static string SourceFolder([CallerFilePath] string sourceFile = "")
    {
        return Path.GetDirectoryName(sourceFile);
    }

    /// <summary>
    /// The host's click on an object: on an object of the game's scene (a sprite on the map: it carries a
    /// GObjectOwner) a tap on the touch screen where the game's camera shows it, read by the game in the next frame;
    /// on anything else the UI kit's click. False when the scene object is not on the screen (nothing tapped).
    /// </summary>
    public static bool Click(GameObject go)
    {
        if (go.GetComponents<AldaRix.GameEngine.Logic.GObjectOwner>().Length > 0)
        {
            return Input.TapOn(go, AldaRix.GameEngine.Logic.Global.MainCamera);
        }
        UICamera.Notify(go, "OnClick", null);
        return true;
    }
}
