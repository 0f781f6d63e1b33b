/*
 * Drives the leader's automatic behaviour in the scene: path finding across maps, auto fighting,
 * following a teammate, tap selection, walking to goods packs, revive requests and the heartbeat.
 * MoveLeaderTo is the shared movement step. It keeps the active StoryBoard in m_LeaderBoard, and
 * StopLeaderBoard clears it; fighting and goods-pack pickup start a new move only while that field
 * is null. UpdateAutoFight, UpdateFollowFight and UpdateClientHeart are throttled by comparing the
 * tick count they are given with their own last-run field. Path state lives in
 * Global.Data.AutoRoadItemsList plus the m_AutoRoad* fields, and fight state lives in
 * Global.Data.AutoFightData.
 */
using System;
using System.Collections.Generic;
using AldaRix.Common;
using AldaRix.GameEngine.GameCore;
using AldaRix.GameEngine.GoodsPack;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using Server.Data;
using Server.Tools;
using UnityEngine;
using Point = AldaRix.Drawing.Point;

namespace AldaRix.GameEngine.Scene
{
    public partial class GScene
    {
        #region 常量

        /// <summary>
        /// 普通攻击的距离(厘米)
        /// </summary>
        private const int AttackDistance = 300;

        /// <summary>
        /// 没有目标时找目标的半径(厘米)
        /// </summary>
        private const int AutoLockRadius = 1000;

        /// <summary>
        /// 两次攻击的间隔(毫秒)
        /// </summary>
        private const int AttackIntervalTicks = 1000;

        /// <summary>
        /// 挂机和跟随的思考间隔(毫秒)
        /// </summary>
        private const int AutoThinkTicks = 500;

        /// <summary>
        /// 跟随时离目标的距离(厘米)
        /// </summary>
        private const int FollowDistance = 300;

        /// <summary>
        /// 拾取物品包的距离(厘米)
        /// </summary>
        private const int PickUpDistance = 150;

        /// <summary>
        /// 心跳的间隔(毫秒)
        /// </summary>
        private const int ClientHeartTicks = 30000;

        /// <summary>
        /// 地图格子的大小(厘米), 寻路的距离以格子为单位
        /// </summary>
        private const int GridSize = 100;

        /// <summary>
        /// 下马后多久才会在走动时自动上马(毫秒)
        /// </summary>
        private const int AutoLoadMountTicks = 3000;

        /// <summary>
        /// These are the command codes passed to SendData with the heartbeat, revive, skill-cast
        /// and auto-fight payloads built below.
        /// </summary>
        private const int CmdClientHeart = 29;
        private const int CmdRealive = 104;
        private const int CmdMagicCode = 122;
        private const int CmdAutoFight = 183;

        #endregion 常量

        #region 状态

        /// <summary>
        /// 主角当前的移动(自动寻路, 挂机, 跟随)
        /// </summary>
        private StoryBoard m_LeaderBoard = null;

        /// <summary>
        /// This is the RoleID of the sprite that auto fight is attacking. 0 means none, which makes
        /// UpdateAutoFight look for a new target on its next think.
        /// </summary>
        private int m_AutoFightTargetID = 0;
        /// <summary>
        /// This is the tick when auto fight started; UpdateAutoFight compares elapsed seconds
        /// against MaxFightSecs.
        /// </summary>
        private int m_AutoFightStartTicks = 0;
        /// <summary>
        /// For these last-run ticks, 0 means never, so the first call after a reset runs at once
        /// instead of waiting for the interval.
        /// </summary>
        private int m_LastAutoFightTicks = 0;
        private int m_LastFollowTicks = 0;
        private int m_LastAttackTicks = 0;
        /// <summary>
        /// UpdateFollowFight sets this while it is chasing the followed role, and UpdateAutoFight
        /// skips its attack while it is true during follow fighting.
        /// </summary>
        private bool m_IsFollowingTarget = false;
        /// <summary>
        /// A value of 0 or below makes GetDefaultSkillID fall back to the skill in AutoFightData.
        /// </summary>
        private int m_DefaultSkillID = -1;
        /// <summary>
        /// This is the tick of the last ResetAutoLoadMountTime. 0 means it was never set, so
        /// walking may mount at once.
        /// </summary>
        private int m_AutoLoadMountTicks = 0;

        /// <summary>
        /// This is the stop distance in grid cells for the final road segment; ContinueAutoRoad
        /// multiplies it by GridSize.
        /// </summary>
        private int m_AutoRoadDistance = 0;
        private ExtActionTypes m_AutoRoadAction = ExtActionTypes.EXTACTION_NONE;
        private int m_AutoRoadExtParam = -1;

        /// <summary>
        /// This token comes from the latest server heartbeat reply and is echoed in the next
        /// heartbeat; it is 0 until the first reply.
        /// </summary>
        private long m_ClientHeartRandToken = 0;
        private int m_LastClientHeartTicks = 0;

        /// <summary>
        /// 跟随战斗时主角正在追赶跟随的目标(此时允许走传送点)
        /// </summary>
        public bool IsFollowingTarget
        {
            get { return m_IsFollowingTarget; }
        }

        #endregion 状态

        #region 主角移动

        /// <summary>
        /// 主角能否移动: 活着, 允许移动, 不在摆摊(摆摊时通知禁止操作)
        /// </summary>
        private bool CanLeaderMove()
        {
            // Movement is refused without a leader, when map changes are disabled, while dead, or
            // while movement is locked.
            if (null == Leader || !EnableChangMap || Global.Data.roleData.LifeV <= 0 || !Global.Data.LeaderCanMove)
            {
                return false;
            }
            // A non-empty stall name means the leader is stalling; the input-disabled event lets
            // the UI react before the move is refused.
            if (!string.IsNullOrEmpty(Global.Data.roleData.StallName))
            {
                if (null != m_DisableInputEvent)
                {
                    m_DisableInputEvent(this, EventArgs.Empty);
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// 主角跑向目标点, 停在离目标 stopDistance 厘米处; 到达后调用 onArrive
        /// </summary>
        private bool MoveLeaderTo(Point target, int stopDistance, EventHandler onArrive)
        {
            Point from = Leader.Coordinate;
            double distance = MovingUtils.GetTwoPointDistance(from, target);
            // When the leader is already within range, any current move is stopped and onArrive
            // runs synchronously before returning.
            if (distance <= stopDistance)
            {
                StopLeaderBoard();
                if (null != onArrive)
                {
                    onArrive(this, EventArgs.Empty);
                }
                return true;
            }
            Point to = target;
            if (stopDistance > 0)
            {
                // This scales the vector so the run ends stopDistance short of the target. For
                // example, from (0,0) to (1000,0) with stopDistance 300, k is 0.7 and the leader
                // runs to (700,0). distance is above stopDistance here, so it is never 0.
                double k = (distance - stopDistance) / distance;
                to = new Point(from.X + (int)((target.X - from.X) * k), from.Y + (int)((target.Y - from.Y) * k));
            }
            // A sitting leader is stood up so the run animation can replace the sit.
            if (Leader.Action == GActions.Sit)
            {
                Leader.Action = GActions.Stand;
            }
            // 骑乘状态下走动时自动上马(刚下马的 AutoLoadMountTicks 内不上)
            if (!Leader.IsMountLoaded && null != Global.Data.roleData.mountsDataV2 && Global.Data.roleData.mountsDataV2.IsRiding
                && (0 == m_AutoLoadMountTicks || U3DUtils.GetTimer() - m_AutoLoadMountTicks >= AutoLoadMountTicks))
            {
                Leader.LoadMount();
            }
            StoryBoard board = MoveSprite(Leader, to, 0);
            // The board is stored before the null check, so m_LeaderBoard is null whenever no move
            // was started.
            m_LeaderBoard = board;
            if (null == board)
            {
                // 要停的点就是脚下(离目标只比 stopDistance 远一点): 已经到了
                if (null != onArrive)
                {
                    onArrive(this, EventArgs.Empty);
                }
                return true;
            }
            // The handler is attached only to a real board, and it captures this board and
            // onArrive for the comparison below.
            board.Completed += (s, e) =>
            {
                // A board that a later MoveLeaderTo replaced, or that StopLeaderBoard cleared, is
                // ignored here, so its stale onArrive and stand report never fire.
                if (m_LeaderBoard != board)
                {
                    return;
                }
                m_LeaderBoard = null;
                if (null == Leader)
                {
                    return;
                }
                // The stand action is sent with the final coordinate once the run ends normally.
                GameInstance.Game.SpriteAction(Leader.Direction, (int)GActions.Stand, Leader.Coordinate, Leader.EnemyTarget, Leader.YAngle, new Point(0, 0));
                if (null != onArrive)
                {
                    onArrive(this, EventArgs.Empty);
                }
            };
            // The run toward the adjusted point is sent only after the completion handler is set
            // up. Every path of this method returns true.
            GameInstance.Game.SpriteAction(Leader.Direction, (int)GActions.Run, Leader.Coordinate, Leader.EnemyTarget, Leader.YAngle, to);
            return true;
        }

        /// <summary>
        /// This does nothing unless a board is tracked. Clearing the field first makes the pending
        /// Completed handler see a mismatch and skip onArrive.
        /// </summary>
        private void StopLeaderBoard()
        {
            if (null == m_LeaderBoard)
            {
                return;
            }
            m_LeaderBoard = null;
            if (null != Leader)
            {
                StoryBoard.RemoveStoryBoard(Leader.RoleID);
                if (Leader.Action == GActions.Run || Leader.Action == GActions.Walk)
                {
                    Leader.Action = GActions.Stand;
                }
            }
        }

        /// <summary>
        /// 进入游戏(PLAY_GAME)时: 主角没有在移动却还是跑的动作, 就让它站住
        /// </summary>
        public void CheckMoveComplete()
        {
            // A move is still in progress if a board is tracked here or StoryBoard still holds one
            // for the leader's RoleID.
            if (null == Leader || null != m_LeaderBoard || StoryBoard.ContainStoryBoard(Leader.RoleID))
            {
                return;
            }
            if (Leader.Action == GActions.Run || Leader.Action == GActions.Walk)
            {
                Leader.Action = GActions.Stand;
            }
        }

        #endregion 主角移动

        #region 自动寻路

        /// <summary>
        /// Callers here pass 0 when a mode starts and 1 when it ends; this applies to the road,
        /// fight and follow decorations.
        /// </summary>
        private void NotifyState(StateNotifyEventHandler handler, int state)
        {
            if (null != handler)
            {
                handler(this, new StateNotifyEventArgs() { state = state });
            }
        }

        /// <summary>
        /// 自动寻路到某张地图上的某一点(跨地图时沿传送点走); 到达离目标 distance 格处执行 action
        /// </summary>
        public bool AutoFindRoad(int mapCode, Point pos, int distance = 0, ExtActionTypes action = ExtActionTypes.EXTACTION_NONE, int extParam = -1, bool cancelAutoFight = false)
        {
            // The method returns false without touching the current path when auto pathing is
            // disabled or the leader cannot move.
            if (Global.Data.DisableAutoRoad || !CanLeaderMove())
            {
                return false;
            }
            // The route may span several maps. A null or empty route makes StartAutoRoad return
            // false.
            ListView<RoadItem> roadItems = Global.FindAutoRoadItems(mapCode, pos);
            return StartAutoRoad(roadItems, distance, action, extParam, cancelAutoFight);
        }

        /// <summary>
        /// 自动寻路到某张地图(走到通往它的传送点)
        /// </summary>
        public bool AutoFindRoadToMap(int mapCode, int distance = 0, ExtActionTypes action = ExtActionTypes.EXTACTION_NONE, int extParam = -1)
        {
            if (Global.Data.DisableAutoRoad || !CanLeaderMove())
            {
                return false;
            }
            ListView<RoadItem> roadItems = Global.FindAutoRoadToMapItems(mapCode);
            return StartAutoRoad(roadItems, distance, action, extParam, false);
        }

        private bool StartAutoRoad(ListView<RoadItem> roadItems, int distance, ExtActionTypes action, int extParam, bool cancelAutoFight)
        {
            // An empty route leaves the current state unchanged.
            if (null == roadItems || roadItems.Count <= 0)
            {
                return false;
            }
            // Auto fight is stopped only when the caller asks for it, as a tap on an NPC does.
            if (cancelAutoFight && Global.IsAutoFighting())
            {
                CancelAutoFight(0, true);
            }
            // The route list is shared through Global.Data and is consumed in place by
            // ContinueAutoRoad. CancelAutoFindRoad treats a non-empty list as "path finding
            // active".
            Global.Data.AutoRoadItemsList = roadItems;
            m_AutoRoadDistance = distance;
            m_AutoRoadAction = action;
            m_AutoRoadExtParam = extParam;
            NotifyState(AutoFindRoadDecoNotify, 0);
            // This starts the segment on the current map right away.
            ContinueAutoRoad();
            return true;
        }

        /// <summary>
        /// 走当前地图上的那一段路: 传送点的一段走到传送点上, 最后一段走到离目标 distance 格处
        /// </summary>
        private void ContinueAutoRoad()
        {
            ListView<RoadItem> roadItems = Global.Data.AutoRoadItemsList;
            if (null == roadItems || roadItems.Count <= 0 || null == Leader || !EnableChangMap)
            {
                return;
            }
            int mapCode = Global.Data.roleData.MapCode;
            // Leading items for other maps are dropped in place, so after a teleport the earlier
            // maps' segments are removed and the first item on the new map is walked.
            while (roadItems.Count > 0 && roadItems[0].MapID != mapCode)
            {
                roadItems.RemoveAt(0);
            }
            // If no segment belongs to the current map, path finding ends and the end notification
            // is sent.
            if (roadItems.Count <= 0)
            {
                CancelAutoFindRoad(true);
                return;
            }
            RoadItem item = roadItems[0];
            // A segment is final when it is the only one left or has no teleport (TeleportKey
            // below 0).
            bool lastStep = roadItems.Count == 1 || item.TeleportKey < 0;
            // Grid cells become centimetres, so 2 gives 200 cm. Teleport segments use 0, so the
            // leader stops on the teleport point itself.
            int stopDistance = lastStep ? m_AutoRoadDistance * GridSize : 0;
            // Only the final segment's arrival triggers the destination action; for other segments
            // the callback does nothing.
            MoveLeaderTo(item.ToPos, stopDistance, (s, e) =>
            {
                if (lastStep)
                {
                    OnAutoRoadArrived(item.ToPos);
                }
            });
        }

        /// <summary>
        /// 自动寻路到达: 结束寻路并执行到达后的动作
        /// </summary>
        private void OnAutoRoadArrived(Point pos)
        {
            // The action and its parameter are copied first because CancelAutoFindRoad resets them
            // to NONE and -1.
            ExtActionTypes action = m_AutoRoadAction;
            int extParam = m_AutoRoadExtParam;
            CancelAutoFindRoad(true);
            switch (action)
            {
                case ExtActionTypes.EXTACTION_NPCDLG:
                case ExtActionTypes.EXTACTION_CAIJI:
                    {
                        // For NPC actions, extParam is a config ID that narrows the search; -1
                        // takes the nearest NPC of any kind.
                        GSprite npc = FindNearestSprite(pos, GSpriteTypes.NPC, extParam);
                        NPCInfoVO npcInfo = null != npc ? ConfigVO<NPCInfoVO>.Instance.GetData(npc.ExtensionID) : null;
                        if (ExtActionTypes.EXTACTION_CAIJI == action && null != npcInfo && npcInfo.IsGatherNPC)
                        {
                            // 采集NPC处采集(点它只为主线任务的目标采集)
                            GameUIFrameLogic.GetInstance().StartCaiJi(npcInfo);
                            break;
                        }
                        // A gather action with no matching NPC falls back to the nearest monster
                        // with that config ID.
                        if (null == npc && ExtActionTypes.EXTACTION_CAIJI == action)
                        {
                            npc = FindNearestSprite(pos, GSpriteTypes.Monster, extParam);
                        }
                        // In the other cases, a left click on the sprite with a dialog is
                        // simulated through the same event that taps use.
                        if (null != npc && null != LeftButtonClickOnSprite)
                        {
                            LeftButtonClickOnSprite(this, new SpriteNotifyEventArgs() { RoleID = npc.RoleID, SpriteType = npc.SpriteType, ExtensionID = npc.ExtensionID, ShowDlg = true });
                        }
                    }
                    break;
                case ExtActionTypes.EXTACTION_KILLMONSTER:
                    // Passing -1 keeps the skill already set in AutoFightData.
                    StartAutoFight(-1);
                    break;
                case ExtActionTypes.EXTACTION_XUNBAO:
                case ExtActionTypes.EXTACTION_USEGOOD:
                    // Here extParam is used as the goods data ID, and one item is used once the
                    // leader arrives.
                    if (extParam > 0)
                    {
                        GoodsData goodsData = GoodsManager.GetGoodsDataByID(extParam);
                        if (null != goodsData)
                        {
                            GameInstance.Game.SpriteUseGoods(goodsData.Id, goodsData.GoodsID, 1);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// 离 pos 最近的某类精灵; extensionID 大于0时只找这个配置ID的
        /// </summary>
        private GSprite FindNearestSprite(Point pos, GSpriteTypes spriteType, int extensionID)
        {
            // This is a linear scan over all known sprites. Because of the strict less-than, the
            // first of equally near sprites wins, and the result is null when nothing matches.
            GSprite nearest = null;
            double minDistance = double.MaxValue;
            DictionaryView<int, GSprite>.Enumerator it = ObjectsManager.GetSpriteEnumerator();
            while (it.MoveNext())
            {
                GSprite sprite = it.Current.Value;
                if (sprite.SpriteType != spriteType || (extensionID > 0 && sprite.ExtensionID != extensionID))
                {
                    continue;
                }
                double distance = MovingUtils.GetTwoPointDistance(pos, sprite.Coordinate);
                if (distance < minDistance)
                {
                    minDistance = distance;
                    nearest = sprite;
                }
            }
            return nearest;
        }

        /// <summary>
        /// 取消自动寻路; 返回之前是否在自动寻路
        /// </summary>
        public bool CancelAutoFindRoad(bool notify)
        {
            // The active flag is read before the list is cleared, so the return value and the
            // notification reflect the earlier state.
            bool finding = null != Global.Data.AutoRoadItemsList && Global.Data.AutoRoadItemsList.Count > 0;
            Global.Data.AutoRoadItemsList = null;
            m_AutoRoadAction = ExtActionTypes.EXTACTION_NONE;
            m_AutoRoadExtParam = -1;
            // The board is stopped only when path finding was active. Callers that cancel with
            // nothing in progress therefore keep a move started by fighting, following or pickup.
            if (finding)
            {
                StopLeaderBoard();
            }
            if (notify && finding)
            {
                NotifyState(AutoFindRoadDecoNotify, 1);
            }
            return finding;
        }

        /// <summary>
        /// 任务传送成功: 不用再走过去了
        /// </summary>
        public void OnTransportRespond()
        {
            CancelAutoFindRoad(true);
        }

        /// <summary>
        /// 服务器找到了怪物的位置: 走过去打
        /// </summary>
        public void ServerFindMonster(int roleID, int posX, int posY)
        {
            if (null == Leader || roleID != Leader.RoleID)
            {
                return;
            }
            // The server gives the monster position on the current map. The leader stops 2 cells
            // (200 cm) away and then starts auto fight.
            AutoFindRoad(Global.Data.roleData.MapCode, new Point(posX, posY), 2, ExtActionTypes.EXTACTION_KILLMONSTER);
        }

        #endregion 自动寻路

        #region 自动战斗

        /// <summary>
        /// 开始挂机(技能为-1时用设置里的技能); 服务器回复AUTOFIGHT确认
        /// </summary>
        public void StartAutoFight(int skillID = -1)
        {
            if (null == Leader || !EnableChangMap)
            {
                return;
            }
            // A positive skill is saved into the fight settings; -1 keeps the saved one.
            if (skillID > 0)
            {
                Global.Data.AutoFightData.SkillID = skillID;
            }
            CancelAutoFindRoad(true);
            Global.Data.AutoFightData.Fighting = true;
            // The fight point is where the leader stands now. UpdateAutoFight returns here
            // whenever it has no target.
            Global.Data.AutoFightData.FightPoint = Leader.Coordinate;
            // The start time and a cleared target make the first think look for a target and start
            // the MaxFightSecs clock.
            m_AutoFightStartTicks = U3DUtils.GetTimer();
            m_AutoFightTargetID = 0;
            AddAutoFightDeco();
            SetAutoPickUpList();
            SendAutoFight(1, Global.Data.AutoFightData.SkillID);
        }

        /// <summary>
        /// 结束挂机; notify 时通知服务器
        /// </summary>
        public void CancelAutoFight(int reason, bool notify)
        {
            // The previous state is captured so the server is told only if a fight was actually
            // running.
            bool fighting = Global.Data.AutoFightData.Fighting;
            Global.Data.AutoFightData.Fighting = false;
            // (-1,-1) marks "no fight point"; UpdateAutoFight checks X >= 0 before walking back.
            Global.Data.AutoFightData.FightPoint = new Point(-1, -1);
            m_AutoFightTargetID = 0;
            StopLeaderBoard();
            RemoveAutoFightDeco();
            if (notify && fighting)
            {
                SendAutoFight(0, reason);
            }
        }

        public void CancelAutoFight(AutoFightStopReason reason, bool notify)
        {
            CancelAutoFight((int)reason, notify);
        }

        /// <summary>
        /// 挂机指令(AUTOFIGHT): 角色ID:挂机类型(1 战斗):1 开始 / 0 结束:技能或结束原因
        /// </summary>
        private void SendAutoFight(int start, int param)
        {
            // For example, role 1001 starting with skill 5 sends "1001:1:1:5", and stopping for
            // reason 2 sends "1001:1:0:2".
            GameInstance.Game.SendData(string.Format("{0}:{1}:{2}:{3}", Global.Data.roleData.RoleID, 1, start, param), CmdAutoFight);
        }

        public void AddAutoFightDeco()
        {
            NotifyState(AutoFightDecoNotify, 0);
        }

        public void RemoveAutoFightDeco()
        {
            NotifyState(AutoFightDecoNotify, 1);
        }

        /// <summary>
        /// 挂机时自动拾取哪些物品(服务器拾取)
        /// </summary>
        public void SetAutoPickUpList()
        {
            GameInstance.Game.SpriteUpdateGetThingFlagCmd(Global.GetAutoGetThingsFlag(Global.Data.AutoFightData));
        }

        /// <summary>
        /// 没药时继续挂机, 不再回城
        /// </summary>
        public void SetNoHintNoDrugGoBack()
        {
            Global.Data.AutoFightData.AutoGoBackWhenNoLifeDrugs = false;
            Global.Data.AutoFightData.AutoGoBackWhenNoMagicDrugs = false;
        }

        /// <summary>
        /// 挂机保护(新手): 1 主角身上显示保护特效, 0 去掉
        /// </summary>
        public void ServerEnterAutoFightingProtect(int state)
        {
            if (null == Leader)
            {
                return;
            }
            // The same constant ID selects the decoration config and is passed to AttachDeco. A
            // missing config or empty ResName makes the call a no-op.
            DecorationVO deco = ConfigVO<DecorationVO>.Instance.GetData(11012);
            if (null == deco || string.IsNullOrEmpty(deco.ResName))
            {
                return;
            }
            // The child name is ResName up to its first dot, so "abc.prefab" becomes "abc";
            // removal looks the child up by that same name.
            string name = deco.ResName.Split('.')[0];
            if (state > 0)
            {
                AttachDeco(Leader, name, 11012);
            }
            else
            {
                Leader.RemoveChild(name);
            }
        }

        public int GetDefaultSkillID()
        {
            // An override set through SetDefaultSkillID wins only when it is positive.
            return m_DefaultSkillID > 0 ? m_DefaultSkillID : Global.Data.AutoFightData.SkillID;
        }

        public void SetDefaultSkillID(int skillID)
        {
            m_DefaultSkillID = skillID;
        }

        /// <summary>
        /// 挂机思考: 超时结束, 找目标, 走近, 攻击
        /// </summary>
        private void UpdateAutoFight(int ticks)
        {
            // The think is throttled to AutoThinkTicks. For example, with the last think at 10000
            // and ticks at 10300, 300 ms have passed, which is under 500, so it skips.
            if (!Global.IsAutoFighting() || Global.Data.roleData.LifeV <= 0 || (0 != m_LastAutoFightTicks && ticks - m_LastAutoFightTicks < AutoThinkTicks))
            {
                return;
            }
            m_LastAutoFightTicks = ticks;

            LocalAutoFightData fightData = Global.Data.AutoFightData;
            // Elapsed milliseconds are turned into whole seconds. With MaxFightSecs 3600, the
            // event fires once 3,600,000 ms have passed; it does not cancel the fight itself, so
            // while Fighting stays true it fires again on each later think.
            if (fightData.MaxFightSecs > 0 && (ticks - m_AutoFightStartTicks) / 1000 >= fightData.MaxFightSecs)
            {
                if (null != EndAutoFightNotifiy)
                {
                    EndAutoFightNotifiy(this, EventArgs.Empty);
                }
                return;
            }

            // 跟随战斗时离跟随的人太远, 先跟上
            if (fightData.FollowFighting && m_IsFollowingTarget)
            {
                return;
            }

            // A missing, dead or self target is replaced by searching within FightRadius cells, at
            // least 1. FightRadius 5 gives 500 cm, and 0 gives 100 cm.
            GSprite target = ObjectsManager.FindSprite(m_AutoFightTargetID);
            if (null == target || target == Leader || target.VLife <= 0)
            {
                int radius = Math.Max(fightData.FightRadius, 1) * GridSize;
                target = SeekSpriteToAutoLock(radius);
                m_AutoFightTargetID = null == target ? 0 : target.RoleID;
                if (null != target)
                {
                    Leader.LockedSpriteID = target.RoleID;
                    Global.LockedSpriteID = target.RoleID;
                }
            }
            if (null == target)
            {
                // 没有目标时回到挂机点
                Point fightPoint = fightData.FightPoint;
                // The leader walks back only when a fight point is set, no move is running, and it
                // is farther than attack range.
                if (fightPoint.X >= 0 && null == m_LeaderBoard && MovingUtils.GetTwoPointDistance(Leader.Coordinate, fightPoint) > AttackDistance)
                {
                    MoveLeaderTo(fightPoint, 0, null);
                }
                return;
            }
            // When out of range, the leader walks to 250 cm, inside the 300 cm range, so a later
            // think can attack. A move already running is left alone even if the target has since
            // moved.
            if (MovingUtils.GetTwoPointDistance(Leader.Coordinate, target.Coordinate) > AttackDistance)
            {
                if (null == m_LeaderBoard)
                {
                    MoveLeaderTo(target.Coordinate, AttackDistance - 50, null);
                }
                return;
            }
            // Once in range, movement stops before the cast. ExternalSkillAttack adds its own 1000
            // ms interval, so not every 500 ms think leads to a cast.
            StopLeaderBoard();
            int skillID = SkillManager.GetDefaultSkillID(Global.Data.roleData.Occupation, fightData.SkillID);
            ExternalSkillAttack(skillID);
        }

        /// <summary>
        /// 放技能: 打锁定的目标(没有时找最近的); force 时不受攻击间隔限制; petSkill 为宠物的技能(主角不做攻击动作)
        /// </summary>
        public void ExternalSkillAttack(int skillID, bool force = false, bool petSkill = false)
        {
            if (null == Leader || !EnableChangMap || Global.Data.roleData.LifeV <= 0)
            {
                return;
            }
            if (!string.IsNullOrEmpty(Global.Data.roleData.StallName))
            {
                if (null != m_DisableInputEvent)
                {
                    m_DisableInputEvent(this, EventArgs.Empty);
                }
                return;
            }
            int ticks = U3DUtils.GetTimer();
            // force skips the interval check, but the attack time is still recorded, so it delays
            // the next unforced attack.
            if (!force && 0 != m_LastAttackTicks && ticks - m_LastAttackTicks < AttackIntervalTicks)
            {
                return;
            }
            m_LastAttackTicks = ticks;
            // Without a skill, the occupation's base skill is used.
            if (skillID <= 0)
            {
                skillID = SkillManager.GetBaseSkillID(Global.Data.roleData.Occupation);
            }

            // A locked target is preferred; failing that, the search uses the fixed 1000 cm
            // radius, not the fight radius.
            GSprite target = ObjectsManager.FindSprite(Leader.LockedSpriteID);
            if (null == target || target == Leader || target.VLife <= 0)
            {
                target = SeekSpriteToAutoLock(AutoLockRadius);
                if (null != target)
                {
                    Leader.LockedSpriteID = target.RoleID;
                    Global.LockedSpriteID = target.RoleID;
                }
            }

            // With no target, the skill is aimed at the leader's own position and attackRoleID
            // stays -1.
            Point targetPos = Leader.Coordinate;
            int attackRoleID = -1;
            if (null != target)
            {
                targetPos = target.Coordinate;
                attackRoleID = target.RoleID;
                ChangeDirection(Leader, targetPos);
                Leader.Rotation = CalcRotation(Leader, targetPos);
                Leader.EnemyTarget = targetPos;
            }
            // A pet skill leaves the leader's movement and animation untouched.
            if (!petSkill)
            {
                StopLeaderBoard();
                Leader.CurrentMagic = skillID;
                Leader.Action = GActions.Attack;
            }

            // The request is sent even when no target was found, using the position and role ID
            // chosen above.
            SpriteMagicCodeData data = new SpriteMagicCodeData();
            data.roleID = Leader.RoleID;
            data.mapCode = Global.Data.roleData.MapCode;
            data.magicCode = skillID;
            data.targetPosX = targetPos.X;
            data.targetPosY = targetPos.Y;
            data.attackRoleID = attackRoleID;
            GameInstance.Game.SendData(DataHelper.ObjectToBytes(data), CmdMagicCode);
        }

        /// <summary>
        /// 取消锁定的目标; notify 时同时清除界面上查看的对象
        /// </summary>
        public void CancelLockObject(bool notify)
        {
            // Lock decorations are removed from the old target before every lock ID is cleared,
            // including the auto-fight target, so the next think looks for a target again.
            GSprite locked = ObjectsManager.FindSprite(Global.LockedSpriteID);
            if (null != locked)
            {
                SetLockDeco(locked, false);
                SetLockTargetDeco(locked, false);
            }
            if (null != Leader)
            {
                Leader.LockedSpriteID = 0;
            }
            Global.LockedSpriteID = 0;
            mSelectedSpriteID = 0;
            m_AutoFightTargetID = 0;
            if (notify && null != LeftButtonClickOnSprite)
            {
                // RoleID -1 tells listeners that nothing is selected.
                LeftButtonClickOnSprite(this, new SpriteNotifyEventArgs() { RoleID = -1 });
            }
        }

        #endregion 自动战斗

        #region 跟随

        /// <summary>
        /// 跟随队友(FollowAutoFight 时跟随并挂机)
        /// </summary>
        public void StartAutoFollowFight(int roleID)
        {
            if (null == Leader || roleID == Leader.RoleID)
            {
                return;
            }
            CancelAutoFindRoad(true);
            Global.Data.AutoFightData.FollowFighting = true;
            Global.Data.AutoFightData.FollowRoleID = roleID;
            // Resetting the throttle makes the next UpdateFollowFight run at once.
            m_LastFollowTicks = 0;
            NotifyState(AutoFollowDecoNotify, 0);
            // With follow-and-fight enabled, auto fight starts too unless it is already running.
            if (Global.Data.AutoFightData.FollowAutoFight && !Global.IsAutoFighting())
            {
                StartAutoFight(-1);
            }
        }

        public void StopAutoFollowFight()
        {
            bool following = Global.Data.AutoFightData.FollowFighting;
            Global.Data.AutoFightData.FollowFighting = false;
            Global.Data.AutoFightData.FollowRoleID = -1;
            // Clearing the chase flag lets UpdateAutoFight attack again.
            m_IsFollowingTarget = false;
            StopLeaderBoard();
            if (following)
            {
                NotifyState(AutoFollowDecoNotify, 1);
            }
        }

        /// <summary>
        /// 跟随: 离跟随的人太远就追上去; 看不见时等他回来(或走传送点跟过去)
        /// </summary>
        private void UpdateFollowFight(int ticks)
        {
            LocalAutoFightData fightData = Global.Data.AutoFightData;
            if (!fightData.FollowFighting || Global.Data.roleData.LifeV <= 0 || (0 != m_LastFollowTicks && ticks - m_LastFollowTicks < AutoThinkTicks))
            {
                return;
            }
            m_LastFollowTicks = ticks;
            GSprite target = ObjectsManager.FindSprite(fightData.FollowRoleID);
            // A followed role that is not in the sprite list counts as "not chasing", so auto
            // fight keeps attacking locally.
            if (null == target)
            {
                m_IsFollowingTarget = false;
                return;
            }
            // Chasing starts above 300 cm and stops the leader at 150 cm. Each think while far
            // issues a new MoveLeaderTo, which replaces the earlier board as the target moves.
            if (MovingUtils.GetTwoPointDistance(Leader.Coordinate, target.Coordinate) > FollowDistance)
            {
                m_IsFollowingTarget = true;
                MoveLeaderTo(target.Coordinate, FollowDistance / 2, null);
            }
            else
            {
                m_IsFollowingTarget = false;
            }
        }

        #endregion 跟随

        #region 复活

        /// <summary>
        /// 回城复活(服务器决定复活点)
        /// </summary>
        public void RelifeOnOriginalPoint()
        {
            // Sending -1 for every field leaves the revive point to the server.
            SendRealive(-1, -1, -1);
        }

        /// <summary>
        /// 原地复活
        /// </summary>
        public void RelifeOnLeaderPoint()
        {
            if (null == Leader)
            {
                // Without a leader sprite, the position and direction stored in role data are
                // used.
                SendRealive(Global.Data.roleData.PosX, Global.Data.roleData.PosY, Global.Data.roleData.RoleDirection);
                return;
            }
            SendRealive(Leader.Coordinate.X, Leader.Coordinate.Y, Leader.Direction);
        }

        /// <summary>
        /// 复活指令(REALIVE): 角色ID:X:Y:方向, 服务器回复同样的格式
        /// </summary>
        private void SendRealive(int x, int y, int direction)
        {
            GameInstance.Game.SendData(string.Format("{0}:{1}:{2}:{3}", Global.Data.roleData.RoleID, x, y, direction), CmdRealive);
        }

        #endregion 复活

        #region NPC对话

        /// <summary>
        /// 和主角前方 angle 度、radius 厘米内最近的NPC对话
        /// </summary>
        public void AutoTalk(bool showDlg, int radius, int angle)
        {
            if (null == Leader || !EnableChangMap)
            {
                return;
            }
            double angleMin, angleMax;
            // The direction and the angle width give the bounds of a sector in front of the
            // leader.
            MovingUtils.GetAngleRangeByDirection(Leader.Direction, angle, out angleMin, out angleMax);
            GSprite nearest = null;
            double minDistance = double.MaxValue;
            DictionaryView<int, GSprite>.Enumerator it = ObjectsManager.GetSpriteEnumerator();
            while (it.MoveNext())
            {
                GSprite sprite = it.Current.Value;
                // Only NPCs inside that sector and within radius count; the nearest one is chosen,
                // and the first wins a tie.
                if (sprite.SpriteType != GSpriteTypes.NPC || !MovingUtils.InCircleByAngle(sprite.Coordinate, Leader.Coordinate, radius, angleMin, angleMax))
                {
                    continue;
                }
                double distance = MovingUtils.GetTwoPointDistance(sprite.Coordinate, Leader.Coordinate);
                if (distance < minDistance)
                {
                    minDistance = distance;
                    nearest = sprite;
                }
            }
            if (null != nearest && null != LeftButtonClickOnSprite)
            {
                LeftButtonClickOnSprite(this, new SpriteNotifyEventArgs() { RoleID = nearest.RoleID, SpriteType = GSpriteTypes.NPC, ExtensionID = nearest.ExtensionID, ShowDlg = showDlg });
            }
        }

        /// <summary>
        /// 不走过去直接和NPC对话(新手流程, 种子NPC); npcType 为对话的种类, 服务器按NPC区分
        /// </summary>
        public void ExternalCallNpcDialog(int npcID, int npcType)
        {
            // IDs below NPCRoleIDBase are treated as config IDs and shifted into the NPC role ID
            // range; larger IDs are used as role IDs.
            int npcRoleID = npcID < NPCRoleIDBase ? NPCRoleIDBase + npcID : npcID;
            GSprite sprite = ObjectsManager.FindSprite(npcRoleID);
            // The config ID comes from the sprite when it is loaded; otherwise it is derived back
            // by subtracting the base.
            int extensionID = null != sprite ? sprite.ExtensionID : npcRoleID - NPCRoleIDBase;
            if (null != LeftButtonClickOnSprite)
            {
                LeftButtonClickOnSprite(this, new SpriteNotifyEventArgs() { RoleID = npcRoleID, SpriteType = GSpriteTypes.NPC, ExtensionID = extensionID, ShowDlg = true });
            }
        }

        #endregion NPC对话

        #region 点选

        /// <summary>
        /// 手指按下屏幕时: 点中NPC就走过去和它对话, 点中别的精灵就锁定它, 点中物品包由 CheckSelectedGoodsPack 走过去打开;
        /// 什么都没点中时走到点中的地面
        /// </summary>
        private void CheckTap()
        {
            // This reacts only to a single finger on the frame it touches down.
            if (Input.touchCount != 1 || Input.GetTouch(0).phase != TouchPhase.Began)
            {
                return;
            }
            Vector3 position = Input.GetTouch(0).position;
            if (HitIObject(position))
            {
                GSprite sprite = SelectedSprite;
                if (null != sprite && sprite.SpriteType == GSpriteTypes.NPC)
                {
                    // Tapping an NPC walks the leader to 2 cells from it, opens its dialog, and
                    // cancels auto fight.
                    AutoFindRoad(Global.Data.roleData.MapCode, sprite.Coordinate, 2, ExtActionTypes.EXTACTION_NPCDLG, sprite.ExtensionID, true);
                }
                else if (null != sprite)
                {
                    // The lock decorations move from the previous locked sprite to the tapped one.
                    GSprite locked = ObjectsManager.FindSprite(Global.LockedSpriteID);
                    SetLockDeco(locked, false);
                    SetLockTargetDeco(locked, false);
                    Leader.LockedSpriteID = sprite.RoleID;
                    Global.LockedSpriteID = sprite.RoleID;
                    SetLockDeco(sprite, true);
                    SetLockTargetDeco(sprite, true);
                    if (null != LeftButtonClickOnSprite)
                    {
                        LeftButtonClickOnSprite(this, new SpriteNotifyEventArgs() { RoleID = sprite.RoleID, SpriteType = sprite.SpriteType, ExtensionID = sprite.ExtensionID });
                    }
                }
                return;
            }
            Camera camera = Global.MainCamera;
            RaycastHit hit;
            // The ray runs up to 1000 units and skips the Sprites layer, so only ground is hit.
            // Hit x and z are multiplied by 100 to get map centimetres; for example, x 12.34 gives
            // 1234.
            if (null != camera && CanLeaderMove() && Physics.Raycast(camera.ScreenPointToRay(position), out hit, 1000f, ~(1 << LayerMask.NameToLayer("Sprites"))))
            {
                // A ground tap cancels auto path finding but not auto fight.
                CancelAutoFindRoad(true);
                MoveLeaderTo(GetMapCursorPoint(new Point((int)(hit.point.x * 100), (int)(hit.point.z * 100))), 0, null);
            }
        }

        #endregion 点选

        #region 物品包

        /// <summary>
        /// 主角走到点中的物品包旁边时打开它
        /// </summary>
        private void CheckSelectedGoodsPack()
        {
            GGoodsPack pack = SelectedGoodsPack;
            // A non-null ToOpenGoodsPack means a pack is already waiting to be opened, so a new
            // one is not started.
            if (null == pack || null != ToOpenGoodsPack)
            {
                return;
            }
            // Beyond 150 cm, the leader walks to 75 cm from the pack, but only when no move is
            // running and it is alive; otherwise it waits.
            if (MovingUtils.GetTwoPointDistance(Leader.Coordinate, pack.Coordinate) > PickUpDistance)
            {
                if (null == m_LeaderBoard && Global.Data.roleData.LifeV > 0)
                {
                    MoveLeaderTo(pack.Coordinate, PickUpDistance / 2, null);
                }
                return;
            }
            // The selection is cleared and the pending pack recorded before notifying, so later
            // calls do not open the same pack twice.
            SelectedGoodsPack = null;
            ToOpenGoodsPack = pack;
            if (null != GoodsPackNotify)
            {
                GoodsPackNotify(this, new GoodsPackNotifyEventArgs() { AutoID = pack.PackID });
            }
        }

        #endregion 物品包

        #region 坐骑和心跳

        /// <summary>
        /// 重新计时自动上马(下马时); loadNow 时骑乘状态下马上上马
        /// </summary>
        public void ResetAutoLoadMountTime(bool loadNow)
        {
            // The mount delay restarts from now, so MoveLeaderTo will not mount for
            // AutoLoadMountTicks unless loadNow mounts at once.
            m_AutoLoadMountTicks = U3DUtils.GetTimer();
            if (loadNow && null != Leader && !Leader.IsMountLoaded && null != Global.Data.roleData.mountsDataV2 && Global.Data.roleData.mountsDataV2.IsRiding)
            {
                Leader.LoadMount();
            }
        }

        /// <summary>
        /// 服务器回复心跳: 记下下次心跳要带的令牌
        /// </summary>
        public void ServerClientHeart(int roleID, long randToken, int ticks)
        {
            // Replies for any role other than the current one are ignored.
            if (null == Global.Data.roleData || roleID != Global.Data.roleData.RoleID)
            {
                return;
            }
            m_ClientHeartRandToken = randToken;
        }

        /// <summary>
        /// 游戏中每隔一段时间发心跳(CLIENTHEART): 角色ID:令牌:客户端时间
        /// </summary>
        private void UpdateClientHeart(int ticks)
        {
            // Heartbeats go out only while in game and at most every 30000 ms; the first call
            // sends at once.
            if (!Global.Data.PlayGame || (0 != m_LastClientHeartTicks && ticks - m_LastClientHeartTicks < ClientHeartTicks))
            {
                return;
            }
            m_LastClientHeartTicks = ticks;
            // For example, role 1001 before any reply at tick 123456 sends "1001:0:123456".
            GameInstance.Game.SendData(string.Format("{0}:{1}:{2}", Global.Data.roleData.RoleID, m_ClientHeartRandToken, ticks), CmdClientHeart);
        }

        #endregion 坐骑和心跳
    }
}
