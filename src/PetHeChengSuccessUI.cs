/*
 * Shows a result window for a newly obtained pet. It fills in the pet's name, quality sprite and
 * star row from config lookups, loads the pet's 3D model asynchronously, and lets the player
 * capture the window as an image and share it through the QQ or Weixin SDK calls. OpenUI is the
 * entry point: it opens the window with one GoodsData, or queues the item in petData if the window
 * is already open, and the confirm button then pops queued items one at a time before closing.
 * After Open loads the layout, GetComponent binds widgets and handlers and OnUILoadFinish calls
 * RefreshStaticUI; Reset clears the per-pet state on confirm and on Close. The loaded model stays
 * hidden until canShowModal turns true, either 0.3 seconds after the load finishes or through the
 * Update fallback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AldaRix.UIEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;

/// <summary>
/// The instance is looked up by its window type and reused across openings, so any field that Reset
/// does not clear carries over to the next opening.
/// </summary>
public class PetHeChengSuccessUI : TMUIBase
{
    /// <summary>
    /// Invoked on every Close, including the early closes inside Open; OpenUI replaces it each time
    /// it opens a closed window.
    /// </summary>
    public System.Action OnClosed;

    private const string WHITE = "JingLing_StarBig01";
    private const string GREEN = "JingLing_StarBig01";
    private const string BLUE = "JingLing_StarBig01";
    private const string PURPLE = "JingLing_StarBig01";
    private const string ORANGE = "JingLing_StarBig01";

    public GameObject uiBody;
    protected const string n_NewShareElement = "NewShareElement";
    protected GameObject m_NewShareElement;

    #region Const

    private const string ConfirmBtn = "ConfirmBtn";
    private const string PetName = "PetName";
    private const string Role3DModal = "Role3DModal";
    private const string Stars = "Stars";
    private const string hasPetLab = "hasPetLab";

    private const string ShareBtn = "ShareBtn";
    private const string ShareWechatBtn = "ShareWechatBtn";
    private const string ShareFrendBtn = "ShareFrendBtn";
    private const string ShareText = "ShareText";
    private const string ShareText1 = "ShareText1";
    private const string SharePanel = "SharePanel";
    private const string CloseBtn = "CloseBtn";
    private const string LogoImg = "LogoImg";
    private const string Logo = "Logo";
    private const string Parent = "Parent";
    private const string EffectPanel = "EffectPanel";

    private const string BtnShareQQ = "BtnShareQQ";
    private const string BtnShareZone = "BtnShareZone";

    private const string quality = "quality";
    private const string titleSprite = "titleSprite";
    private const string Nameback = "Nameback";
    private const string SharePic = "SharePic";
    #endregion

    private GameObject m_Parent;
    private GameObject m_EffectPanel;
    private TMButton m_CloseBtn;
    private GameObject m_Logo;
    private GameObject m_SharePanel;

    /// <summary>
    /// Config record for data.GoodsID, set in RefreshStaticUI and cleared by Reset; the model-load
    /// callback stops early when it is null.
    /// </summary>
    public GoodVO petInfo;
    /// <summary>
    /// Added to the first loaded model and reused afterwards; InitController is handed each new
    /// model.
    /// </summary>
    private PetAnimController shouHuChongController;
    #region UI

    private TMButton m_ConfirmBtn;
    private UILabel m_PetName;
    private Modal3DShow m_Role3DModal;
    private GameObject m_Stars;
    private UILabel m_hasPetLab;
    private TMButton m_ShareBtn;
    private TMButton m_ShareWechatBtn;
    private TMButton m_ShareFrendBtn;
    private ShowNetImage m_ShareText;
    private ShowNetImage m_ShareText1;
    private ShowNetImage m_SharePic;
    private float time;

    private TMButton m_BtnShareQQ;
    private TMButton m_BtnShareZone;

    private UISprite m_quality;
    private GameObject m_titleSprite;
    private GameObject m_Nameback;
    private GameObject m_LogoImg;

    #endregion

    /// <summary>
    /// Selects whether m_hasPetLab shows its count line. Reset sets it back to false, so items
    /// popped from petData are always shown with it off.
    /// </summary>
    public bool isFenJie;
    /// <summary>
    /// The pet currently displayed; RefreshStaticUI does nothing while it is null.
    /// </summary>
    public Server.Data.GoodsData data;
    /// <summary>
    /// Pets received while the window was already open, consumed front-first by OnClickConfirm.
    /// </summary>
    public List<Server.Data.GoodsData> petData;
    /// <summary>
    /// Gate for showing the 3D model. The load callback applies it, and DelayShowModal or Update
    /// turn it on and reveal any model that has already loaded.
    /// </summary>
    private bool canShowModal = false;

    /// <summary>
    /// Bytes returned by the screen capture and sent by both Weixin buttons; null until a capture
    /// completes and again after Reset.
    /// </summary>
    private byte[] dataText;
    /// <summary>
    /// File name passed to the capture and appended to ShareManager.ShareImgFilePath by the two QQ
    /// buttons.
    /// </summary>
    private string imgName = "share.png";

    /// <summary>
    /// The big share button is offered only for Quality 4 and above; with data null this is false.
    /// </summary>
    private bool CanShare
    {
        get
        {
            return data != null &&
                data.Quality >= 4;
        }
    }

    /// <summary>
    /// True while a model load is in flight; OnClickConfirm ignores clicks until the load callback
    /// clears it.
    /// </summary>
    private bool IsInstante;
    /// <summary>
    /// Last model handed back by the loader, revealed by the show-delay logic.
    /// </summary>
    private GameObject petObj;

    /// <summary>
    /// Time.time deadline for the fallback reveal in Update; zero or below means no deadline is
    /// pending.
    /// </summary>
    private float destTime = -1f;

    /// <summary>
    /// Registers under the same window type that OpenUI and OnClickConfirm look up.
    /// </summary>
    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindow_JingLin_HeCheng;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_MsgBox;
    }
    /// <summary>
    /// Refuses to show while a guide is active or the GFyingImage window is visible. Those paths go
    /// through Close, so Reset runs and OnClosed still fires. Otherwise the window registers with
    /// TMUIBaseManager, loads its layout and plays the reward sound.
    /// </summary>
    public override void Open()
    {
        // Opening a window that is already open first closes it, which also runs Reset.
        if (isOpen())
        {
            Close();
        }
        if (UserHelpManager.Instance.IsInGuideHelp())
        {
            Close();
            return;
        }

        GFyingImageExUILogic gFyingImageui = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_GFyingImage) as GFyingImageExUILogic;
        if (gFyingImageui != null && gFyingImageui.isOpen() && !gFyingImageui.isHide)
        {
            Close();
            return;
        }

        base.Open();
        TMUIBaseManager.GetInstance().AddUI(this);
        m_bIsOpen = true;
        LoadStaticInfo();
        LoadUIByPath(UIConst.UI_JINGLING_HECHENGSUCCESS_PATH);
        OpenForm();
        TMAudio.TMAudioManager.Instance.PlaySound("HUD_Treasure_GetSpecial");
    }

    /// <summary>
    /// Widget lookup and handler binding run after the base initialization on each load.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        GetComponent();
    }

    /// <summary>
    /// Builds a one-time overlay the first time a pet of Quality 3 or higher is shown, tracked by
    /// the FistGetPurplePet PlayerPrefs key written at the end. It relies on m_SharePanel and
    /// m_BtnShareQQ already being bound, because it copies their layer and clones the QQ button and
    /// its Text label.
    /// </summary>
    protected override void InitializeComponent_Local()
    {
        if (data != null && data.Quality >= 3 && string.IsNullOrEmpty(PlayerPrefs.GetString("FistGetPurplePet")))
        {
            GameObject youhuiquan = new GameObject();
            youhuiquan.name = "5Xing";
            youhuiquan.transform.parent = m_SharePanel.transform.parent;
            youhuiquan.layer = m_SharePanel.layer;
            youhuiquan.transform.localScale = new Vector3(1f, 1f, 1f);
            youhuiquan.transform.localPosition = new Vector3(0f, 120f, -1300f);
            if (youhuiquan.GetComponent<UIPanel>() == null)
            {
                youhuiquan.AddComponent<UIPanel>();
            }
            // Depth 80000 keeps the overlay above the window's own panels, including the share
            // panel, which sits only 1010 above the window depth.
            youhuiquan.GetComponent<UIPanel>().depth = 80000;

            if (youhuiquan.GetComponent<BoxCollider>() == null)
            {
                youhuiquan.AddComponent<BoxCollider>();
            }
            // The large collider catches clicks almost anywhere, and any click on the overlay
            // hides it.
            youhuiquan.GetComponent<BoxCollider>().size = new Vector3(2000f, 2000f, 1f);
            UIEventListener.Get(youhuiquan).onClick = delegate (GameObject goTmp)
            {
                youhuiquan.SetActive(false);
            };

            GameObject go2 = new GameObject();
            go2.transform.parent = youhuiquan.transform;
            go2.layer = m_SharePanel.layer;
            go2.transform.localScale = new Vector3(1f, 1f, 1f);
            go2.transform.localPosition = new Vector3(0f, -120f, 0f);
            if (go2.GetComponent<ShowNetImage>() == null)
            {
                go2.AddComponent<ShowNetImage>();
            }
            go2.GetComponent<ShowNetImage>().IsLocal = true;
            go2.GetComponent<ShowNetImage>().MakePixelPerfect = true;
            go2.GetComponent<ShowNetImage>().URL = "NetImages/GameRes/MU2ImagesNew/LeadToScoreUI/LiYa.png";

            // This cloned button only dismisses the overlay; its icon child is hidden and its Text
            // label gets new localized text.
            TMButton qqFriend = GameObject.Instantiate(m_BtnShareQQ);
            qqFriend.transform.parent = youhuiquan.transform;
            qqFriend.gameObject.layer = m_SharePanel.layer;
            qqFriend.transform.localScale = new Vector3(1f, 1f, 1f);
            qqFriend.transform.localPosition = new Vector3(110f, -380f, 0);
            qqFriend.transform.Find("Text").GetComponent<UILabel>().LabelPath = string.Empty;
            qqFriend.transform.Find("Text").GetComponent<UILabel>().text = TMLocalization.Get("STR_ZAIWANYIHUI22");
            qqFriend.transform.Find("Text").localPosition = new Vector3(0f, 0f, 0f);
            qqFriend.transform.Find("Sprite").gameObject.SetActive(false);
            qqFriend.gameObject.SetActive(true);
            qqFriend.MouseLeftButtonUp = delegate (GameObject e)
            {
                youhuiquan.SetActive(false);
            };

            // The second clone calls PlatSDKMgr.ToGooglePlay before hiding the overlay.
            TMButton qqZone = GameObject.Instantiate(m_BtnShareQQ);
            qqZone.transform.parent = youhuiquan.transform;
            qqZone.gameObject.layer = m_SharePanel.layer;
            qqZone.transform.localScale = new Vector3(1f, 1f, 1f);
            qqZone.transform.localPosition = new Vector3(-220f, -380f, 0);
            qqZone.transform.Find("Text").GetComponent<UILabel>().LabelPath = string.Empty;
            qqZone.transform.Find("Text").GetComponent<UILabel>().text = TMLocalization.Get("STR_QIANWANGGULI23");
            qqZone.transform.Find("Text").localPosition = new Vector3(0f, 0f, 0f);
            qqZone.transform.Find("Sprite").gameObject.SetActive(false);
            qqZone.gameObject.SetActive(true);
            qqZone.MouseLeftButtonUp = delegate (GameObject e)
            {
                PlatSDKMgr.ToGooglePlay();
                youhuiquan.SetActive(false);
            };


            // The cloned label is left-pivoted and set to resize freely, so the localized text
            // grows the label instead of being cut.
            UILabel zizi = GameObject.Instantiate(m_BtnShareQQ.transform.Find("Text").GetComponent<UILabel>());
            zizi.transform.parent = youhuiquan.transform;
            zizi.gameObject.layer = m_SharePanel.layer;
            zizi.transform.localScale = new Vector3(1f, 1f, 1f);
            zizi.LabelPath = string.Empty;
            zizi.overflowMethod = UILabel.Overflow.ResizeFreely;
            zizi.pivot = UIWidget.Pivot.Left;
            zizi.transform.localPosition = new Vector3(-240f, -220f, 0);
            zizi.text = TMLocalization.Get("STR_WAGONGXIYONGZHEHUO21");
            // Because the key is written last, an exception in the steps above leaves the overlay
            // eligible to show again.
            PlayerPrefs.SetString("FistGetPurplePet", "FistGetPurplePet");
        }
    }
    /// <summary>
    /// Each layout load resets the reveal gate and arms a fallback 300 seconds ahead; for example,
    /// finishing at Time.time 12 gives destTime 312. DelayShowModal is started only when the panel
    /// object is active; otherwise the fallback is the only thing that reveals the model.
    /// </summary>
    protected override void OnUILoadFinish(bool bSuccess)
    {
        canShowModal = false;
        destTime = Time.time + 300f;
        RefreshStaticUI();
        if (aTmUIPanel != null && aTmUIPanel.gameObject.activeSelf)
        {
            aTmUIPanel.StopAllCoroutines();
            StartCoroutine(DelayShowModal(), "PetHeChengSuccessUI.DelayShowModal", false);
        }
        SetShareBtnActiveFlag(true);
    }
    /// <summary>
    /// destTime goes back to -1 after the reveal, so the fallback fires at most once per load.
    /// </summary>
    public override void Update(float deltaTime)
    {
        if (destTime <= 0)
            return;
        if (Time.time >= destTime)
        {
            canShowModal = true;
            if (petObj != null)
            {
                petObj.SetActive(true);
            }
            destTime = -1f;
        }
    }

    /// <summary>
    /// Normal reveal path. After 0.3 seconds the model is shown if it has loaded; if it has not,
    /// the load callback shows it on arrival.
    /// </summary>
    IEnumerator DelayShowModal()
    {
        yield return new WaitForSeconds(0.3f);
        canShowModal = true;
        if (petObj != null)
        {
            petObj.SetActive(true);
        }
    }

    /// <summary>
    /// Order matters for the OnClosed handler: by the time it runs, Reset has already cleared data
    /// and petInfo. Afterwards the GFyingImage panel object is reactivated if that window is open
    /// and not hidden.
    /// </summary>
    public override void Close()
    {
        base.Close();
        Reset();
        if (null != OnClosed)
        {
            OnClosed.Invoke();
        }
        GFyingImageExUILogic gFyingImageui = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_GFyingImage) as GFyingImageExUILogic;
        if (gFyingImageui != null && gFyingImageui.isOpen() && !gFyingImageui.isHide)
        {
            gFyingImageui.aTmUIPanel.gameObject.SetActive(true);
        }
    }

    private void LoadStaticInfo()
    {

    }

    #region UI
    /// <summary>
    /// Resolves the widgets by the name constants above and wires the click handlers.
    /// RefreshStaticUI and InitializeComponent_Local dereference these fields without null checks.
    /// </summary>
    private void GetComponent()
    {
        m_quality = GetSprite(quality);
        m_Logo = GetGameObject(Logo);
        m_CloseBtn = GetTMButton(CloseBtn);
        m_SharePanel = GetGameObject(SharePanel);
        m_ShareText = GetNetImage(ShareText);
        m_ShareText1 = GetNetImage(ShareText1);
        m_SharePic = GetNetImage(SharePic);

        m_ShareBtn = GetTMButton(ShareBtn);
        m_ShareWechatBtn = GetTMButton(ShareWechatBtn);
        m_ShareFrendBtn = GetTMButton(ShareFrendBtn);

        m_ConfirmBtn = GetTMButton(ConfirmBtn);
        m_PetName = GetLabel(PetName);
        m_Role3DModal = GetGameObject(Role3DModal).GetComponent<Modal3DShow>();
        m_Stars = GetGameObject(Stars);
        m_hasPetLab = GetLabel(hasPetLab);

        m_BtnShareQQ = GetTMButton(BtnShareQQ);
        m_BtnShareZone = GetTMButton(BtnShareZone);

        m_Parent = GetGameObject(Parent);
        m_EffectPanel = GetGameObject(EffectPanel);
        m_titleSprite = GetGameObject(titleSprite);
        m_Nameback = GetGameObject(Nameback);
        m_ConfirmBtn.MouseLeftButtonUp = OnClickConfirm;

        m_LogoImg = GetGameObject(LogoImg);
        // The big share button needs both ShareManager.ShareOpen and CanShare, while the Weixin
        // pair needs only ShareOpen here; SetShareBtnActiveFlag later narrows the buttons to the
        // current platform.
        m_ShareBtn.gameObject.SetActive(ShareManager.ShareOpen && CanShare);
        m_ShareWechatBtn.gameObject.SetActive(ShareManager.ShareOpen);
        m_ShareFrendBtn.gameObject.SetActive(ShareManager.ShareOpen);

        m_NewShareElement = GetGameObject(n_NewShareElement);

        // Leaves the captured-card view: it hides the share panel and logo, restores the name,
        // title, quality and model, and shows the share button again when CanShare holds.
        m_CloseBtn.MouseLeftButtonUp = s =>
        {
            m_SharePanel.SetActive(false);
            m_Role3DModal.gameObject.SetActive(true);
            m_Logo.SetActive(false);
            m_ShareBtn.gameObject.SetActive(CanShare);
            m_titleSprite.SetActive(true);
            m_PetName.gameObject.SetActive(true);
            m_Nameback.SetActive(true);
            m_quality.gameObject.SetActive(true);
        };
        // QQ friend share needs the QQ app installed and a non-empty share directory. The path
        // joins the directory and imgName with exactly one slash, so "dir" and "dir/" both give
        // "dir/share.png".
        m_BtnShareQQ.MouseLeftButtonUp = s =>{
		if (!Msdk.WGPlatform.Instance.WGIsPlatformInstalled(Msdk.ePlatform.ePlatform_QQ))
                {
                    Super.HintMainText(TMLocalization.Get("STR_WEIANZHUANGSHOU5669"));
                    return;
                }

                if (string.IsNullOrEmpty(ShareManager.ShareImgFilePath))
                {
                    Super.HintMainText(TMLocalization.Get("STR_FENXIANGSHIBAIQINGCHA5670"));
                    return;
                }

                ShareManager.shareImgType = ShareManager.ShareBigImageType.QQFriend;

                string imgpath = ShareManager.ShareImgFilePath + (!ShareManager.ShareImgFilePath.EndsWith("/") ? "/" : string.Empty) + imgName;
                Msdk.WGPlatformUnity.MsdkAndroidQQShareImage(Msdk.eQQScene.QQScene_Session, imgpath);
        };
        // Same checks as the friend button, but it records QQZone as the share type and posts to
        // QQScene_QZone.
        m_BtnShareZone.MouseLeftButtonUp = s =>{
		if (!Msdk.WGPlatform.Instance.WGIsPlatformInstalled(Msdk.ePlatform.ePlatform_QQ))
                {
                    Super.HintMainText(TMLocalization.Get("STR_WEIANZHUANGSHOU5669"));
                    return;
                }

                if (string.IsNullOrEmpty(ShareManager.ShareImgFilePath))
                {
                    Super.HintMainText(TMLocalization.Get("STR_FENXIANGSHIBAIQINGCHA5670"));
                    return;
                }

                ShareManager.shareImgType = ShareManager.ShareBigImageType.QQZone;

                string imgpath = ShareManager.ShareImgFilePath + (!ShareManager.ShareImgFilePath.EndsWith("/") ? "/" : string.Empty) + imgName;
                Msdk.WGPlatformUnity.MsdkAndroidQQShareImage(Msdk.eQQScene.QQScene_QZone, imgpath);
        };

        m_SharePanel.SetActive(true);
        m_SharePanel.SetActive(false);
        // Switches to the share-card layout: the title, name and quality are hidden, the logo and
        // share-only elements are shown, every share button and the close button are hidden, and
        // the share panel is lifted above the main panel before the capture starts.
        m_ShareBtn.MouseLeftButtonUp = s =>
        {
            if (aTmUIPanel != null)
            {
                m_ShareBtn.gameObject.SetActive(false);
                m_titleSprite.SetActive(false);
                m_PetName.gameObject.SetActive(false);
                m_Nameback.SetActive(false);
                m_quality.gameObject.SetActive(false);
                m_Logo.SetActive(true);
                SetShareBtnActiveFlag(false);
                m_SharePanel.SetActive(true);
                m_LogoImg.SetActive(true);
                m_NewShareElement.SetActive(true);
                m_ShareText1.gameObject.SetActive(true);
                m_SharePic.gameObject.SetActive(true);
                // Clearing the texture first keeps an earlier capture from showing in m_SharePic
                // while the new one is taken.
                m_SharePic.GetComponent<UITexture>().mainTexture = null;
                m_CloseBtn.gameObject.SetActive(false);
                // For example, a main panel at depth 50 puts the share panel at 1060.
                m_SharePanel.GetComponent<UIPanel>().depth = m_aTMPanel.GetComponent<UIPanel>().depth + 1010;

                //分享内容改为图片,加上生成图片时，不想包含分享按钮，
                AldaRix.GameEngine.Logic.Global.CaptureScreenUI(aTmUIPanel, null, (e, f) =>
                {
                    // Capture callback with the texture and its bytes. It restores the close
                    // button, hides the logo and share-only elements, keeps the bytes for the
                    // Weixin buttons, shows the texture and hides the live 3D model. The capture
                    // is given imgName and ShareImgFilePath, the same pieces the QQ buttons join
                    // into their path.
                    m_CloseBtn.gameObject.SetActive(true);
                    m_Logo.SetActive(false);
                    m_LogoImg.SetActive(false);
                    m_NewShareElement.SetActive(false);
                    m_ShareText1.gameObject.SetActive(false);                
                    // Until this runs, both Weixin buttons do nothing after their install check.
                    dataText = f;         
                    m_SharePic.GetComponent<UITexture>().mainTexture = e;
                    m_SharePanel.SetActive(true);
                    SetShareBtnActiveFlag(true);
                    m_Role3DModal.gameObject.SetActive(false);
                }, imgName,ShareManager.ShareImgFilePath);
            }
        };

        // Weixin friend share sends the captured bytes directly; a click before any capture, while
        // dataText is null, is ignored.
        m_ShareWechatBtn.MouseLeftButtonUp = s =>
        {
            if (!Msdk.WGPlatform.Instance.WGIsPlatformInstalled(Msdk.ePlatform.ePlatform_Weixin))
            {
                Super.HintMainText(TMLocalization.Get("STR_WEIANZHUANGWEIXIN5671"));
                return;
            }

            if (dataText != null)
            {
                ShareManager.shareImgType = ShareManager.ShareBigImageType.WXFriend;
                Msdk.WGPlatformUnity.MsdkShareImageToFriend(dataText);
            }
        };
        // Same as the friend button, but it uses MsdkShareImage with share type WXZone.
        m_ShareFrendBtn.MouseLeftButtonUp = s =>
        {
            if (!Msdk.WGPlatform.Instance.WGIsPlatformInstalled(Msdk.ePlatform.ePlatform_Weixin))
            {
                Super.HintMainText(TMLocalization.Get("STR_WEIANZHUANGWEIXIN5671"));
                return;
            }
            if (dataText != null)
            {
                ShareManager.shareImgType = ShareManager.ShareBigImageType.WXZone;
                Msdk.WGPlatformUnity.MsdkShareImage(dataText);
            }
        };
        NetAtlasManagerEx.SetPng(m_titleSprite, "NetImages/GameRes/MU2ImagesFromAtlas/PetUI/JingLing_GetNewText.png");
    }

    /// <summary>
    /// 设置分享按钮是否激活
    /// </summary>
    /// <param name="flag">是否设置所有按钮激活标志为激活状态</param>
    private void SetShareBtnActiveFlag(bool flag)
    {
        // With flag true, only the button pair matching PlatSDKMgr.MsdkPlatform is shown, and only
        // while sharing is open; on ePlatform_Weixin, for example, the QQ pair stays hidden. With
        // flag false, all four buttons are hidden.
        if (flag)
        {
            Msdk.ePlatform mlatform = PlatSDKMgr.MsdkPlatform;
            m_BtnShareQQ.gameObject.SetActive((mlatform == Msdk.ePlatform.ePlatform_QQ) && ShareManager.ShareOpen);
            m_BtnShareZone.gameObject.SetActive((mlatform == Msdk.ePlatform.ePlatform_QQ) && ShareManager.ShareOpen);

            m_ShareWechatBtn.gameObject.SetActive((mlatform == Msdk.ePlatform.ePlatform_Weixin) && ShareManager.ShareOpen);
            m_ShareFrendBtn.gameObject.SetActive((mlatform == Msdk.ePlatform.ePlatform_Weixin) && ShareManager.ShareOpen);
        }
        else
        {
            m_BtnShareQQ.gameObject.SetActive(false);
            m_BtnShareZone.gameObject.SetActive(false);

            m_ShareWechatBtn.gameObject.SetActive(false);
            m_ShareFrendBtn.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Ignored while a model is loading. After Reset, the next queued pet becomes data and the
    /// window refreshes in place. Only when the queue is empty does it close: it waits for the
    /// first closeTweenAlpha duration if the panel has an AutomaticResetTweenToBeginning, and
    /// closes at once otherwise. With aTmUIPanel null, nothing closes.
    /// </summary>
    private void OnClickConfirm(GameObject go)
    {
        if (IsInstante)
            return;

        Reset();
        if (petData != null && petData.Count > 0)
        {
            // Taking the front of the queue shows pets in arrival order.
            data = petData[0];
            petData.RemoveAt(0);
            RefreshStaticUI();
            return;
        }
        if (aTmUIPanel != null)
        {
            var tr = aTmUIPanel.GetComponent<AutomaticResetTweenToBeginning>();
            if (tr != null)
            {
                tr.PlayCloseTween();
                UIHelper.DelayInvoke(tr.closeTweenAlpha[0].duration, (s, e) =>
                {
                    DalbeNo.UI(E_UIWindows_Type.E_UIWindow_JingLin_HeCheng, false, false, true, true);
                });
            }
            else
            {
                DalbeNo.UI(E_UIWindows_Type.E_UIWindow_JingLin_HeCheng, false, false, true, true);
            }
        }
    }

    /// <summary>
    /// Rebuilds every per-pet widget from data and starts the model load. The later lines use
    /// petInfo and the PetVO lookup without null checks.
    /// </summary>
    private void RefreshStaticUI()
    {
        if (data == null)
        {
            return;
        }
        PetDataController.HandlerPet(data);
        PlayAnim();
        petInfo = ConfigVO<GoodVO>.Instance.GetData(data.GoodsID);

        // The label is enabled only when isFenJie is set. Its count comes from data.GCount when
        // positive, otherwise from the SplitVO PieceNum; if neither applies, the text stays
        // unchanged.
        m_hasPetLab.enabled = isFenJie;
        if (isFenJie)
        {
            if (data != null && data.GCount > 0)
            {
                m_hasPetLab.text = string.Format(TMLocalization.Get("STR_NINYIYOUGAIJINGLING6236"), data.GCount);
            }
            else
            {
                var info = ConfigVO<SplitVO>.Instance.GetData(petInfo.ID);
                if (info != null)
                {
                    m_hasPetLab.text = string.Format(TMLocalization.Get("STR_NINYIYOUGAIJINGLING6236"), info.PieceNum);
                }
            }
        }

        // Removes the previous pet's models before a new load adds one.
        m_Role3DModal.Clear();

        string str = "";
        // Wraps the title in an NGUI color tag chosen by GoodsQuality and closed by [-]; quality 2
        // with title T gives "[89c1f5]T[-]". Qualities 3 and 4 also set the gradient on the share
        // card's name label. Values outside 0 to 5 leave str empty, so the plain title is used.
        switch (petInfo.GoodsQuality)
        {
            case 0:
                str += "[d2daf1]";
                break;
            case 1:
                str += "[88f2a6]";
                break;
            case 2:
                str += "[89c1f5]";
                break;
            case 3:
                str += "[c982f8]";
                m_NewShareElement.transform.FindChild("PetName").GetComponent<UILabel>().gradientTop = NGUIText.ParseColor("eddfff", 0);
                m_NewShareElement.transform.FindChild("PetName").GetComponent<UILabel>().gradientBottom = NGUIText.ParseColor("e09cff", 0);
                break;
            case 4:
                str += "[ffc259]";
                m_NewShareElement.transform.FindChild("PetName").GetComponent<UILabel>().gradientTop = NGUIText.ParseColor("fff0df", 0);
                m_NewShareElement.transform.FindChild("PetName").GetComponent<UILabel>().gradientBottom = NGUIText.ParseColor("ffb89c", 0);
                break;
            case 5:
                str += "[ff77ac]";
                break;
        }
        if (!string.IsNullOrEmpty(str))
        {
            m_PetName.text = str + petInfo.Title + "[-]";
            m_NewShareElement.transform.FindChild("PetName").GetComponent<UILabel>().text = "<" + petInfo.Title + ">";
        }
        else
        {
            m_PetName.text = petInfo.Title;
            m_NewShareElement.transform.FindChild("PetName").GetComponent<UILabel>().text = "<" + petInfo.Title + ">";
        }

        //精灵星
        PetVO vo = ConfigVO<PetVO>.Instance.GetData(petInfo.ID);
        // The five star slots are filled from BasicStar. With 3, slots 0 to 2 get ORANGE and slots
        // 3 and 4 are hidden. Above 5, every slot is shown and the first BasicStar minus 5 get
        // ORANGE, the rest PURPLE; 7 gives 2 ORANGE and 3 PURPLE, and 10 or more gives all ORANGE.
        int basicStarCount = vo.BasicStar;
        for (int i = 0; i < 5; i++)
        {
            if (basicStarCount > 5)
            {
                int num = basicStarCount - 5;
                if (i < num)
                {
                    m_Stars.transform.GetChild(i).GetChild(0).GetComponent<UISprite>().spriteName = ORANGE;
                }
                else
                {
                    m_Stars.transform.GetChild(i).GetChild(0).GetComponent<UISprite>().spriteName = PURPLE;
                }
                m_Stars.transform.GetChild(i).GetChild(0).gameObject.SetActive(true);
            } 
            else if (i < basicStarCount)
            {
                m_Stars.transform.GetChild(i).GetChild(0).GetComponent<UISprite>().spriteName = ORANGE;
                m_Stars.transform.GetChild(i).GetChild(0).gameObject.SetActive(true);
            }
            else 
            {
                m_Stars.transform.GetChild(i).GetChild(0).gameObject.SetActive(false);
            }
        }

        // The main quality sprite and the share card's sprite use the same name; the card also
        // shows the role name and the last server name.
        m_quality.spriteName = PetDataController.GetPetZiZhi(data);
        m_NewShareElement.transform.FindChild("SharePetQuality").GetComponent<UISprite>().spriteName = PetDataController.GetPetZiZhi(data);
        m_NewShareElement.transform.FindChild("UserName").GetComponent<UILabel>().text = AldaRix.GameEngine.Logic.Global.Data.roleData.RoleName;
        m_NewShareElement.transform.FindChild("SeverName").GetComponent<UILabel>().text = AldaRix.GameEngine.Logic.Global.Data.ServerData.LastServer.strServerName;


        // The model is built from fake goods data for petInfo.ID. The type-2 scale overrides the
        // request's default petScale only when it is positive.
        ShouHuChongLoadData loadData = new ShouHuChongLoadData();
        loadData.data = GoodsManager.GetFakeEquipGoodsData(petInfo.ID);
        loadData.HideGameEffect = AldaRix.GameEngine.Logic.Global.Data.SysSetting.HideGameEffect;
        loadData.parent = m_Role3DModal.gameObject;
        float scale = PetVO.GetScaleByType(petInfo.ID, 2);//展示精灵
        if (scale > 0)
        {
            loadData.petScale = scale;
        }
        // Set before the loader starts, so confirm clicks are ignored until the callback runs.
        IsInstante = true;
        new ShouHuChongResLoader(loadData, OnShouHuChongLoadCompleted);
    }

    /// <summary>
    /// The data parameter here is the load request, not the data field. A null model, or petInfo
    /// cleared by Reset during the load, ends the callback early. If the request or m_Role3DModal
    /// is missing, the model is destroyed.
    /// </summary>
    private void OnShouHuChongLoadCompleted(ShouHuChongLoadData data, GameObject go)
    {
        IsInstante = false;
        if (null == go || petInfo == null)
            return;
        UIHelper.UpdateFxLookAtCamera(go, UISceneManager.Instance.UISceneCamera.transform, true);
        petObj = go;
        if (data != null && m_Role3DModal)
        {
            U3DUtils.AddChild(m_Role3DModal.gameObject, go);
            m_Role3DModal.ChildGameObjectList.Add(go);
            m_Role3DModal._Target = go;
        }
        else
        {
            NGUITools.Destroy(go);
            return;
        }

        //层级
        U3DUtils.ReplaceLayerInChildren(go, go.layer);

        //精灵位置
        PetVO petVO = ConfigVO<PetVO>.Instance.GetData(petInfo.ID);
        float[] UiPos = petVO.UiPos;
        // UiPos must hold exactly two numbers; anything else places the model at (0, -75).
        if (UiPos == null || UiPos.Length != 2)
        {
            go.transform.localPosition = new Vector3(0f, -75f, 0f);
        }
        else
        {
            go.transform.localPosition = new Vector3(UiPos[0], UiPos[1], 0f);
        }


        //精灵大小位置
        go.transform.localScale = Vector3.one * data.petScale;
        go.transform.localRotation = new Quaternion(0, 180, 0, 0);
        UIHelper.SetRenderQueue(go, m_Role3DModal);

        //添加动作控制组件
        if (shouHuChongController == null)
        {
            // Only the first model gets the component; later models reuse the same controller
            // through InitController.
            shouHuChongController = go.AddComponent<PetAnimController>();
        }
        shouHuChongController.InitController(go, null);
        Animator mAni = go.GetComponent<Animator>();
        if (mAni != null)
        {
            mAni.SetBool("Stand", true);
        }
        // The model stays hidden until the show delay has passed; if the delay has already passed,
        // it appears at once.
        petObj.SetActive(canShowModal);
    }
    #endregion

    /// <summary>
    /// Clears the per-pet state and rewinds the fade: the TweenAlpha on m_Parent is reset and the
    /// widget alpha set to 0, undoing PlayAnim, and the effect panel is hidden. The null checks let
    /// it run before the widgets are bound.
    /// </summary>
    private void Reset()
    {
        isFenJie = false;
        data = null;
        petInfo = null;
        dataText = null;
        if (m_Parent != null)
        {
            TweenAlpha alpha = m_Parent.GetComponent<TweenAlpha>();
            if (alpha != null)
            {
                alpha.ResetToBeginning();
            }
            UIWidget widget = m_Parent.GetComponent<UIWidget>();
            if (widget != null)
            {
                widget.alpha = 0;
            }
        }

        if (m_EffectPanel != null)
        {
            m_EffectPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Fades m_Parent in from the state Reset left and shows the effect panel.
    /// </summary>
    private void PlayAnim()
    {
        TweenAlpha alpha = m_Parent.GetComponent<TweenAlpha>();
        if (alpha != null)
        {
            alpha.enabled = true;
            alpha.PlayForward();
        }

        m_EffectPanel.SetActive(true);
    }

    /// <summary>
    /// Null is ignored. An item with a positive Id is skipped if the list already contains it,
    /// while items with Id 0 or below are always appended, so they can be queued twice.
    /// </summary>
    public void AddPetData(Server.Data.GoodsData data)
    {
        if (data == null)
            return;

        if (petData == null)
        {
            petData = new List<Server.Data.GoodsData>();
        }
        if (data.Id > 0)
        {
            if (!petData.Contains(data))
            {
                petData.Add(data);
            }
        }
        else
        {
            petData.Add(data);
        }
    }

    /// <summary>
    /// Does nothing if no instance is registered. A closed window receives the data, isFenjie,
    /// depth 50013 and the callback, then opens. An open window only queues goodsData, and that
    /// call's onClose and isFenjie are not used.
    /// </summary>
    public static void OpenUI(Server.Data.GoodsData goodsData, Action onClose = null, bool isFenjie = false)
    {
        PetHeChengSuccessUI instance = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_JingLin_HeCheng) as PetHeChengSuccessUI;
        if (instance != null)
        {
            if (!instance.isOpen())
            {
                instance.data = goodsData;
                instance.isFenJie = isFenjie;
                instance.WindowDepth = 50013;
                instance.OnClosed = onClose;
                instance.Open();
            }
            else
            {
                instance.AddPetData(goodsData);
            }
        }
    }

    /// <summary>
    /// Affects only m_ShareFrendBtn; the other share buttons keep their state.
    /// </summary>
    public void ShareBtnEnable(bool enable)
    {
        m_ShareFrendBtn.isEnabled = enable;
    }
}
