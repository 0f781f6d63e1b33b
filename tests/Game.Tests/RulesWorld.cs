using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using Server.Data;
using UnityEngine;

namespace Game.Tests
{
    /// <summary>
    /// The state the rules tests set up and put back: a role logged in with a bag, config tables of
    /// the test's own (written to a folder of their own, so the shipped ones stay as they are), and
    /// the console, where Super.HintMainText writes every hint it shows. What the test leaves in the scene
    /// (the UI root that its windows made) goes with it: no later start finds it.
    /// </summary>
    internal sealed class RulesWorld : IDisposable
    {
        private readonly string m_ResRoot = XmlManager.GameResRoot;
        private readonly string m_ResourcesFolder = EngineLoop.ResourcesFolder;
        private readonly GData m_Data = Global.Data;
        private readonly TCPGame m_Game = GameInstance.Game;
        private readonly TextWriter m_Out = Console.Out;
        private readonly StringWriter m_Log = new StringWriter();
        private readonly List<Transform> m_RootsBefore = new List<Transform>(EngineLoop.GetRoots());
        private readonly string m_Dir = Path.Combine(Path.GetTempPath(), "rules-test-" + Guid.NewGuid().ToString("N"));

        // The system parameters are read once per process: the world's own are read afresh and the
        // ones read before are put back afterwards.
        private static readonly FieldInfo s_Params = typeof(ConfigSystemParam).GetField("m_Params", BindingFlags.NonPublic | BindingFlags.Static);
        private readonly object m_Params = s_Params.GetValue(null);

        public readonly RoleData Role;

        /// <param name="tables">table name (Config/NAME.xml) and its rows</param>
        public RulesWorld(IDictionary<string, string> tables = null)
        {
            Directory.CreateDirectory(Path.Combine(m_Dir, "Config"));
            if (null != tables)
            {
                foreach (KeyValuePair<string, string> table in tables)
                {
                    File.WriteAllText(Path.Combine(m_Dir, "Config", table.Key + ".xml"),
                        "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<Rows>\n" + table.Value + "\n</Rows>\n");
                }
            }

            XmlManager.GameResRoot = m_Dir;
            // the shipped resources: the prefabs' layouts
            EngineLoop.ResourcesFolder = Path.Combine(HostSettings.FindRepoRoot(), "src", "Res");
            s_Params.SetValue(null, null);

            Global.Data = new GData();
            Global.Data.CurrentPropData = new Server.Data.EquipPropsData();
            GameInstance.Game = new TCPGame();
            Role = new RoleData();
            Role.RoleID = 4242;
            Role.RoleName = "rules";
            Role.Level = 30;
            Role.GoodsDataList = new List<GoodsData>();
            Role.RoleCommonUseIntPamams = new Dictionary<int, int>();
            GameInstance.Game.CurrentSession.roleData = Role;

            Console.SetOut(m_Log);
        }

        /// <summary>
        /// The hints shown since the world was set up, in order.
        /// </summary>
        public List<string> Hints
        {
            get
            {
                List<string> hints = new List<string>();
                foreach (string line in m_Log.ToString().Split('\n'))
                {
                    if (line.StartsWith("HintMainText: "))
                    {
                        hints.Add(line.Substring("HintMainText: ".Length).TrimEnd('\r'));
                    }
                }
                return hints;
            }
        }

        public void Dispose()
        {
            Console.SetOut(m_Out);
            Global.Data = m_Data;
            GameInstance.Game = m_Game;
            XmlManager.GameResRoot = m_ResRoot;
            EngineLoop.ResourcesFolder = m_ResourcesFolder;
            s_Params.SetValue(null, m_Params);
            Directory.Delete(m_Dir, true);
            GameSession.DestroyRootsNotIn(m_RootsBefore);
        }
    }
}
