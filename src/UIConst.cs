public partial class UIConst
{
    public UIConst()
    {
    }
    #region 路径定义 定义所有UI的路径
    public const string UI_PATH = "UI/";
    /// <summary>
    /// Loaded during login, so it sits with the login UI rather than the in-game prefabs.
    /// </summary>
    public const string UI_FOREVER_MSGBOXSYS = "UI/LoginUI/Forever_MsgBoxSYS";
    public const string UI_NEW_USERGUILD_PATH = "UI/Forever/Forever_NewUserGuild";
    public const string UI_FORCE_USERGUILD_PATH = "UI/Forever/Forever_FuBenNewUserGuild";
    public const string UI_FORCE_USERGUILD_JINJIE = "UI/Forever/Forever_NewUserGuildJinJie";


    /// <summary>
    /// A config name rather than a path, so it has no "UI/" prefix.
    /// </summary>
    public const string UI_NEW_USERGUILD_CONFIG = "NewGuildGuiDe";



    public const string GUI_COMMON_MESSAGEBOX = "UI/GUI_COMMON/GUI_CommonMessageBox";


    /// <summary>
    /// The TM, TaiWan and RelaseUI variants of a prefab are separate entries; choosing among them
    /// is left to the caller.
    /// </summary>
    public const string GUI_COMMON_MESSAGEBOXTM = "UI/GUI_COMMON/GUI_CommonMessageTMNew";
    public const string GUI_COMMON_MESSAGEBOXTMTAIWAN = "UI/GUI_COMMON/GUI_CommonMessageTMTaiWan";
    public const string GUI_COMMON_MESSAGEBOXTMNEW = "UI/GUI_COMMON/RelaseUI/GUIPrefab/GUI_CommonMessageTMNewTaiWan";

    public const string GUI_COMMON_MSGTIP = "UI/GUI_COMMON/GUI_MsgTip";
    public const string GUI_NEW_COMMON_MSGTIP = "UI/GUI_COMMON/RelaseUI/GUIPrefab/GUI_MsgTip";
    public const string GUI_COMMON_BUFFER = "UI/GUI_COMMON/GUI_Buffer";
    public const string GUI_COMMON_GUIDE_QUESE = "UI/GUI_COMMON/GUI_MainUI_New_Guide/GUI_CommonGuide_QueSe";
    public const string GUI_COMMON_ASKTALKBOXUI = "UI/GUI_COMMON/GUI_AskTalkBoxUI";
    public const string GUI_COMMON_LOADING = "UI/GUI_COMMON/Forever_LoadingBack";
    public const string GUI_COMMON_TM_LOADING = "UI/GUI_COMMON/Forever_LoadingTMBack";
    public const string GUI_INTENSIFY = "UI/GUI_Forge/GUI_ForgeIntensify";
    public const string GUI_COMMON_FLY_DAMAGE = "UI/Forever/Forever_DamageFlyText";
    public const string GUI_COMMON_FLY_MONEY = "UI/Forever/Forever_MonCount";
    public const string GUI_COMMON_FLY_REWARDS = "UI/Forever/Forever_FlyRewards";
    public const string GUI_COMMON_FLY_EMAIL = "UI/Forever/Forever_FlyEmail";
    /// <summary>
    /// The NEW variant points to a different prefab in the same folder; both keep the same purpose
    /// comment.
    /// </summary>
    public const string GUI_COMMON_GOODSNOTENOUGHALERT = "UI/GUI_FuBenMapLogic/GUI_MaterialsNotEnoughAlert"; //判断你是否购买，创建角色所有的分
    public const string GUI_COMMON_GOODSNOTENOUGHALERT_NEW = "UI/GUI_FuBenMapLogic/GUI_MaterialsNotEnoughAlertNew"; //判断你是否购买，创建角色所有的分
    public const string GUI_COMMON_FLY_DAMAGEXP = "UI/GUI_Player_Logic/Forever_DamageXP";
    public const string GUI_COMMON_NOTIFYTIP = "UI/GUI_Add_Logic/Forever_NoticeTip";
    public const string GUI_COMMON_NOTIFYTIP_NEW = "UI/GUI_COMMON/RelaseUI/GUIPrefab/Forever_NoticeTip";
    public const string GUI_COMMON_BTN_TAB = "UI/GUI_COMMON/Forever_BtnTabTwo";    //带按钮的Tab
    public const string GUI_COMMON_BTN_TAB_FOR = "UI/GUI_COMMON/Forever_BtnTab";   //没按钮的Tab
    /// <summary>
    /// Same prefab path as GUI_COMMON_TAB_TEXT_FOUR, so changing one path alone splits two names
    /// that now load the same tab.
    /// </summary>
    public const string GUI_COMMON_TAB_TEXT = "UI/GUI_COMMON/Forever_BtnTabFour";      //文字版的tab
    public const string GUI_COMMON_TAB_TEXT_FOUR = "UI/GUI_COMMON/Forever_BtnTabFour";    //4个可变大小的带文字的tab



    public const string GUI_ANIMATION_TEXT = "UI/GUI_COMMON/GUI_AnimationText";
    public const string GUI_ANIMATION_TEXTTM = "UI/GUI_COMMON/GUI_AnimationTextTM";

    public const string GUI_ANIMATION_TEXTNEW = "UI/GUI_COMMON/RelaseUI/GUIPrefab/GUI_AnimationText";


    public const string GUI_FORGE_NEWSTRNGTAB = "UI/GUI_Forge/Forever_BtnTabForge";
    public const string UI_FORGE_NEWSTRNGTABNEW = "UI/GUI_COMMON/RelaseUI/GUIPrefab/Forever_BtnTabForgeNew";

    public const string GUI_COMMON_SELECT_HOST = "UI/GUI_SelectHost/GUI_SelectHost_UILogic";
    /// <summary>
    /// Window names without a folder path, unlike the other entries here.
    /// </summary>
    public const string GUI_COMMON_NEW_SELECT_HOST = "Forever_SelectLoginWindow";
    public const string GUI_COMMON_NEW_PARTIAL_HOST = "ComCenterLoginMessageBox";
    public const string GUI_COMMON_NEW_SERVER_LIST = "Forever_SelectQuFuWindow";
    public const string GUI_COMMON_NEW_PARTIAL_HOST2 = "Forever_ComLoginMessageBox";

    public const string GUI_STORY_RECORD_UI = "UI/GUI_COMMON/Forever_StoryRecordUI"; //剧情弹框

    
    #endregion 

    #region 固定值

    public const int GUI_ATTR_MAXLEVEL = 120; //属性面板所研究的最大transform 
    public const int GUI_PARTIAL_HEIGHT = 700;    //局部面板的高度
    /// <summary>
    /// A very large negative number used as a movement end value, far outside any normal on-screen
    /// position.
    /// </summary>
    public const float GUI_PARTIAL_SPRITE_MOVE_END_VALUE = -10000000;    //人物移动的终止值
    #endregion
}
