/*
 * Decides which other players' sprites and their wings, pets, HunQi, shields and QiZhi are shown,
 * keeping each within a cap from LGQualityManager. Copy-team members are served first, then other
 * sprites in ObjectsManager enumeration order; for whole sprites, nearness to the Leader decides
 * the order. The methods share counters kept on RoleSpriteBase and in VisibleOtherRoleCount, which
 * every show or hide here keeps in step. The file also resolves a click into a sprite or
 * goods-pack selection and refreshes lock markers when the PK mode changes. It also attaches a
 * timed effect decoration to a sprite and removes it when the effect's FxPlayController signals
 * its end.
 */
using System.Collections.Generic;
using AldaRix.Drawing;
using AldaRix.Common;
using UnityEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.GameCore;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.GoodsPack;
using AldaRix.GameEngine.Interface;
using AldaRix.GameEngine.Common;

namespace AldaRix.GameEngine.Scene
{
    public partial class GScene
    {
        /// <summary>
        /// Brings VisibleOtherRoleCount to the current cap in three stages: copy-team members
        /// first, then near, mid-range and far sprites in that order, so the nearest non-team
        /// players get the visible slots.
        /// </summary>
        public void UpdateOtherRoleVisible()
        {
            if (!IsOtherRoleVisible)
            {
                return;
            }

            // In the listed combat scene classes the HideOtherRoles setting is ignored and the
            // quality cap always applies; elsewhere that setting forces the cap to 0.
            int MaxPlayerCount;
            switch (Global.GetMapSceneUIClass(-1))
            {
                case SceneUIClasses.JingJiChang:
                case SceneUIClasses.Challenge:
                case SceneUIClasses.Challenge_KF:
                case SceneUIClasses.YongZheShiLian:
                case SceneUIClasses.TieXueLuJing:
                case SceneUIClasses.DragonBattle:
                case SceneUIClasses.HuanYingSiYuan:
                case SceneUIClasses.Battle:
                    MaxPlayerCount = LGQualityManager.MaxVisiblePlayer;
                    break;
                default:
                    if (Global.Data.SysSetting.HideOtherRoles)
                        MaxPlayerCount = 0;
                    else
                        MaxPlayerCount = LGQualityManager.MaxVisiblePlayer;
                    break;
            }

            // A cap of 40 or more is raised to 1000, which in practice shows every sprite; for
            // example a quality cap of 50 becomes 1000.
            if (MaxPlayerCount >= 40)
            {
                MaxPlayerCount = 1000;
            }

            // Team members ignore the numeric cap: they are all shown unless the cap is 0, but
            // they are still counted in VisibleOtherRoleCount, so they use up slots that the later
            // loops compare against.
            if (Global.Data.CurrentCopyTeamData != null)
            {
                List<Server.Data.CopyTeamMemberData> tmpTeamRoles = Global.Data.CurrentCopyTeamData.TeamRoles;
                if (tmpTeamRoles != null)
                {
                    for (int i = 0; i < tmpTeamRoles.Count; i++)
                    {
                        OtherRoleSprite otherRoleSprite = ObjectsManager.FindSprite(tmpTeamRoles[i].RoleID) as OtherRoleSprite;
                        if (otherRoleSprite == null)
                            continue;

                        // Shows or hides only when the state must change, so the counter moves
                        // exactly once per change and never counts a sprite twice.
                        bool needShow = (MaxPlayerCount != 0);
                        if (needShow && !otherRoleSprite.Visible)
                        {
                            otherRoleSprite.ShowObject();
                            VisibleOtherRoleCount++;
                        }
                        else if (!needShow && otherRoleSprite.Visible)
                        {
                            otherRoleSprite.HideObject();
                            VisibleOtherRoleCount--;
                        }
                    }
                }
            }


            // The three buckets are shared fields; they are cleared before filling and again at
            // the end, so they hold no sprite references between calls.
            CentShowList.Clear();
            OutShowList.Clear();
            AllOtherList.Clear();
            DictionaryView<int, GSprite>.Enumerator it = ObjectsManager.GetSpriteEnumerator();
            while (it.MoveNext())
            {
                OtherRoleSprite spr = it.Current.Value as OtherRoleSprite;
                // Teammates are skipped here because the block above already handled them.
                if (spr == null || RoleDataHelper.IsTeamate(spr.RoleID))
                {
                    continue;
                }
                Point SprCoord = spr.Coordinate;
                // Distance is the larger of the two axis gaps (a square, not a circle); for
                // example dx 250 and dy 400 give 400, which lands in the mid-range bucket.
                float distance = Mathf.Max(Mathf.Abs(SprCoord.X - Leader.Coordinate.X), Mathf.Abs(spr.Coordinate.Y - Leader.Coordinate.Y));
                if (distance < 301)
                {
                    CentShowList.Add(spr);
                }
                else if (distance < 701)
                {
                    OutShowList.Add(spr);
                }
                else
                {
                    AllOtherList.Add(spr);
                }
            }

            // index counts only near sprites kept visible, so the first MaxPlayerCount near
            // sprites are shown whatever VisibleOtherRoleCount already holds from team members.
            GSprite orSpr = null; int index = 0;
            for (int i = 0; i < CentShowList.Count; i++)
            {
                orSpr = CentShowList[i];

                if (index < MaxPlayerCount)
                {
                    if (!orSpr.Visible)
                    {
                        orSpr.ShowObject();
                        VisibleOtherRoleCount++;
                    }
                    ++index;
                }
                else
                {
                    // Near sprites past the quota are hidden only while the total is still over
                    // the cap, so already visible ones stay if there is room.
                    if (VisibleOtherRoleCount > MaxPlayerCount && orSpr.Visible)
                    {
                        orSpr.HideObject();
                        VisibleOtherRoleCount--;
                    }
                }
            }
            // Mid-range and far sprites fill remaining slots against the running total: shown
            // while the total is below the cap, hidden while it is above, left alone when it
            // equals the cap.
            for (int i = 0; i < OutShowList.Count; i++)
            {
                orSpr = OutShowList[i];

                if (VisibleOtherRoleCount < MaxPlayerCount && !orSpr.Visible)
                {
                    orSpr.ShowObject();
                    VisibleOtherRoleCount++;
                }
                else
                {
                    if (VisibleOtherRoleCount > MaxPlayerCount && orSpr.Visible)
                    {
                        orSpr.HideObject();
                        VisibleOtherRoleCount--;
                    }
                }
            }
            for (int i = 0; i < AllOtherList.Count; i++)
            {
                orSpr = AllOtherList[i];

                if (VisibleOtherRoleCount < MaxPlayerCount && !orSpr.Visible)
                {
                    orSpr.ShowObject();
                    VisibleOtherRoleCount++;
                }
                else
                {
                    if (VisibleOtherRoleCount > MaxPlayerCount && orSpr.Visible)
                    {
                        orSpr.HideObject();
                        VisibleOtherRoleCount--;
                    }
                }
            }
            CentShowList.Clear();
            OutShowList.Clear();
            AllOtherList.Clear();
        }

        /// <summary>
        /// Moves RoleSpriteBase.WingsCount toward MaxVisibleWings: over the cap it hides wings of
        /// non-team players, under it shows wings for team members first, then for any sprite; at
        /// exactly the cap it does nothing.
        /// </summary>
        public void UpdateOtherRoleWings()
        {
            if (RoleSpriteBase.WingsCount > LGQualityManager.MaxVisibleWings)
            {
                DictionaryView<int, GSprite>.Enumerator it = ObjectsManager.GetSpriteEnumerator();
                while (it.MoveNext())
                {
                    KeyValuePair<int, GSprite> pair = it.Current;
                    OtherRoleSprite spr = pair.Value as OtherRoleSprite;
                    if (spr == null || !spr.WingIsVisable || RoleDataHelper.IsTeamate(spr.RoleID))
                    {
                        continue;
                    }

                    // The break is reached only if HideWing lowers RoleSpriteBase.WingsCount;
                    // otherwise every visible non-team wing gets hidden in this pass.
                    spr.HideWing();
                    if(RoleSpriteBase.WingsCount <= LGQualityManager.MaxVisibleWings)
                    {
                        break;
                    }
                }
            }
            else if (RoleSpriteBase.WingsCount < LGQualityManager.MaxVisibleWings)
            {
                // Team members are served first, and the method returns as soon as the cap is
                // reached, so the general loop below only gets slots the team left over.
                if (Global.Data.CurrentCopyTeamData != null && Global.Data.CurrentCopyTeamData.TeamRoles != null)
                {
                    List<Server.Data.CopyTeamMemberData> tmpTeamRoles = Global.Data.CurrentCopyTeamData.TeamRoles;
                    for (int i = 0; i < tmpTeamRoles.Count; i++)
                    {
                        OtherRoleSprite otherRoleSprite = ObjectsManager.FindSprite(tmpTeamRoles[i].RoleID) as OtherRoleSprite;

                        if (otherRoleSprite == null || otherRoleSprite.WingIsVisable)
                            continue;

                        otherRoleSprite.ShowWing();
                        if(RoleSpriteBase.WingsCount >= LGQualityManager.MaxVisibleWings)
                        {
                            return;
                        }
                    }
                }

                // This pass does not exclude teammates; ones whose wings were shown above are
                // skipped by the WingIsVisable test.
                DictionaryView<int, GSprite>.Enumerator it2 = ObjectsManager.GetSpriteEnumerator();
                while (it2.MoveNext())
                {
                    OtherRoleSprite otherRoleSprite = it2.Current.Value as OtherRoleSprite;

                    if (otherRoleSprite == null || otherRoleSprite.WingIsVisable)
                        continue;

                    otherRoleSprite.ShowWing();
                    if(RoleSpriteBase.WingsCount >= LGQualityManager.MaxVisibleWings)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Same scheme as the wing update, driven by RoleSpriteBase.PetCount and MaxVisiblePet;
        /// hides non-team pets when over the cap, shows team pets first when under it, and does
        /// nothing at exactly the cap.
        /// </summary>
        public void UpdateOtherRolePets()
        {
            if (RoleSpriteBase.PetCount > LGQualityManager.MaxVisiblePet)
            {
                DictionaryView<int, GSprite>.Enumerator it = ObjectsManager.GetSpriteEnumerator();
                while (it.MoveNext())
                {
                    KeyValuePair<int, GSprite> pair = it.Current;
                    OtherRoleSprite spr = pair.Value as OtherRoleSprite;
                    if (spr == null || !spr.PetIsVisable || RoleDataHelper.IsTeamate(spr.RoleID))
                    {
                        continue;
                    }

                    spr.HidePet();
                    if (RoleSpriteBase.PetCount <= LGQualityManager.MaxVisiblePet)
                    {
                        break;
                    }
                }
            }
            else if (RoleSpriteBase.PetCount < LGQualityManager.MaxVisiblePet)
            {
                if (Global.Data.CurrentCopyTeamData != null && Global.Data.CurrentCopyTeamData.TeamRoles != null)
                {
                    List<Server.Data.CopyTeamMemberData> tmpTeamRoles = Global.Data.CurrentCopyTeamData.TeamRoles;
                    for (int i = 0; i < tmpTeamRoles.Count; i++)
                    {
                        OtherRoleSprite otherRoleSprite = ObjectsManager.FindSprite(tmpTeamRoles[i].RoleID) as OtherRoleSprite;

                        if (otherRoleSprite == null || otherRoleSprite.PetIsVisable)
                            continue;

                        otherRoleSprite.ShowPet();
                        if (RoleSpriteBase.PetCount >= LGQualityManager.MaxVisiblePet)
                        {
                            return;
                        }
                    }
                }

                DictionaryView<int, GSprite>.Enumerator it2 = ObjectsManager.GetSpriteEnumerator();
                while (it2.MoveNext())
                {
                    OtherRoleSprite otherRoleSprite = it2.Current.Value as OtherRoleSprite;

                    // Unlike the wing pass, teammates are excluded here as well, so a team member
                    // whose pet is still hidden after the loop above stays hidden.
                    if (otherRoleSprite == null || otherRoleSprite.PetIsVisable || RoleDataHelper.IsTeamate(otherRoleSprite.RoleID))
                        continue;
                    
                    otherRoleSprite.ShowPet();
                    if (RoleSpriteBase.PetCount >= LGQualityManager.MaxVisiblePet)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Runs only when RoleSpriteBase.isOpenHunQi is set; hides non-team HunQi over the cap, and
        /// under it shows team HunQi first, then others.
        /// </summary>
        public void UpdateOtherRoleHunQi()
        {
            if (RoleSpriteBase.isOpenHunQi)
            {
                if (RoleSpriteBase.HunQiCount > LGQualityManager.MaxVisibleHunQi)
                {
                    DictionaryView<int, GSprite>.Enumerator it = ObjectsManager.GetSpriteEnumerator();
                    while (it.MoveNext())
                    {
                        KeyValuePair<int, GSprite> pair = it.Current;
                        OtherRoleSprite spr = pair.Value as OtherRoleSprite;
                        if (spr == null || !spr.HunQiIsVisable || RoleDataHelper.IsTeamate(spr.RoleID))
                        {
                            continue;
                        }

                        spr.HideHunQi();
                        if (RoleSpriteBase.HunQiCount <= LGQualityManager.MaxVisibleHunQi)
                        {
                            break;
                        }
                    }
                }
                else if (RoleSpriteBase.HunQiCount < LGQualityManager.MaxVisibleHunQi)
                {
                    if (Global.Data.CurrentCopyTeamData != null && Global.Data.CurrentCopyTeamData.TeamRoles != null)
                    {
                        List<Server.Data.CopyTeamMemberData> tmpTeamRoles = Global.Data.CurrentCopyTeamData.TeamRoles;
                        for (int i = 0; i < tmpTeamRoles.Count; i++)
                        {
                            OtherRoleSprite otherRoleSprite = ObjectsManager.FindSprite(tmpTeamRoles[i].RoleID) as OtherRoleSprite;
                            if (otherRoleSprite == null)
                                continue;

                            if (!otherRoleSprite.HunQiIsVisable)
                            {
                                // The stop condition comes from ShowHunQi's return value, not from
                                // re-reading HunQiCount, so the first true result ends the whole
                                // method.
                                bool Flag = otherRoleSprite.ShowHunQi();
                                if (Flag)
                                {
                                    return;
                                }
                            }
                        }
                    }

                    DictionaryView<int, GSprite>.Enumerator it2 = ObjectsManager.GetSpriteEnumerator();
                    while (it2.MoveNext())
                    {
                        OtherRoleSprite otherRoleSprite = it2.Current.Value as OtherRoleSprite;

                        if (otherRoleSprite == null || otherRoleSprite.HunQiIsVisable || RoleDataHelper.IsTeamate(otherRoleSprite.RoleID))
                            continue;

                        if (!otherRoleSprite.HunQiIsVisable)
                        {
                            // A true result ends this pass; a false one moves on to the next
                            // sprite.
                            bool flag = otherRoleSprite.ShowHunQi();
                            if (flag)
                            {
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same scheme as the HunQi update for shields, gated by RoleSpriteBase.isOpenShield and
        /// capped by MaxVisibleShield, with ShowShield's return value ending the show passes.
        /// </summary>
        public void UpdateOtherRoleShield()
        {
            if (RoleSpriteBase.isOpenShield)
            {
                if (RoleSpriteBase.ShieldCount > LGQualityManager.MaxVisibleShield)
                {
                    DictionaryView<int, GSprite>.Enumerator it = ObjectsManager.GetSpriteEnumerator();
                    while (it.MoveNext())
                    {
                        KeyValuePair<int, GSprite> pair = it.Current;
                        OtherRoleSprite spr = pair.Value as OtherRoleSprite;
                        if (spr == null || !spr.ShieldIsVisable || RoleDataHelper.IsTeamate(spr.RoleID))
                        {
                            continue;
                        }

                        spr.HideShield();
                        if (RoleSpriteBase.ShieldCount <= LGQualityManager.MaxVisibleShield)
                        {
                            break;
                        }
                    }
                }
                else if (RoleSpriteBase.ShieldCount < LGQualityManager.MaxVisibleShield)
                {
                    if (Global.Data.CurrentCopyTeamData != null && Global.Data.CurrentCopyTeamData.TeamRoles != null)
                    {
                        List<Server.Data.CopyTeamMemberData> tmpTeamRoles = Global.Data.CurrentCopyTeamData.TeamRoles;
                        for (int i = 0; i < tmpTeamRoles.Count; i++)
                        {
                            OtherRoleSprite otherRoleSprite = ObjectsManager.FindSprite(tmpTeamRoles[i].RoleID) as OtherRoleSprite;
                            if (otherRoleSprite == null)
                                continue;

                            if (!otherRoleSprite.ShieldIsVisable)
                            {
                                bool Flag = otherRoleSprite.ShowShield();
                                if (Flag)
                                {
                                    return;
                                }
                            }
                        }
                    }

                    DictionaryView<int, GSprite>.Enumerator it2 = ObjectsManager.GetSpriteEnumerator();
                    while (it2.MoveNext())
                    {
                        OtherRoleSprite otherRoleSprite = it2.Current.Value as OtherRoleSprite;

                        if (otherRoleSprite == null || otherRoleSprite.ShieldIsVisable || RoleDataHelper.IsTeamate(otherRoleSprite.RoleID))
                            continue;

                        if (!otherRoleSprite.ShieldIsVisable)
                        {
                            bool flag = otherRoleSprite.ShowShield();
                            if (flag)
                            {
                                break;
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Same scheme for QiZhi against MaxVisibleQiZhi, but with no feature flag: it runs
        /// whenever the count and the cap differ, and ShowQiZhi's return value ends the show
        /// passes.
        /// </summary>
        public void UpdateOtherRoleQiZhi()
        {
            if (RoleSpriteBase.QiZhiCount > LGQualityManager.MaxVisibleQiZhi)
            {
                DictionaryView<int, GSprite>.Enumerator it = ObjectsManager.GetSpriteEnumerator();
                while (it.MoveNext())
                {
                    KeyValuePair<int, GSprite> pair = it.Current;
                    OtherRoleSprite spr = pair.Value as OtherRoleSprite;
                    if (spr == null || !spr.QiZhiIsVisable || RoleDataHelper.IsTeamate(spr.RoleID))
                    {
                        continue;
                    }

                    spr.HideQiZhi();
                    if (RoleSpriteBase.QiZhiCount <= LGQualityManager.MaxVisibleQiZhi)
                    {
                        break;
                    }
                }
            }
            else if (RoleSpriteBase.QiZhiCount < LGQualityManager.MaxVisibleQiZhi)
            {
                if (Global.Data.CurrentCopyTeamData != null && Global.Data.CurrentCopyTeamData.TeamRoles != null)
                {
                    List<Server.Data.CopyTeamMemberData> tmpTeamRoles = Global.Data.CurrentCopyTeamData.TeamRoles;
                    for (int i = 0; i < tmpTeamRoles.Count; i++)
                    {
                        OtherRoleSprite otherRoleSprite = ObjectsManager.FindSprite(tmpTeamRoles[i].RoleID) as OtherRoleSprite;
                        if (otherRoleSprite == null)
                            continue;

                        if (!otherRoleSprite.QiZhiIsVisable)
                        {
                            bool Flag = otherRoleSprite.ShowQiZhi();
                            if (Flag)
                            {
                                return;
                            }
                        }
                    }
                }

                DictionaryView<int, GSprite>.Enumerator it2 = ObjectsManager.GetSpriteEnumerator();
                while (it2.MoveNext())
                {
                    OtherRoleSprite otherRoleSprite = it2.Current.Value as OtherRoleSprite;

                    if (otherRoleSprite == null || otherRoleSprite.QiZhiIsVisable || RoleDataHelper.IsTeamate(otherRoleSprite.RoleID))
                        continue;

                    if (!otherRoleSprite.QiZhiIsVisable)
                    {
                        bool flag = otherRoleSprite.ShowQiZhi();
                        if (flag)
                        {
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stores only the selected RoleID and looks the sprite up again on each read, so a 0 ID
        /// means no selection and the getter returns whatever FindSprite finds for the stored ID.
        /// </summary>
        private GSprite SelectedSprite
        {
            get
            {
                if (mSelectedSpriteID == 0)
                {
                    return null;
                }
                return ObjectsManager.FindSprite(mSelectedSpriteID);
            }
            set
            {
                if (value == null)
                {
                    mSelectedSpriteID = 0;
                }
                else
                {
                    mSelectedSpriteID = value.RoleID;
                }
            }
        }

        /// <summary>
        /// Gives back the previous selection only briefly: once GetTimer has moved 350 or more past
        /// SelectedSpriteTicks it is cleared for good; a locked or viewed sprite makes it return
        /// null without clearing it.
        /// </summary>
        protected GSprite GetLastSelectedSprite()
        {
            if (LastSelectedSprite == null)
            {
                return null;
            }
            int Ticks = AldaRix.GameEngine.Logic.U3DUtils.GetTimer();
            if (Ticks - SelectedSpriteTicks >= 350)
            {
                LastSelectedSprite = null;
                return null;
            }
            if (Global.LockedSpriteID != 0 || Global.ViewSpriteID != 0)
            {
                return null;
            }
            return LastSelectedSprite;
        }

        /// <summary>
        /// Shifts the current selection into LastSelectedSprite, clears both selections, then
        /// raycasts the Sprites layer and picks a goods pack or a sprite; returns whether anything
        /// ended up selected.
        /// </summary>
        protected bool HitIObject(Vector3 position)
        {
            if(SelectedSprite != null)
            {
                LastSelectedSprite = SelectedSprite;
                SelectedSprite = null;
            }
            if (SelectedGoodsPack != null)
            {
                SelectedGoodsPack = null;
            }
            // LayerMask.NameToLayer gives a layer index, and the shift turns it into the one-bit
            // mask that HitTest expects.
            int SceneHitMask = 1 << LayerMask.NameToLayer("Sprites");
            GameObject obj = AldaRix.GameEngine.Logic.U3DUtils.HitTest(position,SceneHitMask);
            if (null != obj)
            {
                IObject iobject = U3DUtils.GetGameObjectOwnerObject(obj);
                if (iobject != null)
                {
                    if (iobject is GGoodsPack)
                    {
                        SelectedGoodsPack = iobject as GGoodsPack;
                    }
                    else
                    {
                        GSprite sprite = iobject as GSprite;
                        // Clicking the Leader selects nothing; a hit owner that is not a GSprite
                        // yields null here, which the setter stores as no selection.
                        if (sprite != Leader)
                        {
                            if (sprite is MonsterSprite)
                            {
                                MonsterSprite monSprite = sprite as MonsterSprite;
                                MonsterVO monsterInfoVO = ConfigVO<MonsterVO>.Instance.GetData(monSprite.ExtensionID);
                                // A monster that cannot be selected ends the call with nothing
                                // selected, because both selections were cleared above; the result
                                // is therefore false.
                                if (monsterInfoVO != null && !monsterInfoVO.CanSelectMosnter())
                                {
                                    return (SelectedSprite != null || null != SelectedGoodsPack);
                                }
                            }
                            else if (sprite is JunQiSprite)
                            {
                                // JunQi sprites return right after being selected, skipping the
                                // monster checks.
                                SelectedSprite = sprite;
                                this.SelectedSpriteTicks = AldaRix.GameEngine.Logic.U3DUtils.GetTimer();
                                return true;
                            }
                            SelectedSprite = sprite;
                            this.SelectedSpriteTicks = AldaRix.GameEngine.Logic.U3DUtils.GetTimer();
                        }
                    }
                }
            }
            return (SelectedSprite != null || null != SelectedGoodsPack);
        }

        private Point GetMapCursorPoint(Point p)
        {
            return p;
        }

        /// <summary>
        /// Returns the offset that centres a container on value along one axis, clamped to the map
        /// edges; for example with container 800 and map 2000, value 1000 gives 400-1000 = -600,
        /// value 300 gives 0 and value 1700 gives 800-2000 = -1200.
        /// </summary>
        private int GetMapPointValue(int value, int containerSizeValue, int mapSizeValue)
        {
            // A map no larger than the container needs no scrolling, so the offset is 0.
            if (mapSizeValue <= containerSizeValue)
            {
                return 0;
            }
            if (value - containerSizeValue / 2 <= 0)
            {
                return 0;
            }
            if (value >= (mapSizeValue - containerSizeValue / 2))
            {
                return (containerSizeValue - mapSizeValue);
            }
            return (containerSizeValue / 2 - value);
        }

        /// <summary>
        /// The lock marker's style depends on CurrentMapData.PKMode, so after a mode change the
        /// locked sprite's markers are removed and set again to pick up the new style.
        /// </summary>
        public void OnChangePKMode()
        {
            if (Global.LockedSpriteID > 0)
            {
                GSprite locked = ObjectsManager.FindSprite(Global.LockedSpriteID);
                if (locked != null && locked != Leader)
                {
                    SetLockDeco(locked, false);
                    SetLockDeco(locked, true);
                    SetLockTargetDeco(locked, true);
                }
            }
        }

        /// <summary>
        /// Pet monsters never get a lock marker; otherwise the marker type comes from the fight
        /// target type under the current PK mode.
        /// </summary>
        private void SetLockDeco(GSprite sprite, bool locked)
        {
            if (sprite == null)
            {
                return;
            }
            if (sprite.SpriteType == GSpriteTypes.Monster && sprite.MonsterType == MonsterTypes.PetMonster)
            {
                return;
            }
            if (locked)
            {
                // Only a result of -1 selects style 12; None and every other result select 11.
                int flag = Global.GetFightTargetType(sprite, false, CurrentMapData.PKMode);
                if (flag == (int)FightTargetTypes.None)
                {
                    flag = 11;
                }
                else if (flag == -1)
                {
                    flag = 12;
                }
                else
                {
                    flag = 11;
                }
                sprite.SetLockDecoVisible(flag, true);
            }
            else
            {
                sprite.SetLockDecoVisible((int)LockDecoTypes.None, false);
            }
        }

        /// <summary>
        /// Puts the target marker on the sprite only when the Leader is outside a safe region and
        /// the sprite is an opponent under the current PK mode; a non-opponent has its
        /// lockTargetDeco child removed instead.
        /// </summary>
        private void SetLockTargetDeco(GSprite sprite, bool locked)
        {
            if (sprite == null)
            {
                return;
            }
            if (Leader == null)
            {
                return;
            }
            if (Leader.IsInSafeRegion)
            {
                return;
            }
            if (!Global.IsOpposition(Leader, sprite, false, CurrentMapData.PKMode))
            {
                sprite.RemoveChild("lockTargetDeco");
                return;
            }
            if(sprite.SpriteType == GSpriteTypes.Monster)
            {
                // Gathering monsters (CaiJi and CaiJiByTime) keep no target marker even when they
                // count as opponents.
                if (sprite.MonsterType == MonsterTypes.CaiJi || sprite.MonsterType == MonsterTypes.CaiJiByTime)
                {
                    return;
                }
            }
            sprite.SetLockTargetDecoVisible(31,locked);
        }

        /// <summary>
        /// The Leader and other-player sprites reload their body in place; any other sprite type is
        /// removed and rebuilt from its role data at the same position and direction.
        /// </summary>
        private void ChangeBodyCode(GSprite sprite)
        {
            if (sprite.SpriteType == (int)GSpriteTypes.Leader)
            {
                (sprite as LeaderSprite).LoadRoleBody();
            }
            else if (sprite.SpriteType == GSpriteTypes.Other)
            {
                (sprite as OtherRoleSprite).LoadRoleBody();
            }
            else
            {
                // Position and direction are read before RemoveObject, so the new sprite is
                // created where the old one stood.
                Server.Data.RoleData roledata = Global.Data.OtherRoles[sprite.RoleID];
                int curX, curY, curDir;
                curX = sprite.Coordinate.X;
                curY = sprite.Coordinate.Y;
                curDir = sprite.Direction;

                SpriteBodyManager.RemoveObject(sprite, true);
                CreateOtherRoleSprite(roledata, curX, curY, curDir);
            }
        }

        /// <summary>
        /// Attaches the delayed decoration of a magic effect to the sprite if the effect is still
        /// running, and returns the decoration ID that is used as the child key; -1 means nothing
        /// was attached.
        /// </summary>
        private int AddPoolingDelayDeco(GSprite sprite, int magicCode, long startTicks, int slotSeconds = 0)
        {
            int decorationID = -1;
            if (magicCode < 0)
            {
                return decorationID;
            }
            if (sprite == null)
            {
                return decorationID;
            }

            MagicInfoVO magicInfoVO = ConfigVO<MagicInfoVO>.Instance.GetData(magicCode);

            // A slotSeconds of 0 means use the configured MagicTime; an unknown magic code gives
            // -1, which puts endTime before startTicks.
            if (slotSeconds == 0)
            {
                if (magicInfoVO != null)
                {
                    slotSeconds = ConvertExt.SafeConvertToInt32(magicInfoVO.MagicTime);
                }
                else
                {
                    slotSeconds = -1;
                }
            }

            // startTicks and GetCorrectLocalTime are compared in milliseconds; for example start
            // 10000 with a 5-second slot gives end 15000, so at local time 12000 the effect is
            // still attached.
            long endTime = startTicks + slotSeconds * 1000;

            if (Global.GetCorrectLocalTime() >= endTime)
            {
                return decorationID;
            }

            if (magicInfoVO == null)
            {
                return decorationID;
            }

            decorationID = Global.GetMagicCode(magicInfoVO.DelayDecoration, sprite);
            // magicInfoVO is never null at this point, so the lookup always uses decorationID.
            DecorationVO decorationVO = ConfigVO<DecorationVO>.Instance.GetData(magicInfoVO != null ? decorationID : magicCode);

            // When no decoration config exists, the computed ID is still returned even though
            // nothing was attached.
            if (decorationVO == null)
            {
                return decorationID;
            }

            // Removes any earlier copy under the same key so that re-adding the effect never
            // stacks two of it.
            sprite.RemoveChild(decorationID.ToString());

            FxResLoaderData fxData = new FxResLoaderData();
            fxData.assetName = decorationVO.ResName;
            fxData.soundName = decorationVO.Sound;
            // The Limit flag applies only to non-Leader sprites; the Leader's effects are never
            // marked limited.
            fxData.isLimited = decorationVO.Limit && (sprite.SpriteType != GSpriteTypes.Leader ? true : false);

            // HangPos 1, 2 and 3 set a parent (the root, a child named buff, or the hit point);
            // HangPos 0 only copies a position and leaves the parent unset.
            if (decorationVO.HangPos == 0)
            {
                fxData.localPosition = sprite.The3DGameObject.transform.localPosition;
            }
            if (decorationVO.HangPos == 1)
            {
                fxData.parent = sprite.The3DGameObject.transform;
            }
            else if (decorationVO.HangPos == 2)
            {
                GameObject buff = U3DUtils.FindGameObjectByName(sprite.The3DGameObject, "buff");
                if (null != buff)
                {
                    fxData.parent = buff.transform;
                }
            }
            else if (decorationVO.HangPos == 3)
            {
                if (sprite.HitPoint)
                {
                    fxData.parent = sprite.HitPoint;
                }
            }

            // Without a parent the effect is not loaded and -1 is returned, which also covers a
            // missing buff child or hit point.
            if (null == fxData.parent)
            {
                return -1;
            }

            // The callback attaches the loaded object under the decoration ID key; the duration is
            // set only if the object is active in the hierarchy, and the onEnd handler removes
            // that same key from the sprite.
            new FxResLoader(fxData, delegate(FxResLoaderData d, GameObject g)
            {
                if (g && sprite != null)
                {
                    sprite.AddChild(decorationID.ToString(), g);

                    if (g.activeInHierarchy)
                    {
                        g.GetComponent<FxPlayController>().SetDuration(slotSeconds);
                    }

                    g.GetComponent<FxPlayController>().onEnd = delegate(object s, GameObject obj)
                    {
                        sprite.RemoveChild(decorationID.ToString());
                    };
                }
            });

            return decorationID;
        }
    }
}
