// 游戏服务器的替身(stand-in for the game's servers): 进入游戏和主界面上客户端问的杂项, 各回客户端处理时读的样子.
// 心跳(29) "RoleID:令牌:时间" -> SCClientHeart(新的令牌); 冥想(601) "RoleID:状态" -> 状态变了时 "RoleID:状态";
// 充值回馈(636) "RoleID:活动类型" -> "各档状态:已充值:窗口号"(1首充 -> 窗口ChongZhi, 38累充 -> ShouChong2; 新角色各档0,
// 可去充值); 宠物(750) "RoleID" -> List<GoodsData>(空); 盾牌(890) "RoleID" -> ShieldData; 新服狂欢(1803) "RoleID"
// -> "1:开始:结束"(开服起7天, 时间里的':'写作'&'); 物资采集(1948) "RoleID" -> "可交付数"(0); 神格觉醒保留灵力(3008)
// "RoleID" -> "0"; 缤纷(3068) "RoleID" -> BinFenHuiKuiData; 卖王的上一任(3105) "RoleID" -> 没有(空); 禁用功能(3114)
// "RoleID" -> ForbidFunInfoList(空, 都可用); 神秘商店(3293) "RoleID" -> SecreStoreInfo(未开); 功能配置(3305)
// "RoleID:类型" -> NotifyConfigInfo(1: 按职业的彩虹礼包表, 4: 彩虹日不在时间里); 爆竹(14996) "RoleID" ->
// "总数:是否进行中"(0:0); 抢麦的主播(3109) -> QiangMaiRoleData(没有主播, roleID 0).
using System;
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using Server.Data;

namespace GameServer
{
    public partial class RoleState
    {
        public int MeditateState = 0;
    }

    public partial class World
    {
        /// <summary>
        /// 开服的时间(新服狂欢从这天起)
        /// </summary>
        public DateTime OpenTime = DateTime.Now.Date;

        private void RegisterLoginQueries()
        {
            On(29, ClientHeart);
            On(601, StartMeditate);
            On(636, RepayActiveInfo);
            On(750, (conn, req) => conn.SendProto(750, new List<GoodsData>()));
            On(890, ShieldInfo);
            On(1803, SevenDayIsOpen);
            On(1948, (conn, req) => conn.SendFields(1948, 0));
            On(3008, (conn, req) => conn.SendFields(3008, 0));
            On(3068, (conn, req) => conn.SendProto(3068, new BinFenHuiKuiData()));
            On(3105, (conn, req) => conn.Send(3105, string.Empty));
            On(3114, (conn, req) => conn.SendProto(3114, new ForbidFunInfoList { funList = new List<ForbidFunInfo>() }));
            On(3293, (conn, req) => conn.SendProto(3293, new SecreStoreInfo()));
            On(3305, NotifyConfig);
            On(14996, (conn, req) => conn.SendFields(14996, 0, 0));
            On(3109, (conn, req) => conn.SendProto(3109, new QiangMaiRoleData()));
        }

        private void ClientHeart(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null != role)
            {
                SCClientHeart heart = new SCClientHeart();
                heart.RoleID = role.RoleID;
                heart.RandToken = _Random.Next(1, int.MaxValue);
                heart.Ticks = req.Int(2);
                conn.SendProto(29, heart);
            }
        }

        private void StartMeditate(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null != role && role.MeditateState != req.Int(1))
            {
                role.MeditateState = req.Int(1);
                conn.SendFields(601, role.RoleID, role.MeditateState);
            }
        }

        private void RepayActiveInfo(ClientConnection conn, Request req)
        {
            FuLiWindowID window = req.Int(1) == 38 ? FuLiWindowID.ShouChong2 : FuLiWindowID.ChongZhi;
            conn.SendFields(636, 0, 0, (int)window);
        }

        private void ShieldInfo(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null != role)
            {
                conn.SendProto(890, role.Data.MyShieldData ?? new ShieldData());
            }
        }

        private void SevenDayIsOpen(ClientConnection conn, Request req)
        {
            const string format = "yyyy-MM-dd HH&mm&ss";
            conn.SendFields(1803, 1, OpenTime.ToString(format), OpenTime.AddDays(7).ToString(format));
        }

        private void NotifyConfig(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            NotifyConfigInfo info = new NotifyConfigInfo();
            info.ConfigType = req.Int(1);
            if (1 == info.ConfigType)
            {
                Dictionary<int, ColorfulGiftTable> gifts = new Dictionary<int, ColorfulGiftTable>();
                gifts[role.Data.Occupation] = new ColorfulGiftTable { AwardGoods = new List<GoodsData>() };
                info.Data = DataHelperEx.ObjectToBytes(gifts);
            }
            else if (4 == info.ConfigType)
            {
                info.Data = DataHelperEx.ObjectToBytes(new ColorfulActivityTable());
            }
            else
            {
                info.Data = new byte[0];
            }
            conn.SendProto(3305, info);
        }
    }
}
