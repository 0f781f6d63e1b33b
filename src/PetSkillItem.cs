/*
 * Shows one pet skill slot in a list: its icon, its name and, for unactivated skills, a lock with
 * the star level that activates it. RefreshNormalUI shows a plain skill from magics. RefreshUI
 * shows magicData together with its activation state. Both assign a click handler on skillBg that
 * opens the skill tips window and, once it is open, passes this slot's data to it. Assigning
 * onClick replaces the earlier handler, so refreshing again does not stack clicks.
 */
using AldaRix.GameEngine.Logic;
using Server.Data;
using UnityEngine;
using Server.Tools;

public class PetSkillItem : MonoBehaviour
{
    public ShowNetImage skillIcon;
    public UILabel skillName;
    public GameObject selectBg;
    public GameObject skillLock;
    public UILabel skillLockTxt;
    public GameObject upTip;
    /// <summary>
    /// Write-only, and without upTip it does nothing.
    /// </summary>
    public bool showUpTip
    {
        set 
        {
            if (upTip != null)
            {
                upTip.SetActive(value);
            }
        }
    }
    public GameObject skillBg;
    [HideInInspector]
    public bool isActivate = true;
    public int tag = -1;
    public PetMagicComplex magicData;
    public MagicInfoVO magics;
    public PetStarVO starVo;

    /// <summary>
    /// 普通技能UI
    /// </summary>
    public void RefreshNormalUI(bool showNextlevel = true)
    {
        if (magics != null)
        {    if (upTip!=null)
            {
                upTip.SetActive(false);
            }
            selectBg.gameObject.SetActive(false);
            skillIcon.URL = AldaRix.GameEngine.Logic.PathUtils.GetSkillIconString(magics);
            skillIcon.gameObject.SetActive(true);
            skillLock.SetActive(false);
            skillLockTxt.gameObject.SetActive(false);
            skillName.text = magics.Name;
        }
        if (skillBg != null)
		{
			// The handler reads tag and starVo when clicked, not when assigned, so changes made
			// between refresh and click are used.
			UIEventListener.Get(skillBg).onClick =(go) =>
			{
				DalbeNo.UI (AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_PetSkillEffect, true, false, true, true);
				PetSkillEffectTipsLogic petSkillTips = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_PetSkillEffect) as PetSkillEffectTipsLogic;
				if (petSkillTips != null && petSkillTips.isOpen())
				{
					// The tips are always shown unlocked. ForceShowCurPetSkill then overwrites
					// them with the skill from the next star level, if that level has one.
					petSkillTips.InitData(tag, false, showNextlevel, starVo);
                    petSkillTips.ForceShowCurPetSkill();
				}
			};
		}

    }

    /// <summary>
    /// 刷新UI
    /// </summary>
    public void RefreshUI()
    {
        if (magicData != null)
        {
            if (upTip != null)
            {
                upTip.SetActive(false);
            }
            selectBg.gameObject.SetActive(false);
            skillIcon.URL = AldaRix.GameEngine.Logic.PathUtils.GetSkillIconString(magicData.magicInfo);
            skillIcon.gameObject.SetActive(true);
            skillLock.SetActive(!isActivate);
            skillLockTxt.gameObject.SetActive(!isActivate);
            skillName.text = magicData.magicInfo.Name;          
            if (isActivate)
            {       
            }
            else
            {
                // Multi-language builds use a format string with the star count in place of
                // appending text after the number.
                skillLockTxt.text = magicData.skillActive.star + TMLocalization.Get("STR_XINGJIHUO378");
                if (AldaRix.GameEngine.Logic.Context.IsMultiLanguage)
                {
                    skillLockTxt.text =  string.Format(TMLocalization.Get("STR_XINGJIHUO84"), magicData.skillActive.star);
                }
            }
            ShowBlackOrWhite(isActivate);
        }
        if (skillBg != null)
        {
            UIEventListener.Get(skillBg).onClick = delegate(GameObject go)
            {
                DalbeNo.UI(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_PetSkillEffect, true, false, true, true);
                PetSkillEffectTipsLogic petSkillTips = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_PetSkillEffect) as PetSkillEffectTipsLogic;
                if (petSkillTips != null && petSkillTips.isOpen())
                {
                    // An activated slot lets the tips window find the skill from star config. A
                    // locked slot passes its own skill, because RefreshLockUI only displays the
                    // skill it is handed.
                    if (isActivate)
                    {
                        petSkillTips.InitData(tag, !isActivate,true, starVo);
                    }
                    else
                    {
                        petSkillTips.InitData(tag, !isActivate, true, starVo, magicData.magicInfo);
                    }
                }
            };
        }
    }


    private void ShowBlackOrWhite(bool isWhite = false)
    {
    }
}
