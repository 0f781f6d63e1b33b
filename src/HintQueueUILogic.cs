using System;
using System.Collections.Generic;
using Server.Data;
using UnityEngine;
using AldaRix.UIEngine;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;

/// <summary>
/// Window registered as E_UIWindows_HintQueueUI at main-UI level. The queues and slot references
/// are instance fields, while the Hint* flags below are static and shared across instances.
/// </summary>
public class HintQueueUILogic : AldaRix.UIEngine.TMUIBase
{
    #region UI
    /// <summary>
    /// Child object names looked up in InitializeComponent. Queue slot N uses BotActivityBtn_N and
    /// BackgroundN; slot 5 has a button and red point but no queue.
    /// </summary>
    private const string BotActivityBtn_1 = "BotActivityBtn_1";
    private const string BotActivityBtn_2 = "BotActivityBtn_2";
    private const string BotActivityBtn_3 = "BotActivityBtn_3";
    private const string BotActivityBtn_4 = "BotActivityBtn_4";
    private const string BotActivityBtn_5 = "BotActivityBtn_5";

    /// <summary>
    /// Net images for slots 1 to 4. RemoveHint destroys the texture of the one whose slot it
    /// empties.
    /// </summary>
    private const string Background1 = "Background1";
    private const string Background2 = "Background2";
    private const string Background3 = "Background3";
    private const string Background4 = "Background4";
    /// <summary>
    /// Red dot on slot 5, switched by RefreshZhuanZhiRedPoint.
    /// </summary>
    private const string RedPoint5 = "RedPoint5";

    private TMButton m_BotActivityBtn_1;
    private TMButton m_BotActivityBtn_2;
    private TMButton m_BotActivityBtn_3;
    private TMButton m_BotActivityBtn_4;
    private TMButton m_BotActivityBtn_5;
    private ShowNetImage m_Background1;
    private ShowNetImage m_Background2;
    private ShowNetImage m_Background3;
    private ShowNetImage m_Background4;
    private GameObject m_RedPoint5;
    #endregion 
    public override AldaRix.UIEngine.E_UIWindows_Type UIWinowsType()
    {
        return AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_HintQueueUI;
    }

    public override AldaRix.UIEngine.E_UIWindow_Level UIWindowLevel()
    {
        return AldaRix.UIEngine.E_UIWindow_Level.E_UIWindow_Level_MainUI;
    }

    /// <summary>
    /// Reopening an open window runs Close first, so the ActivityTipManager registrations are
    /// cleared before the prefab at UIConst.UI_HINTQUEUE_PATH is loaded again.
    /// </summary>
    public override void Open()
    {
        if (isOpen())
        {
            Close();
        }
        base.Open();

        LoadUIByPath(UIConst.UI_HINTQUEUE_PATH);

        OpenForm();
    }

    /// <summary>
    /// Registers null for the same four tip types that InitializeComponent hooks, then lets the
    /// base class close the window.
    /// </summary>
    public override void Close()
    {
        ActivityTipManager.RegActivityTipItem((int)ActivityTipTypes.VipGift, null);
        ActivityTipManager.RegActivityTipItem((int)ActivityTipTypes.LevelGift, null);
        ActivityTipManager.RegActivityTipItem((int)ActivityTipTypes.OnLineGift, null);
        ActivityTipManager.RegActivityTipItem((int)ActivityTipTypes.BangHuiTanHe, null);
        base.Close();
    }

    /// <summary>
    /// Opens the VIPTeQuanTryUI window only when VIPLevel is below 1, the VIPTryHint key exists in
    /// RoleCommonUseIntPamams with value 0, and that window is not open. A missing key leaves it
    /// closed.
    /// </summary>
    void VIPTryShow()
    {
        //尚未VIP玩家首次登陆显示VIP特权试用赠送特权说明UI
        if (Global.Data.roleData.VIPLevel < 1 && Global.Data.roleData.RoleCommonUseIntPamams.ContainsKey((int)CommonUseIntPamamsEnum.VIPTryHint))
        {
            if (Global.Data.roleData.RoleCommonUseIntPamams[(int)CommonUseIntPamamsEnum.VIPTryHint] == 0)
            {
                // The window instance may not exist yet, so a null result also counts as not open.
                var ins = GameUIFrameLogic.GetInstance().GetUIInstanceByType(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_VIPTeQuanTryUI) as VIPTryGetTipsUILogic;
                if (ins == null || !ins.isOpen())
                {
                    //打开试用期界面
                    DalbeNo.UI(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_VIPTeQuanTryUI, true, false);
                }
            }
        }
    }

    /// <summary>
    /// Maps a type to its slot button, shows it, sets one sprite name on the child UISprite and on
    /// all four TMButton states, then sets the localized label. Slot 1 takes QiuHunInfos,
    /// MingXiangAwards, Email and ZiYuanZhaoHui. Slot 2 takes ChuanGong, ZhuanSheng, AddPoint,
    /// SkillUsedNumFull, HaoYouTianJia, TeamInvite and TeamRequest. Slot 3 takes
    /// ZhanMengTaskFenXiang and ShareYunShi, and slot 4 the remaining cases. A type with no case
    /// changes no button.
    /// </summary>
    public void SetIconUrl(HintTypes type)
    {
        string iconName = string.Empty;
        switch (type)
        {
            case HintTypes.BagFull:
                {
                    // The button is activated before the sprite lookup, because
                    // GetComponentInChildren without includeInactive skips inactive objects.
                    if (!m_BotActivityBtn_4.gameObject.activeSelf)
                    {
                        m_BotActivityBtn_4.gameObject.SetActive(true);
                    }
                    // GetComponentInChildren also checks the button's own object, so the first
                    // UISprite found there or below is restyled. MakePixelPerfect then resizes it
                    // to the new sprite.
                    var image = m_BotActivityBtn_4.gameObject.GetComponentInChildren<UISprite>();
                    iconName = "Icon_BeiBaoYiMan";
                    image.spriteName = iconName;
                    image.MakePixelPerfect();
                    m_BotActivityBtn_4.normalSprite = iconName;
                    m_BotActivityBtn_4.disabledSprite = iconName;
                    m_BotActivityBtn_4.hoverSprite = iconName;
                    m_BotActivityBtn_4.pressedSprite = iconName;
                    m_BotActivityBtn_4.Label.text = TMLocalization.Get("STR_BEIBAOYIMAN4175");
                }
                break;
            case HintTypes.QiuHunInfos:
                {
                    if (!m_BotActivityBtn_1.gameObject.activeSelf)
                    {
                        m_BotActivityBtn_1.gameObject.SetActive(true);
                    }
                    var image = m_BotActivityBtn_1.gameObject.GetComponentInChildren<UISprite>();
                    iconName = "Icon_QiuHun";
                    image.spriteName = iconName;
                    image.MakePixelPerfect();
                    m_BotActivityBtn_1.normalSprite = iconName;
                    m_BotActivityBtn_1.disabledSprite = iconName;
                    m_BotActivityBtn_1.hoverSprite = iconName;
                    m_BotActivityBtn_1.pressedSprite = iconName;
                    m_BotActivityBtn_1.Label.text = TMLocalization.Get("STR_QIUHUNLIEBIAO158");
                }
                break;
            case HintTypes.MingXiangAwards:
                {
                    if (!m_BotActivityBtn_1.gameObject.activeSelf)
                    {
                        m_BotActivityBtn_1.gameObject.SetActive(true);
                    }
                    var image = m_BotActivityBtn_1.gameObject.GetComponentInChildren<UISprite>();
                    iconName = "Icon_MingXiang";
                    image.spriteName = iconName;
                    image.MakePixelPerfect();
                    m_BotActivityBtn_1.normalSprite = iconName;
                    m_BotActivityBtn_1.disabledSprite = iconName;
                    m_BotActivityBtn_1.hoverSprite = iconName;
                    m_BotActivityBtn_1.pressedSprite = iconName;
                    m_BotActivityBtn_1.Label.text = TMLocalization.Get("STR_MINGXIANGJIANGLI6418");
                }
                break;
            case HintTypes.ChuanGong:
                {
                    if (!m_BotActivityBtn_2.gameObject.activeSelf)
                    {
                        m_BotActivityBtn_2.gameObject.SetActive(true);
                    }
                    var image = m_BotActivityBtn_2.gameObject.GetComponentInChildren<UISprite>();
                    iconName = "Icon_TaskGongXiang";
                    image.spriteName = iconName;
                    image.MakePixelPerfect();
                    m_BotActivityBtn_2.normalSprite = iconName;
                    m_BotActivityBtn_2.disabledSprite = iconName;
                    m_BotActivityBtn_2.hoverSprite = iconName;
                    m_BotActivityBtn_2.pressedSprite = iconName;
                    m_BotActivityBtn_2.Label.text = TMLocalization.Get("STR_LINGHUNCHUANDAO790");
                }
                break;
            case HintTypes.YaoPinTip:
                {
                    // The YaoPinTip types also push a main text with a goods icon each time the
                    // slot is set. ProcessHintQueue calls SetIconUrl again whenever the head's
                    // type is not above the active one, so the text can appear on every pass while
                    // this hint holds slot 4.
                    Super.HintMainText(TMLocalization.Get("STR_ZHILIAOYAOJIBUZU6419"), 0, MainHintLogic.HintIconType.Goods);
                    if (!m_BotActivityBtn_4.gameObject.activeSelf)
                    {
                        m_BotActivityBtn_4.gameObject.SetActive(true);
                    }
                    var image = m_BotActivityBtn_4.gameObject.GetComponentInChildren<UISprite>();
                    iconName = "Icon_HongYaoBuZu";
                    image.spriteName = iconName;
                    image.MakePixelPerfect();
                    m_BotActivityBtn_4.normalSprite = iconName;
                    m_BotActivityBtn_4.disabledSprite = iconName;
                    m_BotActivityBtn_4.hoverSprite = iconName;
                    m_BotActivityBtn_4.pressedSprite = iconName;
                    m_BotActivityBtn_4.Label.text = TMLocalization.Get("STR_HONGYAOBUZU6420");
                }
                break;
            case HintTypes.ZhanMengTaskFenXiang:
                {
                    if (!m_BotActivityBtn_3.gameObject.activeSelf)
                    {
                        m_BotActivityBtn_3.gameObject.SetActive(true);
                    }
                    var image = m_BotActivityBtn_3.gameObject.GetComponentInChildren<UISprite>();
                    // ZhanMengTaskFenXiang and ShareYunShi use the same sprite and differ only in
                    // label text.
                    iconName = "Icon_TiShi";
                    image.spriteName = iconName;
                    image.MakePixelPerfect();
                    m_BotActivityBtn_3.normalSprite = iconName;
                    m_BotActivityBtn_3.disabledSprite = iconName;
                    m_BotActivityBtn_3.hoverSprite = iconName;
                    m_BotActivityBtn_3.pressedSprite = iconName;
                    m_BotActivityBtn_3.Label.text = TMLocalization.Get("STR_RENWUFENXIANG808");
                    break;
                }
            case HintTypes.ShareYunShi:
                {
                    if (!m_BotActivityBtn_3.gameObject.activeSelf)
                    {
                        m_BotActivityBtn_3.gameObject.SetActive(true);
                    }
                    var image = m_BotActivityBtn_3.gameObject.GetComponentInChildren<UISprite>();
                    iconName = "Icon_TiShi";
                    image.spriteName = iconName;
                    image.MakePixelPerfect();
                    m_BotActivityBtn_3.normalSprite = iconName;
                    m_BotActivityBtn_3.disabledSprite = iconName;
                    m_BotActivityBtn_3.hoverSprite = iconName;
                    m_BotActivityBtn_3.pressedSprite = iconName;
                    m_BotActivityBtn_3.Label.text = TMLocalization.Get("STR_YUNSHIFENXIANG4583");
                    break;
                }
            case HintTypes.YaoPinTipMaigc:
                {
                    Super.HintMainText(TMLocalization.Get("STR_MOFAYAOJIBUZU6421"), 0, MainHintLogic.HintIconType.Goods);
                    if (!m_BotActivityBtn_4.gameObject.activeSelf)
                    {
                        m_BotActivityBtn_4.gameObject.SetActive(true);
                    }
                    var image = m_BotActivityBtn_4.gameObject.GetComponentInChildren<UISprite>();
                    iconName = "Icon_LanYaoBuZu";
                    image.spriteName = iconName;
                    image.MakePixelPerfect();
                    m_BotActivityBtn_4.normalSprite = iconName;
                    m_BotActivityBtn_4.disabledSprite = iconName;
                    m_BotActivityBtn_4.hoverSprite = iconName;
                    m_BotActivityBtn_4.pressedSprite = iconName;
                    m_BotActivityBtn_4.Label.text = TMLocalization.Get("STR_LANYAOBUZU6422");
                    break;
                }
            case HintTypes.EquipInvalid:
                {
                    if (!m_BotActivityBtn_4.gameObject.activeSelf)
                    {
                        m_BotActivityBtn_4.gameObject.SetActive(true);
                    }
                    var image = m_BotActivityBtn_4.gameObject.GetComponentInChildren<UISprite>();
                    iconName = "Icon_ZhuangBeiShiXiao";
                    image.spriteName = iconName;
                    image.MakePixelPerfect();
                    m_BotActivityBtn_4.normalSprite = iconName;
                    m_BotActivityBtn_4.disabledSprite = iconName;
                    m_BotActivityBtn_4.hoverSprite = iconName;
                    m_BotActivityBtn_4.pressedSprite = iconName;
                    m_BotActivityBtn_4.Label.text = TMLocalization.Get("STR_ZHUANGBEISHIXIAO6423");
                }
                break;
            case HintTypes.ZhuanSheng:
                {
                    if (!m_BotActivityBtn_2.gameObject.activeSelf)
                    {
                        m_BotActivityBtn_2.gameObject.SetActive(true);
                    }
                    var image = m_BotActivityBtn_2.gameObject.GetComponentInChildren<UISprite>();
                    iconName = "Icon_ZhuanShengTiShi";
                    image.spriteName = iconName;
                    image.MakePixelPerfect();
                    m_BotActivityBtn_2.normalSprite = iconName;
                    m_BotActivityBtn_2.disabledSprite = iconName;
                    m_BotActivityBtn_2.hoverSprite = iconName;
                    m_BotActivityBtn_2.pressedSprite = iconName;
                    m_BotActivityBtn_2.Label.text = TMLocalization.Get("STR_ZHUANSHENG6424");
                }
                break;
            case HintTypes.AddPoint:
                {
                    if (!m_BotActivityBtn_2.gameObject.activeSelf)
                    {
                        m_BotActivityBtn_2.gameObject.SetActive(true);
                    }
                    // AddPoint changes only the label. Slot 2 keeps whatever sprites it showed
                    // before.
                    iconName = "hintIconJiadian.png";
                    m_BotActivityBtn_2.Label.text = TMLocalization.Get("STR_JIADIAN887");
                }
                break;
            case HintTypes.SkillUsedNumFull:
                {
                    if (!m_BotActivityBtn_2.gameObject.activeSelf)
                    {
                        m_BotActivityBtn_2.gameObject.SetActive(true);
                    }
                    var image = m_BotActivityBtn_2.gameObject.GetComponentInChildren<UISprite>();
                    iconName = "Icon_JiNengShengJiTiShi";
                    image.spriteName = iconName;
                    image.MakePixelPerfect();
                    m_BotActivityBtn_2.normalSprite = iconName;
                    m_BotActivityBtn_2.disabledSprite = iconName;
                    m_BotActivityBtn_2.hoverSprite = iconName;
                    m_BotActivityBtn_2.pressedSprite = iconName;
                    m_BotActivityBtn_2.Label.text = TMLocalization.Get("STR_JINENGSHENGJI6425");
                }
                break;
            case HintTypes.BangHuiHongBao:
                {
                    if (!m_BotActivityBtn_4.gameObject.activeSelf)
                    {
                        m_BotActivityBtn_4.gameObject.SetActive(true);
                    }
                    var image = m_BotActivityBtn_4.gameObject.GetComponentInChildren<UISprite>();
                    iconName = "Icon_ZhanMengHongBao";
                    image.spriteName = iconName;
                    image.MakePixelPerfect();
                    m_BotActivityBtn_4.normalSprite = iconName;
                    m_BotActivityBtn_4.disabledSprite = iconName;
                    m_BotActivityBtn_4.hoverSprite = iconName;
                    m_BotActivityBtn_4.pressedSprite = iconName;
                    m_BotActivityBtn_4.Label.text = TMLocalization.Get("STR_ZHANMENGHONGBAO6426");
                }
                break;
            case HintTypes.Email:
                {
                    if (!m_BotActivityBtn_1.gameObject.activeSelf)
                    {
                        m_BotActivityBtn_1.gameObject.SetActive(true);
                    }
                    var image = m_BotActivityBtn_1.gameObject.GetComponentInChildren<UISprite>();
                    iconName = "Icon_XinYouXiangTiShi";
                    image.spriteName = iconName;
                    image.MakePixelPerfect();
                    m_BotActivityBtn_1.normalSprite = iconName;
                    m_BotActivityBtn_1.disabledSprite = iconName;
                    m_BotActivityBtn_1.hoverSprite = iconName;
                    m_BotActivityBtn_1.pressedSprite = iconName;
                    m_BotActivityBtn_1.Label.text = TMLocalization.Get("STR_XINYOUJIAN6427");
                }
                break;
            case HintTypes.LevelGift:
                {
                    if (!m_BotActivityBtn_4.gameObject.activeSelf)
                    {
                        m_BotActivityBtn_4.gameObject.SetActive(true);
                    }
                    var image = m_BotActivityBtn_4.gameObject.GetComponentInChildren<UISprite>();
                    // LevelGift, OnLineGift and BuChang share one sprite; only the label tells
                    // them apart.
                    iconName = "Icon_LiBaoLingQu";
                    image.spriteName = iconName;
                    image.MakePixelPerfect();
                    m_BotActivityBtn_4.normalSprite = iconName;
                    m_BotActivityBtn_4.disabledSprite = iconName;
                    m_BotActivityBtn_4.hoverSprite = iconName;
                    m_BotActivityBtn_4.pressedSprite = iconName;
                    m_BotActivityBtn_4.Label.text = TMLocalization.Get("STR_DENGJILIBAO6428");
                }
                break;
            case HintTypes.OnLineGift:
                {
                    if (!m_BotActivityBtn_4.gameObject.activeSelf)
                    {
                        m_BotActivityBtn_4.gameObject.SetActive(true);
                    }
                    var image = m_BotActivityBtn_4.gameObject.GetComponentInChildren<UISprite>();
                    iconName = "Icon_LiBaoLingQu";
                    image.spriteName = iconName;
                    image.MakePixelPerfect();
                    m_BotActivityBtn_4.normalSprite = iconName;
                    m_BotActivityBtn_4.disabledSprite = iconName;
                    m_BotActivityBtn_4.hoverSprite = iconName;
                    m_BotActivityBtn_4.pressedSprite = iconName;
                    m_BotActivityBtn_4.Label.text = TMLocalization.Get("STR_ZAIXIANJIANGLI6429");
                }
                break;
            case HintTypes.BuChang:
                {
                    if (!m_BotActivityBtn_4.gameObject.activeSelf)
                    {
                        m_BotActivityBtn_4.gameObject.SetActive(true);
                    }
                    var image = m_BotActivityBtn_4.gameObject.GetComponentInChildren<UISprite>();
                    iconName = "Icon_LiBaoLingQu";
                    image.spriteName = iconName;
                    image.MakePixelPerfect();
                    m_BotActivityBtn_4.normalSprite = iconName;
                    m_BotActivityBtn_4.disabledSprite = iconName;
                    m_BotActivityBtn_4.hoverSprite = iconName;
                    m_BotActivityBtn_4.pressedSprite = iconName;
                    m_BotActivityBtn_4.Label.text = TMLocalization.Get("STR_BUCHANG6430");
                }
                break;
            case HintTypes.BangHuiTanHe:
                {
                    if (!m_BotActivityBtn_4.gameObject.activeSelf)
                    {
                        m_BotActivityBtn_4.gameObject.SetActive(true);
                    }
                    var image = m_BotActivityBtn_4.gameObject.GetComponentInChildren<UISprite>();
                    iconName = "Icon_TanHeMengZhu";
                    image.spriteName = iconName;
                    image.MakePixelPerfect();
                    m_BotActivityBtn_4.normalSprite = iconName;
                    m_BotActivityBtn_4.disabledSprite = iconName;
                    m_BotActivityBtn_4.hoverSprite = iconName;
                    m_BotActivityBtn_4.pressedSprite = iconName;
                    m_BotActivityBtn_4.Label.text = TMLocalization.Get("STR_ZHANMENGDANHE6431");
                }
                break;
            case HintTypes.HaoYouTianJia:
                {
                    if (!m_BotActivityBtn_2.gameObject.activeSelf)
                    {
                        m_BotActivityBtn_2.gameObject.SetActive(true);
                    }
                    var image = m_BotActivityBtn_2.gameObject.GetComponentInChildren<UISprite>();
                    iconName = "Icon_HaoYouTip";
                    image.spriteName = iconName;
                    image.MakePixelPerfect();
                    m_BotActivityBtn_2.normalSprite = iconName;
                    m_BotActivityBtn_2.disabledSprite = iconName;
                    m_BotActivityBtn_2.hoverSprite = iconName;
                    m_BotActivityBtn_2.pressedSprite = iconName;
                    m_BotActivityBtn_2.Label.text = TMLocalization.Get("STR_HAOYOUSHENQING413");
                }
                break;
            case HintTypes.TeamInvite:
                {
                    if (!m_BotActivityBtn_2.gameObject.activeSelf)
                    {
                        m_BotActivityBtn_2.gameObject.SetActive(true);
                    }
                    var image = m_BotActivityBtn_2.gameObject.GetComponentInChildren<UISprite>();
                    iconName = "Icon_ZuDuiTiShi";
                    image.spriteName = iconName;
                    image.MakePixelPerfect();
                    m_BotActivityBtn_2.normalSprite = iconName;
                    m_BotActivityBtn_2.disabledSprite = iconName;
                    m_BotActivityBtn_2.hoverSprite = iconName;
                    m_BotActivityBtn_2.pressedSprite = iconName;
                    m_BotActivityBtn_2.Label.text = TMLocalization.Get("STR_RUDUIYAOQING6432");
                }
                break;
            case HintTypes.TeamRequest:
                {
                    if (!m_BotActivityBtn_2.gameObject.activeSelf)
                    {
                        m_BotActivityBtn_2.gameObject.SetActive(true);
                    }
                    var image = m_BotActivityBtn_2.gameObject.GetComponentInChildren<UISprite>();
                    iconName = "Icon_ZuDuiTiShi";
                    image.spriteName = iconName;
                    image.MakePixelPerfect();
                    m_BotActivityBtn_2.normalSprite = iconName;
                    m_BotActivityBtn_2.disabledSprite = iconName;
                    m_BotActivityBtn_2.hoverSprite = iconName;
                    m_BotActivityBtn_2.pressedSprite = iconName;
                    m_BotActivityBtn_2.Label.text = TMLocalization.Get("STR_ZUDUISHENQING6433");
                }
                break;
            case HintTypes.ZiYuanZhaoHui:
            {
                if (!m_BotActivityBtn_1.gameObject.activeSelf)
                {
                    m_BotActivityBtn_1.gameObject.SetActive(true);
                }
                var image = m_BotActivityBtn_1.gameObject.GetComponentInChildren<UISprite>();
                iconName = "Icon_ZiYuan";
                image.spriteName = iconName;
                image.MakePixelPerfect();
                m_BotActivityBtn_1.normalSprite = iconName;
                m_BotActivityBtn_1.disabledSprite = iconName;
                m_BotActivityBtn_1.hoverSprite = iconName;
                m_BotActivityBtn_1.pressedSprite = iconName;
                m_BotActivityBtn_1.Label.text = TMLocalization.Get("STR_ZIYUANZHAOHUI1477");
                break;
            }
        }
    }

    /// <summary>
    /// One queued notice. Type orders it within its list and picks its slot. Active is set when
    /// AddNewHint creates a list entry, and RemoveHint clears it only for HintDict entries. Showing
    /// is set by a tap and cleared when a slot lets the hint go or a tap is refused. Tag holds
    /// AddNewHint's first extra argument for queues 1 and 2, a ReqChuanGongData for ChuanGong.
    /// </summary>
    public class HintData
    {
        public HintTypes Type;
        public int Count;
        public bool Active;
        public bool Showing;
        public bool Checked;
        public long LastTick;
        public string Text;
        public object Tag;

    }

    /// <summary>
    /// Numeric order is priority order: each list is kept sorted ascending by this value, and a
    /// lower value can take a slot from a higher one. Every named member except MaxQueuedHintMsg is
    /// below 63, so these go to the list path of AddNewHint and RemoveHint, and only values of 63
    /// or more reach HintDict.
    /// </summary>
    public enum HintTypes
    {
        YouHua,
        BuChang,
        ZhuanSheng,
        YaoPinTip,
        YaoPinTipMaigc,
        BagFull,
        EquipInvalid,
        FixEquip,
        AddPoint,
        SkillUsedNumFull,
        ZhuanZhi,
        VipGift,
        OnLineGift, 
        LevelGift,
        BangHuiTanHe,
        BangHuiHongBao,
        ZiYuanZhaoHui,
        MingXiangAwards,
        Email, 
        ChuanGong,
        TeamInvite,
        TeamRequest,
        BangHui,
        HaoYouTianJia,
        Chart,
        ShareYunShi,
        ZhanMengTaskFenXiang,
        QiuHunInfos,
        MaxQueuedHintMsg = 63,  //提示队列最大的数目
    }
    private SystemWizardTypes SystemWizardType;

    public int SkillID;
    //加点界面使用
    public static bool HintAddPoint=false;
    //背包满时，降低至背包清理界面使用。
    public static bool HintBagFull=false;
    //有新的私聊信息时，跳转至聊天界面
    public static bool HintNewPrivateMsg = false;
    //技能升级跳转至技能界面
    public static bool HintSkillUsedNumFull = false;
    //装备失效跳转至商城界面
    public static bool HintEquipInvalid=false;

    public ShowNetImage _HintIconUrl;
    /// <summary>
    /// Queues for slots 1 to 4, each sorted by ascending HintTypes value with at most one entry per
    /// type. List 2 may also hold several ChuanGong entries for different role pairs.
    /// </summary>
    public List<HintData> HintList1 = new List<HintData>();
    public List<HintData> HintList2 = new List<HintData>();
    public List<HintData> HintList3 = new List<HintData>();
    public List<HintData> HintList4 = new List<HintData>();
    /// <summary>
    /// Entries for values at or above MaxQueuedHintMsg, keyed by int value. AddNewHint creates each
    /// one once, and RemoveHint only flags it inactive.
    /// </summary>
    public Dictionary<int, HintData> HintDict = new Dictionary<int, HintData>();
    /// <summary>
    /// The hint each slot currently shows, or null when the slot is empty. ProcessHintQueue sets
    /// these; RemoveHint, RemoveChuanGongHint and SwtHintState null them.
    /// </summary>
    private HintData activeHint2=null;
    private HintData activeHint1=null;
    private HintData activeHint3=null;
    private HintData activeHint4=null;
    /// <summary>
    /// Time of the last queue pass, compared with Global.GetCorrectLocalTime in ProcessHintQueue.
    /// AddNewHint zeroes it after an insert.
    /// </summary>
    private long LastCheckHintQueueTick = 700;
    /// <summary>
    /// Time of the last OnTimer pass. Starting at 700, the first pass happens at 5400 or later.
    /// </summary>
    private long LastCheckHintConditionTick = 700;


    /// <summary>
    /// Routes a type to its list, inserts it in sorted position, then forces a queue pass. A type
    /// with no case, such as FixEquip, ZhuanZhi or BangHuiHongBao, is not queued but still triggers
    /// the pass. Queues 1 and 2 keep param[0] as Tag; queues 3 and 4 ignore param.
    /// </summary>
    public void AddNewHint(HintTypes type, params object[] param)
    {
	    if (type < HintTypes.MaxQueuedHintMsg)
	    {
            switch (type)
            {
                //队列1
                case HintTypes.ZiYuanZhaoHui:
                case HintTypes.MingXiangAwards:
                case HintTypes.Email:
                case HintTypes.QiuHunInfos:
                    #region 队列1

                    {
                        // Insertion scan: count the entries with a smaller type and stop at the
                        // first one that is not smaller. An equal type ends the call with nothing
                        // added. Example: list 1 holds ZiYuanZhaoHui(16) and Email(18). Adding
                        // MingXiangAwards(17) counts 16, stops at 18 and inserts at index 1,
                        // giving 16, 17, 18.
                        int index = 0;
                        for (int i = 0; i < HintList1.Count; i++)
                        {
                            var hint = HintList1[i];
                            if (hint.Type < type)
                            {
                                index++;
                            }
                            else
                            {
                                if (hint.Type == type)
                                {
                                    //不需要重复添加
                                    return;
                                }
                                break;
                            }
                        }
                        HintData data = new HintData();
                        data.Type = type;
                        data.Active = true;
                        // Tag is set only when an extra argument was passed; otherwise it stays
                        // null.
                        if (param.Length > 0)
                        {
                            data.Tag = param[0];
                        }
                        HintList1.Insert(index, data);
                        // The forced ProcessHintQueue at the end stores the current time here
                        // again.
                        LastCheckHintQueueTick = 0;
                        break;
                    }

                    #endregion
                    //队列2
                case HintTypes.ChuanGong:
                case HintTypes.TeamInvite:
                case HintTypes.TeamRequest:
                case HintTypes.HaoYouTianJia:
                case HintTypes.AddPoint:
                case HintTypes.SkillUsedNumFull:
                    #region 队列2
                    // ChuanGong expects a ReqChuanGongData in param[0]. A request whose FromRoleID
                    // and ToRoleID pair is already queued is dropped with no pass.
                    if (type == HintTypes.ChuanGong && param[0] != null)
                    {
                        Server.Data.ReqChuanGongData req = param[0] as Server.Data.ReqChuanGongData;
                        if (req != null && !CheckCanAddChuanGongHint(HintList2, req))
                        {
                            return;
                        }

                    }
                    {
                        int index = 0;
                        for (int i = 0; i < HintList2.Count; i++)
                        {
                            var hint = HintList2[i];
                            if (hint.Type < type)
                            {
                                index++;
                            }
                            else
                            {
                                // ChuanGong skips the duplicate return, so several requests stay
                                // queued side by side. Since the scan stops at the first equal
                                // entry, a new request is inserted before the older ChuanGong
                                // entries. It still ranks after any queued AddPoint(8) or
                                // SkillUsedNumFull(9).
                                if (hint.Type == type && hint.Type != HintTypes.ChuanGong)
                                {
                                    //不需要重复添加
                                    return;
                                }
                                break;
                            }
                        }
                        HintData data = new HintData();
                        data.Type = type;
                        data.Active = true;
                        if (param.Length > 0)
                        {
                            data.Tag = param[0];
                        }
                        HintList2.Insert(index, data);
                        LastCheckHintQueueTick = 0;
                        break;
                    }

                #endregion
                //队列4
                case HintTypes.YaoPinTip:
                case HintTypes.YaoPinTipMaigc:
                case HintTypes.BagFull:
                case HintTypes.EquipInvalid:
                case HintTypes.BangHuiTanHe:
                case HintTypes.BuChang:
                case HintTypes.OnLineGift:
                case HintTypes.LevelGift:
                    #region 队列4
                    {
                        int index = 0;
                        for (int i = 0; i < HintList4.Count; i++)
                        {
                            var hint = HintList4[i];
                            if (hint.Type < type)
                            {
                                index++;
                            }
                            else
                            {
                                if (hint.Type == type)
                                {
                                    //不需要重复添加
                                    return;
                                }
                                break;
                            }
                        }
                        HintData data = new HintData();
                        data.Type = type;
                        data.Active = true;
                        HintList4.Insert(index, data);
                        LastCheckHintQueueTick = 0;
                        break;
                    }
                #endregion                        
                //队列3
                case HintTypes.ShareYunShi:
                case HintTypes.ZhanMengTaskFenXiang:
                    #region 队列3 
                    {
                        int index = 0;
                        for (int i = 0; i < HintList3.Count; i++)
                        {
                            var hint = HintList3[i];
                            if (hint.Type < type)
                            {
                                index++;
                            }
                            else
                            {
                                if (hint.Type == type)
                                {
                                    //不需要重复添加
                                    return;
                                }
                                break;
                            }
                        }
                        HintData data = new HintData();
                        data.Type = type;
                        data.Active = true;
                        HintList3.Insert(index, data);
                        LastCheckHintQueueTick = 0;
                        break;
                    }
                 #endregion
            }
            // Reached after a successful insert or for a type with no case. Duplicates and dropped
            // ChuanGong requests return earlier without a pass.
            ProcessHintQueue(true);
            return;
        }
        else
	    {
            // Values at or above MaxQueuedHintMsg are recorded in HintDict, one entry per value
            // created on first use. This branch runs no queue pass.
            HintData data;
            if (!HintDict.TryGetValue((int) type, out data))
            {
                data = new HintData();
                HintDict.Add((int) type, data);
            }
            switch(type)
            {
                case HintTypes.BangHui:
                    break;
                case HintTypes.TeamInvite:
                    break;
                case HintTypes.TeamRequest:
                    break;
                case HintTypes.Chart:
                    break;            
            }
        }
    }
    /// <summary>
    /// 效验是否能添加传功提示
    /// </summary>
    /// <param name="list"></param>
    /// <param name="req"></param>
    /// <returns></returns>
    private bool CheckCanAddChuanGongHint(List<HintData> list, Server.Data.ReqChuanGongData req)
    {
        // Checks every ChuanGong entry's Tag and returns false when both FromRoleID and ToRoleID
        // match the new request. It returns true otherwise, including for an empty list.
        for (int i = 0; i < list.Count; i++)
        {
            HintData hint = list[i];
            if (hint.Type == HintTypes.ChuanGong)
            {
                ReqChuanGongData oldReq = hint.Tag as ReqChuanGongData;
                if (oldReq.ToRoleID == req.ToRoleID && oldReq.FromRoleID == req.FromRoleID)
                {
                    //有重复传功请求不再添加
                    return false;
                }
            }
        }
        return true;

    }

    /// <summary>
    /// Drops the ZhanMengTaskFenXiang hint in three cases. The first is when the role's
    /// ZhanMengRiChangTimes count has reached the system parameter of the same name. The second is
    /// when the shared task list is null or empty. The third is when the role holds no
    /// ZhanMengRiChang task and every shared entry is null or has timed out. The method never adds
    /// the hint, and int.Parse throws if the parameter is not an integer.
    /// </summary>
    public void CheckZhanMengTaskFenXiang()
    {
        if (Global.GetRoleCommonUseParamsValue((int)CommonUseIntPamamsEnum.ZhanMengRiChangTimes) >= int.Parse(ConfigSystemParam.GetSystemParamByName("ZhanMengRiChangTimes")))//日常和限时任务全部完成的玩家，停止精英战盟任务分享提示。
        {
            // This path edits HintList3 alone and leaves activeHint3 and its button as they are.
            // The RemoveHint call further down empties the slot as well.
            var hint = HintList3.Find((h) => { return h.Type == HintTypes.ZhanMengTaskFenXiang; });//移除精英战盟任务分享提示
            if (hint != null)
                HintList3.Remove(hint);
        }
        else
        {
            if (TaskManager.ZhanMengTaskList == null || TaskManager.ZhanMengTaskList.Count <= 0)//若战盟任务分享列表中没有任务数据,则移除该提示
            {
                var hint = HintList3.Find((h) => { return h.Type == HintTypes.ZhanMengTaskFenXiang; });
                if (hint != null)
                    HintList3.Remove(hint);
            }
            else
            {
                bool haveTask = false;
                // Holding a ZhanMengRiChang task keeps the hint, without checking share times or
                // pruning the list.
                if (TaskManager.GetTaskDataByTaskType((int)TaskTypeEnum.ZhanMengRiChang) != null)
                {
                    haveTask = true;
                }
                else
                {
                    //遍历分享任务列表,删除分享时间超时的任务
                    for (int i = TaskManager.ZhanMengTaskList.Count - 1; i >= 0; i--)
                    {
                        // The loop runs from the last index down, so removing an entry does not
                        // shift the entries still to be visited.
                        if (TaskManager.ZhanMengTaskList[i] != null)
                        {
                            // DateTime ticks are 100 ns, so dividing by TicksPerSecond gives whole
                            // seconds, compared with the parameter times 60. With a parameter of
                            // 10 the limit is 600 s: an entry shared 700 s ago is removed, and one
                            // shared 500 s ago sets haveTask.
                            if ((Global.GetCorrectDateTime().Ticks - TaskManager.ZhanMengTaskList[i].ShareTime.Ticks) / TimeSpan.TicksPerSecond > int.Parse(ConfigSystemParam.GetSystemParamByName("ZhanMengRiChangTimes")) * 60)//分享任务超时的玩家，加入到精英战盟任务列表中的玩家；或分享任务超时的玩家，正在战盟任务列表中的玩家，移除精英战盟任务分享提示
                            {
                                TaskManager.ZhanMengTaskList.Remove(TaskManager.ZhanMengTaskList[i]);
                            }
                            else
                            {
                                haveTask = true;
                            }
                        }
                    }
                }
                //若当前战盟分享列表中，任务都已超时，移除战盟分享提示
                if (!haveTask)
                {
                    RemoveHint(HintTypes.ZhanMengTaskFenXiang, false);
                }
            }
        }
    }

    /// <summary>
    /// Drives FixEquip from EquipManager.GetAnyBrokenEquip. AddNewHint queues nothing for FixEquip,
    /// so a true result only forces a pass, while false runs RemoveHint for the type.
    /// </summary>
    public void CheckEquipBroken()
    {
        var equip = EquipManager.GetAnyBrokenEquip();

        UpdateHintState(HintTypes.FixEquip, equip != null);
    }

    /// <summary>
    /// Recomputes the static HintBagFull and syncs the BagFull hint and the MainBackPack tip to it.
    /// When the bag is full it may also switch on the HunQi tip.
    /// </summary>
    public void CheckBagItemChange()
    {
        HintBagFull = GoodsManager.IsBagFull();
        UpdateHintState(HintTypes.BagFull, HintBagFull);
        {
            //满提示背包清理引导
            if (HintBagFull && PlayerPrefs.GetInt(Global.Data.roleData.RoleID + "GuideBagFull", 0) == 0)
            {
                PlayerPrefs.SetInt(Global.Data.roleData.RoleID + "GuideBagFull", 1);
                PlayerPrefs.Save();
                UserHelpManager.Instance.OnBagFullGuide();
            }
        }
        // The MainBackPack tip mirrors HintBagFull, so it turns off when the bag has room.
        ActivityTipManager.SetActivityTipItemActive((int)SystemWizardTypes.MainBackPack, HintBagFull);
        if (HintBagFull)
        {
            // An already active HunQi tip ends the method here and skips the goods scan.
            var hunqiItem = ActivityTipManager.GetActivityTipItem(ActivityTipTypes.HunQi);
            if (hunqiItem != null && hunqiItem.IsActive)
            {
                return;
            }

            //背包中有白装及以下品质的装备时，激活魂器提示。
            var goodslist = Global.Data.roleData.GoodsDataList;
            if (goodslist != null)
            {
                for (int i = 0; i < goodslist.Count; i++)
                {
                    // Goods whose GoodsID has no GoodVO are skipped. The scan stops at the first
                    // equipment of quality 1 or below.
                    GoodVO good = ConfigVO<GoodVO>.Instance.GetData(goodslist[i].GoodsID);
                    if (good != null && GoodsManager.IsEquip(good) && good.GoodsQuality <= 1)
                    {
                        ActivityTipManager.SetActivityTipItemActive((int)ActivityTipTypes.HunQi, true);
                        return;
                    }
                }
            }
        }
    }

    public void CheckEquipInvalid()
    {
    }

    /// <summary>
    /// The parameter hides the static HintEquipInvalid field, and only the argument is read. True
    /// adds the Email hint and false removes it.
    /// </summary>
    public void CheckEmailInvalid(bool HintEquipInvalid)
    {
        UpdateHintState(HintTypes.Email, HintEquipInvalid);
    }

    /// <summary>
    /// Adds the type when toHint is true and removes it otherwise, then forces a pass. Repeated
    /// true calls rely on AddNewHint's duplicate check to leave a single entry, ChuanGong aside.
    /// </summary>
    void UpdateHintState(HintTypes type, bool toHint)
    {
        
        if (toHint)
        {
            if (activeHint2 == null || (activeHint2.Type!= type) || (activeHint1 == null || (activeHint1.Type != type) ||  (activeHint4 == null || (activeHint4.Type != type) ||  (activeHint3 == null || (activeHint3.Type != type)))))
            {
                AddNewHint(type);
            }
        }
        else
        {
            RemoveHint(type, false);
        }
        ProcessHintQueue(true);
    }

    #region 角色
    /// <summary>
    /// With free points and automatic assignment off, this switches on the Charactor tip and queues
    /// AddPoint. With free points and automatic assignment on, nothing changes. With no free
    /// points, only the Charactor tip is switched off.
    /// </summary>
    public void OnAttributeChanged()
    {
        if (Global.Data.roleData.MapCode == 6090) //创建角色时，禁用该图标。
        {
            return;
        }
        int freePoint = (int)Global.GetCurrentRoleProp((int)RolePropGetType.Total, (int)RolePropType.IntPropType_FreePoint);
        if (freePoint > 0)
        {
            if (Global.Data.roleData.AutoAssignPropertyPoint == 0)
            {
                ActivityTipManager.SetActivityTipItemActive((int)SystemWizardTypes.Charactor, true);
                UpdateHintState(HintTypes.AddPoint, freePoint >= 1);
            }
        }
        else
        {
            ActivityTipManager.SetActivityTipItemActive((int)SystemWizardTypes.Charactor, false);
        }
    }
    #endregion

    #region 技能
    /// <summary>
    /// Stores the skill id. A positive id switches on the Skill tip and queues SkillUsedNumFull;
    /// zero or a negative id removes that hint and refreshes the slots.
    /// </summary>
    public void OnSkillUsedNumFull(int skillID)
    {
        SkillID=skillID;
        if (skillID > 0)
        {
            var item = ActivityTipManager.SetActivityTipItemActive((int)SystemWizardTypes.Skill, true);
            UpdateHintState(HintTypes.SkillUsedNumFull, true);
        }
        else
        {
            RemoveHint(HintTypes.SkillUsedNumFull, false);
            ProcessHintQueue(true);
        }
    }

    #endregion
    #region 删除提示
    //删除对应类型的提示框
    public void RemoveHint(HintTypes type, bool removeAll = false)
    {
        // For list types, removeAll deletes every entry of the type from all four lists; otherwise
        // it deletes the first match in each list. For values at or above MaxQueuedHintMsg, the
        // HintDict entry is only flagged inactive. Either way, the slots below whose active hint
        // has this type are emptied. No pass runs here, so a freed slot stays empty until the next
        // ProcessHintQueue.
        if (type < HintTypes.MaxQueuedHintMsg)
        {
            HintData hint;
            if (removeAll)
            {
                HintList1.RemoveAll((h) => { return h.Type == type; });
                HintList2.RemoveAll((h) => { return h.Type == type; });
                HintList3.RemoveAll((h) => { return h.Type == type; });
                HintList4.RemoveAll((h) => { return h.Type == type; });
            }
            else
            {
                hint = HintList1.Find((h) => { return h.Type == type; });
                if (hint != null)
                {
                    HintList1.Remove(hint);
                }

                hint = HintList2.Find((h) => { return h.Type == type; });
                if (hint != null)
                {
                    HintList2.Remove(hint);
                }

                hint = HintList3.Find((h) => { return h.Type == type; });
                if (hint != null)
                {
                    HintList3.Remove(hint);
                }

                hint = HintList4.Find((h) => { return h.Type == type; });
                if (hint != null)
                {
                    HintList4.Remove(hint);
                }
            }
        }
        else
        {
            HintData data;
            if (HintDict.TryGetValue((int)type, out data))
            {
                data.Active = false;
            }
        }

        // Slots are matched by type, not by object. Removing ChuanGong here frees slot 2 even when
        // the entry taken from the list is a different request from the one shown.
        if (activeHint2 != null)
        {
            if (type == activeHint2.Type)
            {
                activeHint2.Showing = false;
                activeHint2 = null;
                m_BotActivityBtn_2.gameObject.SetActive(false);
                m_Background2.DestroyImmediateTexture();
            }
        }
        if (activeHint1 != null)
        {
            if (type == activeHint1.Type)
            {
                activeHint1.Showing = false;
                activeHint1 = null;
                m_BotActivityBtn_1.gameObject.SetActive(false);
                m_Background1.DestroyImmediateTexture();
            }
        }
        if (activeHint3 != null)
        {
            if (type == activeHint3.Type)
            {
                activeHint3.Showing = false;
                activeHint3 = null;
                m_BotActivityBtn_3.gameObject.SetActive(false);
                m_Background3.DestroyImmediateTexture();
            }
        }
        if (activeHint4 != null)
        {
            if (type == activeHint4.Type)
            {
                activeHint4.Showing = false;
                activeHint4 = null;
                m_BotActivityBtn_4.gameObject.SetActive(false);
                m_Background4.DestroyImmediateTexture();
            }
        }
    }
    //删除所有提示框
    public void RemoveAllHint()
    {
        // Empties the four lists but leaves activeHint1-4, their buttons and HintDict as they are.
        // The lists are public fields, which is why each is null-checked.
        if (HintList1 != null)
        {
            HintList1.Clear();
        }
        if (HintList2 != null)
        {
            HintList2.Clear();
        }
        if (HintList3 != null)
        {
            HintList3.Clear();
        }
        if (HintList4 != null)
        {
            HintList4.Clear();
        }
    }
    //删除指定的提示框
    public void RemoveHint(HintData hint, bool allSame = false)
    {
        // Removes by the hint's type. For ChuanGong this takes the first queued request of that
        // type, which may not be this object.
        HintTypes type = hint.Type;
        RemoveHint(type, allSame);
    }

    #endregion
    #region 管理队列
    //每次只显示一条提示。取出优先级相关的队列。
    public HintData PeekHintQueue2()
    {
        // The head is the lowest type value, because each list is kept sorted ascending.
        if (HintList2.Count > 0)
        {
            return HintList2[0];
        }
        return null;
    }
    //队列1里，求婚提示优先显示。
    public HintData PeekHintQueue1()
    {
        // QiuHunInfos(27) sorts after ZiYuanZhaoHui(16), MingXiangAwards(17) and Email(18), so it
        // is searched for by name. For a list of 16, 18 and 27 this returns the 27 entry; without
        // it, the head 16.
        if (HintList1.Count > 0)
        {
            for (int i = 0; i < HintList1.Count; i++ )
            {
                if (HintList1[i].Type == HintTypes.QiuHunInfos)
                {
                    return HintList1[i];
                }   
            }
            return HintList1[0];
        }
        return null;
    }
    public HintData PeekHintQueue3()
    {
        if (HintList3.Count > 0)
        {
            return HintList3[0];
        }
        return null;
    }
    //药品提示
    public HintData PeekHintQueue4()
    {
        if (HintList4.Count > 0)
        {
            return HintList4[0];
        }
        return null;
    }
    #endregion

    #region 处理提示
    /// <summary>
    /// Fills or updates slots 1 to 4 from their queue heads. A call without force runs at most once
    /// per 10000 units of Global.GetCorrectLocalTime. Forced calls always run and restart that
    /// interval. Nothing happens in the excluded scenes or while aUIPanel is null.
    /// </summary>
    public void ProcessHintQueue(bool force = false)
    {
        //竞技场和巅峰对决以上的场景不允许显示提示
        switch (Global.GetMapSceneUIClass(-1))
        {
            case SceneUIClasses.JingJiChang:
            case SceneUIClasses.Challenge:
            case SceneUIClasses.Challenge_KF:
            case SceneUIClasses.PKKing:
                return;
        }

        // Without aUIPanel the pass stops before touching any slot button.
        if (null == aUIPanel)
        {
            return;
        }

        if (!force)
        {
            long ticks = Global.GetCorrectLocalTime();
            // Example: last pass at 50000 and now 55000 gives 5000, below 10000, so it returns. At
            // 60000 the pass runs and stores 60000.
            if (ticks - LastCheckHintQueueTick < 10000)
            {
                return;
            }
            LastCheckHintQueueTick = ticks;
        }
        else
        {
            LastCheckHintQueueTick = Global.GetCorrectLocalTime();
        }

        // Slot 5 is refreshed on every pass that gets this far, forced or not.
        RefreshZhuanZhiHintActive();

        HintData hint2 = PeekHintQueue2();
        HintData hint1 = PeekHintQueue1();
        HintData hint3 = PeekHintQueue3();
        HintData hint4 = PeekHintQueue4();

        // Only slot 4 is hidden when its queue is empty. Slots 1 to 3 keep their last icon until
        // RemoveHint empties them.
        if (hint4 == null)
        {
            m_BotActivityBtn_4.gameObject.SetActive(false);
        }

        // An empty slot takes the head. A filled slot is taken over when the head's type is lower
        // or equal, which also reapplies SetIconUrl for the same type on each pass. Example: slot
        // 4 shows BagFull(5) and YaoPinTip(3) is queued; 3 <= 5, so YaoPinTip takes the slot while
        // BagFull stays in its list.
        if (hint2 != null)
        {
            if (activeHint2 == null)
            {
                activeHint2= hint2;
                if (!aUIPanel.gameObject.activeSelf)
                {
                }
                SetIconUrl(hint2.Type);
            }
            else if (hint2.Type <= activeHint2.Type)
            {
                activeHint2 = hint2;
                SetIconUrl(hint2.Type);
            }
        }
        if (hint1 != null)
        {
            if (activeHint1 == null)
            {
                activeHint1 = hint1;
                if (!aUIPanel.gameObject.activeSelf)
                {
                }
                SetIconUrl(hint1.Type);
            }
            else if (hint1.Type <= activeHint1.Type)
            {
                
                activeHint1 = hint1;
                SetIconUrl(hint1.Type);
            }
        }
        if (hint3 != null)
        {
            if (activeHint3 == null)
            {
                activeHint3 = hint3;
                if (!aUIPanel.gameObject.activeSelf)
                {
                }
                SetIconUrl(hint3.Type);
            }
            else if (hint3.Type <= activeHint3.Type)
            {
                activeHint3 = hint3;
                SetIconUrl(hint3.Type);
            }
        }
        if ( hint4 != null)
        {
            if (activeHint4 == null)
            {
                activeHint4 = hint4;
                if (!aUIPanel.gameObject.activeSelf)
                {

                }
                SetIconUrl(hint4.Type);
            }
            else if (hint4.Type <= activeHint4.Type)
            {

                activeHint4 = hint4;
                SetIconUrl(hint4.Type);
            }
        }

    }

    /// <summary>
    /// Returns while ticks is below the last pass plus 4700 and otherwise only records the new
    /// time. Example: last pass at 700 means 5000 returns early and 5400 is stored.
    /// </summary>
    public void OnTimer(long ticks)
    {
        if (ticks < LastCheckHintConditionTick + 4700)
        {
            return;
        }
        LastCheckHintConditionTick = ticks;

    }
    //点击按钮触法

    void OnActiveHunt1(GameObject go)
    {
        // Runs the action for slot 1's hint. MingXiangAwards, Email, ZiYuanZhaoHui and QiuHunInfos
        // open their windows but are not removed here, so they keep the slot after the tap.
        if (activeHint1 == null)
        {
            return;
        }

        // In the HuanYingSiYuan scene a tap is refused and the notice stays queued. Empty slots
        // are skipped when the bound ones are marked as not showing.
        if (Global.GetMapSceneUIClass(-1) == SceneUIClasses.HuanYingSiYuan)
        {
            Super.HintMainText(TMLocalization.Get("STR_DANGQIANBUNENGJINXING3268"));
            if (activeHint2 != null)
                activeHint2.Showing = false;
            activeHint1.Showing = false;
            if (activeHint3 != null)
                activeHint3.Showing = false;
            if (activeHint4 != null)
                activeHint4.Showing = false;
            return;
        }

        if (activeHint1 != null)
        {
            switch (activeHint1.Type)
            {
                case HintTypes.ZiYuanZhaoHui:
                    FuLiBaseLogic.DefaultEnum = FuLiBaseLogic.E_INDEX_ENUM.ZHUI_HUI; 
                    DalbeNo.UI(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindow_FuLiLogic, true, true, true);
                    break;
                case HintTypes.MingXiangAwards:
                    // The MingXiangAwardBar window is closed first only when its instance exists.
                    if(MingXiangAwardBarUILogic.Instance != null)
                    {
                        //触发提示关闭显示
                        DalbeNo.UI(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_MingXiangAwardBar, false, false);
                    }
                    //跳转到离线收益
                    DalbeNo.UI(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_LiXianShouYi, true, false);
                    break;
                case HintTypes.Email:
                    PlayZone.GetInstance().ShowUI(ChuanQiUI.EmailPart);
                    break;
                case HintTypes.QiuHunInfos:
                    {
                        // QiuHunInfos opens E_UIWindows_GetRequestMarryListUI only on Normal or
                        // ZhanMengLingDi maps. Elsewhere it shows a text and returns before the
                        // queue pass.
                        SceneUIClasses mapType = Global.GetMapSceneUIClass(-1);
                        if (mapType == SceneUIClasses.Normal || mapType == SceneUIClasses.ZhanMengLingDi)
                        {
                            DalbeNo.UI(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_GetRequestMarryListUI, true, false);
                        }
                        else
                        {
                            Super.HintMainText(TMLocalization.Get("STR_GAIDITUWUFAJIN446"));
                            return;
                        }
                    }
                    break;

                case HintTypes.ZhuanSheng:
                    {
                        PlayZone.GetInstance().ShowUI(ChuanQiUI.ZhuanSheng);
                        RemoveHint(activeHint1);
                    }
                    break;
                case HintTypes.ZhuanZhi:
                    {
                        Super.AutoFindRoad(1, 3, 116, 1);
                        RemoveHint(activeHint1);
                    }
                    break;
            }
   
        }
        ProcessHintQueue(true);
    }
    /// <summary>
    /// Action for slot 2's hint, reached from its button directly or through a message box. Every
    /// type except ChuanGong is removed by type after its case. ChuanGong is removed by
    /// RemoveChuanGongHint from the dialog's buttons.
    /// </summary>
    void OnActiveHunt2(GameObject go)
    {
        if (activeHint2 == null)
        {
            return;
        }

        // Same refusal as slot 1: the tapped hint stays queued, and the Showing flags of the
        // filled slots are cleared.
        if (Global.GetMapSceneUIClass(-1) == SceneUIClasses.HuanYingSiYuan)
        {
            Super.HintMainText(TMLocalization.Get("STR_DANGQIANBUNENGJINXING3268"));
            activeHint2.Showing = false;
            if (activeHint1 != null)
                activeHint1.Showing = false;
            if (activeHint3 != null)
                activeHint3.Showing = false;
            if (activeHint4 != null)
                activeHint4.Showing = false;
            return;
        }

        if (activeHint2 != null)
        {
            switch (activeHint2.Type)
            {
                case HintTypes.FixEquip:
                    //打开VIP特权界面
                    {
                        if (Global.Data.roleData.VIPLevel >= 0)
                        {
                            {
                                //点击VIP特权快捷修理按钮后查看VIP版上的日奖励是否领取，若没有领取则默认点击第3个领取/获取奖励按钮
                                GameInstance.Game.SpriteFetchVipDailyAward((int)FuliEnum.FUNCTION_QUICKFIXEQUIP);
                            }
                        }
                        else
                        {
                            Super.AutoFindRoad(1, 3, 111, 1);  //前往重锻大师进行修理
                        }
                    }
                    break;

                case HintTypes.AddPoint:
                    {
                        HintAddPoint = true;
                        PlayZone.GetInstance().ShowUI(ChuanQiUI.Charactor, 1);
                    }
                    break;
                case HintTypes.SkillUsedNumFull:
                    {
                        HintSkillUsedNumFull = true;
                        PlayZone.GetInstance().ShowUI(ChuanQiUI.JingNeng);
                    }
                    break;

                case HintTypes.ChuanGong:
                    {
                        // The hint and the request are held in locals, so the dialog callbacks act
                        // on this request even if activeHint2 changes before the player answers.
                        HintData hint = activeHint2;
                        ReqChuanGongData req = hint.Tag as ReqChuanGongData;
                        if (req != null)
                        {

                            string str = string.Empty;
                            // The text names the other side: the requester when the local role is
                            // the target, otherwise the target.
                            if(req.ToRoleID == Global.Data.RoleID)
                            {
                                str = string.Format(TMLocalization.Get("STR_ZHANMENGCHENGYUANQINGQIU6434"), req.FromRoleName);
                            }
                            else
                            {
                                str = string.Format(TMLocalization.Get("STR_ZHANMENGCHENGYUANQINGQIU6435"), req.ToRoleName);
                            }
                            // The notice stays queued while the dialog is open. Each button removes
                            // this request (not the one the slot shows by then) on its own path.
                            // Accepting sends the request only on normal maps or guild territory;
                            // refusing always sends it with Operation 2.
                            DalbeNo.MessageBox(str, (obj) =>
                            {
                                req.Operation = 1;
                                switch (Global.GetMapSceneUIClass(-1))
                                {
                                    case SceneUIClasses.Normal:
                                    case SceneUIClasses.ZhanMengLingDi:
                                        RemoveChuanGongHint(hint);
                                        // When HaveChuanDaoAward is false, a second confirm box
                                        // comes first, and its confirm sends the same request.
                                        if (FightTeamManagerItem.HaveChuanDaoAward())
                                        {
                                            GameInstance.Game.SpriteReqChuanGong(req);
                                        }
                                        else
                                        {
                                            DalbeNo.MessageBoxCanSelect(TMLocalization.Get("STR_JINRICHUANDAOJIANGLI5921"), (e) =>{
                                                GameInstance.Game.SpriteReqChuanGong(req);
                                            }, null, MsgBoxUILogic.MsgBoxBtnType.IsChuanDaoIgnoreAward);
                                        }
                                        break;
                                    default:
                                        Super.HintMainText(TMLocalization.Get("STR_GAIDITUWUFAJIN5938"));
                                        break;
                                }
                            }
                            , (obj) =>
                            {
                                req.Operation = 2;
                                GameInstance.Game.SpriteReqChuanGong(req);
                                RemoveChuanGongHint(hint);
                            }
                            , TMLocalization.Get("STR_TONGYI803"), TMLocalization.Get("STR_JUJUE802"), false);
                        }
                    }
                    break;

            }
            if (activeHint2.Type != HintTypes.ChuanGong)
            {
                RemoveHint(activeHint2);
            }
   
        }
        ProcessHintQueue(true);
    }
    //删除已应答的传功请求：只删这一条，槽位仍显示它时才清空槽位
    private void RemoveChuanGongHint(HintData hint)
    {
        HintList2.Remove(hint);
        // This is a reference comparison, so a different ChuanGong request that holds the slot is
        // left in place.
        if (activeHint2 == hint)
        {
            activeHint2.Showing = false;
            activeHint2 = null;
            m_BotActivityBtn_2.gameObject.SetActive(false);
            m_Background2.DestroyImmediateTexture();
        }
    }
    /// <summary>
    /// Action for slot 3's hint. The type is copied first because RemoveHint in the first switch
    /// sets activeHint3 to null, and the second switch still needs it. ZhanMengTaskFenXiang opens
    /// its window and keeps the hint; ShareYunShi opens its window and removes the hint.
    /// </summary>
    void OnActiveHunt3(GameObject go)
    {
        if (activeHint3 == null)
        {
            return;
        }
        // Same refusal as slot 1, clearing Showing on every filled slot.
        if (Global.GetMapSceneUIClass(-1) == SceneUIClasses.HuanYingSiYuan)
        {
            Super.HintMainText(TMLocalization.Get("STR_DANGQIANBUNENGJINXING3268"));
            if (activeHint2 != null)
                activeHint2.Showing = false;
            if (activeHint1 != null)
                activeHint1.Showing = false;
            activeHint3.Showing = false;
            if (activeHint4 != null)
                activeHint4.Showing = false;
            return;
        }

        if (activeHint3 != null)
        {
            HintTypes type = activeHint3.Type;
            switch (type)
            {
                case HintTypes.ZhanMengTaskFenXiang:
                    {
                        DalbeNo.UI(E_UIWindows_Type.E_UIWindow_FenXiangZMTask, true, false);
                    }
                    break;
                case HintTypes.ShareYunShi:
                    {
                        DalbeNo.UI(E_UIWindows_Type.E_UIWindow_FenXiangYunShi, true, false);
                        RemoveHint(activeHint3);
                    }
                    break;
            }
            switch (type)
            {
                case HintTypes.BuChang:
                    {
                        RemoveHint(activeHint3);
                        break;
                    }
                case HintTypes.BangHuiTanHe:
                    {
                        GameInstance.Game.SpriteChaXunZhanMengTanHeCmd();
                        RemoveHint(activeHint3);
                        break;
                    }
                
            }
        }
        ProcessHintQueue(true);

    }
    /// <summary>
    /// Action for slot 4's hint. After its case, every type is removed by type.
    /// </summary>
    void OnActiveHunt4(GameObject go)
    {
        if (activeHint4 == null)
        {
            return;
        }
        // In HuanYingSiYuan the YaoPinTip types still go through. Other types are refused, and the
        // Showing flags of slots 1, 2 and 4 are cleared.
        if ((activeHint4 != null) && (Global.GetMapSceneUIClass(-1) == SceneUIClasses.HuanYingSiYuan) && ((activeHint4.Type != HintTypes.YaoPinTip) && (activeHint4.Type != HintTypes.YaoPinTipMaigc)))
        {
            Super.HintMainText(TMLocalization.Get("STR_DANGQIANBUNENGJINXING3268"));
            if (activeHint2 != null)
                activeHint2.Showing = false;
            if (activeHint1 != null)
                activeHint1.Showing = false;
            activeHint4.Showing = false;
            return;
        }

        if (activeHint4 != null)
        {
            // The store instance is looked up before the open call. SetStore therefore runs only
            // when an instance already existed and is open afterwards.
            GameStoreBaseUILogic storeUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindow_BaseStore) as GameStoreBaseUILogic;
            switch (activeHint4.Type)
            {
                case HintTypes.BuChang:
                    break;
                case HintTypes.BangHuiTanHe:
                    GameInstance.Game.SpriteChaXunZhanMengTanHeCmd();
                    break;
                case HintTypes.YaoPinTip:
                    {
                        DalbeNo.UI(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindow_BaseStore, true, false);
                        if (storeUI != null && storeUI.isOpen())
                        {
                            storeUI.SetStore((int)E_ShopType.YiCi);
                        }
                    }
                    break;
                case HintTypes.YaoPinTipMaigc:
                    {
                        DalbeNo.UI(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindow_BaseStore, true, false);
                        if (storeUI != null && storeUI.isOpen())
                        {
                            storeUI.SetStore((int)E_ShopType.YiCi);
                        }
                    }
                    break;
                case HintTypes.BagFull:
                    {
                        DalbeNo.UI(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_NewBackPack, true, true);
                    }
                    break;
                case HintTypes.EquipInvalid:
                    {
                        PlayZone.GetInstance().ShowMallWindow(false, (int)MallViewType.Equip_Part);
                    }
                    break;

            }
            RemoveHint(activeHint4);
        }
        ProcessHintQueue(true);

    }
    /// <summary>
    /// Acts only when all four slots are filled. Then, in HuanYingSiYuan, it shows the refusal text
    /// and clears every Showing flag; outside that scene it does nothing.
    /// </summary>
    public void DPSelectItemHandler(GameObject go)
    {
        if (activeHint2 == null || activeHint3 == null || activeHint1 == null || activeHint4 == null)
        {
            return;
        }

        if (Global.GetMapSceneUIClass(-1) == SceneUIClasses.HuanYingSiYuan)
        {
            Super.HintMainText(TMLocalization.Get("STR_DANGQIANBUNENGJINXING3268"));
            activeHint2.Showing = false;
            activeHint1.Showing = false;
            activeHint3.Showing = false;
            activeHint4.Showing = false;
            return;
        }
    }
    #region icon
    /// <summary>
    /// Slot 2 click handler bound in InitializeComponent. It marks the hint as showing before
    /// dispatching on its type.
    /// </summary>
    void HintIcon2_Clicked(GameObject go)
    {
        if (activeHint2 != null)
        {
            activeHint2.Showing = true;

            ShowMessageBox2(activeHint2);
        }
    }

    /// <summary>
    /// AddPoint asks first and runs OnActiveHunt2 on confirm. SkillUsedNumFull and ChuanGong go
    /// straight to OnActiveHunt2. HaoYouTianJia, TeamRequest and TeamInvite are removed by type and
    /// open their windows with no pass, so slot 2 stays empty until the next ProcessHintQueue.
    /// Other types do nothing.
    /// </summary>
    protected void ShowMessageBox2(HintData hint)
    {
        if (hint.Type == HintTypes.AddPoint)
        {
            string[] strslist ={TMLocalization.Get("STR_LIJIFENPEI6436"), TMLocalization.Get("STR_Common_Cancel")};
            string str = TMLocalization.Get("STR_NINYOUSHUXINGDIANSHU6437");
            DalbeNo.MessageBox(str, OnActiveHunt2, null, string.Empty, string.Empty);
        }

        // SkillUsedNumFull does not return here, but none of the later checks match its type.
        if (hint.Type == HintTypes.SkillUsedNumFull)
        {
            OnActiveHunt2(null);
        }
        if (hint.Type == HintTypes.ChuanGong)
        {
            OnActiveHunt2(null);
            return;
        }
        if (hint.Type == HintTypes.HaoYouTianJia)
        {
            RemoveHint(HintTypes.HaoYouTianJia, false);
            PlayZone.GetInstance().ShowUI(ChuanQiUI.HaoYouRequest);
            return;
        }
        if (hint.Type == HintTypes.TeamRequest)
        {
            RemoveHint(HintTypes.TeamRequest, false);
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_TeamNewApplyList, true, false);
            return;
        }
        if (hint.Type == HintTypes.TeamInvite)
        {
            RemoveHint(HintTypes.TeamInvite, false);
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_TeamNewAsk, true, false);
            return;
        }
    }

    void HintIcon1_Clicked(GameObject go)
    {
        if (activeHint1 != null)
        {
            activeHint1.Showing = true;

            ShowMessageBox1(activeHint1);
        }
    }

    /// <summary>
    /// Only the four queue-1 types reach OnActiveHunt1. For any other type, the tap has only set
    /// Showing.
    /// </summary>
    protected void ShowMessageBox1(HintData hint)
    {
        if (hint.Type == HintTypes.MingXiangAwards || hint.Type == HintTypes.ZiYuanZhaoHui || hint.Type == HintTypes.Email
            || hint.Type == HintTypes.QiuHunInfos)
        {
            OnActiveHunt1(null);
        }
    }

    /// <summary>
    /// Slot 4 click handler. YaoPinTip, YaoPinTipMaigc and BagFull run OnActiveHunt4 at once.
    /// OnLineGift and LevelGift open ChuanQiUI welfare tabs and stay queued; the callbacks
    /// registered in InitializeComponent remove them when invoked with IsActive false. EquipInvalid
    /// asks first and runs OnActiveHunt4 on confirm.
    /// </summary>
    void HintIcon4_Clicked(GameObject go)
    {
        if (activeHint4 != null)
        {

            if (activeHint4.Type == HintTypes.YaoPinTip || activeHint4.Type == HintTypes.YaoPinTipMaigc
                || activeHint4.Type == HintTypes.BagFull)
            {
                OnActiveHunt4(null);
                return;
            }
            else if (activeHint4.Type == HintTypes.OnLineGift)
            {
                PlayZone.GetInstance().ShowUI(ChuanQiUI.FuLi, 0);
                return;
            }
            else if (activeHint4.Type == HintTypes.LevelGift)
            {
                PlayZone.GetInstance().ShowUI(ChuanQiUI.FuLi_DengJiLiBao, 0);
                return;
            }
            else if (activeHint4.Type == HintTypes.BangHuiTanHe)
            {
                // RemoveHint runs before the query and no pass follows, so slot 4 stays empty
                // until the next ProcessHintQueue.
                RemoveHint(HintTypes.BangHuiTanHe, false);
                GameInstance.Game.SpriteChaXunZhanMengTanHeCmd();
                return;
            }else if (activeHint4.Type == HintTypes.EquipInvalid)
            {
                string[] strslist = { TMLocalization.Get("STR_GOUMAIYAOJI6438") };
                string str = ColorCode.EncodingText(TMLocalization.Get("STR_WEIFENPEIDEDIANSHU6439"), "ff9d08");
                 str = string.Format(TMLocalization.Get("STR_YOUZHUANGBEIYINSHUXING6440"), str);
                 DalbeNo.MessageBox(str, OnActiveHunt4, null, string.Empty, string.Empty);
            }
            else
            {
                activeHint4.Showing = true;

                ShowMessageBox4(activeHint4);
            }
        }
    }

    /// <summary>
    /// Slot 5 has no queue, and its button always opens the TouXianPreview window.
    /// </summary>
    void HintIcon5_Clicked(GameObject go)
    {
        DalbeNo.UI(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_TouXianPreview, true, false);
    }

    /// <summary>
    /// Slot 3 click handler. Both slot-3 types go on to OnActiveHunt3.
    /// </summary>
    void HintIcon3_Clicked(GameObject go)
    {
        if (activeHint3 != null)
        {
            activeHint3.Showing = true;
            if (activeHint3.Type == HintTypes.ZhanMengTaskFenXiang ||
                activeHint3.Type == HintTypes.ShareYunShi)
            {
                OnActiveHunt3(null);
            }
        }

    }
    protected void ShowMessageBox4(HintData hint)
    {
    }
    #endregion

    #endregion
    /// <summary>
    /// Binds the five buttons, four backgrounds and red point by name, then sets the click
    /// handlers. Of the lists, only HintList1 is cleared here. For each of the four tip types, a
    /// null registration, the same one Close makes, comes before the real handler. VipGift drives
    /// the BuChang hint, and the other three drive the hint of the same name.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        HintList1.Clear();

        m_BotActivityBtn_2 = GetTMButton(BotActivityBtn_2);
        m_BotActivityBtn_1 = GetTMButton(BotActivityBtn_1);
        m_BotActivityBtn_3 = GetTMButton(BotActivityBtn_3);
        m_BotActivityBtn_4 = GetTMButton(BotActivityBtn_4);
        m_BotActivityBtn_5 = GetTMButton(BotActivityBtn_5);

        m_Background2 = GetNetImage(Background2);
        m_Background1 = GetNetImage(Background1);
        m_Background3 = GetNetImage(Background3);
        m_Background4 = GetNetImage(Background4);

        m_RedPoint5 = GetGameObject(RedPoint5);

        m_BotActivityBtn_2.MouseLeftButtonUp = HintIcon2_Clicked;
        m_BotActivityBtn_1.MouseLeftButtonUp = HintIcon1_Clicked;
        m_BotActivityBtn_4.MouseLeftButtonUp = HintIcon4_Clicked;
        m_BotActivityBtn_3.MouseLeftButtonUp = HintIcon3_Clicked;
        m_BotActivityBtn_5.MouseLeftButtonUp = HintIcon5_Clicked;

        ActivityTipManager.RegActivityTipItem((int)ActivityTipTypes.VipGift, null);
        ActivityTipManager.RegActivityTipItem((int)ActivityTipTypes.LevelGift, null);
        ActivityTipManager.RegActivityTipItem((int)ActivityTipTypes.OnLineGift, null);
        ActivityTipManager.RegActivityTipItem((int)ActivityTipTypes.BangHuiTanHe, null);
        //赠送
        ActivityTipManager.RegActivityTipItem((int)ActivityTipTypes.VipGift, (s, e) => { UpdateHintState(HintTypes.BuChang, e.IsActive); });
        ActivityTipManager.RegActivityTipItem((int)ActivityTipTypes.OnLineGift, (s, e) => { UpdateHintState(HintTypes.OnLineGift, e.IsActive); });
        ActivityTipManager.RegActivityTipItem((int)ActivityTipTypes.LevelGift, (s, e) => { UpdateHintState(HintTypes.LevelGift, e.IsActive); });
        ActivityTipManager.RegActivityTipItem((int)ActivityTipTypes.BangHuiTanHe, (s, e) => { UpdateHintState(HintTypes.BangHuiTanHe, e.IsActive); });     

    }
    /// <summary>
    /// Shows or hides all five buttons together. Hiding also drops the four active slots while
    /// their lists stay intact, so the next ProcessHintQueue takes each queue head again and
    /// reapplies its icon. The dropped hints keep their Showing flags.
    /// </summary>
    public void SwtHintState(bool b)
    {
        m_BotActivityBtn_1.gameObject.SetActive(b);
        m_BotActivityBtn_2.gameObject.SetActive(b);
        m_BotActivityBtn_3.gameObject.SetActive(b);
        m_BotActivityBtn_4.gameObject.SetActive(b);
        m_BotActivityBtn_5.gameObject.SetActive(b);
        if (!b)
        {
            activeHint4 = null;
            activeHint1 = null;
            activeHint3 = null;
            activeHint2 = null;
        }
    }

    /// <summary>
    /// After the prefab has loaded, this may open the VIPTeQuanTryUI window, then sets slot 5's
    /// visibility and red dot.
    /// </summary>
    protected override void OnUILoadFinish(bool bSuccess)
    {
        VIPTryShow();
        RefreshZhuanZhiHintActive();
        RefreshZhuanZhiRedPoint();
    }

    /// <summary>
    /// Slot 5 follows TouXianUILogic.CheckCanHintZhuanZhi, and its label is set only when shown.
    /// ProcessHintQueue calls this on each pass, so slot 5 is reset even after SwtHintState(true)
    /// showed it.
    /// </summary>
    public void RefreshZhuanZhiHintActive()
    {
        bool bActive = TouXianUILogic.CheckCanHintZhuanZhi();
        m_BotActivityBtn_5.gameObject.SetActive(bActive);
        if (bActive)
        {
            UILabel uiLabel = m_BotActivityBtn_5.GetComponentInChildren<UILabel>();
            uiLabel.text = TMLocalization.Get("STR_ZHUANZHI1018");
        }
    }

    public void RefreshZhuanZhiRedPoint()
    {
        // Unity's bool conversion for objects treats a destroyed GameObject as false, so a missing
        // red point is skipped.
        if (m_RedPoint5)
        {
            m_RedPoint5.SetActive(TouXianUILogic.CheckCanZhuanZhi());
        }
    }
}
