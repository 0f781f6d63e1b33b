/*
 * Builds each request the client sends to the game server and hands it, with a numeric command ID,
 * to SendData. Most requests are a string.Format of fields joined by ':', sometimes with '|' or
 * ',' inside one field. Most lead with RoleID; the pre-game account requests lead with
 * CurrentSession.UserID, and a few take a role ID from the caller. The rest serialize a
 * protobuf-net object through ProtoBytes and send only those bytes. A few methods also leave state
 * for reply handling: SpriteDoEquipInherit stores EquipInheritCallback and SpriteSearchFriendCmd
 * sets Global.Data.SearchFriendDataType before sending. Several command IDs are shared by more
 * than one method, which differ in fixed field values such as -1, -2 or 0, while PingTimeOut sends
 * nothing and drops the connection locally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using AldaRix.Drawing;
using AldaRix.GameEngine.Logic;
using AldaRix.JavaPlugins;
using Msdk;
using ProtoBuf;
using Server.Data;

namespace AldaRix.GameEngine.Network
{
    /// <summary>
    /// 发往游戏服务器的请求. 每个请求的指令ID与收到回复时PlayZone登记的ID相同(注释中为指令名);
    /// 字符串请求的字段以':'连接, 第一个字段一般为角色ID.
    /// </summary>
    public partial class TCPGame
    {
        /// <summary>
        /// Turns any protobuf-net contract object into a new byte array for the binary requests.
        /// The result holds only the serialized message: no role ID, length prefix or command ID is
        /// added here, since the command ID goes to SendData separately.
        /// </summary>
        private static byte[] ProtoBytes<T>(T data)
        {
            // Each call gets a fresh stream, so calls never share a buffer. The using block
            // disposes the stream only after ToArray has copied the bytes out.
            using (MemoryStream ms = new MemoryStream())
            {
                // Serializer.Serialize writes the protobuf encoding of data into the stream. If T
                // is not a protobuf contract type, protobuf-net throws here, before SendData is
                // reached, so nothing is sent for that request.
                Serializer.Serialize(ms, data);
                // ToArray copies exactly the bytes written, not the stream's larger internal
                // buffer, so the array length is the message length.
                return ms.ToArray();
            }
        }

        #region 进入游戏

        /// <summary>
        /// 获取账号在该服务器上的角色列表(ROLE_LIST)
        /// </summary>
        public void GetRoleList(int serverID)
        {
            // No role has been chosen yet, so the account ID from CurrentSession goes first
            // instead of RoleID. For UserID "u1" and server 3 the payload is "u1:3".
            string strcmd = string.Format("{0}:{1}", CurrentSession.UserID, serverID);
            SendData(strcmd, 81);
        }

        /// <summary>
        /// 以选中的角色初始化游戏(INIT_GAME), 服务器回RoleData
        /// </summary>
        public void InitPlayGame()
        {
            // The payload has three ':' fields, and the middle one packs the role ID,
            // PlatSDKMgr.Version and the access token with '|'. With UserID "u1", RoleID 5,
            // version "2", token "t" and system info "s" it becomes "u1:5|2|t:s".
            // CurrentSession.RoleID must be set first, because its default of -1 would be sent
            // unchanged.
            string strcmd = string.Format("{0}:{1}|{2}|{3}:{4}", CurrentSession.UserID, CurrentSession.RoleID, PlatSDKMgr.Version, WGPlatformUnity._acctoken, QMQJJava.GetSystermInfo(0));
            SendData(strcmd, 86);
        }

        /// <summary>
        /// 地图加载完, 开始游戏(PLAY_GAME)
        /// </summary>
        public void StartPlayGame()
        {
            // A single-field payload is just the role ID written in decimal, for example "5", with
            // no trailing separator.
            SendData(string.Format("{0}", RoleID), 96);
        }

        /// <summary>
        /// 与服务器对时(SYNC_TIME), 带上客户端的时间(Ticks); 服务器回"角色ID:客户端时间:服务器时间"
        /// </summary>
        public void TimeSynchronization()
        {
            // The client time comes from MyDateTime.Now() rather than DateTime.Now. Ticks is a
            // 64-bit count of 100-nanosecond units sent in full decimal, so one second is
            // 10,000,000 ticks. For role 5 the payload looks like "5:638000000000000000".
            SendData(string.Format("{0}:{1}", RoleID, AldaRix.GameEngine.Network.Tools.MyDateTime.Now().Ticks), 85);
        }

        /// <summary>
        /// 客户端版本(PUSH_VERSION)
        /// </summary>
        public void SendVersion()
        {
            // Only one value follows the role ID. Global.AppLevelUpVerCode is written as it
            // formats, so a version code of 12 sends "5:12".
            SendData(string.Format("{0}:{1}", RoleID, Global.AppLevelUpVerCode), 674);
        }

        /// <summary>
        /// 客户端设备信息(CTOS_RET_CLIENT_MACHINE_INFO)
        /// </summary>
        public void SendSystemInfo()
        {
            // This is the same system information string that InitPlayGame appends as its last
            // field. Here it is sent by itself under 3303, with only the role ID in front.
            SendData(string.Format("{0}:{1}", RoleID, QMQJJava.GetSystermInfo(0)), 3303);
        }

        /// <summary>
        /// 设备类型(SET_CONTROL_INFO)
        /// </summary>
        public void SendToServerDeviceType()
        {
            // Application.platform is a Unity enum, and the cast sends its numeric value, not its
            // name. The server therefore receives a number such as "5:11", not a platform string.
            SendData(string.Format("{0}:{1}", RoleID, (int)UnityEngine.Application.platform), 3304);
        }

        /// <summary>
        /// 心跳超时测试: 断开连接, 由断线流程处理
        /// </summary>
        public void PingTimeOut()
        {
            // With no client object there is nothing to drop. In that case the method does nothing
            // at all, and no failure is raised either.
            if (null != GameClient)
            {
                // The client is told to shut down both the sending and the receiving direction
                // before the failure is reported, so the disconnect comes first and the report
                // follows it.
                GameClient.Disconnect(System.Net.Sockets.SocketShutdown.Both);
                // The event args are built by hand rather than taken from a socket event. This
                // lets the local timeout travel through the same failure path as a real
                // disconnect.
                MUSocketConnectEventArgs e = new MUSocketConnectEventArgs();
                e.NetSocketType = (int)EnumSocketType.Disconnect;
                // The Error text "PingTimeOut" is what sets this case apart from other Disconnect
                // events, which carry their own Error strings.
                e.Error = "PingTimeOut";
                // The flag is cleared before RaiseFailed runs. Anything that reads it during that
                // call already sees the connection as down.
                _ConnectedState = false;
                // The localized common disconnect string is passed together with the args, so the
                // player-facing text comes from the localization key and not from Error.
                RaiseFailed(e, TMLocalization.Get("STR_Common_DisConnect"));
            }
        }

        /// <summary>
        /// 删除角色界面的确认(UNREMOVE_ROLE): 角色进回收站, 回复98
        /// </summary>
        public void UnRemoveRole(int roleID)
        {
            // Like GetRoleList, this acts on the account, so it leads with UserID and not RoleID.
            // For UserID "u1" and role 42 it sends "u1:42".
            SendData(string.Format("{0}:{1}", CurrentSession.UserID, roleID), 87);
        }

        /// <summary>
        /// 改名(CHANGE_ROLE_NAME)
        /// </summary>
        public void ChangeRoleName(string newName, string crcName, long goodsID)
        {
            // goodsID is a long and is written out in full. Role 5 renaming to "Ann" with crc
            // value "x" and item 900 sends "5:Ann:x:900". The name strings are inserted exactly as
            // given.
            SendData(string.Format("{0}:{1}:{2}:{3}", RoleID, newName, crcName, goodsID), 2011);
        }

        /// <summary>
        /// 切换地图线路(MapLineData)
        /// </summary>
        public void ChangeMapLine(int mapCode, int lineID)
        {
            SendData(string.Format("{0}:{1}:{2}", RoleID, mapCode, lineID), 900);
        }

        #endregion 进入游戏

        #region 场景和任务

        /// <summary>
        /// 主角动作(ACTTION), protobuf SpriteActionData
        /// </summary>
        public void SpriteAction(int direction, int action, Point coordinate, Point target, double yAngle, Point moveTo)
        {
            // This request is protobuf rather than a string, and the object is filled field by
            // field before serialization.
            SpriteActionData data = new SpriteActionData();
            data.roleID = RoleID;
            // The map code is read from Global.Data.roleData, not passed in. If roleData is still
            // null, this line throws, and nothing is sent.
            data.mapCode = Global.Data.roleData.MapCode;
            data.direction = direction;
            data.action = action;
            // The coordinate parameter becomes toX/toY, target becomes targetX/targetY, and moveTo
            // is sent separately as moveToX/moveToY. These are three different points.
            data.toX = coordinate.X;
            data.toY = coordinate.Y;
            data.targetX = target.X;
            data.targetY = target.Y;
            // The cast truncates toward zero, so an angle of 179.9 is sent as 179 and -0.5 is sent
            // as 0.
            data.yAngle = (int)yAngle;
            data.moveToX = moveTo.X;
            data.moveToY = moveTo.Y;
            // The bare protobuf bytes are sent under 120. No role ID prefix is added, because
            // roleID already sits inside the message.
            SendData(ProtoBytes(data), 120);
        }

        /// <summary>
        /// 切换地图(MAPCHANGE): 传送点, 目标地图, 坐标和朝向; 服务器回MAPCHANGE(protobuf SCMapChange)
        /// </summary>
        public void SpriteMapConversion(int teleportID, int toMapCode, int toX, int toY, int toDirection)
        {
            // Six fields in parameter order. Using teleport 3 to reach map 2 at (100,200) facing 4
            // sends "5:3:2:100:200:4".
            SendData(string.Format("{0}:{1}:{2}:{3}:{4}:{5}", RoleID, teleportID, toMapCode, toX, toY, toDirection), 108);
        }

        /// <summary>
        /// 执行NPC脚本(EXCUTENPCLUAFUNCTION)
        /// </summary>
        public void SpriteRunNPCScript(int npcID, int scriptID)
        {
            // NPC 9 running script 2 sends "5:9:2".
            SendData(string.Format("{0}:{1}:{2}", RoleID, npcID, scriptID), 415);
        }

        /// <summary>
        /// 点击NPC(CLICKON)
        /// </summary>
        public void SpriteClickOnNPC(int mapCode, int npcID, int extensionID)
        {
            // The map code comes before the NPC, so clicking NPC 9 on map 101 with extension 0
            // sends "5:101:9:0".
            SendData(string.Format("{0}:{1}:{2}:{3}", RoleID, mapCode, npcID, extensionID), 106);
        }

        /// <summary>
        /// 接任务(NEWTASK)
        /// </summary>
        public void SpriteNewTask(int npcID, int taskID)
        {
            // NPC first, then the task ID: "5:9:1001".
            SendData(string.Format("{0}:{1}:{2}", RoleID, npcID, taskID), 110);
        }

        /// <summary>
        /// 完成任务(COMPTASK)
        /// </summary>
        public void SpriteCompleteTask(int npcID, int taskID, int dbID)
        {
            // dbID is the fourth field after NPC and task, for example "5:9:1001:77".
            SendData(string.Format("{0}:{1}:{2}:{3}", RoleID, npcID, taskID, dbID), 140);
        }

        /// <summary>
        /// 快速完成任务(QUICKCOMPLETETASK)
        /// </summary>
        public void SpriteQuickCompleteTaskByID(int roleID, int taskID)
        {
            // The role ID is taken from the caller instead of RoleID, so the payload is exactly
            // "roleID:taskID", for example "5:1001".
            SendData(string.Format("{0}:{1}", roleID, taskID), 357);
        }

        /// <summary>
        /// 任务传送(TASKTRANSPORT)
        /// </summary>
        public void SpriteTaskTransport(int mapCode, int toX, int toY, int useGoods = 0)
        {
            // useGoods defaults to 0 when the caller leaves it out. Moving to (30,40) on map 1
            // sends "5:1:30:40:0".
            SendData(string.Format("{0}:{1}:{2}:{3}:{4}", RoleID, mapCode, toX, toY, useGoods), 354);
        }

        /// <summary>
        /// 按任务传送到任务目标(TASKTRANSPORT, 类型2)
        /// </summary>
        public void SpriteTaskTransport2(int taskID)
        {
            // This shares 354 with SpriteTaskTransport. The constant -2 sits where a map code
            // would go, and the task ID takes the toX slot. The payload has three fields instead
            // of five, for example "5:-2:1001".
            SendData(string.Format("{0}:{1}:{2}", RoleID, -2, taskID), 354);
        }

        /// <summary>
        /// 去某地图(RUNTOMAP)
        /// </summary>
        public void SpriteGotToMap(int mapCode)
        {
            SendData(string.Format("{0}:{1}", RoleID, mapCode), 232);
        }

        /// <summary>
        /// 进入副本(ENTERFUBEN)
        /// </summary>
        public void SpriteEnterFuBen(int fuBenID, bool team = false)
        {
            // The team flag is turned into 1 or 0. Entering copy 20 alone sends "5:20:0", and
            // entering as a team sends "5:20:1".
            SendData(string.Format("{0}:{1}:{2}", RoleID, fuBenID, team ? 1 : 0), 254);
        }

        /// <summary>
        /// 通知进入副本(NOTIFYENTERFUBEN)
        /// </summary>
        public void SpriteNotifyEnterFuBen(int fuBenID, int seqID)
        {
            // Unlike SpriteEnterFuBen, this carries a sequence ID in the third field instead of a
            // team flag. For example, "5:20:3".
            SendData(string.Format("{0}:{1}:{2}", RoleID, fuBenID, seqID), 255);
        }

        /// <summary>
        /// 扫荡副本(FUBENCLEANOUT)
        /// </summary>
        public void SpriteSaoDangFuBen(int mapCode, int fuBenID, int useYuanBao, int times)
        {
            // All four values are sent unchanged as integers after the role ID: map, copy, the
            // currency flag, and the count of runs. For example, "5:101:20:0:3".
            SendData(string.Format("{0}:{1}:{2}:{3}:{4}", RoleID, mapCode, fuBenID, useYuanBao, times), 521);
        }

        /// <summary>
        /// 查询副本信息(QUERYFUBENINFO 875, 回复所有副本的FuBenSystemData)
        /// </summary>
        public void SpriteQueryFubenInfo()
        {
            // No map or copy is given here, and that is how this request differs from the
            // single-copy query on 523.
            SendData(string.Format("{0}", RoleID), 875);
        }

        /// <summary>
        /// 查询某个副本的信息(523, 回复这个副本的FuBenData)
        /// </summary>
        public void SpriteQureyFuBenInfo(int mapCode, int copyID)
        {
            // The map code comes before the copy ID, for example "5:101:20".
            SendData(string.Format("{0}:{1}:{2}", RoleID, mapCode, copyID), 523);
        }

        /// <summary>
        /// 副本开始信息(GETFUBENBEGININFO)
        /// </summary>
        public void SpriteGetFuBenBeginInfo()
        {
            SendData(string.Format("{0}", RoleID), 267);
        }

        /// <summary>
        /// 万魔塔信息(GET_WANMOTA_DETAIL)
        /// </summary>
        public void SpriteQureyWanmotaInfo()
        {
            SendData(string.Format("{0}", RoleID), 619);
        }

        /// <summary>
        /// 塔扫荡(TOWER_SWEEP)
        /// </summary>
        public void Send_CMD_SPR_TOWER_SWEEP(int towerType)
        {
            // The tower type is the only argument, for example "5:1".
            SendData(string.Format("{0}:{1}", RoleID, towerType), 3241);
        }

        /// <summary>
        /// 血色城堡信息(QUERYBLOODCASTLEINFO)
        /// </summary>
        public void SpriteBloodCastleInfo()
        {
            SendData(string.Format("{0}", RoleID), 530);
        }

        /// <summary>
        /// 报名战场(BATTLE)
        /// </summary>
        public void SpriteBattle(int battleType, int extra)
        {
            // extra is passed through unchanged as the third field, for example "5:2:0".
            SendData(string.Format("{0}:{1}:{2}", RoleID, battleType, extra), 180);
        }

        /// <summary>
        /// 战场信息(QUERYCAMPBATTLEINFO)
        /// </summary>
        public void SpriteQureyBattleInfo()
        {
            SendData(string.Format("{0}", RoleID), 535);
        }

        /// <summary>
        /// 恶魔广场奖励(GETDAIMONSQUAREAWARD)
        /// </summary>
        public void SpriteGetDaimonSquareAwardCmd(int index)
        {
            // The reward index is sent as given, with no range check here.
            SendData(string.Format("{0}:{1}", RoleID, index), 563);
        }

        /// <summary>
        /// 天使神殿信息(GETANGELTEMPLEBASEINFO)
        /// </summary>
        public void SpriteGetAngelTempleInfoCmd()
        {
            SendData(string.Format("{0}", RoleID), 576);
        }

        /// <summary>
        /// PK之王活动信息(GETTHEKINGOFPKINFO)
        /// </summary>
        public void SpriteGetTheKingOfPKActivityInfoCmd()
        {
            SendData(string.Format("{0}", RoleID), 569);
        }

        /// <summary>
        /// 世界BOSS信息(GETBOSSINFODICT)
        /// </summary>
        public void SpriteGetBossInfoDictData()
        {
            SendData(string.Format("{0}", RoleID), 262);
        }

        /// <summary>
        /// 世界BOSS击杀信息(QUERYWORLDBOSSINFO)
        /// </summary>
        public void SpriteGetBossKillValue()
        {
            SendData(string.Format("{0}", RoleID), 885);
        }

        /// <summary>
        /// 查看BOSS(CheckBoss)
        /// </summary>
        public void SpriteCheckBoss(int mapCode)
        {
            SendData(string.Format("{0}:{1}", RoleID, mapCode), 879);
        }

        /// <summary>
        /// 副本里还要杀的怪物(QUERYCOPYKILLMONSTERDICT)
        /// </summary>
        public void SpriteQueryCopyKillMonsterDict()
        {
            SendData(string.Format("{0}", RoleID), 882);
        }

        /// <summary>
        /// 活动的一些信息(QUERYACTIVITYINFO)
        /// </summary>
        public void QueryActivitySomeInfo(int activityType)
        {
            // The activity type is the only argument after the role, for example "5:3".
            SendData(string.Format("{0}:{1}", RoleID, activityType), 502);
        }

        /// <summary>
        /// 跨服活动的参加条件(GET_KUAFU_CONDITION)
        /// </summary>
        public void SendRequestKuaFuCondition()
        {
            SendData(string.Format("{0}", RoleID), 3051);
        }

        /// <summary>
        /// 魔能要塞剩余时间(NOTIFY_TIME_STATE)
        /// </summary>
        public void SendRequestMoNengTime()
        {
            // The second field is always the constant 1, so every call sends "role:1", for example
            // "5:1".
            SendData(string.Format("{0}:{1}", RoleID, 1), 827);
        }

        /// <summary>
        /// 试炼之地剩余时间(ShiLianZhiDi)
        /// </summary>
        public void SendRequestShiLianZhiDiTime()
        {
            SendData(string.Format("{0}", RoleID), 1804);
        }

        /// <summary>
        /// 查询采集剩余次数(CAIJI_LASTNUM)
        /// </summary>
        public void SpriteQueryCaijiLastNum(int type)
        {
            // The type selects which gathering count is asked for, for example "5:0".
            SendData(string.Format("{0}:{1}", RoleID, type), 683);
        }

        /// <summary>
        /// 开始采集(CAIJI_START)
        /// </summary>
        public void SpriteStartCaiji(int monsterID)
        {
            // The start request and the finish request on 682 have the same two-field shape. The
            // monster ID is the only value in either payload that ties them together.
            SendData(string.Format("{0}:{1}", RoleID, monsterID), 681);
        }

        /// <summary>
        /// 采集完成(CAIJI_FINISH)
        /// </summary>
        public void SpriteFinishCaiji(int monsterID)
        {
            // This sends the same "role:monster" layout as SpriteStartCaiji, for example "5:3001".
            SendData(string.Format("{0}:{1}", RoleID, monsterID), 682);
        }

        /// <summary>
        /// 宠物AI类型(CHANGEPETAITYPE)
        /// </summary>
        public void SpriteChangePetAiType(int petRoleID, int aiType)
        {
            // The pet's role ID comes before the AI type, for example "5:88:1".
            SendData(string.Format("{0}:{1}:{2}", RoleID, petRoleID, aiType), 440);
        }

        /// <summary>
        /// 开始冥想(打坐)(STARTMEDITATE)
        /// </summary>
        public void SpriteStartMeditateCmd(int start)
        {
            // start is sent as an integer unchanged, and no bool conversion is made here.
            SendData(string.Format("{0}:{1}", RoleID, start), 601);
        }

        /// <summary>
        /// 离线收益时间(GETMEDITATETIMEINFO)
        /// </summary>
        public void SpriteGetMeditateTimeInfoCmd()
        {
            SendData(string.Format("{0}", RoleID), 551);
        }

        /// <summary>
        /// 领取离线经验(冥想奖励)
        /// </summary>
        public void SpriteGetMeditateExpCmd(int multi)
        {
            // The multiplier is passed through unchanged as the second field.
            SendData(string.Format("{0}:{1}", RoleID, multi), 550);
        }

        /// <summary>
        /// 领取修行奖励(XiuXingAwardRespond 1028): 倍数类型
        /// </summary>
        public void SpriteGetXiuXingAwardCmd(int type)
        {
            // The multiplier type is the only argument, for example "5:2".
            SendData(string.Format("{0}:{1}", RoleID, type), 1028);
        }

        /// <summary>
        /// 炼制(EXEC_LIANZHI)
        /// </summary>
        public void SpriteExecLianZhiCmd()
        {
            SendData(string.Format("{0}", RoleID), 669);
        }

        /// <summary>
        /// 今日已炼制次数(QUERY_LIANZHICOUNT)
        /// </summary>
        public void SpriteQueryLianZhiCountCmd()
        {
            SendData(string.Format("{0}", RoleID), 670);
        }

        /// <summary>
        /// 离线收益物品(GET_MEDITATE_GOODS)
        /// </summary>
        public void CMD_SPR_GET_MEDITATE_GOODS_Request()
        {
            SendData(string.Format("{0}", RoleID), 1687);
        }

        /// <summary>
        /// 藏宝图信息(GET_TREASUREINFO)
        /// </summary>
        public void CMD_SPR_GET_TREASUREINFO_Request(long goodsDbID)
        {
            // This takes the map item's 64-bit DbID, the same long that
            // CMD_SPR_END_TREASUREMAP_Request later sends for that item.
            SendData(string.Format("{0}:{1}", RoleID, goodsDbID), 89);
        }

        /// <summary>
        /// 藏宝图事件(EXE_TREASUREMAP_EVENT)
        /// </summary>
        public void CMD_SPR_EXE_TREASUREMAP_EVENT_Request(int eventID)
        {
            // This carries an event ID, not an item DbID, unlike the two requests around it.
            SendData(string.Format("{0}:{1}", RoleID, eventID), 90);
        }

        /// <summary>
        /// 藏宝图挖宝结束(END_TREASUREMAP)
        /// </summary>
        public void CMD_SPR_END_TREASUREMAP_Request(long goodsDbID)
        {
            // This sends the same "role:DbID" layout as CMD_SPR_GET_TREASUREINFO_Request, but
            // under 91.
            SendData(string.Format("{0}:{1}", RoleID, goodsDbID), 91);
        }

        /// <summary>
        /// 寻宝结果物品放入背包(ONEKEY_MOVE_XUNBAO_TO_BAG)
        /// </summary>
        public void CMD_SPR_MOHE_OPEN(MoHeInfo info)
        {
            // No role ID is added. The payload is exactly what ProtoBytes returns for info, so any
            // identifying data has to be inside the MoHeInfo object.
            SendData(ProtoBytes(info), 17239);
        }

        /// <summary>
        /// 点击掉落包(CLICKONGOODSPACK)
        /// </summary>
        public void SpriteClickOnGoodsPack(int autoID, int openState)
        {
            // Pack auto ID, then the open state, for example "5:1234:1".
            SendData(string.Format("{0}:{1}:{2}", RoleID, autoID, openState), 147);
        }

        /// <summary>
        /// 拾取设置(UPDATEALLTHINGINDEXS)
        /// </summary>
        public void SpriteUpdateGetThingFlagCmd(int flags)
        {
            // All the settings travel as one integer in decimal in the second field.
            SendData(string.Format("{0}:{1}", RoleID, flags), 293);
        }

        /// <summary>
        /// 自动喝药设置(MODAUTODRINK)
        /// </summary>
        public void SpriteModAutoDrink(int lifeLessThan, int magicLessThan)
        {
            // Both thresholds are sent as given, life first, then magic, for example "5:30:20".
            SendData(string.Format("{0}:{1}:{2}", RoleID, lifeLessThan, magicLessThan), 229);
        }

        /// <summary>
        /// 切磋(QieCuo)
        /// </summary>
        public void SendQieCuoRequest(int otherRoleID, bool accept, int param1, int param2)
        {
            // accept is turned into 1 or 0. Accepting role 12 with both params 0 sends
            // "5:12:1:0:0".
            SendData(string.Format("{0}:{1}:{2}:{3}:{4}", RoleID, otherRoleID, accept ? 1 : 0, param1, param2), 1822);
        }

        /// <summary>
        /// 回答切磋邀请(CHALLENGE_RESPONSE): 邀请人, 1同意 0拒绝
        /// </summary>
        public void SpriteQieCuoResponse(int inviterID, int act)
        {
            // act is passed through as an integer. SendQieCuoRequest turns a bool into 1 or 0
            // instead.
            SendData(string.Format("{0}:{1}:{2}", RoleID, inviterID, act), 1824);
        }

        /// <summary>
        /// 新手公告页(NOTIFYSHOWGONGGAO)
        /// </summary>
        public void SpriteShowGonggaoPage()
        {
            SendData(string.Format("{0}", RoleID), 678);
        }

        /// <summary>
        /// 禁用功能列表(ForbidFunList)
        /// </summary>
        public void RequireForbidList()
        {
            SendData(string.Format("{0}", RoleID), 3114);
        }

        /// <summary>
        /// 功能设置(NOTIFY_CONFIG)
        /// </summary>
        public void CMD_SPR_NOTIFY_CONFIG(int type)
        {
            // The config type is the only argument, for example "5:2".
            SendData(string.Format("{0}:{1}", RoleID, type), 3305);
        }

        /// <summary>
        /// 安全日志(副本结算等)
        /// </summary>
        public void SpriteCopyBattleEndLog(int logType, string content)
        {
            // content is the last field. Any ':' it holds therefore comes after the role ID and
            // log type, for example "5:1:a:b".
            SendData(string.Format("{0}:{1}:{2}", RoleID, logType, content), 94);
        }

        #endregion 场景和任务

        #region 物品

        /// <summary>
        /// 使用物品(USEGOODS)
        /// </summary>
        public void SpriteUseGoods(long dbID, int goodsID, int count)
        {
            // dbID is a long and comes before the goods ID and count. Using one of item 77 (goods
            // 2001) sends "5:77:2001:1".
            SendData(string.Format("{0}:{1}:{2}:{3}", RoleID, dbID, goodsID, count), 159);
        }

        /// <summary>
        /// 批量使用物品(USEGOODS, 数量)
        /// </summary>
        public void SpriteUseMultiGoods(int goodsID, int count)
        {
            // This uses the same four-field USEGOODS shape with -1 in the DbID slot. Using ten of
            // goods 2001 sends "5:-1:2001:10".
            SendData(string.Format("{0}:{1}:{2}:{3}", RoleID, -1, goodsID, count), 159);
        }

        /// <summary>
        /// 修改物品(MOD_GOODS): 穿戴, 卸下, 移动
        /// </summary>
        public void SpriteModGoods(int modType, long dbID, int goodsID, int isUsing, int site, int gcount, int bagIndex, string extraParams = "")
        {
            // Nine fields with extraParams last. With the default empty string, the payload ends
            // in ':', for example "5:1:77:300:1:0:1:12:".
            SendData(string.Format("{0}:{1}:{2}:{3}:{4}:{5}:{6}:{7}:{8}", RoleID, modType, dbID, goodsID, isUsing, site, gcount, bagIndex, extraParams), 126);
        }

        /// <summary>
        /// 扩展背包(EXTBAGNUMBYYUANBAO): 格子数, 是否用钻石(0为在线时间到了免费开); 服务器回"角色ID:背包格子数:结果"
        /// </summary>
        public void SpriteExtBagNum(int gridNum, int useYuanBao)
        {
            // Grid count comes before the currency flag. Opening 5 grids with diamonds might send
            // "5:5:1".
            SendData(string.Format("{0}:{1}:{2}", RoleID, gridNum, useYuanBao), 411);
        }

        /// <summary>
        /// 拆分物品(SPLIT_GOODS)
        /// </summary>
        public void SpriteSplitGoods(long dbID, int site, int goodsID, int count)
        {
            // The fields follow the parameter order. Splitting 2 from item 77 at site 0 (goods
            // 300) sends "5:77:0:300:2".
            SendData(string.Format("{0}:{1}:{2}:{3}:{4}", RoleID, dbID, site, goodsID, count), 128);
        }

        /// <summary>
        /// 强化装备(866): 服务器回"结果:DbID:强化等级:材料消耗:绑定"(QingHuaRespond)
        /// </summary>
        public void SpriteQiangHua(long dbID)
        {
            // Only the equipment DbID is sent, for example "5:77".
            SendData(string.Format("{0}:{1}", RoleID, dbID), 866);
        }

        /// <summary>
        /// 合成(GET_MERGENEWGOODS): 合成表(HeCheng)的ID; 服务器回"角色ID:结果:新物品DbID:孔数"
        /// </summary>
        public void SpriteMergeNewGoods(int heChengID)
        {
            // The synthesis table ID is the only argument, for example "5:12".
            SendData(string.Format("{0}:{1}", RoleID, heChengID), 132);
        }

        /// <summary>
        /// 拆分背包中的物品(SPLIT_GOODS, 背包)
        /// </summary>
        public void ChaiFenBackpack(long dbID, int count)
        {
            // This uses the same command as SpriteSplitGoods with site fixed at 0 and goods ID
            // fixed at -1, so only the DbID and count vary. Splitting 2 from item 77 sends
            // "5:77:0:-1:2".
            SendData(string.Format("{0}:{1}:{2}:{3}:{4}", RoleID, dbID, 0, -1, count), 128);
        }

        /// <summary>
        /// 出售给NPC(NPC_SALEOUT)
        /// </summary>
        public void SpriteNpcSaleOut(long dbID, int npcID, int site, int param1, int param2, int count)
        {
            // Seven fields in parameter order. The DbID is a long, and the rest are integers.
            SendData(string.Format("{0}:{1}:{2}:{3}:{4}:{5}:{6}", RoleID, dbID, npcID, site, param1, param2, count), 124);
        }

        /// <summary>
        /// 一键出售(NPC_SALEOUT 一键)
        /// </summary>
        public void SpriteOneKeyQuickSaleOut(int saleType, string goodsDbIDs, int param = 0)
        {
            // goodsDbIDs is inserted as one string that the caller has already joined, and param
            // defaults to 0, for example "5:1:77,78:0".
            SendData(string.Format("{0}:{1}:{2}:{3}", RoleID, saleType, goodsDbIDs, param), 129);
        }

        /// <summary>
        /// 查看某人的物品(GETGOODSBYDBID)
        /// </summary>
        public void SpriteGetGoodsByDbID(int roleID, long goodsDbID)
        {
            // This carries both the asking RoleID and the owner's roleID, followed by the item's
            // DbID, for example "5:12:77".
            SendData(string.Format("{0}:{1}:{2}", RoleID, roleID, goodsDbID), 356);
        }

        /// <summary>
        /// 金蛋仓库物品(GETJINDANGOODSLIST)
        /// </summary>
        public void SpriteGetJinDanGoodsDataList(int site)
        {
            // The site is the only argument after the role.
            SendData(string.Format("{0}:{1}", RoleID, site), 451);
        }

        /// <summary>
        /// 精灵背包物品(GET_PET_LIST, 回复设 Global.Data.JingLingGoodsDataList)
        /// </summary>
        public void SpriteGetJingLingGoodsDataList()
        {
            // This is a single-field request, so only the role ID is sent.
            SendData(string.Format("{0}", RoleID), 750);
        }

        /// <summary>
        /// 上阵(备战)的精灵(GETDAMONGOODSLIST, 回复设 Global.Data.equipPet)
        /// </summary>
        public void GetBeiZhanPetList()
        {
            // This is a single-field request, so only the role ID is sent.
            SendData(string.Format("{0}", RoleID), 740);
        }

        /// <summary>
        /// 众神仓库物品(GETZHONGSHEN_GOODSLIST)
        /// </summary>
        public void SpriteGetZhongShenCangKuDataList(int site)
        {
            // The site is sent as given after the role ID.
            SendData(string.Format("{0}:{1}", RoleID, site), 10226);
        }

        /// <summary>
        /// 装备传承(EQUIPINHERIT). onSuccess在服务器回复成功时由回复处理调用(见EquipInheritCallback),
        /// onStart在发出请求后调用
        /// </summary>
        public void SpriteDoEquipInherit(long srcDbID, long dstDbID, int radioIndex, int inheritType, Action onSuccess = null, Action onStart = null)
        {
            // The callback is stored before sending and replaces any earlier one, and passing null
            // clears it. If a second call comes before the first reply, only the second callback
            // is left.
            EquipInheritCallback = onSuccess;
            // Both DbIDs are longs, source first. For example, "5:77:78:0:1".
            SendData(string.Format("{0}:{1}:{2}:{3}:{4}", RoleID, srcDbID, dstDbID, radioIndex, inheritType), 1949);
            // onStart runs right after SendData returns, on the caller's thread, and not when a
            // reply arrives.
            if (null != onStart)
            {
                onStart();
            }
        }

        /// <summary>
        /// 装备传承成功后要做的事(SpriteDoEquipInherit传入)
        /// </summary>
        public Action EquipInheritCallback = null;

        /// <summary>
        /// 鉴定装备(IDENTIFIED)
        /// </summary>
        public void IDENTIFIEDRequest(long dbID)
        {
            // Only the item's DbID follows the role.
            SendData(string.Format("{0}:{1}", RoleID, dbID), 1926);
        }

        /// <summary>
        /// 拆解装备(CHAIJIE)
        /// </summary>
        public void SendChaiJieEquip(long dbID)
        {
            // Only the item's DbID follows the role.
            SendData(string.Format("{0}:{1}", RoleID, dbID), 1916);
        }

        /// <summary>
        /// 从装备上卸下宝石(GEMREMOVEFROMEQUIP), 位置-1为全部
        /// </summary>
        public void CMDSPRGEMREMOVEFROMEQUIP(long equipDbID, int index)
        {
            // The equipment DbID comes before the gem position, for example "5:77:0".
            SendData(string.Format("{0}:{1}:{2}", RoleID, equipDbID, index), 1536);
        }

        /// <summary>
        /// 卸下铭文(XieZaiMingWen)
        /// </summary>
        public void XieXiaMingWenCMD(long equipDbID)
        {
            // Only the equipment DbID follows the role.
            SendData(string.Format("{0}:{1}", RoleID, equipDbID), 15059);
        }

        /// <summary>
        /// 精炼绑定(QUERY_JingLianBind)
        /// </summary>
        public void JingLianBindSendMsg(int costType)
        {
            // The cost type is the only argument.
            SendData(string.Format("{0}:{1}", RoleID, costType), 15124);
        }

        /// <summary>
        /// 精炼(QUERY_DoJingLian)
        /// </summary>
        public void DoJingLianSendMsg(int costType, long dbID, int lockFlag)
        {
            // The cost type comes before the DbID and the lock flag, for example "5:1:77:0".
            SendData(string.Format("{0}:{1}:{2}:{3}", RoleID, costType, dbID, lockFlag), 15125);
        }

        /// <summary>
        /// 精炼保存(QUERY_JingLianSave)
        /// </summary>
        public void JingLianSendSendMsg(long dbID)
        {
            // Only the DbID follows the role, for example "5:77".
            SendData(string.Format("{0}:{1}", RoleID, dbID), 15126);
        }

        /// <summary>
        /// 交易(GOODSEXCHANGE): 1请求 2拒绝 3同意 4撤销 5放入物品 6取回物品 7放入金币 9确认; param为物品的DbID或金币数
        /// </summary>
        public void SpriteGoodsExchange(int otherRoleID, int exchangeType, int exchangeID, long param = 0)
        {
            // param is a long and defaults to 0. Putting item 77 into exchange 3 with role 12
            // sends "5:12:5:3:77".
            SendData(string.Format("{0}:{1}:{2}:{3}:{4}", RoleID, otherRoleID, exchangeType, exchangeID, param), 171);
        }

        /// <summary>
        /// 打开摊位(OPENMARKET)
        /// </summary>
        public void SpriteOpenMarketCmd(string marketName, int offlineMarket)
        {
            // The market name is inserted as given, and then comes the offline flag, for example
            // "5:Shop:1".
            SendData(string.Format("{0}:{1}:{2}", RoleID, marketName, offlineMarket), 592);
        }

        /// <summary>
        /// 交易行上架, 下架(SALEGOODS2): site -1 上架, 售价为钻石(saleYuanBao); site 0 下架回背包
        /// </summary>
        public void SpriteSaleGoods(long dbID, int site, int saleMoney1, int saleYuanBao, int saleYinPiao, int count)
        {
            // Seven fields in parameter order. Every price is an integer, and site comes before
            // the prices.
            SendData(string.Format("{0}:{1}:{2}:{3}:{4}:{5}:{6}", RoleID, dbID, site, saleMoney1, saleYuanBao, saleYinPiao, count), 655);
        }

        /// <summary>
        /// 自己在交易行卖的物品(SELFSALEGOODSLIST2)
        /// </summary>
        public void SpriteGetSelfSaleGoodsList2()
        {
            // This is a single-field request, so only the role ID is sent.
            SendData(string.Format("{0}", RoleID), 656);
        }

        /// <summary>
        /// 交易行物品列表(MARKETGOODSLIST2)
        /// </summary>
        public void SpriteMarketGoodsList2(int searchType, string searchArgs, int startIndex, int count)
        {
            // startIndex and count page through the results. The first 20 of a search send
            // "5:<type>:<args>:0:20".
            SendData(string.Format("{0}:{1}:{2}:{3}:{4}", RoleID, searchType, searchArgs, startIndex, count), 659);
        }

        /// <summary>
        /// 交易行购买(MARKETBUYGOODS2)
        /// </summary>
        public void SpriteMarketBuyGoods2(long dbID, int goodsID, int site, int price, int count)
        {
            // Price and count come last, after goods ID and site, for example "5:77:300:0:50:1".
            SendData(string.Format("{0}:{1}:{2}:{3}:{4}:{5}", RoleID, dbID, goodsID, site, price, count), 660);
        }

        /// <summary>
        /// 寄售参考价格(JishouCankaoPrice)
        /// </summary>
        public void SendJiShouCankaoPrice(int goodsID)
        {
            // Only the goods ID follows the role.
            SendData(string.Format("{0}:{1}", RoleID, goodsID), 1400);
        }

        /// <summary>
        /// 摆摊日志(GETBAITANLOG)
        /// </summary>
        public void SpriteGetBaiTanLogCmd(int pageIndex)
        {
            // The page index is sent as given, for example "5:0".
            SendData(string.Format("{0}:{1}", RoleID, pageIndex), 604);
        }

        /// <summary>
        /// 领取交易所得(回应887: 角色ID:收益:结果)
        /// </summary>
        public void SpriteGetAwardCmd()
        {
            // This is a single-field request, so only the role ID is sent.
            SendData(string.Format("{0}", RoleID), 887);
        }

        /// <summary>
        /// 刷新商店(REFRESHSHORE)
        /// </summary>
        public void GameStoreRefreshData(int tabID)
        {
            // The tab ID is the only argument.
            SendData(string.Format("{0}:{1}", RoleID, tabID), 1921);
        }

        /// <summary>
        /// 商店购买(BUYGOODSBACK)
        /// </summary>
        public void BuyStoreGoods(int mallID, int num, int salesID, int storeType = 0)
        {
            // storeType defaults to 0. Buying 2 of mall item 10 under sale 0 sends "5:10:2:0:0".
            SendData(string.Format("{0}:{1}:{2}:{3}:{4}", RoleID, mallID, num, salesID, storeType), 1922);
        }

        /// <summary>
        /// 跨服商店购买(BUY_SECRETSTORE_ITEM, 回复RespondKFSecretStoreBuy)
        /// </summary>
        public void BuyKuaFuStoreGoods(int mallID, int num, int salesID)
        {
            // This has the same fields as BuyStoreGoods without storeType, but it is sent under
            // 1966.
            SendData(string.Format("{0}:{1}:{2}:{3}", RoleID, mallID, num, salesID), 1966);
        }

        /// <summary>
        /// 兑换商店物品信息(CG_GET_GOODS_INFO)
        /// </summary>
        public void CMD_SPR_CG_GET_GOODS_INFO()
        {
            SendData(string.Format("{0}", RoleID), 3072);
        }

        /// <summary>
        /// 兑换商店购买(CG_GET_GOODS_BUY)
        /// </summary>
        public void CMD_SPR_CG_BUY_GOODS(int id)
        {
            // The exchange ID is the only argument.
            SendData(string.Format("{0}:{1}", RoleID, id), 3071);
        }

        /// <summary>
        /// 合服商店购买(HeFuHuoDongStoreBuyItem)
        /// </summary>
        public void CMD_SPR_CG_HEFUSTORE_BUY_GOODS(int id)
        {
            // The exchange ID is the only argument, but this one goes under 3300.
            SendData(string.Format("{0}:{1}", RoleID, id), 3300);
        }

        /// <summary>
        /// 缤纷活动个人的兑换次数(CG_GET_EXCHANGE_LIMITS)
        /// </summary>
        public void GetDuiHuanDataInfo()
        {
            SendData(string.Format("{0}", RoleID), 3070);
        }

        /// <summary>
        /// 资源找回信息(QUERY_GETOLDRESINFO)
        /// </summary>
        public void QueryGetOldResourceInfo()
        {
            SendData(string.Format("{0}", RoleID), 643);
        }

        /// <summary>
        /// 资源找回(GET_OLDRESOURCE)
        /// </summary>
        public void GetOldResource(int id, int findType)
        {
            // The resource ID comes before the find type, for example "5:3:1".
            SendData(string.Format("{0}:{1}:{2}", RoleID, id, findType), 644);
        }

        /// <summary>
        /// 坐骑骑乘(MOUNTSV2_RIDE)
        /// </summary>
        public void CMD_SPR_MOUNTLIST_RIDE()
        {
            // This is a single-field request, so only the role ID is sent.
            SendData(string.Format("{0}", RoleID), 1982);
        }

        /// <summary>
        /// 坐骑换皮肤(MOUNTSV2_TAKESKIN)
        /// </summary>
        public void CMD_SPR_MOUNTLIST_TAKESKIN(int mountID)
        {
            // Only the mount ID follows the role.
            SendData(string.Format("{0}:{1}", RoleID, mountID), 1984);
        }

        /// <summary>
        /// 兑换坐骑或皮肤(MOUNTSV2_EXCHANGE)
        /// </summary>
        public void CMD_SPR_MOUNTLIST_EXCHANGE(int duiHuanID)
        {
            // Only the exchange ID follows the role.
            SendData(string.Format("{0}:{1}", RoleID, duiHuanID), 1983);
        }

        /// <summary>
        /// 魔魂点燃下一级(SPR_MOHUN_FIRE)
        /// </summary>
        public void SpriteMoHunFire()
        {
            SendData(string.Format("{0}", RoleID), 1501);
        }

        /// <summary>
        /// 魔魂的等级和积分(SPR_MOHUN_FLUSH)
        /// </summary>
        public void SpriteMoHunFlush()
        {
            SendData(string.Format("{0}", RoleID), 1502);
        }

        /// <summary>
        /// 把一个物品提交到图鉴(REFERPICTUREJUDGE)
        /// </summary>
        public void SpriteReferPictureJudge(int goodsID)
        {
            // This sends the goods ID, not an item DbID.
            SendData(string.Format("{0}:{1}", RoleID, goodsID), 613);
        }

        /// <summary>
        /// 女神的祝福(CMD_SPR_GODDESS_BLESS_FLUSH)
        /// </summary>
        public void SpriteGoddessBlessFlush()
        {
            SendData(string.Format("{0}", RoleID), 1505);
        }

        /// <summary>
        /// 赞美女神(CMD_SPR_GODDESS_PRAISE)
        /// </summary>
        public void SpriteGoddessPraise()
        {
            SendData(string.Format("{0}", RoleID), 1504);
        }

        /// <summary>
        /// 提升声望王冠(回复 ReputationCrownUpgradeResponse)
        /// </summary>
        public void SpriteReputationCrownUpgrade()
        {
            SendData(string.Format("{0}", RoleID), 1518);
        }

        /// <summary>
        /// 激活梅兰竹菊书的下一个符文(UPDATEMERLINBOOK)
        /// </summary>
        public void SpriteUpdateMerlinBook()
        {
            SendData(string.Format("{0}", RoleID), 1600);
        }

        /// <summary>
        /// 外观升级(回复 CMD_S2C_SurfaceLevelUpRespond)
        /// </summary>
        public void SpriteSurfaceLevelUp(long dbID)
        {
            // The DbID is a long, written in full.
            SendData(string.Format("{0}:{1}", RoleID, dbID), 15139);
        }

        /// <summary>
        /// 外观升星(回复 CMD_S2C_SurfaceStarUpRespond)
        /// </summary>
        public void SpriteSurfaceStarUp(long dbID)
        {
            // This has the same "role:DbID" shape as SpriteSurfaceLevelUp, but it goes under
            // 15140.
            SendData(string.Format("{0}:{1}", RoleID, dbID), 15140);
        }

        /// <summary>
        /// 外观回收: 物品 DbID 以','分隔(回复 CMD_S2C_SurfaceRecycleRespond)
        /// </summary>
        public void SpriteSurfaceRecycle(string dbIDs)
        {
            // All DbIDs share one ':' field, joined by ','. Recycling items 77 and 78 sends
            // "5:77,78".
            SendData(string.Format("{0}:{1}", RoleID, dbIDs), 15141);
        }

        /// <summary>
        /// 上传罗兰城主翅膀(MODIFY_FASHION)
        /// </summary>
        public void UploadLuoLanWing(int fashionTab, int fashionID, int opType)
        {
            // The fields go tab, fashion ID, then operation type, for example "5:1:20:0".
            SendData(string.Format("{0}:{1}:{2}:{3}", RoleID, fashionTab, fashionID, opType), 710);
        }

        /// <summary>
        /// 盾牌数据(DunPai_Data)
        /// </summary>
        public void DunPaiData()
        {
            SendData(string.Format("{0}", RoleID), 890);
        }

        /// <summary>
        /// 神秘商店信息(NEWSECRESTORE_INFO)
        /// </summary>
        public void CMD_SPR_NEWSECRESTORE_INFO_Request()
        {
            SendData(string.Format("{0}", RoleID), 3293);
        }

        /// <summary>
        /// 神秘商店领取买下的物品(NEWSECRESTORE_AWARD)
        /// </summary>
        public void CMD_SPR_NEWSECRESTORE_AWARD_Request()
        {
            SendData(string.Format("{0}", RoleID), 3294);
        }

        #endregion 物品

        #region 角色

        /// <summary>
        /// 改PK模式(CHGPKMODE): GPKModes
        /// </summary>
        public void ChangePKMode(int pkMode)
        {
            // The PK mode is sent as a number.
            SendData(string.Format("{0}:{1}", RoleID, pkMode), 149);
        }

        /// <summary>
        /// 查看其他角色属性(GETOTHERATTRIB)
        /// </summary>
        public void SpriteGetOtherAttrib(int otherRoleID, bool showUI = true)
        {
            // showUI is turned into 1 or 0 and defaults to true. Viewing role 12 sends "5:12:1".
            SendData(string.Format("{0}:{1}:{2}", RoleID, otherRoleID, showUI ? 1 : 0), 164);
        }

        /// <summary>
        /// 排行榜查看其他服务器角色(GETOTHERATTRIB, 带服务器ID)
        /// </summary>
        public void RankGetOtherInfo(int otherRoleID, int serverID)
        {
            // This reuses 164 with the third field fixed at 1 and adds a fourth field for the
            // server. For example, "5:12:1:3".
            SendData(string.Format("{0}:{1}:{2}:{3}", RoleID, otherRoleID, 1, serverID), 164);
        }

        /// <summary>
        /// 加点(EXECUTEPROPADDPOINT)
        /// </summary>
        public void SpriteRecommendPoint(int strength, int intelligence, int dexterity, int constitution)
        {
            // The four point counts go in the order strength, intelligence, dexterity,
            // constitution. For example, "5:10:0:0:5".
            SendData(string.Format("{0}:{1}:{2}:{3}:{4}", RoleID, strength, intelligence, dexterity, constitution), 514);
        }

        /// <summary>
        /// 洗点(QUERYCLEANPROPADDPOINT)
        /// </summary>
        public void SpriteClearPoint()
        {
            SendData(string.Format("{0}", RoleID), 517);
        }

        /// <summary>
        /// 自动分配属性点(SETAUTOASSIGNPROPERTYPOINT)
        /// </summary>
        public void SpriteSetAutoAssignPropertyPointCmd(int flag)
        {
            SendData(string.Format("{0}:{1}", RoleID, flag), 561);
        }

        /// <summary>
        /// 技能升级(UPSKILLLEVEL)
        /// </summary>
        public void SpriteUpSkillLevel(int skillID, int oneKey)
        {
            // The skill ID comes before the one-key flag, for example "5:101:0".
            SendData(string.Format("{0}:{1}:{2}", RoleID, skillID, oneKey), 217);
        }

        /// <summary>
        /// 转生(EXECUTECHANGELIFE)
        /// </summary>
        public void SpriteExecuteZhuanSheng()
        {
            SendData(string.Format("{0}", RoleID), 510);
        }

        /// <summary>
        /// 祈福信息(QUERYIMPETRATEINFO)
        /// </summary>
        public void SpriteQueryImpetrateInfoCmd()
        {
            SendData(string.Format("{0}", RoleID), 651);
        }

        /// <summary>
        /// 祈福(EXECUTEIMPETRATE)
        /// </summary>
        public void SpriteExecuteImpetrateCmd(int index, int baoType, int baoZangType)
        {
            // Three integers follow the role, in parameter order.
            SendData(string.Format("{0}:{1}:{2}:{3}", RoleID, index, baoType, baoZangType), 652);
        }

        /// <summary>
        /// 婚戒升级或爱心(MARRY_RING_UPLEVEL)
        /// </summary>
        public void UpGradeOrHeart(int type)
        {
            // The type is the only argument.
            SendData(string.Format("{0}:{1}", RoleID, type), 1073);
        }

        /// <summary>
        /// 婚戒信息(MARRY_RING_GETRINGINFO)
        /// </summary>
        public void GetHunJieInfo()
        {
            SendData(string.Format("{0}", RoleID), 1072);
        }

        #endregion 角色

        #region 聊天和好友

        /// <summary>
        /// 发送聊天(CHAT)
        /// </summary>
        public void SpriteSendChat(int channel, string fromName, string toName, string text, ChatType chatType = ChatType.TextOrSymbol, ChatMsgState msgState = default(ChatMsgState), string extraParams = "", int extraType = 0)
        {
            // The field order differs from the parameter order: role, from name, to name, then
            // channel, chat type, message state, extraType, extraParams, and the text last. The
            // enums are sent as numbers, and default(ChatMsgState) sends 0. Because the text is
            // last, any ':' in it comes after every fixed field.
            SendData(string.Format("{0}:{1}:{2}:{3}:{4}:{5}:{6}:{7}:{8}", RoleID, fromName, toName, channel, (int)chatType, (int)msgState, extraType, extraParams, text), 158);
        }

        /// <summary>
        /// 好友列表(GETFRIENDS)
        /// </summary>
        public void SpriteGetFriends(int serchType)
        {
            // The search type is the only argument.
            SendData(string.Format("{0}:{1}", RoleID, serchType), 142);
        }

        /// <summary>
        /// 加好友(ADDFRIEND)
        /// </summary>
        public void SpriteAddFriend(int otherRoleID, string otherRoleName, int friendType = 0)
        {
            // friendType defaults to 0. Adding role 12 named "Ann" sends "5:12:Ann:0".
            SendData(string.Format("{0}:{1}:{2}:{3}", RoleID, otherRoleID, otherRoleName, friendType), 143);
        }

        /// <summary>
        /// 从仇人或屏蔽列表加为好友(ADDFRIEND)
        /// </summary>
        public void SpriteAddFriendByID(long dbID, int otherRoleID, int friendType)
        {
            // This uses the same command as SpriteAddFriend, but the name field is left empty and
            // the record dbID is added as a fifth field. For example, "5:12::1:99".
            SendData(string.Format("{0}:{1}:{2}:{3}:{4}", RoleID, otherRoleID, string.Empty, friendType, dbID), 143);
        }

        /// <summary>
        /// 删除好友(REMOVEFRIEND)
        /// </summary>
        public void SpriteRemoveFriend(long dbID)
        {
            // This removes the friend by the record's DbID, not by a role ID.
            SendData(string.Format("{0}:{1}", RoleID, dbID), 144);
        }

        /// <summary>
        /// 搜索好友(ONEKEYFINDFRIEND); 回复按这次的来源处理(Global.Data.SearchFriendDataType)
        /// </summary>
        public void SpriteSearchFriendCmd(FriendsSearchResultDataSource dataSource, string roleName)
        {
            // This is set before sending, so it is already in place when the reply is handled. A
            // second search sent before the first reply overwrites it.
            Global.Data.SearchFriendDataType = dataSource;
            // The data source enum is sent as its number before the name, for example "5:1:Ann".
            SendData(string.Format("{0}:{1}:{2}", RoleID, (int)dataSource, roleName), 556);
        }

        /// <summary>
        /// 送花(FLOWER_SEND)
        /// </summary>
        public void SendFlower(int targetRoleID, int flowerID, int count, int anonymous)
        {
            // The anonymous flag is an integer and comes last. For example, sending 9 of flower 3
            // to role 12 openly sends "5:12:3:9:0".
            SendData(string.Format("{0}:{1}:{2}:{3}:{4}", RoleID, targetRoleID, flowerID, count, anonymous), 10245);
        }

        /// <summary>
        /// 送花记录(FLOWER_GETLOGINFO)
        /// </summary>
        public void GetFlowerHistoryData()
        {
            // This is a single-field request, so only the role ID is sent.
            SendData(string.Format("{0}", RoleID), 10247);
        }

        /// <summary>
        /// 送花对象信息(FLOWER_ROLEDATINFO)
        /// </summary>
        public void GetFlowerTargetRoleInfo(int targetRoleID)
        {
            // Only the target role ID follows.
            SendData(string.Format("{0}:{1}", RoleID, targetRoleID), 10248);
        }

        #endregion 聊天和好友

        #region 组队

        /// <summary>
        /// 组队(TEAMID)
        /// </summary>
        public void SpriteTeam(int teamCmd, int otherRoleID, int teamID, int param)
        {
            // The team command comes before the other role, the team ID and param, for example
            // "5:1:12:0:0".
            SendData(string.Format("{0}:{1}:{2}:{3}:{4}", RoleID, teamCmd, otherRoleID, teamID, param), 179);
        }

        /// <summary>
        /// 副本组队(COPYTEAMDATA)
        /// </summary>
        public void SpriteCopyTeam(TeamCmds teamCmd, long extTag1, long extTag2 = 0, long extTag3 = 0, long extTag4 = 0)
        {
            // The TeamCmds value is sent as its number. extTag2 to extTag4 default to 0, so giving
            // only extTag1 = 9 sends "5:<cmd>:9:0:0:0".
            SendData(string.Format("{0}:{1}:{2}:{3}:{4}:{5}", RoleID, (int)teamCmd, extTag1, extTag2, extTag3, extTag4), 623);
        }

        /// <summary>
        /// 关注副本队伍的变化(LISTCOPYTEAMS)
        /// </summary>
        public void SpriteRegCopyTeamEventNotify(int sceneIndex, int reg)
        {
            // The scene index comes before the register flag, for example "5:2:1".
            SendData(string.Format("{0}:{1}:{2}", RoleID, sceneIndex, reg), 621);
        }

        #endregion 组队

        #region 战盟

        /// <summary>
        /// 竞技场详情(JINGJI_DETAIL)
        /// </summary>
        public void SpriteJingJiDetailCmd(int type)
        {
            // The detail type is the only argument.
            SendData(string.Format("{0}:{1}", RoleID, type), 579);
        }

        /// <summary>
        /// 竞技场战报(JINGJI_CHALLENGEINFO): 自己的挑战记录
        /// </summary>
        public void SpriteJingJiChallengeInfoCmd()
        {
            SendData(string.Format("{0}", RoleID), 583);
        }

        /// <summary>
        /// 竞技场挑战(JINGJI_REQUEST_CHALLENGE): 对手的角色ID和名次
        /// </summary>
        public void SpriteJingJiRequestChallengeCmd(int beChallengerID, int beChallengerRanking)
        {
            // The opponent's ID comes before their rank, for example "5:12:3".
            SendData(string.Format("{0}:{1}:{2}", RoleID, beChallengerID, beChallengerRanking), 580);
        }

        /// <summary>
        /// 战盟列表(GETBANGHUILIST)
        /// </summary>
        public void SpriteGetBangHuiListData(int isVerify, int startIndex, int endIndex)
        {
            // The verify filter is followed by the index range, for example "5:0:0:19".
            SendData(string.Format("{0}:{1}:{2}:{3}", RoleID, isVerify, startIndex, endIndex), 295);
        }

        /// <summary>
        /// 创建战盟(CREATEBANGHUI)
        /// </summary>
        public void SpriteCreateBangHui(string bhName, string bulletin)
        {
            // Both strings are inserted as given, with the name before the bulletin.
            SendData(string.Format("{0}:{1}:{2}", RoleID, bhName, bulletin), 296);
        }

        /// <summary>
        /// 战盟详情(QUERYBANGHUIDETAIL)
        /// </summary>
        public void SpriteQueryBangHuiDetail(int bhid)
        {
            // Only the guild ID follows the role.
            SendData(string.Format("{0}:{1}", RoleID, bhid), 298);
        }

        /// <summary>
        /// 修改战盟公告(UPDATEBANGHUIBULLETIN)
        /// </summary>
        public void SpriteUpdateBangHuiBulletinMsg(int bhid, string bulletin)
        {
            // The bulletin is the last field, so any ':' it holds comes after the guild ID.
            SendData(string.Format("{0}:{1}:{2}", RoleID, bhid, bulletin), 299);
        }

        /// <summary>
        /// 战盟成员列表(GETBHMEMBERDATALIST)
        /// </summary>
        public void SpriteGetBangHuiMemberDataList(int bhid, int serchType)
        {
            // The guild ID comes before the search type, for example "5:7:0".
            SendData(string.Format("{0}:{1}:{2}", RoleID, bhid, serchType), 300);
        }

        /// <summary>
        /// 申请加入战盟(APPLYTOBHMEMBER), bhid为-1时为一键申请
        /// </summary>
        public void SpriteApplyToBHMember(int bhid, string bhName)
        {
            // A null name gives an empty last field. For example, a one-key apply with null sends
            // "5:-1:".
            SendData(string.Format("{0}:{1}:{2}", RoleID, bhid, bhName ?? string.Empty), 302);
        }

        /// <summary>
        /// 同意申请人加入战盟(AGREEAPPLYTOBHMEMBER)
        /// </summary>
        public void AddBHMember(int bhid, int otherRoleID, string otherRoleName)
        {
            // The applicant's ID and name follow the guild, for example "5:7:12:Ann".
            SendData(string.Format("{0}:{1}:{2}:{3}", RoleID, bhid, otherRoleID, otherRoleName), 303);
        }

        /// <summary>
        /// 拒绝申请人(REFUSEAPPLYTOBHMEMBER)
        /// </summary>
        public void SpriteRefuseApplyToBHMember(int bhid, int otherRoleID)
        {
            // This has no name field, unlike AddBHMember, for example "5:7:12".
            SendData(string.Format("{0}:{1}:{2}", RoleID, bhid, otherRoleID), 301);
        }

        /// <summary>
        /// 邀请加入战盟(INVITETOBANGHUI)
        /// </summary>
        public void SpriteAddBHMember(int bhid, int otherRoleID, string otherRoleName, int inviteType)
        {
            // The invite type is the fifth field after the name, for example "5:7:12:Ann:0".
            SendData(string.Format("{0}:{1}:{2}:{3}:{4}", RoleID, bhid, otherRoleID, otherRoleName, inviteType), 308);
        }

        /// <summary>
        /// 回复战盟邀请(AGREETOBHMEMBER)
        /// </summary>
        public void SpriteAgreeToBHMember(int otherRoleID, int bhid, string bhName, int agree)
        {
            // The inviter comes before the guild, and the answer flag is last, for example
            // "5:12:7:Guild:1".
            SendData(string.Format("{0}:{1}:{2}:{3}:{4}", RoleID, otherRoleID, bhid, bhName, agree), 307);
        }

        /// <summary>
        /// 踢出战盟(REMOVEBHMEMBER)
        /// </summary>
        public void SpriteRemoveBHMember(int bhid, int otherRoleID, string otherRoleName)
        {
            // The fields go guild, role, name, as in AddBHMember, but this goes under 304.
            SendData(string.Format("{0}:{1}:{2}:{3}", RoleID, bhid, otherRoleID, otherRoleName), 304);
        }

        /// <summary>
        /// 退出战盟(QUITFROMBANGHUI)
        /// </summary>
        public void SpriteQuitFromBangHui(int bhid)
        {
            // Only the guild ID follows the role.
            SendData(string.Format("{0}:{1}", RoleID, bhid), 305);
        }

        /// <summary>
        /// 任命职务(CHGBHMEMBERZHIWU)
        /// </summary>
        public void SpriteUpdateBHMemberZhiWu(int bhid, int otherRoleID, int zhiWu)
        {
            // The position value comes last, after the guild and the role.
            SendData(string.Format("{0}:{1}:{2}:{3}", RoleID, bhid, otherRoleID, zhiWu), 309);
        }

        /// <summary>
        /// 修改加入审核方式(CHGBANGHUIINFO)
        /// </summary>
        public void SpriteUpdateBHVerify(int bhid, int verifyType)
        {
            // The verify type comes after the guild ID.
            SendData(string.Format("{0}:{1}:{2}", RoleID, bhid, verifyType), 297);
        }

        /// <summary>
        /// 战盟建筑升级(ZHANMENGBUILDUPLEVEL)
        /// </summary>
        public void SpriteZhanMengBuildLevelUpCmd(int bhid, int toLevel)
        {
            // This sends the target level, not a step count.
            SendData(string.Format("{0}:{1}:{2}", RoleID, bhid, toLevel), 602);
        }

        /// <summary>
        /// 战盟事件(ZHANMENGSHIJIAN_DETAIL)
        /// </summary>
        public void SpriteGetZhanMengShiJianDetailCmd(int pageIndex)
        {
            // The page index is the only argument.
            SendData(string.Format("{0}:{1}", RoleID, pageIndex), 567);
        }

        /// <summary>
        /// 弹劾盟主(BANGHUI_TAN_HE_REQUEST)
        /// </summary>
        public void SpriteZhanMengTanHeCmd(string reason)
        {
            // The reason text is the last field, for example "5:text".
            SendData(string.Format("{0}:{1}", RoleID, reason), 1410);
        }

        /// <summary>
        /// 查询弹劾(BANGHUI_QUERY_TAN_HE)
        /// </summary>
        public void SpriteChaXunZhanMengTanHeCmd()
        {
            SendData(string.Format("{0}", RoleID), 1411);
        }

        /// <summary>
        /// 参与弹劾(BANGHUI_JOIN_TAN_HE)
        /// </summary>
        public void SpriteZhanMengTanHe2Cmd()
        {
            SendData(string.Format("{0}", RoleID), 1412);
        }

        /// <summary>
        /// 传功请求(BANGHUI_CHUANGONG_MSG)
        /// </summary>
        public void SpriteReqChuanGong(ReqChuanGongData req)
        {
            // No role ID is added. The payload is only the serialized ReqChuanGongData.
            SendData(ProtoBytes(req), 1414);
        }

        /// <summary>
        /// 战盟运势分享列表(BANGHUI_GETMEMBERYUNSHILIST)
        /// </summary>
        public void SpriteGetBangHuiYunShiShareData()
        {
            SendData(string.Format("{0}", RoleID), 1462);
        }

        /// <summary>
        /// 请求别人分享运势(BANGHUI_REQUESTSHAREYUNSHI)
        /// </summary>
        public void SpriteRequestShareYunShi(int zoneID, int otherRoleID)
        {
            // The zone comes before the other role, for example "5:1:12".
            SendData(string.Format("{0}:{1}:{2}", RoleID, zoneID, otherRoleID), 1463);
        }

        /// <summary>
        /// 分享运势(BANGHUI_SHAREYUNSHI)
        /// </summary>
        public void SpriteShareYunShi(int zoneID, int otherRoleID, int param)
        {
            // This has the same shape as SpriteRequestShareYunShi plus a trailing param.
            SendData(string.Format("{0}:{1}:{2}:{3}", RoleID, zoneID, otherRoleID, param), 1464);
        }

        /// <summary>
        /// 战盟任务分享(ZhanMengTaskFenXiang)
        /// </summary>
        public void FenXiangZhanMengTask(int taskDbID)
        {
            // This sends the task's DbID, not a task template ID.
            SendData(string.Format("{0}:{1}", RoleID, taskDbID), 1435);
        }

        /// <summary>
        /// 进入战盟领地(GETBANGHUIFUBEN)
        /// </summary>
        public void EnterZhanMengLingDi(string roleUID)
        {
            // roleUID is a string inserted as given after the role ID.
            SendData(string.Format("{0}:{1}", RoleID, roleUID), 711);
        }

        /// <summary>
        /// 离开战盟领地(BANGHUI_LEAVEHOME)
        /// </summary>
        public void OutZhanMengLingDi()
        {
            SendData(string.Format("{0}", RoleID), 95);
        }

        /// <summary>
        /// 物资采集任务是否可接(GetWuZiCaiJiCanJieQu)
        /// </summary>
        public void QingQiuCanWuZiCaiJi()
        {
            SendData(string.Format("{0}", RoleID), 1948);
        }

        /// <summary>
        /// 取消战盟求助(CancelGuide_Help)
        /// </summary>
        public void CancelGuildHelp()
        {
            SendData(string.Format("{0}", RoleID), 1957);
        }

        /// <summary>
        /// 请求圣源复活(HandleShengYuanHelp)
        /// </summary>
        public void RequestShengYuan()
        {
            SendData(string.Format("{0}", RoleID), 1958);
        }

        #endregion 战盟

        #region 城战和膜拜

        /// <summary>
        /// 城战竞价(CHENGZHAN_JINGJIA)
        /// </summary>
        public void ChengZhanJingJia(int bhid, int mapCode, int money)
        {
            // The bid money is an integer and comes after guild and map, for example
            // "5:7:101:1000".
            SendData(string.Format("{0}:{1}:{2}:{3}", RoleID, bhid, mapCode, money), 700);
        }

        /// <summary>
        /// 城战每日奖励(GET_CHENGZHAN_DAILY_AWARD)
        /// </summary>
        public void GetChengZhanDailyAwards()
        {
            SendData(string.Format("{0}", RoleID), 701);
        }

        /// <summary>
        /// 罗兰城战(LUOLANCHENGZHAN)
        /// </summary>
        public void LuoLanChengZhan(int type)
        {
            // The type is the only argument.
            SendData(string.Format("{0}:{1}", RoleID, type), 702);
        }

        /// <summary>
        /// 罗兰城主信息(GET_LUOLANCHENGZHU_INFO)
        /// </summary>
        public void GetLuoLanChengZhuInfo()
        {
            SendData(string.Format("{0}", RoleID), 706);
        }

        /// <summary>
        /// 罗兰城主的角色信息(LUOLANCHENGZHAN_LONGTA_OWNERINFO)
        /// </summary>
        public void GetLuoLanChengZhuRoleInfo()
        {
            SendData(string.Format("{0}", RoleID), 705);
        }

        /// <summary>
        /// 举办庆功宴(HOLD_QINGGONGYAN)
        /// </summary>
        public void ApplyYanHui(int type, int param)
        {
            // The type comes before param, for example "5:1:0".
            SendData(string.Format("{0}:{1}:{2}", RoleID, type, param), 730);
        }

        /// <summary>
        /// 庆功宴信息(GET_QINGGONGYAN)
        /// </summary>
        public void GetYanHuiInfo()
        {
            SendData(string.Format("{0}", RoleID), 731);
        }

        /// <summary>
        /// 参加庆功宴(JOIN_QINGGONGYAN)
        /// </summary>
        public void JoinYanHui()
        {
            SendData(string.Format("{0}", RoleID), 732);
        }

        /// <summary>
        /// 是否有庆功宴(IFQINGGONGYANOPEN)
        /// </summary>
        public void HaveYanHuiNPC()
        {
            SendData(string.Format("{0}", RoleID), 733);
        }

        /// <summary>
        /// 膜拜信息(GET_ADMIRE)
        /// </summary>
        public void GetMoBaiInfo(int heroType)
        {
            // The hero type is the only argument.
            SendData(string.Format("{0}:{1}", RoleID, heroType), 845);
        }

        /// <summary>
        /// 膜拜(ADD_ADMIRE)
        /// </summary>
        public void AddMoBaiInfo(int heroType, int moneyType)
        {
            // The hero type comes before the currency type, for example "5:1:0".
            SendData(string.Format("{0}:{1}:{2}", RoleID, heroType, moneyType), 846);
        }

        /// <summary>
        /// 停止膜拜(STOP_ADMIRE_LUOLAN_KEY)
        /// </summary>
        public void StopMoBai()
        {
            SendData(string.Format("{0}", RoleID), 843);
        }

        #endregion 城战和膜拜

        #region 福利和活动

        /// <summary>
        /// 活动数据(GETHUODONGDATA)
        /// </summary>
        public void SpriteGetHuoDongData()
        {
            SendData(string.Format("{0}", RoleID), 246);
        }

        /// <summary>
        /// 连续登录信息(UPDATEEVERYDAYSERIESLOGININFO)
        /// </summary>
        public void SpriteQureyeEverydaySeriesLoginInfo(int day = 0)
        {
            // day defaults to 0, so a call with no arguments sends "5:0".
            SendData(string.Format("{0}:{1}", RoleID, day), 1020);
        }

        /// <summary>
        /// 领取连续登录奖励(SIGN_UP)
        /// </summary>
        public void SpriteGetSeriesLoginAwardGiftCmd(int id)
        {
            // The reward ID is the only argument.
            SendData(string.Format("{0}:{1}", RoleID, id), 1021);
        }

        /// <summary>
        /// 补签(BUQIAN)
        /// </summary>
        public void SendBuQian()
        {
            SendData(string.Format("{0}", RoleID), 1023);
        }

        /// <summary>
        /// 累计登录信息(QUERYTOTALLOGININFO)
        /// </summary>
        public void SpriteQueryTotalLoginInfoCmd()
        {
            SendData(string.Format("{0}", RoleID), 552);
        }

        /// <summary>
        /// 领取累计登录奖励(GETTOTALLOGINAWARD): 档的天数
        /// </summary>
        public void SpriteGetTotalLoginAward(int day)
        {
            // This sends the tier's day count, for example "5:7".
            SendData(string.Format("{0}:{1}", RoleID, day), 553);
        }

        /// <summary>
        /// 消费返利的信息(QUERY_CONSUME_FANLI)
        /// </summary>
        public void SpriteQueryConsumeFanLi()
        {
            SendData(string.Format("{0}", RoleID), 1670);
        }

        /// <summary>
        /// 领取消费返利(GET_CONSUME_FANLI)
        /// </summary>
        public void SpriteGetConsumeFanLi()
        {
            SendData(string.Format("{0}", RoleID), 1671);
        }

        /// <summary>
        /// 等级礼包领取信息(QUERYUPLEVELGIFTINFO)
        /// </summary>
        public void SpriteQueryUpLevelGiftFlagList()
        {
            SendData(string.Format("{0}", RoleID), 633);
        }

        /// <summary>
        /// 领取等级礼包(GETUPLEVELGIFTAWARD)
        /// </summary>
        public void SpriteGetUpLevelGiftFlagList(int id)
        {
            SendData(string.Format("{0}:{1}", RoleID, id), 634);
        }

        /// <summary>
        /// 战力奖励已领的档(QUERYZHANLIGIFTINFO)
        /// </summary>
        public void SpriteQueryZhanLiGiftInfo()
        {
            SendData(string.Format("{0}", RoleID), 1945);
        }

        /// <summary>
        /// 领取战力奖励(QUERYZHANLIGETGIFTINFO): 档的ID
        /// </summary>
        public void SpriteGetZhanLiGift(int id)
        {
            // The tier ID is the only argument.
            SendData(string.Format("{0}:{1}", RoleID, id), 1946);
        }

        /// <summary>
        /// 奇迹之旅已兑换的次数(QJZL_QUERY)
        /// </summary>
        public void SpriteQueryQiJiZhiLv()
        {
            SendData(string.Format("{0}", RoleID), 3004);
        }

        /// <summary>
        /// 奇迹之旅兑换一次(QJZL_ITEM): 兑换项的ID
        /// </summary>
        public void SpriteQiJiZhiLvExchange(int id)
        {
            // The exchange ID is the only argument.
            SendData(string.Format("{0}:{1}", RoleID, id), 3005);
        }

        /// <summary>
        /// 投资的信息(QUERYINVESTINFO)
        /// </summary>
        public void SpriteQueryInvestInfo()
        {
            SendData(string.Format("{0}", RoleID), 1675);
        }

        /// <summary>
        /// 投资(QUERYBUYINVEST)
        /// </summary>
        public void SpriteBuyInvest()
        {
            SendData(string.Format("{0}", RoleID), 1676);
        }

        /// <summary>
        /// 领投资的一档奖励(QUERYAWARDINVEST): 档的ID
        /// </summary>
        public void SpriteGetInvestAward(int id)
        {
            // The tier ID is the only argument.
            SendData(string.Format("{0}:{1}", RoleID, id), 1677);
        }

        /// <summary>
        /// 每日在线抽奖(GETEVERYDAYONLINEAWARDGIFT)
        /// </summary>
        public void SpriteGetEveryDayOnLineAwardGift()
        {
            SendData(string.Format("{0}", RoleID), 541);
        }

        /// <summary>
        /// 月卡奖励(GET_YUEKA_AWARD)
        /// </summary>
        public void SpriteGetMonthCardAwardCard()
        {
            SendData(string.Format("{0}", RoleID), 851);
        }

        /// <summary>
        /// VIP每日奖励(USEVIPDAILYPRIORITY)
        /// </summary>
        public void SpriteFetchVipDailyAward(int priorityType)
        {
            // The priority type is the only argument.
            SendData(string.Format("{0}:{1}", RoleID, priorityType), 391);
        }

        /// <summary>
        /// 兑换礼包码(GIFTDUIHUAN)
        /// </summary>
        public void SpriteDuiHuanGift(string code)
        {
            // The code string is inserted as given after the role, for example "5:ABC123".
            SendData(string.Format("{0}:{1}", RoleID, code), 880);
        }

        /// <summary>
        /// 充值活动信息(QUERY_REPAYACTIVEINFO)
        /// </summary>
        public void QueryPayActiveInfo(int roleID, int activityType)
        {
            // The role ID is taken from the caller instead of RoleID, for example "5:3".
            SendData(string.Format("{0}:{1}", roleID, activityType), 636);
        }

        /// <summary>
        /// 领取充值活动的奖励(GET_REPAYACTIVEAWARD): 活动, 第几档
        /// </summary>
        public void GetPayActiveAward(int activityType, int index)
        {
            // The activity type comes before the tier index, for example "5:3:0".
            SendData(string.Format("{0}:{1}:{2}", RoleID, activityType, index), 637);
        }

        /// <summary>
        /// 活动的数据(ACTIVITY_GET_INFO): 活动类型(Activity_Type)
        /// </summary>
        public void SpriteActivityGetInfo(int type)
        {
            // This has the same "role:type" shape as SpriteActivityAward, but it goes under 17225.
            SendData(string.Format("{0}:{1}", RoleID, type), 17225);
        }

        /// <summary>
        /// 领取活动的奖励(ACTIVITY_AWARD): 活动类型(Activity_Type)
        /// </summary>
        public void SpriteActivityAward(int type)
        {
            // This has the same "role:type" shape as SpriteActivityGetInfo, but it goes under
            // 17226.
            SendData(string.Format("{0}:{1}", RoleID, type), 17226);
        }

        /// <summary>
        /// 今天的每日直购礼包(QUERYDAILYZHIGOUINFO)
        /// </summary>
        public void SpriteQueryDailyZhiGouInfo()
        {
            SendData(string.Format("{0}", RoleID), 1306);
        }

        /// <summary>
        /// 领每日直购的免费礼包(QUERYDAILYZHIGOUGIFT)
        /// </summary>
        public void SpriteGetDailyZhiGouFreeGift()
        {
            SendData(string.Format("{0}", RoleID), 1307);
        }

        /// <summary>
        /// 直购状态(CANBUYZHIGOU)
        /// </summary>
        public void SendZhiGouStateRequest(string productID, int value, int zhiGouID)
        {
            // productID is a string placed second, before the value and the direct-buy ID, for
            // example "5:p1:6:2".
            SendData(string.Format("{0}:{1}:{2}:{3}", RoleID, productID, value, zhiGouID), 3292);
        }

        /// <summary>
        /// 缤纷活动主信息(GETBINFEN_INFODATA)
        /// </summary>
        public void GetBinFenMainData()
        {
            SendData(string.Format("{0}", RoleID), 3068);
        }

        /// <summary>
        /// 缤纷活动奖励(GETBINFEN_AWARDDATA)
        /// </summary>
        public void GetBinFenAwardData()
        {
            SendData(string.Format("{0}", RoleID), 3069);
        }

        /// <summary>
        /// 新年活动信息(NEWYEAR_INFOS)
        /// </summary>
        public void RequestNYInfo(int activityType)
        {
            // The activity type is the only argument.
            SendData(string.Format("{0}:{1}", RoleID, activityType), 3220);
        }

        /// <summary>
        /// 新年活动奖励(NEWYEAR_AWARD)
        /// </summary>
        public void RequestGetNYInfo(int activityType, int awardID)
        {
            // The activity type comes before the award ID.
            SendData(string.Format("{0}:{1}:{2}", RoleID, activityType, awardID), 3221);
        }

        /// <summary>
        /// 七日活动是否开启(QUERY_7DAY_ISOPEN)
        /// </summary>
        public void SpriteSevenDaysActOpenCmd()
        {
            SendData(string.Format("{0}", RoleID), 1803);
        }

        /// <summary>
        /// 七日活动的各项(QUERY_7DAY_INFO)
        /// </summary>
        public void SpriteSevenDaysInfoCmd()
        {
            SendData(string.Format("{0}", RoleID), 1680);
        }

        /// <summary>
        /// 领七日活动的奖励(FEACH_7DAY_AWARD): 目标ID
        /// </summary>
        public void SpriteSevenDaysAwardCmd(int id)
        {
            // The goal ID is the only argument.
            SendData(string.Format("{0}:{1}", RoleID, id), 1681);
        }

        /// <summary>
        /// 拍照分享奖励(FENXIANGAWARD)
        /// </summary>
        public void GetPhotoShareAwardCmd()
        {
            SendData(string.Format("{0}", RoleID), 19100);
        }

        /// <summary>
        /// 支线任务奖励(GetRewardBack)
        /// </summary>
        public void GetZhiXianTaskAward(int id)
        {
            // The ID is the only argument.
            SendData(string.Format("{0}:{1}", RoleID, id), 1644);
        }

        /// <summary>
        /// 爆炸(世界经验)活动(BoomUI)
        /// </summary>
        public void SpriteBoomCmd()
        {
            SendData(string.Format("{0}", RoleID), 97);
        }

        #endregion 福利和活动

        #region 悬赏任务和红包

        /// <summary>
        /// 悬赏任务面板(XUANSHANGTASKPANELINFO)
        /// </summary>
        public void XuanShangTaskPanelInfo()
        {
            SendData(string.Format("{0}", RoleID), 1631);
        }

        /// <summary>
        /// 悬赏任务邀请相关(YAOQINGXUANSHANGTASKZHUZHAN)
        /// </summary>
        public void XuanShangTaskYaoQingXiangGuan(int type, int taskID, int otherRoleID)
        {
            // The type comes first, then the task and the other role, for example "5:1:1001:12".
            SendData(string.Format("{0}:{1}:{2}:{3}", RoleID, type, taskID, otherRoleID), 1632);
        }

        /// <summary>
        /// 红包列表(RED_PACKET_GET_LIST)
        /// </summary>
        public void SpriteChaXunHongBaoListCmd(int packetType)
        {
            // The packet type is the only argument.
            SendData(string.Format("{0}:{1}", RoleID, packetType), 1421);
        }

        /// <summary>
        /// 自己的红包记录(RED_PACKET_GET_MY_RECORD)
        /// </summary>
        public void SpriteRedPacketMyRecordCmd(int packetType)
        {
            // This has the same shape as SpriteChaXunHongBaoListCmd, but it goes under 1424.
            SendData(string.Format("{0}:{1}", RoleID, packetType), 1424);
        }

        /// <summary>
        /// 抢红包(RED_PACKET_PICK)
        /// </summary>
        public void SpriteOpenHongBaoCmd(long packetID, int pickType)
        {
            // packetID is a long and comes before the pick type, for example "5:123456789:0".
            SendData(string.Format("{0}:{1}:{2}", RoleID, packetID, pickType), 1422);
        }

        /// <summary>
        /// 发红包(RED_PACKET_SEND), protobuf SendRedPacket
        /// </summary>
        public void SpriteChaXunJiLuCmd(SendRedPacket sendRedPacket)
        {
            // No role ID is added. The payload is only the serialized SendRedPacket bytes, sent
            // under 1420.
            SendData(ProtoBytes(sendRedPacket), 1420);
        }

        #endregion 悬赏任务和红包
    }
}
