using Server.Protocol;
using System;
using System.Collections;
using System.Collections.Generic;
using Server.Tools;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Network.Tools;
using AldaRix.Drawing;
using AldaRix.GameEngine.Common;
using AldaRix.GameEngine.GameCore;
using AldaRix.GameFramework.Logic;

using Server.Data;
using Mellalia.Contract;
using ProtoBuf; 
using Ionic.Zlib;
using Mellalia.Xml;
using UnityEngine;
using System.Security.Cryptography;

namespace AldaRix.GameEngine.Logic
{
    public static partial class Global
    {
        public const string LOGIN_SCENE_FILE_NAME = "000a_denglu.unity3d";
        public const string LOGIN_SCENE_NAME = "000a_denglu";

        public const int OpenGridSecondPerYuanBao = 300;


        public static System.Action VerifySuccess;//如果需要验证，验证成功的事件。比如每天第一次登录，领取每日登录奖励时候，验证成功后要马上去领取
        public static bool HideFunctionbyTencen = false;
        public static int TmpZhiXianTaskId = 0;

        public static bool CanGetWuZiCaiJiTask = false;

        public static Point destination = new Point(-1, -1);

        public static int destinationMapCode = -1;

        public static Dictionary<string, string> RootParams = new Dictionary<string, string>(); //系统引导，如果需要和后台交互，会在这个参数中记录状态

        public static string CustomServiceQQ = string.Empty;

        public static StageSL MainStage = null;

        public static StageSL GlobalMainWindow = null;

        public static bool DisableInput = false;

        public static Action<bool> OnAudioCloseOrOpen = null; //当游戏设置关闭了游戏声音的时候或打开的时候发该事件
        /// <summary>
        /// Reads and writes the flag stored in Global.Data.SysSetting. The flag only persists once
        /// Data and its SysSetting exist.
        /// </summary>
        public static bool CloseGameAudio
        {
            get
            {
                // Before Data or SysSetting is loaded, the getter reports false instead of
                // throwing.
                if (Global.Data != null && Global.Data.SysSetting != null)
                {
                    return Global.Data.SysSetting.mCloseGameAudio;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                if (Global.Data != null && Global.Data.SysSetting != null)
                {
                    Global.Data.SysSetting.mCloseGameAudio = value;
                }
                // The event fires even when the value could not be stored because Data or
                // SysSetting was null. In that case listeners receive the new value, but the
                // getter keeps returning false.
                if (Global.OnAudioCloseOrOpen != null)
                {
                    Global.OnAudioCloseOrOpen(value);
                }
            }
        }


        public static int LockedSpriteID
        {
            get;
            set;
        }

        /// <summary>
        /// 当前观战人的角色ID
        /// </summary>
        public static int ViewSpriteID
        {
            get;
            set;
        }

        public static bool g_bReconnRoleManager = false;


        public static string g_strUserName = "";    // 登录帐号

        public static string g_strPassWord = "";    // 登录帐号所对应的密码




        public static int g_nReconnTimes = 0;       // 重连的次数

        public static bool g_bIsYaoQingCeShi = false;// 是否打开邀请码测试缺省是不打开的

        public static long g_nLoginTime = 0;

        public static long g_nLoginTime2 = 0;

        public static bool g_bIsYaoPinTip = false;

        public static bool g_bIsTipsShowCuiHuiBtn = false;


        public static StallStateType g_StallStateType = StallStateType.StallNull;

        public static bool IsMainCamera = true;
        public static UnityEngine.Camera MainCamera = null;
        public static UnityEngine.Camera UICamera = null;
        public static UnityEngine.Camera ModalCamera = null;
        public static UnityEngine.Camera DecorationUICamera = null;
        public static UnityEngine.Light DirectLight = null;

        /// <summary>
        /// 登录场景3d文件的加载器
        /// </summary>
        public static AssetBundle Login3DBakMapLoader = null;
        /// <summary>
        /// Four slots, all null until assigned. An index outside 0 to 3 throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static AssetBundle[] RoleCreate3DBakMap = new AssetBundle[4];

        public static bool HaveYanHui = false;

        //记录所有的区服列表数据
        public static List<LineData> LineDataList = null;
        public static LineData CurrentListData = null;

        //UI数据类
        public static GData Data = null;

        //记录当前的地图数据
        public static GMapData CurrentMapData = null;

        private static string m_ChatVoiceServerURL = string.Empty;
        public static string ChatVoiceServerURL
        {
            get
            {
                return m_ChatVoiceServerURL;
            }

            set
            {
                if (value.StartsWith("http://") || value.StartsWith("https://"))
                {
                    m_ChatVoiceServerURL = value;
                }
                else
                {
                    m_ChatVoiceServerURL = "http://" + value;
                }
            }
        }

        private static string m_PushServerURL = string.Empty;
        public static string PushServerURL
        {
            get
            {
                return m_PushServerURL;
            }

            set
            {
                if (value.StartsWith("http://") || value.StartsWith("https://"))
                {
                    m_PushServerURL = value;
                }
                else
                {
                    m_PushServerURL = "http://" + value;
                }
            }
        }

        //帐号验证服务器
        private static string m_strVerifyAccountServerURL = string.Empty;
        //充值服务器
        private static string m_strPayServerURL = string.Empty;
        /// <summary>
        /// 平台地址, 获取平台列表, 官方充值, 客服中心用 20130801
        /// </summary>
        private static string m_ServerListURL = string.Empty;

        private static string m_RecommondServerListURL = string.Empty;
        
        private static List<string> mBackUpServerListIP = null;
        /// <summary>
        /// 备胎平台地址, 只用获取平台列表用 20160802
        /// </summary>
        private static string m_ServerListURLSecond = string.Empty;
        /// <summary>
        /// 验证服务器的URL
        /// </summary>
        public static string VerifyAccountServerURL
        {
            get
            {
                return m_strVerifyAccountServerURL;
            }
            // Same scheme rule as the other URL setters, written as three branches. The http and
            // https branches both store the value unchanged.
            set
            {
                if (value.StartsWith("http://"))
                {
                    m_strVerifyAccountServerURL = value;                    
                }
                else if (value.StartsWith("https://"))
                {
                    m_strVerifyAccountServerURL = value;
                }
                else
                {
                    m_strVerifyAccountServerURL = "http://" + value; 
                }
            }
        }

        /// <summary>
        /// 充值服务器的URL
        /// </summary>
        public static string PayServerURL
        {
            get { return m_strPayServerURL; }
            set
            {
                if (value.StartsWith("http://"))
                {
                    m_strPayServerURL = value;
                }
                else if (value.StartsWith("https://"))
                {
                    m_strPayServerURL = value;
                }
                else
                {
                    m_strPayServerURL = "http://" + value;
                }
            }
        }

        /// <summary>
        /// 获取平台列表URL 20130801
        /// </summary>
        public static string ServerListURL
        {
            get
            {
                return m_ServerListURL;
            }
            // The getter returns an empty string until a value has been set, because the backing
            // field starts as string.Empty.
            set
            {
                if (value.StartsWith("http://") || value.StartsWith("https://"))
                {
                    m_ServerListURL = value;
                }
                else
                {
                    m_ServerListURL = "http://" + value;
                }
            }
        }

        public static string RecommondServerListURL
        {
            get
            {
                return m_RecommondServerListURL;
            }
            set
            {
                if (value.StartsWith("http://") || value.StartsWith("https://"))
                {
                    m_RecommondServerListURL = value;
                }
                else
                {
                    m_RecommondServerListURL = "http://" + value;
                }
            }
        }

        public static List<string> BackUpServerListIP
        {
            get
            {
                // On first access, the list is built from the comma-split config value. Later
                // reads return the same list instance, so a caller that changes it changes what
                // every later caller sees. There is no setter, so the list is never reloaded.
                if (mBackUpServerListIP == null)
                {
                    string[] serverIPs = ConfigSystemParam.GetStringArray("GetServerListBackUpIP", new char[]{ ',' });
                    mBackUpServerListIP = new List<string>(serverIPs);
                }
                return mBackUpServerListIP;
            }
        }

        /// <summary>
        /// 备胎平台列表URL 20160802
        /// </summary>
        public static string ServerListURLSecond
        {
            get
            {
                return m_ServerListURLSecond;
            }
            // Same normalisation as ServerListURL, kept in its own backing field so the two list
            // addresses can differ.
            set
            {
                if (value.StartsWith("http://") || value.StartsWith("https://"))
                {
                    m_ServerListURLSecond = value;
                }
                else
                {
                    m_ServerListURLSecond = "http://" + value;
                }
            }
        }

        private static string m_appealUrl = string.Empty;
        /// <summary>
        /// url地址
        /// 申诉地址 20150911
        /// </summary>
        public static string AppealURL
        {
            get
            {
                return m_appealUrl;
            }
            // Same scheme rule as the other URL setters, applied to the backing field m_appealUrl.
            set
            {
                if (value.StartsWith("http://") || value.StartsWith("https://"))
                {
                    m_appealUrl = value;
                }
                else
                {
                    m_appealUrl = "http://" + value;
                }
            }
        }

        /// <summary>
        /// DateTime.MinValue means "not built yet" to the DateTime1970 getter, which replaces it on
        /// first read.
        /// </summary>
        private static DateTime dateTime1970 = DateTime.MinValue;

        public static bool IsInSafeRegion = true;

        public static int ShenqiZaizaoSuit = 10;

        /// <summary>
        /// CacheMapCode and CacheMapClass start as a pair, -999 with SceneUIClasses.None.
        /// </summary>
        private static int CacheMapCode = -999;
        private static SceneUIClasses CacheMapClass = SceneUIClasses.None;

        private static List<int> NoTeamList = new List<int>() { 20, 49, 50, 51, 52, 53, 47, 17, 60, 65, 16, 43, 18, 9, 12, 14, 13, 1 };

        private static int mapCode_XuezhanDifu = 0;
        private static int shaChengMapCode = 0;
        private static int palaceMapCode = 0;
        private static List<int> GuMuMapList = null;
        private static Dictionary<int, int> GuMuMaplevelList = null;
        private static int mapCode_YanhuangZhanchang = 0;


        /// <summary>
        /// 登录方式判定
        /// </summary>
        /// <returns></returns>
        public static string GetLoginMode()
        {
            // The platform name check comes first, so on the "TM" platform the result is "0"
            // without consulting the parameter lookup. Otherwise the result is whatever
            // Super.GetXapParamByName returns for "login", with "0" passed as its second argument.
            if (PlatSDKMgr.PlatName == "TM")
            {
                return "0";
            }
            return Super.GetXapParamByName("login", "0");
        }

        /// <summary>
        /// 加载成功的当前地图bake媒体库
        /// </summary>
        public static AssetBundle CurrentMapLoader
        {
            // Both accessors pass straight through to AssetBundleManager, and Global keeps no
            // copy. A value set here is therefore the same one AssetBundleManager reads.
            get
            {
                return AssetBundleManager.CurrentMapLoader;
            }

            set
            {
                AssetBundleManager.CurrentMapLoader = value;
            }

        }
        
        /// <summary>
        /// 加载成功的当前地图设置文件的媒体库
        /// </summary>
        public static AssetBundle CurrentMapSettingsLoader
        {
            get
            {
                return AssetBundleManager.CurrentMapSettingsLoader;
            }

            // Same pass-through as CurrentMapLoader, for the map settings bundle.
            set
            {
                AssetBundleManager.CurrentMapSettingsLoader = value;
            }
        }


        public static BitmapData GetGameResImage(string uri)
        {
            // The uri is first rewritten by PathUtils.GetGameResImageURL. A new BitmapData is then
            // handed to a Downloader, which is asked to fetch the resource with Context.ResSwfVer.
            // The method returns that same BitmapData object straight after the request call, not
            // a separate result.
            uri = PathUtils.GetGameResImageURL(uri);
            BitmapData bd = new BitmapData(0, 0, true, 0xFFFFFFFF);
            Downloader loader = new Downloader(bd);
            loader.GetResourceByVer(uri, Context.ResSwfVer, false);
            return bd;
        }
        public static BitmapData GetLoginResImage(string uri)
        {
            // The uri is ignored and null is always returned, so callers must handle a null
            // bitmap.
            return null;
        }

        /// <summary>
        /// Static field initialisers call TMLocalization.Get once, when the Global type is
        /// initialised. The strings therefore reflect whatever language data is available at that
        /// moment and do not change afterwards.
        /// </summary>
        public static string[] BattleBufferNames = new string[]
        {
            TMLocalization.Get("STR_NUZHANBAOLIWANG129"),
        };

        /// <summary>
        /// 飞升成功英雄属性名称(客户端自己配)
        /// </summary>
        public static string[] HorsePropXmlNames = new string[] 
        { 
           "WuGong",
           "WuFang",
           "MoGong",
           "MoFang",
           "BaoJi",
           "MingZong",
           "ShanBi",
           "ShengL",
           "MoFaL",
           "KangBao",
        };

        /// <summary>
        /// Both HorsePropXmlNames and this array hold ten entries, so the same index is in range
        /// for both.
        /// </summary>
        public static string[] HorsePropNames = new string[] 
        { 
            "AttackV", 	
            "DefenseV", 	
            "MAttackV", 	
            "MDefenseV", 
            "BurstV", 
            "HitV", 
            "DodgeV", 
            "MaxLifeV", 
            "MaxMagicV", 
            "BurstPercent", 

        };

        //html标识;
        private static string[] htmlLabelArr = new string[] { "<a", "<p", "<font", "<b", "<i" };

        /// <summary>
        /// 发送世界聊天的消息的物品ID
        /// </summary>
        public static int SendWorldMessageGoodsID = 603001;

        /// <summary>
        /// 最大可随身携带格子数
        /// </summary>
        public static int MaxPortableGridNum = 120;
        /// <summary>
        /// OpenPortableGridCost starts as an empty list, so any lookup into it finds nothing until
        /// entries are added.
        /// </summary>
        public static int OnePortableGridYuanBao = 5;
        public static List<int[]> OpenPortableGridCost = new List<int[]>();//开启随身携带物品格子价格表

        public static int OneJinDanGridYuanBao = 5;

        /// <summary>
        /// 最大可扩展的背包格子数
        /// </summary>
        public static int MaxBagGridNum = 125;

        /// <summary>
        /// 扩建背包每格的钻石价格
        /// </summary>
        public static int OneBagGridYuanBao = 10;

        /// <summary>
        /// 默认开启的背包格子数
        /// </summary>
        public static int DefaultBagGridNum = 50;

        /// <summary>
        /// 默认开启的随身可携带物品格子数
        /// </summary>
        public static int DefaultPortableGridNum = 60;

        /// <summary>
        /// 最大可携带的强化保护符数量
        /// </summary>
        public static int MaxJinDanGridNum = 120;

        /// <summary>
        /// 最大可携带的精灵保护符数量
        /// </summary>
        public static int MaxJingLingGridNum = 240;

        /// <summary>
        /// Starts empty like OpenPortableGridCost. Indexing it before it is filled throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static List<int[]> OpenBagGridCost = new List<int[]>();//开启背包格子价格表

        //临时的元素物品晶石队列
        public static Queue<GoodsData> TempYuansuGoodsDataQueue = null;
        //元素背包的最大格子数(可开启的总的格子数)
        public static int YuansuBagMaxGridCount = 100;

        /// <summary>
        /// 精脉显示用最大等级
        /// </summary>
        public static int MaxJingMaiDecoNum = 9;

        /// <summary>
        /// 精脉最大体脉等级
        /// </summary>
        public static int MaxJingMaiBodyLevel = 9;

        /// <summary>
        /// 精脉最大精脉等级
        /// </summary>
        public static int MaxJingMaiLevel = 25;
        /// <summary>
        /// 精脉每天可打通的最大次数
        /// </summary>
        public static int MaxDailyJingMaiNum = 10;
        public static int JingMaiLingZhiLuckyNum = 10;

        /// <summary>
        /// Eight localized names, resolved once at type initialisation like the other name tables
        /// here.
        /// </summary>
        public static string[] JingMaiNames = new string[] { 
            TMLocalization.Get("STR_YANGWEIMAI1958"),
            TMLocalization.Get("STR_YINWEIMAI1959"),
            TMLocalization.Get("STR_YANGQIAOMAI1960"),
            TMLocalization.Get("STR_YINQIAOMAI1961"),
            TMLocalization.Get("STR_DAIMAI1962"),
            TMLocalization.Get("STR_CHONGMAI1963"),
            TMLocalization.Get("STR_RENMAI1964"),
            TMLocalization.Get("STR_DUMAI1965")
        };

        // 精脉致满要缓存的下级信息
        private static int _CacheNextJingMaiLevel = -1;
        private static int _CacheNextJingMaiLevelNeedRoleLevel = 0;
        private static long _CacheNextJingMaiLevelNeedTongQian = 0;
        private static int _CacheNextJingMaiLevelNeedGoods = 0;
        private static int _CacheNextJingMaiLevelNeedGoodsNum = 0;
        private static int _CacheNextJingMaiLevelNeedZhenQi = 0;
        /// <summary>
        /// 传送物品
        /// </summary>
        public static int MapTransGoodsID = 32000;
        public static int MapTransGoodsID2 = 32003;

        /// <summary>
        /// 存储的敏感词语
        /// </summary>
        public static Dictionary<string, List<string>> FilterFieldsDict = null;

        /// <summary>
        /// Holds the ten full-width digit characters from zero to nine, in order, so a character's
        /// index in this string equals its digit value.
        /// </summary>
        private static string SpecialDigits = "０１２３４５６７８９";

        public static int PKValueEqPKPoints = 100;     //每一点PK值有多少个PK点
        public static int MinRedNamePKPoints = 200;  //红名起始PK点
        /// <summary>
        /// These are computed once at type initialisation from PKValueEqPKPoints, which is declared
        /// above and so already holds 100. That gives 100 * 5 = 500 here and 100 * 4 = 400 for the
        /// next field. Changing PKValueEqPKPoints at run time does not update either value.
        /// </summary>
        public static int MinEnterJailPKPoints = PKValueEqPKPoints * 5; //监禁的起始PK点
        public static int MinLeaveJailPKPoints = PKValueEqPKPoints * 4; //离开监狱的PK点
        public static int SubPKPointsPer10Seconds = 10;  //每10秒掉PK点数
        /// <summary>
        /// 2 * 60 * 1000 is evaluated in int as 120000 and then widened to long.
        /// </summary>
        public  static long MaxPurpleNameTicks = 2 * 60 * 1000;
        
        //连战光波名称;
        public static string[] LianZhanBufferNames = new string[] 
        {
            TMLocalization.Get("STR_BAILIAN1974"),
            TMLocalization.Get("STR_RUMA1975"),
            TMLocalization.Get("STR_ZHUZAI1976"),
            TMLocalization.Get("STR_BAOZOU1977"),
            TMLocalization.Get("STR_WUDI1978"),
            TMLocalization.Get("STR_YAONIE1979"),
            TMLocalization.Get("STR_ZHIZUN1980"),
            TMLocalization.Get("STR_MOZUN1981"),
            TMLocalization.Get("STR_MOSHEN1982")
        };
       
        
        
        
        public static int RenameBangQiNameNeedTongQian = 5000000; //帮旗重命名需要的铜钱
        public static int JoinBangHuiNeedLevel = 50;//进入帮会限制等级
        public static int MinDonateTongQianPerBangGong = 200000;   // 每一点帮贡需要最少几铜钱
        public static int MinDonateBangGongTongQian = 10000; //一次捐献累积帮贡的最小铜钱数值
        /// <summary>
        /// 帮旗的最大等级
        /// </summary>
        public static int MaxBangHuiFlagLevel = 4;

        /// <summary>
        /// Seven localized entries, index 0 to 6, resolved once at type initialisation.
        /// </summary>
        public static string[] WeekNums = new string[] 
        {
            TMLocalization.Get("STR_RI1966"),
            TMLocalization.Get("STR_YI1988"),
            TMLocalization.Get("STR_ER1989"),
            TMLocalization.Get("STR_SAN1990"),
            TMLocalization.Get("STR_SI1991"),
            TMLocalization.Get("STR_WU1992"),
            TMLocalization.Get("STR_LIU1993")
        }; //显示星期几

        #region 帮会战相关代码

        //存储了各个领地id对应的退出的地图编号
        private static int[] LingDiIDs2MapCodes = null;

        #endregion 帮会战相关代码

        #region 元素修改相关的

        private static int _CacheNextWuXueLevel = -1;
        private static int _CacheNextWuXueLevelNeedRoleLevel = 0;
        private static int _CacheNextWuXueLevelNeedYinLiang = 0;
        private static double _CacheNextWuXueLevelDayXiaoHao = 0.0;
        private static int _CacheNextWuXueLevelNeedWuXin = 0;

        #endregion

        /// <summary>
        /// 功能语言配置，存储所有的功能语言信息，对应客户端Language.xml存储的id。
        /// </summary>
        private static Dictionary<string, string> LangDict = null;

        /// <summary>
        /// 方法名称和配置id的映射关系（对象初始化时初始化映射关系）
        /// </summary>
        private static Dictionary<string, BufferItemTypes> FuncNameToBufferIdMap = null;

        #region 保存重复登陆之后需要等待用户选择的活动领取类型

        /// <summary>
        /// 领取充值返利
        /// </summary>
        public static bool IsLingquChongzhiFanli = false;

        #endregion 保存重复登陆之后需要等待用户选择的活动领取类型

        /// <summary>
        /// 跨服服务器开服时间
        /// </summary>
        public static DateTime _ServerStartTime = new DateTime(2000, 1, 1);  
        /// <summary>
        /// 跨服服务器合并时间
        /// </summary>
        public static DateTime _ServerMergeTime = new DateTime(2000, 1, 1);
        /// <summary>
        /// 由于节日爆竹需求需要临时存储当前的节日活动时间
        /// </summary>
        public static DateTime _JieriTime = new DateTime(2000, 1, 1);

        public static int ShaBaKeKaiFuDay = -1;      //玩家沙巴克开服天数   

        #region 图标特效角色等级存储

        public static int[] HuodongIconEffectNeedRoleLevel = null;

        #endregion 图标特效角色等级存储

        #region 缓存已经遍历过的所有的任务对话数据信息   

        private static List<XElement> _CachingTaskPlotItems = null;

        #endregion 缓存已经遍历过的所有的任务对话数据信息

        #region 假人测试

        /// <summary>
        /// 是否分配假人顶级装备
        /// </summary>
        [System.ObsoleteAttribute("假人给顶级装备，相关逻辑代码已移除")]
        public static bool CanGiveFakeEquips = false;

        /// <summary>
        /// Because of ObsoleteAttribute, every use of this field compiles with a warning carrying
        /// the given message. The field can still be read and written.
        /// </summary>
        [System.ObsoleteAttribute("假人给顶级装备，相关逻辑代码已移除")]
        public static int FakeEquipsIndex = 0;

        #endregion 假人测试

        //是否显示传送功能按钮
        public static bool ShowTeleport = false;

        //裸兰是否不能传送
        public static bool LuolanTeleport = false;



        #region 血色堡垒

        //血色城门的镜头
        private static int[] BloodCastleChengMenIDs = null;
        //血色灵官镜头
        private static int[] BloodCastleLingGuanIDs = null;

        #endregion

        public static string AppLevelUpVerCode = "1000"; //安卓应用升级版本控制代码


        #region 名贯冲脉相关

        private static bool IsLoadMingXiangExprInfo = false;

        #endregion

        //我们使用新的XMLVo方式代替XMLNode对象
        public static bool _IsUsingXMLVO = false;
        public static bool _IsUsingXMLVO_Init = false;


        #region 二级密码

        /// <summary>
        /// 是否有二级密码 -1：无， 0： 有 
        /// </summary>
        public static int HasSecondPassword = -1;
        /// <summary>
        /// 是否需要验证二级密码 -1：无， 0： 有 
        /// </summary>
        public static int NeedVerifySecondPassword = -1;
        /// <summary>
        /// 是否设置了二级密码，成功，防止reconnect后又要求安装新的密码
        /// </summary>
        public static bool IsSetSecondPassword = false;

        #endregion 二级密码

        #region 传承相关

        //传承所需要资金
        public static int[] ChuanchengMoney = null;
        //传承所需要元宝
        public static int[] ChuanchengYuanbao = null;
        #endregion 

        private static int[] LangHunYaoSaiMonsters = null;

        #region 功能屏蔽开关
        /// <summary>
        /// 是否直接屏蔽vip功能
        /// </summary>
        public static bool CloseVip = false;
        /// <summary>
        /// 是否屏蔽属性分配
        /// </summary>
        public static bool CloseAddPoint = false;
        /// <summary>
        /// 是否屏蔽活动提示
        /// </summary>
        public static bool CloseActivityHint = false;

        /// <summary>
        /// 是否屏蔽最上方菜单
        /// </summary>
        public static bool CloseTopMenu = false;

        /// <summary>
        /// 是否屏蔽 连战光波替换为 世界等级 appstore屏蔽
        /// </summary>
        public static bool CloseLianZhanGuWu = false;
        /// <summary>
        /// 是否直接屏蔽交易所功能，并将交易所从界面移除
        /// </summary>

        public static bool CloseJiaoYiSuo = false;

        /// <summary>
        /// 是否直接屏蔽提升功能
        /// </summary>
        public static bool CloseTiSheng = false;
        private static string m_AdServerUrl = string.Empty;
        #endregion

        #region PK之王

        /// <summary>
        /// 用来缓存PKKing的参数
        /// </summary>
        public static AldaRix.GameEngine.Network.MUSocketConnectEventArgs TmpPKKingData = null;
        public static Server.Data.ArenaBattleRankList tmpPKkingRoleList = null;
        public static int TmpPKKingTime1 = -1;
        public static int TmpPKKingTime2 = -1;
        public static bool IsPKKingGuanZhan = false;

        #endregion

        public static GameObject mainGameobj = null;

        #region PlatformLoginReturnGameActivity

        public static bool isShowPlReturnGameUI = false;

        public static bool isShowReturnGameAwardUI = false;



        private static List<int> tuJianList = null;
        #endregion

        #region 翻译相关
        private static string GoogleTranslateConfig = string.Empty;

        private static Dictionary<string, Dictionary<string, string>> TransResultDic = new Dictionary<string, Dictionary<string, string>>();
        #endregion

        #region  SkeletonAnimationClips 的加载和辅助

        public static bool IsLoadRoleSkeletonRes = false;

        #endregion

        #region 微端相关

        public static XElement  PersistentZIPIndexXML = null;

        

        public static bool IsMiniPackZipUpdated = false;

        public static XElement NetZIPIndexXML = null;

        #endregion

        #region 起始场景的选择切换又变了

        public static bool isSelectLanguageLogic = false;

        #endregion

        #region 2014年8月5日进入游戏提示

        public static bool isEnterGame = true;

        #endregion

        #region 屏蔽的功能

        /// <summary>
        /// 分享好有奖
        /// </summary>
        public static bool isFenXiangAward = false;

        #endregion

        #region 敌对关系判断

        /// <summary>
        /// 判断obj对于me是否是敌对的
        /// </summary>
        public static bool IsOpposition(GSprite me, GSprite obj, bool safeRegion, int mapPKMode)
        {
            // A missing side is never hostile, so every check below may dereference both sprites.
            if (me == null || obj == null)
            {
                return false;
            }

            // NPCs are never hostile, whatever the scene or PK mode.
            if (obj.SpriteType == GSpriteTypes.NPC)
            {
                return false;
            }

            if (obj.SpriteType == GSpriteTypes.JunQi)
            {
                JunQiSprite junQi = obj as JunQiSprite;
                // A flag is hostile only when it belongs to a faction (BHID > 0), the caller is
                // the Leader, and the player's Faction differs. For example, a player in faction
                // 12 sees a flag with BHID 7 as hostile, but never one with BHID 0. Data.roleData
                // is read here without a null check, so Data must already be loaded.
                if (junQi != null && junQi.mData.BHID > 0 && me.SpriteType == GSpriteTypes.Leader && Data.roleData.Faction != junQi.mData.BHID)
                {
                    return true;
                }
                return false;
            }

            if (obj.SpriteType == GSpriteTypes.Monster)
            {
                // Gather-type monsters are excluded before the life check, so they are never
                // hostile even while alive.
                if (obj.MonsterType == MonsterTypes.CaiJi || obj.MonsterType == MonsterTypes.CaiJiByTime)
                {
                    return false;
                }
            }

            // A sprite with zero or negative life is never hostile.
            if (obj.VLife <= 0)
            {
                return false;
            }

            if (obj.SpriteType == GSpriteTypes.Monster)
            {
                MonsterSprite monster = obj as MonsterSprite;
                if (monster != null && monster.MonsterType == MonsterTypes.DSPetMonster && monster.MData != null)
                {
                    // A pet whose master is the player's own role is never hostile, in any mode.
                    if (monster.MData.MasterRoleID == Data.roleData.RoleID)
                    {
                        return false;
                    }

                    // On battle maps only the team exemption applies; the faction exemption
                    // applies only off battle maps. The else-if ensures the two are never tested
                    // together.
                    if (IsBattleMap())
                    {
                        // Both the player and the pet's master must be in the copy team, and they
                        // must be different roles, for the pet to count as friendly.
                        if (me.PKMode == GPKModes.Team && TeamUIManager.IsPlayerInCopyTeam(me.RoleID) && TeamUIManager.IsPlayerInCopyTeam(monster.MData.MasterRoleID) && me.RoleID != monster.MData.MasterRoleID)
                        {
                            return false;
                        }
                    }
                    else if (me.PKMode == GPKModes.Faction)
                    {
                        RoleSpriteBase meRole = me as RoleSpriteBase;
                        // The master is looked up among the sprites currently known to
                        // ObjectsManager. If it is not found, no faction exemption is given and
                        // the checks continue.
                        GSprite master = ObjectsManager.FindSprite(monster.MData.MasterRoleID);
                        if (master != null)
                        {
                            RoleSpriteBase masterRole = master as RoleSpriteBase;
                            // Requiring FactionID > 0 keeps two roles that both have faction 0
                            // from being treated as allies.
                            if (meRole != null && masterRole != null && meRole.FactionID == masterRole.FactionID && meRole.FactionID > 0)
                            {
                                return false;
                            }
                        }
                    }
                }
            }

            // The scene class picks one of three paths. Duel-type scenes make other players and
            // fake roles hostile outright. Battle-type scenes defer entirely to TargetCanBeDamage.
            // Every other scene goes to _IsOpposition.
            SceneUIClasses sceneClass = GetMapSceneUIClass(-1);
            switch (sceneClass)
            {
                case SceneUIClasses.Challenge:
                case SceneUIClasses.Challenge_KF:
                case SceneUIClasses.YongZheShiLian:
                case SceneUIClasses.PKKing:
                case SceneUIClasses.JingJiChang:
                    // In these scenes any Other or FakeRole sprite that survived the checks above
                    // is hostile. Other sprite types break out of the switch and reach
                    // _IsOpposition.
                    if (obj.SpriteType == GSpriteTypes.Other || obj.SpriteType == GSpriteTypes.FakeRole)
                    {
                        return true;
                    }
                    break;
                case SceneUIClasses.DragonBattle:
                case SceneUIClasses.TieXueLuJing:
                case SceneUIClasses.Battle:
                case SceneUIClasses.HuanYingSiYuan:
                case SceneUIClasses.WangZheXiaGu:
                    // These scenes skip the team, faction and enemy rules in _IsOpposition; the
                    // answer comes only from TargetCanBeDamage.
                    return me.TargetCharacter.TargetCanBeDamage(obj.TargetCharacter);
            }

            return _IsOpposition(me, obj, safeRegion, mapPKMode);
        }

        /// <summary>
        /// 获取攻击目标的类型，-1表示敌对
        /// </summary>
        public static int GetFightTargetType(GSprite sprite, bool safeRegion, int mapPKMode)
        {
            // Zero is returned for a null sprite, NPCs, statues and gather monsters, before any
            // hostility test.
            if (sprite == null)
            {
                return 0;
            }

            // Statues are excluded here but not in IsOpposition, so this method never reports a
            // statue as hostile.
            if (sprite.SpriteType == GSpriteTypes.NPC || sprite.SpriteType == GSpriteTypes.Statue)
            {
                return 0;
            }

            if (sprite.SpriteType == GSpriteTypes.Monster)
            {
                if (sprite.MonsterType == MonsterTypes.CaiJi || sprite.MonsterType == MonsterTypes.CaiJiByTime)
                {
                    return 0;
                }
            }

            // Hostility is always judged from the Leader's point of view, and a hostile target is
            // reported as -1.
            if (IsOpposition(Data.GameScene.Leader, sprite, safeRegion, mapPKMode))
            {
                return -1;
            }

            // Non-hostile targets get the numeric value of the relation enum returned by the
            // Leader's TargetCharacter.
            GameServer.Logic.CreditLevelID relation = Data.GameScene.Leader.TargetCharacter.GetRelation2Target(sprite.TargetCharacter);
            return (int)relation;
        }

        private static bool _IsOpposition(GSprite me, GSprite obj, bool safeRegion, int mapPKMode)
        {
            // A sprite is never hostile to itself.
            if (me == obj)
            {
                return false;
            }

            // Repeats the null, life and NPC guards so this method does not depend on the caller
            // having checked them.
            if (obj == null)
            {
                return false;
            }

            if (obj.VLife <= 0)
            {
                return false;
            }

            if (obj.SpriteType == GSpriteTypes.NPC)
            {
                return false;
            }

            if (obj.SpriteType == GSpriteTypes.Monster)
            {
                MonsterSprite monster = obj as MonsterSprite;
                if (monster != null && monster.MonsterType == MonsterTypes.DSPetMonster && monster.MData != null)
                {
                    // Unlike IsOpposition, this checks Data and roleData for null, and treats
                    // missing player data as "not hostile" for pets.
                    if (Data == null || Data.roleData == null || monster.MData.MasterRoleID == Data.roleData.RoleID)
                    {
                        return false;
                    }

                    // The team exemption for pets applies here on any map type.
                    if (me.PKMode == GPKModes.Team && TeamUIManager.IsPlayerInCopyTeam(me.RoleID) && TeamUIManager.IsPlayerInCopyTeam(monster.MData.MasterRoleID) && me.RoleID != monster.MData.MasterRoleID)
                    {
                        return false;
                    }
                }
            }

            if (obj.SpriteType == GSpriteTypes.Other)
            {
                // In team mode, another player who is in the same copy team as the caller is never
                // hostile.
                if (me.PKMode == GPKModes.Team && TeamUIManager.IsPlayerInCopyTeam(me.RoleID) && TeamUIManager.IsPlayerInCopyTeam(obj.RoleID))
                {
                    return false;
                }

                // In faction mode, members of the same positive faction are not hostile. Anyone
                // else falls through to TargetCanBeDamage at the end.
                if (me.PKMode == GPKModes.Faction)
                {
                    RoleSpriteBase meRole = me as RoleSpriteBase;
                    RoleSpriteBase objRole = obj as RoleSpriteBase;
                    if (meRole != null && objRole != null && meRole.FactionID == objRole.FactionID && meRole.FactionID > 0)
                    {
                        return false;
                    }
                }
                else if (me.PKMode == GPKModes.Enemy)
                {
                    // Enemy mode returns without consulting TargetCanBeDamage. A player is hostile
                    // only if IsEnemy is set, or if a friend-list entry with FriendType 2 names
                    // that player and the player is in a different camp. An entry with FriendType
                    // 2 whose player shares the caller's camp gives false.
                    RoleSpriteBase objRole = obj as RoleSpriteBase;
                    if (objRole.IsEnemy)
                    {
                        return true;
                    }

                    if (Data != null && Data.roleData != null && Data.FriendDataList != null && Data.FriendDataList.Count > 0)
                    {
                        foreach (FriendData friend in Data.FriendDataList)
                        {
                            if (friend.FriendType == 2 && friend.OtherRoleID == objRole.RoleID && objRole.CurRoleData.Camp != Data.roleData.Camp)
                            {
                                return true;
                            }
                        }
                    }

                    return false;
                }
            }

            // Monsters, other sprite types, and players in PK modes not handled above are decided
            // by the combat layer's damage rule.
            return me.TargetCharacter.TargetCanBeDamage(obj.TargetCharacter);
        }

        #endregion 敌对关系判断

        #region 类型转换

        public static int SafeConvertToInt32(string str)
        {
            // Delegates to ConvertExt. How bad or null text is handled is decided there.
            return ConvertExt.SafeConvertToInt32(str);
        }

        public static float SafeConvertToFloat(string str)
        {
            // Passes 0f to ConvertExt.SafeConvertToFloat as its second argument.
            return ConvertExt.SafeConvertToFloat(str, 0f);
        }

        public static long SafeConvertToInt64(string str)
        {
            return ConvertExt.SafeConvertToInt64(str);
        }

        public static bool SafeConvertToBoolean(string str)
        {
            // bool.TryParse always assigns its out argument and writes false on failure, so the
            // initial true is overwritten. Null, empty or text such as "1" yields false, while
            // "True" or "false" parse case-insensitively.
            bool result = true;
            bool.TryParse(str, out result);
            return result;
        }

        #endregion 类型转换

        #region 时间格式化

        /// <summary>
        /// 按天、小时、分、秒显示时间，省略前面为0的单位
        /// </summary>
        public static string GetTimeStrBySecEx(double sec)
        {
            int secondsPerDay = 86400;
            int secondsPerHour = 3600;
            int secondsPerMinute = 60;

            // A chain of remainders splits the seconds into days, hours, minutes and seconds. For
            // example, 90061 gives 1, 1, 1, 1, and 3725 gives 0, 1, 2, 5.
            List<int> values = new List<int>
            {
                (int)(sec / secondsPerDay),
                (int)(sec % secondsPerDay / secondsPerHour),
                (int)(sec % secondsPerDay % secondsPerHour / secondsPerMinute),
                (int)(sec % secondsPerDay % secondsPerHour % secondsPerMinute)
            };
            // units stays parallel to values, so both lists must be trimmed together below.
            List<string> units = new List<string>
            {
                TMLocalization.Get("STR_TIAN506"),
                TMLocalization.Get("STR_XIAOSHI1935"),
                TMLocalization.Get("STR_FEN1936"),
                TMLocalization.Get("STR_MIAO1937")
            };

            // Only leading zero units are dropped; zeros after the first non-zero unit are kept.
            // So 3725 keeps 1, 2, 5 with hour, minute and second units, and 0 seconds removes
            // everything and returns an empty string.
            while (values.Count > 0 && values[0] == 0)
            {
                values.RemoveAt(0);
                units.RemoveAt(0);
            }

            string result = string.Empty;
            for (int i = 0; i < values.Count; i++)
            {
                // Values under ten are padded to two digits, so 5 becomes "05". Values of 100 or
                // more, such as 150 days, are printed in full.
                result += values[i] >= 10 ? values[i].ToString() : "0" + values[i].ToString();
                result += units[i];
            }
            return result;
        }

        /// <summary>
        /// 按天、小时、分显示时间，不足一分钟时显示固定文字
        /// </summary>
        public static string GetTimeStrBySecExG(double sec)
        {
            int secondsPerDay = 86400;
            int secondsPerHour = 3600;
            int secondsPerMinute = 60;

            List<int> values = new List<int>
            {
                (int)(sec / secondsPerDay),
                (int)(sec % secondsPerDay / secondsPerHour),
                (int)(sec % secondsPerDay % secondsPerHour / secondsPerMinute)
            };
            // The seconds are computed only to choose the fallback text; they never appear in the
            // result.
            int seconds = (int)(sec % secondsPerDay % secondsPerHour % secondsPerMinute);
            List<string> units = new List<string>
            {
                TMLocalization.Get("STR_TIAN506"),
                TMLocalization.Get("STR_XIAOSHI1935"),
                TMLocalization.Get("STR_FEN1936")
            };

            while (values.Count > 0 && values[0] == 0)
            {
                values.RemoveAt(0);
                units.RemoveAt(0);
            }

            string result = string.Empty;
            // Under a minute with a non-zero remainder gives the fixed text, while exactly 0 gives
            // an empty string. Above a minute the seconds are dropped: 3630 gives "01" hours and
            // "00" minutes.
            if (values.Count <= 0 && seconds > 0)
            {
                result = TMLocalization.Get("STR_FENZHONG1938");
            }

            for (int i = 0; i < values.Count; i++)
            {
                result += values[i] >= 10 ? values[i].ToString() : "0" + values[i].ToString();
                result += units[i];
            }
            return result;
        }

        /// <summary>
        /// 只显示最大的一个时间单位（天、小时、分）
        /// </summary>
        public static string GetTimeStrBySecExF(double sec)
        {
            int secondsPerDay = 86400;
            int secondsPerHour = 3600;
            int secondsPerMinute = 60;

            List<int> values = new List<int>
            {
                (int)(sec / secondsPerDay),
                (int)(sec % secondsPerDay / secondsPerHour),
                (int)(sec % secondsPerDay % secondsPerHour / secondsPerMinute)
            };
            List<string> units = new List<string>
            {
                TMLocalization.Get("STR_TIAN506"),
                TMLocalization.Get("STR_XIAOSHI1935"),
                TMLocalization.Get("STR_FEN1936")
            };

            while (values.Count > 0 && values[0] == 0)
            {
                values.RemoveAt(0);
                units.RemoveAt(0);
            }

            string result = string.Empty;
            // Anything under a minute, including 0, gives the fixed text. Otherwise only the
            // largest unit is shown: 90061 gives "01" with the day unit, and 7260 gives "02" with
            // the hour unit.
            if (values.Count == 0)
            {
                result = TMLocalization.Get("STR_FEN1939");
            }
            else
            {
                result += values[0] >= 10 ? values[0].ToString() : "0" + values[0].ToString();
                result += units[0];
            }
            return result;
        }

        /// <summary>
        /// 显示多久之前（天前、月前、半年前、年前、小时前、分钟前）
        /// </summary>
        public static string GetTimeBHStrBySecExF(double sec)
        {
            int secondsPerDay = 86400;
            int secondsPerHour = 3600;
            int secondsPerMinute = 60;

            List<int> values = new List<int>
            {
                (int)(sec / secondsPerDay),
                (int)(sec % secondsPerDay / secondsPerHour),
                (int)(sec % secondsPerDay % secondsPerHour / secondsPerMinute)
            };
            List<string> units = new List<string>
            {
                TMLocalization.Get("STR_TIANQIAN1940"),
                TMLocalization.Get("STR_XIAOSHIQIAN1941"),
                TMLocalization.Get("STR_FENZHONGQIAN1942")
            };

            // Trims leading zero units the same way as GetTimeStrBySecEx, keeping values and units
            // aligned.
            while (values.Count > 0 && values[0] == 0)
            {
                values.RemoveAt(0);
                units.RemoveAt(0);
            }

            string result = string.Empty;
            if (values.Count == 0)
            {
                result = TMLocalization.Get("STR_FENZHONGQIAN1943");
            }
            else if (units[0] == TMLocalization.Get("STR_TIANQIAN1940"))
            {
                // This branch is chosen by comparing units[0] with the localized day text, so it
                // depends on that text differing from the hour and minute texts.
                int days = values[0];
                // Day counts are bucketed with integer division. 20 days gives "20" with the
                // days-ago text, and 75 days gives 75 / 30 = 2 months. 200 days gives the
                // half-year text, and 800 days gives 800 / 365 = 2 years.
                if (days < 30)
                {
                    result += days.ToString() + TMLocalization.Get("STR_TIANQIAN1940");
                }
                else if (days < 180)
                {
                    result += (days / 30).ToString() + TMLocalization.Get("STR_YUEQIAN1944");
                }
                else if (days < 365)
                {
                    result += TMLocalization.Get("STR_BANNIANQIAN1945");
                }
                else
                {
                    result += (days / 365).ToString() + TMLocalization.Get("STR_NIANQIAN1946");
                }
            }
            else
            {
                // Hours and minutes are not zero-padded here: 7200 gives "2" with the hours-ago
                // text.
                result += values[0].ToString();
                result += units[0];
            }
            return result;
        }

        #endregion 时间格式化

        #region 时间戳

        public static DateTime DateTime1970
        {
            get
            {
                // Built on first read and then reused. The value has DateTimeKind.Unspecified.
                if (dateTime1970 == DateTime.MinValue)
                {
                    dateTime1970 = new DateTime(1970, 1, 1);
                }
                return dateTime1970;
            }
        }

        public static long GetStandardTimeStamp()
        {
            // Returns whole seconds between TimeManager.GetCorrectDateTime() and DateTime1970; the
            // cast to long truncates any fraction toward zero. DateTime subtraction ignores Kind,
            // so the result follows whatever clock GetCorrectDateTime reports.
            return (long)(TimeManager.GetCorrectDateTime() - DateTime1970).TotalSeconds;
        }

        public static long GetTimeStamp()
        {
            // Returns TimeManager's own timestamp, which is computed separately from
            // GetStandardTimeStamp above.
            return TimeManager.GetTimeStamp();
        }

        public static long GetCorrectLocalTime()
        {
            // Passes through to TimeManager.GetCorrectLocalTime and returns its long unchanged.
            return TimeManager.GetCorrectLocalTime();
        }

        #endregion 时间戳
    }
}
