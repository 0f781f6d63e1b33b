// The host: does the engine's part for the game and no more. It sets the folders (the repo's shipped game
// resources, a per-run folder for PlayerPrefs or --data DIR), the platform and the account a platform login
// signs in as (--account NAME, else the one kept in the data folder), creates the object with the game's
// start script (MainGame), runs frames at a steady rate, and reads typed commands, the stand-in for the touch
// screen, from standard input and from a file given as an argument:
//   show [PATH]        the tree of active objects (under PATH) with each label's text and each toggle's/input's value;
//                      the Nth (from 2) of the siblings of one name is written name[N], as PATH takes it
//   click PATH         raises the UI kit's click on the object at PATH (OnClick: UIEventListener, UIButton, TMButton …)
//   type PATH = TEXT   sets the input's value at PATH to TEXT (both may hold spaces; none after '=': empty) and submits it
//   key NAME           presses the key (KeyCode name, as F1) for the engine's Input: down in the next frame
//   wait N             runs N frames
//   quit               stops
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using UnityEngine;

public static class Program
{
    private static readonly Queue<string> s_Commands = new Queue<string>();
    private static bool s_Quit;

    public static int Main(string[] args)
    {
        string repo = HostSettings.FindRepoRoot();
        string dataDir = Path.Combine(Path.GetTempPath(), "game-host-" + Environment.ProcessId);
        string script = null;
        string account = null;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--data" && i + 1 < args.Length)
            {
                dataDir = args[++i];
            }
            else if (args[i] == "--account" && i + 1 < args.Length)
            {
                account = args[++i];
            }
            else
            {
                script = args[i];
            }
        }

        Directory.CreateDirectory(dataDir);
        HostSettings.Apply(repo, dataDir, account);

        if (null != script)
        {
            foreach (string line in File.ReadAllLines(script))
            {
                s_Commands.Enqueue(line);
            }
        }
        Thread reader = new Thread(ReadConsole);
        reader.IsBackground = true;
        reader.Start();

        GameObject root = new GameObject("MainGame");
        root.AddComponent<MainGame>();

        int waitFrames = 0;
        while (!s_Quit)
        {
            long start = Environment.TickCount64;
            EngineLoop.Tick();
            if (waitFrames > 0)
            {
                waitFrames--;
            }
            else
            {
                string command = null;
                lock (s_Commands)
                {
                    if (s_Commands.Count > 0)
                    {
                        command = s_Commands.Dequeue();
                    }
                }
                if (null != command)
                {
                    waitFrames = Run(command.Trim());
                }
            }
            int rest = (int)(EngineLoop.FrameTime * 1000) - (int)(Environment.TickCount64 - start);
            if (rest > 0)
            {
                Thread.Sleep(rest);
            }
        }
        EngineLoop.ApplicationQuit();
        return 0;
    }

    private static void ReadConsole()
    {
        string line;
        while (null != (line = Console.ReadLine()))
        {
            lock (s_Commands)
            {
                s_Commands.Enqueue(line);
            }
        }
    }

    /// <summary>Runs one command; returns the frames to run before the next one.</summary>
    private static int Run(string command)
    {
        if (command.Length == 0 || command.StartsWith("#"))
        {
            return 0;
        }
        Console.WriteLine("> " + command);
        string[] parts = command.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        // show, click and type take the rest of the line as the path (names such as "UI Root" hold spaces)
        string rest = command.Substring(parts[0].Length).Trim();
        switch (parts[0])
        {
            case "quit":
                s_Quit = true;
                return 0;
            case "wait":
                {
                    int frames;
                    return parts.Length > 1 && int.TryParse(parts[1], out frames) ? frames : 1;
                }
            case "show":
                if (parts.Length > 1)
                {
                    GameObject go = Find(rest);
                    if (null != go)
                    {
                        StringBuilder sb = new StringBuilder();
                        Print(go.transform, 0, sb);
                        Console.Write(sb.ToString());
                    }
                }
                else
                {
                    foreach (Transform t in EngineLoop.GetRoots())
                    {
                        if (t.gameObject.activeSelf)
                        {
                            StringBuilder sb = new StringBuilder();
                            Print(t, 0, sb);
                            Console.Write(sb.ToString());
                        }
                    }
                }
                return 0;
            case "click":
                {
                    GameObject go = rest.Length > 0 ? Find(rest) : null;
                    if (null != go && !HostSettings.Click(go))
                    {
                        Console.WriteLine("not on the screen: " + rest);
                    }
                    return 1;
                }
            case "press":
            case "release":
                {
                    // the touch held on the object (press) or lifted (release), as for a hold-to-talk button
                    GameObject go = rest.Length > 0 ? Find(rest) : null;
                    UICamera.Notify(go, "OnPress", parts[0] == "press");
                    return 1;
                }
            case "type":
                {
                    // "type PATH = TEXT": the path ends at the first '='
                    int equals = rest.IndexOf('=');
                    string path = equals > 0 ? rest.Substring(0, equals).Trim() : rest;
                    GameObject go = equals > 0 ? Find(path) : null;
                    UIInput input = null;
                    if (null != go)
                    {
                        foreach (Component c in go.GetComponents<Component>())
                        {
                            input = input ?? c as UIInput;
                        }
                    }
                    if (null == input)
                    {
                        Console.WriteLine("no input at " + path + " (type PATH = TEXT)");
                        return 0;
                    }
                    string text = rest.Substring(equals + 1);
                    input.value = text.StartsWith(" ") ? text.Substring(1) : text;
                    UICamera.Notify(go, "OnSubmit", null);
                    return 1;
                }
            case "key":
                {
                    KeyCode key;
                    if (parts.Length < 2 || !Enum.TryParse(parts[1], out key))
                    {
                        Console.WriteLine("no key " + rest + " (key NAME, as F1)");
                        return 0;
                    }
                    Input.PressKey(key);
                    return 1;
                }
            default:
                Console.WriteLine("commands: show [PATH] | click PATH | press PATH | release PATH | type PATH = TEXT | key NAME | wait N | quit");
                return 0;
        }
    }

    private static GameObject Find(string path)
    {
        GameObject go = HostSettings.Find(path);
        if (null == go)
        {
            Console.WriteLine("not found: " + path);
        }
        return go;
    }

    private static void Print(Transform t, int depth, StringBuilder sb)
    {
        if (!t.gameObject.activeSelf)
        {
            return;
        }
        sb.Append(' ', depth * 2).Append(depth > 0 ? HostSettings.PathName(t) : t.name);
        // GetComponents, not GetComponent: a placeholder's GetComponent adds what it lacks
        foreach (Component c in t.GetComponents<Component>())
        {
            UILabel label = c as UILabel;
            UIToggle toggle = c as UIToggle;
            UIInput input = c as UIInput;
            if (null != label && !string.IsNullOrEmpty(label.text))
            {
                sb.Append("  \"").Append(label.text).Append('"');
            }
            else if (null != toggle)
            {
                sb.Append("  [").Append(toggle.value ? "x" : " ").Append(']');
            }
            else if (null != input)
            {
                sb.Append("  <").Append(input.value).Append('>');
            }
        }
        sb.Append('\n');
        for (int i = 0; i < t.childCount; i++)
        {
            Print(t.GetChild(i), depth + 1, sb);
        }
    }
}
