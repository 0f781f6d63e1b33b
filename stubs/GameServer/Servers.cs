// 游戏服务器的替身(stand-in for the game's servers): 一个区的全部服务(服务器列表网页服务, 登录服务器,
// 游戏服务器)和它们共用的状态, 由Program或测试在本进程中启动和停止.
using System;
using System.Collections.Generic;
using System.Net;

namespace GameServer
{
    public class Servers
    {
        public World World;
        private ServerListService _Web;
        private List<TcpService> _Tcp = new List<TcpService>();

        /// <summary>
        /// 读表, 在127.0.0.1上开服务器列表(webPort), 登录服务器(loginPort)和游戏服务器(gamePort, 与登录端口相同时共用一个监听)
        /// </summary>
        public void Start(string resDir, int webPort, int loginPort, int gamePort, int zoneID, string zoneName)
        {
            Tables tables = new Tables();
            tables.Load(resDir);
            Console.WriteLine("GameServer: tables from {0}: {1} goods, {2} tasks, {3} maps, {4} skills", resDir, tables.Goods.Count, tables.Tasks.Count, tables.Maps.Count, tables.Magics.Count);

            World = new World(tables, zoneID, zoneName ?? ("Zone " + zoneID), IPAddress.Loopback.ToString(), loginPort);
            _Web = new ServerListService(World, webPort);
            _Web.Start();
            _Tcp.Add(new TcpService(World, loginPort, "login"));
            if (gamePort != loginPort)
            {
                _Tcp.Add(new TcpService(World, gamePort, "game"));
            }
            foreach (TcpService tcp in _Tcp)
            {
                tcp.Start();
            }
            Console.WriteLine("GameServer: server list http://{0}:{1}/  login {0}:{2}  game {0}:{3}", IPAddress.Loopback, webPort, loginPort, gamePort);
        }

        /// <summary>
        /// 断网: 登录和游戏服务器停止监听, 断开所有连接; 状态保留, Resume 后重新接受连接
        /// </summary>
        public void Drop()
        {
            foreach (TcpService tcp in _Tcp)
            {
                tcp.Stop();
            }
        }

        public void Resume()
        {
            foreach (TcpService tcp in _Tcp)
            {
                tcp.Start();
            }
        }

        /// <summary>
        /// 停止监听, 断开所有连接
        /// </summary>
        public void Stop()
        {
            if (null != _Web)
            {
                _Web.Stop();
            }
            Drop();
            _Tcp.Clear();
        }
    }
}
