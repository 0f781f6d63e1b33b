/*
 * Keeps one registry of the game's UI windows: a dictionary from integer window type to a TMUIBase
 * instance, plus a title dictionary, both filled in a single pass by Init. OpenUI and the many
 * Close helpers first resolve tab aliases and then open, close or re-open the registered instance.
 * PushUI and RemoveUI keep m_StackOpenedUI, the ordered list of opened window types, together with
 * a static table of the highest WindowDepth per window level, which new windows and Pandora panels
 * stack above. The shared title-bar and left panels are built lazily and set to null once closed,
 * so each use re-checks them. The class also handles the back key, hides main-screen widgets under
 * full-screen windows, and drives the gathering progress UI. Release closes everything and drops
 * the singleton.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using AldaRix.UIEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework;
using AldaRix.GameFramework.Logic;

namespace AldaRix.GameEngine
{
    /// <summary>
    /// Reached through GetInstance. Release drops the static reference, so the next GetInstance
    /// returns a new, empty object that needs Init again before any lookup finds a window.
    /// </summary>
    public class GameUIFrameLogic : TMLogicBase, InterfaceModule
    {
        public const bool RESIDENT_UI_LOGOUT_IS_CREAT = true;

        /// <summary>
        /// The plain shared panel and the top header below are kept apart. OpenPublicUI closes and
        /// nulls the top header, and OpenNewPublicUI closes and nulls this one. Both fields are set
        /// to null whenever they are closed here, so every reader checks them for null first.
        /// </summary>
        public PublicUILogic m_iPublicUILogic;
        /// <summary>
        /// The top header records the window that owns it in curWinType. CloseOtherUI and
        /// OpenNewPublicUI compare that owner before deciding how to close.
        /// </summary>
        public PublicTopUILogic m_iPublicTopUILogic;

        /// <summary>
        /// Built in Init. CloseNormalFullScreenUI closes it and sets it to null, and nothing in
        /// this class builds it again.
        /// </summary>
        public PublicLeftUILogic m_iPublicLeftUILogic;

        /// <summary>
        /// Never constructed in this class. It is only checked, closed and set to null here, so it
        /// keeps a value only while something outside assigns one.
        /// </summary>
        public PublicNewLeftUILogic m_iPublicNewLeftUILogic;

        /// <summary>
        /// Built in Init, and built again by OnLevelLoadedOver when the main city loads after it
        /// was dropped. CloseTopUI checks its model before any stacked window.
        /// </summary>
        public GongNengYuGaoUILogic m_iGongNengYuGaoUILogic;
        public PlayGameGuideUILogic m_iPlayGameGuideLogic;
        public MainUILogic m_MainUILogic;
        public NumberKeyBoardLogic m_KeyBoardLogic;
        public LianZhanUILogic m_LianZhanUILogic;

        public UpdateUILogic m_iUpdateUILogic;//资源更新界面

        public MonsterFaceLogic m_MonsterFaceLogic;//头像头顶
        public BossTipLogic m_BossTipLogic;//Boss 警告
        public CaiJiLogic m_CaiJiLogic;//采集界面
        public SystemErrorTextUILogic m_SystemErrorTextUILogic;//系统错误提示

        public HintQueueUILogic m_HintQueueUILogic;
        public JoystickLogic m_JoystickLogic;
        public TaskBoxMiniUILogic m_TaskBoxMiniUILogic;
        public MainHintLogic m_MainHintLogic;

        public OtherRoleInfoUILogic m_OtherRoleInfoUILogic;

        public ChuanSongMapLogic chuanSongLogic;

        /// <summary>
        /// Integer window types in the order PushUI appended them, so the last entry is the top
        /// window. PushUI does not check for an existing entry, and List.Remove in RemoveUI drops
        /// only the first match. A type pushed twice therefore stays listed once after a single
        /// removal.
        /// </summary>
        public List<int> m_StackOpenedUI = new List<int>();

        /// <summary>
        /// The key is the value GetUIWindowType returns when the window is registered. Registering
        /// another instance with the same key replaces the earlier one, so a lookup always returns
        /// the one added last.
        /// </summary>
        private Dictionary<int, TMUIBase> UIDic = new Dictionary<int, TMUIBase>();
        /// <summary>
        /// Only the two-argument Add and AddAs write here. Having a key, even one mapped to an
        /// empty string, is what IsUISceneUI and HideAllMainCloseUI treat as a scene window.
        /// </summary>
        public Dictionary<int, string> UINameDic = new Dictionary<int, string>();

        private static GameUIFrameLogic m_instance = null;

        /// <summary>
        /// Holds the last closed window type for each window level, as written by OnUIClose.
        /// Release does not clear it.
        /// </summary>
        private Dictionary<E_UIWindow_Level, E_UIWindows_Type> lastCloseWinType = new Dictionary<E_UIWindow_Level, E_UIWindows_Type>();

        /// <summary>
        /// Stays null until RegisterAllResidentUI creates it. While it is null, registerResidentUI
        /// ignores every call and both resident queries report nothing.
        /// </summary>
        private List<int> ListResidentUI = null;
        //当前打开的窗口类型
        private int curOpenWindowType = 0;

        /// <summary>
        /// Written only when OpenUI opens a window. Closing a window and Release leave it
        /// unchanged.
        /// </summary>
        int lastOpenWindowType = 0;

        /// <summary>
        /// Built in Init. When Context.IsHaiwai is set, CloseTopUI closes it and sets it to null,
        /// which uses up one back press.
        /// </summary>
        private MsgBoxUILogic mMsgBoxUILogic;

        public GameUIFrameLogic()
        {

        }

        /// <summary>
        /// Lazily creates the instance without calling Init, so a fresh instance has empty
        /// dictionaries until Init runs.
        /// </summary>
        public static GameUIFrameLogic GetInstance()
        {
            if (m_instance == null)
            {
                m_instance = new GameUIFrameLogic();
            }
            return m_instance;
        }

        /// <summary>
        /// Runs only the base initialisation, without registering any window. UIDic stays empty, so
        /// OpenUI ignores every type and GetUIInstanceByType logs an error and returns null.
        /// </summary>
        public void TestInit()
        {
            base.Init();
        }

        /// <summary>
        /// Order matters here. RegisterAllResidentUI must run before registerResidentUI, or the
        /// resident list is still null and the registration is dropped. The AddAs calls come last
        /// because they copy the title of a target that must already be in UINameDic.
        /// </summary>
        public override void Init()
        {
            // The base initialisation runs before any window object is built.
            base.Init();

            //================================ 常驻UI
            m_iUpdateUILogic = new UpdateUILogic();
            // These panel objects live only in their fields and are not put into UIDic. OpenUI and
            // GetUIInstanceByType cannot reach them by type; they are driven through the fields
            // and the OpenPublicUI and OpenNewPublicUI paths.
            m_iPublicUILogic = new PublicUILogic();
            m_iPublicTopUILogic = new PublicTopUILogic();
            m_iPublicLeftUILogic = new PublicLeftUILogic();
            m_iPlayGameGuideLogic = new PlayGameGuideUILogic();

            m_MainUILogic = new MainUILogic();
            m_KeyBoardLogic = new NumberKeyBoardLogic();
            mMsgBoxUILogic = new MsgBoxUILogic();

            m_iGongNengYuGaoUILogic = new GongNengYuGaoUILogic();

            //连斩特效
            m_LianZhanUILogic = new LianZhanUILogic();

            //头像头顶
            m_MonsterFaceLogic = new MonsterFaceLogic();

            m_SystemErrorTextUILogic = new SystemErrorTextUILogic();
            // Opened straight away, so the error text panel is live before any other window is
            // registered.
            m_SystemErrorTextUILogic.Open();//必须显示

            m_HintQueueUILogic = new HintQueueUILogic();
            m_JoystickLogic = new JoystickLogic();
            // The joystick is both kept in its field and registered in UIDic. Field and dictionary
            // point to the same object, unlike the MainUILogic pair below.
            Add(m_JoystickLogic);
            m_MainHintLogic = new MainHintLogic();
            // Opened at once, like the system error text, instead of waiting for an OpenUI call.
            m_MainHintLogic.Open();

            m_OtherRoleInfoUILogic = new OtherRoleInfoUILogic();

            // A call with string.Empty still writes a UINameDic entry, so IsUISceneUI reports true
            // for this window. The one-argument Add writes no entry.
            Add(new LoginLogic(), string.Empty);
            // Titles are looked up once, here. UINameDic keeps the text of the language that was
            // active during Init.
            Add(new SelectServerLogic(), TMLocalization.Get("STR_XUANFU4920"));
            Add(new GongGaoLogic(), string.Empty);//服务器公告界面
            Add(new PLGongGaoLogic(), TMLocalization.Get("STR_Common_GongGao"));//平台公告界面
            // No title is given, so this window has no UINameDic entry and never counts as a scene
            // window.
            Add(new TaskBoxMiniUILogic());

            Add(new RoleManagerUILogic());
            Add(new SelectRoleUILogic(),string.Empty);
            Add(new CreateRoleUILogic(), string.Empty);
            Add(new ChangeNameUILogic(), string.Empty);
            Add(new DeleteRoleUIPartLogic(), string.Empty);

            // PVP排队UI
            Add(new WaitingQueueUILogic(), TMLocalization.Get("STR_DENGDAIJIEMIAN259"));

            //====地图UI
            Add(new WorldNavigationUILogic(), TMLocalization.Get("STR_DITU4922"));//小地图
            Add(new AreaNavigationUILogic(), TMLocalization.Get("STR_DITU4922"));

            Add(new KuaFuNavigationUILogic(), TMLocalization.Get("STR_DITU4922"));

            Add(new NPCDialogUILogic(), TMLocalization.Get("STR_DUIHUA4923"));
            Add(new RoleUILogic(), TMLocalization.Get("STR_MainUI_JueSe"));   //角色UI
            Add(new GuruTalentUILogic(), TMLocalization.Get("STR_DASHITIANFU252"));
            Add(new FirstGuideUILogic(), string.Empty);
            Add(new VIPTryGetTipsUILogic(), string.Empty);

            Add(new DragonRightLogic(), TMLocalization.Get("STR_JULONG240"));

            // A new MainUILogic instance, separate from m_MainUILogic built above.
            // GetUIInstanceByType returns this one, not the field.
            Add(new MainUILogic(), TMLocalization.Get("STR_ZHUJIEMIAN4924"));
            Add(new TaskUILogic(), TMLocalization.Get("STR_TASKMINI_TASKLABEL"));
            Add(new SkillUILogic(),TMLocalization.Get("STR_MainUI_Skill"));

            // Registered without a title. HideAllMainCloseUI never acts while this window is
            // current.
            Add(new GoodIconTip());//商城道具Icon显示

            Add(new ChiBangUILogic(),TMLocalization.Get("STR_Wings"));//原艺模魔翅膀界面
            Add(new ZhuLingUILogic(), TMLocalization.Get("STR_Wings"));

            Add(new DailyTaskAlertUILogic());
            Add(new SystemGuaJiUILogic());

            Add(new NewQiangHuaLogic(), TMLocalization.Get("STR_LianLu_QiangHua"));
            Add(new ChuanChenLogic(), TMLocalization.Get("STR_LianLu_QiangHua"));
            Add(new LianLuZhuiJiaLogic(), TMLocalization.Get("STR_LianLu_QiangHua"));

             Add(new JingLianLogic(), TMLocalization.Get("STR_JINGLIAN34"));
            
            Add(new BaodianUILogic(), TMLocalization.Get("STR_HUOQUTUJING730"));
            Add(new LiBaoDetailUILogic(), TMLocalization.Get("STR_JULONGLIBAO4925"));

            Add(new QinPengUILogic(), TMLocalization.Get("STR_HAOYOU978"));
            Add(new DaTianShiLogic(), TMLocalization.Get("STR_HeCheng"));

            Add(new RankHolyTowerUIlgic(), TMLocalization.Get("STR_MainUI_Rank"));
            Add(new RankFightUILogic(), TMLocalization.Get("STR_MainUI_Rank"));
            Add(new RankArenaUILogic(), TMLocalization.Get("STR_MainUI_Rank"));

            Add(new RankLevelUILogic(), TMLocalization.Get("STR_MainUI_Rank"));
            Add(new RankWingUILogic(), TMLocalization.Get("STR_MainUI_Rank"));
            Add(new RankShiLianUILogic(),TMLocalization.Get("STR_MainUI_Rank"));
            Add(new RankKillUIlgic(),TMLocalization.Get("STR_MainUI_Rank"));
            Add(new RankKuaFuUILogic(), TMLocalization.Get("STR_MainUI_Rank"));
            Add(new RankShenGeUILogic(), TMLocalization.Get("STR_MainUI_Rank"));
            Add(new GameMailUILogic(), TMLocalization.Get("STR_Mail"));

            Add(new DeBuffUILogic(), string.Empty);

            Add(new ShenQiUILogic());


            Add(new MeiLanBookUILogic());

            //任务异常提示UI
            Add(new ActivityHintUILogic());

            //称号
            Add(new ChengHaoLogic(),TMLocalization.Get("STR_CHENGHAO1504"));

            //炼金合成
            Add(new HeChengLogic(), TMLocalization.Get("STR_HeCheng"));
            Add(new HeChengGuoShiLogic(), TMLocalization.Get("STR_HeCheng"));
            Add(new UIEntranceLogic(), string.Empty);

            //拍照
            Add(new TakePhotoUILogic(), string.Empty);

            //头像头顶
            Add(new MonsterFaceLogic());

            //活动 4.1
            Add(new ActityBaseUILogic(), TMLocalization.Get("STR_HUODONG21"));

            

            Add(new ActivityVipUILogic(), TMLocalization.Get("STR_HUODONG21"));
            Add(new KuaFuActivityUILogic(), TMLocalization.Get("STR_SHENYUANHUODONG4926"));
            Add(new EMoFightingInfoLogic());
            Add(new EMoAwardLogic());

            Add(new GoodsAchieveHintLogic());

            Add(new ActivityWorldBossUILogic(), TMLocalization.Get("STR_SHIJIE4927"));
            Add(new JingYingBossUILogic());
            Add(new ActivityBossAltarUILogic(), TMLocalization.Get("STR_HUODONG21"));
            Add(new BossJiTanInfoLogic());
            
            
            Add(new DailyTaskFinishUILogic(),string.Empty);
            Add(new AwardGoodsTipsUILogic(), string.Empty);
            Add(new ZhanDouLiUpLogic(), TMLocalization.Get("STR_ZHANDOULITISHENG4928"));

            //*****************背包装备UI全新整合************//
            Add(new BeiBaoLogic(), TMLocalization.Get("STR_MainUI_JueSe"));
                     
            Add(new GFyingImageExUILogic(), string.Empty);

            Add(new NewDragonUILogic(), TMLocalization.Get("STR_JULONGBAOCANG294"));
            Add(new CangKuUILogic(), TMLocalization.Get("STR_MainUI_JueSe"));
            Add(new KuaFuStoreUILogic(), TMLocalization.Get("STR_Backpack_BtnShop"));


            Add(new FashionTuJianUILogic(), TMLocalization.Get("STR_SHIZHUANGTUJIAN260"));


            // The BuyUILogic.isNewJiaoYi flag decides whether the trade windows get titles.
            // Without titles they have no UINameDic entry, so IsUISceneUI is false for them and
            // HideAllMainCloseUI skips them when they are current.
            if (BuyUILogic.isNewJiaoYi)
            {
                Add(new SellUILogic(), TMLocalization.Get("STR_JIAOYIXING1464"));
                Add(new MyAskToBuyUILogic(),TMLocalization.Get("STR_JIAOYIXING1464"));
                Add(new AskToBuyUILogic(),TMLocalization.Get("STR_JIAOYIXING1464"));
                Add(new SellGoodTipsUILogic(), TMLocalization.Get("STR_JIAOYIXING1464"));
                Add(new BuyUILogic(), TMLocalization.Get("STR_JIAOYIXING1464"));
                Add(new TradeRecordUILogic(),TMLocalization.Get("STR_JIAOYIXING1464"));
            }
            else
            {
                Add(new SellUILogic());
                Add(new MyAskToBuyUILogic());
                Add(new AskToBuyUILogic());
                Add(new SellGoodTipsUILogic());
                Add(new BuyUILogic());
                Add(new TradeRecordUILogic());
            }
            // Titled in both branches, so the auction window always counts as a scene window.
            Add(new FightTeamAuctionLogic(),TMLocalization.Get("STR_JIAOYIXING1464"));

            Add(new FuBenBaseUILogic(), TMLocalization.Get("STR_FUBEN444"));
            Add(new DuoRenFuBenUIlogic());
            Add(new ActivityWolfSoulUILogic(), TMLocalization.Get("STR_HUODONG21"));
            Add(new ActivityKaLiMaTempleUILogic(), TMLocalization.Get("STR_HUODONG21"));
            Add(new ShiLianZhiDiLogic(), TMLocalization.Get("STR_HUODONG21"));
            Add(new BloodCastleActivityUILogic(), TMLocalization.Get("STR_HUODONG21"));
            Add(new MoNengYaoSaiLogic(), TMLocalization.Get("STR_HUODONG21"));
            Add(new HunDunActivityUILogic(), TMLocalization.Get("STR_HUODONG21"));
            Add(new HuanJinBuDuiActivityUILogic(), TMLocalization.Get("STR_HUODONG21"));
            Add(new ShuiJingHuanJingLogic(), TMLocalization.Get("STR_HUODONG21"));
            Add(new MoNengYaoSaiRankLogic());
            Add(new MoNengYaoSaiInfoLogic());
            Add(new ZhanLiGuWuLogic());
            Add(new VIPFuBenLogic());
            Add(new XingChenHuanJingLogic());

            Add(new ActivityShiLuoZhiTaUILogic(), TMLocalization.Get("STR_HUODONG21"));
            Add(new ShiLuoZhiTaInfoLogic());
            Add(new YongZheTaskLogic());
            Add(new RiChangJingYanTaskLogic());
            Add(new RiChangJinBiTaskLogic());
            Add(new JingJiChangLogic(), TMLocalization.Get("STR_JINGJICHANG1351"));
            Add(new JingJiChangAwardLogic(), string.Empty);
            Add(new JingJiChangReportLogic(), string.Empty);
            Add(new JingJiChangInfoLogic(), string.Empty);
            
            Add(new XiuXingLogic());
            
            Add(new ActivityBingHuoUILogic(), TMLocalization.Get("STR_HUODONG21"));
            Add(new ActivityDevilSquareUILogic(), TMLocalization.Get("STR_HUODONG21"));
            Add(new CopyJieSuanUILogic(), TMLocalization.Get("STR_FUBEN444"));
            Add(new TieXueJieSuanUILogic(), TMLocalization.Get("STR_TIEXUEJIESUAN4929"));
            Add(new BingHuoZhanGe());
            Add(new ShuiJingHuanJingTaskLogic(), TMLocalization.Get("STR_SHUIJINGHUANJING78"));
            Add(new BingHuoZhanGeInfoLogic());
             Add(new VIPFuBenTaskLogic());
             Add(new JuQingFuBenUILogic());
             Add(new RelifeLogic(), TMLocalization.Get("STR_SIWANGFUHUO4930"));
             Add(new ZhuanShengUILogic(), TMLocalization.Get("STR_ZHUANSHENGSHUXINGZHUAN2660"));
             Add(new TongYongTimeStateLogic());
             Add(new JuQingFuBenTaskLogic());
            //ADD坐骑
            Add(new NewMountUILogic(), TMLocalization.Get("STR_Mount"));
            Add(new NewMountSkinLogic(), TMLocalization.Get("STR_Mount"));
            Add(new NewMountEquipLogic(), TMLocalization.Get("STR_Mount"));

            Add(new JinBiFuBenLogic(), TMLocalization.Get("STR_HUODONG21"));
            Add(new JingYanFuBenLogic(), TMLocalization.Get("STR_HUODONG21"));

            Add(new FightTeamCreateLogic(), TMLocalization.Get("STR_ZHANMENG172"));
            Add(new FightTeamManagerLogic(), TMLocalization.Get("STR_ZHANMENG172"));
            Add(new FightTeamEventLogic());
            Add(new FightTeamFamilyLogic(), TMLocalization.Get("STR_ZHANMENG172"));
            Add(new FightTeamDonateLogic(), TMLocalization.Get("STR_ZHANMENG172"));
            Add(new FightTeamHouseEventLogic(), TMLocalization.Get("STR_ZHANMENG172"));
            Add(new FightTeamSkillUILogic(), TMLocalization.Get("STR_ZHANMENG172"));
            Add(new FightTeamSkillDetailUILogic(), TMLocalization.Get("STR_ZHANMENG172"));
            Add(new FightTeamUnionLogic());
            Add(new FightTeamDailyLogic());
            Add(new FightTeamShopLogic());

            //图鉴
            Add(new TuJianUILogic());
            Add(new MoHunJueXinLogic());

            Add(new ActivityChiSeYaoSaiUILogic(), TMLocalization.Get("STR_HUODONG21"));
            Add(new ChiSeYaoSaiTaskUILogic());

            //***************查看其他玩家*****************//
            Add(new OtherRoleUILogic(),TMLocalization.Get("STR_MainUI_JueSe"));
            Add(new OtherChiBangUILogic());
            Add(new OtherMeiLanBookUILogic());
            Add(new OtherShenQiUILogic());
            Add(new OtherMoHunJueXinLogic());

             Add(new NewChengJiuUILogicYouLi(), TMLocalization.Get("STR_MainUI_ChengJiu"));
             Add(new NewChengJiuUILogicQiangzhe(), TMLocalization.Get("STR_MainUI_ChengJiu"));
             Add(new NewChengJiuUILogicXueYu(), TMLocalization.Get("STR_MainUI_ChengJiu"));
             Add(new NewChengJiuUILogicLianLu(), TMLocalization.Get("STR_MainUI_ChengJiu"));
             Add(new NewChengJiuLogicKuaFu(), TMLocalization.Get("STR_MainUI_ChengJiu"));
             Add(new NewChengJiuUILogicShengMing(), TMLocalization.Get("STR_MainUI_ChengJiu"));
             Add(new FriendsUI_FriendsLogic(), TMLocalization.Get("STR_HAOYOU978"));
             Add(new FriendsUI_EnemyLogic(), TMLocalization.Get("STR_HAOYOU978"));
             Add(new FriendsUI_ShieldLogic(), TMLocalization.Get("STR_HAOYOU978"));
             Add(new FriendsUI_RecallLogic(), TMLocalization.Get("STR_HAOYOU978"));
             Add(new FriendsUI_SearchLogic(), TMLocalization.Get("STR_HAOYOU978"));
             Add(new FriendsUI_SearchResultLogic(), TMLocalization.Get("STR_HAOYOU978"));
             Add(new FriendsUI_RequesetListLogic(), TMLocalization.Get("STR_HAOYOU978"));
             Add(new ChatUILogic(), TMLocalization.Get("STR_LIAOTIAN783"));
             Add(new ZhanYinUILogic());
             Add(new P2PTradeUILogic(), TMLocalization.Get("STR_JIAOYI545"));
             Add(new NvShenUILogic());


             Add(new NewChengJiuTipMgrLogic(), string.Empty);

             Add(new PromoteUIlogic(), TMLocalization.Get("STR_Lift"));
             Add(new ElementHeartLvUpLogic(), TMLocalization.Get("STR_YUANSUZHIXINSHENGJI261"));

             Add(new GeRenBossUILogic());
             Add(new SpendTipsUILogic());
             Add(new MoBaiLuoLanChengZhuLogic(), TMLocalization.Get("STR_LUOLANCHENGZHU218"));
             Add(new MoBaiPKZhiWangLogic(), TMLocalization.Get("STR_ZUIQIANGZHANLI262"));
             Add(new MoBaingLogic());

            //*******转职相关的界面*********//
             Add(new ZhuanZhiUILogic());
             Add(new ZhuanZhi_FuWenUILogic(), TMLocalization.Get("STR_ZHUANZHI1018"));

             Add(new ShengWangUILogic(), TMLocalization.Get("STR_SHENGHUI4931"));
             Add(new SecretStoreUILogic(), TMLocalization.Get("STR_SHENMISHANGREN1453"));
             Add(new NewSecretStoreUILogic(), TMLocalization.Get("STR_XINSHENMISHANGREN253"));
             
             Add(new PetFightUILogic(), TMLocalization.Get("STR_JINGLING154"));  //精灵战斗界面
             Add(new PetZuHeUI(), TMLocalization.Get("STR_JINGLING154"));
             Add(new PetTuJianUI(), TMLocalization.Get("STR_JINGLING154"));
             Add(new PetDetailUILogic(), TMLocalization.Get("STR_JINGLING154"));
             Add(new PetHeChengSuccessUI(), TMLocalization.Get("STR_JINGLING154"));
             Add(new PetRecoverUI(), TMLocalization.Get("STR_JINGLING154"));
             // Separate from m_OtherRoleInfoUILogic built earlier. Type lookups return this
             // registered instance.
             Add(new OtherRoleInfoUILogic());
             Add(new WangGuanUILogic());
             Add(new ReconnectionUI(),TMLocalization.Get("STR_ZHONGXINLIANJIE4932"));
             Add(new TestCodeUILogic());
             Add(new ChapterFinishUILogic(), TMLocalization.Get("STR_ZHANGJIEWANCHENG4933"));
             Add(new LevelPTLogic());

            //王者狭谷
             Add(new WangZheXiaGuInfo());
            Add(new BossTexieUILogic(), string.Empty);

            Add(new BossSayUILogic());

             Add(new GodLikeUILogic(), TMLocalization.Get("STR_ZHANCHANGGUANGBO4934"));
             
             Add(new EquipFuMoLogic());
             Add(new XuanShangTaskUILogic());
             Add(new QiYuFuBenLogic());
             Add(new BaoZangLogic(),TMLocalization.Get("STR_BAOCANG1455"));
             Add(new BaoZangJiFenLogic(),TMLocalization.Get("STR_BAOCANG1455"));
             Add(new ZhongShenCangKuLogic(),TMLocalization.Get("STR_BIANQIANG1446"));
             Add(new GradeUpSuccessLogic());
             Add(new JoiningUILogic());
             Add(new ZuDuiBossInfoUILogic());
             Add(new NewMeiRiHuoYueLogic(), TMLocalization.Get("STR_HUODONG21"));
             Add(new RiChangFuBenTipLogic());
             Add(new QiYuFuBenTaskUILogic());

             Add(new HunQiLogic(), TMLocalization.Get("STR_HUNQI4935"));

             Add(new NewBackpackUILogic(), TMLocalization.Get("STR_BEIBAO849"));
             Add(new SystemSettingUILogic(),TMLocalization.Get("STR_MainUI_Setting"));

             Add(new LoadingMapUILogic(), TMLocalization.Get("STR_JIAZAIDITU263"));

             Add(new ZhiXianTaskUILogic(), TMLocalization.Get("STR_TASKMINI_TASKLABEL"));
             
             Add(new ActivityWarriorTestUILogic(), TMLocalization.Get("STR_HUODONG21"));
             Add(new YongZheShiLianInfoLogic());
             Add(new ResultUILogic());
             Add(new TieXueLuJingUILogic(),TMLocalization.Get("STR_HUODONG21"));
             Add(new TieXueLuJingInfoLogic());
             Add(new DragonBattleUILogic(), TMLocalization.Get("STR_HUODONG21"));
             Add(new DragonBattleInfoLogic());

            Add(new EffectTipsLogic(), string.Empty);
             Add(new HeChengBaoShiLogic(), TMLocalization.Get("STR_HeCheng"));
             Add(new HeChengJingZhuoLogic(), TMLocalization.Get("STR_HeCheng"));
             Add(new HeChengEquipLogic(), TMLocalization.Get("STR_HeCheng"));
            
             Add(new GameStoreBaseUILogic(), TMLocalization.Get("STR_SHANGCHENG678"));
             Add(new ZhiGouStroeUILogic(),TMLocalization.Get("STR_ZHIGOUSHANGCHENG53"));
 
             Add(new BaoShiEquipUILogic(),TMLocalization.Get("STR_LianLu_QiangHua"));

             Add(new EMoGuangChangInfoLogic());

             Add(new TeamTargetListUILogic(), TMLocalization.Get("STR_ZUDUI1011"));
             Add(new TeamInviteListUILogic(),TMLocalization.Get("STR_ZUDUI1011"));
             Add(new TeamApplyListUILogic(),TMLocalization.Get("STR_ZUDUI1011"));
             Add(new TeamAskListUILogic(),TMLocalization.Get("STR_ZUDUI1011"));
             Add(new TeamModifyUILogic(),TMLocalization.Get("STR_ZUDUI1011"));
             Add(new TeamReadyUILogic(),TMLocalization.Get("STR_ZUDUI1011"));
             Add(new TeamShowUILogic(),TMLocalization.Get("STR_ZUDUI1011"));

            //精灵组队界面
             Add(new PetCommonUI(),TMLocalization.Get("STR_JINGLING154"));
             Add(new PetSkillEffectTipsLogic(),TMLocalization.Get("STR_JINGLING154"));
             Add(new PetBuZhenUI(), TMLocalization.Get("STR_JINGLING154"));

            #region 福利模块  Panel相关
             Add(new FuLiPartLogic(), TMLocalization.Get("STR_FULI1456"));
             Add(new FuLiTotalLoginLogic(), TMLocalization.Get("STR_LEIJIDENGLU4938"));
             Add(new FuLiPartEveryDayLogic(), TMLocalization.Get("STR_FULI1456"));
             Add(new FuLiPartOnlineLogic(), TMLocalization.Get("STR_FULI1456"));
             Add(new FuLiPartLevelLogic(), TMLocalization.Get("STR_FULI1456"));
             Add(new FuLiPartZhanLiLogic(), TMLocalization.Get("STR_FULI1456"));
             Add(new FuLiPartHappyDayLogic(), TMLocalization.Get("STR_FULI1456"));
             Add(new FuLiPartTravelLogic(), TMLocalization.Get("STR_FULI1456"));
             Add(new FuLiPartJiHuoMaLogic(), TMLocalization.Get("STR_FULI1456"));
             Add(new FuLiPartZiYuanZhaoHuiLogic(), TMLocalization.Get("STR_FULI1456"));
             Add(new FuLiPartReturnGameLogic(), TMLocalization.Get("STR_FULI1456"));
             Add(new FuLiPartZhiGouLogic(), TMLocalization.Get("STR_FULI1456"));
             Add(new PLReturnGameLogic(), TMLocalization.Get("STR_FULI1456"));   //平台回归UI

               //新的月卡奖励没有等级限制
             Add(new FuLiPartYueKaLogic(), TMLocalization.Get("STR_FULI1456"));    //月卡奖励UI
            #endregion 福利模块 Panel相关

            #region 福利模块 Gift 相关
             Add(new FuLiGiftChongZhiLogic(), TMLocalization.Get("STR_FULI1456"));  //充值有礼
             Add(new FuLiGiftXiaoFeiLogic(), TMLocalization.Get("STR_FULI1456"));  //消费有礼
             Add(new FuLiGiftTeHuiLogic(), TMLocalization.Get("STR_FULI1456"));  //特惠礼包 
             Add(new FuLiGiftTouZiLogic(), TMLocalization.Get("STR_FULI1456"));  //投资礼包
             Add(new FuLiGiftShouChongLogic(), TMLocalization.Get("STR_FULI1456"));
             Add(new FuLiPartCharmUILogic(), TMLocalization.Get("STR_FULI1456"));
             Add(new FuLiPartFlowerUILogic(), TMLocalization.Get("STR_FULI1456"));
             Add(new FuLiPartChargeRankUILogic(), TMLocalization.Get("STR_FULI1456"));
             Add(new GuaiWuGongChengActivityUILogic(), TMLocalization.Get("STR_FULI1456"));
            
             Add(new AdvanceGiftActivityUILogic(), TMLocalization.Get("STR_QIJIHAOLI56"));
            #endregion 福利模块 Gift 相关

           
             Add(new XinFuKuangHuanLogic(), TMLocalization.Get("STR_XINFUKUANGHUAN1462"));
             Add(new AlchemyUILogic(), TMLocalization.Get("STR_LIANJIN1503"));// 炼金  炼炉界面

             Add(new FriendsUI_RecommendLogic(), TMLocalization.Get("STR_HAOYOU978"));

             Add(new TouXianUILogic(), TMLocalization.Get("STR_ZHUANZHI1018"));
             Add(new TouXianPreviewUILogic(), TMLocalization.Get("STR_ZHUANZHI1018"));

              //====上架提示框UI
             Add(new PutonSaleTipsUILogic(),TMLocalization.Get("STR_WUPINSHANGJIA4939"));

             Add(new WuZiCaiJiTaskUILogic(), TMLocalization.Get("STR_WUZICAIJI1592"));
           
            //VIP
             Add(new VipUILogic(), TMLocalization.Get("STR_CHONGZHI463"));
             Add(new ChongZhiUILogic(), TMLocalization.Get("STR_CHONGZHI463"));

             Add(new KuaFuMainUILogic(), TMLocalization.Get("STR_KAIFUHUODONG1460"));
             Add(new KaiFuHuoDongMainUI(), TMLocalization.Get("STR_KAIFUHUODONG1460"));
             Add(new KaiFuHuoDongMeiRi(), TMLocalization.Get("STR_KAIFUHUODONG1460"));
             Add(new KaiFuHuoDongChongJi(), TMLocalization.Get("STR_KAIFUHUODONG1460"));
             Add(new KaiFuHuoDongBOSS(), TMLocalization.Get("STR_KAIFUHUODONG1460"));
             Add(new KaiFuHuoDongJingBao(), TMLocalization.Get("STR_KAIFUHUODONG1460"));
             Add(new KaiFuHuoDongZhanLi(), TMLocalization.Get("STR_KAIFUHUODONG1460"));

             Add(new XinChunActivityLogic(), TMLocalization.Get("STR_QIJIHAOLI56"));

             Add(new XinChunChongZhiWang(), TMLocalization.Get("STR_CHONGZHIZHIWANG2347"));

             Add(new XingChunUILogic(), TMLocalization.Get("STR_LEIJIDENGLU498"));
             Add(new XinChunXFGiftLogic(), TMLocalization.Get("STR_CHONGZHIFANLI241"));

            //1.24  获取模型界面
             Add(new GetModelUILogic(), TMLocalization.Get("STR_DEDAOMOXINGZUOQI4940"));
             Add(new ChuanGongTipUILogic(), TMLocalization.Get("STR_LINGHUNCHUANDAO790"));

             Add(new ZhanMengFenXiangTaskUILogic(), TMLocalization.Get("STR_ZHANMENGRENWUFENXIANG4941"));
             Add(new FightTeamHuZhuLogic(), TMLocalization.Get("STR_ZHANMENG172"));

             Add(new FightTeamJinRiYunShiLogic(), TMLocalization.Get("STR_ZHANMENG172"));

             Add(new FightTeamFireAndAnswer(), TMLocalization.Get("STR_ZHANMENGKAOHUO4942"));
             Add(new FightTeamAnswer(), TMLocalization.Get("STR_ZHANMENGDATI4943"));
             Add(new ActivityFightTeamAnswerUILogic(), TMLocalization.Get("STR_ZHANMENGHUODONGDATI4944"));
             Add(new ActivityFightTeamFireUILogic(), TMLocalization.Get("STR_ZHANMENGHUODONGKAOHUO4945"));

             Add(new SweepResultUILogic(), TMLocalization.Get("STR_WANMOTASAODANG4946"));
             Add(new SweepFubenUILogic(),TMLocalization.Get("STR_FUBENSAODANG4947"));

             Add(new SharePanelUILogic(),TMLocalization.Get("STR_MainUI_Share"));

				Add(new SheJiaoTeQuanUILogic(), TMLocalization.Get("STR_SHEJIAOTEQUAN4948"));

             Add(new MingXiangAwardBarUILogic(),TMLocalization.Get("STR_MINGXIANG4949"));
             Add(new LiXianShouYiUILogic(),TMLocalization.Get("STR_LIXIANSHOUYI264"));
             Add(new SpeakeringObjUILogic(),TMLocalization.Get("STR_YINLIANGXIANSHI4951"));

             Add(new RankShengWangUILogic(), TMLocalization.Get("STR_MainUI_Rank"));
             // A literal title is used here instead of a localisation key, so it does not change
             // with the language.
             Add(new ZuduiFubenDamageBox(), "DamageBox");

             Add(new YunShiFenXiangLogic(),TMLocalization.Get("STR_YUNSHIFENXIANG4583"));

             Add(new GuaJiShengDianLogic(),TMLocalization.Get("STR_GUAJISHENGDIAN4952"));

             Add(new FangChenMiMsgLogic(),TMLocalization.Get("STR_FANGCHENMI4953"));

             Add(new KuaFuZhanPaiHangBaseLogic(),TMLocalization.Get("STR_KUAFUZHANPAIXING4954"));
             Add(new KuaFuZhanReportLogic(), TMLocalization.Get("STR_KUAFUZHANZHANBAO4955"));

             Add(new ActivityLieMoHunterUILogic(),TMLocalization.Get("STR_LIEMOXINGDONG4956"));

             Add(new FightTeamArenaUILogic(), TMLocalization.Get("STR_ZHANMENGJINGJICHANG342"));
             Add(new MatchFightUILogic(), TMLocalization.Get("STR_PIPEI669"));
             Add(new FightTeamArenaInfoLogic(), TMLocalization.Get("STR_ZHANMENGJINGJICHANGZHU4957"));
             Add(new FightTeamArenaResultLogic(),TMLocalization.Get("STR_ZHANMENGJINGJICHANGJIE4958"));

             Add(new FightTeamPKInfoLogic(), TMLocalization.Get("STR_ZHANMENGZHANCHANGZHUJIE4959"));
             Add(new FightTeamPKResultLogic(), TMLocalization.Get("STR_ZHANMENGZHANCHANGJIESUAN4960"));
             Add(new FightTeamRealPKInfoLogic(),TMLocalization.Get("STR_ZHANMENGZHANCHANGSHISHI4961"));
             Add(new FightTeamAuctionRecodLogic(), TMLocalization.Get("STR_ZHANMENGPAIMAI4962"));
             Add(new ShareBoxUILogic(),TMLocalization.Get("STR_DAOJUFUDAI4963"));

             Add(new CastleWarUILogic(), TMLocalization.Get("STR_LUOLANCHENGZHAN183"));
             Add(new CastleWarApplyUILogic(),TMLocalization.Get("STR_LUOLANCHENGZHAN183"));
             Add(new CastleWarEatUILogic(),TMLocalization.Get("STR_LUOLANCHENGZHAN183"));
             Add(new CastleWarInfoUILogic(),TMLocalization.Get("STR_LUOLANCHENGZHAN183"));
             Add(new CastleWarTipUILogic(), TMLocalization.Get("STR_LUOLANCHENGZHAN183"));
             Add(new CityHolyUILogic());

             Add(new FightTeamListUILogic(),TMLocalization.Get("STR_ZHANMENGLIEBIAO777"));

             Add(new ActivityFightTeamFightUILogic(), TMLocalization.Get("STR_ZHANMENGZHANCHANG373"));
             Add(new BoxAwardUILogic(),TMLocalization.Get("STR_LIBAOYULAN468"));
             Add(new ZhiGouBoxAwardUILogic(),TMLocalization.Get("STR_LIBAOYULAN468"));
             Add(new FuBenShiLuoZhiTaUILogic(), TMLocalization.Get("STR_WANMOTA443"));

             Add(new RiChangFuBenBaseUILogic(), TMLocalization.Get("STR_RICHANG4964"));
             Add(new RiChangFuBenUIlogic(), TMLocalization.Get("STR_RICHANG4964"));
             Add(new QieCuoLogic(), TMLocalization.Get("STR_QIECUO868"));
             Add(new AngelPalaceUILogic(), TMLocalization.Get("STR_TIANSHISHILIAN4965"));
             Add(new AngelPalaceRankUILogic(), TMLocalization.Get("STR_TIANSHISHILIANPAIXING4966"));
             Add(new AngelPalaceJieSuanUILogic(), TMLocalization.Get("STR_TIANSHISHILIANJIESUAN4967"));
             Add(new AngelPalaceInfoUILogic(), TMLocalization.Get("STR_TIANSHISHILIANZHANDOU4968"));

             Add(new ActivityLostTowerUILogic(), TMLocalization.Get("STR_SHILUOZHITA4969"));
             Add(new LostTowerInfoUILogic(), TMLocalization.Get("STR_SHILUOZHITAZUOCE265"));
             Add(new LostTowerResultUILogic(), TMLocalization.Get("STR_SHILUOZHITAJIESUAN4971"));

			Add(new BaoZhuLotteryLogic(), TMLocalization.Get("STR_BAOZHUCHOUJIANG4972"));


             Add(new MingWenLogic(), TMLocalization.Get("STR_MINGWEN728"));

             Add(new MaiWangUILogic(), TMLocalization.Get("STR_MAIWANG1144"));
             Add(new MaiWangJoinUILogic(), TMLocalization.Get("STR_MAIWANGBAOMING703"));
             Add(new LeadToScoreUILogic(), TMLocalization.Get("STR_HAOPINGYINDAO4973"));
             Add(new AnchorListUILogic(), TMLocalization.Get("STR_ZHUBOLIEBIAO697"));
             Add(new ActivityLostCityUILogic(), TMLocalization.Get("STR_MISHIZHICHENG4974"));
             Add(new LostCityInfoUILogic(), TMLocalization.Get("STR_MISHIZHICHENGXINXI4975"));

             Add(new YunYingActivityH5UILogic(), TMLocalization.Get("STR_JINGCAIHUODONG1041"));
             Add(new AwardPanelUILogic(), TMLocalization.Get("STR_TONGYONGLINGQUHUODONG266"));

             Add(new HeartOfElementsUILogic(), TMLocalization.Get("STR_JINGLING154"));

             Add(new TipOffUILogic(), TMLocalization.Get("STR_JUBAOWANJIA1176"));
             Add(new FreeFlowUILogic(), TMLocalization.Get("STR_MIANFEILIULIANG4977"));

             Add(new BangGongFuLiUILogic(), TMLocalization.Get("STR_BANGGONGFANFANFAN267"));

             Add(new ShengDaoZhiGuangUILogic(), TMLocalization.Get("STR_SHENGDAOZHIGUANG254"));

             Add(new SensitiveOperationUILogic(), TMLocalization.Get("STR_MINGANCAOZUODUANXIN4978"));
             Add(new RedBagUILogic(), TMLocalization.Get("STR_HONGBAO1139"));
             Add(new RedBagItemUILogic(), TMLocalization.Get("STR_HONGBAO1139"));
             Add(new RedBagSendUILogic(), TMLocalization.Get("STR_HONGBAO1139"));
             Add(new RedBagRecordUILogic(), TMLocalization.Get("STR_HONGBAO1139"));

             Add(new XinChunLeiJiChongZhiLogic(), TMLocalization.Get("STR_LEIJICHONGZHI465"));
             Add(new PushSettingUILogic(), TMLocalization.Get("STR_TUISONG63"));

             Add(new ActivityTeamAltarUILogic(), TMLocalization.Get("STR_XUNWEISHENYUAN268"));

             Add(new FashionClothUILogic(), TMLocalization.Get("STR_WAIGUAN1"));
             Add(new FashionWeaponUILogic(), TMLocalization.Get("STR_WAIGUAN1"));
             Add(new FashionWingUILogic(), TMLocalization.Get("STR_WAIGUAN1"));
             Add(new FashionHunQiUILogic(), TMLocalization.Get("STR_WAIGUAN1"));
             Add(new WaiGuanQiangHuaUILogic(), TMLocalization.Get("STR_WAIGUAN1"));
             Add(new WaiGuanHuiShouUILogic(), TMLocalization.Get("STR_WAIGUAN1"));

            //组队副本界面
             Add(new TeamFuBenBaseUILogic(), TMLocalization.Get("STR_ZUDUIFUBEN271"));

             Add(new ActivityHYSYUILogic(), TMLocalization.Get("STR_HUANYINGSIYUANHUODONG255"));
             Add(new HuanYingSiYuanHelpUI(),TMLocalization.Get("STR_HUANYINGSIYUANHUODONG255"));
             Add(new HuanYingSiYuanInfoLogic());

             Add(new BoomUILogic(), TMLocalization.Get("STR_FANRONGDU256"));
             Add(new GemStoneEffectTipsLogic(), TMLocalization.Get("STR_BAOSHIJIACHENG257"));

             Add(new ThearchyUILogic(), TMLocalization.Get("STR_ZHONGSHENBAOCANG35"));
             Add(new ShenDianUILogic(), TMLocalization.Get("STR_ZHONGSHENBAOCANG35"));

             Add(new ShengTianTaUILogic(), TMLocalization.Get("STR_SHENGTIANTA258"));

             Add(new ShengTianTaInfoUILogic(), TMLocalization.Get("STR_SHENGTIANTAXINXI259"));

             Add(new HolyShieldUILogic(), TMLocalization.Get("STR_HOLYSHIELD_NAME"));

             Add(new ShiPinZhuangPeiUILogic(), TMLocalization.Get("STR_SHIPINZHUANGPEI260"));
             Add(new ShiPinHuiShouUILogic(), TMLocalization.Get("STR_SHIPINHUISHOU261"));
             Add(new ShiPinZuHeUILogic(), TMLocalization.Get("STR_SHIPINZUHE262"));
             Add(new ShiPinTuJianUILogic(), TMLocalization.Get("STR_SHIPINTUJIAN263"));
             
             Add(new ShiPinListUILogic(), TMLocalization.Get("STR_SHIPINBEIBAO264"));
             
            //鲜花
             Add(new FlowerUILogic(), TMLocalization.Get("STR_ZENGSONGXIANHUA46"));
             Add(new RankFlowerSSJRUILogic(), TMLocalization.Get("STR_SHENGSHIJIAREN265"));
             Add(new RankFlowerSSYJUILogic(), TMLocalization.Get("STR_SHENGSHIYINGJIE266"));
             Add(new FlowerEffectUILogic(), TMLocalization.Get("STR_ZENGSONGXIANHUATEXIAO267"));

             Add(new JuBaoUILogic(), TMLocalization.Get("STR_WOYAOJUBAO100"));

             Add(new BinFenActivityLogic(), TMLocalization.Get("STR_BINFENHUODONG57"));
             Add(new BinFenActiveAwardLogic(), TMLocalization.Get("STR_JIHUOJIANGLI268"));
             Add(new BinFenActiveShopLogic(), TMLocalization.Get("STR_JIHUOSHANGCHENG269"));
             Add(new BinFenBossTeQuanLogic(), TMLocalization.Get("STR_TEQUAN270"));
             Add(new BinFenHuiKuiLogic(), TMLocalization.Get("STR_BINFENHUIKUI271"));
             Add(new BinFenGetGiftLogic(),TMLocalization.Get("STR_LINGQUJIANGLI2395"));

             Add(new BaBieTaUILogic(), TMLocalization.Get("STR_BABIETA286"));
             Add(new BaBieTaRankUILogic(), TMLocalization.Get("STR_BABIETAPAIXINGBANG287"));
             Add(new BaBieTaAwardUILogic(), TMLocalization.Get("STR_BABIETAJIANGLI288"));
             Add(new BaBieTaInfoUILogic(), TMLocalization.Get("STR_BABIETAXINXILAN289"));

             Add(new ShenYuanZhengBaMainUILogic(), TMLocalization.Get("STR_SHENYUANZHENGBA290"));
             Add(new ShenYuanZhengBaRequestFightUILogic(), TMLocalization.Get("STR_TIAOZHAN74"));
             Add(new ShenYuanZhengBaAwardUILogic(), TMLocalization.Get("STR_ZHENGBAZHUANSHUJIANGLI291"));
             Add(new ShenYuanZhengBaResultLogic(), TMLocalization.Get("STR_ZHENGBAJIESUAN292"));
             Add(new ShenYuanZhengBaInfoLogic(), TMLocalization.Get("STR_ZHENGBAXINXILAN293"));

             Add(new HeFuHuoDongStoreUILogic(), TMLocalization.Get("STR_HEFUHUODONG235"));
             Add(new HeFuHuoDongDengLuLiBaoUILogic(), TMLocalization.Get("STR_HEFUHUODONG235"));
             Add(new HeFuHuoDongLuoLanZhengBaUILogic(), TMLocalization.Get("STR_HEFUHUODONG235"));
             Add(new HeFuHuoDongMainUILogic(), TMLocalization.Get("STR_HEFUHUODONG235"));
             Add(new HeFuHuoDongMengGongUILogic(), TMLocalization.Get("STR_HEFUHUODONG235"));
             Add(new HeFuHuoDongBossUILogic(), TMLocalization.Get("STR_HEFUHUODONG235"));
             Add(new HeFuRecordUpLoginUILogic(), TMLocalization.Get("STR_HEFUHUODONG235"));
             Add(new HeFuRecordUpChargeUILogic(), TMLocalization.Get("STR_HEFUHUODONG235"));
             Add(new HeFuRecordUpCostUILogic(), TMLocalization.Get("STR_HEFUHUODONG235"));

             // Creates the empty resident list. A second Init does not recreate it while the old
             // list still exists.
             RegisterAllResidentUI();
             // NPC对话: PlayZone 留着它(NpcDialogPart)反复打开, 关了也不换新的
             registerResidentUI(E_UIWindows_Type.E_UIWindows_NPCDialogUI);

             // Registration continues after the resident setup. The resident list stores types
             // only, so the order of these later registrations does not affect it.
             Add(new LingYuUILogic(), TMLocalization.Get("STR_Wings"));
             Add(new ProbabilityUILogic(), TMLocalization.Get("STR_GAILVYULAN38"));
             Add(new FashionFuLingUILogic(), TMLocalization.Get("STR_WAIGUANFULING294"));

             Add(new HeChengEpigraphLogic(), TMLocalization.Get("STR_HeCheng"));
             Add(new ShenShengMoHe(), TMLocalization.Get("STR_SHENSHENGMOHE3"));

//EquipRefine
                Add(new EquipRefineUILogic(), TMLocalization.Get("STR_TILIAN52"));
                Add(new EquipAwakenUILogic(), TMLocalization.Get("STR_ShenGeJueXing_JueXing"));
//NormalMsgBox
                Add(new NormalMsgBoxUILogic(), TMLocalization.Get("STR_NOTICE"));

                Add(new GodHeadUILogic(), TMLocalization.Get("STR_SHENGE236"));
                Add(new ShenGeJueXingUILogic(),TMLocalization.Get("STR_SHENGE236"));
                Add(new ShenGeJueXingHelpUI(), TMLocalization.Get("STR_SHENGE236"));
                Add(new ShenGeJueXingSkillTipUI(),TMLocalization.Get("STR_SHENGE236"));
                Add(new ShenGeJueXingTuPoSuccess(), TMLocalization.Get("STR_SHENGE236"));

                Add(new GodHeadLianLingUILogic(), TMLocalization.Get("STR_JITAN295"));
                Add(new YuanFenUILogic(), TMLocalization.Get("STR_YUANFEN296"));
                Add(new RequestMarryUILogic(), TMLocalization.Get("STR_QIUHUN297"));
                Add(new SearchSingleRoleListUILogic(),TMLocalization.Get("STR_SOUSUOWANJIA298"));
                Add(new GetRequestMarryListUILogic(),TMLocalization.Get("STR_HUOQUQIUHUNLIEBIAO299"));
                Add(new DiveceMarryUILogic(), TMLocalization.Get("STR_LIHUNSHENQING300"));
                Add(new ActivityZhuShenShengLianUILogic(),TMLocalization.Get("STR_ZHUSHENSHENGLIAN301"));
                Add(new ActivityZhuShenShengLianInfoUILogic(),TMLocalization.Get("STR_ZHUSHENSHENGLIAN301"));

                Add(new HunJieBraranoChengUILogic(), TMLocalization.Get("STR_YUANFEN296"));
                Add(new WeddingPartyUILogic(),string.Empty);
                Add(new WeddingPartyListUILogic(), string.Empty);
                Add(new WeddingPartyEnterUILogic(),string.Empty);
                Add(new DailyChargeUILogic(),string.Empty);

                Add(new TWGongGaoUI_Logic(), TMLocalization.Get("STR_Common_GongGao"));
                // A fixed literal title, not a localised one.
                Add(new SelectLanguageLogic(), "选择语言");

                //角色系统的页签 属性、背包、转职 (DalbeNo.InitUIDic) 打开角色界面、背包和转职界面
                AddAs(E_UIWindows_Type.E_UIWindows_ROLE, E_UIWindows_Type.E_UIWindows_RoleUI);
                AddAs(E_UIWindows_Type.E_UIWindows_BEIBAO, E_UIWindows_Type.E_UIWindows_NewBackPack);
                AddAs(E_UIWindows_Type.E_UIWindows_MenPai, E_UIWindows_Type.E_UIWindows_ZhuanZhiFuWen);
                //技能界面的标题 (DalbeNo 的标题表) 打开技能界面
                AddAs(E_UIWindows_Type.E_UIWindows_Skill, E_UIWindows_Type.E_UIWindows_SkillUI);
                //祈福系统的页签 魔魂觉醒
                AddAs(E_UIWindows_Type.E_UIWindows_Mohun, E_UIWindows_Type.E_UIWindows_MoHunJueXing);
        }

        /// <summary>
        /// 页签的窗口 -> 它打开的已注册界面
        /// </summary>
        private Dictionary<int, int> TabWindowDic = new Dictionary<int, int>();

        /// <summary>
        /// 页签的窗口 windowType 打开已注册的 type 界面(取界面和开关都按 type)
        /// </summary>
        private void AddAs(E_UIWindows_Type windowType, E_UIWindows_Type type)
        {
            // Records the alias. Only one step is ever followed: a target that is itself an alias
            // key is not resolved further.
            TabWindowDic[(int)windowType] = (int)type;
            string uiName;
            // If the target type is not registered, uiName stays null.
            UINameDic.TryGetValue((int)type, out uiName);
            // The fallback still writes an entry. An alias to an unregistered target therefore
            // becomes a scene window with an empty title.
            UINameDic[(int)windowType] = uiName ?? string.Empty;
        }

        /// <summary>
        /// Returns the target for an alias and passes any other type through unchanged. For
        /// example, E_UIWindows_Skill maps to E_UIWindows_SkillUI, while a type with no alias comes
        /// back as itself.
        /// </summary>
        private int GetTabWindowType(int windowType)
        {
            int type;
            return TabWindowDic.TryGetValue(windowType, out type) ? type : windowType;
        }

        #region 注册常驻UI
        /// <summary>
        /// Safe to call repeatedly: an existing list is kept together with its entries.
        /// </summary>
        private void RegisterAllResidentUI()
        {
            if (this.ListResidentUI != null) return;
            ListResidentUI = new List<int>();
        }
        private void registerResidentUI(E_UIWindows_Type windowsType)
        {
            // Skipped when the list is missing or already holds the type, so each resident type is
            // stored at most once.
            if (this.ListResidentUI == null || ListResidentUI.Contains((int)windowsType)) return;
            this.ListResidentUI.Add((int)windowsType);
        }
        #endregion 注册常驻UI

        /// <summary>
        /// 注册UI消息
        /// </summary>
        protected override void RegisterGameEventCommand()
        {
            // These four overrides only forward to the base class. This class adds no event or
            // socket handlers of its own.
            base.RegisterGameEventCommand();
        }

        protected override void AddListenerToGameEventComMangerPtr()
        {
            base.AddListenerToGameEventComMangerPtr();
        }

        protected override void RemoveListenerGameEventToComMangerPtr()
        {
            base.RemoveListenerGameEventToComMangerPtr();
        }

        /// <summary>
        /// 注册服务器消息
        /// </summary>
        protected override void RegisterSocketEvent()
        {
            base.RegisterSocketEvent();
        }

        #region 关闭UI的一些逻辑
        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="deltaTime"></param>
        public override void Tick(float deltaTime)
        {
            // Adds nothing per frame beyond the base Tick.
            base.Tick(deltaTime);
        }

        /// <summary>
        /// Calls the base teardown first, then closes every open window and resets the shared stack
        /// and depth state.
        /// </summary>
        public override void Release()
        {
            base.Release();

            // The values are copied into an array first, so anything a Close call does to UIDic
            // cannot disturb this iteration.
            TMUIBase[] tempCache = new TMUIBase[UIDic.Count];
            UIDic.Values.CopyTo(tempCache, 0);

            for (int i = 0; i < tempCache.Length; i++)
            {
                if (tempCache[i] == null) { continue; }
                if (tempCache[i].isOpen())
                {
                    tempCache[i].Close();
                }

                // Clears only the local array slot. The window object is dropped when UIDic.Clear
                // runs below.
                tempCache[i] = null;
            }


            // UINameDic, TabWindowDic, lastOpenWindowType and lastCloseWinType keep their
            // contents. Because the singleton is dropped below, they remain only on this discarded
            // object.
            curOpenWindowType = 0;

            UIDic.Clear();

            // The next GetInstance builds a new instance, which stays empty until Init runs.
            if (m_instance != null) { m_instance = null; }

            if (m_StackOpenedUI != null)
            {
                m_StackOpenedUI.Clear();
            }

            // lvDepth is static, so this clears the depth records for every window level in the
            // process.
            lvDepth.Clear();

            if (ListResidentUI != null)
            {
                this.ListResidentUI.Clear();
                // A later Init creates a fresh list through RegisterAllResidentUI.
                this.ListResidentUI = null;
            }
        }

        /// <summary>
        /// Keyed by GetUIWindowType. A null argument is ignored, and an existing entry for the same
        /// type is replaced.
        /// </summary>
        public void Add(TMUIBase ui)
        {
            if (ui != null) { UIDic[ui.GetUIWindowType()] = ui; }
        }

        /// <summary>
        /// Same as the one-argument Add, but also records a title. That title makes the type count
        /// as a scene window even when it is empty.
        /// </summary>
        public void Add(TMUIBase ui,string uiName)
        {
            if (ui != null) 
            { 
                UIDic[ui.GetUIWindowType()] = ui;
                UINameDic[ui.GetUIWindowType()] = uiName;
            }
        }

        public int GetCurOpenWindowType()
        {
            return curOpenWindowType;
        }

        public int GetLastOpenWindowType()
        {
            return lastOpenWindowType;
        }

        /// <summary>
        /// Returns NONE for a level on which OnUIClose has never recorded a close.
        /// </summary>
        public E_UIWindows_Type GetLastClosedWinType(E_UIWindow_Level winLv)
        {
            if (lastCloseWinType.ContainsKey(winLv))
                return lastCloseWinType[winLv];
            else
                return E_UIWindows_Type.NONE;
        }

        /// <summary>
        /// Closing the shared PublicLeftUI or PublicUI panels does not overwrite the last real
        /// window closed at that level.
        /// </summary>
        public void OnUIClose(E_UIWindow_Level winLv, E_UIWindows_Type winType)
        {
            switch (winType)
            {
                case E_UIWindows_Type.E_UIWindows_PublicLeftUI:
                    break;
                case E_UIWindows_Type.E_UIWindows_PublicUI:
                    break;
                default:
                    lastCloseWinType[winLv] = winType;
                    break;
            }
        }

        /// <summary>
        /// Goes through GetUIInstanceByType, so aliases resolve. A type that was never opened (0)
        /// logs an error and returns null unless type 0 is registered.
        /// </summary>
        public TMUIBase GetLastOpenWindow()
        {
            return GetUIInstanceByType(GetLastOpenWindowType());
        }

        /// <summary>
        /// 获取当前打开的窗口
        /// </summary>
        /// <returns></returns>
        public TMUIBase GetCurOpenWindow()
        {
            // When no window is current, curOpenWindowType is 0. This call then logs an error and
            // returns null, unless type 0 is registered.
            return GetUIInstanceByType(GetCurOpenWindowType());
        }


        /// <summary>
        /// 判断当前打开的UI页面是否是场景UI
        /// </summary>
        /// <returns></returns>
        public bool IsUISceneUI()
        {
            // Checks only whether the current type has a title entry. A window registered with
            // string.Empty counts, one registered without a title does not.
            return UINameDic.ContainsKey(GetCurOpenWindowType());
        }

        /// <summary>
        /// Counts stack entries whose window is at Parent level, without checking whether the
        /// window is open. A type listed twice is counted twice.
        /// </summary>
        public int GetLevelUICount()
        {
            int topCount = 0;
            for (int i = 0; i < m_StackOpenedUI.Count; i++)
            {
                TMUIBase temp;
                if (UIDic.TryGetValue(m_StackOpenedUI[i], out temp))
                {
                    if (temp.UIWindowLevel() == E_UIWindow_Level.E_UIWindow_Level_Parent)
                    {
                        topCount += 1;
                    }
                }
            }
            return topCount;
        }

        /// <summary>
        /// 打开指定的UI
        /// </summary>
        /// <param name="windowType">指定的UI枚举</param>
        /// <param name="isOpen">true表示打开;false表示关闭窗口</param>
        /// <param name="isCloseOther">true表示打开窗口时,关闭其它窗口</param>
        /// <param name="isStartShowTween">true表示打开窗口时的特效有弹簧弹出</param>
        public void OpenUI(int windowType, bool isOpen, bool isCloseOther, bool isStartShowTween = true, object param = null)
        {
            // The alias is resolved first, so curOpenWindowType and lastOpenWindowType hold the
            // real target type. An unregistered type falls through silently, with no log, unlike
            // GetUIInstanceByType.
            windowType = GetTabWindowType(windowType);
            if (UIDic.ContainsKey(windowType))
            {
                if (isOpen)
                {
                    // Set before the other windows are closed. CloseOtherUI does not touch it, so
                    // after the call it still names this window.
                    curOpenWindowType = windowType;
                    //开启
                    if (isCloseOther)
                    {
                        // Closes the MsgBox, NormalFullScreen, NormalTop and Parent windows on the
                        // stack whatever the level passed in. If this window is itself on the
                        // stack at one of those levels, it is closed too and then reopened below.
                        CloseOtherUI(this.UIDic[windowType].UIWindowLevel());
                    }

                    // The param is set before any close, so it is in place for the reopen.
                    this.UIDic[windowType].SetParam(param);
                    // A window that is already open is closed and opened again. A repeated OpenUI
                    // call re-runs its opening path with the new param and tween flag, instead of
                    // doing nothing.
                    if (UIDic[windowType].bIsOpen)
                        UIDic[windowType].Close();
                    UIDic[windowType].IsShowStartTween = isStartShowTween;

                    // The instance's own bIsNeedStart flag decides whether OnStart or Open is
                    // called.
                    if (UIDic[windowType].bIsNeedStart)
                    {
                        UIDic[windowType].OnStart();
                    }
                    else
                    {
                        UIDic[windowType].Open();
                    }

                    // Recorded only on the open path. A later close leaves it set, so
                    // GetLastOpenWindow still returns this window.
                    lastOpenWindowType = windowType;
                }
                else
                {
                    //关闭窗口重置当前的打开的窗口类型
                    if (curOpenWindowType == windowType)
                    {
                        // Current is cleared only when the window being closed is the current one.
                        // Closing any other window leaves curOpenWindowType unchanged.
                        curOpenWindowType = 0;
                    }
                    //关闭
                    if (UIDic[windowType].bIsOpen)
                        UIDic[windowType].Close();
                }
            }
        }

        //关闭其他的UI，有选择性关闭其他的UI
        public void CloseOtherUI(E_UIWindow_Level Type = E_UIWindow_Level.None)
        {
            // Matching windows are gathered first and closed in a second pass, so closing cannot
            // shift m_StackOpenedUI under the index loop.
            List<TMUIBase> tempResult = new List<TMUIBase>();
            for (int i = 0; i < m_StackOpenedUI.Count; i++)
            {
                TMUIBase temp = null;
                if (UIDic.TryGetValue(m_StackOpenedUI[i], out temp))
                {
                    E_UIWindow_Level tempType = temp.UIWindowLevel();

                    if (tempType == E_UIWindow_Level.E_UIWindow_Level_MsgBox || tempType == E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen ||
                        tempType == E_UIWindow_Level.E_UIWindow_Level_NormalTop || tempType == E_UIWindow_Level.E_UIWindow_Level_Parent)
                    {
                        tempResult.Add(temp);
                    }
                }
            }

            for (int j = 0; j < tempResult.Count; j++)
            {
                TMUIBase curUI = tempResult[j];
                // The window that owns the top header closes through CloseByPublicUI(null, false).
                // Any other window closes directly, except GuaJiShengDian and TeamNewReady, which
                // stay open unless they own the header.
                if (m_iPublicTopUILogic != null && m_iPublicTopUILogic.curWinType == curUI.UIWinowsType())
                {
                    curUI.CloseByPublicUI(null, false);
                }
                else if (tempResult[j].UIWinowsType() != E_UIWindows_Type.E_UIWindow_GuaJiShengDian && tempResult[j].UIWinowsType() != E_UIWindows_Type.E_UIWindows_TeamNewReady)
                {
                    curUI.Close();
                }

                // If the new left panel belonged to this window, it is closed and set to null. It
                // stays null until something outside assigns it again.
                if (m_iPublicNewLeftUILogic != null && m_iPublicNewLeftUILogic.CurOpenWindowType == curUI.UIWinowsType())
                {
                    m_iPublicNewLeftUILogic.Close();
                    m_iPublicNewLeftUILogic = null;
                }
            }
        }

        /// <summary>
        /// 关闭当前所有全屏的UI窗口
        /// </summary> 
        public void CloseNormalFullScreenUI()
        {
            // Works on a snapshot of all registered windows, not only those on the stack.
            TMUIBase[] tempCache = new TMUIBase[UIDic.Count];
            UIDic.Values.CopyTo(tempCache, 0);
            for (int i = 0; i < tempCache.Length; i++)
            {
                if (tempCache[i] == null) { continue; }
                // The check looks only at the level, not at whether the window is open. Any
                // registered NormalFullScreen window causes the shared panels below to be closed.
                if (tempCache[i].UIWindowLevel() == E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen)
                {
                    if (tempCache[i].isOpen())
                    {
                        tempCache[i].Close();
                    }
                    // Each shared panel is set to null after its first close, so later full-screen
                    // matches skip it. The panels are not rebuilt here; OpenPublicUI and
                    // OpenNewPublicUI build them on demand.
                    if (m_iPublicLeftUILogic != null && m_iPublicLeftUILogic.bIsOpen)
                    {
                        m_iPublicLeftUILogic.Close();
                        m_iPublicLeftUILogic = null;
                    }
                    if (m_iPublicUILogic != null && m_iPublicUILogic.bIsOpen)
                    {
                        m_iPublicUILogic.Close();
                        m_iPublicUILogic = null;
                    }
                    if (m_iPublicTopUILogic != null && m_iPublicTopUILogic.isOpen())
                    {
                        m_iPublicTopUILogic.Close();
                        m_iPublicTopUILogic = null;
                    }

                    if (m_iPublicNewLeftUILogic != null && m_iPublicNewLeftUILogic.isOpen())
                    {
                        m_iPublicNewLeftUILogic.Close();
                        m_iPublicNewLeftUILogic = null;
                    }
                }
            }
        }

        //关闭除了中间层之外所有的UI界面
        public void CloseNormalTop()
        {
            // Closes every open NormalTop window in UIDic, whether or not it is on the stack.
            TMUIBase[] tempCache = new TMUIBase[UIDic.Count];
            UIDic.Values.CopyTo(tempCache, 0);

            for (int i = 0; i < tempCache.Length; i++)
            {
                if (tempCache[i] == null) { continue; }

                if (tempCache[i].UIWindowLevel() == E_UIWindow_Level.E_UIWindow_Level_NormalTop)
                {
                    if (tempCache[i].isOpen())
                    {
                        tempCache[i].Close();
                    }
                }
            }

        }

        //主界面周围界面层级，红包充值等特殊地方专用
        public void CloseMainUILevel()
        {
            // Closes the four red-bag windows whatever their level, plus every open MainUIClose
            // window except the task box.
            TMUIBase[] tempCache = new TMUIBase[UIDic.Count];
            UIDic.Values.CopyTo(tempCache, 0);

            for (int i = 0; i < tempCache.Length; i++)
            {
                if (tempCache[i] == null) { continue; }

                //屏蔽任务追踪面板
                if (tempCache[i].UIWinowsType() == E_UIWindows_Type.E_UIWindows_RedBagUI ||
                    tempCache[i].UIWinowsType() == E_UIWindows_Type.E_UIWindows_RedBagItemUI ||
                    tempCache[i].UIWinowsType() == E_UIWindows_Type.E_UIWindows_RedBagSendUI ||
                    tempCache[i].UIWinowsType() == E_UIWindows_Type.E_UIWindows_RedBagRecordUI ||
                    (tempCache[i].UIWindowLevel() == E_UIWindow_Level.E_UIWindow_Level_MainUIClose &&
                    tempCache[i].UIWinowsType() != E_UIWindows_Type.E_UIWindows_TaskBox))
                {
                    if (tempCache[i].isOpen())
                    {
                        tempCache[i].Close();
                    }
                }
            }
        }

        //这个界面不在关闭其他父级界面
        public void HideOtherParentUI(E_UIWindows_Type E_UIWindows)
        {
            // Closes, rather than hides, every open Parent-level window whose type differs from
            // the argument.
            TMUIBase[] tempCache = new TMUIBase[UIDic.Count];
            UIDic.Values.CopyTo(tempCache, 0);

            for (int i = 0; i < tempCache.Length; i++)
            {
                if (tempCache[i] == null) { continue; }

                if (tempCache[i].UIWindowLevel() == E_UIWindow_Level.E_UIWindow_Level_Parent && tempCache[i].UIWinowsType() != E_UIWindows)
                {
                    if (tempCache[i].isOpen())
                    {
                        tempCache[i].Close();
                    }
                }
            }
        }

        /// <summary>
        /// 打开通用窗口
        /// </summary>
        /// <param name="windowType">窗口类型</param>
        /// <param name="isOpen">是否打开</param>
        /// <param name="onActionFinishCallBack">tween动画完成后的回调</param>
        /// <param name="isUseTween">是否使用主打开窗口动画</param>
        /// <param name="titleTexName">标题文字:||是否使用主动画||而不是点击其它窗口时,调用的动画(isUseTween = false)</param>
        public void OpenNewPublicUI(E_UIWindows_Type windowType, bool isOpen, System.Action onActionFinishCallBack, bool isUseTween, string titleTexName)
        {
            // The header is built on first use, and again after any path that set it to null.
            if (m_iPublicTopUILogic == null)
            {
                m_iPublicTopUILogic = new PublicTopUILogic();
            }


            // The settings are written before Open or RefreshUI runs, so the header sees them
            // while it shows. This happens on close requests too.
            m_iPublicTopUILogic.curType = (int)windowType;
            m_iPublicTopUILogic.TitleTexName = titleTexName;
            m_iPublicTopUILogic.isUseTween = isUseTween;
            m_iPublicTopUILogic.OnActionFinishCallBack = onActionFinishCallBack;

            if (isOpen)
            {
                // Opening the top header closes and drops the plain panel, so only one of the two
                // is left open by these methods.
                if (m_iPublicUILogic != null && m_iPublicUILogic.bIsOpen)
                {
                    m_iPublicUILogic.Close();
                    m_iPublicUILogic = null;
                }

                if (m_iPublicTopUILogic.bIsOpen)
                { m_iPublicTopUILogic.RefreshUI(); }
                else
                { m_iPublicTopUILogic.Open(); }

                // The cost type is assigned only after the header has been shown or refreshed.
                m_iPublicTopUILogic.CostType = DalbeNo.GetWindowCostTypeByUI(windowType);
            }
            else
            {
                if (m_iPublicTopUILogic.bIsOpen)
                {
                    // The header closes only when its recorded owner is the window asking. A close
                    // request from another window leaves the header open and falls through to the
                    // block at the end.
                    if (m_iPublicTopUILogic.curWinType == windowType)
                    {
                        // Dropped before it closes: a window that its close callback
                        // (OnTopCloseOver) opens again takes a new header, kept as it is.
                        PublicTopUILogic top = m_iPublicTopUILogic;
                        m_iPublicTopUILogic = null;
                        top.Close();
                        return;
                    }
                }

            }

            // Reached after an open, or after a close request that did not match the owner. In
            // that second case the caller's title, tween flag and callback still overwrite the
            // values on the open header.
            if (m_iPublicTopUILogic != null)
            {
                m_iPublicTopUILogic.TitleTexName = titleTexName;
                m_iPublicTopUILogic.isUseTween = isUseTween;
                m_iPublicTopUILogic.OnActionFinishCallBack = onActionFinishCallBack;
            }
        }

        /// <summary>
        /// Mirrors OpenNewPublicUI for the plain panel. Its close branch does not check an owner,
        /// so any caller closes the panel.
        /// </summary>
        public void OpenPublicUI(E_UIWindows_Type windowType, bool isOpen, System.Action onActionFinishCallBack, bool isUseTween, string titleTexName)
        {
            //打开基础界面
            if (m_iPublicUILogic == null)
            {
                m_iPublicUILogic = new PublicUILogic();
            }

            m_iPublicUILogic.TitleTexName = titleTexName;
            m_iPublicUILogic.isUseTween = isUseTween;
            m_iPublicUILogic.OnActionFinishCallBack = onActionFinishCallBack;

            if (isOpen)
            {
                // Opening the plain panel closes and drops the top header.
                if (m_iPublicTopUILogic != null && m_iPublicTopUILogic.bIsOpen)
                {
                    m_iPublicTopUILogic.Close();
                    m_iPublicTopUILogic = null;
                }
                if (m_iPublicUILogic.bIsOpen)
                { m_iPublicUILogic.RefreshUI(); }
                else
                { m_iPublicUILogic.Open(); }

                m_iPublicUILogic.CostType = DalbeNo.GetWindowCostTypeByUI(windowType);
            }
            else
            {
                // A successful close sets the field to null, so the block at the end is skipped.
                // Closing a panel that is not open keeps the freshly built object together with
                // the values written above.
                if (m_iPublicUILogic.bIsOpen)
                {
                    m_iPublicUILogic.Close();
                    m_iPublicUILogic = null;
                }
            }

            // Writes the caller's values once more, so they are the ones left on the panel after
            // Open or RefreshUI.
            if (m_iPublicUILogic != null)
            {
                m_iPublicUILogic.TitleTexName = titleTexName;
                m_iPublicUILogic.isUseTween = isUseTween;
                m_iPublicUILogic.OnActionFinishCallBack = onActionFinishCallBack;
            }
        }

        /// <summary>
        /// 释放普通界面的资源
        /// </summary>
        /// <param name="_TMUIBase">指定的UI</param>
        public void DestroyUIInstance(TMUIBase _TMUIBase)
        {
            // Swaps the registered instance for a new object of the same runtime type, built with
            // its parameterless constructor. The old object is not closed here, and no alias is
            // resolved.
            if (_TMUIBase == null)
            {
                return;
            }

            E_UIWindows_Type windowType = _TMUIBase.UIWinowsType();
            // Only types already in UIDic are replaced, and the key comes from UIWinowsType.
            if (UIDic.ContainsKey((int)windowType))
            {
                Type _type = _TMUIBase.GetType();
                // The slot is set to null first. If construction throws, the error is logged and
                // the slot stays null. GetUIInstanceByType then returns null without logging,
                // because the key still exists.
                UIDic[(int)windowType] = null;
                try
                {
                    TMUIBase temp = (TMUIBase)Activator.CreateInstance(_type);
                    UIDic[(int)windowType] = temp;
                }
                catch (System.Exception e)
                {
                    MUDebug.LogError(e);
                }
            }
        }

        /// <summary>
        /// False whenever the resident list is missing or empty. Otherwise it checks whether the
        /// type was registered through registerResidentUI.
        /// </summary>
        public bool GetUIIsResident(E_UIWindows_Type _type)
        {
            if (ListResidentUI == null || ListResidentUI.Count <= 0)
                return false;
            return ListResidentUI.Contains((int)_type);
        }

        /// <summary>
        /// Calls OnLogOuts on each resident window. The lookup goes through GetUIInstanceByType, so
        /// aliases resolve and a missing type is logged and skipped.
        /// </summary>
        public void RunResidentUIOnLogOuts()
        {
            if (ListResidentUI == null || ListResidentUI.Count <= 0)
                return;
            for (int i = 0; i < ListResidentUI.Count; i++)
            {
                TMUIBase tmuiItem = GetUIInstanceByType(ListResidentUI[i]);
                if (tmuiItem != null)
                    tmuiItem.OnLogOuts();
            }
        }

        /// <summary>
        /// 通过windowType获取指定的UI
        /// </summary>
        /// <param name="_type">指定的UI枚举</param>
        public TMUIBase GetUIInstanceByType(int _type)
        {
            // Returns null in two ways: a type that is not registered is logged, while a
            // registered slot left null by DestroyUIInstance returns null with no log.
            _type = GetTabWindowType(_type);
            if (UIDic.ContainsKey(_type))
            {
                return UIDic[_type];
            }

            MUDebug.LogError(_type, ((E_UIWindows_Type)_type) + " :没有添加到字典中");

            return null;
        }

        public TMUIBase GetUIInstanceByType(E_UIWindows_Type _type)
        {
            return GetUIInstanceByType((int)_type);
        }

        /// <summary>
        /// Scans the whole of UIDic, not the stack. The result follows dictionary enumeration
        /// order, not window depth, and leaves out null or closed entries.
        /// </summary>
        public List<TMUIBase> GetOpenUIByWindowLevel(E_UIWindow_Level winLevel, E_UIWindows_Type exceptThis = E_UIWindows_Type.NONE)
        {
            List<TMUIBase> uiArr = new List<TMUIBase>();

            var it = UIDic.GetEnumerator();
            while (it.MoveNext())
            {
                var item = it.Current;
                if (item.Value == null || false == item.Value.isOpen()) continue;

                // Only one window type can be excluded. NONE means no type is excluded.
                if (exceptThis != E_UIWindows_Type.NONE)
                {
                    if (item.Value.UIWinowsType() == exceptThis) continue;
                }

                if (item.Value.UIWindowLevel() == winLevel)
                {
                    uiArr.Add(item.Value);
                }
            }

            return uiArr;
        }

        #endregion

        public void OnApplicationQuit()
        {

        }

        public override void OnLevelLoaded()
        {
        }

        /// <summary>
        /// Decides whether the feature-preview panel shows after a map finishes loading. The scene
        /// class is looked up through Global rather than from the MapCode argument.
        /// </summary>
        public void OnLevelLoadedOver(int MapCode)
        {
            SceneUIClasses sceneUIClasses = Global.GetMapSceneUIClass(-1);
            if (sceneUIClasses == SceneUIClasses.MainCity)
            {
                if (m_iGongNengYuGaoUILogic == null)
                {
                    this.m_iGongNengYuGaoUILogic = new GongNengYuGaoUILogic();
                }
                // The TaskNum of the last AnnouncedVO entry is the upper bound. For example, if
                // that TaskNum is 500, a MainTaskNum of 320 shows the panel and 501 does not; an
                // empty table never shows it.
                List<AnnouncedVO> allDatas = AnnouncedVO.GetAllData();
                if (allDatas != null && allDatas.Count > 0)
                {
                    int maxTaskNum = 0;
                    maxTaskNum = allDatas[allDatas.Count - 1].TaskNum;
                    if (Global.Data.roleData != null && Global.Data.roleData.MainTaskNum >= 0 && Global.Data.roleData.MainTaskNum <= maxTaskNum)
                    {
                        // Opened only once. When it is already open, just the JingJiChang check
                        // below runs again.
                        if (!m_iGongNengYuGaoUILogic.bIsOpen)
                        {
                            m_iGongNengYuGaoUILogic.Open();

                            if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.GongNengYuGao, false, false))
                            {
                                // The panel is opened but kept invisible while the preview feature
                                // is not unlocked.
                                m_iGongNengYuGaoUILogic.bSetVisible = false;
                            }
                        }

                        // An open JingJiChang window also hides the preview, even if it had been
                        // visible.
                        TMUIBase newZOrder = GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_JingJiChang);
                        if (newZOrder != null && newZOrder.isOpen())
                        {
                            m_iGongNengYuGaoUILogic.bSetVisible = false;
                        }
                    }
                }
            }
            else
            {
                // Outside the main city the panel is closed and dropped. The next main-city load
                // builds it again.
                if (m_iGongNengYuGaoUILogic != null && m_iGongNengYuGaoUILogic.bIsOpen)
                {
                    m_iGongNengYuGaoUILogic.Close();
                    m_iGongNengYuGaoUILogic = null;
                }

                if (PlayZone.GetInstance() != null)
                {
                    PlayZone.GetInstance().HideALLZuduiFubenDamageBox();
                }
            }
        }

        /// <summary>
        /// Returns null when the Net member is null.
        /// </summary>
        public Session GetCurrentSession()
        {
            if (Net != null)
            {
                return Net.GetCurrentSession();
            }
            return null;
        }



        /// <summary>
        /// Built and opened once; later calls only refresh. A new tip replaces the text and time of
        /// the one on screen.
        /// </summary>
        public void ShowBossTip(string tip, float time = 2)
        {
            if (m_BossTipLogic == null)
            {
                m_BossTipLogic = new BossTipLogic();
            }

            if (!m_BossTipLogic.isOpen())
            {
                m_BossTipLogic.Open();
            }

            m_BossTipLogic.RefreshUI(tip, time);
        }

        public void StartCaiJi(NPCInfoVO npcInfoVO)
        {
            // The literal 2 is an int, so the overload taking int seconds is chosen and turns it
            // into 2000 milliseconds. The NPC's ID is passed as both the target ID and the target
            // type ID.
            this.StartCaiJi(Global.Data.roleData.RoleID, 2, npcInfoVO.ID, npcInfoVO.ID, CaijiTypes.ByTime);
        }


        /// <summary>
        /// Starts gathering. It refuses while the leader is attacking, and ignores the call when a
        /// gathering UI is already open. It then switches the leader to Collect and checks that the
        /// action state actually moved there.
        /// </summary>
        public void StartCaiJi(int roleID, long millisecond, int targetID, int targetTypeId, CaijiTypes type)
        {
            GameCore.LeaderSprite player = PlayZone.GetInstance().scene.Leader;
            if (player != null)
            {
                //如果角色处于战斗状态下则不能采集，不让角色进入采集状态
                if (player.Action == GActions.Attack)//正在执行攻击动作
                {
                    Super.HintMainText(TMLocalization.Get("STR_ZHANDOUZHUANGTAIBUYUN2237"), 0, MainHintLogic.HintIconType.Goods);
                    return;
                }

            }

            if (m_CaiJiLogic == null)
            {
                m_CaiJiLogic = new CaiJiLogic();
            }

            // If the gathering UI is already open, the call returns without restarting. A second
            // gather request while one is running has no effect.
            if (!m_CaiJiLogic.isOpen())
            {
                m_CaiJiLogic.Open();
            }
            else
            {
                return;
            }

            m_CaiJiLogic.StartCaiJi(roleID, millisecond, targetID, targetTypeId, type);

            PlayZone.GetInstance().scene.DoAction(GActions.Collect);
            // If the leader's action state did not become Collect after DoAction, the gathering UI
            // just opened is closed again, so it never stays up without the matching state.
            bool flag = ActionState.Collect == PlayZone.GetInstance().scene.Leader.RoleAction.GetCurrentState();
            if (!flag)//如果stateInfoManager中没有加到这个监控到（接着采集的步骤有可能进入制高点监控跳过）
            {
                if (null != m_CaiJiLogic)
                {
                    m_CaiJiLogic.Close();
                }
                return;
            }
        }

        public void StartCaiJi(int roleID, int second, int targetID, int targetTypeId, CaijiTypes type)
        {
            // The multiplication is done in int and then widened. For example, second = 5 gives
            // 5000; values above int.MaxValue / 1000 wrap before the cast.
            this.StartCaiJi(roleID, (long)(second * 1000), targetID, targetTypeId, type);
        }

        /// <summary>
        /// With the default false flag and an open gathering UI, nothing happens. When no gathering
        /// UI exists at all, the leader is forced to Idle whatever the flag says.
        /// </summary>
        public void StopCaiJi(bool isRecoverAction = false)
        {
            if (m_CaiJiLogic != null)
            {
                if (m_CaiJiLogic.isOpen())
                {
                    if (isRecoverAction)//停止了采集
                    {
                        m_CaiJiLogic.Close();
                        if (Global.Data != null && Global.Data.GameScene != null
                            && Global.Data.GameScene.Leader != null)
                        {
                            if (Global.Data.GameScene.Leader.RoleAction != null)
                            {
                                Global.Data.GameScene.Leader.RoleAction.ForceSetSpriteState(ActionState.Idle);
                            }
                        }
                    }
                }
            }
            else
            {
                if (Global.Data != null && Global.Data.GameScene != null
                 && Global.Data.GameScene.Leader != null)
                {
                    if (Global.Data.GameScene.Leader.RoleAction != null)
                    {
                        Global.Data.GameScene.Leader.RoleAction.ForceSetSpriteState(ActionState.Idle);
                    }
                }
            }
        }
#region UI 层级深度计算
        /// <summary>
        /// Static and keyed by the level's integer value, holding the highest WindowDepth seen at
        /// that level. Entries only grow until RemoveUI, RemoveUIFormPandora or Release clears and
        /// rebuilds the table.
        /// </summary>
        static Dictionary<int, int> lvDepth = new Dictionary<int, int>();

        /// <summary>
        /// 获取当前WindowLevel下值最大的depth
        /// </summary>
        /// <param name="wLv"></param>
        /// <returns></returns>
        public static int GetTopDepthByWindowLevel(E_UIWindow_Level wLv)
        {
            // Falls back to the level's own integer value. For example, a level whose value is 3
            // returns 3 with no record, 45 with a recorded 45, and 3 again if the record is 0 or
            // negative.
            int lv = (int)wLv;

            if (lvDepth.ContainsKey(lv))
            {
                return lvDepth[lv] > 0 ? lvDepth[lv] : lv;
            }

            return lv;
        }

        /// <summary>
        /// 更新当前WindwLevel下值最大depth
        /// </summary>
        /// <param name="wLv"></param>
        /// <param name="depth"></param>
        public static void OnWindowDepthChanged(E_UIWindow_Level wLv, int depth)
        {
            // Can only raise a level's value. A lower depth is ignored, so lowering needs a clear
            // and rebuild, as RemoveUI does.
            int lv = (int)wLv;
            if (!lvDepth.ContainsKey(lv))
            {
                lvDepth.Add(lv, depth);
            }
            else
            {
                if (lvDepth[lv] < depth)
                {
                    lvDepth[lv] = depth;
                } 
            }
        }
#endregion

#region 打开UI层级 打开下去关闭返回
        /// <summary>
        /// Orders by ascending WindowDepth. A type missing from UIDic counts as depth 0 and sorts
        /// to the bottom.
        /// </summary>
        private int SortStackFunc(int type1, int type2)
        {
            TMUIBase ui1 = null;
            TMUIBase ui2 = null;
            UIDic.TryGetValue(type1, out ui1);
            UIDic.TryGetValue(type2, out ui2);

            int wd1 = ui1 == null ? 0 : ui1.WindowDepth;
            int wd2 = ui2 == null ? 0 : ui2.WindowDepth;

            return wd1 - wd2;
        }

        public void SortStackOpenUI()
        {
            // List.Sort is not stable, so windows with equal depth may change their relative
            // order.
            m_StackOpenedUI.Sort(this.SortStackFunc);
        }

        /// <summary>
        /// Walks the stack from the top down, closing windows until it meets one below the MsgBox
        /// level or one at NormalFullScreen. That window and everything under it stay open. This
        /// relies on the numeric order of E_UIWindow_Level.
        /// </summary>
        public void CloseUIToFullScreen()
        {
            int[] OpendeUIs = m_StackOpenedUI.ToArray();
            for (int i = OpendeUIs.Length - 1; i >= 0; i--)
            {
                TMUIBase ui = null;
                if (UIDic.ContainsKey(m_StackOpenedUI[i]))
                {
                    ui = UIDic[m_StackOpenedUI[i]];
                    E_UIWindow_Level windowLv = ui.UIWindowLevel();
                    if (windowLv < E_UIWindow_Level.E_UIWindow_Level_MsgBox) break;
                    if (windowLv == E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen) break;
                    ui.Close();
                }
            }
        }

        /// <summary>
        /// Appends the type as the new top and raises the level's depth record to this window's
        /// depth when it is higher. A null window is ignored.
        /// </summary>
        public void PushUI(TMUIBase ui)
        {
            if (ui != null)
            {
                m_StackOpenedUI.Add((int)ui.UIWinowsType());

                E_UIWindow_Level lv = ui.UIWindowLevel();
                int lvInt = (int)lv;
                if (!lvDepth.ContainsKey(lvInt))
                {
                    lvDepth.Add(lvInt, ui.WindowDepth);
                }
                else if (lvDepth[lvInt] < ui.WindowDepth)
                {
                    lvDepth[lvInt] = ui.WindowDepth;
                }
            }
        }

        /// <summary>
        /// Removes the type, then rebuilds the whole depth table from the windows still on the
        /// stack. Depths left by the removed window cannot linger.
        /// </summary>
        public void RemoveUI(E_UIWindows_Type type)
        {
            if (m_StackOpenedUI != null)
            {
                if (m_StackOpenedUI.Contains((int)type))
                {
                    m_StackOpenedUI.Remove((int)type);

                    lvDepth.Clear();
                    // While a Pandora panel is active, its reserved depth is put back first. The
                    // stacked windows are then merged on top of it without lowering it.
                    if (pandoraDepthIsUseGame)
                    {
                        E_UIWindow_Level lv = E_UIWindow_Level.E_UIWindow_Level_NormalTop;
                        // Always restored at the NormalTop level, whatever level AddUIFormPandora
                        // was called with.
                        OnWindowDepthChanged(lv, pandoraWindowDepth);
                    }
                    for (int i = 0; i < m_StackOpenedUI.Count; i++)
                    {
                        TMUIBase backUi = null;
                        if (UIDic.ContainsKey(m_StackOpenedUI[i]))
                        {
                            backUi = UIDic[m_StackOpenedUI[i]];
                        }
                        if (backUi != null)
                        {
                            OnWindowDepthChanged(backUi.UIWindowLevel(), backUi.WindowDepth);
                        }
                    }
                }
            }
        }
#endregion

#region Pandora 深度计算

        /// <summary>
        /// The depth handed to the last Pandora panel. RemoveUI reuses it while
        /// pandoraDepthIsUseGame is true.
        /// </summary>
        private int pandoraWindowDepth = 0;
        //Pandora UI是否还使用游戏自身的深度计算方式
        private bool pandoraDepthIsUseGame = false;
        /// <summary>
        /// Reserves a depth 10 above the current top of the level and records it there. For
        /// example, a top depth of 120 gives 130, so the next window opened at that level stacks
        /// above the panel.
        /// </summary>
        public int AddUIFormPandora(E_UIWindow_Level windowLevel = E_UIWindow_Level.E_UIWindow_Level_NormalTop)
        {
            pandoraDepthIsUseGame = true;
            pandoraWindowDepth = GetTopDepthByWindowLevel(windowLevel) + 10;
            OnWindowDepthChanged(windowLevel, pandoraWindowDepth);
            return pandoraWindowDepth;
        }

        /// <summary>
        /// Clears the reservation and rebuilds the depth table from the stack alone, so the Pandora
        /// depth drops out.
        /// </summary>
        public void RemoveUIFormPandora()
        {
            pandoraDepthIsUseGame = false;

            if (m_StackOpenedUI != null)
            {
                lvDepth.Clear();
                for (int i = 0; i < m_StackOpenedUI.Count; i++)
                {
                    TMUIBase backUi = null;
                    if (UIDic.ContainsKey(m_StackOpenedUI[i]))
                    {
                        backUi = UIDic[m_StackOpenedUI[i]];
                    }
                    if (backUi != null)
                    {
                        OnWindowDepthChanged(backUi.UIWindowLevel(), backUi.WindowDepth);
                    }
                }
            }
        }

        /// <summary>
        /// True when any open stacked window is marked full-screen or sits at the NormalFullScreen
        /// level. GetIsFullScreenUIOpen checks only the flag.
        /// </summary>
        public bool ExistFullScreenUI()
        {
            if (m_StackOpenedUI != null && m_StackOpenedUI.Count > 0)
            {
                for (int i = 0; i < m_StackOpenedUI.Count; i++)
                {
                    TMUIBase ui = null;
                    if (UIDic.ContainsKey(m_StackOpenedUI[i]))
                    {
                        ui = UIDic[m_StackOpenedUI[i]];
                        if (ui != null && ui.isOpen())
                        {
                            if (ui.IsFullscreenUI() || ui.UIWindowLevel() == E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }
#endregion

        /// <summary>
        /// Handles one back press. In order of priority, it hides the preview model, closes the
        /// message box when Context.IsHaiwai is set, or closes the top closable stacked window.
        /// When none of them applies, it asks the platform to quit.
        /// </summary>
        public void CloseTopUI()
        {
            //功能预告中有4D模型关闭模型
            if(this.m_iGongNengYuGaoUILogic != null && this.m_iGongNengYuGaoUILogic.isShowModel()) 
            {
                this.m_iGongNengYuGaoUILogic.HideModel();
                return;
            }

            if (this.mMsgBoxUILogic != null && Context.IsHaiwai)
            {
                this.mMsgBoxUILogic.Close();
                this.mMsgBoxUILogic = null;
                return;
            }
            TMUIBase tmuiBase = null;
            if (this.m_StackOpenedUI != null && this.m_StackOpenedUI.Count > 0)
            {
                E_UIWindows_Type topType = E_UIWindows_Type.NONE;
                E_UIWindow_Level lv = E_UIWindow_Level.None;
                int temp = 1;

                // Scans downward from the top entry and stops at the first registered window that
                // is UIEntrance, is Chat, or whose level lies between MsgBox and Guide inclusive.
                // A window at any other level is skipped by setting tmuiBase back to null.
                while (tmuiBase == null && temp <= m_StackOpenedUI.Count)
                {
                    topType = (E_UIWindows_Type)m_StackOpenedUI[m_StackOpenedUI.Count - temp];
                    if (UIDic.TryGetValue((int)topType, out tmuiBase))
                    {
                        if (topType == E_UIWindows_Type.E_UIWindows_UIEntrance)
                        {
                            break;
                        }
                        else if (topType == E_UIWindows_Type.E_UIWindows_ChatUI)
                        {
                            // Chat closes through DalbeNo.UI and leaves the stack, and the press
                            // ends here. The shared-panel handling below does not run.
                            DalbeNo.UI(topType, false, false);
                            this.m_StackOpenedUI.Remove((int)topType);
                            return;
                        }

                        lv = tmuiBase.UIWindowLevel();
                        if (lv >= E_UIWindow_Level.E_UIWindow_Level_MsgBox && lv <= E_UIWindow_Level.E_UIWindow_Level_Guide)
                        {
                            break;
                        }
                        else
                        {
                            tmuiBase = null;
                        }
                    }
                    temp++;
                }

                // Only reached with a non-empty stack that holds no qualifying window, which
                // counts as quitting the app. An empty stack does nothing at all.
                if (tmuiBase == null)
                {
                    MUDebug.Log("游戏推出");
                    PlatSDKMgr.OnAppQuit();
                    return;
                }

                if (tmuiBase.isOpen() && topType != E_UIWindows_Type.NONE)
                {                 
                    lv = tmuiBase.UIWindowLevel(); 
                    // Only MsgBox, NormalFullScreen, NormalTop and UIEntrance are actually closed.
                    // A window at another level in the MsgBox to Guide range stops the scan, but
                    // this press leaves it open.
                    if (lv == E_UIWindow_Level.E_UIWindow_Level_MsgBox
                        || lv == E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen
                        || lv == E_UIWindow_Level.E_UIWindow_Level_NormalTop
                        || topType == E_UIWindows_Type.E_UIWindows_UIEntrance)
                    {
                        DalbeNo.UI(topType, false, false);
                        // The stack entry is removed by hand after the close. List.Remove drops
                        // only the first matching entry.
                        this.m_StackOpenedUI.Remove((int)topType);
                    }
                }

                // Checks the level of the window that was found, whether or not it was just
                // closed. Closing a full-screen window also drops the shared left panel and top
                // header.
                if (tmuiBase.UIWindowLevel() == E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen)
                {
                    if (this.m_iPublicNewLeftUILogic != null && this.m_iPublicNewLeftUILogic.isOpen())
                    {
                        this.m_iPublicNewLeftUILogic.Close();
                        this.m_iPublicNewLeftUILogic = null;
                    }

                    if (this.m_iPublicTopUILogic != null && this.m_iPublicTopUILogic.isOpen())
                    {
                        this.m_iPublicTopUILogic.Close();
                        this.m_iPublicTopUILogic = null;
                    }
                }
            }
        }

        /// <summary>
        /// Sends each open stacked window at the MsgBox, NormalFullScreen or NormalTop level
        /// through DalbeNo.UI to be closed. The list itself is not edited here.
        /// </summary>
        private void CloseAllUIInStack()
        {
            if (this.m_StackOpenedUI != null)
            {
                for (int i = 0; i < m_StackOpenedUI.Count; i++)
                {
                    E_UIWindows_Type topType = (E_UIWindows_Type)m_StackOpenedUI[i];
                    TMUIBase tmuiBase = null;
                    UIDic.TryGetValue((int)topType, out tmuiBase);

                    if (tmuiBase != null && tmuiBase.isOpen())
                    {
                        if (topType != E_UIWindows_Type.NONE)
                        {
                            E_UIWindow_Level lv = tmuiBase.UIWindowLevel();
                            if (lv == E_UIWindow_Level.E_UIWindow_Level_MsgBox
                                || lv == E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen
                                || lv == E_UIWindow_Level.E_UIWindow_Level_NormalTop)
                            {
                                DalbeNo.UI(topType, false, false);
                            }
                        }
                        else
                        {
                            // An entry whose type is NONE is closed directly, not through
                            // DalbeNo.UI.
                            tmuiBase.Close();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 隐藏其余全屏界面所有在10层左右的UI
        /// </summary>
        public void HideAllMainCloseUI()
        {
            // Acts only when the current window is registered, at NormalFullScreen level, and has
            // a title entry. Any other current window leaves the main-screen widgets as they are.
            if (UIDic.ContainsKey(curOpenWindowType))
            {
                TMUIBase ui = UIDic[curOpenWindowType];
                if (ui != null && ui.UIWindowLevel() == E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen && UINameDic.ContainsKey(curOpenWindowType))//只有在场景界面才有效
                {
                    // When the closemaincode parameter is "1", widgets are hidden by toggling
                    // bSetVisible. Any other value moves their panels out of view instead.
                    bool isFullHide = ConfigSystemParam.GetSystemParamByName("closemaincode", true) == "1";
                    TMUIBase tmuIt = null;
                    // Whatever the previous call hid is restored first, so a repeated call does
                    // not move a panel twice. For example, a panel at y = 0 goes to -2000, and a
                    // second call brings it back to 0 before moving it to -2000 again.
                    for (int i = 0; i < hideUIList.Count; i++)
                    {
                        tmuIt = hideUIList[i];
                        if (tmuIt != null)
                        {
                            if (isFullHide)
                            {
                                tmuIt.bSetVisible = true;
                            }
                            else
                            {
                                if (tmuIt.aTmUIPanel != null)
                                {
                                    // The panel's local y and the MyUIAnchor offset both move by
                                    // the same 2000, so the anchor does not pull the panel back.
                                    // The restore adds exactly what the hide took away.
                                    tmuIt.aTmUIPanel.gameObject.transform.localPosition = new UnityEngine.Vector3(tmuIt.aTmUIPanel.gameObject.transform.localPosition.x, tmuIt.aTmUIPanel.gameObject.transform.localPosition.y + 2000, tmuIt.aTmUIPanel.gameObject.transform.localPosition.z);
                                    MyUIAnchor tempAnchor = tmuIt.aTmUIPanel.gameObject.GetComponent<MyUIAnchor>();
                                    if (tempAnchor != null)
                                    {
                                        tempAnchor.offset.y += 2000;
                                    }
                                }
                                else
                                {
                                    tmuIt.bSetVisible = true;
                                }
                            }
                        }
                    }
                    tmuIt = null;
                    hideUIList.Clear();

                    if (m_StackOpenedUI != null)
                    {
                        for (int i = 0; i < m_StackOpenedUI.Count; i++)
                        {
                            E_UIWindows_Type tempType = (E_UIWindows_Type)m_StackOpenedUI[i];
                            TMUIBase tmuiBase = null;
                            UIDic.TryGetValue((int)tempType, out tmuiBase);

                            // Only open, currently visible MainUIClose windows on the stack are
                            // hidden. Each is recorded once in hideUIList so ShowAllMainCloseUI
                            // can undo exactly these.
                            if (tmuiBase != null && tmuiBase.isOpen() && tmuiBase.bSetVisible && !hideUIList.Contains(tmuiBase) && tmuiBase.UIWindowLevel() == E_UIWindow_Level.E_UIWindow_Level_MainUIClose)
                            {
                                hideUIList.Add(tmuiBase);
                                if (isFullHide)
                                {
                                    tmuiBase.bSetVisible = false;
                                }
                                else
                                {
                                    if (tmuiBase.aTmUIPanel != null)
                                    {
                                        tmuiBase.aTmUIPanel.gameObject.transform.localPosition = new UnityEngine.Vector3(tmuiBase.aTmUIPanel.gameObject.transform.localPosition.x, tmuiBase.aTmUIPanel.gameObject.transform.localPosition.y - 2000, tmuiBase.aTmUIPanel.gameObject.transform.localPosition.z);
                                        MyUIAnchor tempAnchor = tmuiBase.aTmUIPanel.gameObject.GetComponent<MyUIAnchor>();
                                        if (tempAnchor != null)
                                        {
                                            tempAnchor.offset.y -= 2000;
                                        }
                                    }
                                    else
                                    {
                                        tmuiBase.bSetVisible = false;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 隐藏其余全屏界面所有在10层左右的UI的恢复
        /// </summary>
        public void ShowAllMainCloseUI()
        {
            // Undoes HideAllMainCloseUI using the mode read now. If closemaincode changed between
            // the two calls, the restore follows the new mode, not the one used to hide.
            if (m_StackOpenedUI != null)
            {
                bool isFullHide = ConfigSystemParam.GetSystemParamByName("closemaincode", true) == "1";
                TMUIBase tmuIt = null;
                for (int i = 0; i < hideUIList.Count; i++)
                {
                    if (hideUIList[i] != null){
                        tmuIt = hideUIList[i];
                        if (isFullHide)
                        {
                            tmuIt.bSetVisible = true;
                        }
                        else
                        {
                            if (tmuIt.aTmUIPanel != null)
                            {
                                tmuIt.aTmUIPanel.gameObject.transform.localPosition = new UnityEngine.Vector3(tmuIt.aTmUIPanel.gameObject.transform.localPosition.x, tmuIt.aTmUIPanel.gameObject.transform.localPosition.y + 2000, tmuIt.aTmUIPanel.gameObject.transform.localPosition.z);
                                MyUIAnchor tempAnchor = tmuIt.aTmUIPanel.gameObject.GetComponent<MyUIAnchor>();
                                if (tempAnchor != null)
                                {
                                    tempAnchor.offset.y += 2000;
                                }
                            }
                            else
                            {
                                tmuIt.bSetVisible = true;
                            }
                        }
                    }
                }
            }

            // The MingXiang award bar is made visible even if it was never hidden.
            if (MingXiangAwardBarUILogic.Instance != null)
            {
                MingXiangAwardBarUILogic.Instance.bSetVisible = true;
            }

            // Cleared whether or not the restore ran, so the next hide starts from an empty list.
            hideUIList.Clear();

        }

        //记录被隐藏的UI
        List<TMUIBase> hideUIList = new List<TMUIBase>();

        /// <summary>
        /// 判断UI栈中是否有全屏UI打开
        /// </summary>
        /// <returns></returns>
        public bool GetIsFullScreenUIOpen()
        {
            // True when any open stacked window reports IsFullscreenUI. Unlike ExistFullScreenUI,
            // the NormalFullScreen level alone does not count.
            if (m_StackOpenedUI != null)
            {


                for (int i = 0; i < m_StackOpenedUI.Count; i++)
                {
                    E_UIWindows_Type tempType = (E_UIWindows_Type)m_StackOpenedUI[i];
                    TMUIBase tmuiBase = null;
                    UIDic.TryGetValue((int)tempType, out tmuiBase);

                    if (tmuiBase != null && tmuiBase.isOpen() && tmuiBase.IsFullscreenUI())
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 关闭UI栈里的所有全屏UI
        /// </summary>
        public void CloseAllFullScreenUI()
        {
            // Closes each open stacked window marked full-screen through DalbeNo.UI, leaving the
            // stack to that close path.
            for (int i = 0; i < m_StackOpenedUI.Count; i++)
            {
                E_UIWindows_Type tempType = (E_UIWindows_Type)m_StackOpenedUI[i];
                TMUIBase tmuiBase = null;
                UIDic.TryGetValue((int)tempType, out tmuiBase);

                if (tmuiBase != null && tmuiBase.isOpen() && tmuiBase.IsFullscreenUI())
                {
                    DalbeNo.UI(tempType, false, false);
                }
            }
        }
    }
}
