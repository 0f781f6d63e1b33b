public partial class UIConst
{
    /// <summary>
    /// Every member shown is const or static and is reached through the type name, so this empty
    /// constructor is not needed to read any of them.
    /// </summary>
    public UIConst()
    {
    }
    #region 路径定义 定义所有UI的路径
    /// <summary>
    /// The full paths below repeat the UI/ prefix literally instead of building on UI_PATH, so
    /// changing UI_PATH moves none of them.
    /// </summary>
    public const string UI_PATH = "UI/";
    /// <summary>
    /// The first entry sits under UI/LoginUI and the next three under UI/Forever; each is a
    /// folder-qualified string, unlike UI_NEW_USERGUILD_CONFIG below.
    /// </summary>
    public const string UI_FOREVER_MSGBOXSYS = "UI/LoginUI/Forever_MsgBoxSYS";
    public const string UI_NEW_USERGUILD_PATH = "UI/Forever/Forever_NewUserGuild";
    public const string UI_FORCE_USERGUILD_PATH = "UI/Forever/Forever_FuBenNewUserGuild";
    public const string UI_FORCE_USERGUILD_JINJIE = "UI/Forever/Forever_NewUserGuildJinJie";


    /// <summary>
    /// A bare name with no folder part; unlike the entries around it, it does not start with UI/.
    /// </summary>
    public const string UI_NEW_USERGUILD_CONFIG = "NewGuildGuiDe";



    /// <summary>
    /// Base message box path; the variants that follow sit in the same folder, except the last,
    /// which is one level deeper under RelaseUI/GUIPrefab.
    /// </summary>
    public const string GUI_COMMON_MESSAGEBOX = "UI/GUI_COMMON/GUI_CommonMessageBox";


    /// <summary>
    /// Constant names do not track file names here: GUI_COMMON_MESSAGEBOXTM loads
    /// GUI_CommonMessageTMNew, and GUI_COMMON_MESSAGEBOXTMNEW loads GUI_CommonMessageTMNewTaiWan.
    /// </summary>
    public const string GUI_COMMON_MESSAGEBOXTM = "UI/GUI_COMMON/GUI_CommonMessageTMNew";
    public const string GUI_COMMON_MESSAGEBOXTMTAIWAN = "UI/GUI_COMMON/GUI_CommonMessageTMTaiWan";
    public const string GUI_COMMON_MESSAGEBOXTMNEW = "UI/GUI_COMMON/RelaseUI/GUIPrefab/GUI_CommonMessageTMNewTaiWan";

    /// <summary>
    /// GUI_COMMON_MSGTIP and GUI_NEW_COMMON_MSGTIP end in the same prefab name, GUI_MsgTip, in
    /// different folders; the NEW one is under RelaseUI/GUIPrefab.
    /// </summary>
    public const string GUI_COMMON_MSGTIP = "UI/GUI_COMMON/GUI_MsgTip";
    public const string GUI_NEW_COMMON_MSGTIP = "UI/GUI_COMMON/RelaseUI/GUIPrefab/GUI_MsgTip";
    public const string GUI_COMMON_BUFFER = "UI/GUI_COMMON/GUI_Buffer";
    public const string GUI_COMMON_GUIDE_QUESE = "UI/GUI_COMMON/GUI_MainUI_New_Guide/GUI_CommonGuide_QueSe";
    public const string GUI_COMMON_ASKTALKBOXUI = "UI/GUI_COMMON/GUI_AskTalkBoxUI";
    public const string GUI_COMMON_LOADING = "UI/GUI_COMMON/Forever_LoadingBack";
    public const string GUI_COMMON_TM_LOADING = "UI/GUI_COMMON/Forever_LoadingTMBack";
    public const string GUI_INTENSIFY = "UI/GUI_Forge/GUI_ForgeIntensify";
    /// <summary>
    /// The four FLY entries load from UI/Forever, while GUI_COMMON_FLY_DAMAGEXP below loads from
    /// UI/GUI_Player_Logic.
    /// </summary>
    public const string GUI_COMMON_FLY_DAMAGE = "UI/Forever/Forever_DamageFlyText";
    public const string GUI_COMMON_FLY_MONEY = "UI/Forever/Forever_MonCount";
    public const string GUI_COMMON_FLY_REWARDS = "UI/Forever/Forever_FlyRewards";
    public const string GUI_COMMON_FLY_EMAIL = "UI/Forever/Forever_FlyEmail";
    public const string GUI_COMMON_GOODSNOTENOUGHALERT = "UI/GUI_FuBenMapLogic/GUI_MaterialsNotEnoughAlert"; //判断你是否购买，创建角色所有的分
    /// <summary>
    /// Differs from the entry above only by the trailing New on the prefab name.
    /// </summary>
    public const string GUI_COMMON_GOODSNOTENOUGHALERT_NEW = "UI/GUI_FuBenMapLogic/GUI_MaterialsNotEnoughAlertNew"; //判断你是否购买，创建角色所有的分
    public const string GUI_COMMON_FLY_DAMAGEXP = "UI/GUI_Player_Logic/Forever_DamageXP";
    /// <summary>
    /// GUI_COMMON_NOTIFYTIP and GUI_COMMON_NOTIFYTIP_NEW share the prefab name Forever_NoticeTip;
    /// only the folder differs.
    /// </summary>
    public const string GUI_COMMON_NOTIFYTIP = "UI/GUI_Add_Logic/Forever_NoticeTip";
    public const string GUI_COMMON_NOTIFYTIP_NEW = "UI/GUI_COMMON/RelaseUI/GUIPrefab/Forever_NoticeTip";
    public const string GUI_COMMON_BTN_TAB = "UI/GUI_COMMON/Forever_BtnTabTwo";    //带按钮的Tab
    public const string GUI_COMMON_BTN_TAB_FOR = "UI/GUI_COMMON/Forever_BtnTab";   //没按钮的Tab
    /// <summary>
    /// GUI_COMMON_TAB_TEXT and GUI_COMMON_TAB_TEXT_FOUR hold the same string, so both load
    /// Forever_BtnTabFour.
    /// </summary>
    public const string GUI_COMMON_TAB_TEXT = "UI/GUI_COMMON/Forever_BtnTabFour";      //文字版的tab
    public const string GUI_COMMON_TAB_TEXT_FOUR = "UI/GUI_COMMON/Forever_BtnTabFour";    //4个可变大小的带文字的tab



    public const string GUI_ANIMATION_TEXT = "UI/GUI_COMMON/GUI_AnimationText";
    public const string GUI_ANIMATION_TEXTTM = "UI/GUI_COMMON/GUI_AnimationTextTM";

    /// <summary>
    /// Same prefab name as GUI_ANIMATION_TEXT, placed under RelaseUI/GUIPrefab instead of directly
    /// in GUI_COMMON.
    /// </summary>
    public const string GUI_ANIMATION_TEXTNEW = "UI/GUI_COMMON/RelaseUI/GUIPrefab/GUI_AnimationText";


    /// <summary>
    /// GUI_FORGE_NEWSTRNGTAB and UI_FORGE_NEWSTRNGTABNEW load Forever_BtnTabForge and
    /// Forever_BtnTabForgeNew from different folders; the second name starts with UI_ rather than
    /// GUI_.
    /// </summary>
    public const string GUI_FORGE_NEWSTRNGTAB = "UI/GUI_Forge/Forever_BtnTabForge";
    public const string UI_FORGE_NEWSTRNGTABNEW = "UI/GUI_COMMON/RelaseUI/GUIPrefab/Forever_BtnTabForgeNew";

    /// <summary>
    /// Only the first of these host entries is a folder path; the four that follow are bare names
    /// like UI_NEW_USERGUILD_CONFIG.
    /// </summary>
    public const string GUI_COMMON_SELECT_HOST = "UI/GUI_SelectHost/GUI_SelectHost_UILogic";
    public const string GUI_COMMON_NEW_SELECT_HOST = "Forever_SelectLoginWindow";
    public const string GUI_COMMON_NEW_PARTIAL_HOST = "ComCenterLoginMessageBox";
    public const string GUI_COMMON_NEW_SERVER_LIST = "Forever_SelectQuFuWindow";
    public const string GUI_COMMON_NEW_PARTIAL_HOST2 = "Forever_ComLoginMessageBox";

    public const string GUI_STORY_RECORD_UI = "UI/GUI_COMMON/Forever_StoryRecordUI"; //剧情弹框

    
    #endregion 

    #region 固定值

    /// <summary>
    /// Plain const values are copied into every use at compile time, so changing one needs a
    /// rebuild of each assembly that reads it.
    /// </summary>
    public const int GUI_ATTR_MAXLEVEL = 120; //属性面板所研究的最大transform 
    public const int GUI_PARTIAL_HEIGHT = 700;    //局部面板的高度
    /// <summary>
    /// Stored as a float: 10000000 is below 2 to the 24th in magnitude, so the float holds
    /// -10000000 exactly.
    /// </summary>
    public const float GUI_PARTIAL_SPRITE_MOVE_END_VALUE = -10000000;    //人物移动的终止值
    #endregion

    #region 界面预设路径 (read by the screens)
    /// <summary>
    /// Every path in this region has the form UI/GUI_Name/GUI_Name, with folder and prefab sharing
    /// one name; a new entry built the same way keeps that pattern.
    /// </summary>
    public const string GameStore_PATH = "UI/GUI_GameStore/GUI_GameStore";
    public const string KUAFUSTORE_PATH = "UI/GUI_KUAFUSTORE/GUI_KUAFUSTORE";
    public const string UI_ACTIVITYBASEUI_PATH = "UI/GUI_ACTIVITYBASEUI/GUI_ACTIVITYBASEUI";
    public const string UI_ACTIVITY_BINGHUO_PATH = "UI/GUI_ACTIVITYBINGHUO/GUI_ACTIVITYBINGHUO";
    public const string UI_ACTIVITY_BLOODCASTLEUI_PATH = "UI/GUI_ACTIVITYBLOODCASTLEUI/GUI_ACTIVITYBLOODCASTLEUI";
    public const string UI_ACTIVITY_CHISEYAOSAITASKUI_PATH = "UI/GUI_ACTIVITYCHISEYAOSAITASKUI/GUI_ACTIVITYCHISEYAOSAITASKUI";
    public const string UI_ACTIVITY_CaiJiTip_PATH = "UI/GUI_ACTIVITYCaiJiTip/GUI_ACTIVITYCaiJiTip";
    public const string UI_ACTIVITY_EMOGUANGCHANG_PATH = "UI/GUI_ACTIVITYEMOGUANGCHANG/GUI_ACTIVITYEMOGUANGCHANG";
    public const string UI_ACTIVITY_EMOINFO_PATH = "UI/GUI_ACTIVITYEMOINFO/GUI_ACTIVITYEMOINFO";
    public const string UI_ACTIVITY_FIGHTTEAMANSWER_PATH = "UI/GUI_ACTIVITYFIGHTTEAMANSWER/GUI_ACTIVITYFIGHTTEAMANSWER";
    public const string UI_ACTIVITY_FIGHTTEAMFIGHT_PATH = "UI/GUI_ACTIVITYFIGHTTEAMFIGHT/GUI_ACTIVITYFIGHTTEAMFIGHT";
    public const string UI_ACTIVITY_FIGHTTEAMFIRE_PATH = "UI/GUI_ACTIVITYFIGHTTEAMFIRE/GUI_ACTIVITYFIGHTTEAMFIRE";
    /// <summary>
    /// The HELP entry is a separate folder and prefab from UI_ACTIVITY_HUANYINGSIYUAN_PATH on the
    /// next line, not a child of it.
    /// </summary>
    public const string UI_ACTIVITY_HUANYINGSIYUAN_HELP_PATH = "UI/GUI_ACTIVITYHUANYINGSIYUANHELP/GUI_ACTIVITYHUANYINGSIYUANHELP";
    public const string UI_ACTIVITY_HUANYINGSIYUAN_PATH = "UI/GUI_ACTIVITYHUANYINGSIYUAN/GUI_ACTIVITYHUANYINGSIYUAN";
    public const string UI_ACTIVITY_JINGBI_PATH = "UI/GUI_ACTIVITYJINGBI/GUI_ACTIVITYJINGBI";
    public const string UI_ACTIVITY_JINGYANINFO_PATH = "UI/GUI_ACTIVITYJINGYANINFO/GUI_ACTIVITYJINGYANINFO";
    public const string UI_ACTIVITY_KALIMATEMPLE_PATH = "UI/GUI_ACTIVITYKALIMATEMPLE/GUI_ACTIVITYKALIMATEMPLE";
    public const string UI_ACTIVITY_KUNDUNNINXI_PATH = "UI/GUI_ACTIVITYKUNDUNNINXI/GUI_ACTIVITYKUNDUNNINXI";
    public const string UI_ACTIVITY_LOSTCITY_INFO_PATH = "UI/GUI_ACTIVITYLOSTCITYINFO/GUI_ACTIVITYLOSTCITYINFO";
    public const string UI_ACTIVITY_LOSTCITY_PATH = "UI/GUI_ACTIVITYLOSTCITY/GUI_ACTIVITYLOSTCITY";
    public const string UI_ACTIVITY_LOSTTOWER_INFO_PATH = "UI/GUI_ACTIVITYLOSTTOWERINFO/GUI_ACTIVITYLOSTTOWERINFO";
    public const string UI_ACTIVITY_LOSTTOWER_PATH = "UI/GUI_ACTIVITYLOSTTOWER/GUI_ACTIVITYLOSTTOWER";
    public const string UI_ACTIVITY_LOSTTOWER_RESULT_PATH = "UI/GUI_ACTIVITYLOSTTOWERRESULT/GUI_ACTIVITYLOSTTOWERRESULT";
    public const string UI_ACTIVITY_MONENGRANK_PATH = "UI/GUI_ACTIVITYMONENGRANK/GUI_ACTIVITYMONENGRANK";
    public const string UI_ACTIVITY_RELIFE_PATH = "UI/GUI_ACTIVITYRELIFE/GUI_ACTIVITYRELIFE";
    public const string UI_AngelPalace_PATH = "UI/GUI_AngelPalace/GUI_AngelPalace";
    public const string UI_AwardUIPanel_PATH = "UI/GUI_AwardUIPanel/GUI_AwardUIPanel";
    public const string UI_BABIETA_AWARD_PATH = "UI/GUI_BABIETAAWARD/GUI_BABIETAAWARD";
    public const string UI_BABIETA_INFO_PATH = "UI/GUI_BABIETAINFO/GUI_BABIETAINFO";
    public const string UI_BABIETA_RANK_PATH = "UI/GUI_BABIETARANK/GUI_BABIETARANK";
    public const string UI_BABIETA_UI_PATH = "UI/GUI_BABIETAUI/GUI_BABIETAUI";
    public const string UI_BAODIAN_GUIDE_PATH = "UI/GUI_BAODIANGUIDE/GUI_BAODIANGUIDE";
    public const string UI_BAOZANGGIFT_PATH = "UI/GUI_BAOZANGGIFT/GUI_BAOZANGGIFT";
    public const string UI_BAOZANGJIFEN_PATH = "UI/GUI_BAOZANGJIFEN/GUI_BAOZANGJIFEN";
    public const string UI_BASEFUBENUI_PATH = "UI/GUI_BASEFUBENUI/GUI_BASEFUBENUI";
    public const string UI_BINFENGETGIFT_PATH = "UI/GUI_BINFENGETGIFT/GUI_BINFENGETGIFT";
    public const string UI_BINFENHUIKUI_PATH = "UI/GUI_BINFENHUIKUI/GUI_BINFENHUIKUI";
    public const string UI_BOOMUI_PATH = "UI/GUI_BOOMUI/GUI_BOOMUI";
    public const string UI_BOSSJITANUI_PATH = "UI/GUI_BOSSJITANUI/GUI_BOSSJITANUI";
    public const string UI_BOXAWARDUI_PATH = "UI/GUI_BOXAWARDUI/GUI_BOXAWARDUI";
    public const string UI_CANGKUNEW_PATH = "UI/GUI_CANGKUNEW/GUI_CANGKUNEW";
    public const string UI_CHANGENAME_PATH = "UI/GUI_CHANGENAME/GUI_CHANGENAME";
    public const string UI_CHATUI_PATH = "UI/GUI_CHATUI/GUI_CHATUI";
    public const string UI_CHISEYAOSAIACTIVITY_PATH = "UI/GUI_CHISEYAOSAIACTIVITY/GUI_CHISEYAOSAIACTIVITY";
    public const string UI_CITYHOLY_PATH = "UI/GUI_CITYHOLY/GUI_CITYHOLY";
    public const string UI_CastleWarEatUI_PATH = "UI/GUI_CastleWarEatUI/GUI_CastleWarEatUI";
    public const string UI_CastleWarMainUI_PATH = "UI/GUI_CastleWarMainUI/GUI_CastleWarMainUI";
    public const string UI_ChaKanOtherRoleInfo_PATH = "UI/GUI_ChaKanOtherRoleInfo/GUI_ChaKanOtherRoleInfo";
    public const string UI_ChuanGongiTip_PATH = "UI/GUI_ChuanGongiTip/GUI_ChuanGongiTip";
    public const string UI_DEBUFF_PATH = "UI/GUI_DEBUFF/GUI_DEBUFF";
    public const string UI_DRAGONBAOCANGKU_PATH = "UI/GUI_DRAGONBAOCANGKU/GUI_DRAGONBAOCANGKU";
    public const string UI_DRAGONBAONEW_PATH = "UI/GUI_DRAGONBAONEW/GUI_DRAGONBAONEW";
    /// <summary>
    /// Constant names in this region vary in suffix, such as _PATH, _Path, Path or none, so
    /// searching by value finds a screen more reliably than searching by suffix.
    /// </summary>
    public const string UI_EffectTips_Path = "UI/GUI_EffectTips/GUI_EffectTips";
    public const string UI_F1_TESTCODE_UIPath = "UI/GUI_F1TESTCODE/GUI_F1TESTCODE";
    public const string UI_FLOWER_PATH = "UI/GUI_FLOWER/GUI_FLOWER";
    public const string UI_FUBEN_BINGHUOZHANGE = "UI/GUI_FUBENBINGHUOZHANGE/GUI_FUBENBINGHUOZHANGE";
    public const string UI_FUBEN_BINGHUOZHANGEINFO = "UI/GUI_FUBENBINGHUOZHANGEINFO/GUI_FUBENBINGHUOZHANGEINFO";
    /// <summary>
    /// All FULI entries here except UI_FULI_PATH leave off the _PATH suffix.
    /// </summary>
    public const string UI_FULI_ItemJiHuoMa = "UI/GUI_FULIItemJiHuoMa/GUI_FULIItemJiHuoMa";
    public const string UI_FULI_ItemLevel = "UI/GUI_FULIItemLevel/GUI_FULIItemLevel";
    public const string UI_FULI_ItemZiYuan = "UI/GUI_FULIItemZiYuan/GUI_FULIItemZiYuan";
    public const string UI_FULI_MeiRi = "UI/GUI_FULIMeiRi/GUI_FULIMeiRi";
    public const string UI_FULI_PATH = "UI/GUI_FULI/GUI_FULI";
    /// <summary>
    /// Loaded by FuLiPartYueKaLogic.Open through LoadUIByPath once the FuLiLogic parent window is
    /// confirmed open.
    /// </summary>
    public const string UI_FULI_YUEKA = "UI/GUI_FULIYUEKA/GUI_FULIYUEKA";
    public const string UI_FightChangeYunShi_PATH = "UI/GUI_FightChangeYunShi/GUI_FightChangeYunShi";
    public const string UI_FightFireAndAnswer_PATH = "UI/GUI_FightFireAndAnswer/GUI_FightFireAndAnswer";
    public const string UI_FightHuZhu_PATH = "UI/GUI_FightHuZhu/GUI_FightHuZhu";
    public const string UI_FightTeamAnswer_PATH = "UI/GUI_FightTeamAnswer/GUI_FightTeamAnswer";
    public const string UI_FightTeamAuctionRecordUI_PATH = "UI/GUI_FightTeamAuctionRecordUI/GUI_FightTeamAuctionRecordUI";
    public const string UI_FightTeamCreate_PATH = "UI/GUI_FightTeamCreate/GUI_FightTeamCreate";
    public const string UI_FightTeamDonate_PATH = "UI/GUI_FightTeamDonate/GUI_FightTeamDonate";
    public const string UI_FightTeamEvent_PATH = "UI/GUI_FightTeamEvent/GUI_FightTeamEvent";
    public const string UI_FightTeamFamily_PATH = "UI/GUI_FightTeamFamily/GUI_FightTeamFamily";
    /// <summary>
    /// UI_FightTeamHouseNew_PATH and UI_FightTeamHouse_PATH load two separate folders,
    /// GUI_FightTeamHouseNew and GUI_FightTeamHouse.
    /// </summary>
    public const string UI_FightTeamHouseNew_PATH = "UI/GUI_FightTeamHouseNew/GUI_FightTeamHouseNew";
    public const string UI_FightTeamHouse_PATH = "UI/GUI_FightTeamHouse/GUI_FightTeamHouse";
    public const string UI_FightTeamMatchUI_PATH = "UI/GUI_FightTeamMatchUI/GUI_FightTeamMatchUI";
    public const string UI_FightTeamPKInfo_PATH = "UI/GUI_FightTeamPKInfo/GUI_FightTeamPKInfo";
    public const string UI_FightTeamPKResultUI_PATH = "UI/GUI_FightTeamPKResultUI/GUI_FightTeamPKResultUI";
    public const string UI_FightTeamRealPKInfo_PATH = "UI/GUI_FightTeamRealPKInfo/GUI_FightTeamRealPKInfo";
    public const string UI_FightTeamShop_PATH = "UI/GUI_FightTeamShop/GUI_FightTeamShop";
    public const string UI_FightTeamUnion_PATH = "UI/GUI_FightTeamUnion/GUI_FightTeamUnion";
    public const string UI_Friends_EnemysPath = "UI/GUI_FriendsEnemys/GUI_FriendsEnemys";
    public const string UI_Friends_RecommendPath = "UI/GUI_FriendsRecommend/GUI_FriendsRecommend";
    public const string UI_Friends_RequestListPath = "UI/GUI_FriendsRequestList/GUI_FriendsRequestList";
    public const string UI_Friends_SearchPath = "UI/GUI_FriendsSearch/GUI_FriendsSearch";
    public const string UI_Friends_SearchResultPath = "UI/GUI_FriendsSearchResult/GUI_FriendsSearchResult";
    public const string UI_Friends_ShieldsPath = "UI/GUI_FriendsShields/GUI_FriendsShields";
    /// <summary>
    /// UI_FuBen_WANMOTA_PATH and UI_WANMOTA_PATH load different prefabs, GUI_FuBenWANMOTA and
    /// GUI_WANMOTA.
    /// </summary>
    public const string UI_FuBen_WANMOTA_PATH = "UI/GUI_FuBenWANMOTA/GUI_FuBenWANMOTA";
    public const string UI_GEM_STONE_EffectTips_Path = "UI/GUI_GEMSTONEEffectTips/GUI_GEMSTONEEffectTips";
    public const string UI_GOODICONTIPNEW_PATAH = "UI/GUI_GOODICONTIPNEW/GUI_GOODICONTIPNEW";
    public const string UI_GOODSACHIEVE_PATH = "UI/GUI_GOODSACHIEVE/GUI_GOODSACHIEVE";
    public const string UI_GodHead_Path = "UI/GUI_GodHead/GUI_GodHead";
    public const string UI_GodLike_Path = "UI/GUI_GodLike/GUI_GodLike";
    public const string UI_GuaiWuGongChengActivityUI_PATH = "UI/GUI_GuaiWuGongChengActivityUI/GUI_GuaiWuGongChengActivityUI";
    public const string UI_HINTQUEUE_PATH = "UI/GUI_HINTQUEUE/GUI_HINTQUEUE";
    public const string UI_HUNTERRARITY_PATH = "UI/GUI_HUNTERRARITY/GUI_HUNTERRARITY";
    public const string UI_HeFuHuoDongMainUI_PATH = "UI/GUI_HeFuHuoDongMainUI/GUI_HeFuHuoDongMainUI";
    public const string UI_HeFuHuoDongMengGong_PATH = "UI/GUI_HeFuHuoDongMengGong/GUI_HeFuHuoDongMengGong";
    public const string UI_HunJieBraranoCheng_Path = "UI/GUI_HunJieBraranoCheng/GUI_HunJieBraranoCheng";
    public const string UI_JINGJICHANGAWARD_PATH = "UI/GUI_JINGJICHANGAWARD/GUI_JINGJICHANGAWARD";
    public const string UI_JINGJICHANGINFO_PATH = "UI/GUI_JINGJICHANGINFO/GUI_JINGJICHANGINFO";
    public const string UI_JINGLING_HECHENGSUCCESS_PATH = "UI/GUI_JINGLINGHECHENGSUCCESS/GUI_JINGLINGHECHENGSUCCESS";
    public const string UI_JINGLING_PETZUHE_PATH = "UI/GUI_JINGLINGPETZUHE/GUI_JINGLINGPETZUHE";
    public const string UI_JingLian_Path = "UI/GUI_JingLian/GUI_JingLian";
    public const string UI_KUAFUACTIVITY_PATH = "UI/GUI_KUAFUACTIVITY/GUI_KUAFUACTIVITY";
    public const string UI_KUAFUMAINUI_PATH = "UI/GUI_KUAFUMAINUI/GUI_KUAFUMAINUI";
    public const string UI_KuaFuZhanPaiHangAward_PATH = "UI/GUI_KuaFuZhanPaiHangAward/GUI_KuaFuZhanPaiHangAward";
    public const string UI_KuaFuZhanPaiHangBang_PATH = "UI/GUI_KuaFuZhanPaiHangBang/GUI_KuaFuZhanPaiHangBang";
    public const string UI_KuaFuZhanPaiHangBase_PATH = "UI/GUI_KuaFuZhanPaiHangBase/GUI_KuaFuZhanPaiHangBase";
    public const string UI_KuaFuZhanReport_Path = "UI/GUI_KuaFuZhanReport/GUI_KuaFuZhanReport";
    public const string UI_LIANLUCHUANCHEN_PATH = "UI/GUI_LIANLUCHUANCHEN/GUI_LIANLUCHUANCHEN";
    public const string UI_LOGIN_PATH = "UI/GUI_LOGIN/GUI_LOGIN";
    public const string UI_MAIN_LEFT_BOX_PATH = "UI/GUI_MAINLEFTBOX/GUI_MAINLEFTBOX";
    public const string UI_MARRY_REQUESTMARRY_PATH = "UI/GUI_MARRYREQUESTMARRY/GUI_MARRYREQUESTMARRY";
    public const string UI_MINGXIANG_LINGQU_PATH = "UI/GUI_MINGXIANGLINGQU/GUI_MINGXIANGLINGQU";
    /// <summary>
    /// UI_MOBAING_PATH and UI_MOBAI_PATH differ by one letter in both name and folder.
    /// </summary>
    public const string UI_MOBAING_PATH = "UI/GUI_MOBAING/GUI_MOBAING";
    public const string UI_MOBAI_PATH = "UI/GUI_MOBAI/GUI_MOBAI";
    public const string UI_NEWROLEUI_PATH = "UI/GUI_NEWROLEUI/GUI_NEWROLEUI";
    public const string UI_NEW_FUBEN_BASE_PATH = "UI/GUI_NEWFUBENBASE/GUI_NEWFUBENBASE";
    public const string UI_NUMBER_KEYBOARD_PATH = "UI/GUI_NUMBERKEYBOARD/GUI_NUMBERKEYBOARD";
    public const string UI_PETSKILL_PATH = "UI/GUI_PETSKILL/GUI_PETSKILL";
    public const string UI_QINPENG_PATH = "UI/GUI_QINPENG/GUI_QINPENG";
    public const string UI_RANK_PATH = "UI/GUI_RANK/GUI_RANK";
    public const string UI_REDBAGITEM_PATH = "UI/GUI_REDBAGITEM/GUI_REDBAGITEM";
    public const string UI_REDBAGLIST_PATH = "UI/GUI_REDBAGLIST/GUI_REDBAGLIST";
    public const string UI_REDBAGSEND_PATH = "UI/GUI_REDBAGSEND/GUI_REDBAGSEND";
    public const string UI_ROLEMANAGER_PATH = "UI/GUI_ROLEMANAGER/GUI_ROLEMANAGER";
    public const string UI_ReconnectionUIPath = "UI/GUI_ReconnectionUI/GUI_ReconnectionUI";
    public const string UI_SELECTLANGUAGE_PATH = "UI/GUI_SELECTLANGUAGE/GUI_SELECTLANGUAGE";
    public const string UI_SHAREPANELUI_PATH = "UI/GUI_SHAREPANELUI/GUI_SHAREPANELUI";
    public const string UI_SKILL_PATH = "UI/GUI_SKILL/GUI_SKILL";
    public const string UI_SYSTEMSETTING_PATH = "UI/GUI_SYSTEMSETTING/GUI_SYSTEMSETTING";
    public const string UI_SensitiveOperation_PATH = "UI/GUI_SensitiveOperation/GUI_SensitiveOperation";
    public const string UI_SheJiaoTeQuan_PATH = "UI/GUI_SheJiaoTeQuan/GUI_SheJiaoTeQuan";
    public const string UI_ShenGeJueXingHelpUI_PATH = "UI/GUI_ShenGeJueXingHelpUI/GUI_ShenGeJueXingHelpUI";
    public const string UI_ShenShengMoHe = "UI/GUI_ShenShengMoHe/GUI_ShenShengMoHe";
    public const string UI_ShenYuanZhengBaMain_PATH = "UI/GUI_ShenYuanZhengBaMain/GUI_ShenYuanZhengBaMain";
    public const string UI_ShenYuanZhengBaRequestFight_PATH = "UI/GUI_ShenYuanZhengBaRequestFight/GUI_ShenYuanZhengBaRequestFight";
    public const string UI_ShenYuanZhengBaResultUI_PATH = "UI/GUI_ShenYuanZhengBaResultUI/GUI_ShenYuanZhengBaResultUI";
    public const string UI_ShengTianTa_PATH = "UI/GUI_ShengTianTa/GUI_ShengTianTa";
    public const string UI_TAKEPHOTO_PATH = "UI/GUI_TAKEPHOTO/GUI_TAKEPHOTO";
    public const string UI_TEAM_CREATE_PATH = "UI/GUI_TEAMCREATE/GUI_TEAMCREATE";
    public const string UI_TEAM_INVITE_PATH = "UI/GUI_TEAMINVITE/GUI_TEAMINVITE";
    public const string UI_TEAM_MODIFY_PATH = "UI/GUI_TEAMMODIFY/GUI_TEAMMODIFY";
    public const string UI_TEAM_READY_PATH = "UI/GUI_TEAMREADY/GUI_TEAMREADY";
    public const string UI_TEAM_SHOW_PATH = "UI/GUI_TEAMSHOW/GUI_TEAMSHOW";
    public const string UI_TRADE_RECORD_PATH = "UI/GUI_TRADERECORD/GUI_TRADERECORD";
    /// <summary>
    /// UI_TRADE_RECORD_PATH and UI_TRADE_RECORD_PATHNew load two different folders, GUI_TRADERECORD
    /// and GUI_TRADERECORDNew.
    /// </summary>
    public const string UI_TRADE_RECORD_PATHNew = "UI/GUI_TRADERECORDNew/GUI_TRADERECORDNew";
    public const string UI_TieXueJieSuanUI_PATH = "UI/GUI_TieXueJieSuanUI/GUI_TieXueJieSuanUI";
    public const string UI_UIENTRANCENEW_PATH = "UI/GUI_UIENTRANCENEW/GUI_UIENTRANCENEW";
    public const string UI_UPDATE_PATH = "UI/GUI_UPDATE/GUI_UPDATE";
    public const string UI_VIPTRYGET_PATH = "UI/GUI_VIPTRYGET/GUI_VIPTRYGET";
    public const string UI_WANGZHEXIAGUINFO_PATH = "UI/GUI_WANGZHEXIAGUINFO/GUI_WANGZHEXIAGUINFO";
    public const string UI_WANMOTA_PATH = "UI/GUI_WANMOTA/GUI_WANMOTA";
    public const string UI_WORLDBOSS_PATH = "UI/GUI_WORLDBOSS/GUI_WORLDBOSS";
    public const string UI_WeddingParty_Path = "UI/GUI_WeddingParty/GUI_WeddingParty";
    public const string UI_WuZiCaiJi_Path = "UI/GUI_WuZiCaiJi/GUI_WuZiCaiJi";
    public const string UI_XinChunXiaoFei = "UI/GUI_XinChunXiaoFei/GUI_XinChunXiaoFei";
    public const string UI_YONGZHESHILIANUI_PATH = "UI/GUI_YONGZHESHILIANUI/GUI_YONGZHESHILIANUI";
    public const string UI_ZHANLIUP_PATH = "UI/GUI_ZHANLIUP/GUI_ZHANLIUP";
    public const string UI_ZHUANSHENG_PATH = "UI/GUI_ZHUANSHENG/GUI_ZHUANSHENG";
    /// <summary>
    /// A folder of its own, GUI_ZhiGouBOXAWARDUI, separate from the one UI_BOXAWARDUI_PATH loads.
    /// </summary>
    public const string UI_ZhiGouBOXAWARDUI_PATH = "UI/GUI_ZhiGouBOXAWARDUI/GUI_ZhiGouBOXAWARDUI";
    public const string UI_ZhuShenShengLian_Path = "UI/GUI_ZhuShenShengLian/GUI_ZhuShenShengLian";
    public const string ZhiGouStore_PATH = "UI/GUI_ZhiGouStore/GUI_ZhiGouStore";
    #endregion

    #region 颜色 (NGUI text colour codes and 0xRRGGBB values)
    /// <summary>
    /// A bracketed tag colours the label text after it until NGUI's [-] closing tag. Several
    /// constants share digits: Color_Str_Red, Color_UInt_Red, NewUI_Str_Red, NewUI_UInt_Red and
    /// NewUI_UInt_RoleColor_Enemy all use f94f4f, and Color_Str_Normal equals NewUI_Str_Normal.
    /// </summary>
    public const string Color_Str_Normal = "[8dacc8]";
    public const string Color_Str_Red = "[f94f4f]";
    public const string Color_Str_Yellow = "[ffc259]";
    /// <summary>
    /// The uint values use only the low 24 bits and carry no alpha byte; for example, 0x7ae47a is
    /// 8053882 in decimal.
    /// </summary>
    public const uint Color_UInt_EquipGreen = 0x7ae47a;
    public const uint Color_UInt_Red = 0xf94f4f;
    /// <summary>
    /// NewUI_C holds the bare six digits, while NewUI_Str_C wraps the same digits in brackets, so
    /// only the latter works as an inline tag.
    /// </summary>
    public const string NewUI_C = "fff1d4";
    public const string NewUI_Str_C = "[fff1d4]";
    public const string NewUI_Str_Normal = "[8dacc8]";
    public const string NewUI_Str_Red = "[f94f4f]";
    public const string NewUI_Str_White = "[ffffff]";
    public const uint NewUI_UInt_Red = 0xf94f4f;
    public const uint NewUI_UInt_RoleColor_Enemy = 0xf94f4f;
    public const uint NewUI_UInt_RoleColor_Grey = 0x677880;
    public const uint NewUI_UInt_White = 0xffffff;
    #endregion

    #region 其他
    /// <summary>
    /// Format pattern with one {0} slot: string.Format(PATH_FULI, abc) gives
    /// NetImages/GameRes/MU2ImagesNew/FuLi/abc.png; the .png suffix is fixed, so the argument is a
    /// bare file name.
    /// </summary>
    public const string PATH_FULI = "NetImages/GameRes/MU2ImagesNew/FuLi/{0}.png";
    /// <summary>
    /// Single-character codes D, P and S; as char constants, they compare with == against a char,
    /// not a string.
    /// </summary>
    public const char Probability_Dragon = 'D';
    public const char Probability_ShiPin = 'P';
    public const char Probability_Sprite = 'S';
    public const string SHADER_AWAKEN = "Custom/EquipAwaken";
    public const string SHADER_UNAWAKEN = "Custom/EquipUnAwaken";

    /// <summary>
    /// 转生配置: one table per occupation.
    /// </summary>
    public static string GetZhuanShengXmlFilePath(int occupation)
    {
        // Example: occupation 2 gives Config/ZhuanSheng/ZhuanSheng_2.xml; no range check is made,
        // so -1 gives ZhuanSheng_-1.xml.
        return string.Format("Config/ZhuanSheng/ZhuanSheng_{0}.xml", occupation);
    }
    #endregion
}
