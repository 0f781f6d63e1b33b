/*
 * Holds the client-side state for the current account, role and scene as one mutable object. The
 * role itself is not stored here; it is read through GameInstance.Game.CurrentSession. Everything
 * else lives in public fields that other code fills and reads back. Static helpers in Global work
 * on these fields through Global.Data: they create the null-started pack lists on first add and
 * read MapLimitUsedSecs, OnLineTimeBagGrid and AutoFightData. A list that is still null means
 * nothing has been stored yet, so readers must check for null. The collections created up front
 * only stop being non-null if some code replaces them.
 */
using System;
using System.Collections.Generic;
using AldaRix.Common;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Scene;
using Server.Data;
using UnityEngine;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 游戏数据: 当前角色和场景中的各种数据. Global.Data与Super.GData是同一个对象
    /// </summary>
    public partial class GData
    {
        #region 账号和角色

        /// <summary>
        /// 当前角色数据, 与GameInstance.Game.CurrentSession.roleData是同一个
        /// </summary>
        public RoleData roleData
        {
            // Reads through to the session on every access instead of caching, so a session change
            // is seen at once; with no game instance the getter yields null and the setter below
            // does nothing.
            get { return (null != GameInstance.Game) ? GameInstance.Game.CurrentSession.roleData : null; }
            set
            {
                if (null != GameInstance.Game)
                {
                    GameInstance.Game.CurrentSession.roleData = value;
                }
            }
        }

        /// <summary>
        /// RoleID, RoleName and RoleSex copy roleData into a local so one null check covers the
        /// read, and fall back to -1, an empty string and 0 when no role is loaded.
        /// </summary>
        public int RoleID
        {
            get
            {
                RoleData rd = roleData;
                return (null != rd) ? rd.RoleID : -1;
            }
        }

        public string RoleName
        {
            get
            {
                RoleData rd = roleData;
                return (null != rd) ? rd.RoleName : string.Empty;
            }
        }

        public int RoleSex
        {
            get
            {
                RoleData rd = roleData;
                return (null != rd) ? rd.RoleSex : 0;
            }
        }

        /// <summary>
        /// 平台用户ID(登录服务器返回)
        /// </summary>
        public string UserID
        {
            // Both session strings fall back to an empty string, not null, when no game instance
            // exists, so callers can compare or concatenate them without a null check.
            get { return (null != GameInstance.Game) ? GameInstance.Game.CurrentSession.UserID : string.Empty; }
        }

        /// <summary>
        /// 平台ID
        /// </summary>
        public string GamePingTaiID
        {
            get { return (null != GameInstance.Game) ? GameInstance.Game.CurrentSession.GamePingTaiID : string.Empty; }
        }

        /// <summary>
        /// 当前选中的游戏服务器ID
        /// </summary>
        public int GameServerID = 0;

        /// <summary>
        /// 服务器列表
        /// </summary>
        public XuanFuServerData ServerData = null;

        /// <summary>
        /// 是否第一次进入游戏服务器
        /// </summary>
        public bool FirstEnterGameServer = true;

        /// <summary>
        /// GM权限
        /// </summary>
        public int GMAuth = 0;

        public PlatformUserData RolePlatformData = null;

        /// <summary>
        /// Level caps and the world experience bonus start at 0 and keep it until assigned; nothing
        /// in this class derives them.
        /// </summary>
        public int ServerMaxLevel = 0;
        public int PlayerMaxLevel = 0;
        public int WorldExpAdd = 0;

        #endregion 账号和角色

        #region 场景

        /// <summary>
        /// 是否已进入游戏(地图加载完成)
        /// </summary>
        public bool PlayGame = false;

        /// <summary>
        /// Scene references start unset and are filled elsewhere; a null GameScene means no scene
        /// object has been assigned yet.
        /// </summary>
        public bool isInScene = false;

        public GScene GameScene = null;

        public PlayZone PlayZoneRoot = null;

        public PlayZone GlobalPlayZone = null;

        /// <summary>
        /// Movement and UI gate flags; LeaderCanMove starts true so the leader may move before
        /// anything clears it, the others start false.
        /// </summary>
        public bool WaitingForMapChange = false;
        public bool WaitingForSystemHelp = false;
        public bool LeaderCanMove = true;
        public bool LeaderSkillMoving = false;
        public bool LeaderTeleporting = false;
        public bool DisableAutoRoad = false;
        public bool DisableRoleInfo = false;

        /// <summary>
        /// TargetNpcID uses -1 for no target, while the two map codes stay 0 until assigned.
        /// </summary>
        public int LastMapCode = 0;
        public int MapCodeAtDeath = 0;
        public int TargetNpcID = -1;

        /// <summary>
        /// 最后一次点击的NPC
        /// </summary>
        public NPCData npcData = null;

        /// <summary>
        /// Per-scene sprite tables keyed by int, created empty so lookups work before the first
        /// update; nothing in this class clears them when the scene changes.
        /// </summary>
        public Dictionary<int, RoleData> OtherRoles = new Dictionary<int, RoleData>();
        public Dictionary<int, MonsterData> SystemMonsters = new Dictionary<int, MonsterData>();
        public Dictionary<int, BiaoCheData> BiaoChes = new Dictionary<int, BiaoCheData>();
        public Dictionary<int, JunQiData> JunQis = new Dictionary<int, JunQiData>();
        public Dictionary<int, FakeRoleData> FakeRoles = new Dictionary<int, FakeRoleData>();
        public Dictionary<int, StatueRoleData> StatueRoles = new Dictionary<int, StatueRoleData>();

        /// <summary>
        /// 查看的其他角色的数据
        /// </summary>
        public RoleData OtherRoleData = null;

        /// <summary>
        /// 最后攻击主角的角色
        /// </summary>
        public int nAttackRoleID = -1;
        /// <summary>
        /// Paired with nAttackRoleID; both keep their empty values, -1 and an empty string, until
        /// an attacker is recorded.
        /// </summary>
        public string strAttackName = string.Empty;
        public bool isShowDead = false;
        public bool isPickingUp = false;

        public int curCaiJiNum = 0;
        public long CangBaoTuDBID = 0;
        public RoadItem CangBaoTuPoint = null;

        /// <summary>
        /// Activity-in-progress flags, all false until set.
        /// </summary>
        public bool IsArenaBattling = false;
        public bool IsYanHuangBattling = false;
        public bool IsDoingZaJinDan = false;
        public bool IsDoingJingLingZhaoHuan = false;

        public List<RoleDamage> BattleScoreList = null;
        public long LastUpdateBattleScoreListTicks = 0;

        public int MeditateState = 0;
        public int MeditateSecs1 = 0;
        public int MeditateSecs2 = 0;
        public int XiuXingSecs = 0;

        /// <summary>
        /// CopyFightID is null rather than empty while unset, so test it with string.IsNullOrEmpty.
        /// </summary>
        public string CopyFightID = null;

        /// <summary>
        /// 是否正在换线
        /// </summary>
        public bool IsChangingLine = false;

        /// <summary>
        /// 当前自动寻路的路线(跨地图时每张地图一段)
        /// </summary>
        public ListView<RoadItem> AutoRoadItemsList = null;

        /// <summary>
        /// 各地图的传送点(自动寻路跨地图用)
        /// </summary>
        public Dictionary<int, MapTeleports> MapTeleportsDict = null;

        /// <summary>
        /// 限时地图今天已停留的秒数
        /// </summary>
        public Dictionary<int, long> MapLimitUsedSecs = new Dictionary<int, long>();

        #endregion 场景

        #region 属性

        public EquipPropsData CurrentPropData = null;

        public double[] CurrentRolePropFields = null;

        public int ClearPKPointCount = 0;

        /// <summary>
        /// LevelUpExperienceList stays null until loaded, whereas LevelUpExpProportionList starts
        /// as an empty dictionary; readers of the array need a null check.
        /// </summary>
        public long[] LevelUpExperienceList = null;

        public Dictionary<int, double> LevelUpExpProportionList = new Dictionary<int, double>();

        public int iLevel = 0;

        #endregion 属性

        #region 设置

        /// <summary>
        /// Settings objects get their own defaults at construction; Global.CopyAutoFight clones
        /// AutoFightData and Global's auto-pick helpers read and write its pick switches.
        /// </summary>
        public SystemSettingData SysSetting = new SystemSettingData();

        public LocalAutoFightData AutoFightData = new LocalAutoFightData();

        /// <summary>
        /// 主界面快捷键
        /// </summary>
        public QuickKeyItem[] MainQuickKeyItems = new QuickKeyItem[10];

        /// <summary>
        /// Prompt and auto-action switches default to true, except isChuanDaoIgnoreAward which
        /// starts false; AutoActivityTip is an int starting at 1.
        /// </summary>
        public bool AutoAlertBackpackIsFull = true;
        public bool AutoAlertDouble = true;
        public bool AutoTen = true;
        public bool AutoChuanCheng = true;
        public bool AutoSweep = true;
        public bool AutoBuyGood = true;
        public bool AutoJiaoYiHang = true;
        public bool ShowBuyMarryRing = true;
        public bool AutoRelife = true;
        public bool AutoDonate = true;
        public bool AutoZhuLing = true;
        public bool AutoLingYu = true;
        public bool AutoGodHead = true;
        public bool AutoThearchy = true;
        public bool AutoHolyShield = true;
        public bool AutoOneKeyTask = true;
        public bool isChuanDaoIgnoreAward = false;
        public bool ShowPKModeMsg = true;
        public int AutoActivityTip = 1;

        /// <summary>
        /// EMailAutoDel is the only switch in this group that starts false.
        /// </summary>
        public bool JingLianTips = true;
        public bool WingUpAlert = true;
        public bool EMailAutoDel = false;

        #endregion 设置

        #region 物品

        /// <summary>
        /// Pack lists start null; the Global.Add helpers create them on first add, and Global
        /// lookups treat a null list as empty and return null.
        /// </summary>
        public List<GoodsData> SaleGoodsDataList = null;
        public List<GoodsData> OtherSaleGoodsDataList = null;
        public List<GoodsData> PortableGoodsDataList = null;
        public List<GoodsData> JinDanGoodsDataList = null;
        public List<GoodsData> JingLingGoodsDataList = null;
        public List<GoodsData> ZhongShenGoodsDataList = null;
        public List<GoodsData> NewCangKuGoodsDataList = null;
        /// <summary>
        /// equipPet is what Global.GetJingLingPrepareGoodsDataByDbID searches and stays null until
        /// assigned, while allPet starts as an empty list.
        /// </summary>
        public List<GoodsData> equipPet = null;
        public List<GoodsData> allPet = new List<GoodsData>();
        /// <summary>
        /// Global.AddPetData creates this list on first add and keeps at most one entry per DbID
        /// when entries arrive through it.
        /// </summary>
        public List<PetData> PetsDataList = null;
        public List<GoodsData> YuansuGoodsDataList = null;
        public List<GoodsData> YuansuUsingGoodsDataList = null;
        public List<GoodsData> XiuXingGoodsDataList = null;
        public List<GoodsData> BaoShiGoodsDataList = null;

        /// <summary>
        /// 查看别人的包裹时的物品
        /// </summary>
        public List<GoodsData> ViewGoodsPackDataList = null;

        /// <summary>
        /// 身上穿戴的物品(按DbID)
        /// </summary>
        public Dictionary<long, GoodsData> RoleUsingGoodsDataList = new Dictionary<long, GoodsData>();

        /// <summary>
        /// 坐骑装备(按DbID)
        /// </summary>
        public Dictionary<long, GoodsData> MountUsingGoodsDataList = new Dictionary<long, GoodsData>();

        public List<int> FirstNewGoodsIDList = new List<int>();

        /// <summary>
        /// Only the outer dictionary is created here; each inner dictionary must be created by
        /// whatever code fills it.
        /// </summary>
        public Dictionary<int, Dictionary<int, EquipGemTypeData>> roleStoneData = new Dictionary<int, Dictionary<int, EquipGemTypeData>>();

        public List<EpigraphSuitData> listEpigraphSuitData = null;

        /// <summary>
        /// 复活用的物品ID
        /// </summary>
        public int AliveGoodsID = 0;

        /// <summary>
        /// ExchangeID uses -1 for no exchange in progress.
        /// </summary>
        public int ExchangeID = -1;
        public ExchangeData ExchangeDataItem = null;
        public StallData StallDataItem = null;
        public StallData OtherStallDataItem = null;
        public int RoleSalesWindowCount = 0;

        /// <summary>
        /// Online-time counters start at 0; Global.AutoExpandBagGrid compares OnLineTimeBagGrid
        /// against RoleData.OpenGridTime to decide when to request a free bag slot.
        /// </summary>
        public long OnLineTimeBagGrid = 0;
        public long OnLineTimePortableGrid = 0;
        public long OnLineTimeCangKuGrid = 0;

        #endregion 物品

        #region 社交

        /// <summary>
        /// FriendDataList and FriendApplyList start null, while FriendRecommendDataList starts
        /// empty and is replaced every time SearchFriendDataList is set.
        /// </summary>
        public List<FriendData> FriendDataList = null;
        public List<FriendData> FriendRecommendDataList = new List<FriendData>();
        public List<FriendapplyProperty> FriendApplyList = null;
        private SearchFriendData _SearchFriendDataList = null;

        /// <summary>
        /// 搜索或推荐到的角色; 设置时推荐列表 (FriendRecommendDataList) 换成其中的角色 (同一个列表)
        /// </summary>
        public SearchFriendData SearchFriendDataList
        {
            get { return _SearchFriendDataList; }
            set
            {
                _SearchFriendDataList = value;
                // Takes the incoming FriendDataList instance without copying it, so later edits
                // through either reference are seen by both; a null value or null inner list gives
                // a new empty list, so this setter never leaves the recommendation list null.
                FriendRecommendDataList = (null != value && null != value.FriendDataList) ? value.FriendDataList : new List<FriendData>();
            }
        }

        public FriendsSearchResultDataSource SearchFriendDataType;

        public CopyTeamData CurrentCopyTeamData = null;
        /// <summary>
        /// Plain lists created empty; items stay in the order they were added.
        /// </summary>
        public List<TeamUIItem> TeamUIItemQueue = new List<TeamUIItem>();
        public List<BangHuiUIItem> BangHuiUIItemQueue = new List<BangHuiUIItem>();
        public Dictionary<int, int> BangHuiZhiWeiData = null;
        public BangHuiEnemyListData mBangHuiEnemyListData = null;
        public BangHuiLeagueData mBangHuiLeagueData = null;
        public BangHuiDaTiData DaTiData = null;

        /// <summary>
        /// qieCuoQueue stays null until assigned, so readers must check it.
        /// </summary>
        public DictionaryView<int, ChallengeInviteDataInfo> qieCuoQueue = null;

        public QWSendList QWSendListData = null;

        public List<BulletinMsgData> BulletinMsgDataList = new List<BulletinMsgData>();

        #endregion 社交

        #region 活动

        public HuodongData MyHuoDongData = null;
        public MallSaleData MallData = null;
        public ActivitiesData ActivitData = null;
        public string[] firstState = null;
        public string[] leijiState = null;
        public SecreStoreInfo secreStoreInfo = null;
        public SecreStoreInfo newSecreStoreInfo = null;
        public PrestigeMedalData adendaData = null;
        public bool xinFuKuangHuanIsOpen = false;
        /// <summary>
        /// The two time strings start empty rather than null.
        /// </summary>
        public string xinfuKuangHuanStartTime = string.Empty;
        public string xinfuKuangHuanEndTime = string.Empty;
        public HashSet<int> ShiJieBossSet = null;
        /// <summary>
        /// These fields are typed as object, so readers must cast them to the type that was stored.
        /// </summary>
        public object ExpFuBenInfo = null;
        public object keyHolyData = null;
        public object CurrentDJRoomData = null;
        public object CurrentDJRoomRolesData = null;

        public List<AntiAddictionData> AntiAddictDataList = new List<AntiAddictionData>();

        public ForbidFunInfoList forbidFunInfoList = null;

        /// <summary>
        /// 禁用功能查询的缓存(功能ID -> 禁用信息, null表示未禁用)
        /// </summary>
        public Dictionary<int, ForbidFunInfo> CacherFunInfoItems = new Dictionary<int, ForbidFunInfo>();

        #endregion 活动
    }
}
