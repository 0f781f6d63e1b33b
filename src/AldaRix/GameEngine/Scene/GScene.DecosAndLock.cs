/*
 * Spawns skill-hit and buff effects, picks name colours, toggles visibility, drives the leader's
 * sit, stand and action commands, and chooses sprites to lock onto. Effects are described by an
 * FxResLoaderData (asset, sound, limit flag, position or parent, rotation) and handed to
 * FxResLoader. Callbacks attach the loaded object to a sprite under the decoration code as a
 * string key, and remove it when FxPlayController raises onEnd. The three visibility properties
 * keep backing fields and return early when the value is unchanged. Target search scans
 * ObjectsManager, filters by type, visibility, opposition and a facing cone, and widens the cone
 * from 90 to 180 to 360 degrees.
 */
using System;
using System.Collections.Generic;
using AldaRix.Common;
using AldaRix.Drawing;
using AldaRix.GameEngine.GameCore;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Common;
using AldaRix.GameFramework.Logic;
using Server.Data;
using UnityEngine;
using Point = AldaRix.Drawing.Point;
using static AldaRix.GameEngine.Network.GameInstance;
using AldaRix.GameEngine.Network;
namespace AldaRix.GameEngine.Scene
{
    public partial class GScene
    {
        /// <summary>
        /// Returns the decoration code of a skill's delayed map effect and, when that decoration
        /// has a resource, loads it at the given map point. Returns -1 when the point is too far
        /// from the leader, the skill is unknown, the skill uses DelayDecoToMap, or no positive
        /// duration or decoration code can be found. Callers compare the result with their own
        /// target decoration so the same effect is not spawned twice.
        /// </summary>
        private int AddPoolingDelayDeco(int enemyX, int enemyY, int magicCode)
        {
            // Rejects a point whose distance from the leader on either axis reaches half the map
            // size. Example: map width 10000, leader X 2000, enemy X 7000 gives 5000 >= 5000, so
            // -1.
            if (Math.Abs(enemyX - this.Leader.Coordinate.X) >= this.CurrentMapData.MapWidth / 2 ||
                   Math.Abs(enemyY - this.Leader.Coordinate.Y) >= this.CurrentMapData.MapHeight / 2)
            {
                return -1;
            }
            if (magicCode < 0)
            {
                return -1;
            }

            var magicData = ConfigVO<MagicInfoVO>.Instance.GetData(magicCode);
            if (magicData == null)
            {
                return -1;
            }

            if (magicData.DelayDecoToMap > 0)
            {
                return -1;//非延迟就显示的范围技能，跟其他技能计算逻辑不一样，这里不显示，到服务器下发技能命中时为对方添加收时显示
            }

            // MagicTime is a comma-separated list with one duration per skill level. The entry for
            // the caster's current level is chosen below.
            string magicTime = magicData.MagicTime;
            if (string.IsNullOrEmpty(magicTime)) { return -1; }
            string[] magicTimesArray;
            magicTimesArray = magicTime.Split(',');
            if (magicTimesArray.Length <= 0) { return -1; }
            Server.Data.SkillData skillData = SkillManager.GetSkillDataByID(magicCode);
            // Level index is SkillLevel minus one, clamped to the last entry. Example:
            // "300,400,500" with SkillLevel 5 gives index 4, clamped to 2, so 500. A skill missing
            // from SkillManager uses index 0.
            int level = null != skillData ? skillData.SkillLevel - 1 : 0;
            level = Math.Min(level, magicTimesArray.Length - 1);
            int magicTimeValue = Global.SafeConvertToInt32(magicTimesArray[level]);
            // A zero or negative duration for the chosen level means there is no delayed effect.
            if (magicTimeValue <= 0) { return -1; }

            // Resolves the DelayDecoration field to a decoration code with no sprite as context.
            int delayDecoToMapCode = Global.GetMagicCode(magicData.DelayDecoration, null);
            if (delayDecoToMapCode < 0) { return -1; }

            //解析局部特效
            DecorationVO decoration = ConfigVO<DecorationVO>.Instance.GetData(delayDecoToMapCode);
            // The code is returned even when the decoration has no resource and nothing is loaded,
            // so the caller's duplicate check still applies.
            if (decoration != null && !string.IsNullOrEmpty(decoration.ResName))
            {
                FxResLoaderData fxResLoaderData = new FxResLoaderData();
                fxResLoaderData.assetName = decoration.ResName;
                fxResLoaderData.soundName = decoration.Sound;
                fxResLoaderData.isLimited = decoration.Limit;
                // Map coordinates are scaled by 0.01 onto the Unity X/Z plane at height 0.
                // Example: (1250, 800) becomes (12.5, 0, 8.0).
                fxResLoaderData.localPosition = new UnityEngine.Vector3(enemyX * 0.01f, 0, enemyY * 0.01f);
                new FxResLoader(fxResLoaderData, (data1, go1) =>
                    {
                        if (go1)
                        {
                            // The chosen level duration becomes the effect's play length once the
                            // loader hands back a live object.
                            go1.GetComponent<FxPlayController>().SetDuration(magicTimeValue);
                        }
                    });//fx end
            }
            return delayDecoToMapCode;
        }

        /// <summary>
        /// 命中时在目标身上添加特效
        /// </summary>
        private void AddPoolingHitDecoration(int enemy, int magicCode, Quaternion rotation, int Attacker)
        {
            // -1 means the hit has no target sprite.
            if (enemy == -1)
            {
                return;
            }
            GSprite attackSprite = null;
            // The local player's own role ID resolves to Leader; every other ID is looked up in
            // ObjectsManager.
            if (enemy != Global.Data.RoleID)
            {
                attackSprite = ObjectsManager.FindSprite(enemy);
            }
            else
            {
                attackSprite = Leader;
            }

            if (attackSprite == null) return;
            int ActionDecoration = -1;
            int magicTime = 0;
            // With no positive magic code there is no target decoration, and magicTime stays 0.
            if (magicCode > 0)
            {
                MagicInfoVO magicData = ConfigVO<MagicInfoVO>.Instance.GetData(magicCode);
                //自己的 影响范围及影响光效 优先级最高。
                ActionDecoration = Global.GetMagicCode(magicData.TargetDecoration, attackSprite);
                // Unlike the map-point variant, the whole MagicTime string is converted to one
                // number here, not split per level.
                magicTime = ConvertExt.SafeConvertToInt32(magicData.MagicTime);
            }
            // Asks for the delayed decoration tied to this sprite, passing the current corrected
            // local time and the parsed duration. If it matches the target decoration, the target
            // effect below is skipped.
            int DelayDeco = AddPoolingDelayDeco(attackSprite, magicCode, Global.GetCorrectLocalTime(), magicTime);
            if (ActionDecoration >= 0 && DelayDeco != ActionDecoration)
            {
                DecorationVO decoration = ConfigVO<DecorationVO>.Instance.GetData(ActionDecoration);
                if (decoration != null && !string.IsNullOrEmpty(decoration.ResName))
                {
                    FxResLoaderData fxResLoaderData = new FxResLoaderData();
                    fxResLoaderData.assetName = decoration.ResName;
                    fxResLoaderData.soundName = decoration.Sound;
                    // The limit flag is kept only for sprites other than the leader, so effects on
                    // the leader are never marked limited.
                    fxResLoaderData.isLimited = decoration.Limit && attackSprite.SpriteType != GSpriteTypes.Leader;

                    // Camera shake is turned off for effects on anyone except the leader.
                    if (attackSprite.SpriteType != GSpriteTypes.Leader)
                    {
                        fxResLoaderData.m_isShakeCamera = false;
                    }
                    if (null != attackSprite.The3DGameObject)
                    {
                        // HangPos selects where the effect goes. 0 copies the sprite's local
                        // position without a parent. 1 parents it to the sprite root. 2 parents it
                        // to the child named "buff". 3 parents it to HitPoint, or to the root when
                        // HitPoint is missing. 4 places it at the sprite only when that sprite is
                        // the locked target. Any other value sets neither position nor parent.
                        if (decoration.HangPos == 0)
                        {
                            fxResLoaderData.localPosition = attackSprite.The3DGameObject.transform.localPosition;
                        }

                        if (decoration.HangPos == 1)
                        {
                            fxResLoaderData.parent = attackSprite.The3DGameObject.transform;
                        }
                        else if (decoration.HangPos == 2)
                        {
                            fxResLoaderData.parent = U3DUtils.FindGameObjectByName(attackSprite.The3DGameObject, "buff").transform;
                        }
                        else if (decoration.HangPos == 3)
                        {

                            //光效挂载点
                            if (attackSprite.HitPoint)
                            {
                                fxResLoaderData.parent = attackSprite.HitPoint;

                            }
                            else
                            {
                                fxResLoaderData.parent = attackSprite.The3DGameObject.transform;
                            }
                        }
                        else if (decoration.HangPos == 4)
                        {
                            // HangPos 4 consumes the global lock. Example: with LockedSpriteID
                            // 1001, a hit on 1001 shows the effect and resets the lock to 0, and
                            // the next such hit returns early without loading anything.
                            if (Global.LockedSpriteID == 0 || Global.LockedSpriteID != enemy)
                            {
                                return;
                            }
                            Global.LockedSpriteID = 0;
                            fxResLoaderData.localPosition = attackSprite.The3DGameObject.transform.localPosition;
                        }

                        // Identity means no rotation was supplied. Otherwise the yaw is made
                        // relative to the sprite's own local yaw. Example: yaw 90 on a sprite at
                        // yaw 30 becomes local yaw 60.
                        if (Quaternion.identity != rotation)
                        {
                            Vector3 eulerAngles = rotation.eulerAngles;
                            rotation.eulerAngles = new Vector3(eulerAngles.x, rotation.eulerAngles.y - attackSprite.The3DGameObject.transform.localEulerAngles.y, rotation.eulerAngles.z);
                            fxResLoaderData.localRotation = rotation;
                        }
                    }
                    new FxResLoader(fxResLoaderData, (d, go) =>
                    {
                        if (go && attackSprite != null)
                        {
                            // The effect is registered as a child keyed by the decoration code,
                            // and onEnd removes the same key, so the sprite drops it when playback
                            // ends.
                            attackSprite.AddChild(ActionDecoration.ToString(), go);
                            go.GetComponent<FxPlayController>().onEnd = (sender, obj) =>
                            {
                                attackSprite.RemoveChild(ActionDecoration.ToString());
                            };
                        }
                    });
                }//fx end
            }
        }

        /// <summary>
        /// 技能播放完，命中对方是增加特效
        /// </summary>
        private void AddPoolingHitDecoration(int enemyX, int enemyY, int magicCode)
        {
            // Map-point variant of the hit effect: resolves the target decoration with no sprite
            // context and places it at the hit coordinates.
            MagicInfoVO magicData = ConfigVO<MagicInfoVO>.Instance.GetData(magicCode);

            int ActionWithMyWeaponCode = Global.GetMagicCode(magicData.TargetDecoration, null);

            // The delayed decoration is asked for first. The target decoration is loaded only when
            // it exists and differs from that code.
            int DelayDecoToMapCode = AddPoolingDelayDeco(enemyX, enemyY, magicCode);

            if (ActionWithMyWeaponCode >= 0 && DelayDecoToMapCode != ActionWithMyWeaponCode)
            {
                //解析局部特效
                DecorationVO decoration = ConfigVO<DecorationVO>.Instance.GetData(ActionWithMyWeaponCode);
                if (decoration != null && !string.IsNullOrEmpty(decoration.ResName))
                {
                    FxResLoaderData fxResLoaderData = new FxResLoaderData();
                    fxResLoaderData.assetName = decoration.ResName;
                    fxResLoaderData.soundName = decoration.Sound;
                    fxResLoaderData.isLimited = decoration.Limit;
                    fxResLoaderData.localPosition = new UnityEngine.Vector3(enemyX * 0.01f, 0, enemyY * 0.01f);
                    // Loaded without a callback, so this effect is neither attached to a sprite
                    // nor given a duration here.
                    new FxResLoader(fxResLoaderData);
                }//fx end
            }
        }

        /// <summary>
        /// 添加virtualsprite(播放某一动作)
        /// </summary>
        /// <param name="data"></param>
        public void AddVirtualSprite(VirtualBodyData data)
        {
            // The scene keeps no reference to the new sprite; Init receives the body data that
            // describes it.
            VirtualSprite virtualSprite = new VirtualSprite();
            virtualSprite.Init(data);
        }

        /// <summary>
        /// Sets a sprite's name colour in two steps. First a base colour comes from PK points: a
        /// colour index of 2 or more, or a visible guild enemy, gives the enemy colour; otherwise a
        /// purple name gives grey and anyone else white. Then certain battle maps override that
        /// base colour by side. Wing colour is updated with false in both branches.
        /// </summary>
        private void UpdateNameColor(GSprite sprite, RoleData roleData)
        {
            // roleSprite is null when the sprite is not a RoleSpriteBase. The guild-enemy test and
            // the wing update are then skipped.
            RoleSpriteBase roleSprite = sprite as RoleSpriteBase;
            if (null != sprite && null != roleData)
            {
                int color_idx = AldaRix.GameEngine.Logic.Global.GetNameColorIndexByPKPoints(roleData.PKPoint);
                if (color_idx >= 2 || (roleSprite != null && Global.Data.CanShowBaoHuiEmemyFlag() && Global.Data.IsBangHuiEnemy(roleSprite.CurRoleData.Faction, roleSprite.CurRoleData.ZoneID)))
                {
                    sprite.NameColor = DalbeNo.HexToColorEx(UIConst.NewUI_UInt_RoleColor_Enemy);
                    if (null != roleSprite)
                    {
                        roleSprite.UpdateWingsColor(false);
                    }
                }//end if
                else
                {
                    if (null != roleSprite)
                    {
                        roleSprite.UpdateWingsColor(false);
                    }
                    if (Global.IsPurpleName(roleData))
                    {
                        sprite.NameColor = DalbeNo.HexToColorEx(UIConst.NewUI_UInt_RoleColor_Grey);
                    }
                    else
                    {
                        sprite.NameColor = Color.white;
                    }
                }//end else
                // -1 asks for the current map's UI class. Map classes not listed below keep the
                // base colour.
                SceneUIClasses cls = Global.GetMapSceneUIClass(-1);
                switch (cls)
                {
                    case SceneUIClasses.HuanYingSiYuan:
                    case SceneUIClasses.TieXueLuJing:
                    case SceneUIClasses.DragonBattle:
                    case SceneUIClasses.WangZheXiaGu:
                        {
                            // On these maps only role sprites are recoloured, by whether the
                            // leader's target character treats them as a friend: white for
                            // friends, the enemy colour otherwise.
                            if (null == roleSprite)
                            {
                                break;
                            }
                            if (Global.Data.GameScene.Leader.TargetCharacter.TargetIsFriend(roleSprite.TargetCharacter))
                            {
                                sprite.NameColor = Color.white;
                            }
                            else
                            {
                                sprite.NameColor = DalbeNo.HexToColorEx(UIConst.NewUI_UInt_RoleColor_Enemy);
                            }
                        }
                        break;
                    case SceneUIClasses.LuoLanChengZhan:
                        {
                            // Same faction means white. A local player with faction 0 counts as
                            // having none, so every other role gets the enemy colour, even one
                            // that also has faction 0.
                            if (Global.Data.roleData.Faction != 0 && Global.Data.roleData.Faction == roleData.Faction)
                            {
                                sprite.NameColor = Color.white;
                            }
                            else
                            {
                                sprite.NameColor = DalbeNo.HexToColorEx(UIConst.NewUI_UInt_RoleColor_Enemy);
                            }
                        }
                        break;
                    case SceneUIClasses.ZhanMengZhanChang:
                         {
                             // Same faction rule as LuoLanChengZhan: white only for a shared
                             // non-zero faction.
                             if (Global.Data.roleData.Faction != 0 && Global.Data.roleData.Faction == roleData.Faction)
                             {
                                 sprite.NameColor = Color.white;
                             }
                             else
                             {
                                 sprite.NameColor = DalbeNo.HexToColorEx(UIConst.NewUI_UInt_RoleColor_Enemy);
                             }
                         }
                        break;
                }
            }//end if
        }

        /// <summary>
        /// 判断一个sprite是否在安全区
        /// </summary>
        /// <param name="sprite"></param>
        /// <returns></returns>
        public bool InSafeRegion(GSprite sprite)
        {
            // A null sprite, or one whose coordinate is at or beyond the map width or height, is
            // treated as outside the safe region.
            if (null == sprite)
            {
                return false;
            }

            Point p;
            if (sprite.Coordinate.X >= this.CurrentMapData.MapWidth || sprite.Coordinate.Y >= this.CurrentMapData.MapHeight)
            {
                return false;
            }

            // Converts the sprite coordinate to a grid cell. The cell counts as safe only when its
            // TerrainWithTeleports value is 255.
            p = this.CurrentMapData.CentiMeter2Grid(sprite.Coordinate);
            return (255 == this.CurrentMapData.TerrainWithTeleports[p.X, p.Y]);
        }

        public bool InSafeRegion()
        {
            // Leader shortcut. A null Leader gives false through the null check above.
            return InSafeRegion(this.Leader);
        }

        private void UpdateNaviDeco(GSprite sprite)
        {
            if (null == sprite)
            {
                return;
            }
        }

        public bool IsLeaderVisible
        {
            get { return mIsLeaderVisible; }
            set
            {
                // Same value: nothing is re-shown or re-hidden.
                if (value == mIsLeaderVisible)
                {
                    return;
                }

                mIsLeaderVisible = value;

                // With no Leader the flag is still stored, but nothing is shown or hidden.
                if (null == this.Leader)
                {
                    return;
                }

                if (mIsLeaderVisible)
                {
                    this.Leader.ShowObject();
                }
                else
                {
                    this.Leader.HideObject();
                }
            }
        }//end prop

        public bool IsOtherRoleVisible
        {
            get { return mIsOtherRoleVisible; }
            set
            {
                if (value == mIsOtherRoleVisible)
                {
                    return;
                }

                // Only turning the flag off hides sprites here. Turning it on re-enables only the
                // two HUD flags below.
                mIsOtherRoleVisible = value;

                //隐藏其它所有人物对象
                if (!mIsOtherRoleVisible)
                {
                    DictionaryView<int, GSprite>.Enumerator enumerator = ObjectsManager.GetSpriteEnumerator();
                    while (enumerator.MoveNext())
                    {
                        // Only OtherRoleSprite entries are affected; the leader, monsters and NPCs
                        // are skipped by the cast.
                        OtherRoleSprite sprite = enumerator.Current.Value as OtherRoleSprite;
                        if (null == sprite)
                        {
                            continue;
                        }

                        if (sprite.Visible)
                        {
                            sprite.HideObject();
                            // The counter is decremented only for sprites that were visible, so it
                            // follows the number actually hidden. Fake shadows are disabled for
                            // every other-role sprite, visible or not.
                            VisibleOtherRoleCount--;
                        }

                        sprite.SetFakeShadowEnable(false);
                    }
                }//end if

                // Other roles' HUD and their pets' HUD follow the same flag.
                RoleInfoManager.Instance.EnableOtherRoleHUD = mIsOtherRoleVisible;
                MonsterInfoManager.Instance.EnableOtherPetHUD = mIsOtherRoleVisible;
            }
        }//end prop

        public bool IsMonsterVisible
        {
            get { return mIsMonsterVisible; }
            set
            {
                if (value == mIsMonsterVisible)
                {
                    return;
                }

                mIsMonsterVisible = value;

                DictionaryView<int, GSprite>.Enumerator enumerator = ObjectsManager.GetSpriteEnumerator();
                while (enumerator.MoveNext())
                {
                    GSprite sprite = enumerator.Current.Value;
                    // NPCs and monsters are toggled together, both ways, unlike the other-role
                    // setter.
                    if (sprite.SpriteType != GSpriteTypes.NPC && 
                        sprite.SpriteType != GSpriteTypes.Monster)
                    {
                        continue;
                    }

                    if (mIsMonsterVisible)
                    {
                        sprite.ShowObject();
                    }
                    else
                    {
                        sprite.HideObject();
                    }
                }

                MonsterInfoManager.Instance.EnableMonsterHUD = mIsMonsterVisible;
                // The NPC HUD manager may not exist yet, so its flag is set only when it does.
                if (NPCInfoManager.Instance != null) 
                {
                    NPCInfoManager.Instance.EnableNPCHUD = mIsMonsterVisible;
                }
            }
        }//end prop


        /// <summary>
        /// 角色当前是否处于坐下状态
        /// </summary>
        public bool IsSittingNow()
        {
            // A missing leader or EnableChangMap being false is reported as sitting.
            if (null == this.Leader || !this.EnableChangMap)
            {
                return true;
            }

            return (this.Leader.Action == GActions.Sit);
        }

        /// <summary>
        /// 立刻站立
        /// </summary>
        public void StandNow()
        {
            if (null == this.Leader || !this.EnableChangMap)
            {
                return;
            }

            // A dead role is not stood up.
            if (Global.Data.roleData.LifeV <= 0)
            {
                return; //如果死亡则不处理
            }

            if (GActions.Stand == this.Leader.Action)
            {
                return;//如果已经站着无需作任何处理
            }

            // Stands the leader through InstantStand with -1.
            InstantStand(-1);
        }

        /// <summary>
        /// 设置人物动作
        /// </summary>
        /// <param name="action"></param>
        public void DoAction(GActions action)
        {
            if (null == this.Leader || !this.EnableChangMap)
            {
                return;
            }

            if (Global.Data.roleData.LifeV <= 0)
            {
                return; //如果死亡则不处理
            }

            // The action is set locally first, then sent to the server with the leader's
            // direction, coordinate, enemy target and yaw, and a zero point.
            this.Leader.Action = action;

            //通知服务器
            GameInstance.Game.SpriteAction(this.Leader.Direction, (int)action, this.Leader.Coordinate, this.Leader.EnemyTarget, this.Leader.YAngle, new Point(0, 0));
        }

        /// <summary>
        /// 自动坐下管理
        /// </summary>
        public void AutoSitManager()
        {
            // Sits the leader automatically only when the leader exists, EnableChangMap is set,
            // the role is alive, the leader is not already sitting and auto-fighting is off.
            if (null == this.Leader || !this.EnableChangMap)
            {
                return;
            }

            if (null == this.Leader || !this.EnableChangMap)
            {
                return;
            }

            if (null == Global.Data || null == Global.Data.roleData || Global.Data.roleData.LifeV <= 0)
            {
                return; //如果死亡则不处理
            }

            if (this.Leader.Action == GActions.Sit)
            {
                return;
            }

            if (Global.IsAutoFighting())
            {
                return; //如果处于自动站斗状态
            }

            // Clears the leader's own lock before sitting.
            this.Leader.LockedSpriteID = 0;
            InstantSite();
        }

        public bool IsMoving()
        {
            // Missing data or a dead role counts as not moving.
            if (null == Global.Data || null == Global.Data.roleData || Global.Data.roleData.LifeV <= 0)
            {
                return false; //如果死亡则不处理
            }

            // Movement is detected by a StoryBoard existing for the local role ID.
            if (StoryBoard.ContainStoryBoard(Global.Data.roleData.RoleID))
            {
                return true;
            }

            return false;
        }


        private void AddMaBiStatus(GSprite sprite, RoleData roleData)
        {
            if (null == sprite || null == roleData)
            {
                return;
            }
            if (roleData.DongJieStart <= 0L)
            {
                return;
            }

            if (Global.GetCorrectLocalTime() >= roleData.DongJieStart + roleData.DongJieSeconds * 1000)
            {
                return;
            }
        }

        /// <summary>
        /// Returns the sprite if it is under 200 units from the leader, or inside the radius within
        /// a 120-degree facing cone, then a 240-degree cone. Otherwise it returns null. A null
        /// sprite gives null.
        /// </summary>
        private GSprite JugeSpriteInAngle(GSprite sprite, int radius)
        {
            if (null == sprite)
            {
                return null;
            }
            int distance = (int)MovingUtils.GetTwoPointDistance(this.Leader.Coordinate, sprite.Coordinate);
            if (distance < 200)
            {
                return sprite;
            }

            double nAngleMin = 0, nAngleMax = 360;
            MovingUtils.GetAngleRangeByDirection(this.Leader.Direction, 120, out nAngleMin, out nAngleMax);
            if (MovingUtils.InCircleByAngle(sprite.Coordinate, this.Leader.Coordinate, radius, nAngleMin, nAngleMax))
            {
                return sprite;
            }

            nAngleMin = 0; nAngleMax = 360;
            MovingUtils.GetAngleRangeByDirection(this.Leader.Direction, 240, out nAngleMin, out nAngleMax);
            if (MovingUtils.InCircleByAngle(sprite.Coordinate, this.Leader.Coordinate, radius, nAngleMin, nAngleMax))
            {
                return sprite;
            }
            return null;
        }

        /// <summary>
        /// In JingJiChang the search uses radius 1200, a full 360 degrees, and skips extension ID
        /// 111. Elsewhere it tries 90, then 180, then 360 degrees with the given radius and keeps
        /// the first hit.
        /// </summary>
        private GSprite SeekSpriteToLock(bool isNPC, int radius)
        {
            GSprite resultGSprite = null;
            if (Global.GetMapSceneUIClass() == SceneUIClasses.JingJiChang)
            {
                return _SeekSpriteToLock(isNPC, 1200, 360, true);
            }
            if (null == resultGSprite)
            {
                resultGSprite = _SeekSpriteToLock(isNPC, radius, 90);
                if (null == resultGSprite)
                {
                    resultGSprite = _SeekSpriteToLock(isNPC, radius, 180);
                    if (null == resultGSprite)
                    {
                        resultGSprite = _SeekSpriteToLock(isNPC, radius, 360);
                    }
                }
            }
            return resultGSprite;
        }

        /// <summary>
        /// Auto-lock picks a candidate tier: other players first, then boss monsters, rarity
        /// monsters, and any monster. Only the first non-empty tier is searched, so a nearer
        /// lower-tier monster is ignored once a higher tier has members. JingJiChang forces radius
        /// 1200 and skips the narrow cones.
        /// </summary>
        public GSprite SeekSpriteToAutoLock(int radius)
        {
            GSprite resultGSprite = null;
            bool bIsJingJiChang = (Global.GetMapSceneUIClass() == SceneUIClasses.JingJiChang);
            radius = bIsJingJiChang ? 1200 : radius;
            List<GSprite> list = SeekSpriteToAutoLock(GSpriteTypes.Other, radius);
            if (list.Count == 0)
            {
                list = SeekSpriteToAutoLock(GSpriteTypes.Monster, radius, MonsterTypes.Boss);
            }
            if (list.Count == 0)
            {
                list = SeekSpriteToAutoLock(GSpriteTypes.Monster, radius, MonsterTypes.Rarity);
            }
            if (list.Count == 0)
            {
                list = SeekSpriteToAutoLock(GSpriteTypes.Monster, radius);
            }
            if (null == resultGSprite)
            {
                if (!bIsJingJiChang)
                {
                    // Outside JingJiChang, the tier's nearest sprite in a 90-degree cone wins,
                    // then the nearest in a 180-degree cone, and finally any direction.
                    resultGSprite = SeekSpriteNearest(list, radius, 90);
                    if (resultGSprite == null)
                    {
                        resultGSprite = SeekSpriteNearest(list, radius, 180);
                    }
                }
                if (null == resultGSprite)
                {
                    resultGSprite = SeekSpriteNearest(list, radius, 360);
                }
            }
            return resultGSprite;
        }

        /// <summary>
        /// Collects visible, opposing sprites of one type within the radius, leaving out the
        /// leader. For monsters it also requires a MonsterData entry and an attackable config,
        /// keeps only the requested MonsterType (None accepts all), and skips monsters with a
        /// master and, in JingJiChang, extension ID 111.
        /// </summary>
        private List<GSprite> SeekSpriteToAutoLock(GSpriteTypes spriteType, int radius, MonsterTypes monsterType = MonsterTypes.None)
        {
            Dictionary<string, AldaRix.GameEngine.Interface.IObject>.Enumerator enumerator = ObjectsManager.GetEnumerator();
            List<GSprite> list = new List<GSprite>();
            while (enumerator.MoveNext())
            {
                GSprite sprite = enumerator.Current.Value as GSprite;
                if (null == sprite)
                {
                    continue;
                }

                if (sprite.SpriteType == GSpriteTypes.Leader)
                {
                    continue;
                }

                // Opposition uses the leader's safe-region state and the map's PK mode.
                if (!Global.IsOpposition(this.Leader, sprite, this.Leader.IsInSafeRegion, CurrentMapData.PKMode))
                {
                    continue;
                }

                //排除守方NPC、雕像、召唤兽
                if (sprite.SpriteType == GSpriteTypes.Monster)
                {
                    Server.Data.MonsterData monsterData = null;
                    if (Global.Data.SystemMonsters.TryGetValue(sprite.RoleID, out monsterData))
                    {
                        MonsterVO mData = ConfigVO<MonsterVO>.Instance.GetData(sprite.ExtensionID);
                        if (mData != null && !mData.CanBeAttack())
                        {
                            continue;
                        }

                        if (monsterData.MasterRoleID != 0 || (Global.GetMapSceneUIClass() == SceneUIClasses.JingJiChang && sprite.ExtensionID == 111))
                        {
                            continue;//吃瓜，雕像，召唤兽都没战斗意义
                        }
                    }
                    else
                    {
                        // Monsters with no MonsterData entry in SystemMonsters are never
                        // candidates.
                        continue;
                    }
                }

                if (false == sprite.Visible)
                {
                    continue;
                }

                if (sprite.SpriteType == spriteType)
                {
                    int nDistance = (int)MovingUtils.GetTwoPointDistance(this.Leader.Coordinate, sprite.Coordinate);
                    if (nDistance <= radius)
                    {
                        if (spriteType == GSpriteTypes.Monster)
                        {
                            if (sprite.MonsterType == monsterType || monsterType == MonsterTypes.None)
                            {
                                list.Add(sprite);
                            }
                        }
                        else
                        {
                            list.Add(sprite);
                        }
                    }
                }
            }

            return list;
        }

        private GSprite SeekSpriteNearest(List<GSprite> list, int radius, double angleLimit)
        {
            // A single candidate is returned at once, without the cone or radius test.
            GSprite resultGSprite = list.Count == 1 ? list[0] : null;
            if (resultGSprite == null)
            {
                double nDistanceMin = 0;
                double nAngleMin = 0, nAngleMax = 360;
                // With several candidates, only those inside the radius and the facing cone are
                // compared, and the nearest wins. Ties keep the earlier list entry because only a
                // strictly smaller distance replaces it. An empty list or no match gives null.
                MovingUtils.GetAngleRangeByDirection(this.Leader.Direction, angleLimit, out nAngleMin, out nAngleMax);
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i] == null)
                    {
                        continue;
                    }
                    if (!MovingUtils.InCircleByAngle(list[i].Coordinate, this.Leader.Coordinate, radius, nAngleMin, nAngleMax))
                    {
                        continue;
                    }
                    double nDistance = MovingUtils.GetTwoPointDistance(this.Leader.Coordinate, list[i].Coordinate);
                    if (null == resultGSprite)
                    {
                        resultGSprite = list[i];
                        nDistanceMin = nDistance;
                    }
                    else if (nDistance < nDistanceMin)
                    {
                        resultGSprite = list[i];
                        nDistanceMin = nDistance;
                    }
                }
            }
            return resultGSprite;
        }

        /// <summary>
        /// Two modes share one scan. NPC mode returns the nearest NPC, FakeRole of type None or
        /// DiaoXiang2, or Statue. Enemy mode returns an opposing sprite by priority: other players,
        /// then BOSS, then rarity monsters, then the rest. A higher tier replaces a lower one at
        /// any distance inside the radius; within the same tier the nearer sprite wins.
        /// </summary>
        private GSprite _SeekSpriteToLock(bool isNPC, int radius, double angleLimit = 0, bool IsIgnorCallMonster = false)
        {
            if (Global.Data.roleData.LifeV <= 0) //如果死亡则不处理
            {
                return null;
            }

            GSprite minTargetSprite = null;   //最近的NPC
            GSprite minGSpirte = null;        //最近的GSprite对象

            // Holds the best distance for NPC mode; nMinDistance holds it for enemy mode.
            int nMinXDistance = int.MaxValue; //水平方向最小距离
            int nMinDistance = int.MaxValue;  //绝对方向最小距离

            double nAngleMin = 0, nAngleMax = 360;
            // The default angleLimit of 0 is passed through unchanged; the cone it produces
            // depends on GetAngleRangeByDirection.
            MovingUtils.GetAngleRangeByDirection(this.Leader.Direction, angleLimit, out nAngleMin, out nAngleMax);

            Dictionary<string, AldaRix.GameEngine.Interface.IObject>.Enumerator enumerator = ObjectsManager.GetEnumerator();
            while (enumerator.MoveNext())
            {
                if (!(enumerator.Current.Value is GSprite)) continue;
                GSprite sprite = enumerator.Current.Value as GSprite;
                //排除无碰撞的怪物
                if (sprite.SpriteType == GSpriteTypes.Monster &&
                    (sprite.MonsterType == MonsterTypes.CaiJi || sprite.MonsterType == MonsterTypes.CaiJiByTime))
                {
                    continue;
                }
                if (sprite.SpriteType == GSpriteTypes.Monster)
                {
                    Server.Data.MonsterData monsterData = null;
                    if (Global.Data.SystemMonsters.TryGetValue(sprite.RoleID, out monsterData))
                    {
                        MonsterVO mData = ConfigVO<MonsterVO>.Instance.GetData(sprite.ExtensionID);
                        if (mData != null && !mData.CanBeAttack())
                        {
                            continue;
                        }

                        // A monster with a master is skipped. Extension ID 111 is skipped only
                        // when IsIgnorCallMonster is set, as in JingJiChang.
                        if (monsterData.MasterRoleID != 0 || (IsIgnorCallMonster && sprite.ExtensionID == 111))
                        {
                            continue;//吃瓜，雕像，召唤兽都没战斗意义
                        }
                    }
                    else
                    {
                        continue;
                    }

                }
                if (false == sprite.Visible)
                {
                    continue;
                }

                if (sprite.SpriteType == GSpriteTypes.Leader)
                {
                    continue;
                }

                // The cone and radius filter applies to both NPC and enemy modes.
                if (!MovingUtils.InCircleByAngle(sprite.Coordinate, this.Leader.Coordinate, radius, nAngleMin, nAngleMax)) //如果光标与NPC方向相反 
                {
                    continue;
                }

                if (isNPC)
                {
                    if (sprite.SpriteType == GSpriteTypes.NPC)
                    {
                        int nDistance = (int)MovingUtils.GetTwoPointDistance(this.Leader.Coordinate, sprite.Coordinate);
                        if (nDistance < nMinXDistance)
                        {
                            nMinXDistance = nDistance;
                            minTargetSprite = sprite;
                        }
                    }
                    else if (sprite.SpriteType == GSpriteTypes.FakeRole)
                    {
                        if (FakeRoleTypes.None == sprite.FakeRoleType || sprite.FakeRoleType == FakeRoleTypes.DiaoXiang2)
                        {
                            int nDistance = (int)MovingUtils.GetTwoPointDistance(this.Leader.Coordinate, sprite.Coordinate);
                            if (nDistance < nMinXDistance)
                            {
                                nMinXDistance = nDistance;
                                minTargetSprite = sprite;
                            }
                        }

                    }
                    // 增加雕像检测
                    else if (sprite.SpriteType == GSpriteTypes.Statue)
                    {
                        int nDistance = (int)MovingUtils.GetTwoPointDistance(this.Leader.Coordinate, sprite.Coordinate);
                        if (nDistance < nMinXDistance)
                        {
                            nMinXDistance = nDistance;
                            minTargetSprite = sprite;
                        }
                    }
                }
                else
                {
                    // Opposition is tested with the safe-region flag set to false, unlike
                    // auto-lock, which passes the leader's IsInSafeRegion.
                    if (!Global.IsOpposition(this.Leader, sprite, false, CurrentMapData.PKMode))
                    {
                        continue;
                    }

                    int nDistance = (int)MovingUtils.GetTwoPointDistance(this.Leader.Coordinate, sprite.Coordinate);
                    // The first opposing sprite within the radius becomes the initial best,
                    // whatever its tier.
                    if (null == minGSpirte && nDistance <= radius && nDistance < nMinDistance)
                    {
                        nMinDistance = nDistance;
                        minGSpirte = sprite;
                    }
                    //附加权重检查其它玩家
                    else if (sprite.SpriteType == GSpriteTypes.Other)
                    {
                        // A player replaces any non-player best within the radius. Against another
                        // player, only a nearer one wins.
                        if (minGSpirte.SpriteType != GSpriteTypes.Other)
                        {
                            if (nDistance <= radius)
                            {
                                nMinDistance = nDistance;
                                minGSpirte = sprite;
                            }
                        }
                        else
                        {
                            if (nDistance <= radius && nDistance < nMinDistance)
                            {
                                nMinDistance = nDistance;
                                minGSpirte = sprite;
                            }
                        }
                    }
                    //附加权重检查BOSS
                    else if (sprite.SpriteType == GSpriteTypes.BOSS)
                    {
                        // A BOSS never replaces a player. It replaces any non-BOSS best, and
                        // replaces a BOSS only when nearer.
                        if (minGSpirte.SpriteType != GSpriteTypes.Other)
                        {
                            if (minGSpirte.SpriteType != GSpriteTypes.BOSS)
                            {
                                if (nDistance <= radius)
                                {
                                    nMinDistance = nDistance;
                                    minGSpirte = sprite;
                                }
                            }
                            else
                            {
                                if (nDistance <= radius && nDistance < nMinDistance)
                                {
                                    nMinDistance = nDistance;
                                    minGSpirte = sprite;
                                }
                            }
                        }
                    }
                    //附加权重检查珍稀怪
                    else if (sprite.SpriteType == GSpriteTypes.Monster && sprite.MonsterType == MonsterTypes.Rarity)
                    {
                        // A rarity monster never replaces a player or a BOSS. Example: best is a
                        // normal monster at 300 and a rarity monster sits at 500 within radius
                        // 600, so the rarity monster becomes the best.
                        if (minGSpirte.SpriteType != GSpriteTypes.Other && minGSpirte.SpriteType != GSpriteTypes.BOSS)
                        {
                            if (minGSpirte.MonsterType != MonsterTypes.Rarity)
                            {
                                if (nDistance <= radius)
                                {
                                    nMinDistance = nDistance;
                                    minGSpirte = sprite;
                                }
                            }
                            else
                            {
                                if (nDistance <= radius && nDistance < nMinDistance)
                                {
                                    nMinDistance = nDistance;
                                    minGSpirte = sprite;
                                }
                            }
                        }
                    }
                    //检查普通怪
                    else if (minGSpirte.SpriteType != GSpriteTypes.Other && minGSpirte.SpriteType != GSpriteTypes.BOSS && minGSpirte.MonsterType != MonsterTypes.Rarity && nDistance <= radius && nDistance < nMinDistance)
                    {
                        // An ordinary sprite replaces the best only when the best is also ordinary
                        // and this one is strictly nearer.
                        nMinDistance = nDistance;
                        minGSpirte = sprite;
                    }
                }
            }

            if (isNPC)
            {
                return minTargetSprite;
            }
            else
            {
                return minGSpirte;
            }
        }//end method

        /// <summary>
        /// Shows a timed buff effect on a sprite until startTicks plus slotSeconds times 1000 is
        /// reached. Example: start 100000, slotSeconds 5 gives an end of 105000; at 103000 the
        /// effect is loaded, at 105000 it is not. With the default slotSeconds of 0, the effect is
        /// already over once the current time reaches startTicks.
        /// </summary>
        private void AddPoolingDeco(GSprite sprite, int buffCode, long startTicks, int slotSeconds = 0)
        {
            if (Global.GetCorrectLocalTime() >= startTicks + slotSeconds * 1000)
            {
                return;
            }

            // Any existing effect under the same buff code is removed first, so reapplying a buff
            // replaces it instead of stacking.
            sprite.RemoveChild(buffCode.ToString());

            DecorationVO decoration = ConfigVO<DecorationVO>.Instance.GetData(buffCode);
            if (decoration != null && !string.IsNullOrEmpty(decoration.ResName))
            {
                FxResLoaderData fxResLoaderData = new FxResLoaderData();
                fxResLoaderData.assetName = decoration.ResName;
                fxResLoaderData.soundName = decoration.Sound;
                fxResLoaderData.isLimited = decoration.Limit && sprite.SpriteType != GSpriteTypes.Leader;

                // Only HangPos 1 gets a parent. Other values log an error and still load the
                // effect with no parent or position.
                if (decoration.HangPos == 1)
                {
                    fxResLoaderData.parent = sprite.The3DGameObject.transform;
                }
                else
                {
                    Debug.LogError("Unhandled situation : buff deco doesn't hang on a sprite");
                }

                new FxResLoader(fxResLoaderData, (d, go) =>
                    {
                        if (go && sprite != null)
                        {
                            sprite.AddChild(buffCode.ToString(), go);
                            // The duration is the full slotSeconds, not the time left before
                            // expiry, and onEnd removes the child under the buff code key.
                            go.GetComponent<FxPlayController>().SetDuration(slotSeconds);
                            go.GetComponent<FxPlayController>().onEnd = (sender, obj) =>
                            {
                                sprite.RemoveChild(buffCode.ToString());
                            };
                            go.GetComponent<FxPlayController>().SetDuration(slotSeconds);
                        }
                    });//fx end
            }
        }
    }
}
