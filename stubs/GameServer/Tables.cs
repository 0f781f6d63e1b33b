// 游戏服务器的替身(stand-in for the game's servers): 服务器一侧用到的表, 读自客户端随带的
// src/Res/Config/*.xml 和 src/Res/MapSettings/<地图>/*.xml (物品价格, 任务链, 地图, 技能, NPC, 怪物).
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace GameServer
{
    public class GoodsInfo
    {
        public int ID;
        public string Title;
        public int Categoriy;
        public int GridNum;
        public int Price;
        public int SaleStatus;
        public int ToOccupation;
        public string ExecMagic;
    }

    public class TaskInfo
    {
        public int ID;
        public string Title;
        public int TaskClass;
        public int LimitLevel;
        public int SourceNPC;
        public int DestNPC;
        public int NextTask;
        public int TargetType;
        public int TargetNPC;
        public int TargetNum;
        public int TargetMapCode;
    }

    public class MapInfo
    {
        public int ID;
        public string Name;
        public int Level;
        public int BornX;
        public int BornY;
        public List<int[]> Npcs = new List<int[]>();
        public List<int[]> Monsters = new List<int[]>();
    }

    public class MagicInfo
    {
        public int ID;
        public int ToOccupation;
        public int ManuLearn;
    }

    public partial class Tables
    {
        public Dictionary<int, GoodsInfo> Goods = new Dictionary<int, GoodsInfo>();
        public Dictionary<int, TaskInfo> Tasks = new Dictionary<int, TaskInfo>();
        public Dictionary<int, MapInfo> Maps = new Dictionary<int, MapInfo>();
        public Dictionary<int, MagicInfo> Magics = new Dictionary<int, MagicInfo>();
        public Dictionary<string, string> SystemParams = new Dictionary<string, string>();
        public Dictionary<int, string> NpcNames = new Dictionary<int, string>();
        public Dictionary<int, string> MonsterNames = new Dictionary<int, string>();
        /// <summary>
        /// 表所在的目录(src/Res): 各功能的分部类从这里读自己的表
        /// </summary>
        public string ResDir;

        public void Load(string resDir)
        {
            ResDir = resDir;
            string config = Path.Combine(resDir, "Config");
            foreach (XElement x in Elements(Path.Combine(config, "Good.xml")))
            {
                GoodsInfo g = new GoodsInfo();
                g.ID = Int(x, "ID");
                g.Title = Str(x, "Title");
                g.Categoriy = Int(x, "Categoriy");
                g.GridNum = Math.Max(1, Int(x, "GridNum"));
                g.Price = Int(x, "PriceTwo");
                g.SaleStatus = Int(x, "SaleStatus");
                g.ToOccupation = Int(x, "ToOccupation", -1);
                g.ExecMagic = Str(x, "ExecMagic");
                Goods[g.ID] = g;
            }
            foreach (XElement x in Elements(Path.Combine(config, "Task.xml")))
            {
                TaskInfo t = new TaskInfo();
                t.ID = Int(x, "ID");
                t.Title = Str(x, "Title");
                t.TaskClass = Int(x, "TaskClass");
                t.LimitLevel = Int(x, "LimitLevel");
                t.SourceNPC = Int(x, "SourceNPC");
                t.DestNPC = Int(x, "DestNPC");
                t.NextTask = Int(x, "NextTask", -1);
                t.TargetType = Int(x, "TargetType1");
                t.TargetNPC = Int(x, "TargetNPC1");
                t.TargetNum = Int(x, "TargetNum1");
                t.TargetMapCode = Int(x, "TargetMapCode1");
                Tasks[t.ID] = t;
            }
            foreach (XElement x in Elements(Path.Combine(config, "SettingMap.xml")))
            {
                MapInfo m = new MapInfo();
                m.ID = Int(x, "ID");
                m.Name = Str(x, "Name");
                m.Level = Int(x, "Level");
                LoadMapSettings(Path.Combine(resDir, "MapSettings", m.ID.ToString()), m);
                Maps[m.ID] = m;
            }
            foreach (XElement x in Elements(Path.Combine(config, "MagicInfo.xml")))
            {
                MagicInfo mi = new MagicInfo();
                mi.ID = Int(x, "ID");
                mi.ToOccupation = Int(x, "ToOccupation", -1);
                mi.ManuLearn = Int(x, "ManuLearn");
                Magics[mi.ID] = mi;
            }
            foreach (XElement x in Elements(Path.Combine(config, "SystemParams.xml")))
            {
                SystemParams[Str(x, "Name")] = Str(x, "Value");
            }
            foreach (XElement x in Elements(Path.Combine(config, "NPCInfo.xml")))
            {
                NpcNames[Int(x, "ID")] = Str(x, "SName");
            }
            foreach (XElement x in Elements(Path.Combine(config, "Monster.xml")))
            {
                MonsterNames[Int(x, "ID")] = Str(x, "SName");
            }
        }

        private void LoadMapSettings(string dir, MapInfo m)
        {
            foreach (XElement x in Elements(Path.Combine(dir, "npcs.xml")))
            {
                m.Npcs.Add(new int[] { Int(x, "Code"), Int(x, "X"), Int(x, "Y") });
            }
            foreach (XElement x in Elements(Path.Combine(dir, "Monsters.xml")))
            {
                m.Monsters.Add(new int[] { Int(x, "Code"), Int(x, "X"), Int(x, "Y") });
            }
            // 出生点: 第一个NPC旁边, 没有NPC时在第一个传送点旁边
            if (m.Npcs.Count > 0)
            {
                m.BornX = m.Npcs[0][1] + 200;
                m.BornY = m.Npcs[0][2] + 200;
            }
            else
            {
                foreach (XElement x in Elements(Path.Combine(dir, "teleports.xml")))
                {
                    m.BornX = Int(x, "X") + 300;
                    m.BornY = Int(x, "Y") + 300;
                    break;
                }
            }
        }

        public int GetParamInt(string name, int defVal)
        {
            string value;
            int result;
            if (SystemParams.TryGetValue(name, out value) && int.TryParse(value, out result))
            {
                return result;
            }
            return defVal;
        }

        public GoodsInfo GetGoods(int goodsID)
        {
            GoodsInfo g;
            Goods.TryGetValue(goodsID, out g);
            return g;
        }

        public TaskInfo GetTask(int taskID)
        {
            TaskInfo t;
            Tasks.TryGetValue(taskID, out t);
            return t;
        }

        private static List<XElement> Elements(string file)
        {
            List<XElement> list = new List<XElement>();
            if (!File.Exists(file))
            {
                Console.WriteLine("GameServer: no table " + file);
                return list;
            }
            XDocument doc = XDocument.Load(file);
            foreach (XElement x in doc.Root.Elements())
            {
                list.Add(x);
            }
            return list;
        }

        private static string Str(XElement x, string name)
        {
            XAttribute a = x.Attribute(name);
            return null != a ? a.Value : string.Empty;
        }

        private static int Int(XElement x, string name, int defVal = 0)
        {
            int value;
            return int.TryParse(Str(x, name), out value) ? value : defVal;
        }
    }
}
