/*
 * Runs one map's scene on the client. LoadScene builds the map data, safe region, leader sprite,
 * teleports and camera root, then sets EnableChangMap so that Update starts working each frame.
 * Update keeps the shared role data in step with the leader sprite and raises safe-region changes
 * only when they flip. It also creates queued roles and monsters a few at a time, fires teleports,
 * and refreshes other-role visibility about once per second. Server messages feed that queue
 * through AddRoleToLoadingList and AddMonsterToLoadingList. ClearScene resets all this state,
 * including the Global role and monster collections, and it empties the teleport list that
 * LoadScene only appends to.
 */
using System;
using System.Collections.Generic;
using AldaRix.GameEngine.Decoration;
using AldaRix.GameEngine.GameCore;
using AldaRix.GameEngine.GoodsPack;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Teleport;
using Server.Data;
using UnityEngine;
using Point = AldaRix.Drawing.Point;

namespace AldaRix.GameEngine.Scene
{
    /// <summary>
    /// 游戏场景: 当前地图, 主角和地图上的精灵、物品包、传送点、装饰.
    /// PlayZone 创建它并挂上通知(点击精灵, 死亡, 切换地图 …), 每帧调用 Update
    /// </summary>
    public partial class GScene
    {
        #region 常量

        /// <summary>
        /// 地图没有大小配置时的宽高(厘米)
        /// </summary>
        private const int DefaultMapSize = 60000;

        /// <summary>
        /// 每帧最多加载的精灵个数
        /// </summary>
        private const int MaxLoadPerFrame = 5;

        /// <summary>
        /// 踩到传送点的半径(厘米)
        /// </summary>
        private const int TeleportRadius = 150;

        /// <summary>
        /// 刷新其他角色显示的间隔(毫秒)
        /// </summary>
        private const int UpdateVisibleTicks = 1000;

        #endregion 常量

        #region 通知

        /// <summary>
        /// Raised by CheckTeleports with the teleport key and the target map ID; the three
        /// remaining arguments are passed as -1.
        /// </summary>
        public MapConversionEventHandler MapConversion = null;
        public SpriteNotifyEventHandler LeftButtonClickOnSprite = null;
        public SpriteNotifyEventHandler SpriteDeadNotify = null;
        public SpriteNotifyEventHandler KillSpriteNotify = null;
        public SpriteNotifyEventHandler SpriteStallNotify = null;
        public GoodsPackNotifyEventHandler GoodsPackNotify = null;
        public EventHandler EndAutoFightNotifiy = null;
        public EventHandler AutoFightingNoDrugNotfiy = null;
        public SafeRegionNotfiyEventHandler SafeRegionNotfiy = null;

        /// <summary>
        /// 自动寻路、挂机、跟随标志: state 0 显示, 1 隐藏
        /// </summary>
        public StateNotifyEventHandler AutoFindRoadDecoNotify = null;
        public StateNotifyEventHandler AutoFightDecoNotify = null;
        public StateNotifyEventHandler AutoFollowDecoNotify = null;

        /// <summary>
        /// 摆摊时操作被禁止
        /// </summary>
        public DisableInputEvent m_DisableInputEvent = null;

        #endregion 通知

        #region 场景状态

        /// <summary>
        /// 主角
        /// </summary>
        public LeaderSprite Leader = null;

        /// <summary>
        /// 地图加载完成后为true, 清除场景时为false; 为false时服务器的场景指令都不处理
        /// </summary>
        public bool EnableChangMap = false;

        /// <summary>
        /// 最近一个攻击主角的怪物
        /// </summary>
        public int AttackingMeMonsterID = -1;

        /// <summary>
        /// 主角点开的物品包, 服务器回复CLICKONGOODSPACK后清除
        /// </summary>
        public GGoodsPack ToOpenGoodsPack = null;

        /// <summary>
        /// 不属于自己的BOSS掉落提示的间隔(秒)
        /// </summary>
        public float PickUpDeltaTime = 3f;

        /// <summary>
        /// 上一次不属于自己的BOSS掉落提示的时间(秒), 0 表示没有提示过
        /// </summary>
        private float toastStartTime = 0;

        /// <summary>
        /// These selection fields are reset by ClearScene, so no selection carries over from one
        /// map to the next.
        /// </summary>
        private int mSelectedSpriteID = 0;
        private GSprite LastSelectedSprite = null;
        private GGoodsPack SelectedGoodsPack = null;
        private int SelectedSpriteTicks = 0;

        /// <summary>
        /// ClearScene does not reset these flags. A hidden leader is hidden again right after
        /// LoadScene, and new sprites check visibility as they are created.
        /// </summary>
        private bool mIsLeaderVisible = true;
        private bool mIsOtherRoleVisible = true;
        private bool mIsMonsterVisible = true;

        /// <summary>
        /// 显示中的其他角色个数
        /// </summary>
        private int VisibleOtherRoleCount = 0;

        private List<GSprite> CentShowList = new List<GSprite>();
        private List<GSprite> OutShowList = new List<GSprite>();
        private List<GSprite> AllOtherList = new List<GSprite>();

        /// <summary>
        /// A value of 0 means the refresh has never run, so the first working Update refreshes at
        /// once. After that, with the last refresh at 4200 ms, a frame at 5000 ms skips it (800
        /// &lt; 1000) and a frame at 5200 ms runs it.
        /// </summary>
        private int m_LastUpdateVisibleTicks = 0;

        /// <summary>
        /// 地图上的传送点
        /// </summary>
        private List<GTeleport> m_Teleports = new List<GTeleport>();

        /// <summary>
        /// 主角正站在上面的传送点(离开后才能再次触发)
        /// </summary>
        private int m_StandingTeleportKey = -1;

        /// <summary>
        /// 攻击过主角的角色(反击和头像用)
        /// </summary>
        private List<int> m_LeaderRivals = new List<int>();

        /// <summary>
        /// A queue entry holds either Data (a role) or MData (a monster), never both.
        /// ProcessLoadingList branches on which one is set. NewLifeDeco is only set for roles.
        /// </summary>
        private class LoadingRoleItem
        {
            public RoleData Data;
            public MonsterData MData;
            public int X;
            public int Y;
            public int Direction;
            public bool NewLifeDeco;
        }

        /// <summary>
        /// 等待加载的角色和怪物(每帧加载几个)
        /// </summary>
        private List<LoadingRoleItem> m_LoadingList = new List<LoadingRoleItem>();

        /// <summary>
        /// 当前地图数据(和 Global.CurrentMapData 是同一份)
        /// </summary>
        public GMapData CurrentMapData
        {
            // This returns whatever LoadScene last stored in Global, so it gives the previous
            // map's data until the next LoadScene.
            get { return Global.CurrentMapData; }
        }

        /// <summary>
        /// Returns null between ClearScene and the next LoadScene.
        /// </summary>
        public LeaderSprite GetLeader()
        {
            return Leader;
        }

        #endregion 场景状态

        #region 加载和清除

        /// <summary>
        /// 加载地图: 地图数据, 主角, 传送点, 跟随主角的摄像机; 然后继续未走完的自动寻路
        /// </summary>
        public void LoadScene(int mapCode, int leaderX, int leaderY, double direction, bool newLifeDeco = false)
        {
            // A fresh map is created with the default 60000 cm for both width and height.
            Global.CurrentMapData = new GMapData(mapCode, DefaultMapSize, DefaultMapSize);
            // 地图配置的安全区 (换线等只能在安全区做)
            int safeGrids;
            // The configured centre is in centimetres and is converted to grid cells before it is
            // registered. A grid count of 0 or less registers no partial safe region.
            Point safeCenter = ConfigMap.GetSafeRegion(mapCode, out safeGrids);
            if (safeGrids > 0)
            {
                Global.SetPartialSafeRegion(Global.CurrentMapData.CentiMeter2Grid(safeCenter), safeGrids);
            }
            // The position goes into the shared role data first, because the LeaderSprite is built
            // from that object.
            RoleData roleData = Global.Data.roleData;
            roleData.MapCode = mapCode;
            roleData.PosX = leaderX;
            roleData.PosY = leaderY;
            roleData.RoleDirection = (int)direction;

            Leader = new LeaderSprite(roleData);
            Leader.Coordinate = new Point(leaderX, leaderY);
            Leader.Direction = (int)direction;
            Leader.LoadRoleBody();
            // The mount is loaded only when the role data says the role is riding; otherwise only
            // the body is loaded.
            if (null != roleData.mountsDataV2 && roleData.mountsDataV2.IsRiding)
            {
                Leader.LoadMount();
            }
            ObjectsManager.Add(Leader);
            // The flag is set here so that Update's comparison fires only on a real change. The
            // initial state is announced once, further down.
            Leader.IsInSafeRegion = InSafeRegion(Leader);
            if (!mIsLeaderVisible)
            {
                Leader.HideObject();
            }
            if (newLifeDeco)
            {
                // 出生(复活)时主角站着出现
                Leader.Action = GActions.Stand;
            }

            // Teleports are added both to ObjectsManager and to m_Teleports, which CheckTeleports
            // and ClearScene walk.
            LoadTeleports(mapCode);
            // 地图场景的根(界面按名字"scene"找它): 上面的PlayerCamera让摄像机跟着主角
            if (null == GameObject.Find("scene"))
            {
                new GameObject("scene").AddComponent<PlayerCamera>();
            }

            // From here Update stops returning early. WaitingForMapChange is cleared so that
            // CheckTeleports can request the next map change.
            EnableChangMap = true;
            Global.Data.WaitingForMapChange = false;
            if (null != SafeRegionNotfiy)
            {
                SafeRegionNotfiy(this, Leader.IsInSafeRegion);
            }

            // 跨地图的自动寻路: 丢掉已走过地图的路段, 接着走这张地图上的
            ContinueAutoRoad();
        }

        /// <summary>
        /// 地图的传送点(MapSettings/地图编号/teleports.xml)
        /// </summary>
        private void LoadTeleports(int mapCode)
        {
            MapTeleports mapTeleports = null;
            if (null == Global.Data.MapTeleportsDict || !Global.Data.MapTeleportsDict.TryGetValue(mapCode, out mapTeleports))
            {
                return;
            }
            for (int i = 0; i < mapTeleports.TeleportsList.Count; i++)
            {
                MapTeleportItem item = mapTeleports.TeleportsList[i];
                GTeleport teleport = new GTeleport(item.TeleportKey, item.ToMapID, item.TeleportPos, true);
                ObjectsManager.Add(teleport);
                m_Teleports.Add(teleport);
            }
        }

        /// <summary>
        /// 清除场景: 所有精灵、物品包、装饰和传送点, 等待加载的精灵和选中状态
        /// </summary>
        public void ClearScene()
        {
            // Disabling first makes Update return early while the scene is being torn down.
            EnableChangMap = false;
            StoryBoard.ClearStoryBoards();
            m_LoadingList.Clear();
            // Teleport 3D objects are destroyed here explicitly, in addition to the
            // ObjectsManager.Clear that follows.
            for (int i = 0; i < m_Teleports.Count; i++)
            {
                if (null != m_Teleports[i].The3DGameObject)
                {
                    UnityEngine.Object.Destroy(m_Teleports[i].The3DGameObject);
                }
            }
            m_Teleports.Clear();
            // Resetting to -1 stops a teleport key from the old map from suppressing the first
            // trigger on the new one.
            m_StandingTeleportKey = -1;
            ObjectsManager.Clear();
            Leader = null;

            mSelectedSpriteID = 0;
            LastSelectedSprite = null;
            SelectedGoodsPack = null;
            ToOpenGoodsPack = null;
            Global.LockedSpriteID = 0;
            Global.ViewSpriteID = 0;
            AttackingMeMonsterID = -1;
            VisibleOtherRoleCount = 0;
            m_LeaderRivals.Clear();
            // The auto-fight target and m_LeaderBoard are cleared too, as InstantStand and
            // InstantSite do when they stop the leader.
            m_AutoFightTargetID = 0;
            m_LeaderBoard = null;

            // The global collections are emptied so that the next map's server data fills them
            // from scratch.
            Global.Data.OtherRoles.Clear();
            Global.Data.SystemMonsters.Clear();
            Global.Data.BiaoChes.Clear();
            Global.Data.JunQis.Clear();
            Global.Data.FakeRoles.Clear();
            Global.Data.StatueRoles.Clear();
        }

        /// <summary>
        /// 每帧: 加载精灵, 主角位置, 安全区, 点选, 传送点, 自动战斗和跟随, 心跳
        /// </summary>
        public void Update()
        {
            if (!EnableChangMap || null == Leader)
            {
                return;
            }

            // Queued sprites are created before the tap, teleport and visibility checks, so those
            // checks see them in the same frame.
            ProcessLoadingList();

            // The leader sprite is the source of truth while playing, and each frame copies its
            // position and facing back into the shared role data.
            RoleData roleData = Global.Data.roleData;
            roleData.PosX = Leader.Coordinate.X;
            roleData.PosY = Leader.Coordinate.Y;
            roleData.RoleDirection = Leader.Direction;

            // SafeRegionNotfiy is raised only on a transition. Staying inside or outside the safe
            // region sends nothing.
            bool inSafeRegion = InSafeRegion(Leader);
            if (inSafeRegion != Leader.IsInSafeRegion)
            {
                Leader.IsInSafeRegion = inSafeRegion;
                if (null != SafeRegionNotfiy)
                {
                    SafeRegionNotfiy(this, inSafeRegion);
                }
            }

            CheckTap();
            CheckTeleports();
            CheckSelectedGoodsPack();

            // The same tick value drives the visibility refresh and is passed to the auto-fight,
            // follow and heartbeat updates.
            int ticks = U3DUtils.GetTimer();
            if (0 == m_LastUpdateVisibleTicks || ticks - m_LastUpdateVisibleTicks >= UpdateVisibleTicks)
            {
                m_LastUpdateVisibleTicks = ticks;
                UpdateOtherRoleVisible();
            }

            UpdateAutoFight(ticks);
            UpdateFollowFight(ticks);
            UpdateClientHeart(ticks);
        }

        /// <summary>
        /// 主角走进传送点时请求切换地图(走出后才会再次触发)
        /// </summary>
        private void CheckTeleports()
        {
            GTeleport standing = null;
            // The first visible teleport that the distance helper reports within 150 cm is taken.
            // A distance of 149 counts and 151 does not.
            for (int i = 0; i < m_Teleports.Count; i++)
            {
                if (m_Teleports[i].Visible && MovingUtils.GetTwoPointDistance(Leader.Coordinate, m_Teleports[i].Coordinate) <= TeleportRadius)
                {
                    standing = m_Teleports[i];
                    break;
                }
            }
            // Standing outside every radius resets the key, so stepping back onto the same
            // teleport triggers it again.
            if (null == standing)
            {
                m_StandingTeleportKey = -1;
                return;
            }
            // Staying on the same teleport across frames does not repeat the request.
            if (standing.TeleportKey == m_StandingTeleportKey)
            {
                return;
            }
            // The key is recorded before the checks below. If the leader is dead, already waiting,
            // or not allowed through, the teleport stays silent until the leader steps off and
            // back on.
            m_StandingTeleportKey = standing.TeleportKey;
            if (Global.Data.roleData.LifeV <= 0 || Global.Data.WaitingForMapChange || !Global.CanBeTransport(Global.Data.roleData.MapCode, standing.TeleportKey))
            {
                return;
            }
            if (null != MapConversion)
            {
                MapConversion(standing.TeleportKey, standing.ToMapID, -1, -1, -1);
            }
        }

        #endregion 加载和清除

        #region 加载精灵

        /// <summary>
        /// 其他角色进入视野: 放进加载列表, Update 里创建精灵. newLifeDeco 为true时替换已有的精灵(复活)
        /// </summary>
        public void AddRoleToLoadingList(RoleData roleData, int x, int y, int direction, bool newLifeDeco)
        {
            if (null == roleData)
            {
                return;
            }
            // A role already waiting in the queue is dropped and re-added at the end, so only the
            // latest position is used. If role 42 is queued at (10,10) and then at (20,20), only
            // (20,20) is loaded.
            RemoveRoleInLoadingList(roleData.RoleID);
            m_LoadingList.Add(new LoadingRoleItem() { Data = roleData, X = x, Y = y, Direction = direction, NewLifeDeco = newLifeDeco });
        }

        /// <summary>
        /// 怪物进入视野: 放进加载列表
        /// </summary>
        public void AddMonsterToLoadingList(MonsterData monsterData, int x, int y, int direction)
        {
            if (null == monsterData)
            {
                return;
            }
            // Monsters are deduplicated by RoleID in the same way, but only against other monster
            // entries.
            RemoveMonsterInLoadingList(monsterData.RoleID);
            m_LoadingList.Add(new LoadingRoleItem() { MData = monsterData, X = x, Y = y, Direction = direction });
        }

        private void RemoveMonsterInLoadingList(int roleID)
        {
            // The loop walks backwards so that RemoveAt does not shift entries that have not been
            // checked yet.
            for (int i = m_LoadingList.Count - 1; i >= 0; i--)
            {
                if (null != m_LoadingList[i].MData && m_LoadingList[i].MData.RoleID == roleID)
                {
                    m_LoadingList.RemoveAt(i);
                }
            }
        }

        private void RemoveRoleInLoadingList(int roleID)
        {
            for (int i = m_LoadingList.Count - 1; i >= 0; i--)
            {
                if (null != m_LoadingList[i].Data && m_LoadingList[i].Data.RoleID == roleID)
                {
                    m_LoadingList.RemoveAt(i);
                }
            }
        }

        private void ProcessLoadingList()
        {
            // The count is fixed before the loop and entries are taken from the front, in arrival
            // order. With 12 queued, frames load 5, 5 and then 2.
            int count = Math.Min(MaxLoadPerFrame, m_LoadingList.Count);
            for (int i = 0; i < count; i++)
            {
                LoadingRoleItem item = m_LoadingList[0];
                m_LoadingList.RemoveAt(0);
                if (null != item.Data)
                {
                    GSprite old = ObjectsManager.FindSprite(item.Data.RoleID);
                    // When a sprite for this role already exists and this is not a rebirth, the
                    // sprite is only moved and turned, not rebuilt.
                    if (null != old && !item.NewLifeDeco)
                    {
                        old.Coordinate = new Point(item.X, item.Y);
                        old.Direction = item.Direction;
                        continue;
                    }
                    // On a rebirth the old sprite's storyboard is dropped and the sprite is
                    // removed before a new one is created.
                    if (null != old)
                    {
                        StoryBoard.RemoveStoryBoard(old.RoleID);
                        RemoveSprite(old);
                    }
                    CreateOtherRoleSprite(item.Data, item.X, item.Y, item.Direction);
                }
                else if (null != item.MData)
                {
                    // Monsters are always rebuilt; CreateMonsterSprite removes any existing sprite
                    // with the same ID first.
                    CreateMonsterSprite(item.MData, item.X, item.Y, item.Direction);
                }
            }
        }

        /// <summary>
        /// 创建其他角色的精灵
        /// </summary>
        private void CreateOtherRoleSprite(RoleData roleData, int x, int y, int direction)
        {
            OtherRoleSprite sprite = new OtherRoleSprite(roleData);
            sprite.Coordinate = new Point(x, y);
            sprite.Direction = direction;
            sprite.LoadRoleBody();
            if (null != roleData.mountsDataV2 && roleData.mountsDataV2.IsRiding)
            {
                sprite.LoadMount();
            }
            ObjectsManager.Add(sprite);
            // The name colour is set after ObjectsManager.Add, once the sprite is registered in
            // the scene.
            UpdateNameColor(sprite, roleData);
            sprite.UpdateLifeBarStyle(true);
            // A role that arrives with no life is shown in its death pose right away.
            if (roleData.LifeV <= 0)
            {
                sprite.Action = GActions.Death;
            }
            // VisibleOtherRoleCount counts only sprites created shown. RemoveOtherRoleSprite
            // decrements it only for visible sprites, which keeps the two in step.
            if (!IsOtherRoleVisible)
            {
                sprite.HideObject();
            }
            else
            {
                VisibleOtherRoleCount++;
            }
        }

        private void CreateMonsterSprite(MonsterData monsterData, int x, int y, int direction)
        {
            GSprite old = ObjectsManager.FindSprite(monsterData.RoleID);
            if (null != old)
            {
                StoryBoard.RemoveStoryBoard(old.RoleID);
                RemoveSprite(old);
            }
            MonsterSprite sprite = new MonsterSprite(monsterData);
            sprite.Coordinate = new Point(x, y);
            sprite.Direction = direction;
            ObjectsManager.Add(sprite);
            if (!IsMonsterVisible)
            {
                sprite.HideObject();
            }
        }

        /// <summary>
        /// 从场景中去掉其他角色的精灵
        /// </summary>
        public void RemoveOtherRoleSprite(OtherRoleSprite sprite)
        {
            if (null == sprite)
            {
                return;
            }
            // The check against 0 stops the count from going below zero.
            if (sprite.Visible && VisibleOtherRoleCount > 0)
            {
                VisibleOtherRoleCount--;
            }
            StoryBoard.RemoveStoryBoard(sprite.RoleID);
            SpriteBodyManager.RemoveObject(sprite);
        }

        /// <summary>
        /// Other roles go through RemoveOtherRoleSprite so that the visible count and storyboard
        /// are handled. Every other sprite is passed to SpriteBodyManager with the extra true
        /// argument.
        /// </summary>
        private void RemoveSprite(GSprite sprite)
        {
            OtherRoleSprite osprite = sprite as OtherRoleSprite;
            if (null != osprite)
            {
                RemoveOtherRoleSprite(osprite);
            }
            else
            {
                SpriteBodyManager.RemoveObject(sprite, true);
            }
        }

        /// <summary>
        /// 精灵离开时: 死了的精灵播放倒地(尸体由 SpriteBodyManager 保留一会)
        /// </summary>
        private void AddSpriteDeadDeco(GSprite sprite)
        {
            // The death action is set only once. Calling this again on a sprite already in Death
            // does not restart the animation.
            if (null != sprite && sprite.VLife <= 0 && sprite.Action != GActions.Death)
            {
                sprite.Action = GActions.Death;
            }
        }

        #endregion 加载精灵

        #region 主角

        /// <summary>
        /// 精灵转向目标点
        /// </summary>
        private void ChangeDirection(GSprite sprite, Point target)
        {
            // When the target is the sprite's own position there is no direction to compute, so
            // the current facing is kept.
            if (null == sprite || target == sprite.Coordinate)
            {
                return;
            }
            sprite.Direction = MovingUtils.GetDirectionByAspect(sprite.Coordinate.X, sprite.Coordinate.Y, target.X, target.Y);
        }

        /// <summary>
        /// 精灵朝向目标点的旋转(地图的Y是世界的Z)
        /// </summary>
        private Quaternion CalcRotation(GSprite sprite, Point target)
        {
            // With no offset, the current rotation is returned; identity is returned when there is
            // no sprite.
            if (null == sprite || target == sprite.Coordinate)
            {
                return null == sprite ? Quaternion.identity : sprite.Rotation;
            }
            float dx = target.X - sprite.Coordinate.X;
            float dy = target.Y - sprite.Coordinate.Y;
            // Atan2(dx, dy) measures from map +Y (world Z) toward +X. A target at dx=100, dy=0
            // gives 90 degrees, and one at dx=0, dy=100 gives 0.
            float angle = Mathf.Atan2(dx, dy) * Mathf.Rad2Deg;
            return Quaternion.Euler(0f, angle, 0f);
        }

        /// <summary>
        /// 击飞: 精灵落到服务器给的格子中央
        /// </summary>
        private void HitFlySprite(GSprite sprite, Point grid)
        {
            if (null == sprite || null == CurrentMapData)
            {
                return;
            }
            // The sprite's storyboard is dropped before it is placed at the landing cell.
            StoryBoard.RemoveStoryBoard(sprite.RoleID);
            // Grid cell to centimetres is cell times size plus half a cell. With GridSizeX 100 and
            // grid.X 7, the result is X = 750.
            sprite.Coordinate = new Point(grid.X * CurrentMapData.GridSizeX + CurrentMapData.GridSizeX / 2, grid.Y * CurrentMapData.GridSizeY + CurrentMapData.GridSizeY / 2);
        }

        /// <summary>
        /// 主角受伤: 头顶飘血(暴击另一种字), 没有伤害时飘闪避
        /// </summary>
        public void OnLeaderInjured(int burst, double injure, int attackerRoleID)
        {
            if (null == Leader)
            {
                return;
            }
            // Zero or negative damage shows a Miss. Otherwise the damage is cut to an int (123.9
            // shows 123), and burst > 0 picks the other text style.
            if (injure <= 0)
            {
                HUDTextManager.ShowNumberText(Leader, 0, DmgInfoType.Miss);
            }
            else
            {
                HUDTextManager.ShowNumberText(Leader, (int)injure, burst > 0 ? DmgInfoType.ZhuoYueAttack : DmgInfoType.LeaderNormal);
            }
            // Life is copied from the role data rather than computed from injure, so the bar shows
            // what the role data holds.
            Leader.VLife = Global.Data.roleData.LifeV;
            Leader.VLifeMax = Global.Data.roleData.MaxLifeV;
            // The attacker is locked only when it is a real role ID, auto counter-attack is on,
            // auto fighting is running and no target is locked yet.
            if (attackerRoleID > 0 && Global.Data.AutoFightData.AutoAntiAttack && Global.IsAutoFighting() && 0 == Leader.LockedSpriteID)
            {
                // 自动反击: 挂机中没有目标时锁定攻击者
                Leader.LockedSpriteID = attackerRoleID;
            }
        }

        /// <summary>
        /// 记下攻击主角的角色
        /// </summary>
        public void RecordLeaderRival(int roleID)
        {
            // IDs of zero or less and duplicates are ignored, so the list keeps each rival once,
            // in first-attack order.
            if (roleID <= 0 || m_LeaderRivals.Contains(roleID))
            {
                return;
            }
            m_LeaderRivals.Add(roleID);
        }

        public void RemoveLeaderRival(int roleID)
        {
            // Removing an ID that is not in the list does nothing.
            m_LeaderRivals.Remove(roleID);
        }

        /// <summary>
        /// 立刻站立并通知服务器
        /// </summary>
        private void InstantStand(int direction)
        {
            if (null == Leader)
            {
                return;
            }
            // A negative direction keeps the current facing.
            if (direction >= 0)
            {
                Leader.Direction = direction;
            }
            // Dropping the storyboard and the leader board before setting Stand stops any path in
            // progress, and the server is then told the leader is standing at its current
            // coordinate.
            StoryBoard.RemoveStoryBoard(Leader.RoleID);
            m_LeaderBoard = null;
            Leader.Action = GActions.Stand;
            GameInstance.Game.SpriteAction(Leader.Direction, (int)GActions.Stand, Leader.Coordinate, Leader.EnemyTarget, Leader.YAngle, new Point(0, 0));
        }

        /// <summary>
        /// 立刻坐下并通知服务器
        /// </summary>
        private void InstantSite()
        {
            if (null == Leader)
            {
                return;
            }
            StoryBoard.RemoveStoryBoard(Leader.RoleID);
            m_LeaderBoard = null;
            Leader.Action = GActions.Sit;
            GameInstance.Game.SpriteAction(Leader.Direction, (int)GActions.Sit, Leader.Coordinate, Leader.EnemyTarget, Leader.YAngle, new Point(0, 0));
        }

        /// <summary>
        /// 技能的界面特效(Uifx): 目标点播放技能的命中特效
        /// </summary>
        public void DoUifxDesc(GSprite sprite, int magicCode, Point target)
        {
            if (null == sprite)
            {
                return;
            }
            // A target of (0,0) is read as no target and falls back to the sprite's own position,
            // so the map origin itself can never be the hit point.
            if (0 == target.X && 0 == target.Y)
            {
                target = sprite.Coordinate;
            }
            AddPoolingHitDecoration(target.X, target.Y, magicCode);
        }

        #endregion 主角
    }
}
