// 游戏服务器的替身(stand-in for the game's servers): 切磋的邀请和回答.
// 表 Config/QieCuo.xml (一个等级段一行: MinLevel..MaxLevel, InviteCD 秒, LevelGap).
// 邀请(1822) "RoleID:对方ID:0:-1:-1" -> "结果"(0成功, -3对方不在线, -8不在同一地图或等级不在表里, -10等级相差超过LevelGap,
// -9 InviteCD秒内邀请过对方); 成功时对方收到1823 ChallengeInviteData(邀请人的ID和名字).
// 回答(1824) "RoleID:邀请人ID:1同意/0拒绝" -> "结果"(0成功, -23没有等着回答的邀请: 已回答或过了InviteCD秒);
// 成功时邀请人收到1825 "0:1同意/0拒绝". 切磋本身不在替身里进行.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Server.Data;

namespace GameServer
{
    public class QieCuoRule
    {
        public int MinLevel;
        public int MaxLevel;
        public int InviteCD;
        public int LevelGap;
    }

    public partial class Tables
    {
        public List<QieCuoRule> QieCuoRules = new List<QieCuoRule>();

        public void LoadQieCuo()
        {
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "QieCuo.xml")))
            {
                QieCuoRule r = new QieCuoRule();
                r.MinLevel = Int(x, "MinLevel");
                r.MaxLevel = Int(x, "MaxLevel");
                r.InviteCD = Int(x, "InviteCD");
                r.LevelGap = Int(x, "LevelGap");
                QieCuoRules.Add(r);
            }
        }
    }

    public partial class World
    {
        /// <summary>
        /// 邀请: (邀请人ID, 被邀请人ID) -> 最后一次邀请的时间; 其中等着回答的
        /// </summary>
        private Dictionary<long, DateTime> _QieCuoInvites = new Dictionary<long, DateTime>();
        private HashSet<long> _QieCuoWaiting = new HashSet<long>();

        private void RegisterQieCuo()
        {
            Tables.LoadQieCuo();
            On(1822, QieCuoInvite);
            On(1824, QieCuoAnswer);
        }

        private QieCuoRule QieCuoRuleOf(int level)
        {
            foreach (QieCuoRule r in Tables.QieCuoRules)
            {
                if (r.MinLevel <= level && level <= r.MaxLevel)
                {
                    return r;
                }
            }
            return null;
        }

        private static long QieCuoKey(int inviterID, int otherID)
        {
            return ((long)inviterID << 32) | (uint)otherID;
        }

        /// <summary>
        /// 邀请人InviteCD秒内邀请过对方
        /// </summary>
        private bool QieCuoInvitedLately(int inviterID, int otherID, QieCuoRule rule)
        {
            DateTime time;
            return null != rule && _QieCuoInvites.TryGetValue(QieCuoKey(inviterID, otherID), out time) && (DateTime.Now - time).TotalSeconds < rule.InviteCD;
        }

        private void QieCuoInvite(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            RoleState other = GetRole(req.Int(1));
            QieCuoRule rule = QieCuoRuleOf(role.Data.Level);
            int result = 0;
            if (null == other || !other.Online || other == role)
            {
                result = -3;
            }
            else if (other.Data.MapCode != role.Data.MapCode || null == rule || null == QieCuoRuleOf(other.Data.Level))
            {
                result = -8;
            }
            else if (Math.Abs(other.Data.Level - role.Data.Level) > rule.LevelGap)
            {
                result = -10;
            }
            else if (QieCuoInvitedLately(role.RoleID, other.RoleID, rule))
            {
                result = -9;
            }
            conn.SendFields(1822, result);
            if (result == 0)
            {
                _QieCuoInvites[QieCuoKey(role.RoleID, other.RoleID)] = DateTime.Now;
                _QieCuoWaiting.Add(QieCuoKey(role.RoleID, other.RoleID));
                ChallengeInviteData data = new ChallengeInviteData();
                data.roleId = role.RoleID;
                data.roleName = role.Data.RoleName;
                other.Conn.SendProto(1823, data);
            }
        }

        private void QieCuoAnswer(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            RoleState inviter = GetRole(req.Int(1));
            if (null == inviter || !QieCuoInvitedLately(inviter.RoleID, role.RoleID, QieCuoRuleOf(inviter.Data.Level))
                || !_QieCuoWaiting.Remove(QieCuoKey(inviter.RoleID, role.RoleID)))
            {
                conn.SendFields(1824, -23);
                return;
            }
            conn.SendFields(1824, 0);
            if (inviter.Online)
            {
                inviter.Conn.SendFields(1825, 0, req.Int(2) == 1 ? 1 : 0);
            }
        }
    }
}
