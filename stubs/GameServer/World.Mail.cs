// 游戏服务器的替身(stand-in for the game's servers): 邮件. 信存在RoleState.Mails(MailItem)里.
// 364 列表 "RoleID" -> List<MailData>(不带正文); 365 读信 "RoleID:MailID" -> MailData(记为已读);
// 366 领取附件 "RoleID:MailID" -> "结果:MailID", 成功时接着发背包, 金币和这封信的365; 673 一键领取
// "RoleID" -> "结果:领取的封数"; 367 删除 "RoleID:MailID" -> "结果"; 新邮件时, 和上线时还有没读或附件没领的信时, 发370 "RoleID:MailID".
using System;
using System.Collections.Generic;
using Server.Data;

namespace GameServer
{
    public partial class World
    {
        #region 邮件

        private void SendMail(RoleState role, string sender, string title, string content, int goodsID, int goodsCount, long money)
        {
            MailItem mail = new MailItem();
            mail.MailID = _NextMailID++;
            mail.Sender = sender;
            mail.Title = title;
            mail.Content = content;
            mail.GoodsID = goodsID;
            mail.GoodsCount = goodsCount;
            mail.Money = money;
            mail.SendTime = DateTime.Now;
            role.Mails.Add(mail);
            if (role.Online)
            {
                role.Conn.SendFields(370, role.RoleID, mail.MailID);
            }
        }

        /// <summary>
        /// 上线时还有没读或附件没领的信: 发最新那封的新邮件提示(370)
        /// </summary>
        private void SendWaitingMailHint(RoleState role)
        {
            for (int i = role.Mails.Count - 1; i >= 0; i--)
            {
                MailItem m = role.Mails[i];
                if (!m.Read || (!m.Fetched && (m.GoodsID > 0 || m.Money > 0)))
                {
                    role.Conn.SendFields(370, role.RoleID, m.MailID);
                    return;
                }
            }
        }

        private MailItem FindMail(RoleState role, int mailID)
        {
            foreach (MailItem m in role.Mails)
            {
                if (m.MailID == mailID)
                {
                    return m;
                }
            }
            return null;
        }

        private MailData MakeMailData(RoleState role, MailItem m, bool withContent)
        {
            MailData data = new MailData();
            data.MailID = m.MailID;
            data.SenderRName = m.Sender;
            data.SendTime = m.SendTime.ToString("yyyy-MM-dd HH:mm:ss");
            data.ReceiverRID = role.RoleID;
            data.ReceiverRName = role.Data.RoleName;
            data.Subject = m.Title;
            data.Content = withContent ? m.Content : string.Empty;
            data.IsRead = m.Read ? 1 : 0;
            data.ReadTime = string.Empty;
            data.HasFetchAttachment = m.Fetched ? 1 : 0;
            data.TongQian = (int)m.Money;
            data.GoodsList = new List<GoodsData>();
            if (m.GoodsID > 0)
            {
                GoodsData g = new GoodsData();
                g.GoodsID = m.GoodsID;
                g.GCount = m.GoodsCount;
                data.GoodsList.Add(g);
            }
            return data;
        }

        private void MailList(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            List<MailData> list = new List<MailData>();
            foreach (MailItem m in role.Mails)
            {
                list.Add(MakeMailData(role, m, false));
            }
            conn.SendProto(364, list);
        }

        /// <summary>
        /// 读一封信: 回复它的MailData(没有这封信时为空), 并记为已读
        /// </summary>
        private void ReadMail(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            MailItem mail = FindMail(role, req.Int(1));
            if (null == mail)
            {
                conn.SendProto<MailData>(365, null);
                return;
            }
            mail.Read = true;
            conn.SendProto(365, MakeMailData(role, mail, true));
        }

        /// <summary>
        /// 领取附件: 0成功, -1没有这封信, -2已经领过, -3背包放不下
        /// </summary>
        private int TakeMailAttachment(RoleState role, MailItem mail)
        {
            if (null == mail)
            {
                return -1;
            }
            if (mail.Fetched)
            {
                return -2;
            }
            if (mail.GoodsID > 0 && !CanAddGoods(role, mail.GoodsID, mail.GoodsCount))
            {
                return -3;
            }
            mail.Fetched = true;
            mail.Read = true;
            if (mail.GoodsID > 0)
            {
                AddGoods(role, mail.GoodsID, mail.GoodsCount, false);
            }
            role.Data.Money1 += mail.Money;
            return 0;
        }

        private void FetchMail(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            int mailID = req.Int(1);
            int result = TakeMailAttachment(role, FindMail(role, mailID));
            conn.SendFields(366, result, mailID);
            if (result == 0)
            {
                SendBag(role);
                SendMoney(role);
                conn.SendProto(365, MakeMailData(role, FindMail(role, mailID), true));
            }
        }

        private void FetchAllMail(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            int count = 0;
            int result = 0;
            foreach (MailItem m in role.Mails)
            {
                if (!m.Fetched)
                {
                    int r = TakeMailAttachment(role, m);
                    if (r == 0)
                    {
                        count++;
                    }
                    else
                    {
                        result = r;
                    }
                }
            }
            conn.SendFields(673, count > 0 ? 0 : (result < 0 ? result : -2), count);
            if (count > 0)
            {
                SendBag(role);
                SendMoney(role);
            }
        }

        private void DeleteMail(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            MailItem mail = FindMail(role, req.Int(1));
            if (null == mail || (!mail.Fetched && (mail.GoodsID > 0 || mail.Money > 0)))
            {
                // 没有这封信, 或附件还没领
                conn.SendFields(367, null == mail ? -1 : -4);
                return;
            }
            role.Mails.Remove(mail);
            conn.SendFields(367, 0);
        }

        #endregion 邮件
    }
}
