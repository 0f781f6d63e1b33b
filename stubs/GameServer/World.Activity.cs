// 游戏服务器的替身(stand-in for the game's servers): 排行榜, 邮件式的奖励, 活动(签到, 累计登录, 等级礼包),
// 副本进入, 设置, 以及上线/下线时的处理.
// 排行(263)见 World.Ranking.cs.
// 邮件(364 列表 "RoleID" -> List<MailData>; 366 领取附件 "RoleID:MailID" -> "结果:MailID"; 673 一键领取
// "RoleID" -> "结果:领取的封数"; 367 删除 "RoleID:MailID" -> "结果"); 新邮件时发370 "RoleID:MailID".
// 活动(246 "RoleID" / 552 "RoleID" -> HuodongData; 累计登录奖励(553)见 World.FuLiC.cs;
// 签到和等级礼包见 World.Welfare.cs).
// 副本(读自 Config/FuBen.xml: ID, MapCode, MinLevel, EnterNumber 每天可进次数(负数不限), TimesID 共用次数):
// 进入(254) "RoleID:副本ID:是否组队" -> "结果:地图号"(没有这个副本-1, 等级不够-5, 今天的次数用完-6),
// 成功时记一次, 发这个副本的新次数(253 FuBenData), 接着换到副本的地图(108 SCMapChange);
// 查询(875) "RoleID" -> FuBenSystemData(今天的次数, 按TimesID).
// 设置: 自动喝药(229) "RoleID:生命:魔法" -> "生命:魔法"; 自动加点(561) "RoleID:开关" -> "0:开关";
// PK模式(149) "RoleID:模式" -> 同地图的人 "RoleID:模式"; 拾取设置(293) 只保存.
using System;
using System.Collections.Generic;
using AldaRix.GameEngine.Network;
using Server.Data;

namespace GameServer
{
    public partial class World
    {
        private void RegisterRanking()
        {
            On(263, PaiHang);
        }

        private void RegisterMail()
        {
            On(364, MailList);
            On(365, ReadMail);
            On(366, FetchMail);
            On(673, FetchAllMail);
            On(367, DeleteMail);
        }

        private void RegisterActivity()
        {
            On(246, HuoDongData);
            On(TCPGameServerCmds.CMD_SPR_QUERYTOTALLOGININFO, HuoDongData);
            Tables.LoadFuBen();
            On(254, EnterFuBen);
            On(875, QueryFuBenInfo);
        }

        private void RegisterSettings()
        {
            On(229, AutoDrink);
            On(561, AutoAssignPoint);
            On(149, PKMode);
            On(293, UpdateGetThingFlag);
        }

        #region 上线 下线

        private void OnRoleOnline(RoleState role)
        {
            if (DateTime.Now.Date != role.LastLoginDay.Date)
            {
                if (role.LastLoginDay != DateTime.MinValue)
                {
                    role.LoginDays++;
                }
                role.LastLoginDay = DateTime.Now;
            }
            if (role.Mails.Count == 0 && !role.WelcomeMailSent)
            {
                role.WelcomeMailSent = true;
                SendMail(role, "系统", "欢迎来到" + ZoneName, "送你一些药水和金币", 1001, 5, 1000);
            }
            else
            {
                SendWaitingMailHint(role);
            }
            NotifyFriendsOfState(role);
            SendSecurity(role);
            SendXiuXing(role);
            SendBranchTasks(role);
            Team team = TeamOf(role);
            if (null != team)
            {
                SendTeam(team);
            }
            AddOfflineGains(role);
            SendMarriage(role);
            SendRewardsOnline(role);
            SendGuildAppliesOnline(role);
        }

        private void OnRoleOffline(RoleState role)
        {
            role.OfflineTime = DateTime.Now;
            NotifyFriendsOfState(role);
            _TeamSeekers.Remove(role.RoleID);
            Team team = TeamOf(role);
            if (null != team)
            {
                SendTeam(team);
            }
        }

        #endregion 上线 下线

        #region 活动

        private HuodongData MakeHuoDongData(RoleState role)
        {
            HuodongData data = new HuodongData();
            data.LoginNum = role.LoginDays;
            data.SeriesLoginGetAwardStep = role.SignDays;
            data.LoginGiftState = TotalLoginMask(role);
            data.EveryDayOnLineAwardStep = role.OnlineAwardStep;
            data.EveryDayOnLineAwardGoodsID = string.Join(",", role.OnlineAwardGoods);
            data.OnlineGiftState = 0;
            data.CurMTime = (int)(DateTime.Now - role.LastLoginDay).TotalMinutes;
            return data;
        }

        private void HuoDongData(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null != role)
            {
                conn.SendProto(req.CmdID, MakeHuoDongData(role));
                SendOnlineAward(role);
            }
        }

        /// <summary>
        /// 角色今天进这个副本(按共用次数的TimesID)的记录; 过了一天从零算起
        /// </summary>
        private static FuBenData FuBenDataOf(RoleState role, FuBenInfo fb)
        {
            if (null == role.Data.FuBenDatas)
            {
                role.Data.FuBenDatas = new FuBenSystemData();
            }
            if (null == role.Data.FuBenDatas.FuBenDataList)
            {
                role.Data.FuBenDatas.FuBenDataList = new List<FuBenData>();
            }
            int timesID = fb.TimesID > 0 ? fb.TimesID : fb.ID;
            // 天数从2011-11-11算起(同客户端的Global.GetOffsetDay)
            int dayID = (int)(DateTime.Now.Date - new DateTime(2011, 11, 11)).TotalDays;
            foreach (FuBenData d in role.Data.FuBenDatas.FuBenDataList)
            {
                if (d.TimesID == timesID)
                {
                    if (d.DayID != dayID)
                    {
                        d.DayID = dayID;
                        d.EnterNum = 0;
                        d.FinishNum = 0;
                    }
                    return d;
                }
            }
            FuBenData data = new FuBenData();
            data.TimesID = timesID;
            data.DayID = dayID;
            role.Data.FuBenDatas.FuBenDataList.Add(data);
            return data;
        }

        private void EnterFuBen(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            FuBenInfo fb;
            MapInfo map = null;
            if (!Tables.FuBens.TryGetValue(req.Int(1), out fb) || !Tables.Maps.TryGetValue(fb.MapCode, out map))
            {
                conn.SendFields(254, -1, null == fb ? 0 : fb.MapCode);
                return;
            }
            if (role.Data.Level < fb.MinLevel)
            {
                conn.SendFields(254, -5, map.ID);
                return;
            }
            FuBenData data = FuBenDataOf(role, fb);
            if (fb.EnterNumber >= 0 && data.EnterNum >= fb.EnterNumber)
            {
                conn.SendFields(254, -6, map.ID);
                return;
            }
            data.EnterNum++;
            conn.SendProto(253, data);
            conn.SendFields(254, 0, map.ID);
            BeginCopy(role, fb);
            MoveToMapAndTell(role, map);
            SendCopyBattleID(role);
        }

        private void QueryFuBenInfo(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            foreach (FuBenInfo fb in Tables.FuBens.Values)
            {
                FuBenDataOf(role, fb);
            }
            conn.SendProto(875, role.Data.FuBenDatas);
        }

        #endregion 活动

        #region 设置

        private void AutoDrink(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null != role)
            {
                role.Settings[229] = Join(req.Int(1), req.Int(2));
                conn.SendFields(229, req.Int(1), req.Int(2));
            }
        }

        private void AutoAssignPoint(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null != role)
            {
                role.Data.AutoAssignPropertyPoint = req.Int(1);
                conn.SendFields(561, 0, role.Data.AutoAssignPropertyPoint);
            }
        }

        private void PKMode(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null != role)
            {
                role.Data.PKMode = req.Int(1);
                foreach (RoleState r in RolesInMap(role.Data.MapCode, null))
                {
                    r.Conn.SendFields(149, role.RoleID, role.Data.PKMode);
                }
            }
        }

        private void UpdateGetThingFlag(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null != role)
            {
                role.Settings[293] = req.Str(1);
            }
        }

        #endregion 设置
    }
}
