/*
 * Displays one team member slot. SetData fills the head icon, server, name, level, VIP, class
 * image, combat power, online graying and distance, or shows a placeholder for null. Clicking
 * another player's icon opens a context menu at the depth set by SetMenuDepth; its entries depend
 * on whether the local player leads the team. OnMenuItemClick turns the chosen key into a request
 * for the stored member. SetMatchState shows the searching label on empty slots and spins the
 * rotation effect while matching.
 */
using Server.Data;
using AldaRix.UIEngine;
using System.Collections.Generic;
using UnityEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Network;
using com.tencent.pandora;

public class TeamShowMemberItem : TMItemUIBase
{
    public GameObject leaderFlag;
    public ShowNetImage iconImg;
    public ShowNetImage occImg;
    public UILabel ServerLb;
    public UILabel nameLb;
    public UILabel levelLb;
    public UILabel vipLb;
    public UILabel fightScoreLb;
    public UILabel searchingLb;
    public UILabel disLb;
    public GameObject headObj;
    public GameObject NullObj;
    public TMButton inviteBtn;
    public FxRotation rotation;

    /// <summary>
    /// Depth passed to the menu widget. It stays 0 until SetMenuDepth is called.
    /// </summary>
    private int depth;
    protected CopyTeamMemberData data;

    private void Awake()
    {
        inviteBtn.MouseLeftButtonUp = new ButtonUpEventHandler(OnInviteBtnClick);
        // Clicks do nothing on an empty slot or on the local player's own slot. Only a leader's
        // menu offers keys 2 (hand over leadership) and 4 (kick); everyone gets keys 1, 3 and 5.
        UIEventListener.Get(iconImg.gameObject).onClick = (UnityEngine.GameObject e)=>
        {
            if (data != null)
            {
                if (data.RoleID == Global.Data.RoleID)
                {
                    return;
                }
                Dictionary<int, string> dic;
                if (TeamUIManager.IsMeLeader)
                {
                    dic = new Dictionary<int, string>(){
                        {1, TMLocalization.Get("STR_CHAKANSHUXING6815")}, 
                        {2, TMLocalization.Get("STR_YIJIAODUICHANG6759")},
                        {3, TMLocalization.Get("STR_TIANJIAHAOYOU411")},
                        {4, TMLocalization.Get("STR_TICHUDUIWU3913")},
                        {5, TMLocalization.Get("STR_ZENGSONGXIANHUA46")}
                    };
                    DalbeNo.ShowMenuWidget(dic, OnMenuItemClick, iconImg.transform, depth);
                }
                else
                {
                    dic = new Dictionary<int, string>(){
                        {1, TMLocalization.Get("STR_CHAKANSHUXING6815")}, 
                        {3, TMLocalization.Get("STR_TIANJIAHAOYOU411")},
                        {5, TMLocalization.Get("STR_ZENGSONGXIANHUA46")}
                    };
                    DalbeNo.ShowMenuWidget(dic, OnMenuItemClick, iconImg.transform, depth);
                }
            }
        };

        NetAtlasManagerEx.SetAtlasAndSprite(leaderFlag, "local_Atlas", "DuiZhang2");
    }

    private void OnMenuItemClick(int key)
    {
        // Every key acts on the member stored by the last SetData, which is the member whose icon
        // was clicked.
        switch (key)
        {
            case 1://查看属性
                GameInstance.Game.SpriteGetOtherAttrib(data.RoleID, false);
                break;
            case 2://移交队长
                TeamUIManager.RequestChangeLeader(data.RoleID);
                break;
            case 3://加为好友
                // Adding a friend is refused with a hint while the scene class is KFXuHuanFuBen.
                if (Global.GetMapSceneUIClass(-1)
                    == SceneUIClasses.KFXuHuanFuBen)
                {
                    Super.HintMainText(TMLocalization.Get("STR_DANGQIANBUNENGJINXING3268"), 0,
                        MainHintLogic.HintIconType.Goods);
                }
                else
                {
                    GameInstance.Game.SpriteAddFriend(data.RoleID, data.RoleName, 0);
                }
                break;
            case 4://踢出队伍
                TeamUIManager.RequestKickOutTeam(data.RoleID);
                break;
            case 5://送花
                // Flower sending is checked in order. The member must be online (state 1), the
                // flower feature must be open, and the scene class must be ZhanMengLingDi or
                // Unknown. Cross-server maps and other scenes each get their own hint.
                if (data.OnlineState != 1)
                {
                    Super.HintMainText(TMLocalization.Get("STR_DUIFANGYILIXIANWU506"), 0,
                       MainHintLogic.HintIconType.Goods);
                }
                else if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.Flower))
                {
                    Super.HintMainText(TMLocalization.Get("STR_GONGNENGWEIKAIQI2611"),
                        0, MainHintLogic.HintIconType.Goods);
                }
                else
                {
                    if (Global.GetMapSceneUIClass(-1) == SceneUIClasses.ZhanMengLingDi
                        || Global.GetMapSceneUIClass(-1) == SceneUIClasses.Unknown)
                    {
                        // The window is opened first and then looked up by type. The target is set
                        // only if the lookup finds it open.
                        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_FlowerUI, true, false);
                        FlowerUILogic logic = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType
                            (E_UIWindows_Type.E_UIWindows_FlowerUI) as FlowerUILogic;
                        if (logic != null && logic.isOpen())
                        {
                            logic.InitTargetData(data.RoleID);
                        }
                    }
                    else if (Global.isKuaFuMap(-1))
                    {
                        Super.HintMainText(TMLocalization.Get("STR_WUFAZAIKUAFUSHI335"), 0,
                            MainHintLogic.HintIconType.Goods);
                    }
                    else
                    {
                        Super.HintMainText(TMLocalization.Get("STR_DANGQIANCHANGJINGBUYUN155"), 0,
                            MainHintLogic.HintIconType.Goods);
                    }
                }
                break;
        }
    }

    private void OnInviteBtnClick(GameObject obj)
    {
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_TeamNewInvite);
    }

    public CopyTeamMemberData Data
    {
        get { return data; }
    }

    public void SetMenuDepth(int menuDepth)
    {
        this.depth = menuDepth;
    }

    //设置数据
    public void SetData(CopyTeamMemberData memberData)
    {
        // The head texture is reloaded unless the old and new members share the same non-empty
        // openid and the same non-empty head icon URL. Refreshing the same member with new stats
        // skips the image load. A change in either value, or a slot that was empty, reloads it.
        var refreshImgFlag = true;
        if (data != null && memberData != null
            && !string.IsNullOrEmpty(data.openid) && string.Equals(data.openid, memberData.openid)
            && !string.IsNullOrEmpty(data.headIconURL) && string.Equals(data.headIconURL, memberData.headIconURL))
        {
            refreshImgFlag = false;
        }
        data = memberData;
        if (data == null)
        {
            // For a null member, the head area is swapped for the placeholder and the labels keep
            // their previous text.
            headObj.SetActive(false);
            NullObj.SetActive(true);
        }
        else
        {
            headObj.SetActive(true);
            NullObj.SetActive(false);

            if (refreshImgFlag)
            {
                SetHeadIconTex(iconImg.gameObject, Global.CalcOriginalOccupationID(data.Occupation), data.openid, data.headIconURL, 80, 80, 5); //设置头像
            }

            ServerLb.text = string.Format("[S.{0}]", data.ServerId);
            nameLb.text = data.RoleName;
            // A VIP level of 0 or less shows no text; level 3 shows v3.
            vipLb.text = data.VipLv <= 0 ? string.Empty : string.Format("v{0}", data.VipLv);
            levelLb.text = Global.SetLevel(data.Level);
            occImg.ShowImage(TouXianUILogic.GetZhiYeTitleTextureName(data.Occupation, data.ZhuanZhiLv));
            fightScoreLb.text = string.Format(TMLocalization.Get("STR_ZHANDOULI6808"), data.CombatForce);
            // Any online state other than 1 grays the head icon.
            bool bOnline = (data.OnlineState == 1);
            iconImg.ToGrayBitmap = !bOnline;

            TeamUIManager.TeamDistanceType teamDis = TeamUIManager.GetTeamPlayerDistance(data.RoleID);
            disLb.text = TeamUIManager.GetDisStr(teamDis);
        }
    }

    /// <summary>
    /// 设置匹配状态
    /// </summary>
    /// <param name="state"></param>
    public void SetMatchState(TeamUIManager.NewTeamAutoMatchState state)
    {
        // Only NotMatch and Matching are handled; other states leave the label and rotation as
        // they are.
        switch (state)
        {
            case TeamUIManager.NewTeamAutoMatchState.NotMatch:
                searchingLb.gameObject.SetActive(false);
                rotation.RotationValue = Vector3.zero;
                rotation.transform.localRotation = new Quaternion();
                break;
            case TeamUIManager.NewTeamAutoMatchState.Matching:
                // The searching label is shown only on an empty slot. For filled slots it is not
                // hidden here, so it keeps its earlier state.
                if (null == data)
                {
                    searchingLb.gameObject.SetActive(true);
                }
                rotation.RotationValue = Vector3.forward * 30;
                break;
        }
    }
}
