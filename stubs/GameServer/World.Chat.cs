// 游戏服务器的替身(stand-in for the game's servers): 聊天.
// 请求(158): "RoleID:FromName:ToName:Channel:ChatType:MsgState:ExtraType:ExtraParams:Text"(Text可含':').
// 回复给发送者和频道上的其他人(158), 字段与请求相同, 第一个字段换成发送者的角色ID(PlayZone.CHATRespond读它):
//     "FromRoleID:FromName:ToName:Channel:ChatType:MsgState:ExtraType:ExtraParams:Text"
// 频道(ENUM_ChatChannel): 世界/综合/喇叭给所有在线的人, 队伍给队员, 私聊给ToName, 地图给同地图的人,
// 战盟给同战盟的人, 其余只回给发送者. 以'-'开头的是测试面板的GM命令(World.GmCommands.cs), 不转给任何人.
using System;
using System.Collections.Generic;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Network;

namespace GameServer
{
    public partial class World
    {
        private void RegisterChat()
        {
            On(TCPGameServerCmds.CMD_SPR_CHAT, Chat);
        }

        private void Chat(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role || req.Count < 9)
            {
                return;
            }
            string toName = req.Str(2);
            int channel = req.Int(3);
            string text = req.Rest(8);
            if (GmCommand(role, text))
            {
                return;
            }
            string reply = Join(role.RoleID, req.Str(1), toName, channel, req.Int(4), req.Int(5), req.Int(6), req.Str(7), text);

            List<RoleState> listeners = new List<RoleState>();
            switch ((ENUM_ChatChannel)channel)
            {
                case ENUM_ChatChannel.World:
                case ENUM_ChatChannel.Chat_comprehensive:
                case ENUM_ChatChannel.Normal:
                case ENUM_ChatChannel.Bulletin:
                case ENUM_ChatChannel.MaiWang:
                case ENUM_ChatChannel.QiangMai:
                    listeners.AddRange(OnlineRoles());
                    break;
                case ENUM_ChatChannel.Team:
                    listeners.AddRange(TeamMembersOnline(role));
                    break;
                case ENUM_ChatChannel.Map:
                    listeners.AddRange(RolesInMap(role.Data.MapCode, null));
                    break;
                case ENUM_ChatChannel.Faction:
                    listeners.AddRange(GuildMembersOnline(role));
                    break;
                case ENUM_ChatChannel.Private:
                    {
                        RoleState target = FindRoleByChatName(toName);
                        if (null == target || !target.Online)
                        {
                            // 对方不在线: 提示发送者
                            SendHint(role, string.Format("{0} 不在线", toName));
                        }
                        else if (target != role)
                        {
                            listeners.Add(target);
                        }
                    }
                    break;
            }
            if (!listeners.Contains(role))
            {
                listeners.Add(role);
            }
            foreach (RoleState r in listeners)
            {
                r.Conn.Send((int)TCPGameServerCmds.CMD_SPR_CHAT, reply);
            }
        }

        /// <summary>
        /// 聊天里的名字可能带区服前缀(Global.FormatRoleName: "1区·名字"), 先找原名, 再找去掉前缀的
        /// </summary>
        private RoleState FindRoleByChatName(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            RoleState role = FindRoleByName(name);
            if (null == role)
            {
                int pos = Math.Max(Math.Max(name.LastIndexOf(']'), name.LastIndexOf('】')), name.LastIndexOf('·'));
                if (pos >= 0 && pos + 1 < name.Length)
                {
                    role = FindRoleByName(name.Substring(pos + 1));
                }
            }
            return role;
        }
    }
}
