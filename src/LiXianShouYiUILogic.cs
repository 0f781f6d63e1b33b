/*
 * Window showing rewards accumulated over a period of seconds, converted to exp and a second
 * amount, with a preview of the level the exp would reach. InitializeComponent binds the controls
 * and requests the meditation time and goods from the server; UpdateMingXiangInfo and
 * LoadGoodsList fill the labels and goods grid from the stored values. The two toggles set
 * JiangLiNum to 1 or 2, which changes the buttons shown and the level preview computed by GetUPLV.
 * Claiming sends SpriteGetMeditateExpCmd with 0 or 1, closes this window and opens the MinXiang
 * window; the doubled claim needs VIP level Double_VIPLevel and enough UserMoney, and asks for
 * confirmation first.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Server.Data;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using AldaRix.GameFramework.Logic;
using TMTools = global::TMTools;

/**
 * 文件名：LiXianShouYiUILogic.cs
 */
public class LiXianShouYiUILogic : TMUIBase
{
    //********UI 控件定义
    protected const string n_LingQu_Button = "LingQu_Button";
    protected const string n_DoubleLingQu_Button = "DoubleLingQu_Button";
    protected const string n_Close_Button = "Close_Button";
    protected const string n_SYTimeInfo_Label = "SYTimeInfo_Label";
    protected const string n_BeforLv_Label = "BeforLv_Label ";
    protected const string n_NextLv_Label = "NextLv_Label";
    protected const string n_ExpInfo_Label = "ExpInfo_Label";
    protected const string n_GlodInfo_Label = "GlodInfo_Label";
    protected const string n_DoubleCost_Label = "DoubleCost_Label";
    protected const string n_1_Toggle = "1_Toggle";
    protected const string n_2_Toggle = "2_Toggle";
    protected const string n_ExpDouble_Label = "ExpDouble_Label";
    protected const string n_GlodDouble_Label = "GlodDouble_Label";
    protected const string n_LingQuInfo = "LingQuInfo";
    protected const string n_Goods_Panel = "Goods_Panel";
    protected const string n_Goods_Grid = "Goods_Grid";
    //**********
    //控件变量（成员变量）

    public static LiXianShouYiUILogic Instance;
    protected TMButton m_LingQu_Button;
    protected TMButton m_DoubleLingQu_Button;
    protected TMButton m_Close_Button;
    protected UILabel m_SYTimeInfo_Label;
    protected UILabel m_BeforLv_Label;
    protected UILabel m_NextLv_Label;
    protected UILabel m_ExpInfo_Label;
    protected UILabel m_GlodInfo_Label;
    protected UILabel m_DoubleCost_Label;
    protected UIToggle m_1_Toggle;
    protected UIToggle m_2_Toggle;
    protected GameObject m_ExpDouble_Label;
    protected GameObject m_GlodDouble_Label;
    protected GameObject m_LingQuInfo;
    protected UIScrollView m_Goods_Panel;
    protected UIGrid m_Goods_Grid;

    //**********
    private UILabel m_NullLabel;
    /// <summary>
    /// Control name of the label shown when the goods list is empty.
    /// </summary>
    private string NullLabel = "NullLabel";
    /// <summary>
    /// Total seconds last given to UpdateMingXiangInfo; drives the time label and the double-claim
    /// cost.
    /// </summary>
    private int Seconeds;
    private long Exprence;
    private long XingHun;
    private int UseGold;
    /// <summary>
    /// Reward multiplier for the level preview only: 1 after CheckChange, 2 after
    /// DoubleCheckChange.
    /// </summary>
    private int JiangLiNum = 1;
    /// <summary>
    /// Price per whole minute for the doubled claim, read from the first entry of the
    /// "MingXiangLingQu" system parameter.
    /// </summary>
    private double UseGoldPerMinite;
    /// <summary>
    /// Static and set to -1 so InitializeComponent loads it from system params only once per run.
    /// </summary>
    public static int VIPMingXiang2Times = -1;
    /// <summary>
    /// Minimum VIP level for the doubled claim; it also decides whether the cost label or the info
    /// object is shown.
    /// </summary>
    public static int Double_VIPLevel = 5;

    /**
     *控件初始化
     * @param bSuccess
     */
    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);

        m_LingQu_Button = GetTMButton(n_LingQu_Button);
        m_DoubleLingQu_Button = GetTMButton(n_DoubleLingQu_Button);
        m_Close_Button = GetTMButton(n_Close_Button);
        m_SYTimeInfo_Label = GetLabel(n_SYTimeInfo_Label);
        m_BeforLv_Label = GetLabel(n_BeforLv_Label);
        m_NextLv_Label = GetLabel(n_NextLv_Label);
        m_ExpInfo_Label = GetLabel(n_ExpInfo_Label);
        m_GlodInfo_Label = GetLabel(n_GlodInfo_Label);
        m_DoubleCost_Label = GetLabel(n_DoubleCost_Label);
        m_1_Toggle = GetToggle(n_1_Toggle);
        m_2_Toggle = GetToggle(n_2_Toggle);
        m_ExpDouble_Label = GetGameObject(n_ExpDouble_Label);
        m_GlodDouble_Label = GetGameObject(n_GlodDouble_Label);
        m_LingQuInfo = GetGameObject(n_LingQuInfo);
        m_Goods_Panel = GetUIScrollView(n_Goods_Panel);
        m_Goods_Grid = GetGrid(n_Goods_Grid);

        m_LingQu_Button.MouseLeftButtonUp = OnLingQu_ButtonClick;
        m_DoubleLingQu_Button.MouseLeftButtonUp = OnDoubleLingQu_ButtonClick;
        m_Close_Button.MouseLeftButtonUp = OnClose_ButtonClick;

        if (VIPMingXiang2Times == -1)
        {
            VIPMingXiang2Times = ConfigSystemParam.GetSystemParamIntNumByName("VIPMingXiang2Times");
        }

        m_NullLabel = GetLabel(NullLabel);

        // 获取冥想时间
        AldaRix.GameEngine.Network.GameInstance.Game.SpriteGetMeditateTimeInfoCmd();

        AldaRix.GameEngine.Network.GameInstance.Game.CMD_SPR_GET_MEDITATE_GOODS_Request();
    }

    /// <summary>
    /// Applies per-language layout offsets after the controls are bound; languages not listed keep
    /// the prefab layout apart from the next-level label's anchor and width.
    /// </summary>
    protected override void InitializeComponent_Local()
    {
        m_NextLv_Label.leftAnchor.absolute = 10;
        m_NextLv_Label.width = 300;

        if (TMLocalization.CurLanguage == "en")
        {
            m_ExpInfo_Label.transform.parent.Find("Exp_Sprite (1)").localPosition = new Vector3(105f, 0f);
            m_GlodInfo_Label.transform.parent.Find("Gold_Sprite").localPosition = new Vector3(105f, 0f);
        }

        if (TMLocalization.CurLanguage == "ina")
        {
            m_ExpInfo_Label.transform.parent.Find("Exp_Sprite (1)").localPosition = new Vector3(113f, 0f);
            m_GlodInfo_Label.transform.parent.Find("Gold_Sprite").localPosition = new Vector3(166f, 0f);
            m_1_Toggle.transform.parent.GetChild(12).localPosition = new Vector3(-200f, -323f);
        }

        if (TMLocalization.CurLanguage == "ru")
        {
            m_Goods_Panel.transform.parent.Find("info").localPosition = new Vector3(-40f, 215f, 0f);
            m_ExpInfo_Label.transform.parent.Find("Exp_Sprite (1)").localPosition = new Vector3(160f, 0f, 0f);
            m_GlodInfo_Label.transform.parent.Find("Gold_Sprite").localPosition = new Vector3(160f, 0f, 0f);
            m_1_Toggle.transform.parent.GetChild(12).localPosition = new Vector3(-210f, -323f, 0f);
            m_1_Toggle.transform.localPosition = new Vector3(-155f, -210f, 0f);
        }
    }
    /**
 * 返回UI类型
 * @return
 */
    public override E_UIWindows_Type UIWinowsType() { return E_UIWindows_Type.E_UIWindows_LiXianShouYi; }

    /**
     *重载打开操作
     */
    public override void Open()
    {
        // An open window is closed first so Close and base.Open run in order and Instance is reset
        // before the UI is loaded again.
        if (isOpen() == true)
            Close();

        base.Open();

        LoadUIByPath(UIConst.UI_MINGXIANG_LINGQU_PATH);
        OpenForm();
    }

    /**
    *UI资源加载完后，初始化所有控件
    */
    protected override void OnUILoadFinish(bool bSuccess)
    {
        // Instance is published only after the UI has loaded and is cleared in Close, so outside
        // code can treat a non-null Instance as an open, bound window.
        Instance = this;

        // UseGoldPerMinite is updated only when the array has at least two entries; otherwise it
        // keeps its previous value.
        double[] systemParamDoubleArrayData = ConfigSystemParam.GetSystemParamDoubleArrayByName("MingXiangLingQu");
        if (systemParamDoubleArrayData != null && systemParamDoubleArrayData.Length >= 2)
        {
            UseGoldPerMinite = systemParamDoubleArrayData[0];
        }
        UIEventListener.Get(m_1_Toggle.gameObject).onClick = delegate(GameObject obj)
        {
            CheckChange();
        };

        UIEventListener.Get(m_2_Toggle.gameObject).onClick = delegate(GameObject obj)
        {
            DoubleCheckChange();
        };

        // The window always opens in single-claim mode; CheckChange is called directly because
        // setting the value does not fire the onClick handlers.
        m_1_Toggle.value = true;
        m_2_Toggle.value = false;

        CheckChange();

        GameUIFrameLogic.GetInstance().CloseAllFullScreenUI();
    }

    public override void Close()
    {
        Instance = null;

        base.Close();
    }

    /// <summary>
    /// Single-claim mode: only the normal button is shown and the level preview uses the plain exp.
    /// </summary>
    public void CheckChange()
    {
        JiangLiNum = 1;
        NGUITools.SetActive(m_DoubleLingQu_Button.gameObject, false);
        NGUITools.SetActive(m_LingQuInfo.gameObject, false);
        NGUITools.SetActive(m_LingQu_Button.gameObject, true);
        NGUITools.SetActive(m_ExpDouble_Label.gameObject, false);
        NGUITools.SetActive(m_GlodDouble_Label.gameObject, false);

        // Same preview as DoubleCheckChange but with JiangLiNum 1; a ChangeLifeCount above 0
        // switches to the localized format with that count and the level.
        int Level = GetUPLV(Exprence * JiangLiNum);
        m_NextLv_Label.text = Global.Data.roleData.ChangeLifeCount <= 0 ? string.Format(Global.GetLang("{0}"), Global.SetLevel(Level, true, true)) : string.Format(TMLocalization.Get("STR_SHENJI6052"), Global.Data.roleData.ChangeLifeCount, Level);
    }

    /// <summary>
    /// Double-claim mode. Below Double_VIPLevel the info object is shown in place of the cost
    /// label, and the doubled exp is still used for the preview.
    /// </summary>
    public void DoubleCheckChange()
    {
        JiangLiNum = 2;
        NGUITools.SetActive(m_LingQu_Button.gameObject, false);
        NGUITools.SetActive(m_DoubleLingQu_Button.gameObject, true);
        NGUITools.SetActive(m_DoubleCost_Label.gameObject, Global.Data.roleData.VIPLevel >= Double_VIPLevel);
        NGUITools.SetActive(m_LingQuInfo.gameObject, Global.Data.roleData.VIPLevel < Double_VIPLevel);
        NGUITools.SetActive(m_ExpDouble_Label.gameObject, true);
        NGUITools.SetActive(m_GlodDouble_Label.gameObject, true);
        int Level = GetUPLV(Exprence * JiangLiNum);
        m_NextLv_Label.text = Global.Data.roleData.ChangeLifeCount <= 0 ? string.Format(Global.GetLang("{0}"), Global.SetLevel(Level, true, true)) : string.Format(TMLocalization.Get("STR_SHENJI6052"), Global.Data.roleData.ChangeLifeCount, Level);
    }

    // 领取
    void OnLingQu_ButtonClick(GameObject go)
    {
        LingQu_OnClick(0);
    }

    // 翻倍领取
    void OnDoubleLingQu_ButtonClick(GameObject go)
    {
        // The VIP check happens here, before LingQu_OnClick, so a player below the level gets a
        // hint naming the required level and no request is sent.
        if (Global.Data.roleData.VIPLevel < Double_VIPLevel)
        {
            Super.HintMainText(string.Format(TMLocalization.Get("STR_JIHOUKEYILINGQU6545"), Double_VIPLevel), 0, MainHintLogic.HintIconType.Goods);
            return;
        }

        LingQu_OnClick(1);
    }

    // 关闭
    void OnClose_ButtonClick(GameObject go)
    {
        Close();
    }


    /// <summary>
    /// multi 0 claims normally and 1 claims doubled. The pending award hint is removed before any
    /// check, so it is gone even when the claim is refused.
    /// </summary>
    public void LingQu_OnClick(int multi)
    {
        HintQueueUILogic hintQueueUILogic = GameUIFrameLogic.GetInstance().m_HintQueueUILogic;
        if (hintQueueUILogic != null)
        {
            hintQueueUILogic.RemoveHint(HintQueueUILogic.HintTypes.MingXiangAwards, true);
        }
        // Refuses only when there is no exp and the goods grid has no children; either one alone
        // is enough to claim.
        if (Exprence <= 0 && m_Goods_Grid.transform.childCount <= 0)
        {
            Super.HintMainText(TMLocalization.Get("STR_MEIYOUKELINGQUDE6546"), 0, MainHintLogic.HintIconType.Goods);
            return;
        }
        if (multi == 1)
        {
            int VIPMingXiang2Times = ConfigSystemParam.GetSystemParamIntNumByName("VIPMingXiang2Times");

            // UseGold is the value last computed in UpdateMingXiangInfo. When it is short, the
            // player is sent to the guide for getting more currency and no request is made.
            if(UseGold > Global.Data.roleData.UserMoney)
            {
                Super.HintMainText(TMLocalization.Get("STR_ZUANSHIBUZU2988"), 0, MainHintLogic.HintIconType.Goods);
                // 快速提升钻石
                PlayZone.GetInstance().ShowBaodianGuideWindow(BaodianUILogic.GuideType.NeedYuanBao);
                return;
            }

            // The doubled request, Close and the MinXiang window all wait for the confirm
            // callback; cancelling leaves this window open.
            DalbeNo.MessageBoxCanSelect(TMLocalization.Get("STR_SHIFOULINGQUDUOBEI5071"), delegate (GameObject g)
            {
                GameInstance.Game.SpriteGetMeditateExpCmd(multi);
                Close();
                DalbeNo.UI(E_UIWindows_Type.E_UIWindows_MinXiangUI, false, false, true, true);
            }, null, MsgBoxUILogic.MsgBoxBtnType.IsGetDouble, 40, UseGold);

            return;
        }
        GameInstance.Game.SpriteGetMeditateExpCmd(multi);

        Close();
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_MinXiangUI, false, false, true, true);
    }

    /// <summary>
    /// Rebuilds the goods grid from the list; null and empty lists both show the empty label.
    /// </summary>
    public void LoadGoodsList(List<GoodsData> goodsDataList)
    {
        m_Goods_Grid.Clear();
        if (goodsDataList != null && goodsDataList.Count != 0)
        {
            for (int i = 0; i < goodsDataList.Count; i++)
            {
                GoodsIcon goodsIcon = GetGoodsIcon(null);
                goodsIcon.gameObject.SetActive(true);
                goodsIcon.SetPartent(m_Goods_Grid.transform);
                goodsIcon.goodsData = goodsDataList[i];

                // The component check runs on the icon's GameObject; when no UIScrollView is found
                // a UIDragScrollView is added so dragging an icon moves the panel.
                UIScrollView scrollView = goodsIcon.GetComponent<UIScrollView>();
                if (null == scrollView)
                {
                    goodsIcon.gameObject.AddComponent<UIDragScrollView>();
                }
            }
            m_NullLabel.gameObject.SetActive(false);
        }
        else
        {
            m_NullLabel.gameObject.SetActive(true);
        }

        m_Goods_Grid.Reposition();
        m_Goods_Panel.ResetPosition();
    }

    /// <summary>
    /// With both arguments below 0 it only redraws labels from the stored values. Each part is
    /// turned into whole minutes separately: secs1 3700 and secs2 100 with a per-minute exp of 10
    /// give 61*10 + 1*10 = 620 exp.
    /// </summary>
    public void UpdateMingXiangInfo(int secs1 = -1, int secs2 = -1, long newexpr = 0)
    {
        if (secs1 >= 0 || secs2 >= 0)
        {
            Seconeds = secs1 + secs2;

            int userspeedhandwhenmeditate;
            long a = Global.GetMingXiangExpr(out userspeedhandwhenmeditate);
            Exprence = secs1 / 60 * a;
            Exprence += secs2 / 60 * a;

            XingHun = (long)(secs1 / 60) * userspeedhandwhenmeditate;
            XingHun += (long)(secs2 / 60) * userspeedhandwhenmeditate;
        }

        m_ExpInfo_Label.text = Exprence.ToString();
        m_GlodInfo_Label.text = XingHun.ToString();

        // Cost counts whole minutes of the total: 3800 seconds at 0.5 per minute gives 63*0.5 =
        // 31.5, rounded up to 32.
        UseGold = Mathf.CeilToInt((Seconeds / 60) * (float)UseGoldPerMinite);
        // The cost label turns red when UserMoney cannot cover the cost and white when it can.
        if (Global.Data.roleData.UserMoney >= UseGold)
        {
            m_DoubleCost_Label.color = NGUIText.ParseColor("ffffff");
        }
        else
        {
            m_DoubleCost_Label.color = NGUIText.ParseColor("f94f4f");
        }
        m_DoubleCost_Label.text = UseGold.ToString();

        // 收益时间显示
        m_SYTimeInfo_Label.text = string.Format(TMLocalization.Get("STR_XIAOSHIFENZHONG6547"), "ffffff", (Seconeds / 3600).ToString("00"), (Seconeds / 60 % 60).ToString("00"), "7ae47a", string.Format(TMLocalization.Get("STR_MANSHOUYIXIAOSHI6548"), 72));

        m_BeforLv_Label.text = Global.Data.roleData.ChangeLifeCount <= 0 ? Global.Data.roleData.UiLevel : string.Format(TMLocalization.Get("STR_SHENJI6052"), Global.Data.roleData.ChangeLifeCount, Global.Data.roleData.Level);

        // Uses the current JiangLiNum, so a refresh while in double mode keeps the doubled
        // preview.
        int Level = GetUPLV(Exprence * JiangLiNum);
        m_NextLv_Label.text = Global.Data.roleData.ChangeLifeCount <= 0 ? Global.SetLevel(Level, true, true) : string.Format(TMLocalization.Get("STR_SHENJI6052"), Global.Data.roleData.ChangeLifeCount, Level);
    }

    /// <summary>
    /// Returns the level the role would reach after gaining exp. When the current level is past the
    /// end of LevelUpExperienceList, it returns 100 without using the table.
    /// </summary>
    private int GetUPLV(long exp)
    {
        double cost = 0, total = 0;

        if (Global.Data.roleData.Level <= Global.Data.LevelUpExperienceList.Length - 1)
        {
            bool running = true;
            int num = 0;
            double i = 1;
            // Adds each level's cost from the current level upward until the sum covers exp plus
            // the exp already held; num counts those levels. Example: level 10, costs 100 and 200,
            // 30 held, exp 250: 100 < 280, then 300 ≥ 280, so num is 1 and the result is 11.
            while (running)
            {
                // With MaxLevelHandlerIsClose false, running off the table stops at the last level
                // in it. With it true the index below is clamped, so the last cost repeats until
                // the sum is reached.
                if (MainUILogic.MaxLevelHandlerIsClose == false && Global.Data.roleData.Level + num > Global.Data.LevelUpExperienceList.Length - 1)
                {
                    num = Math.Max(Global.Data.LevelUpExperienceList.Length - 1 - Global.Data.roleData.Level, 0);
                    running = false;
                    break;
                }
                cost = Global.Data.LevelUpExperienceList[Math.Min(Global.Data.roleData.Level + num, Global.Data.LevelUpExperienceList.Length - 1)];
                cost *= i;
                total += cost;

                if (total >= exp + Global.Data.roleData.Experience)
                {
                    running = false;
                    break;
                }
                ++num;
            }
            int MaxZhuanZhiLv = ZhuanZhiVO.GetMaxZhuanZhiLv(Global.Data.roleData.Occupation);
            // At the highest ZhuanZhiLv the result is capped by PlayerMaxLevel; otherwise by the
            // maximum level allowed at the next ZhuanZhiLv, since MaxZhuanZhiLv is greater in this
            // branch and one is added.
            if (Global.Data.roleData.ZhuanZhiLv >= MaxZhuanZhiLv)
            {
                return Mathf.Min((Global.Data.roleData.Level + num), ConfigSystemParam.GetSystemParamIntNumByName("PlayerMaxLevel"));
            }
            else
            {
                int MaxLvByZhuanZhiLv = ZhuanZhiVO.GetMaxLvByZhuanZhiLv(Global.Data.roleData.Occupation, Global.Data.roleData.ZhuanZhiLv + (MaxZhuanZhiLv > Global.Data.roleData.ZhuanZhiLv ? 1 : 0));

                return Mathf.Min((Global.Data.roleData.Level + num), MaxLvByZhuanZhiLv);
            }
        }
        return 100;
    }
}
