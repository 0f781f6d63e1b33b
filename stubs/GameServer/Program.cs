// 游戏服务器的替身(stand-in for the game's servers): 服务器列表网页服务, 登录服务器和游戏服务器,
// 只在本机(127.0.0.1)上监听, 端口由启动参数给出. 不是游戏服务器的重建, 只回答客户端各个功能的请求.
using System;
using System.IO;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        private static void Usage()
        {
            Console.WriteLine("usage: GameServer --web PORT --login PORT [--game PORT] [--res DIR] [--zone ID] [--zonename NAME] [--zones ID:NAME,...] [--resver N] [--update DIR] [--sms]");
            Console.WriteLine("  --web       port of the server-list web service (client setting serverlisturl = 127.0.0.1:PORT/)");
            Console.WriteLine("  --login     port of the login server; the zone list gives it to the client as the zone's port");
            Console.WriteLine("  --game      port of the game server (default: the login port; both answer on one listener)");
            Console.WriteLine("  --res       the client's resource folder with Config/*.xml and MapSettings/ (default: src/Res)");
            Console.WriteLine("  --zone      id of the hosted zone (default 1); --zonename its name");
            Console.WriteLine("  --zones     more zones listed beside it, on the same port (e.g. 2:Zone 2,3:Zone 3)");
            Console.WriteLine("  --resver    the resource version the update at http://127.0.0.1:WEB/update/ brings (default 1)");
            Console.WriteLine("  --update    a folder whose files the update's zip carries besides its version.xml");
            Console.WriteLine("  --sms       every new account must pass the SMS check of sensitive operations (the code is printed here)");
            Console.WriteLine("console: end ROLENAME win|lose (ends the role's dungeon or fight with that result), merge (the zone merged today), secretstore old|new (the old or the new secret store from the next entry), paimai ROLENAME GOODSID COUNT STARTPRICE MAXPRICE (goods up for auction in the role's guild), quit");
        }

        public static int Main(string[] args)
        {
            int webPort = 0;
            int loginPort = 0;
            int gamePort = 0;
            int zoneID = 1;
            string zoneName = null;
            string resDir = null;
            string zones = null;
            int resVersion = 1;
            string updateDir = null;
            bool sms = false;
            for (int i = 0; i < args.Length; i++)
            {
                string value = (i + 1 < args.Length) ? args[i + 1] : null;
                switch (args[i])
                {
                    case "--web": webPort = ParsePort(value); i++; break;
                    case "--login": loginPort = ParsePort(value); i++; break;
                    case "--game": gamePort = ParsePort(value); i++; break;
                    case "--res": resDir = value; i++; break;
                    case "--zone": int.TryParse(value, out zoneID); i++; break;
                    case "--zonename": zoneName = value; i++; break;
                    case "--zones": zones = value; i++; break;
                    case "--resver": int.TryParse(value, out resVersion); i++; break;
                    case "--update": updateDir = value; i++; break;
                    case "--sms": sms = true; break;
                    default:
                        Usage();
                        return 2;
                }
            }
            if (webPort <= 0 || loginPort <= 0)
            {
                Usage();
                return 2;
            }
            if (gamePort <= 0)
            {
                gamePort = loginPort;
            }
            if (string.IsNullOrEmpty(resDir))
            {
                resDir = FindResDir();
            }

            Servers servers = new Servers();
            try
            {
                servers.Start(resDir, webPort, loginPort, gamePort, zoneID, zoneName);
                servers.World.ResVersion = resVersion;
                servers.World.UpdateDir = updateDir;
                servers.World.SensitiveCheck = sms;
                foreach (string zone in (zones ?? string.Empty).Split(',', StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] idName = zone.Split(':', 2);
                    int id;
                    if (int.TryParse(idName[0], out id))
                    {
                        servers.World.AddZone(id, idName.Length > 1 ? idName[1] : ("Zone " + id));
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("GameServer: cannot listen: " + ex.Message);
                servers.Stop();
                return 1;
            }

            // 直到标准输入关闭或输入quit; 其他的行是替身的控制台命令(World.Command)
            string line;
            while (null != (line = Console.ReadLine()))
            {
                if (line.Trim() == "quit")
                {
                    break;
                }
                Console.WriteLine(servers.World.Command(line));
            }
            if (null == line)
            {
                // 没有控制台输入(在后台运行)时一直运行
                Thread.Sleep(Timeout.Infinite);
            }
            servers.Stop();
            return 0;
        }

        private static int ParsePort(string value)
        {
            int port;
            if (int.TryParse(value, out port) && port > 0 && port < 65536)
            {
                return port;
            }
            return 0;
        }

        /// <summary>
        /// 从当前目录往上找src/Res
        /// </summary>
        private static string FindResDir()
        {
            string dir = Directory.GetCurrentDirectory();
            while (!string.IsNullOrEmpty(dir))
            {
                string res = Path.Combine(dir, "src", "Res");
                if (Directory.Exists(Path.Combine(res, "Config")))
                {
                    return res;
                }
                dir = Path.GetDirectoryName(dir);
            }
            return Path.Combine(AppContext.BaseDirectory, "Res");
        }
    }
}
