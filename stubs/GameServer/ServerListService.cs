// 游戏服务器的替身(stand-in for the game's servers): 服务器列表网页服务.
// 客户端(LoginLogic)向 Global.ServerListURL + "getuserserverlist.php" / "getserverlist.aspx|php",
// Global.ServerListURLSecond + "getuserserverid.aspx|php" POST一个protobuf的ClientServerListData(或JSON),
// 这里回答本替身所开的区服; 还有账号验证(Global.VerifyAccountServerURL + "VerifySID.aspx")和资源更新的下载(/update/),
// 以及主界面"微社区"按钮打开的网页(SystemParams.xml 的 WeiSheQuURL: weishequ.html?partition=区&roleid=角色ID&area=平台).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;
using Server.Data;
using Server.Tools;

namespace GameServer
{
    public class ServerListService
    {
        private const string UpdatePath = "/update/";
        private const string WeiSheQuPage = "weishequ.html";
        private World _World;
        private int _Port;
        private HttpListener _Listener;
        private Thread _Thread;

        public ServerListService(World world, int port)
        {
            _World = world;
            _Port = port;
        }

        public void Start()
        {
            _Listener = new HttpListener();
            _Listener.Prefixes.Add(string.Format("http://{0}:{1}/", IPAddress.Loopback, _Port));
            _Listener.Start();
            _Thread = new Thread(Run);
            _Thread.IsBackground = true;
            _Thread.Name = "ServerListService";
            _Thread.Start();
        }

        public void Stop()
        {
            try
            {
                _Listener.Close();
            }
            catch (Exception)
            {
            }
        }

        private void Run()
        {
            while (_Listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _Listener.GetContext();
                }
                catch (Exception)
                {
                    break;
                }
                try
                {
                    Handle(context);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("ServerListService: " + ex.Message);
                    try
                    {
                        context.Response.StatusCode = 500;
                        context.Response.Close();
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        private void Handle(HttpListenerContext context)
        {
            byte[] body;
            using (MemoryStream ms = new MemoryStream())
            {
                context.Request.InputStream.CopyTo(ms);
                body = ms.ToArray();
            }
            string path = context.Request.Url.AbsolutePath.ToLowerInvariant();
            string page = path.Substring(path.LastIndexOf('/') + 1);

            byte[] answer;
            if (path.StartsWith(UpdatePath))
            {
                // 资源更新(启动设置的URL): 页名区分大小写
                answer = _World.UpdateFile(context.Request.Url.AbsolutePath.Substring(UpdatePath.Length));
            }
            else if (page == "verifysid.aspx")
            {
                answer = VerifySID(body);
            }
            else if (page == WeiSheQuPage)
            {
                // 微社区: 带着区和角色来的网页
                answer = Encoding.UTF8.GetBytes(string.Format("<html><head><meta charset=\"utf-8\"><title>微社区</title></head><body><p>区 {0} 角色 {1}</p></body></html>",
                    WebUtility.HtmlEncode(context.Request.QueryString["partition"]), WebUtility.HtmlEncode(context.Request.QueryString["roleid"])));
            }
            else
            {
                answer = ServerList(page, ReadRequest(body));
            }
            if (null == answer)
            {
                Console.WriteLine("ServerListService: unknown page " + path);
                context.Response.StatusCode = 404;
                context.Response.Close();
                return;
            }

            context.Response.StatusCode = 200;
            context.Response.ContentType = "application/octet-stream";
            context.Response.ContentLength64 = answer.Length;
            context.Response.OutputStream.Write(answer, 0, answer.Length);
            context.Response.Close();
        }

        /// <summary>
        /// 服务器列表的几页, 不认识的为null
        /// </summary>
        private byte[] ServerList(string page, ClientServerListData request)
        {
            byte[] answer = null;
            if (page.StartsWith("getuserserverlist"))
            {
                // 推荐的区服(全部)和玩家登录过的区服(请求的ServerIds中本替身开着的)
                BuffServerListDataEx data = new BuffServerListDataEx();
                data.RecommendListServerData = _World.GetZoneInfos(null);
                data.ListServerData = _World.GetZoneInfos(ParseIDs(request.ServerIds));
                data.ClientInfo = "0";
                answer = DataHelperEx.ObjectToBytes(data);
            }
            else if (page.StartsWith("getserverlist"))
            {
                BuffServerListData data = new BuffServerListData();
                data.IsAllPause = false;
                data.listServerData = _World.GetZoneInfos(null);
                data.ServerCount = data.listServerData.Count;
                data.ListZhuanShuData = new List<BuffServerInfo>();
                answer = DataHelperEx.ObjectToBytes(data);
            }
            else if (page.StartsWith("getuserserverid"))
            {
                // 该账号有角色的区服ID, 以','分隔
                answer = Encoding.UTF8.GetBytes(_World.GetZoneIDsWithRoles(request.strUID));
            }
            return answer;
        }

        /// <summary>
        /// 账号验证(PlatformAccountVerify): 请求为JSON {"strSID":渠道的会话(JSON: strPlatformUserID, strToken), "lTime", "strMD5"},
        /// 回复protobuf的ServerVerifySIDData: 会话里的用户ID和令牌(令牌是登录服务器核对的密码); 没有用户ID时回复为空
        /// </summary>
        private static byte[] VerifySID(byte[] body)
        {
            ServerVerifySIDData data = new ServerVerifySIDData();
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(body))
                using (JsonDocument session = JsonDocument.Parse(doc.RootElement.GetProperty("strSID").GetString()))
                {
                    JsonElement e;
                    if (session.RootElement.TryGetProperty("strPlatformUserID", out e))
                    {
                        data.strPlatformUserID = e.ToString();
                    }
                    if (session.RootElement.TryGetProperty("strToken", out e))
                    {
                        data.strToken = e.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("ServerListService: VerifySID " + ex.Message);
            }
            if (string.IsNullOrEmpty(data.strPlatformUserID))
            {
                return new byte[0];
            }
            data.lTime = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            data.strCM = "1";
            data.QQ = string.Empty;
            data.strAccountName = data.strPlatformUserID;
            return DataHelper.ObjectToBytes(data);
        }

        /// <summary>
        /// 请求体: protobuf的ClientServerListData, 或IsChangeJson时的JSON(字段同名)
        /// </summary>
        private static ClientServerListData ReadRequest(byte[] body)
        {
            ClientServerListData request = null;
            if (body.Length > 0 && body[0] == (byte)'{')
            {
                try
                {
                    request = new ClientServerListData();
                    using (JsonDocument doc = JsonDocument.Parse(body))
                    {
                        JsonElement e;
                        if (doc.RootElement.TryGetProperty("ServerIds", out e))
                        {
                            request.ServerIds = e.ToString();
                        }
                        if (doc.RootElement.TryGetProperty("strUID", out e))
                        {
                            request.strUID = e.ToString();
                        }
                    }
                }
                catch (Exception)
                {
                    request = null;
                }
            }
            else
            {
                request = DataHelperEx.BytesToObject<ClientServerListData>(body, 0, body.Length);
            }
            return request ?? new ClientServerListData();
        }

        private static List<int> ParseIDs(string ids)
        {
            List<int> list = new List<int>();
            if (string.IsNullOrEmpty(ids))
            {
                return list;
            }
            string[] parts = ids.Split(new char[] { ',', '|', ':', ' ' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < parts.Length; i++)
            {
                int id;
                if (int.TryParse(parts[i], out id))
                {
                    list.Add(id);
                }
            }
            return list;
        }
    }
}
