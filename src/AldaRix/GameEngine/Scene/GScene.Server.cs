/*
 * Applies server messages to the client scene: movement, combat feedback, role stats and name
 * colors, NPCs, battle flags, fake and statue roles, ground packs, map decorations, teleports and
 * light walls. Most public handlers return early unless EnableChangMap is set and the message's
 * map code matches the leader's current map; ServerStopGame clears that flag, so after a
 * disconnect the handlers become no-ops. Sprites are found through ObjectsManager by role ID, and
 * server-driven motion goes through MoveSprite, which replaces any StoryBoard running for that
 * role. The speed-rate table and the buffer-effect table are shared between the handlers that
 * write them and the ones that read them.
 */
using System;
using System.Collections.Generic;
using AldaRix.Common;
using AldaRix.GameEngine.Decoration;
using AldaRix.GameEngine.Interface;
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
    public partial class GScene
    {
        /// <summary>
        /// 精灵默认的移动速度(厘米/秒)
        /// </summary>
        private const double DefaultMoveSpeed = 500;

        /// <summary>
        /// NPC精灵的ID是NPC配置ID加上这个数
        /// </summary>
        private const int NPCRoleIDBase = 0x7F000000;

        /// <summary>
        /// 服务器改变的移动速度倍数
        /// </summary>
        private Dictionary<int, double> m_SpeedRates = new Dictionary<int, double>();

        /// <summary>
        /// 跟随角色的特效: 缓冲ID → 特效号
        /// </summary>
        private Dictionary<long, int> m_BufferDecos = new Dictionary<long, int>();

        #region 工具

        /// <summary>
        /// 角色数据: 主角的或视野中其他角色的
        /// </summary>
        private RoleData GetRoleData(int roleID)
        {
            // The leader's own data is checked first; any other ID falls through to the lookup in
            // Global.
            if (null != Global.Data.roleData && roleID == Global.Data.roleData.RoleID)
            {
                return Global.Data.roleData;
            }
            return Global.FindRoleDataByID(roleID);
        }

        private bool IsCurrentMap(int mapCode)
        {
            // False while there is no leader data, so map-gated handlers ignore every message
            // until the leader is loaded.
            return null != Global.Data.roleData && mapCode == Global.Data.roleData.MapCode;
        }

        /// <summary>
        /// 精灵沿直线跑向目标点(服务器驱动的移动)
        /// </summary>
        private StoryBoard MoveSprite(GSprite sprite, Point to, double moveCost)
        {
            // Any running board for this role is dropped first, so a new move replaces the old
            // path and never queues behind it.
            StoryBoard.RemoveStoryBoard(sprite.RoleID);
            // A zero-length move starts no board and leaves the sprite standing. The caller gets
            // null, which callers here ignore.
            if (sprite.Coordinate == to)
            {
                sprite.Action = GActions.Stand;
                return null;
            }
            // Speed is in centimeters per second. The base value is multiplied by a stored
            // positive rate and by a positive moveCost. For a non-leader with rate 1.5 and
            // moveCost 0.8: 500 * 1.5 * 0.8 = 600. A moveCost of 0 or less means no extra factor.
            double speed = sprite == Leader ? Leader.MoveSpeed : DefaultMoveSpeed;
            double rate;
            if (m_SpeedRates.TryGetValue(sprite.RoleID, out rate) && rate > 0)
            {
                speed *= rate;
            }
            if (moveCost > 0)
            {
                speed *= moveCost;
            }
            // Direction and rotation are set toward the target before the board starts, so the
            // sprite faces its path from the first frame.
            sprite.Direction = MovingUtils.GetDirectionByAspect(sprite.Coordinate.X, sprite.Coordinate.Y, to.X, to.Y);
            sprite.Rotation = CalcRotation(sprite, to);
            StoryBoard board = new StoryBoard(sprite, new List<Point>() { to }, speed);
            board.Start();
            return board;
        }

        private void UpdateLifeBar(GSprite sprite)
        {
            // A life of 0 or below hides the bar, so dead or empty sprites show no bar.
            if (sprite.VLife <= 0)
            {
                sprite.HideLifeBar();
            }
            else
            {
                sprite.ShowLifeBar();
            }
        }

        /// <summary>
        /// 挂在精灵身上的特效(key 相同的先去掉)
        /// </summary>
        private void AttachDeco(GSprite sprite, string key, int decoID)
        {
            // The old child under this key is removed even when the new effect is missing from
            // config, so an unknown decoID clears the slot rather than keeping the old effect.
            sprite.RemoveChild(key);
            DecorationVO decoration = ConfigVO<DecorationVO>.Instance.GetData(decoID);
            if (null == decoration || string.IsNullOrEmpty(decoration.ResName))
            {
                return;
            }
            FxResLoaderData fxResLoaderData = new FxResLoaderData();
            fxResLoaderData.assetName = decoration.ResName;
            fxResLoaderData.soundName = decoration.Sound;
            fxResLoaderData.parent = sprite.The3DGameObject.transform;
            new FxResLoader(fxResLoaderData, (d, go) =>
            {
                // The callback checks both the loaded object and the sprite's 3D object before
                // attaching, so no child is added to a sprite whose model is gone.
                if (go && null != sprite.The3DGameObject)
                {
                    sprite.AddChild(key, go);
                }
            });
        }

        #endregion 工具

        #region 进入和离开游戏

        /// <summary>
        /// 服务器通知开始游戏(进入地图后)
        /// </summary>
        public void ServerPlayGame(int roleID)
        {
            // Start messages for any role other than the leader are ignored.
            if (null == Global.Data.roleData || roleID != Global.Data.roleData.RoleID)
            {
                return;
            }
            Global.Data.PlayGame = true;
            if (null != Leader)
            {
                // Name color is refreshed once play has begun, because the leader's name was drawn
                // before PlayGame became true.
                UpdateNameColor(Leader, Global.Data.roleData);
            }
        }

        /// <summary>
        /// 和服务器断开: 停止游戏, 场景不再处理服务器指令
        /// </summary>
        public static void ServerStopGame()
        {
            // Static, so it can run when no scene exists. Only the shared flags are reset in that
            // case.
            if (null == Global.Data)
            {
                return;
            }
            Global.Data.PlayGame = false;
            // Every board is cleared, not only the leader's, so no sprite keeps moving after the
            // connection is lost.
            StoryBoard.ClearStoryBoards();
            if (null != Global.Data.GameScene)
            {
                // Turning off EnableChangMap makes the gated handlers below return at once until
                // the flag is set again.
                Global.Data.GameScene.EnableChangMap = false;
                Global.Data.GameScene.m_LeaderBoard = null;
            }
        }

        #endregion 进入和离开游戏

        #region 移动

        /// <summary>
        /// 进入视野的角色正在移动: 放到当前位置, 接着向目标点移动
        /// </summary>
        public void ServerLoadAlready(int roleID, int mapCode, int currentX, int currentY, int currentDirection, int action,
            int toX, int toY, double moveCost, int extAction, long startMoveTicks, int pathString, int currentPathIndex)
        {
            if (!EnableChangMap || !IsCurrentMap(mapCode))
            {
                return;
            }
            GSprite sprite = ObjectsManager.FindSprite(roleID);
            // The leader's own position is driven by the client, so server snapshots of it are
            // skipped.
            if (null == sprite || sprite == Leader)
            {
                return;
            }
            StoryBoard.RemoveStoryBoard(roleID);
            // The sprite is placed at the server's current point before any move, so a newly
            // visible runner starts from where the server has it.
            sprite.Coordinate = new Point(currentX, currentY);
            sprite.Direction = currentDirection;
            // A move is started only when the server reports Run or Walk and the target differs
            // from the current point. Any other case applies the reported action as-is.
            if ((action == (int)GActions.Run || action == (int)GActions.Walk) && (toX != currentX || toY != currentY))
            {
                MoveSprite(sprite, new Point(toX, toY), moveCost);
            }
            else
            {
                sprite.Action = (GActions)action;
            }
        }

        /// <summary>
        /// 其他精灵直线移动
        /// </summary>
        public void ServerLinearMove(int roleID, int mapCode, int action, int toX, int toY, int moveCost, int extAction,
            int fromX, int fromY, int autoBuildFlag, int pathString, int currentPathIndex)
        {
            if (!EnableChangMap || !IsCurrentMap(mapCode))
            {
                return;
            }
            GSprite sprite = ObjectsManager.FindSprite(roleID);
            // 主角自己的移动由客户端驱动, 服务器的广播不处理
            if (null == sprite || sprite == Leader)
            {
                return;
            }
            // The sprite is snapped to the server's start point so the straight line matches the
            // server's path. Passing 0 as the move cost keeps the plain speed.
            sprite.Coordinate = new Point(fromX, fromY);
            MoveSprite(sprite, new Point(toX, toY), 0);
        }

        /// <summary>
        /// 移动结束: 精灵停在服务器给的位置和朝向
        /// </summary>
        public void ServerMoveEnd(int roleID, int mapCode, int action, int toX, int toY, int direction, int tryRun)
        {
            if (!EnableChangMap || !IsCurrentMap(mapCode))
            {
                return;
            }
            GSprite sprite = ObjectsManager.FindSprite(roleID);
            if (null == sprite || sprite == Leader)
            {
                return;
            }
            // The board is removed before the final position is set, so a running board cannot
            // move the sprite past the stop point.
            StoryBoard.RemoveStoryBoard(roleID);
            sprite.Coordinate = new Point(toX, toY);
            sprite.Direction = direction;
            sprite.Action = (GActions)action;
        }

        /// <summary>
        /// 服务器让精灵停止移动
        /// </summary>
        public void ServerStopMove(int roleID, int stopIndex)
        {
            // There is no map check. The stop applies to any visible sprite, the leader included.
            if (!EnableChangMap)
            {
                return;
            }
            GSprite sprite = ObjectsManager.FindSprite(roleID);
            if (null == sprite)
            {
                return;
            }
            StoryBoard.RemoveStoryBoard(roleID);
            if (sprite == Leader)
            {
                // The leader's board reference is dropped together with the board itself, so
                // nothing keeps using a removed board.
                m_LeaderBoard = null;
            }
            // Only Run and Walk turn into Stand, so an attack or skill animation that is still
            // playing is not cut off.
            if (sprite.Action == GActions.Run || sprite.Action == GActions.Walk)
            {
                sprite.Action = GActions.Stand;
            }
        }

        /// <summary>
        /// 服务器直接改变精灵的位置(拉回, 同地图传送)
        /// </summary>
        public void ServerChangePos(int roleID, int mapCode, int x, int y, int direction)
        {
            if (!EnableChangMap || !IsCurrentMap(mapCode))
            {
                return;
            }
            GSprite sprite = ObjectsManager.FindSprite(roleID);
            if (null == sprite)
            {
                return;
            }
            // This applies to the leader as well, unlike most movement handlers, because a
            // pull-back or a same-map teleport must override client movement.
            StoryBoard.RemoveStoryBoard(roleID);
            sprite.Coordinate = new Point(x, y);
            sprite.Direction = direction;
            if (sprite == Leader)
            {
                m_LeaderBoard = null;
                Leader.Action = GActions.Stand;
                // The stored leader position and facing are updated too, so later logic that reads
                // roleData sees the corrected spot.
                Global.Data.roleData.PosX = x;
                Global.Data.roleData.PosY = y;
                Global.Data.roleData.RoleDirection = direction;
                // 被拉回后接着走未走完的自动寻路
                ContinueAutoRoad();
            }
        }

        /// <summary>
        /// 其他精灵的动作(攻击, 施法 …)
        /// </summary>
        public void ServerRunAction(int roleID, int mapCode, int direction, int action, int toX, int toY, int targetX, int targetY,
            int yAngle, int moveToX, int moveToY)
        {
            if (!EnableChangMap || !IsCurrentMap(mapCode))
            {
                return;
            }
            GSprite sprite = ObjectsManager.FindSprite(roleID);
            if (null == sprite || sprite == Leader)
            {
                return;
            }
            StoryBoard.RemoveStoryBoard(roleID);
            // A target of (0,0) means keep the current position.
            if (toX != 0 || toY != 0)
            {
                sprite.Coordinate = new Point(toX, toY);
            }
            sprite.Direction = direction;
            // This rotation only lasts if no move follows. MoveSprite sets its own rotation toward
            // the move target.
            sprite.Rotation = Quaternion.Euler(0f, yAngle, 0f);
            sprite.EnemyTarget = new Point(targetX, targetY);
            // A move happens only when moveTo is non-zero and differs from the current point.
            // Otherwise the action from the message is played in place.
            if ((moveToX != 0 || moveToY != 0) && (moveToX != sprite.Coordinate.X || moveToY != sprite.Coordinate.Y))
            {
                MoveSprite(sprite, new Point(moveToX, moveToY), 0);
            }
            else
            {
                sprite.Action = (GActions)action;
            }
        }

        /// <summary>
        /// 精灵转身
        /// </summary>
        public void ServerChangeAngle(int mapCode, int roleID, int angle)
        {
            if (!EnableChangMap || !IsCurrentMap(mapCode))
            {
                return;
            }
            GSprite sprite = ObjectsManager.FindSprite(roleID);
            if (null != sprite)
            {
                // Unlike the other movement handlers, this one also rotates the leader when the
                // server sends its ID.
                sprite.Rotation = Quaternion.Euler(0f, angle, 0f);
            }
        }

        /// <summary>
        /// 服务器改变精灵的移动速度倍数
        /// </summary>
        public void ChangeSpeedRate(int roleID, double speedRate)
        {
            // A rate of 0 or below resets: the override is removed and the leader falls back to
            // factor 1. For example, rate 0 gives MoveSpeed = SpriteMoveSpeed * 1.
            if (speedRate <= 0)
            {
                m_SpeedRates.Remove(roleID);
                speedRate = 1;
            }
            else
            {
                m_SpeedRates[roleID] = speedRate;
            }
            if (null != Leader && roleID == Leader.RoleID)
            {
                // Only the leader keeps a live MoveSpeed. Other sprites pick their rate up from
                // the table when MoveSprite next runs.
                Leader.MoveSpeed = Leader.SpriteMoveSpeed * speedRate;
            }
        }

        #endregion 移动

        #region 战斗

        /// <summary>
        /// 攻击的结果: 目标显示血条并闪一下
        /// </summary>
        public void ServerAttack(SpriteAttackResultData data)
        {
            if (!EnableChangMap || null == data)
            {
                return;
            }
            GSprite target = ObjectsManager.FindSprite(data.TargetID);
            if (null == target)
            {
                return;
            }
            // The bar is refreshed for any target, leader included, but only non-leaders flash.
            UpdateLifeBar(target);
            if (target != Leader)
            {
                target.InvokeBodyFlash();
            }
        }

        /// <summary>
        /// 物理技能命中: 命中点播放技能的命中特效, 被主角打中的目标闪一下
        /// </summary>
        public void ServerHited(int roleID, int enemy, int enemyX, int enemyY, int magicCode)
        {
            if (!EnableChangMap)
            {
                return;
            }
            // The hit effect plays at the reported point even when the enemy sprite is not in
            // view.
            AddPoolingHitDecoration(enemyX, enemyY, magicCode);
            GSprite enemySprite = ObjectsManager.FindSprite(enemy);
            // The flash is shown only when the leader is the attacker, so hits between other roles
            // don't flash their targets.
            if (null != enemySprite && null != Leader && roleID == Leader.RoleID)
            {
                enemySprite.InvokeBodyFlash();
            }
        }

        /// <summary>
        /// BOSS的技能动作: 面向技能的格子播放施法
        /// </summary>
        public void PlayBossAnimation(int mapCode, int bossID, int gridX, int gridY, int param1, int param2, long param3, int param4)
        {
            // Map data is required because the grid size turns grid coordinates into centimeters.
            if (!EnableChangMap || !IsCurrentMap(mapCode) || null == CurrentMapData)
            {
                return;
            }
            // The ID is first tried as a monster ID, then as a sprite role ID.
            GSprite boss = ObjectsManager.FindSpriteByMonsterID(bossID);
            if (null == boss)
            {
                boss = ObjectsManager.FindSprite(bossID);
            }
            if (null == boss)
            {
                return;
            }
            // The grid cell center: with a grid size of 100 and gridX 3, x = 3 * 100 + 50 = 350. Y
            // works the same way with GridSizeY.
            Point target = new Point(gridX * CurrentMapData.GridSizeX + CurrentMapData.GridSizeX / 2, gridY * CurrentMapData.GridSizeY + CurrentMapData.GridSizeY / 2);
            ChangeDirection(boss, target);
            boss.Rotation = CalcRotation(boss, target);
            boss.Action = GActions.Magic;
        }

        /// <summary>
        /// 阵营(战场的哪一方)改变
        /// </summary>
        public void ChangeBattleSide(int roleID, int side)
        {
            RoleData roleData = GetRoleData(roleID);
            if (null != roleData)
            {
                // The side is stored even when the sprite is not in view, but name color can only
                // be refreshed when both the data and the sprite exist.
                roleData.BattleWhichSide = side;
            }
            GSprite sprite = ObjectsManager.FindSprite(roleID);
            if (null != sprite && null != roleData)
            {
                UpdateNameColor(sprite, roleData);
            }
        }

        #endregion 战斗

        #region 角色数据

        /// <summary>
        /// 其他角色的生命变化(主角自己的数据由 PlayZone 更新)
        /// </summary>
        public void ServerUpdateOtherRoleLifeData(int roleID, int lifeV, int currentLifeV)
        {
            // The data record is updated only for roles other than the leader. The sprite below is
            // updated for any ID, including the leader.
            if (null != Global.Data.roleData && roleID != Global.Data.roleData.RoleID)
            {
                RoleData roleData = Global.FindRoleDataByID(roleID);
                if (null != roleData)
                {
                    roleData.MaxLifeV = lifeV;
                    roleData.LifeV = currentLifeV;
                }
            }
            GSprite sprite = ObjectsManager.FindSprite(roleID);
            if (null != sprite)
            {
                sprite.VLifeMax = lifeV;
                sprite.VLife = currentLifeV;
                UpdateLifeBar(sprite);
            }
        }

        /// <summary>
        /// 其他角色的魔法变化
        /// </summary>
        public void ServerUpdateRoleMagicData(int roleID, int magicV, int currentMagicV)
        {
            // Only other roles' records are changed. The leader's magic is handled elsewhere, and
            // no sprite is touched.
            if (null != Global.Data.roleData && roleID != Global.Data.roleData.RoleID)
            {
                RoleData roleData = Global.FindRoleDataByID(roleID);
                if (null != roleData)
                {
                    roleData.MaxMagicV = magicV;
                    roleData.MagicV = currentMagicV;
                }
            }
        }

        /// <summary>
        /// 角色的生命和魔法上限及当前值
        /// </summary>
        public void ServerUpdateRoleData(int roleID, double maxLifeV, int maxMagicV, double lifeV, int magicV)
        {
            RoleData roleData = GetRoleData(roleID);
            if (null != roleData)
            {
                // The doubles are truncated to int for the record, while the sprite keeps the full
                // double values.
                roleData.MaxLifeV = (int)maxLifeV;
                roleData.MaxMagicV = maxMagicV;
                roleData.LifeV = (int)lifeV;
                roleData.MagicV = magicV;
            }
            GSprite sprite = ObjectsManager.FindSprite(roleID);
            if (null != sprite)
            {
                sprite.VLifeMax = maxLifeV;
                sprite.VLife = lifeV;
                // The leader's life bar is left alone. Only other sprites refresh theirs here.
                if (sprite != Leader)
                {
                    UpdateLifeBar(sprite);
                }
            }
        }

        /// <summary>
        /// 紫名(PK后)开始的时间, 0 表示不是紫名
        /// </summary>
        public void ServerPurpleNameTicks(int roleID, long purpleNameTicks)
        {
            RoleData roleData = GetRoleData(roleID);
            if (null == roleData)
            {
                return;
            }
            // The value is clamped into int range: a negative tick count becomes 0 and anything
            // above int.MaxValue becomes int.MaxValue.
            roleData.StartPurpleNameTicks = (int)Math.Min(Math.Max(purpleNameTicks, 0), int.MaxValue);
            GSprite sprite = ObjectsManager.FindSprite(roleID);
            if (null != sprite)
            {
                UpdateNameColor(sprite, roleData);
            }
        }

        /// <summary>
        /// PK状态: 紫名时间和PK值
        /// </summary>
        public void ServerChangeBattleName(int roleID, long purpleNameTicks, int pkLevel)
        {
            RoleData roleData = GetRoleData(roleID);
            if (null == roleData)
            {
                return;
            }
            // The PK value is stored before the purple-name update, because that call refreshes
            // the name color, which then sees the new PK value.
            roleData.PKPoint = pkLevel;
            ServerPurpleNameTicks(roleID, purpleNameTicks);
        }

        /// <summary>
        /// 角色的战盟改变
        /// </summary>
        public void ServerChangeBangHuiInfo(int roleID, int bhid, string bhName, int zhiWu)
        {
            RoleData roleData = GetRoleData(roleID);
            if (null == roleData)
            {
                return;
            }
            // Guild ID, name and post are all set before the name color is refreshed, so the color
            // reflects the full new guild state.
            roleData.Faction = bhid;
            roleData.BHName = bhName;
            roleData.BHZhiWu = zhiWu;
            GSprite sprite = ObjectsManager.FindSprite(roleID);
            if (null != sprite)
            {
                UpdateNameColor(sprite, roleData);
            }
        }

        /// <summary>
        /// 角色的队伍改变
        /// </summary>
        public void ServerChangeTeamID(int roleID, long teamID, int userID)
        {
            RoleData roleData = GetRoleData(roleID);
            if (null != roleData)
            {
                // The team ID is narrowed to int. userID plays no part here.
                roleData.TeamID = (int)teamID;
            }
        }

        /// <summary>
        /// 队伍变化后刷新视野中其他角色的名字颜色和血条样式(队友不是敌人)
        /// </summary>
        public void UpdateOthersTeamLabel()
        {
            DictionaryView<int, GSprite>.Enumerator it = ObjectsManager.GetSpriteEnumerator();
            while (it.MoveNext())
            {
                // Only sprites of type OtherRoleSprite are refreshed. Monsters, NPCs and other
                // kinds are skipped.
                OtherRoleSprite sprite = it.Current.Value as OtherRoleSprite;
                if (null == sprite)
                {
                    continue;
                }
                UpdateNameColor(sprite, sprite.CurRoleData);
                // The bar style is updated along with the name, since a teammate is shown
                // differently from an enemy.
                sprite.UpdateLifeBarStyle(true);
            }
        }

        /// <summary>
        /// 摆摊的名字改变
        /// </summary>
        public void ServerChangeStallName(int roleID, string name)
        {
            RoleData roleData = GetRoleData(roleID);
            if (null != roleData)
            {
                roleData.StallName = name;
            }
            GSprite sprite = ObjectsManager.FindSprite(roleID);
            // Listeners are told about any visible sprite whose stall changed. ShowDlg false means
            // no dialog is opened from this message.
            if (null != sprite && null != SpriteStallNotify)
            {
                SpriteStallNotify(this, new SpriteNotifyEventArgs() { RoleID = roleID, SpriteType = sprite.SpriteType, ShowDlg = false });
            }
        }

        /// <summary>
        /// 开始(名字非空)或结束(名字为空)摆摊; 主角摆摊时坐下
        /// </summary>
        public void ServerOpenMarket(int roleID, string name)
        {
            // The stall name is written first, so the leader's sit or stand below happens with the
            // data already current.
            ServerChangeStallName(roleID, name);
            if (null != Leader && roleID == Leader.RoleID && EnableChangMap)
            {
                // Opening a stall cancels auto pathing and sits the leader down. Closing it makes
                // the leader stand only if currently sitting.
                if (!string.IsNullOrEmpty(name))
                {
                    CancelAutoFindRoad(true);
                    InstantSite();
                }
                else if (Leader.Action == GActions.Sit)
                {
                    InstantStand(-1);
                }
            }
        }

        /// <summary>
        /// 主角的节日称号改变
        /// </summary>
        public void ServerJieriChengHaoChanged(int quality, int level)
        {
            if (null != Global.Data.roleData)
            {
                // Only the quality value is stored. The level parameter is not used.
                Global.Data.roleData.JieriChengHao = quality;
            }
        }

        /// <summary>
        /// 角色换装: 重新加载角色模型
        /// </summary>
        public void ServerPlayDeco(int roleID, int equipHead, int equipBody, int equipWeapon, int equipBack,
            int equipBackEffect1, int equipBackEffect2, int equipBackEffect3, int equipBackEffect4, int dutyParam, int huodongJiFen)
        {
            if (!EnableChangMap)
            {
                return;
            }
            RoleSpriteBase sprite = ObjectsManager.FindSprite(roleID) as RoleSpriteBase;
            if (null != sprite)
            {
                // The equipment arguments are not read; the sprite reloads its whole body from its
                // own data.
                sprite.LoadRoleBody();
            }
        }

        /// <summary>
        /// 角色状态改变. 只给状态时为怪物的状态位; 给出时间时在角色身上挂状态特效(缓冲结束后去掉)
        /// </summary>
        public void ServerRoleStatusChanged(int roleID, int status, long startTicks = 0, int slotSeconds = 0, int bufferID = 0)
        {
            if (!EnableChangMap)
            {
                return;
            }
            GSprite sprite = ObjectsManager.FindSprite(roleID);
            if (null == sprite)
            {
                return;
            }
            // Without a duration this is a monster status bitfield. Non-monster sprites ignore it.
            if (slotSeconds <= 0)
            {
                MonsterSprite monster = sprite as MonsterSprite;
                if (null != monster)
                {
                    monster.BuffStatus = status;
                }
                return;
            }
            // The effect code is recorded under the role and buffer key so RemoveShengbeiDec can
            // find it later. The uint cast keeps a negative buffer ID from filling the high 32
            // bits: -1 adds 0xFFFFFFFF, not all ones.
            m_BufferDecos[((long)roleID << 32) | (uint)bufferID] = status;
            AddPoolingDeco(sprite, status, startTicks, slotSeconds);
        }

        /// <summary>
        /// 去掉缓冲挂在角色身上的特效(圣贝)
        /// </summary>
        public void RemoveShengbeiDec(int roleID, int bufferID)
        {
            // This must use the same packing as ServerRoleStatusChanged, or the lookup misses and
            // nothing is removed.
            long key = ((long)roleID << 32) | (uint)bufferID;
            int decoCode;
            if (!m_BufferDecos.TryGetValue(key, out decoCode))
            {
                return;
            }
            // The table entry is removed even if the sprite has left view, so a stale key cannot
            // remain.
            m_BufferDecos.Remove(key);
            GSprite sprite = ObjectsManager.FindSprite(roleID);
            if (null != sprite)
            {
                // The child key is the effect code as decimal text.
                sprite.RemoveChild(decoCode.ToString());
            }
        }

        /// <summary>
        /// 翅膀升阶: 重新显示翅膀
        /// </summary>
        public void ReloadChiBangSprite(int roleID, bool isWingUp, int category)
        {
            RoleSpriteBase sprite = ObjectsManager.FindSprite(roleID) as RoleSpriteBase;
            // Hidden wings are not touched. A visible wing is hidden and shown again so the new
            // stage is rebuilt.
            if (null == sprite || !sprite.WingIsVisable)
            {
                return;
            }
            sprite.HideWing();
            sprite.ShowWing();
        }

        /// <summary>
        /// 装备进阶: 身上的效果换成 进阶等级*1000+职业 号特效
        /// </summary>
        public void ReloadForgeSprite(int roleID, int equipLevel, int category)
        {
            GSprite sprite = ObjectsManager.FindSprite(roleID);
            if (null == sprite)
            {
                return;
            }
            // A level of 0 or below removes the forge effect entirely.
            if (equipLevel <= 0)
            {
                sprite.RemoveChild("Forge");
                return;
            }
            // The effect ID is level * 1000 + category: level 3 with category 2 gives effect 3002.
            AttachDeco(sprite, "Forge", equipLevel * 1000 + category);
        }

        /// <summary>
        /// 装备强化到满星: 重新加载角色模型(带强化特效)
        /// </summary>
        public void ReloadFxSprite(int roleID, long goodsDbID)
        {
            RoleSpriteBase sprite = ObjectsManager.FindSprite(roleID) as RoleSpriteBase;
            if (null != sprite)
            {
                sprite.LoadRoleBody();
            }
        }

        #endregion 角色数据

        #region NPC

        /// <summary>
        /// 新的NPC
        /// </summary>
        public void ServerNewNPC(NPCRole npcRole)
        {
            if (!EnableChangMap || null == npcRole || !IsCurrentMap(npcRole.MapCode))
            {
                return;
            }
            NPCData npcData = new NPCData();
            // The sprite ID is offset from the config ID so NPCs and roles share one ID space
            // without clashing. For example, NPC 12 gets 0x7F000000 + 12 = 2130706444. ExtensionID
            // keeps the plain config ID.
            npcData.NPCID = NPCRoleIDBase + npcRole.NpcID;
            npcData.ExtensionID = npcRole.NpcID;
            npcData.MapCode = npcRole.MapCode;

            GSprite old = ObjectsManager.FindSprite(npcData.NPCID);
            if (null != old)
            {
                // Any NPC already shown under this ID is removed first, so a repeated message
                // replaces it instead of duplicating it.
                SpriteBodyManager.RemoveObject(old, true);
            }
            NpcSprite sprite = new NpcSprite(npcData);
            sprite.Coordinate = new Point(npcRole.PosX, npcRole.PosY);
            sprite.Direction = npcRole.Dir;
            ObjectsManager.Add(sprite);
            if (null != CurrentMapData)
            {
                // The NPC's grid cell is marked in the collide map under its config ID.
                Global.SetPartialCollideRegion(CurrentMapData.CentiMeter2Grid(sprite.Coordinate), npcRole.NpcID);
            }

            List<NPCTaskState> states = Global.Data.roleData.NPCTaskStateList;
            if (null != states)
            {
                // The first stored task state for this NPC sets the head mark. The stored table
                // uses plain config IDs.
                for (int i = 0; i < states.Count; i++)
                {
                    if (states[i].NPCID == npcRole.NpcID)
                    {
                        SetNPCTaskMark(sprite, states[i].TaskState);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// NPC离开
        /// </summary>
        public void ServerDelNPC(int roleID)
        {
            GSprite sprite = ObjectsManager.FindSprite(roleID);
            if (null != sprite)
            {
                SpriteBodyManager.RemoveObject(sprite, true);
            }
        }

        /// <summary>
        /// NPC头顶的任务状态(可接、可交 …); fromServer 时同时记到主角的NPC任务状态表
        /// </summary>
        public void ServerUpdateNPCTaskState(int npcRoleID, int state, bool fromServer)
        {
            if (fromServer && null != Global.Data.roleData)
            {
                // The ID may arrive in either form: 12 and 2130706444 both resolve to config ID 12
                // before the table is searched.
                int npcID = npcRoleID >= NPCRoleIDBase ? npcRoleID - NPCRoleIDBase : npcRoleID;
                if (null == Global.Data.roleData.NPCTaskStateList)
                {
                    // The table is created on first use, so later readers may still see null until
                    // a server update has arrived.
                    Global.Data.roleData.NPCTaskStateList = new List<NPCTaskState>();
                }
                List<NPCTaskState> states = Global.Data.roleData.NPCTaskStateList;
                NPCTaskState found = null;
                for (int i = 0; i < states.Count; i++)
                {
                    if (states[i].NPCID == npcID)
                    {
                        found = states[i];
                        break;
                    }
                }
                if (null == found)
                {
                    // A missing NPC gets a new entry, so each config ID appears at most once when
                    // added through this path.
                    found = new NPCTaskState() { NPCID = npcID };
                    states.Add(found);
                }
                found.TaskState = state;
            }
            // The reverse conversion gives the offset sprite ID, so either input form finds the
            // same sprite.
            GSprite sprite = ObjectsManager.FindSprite(npcRoleID < NPCRoleIDBase ? NPCRoleIDBase + npcRoleID : npcRoleID);
            if (null != sprite)
            {
                SetNPCTaskMark(sprite, state);
            }
        }

        private void SetNPCTaskMark(GSprite sprite, int state)
        {
            // The old mark is always cleared. A state of 0 or below leaves no mark.
            sprite.RemoveChild("TaskState");
            if (state > 0)
            {
                // The mark is a plain GameObject whose name carries the state number, for example
                // TaskState2.
                sprite.AddChild("TaskState", new GameObject("TaskState" + state));
            }
        }

        /// <summary>
        /// 主角交了任务: NPC头顶的状态按任务状态表刷新
        /// </summary>
        public void ServerCompeteTask(int roleID, int npcID, int taskID, int state)
        {
            // Negative states and other roles' completions are ignored.
            if (state < 0 || null == Leader || roleID != Leader.RoleID)
            {
                return;
            }
            int extensionID = npcID >= NPCRoleIDBase ? npcID - NPCRoleIDBase : npcID;
            int taskState = 0;
            List<NPCTaskState> states = Global.Data.roleData.NPCTaskStateList;
            if (null != states)
            {
                for (int i = 0; i < states.Count; i++)
                {
                    if (states[i].NPCID == extensionID)
                    {
                        taskState = states[i].TaskState;
                        break;
                    }
                }
            }
            // This passes false, so the mark is redrawn from the stored table without writing the
            // table again. An NPC missing from the table gets state 0, which clears its mark.
            ServerUpdateNPCTaskState(NPCRoleIDBase + extensionID, taskState, false);
        }

        #endregion NPC

        #region 军旗、假人、雕像

        /// <summary>
        /// Creates a battle flag. Hiding any flag with the same ID first keeps one record and one
        /// sprite per flag ID.
        /// </summary>
        public void ServerNewJunQi(JunQiData data)
        {
            if (!EnableChangMap || null == data || !IsCurrentMap(data.MapCode))
            {
                return;
            }
            ServerHideJunQi(data.JunQiID);
            // The record is stored in Global.Data.JunQis, where ServerJunQiChageLife and
            // ServerHideJunQi look it up by the same ID.
            Global.Data.JunQis[data.JunQiID] = data;
            JunQiSprite sprite = new JunQiSprite(data);
            sprite.Coordinate = new Point(data.PosX, data.PosY);
            sprite.Direction = data.Direction;
            ObjectsManager.Add(sprite);
            UpdateLifeBar(sprite);
        }

        /// <summary>
        /// The record is dropped even when no sprite is present, so the table and the scene cannot
        /// drift apart.
        /// </summary>
        public void ServerHideJunQi(int roleID)
        {
            Global.Data.JunQis.Remove(roleID);
            GSprite sprite = ObjectsManager.FindSprite(roleID);
            if (null != sprite)
            {
                SpriteBodyManager.RemoveObject(sprite, true);
            }
        }

        /// <summary>
        /// Updates the stored life and the sprite's bar independently; either may be missing.
        /// </summary>
        public void ServerJunQiChageLife(int roleID, int lifeV)
        {
            JunQiData data;
            if (Global.Data.JunQis.TryGetValue(roleID, out data))
            {
                data.CurrentLifeV = lifeV;
            }
            GSprite sprite = ObjectsManager.FindSprite(roleID);
            if (null != sprite)
            {
                sprite.VLife = lifeV;
                UpdateLifeBar(sprite);
            }
        }

        /// <summary>
        /// 假人(离线挂机的角色): 以其他角色的样子出现
        /// </summary>
        public void ServerNewFakeRole(FakeRoleData data)
        {
            if (!EnableChangMap || null == data || null == data.MyRoleDataMini || !IsCurrentMap(data.MyRoleDataMini.MapCode))
            {
                return;
            }
            // Replaces any fake role with this ID, in both the table and the scene.
            ServerHideFakeRole(data.FakeRoleID);
            Global.Data.FakeRoles[data.FakeRoleID] = data;
            RoleData roleData = Global.ClientDataToRoleDataMini(data.MyRoleDataMini);
            // The copied data takes the fake role's ID, so lookups and removal by FakeRoleID find
            // this sprite.
            roleData.RoleID = data.FakeRoleID;
            OtherRoleSprite sprite = CreateRoleLikeSprite(roleData, GSpriteTypes.FakeRole);
            sprite.FakeRoleType = data.FakeRoleType;
        }

        /// <summary>
        /// Removes the fake role's record and its sprite; safe to call when neither exists.
        /// </summary>
        public void ServerHideFakeRole(int roleID)
        {
            Global.Data.FakeRoles.Remove(roleID);
            GSprite sprite = ObjectsManager.FindSprite(roleID);
            if (null != sprite)
            {
                SpriteBodyManager.RemoveObject(sprite, true);
            }
        }

        /// <summary>
        /// The life is kept on the mini data, so a later rebuild from the stored record sees the
        /// current value.
        /// </summary>
        public void ServerFakeRoleChageLife(int roleID, int lifeV)
        {
            FakeRoleData data;
            if (Global.Data.FakeRoles.TryGetValue(roleID, out data) && null != data.MyRoleDataMini)
            {
                data.MyRoleDataMini.LifeV = lifeV;
            }
            GSprite sprite = ObjectsManager.FindSprite(roleID);
            if (null != sprite)
            {
                sprite.VLife = lifeV;
                UpdateLifeBar(sprite);
            }
        }

        /// <summary>
        /// 雕像(排行第一的角色)
        /// </summary>
        public void ServerNewStatueRole(StatueRoleData data)
        {
            if (!EnableChangMap || null == data || null == data.MyRoleDataMini || !IsCurrentMap(data.MyRoleDataMini.MapCode))
            {
                return;
            }
            // Statues are keyed by the role ID inside their mini data, not by a separate ID.
            int roleID = data.MyRoleDataMini.RoleID;
            ServerHideStatueRole(roleID);
            Global.Data.StatueRoles[roleID] = data;
            CreateRoleLikeSprite(Global.ClientDataToRoleDataMini(data.MyRoleDataMini), GSpriteTypes.Statue);
        }

        /// <summary>
        /// Removes the statue's record and its sprite by the same role ID.
        /// </summary>
        public void ServerHideStatueRole(int roleID)
        {
            Global.Data.StatueRoles.Remove(roleID);
            GSprite sprite = ObjectsManager.FindSprite(roleID);
            if (null != sprite)
            {
                SpriteBodyManager.RemoveObject(sprite, true);
            }
        }

        /// <summary>
        /// Shared by fake roles and statues. The type is set on the sprite and on its
        /// TargetCharacter so both report the same kind, and the body is loaded before the sprite
        /// is added to the scene.
        /// </summary>
        private OtherRoleSprite CreateRoleLikeSprite(RoleData roleData, GSpriteTypes spriteType)
        {
            OtherRoleSprite sprite = new OtherRoleSprite(roleData);
            sprite.SpriteType = spriteType;
            sprite.TargetCharacter.SpriteType = spriteType;
            sprite.Coordinate = new Point(roleData.PosX, roleData.PosY);
            sprite.Direction = roleData.RoleDirection;
            sprite.LoadRoleBody();
            ObjectsManager.Add(sprite);
            // Name color is set last, once the sprite is registered.
            UpdateNameColor(sprite, roleData);
            return sprite;
        }

        #endregion 军旗、假人、雕像

        #region 物品包和装饰

        /// <summary>
        /// 地上掉落的物品包
        /// </summary>
        public void ServerNewGoodsPack(NewGoodsPackData data)
        {
            if (!EnableChangMap || null == data || !IsCurrentMap(data.MapCode))
            {
                return;
            }
            // A pack with the same auto ID is removed before the new one is added, so a repeated
            // message does not duplicate it.
            GGoodsPack old = ObjectsManager.FindGoodsPack(data.AutoID);
            if (null != old)
            {
                ObjectsManager.Remove(old);
            }
            GGoodsPack pack = new GGoodsPack(data.AutoID, data.OwnerRoleID, data.GoodsID, data.GoodsNum, data.DropRandJinBi, new Point(data.PosX, data.PosY));
            ObjectsManager.Add(pack);
        }

        /// <summary>
        /// 物品包消失(被 pickerRoleID 拾取, -1 为过期)
        /// </summary>
        public void ServerDelGoodsPack(int packID, int pickerRoleID = -1)
        {
            GGoodsPack pack = ObjectsManager.FindGoodsPack(packID);
            if (null == pack)
            {
                return;
            }
            // Selection and pending-open references are cleared first, so neither keeps pointing
            // at a pack that has left the scene.
            if (pack == SelectedGoodsPack)
            {
                SelectedGoodsPack = null;
            }
            if (pack == ToOpenGoodsPack)
            {
                ToOpenGoodsPack = null;
            }
            ObjectsManager.Remove(pack);
        }

        /// <summary>
        /// 物品包被拾取
        /// </summary>
        public void ServerPickUpGoodsPack(int packID, int roleID)
        {
            ServerDelGoodsPack(packID, roleID);
        }

        /// <summary>
        /// 服务器放在地图上的装饰
        /// </summary>
        public void ServerNewDeco(DecorationData data)
        {
            if (!EnableChangMap || null == data || !IsCurrentMap(data.MapCode))
            {
                return;
            }
            AddServerDeco(data.AutoID, data.DecoID, new Point(data.PosX, data.PosY));
        }

        /// <summary>
        /// Takes the same path as ServerNewDeco, reading only ID, deco and position from the
        /// extended data.
        /// </summary>
        public void ServerNewDecoEx(DecorationExData data)
        {
            if (!EnableChangMap || null == data || !IsCurrentMap(data.MapCode))
            {
                return;
            }
            AddServerDeco(data.AutoID, data.DecoID, new Point(data.PosX, data.PosY));
        }

        private void AddServerDeco(int autoID, int decoID, Point pos)
        {
            // Any existing deco with this auto ID is removed first. If the new deco cannot be
            // built, the old one is still gone.
            ServerDelDeco(autoID);
            GDecoration deco = Global.GetDecoration(decoID, pos);
            if (null == deco)
            {
                return;
            }
            // The name is the only link back to the server's auto ID; ServerDelDeco finds the deco
            // by the same name.
            deco.Name = "ServerDeco" + autoID;
            ObjectsManager.Add(deco);
        }

        /// <summary>
        /// Looks a server deco up by name and removes it; an unknown ID does nothing.
        /// </summary>
        public void ServerDelDeco(int autoID)
        {
            IObject deco = ObjectsManager.FindObject("ServerDeco" + autoID);
            if (null != deco)
            {
                ObjectsManager.Remove(deco);
            }
        }

        #endregion 物品包和装饰

        #region 传送点和光幕

        /// <summary>
        /// 罗兰法阵: 服务器给出各法阵传送点通往的地图
        /// </summary>
        public void InitLuolanFazhenTeleports(FazhenMapProtoData data)
        {
            if (null == data || !IsCurrentMap(data.SrcMapCode) || null == data.listTelegate)
            {
                return;
            }
            // Every teleport whose key matches a gate ID gets the gate's target map and is shown.
            // Teleports with no matching gate stay unchanged.
            for (int i = 0; i < data.listTelegate.Count; i++)
            {
                FazhenTelegateProtoData gate = data.listTelegate[i];
                for (int j = 0; j < m_Teleports.Count; j++)
                {
                    if (m_Teleports[j].TeleportKey == gate.gateId)
                    {
                        m_Teleports[j].ToMapID = gate.destMapCode;
                        m_Teleports[j].ShowTeleport();
                    }
                }
            }
        }

        /// <summary>
        /// 光幕(阻挡的墙)显示或隐藏; force 时状态没变也刷新
        /// </summary>
        public void SetGuangMuState(int guangMuID, int isShow, bool force = false)
        {
            if (null == CurrentMapData)
            {
                return;
            }
            // An unknown light-wall ID gets a new entry, so the show state is recorded even for
            // walls not in the map data.
            GGuangMuData gmd;
            if (!CurrentMapData.GuangMuDict.TryGetValue(guangMuID, out gmd))
            {
                gmd = new GGuangMuData();
                CurrentMapData.GuangMuDict[guangMuID] = gmd;
            }
            gmd.Show = isShow;
            string name = "GuangMu" + guangMuID;
            Transform guangMu = GSprite.SceneRoot.transform.Find(name);
            if (null == guangMu)
            {
                // A missing wall object is created under the scene root and then always gets
                // SetActive, since the early return only applies to objects that already exist.
                guangMu = new GameObject(name).transform;
                guangMu.parent = GSprite.SceneRoot.transform;
            }
            else if (!force && guangMu.gameObject.activeSelf == (isShow != 0))
            {
                return;
            }
            // Any non-zero value means show.
            guangMu.gameObject.SetActive(isShow != 0);
        }

        public void SetGuangMuStateAll(int isShow)
        {
            if (null == CurrentMapData)
            {
                return;
            }
            // The loop runs over a copy of the keys and passes force, so every known wall gets
            // SetActive even if already in that state.
            List<int> ids = new List<int>(CurrentMapData.GuangMuDict.Keys);
            for (int i = 0; i < ids.Count; i++)
            {
                SetGuangMuState(ids[i], isShow, true);
            }
        }

        #endregion 传送点和光幕
    }
}
