/*
 * Drives the level-up panel of the awakening screen, reading level, stage, tab, auto flag and
 * currency from static ShenGeJueXingManager state. Init hides the row template, red points and
 * auto frame, and wires the two buttons. TabChange and ReturnLevelUp each refresh the cost, the
 * level labels and the max-level display. A manual click sends one LevelUp request once
 * isCanLevelUp passes. In auto mode, each ReturnLevelUp calls the auto handler with a null sender,
 * which sends the next request until a check fails or the user stops it.
 */
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine;
using AldaRix.GameFramework.Logic;
using UnityEngine;
using AldaRix.GameEngine.Network;
using ICSharpCode.SharpZipLib.Zip;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Vector3 = UnityEngine.Vector3;
using Random = UnityEngine.Random;

public class ShenGeJueXingLevelUpPart
{
    /// <summary>
    /// Child-object names; within this class only n_lingliSprite is looked up, in Init.
    /// </summary>
    public const string n_LevelUpBtn = "LevelUpBtn";
    public const string n_AutoLevelUpBtn = "AutoLevelUpBtn";
    public const string n_CurLevelLabel = "CurLevelLabel";
    public const string n_NextLevelLabel = "NextLevelLabel";
    public const string n_goldValue = "goldValue";
    public const string n_zuanShiValue = "zuanShiValue";
    public const string n_AutoLevelUpBtnLabel = "AutoLevelUpBtnLabel";
    public const string n_maxLevelValue = "maxLevelValue";
    public const string n_levelAll = "levelAll";
    public const string n_levelEffect = "levelEffect";
    public const string n_levelUpXiaoHaoObj = "levelUpXiaoHaoObj";
    public const string n_ShengJiPropertyItem = "ShengJiPropertyItem";
    public const string n_LevelUpBtnRedPoint = "LevelUpBtnRedPoint";
    public const string n_AutoLevelUpBtnRedPoint = "AutoLevelUpBtnRedPoint";
    public const string n_AutoLevelUpKuang = "AutoLevelUpKuang";
    public const string n_ShengJiPropertyGrid = "ShengJiPropertyGrid";
    public const string n_levelUpXiaoHaoArena = "levelUpXiaoHaoArena";

    public const string n_maxlevelDes = "maxlevelDes";
    public const string n_lingliSprite = "lingliSprite";


    /// <summary>
    /// Apart from m_lingliSprite, these references are never assigned in this class, so they must
    /// be set from outside before Init, which dereferences several of them.
    /// </summary>
    public TMButton m_LevelUpBtn;
    public TMButton m_AutoLevelUpBtn;
    public UILabel m_CurLevelLabel;
    public UILabel m_NextLevelLabel;
    public UILabel m_goldValue;
    public UILabel m_zuanShiValue;
    public UILabel m_AutoLevelUpBtnLabel;
    public UILabel m_maxLevelValue;
    public UILabel m_maxLevelDes;
    public GameObject m_levelAll;
    public GameObject m_levelEffect;
    public GameObject m_levelUpXiaoHaoObj;
    public GameObject m_ShengJiPropertyItem;    
    public GameObject m_LevelUpBtnRedPoint;
    public GameObject m_AutoLevelUpBtnRedPoint;
    public GameObject m_AutoLevelUpKuang;

    public UIGrid m_ShengJiPropertyGrid;
    public GameObject m_levelUpXiaoHaoArena;
    public UISprite m_lingliSprite;

    public void Init(GameObject parentGo)
    {        
        NGUITools.SetActive(m_ShengJiPropertyItem, false);
        NGUITools.SetActive(m_LevelUpBtnRedPoint, false);
        NGUITools.SetActive(m_AutoLevelUpBtnRedPoint, false);
        NGUITools.SetActive(m_AutoLevelUpKuang, false);

        m_LevelUpBtn.MouseLeftButtonUp = OnLevelUpBtnClick;
        m_AutoLevelUpBtn.MouseLeftButtonUp = OnAutoLevelUpBtnClick;

        // The sprite is found by name under parentGo, then shows the atlas entry for the
        // GodHeadLingLi currency.
        m_lingliSprite = Global.GetSprite(parentGo, n_lingliSprite);
        m_lingliSprite.spriteName = UIHelper.GetCurrencyAtlasSpriteName(CostType.GodHeadLingLi);

    }

    /// <summary>
    /// 当前阶段显示满级时的UI显示
    /// </summary>
    void SetCurJieShuMaxLevelDisplay()
    {
        NGUITools.SetActive(m_levelAll, true);
        NGUITools.SetActive(m_levelUpXiaoHaoObj, true);
        // The cost area stays visible but its inner arena is hidden, unlike the max-stage display,
        // which hides the whole cost object.
        NGUITools.SetActive(m_levelUpXiaoHaoArena, false);
        NGUITools.SetActive(m_maxLevelValue.gameObject, false);
        // The placeholder receives CurJieShu + 1, so with CurJieShu 2 the text shows 3.
        m_maxLevelDes.text = string.Format(TMLocalization.Get("STR_ShenGeJueXing_MaxLevelDes"), ShenGeJueXingManager.CurJieShu + 1);
    }

    /// <summary>
    /// 神格觉醒达到最大阶段最大级数时，显示的UI
    /// </summary>
    void SetMaxJieShuMaxLevelDisplay()
    {
        
        NGUITools.SetActive(m_levelAll, true);
        NGUITools.SetActive(m_levelUpXiaoHaoObj, false);
        NGUITools.SetActive(m_maxLevelValue.gameObject, true);
        m_maxLevelDes.text = TMLocalization.Get("STR_HOLYSHIELD_LEVELMAX");

    }

    /// <summary>
    /// 升级
    /// </summary>
    void OnLevelUpBtnClick(GameObject go)
    {
        // isCanLevelUp also switches to a max-level display or shows a shortage hint when it
        // fails, so a blocked click still gives feedback.
        if (isCanLevelUp())
        {
            ShenGeJueXingManager.CMD_SPR_GODHOODOPT_SendMsg(ShenGeClientToServerType.LevelUp);
        }
    }

    /// <summary>
    /// 一键升级
    /// </summary>
    void OnAutoLevelUpBtnClick(GameObject go)
    {
        // A non-null go means a real click, and a click while auto is on stops it. ReturnLevelUp
        // passes null, which skips this branch and tries the next level.
        if (go != null && ShenGeJueXingManager.IsAutoLevelUp)
        {
            SetAutoBtnLabel(TMLocalization.Get("STR_LingYu_AUTOMATICUPGRADE"));
            ShenGeJueXingManager.IsAutoLevelUp = false;
            NGUITools.SetActive(m_AutoLevelUpKuang, false);
        }
        else
        {

            if (isCanLevelUp())
            {
                ShenGeJueXingManager.IsAutoLevelUp = true;
                ShenGeJueXingManager.CMD_SPR_GODHOODOPT_SendMsg(ShenGeClientToServerType.LevelUp);
            }
            else
            {
                // This also undoes the stop label and frame that ReturnLevelUp set just before
                // calling in with null, so a failed auto step leaves the button in its start
                // state.
                ShenGeJueXingManager.IsAutoLevelUp = false;
                SetAutoBtnLabel(TMLocalization.Get("STR_LingYu_AUTOMATICUPGRADE"));
                NGUITools.SetActive(m_AutoLevelUpKuang, false);
            }

        }
    }


    /// <summary>
    /// Checks run in a fixed order: tab, max level of the last stage, max level of this stage,
    /// gold, then lingli. The first failure returns false. For example, with gold 500 against a
    /// cost of 1000, only the gold hint appears and lingli is never compared.
    /// </summary>
    bool isCanLevelUp()
    {
        // Fails silently when another tab is active, so an auto chain that returns on another tab
        // ends with auto turned off.
        if (ShenGeJueXingManager.CurTab != ShenGeJueXingTab.LevelUpPart)
        {
            return false;
        }
        int curLevel = ShenGeJueXingManager.CurLevel;
        int curJieShu = ShenGeJueXingManager.CurJieShu;
        bool isMaxJieShuMaxLevel = ShenGeJueXingManager.IsMaxJieShuMaxLevel(curLevel);
        if (isMaxJieShuMaxLevel)
        {
            SetMaxJieShuMaxLevelDisplay();
            return false;
        }
        bool isCurJieShuMaxLevel = ShenGeJueXingManager.IsCurJieShuMaxLevel(curJieShu, curLevel);
        if (isCurJieShuMaxLevel)
        {
            SetCurJieShuMaxLevelDisplay();
            return false;
        }
        // Cost is looked up for the level to be reached, curLevel + 1, within the current stage.
        JueXingLevelCostVO vo = ShenGeJueXingManager.GetJueXingLevelCostVo(curLevel + 1, curJieShu);
        long jinBi = Global.Data.roleData.Money1;
        long vJinBi = vo.JinBi;
        if (jinBi < vJinBi)
        {
            Super.HintMainText(TMLocalization.Get("STR_ITEM_GOLD_NOTENOUGH"));
            Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedJinbi);
            return false;
        }

        long lingLi = ShenGeJueXingManager.LingLi;
        long vLingLi = vo.LingLi;
        if (lingLi < vLingLi)
        {
            Super.HintMainText(TMLocalization.Get("STR_LINGLIBUZU463"));
            Super.ShowGuideWindow(UIHelper.GetGoodIDByCurrencyType(MoneyTypes.GodHeadLingLi));
            return false;
        }

        return true;
    }

    void SetAutoBtnLabel(string str)
    {
        m_AutoLevelUpBtnLabel.text = str;
    }



    public void TabChange()
    {
        SetAutoBtnLabel(TMLocalization.Get("STR_LingYu_AUTOMATICUPGRADE"));
        NGUITools.SetActive(m_AutoLevelUpKuang, false);
        NGUITools.SetActive(m_levelEffect, false);
        // Registers the effect to render in front of the widgets.
        Global.AddTMUIRenderWidgets(m_levelEffect, TMUIRendererQueue.InFrontOfWidget);
        SetLevelUpCost();
        SetCurLevelAndNextLevel();
        CheckIsMaxLevel();
    }

    /// <summary>
    /// 检测当前神格是否满级
    /// </summary>
    void CheckIsMaxLevel()
    {
        // Both tests run, but the last-stage test wins when both are true.
        bool isCurJieShuMaxLevel = ShenGeJueXingManager.IsCurJieShuMaxLevel(ShenGeJueXingManager.CurJieShu, ShenGeJueXingManager.CurLevel);
        bool isMaxJieShuMaxLevel = ShenGeJueXingManager.IsMaxJieShuMaxLevel(ShenGeJueXingManager.CurLevel);
        if (isCurJieShuMaxLevel || isMaxJieShuMaxLevel)
        {
            if (isMaxJieShuMaxLevel)
            {
                SetMaxJieShuMaxLevelDisplay();
            }
            else
            {
                SetCurJieShuMaxLevelDisplay();
            }

        }
        else
        {
            // Below max level: the max-level block is hidden and the cost object and its arena are
            // shown.
            NGUITools.SetActive(m_levelAll, false);
            NGUITools.SetActive(m_levelUpXiaoHaoObj, true);
            NGUITools.SetActive(m_levelUpXiaoHaoArena, true);
        }
    }


    /// <summary>
    /// 显示升级所需材料
    /// </summary>
    void SetLevelUpCost()
    {
        // The level is clamped to the stage's maximum. With a maximum of 30 and CurLevel 30, 31
        // becomes 30, so at max the last level's cost is shown.
        int jieShu = ShenGeJueXingManager.CurJieShu;
        int curJieShuMaxLevel = ShenGeJueXingManager.GetCurJieShuMaxLevel(jieShu);
        int cLevel = ShenGeJueXingManager.CurLevel + 1;
        cLevel = cLevel <= curJieShuMaxLevel ? cLevel : curJieShuMaxLevel;
        JueXingLevelCostVO vo = ShenGeJueXingManager.GetJueXingLevelCostVo(cLevel, jieShu);
        long jinBi = Global.Data.roleData.Money1;
        long vJinBi = vo.JinBi;
        StringBuilder sb = new StringBuilder();

        // Each amount is wrapped in a colour code: white when affordable, red otherwise. With 800
        // gold against a cost of 1000, "1000" shows in red before the end code.
        sb.Append(jinBi >= vJinBi ? ShenGeJueXingManager.WhiteColorString : ShenGeJueXingManager.RedColorString);
        sb.Append(vJinBi);
        sb.Append(ShenGeJueXingManager.BBCode_EndString);
        m_goldValue.text = sb.ToString();
        // Empties the builder so the lingli text can reuse it.
        sb.Remove(0, sb.Length);
        long lingLi = ShenGeJueXingManager.LingLi;
        long vLingLi = vo.LingLi;
        sb.Append(lingLi >= vLingLi ? ShenGeJueXingManager.WhiteColorString : ShenGeJueXingManager.RedColorString);
        sb.Append(vLingLi);
        sb.Append(ShenGeJueXingManager.BBCode_EndString);
        m_zuanShiValue.text = sb.ToString();
        sb.Remove(0, sb.Length);
        
    }

    /// <summary>
    /// 播放成功升级特效
    /// </summary>
    void PlayLevelUpEffect()
    {
        // Switching off then on restarts the effect even if it is still playing.
        NGUITools.SetActive(m_levelEffect, false);
        NGUITools.SetActive(m_levelEffect, true);
    }




    public void ReturnLevelUp()
    {
        m_maxLevelValue.text = ShenGeJueXingManager.CurLevel.ToString();
        PlayLevelUpEffect();
        SetLevelUpCost();
        SetCurLevelAndNextLevel();
        CheckIsMaxLevel();

        // The frame and stop label show that auto is running, then the null-sender call attempts
        // the next level.
        if (ShenGeJueXingManager.IsAutoLevelUp)
        {
            NGUITools.SetActive(m_AutoLevelUpKuang, true);
            SetAutoBtnLabel(TMLocalization.Get("STR_LingYu_StopUpgrade"));
            OnAutoLevelUpBtnClick(null);
        }
    }
    /// <summary>
    /// 设置当前等级及下一等级
    /// </summary>
    void SetCurLevelAndNextLevel()
    {
        int curLevel = ShenGeJueXingManager.CurLevel;
        // The next level is clamped to the maximum of the highest stage, not the current one. With
        // a maximum of 50, CurLevel 49 shows 50 and CurLevel 50 also shows 50.
        int maxlevel = ShenGeJueXingManager.GetCurJieShuMaxLevel(ShenGeJueXingManager.GetMaxJieShu());
        int nextLevel = curLevel + 1;
        nextLevel = nextLevel <= maxlevel ? nextLevel : maxlevel;
        m_CurLevelLabel.text = string.Format(TMLocalization.Get("STR_ShenGeJueXing_JueXingLevel"), curLevel);
        m_NextLevelLabel.text = string.Format(TMLocalization.Get("STR_ShenGeJueXing_JueXingLevel"), nextLevel);
        m_maxLevelValue.text = string.Format(TMLocalization.Get("STR_LEVEL"), curLevel);

    }






    /// <summary>
    /// Empty body; calling it has no effect.
    /// </summary>
    public void Clear()
    {

    }
}
