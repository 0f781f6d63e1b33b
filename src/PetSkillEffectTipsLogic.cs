/*
 * Drives a message-box window that describes one pet skill slot: its icon, type label, current
 * effect and, optionally, the skill unlocked at a later star level. Callers open the window and
 * then call InitData. InitData stores the slot tag, lock flag and star data, then fills the labels
 * through RefreshUI, or through RefreshLockUI for a locked skill passed in directly. The current
 * and next skills are parsed from star config on first use and cached until Close calls Reset.
 * Opening adds a blurred background and hides the PetTuJianUI 3D model. Closing releases that
 * background and shows the model again.
 */
using System;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using Server.Tools;
using UnityEngine;
using Server.Data;
using AldaRix.Common;
using AldaRix.GameEngine;


public class PetSkillEffectTipsLogic : TMUIBase
{

    #region param

    protected const string BakClose = "BakClose";
    protected const string LblTitle = "LblTitle";

    protected const string LblCurrentTitle = "LblCurrentTitle";
    protected const string LblCurrentContent = "LblCurrentContent";
    protected const string LblNextTitle = "LblNextTitle";
    protected const string LblNextContent = "LblNextContent";

    protected const string Title = "Title";
    protected const string TitleType = "TitleType";

    protected const string Next = "Next";
    protected const string skillicon = "skillicon";

    private const string skillLock = "lock";
    private const string Close1 = "Close";
    private const string unlockTitle = "unlockTitle";

    //control
    protected UITexture m_BakClose;
    protected UILabel m_LblTitle;

    protected UILabel m_LblCurrentTitle;
    protected UILabel m_LblCurrentContent;
    protected UILabel m_LblNextTitle;
    protected UILabel m_LblNextContent;

    protected UILabel m_Title;
    protected UILabel m_TitleType;
    protected GameObject m_Next;
    protected ShowNetImage m_skillicon;

    private GameObject m_skillLock;
    private GameObject m_Close;
    private UILabel m_unlockTitle;
    #endregion
    #region property

    private MagicInfoVO curskill;
    /// <summary>
    /// Cached after the first hit; Reset clears curskill and nextskill when the window closes.
    /// </summary>
    private MagicInfoVO curMagics
    {
        get
        {
            // ActivateMagics holds "tag,skillId" pairs separated by '|'. For example, with
            // "1,501|2,502" and tag 2, skill 502 is looked up. Entries that do not split into
            // exactly two parts are skipped, and int.Parse throws on a non-numeric part.
            if (curskill == null && curPetStarVo != null)
            {
                string value = curPetStarVo.ActivateMagics;
                if (!string.IsNullOrEmpty(value))
                {
                    var activateSkillMagics = value.Split('|');
                    if (activateSkillMagics != null && activateSkillMagics.Length > 0)
                    {
                        for (int i = 0; i < activateSkillMagics.Length; i++)
                        {
                            var tempSkillInfos = activateSkillMagics[i].Split(',');
                            if (tempSkillInfos != null && tempSkillInfos.Length == 2)
                            {
                                if (int.Parse(tempSkillInfos[0]) == tag)
                                {
                                    // A null result is not remembered as found, so the parse runs
                                    // again on the next read.
                                    curskill = ConfigVO<MagicInfoVO>.Instance.GetData(int.Parse(tempSkillInfos[1]));
                                    return curskill;
                                }
                            }
                        }
                    }
                }
                // When the star's own list has no entry for this tag, a locked slot falls back to
                // the per-pet activation table.
                if (isLock)
                {
                    PetSkillActivate psa = PetStarVO.GetSkillIdByIdAndTag(curPetStarVo.petId, tag);
                    if (psa != null)
                    {
                        curskill = ConfigVO<MagicInfoVO>.Instance.GetData(psa.skillId);
                        return curskill;
                    }
                }
            }

            return curskill;
        }
    }

    private MagicInfoVO nextskill;
    private PetStarVO nextUnlockStar;
    private MagicInfoVO nextMagics
    {
        get
        {
            // The result is cached together with nextUnlockStar, and RefreshUI reads both.
            if (nextskill == null)
            {
                if(!showNextLevel)
                {
                    return null;
                }
                if (curPetStarVo == null)
                {
                    return null;
                }
                int level = curPetStarVo.StarLevel + 1;
              
                // At MaxStarLevel or above, there is no higher level to search, so no next skill
                // is shown.
                if (level <= PetStarVO.MaxStarLevel)
                {
                    // Levels are scanned upward, and the first level with an entry for this tag
                    // naming a different skill wins. For example, at star 3 with a maximum of 5,
                    // level 4 is checked before level 5, and a level that repeats the current
                    // skill id is passed over.
                    for (int i = level; i <= PetStarVO.MaxStarLevel; i++)
                    {
                        PetStarVO starvo = PetStarVO.GetPetVOByStarIdAndLevel(curPetStarVo.StarID, i);
                        if (starvo != null)
                        {
                            string value = starvo.ActivateMagics;
                            if (!string.IsNullOrEmpty(value))
                            {
                                var activateSkillMagics = value.Split('|');
                                if (activateSkillMagics != null && activateSkillMagics.Length > 0)
                                {
                                    for (int j = 0; j < activateSkillMagics.Length; j++)
                                    {
                                        var tempSkillInfos = activateSkillMagics[j].Split(',');
                                        if (tempSkillInfos != null && tempSkillInfos.Length == 2)
                                        {
                                            if (int.Parse(tempSkillInfos[0]) == tag)
                                            {
                                                int skillid = int.Parse(tempSkillInfos[1]);
                                                if (curMagics.ID != skillid)
                                                {
                                                    nextskill = ConfigVO<MagicInfoVO>.Instance.GetData(skillid);
                                                    nextUnlockStar = starvo;
                                                    return nextskill;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return nextskill;
        }
    }    
    #endregion

    /// <summary>
    /// tag -1 matches no config entry until InitData sets it.
    /// </summary>
    private int tag = -1;
    private bool isLock;
    private PetStarVO curPetStarVo;
    private bool showNextLevel;

    public override AldaRix.UIEngine.E_UIWindows_Type UIWinowsType()
    {
        return AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_PetSkillEffect;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_MsgBox;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = false;
        // Closing first resets the cached skills and releases the blur texture, so a reopened
        // window starts from fresh data.
        if (isOpen())
        {
            this.Close();
        }
        base.Open();
        this.LoadUIByPath(UIConst.UI_PETSKILL_PATH);
        OpenForm();
        AddBak();
        LoadStaticInfo();
    }

    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        this.GetComponent();
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        this.RefreshStaticUI();
        // The pet 3D model is hidden while the tips are shown, and Close makes it visible again.
        PetTuJianUI.SetRole3DModalIsVisible(false);
    }

    public override void Close()
    {
        base.Close();
        // Reset must run on every close, because the skill getters return their cached values
        // without looking at the tag or star that InitData stores.
        Reset();
        PetTuJianUI.SetRole3DModalIsVisible(true);
    }

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
    }
    private MagicInfoVO magics;
    /// <summary>
    /// The lock flag picks the data source. Unlocked slots are parsed from petStarVo through
    /// curMagics and nextMagics. Locked slots display only the maginInfo argument, and if that is
    /// null the labels are left as they were.
    /// </summary>
    public void InitData(int tag, bool isLock, bool showNextLevel, PetStarVO petStarVo,MagicInfoVO maginInfo = null)
    {
        this.showNextLevel = showNextLevel;
        this.tag = tag;
        this.curPetStarVo = petStarVo;
        this.isLock = isLock;
        this.magics = maginInfo;
        if (!isLock)
        {
            RefreshUI();
        }
        else
        {
            this.RefreshLockUI();
        }
    }

    /// <summary>
    /// 请求静态参数
    /// </summary>
    void LoadStaticInfo()
    {

    }

    private void GetComponent()
    {
        m_unlockTitle = GetLabel(unlockTitle);
        m_BakClose = GetUITexture(BakClose);
        m_LblTitle = GetLabel(LblTitle);

        m_LblCurrentTitle = GetLabel(LblCurrentTitle);
        m_LblCurrentContent = GetLabel(LblCurrentContent);
        m_LblNextTitle = GetLabel(LblNextTitle);
        m_LblNextContent = GetLabel(LblNextContent);

        m_Title = GetLabel(Title);
        m_TitleType = GetLabel(TitleType);
        m_Next = GetGameObject(Next);
        m_skillLock = GetGameObject(skillLock);
        m_skillicon = GetNetImage(skillicon);
        m_Close = GetGameObject(Close1);

        if (m_Close != null)
        {
            // The close button only closes the window, and the blur release and model restore
            // follow from Close.
            UIEventListener.Get(m_Close.gameObject).onClick = delegate(GameObject s) { Close(); };
        }
    }

    private void RefreshStaticUI()
    {
    }
    private void Reset()
    {
        curskill = null;
        nextskill = null;
        nextUnlockStar = null;
        CloseBak();
    }
    #region RefreshUI

    public void RefreshLockUI()
    {
        // The locked view never shows a next-level section, so the panel is hidden both here and
        // at the end.
        m_Next.SetActive (false );
        if (magics  != null)
        {
            m_skillicon.URL = PathUtils.GetSkillIconString(magics);
            string strTag = string.Empty;
            // Tags 1 to 4 each select a localized type label, and any other tag leaves the type
            // label empty.
            switch (tag)
            {
                case 1:
                    strTag = TMLocalization.Get("STR_PUGONGJINENG6184");
                    break;
                case 2:
                    strTag = TMLocalization.Get("STR_JINGLINGJUEJI6185");
                    break;
                case 3:
                    strTag = TMLocalization.Get("STR_BEIDONGJINENG6186");
                    break;
                case 4:
                    strTag = TMLocalization.Get("STR_BEIDONGJINENG6187");
                    break;
                default:

                    break;
            }
            m_Title.text = magics.Name;
            m_TitleType.text = strTag;
            if (!isLock)
            {
                m_LblCurrentContent.text =  string.Format (TMLocalization.Get ("STR_ZUOYONGFANWEIJINENG6201"),magics .FanWeiDescription ,magics .Description );
            }
            else
            {
                m_LblCurrentContent.text =  string.Format (TMLocalization.Get ("STR_ZUOYONGFANWEIJINENG6201"),magics .FanWeiDescription ,magics .Description );
            }
            m_LblCurrentTitle.text =  TMLocalization.Get ("STR_DANGQIANXIAOGUO855");
            
        }
        // The lock icon and the cleared next-level text are set even when no skill was passed in.
        m_skillLock.SetActive(isLock);
        m_Next.gameObject.SetActive(false);
        m_LblNextContent.text = string.Empty;

    }

    /// <summary>
    /// 普通刷新UI
    /// </summary>
    private void RefreshUI()
    {
        // Reading nextMagics here fills the cache, so the later reads and nextUnlockStar reuse the
        // same search.
        m_Next.SetActive(nextMagics != null);
        if (curMagics != null)
        {
            m_skillicon.URL = PathUtils.GetSkillIconString(curMagics);
            string strTag = string.Empty;
            switch (tag)
            {
                case 1:
                    strTag = TMLocalization.Get("STR_PUGONGJINENG6184");
                    break;
                case 2:
                    strTag = TMLocalization.Get("STR_JINGLINGJUEJI6185");
                    break;
                case 3:
                    strTag = TMLocalization.Get("STR_BEIDONGJINENG6186");
                    break;
                case 4:
                    strTag = TMLocalization.Get("STR_BEIDONGJINENG6187");
                    break;
                default:
                    
                    break;
            }
            m_Title.text = curMagics.Name;
            m_TitleType.text = strTag;
            if (!isLock)
            {
               m_LblCurrentContent.text =  string.Format (TMLocalization.Get ("STR_ZUOYONGFANWEIJINENG6201"),curMagics .FanWeiDescription ,curMagics .Description );
            }
            else
            {
                m_LblCurrentContent.text =  string.Format (TMLocalization.Get ("STR_ZUOYONGFANWEIJINENG6201"),curMagics .FanWeiDescription ,curMagics .Description );
            }
            m_LblCurrentTitle.text =  TMLocalization.Get ("STR_DANGQIANXIAOGUO855");
           
        }
        m_skillLock.SetActive(isLock);
        if (nextMagics != null)
        {
            m_Next.gameObject.SetActive(true);
            m_LblNextContent.text = string.Format(TMLocalization.Get("STR_ZUOYONGFANWEIJINENG6202"), nextMagics.FanWeiDescription, nextMagics.Description);
            // nextUnlockStar is only set when the search finds a skill, and the star level it
            // holds fills the unlock title.
            if (nextUnlockStar != null)
            {
                m_unlockTitle.text = string.Format(TMLocalization.Get("STR_XINGJIESUO6203"),
                            nextUnlockStar.StarLevel);
            }
        }
        else
        {
            m_Next.gameObject.SetActive(false);
            m_LblNextContent.text = string.Empty;
        }
    }
    #endregion

    #region 模糊

    void AddBak()
    {
        // A texture already in place is kept, so AddBak called twice does not fetch a second blur
        // background.
        if (m_BakClose != null && m_BakClose.mainTexture == null)
        {
            m_BakClose.mainTexture = UIManage.GetInstance().GetBlurUIBackground();
        }
        UIManage.GetInstance().RefreshCameras(false);
    }

    void CloseBak()
    {
        // The render texture goes back to UIManage and the slot is cleared, so the next AddBak
        // fetches a new one.
        if (m_BakClose && m_BakClose.mainTexture)
        {
            UIManage.GetInstance().ReleaseBlurSceneBackground(m_BakClose.mainTexture as RenderTexture, false);
            m_BakClose.mainTexture = null;
        }
    }

    #endregion


    /// <summary>
    /// 强制显示当前界面的下一技能
    /// </summary>
    public void ForceShowCurPetSkill()
    {
        // curPetStarVo must already be set by InitData, since its StarID and StarLevel are read
        // without a null check.
        m_Next.SetActive(false);
        PetStarVO starvo = PetStarVO.GetPetVOByStarIdAndLevel(curPetStarVo.StarID, curPetStarVo.StarLevel+1);
        MagicInfoVO skill = null;
        if (starvo != null)
        {
            string value = starvo.ActivateMagics;
            if (!string.IsNullOrEmpty(value))
            {
                var activateSkillMagics = value.Split('|');
                if (activateSkillMagics != null && activateSkillMagics.Length > 0)
                {
                    // Only the very next star level is read, and the loop does not stop on a
                    // match, so the last entry with this tag wins. For example, "2,601|2,602" with
                    // tag 2 shows skill 602.
                    for (int j = 0; j < activateSkillMagics.Length; j++)
                    {
                        var tempSkillInfos = activateSkillMagics[j].Split(',');
                        if (tempSkillInfos != null && tempSkillInfos.Length == 2)
                        {
                            if (int.Parse(tempSkillInfos[0]) == tag)
                            {

                                skill = ConfigVO<MagicInfoVO>.Instance.GetData(int.Parse(tempSkillInfos[1]));
                            }
                        }
                    }
                }
            }
        }

       

        // When no skill is found, the labels from the earlier refresh stay as they are, and only
        // the next panel is hidden.
        if (skill != null)
        {
            m_skillicon.URL = PathUtils.GetSkillIconString(skill);
            string strTag = string.Empty;
            switch (tag)
            {
                case 1:
                    strTag = TMLocalization.Get("STR_PUGONGJINENG6184");
                    break;
                case 2:
                    strTag = TMLocalization.Get("STR_JINGLINGJUEJI6185");
                    break;
                case 3:
                    strTag = TMLocalization.Get("STR_BEIDONGJINENG6186");
                    break;
                case 4:
                    strTag = TMLocalization.Get("STR_BEIDONGJINENG6187");
                    break;
                default:

                    break;
            }
            m_Title.text = skill.Name;
            m_TitleType.text = strTag;
            if (!isLock)
            {
                m_LblCurrentContent.text = string.Format(TMLocalization.Get("STR_ZUOYONGFANWEIJINENG6201"), skill.FanWeiDescription, skill.Description);
            }
            else
            {
                m_LblCurrentContent.text = string.Format(TMLocalization.Get("STR_ZUOYONGFANWEIJINENG6201"), skill.FanWeiDescription, skill.Description);
            }
            m_LblCurrentTitle.text = TMLocalization.Get("STR_DANGQIANXIAOGUO855");

        }
    }
}
