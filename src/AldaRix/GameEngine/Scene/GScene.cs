/*
 * Applies server notifications to the client scene: hits, spell casts, revivals, life and mana
 * refreshes, sprites leaving, and equipment changes on other players. Each Server method returns
 * at once until EnableChangMap is set. It then finds the sprite through ObjectsManager.FindSprite
 * and updates the matching record in Global.Data: roleData for the leader, or OtherRoles,
 * SystemMonsters, BiaoChes, JunQis, FakeRoles or StatueRoles for everyone else. After that it
 * drives the visuals: actions, life bars, effects, slow motion and cut-scene events. The Server
 * methods catch every exception and log it through MUDebug.LogException. The Reload methods patch
 * another player's RoleCommonUseIntPamams and rebuild the body with ChangeBodyCode.
 */
using AldaRix.Drawing;
using AldaRix.GameEngine.Decoration;
using AldaRix.GameEngine.GameCore;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework;
using AldaRix.GameFramework.Logic;
using ICSharpCode.SharpZipLib.Zip.Compression;
using Server;
using Server.Data;
using Server.Tools;
using System;
using System.Collections.Generic;
using TMAudio;
using UnityEngine;

namespace AldaRix.GameEngine.Scene
{
    public partial class GScene
    {
        #region 服务器命令

        #region ServerInjured

        /// <summary>
        /// 服务器通知角色受到攻击
        /// </summary>
        /// <param name="attackerRoleID">攻击方ID</param>
        /// <param name="injuredRoleID">被打击方ID</param>
        /// <param name="burst">是否暴击</param>
        /// <param name="injuredRoleLife">被击后剩余的生命值</param>
        /// <param name="attackerLevel">攻击方的等级</param>
        public void ServerInjured(int attackerRoleID, int injuredRoleID, int burst, int injure,
            double injuredRoleLife, int attackerLevel, int toHitGridX, int toHitGridY)
        {
            // Everything runs inside one try block, so a failed lookup or effect load at any step
            // is logged and later steps of this hit are skipped.
            try
            {
                if (!EnableChangMap)
                {
                    //地图未初始化
                    return;
                }

                // Either sprite may be null when it is not loaded on this client; every later use
                // of attackerSprite or injuredSprite checks for null first.
                GSprite attackerSprite, injuredSprite;
                // The -1024 sentinel marks a special attacker. When attackerRoleID equals it, the
                // injured sprite gets ShowThunderInjuredEffect and a body flash instead of the
                // normal attacker handling.
                int attackerSpirteID = -1024;
                injuredSprite = ObjectsManager.FindSprite(injuredRoleID);
                attackerSprite = ObjectsManager.FindSprite(attackerRoleID);
                // Only the -1024 sentinel or a positive attacker ID is recorded as the leader's
                // last attacker; an attacker ID of 0 or another negative value skips this step.
                if (attackerRoleID == -1024 || 0 < attackerRoleID)
                {
                    if (injuredRoleID == Global.Data.roleData.RoleID)
                    {
                        // The attacker ID, and its VSName when the attacker sprite is loaded, are
                        // stored before RelifeLogic.RefreshRelife runs. If no sprite is loaded,
                        // strAttackName keeps whatever value it held before.
                        Global.Data.nAttackRoleID = attackerRoleID;
                        if (attackerSprite != null)
                        {
                            Global.Data.strAttackName = attackerSprite.VSName;
                        }

                        //刷新复活铭牌
                        RelifeLogic.RefreshRelife();
                    }
                }

                // The leader takes its data from Global.Data.roleData. Every other target is
                // looked up in the shared dictionaries in the else branch.
                if (injuredRoleID == Global.Data.roleData.RoleID)
                {
                    // The old and new life are logged before LifeV is overwritten, so the log sees
                    // the change. The cast drops the fraction: 37.9 becomes 37.
                    int temp = Global.Data.roleData.LifeV;
                    int cActual = (int)injuredRoleLife;
                    GameSecRoundEndFlowLogHpMp.SafeLogRoleHP(temp, cActual);
                    Global.Data.roleData.LifeV = (int)injuredRoleLife;

                    // Hits from the -1024 sentinel add the thunder effect. The flash is only
                    // invoked when the leader's BodyObject exists.
                    if (attackerRoleID == attackerSpirteID)
                    {
                        ShowThunderInjuredEffect(injuredSprite);
                        if (injuredSprite != null && injuredSprite.BodyObject != null)
                        {
                            injuredSprite.InvokeBodyFlash();
                        }
                    }
                    // OnLeaderInjured gets the raw burst and damage values and the attacker ID; it
                    // runs after LifeV is updated.
                    OnLeaderInjured(burst, injure, attackerRoleID);

                    // The check reads the LifeV just written. Zero or negative life starts the
                    // leader-death effects.
                    if (Global.Data.roleData.LifeV <= 0)
                    {
                        SceneUIClasses sceneUIClass = Global.GetMapSceneUIClass(-1);
                        // In the JingJiChang scene, a leader death plays slow motion for the
                        // JJCSMT parameter and fires the cut-scene event named by FuSlow. A kill
                        // on another player uses ShengSlow instead.
                        if (sceneUIClass == SceneUIClasses.JingJiChang)
                        {
                            float time = ConfigSystemParam.GetSystemParamFloatByName("JJCSMT");
                            SlowMotionEffect.StartEffect(time);
                            Super.CgCtrl.TriggleCgEvent(ConfigSystemParam.GetSystemParamIntNumByName("FuSlow"));
                        }

                        // The "killed by" hint only appears when the attacker is another player
                        // (GSpriteTypes.Other); monster kills show no text.
                        if (attackerSprite != null && attackerSprite.SpriteType == GSpriteTypes.Other)
                        {
                            Super.HintMainText(string.Format(TMLocalization.Get("STR_WANJIAJIDAOLIAOWO2269"), attackerSprite.ShowName));
                        }
                    }
                    if (Leader != null)
                    {
                        // A hit with zero or negative damage does not switch the leader to the
                        // Injured action.
                        if (injure > 0)
                        {
                            Leader.Action = GActions.Injured;
                        }
                        // Knock-back needs both grid coordinates positive: (12, 7) moves the
                        // leader, while (0, 7) or (12, 0) does not.
                        if (toHitGridX > 0 && toHitGridY > 0)
                        {
                            HitFlySprite(Leader, new Point(toHitGridX, toHitGridY));
                        }
                        // The leader's kill notice passes ExtensionID 0. The notice for other
                        // sprites passes the sprite's own ExtensionID.
                        if (injuredRoleLife <= 0 && KillSpriteNotify != null && injuredSprite != null)
                        {
                            KillSpriteNotify(this, new SpriteNotifyEventArgs
                            {
                                RoleID = injuredSprite.RoleID,
                                SpriteType = injuredSprite.SpriteType,
                                ShowDlg = false,
                                ExtensionID = 0
                            });
                        }
                    }

                    // A monster that hits the leader turns to attack through CheckAttackAction.
                    // Its ID is kept in AttackingMeMonsterID.
                    if (attackerSprite != null && attackerSprite.SpriteType == GSpriteTypes.Monster)
                    {
                        attackerSprite.CheckAttackAction();
                        AttackingMeMonsterID = attackerSprite.RoleID;
                    }

                    // Any loaded attacker is recorded as a rival and gets its life and holy-shield
                    // bars shown, so the leader can see who is hitting.
                    if (attackerSprite != null)
                    {
                        Global.Data.GameScene.RecordLeaderRival(attackerRoleID);
                        attackerSprite.ShowLifeBar();
                        attackerSprite.ShowHolyShieldBar();
                    }
                    //刷新玩家头像
                    RoleInfoManager.Instance.UpdateRoleLife(Leader, true);
                }
                else
                {
                    // monsterData is declared at this level because the Boss drop-owner check
                    // further down reads it after the lookup chain.
                    MonsterData monsterData = null;
                    //Other Roles..
                    RoleData otherRoleData;
                    // The lookup order is OtherRoles, SystemMonsters, BiaoChes, JunQis, FakeRoles,
                    // StatueRoles, and the first match wins. An ID found in none of them still
                    // gets the sprite visuals below.
                    if (Global.Data.OtherRoles.TryGetValue(injuredRoleID, out otherRoleData))
                    {
                        // Other players keep an int life, so the fraction of injuredRoleLife is
                        // dropped here.
                        otherRoleData.LifeV = (int)injuredRoleLife;
                        if (injuredSprite != null)
                        {
                            // For the -1024 sentinel, the thunder effect is shown on the injured
                            // player as well.
                            if (attackerRoleID == attackerSpirteID)
                            {
                                ShowThunderInjuredEffect(injuredSprite);
                                if (attackerRoleID != Global.Data.roleData.RoleID)
                                {
                                    injuredSprite.InvokeBodyFlash();
                                }
                            }
                        }
                    }
                    else if (Global.Data.SystemMonsters.TryGetValue(injuredRoleID, out monsterData))
                    {
                        //记录怪物的生命和攻击数值
                        double beforeMonsterLife = monsterData.LifeV;
                        // Monster life stays a double. The damage is logged from the old and new
                        // values before LifeV is replaced.
                        double afterMonsterLife = injuredRoleLife;
                        GameSecRoundEndFlowLogHpMp.SafeLogEnemyDamage(beforeMonsterLife, afterMonsterLife, monsterData);
                        monsterData.LifeV = injuredRoleLife;
                        // A monster whose MasterRoleID equals the player's RoleID hitting
                        // something sends a simulated left click on the injured sprite to
                        // PlayZone, with a null sender.
                        if (attackerSprite != null && attackerSprite.SpriteType == GSpriteTypes.Monster && injuredSprite != null)
                        {
                            MonsterSprite attakcerMSprite = attackerSprite as MonsterSprite;
                            if (attakcerMSprite != null && attakcerMSprite.MData.MasterRoleID == Global.Data.RoleID)
                            {
                                SpriteNotifyEventArgs e = new SpriteNotifyEventArgs();
                                e.RoleID = injuredRoleID;
                                e.SpriteType = injuredSprite.SpriteType;
                                PlayZone.GetInstance().LeftButtonClickOnSprite(null, e);
                            }
                        }
                        // OnMonsterLifeChange runs only when the sprite really is a MonsterSprite;
                        // the as-cast gives null otherwise.
                        if (injuredSprite != null && injuredSprite.SpriteType == GSpriteTypes.Monster)
                        {
                            MonsterSprite ms = injuredSprite as MonsterSprite;
                            if (ms != null)
                            {
                                ms.OnMonsterLifeChange();
                            }
                            // Hits from anyone but the leader switch the monster to Injured. The
                            // flash is added only when the attacker is a monster owned by the
                            // leader.
                            if (attackerRoleID != Leader.RoleID)
                            {
                                injuredSprite.Action = GActions.Injured;
                                //有主怪和无主怪受伤转身动作
                                //主角打怪闪白 
                                if (Global.Data.SystemMonsters.TryGetValue(attackerRoleID, out MonsterData attackerMonsterData) && attackerMonsterData.MasterRoleID == Leader.RoleID)
                                {
                                    injuredSprite.InvokeBodyFlash();
                                }
                            }
                        }
                    }
                    else if (Global.Data.BiaoChes.TryGetValue(injuredRoleID, out BiaoCheData biaoCheData))
                    {
                        // Escort carts, flags, fake roles and statues only store the truncated
                        // life; their visuals come from the shared block below.
                        biaoCheData.CurrentLifeV = (int)injuredRoleLife;
                    }
                    else if (Global.Data.JunQis.TryGetValue(injuredRoleID, out JunQiData junqiData))
                    {
                        junqiData.CurrentLifeV = (int)injuredRoleLife;
                    }
                    else if (Global.Data.FakeRoles.TryGetValue(injuredRoleID, out FakeRoleData fakeData))
                    {
                        fakeData.MyRoleDataMini.LifeV = (int)injuredRoleLife;
                    }
                    else if (Global.Data.StatueRoles.TryGetValue(injuredRoleID, out StatueRoleData statueData))
                    {
                        statueData.MyRoleDataMini.LifeV = (int)injuredRoleLife;
                    }
                    // The rest of the method applies to every non-leader target that has a loaded
                    // sprite, whichever dictionary it came from.
                    if (injuredSprite != null)
                    {
                        if (attackerSprite != null && attackerSprite.SpriteType == GSpriteTypes.Monster)
                        {
                            //让怪物转向攻击者
                            attackerSprite.CheckAttackAction();
                        }
                        // While the target is alive, its bars are shown and the Boss drop-owner
                        // hint may appear. At zero or below, the bar is hidden and the death steps
                        // run.
                        if (injuredRoleLife > 0)
                        {
                            // The hint is only considered when the leader itself hits a monster.
                            if (attackerRoleID == Global.Data.RoleID && injuredSprite.SpriteType == GSpriteTypes.Monster)
                            {
                                if (injuredSprite.MonsterType == MonsterTypes.Boss)
                                {
                                    MonsterSprite monster = injuredSprite as MonsterSprite;
                                    // The hint shows when the leader hits a Belong 4 Boss that has
                                    // another Attacker_RoleID, and the owning team is 0 or is not
                                    // the leader's team.
                                    if (monster != null && monster.monsterVo.Belong == 4)
                                    {
                                        //玩家击打了已被击打野外掉落归属的boss
                                        if (monsterData.Attacker_RoleID != Global.Data.RoleID && (monsterData.BelongTeamId != Global.Data.roleData.TeamID || monsterData.BelongTeamId == 0))
                                        {
                                            //给非归属玩家的提示
                                            if (this.toastStartTime == 0)
                                            {
                                                Super.HintMainText(TMLocalization.Get("STR_DANGQIANDIAOLUOBUSHU2270"));
                                                this.toastStartTime = Time.realtimeSinceStartup;
                                            }
                                            else if (Time.realtimeSinceStartup - toastStartTime >= PickUpDeltaTime)
                                            {
                                                Super.HintMainText(TMLocalization.Get("STR_DANGQIANDIAOLUOBUSHU2270"));
                                                this.toastStartTime = Time.realtimeSinceStartup;
                                            }
                                        }
                                    }
                                }
                                else if (this.toastStartTime != 0)
                                {
                                    // Hitting a non-Boss monster resets the timer, so the next
                                    // qualifying Boss hit shows the hint at once.
                                    this.toastStartTime = 0;
                                }
                            }

                            injuredSprite.ShowLifeBar();
                            injuredSprite.ShowHolyShieldBar();
                        }
                        else
                        {
                            injuredSprite.HideLifeBar();
                        }
                        // Knock-back uses the same rule as for the leader: both grid coordinates
                        // must be positive.
                        if (toHitGridX > 0 && toHitGridY > 0)
                        {
                            HitFlySprite(injuredSprite, new Point(toHitGridX, toHitGridY));
                        }
                        // Death handling only runs once a subscriber to KillSpriteNotify exists,
                        // and it fires that event first.
                        if (injuredRoleLife <= 0 && KillSpriteNotify != null)
                        {
                            KillSpriteNotify(this, new SpriteNotifyEventArgs
                            {
                                RoleID = injuredSprite.RoleID,
                                SpriteType = injuredSprite.SpriteType,
                                ShowDlg = false,
                                ExtensionID = injuredSprite.ExtensionID
                            });
                            // The dead sprite flashes and drops its own target lock.
                            injuredSprite.InvokeBodyFlash();

                            //玩家死亡清除目标
                            injuredSprite.LockedSpriteID = 0;

                            StoryBoard sb = StoryBoard.FindStoryBoard(injuredSprite.RoleID);
                            // A storyboard flagged NoAction is left in place; any other storyboard
                            // for this role is removed.
                            if (sb != null && !sb.NoAction)
                            {
                                StoryBoard.RemoveStoryBoard(injuredSprite.RoleID);
                            }
                            if (injuredSprite.SpriteType == GSpriteTypes.Monster)
                            {
                                // monsterInfo, looked up by ExtensionID, supplies the hit sound
                                // and the DieAnimation and DieSlowAction flags used below.
                                MonsterVO monsterInfo = ConfigVO<MonsterVO>.Instance.GetData(injuredSprite.ExtensionID);
                                LeaderDecoManager.Inst.OnMonsterDead(injuredSprite.ExtensionID);

                                TMAudioManager.Instance.PlaySound(monsterInfo.HitSound, 1.0F, 0);

                                SceneUIClasses sceneClass = Global.GetMapSceneUIClass(-1);
                                // LevelPTLogic is told about the death only when the scene class
                                // is valid, an instance exists, and isOpen returns true.
                                if (sceneClass != SceneUIClasses.Invalid)
                                {
                                    LevelPTLogic levelPTlogic = LevelPTLogic.Instance;
                                    if (levelPTlogic != null)
                                    {
                                        if (levelPTlogic.isOpen())
                                        {
                                            levelPTlogic.OnMonsterDead(injuredSprite.ExtensionID);
                                        }
                                    }
                                }

                                // For the six Boss-like types, the Boss speech UI is closed. The
                                // BossDeadCg event fires only when the config sets DieAnimation to
                                // 1.
                                if (injuredSprite.MonsterType == MonsterTypes.Boss || injuredSprite.MonsterType == MonsterTypes.Rarity || injuredSprite.MonsterType == MonsterTypes.BingBoss ||
                                   injuredSprite.MonsterType == MonsterTypes.HuoBoss || injuredSprite.MonsterType == MonsterTypes.TieXueBingBoss || injuredSprite.MonsterType == MonsterTypes.TieXueHuoBossBoss)
                                {
                                    //如果死亡的怪物是Boss，当然要关闭Boss的怪物说话UI
                                    BossSayUILogic.ClossBossSay(injuredSprite.RoleID);
                                    if (monsterInfo.DieAnimation == 1)
                                    {
                                        //Boss死亡的时候，要弹出剧情对话框
                                        Super.CgCtrl.TriggleCgEvent(ConfigSystemParam.GetSystemParamIntNumByName("BossDeadCg"));
                                    }
                                }

                                // Slow motion on death covers a wider list of types, including
                                // Task and Noraml, and needs DieSlowAction set to 1.
                                if (injuredSprite.MonsterType == MonsterTypes.Boss || injuredSprite.MonsterType == MonsterTypes.Rarity || injuredSprite.MonsterType == MonsterTypes.Task || injuredSprite.MonsterType == MonsterTypes.Noraml || injuredSprite.MonsterType == MonsterTypes.BingBoss ||
                                  injuredSprite.MonsterType == MonsterTypes.HuoBoss || injuredSprite.MonsterType == MonsterTypes.TieXueBingBoss || injuredSprite.MonsterType == MonsterTypes.TieXueHuoBossBoss)
                                {
                                    if (monsterInfo.DieSlowAction == 1)
                                    {
                                        SlowMotionEffect.StartEffect(ConfigSystemParam.GetSystemParamFloatByName("SlowMotionTime"));
                                    }
                                }

                                // <NewBuff 怪物死亡移除怪物身上的buff光效
                                NewBuffManager.RemoveAllBuffEffect(injuredSprite);
                                // NewBuff>
                            }
                            else if (injuredSprite.SpriteType == GSpriteTypes.Other)
                            {
                                SceneUIClasses sceneUIClass = Global.GetMapSceneUIClass(-1);
                                if (sceneUIClass == SceneUIClasses.JingJiChang)
                                {
                                    float time = ConfigSystemParam.GetSystemParamFloatByName("JJCSMT");
                                    SlowMotionEffect.StartEffect(time);
                                    Super.CgCtrl.TriggleCgEvent(ConfigSystemParam.GetSystemParamIntNumByName("ShengSlow"));
                                }
                            }

                            // A damage value of exactly 28 uses ExternalDeath. Every other value
                            // plays the normal Death action.
                            if (injure != 28)
                            {
                                injuredSprite.Action = GActions.Death;
                            }
                            else
                            {
                                injuredSprite.ExternalDeath();
                            }

                            if (attackerSprite != null)
                            {
                                // The attacker drops its lock only if it was locked on this
                                // sprite, so a lock on another target is kept.
                                if (attackerSprite.LockedSpriteID == injuredSprite.RoleID)
                                {
                                    attackerSprite.LockedSpriteID = 0;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MUDebug.LogException(ex);
            }
        }
        public void ShowThunderInjuredEffect(GSprite sprite)
        {
            // A null sprite or a missing config entry for decoration 100008 ends the call without
            // loading anything.
            if (sprite == null)
            {
                return;
            }
            int decorationID = 100008;
            DecorationVO cachingDecoConfig = ConfigVO<DecorationVO>.Instance.GetData(decorationID);
            if (cachingDecoConfig == null)
            {
                return;
            }
            // Any existing effect under the key "100008" is removed first, so repeated hits
            // replace the effect instead of stacking copies.
            sprite.RemoveChild(decorationID.ToString());
            FxResLoaderData loadData = new FxResLoaderData();
            loadData.assetName = cachingDecoConfig.ResName;
            loadData.soundName = cachingDecoConfig.Sound;
            // The Limit flag from config applies to every sprite except the leader; the leader's
            // effect is never limited.
            loadData.isLimited = cachingDecoConfig.Limit && !(sprite.SpriteType == GSpriteTypes.Leader);
            // Only HangPos 1 sets a parent. With any other HangPos the parent stays null and the
            // method returns without loading.
            if (cachingDecoConfig.HangPos == 1)
            {
                loadData.parent = sprite.The3DGameObject.transform;
            }
            if (null == loadData.parent)
            {
                return;
            }

            new FxResLoader(loadData, (FxResLoaderData d, GameObject g) =>
            {
                // The Unity bool check on g treats a destroyed GameObject as false. The sprite
                // check guards the closure.
                if (g && sprite != null)
                {
                    sprite.AddChild(decorationID.ToString(), g);
                    // Auto-destroy and the config Duration are only applied when the effect is
                    // active in the hierarchy. The onEnd handler is set either way, so the child
                    // key is cleared when the effect ends.
                    if (g.activeInHierarchy)
                    {
                        g.GetComponent<FxPlayController>().autoDestory = true;
                        g.GetComponent<FxPlayController>().SetDuration(cachingDecoConfig.Duration);
                    }
                    g.GetComponent<FxPlayController>().onEnd = delegate (object s, GameObject obj)
                    {
                        sprite.RemoveChild(decorationID.ToString());
                    };
                }
            });
        }
        #endregion
        #region 服务器通知精灵使用魔法
        /// <summary>
        /// 服务器通知精灵使用魔法
        /// </summary>
        public void ServerMagicCode(int roleID, int mapCode, int magicCode, int targetX, int targetY, int targetID)
        {
            try
            {
                if (!EnableChangMap)
                {
                    //地图未初始化
                    return;
                }

                // When Global.Data is null the map check is skipped. Casts for a different map
                // than the role's current one are ignored.
                if (Global.Data != null)
                {
                    if (Global.Data.roleData.MapCode != mapCode)
                    {
                        return;
                    }
                }

                // Casts by the player's own role are not replayed here.
                if (Global.Data != null && roleID == Global.Data.RoleID)
                {
                    return;
                }

                GSprite sprite = ObjectsManager.FindSprite(roleID);
                // Unknown sprites and sprites with no life are skipped, so dead sprites never
                // switch to the Magic action.
                if (sprite == null || sprite.VLife <= 0)
                {
                    return;
                }

                if (sprite.SpriteType == GSpriteTypes.Monster)
                {
                    #region 目标

                    // A targetID of 0 keeps the monster's current lock.
                    if (targetID != 0)
                    {
                        sprite.LockedSpriteID = targetID;
                    }

                    #endregion

                    #region 坐标转向

                    // (0, 0) means no turn. A target such as (0, 5) still turns the sprite,
                    // because only one coordinate needs to be nonzero.
                    if (targetX != 0 || targetY != 0)
                    {
                        ChangeDirection(sprite, new Point(targetX, targetY));
                        sprite.Rotation = CalcRotation(sprite, new Point(targetX, targetY));
                    }

                    #endregion

                    #region BOSS 技能

                    // A spell counts as a plain attack when its CDTime is 2 or less, or when it
                    // has no config entry. CDTime 2 counts as an attack and 3 as a skill.
                    MagicInfoVO cachedVo = ConfigVO<MagicInfoVO>.Instance.GetData(magicCode);
                    bool attackMagic = true;
                    if (cachedVo != null)
                    {
                        attackMagic = cachedVo.CDTime <= 2;
                    }
                    // Noraml and Invalid monsters feed the monster counters. Every other monster
                    // type feeds the Boss counters.
                    if (sprite.MonsterType == MonsterTypes.Noraml || sprite.MonsterType == MonsterTypes.Invalid)
                    {
                        if (attackMagic)
                        {
                            //普攻
                            SafeTool.AddEvent((byte)SafeTool.SafeEvents.END_ROUND, "int|MonsterAttackCount", 1);
                        }
                        else
                        {
                            //怪物技能
                            SafeTool.AddEvent((byte)SafeTool.SafeEvents.END_ROUND, "int|MonsterSkillCount", 1);
                        }
                    }
                    else
                    {
                        if (attackMagic)
                        {
                            //BOSS普攻
                            SafeTool.AddEvent((byte)SafeTool.SafeEvents.END_ROUND, "int|BossAttackCount", 1);
                        }
                        else
                        {
                            //BOSS技能
                            SafeTool.AddEvent((byte)SafeTool.SafeEvents.END_ROUND, "int|BossUseSkillCount", 1);
                        }
                    }

                    #endregion

                }
                else
                {
                    #region 坐标转向

                    if (targetX != 0 || targetY != 0)
                    {
                        ChangeDirection(sprite, new Point(targetX, targetY));
                        sprite.Rotation = CalcRotation(sprite, new Point(targetX, targetY));
                    }
                    // For players and other non-monster sprites, a spell whose Uifx is 1 also
                    // triggers DoUifxDesc with the target point.
                    if (Global.Data != null && Global.Data.GameScene != null)
                    {
                        MagicInfoVO magicInfoVo = ConfigVO<MagicInfoVO>.Instance.GetData(magicCode);
                        if (magicInfoVo != null)
                        {
                            // <UIFX 获取Uifx字段确定释放的Symbol类型
                            if (magicInfoVo.Uifx == 1)
                            {
                                Global.Data.GameScene.DoUifxDesc(sprite, magicCode, new Point(targetX, targetY));
                            }
                            // UIFX>
                        }
                    }
                    #endregion
                }
                // Both branches end here. The target point is stored even when it is (0, 0), and
                // CurrentMagic is set before the Magic action starts.
                sprite.EnemyTarget = new Point(targetX, targetY);
                sprite.CurrentMagic = magicCode;
                sprite.Action = GActions.Magic;
            }
            catch (Exception ex)
            {
                MUDebug.LogException(ex);
            }
        }

        #endregion
        #region 服务器通知角色复活

        /// <summary>
        ///  服务器通知角色复活
        /// </summary>
        public void ServerRealive(int roleID, int x, int y, int direction)
        {
            try
            {
                if (!EnableChangMap)
                {
                    //地图未初始化！
                    return;
                }

                // Any role other than the player's own loses its storyboard and sprite first. Only
                // IDs found in OtherRoles are queued again below; any other ID stays removed.
                if (Global.Data != null && Global.Data.RoleID != roleID)
                {
                    StoryBoard.RemoveStoryBoard(roleID);
                    ObjectsManager.RemoveSprite(roleID);
                }

                if (Global.Data != null && Global.Data.roleData != null && roleID == Global.Data.roleData.RoleID)
                {
                    // The leader's life is set to its maximum. Its MagicV is not reset here,
                    // unlike other players'.
                    Global.Data.roleData.LifeV = Global.Data.roleData.MaxLifeV;
                    if (Leader != null)
                    {
                        Leader.Direction = direction;
                        Leader.Coordinate = new Point(x, y);
                        // The mount is reloaded or unloaded to match IsRiding. Without mount data,
                        // the mount state is left as it was.
                        if (Global.Data.roleData.mountsDataV2 != null)
                        {
                            if (Global.Data.roleData.mountsDataV2.IsRiding)
                            {
                                Leader.LoadMount();
                            }
                            else
                            {
                                Leader.UnLoadMount(false);
                            }
                        }
                    }
                }
                else
                {
                    RoleData data = null;
                    if (Global.Data != null && Global.Data.OtherRoles.TryGetValue(roleID, out data))
                    {
                        data.LifeV = data.MaxLifeV;
                        data.MagicV = data.MaxMagicV;
                        // The holy shield is refilled only for roles that have one, i.e. a
                        // positive HolyShieldID.
                        if (data.HolyShieldID > 0)
                        {
                            data.HolyShieldHP = data.HolyShieldHPMax;
                        }
                        // In the ShenYuanZhengBa scene the revived player's gather icon goes back
                        // to NormalGatherColIcon.
                        if (Global.IsShenYuanZhengBaScene(Global.GetMapSceneUIClass(-1)))
                        {
                            data.KingOfBattleCaijiIconState = GatherColIcon.NormalGatherColIcon;
                        }
                        // The restored data goes back through the loading list at the revive
                        // position and direction, which rebuilds the sprite removed above.
                        AddRoleToLoadingList(data, x, y, direction, true);
                    }
                }
            }
            catch (Exception ex)
            {
                MUDebug.LogException(ex);
            }
        }


        #endregion
        /// <summary>
        /// 服务器返回精灵的状态
        /// </summary>
        public void ServerRealife(int roleID, int x, int y, int direction, double lifeV, double magicV, int force)
        {
            try
            {
                if (!EnableChangMap)
                {
                    //地图未初始化
                    return;
                }

                // The leader's HP and MP changes are both logged before the stored values are
                // replaced. The casts drop fractions.
                if (roleID == Global.Data.RoleID)
                {
                    int lifeTemp = Global.Data.roleData.LifeV;
                    int lifeActual = (int)lifeV;
                    GameSecRoundEndFlowLogHpMp.SafeLogRoleHP(lifeTemp, lifeActual);
                    int magicTemp = Global.Data.roleData.MagicV;
                    int magicActual = (int)magicV;
                    GameSecRoundEndFlowLogHpMp.SafeLogRoleMP(magicTemp, magicActual);

                    Global.Data.roleData.LifeV = (int)lifeV;
                    Global.Data.roleData.MagicV = (int)magicV;
                }
                else
                {
                    RoleData roleData = null;
                    MonsterData monsterData = null;

                    // Other players and monsters are updated in that order; IDs in neither
                    // dictionary are ignored.
                    if (Global.Data.OtherRoles.TryGetValue(roleID, out roleData))
                    {
                        roleData.LifeV = (int)lifeV;
                        roleData.MagicV = (int)magicV;
                    }
                    else if (Global.Data.SystemMonsters.TryGetValue(roleID, out monsterData))
                    {
                        //记录怪物的生命和魔法数值
                        double beforeMonsterLife = monsterData.LifeV;
                        // Monsters keep double life and magic. Damage is logged from the old life
                        // before the new one is written.
                        GameSecRoundEndFlowLogHpMp.SafeLogEnemyDamage(beforeMonsterLife, lifeV, monsterData);
                        monsterData.LifeV = lifeV;
                        monsterData.MagicV = magicV;
                    }
                }
            }
            catch (Exception ex)
            {
                MUDebug.LogException(ex);
            }
        }

        /// <summary>
        /// 服务器通知精灵离开游戏
        /// </summary>
        public void ServerRoleLeave(int roleID, int spriteType)
        {
            try
            {
                if (!EnableChangMap)
                {
                    //地图未初始化
                    return;
                }

                // The ID is removed from both loading lists before the sprite lookup, so a role
                // that left is dropped even when its sprite was never created.
                RemoveMonsterInLoadingList(roleID);
                RemoveRoleInLoadingList(roleID);

                GSprite sprite = ObjectsManager.FindSprite(roleID);
                if (sprite == null)
                {
                    return;
                }
                if (SpriteDeadNotify != null)
                {
                    // SpriteDeadNotify is sent with ExtensionID -1 for every departing sprite, not
                    // only for dead ones.
                    SpriteDeadNotify(this, new SpriteNotifyEventArgs
                    {
                        RoleID = sprite.RoleID,
                        SpriteType = sprite.SpriteType,
                        ShowDlg = false,
                        ExtensionID = -1
                    });
                }

                // If the departing sprite was the global lock target, the lock decoration is
                // removed and the global lock is cleared. The leader's lock is cleared too when it
                // matches.
                if (sprite.RoleID == Global.LockedSpriteID)
                {
                    SetLockDeco(sprite, false);
                    if (Leader.LockedSpriteID == Global.LockedSpriteID)
                    {
                        Leader.LockedSpriteID = 0;
                    }
                    Global.LockedSpriteID = 0;
                }
                //如果离开游戏的对象在玩家的邻近地图列表中，则需要将其去掉
                WorldNavigationUILogic.RemoveDynamicMonster(sprite.RoleID);
                //每个sprite都可以注册
                AddSpriteDeadDeco(sprite);

                // Other players are removed through RemoveOtherRoleSprite and OtherRoles. Every
                // other sprite is removed from SpriteBodyManager and from the dictionary for its
                // type.
                OtherRoleSprite osprite = sprite as OtherRoleSprite;

                if (osprite != null)
                {
                    Global.Data.GameScene.RemoveOtherRoleSprite(osprite);
                    Global.Data.OtherRoles.Remove(osprite.RoleID);
                }
                else
                {
                    SpriteBodyManager.RemoveObject(sprite);
                    if (sprite.SpriteType == GSpriteTypes.Monster)
                    {
                        if (Global.Data.SystemMonsters != null)
                        {
                            Global.Data.SystemMonsters.Remove(sprite.RoleID);
                            // MonsterEndCount is set, not added to, so it always holds the count
                            // of monsters left after this removal.
                            SafeTool.SetEvent((byte)SafeTool.SafeEvents.END_ROUND, "int|MonsterEndCount", Global.Data.SystemMonsters.Count);
                        }

                        // A Boss leaving adds to BossKillCount. Every other monster type adds to
                        // MonsterCount1.
                        if (sprite.MonsterType == MonsterTypes.Boss)
                        {
                            SafeTool.AddEvent((byte)SafeTool.SafeEvents.END_ROUND, "int|BossKillCount", 1);
                        }
                        else
                        {
                            SafeTool.AddEvent((byte)SafeTool.SafeEvents.END_ROUND, "int|MonsterCount1", 1);

                            if (CurrentMapData != null && CurrentMapData.fixedObstruction != null)
                            {
                                //算出怪物所站的位置，因为CurrentMapData.fixedObstruction 的数组是以格子为单位 ，所以需要除以100
                                if (sprite.Coordinate.X / 100f >= CurrentMapData.fixedObstruction.GetUpperBound(0) || sprite.Coordinate.Y / 100f >= CurrentMapData.fixedObstruction.GetUpperBound(1))
                                {
                                    SafeTool.AddEvent((byte)SafeTool.SafeEvents.END_ROUND, "int|MonsterCount3", 1);
                                }
                            }
                        }
                    }
                    else if (sprite.SpriteType == GSpriteTypes.BiaoChe)
                    {
                        Global.Data.BiaoChes.Remove(sprite.RoleID);
                    }
                    else if (sprite.SpriteType == GSpriteTypes.JunQi)
                    {
                        Global.Data.JunQis.Remove(sprite.RoleID);
                    }
                    else if (sprite.SpriteType == GSpriteTypes.FakeRole)
                    {
                        Global.Data.FakeRoles.Remove(sprite.RoleID);
                    }
                    else if (sprite.SpriteType == GSpriteTypes.Statue)
                    {
                        Global.Data.StatueRoles.Remove(sprite.RoleID);
                    }
                }
            }
            catch (Exception ex)
            {
                MUDebug.LogException(ex);
            }
        }

        public void ServerChangeCode(ChangeEquipData changeEquipData)
        {
            try
            {
                if (!EnableChangMap)
                {
                    //地图未初始化
                    return;
                }

                // A null payload marks the end of the leader's pick-up. The leader's body is
                // rebuilt and isPickingUp cleared, unless the leader is dead, in which case both
                // steps are skipped.
                if (changeEquipData == null)
                {
                    if (Global.Data.roleData.LifeV <= 0)
                    {
                        return;
                    }
                    //picking-up state
                    ChangeBodyCode(Leader);
                    Global.Data.isPickingUp = false;
                    return;
                }
                // Equipment changes for the player's own role are ignored here; only other players
                // are handled.
                if (changeEquipData.RoleID == Global.Data.roleData.RoleID)
                {
                    return;
                }

                RoleData roleData;
                if (!Global.Data.OtherRoles.TryGetValue(changeEquipData.RoleID, out roleData))
                {
                    return;
                }
                // The item is matched by its Id in the role's goods list. An unknown item is
                // appended, and the list is created first when it is null.
                GoodsData goodsData = GoodsManager.GetGoodsDataByDbID(changeEquipData.EquipGoodsData.Id, roleData.GoodsDataList);
                if (goodsData == null)
                {
                    if (roleData.GoodsDataList == null)
                    {
                        roleData.GoodsDataList = new List<GoodsData>();
                    }
                    roleData.GoodsDataList.Add(changeEquipData.EquipGoodsData);
                }
                else
                {
                    // For an item already in the list, Using 0 removes it and any other value
                    // replaces it in place at the same index.
                    if (changeEquipData.EquipGoodsData.Using == 0)
                    {
                        int iTemp = roleData.GoodsDataList.IndexOf(goodsData);
                        roleData.GoodsDataList.RemoveAt(iTemp);
                    }
                    else
                    {
                        int iTemp = roleData.GoodsDataList.IndexOf(goodsData);
                        roleData.GoodsDataList[iTemp] = changeEquipData.EquipGoodsData;
                    }
                }

                // The appearance check uses the incoming item. The body is rebuilt only for a
                // living sprite whose item has a 3D resource name.
                goodsData = changeEquipData.EquipGoodsData;

                GSprite sprite = ObjectsManager.FindSprite(changeEquipData.RoleID);

                if (sprite != null)
                {
                    if (sprite.VLife <= 0)
                        return;
                    if (goodsData != null && !string.IsNullOrEmpty(GoodVOLogic.GetGoods3DResNameByID(goodsData.GoodsID)))
                    {
                        ChangeBodyCode(sprite);
                    }
                }
            }
            catch (Exception ex)
            {
                MUDebug.LogException(ex);
            }
        }
        /// <summary>
        /// Rebuilds a living sprite's body on request. Unlike the Server methods, it does not check
        /// EnableChangMap.
        /// </summary>
        public void ReloadSprite(int roleId)
        {
            //刷新指定的role的外观
            GSprite sprite = ObjectsManager.FindSprite(roleId);
            if (sprite != null && sprite.VLife > 0)
            {
                ChangeBodyCode(sprite);
            }
        }
        public void ReloadShieldSprite(int roleId, bool isEquip, int level)
        {
            RoleData roleData = null;
            // Only roles in OtherRoles are handled. Parameter 52 is overwritten with level only
            // when the key already exists; a missing key is not added.
            if (!Global.Data.OtherRoles.ContainsKey(roleId))
            {
                return;
            }
            roleData = Global.Data.OtherRoles[roleId];
            if (roleData != null)
            {
                if (roleData.RoleCommonUseIntPamams != null && roleData.RoleCommonUseIntPamams.ContainsKey(52))
                {
                    roleData.RoleCommonUseIntPamams[52] = level;
                }
                GSprite sprite = ObjectsManager.FindSprite(roleId);
                // The body is rebuilt only for a loaded, living sprite, so the new parameter shows
                // up on its appearance.
                if (sprite != null && sprite.VLife > 0)
                {
                    ChangeBodyCode(sprite);
                }
            }
        }
        public void ReloadShenQiSprite(int roleId, bool isEquip, int shenQiLevel)
        {
            RoleData roleData = null;
            if (!Global.Data.OtherRoles.ContainsKey(roleId))
            {
                return;
            }
            roleData = Global.Data.OtherRoles[roleId];
            if (roleData.RoleCommonUseIntPamams != null)
            {
                // Parameter 35 is set to 1 or 0 from isEquip, and parameter 33 to the level. Each
                // is written only when its key already exists.
                if (roleData.RoleCommonUseIntPamams.ContainsKey(35))
                {
                    int tmpIsEquip = 0;
                    if (isEquip)
                    {
                        tmpIsEquip = 1;
                    }
                    roleData.RoleCommonUseIntPamams[35] = tmpIsEquip;
                }
                if (roleData.RoleCommonUseIntPamams.ContainsKey(33))
                {
                    roleData.RoleCommonUseIntPamams[33] = shenQiLevel;
                }
            }
            // The body is rebuilt after the parameters change, and only for a loaded sprite that
            // is still alive.
            GSprite sprite = ObjectsManager.FindSprite(roleId);
            if (sprite != null && sprite.VLife > 0)
            {
                ChangeBodyCode(sprite);
            }
        }
        #endregion
    }
}
