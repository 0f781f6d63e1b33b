// 游戏服务器的替身(stand-in for the game's servers): 登录服务器(账号登录)和游戏服务器的LOGIN_ON.
// 登录服务器收下任何非空的账号和密码: 新账号建立, 已有账号核对密码; 回复"用户ID:用户名:令牌:是否成年",
// 客户端再带着令牌连游戏服务器(LOGIN_ON 80 "UserID:UserName:UserToken:GamePingTaiID:ServerID").
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class World
    {
        private void RegisterLogin()
        {
            // 账号密码登录(RoleManagerUILogic, 登录模式"0"): "20140624:用户名:密码"
            On(1, LoginByPassword);
            // 平台登录(LoginLogic / RoleManagerUILogic): "20140624:uid:n:t:cm:token:zoneID"
            On(28, LoginByPlatform);
            On(80, LoginOn);
        }

        private void LoginByPassword(ClientConnection conn, Request req)
        {
            Login(conn, req.CmdID, req.Str(0), req.Str(1), req.Str(1), req.Str(2), 1);
        }

        private void LoginByPlatform(ClientConnection conn, Request req)
        {
            string userName = req.Str(2);
            if (string.IsNullOrEmpty(userName))
            {
                userName = req.Str(1);
            }
            int zoneID = req.Int(6, -1);
            if (zoneID > 0 && !HasZone(zoneID))
            {
                // 选择的区服不在这里
                conn.SendFields(req.CmdID, -11008);
                return;
            }
            Login(conn, req.CmdID, req.Str(0), req.Str(1), userName, req.Str(5), req.Int(4, 1));
        }

        private void Login(ClientConnection conn, int cmdID, string version, string userID, string userName, string password, int isAdult)
        {
            long ver;
            if (!long.TryParse(version, out ver))
            {
                conn.SendFields(cmdID, -2);
                return;
            }
            if (string.IsNullOrEmpty(userID) || userID == "-1" || string.IsNullOrEmpty(password))
            {
                conn.SendFields(cmdID, -1);
                return;
            }

            Account account = FindAccount(userID);
            if (null == account)
            {
                account = new Account();
                account.UserID = userID;
                account.Password = password;
                account.NeedSensitiveCheck = SensitiveCheck;
                _Accounts[userID] = account;
                Console.WriteLine("GameServer: new account {0}", userID);
            }
            else if (account.Password != password)
            {
                conn.SendFields(cmdID, -1);
                return;
            }
            account.UserName = string.IsNullOrEmpty(userName) ? userID : userName;
            account.IsAdult = isAdult;
            account.Token = Guid.NewGuid().ToString("N");
            conn.SendFields(cmdID, account.UserID, account.UserName, account.Token, account.IsAdult);
        }

        /// <summary>
        /// 登录游戏服务器: 令牌是登录服务器发给这个账号的最后一个
        /// </summary>
        private void LoginOn(ClientConnection conn, Request req)
        {
            Account account = FindAccount(req.Str(0));
            if (null == account || string.IsNullOrEmpty(account.Token) || account.Token != req.Str(2))
            {
                conn.SendFields(80, -1);
                return;
            }
            int serverID = req.Int(4, -1);
            if (serverID > 0 && !HasZone(serverID))
            {
                conn.SendFields(80, -11008);
                return;
            }
            conn.Account = account;
            conn.SendFields(80, 0);
        }
    }
}
