/*
 * Drives the top-right and bottom-right parts of the main HUD. It folds and unfolds the button
 * strip and the radar minimap, places pooled radar points for scene sprites and team members, and
 * places teleport markers read from the map's XML. It also sets the backpack red-dot hint and
 * stacks invitation tips. State shared across calls includes spritePointList (keyed by role ID)
 * with its monster counter mMonsterOthersSpriteCount, the lazily cached ScalingX/ScalingY,
 * mTeleportPoints, and the nested yaoQingTipDir with its rising curYaoQingDepth. The minimap image
 * size and CurrentMapData must be ready before the scaling is first read, since InitTeleport
 * positions markers through it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AldaRix.UIEngine;
using AldaRix.GameFramework;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine;
using Mellalia.Contract;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Teleport;
using Server.Tools;
using Server.Data;
using AldaRix.GameEngine.GameCore;
using Mellalia.Xml;
using System.Linq;

public partial class MainUILogic : TMUIBase
{
    #region 神器技能
    /// <summary>
    /// Reads the ShenQiSkill system parameter, laid out as '|'-separated "occupation,skillId"
    /// pairs, and picks the pair whose first number equals the role's base occupation. Example:
    /// "0,100|1,200" with occupation 1 gives 200. The loop does not break, so a later pair for the
    /// same occupation overrides an earlier one. Each pair must hold two integers, because
    /// int.Parse throws on anything else.
    /// </summary>
    public void GetShenQiSkillID()
    {
        Occupation occupation = Occupation.None;
        if (Global.Data != null && Global.Data.roleData != null)
        {
            occupation = Global.CalcOriginalOccupationID(Global.Data.roleData.Occupation);
        }

        int skillId = 0;
        string strShenQiSkill = ConfigSystemParam.GetSystemParamByName(ShenQiSkill, true);
        string[] strShenQiSkillArr = strShenQiSkill.Split('|');
        if (strShenQiSkillArr != null && strShenQiSkillArr.Length > 0)
        {
            for (int i = 0; i < strShenQiSkillArr.Length; i++)
            {
                string[] _skillArr = strShenQiSkillArr[i].Split(',');
                if ((int)occupation == int.Parse(_skillArr[0]))
                {
                    skillId = int.Parse(_skillArr[1]);
                }
            }
        }

        // With no matching pair skillId stays 0, and ShenQiSkillID and the button manager keep
        // whatever values they already held.
        if (skillId > 0)
        {
            ShenQiSkillID = skillId;
            // The ShenQiJiNengMgr sits on the parent of m_ShenQiSkill's GameObject, so the skill
            // ID is pushed there for the button to use.
            m_ShenQiSkill.gameObject.transform.parent.gameObject.GetComponent<ShenQiJiNengMgr>().skillId = skillId;
            if (Global.Data != null && Global.Data.roleData != null && Global.Data.roleData.SkillDataList != null)
            {
                for (int i = 0; i < Global.Data.roleData.SkillDataList.Count; i++)
                {
                    if (Global.Data.roleData.SkillDataList[i].SkillID == skillId)
                    {
                        // CanShow is only ever switched on here, and only when the role's
                        // SkillDataList already holds the skill. It is never switched back off.
                        m_ShenQiSkill.gameObject.transform.parent.gameObject.GetComponent<ShenQiJiNengMgr>().CanShow = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Casts whatever ShenQiSkillID currently holds through the scene's external-skill path, so
    /// GetShenQiSkillID must run first for a real ID to be set.
    /// </summary>
    public void ClickShenQiSkill()
    {
        PlayZone.GetInstance().scene.ExternalSkillAttack(ShenQiSkillID, true, false);
    }

    /// <summary>
    /// Uses the same external-skill path as the ShenQi button, but takes the skill ID from
    /// PetStarVO.GetJueJi(false) and passes true as the last argument.
    /// </summary>
    private void ClickPetSkill()
    {
        PlayZone.GetInstance().scene.ExternalSkillAttack(PetStarVO.GetJueJi(false), true, true);
    }
    #endregion

    #region 右上角 Root
    /// <summary>
    /// Returns at once when there is no PlayZone. Otherwise it closes the chat box, task box and
    /// buff list, hides the top-right buttons and the minimap, and turns off monster, boss and
    /// other-role info visibility on windows that are open.
    /// </summary>
    private void EnterFightMode()
    {
        if (PlayZone.GetInstance() == null) { return; }

        PlayZone.GetInstance().CloseGameChatBoxWindow();
        if (GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic != null)
        {
            GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic.CloseTesk(null);
        }

        // Flip Nothing is the same arrow state that SetMainUITopBtnsActive(false) uses, so the
        // toggle shows "collapsed". The toggle button itself stays active.
        m_RTopBtn_Change.target.flip = UIBasicSprite.Flip.Nothing;
        this.m_LeftTopBtnQiRi.gameObject.SetActive(false);
        this.m_RTopBtnSecretStore.gameObject.SetActive(false);
        this.m_RTopBtn_TiSheng.gameObject.SetActive(false);
        this.m_RightBot_TWGongGaoBtn.gameObject.SetActive(false);
        this.m_RTopBtn_QQTeQuan.gameObject.SetActive(false);
        this.m_RTopBtn_WXTeQuan.gameObject.SetActive(false);
        m_BtnGroupTeQuan.gameObject.SetActive(false);
        m_BtnGroupSheQu.gameObject.SetActive(false);
        PlayZone.GetInstance().CloseBuffListPart();
        // Besides hiding the radar, this plays the collapse sound and turns the map button by 180
        // degrees.
        this.SetMainUIMiniMapActive(false);

        MonsterFaceLogic mstUI = GameUIFrameLogic.GetInstance().m_MonsterFaceLogic;
        if (mstUI != null && mstUI.isOpen())
        {
            mstUI.MonsterVisibility = false;
            mstUI.BossVisibility = false;
        }

        OtherRoleInfoUILogic otherInfoUI = GameUIFrameLogic.GetInstance().m_OtherRoleInfoUILogic;
        if (otherInfoUI != null && otherInfoUI.isOpen())
        {
            otherInfoUI.bSetVisible = false;
        }
    }

    public void SetMiniMapName(string name)
    {
        this.m_RTopTxtMapName.text = name;
    }
    /// <summary>
    /// ScalingX and ScalingY stay cached once positive, so a new image size does not change them
    /// unless they are set to zero or less.
    /// </summary>
    public void SetMiniMapNetImage(string path)
    {

        m_RTopMapNetImage.URL = path;
    }

    /// <summary>
    /// These are the same width and height that ScalingX and ScalingY divide by the map size.
    /// </summary>
    public Vector2 GetMapNetImageSize()
    {
        return new Vector2(m_RTopMapNetImage.Width, m_RTopMapNetImage.Height);
    }

    public void SetMiniMapSeeOtherBtnActive(bool isActive)
    {
        m_RTopBtnShowOther.gameObject.SetActive(isActive);
    }

    public ShowNetImage GetMapNetImage()
    {
        return m_RTopMapNetImage;
    }

    /// <summary>
    /// 设置右上角
    /// </summary>
    /// <param name="isActive"></param>
    public void SetMainUITopBtnsActive(bool isActive, bool hideOpenBtn = false)
    {
        // Flips the arrow horizontally when expanded and leaves it unflipped when collapsed.
        // EnterFightMode relies on the unflipped state.
        if (isActive == false)
            m_RTopBtn_Change.target.flip = UIBasicSprite.Flip.Nothing;
        else
        {
            m_RTopBtn_Change.target.flip = UIBasicSprite.Flip.Horizontally;
        }

        // The toggle button is only shown or hidden when hideOpenBtn is set. By default it stays
        // visible so the strip can be reopened.
        if (hideOpenBtn) m_RTopBtn_Change.gameObject.SetActive(isActive);
        // The QiRi button is only touched while it is active. A call with true therefore never
        // reveals it, and this step can only hide it.
        if (m_LeftTopBtnQiRi.gameObject.activeSelf)
        {
            m_LeftTopBtnQiRi.gameObject.SetActive(isActive);
        }
        // This guarded step is overridden at the end of the method, where the secret store's final
        // state is set from IsShowSecretStore() && isActive.
        if (this.m_RTopBtnSecretStore.gameObject.activeSelf)
        {
            this.m_RTopBtnSecretStore.gameObject.SetActive(isActive);
        }
        this.m_RTopBtn_TiSheng.gameObject.SetActive(isActive);
        // During app verification the TWGongGao button is left in whatever state it already has.
        if (!Context.IsAPPVerify)
        {
            m_RightBot_TWGongGaoBtn.gameObject.SetActive(isActive);
        }
        // The QQ and WX buttons need both the expand request and their own needShow flag.
        m_RTopBtn_QQTeQuan.gameObject.SetActive(isActive && needShowQQTeQuan);
        m_RTopBtn_WXTeQuan.gameObject.SetActive(isActive && needShowWXTeQuan);
        // Both button groups are closed on every call, whatever isActive is.
        m_BtnGroupTeQuan.gameObject.SetActive(false);
        m_BtnGroupSheQu.gameObject.SetActive(false);

        m_RTopBtnSecretStore.gameObject.SetActive(IsShowSecretStore() && isActive);
    }


    /// <summary>
    /// 设置小地图
    /// </summary>
    /// <param name="isActive"></param>
    public void SetMainUIMiniMapActive(bool isActive)
    {
        // The sound and the rotation follow the part's own active flag after the set, and they
        // play even when the state did not change. The rotation is 0 degrees when open and 180
        // degrees when closed.
        m_RTopRadarPart.SetActive(isActive);
        if (m_RTopRadarPart.activeSelf == true)
        {
            TMAudio.TMAudioManager.Instance.PlaySound("INTERFACE_Menu_Spread");
            m_RTopBtnOpenMap.target.transform.localRotation = Quaternion.Euler(0, 0, 0);
        }
        else
        {
            TMAudio.TMAudioManager.Instance.PlaySound("INTERFACE_Menu_Back");
            m_RTopBtnOpenMap.target.transform.localRotation = Quaternion.Euler(0, 0, 180);
        }
    }

    /// <summary>
    /// 秘藏商店是否开放
    /// </summary>
    /// <returns></returns>
    private bool IsShowSecretStore()
    {
        // Overseas builds under app verification never show the store.
        if (Context.IsHaiwai && Context.IsAPPVerify)
        {
            return false;
        }

        // Function 360 being forbidden also hides the store.
        bool IsForbinden = Global.IsForbidFun(360, false); //判断是否开启【秘藏商店】
        if (IsForbinden)
        {
            return false;
        }

        // Every condition must hold. The scene must be the Normal UI class and not a KuaFu map,
        // and the store info must exist with isOpen equal to 1, state not equal to 2 and milTime
        // greater than 0. Short-circuit evaluation checks the info for null before reading its
        // fields, and GetSecretStoreInfo is called up to four times.
        if (Global.GetMapSceneUIClass(-1) == SceneUIClasses.Normal && Global.Data != null && GetSecretStoreInfo() != null && GetSecretStoreInfo().isOpen == 1 && GetSecretStoreInfo().state != 2 && GetSecretStoreInfo().milTime > 0 && !Global.isKuaFuMap(-1, true))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// All four sprite states get the same name, so the icon does not change on hover or press. The
    /// "_guanbi" variant is used while HideOtherRoles is true.
    /// </summary>
    public void RefreshHideIcon()
    {
        if (Global.Data != null && Global.Data.SysSetting != null)
        {
            m_RTopBtnShowOther.normalSprite = !Global.Data.SysSetting.HideOtherRoles ? "pingbixiaobiao" : "pingbixiaobiao_guanbi";
            m_RTopBtnShowOther.hoverSprite = !Global.Data.SysSetting.HideOtherRoles ? "pingbixiaobiao" : "pingbixiaobiao_guanbi";
            m_RTopBtnShowOther.pressedSprite = !Global.Data.SysSetting.HideOtherRoles ? "pingbixiaobiao" : "pingbixiaobiao_guanbi";
            m_RTopBtnShowOther.target.spriteName = !Global.Data.SysSetting.HideOtherRoles ? "pingbixiaobiao" : "pingbixiaobiao_guanbi";
        }
    }

    /// <summary>
    /// 加载界面时，发送协议不显示其他玩家。
    /// </summary>
    /// <param name="HideOther"></param>
    public void ChangeShowOtherTip(bool HideOther)
    {
        // Does not write HideOtherRoles itself. It calls the button's MouseLeftButtonUp handler
        // only when the requested value differs from the current setting, so an equal request does
        // nothing.
        if (Global.Data == null || Global.Data.SysSetting == null)
            return;

        if (HideOther == Global.Data.SysSetting.HideOtherRoles)
            return;

        if (m_RTopBtnShowOther != null)
            m_RTopBtnShowOther.MouseLeftButtonUp(null);
    }

    #endregion

    #region 小地图精灵
    /// <summary>
    /// 小地图与大地图的宽度比
    /// </summary>
    public float ScalingX
    {
        get
        {
            // The value is lazily cached, and any value of zero or less triggers a new
            // calculation. MapWidth is divided by 100 to match the X/100 used for teleport
            // coordinates. Example: image width 200 and MapWidth 20000 give 200 / 200 = 1. Without
            // map data the old value of zero or less is returned, and the next read tries again.
            if (_ScalingX <= 0)
            {
                if (Global.Data != null && Global.Data.GameScene != null && Global.Data.GameScene.CurrentMapData != null)
                {
                    _ScalingX = m_RTopMapNetImage.Width / (Global.Data.GameScene.CurrentMapData.MapWidth / 100f);
                }
            }
            return _ScalingX;
        }
        set
        {
            // Assigning zero or less forces the next read to recalculate from the current image
            // and map.
            _ScalingX = value;
        }
    }

    /// <summary>
    /// 小地图与大地图的高度比
    /// </summary>
    public float ScalingY
    {
        get
        {
            // Works the same way on the vertical axis. Example: image height 150 and MapHeight
            // 30000 give 150 / 300 = 0.5.
            if (_scalingY <= 0)
            {
                if (Global.Data != null && Global.Data.GameScene != null && Global.Data.GameScene.CurrentMapData != null)
                {
                    _scalingY = m_RTopMapNetImage.Height / (Global.Data.GameScene.CurrentMapData.MapHeight / 100f);
                }
            }
            return _scalingY;
        }
        set
        {
            _scalingY = value;
        }
    }

    /// <summary>
    /// Returns every tracked point to the GRadarMapPoint pool, then resets the monster counter and
    /// empties the dictionary. Teleport markers in mTeleportPoints are not touched here.
    /// </summary>
    public void ClearAllSpritePoint()
    {
        var itor = spritePointList.GetEnumerator();
        while (itor.MoveNext())
        {
            GRadarMapPoint.ReleaseGRadarMapPoint(itor.Current.Value);
        }
        mMonsterOthersSpriteCount = 0;
        spritePointList.Clear();
    }

    //添加棋子
    private GRadarMapPoint AddQiZhiMapPoint()
    {
        // The flag point is not put into spritePointList, so ClearAllSpritePoint never releases it
        // and the caller must keep and release it.
        GRadarMapPoint sprite = GRadarMapPoint.GetGRadarMapPoint();
        Transform trans = sprite.cachedTrans;
        // A pooled point may carry an old transform. Reparenting and then resetting it puts the
        // point at the root origin, unrotated and at unit scale, until it is moved.
        trans.parent = m_RTopMapPointRoot.transform;
        trans.localPosition = Vector3.zero;
        trans.rotation = Quaternion.identity;
        trans.localScale = Vector3.one;

        sprite.PointType = MapPointType.QiZhiGreen;
        sprite.sprite.width = 24;
        sprite.sprite.height = 28;
        sprite.sprite.depth = 12;
        return sprite;
    }

    /// <summary>
    /// 创建队友的小地图精灵
    /// </summary>
    private GRadarMapPoint AddSprite(CopyTeamMemberData memData)
    {
        // Returns null for no member. Because Dictionary.Add throws on a duplicate key, a role
        // that already has a point must be cleared before this is called.
        if (memData == null)
            return null;

        GRadarMapPoint sprite = GRadarMapPoint.GetGRadarMapPoint();
        Transform trans = sprite.cachedTrans;
        trans.parent = m_RTopMapPointRoot.transform;
        trans.localPosition = Vector3.zero;
        trans.rotation = Quaternion.identity;
        trans.localScale = Vector3.one;

        sprite.PointType = MapPointType.TeamRole;
        sprite.sprite.width = 12;
        sprite.sprite.height = 12;
        sprite.sprite.depth = 12;
        spritePointList.Add(memData.RoleID, sprite);
        return sprite;
    }

    private GRadarMapPoint AddSprite(GSprite sprite)
    {
        // A dead sprite (VLife of 0 or less) gets no point unless it is an NPC.
        if (sprite == null || (sprite.SpriteType != GSpriteTypes.NPC && sprite.VLife <= 0)) return null;
        if (sprite.SpriteType == GSpriteTypes.Monster || sprite.SpriteType == GSpriteTypes.Other)
        {
            // The check uses >, so the count can reach MaxMonsterOtherPoint + 1 before refusals
            // begin. Example: with a cap of 50, a count of 50 still passes and becomes 51. The
            // counter only grows for Monster or None points, so Other sprites are refused only
            // after monsters have filled it.
            if (mMonsterOthersSpriteCount > MaxMonsterOtherPoint)
            {
                return null;
            }
        }

        // The root is checked before a point is taken from the pool, so a missing root does not
        // leave a pooled point unused.
        if (null == m_RTopMapPointRoot) return null;
        GRadarMapPoint _sprite = GRadarMapPoint.GetGRadarMapPoint();
        Transform trans = _sprite.cachedTrans;
        trans.parent = m_RTopMapPointRoot.transform;
        trans.localPosition = Vector3.zero;
        trans.rotation = Quaternion.identity;
        trans.localScale = Vector3.one;

        // The point is registered before its type is decided, and a second sprite with the same
        // RoleID makes Add throw.
        spritePointList.Add(sprite.RoleID, _sprite);
        //设置地图元素类型---->目前需求不区分分组 后续如需要再开
        if (sprite.SpriteType == GSpriteTypes.NPC)
        {
            _sprite.PointType = MapPointType.NPC;
        }
        else if (sprite.SpriteType == GSpriteTypes.Monster)
        {
            // A monster whose MasterRoleID is the player's own RoleID gets the teammate icon
            // instead of a monster icon.
            MonsterData _smd = null;
            if (Global.Data != null && Global.Data.SystemMonsters != null)
            {
                Global.Data.SystemMonsters.TryGetValue(sprite.RoleID, out _smd);
            }
            if (_smd != null && Global.Data != null && _smd.MasterRoleID == Global.Data.RoleID)
            {
                _sprite.PointType = MapPointType.TeamRole;
            }
            else
            {
                if (sprite.MonsterType == MonsterTypes.Boss)
                {
                    _sprite.PointType = MapPointType.Boss;
                }
                else if (sprite.MonsterType == MonsterTypes.Rarity)
                {
                    _sprite.PointType = MapPointType.Rarity;
                }
                else
                {
                    _sprite.PointType = MapPointType.Monster;
                }

                // 秘境守护的怪物主角显示成NPC
                if (Global.GetMapSceneUIClass(-1) == SceneUIClasses.KFMiJiShouHuFuBen)
                {
                    LeaderSprite leader = Global.Data.GameScene.Leader;
                    if (!Global.IsOpposition(leader, sprite, false, Global.Data.GameScene.CurrentMapData.PKMode))
                    {
                        _sprite.PointType = MapPointType.NPC;
                    }
                }

                // 洛兰城战，随机BOSS，地图显示成Boss图标
                if (sprite.MonsterType == MonsterTypes.CaiJiByTime && Global.GetMapSceneUIClass(-1) == SceneUIClasses.LuoLanChengZhan)
                {
                    // Only the displayed image changes to the Boss icon. PointType stays as set
                    // above, so counting and sizing still follow the monster's own type.
                    _sprite.UpdateSpriteName(MapPointType.Boss);
                }
            }
        }
        else if (Global.Data != null && Global.Data.CurrentCopyTeamData != null && Global.Data.CurrentCopyTeamData.TeamRoles != null && Global.Data.CurrentCopyTeamData.TeamRoles.Exists(r => r.RoleID == sprite.RoleID))
        {
            _sprite.PointType = MapPointType.TeamRole;
        }
        else
        {
            _sprite.PointType = MapPointType.OtherRole;
        }

        //设计不分组 所以根据设计调整同点下地图点位宽高 已确定深度
        if (sprite.SpriteType == GSpriteTypes.NPC)
        {
            _sprite.sprite.width = 12;
            _sprite.sprite.height = 12;
            _sprite.sprite.depth = 28;
        }
        else if (sprite.SpriteType == GSpriteTypes.Monster && sprite.MonsterType == MonsterTypes.Boss)
        {
            _sprite.sprite.width = 24;
            _sprite.sprite.height = 24;
            _sprite.sprite.depth = 24;
        }
        else if (sprite.SpriteType == GSpriteTypes.Monster && sprite.MonsterType == MonsterTypes.Rarity)
        {
            _sprite.sprite.width = 18;
            _sprite.sprite.height = 18;
            _sprite.sprite.depth = 18;
        }
        else
        {
            _sprite.sprite.width = 12;
            _sprite.sprite.height = 12;
            _sprite.sprite.depth = 12;
        }


        // Only Monster and None points feed the cap used at the top of this method. Bosses,
        // rarities, NPCs and roles are never counted.
        if (_sprite.PointType == MapPointType.Monster || _sprite.PointType == MapPointType.None)
        {
            mMonsterOthersSpriteCount++;
        }
        return _sprite;
    }

    /// <summary>
    /// Only while sharing is open, the ChaoR button is shown at level 10 and up when the SuperRURL
    /// parameter is non-empty, and hidden below level 10. When sharing is closed its state is left
    /// alone.
    /// </summary>
    public void CheckOpenSuperR()
    {
        if (ShareManager.ShareOpen)
        {
            if (Global.Data.iLevel >= 10)
            {
                string strSuperR = ConfigSystemParam.GetSystemParamByName("SuperRURL", true);
                bool IsSuperR = string.IsNullOrEmpty(strSuperR);
                if (m_BotBtnChaoR != null)
                {
                    m_BotBtnChaoR.gameObject.SetActive(!IsSuperR);
                    // The handler is assigned with =, so repeated calls replace it instead of
                    // stacking extra handlers.
                    m_BotBtnChaoR.MouseLeftButtonUp = new ButtonUpEventHandler(OnSuperRClick);
                }
            }
            else
            {
                m_BotBtnChaoR.gameObject.SetActive(false);
            }
        }

        CalcSheQuBgSize();

        // The red dot can only be on while the ChaoR button is active and CheckXinYueRedPointShow
        // agrees.
        SetXinYueRedPointShow(ActivityTipTypes.MainIconSuperR, m_BotBtnChaoR.gameObject.activeSelf && CheckXinYueRedPointShow("XinYueSuperR"));
    }
    #endregion

    #region 右下角部件Root

    /// <summary>
    /// Rebuilds the teleport markers for the role's current map from its teleports.xml. When the
    /// file or its Teleport list is missing, the old markers are still removed and none are added.
    /// </summary>
    public void InitTeleport()
    {
        int i = 0;
        for (i = 0; i < mTeleportPoints.Count; i++)
        {
            // Destroy runs at the end of the frame, so detaching first takes the marker out of the
            // minimap hierarchy at once.
            mTeleportPoints[i].gameObject.transform.parent = null;
            UnityEngine.Object.Destroy(mTeleportPoints[i].gameObject);
        }
        mTeleportPoints.Clear();
        string fileName = "teleports.xml";
        XElement xmlFile = null;
        if (Global.Data != null && Global.Data.roleData != null)
            xmlFile = ConfigMap.GetGameMapSettingsXml(Global.Data.roleData.MapCode, fileName);

        if (xmlFile == null) { return; }

        List<XElement> teleports = XmlManager.GetXElementList(xmlFile, "Teleport");
        if (teleports == null) { return; }

        for (i = 0; i < teleports.Count; i++)
        {
            // Markers are made from the prefab instead of the radar-point pool, which is why they
            // are destroyed rather than released.
            GRadarMapPoint point = DalbeNo.NEW<GRadarMapPoint>("MainUI/GRadarMapPoint");
            point.title.enabled = true;
            point.Title = TMLocalization.Get(XmlManager.GetXElementAttributeStr(teleports[i], "Tip"));
            point.sprite.width = 18;
            point.sprite.height = 18;
            Transform trans = point.transform;

            trans.parent = m_RTopMapPointRoot.transform;
            trans.localPosition = Vector3.zero;
            trans.rotation = Quaternion.identity;
            trans.localScale = Vector3.one;

            // Map units are divided by 100, scaled to the image and shifted by half the image
            // size, because the root's origin is the image centre. Example: width 200, ScalingX 1
            // and X 5000 give 50 - 100 = -50. With a scale of 0 every marker lands at -width/2.
            // The z of -0.01 draws the marker slightly in front.
            Vector3 pos = new Vector3(XmlManager.GetXElementAttributeInt(teleports[i], "X") / 100f * ScalingX - m_RTopMapNetImage.Width / 2f,
                                                    XmlManager.GetXElementAttributeInt(teleports[i], "Y") / 100f * ScalingY - m_RTopMapNetImage.Height / 2f, -0.01f);
            trans.localPosition = pos;

            mTeleportPoints.Add(point);
            point.Img = "DiTu_TongYongIcon";
        }
    }
    #endregion

    #region 右侧按钮全开状态
    /// <summary>
    /// 显示右侧的按钮
    /// </summary>
    public void ShowTopBtns()
    {
        // The HuoDong button's grandparent holds the whole right-side group, so activating it
        // reveals every button in it.
        m_RTopBtn_HuoDong.transform.parent.parent.gameObject.SetActive(true);
    }
    /// <summary>
    /// 设置右下角 活动，乐区按钮的显示
    /// </summary>
    /// <param name="isActive"></param>
    public void DisplayTopBtns(bool isActive)
    {
        // Applies the same rules as SetMainUITopBtnsActive, without the arrow flip, the
        // hideOpenBtn handling and the TWGongGao button.
        if (m_LeftTopBtnQiRi.gameObject.activeSelf)
        {
            m_LeftTopBtnQiRi.gameObject.SetActive(isActive);
        }
        if (this.m_RTopBtnSecretStore.gameObject.activeSelf)
        {
            this.m_RTopBtnSecretStore.gameObject.SetActive(isActive);
        }
        this.m_RTopBtn_TiSheng.gameObject.SetActive(isActive);
        m_RTopBtn_QQTeQuan.gameObject.SetActive(isActive && needShowQQTeQuan);
        m_RTopBtn_WXTeQuan.gameObject.SetActive(isActive && needShowWXTeQuan);
        m_BtnGroupTeQuan.gameObject.SetActive(false);
        m_BtnGroupSheQu.gameObject.SetActive(false);
        m_RTopBtnSecretStore.gameObject.SetActive(IsShowSecretStore() && isActive);
    }
    #endregion

    #region 背包提示
    /// <summary>
    /// 检查背包中是否有需要提示的物品
    /// </summary>
    /// <param name="mAddGoodsData"></param>
    public static void CheckBackpackHint(GoodsData mAddGoodsData = null)
    {
        // The static MuTiShiGoodsIDs is filled once from the parameter that matches occupations 0
        // to 3. Any other occupation leaves it empty, which means no hint. It is wrapped in commas
        // so IndexOf(",id,") matches only whole IDs. Example: "12,34" becomes ",12,34,", which
        // contains ",34," but not ",3,".
        if (Global.Data != null && Global.Data.roleData != null)
        {
            if (string.IsNullOrEmpty(MuTiShiGoodsIDs))
            {
                if (Global.Data.roleData.Occupation == 0)
                {
                    MuTiShiGoodsIDs = ConfigSystemParam.GetSystemParamByName("JianShiGoodsID", true);
                }
                else if (Global.Data.roleData.Occupation == 2)
                {
                    MuTiShiGoodsIDs = ConfigSystemParam.GetSystemParamByName("GongJianShouGoodsID", true);
                }
                else if (Global.Data.roleData.Occupation == 1)
                {
                    MuTiShiGoodsIDs = ConfigSystemParam.GetSystemParamByName("FaShiGoodsID", true);
                }
                else if (Global.Data.roleData.Occupation == 3)
                {
                    MuTiShiGoodsIDs = ConfigSystemParam.GetSystemParamByName("ShengDaoShiGoodsID", true);
                }
                if (!string.IsNullOrEmpty(MuTiShiGoodsIDs))
                {
                    MuTiShiGoodsIDs = "," + MuTiShiGoodsIDs.Trim().Trim(',') + ",";
                }
            }
            else
            {
                // Trimming and rewrapping on every later call is stable. ",12,34," strips back to
                // "12,34" and becomes ",12,34," again.
                MuTiShiGoodsIDs = MuTiShiGoodsIDs.Trim().Trim(',');
                MuTiShiGoodsIDs = "," + MuTiShiGoodsIDs + ",";
            }
        }

        if (Global.Data == null || Global.Data.roleData == null || Global.Data.roleData.GoodsDataList == null)
            return;

        // For one added item the tip is changed only when that item's ID is listed, and it then
        // follows that item's CanShowRedPoint result.
        if (mAddGoodsData != null)
        {
            if (!string.IsNullOrEmpty(MuTiShiGoodsIDs) && MuTiShiGoodsIDs.IndexOf(string.Format(",{0},", mAddGoodsData.GoodsID)) != -1)
            {
                ActivityTipManager.SetActivityTipItemActive(20018, GoodsManager.CanShowRedPoint(mAddGoodsData.GoodsID, mAddGoodsData.Id));
            }
        }
        else
        {
            // The full scan stops at the first listed item that can show a red point, so count
            // only ever ends as 0 or 1.
            int count = 0;
            if (Global.Data != null && Global.Data.roleData != null)
            {
                List<GoodsData> goodsList = Global.Data.roleData.GoodsDataList;
                for (int i = 0; i < goodsList.Count; i++)
                {
                    if (goodsList[i] != null && !string.IsNullOrEmpty(MuTiShiGoodsIDs) && MuTiShiGoodsIDs.IndexOf(string.Format(",{0},", goodsList[i].GoodsID)) != -1
                        && Global.Data != null && Global.Data.roleData != null
                        && GoodsManager.CanShowRedPoint(Global.Data.roleData.GoodsDataList[i].GoodsID, Global.Data.roleData.GoodsDataList[i].Id))
                    {
                        count++;
                        break;
                    }
                }
            }

            if (count > 0)
            {
                ActivityTipManager.SetActivityTipItemActive(20018, true);
            }
            else
            {
                ActivityTipManager.SetActivityTipItemActive(20018, false);
            }
        }
    }
    #endregion

    #region 邀请提示
    /// <summary>
    /// teamid > 0 做防重复点击处理
    /// </summary>
    public void ShowYaoQingTip(YaoQingTipType tipType, int roleId, string roleName, int taskId, long teamid = -1)
    {
        // The tip map is created lazily, with depth starting at WindowDepth + 10 and rising by 16
        // for each tip so newer tips draw on top. Example: WindowDepth 100 gives 126 and then 142.
        // Tips are keyed by teamid when it is greater than 0, otherwise by roleId, and then by
        // taskId.
        if (yaoQingTipDir == null)
        {
            yaoQingTipDir = new Dictionary<int, Dictionary<int, YaoQingLogic>>();
            curYaoQingDepth = WindowDepth + 10;
        }
        // NGUITools.AddChild creates the tip from the template under m_RBotYaoPart.
        GameObject go = NGUITools.AddChild(m_RBotYaoPart, m_YaoQingTipTmp);
        if (go != null)
        {
            YaoQingLogic yaoQing = go.GetComponent<YaoQingLogic>();

            curYaoQingDepth += 16;
            go.GetComponent<UIPanel>().depth = curYaoQingDepth;
            yaoQing.Init(tipType, roleId, roleName, taskId, teamid);
            yaoQing.RefreshUI();
            if (teamid > 0)
            {
                // A tip already shown for the same key and task is reset. The inner dictionary is
                // then replaced by a new one holding only this tip, so other tasks under that key
                // stop being tracked.
                if (yaoQingTipDir.ContainsKey((int)teamid))
                {
                    Dictionary<int, YaoQingLogic> roleDir = yaoQingTipDir[(int)teamid];
                    if (roleDir != null && roleDir.ContainsKey(taskId))
                    {
                        YaoQingLogic oldLogic = roleDir[taskId];
                        if (oldLogic != null)
                            oldLogic.Reset();
                        roleDir.Remove(taskId);
                    }
                    roleDir = new Dictionary<int, YaoQingLogic>();
                    roleDir.Add(taskId, yaoQing);
                    yaoQingTipDir[(int)teamid] = roleDir;
                }
                else
                {
                    Dictionary<int, YaoQingLogic> roleDir = new Dictionary<int, YaoQingLogic>();
                    roleDir.Add(taskId, yaoQing);
                    yaoQingTipDir.Add((int)teamid, roleDir);
                }
            }
            else
            {
                // This branch does the same replacement as the team branch, keyed by roleId.
                if (yaoQingTipDir.ContainsKey(roleId))
                {
                    Dictionary<int, YaoQingLogic> roleDir = yaoQingTipDir[roleId];
                    if (roleDir != null && roleDir.ContainsKey(taskId))
                    {
                        YaoQingLogic oldLogic = roleDir[taskId];
                        if (oldLogic != null)
                            oldLogic.Reset();
                        roleDir.Remove(taskId);
                    }
                    roleDir = new Dictionary<int, YaoQingLogic>();
                    roleDir.Add(taskId, yaoQing);
                    yaoQingTipDir[roleId] = roleDir;
                }
                else
                {
                    Dictionary<int, YaoQingLogic> roleDir = new Dictionary<int, YaoQingLogic>();
                    roleDir.Add(taskId, yaoQing);
                    yaoQingTipDir.Add(roleId, roleDir);
                }
            }
        }
    }

    /// <summary>
    /// 横竖屏切接受的按钮位置移动
    /// </summary>
    /// <param name="pauseStatus"></param>
    public override void OnApplicationPause(bool pauseStatus)
    {
        // Runs only on resume, when pauseStatus is false, and repositions the skill button
        // container.
        base.OnApplicationPause(pauseStatus);
        if (!pauseStatus)
        {
            RepositionSkillButtonContainer();
        }
    }

    /// <summary>
    /// show
    /// state 2:同意
    ///        1 ：拒绝
    /// </summary>
    /// <param name="state"></param>
    /// <param name="roleId"></param>
    /// <param name="taskId"></param>
    public void YaoqingHandler(int state, int roleId, int taskId, YaoQingTipType tipType = YaoQingTipType.None)
    {
        // Looks up tips by roleId only. A state of 2 moves the tip toward the join button with
        // OnAgreeEnd as the callback and drops it from tracking without a reset. A state of 1
        // closes it, and any other state does nothing.
        if (yaoQingTipDir == null || yaoQingTipDir.Count <= 0)
        {
            return;
        }

        Dictionary<int, YaoQingLogic> roleDir;
        if (yaoQingTipDir.TryGetValue(roleId, out roleDir))
        {
            if (state == 2) //同意
            {
                YaoQingLogic logic = GetYaoQingTipByRoleId(roleId, taskId);
                if (logic != null)
                {
                    logic.PlayMove2JoinBtnAnim(m_RTopBtnJoin.transform, OnAgreeEnd);
                    roleDir.Remove(taskId);
                }
            }
            else if (state == 1) //拒绝
            {
                CloseYaoQingTip(roleId, taskId);
            }
        }
    }

    /// <summary>
    /// 关闭邀请
    /// </summary>
    private void CloseAllYaoQingTip()
    {
        // Resets every tracked tip and then sets the map to null. The next ShowYaoQingTip builds a
        // new map and starts depth again from WindowDepth + 10.
        if (yaoQingTipDir == null || yaoQingTipDir.Count <= 0)
        {
            return;
        }

        var itor1 = yaoQingTipDir.GetEnumerator();
        while (itor1.MoveNext())
        {
            Dictionary<int, YaoQingLogic> roleDir = itor1.Current.Value;
            var itor2 = roleDir.GetEnumerator();
            while (itor2.MoveNext())
            {
                YaoQingLogic logic = itor2.Current.Value;
                if (logic != null)
                {
                    logic.Reset();
                }
            }
        }
        yaoQingTipDir.Clear();
        yaoQingTipDir = null;
    }

    /// <summary>
    /// 关闭邀请
    /// </summary>
    public void CloseYaoQingTip(int roleId, int taskId)
    {
        // The entry is removed only when its tip is non-null. An entry holding null is left in
        // place.
        if (yaoQingTipDir == null || yaoQingTipDir.Count <= 0 || !yaoQingTipDir.ContainsKey(roleId))
        {
            return;
        }
        Dictionary<int, YaoQingLogic> roleDir = yaoQingTipDir[roleId];
        if (roleDir != null && roleDir.ContainsKey(taskId))
        {
            YaoQingLogic logic = roleDir[taskId];
            if (logic != null)
            {
                logic.Reset();
                logic = null;
                yaoQingTipDir[roleId].Remove(taskId);
            }
        }
    }
    #endregion
}
