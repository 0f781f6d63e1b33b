// 游戏服务器的替身(stand-in for the game's servers): 服务器一侧保存的状态(账号, 角色, 在线连接,
// 队伍, 战盟, 邮件...)和请求的分发. 所有请求在一把锁下处理, 状态只在内存中.
using System;
using System.Collections.Generic;
using System.Text;
using AldaRix.GameEngine.Network;
using Server.Data;

namespace GameServer
{
    public delegate void RequestHandler(ClientConnection conn, Request req);

    /// <summary>
    /// 账号(登录服务器建立, 游戏服务器用令牌核对)
    /// </summary>
    public partial class Account
    {
        public string UserID;
        public string UserName;
        public string Password;
        public string Token;
        public int IsAdult;
        public List<int> RoleIDs = new List<int>();
    }

    /// <summary>
    /// 一个角色在服务器上保存的全部状态: 发给客户端的RoleData本身, 以及RoleData之外的部分
    /// </summary>
    public partial class RoleState
    {
        public RoleData Data;
        public string UserID;
        public bool Deleted = false;
        /// <summary>
        /// PLAY_GAME之后在地图上(换地图时离开, 加载完再进入)
        /// </summary>
        public bool InMap = false;
        /// <summary>
        /// INIT_GAME之后还没有PLAY_GAME
        /// </summary>
        public bool JustEntered = false;
        public ClientConnection Conn = null;
        /// <summary>
        /// 仓库中的物品(Site为-1000)
        /// </summary>
        public List<GoodsData> Warehouse = new List<GoodsData>();
        public List<FriendData> Friends = new List<FriendData>();
        public List<MailItem> Mails = new List<MailItem>();
        /// <summary>
        /// 客户端的设置(系统设置, 挂机设置...), 按类型保存
        /// </summary>
        public Dictionary<int, string> Settings = new Dictionary<int, string>();
        public HashSet<int> FetchedAwards = new HashSet<int>();
        public int LoginDays = 1;
        public DateTime LastLoginDay = DateTime.MinValue;
        public int SignDays = 0;
        public DateTime LastSignDay = DateTime.MinValue;
        public bool WelcomeMailSent = false;
        public DateTime LastFreeBagTime = DateTime.Now;
        public DateTime CreateTime = DateTime.Now;

        public int RoleID
        {
            get { return Data.RoleID; }
        }

        public bool Online
        {
            get { return null != Conn && !Conn.Closed; }
        }
    }

    public class MailItem
    {
        public int MailID;
        public string Sender;
        public string Title;
        public string Content;
        public int GoodsID;
        public int GoodsCount;
        public long Money;
        public bool Read;
        public bool Fetched;
        public DateTime SendTime;
    }

    public partial class World
    {
        private object _Lock = new object();
        private Dictionary<int, RequestHandler> _Handlers = new Dictionary<int, RequestHandler>();
        /// <summary>
        /// 不需要回复的请求(客户端的通知)
        /// </summary>
        private HashSet<int> _Notices = new HashSet<int>();

        public Tables Tables;
        public int ZoneID;
        public string ZoneName;
        public string Host;
        public int Port;

        private Dictionary<string, Account> _Accounts = new Dictionary<string, Account>();
        private Dictionary<int, RoleState> _Roles = new Dictionary<int, RoleState>();
        private int _NextRoleID = 10001;
        private long _NextGoodsDbID = 1;
        private int _NextMailID = 1;
        private Random _Random = new Random();

        public World(Tables tables, int zoneID, string zoneName, string host, int port)
        {
            Tables = tables;
            ZoneID = zoneID;
            ZoneName = zoneName;
            Host = host;
            Port = port;
            _Zones[zoneID] = zoneName;

            RegisterLogin();
            RegisterRoles();
            RegisterScreensA();
            RegisterMap();
            RegisterChat();
            RegisterGoods();
            RegisterStore();
            RegisterPay();
            RegisterEquip();
            RegisterSkills();
            RegisterTasks();
            RegisterWelfare();
            RegisterRewards();
            RegisterScreensB();
            RegisterFriends();
            RegisterTeam();
            RegisterTeamReady();
            RegisterGuild();
            RegisterFlower();
            RegisterRedBag();
            RegisterMarry();
            RegisterRanking();
            RegisterAdmire();
            RegisterTradeRecord();
            RegisterMail();
            RegisterActivity();
            RegisterSettings();
            RegisterScreensC();
            RegisterSecurity();
            RegisterBattleLog();
            RegisterBountyTask();
            RegisterRename();
            RegisterForge();
            RegisterGrowth();
            RegisterVipTry();
            RegisterActivities();
            RegisterGather();
            RegisterChuanGong();
            RegisterLoginQueries();
            RegisterTeamBattles();
            RegisterDungeons();
            RegisterArena();
            RegisterHeFu();
            RegisterKuaFu();
            RegisterPets();
            RegisterTowers();
            RegisterHunDun();
            RegisterHuanYingSiYuan();
            RegisterYongZheShiLian();
            RegisterBaBieTa();
            RegisterMiscQueries();
            RegisterGeRenBoss();
            RegisterVoice();
            RegisterLines();
            RegisterSecretStore();
            RegisterFight();
            RegisterGodHead();
            RegisterMingWen();
            RegisterKuaFuStore();
            RegisterMarket();
            RegisterExchange();
            RegisterZhuanZhi();
            RegisterFuLiC();
            RegisterHeCheng();
            RegisterBaoShi();
            RegisterFuMo();
            RegisterZhuLing();
            RegisterBinFen();
            RegisterGodTreasure();
            RegisterDragon();
            RegisterShiPin();
            RegisterElementHeart();
            RegisterZhuiJia();
            RegisterOtherRole();
            RegisterShenQi();
            RegisterQieCuo();
            RegisterJuBao();
            RegisterGuildAuction();
            RegisterAskToBuy();
            RegisterGuildSkill();
            RegisterGuildTasks();
            RegisterHunQi();
            RegisterTitles();
            RegisterMount();
            RegisterWaiGuan();
            RegisterMeiLan();
            RegisterCrown();
            RegisterMoHun();
            RegisterNvShen();
            RegisterTuJian();
            RegisterActivityPanels();
            RegisterCastleWar();
            RegisterSellGoodTips();
            RegisterShenYuanZhengBa();
        }

        private void On(int cmdID, RequestHandler handler)
        {
            _Handlers[cmdID] = handler;
        }

        private void On(TCPGameServerCmds cmd, RequestHandler handler)
        {
            _Handlers[(int)cmd] = handler;
        }

        /// <summary>
        /// 客户端的通知: 收下, 不回复
        /// </summary>
        private void Notice(params int[] cmdIDs)
        {
            for (int i = 0; i < cmdIDs.Length; i++)
            {
                _Notices.Add(cmdIDs[i]);
            }
        }

        public void Dispatch(ClientConnection conn, Request req)
        {
            lock (_Lock)
            {
                RequestHandler handler;
                if (_Handlers.TryGetValue(req.CmdID, out handler))
                {
                    try
                    {
                        handler(conn, req);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("GameServer: command {0} failed: {1}", req.CmdID, ex);
                    }
                }
                else if (!_Notices.Contains(req.CmdID))
                {
                    string name = Enum.IsDefined(typeof(TCPGameServerCmds), req.CmdID) ? ((TCPGameServerCmds)req.CmdID).ToString() : string.Empty;
                    Console.WriteLine("GameServer: unknown command {0} {1} ({2} bytes), no reply", req.CmdID, name, req.Data.Length);
                }
            }
        }

        public void OnDisconnect(ClientConnection conn)
        {
            lock (_Lock)
            {
                RoleState role = conn.Role;
                if (null != role && role.Conn == conn)
                {
                    role.Conn = null;
                    LeaveMap(role);
                    OnRoleOffline(role);
                    Console.WriteLine("GameServer: role {0} {1} left", role.RoleID, role.Data.RoleName);
                }
            }
        }

        #region 查找

        public Account FindAccount(string userID)
        {
            Account account = null;
            if (!string.IsNullOrEmpty(userID))
            {
                _Accounts.TryGetValue(userID, out account);
            }
            return account;
        }

        public RoleState GetRole(int roleID)
        {
            RoleState role;
            _Roles.TryGetValue(roleID, out role);
            return role;
        }

        public RoleState FindRoleByName(string name)
        {
            foreach (RoleState role in _Roles.Values)
            {
                if (!role.Deleted && role.Data.RoleName == name)
                {
                    return role;
                }
            }
            return null;
        }

        /// <summary>
        /// 请求的角色: 发请求的连接已进入游戏的角色(第一个字段为角色ID时必须是它)
        /// </summary>
        private RoleState Self(ClientConnection conn, Request req)
        {
            RoleState role = conn.Role;
            if (null == role)
            {
                Console.WriteLine("GameServer: command {0} before entering the game, ignored", req.CmdID);
                return null;
            }
            return role;
        }

        private IEnumerable<RoleState> OnlineRoles()
        {
            List<RoleState> list = new List<RoleState>();
            foreach (RoleState role in _Roles.Values)
            {
                if (role.Online)
                {
                    list.Add(role);
                }
            }
            return list;
        }

        #endregion 查找

        /// <summary>
        /// 以':'连接
        /// </summary>
        private static string Join(params object[] fields)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < fields.Length; i++)
            {
                if (i > 0)
                {
                    sb.Append(':');
                }
                sb.Append(fields[i]);
            }
            return sb.ToString();
        }
    }
}
