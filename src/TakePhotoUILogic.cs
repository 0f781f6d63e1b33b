/*
 * Runs the game's photo mode as a UI window. Open snapshots the scene's monster, leader and
 * other-role visibility flags and looks for a PlayerCamera on the "scene" object, then loads the
 * layout. After load, every toggle is reset to visible and the share buttons are shown by
 * platform. Panel1 holds the capture controls: visibility toggles, plus a zoom slider synced both
 * ways with the camera. Capturing hides the panels, grabs the screen, and opens Panel2 with a
 * preview to save or share. Close puts back the visibility flags and the joystick parent, and
 * releases the blurred background.
 */
using AldaRix.GameEngine;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Msdk;
using System;
using System.IO;
using UnityEngine;
using GameEngine = AldaRix.GameEngine;

/// <summary>
///     拍照脚本
/// </summary>
public class TakePhotoUILogic : TMUIBase
{
    /// <summary>
    ///     Panel1
    /// </summary>
    protected const string n_Panel1 = "Panel1";

    /// <summary>
    ///     Panel2
    /// </summary>
    protected const string n_Panel2 = "Panel2";

    /// <summary>
    ///     使用图片
    /// </summary>
    private const string baTexture = "baTexture";

    /// <summary>
    ///     退出按钮
    /// </summary>
    protected const string n_CloseBtn = "CloseBtn";

    /// <summary>
    ///     设置按钮
    /// </summary>
    protected const string n_SettingBtn = "SettingBtn";

    /// <summary>
    ///     拍照按钮
    /// </summary>
    protected const string n_TakePhotBtn = "TakePhotBtn";

    /// <summary>
    ///     NPC复选框
    /// </summary>
    protected const string n_NpcSelect = "NpcSelect";

    /// <summary>
    ///     自己复选框
    /// </summary>
    protected const string n_SelfSelect = "SelfSelect";

    /// <summary>
    ///     其他人的复选框
    /// </summary>
    protected const string n_OtherSelect = "OtherSelect";

    /// <summary>
    ///     详细设置界面
    /// </summary>
    protected const string n_DetailPanel = "DetailPanel";

    /// <summary>
    ///     图片位置
    /// </summary>
    protected const string n_PicturePoint = "PicturePoint";

    /// <summary>
    ///     相机缩放大小
    /// </summary>
    protected const string n_cameraCamSlider = "cameraCamSlider";

    /// <summary>
    ///     重拍按钮
    /// </summary>
    protected const string n_ReTakePhotoBtn = "ReTakePhotoBtn";

    /// <summary>
    ///     保存按钮
    /// </summary>
    protected const string n_SavePhotoBtn = "SavePhotoBtn";

    /// <summary>
    ///     分享按钮
    /// </summary>
    protected const string n_SharePhotoBtn = "SharePhotoBtn";

    /// <summary>
    ///     微信好友
    /// </summary>
    protected const string n_WeChatFriendBtn = "WeChatFriendBtn";

    /// <summary>
    ///     微信朋友圈
    /// </summary>
    protected const string n_WeChatSystemBtn = "WeChatSystemBtn";

    /// <summary>
    ///     QQ好友
    /// </summary>
    protected const string n_QQFriendBtn = "QQFriendBtn";

    /// <summary>
    ///     QQ空间
    /// </summary>
    protected const string n_QZoneBtn = "QZoneBtn";

    /// <summary>
    ///     角色名字
    /// </summary>
    protected const string n_RoleName = "RoleName";

    /// <summary>
    ///     角色区域
    /// </summary>
    protected const string n_RoleRegion = "RoleRegion";

    /// <summary>
    ///     分享按钮Panel
    /// </summary>
    protected const string n_SharePa = "SharePa";

    /// <summary>
    ///     分享文字
    /// </summary>
    private const string ShareText = "ShareText";

    /// <summary>
    ///     游戏名标志
    /// </summary>
    private const string LogoObj = "LogoObj";

    /// <summary>
    ///     二维码
    /// </summary>
    private const string ErWeiMa = "ErWeiMa";

    /// <summary>
    ///     关闭按钮
    /// </summary>
    private const string CloseBtn2 = "CloseBtn2";

    /// <summary>
    ///     拍照红点
    /// </summary>
    protected const string n_HongDianPhotBtn = "HongDianPhotBtn";

    /// <summary>
    ///     分享红点
    /// </summary>
    protected const string n_HongDianShareBtn = "HongDianShareBtn";

    /// <summary>
    ///     图片名字
    /// </summary>
    private string imgName = "share.png";

    /// <summary>
    ///     使用图片
    /// </summary>
    private UITexture m_baTexture;

    protected GameObject m_Panel1;
    protected GameObject m_Panel2;
    private GameObject m_LogoObj;
    private GameObject m_ErWeiMa;

    protected TMButton m_CloseBtn;
    protected TMButton m_SettingBtn;
    protected TMButton m_TakePhotBtn;
    protected UIToggle m_NpcSelect;
    protected UIToggle m_SelfSelect;
    protected UIToggle m_OtherSelect;
    protected GameObject m_DetailPanel;
    protected GameObject m_PicturePoint;
    protected UISlider m_cameraCamSlider;

    protected TMButton m_ReTakePhotoBtn;
    protected TMButton m_SavePhotoBtn;
    protected TMButton m_SharePhotoBtn;
    protected TMButton m_WeChatFriendBtn;
    protected TMButton m_WeChatSystemBtn;
    protected TMButton m_QQFriendBtn;
    protected TMButton m_QZoneBtn;
    protected UILabel m_RoleName;
    protected UILabel m_RoleRegion;
    protected GameObject m_SharePa;

    private GameObject m_ShareText;
    private TMButton m_CloseBtn2;
    protected GameObject m_HongDianPhotBtn;
    protected GameObject m_HongDianShareBtn;
    /// <summary>
    /// Stays null when no PlayerCamera was found, and then every zoom sync is skipped.
    /// </summary>
    private PlayerCamera playerCamera;
    /// <summary>
    /// Encoded image bytes from the last capture; saving and WeChat sharing use these, while QQ and
    /// Facebook sharing read a file path instead.
    /// </summary>
    private byte[] dataText;
    /// <summary>
    /// Visibility flags as they were before the window opened; Reset writes them back.
    /// </summary>
    private bool showNpc;
    private bool showSelf;
    private bool showOther;
    /// <summary>
    /// Blurred scene background fetched after a capture; CloseBak drops the reference.
    /// </summary>
    private Texture textTmp;

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_TakePhoto;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_Parent;
    }

    /// <summary>
    /// Closing an already open window first runs Reset, so earlier flags are restored before
    /// LoadStaticInfo records them again. The record is taken before loading, so it holds the
    /// pre-photo state and not the all-visible state RefreshStaticUI sets later.
    /// </summary>
    public override void Open()
    {
        if (isOpen())
            Close();

        base.Open();

        m_bIsOpen = true;
        LoadStaticInfo();

        //加载界面
        LoadUIByPath(UIConst.UI_TAKEPHOTO_PATH);

        OpenForm();
    }

    /// <summary>
    /// GetComponent caches the widgets and wires the handlers that RefreshStaticUI and every click
    /// callback dereference.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        GetComponent();
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        // RefreshStaticUI reads playerCamera.mZoomLerp only when LoadStaticInfo found a
        // PlayerCamera on the "scene" object.
        RefreshStaticUI();
        // A share target shows only when the login platform matches and ShareManager.ShareOpen is
        // set. For example, on Weixin with sharing open, both WeChat buttons show and both QQ
        // buttons are hidden.
        ePlatform platform = PlatSDKMgr.MsdkPlatform;
        m_QQFriendBtn.gameObject.SetActive(platform == ePlatform.ePlatform_QQ && ShareManager.ShareOpen);
        m_QZoneBtn.gameObject.SetActive(platform == ePlatform.ePlatform_QQ && ShareManager.ShareOpen);
        m_WeChatFriendBtn.gameObject.SetActive(platform == ePlatform.ePlatform_Weixin && ShareManager.ShareOpen);
        m_WeChatSystemBtn.gameObject.SetActive(platform == ePlatform.ePlatform_Weixin && ShareManager.ShareOpen);
        // On the IsDNY path the share button always shows, and it shares through FBShareImg
        // instead of opening the SharePa panel.
        if (GameEngine.Logic.Context.IsDNY)
        {
            m_SharePhotoBtn.gameObject.SetActive(true);
        }
        else
        {
            m_SharePhotoBtn.gameObject.SetActive((platform == ePlatform.ePlatform_QQ
            || platform == ePlatform.ePlatform_Weixin) && ShareManager.ShareOpen);
        }
    }

    public override void Close()
    {
        base.Close();
        Reset();
    }

    /// <summary>
    /// The slider is kept inverted from the camera zoom: mZoomLerp 0.25 shows as 0.75.
    /// InitPlayerCamera applies the same inversion, so 0.75 maps back to 0.25 and the two stay in
    /// step.
    /// </summary>
    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
        if (playerCamera != null && m_cameraCamSlider != null)
        {
            if (playerCamera != null)
            {
                m_cameraCamSlider.value = 1 - playerCamera.mZoomLerp;
            }
        }
    }

    /// <summary>
    /// Reads the visibility flags straight from the game scene. If there is no "scene" object, or
    /// it has no PlayerCamera, playerCamera is not assigned.
    /// </summary>
    private void LoadStaticInfo()
    {
        showNpc = GameEngine.Logic.Global.Data.GameScene.IsMonsterVisible;
        showSelf = GameEngine.Logic.Global.Data.GameScene.IsLeaderVisible;
        showOther = GameEngine.Logic.Global.Data.GameScene.IsOtherRoleVisible;
        GameObject go = GameObject.Find("scene");
        if (go && null != go.GetComponent<PlayerCamera>())
        {
            playerCamera = go.GetComponent<PlayerCamera>();
        }
    }

    /// <summary>
    /// Lookups given m_Panel1 or m_Panel2 are searched under that panel; the rest use the window
    /// root. MouseLeftButtonUp is assigned, not added to, so repeat wiring replaces the earlier
    /// handler.
    /// </summary>
    private void GetComponent()
    {
        m_baTexture = GetUITexture(baTexture);
        m_Panel1 = GetGameObject(n_Panel1);
        m_Panel2 = GetGameObject(n_Panel2);
        m_LogoObj = GetGameObject(LogoObj);
        m_ErWeiMa = GetGameObject(ErWeiMa);
        m_CloseBtn = GetTMButton(n_CloseBtn, m_Panel1);
        m_SettingBtn = GetTMButton(n_SettingBtn, m_Panel1);
        m_TakePhotBtn = GetTMButton(n_TakePhotBtn, m_Panel1);
        m_NpcSelect = GetToggle(n_NpcSelect, m_Panel1);
        m_SelfSelect = GetToggle(n_SelfSelect, m_Panel1);
        m_OtherSelect = GetToggle(n_OtherSelect, m_Panel1);
        m_DetailPanel = GetGameObject(n_DetailPanel, m_Panel1);
        m_PicturePoint = GetGameObject(n_PicturePoint, m_Panel1);
        m_cameraCamSlider = GetSlider(n_cameraCamSlider, m_Panel1);

        if (null != m_NpcSelect)
        {
            // Each toggle writes its flag into the game scene at once, so the live scene shows the
            // change before any capture.
            EventDelegate.Add(m_NpcSelect.onChange, delegate
            {
                GameEngine.Logic.Global.Data.GameScene.IsMonsterVisible = m_NpcSelect.value;
            });
        }

        if (null != m_SelfSelect)
        {
            EventDelegate.Add(m_SelfSelect.onChange, delegate
            {
                GameEngine.Logic.Global.Data.GameScene.IsLeaderVisible = m_SelfSelect.value;
            });
        }

        if (null != m_OtherSelect)
        {
            EventDelegate.Add(m_OtherSelect.onChange, delegate
            {
                GameEngine.Logic.Global.Data.GameScene.IsOtherRoleVisible = m_OtherSelect.value;
                // UpdateOtherRoleVisible is called only when other roles are turned back on.
                if (GameEngine.Logic.Global.Data.GameScene.IsOtherRoleVisible)
                {
                    GameEngine.Logic.Global.Data.GameScene.UpdateOtherRoleVisible();
                }
            });
        }
        m_CloseBtn.MouseLeftButtonUp = OnCloseBtnClick;
        m_SettingBtn.MouseLeftButtonUp = OnSettingBtnClick;
        m_TakePhotBtn.MouseLeftButtonUp = OnTakePhotBtnClick;

        m_ReTakePhotoBtn = GetTMButton(n_ReTakePhotoBtn, m_Panel2);
        m_SavePhotoBtn = GetTMButton(n_SavePhotoBtn, m_Panel2);
        m_SharePhotoBtn = GetTMButton(n_SharePhotoBtn, m_Panel2);
        m_WeChatFriendBtn = GetTMButton(n_WeChatFriendBtn, m_Panel2);
        m_WeChatSystemBtn = GetTMButton(n_WeChatSystemBtn, m_Panel2);
        m_QQFriendBtn = GetTMButton(n_QQFriendBtn, m_Panel2);
        m_QZoneBtn = GetTMButton(n_QZoneBtn, m_Panel2);
        m_RoleName = GetLabel(n_RoleName, m_Panel2);
        m_RoleRegion = GetLabel(n_RoleRegion, m_Panel2);
        m_SharePa = GetGameObject(n_SharePa, m_Panel2);

        m_ShareText = GetGameObject(ShareText);
        m_CloseBtn2 = GetTMButton(CloseBtn2, m_Panel2);
        m_ReTakePhotoBtn.MouseLeftButtonUp = OnReTakePhotoBtnClick;
        m_SavePhotoBtn.MouseLeftButtonUp = OnSavePhotoBtnClick;
        m_SharePhotoBtn.MouseLeftButtonUp = OnSharePhotoBtnClick;
        m_WeChatFriendBtn.MouseLeftButtonUp = OnWeChatFriendBtnClick;
        m_WeChatSystemBtn.MouseLeftButtonUp = OnWeChatSystemBtnClick;
        m_QQFriendBtn.MouseLeftButtonUp = OnQQFriendBtnClick;
        m_QZoneBtn.MouseLeftButtonUp = OnQZoneBtnClick;
        // The second close button reuses the retake handler, so closing the preview goes back to
        // Panel1 instead of closing the window.
        m_CloseBtn2.MouseLeftButtonUp = OnReTakePhotoBtnClick;
        if (null != m_cameraCamSlider)
        {
            // Moving the slider pushes the new zoom into the camera through InitPlayerCamera.
            EventDelegate.Add(m_cameraCamSlider.onChange, delegate
            {
                InitPlayerCamera();
            });
        }
        // The background texture is sized to the full screen in pixels, so the blurred backdrop
        // covers the view behind the preview.
        m_baTexture.width = Screen.width;
        m_baTexture.height = Screen.height;
        m_baTexture.gameObject.AddMissingComponent<TMUIAdaption>();
        m_HongDianPhotBtn = GetGameObject(n_HongDianPhotBtn);
        m_HongDianShareBtn = GetGameObject(n_HongDianShareBtn);

        // Both red dots follow Global.isFenXiangAward.
        m_HongDianPhotBtn.SetActive(GameEngine.Logic.Global.isFenXiangAward);
        m_HongDianShareBtn.SetActive(GameEngine.Logic.Global.isFenXiangAward);

        GetLabel("AwardLabel").text = TMLocalization.Get("STR_AWARD72");
    }

    /// <summary>
    /// The logo and QR code are hidden here; they are shown only while a capture is taken. The
    /// three toggles are forced to true, and ShowAvatar then copies them into the scene, so photo
    /// mode starts with everything visible whatever the earlier state.
    /// </summary>
    private void RefreshStaticUI()
    {
        m_LogoObj.SetActive(false);
        m_ErWeiMa.SetActive(false);
        m_RoleName.text = GameEngine.Logic.Global.Data.RoleName;
        m_RoleRegion.text = string.Format(TMLocalization.Get("STR_Login_ZoneNum"), GameEngine.Logic.Global.Data.roleData.ZoneID);
        m_OtherSelect.value = true;
        m_SelfSelect.value = true;
        m_NpcSelect.value = true;
        ShowAvatar();
        if (playerCamera != null)
            m_cameraCamSlider.value = 1 - playerCamera.mZoomLerp;
        // While photo mode is shown, an open joystick panel is moved under SpecialStage; Reset
        // moves it back under Stage.
        JoystickLogic joystickLogic = GameUIFrameLogic.GetInstance().m_JoystickLogic;
        if (joystickLogic != null && joystickLogic.isOpen())
        {
            StageSL now = GameAppRoot.m_MainGame.SpecialStage;
            if (now != null)
            {
                joystickLogic.aTmUIPanel.transform.parent = now.transform;
            }
        }
    }

    /// <summary>
    /// Runs on every Close. It releases the blurred background first, then moves an open joystick
    /// back under the main Stage and enables it, and finally restores the three recorded visibility
    /// flags.
    /// </summary>
    private void Reset()
    {
        CloseBak();
        JoystickLogic joystickLogic = GameUIFrameLogic.GetInstance().m_JoystickLogic;
        if (joystickLogic != null && joystickLogic.isOpen())
        {
            StageSL now = GameAppRoot.m_MainGame.Stage;
            if (now != null)
            {
                joystickLogic.aTmUIPanel.transform.parent = now.transform;
                JoystickLogic.SetJoyStickState(true);
            }
        }
        GameEngine.Logic.Global.Data.GameScene.IsMonsterVisible = showNpc;
        GameEngine.Logic.Global.Data.GameScene.IsLeaderVisible = showSelf;
        GameEngine.Logic.Global.Data.GameScene.IsOtherRoleVisible = showOther;
        // Matches the toggle handler: other roles are refreshed only when they end up visible.
        if (GameEngine.Logic.Global.Data.GameScene.IsOtherRoleVisible)
        {
            GameEngine.Logic.Global.Data.GameScene.UpdateOtherRoleVisible();
        }
    }

    private void ShowAvatar()
    {
        // Copies the toggle values into the scene flags, for example when RefreshStaticUI has just
        // set every toggle to true.
        GameEngine.Logic.Global.Data.GameScene.IsMonsterVisible = m_NpcSelect.value;
        GameEngine.Logic.Global.Data.GameScene.IsLeaderVisible = m_SelfSelect.value;
        GameEngine.Logic.Global.Data.GameScene.IsOtherRoleVisible = m_OtherSelect.value;
    }

    private void AddBak()
    {
        // The texture fetched here is assigned to m_baTexture in the capture callback; CloseBak
        // later hands it back as a RenderTexture.
        textTmp = UIManage.GetInstance().GetBlurSceneBackground();
    }

    public void CloseBak()
    {
        // The release happens only when m_baTexture holds a texture, and the texture is then
        // cleared, so a second call does nothing. OpenPanel(1) and Reset both rely on this.
        if (m_baTexture && m_baTexture.mainTexture)
        {
            UIManage.GetInstance().ReleaseBlurSceneBackground(m_baTexture.mainTexture as RenderTexture);
            m_baTexture.mainTexture = null;
        }
        textTmp = null;
    }

    private void InitPlayerCamera()
    {
        if (playerCamera != null)
        {
            // Inverse of the slider mapping: slider 0 sets mZoomLerp to 1, and slider 1 sets it to
            // 0.
            playerCamera.mZoomLerp = 1 - m_cameraCamSlider.value;
        }
    }

    #region 按钮回调

    private void OnCloseBtnClick(GameObject go)
    {
        if (isOpen())
            Close();
    }

    private void OnSettingBtnClick(GameObject go)
    {
        // Shows the detail settings if hidden and hides them if shown.
        m_DetailPanel.SetActive(!m_DetailPanel.activeSelf);
    }

    private void OnTakePhotBtnClick(GameObject go)
    {
        // Both panels are hidden and the logo and QR code shown, so the capture has the branding
        // but no controls; the joystick is turned off for the same reason.
        m_Panel1.SetActive(false);
        m_Panel2.SetActive(false);
        m_LogoObj.SetActive(true);
        m_ErWeiMa.SetActive(true);
        JoystickLogic.SetJoyStickState(false);
        // The callback receives the captured texture and its encoded bytes. imgName and
        // ShareImgFilePath are passed too; the QQ and Facebook handlers later join the same
        // directory and name into a path.
        GameEngine.Logic.Global.CaptureScreenUI(aTmUIPanel, null, ((e1, f) =>
        {
            // After capture: keep the bytes, show the texture as the preview, switch to Panel2,
            // hide the branding again, and place the blurred scene behind the preview when one is
            // available.
            dataText = f;
            m_ShareText.GetComponent<UITexture>().mainTexture = e1;
            m_ShareText.SetActive(true);
            OpenPanel(2);
            m_LogoObj.SetActive(false);
            m_ErWeiMa.SetActive(false);
            AddBak();
            if (textTmp != null)
            {
                m_baTexture.mainTexture = textTmp;
            }

        }), imgName, ShareManager.ShareImgFilePath);
    }

    private void OnReTakePhotoBtnClick(GameObject go)
    {
        OpenPanel(1);
    }

    private void OnSavePhotoBtnClick(GameObject go)
    {
        // With no capture yet, nothing is written; either way the view returns to Panel1.
        if (dataText != null)
        {
            // Keeps the part of persistentDataPath before its first "Android", so the photo is
            // written to a Pictures/MU2 folder under that root. The file name is a time stamp
            // followed by imgName.
            string sdPath = Application.persistentDataPath.Substring(0, Application.persistentDataPath.IndexOf("Android"));
            if (!Directory.Exists(sdPath + "/Pictures/MU2"))
            {
                Directory.CreateDirectory(sdPath + "/Pictures/MU2");
            }
            string filePath = sdPath + "/Pictures/MU2/" + GetCurTime() + imgName;
            File.WriteAllBytes(filePath, dataText);
            ScanFile(new string[] { filePath });
        }
        OpenPanel(1);
    }

    private void ScanFile(string[] path)
    {
        // Calls Android's MediaScannerConnection.scanFile through the current Unity activity, so
        // the new file is indexed by the media store and shows up in gallery apps. The MIME types
        // and callback are passed as null.
        using (AndroidJavaClass classPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject objActivity = classPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            using (AndroidJavaObject Context = new AndroidJavaObject("android.media.MediaScannerConnection", objActivity, null))
            {
                Context.CallStatic("scanFile", objActivity, path, null, null);
            }
        }
    }

    private string GetCurTime()
    {
        // The parts are joined with no padding: month 3, day 5, hour 9, minute 7 and second 2 give
        // the suffix 35972 after the year.
        return DateTime.Now.Year.ToString() +
               DateTime.Now.Month.ToString() + DateTime.Now.Day.ToString() +
               DateTime.Now.Hour.ToString() + DateTime.Now.Minute.ToString() +
               DateTime.Now.Second.ToString();
    }

    private void OnSharePhotoBtnClick(GameObject go)
    {
        if (GameEngine.Logic.Context.IsDNY)
        {
            // A separator is added only when the directory lacks a trailing slash. The award
            // request is sent right after the share call, without waiting for a result, and the
            // red dots are then set from the current isFenXiangAward value.
            string path = ShareManager.ShareImgFilePath + (!ShareManager.ShareImgFilePath.EndsWith("/") ? "/" : string.Empty) + imgName;
            PlatSDKMgr.FBShareImg(path);
            //直接执行领取奖励协议
            GameInstance.Game.GetPhotoShareAwardCmd();
            SetHongDianTakePhoto(GameEngine.Logic.Global.isFenXiangAward);
        }
        else
        {
            // Off the IsDNY path, the button only shows or hides the panel of platform share
            // buttons.
            m_SharePa.SetActive(!m_SharePa.activeSelf);
        }
    }

    //拍照界面显示红点判断
    public void SetHongDianTakePhoto(bool _HongDian)
    {
        // Public so that code outside this window can update both red dots together.
        m_HongDianPhotBtn.SetActive(_HongDian);
        m_HongDianShareBtn.SetActive(_HongDian);
    }

    private void OnWeChatFriendBtnClick(GameObject go)
    {
        // If WeChat is missing, a hint is shown and the share panel stays open; otherwise the
        // panel closes even when there is no capture to send.
        if (!WGPlatform.Instance.WGIsPlatformInstalled(ePlatform.ePlatform_Weixin))
        {
            Super.HintMainText(TMLocalization.Get("STR_WEIANZHUANGWEIXIN5671"), 0, MainHintLogic.HintIconType.Goods);
            return;
        }

        if (dataText != null)
        {
            // Sends the in-memory bytes; there is no file path or directory check here, unlike the
            // QQ handlers.
            WGPlatformUnity.MsdkShareImageToFriend(dataText);
        }

        m_SharePa.SetActive(false);
    }

    private void OnWeChatSystemBtnClick(GameObject go)
    {
        if (!WGPlatform.Instance.WGIsPlatformInstalled(ePlatform.ePlatform_Weixin))
        {
            Super.HintMainText(TMLocalization.Get("STR_WEIANZHUANGWEIXIN5671"), 0, MainHintLogic.HintIconType.Goods);
            return;
        }

        if (dataText != null)
        {
            // Same checks as the friend share, but MsdkShareImage posts to the WeChat timeline
            // instead of a single chat.
            WGPlatformUnity.MsdkShareImage(dataText);
        }
        m_SharePa.SetActive(false);
    }

    private void OnQQFriendBtnClick(GameObject go)
    {
        if (!WGPlatform.Instance.WGIsPlatformInstalled(ePlatform.ePlatform_QQ))
        {
            Super.HintMainText(TMLocalization.Get("STR_WEIANZHUANGSHOU5669"), 0, MainHintLogic.HintIconType.Goods);
            return;
        }

        // QQ sharing reads the image file, so an empty directory stops with a hint instead of
        // building a bare file name.
        if (string.IsNullOrEmpty(ShareManager.ShareImgFilePath))
        {
            Super.HintMainText(TMLocalization.Get("STR_FENXIANGSHIBAIQINGCHA5670"), 0, MainHintLogic.HintIconType.Goods);
            return;
        }

        // A directory "/x/y" becomes "/x/y/share.png", and "/x/y/" is used as it is.
        string sPath = ShareManager.ShareImgFilePath + (!ShareManager.ShareImgFilePath.EndsWith("/") ? "/" : string.Empty) + imgName;
        WGPlatformUnity.MsdkAndroidQQShareImage(eQQScene.QQScene_Session, sPath);
        m_SharePa.SetActive(false);
    }

    private void OnQZoneBtnClick(GameObject go)
    {
        if (!WGPlatform.Instance.WGIsPlatformInstalled(ePlatform.ePlatform_QQ))
        {
            Super.HintMainText(TMLocalization.Get("STR_WEIANZHUANGSHOU5669"), 0, MainHintLogic.HintIconType.Goods);
            return;
        }

        if (string.IsNullOrEmpty(ShareManager.ShareImgFilePath))
        {
            Super.HintMainText(TMLocalization.Get("STR_FENXIANGSHIBAIQINGCHA5670"), 0, MainHintLogic.HintIconType.Goods);
            return;
        }
        string path = ShareManager.ShareImgFilePath + (!ShareManager.ShareImgFilePath.EndsWith("/") ? "/" : string.Empty) + imgName;
        // Same path and checks as the QQ friend share; only the scene passed differs, QZone
        // instead of a chat session.
        WGPlatformUnity.MsdkAndroidQQShareImage(eQQScene.QQScene_QZone, path);
        m_SharePa.SetActive(false);
    }
    #endregion

    /// <summary>
    /// index 1 显示第一个Panel
    /// </summary>
    /// <param name="index"></param>
    private void OpenPanel(int index = 1)
    {
        // Index 1 shows the capture controls, enables the joystick again and releases the blurred
        // background. Index 2 shows only the preview; any other index hides both panels.
        m_Panel1.SetActive(index == 1);
        m_Panel2.SetActive(index == 2);
        if (index == 1)
            JoystickLogic.SetJoyStickState(true);
        if (index == 1)
            CloseBak();
    }

    public static void ForceClose()
    {
        // Static entry point: it finds the live window through GameUIFrameLogic and closes it only
        // when it is open, so its Reset restore also runs.
        TakePhotoUILogic takePhotoUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_TakePhoto) as TakePhotoUILogic;
        if (takePhotoUI != null && takePhotoUI.isOpen())
        {
            takePhotoUI.Close();
        }
    }
}
