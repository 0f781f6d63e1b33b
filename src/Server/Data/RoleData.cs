/*
 * Protobuf snapshot of one role with tags numbered 1 to 150 without gaps, covering basic values,
 * position, many ...Money totals, and many lists, dictionaries and nested records. It also has
 * three helpers. GetCangKuByID reads a BagGridDataList slot by position. CopyFrom overwrites every
 * public field from another instance through reflection. Clone returns a memberwise copy. Both
 * copy paths are shallow, so lists, dictionaries and nested objects end up shared between the two
 * instances.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using AldaRix.GameEngine.Logic;

namespace Server.Data
{
    [ProtoContract]
    public class RoleData
    {
        /// <summary>
        /// Tags are the wire identity: peers decode by number, so renaming or reordering fields
        /// changes nothing on the wire, but changing or reusing a number breaks decoding for any
        /// peer still using the old number; new fields take 151 onward.
        /// </summary>
        [ProtoMember(1)]
        public int Level;

        [ProtoMember(2)]
        public int VIPLevel;

        /// <summary>
        /// Fields named ...Money do not share one type: UserMoney, DigMoney, SurfaceMoney,
        /// FairyLingJingMoney and PaiMaiProfitMoney are int, while Money1 and the other ...Money
        /// fields are long, so sums that mix them should be done in long to avoid int overflow.
        /// </summary>
        [ProtoMember(3)]
        public int UserMoney;

        [ProtoMember(4)]
        public string RoleName;

        [ProtoMember(5)]
        public int Faction;

        [ProtoMember(6)]
        public int BHZhiWu;

        [ProtoMember(7)]
        public int ZhanMengLevel;

        [ProtoMember(8)]
        public int RoleID;

        [ProtoMember(9)]
        public int MapCode;

        [ProtoMember(10)]
        public int Gold;

        [ProtoMember(11)]
        public int ZhuanZhiLv;

        [ProtoMember(12)]
        public int CompletedMainTaskID;

        [ProtoMember(13)]
        public int GodHeadLevel;

        [ProtoMember(14)]
        public int Occupation;

        [ProtoMember(15)]
        public long Money1;

        [ProtoMember(16)]
        public int ChangeLifeCount;

        [ProtoMember(17)]
        public int CombatForce;

        /// <summary>
        /// GoodsDataList, like every collection here except RoleCommonUseIntPamams, starts null and
        /// stays null when the message carries no entries, so readers must check it before
        /// iterating.
        /// </summary>
        [ProtoMember(18)]
        public List<GoodsData> GoodsDataList;

        [ProtoMember(19)]
        public int LifeV;

        /// <summary>
        /// Initialized to an empty dictionary so code can add entries right after construction;
        /// CopyFrom and Clone replace or share this reference rather than copying its entries.
        /// </summary>
        [ProtoMember(20)]
        public Dictionary<int, int> RoleCommonUseIntPamams = new Dictionary<int, int>();

        [ProtoMember(21)]
        public List<SurfaceData> surfaceList;

        [ProtoMember(22)]
        public int ZoneID;

        [ProtoMember(23)]
        public string BHName;

        [ProtoMember(24)]
        public int TeamID;

        [ProtoMember(25)]
        public int TeamLeaderRoleID;

        [ProtoMember(26)]
        public List<TitleData> TitleDatas;

        [ProtoMember(27)]
        public Dictionary<int, BangHuiLingDiItemData> BangHuiLingDiItemsDict;

        [ProtoMember(28)]
        public List<BuffData> BuffDataList;

        [ProtoMember(29)]
        public long ZhanHunMoney;

        [ProtoMember(30)]
        public long SpriteMoney;

        [ProtoMember(31)]
        public long BraveMoney;

        [ProtoMember(32)]
        public long HunJingMoney;

        [ProtoMember(33)]
        public int BangGong;

        [ProtoMember(34)]
        public long EquipPower;

        [ProtoMember(35)]
        public long BattleMoney;

        [ProtoMember(36)]
        public int MainTaskNum;

        [ProtoMember(37)]
        public int MaxLifeV;

        [ProtoMember(38)]
        public int RoleSex;

        [ProtoMember(39)]
        public int PKMode;

        [ProtoMember(40)]
        public int PKValue;

        [ProtoMember(41)]
        public int RoleDirection;

        [ProtoMember(42)]
        public int PosX;

        [ProtoMember(43)]
        public int PosY;

        [ProtoMember(44)]
        public int MaxMagicV;

        [ProtoMember(45)]
        public int MagicV;

        /// <summary>
        /// BodyCode is a double, unlike WeaponCode, so comparing it with an integer code goes
        /// through floating-point conversion.
        /// </summary>
        [ProtoMember(46)]
        public double BodyCode;

        [ProtoMember(47)]
        public int WeaponCode;

        [ProtoMember(48)]
        public string OtherName;

        [ProtoMember(49)]
        public int PKPoint;

        [ProtoMember(50)]
        public int StartPurpleNameTicks;

        [ProtoMember(51)]
        public string BattleNameStart;

        [ProtoMember(52)]
        public string BattleNameIndex;

        [ProtoMember(53)]
        public int BHVerify;

        [ProtoMember(54)]
        public int FSHuDunStart;

        [ProtoMember(55)]
        public int BattleWhichSide;

        [ProtoMember(56)]
        public int DSHideStart;

        [ProtoMember(57)]
        public int FSHuDunSeconds;

        [ProtoMember(58)]
        public int ZhongDuStart;

        [ProtoMember(59)]
        public int ZhongDuSeconds;

        [ProtoMember(60)]
        public int JieriChengHao;

        [ProtoMember(61)]
        public int DongJieStart;

        [ProtoMember(62)]
        public int DongJieSeconds;

        [ProtoMember(63)]
        public string StallName;

        /// <summary>
        /// Nested records such as MyWingData are references: a null one is simply absent on the
        /// wire, and after CopyFrom or Clone both roles point at the same instance.
        /// </summary>
        [ProtoMember(64)]
        public WingData MyWingData;

        /// <summary>
        /// Keyed collections like RoleEquipPartDataDic are serialized as repeated key/value pairs
        /// with int keys.
        /// </summary>
        [ProtoMember(65)]
        public Dictionary<int, RoleEquipData> RoleEquipPartDataDic;

        [ProtoMember(66)]
        public int CurrZhanYin;

        [ProtoMember(67)]
        public int PetDbID;

        [ProtoMember(68)]
        public int BuffStatus;

        [ProtoMember(69)]
        public int BuffEffects;

        [ProtoMember(70)]
        public int TempCamp;

        [ProtoMember(71)]
        public int Camp;

        [ProtoMember(72)]
        public int TitleID1;

        [ProtoMember(73)]
        public int TitleID2;

        [ProtoMember(74)]
        public ChuanGongData ChuanGongData;

        [ProtoMember(75)]
        public int FirstAttackerType;

        [ProtoMember(76)]
        public int KingOfBattleCaijiIconState;

        [ProtoMember(77)]
        public int LuoLanCampFlag;

        [ProtoMember(78)]
        public string openid;

        [ProtoMember(79)]
        public string headIconURL;

        [ProtoMember(80)]
        public int HolyShieldHP;

        [ProtoMember(81)]
        public int HolyShieldID;

        [ProtoMember(82)]
        public MountsDataV2 mountsDataV2;

        [ProtoMember(83)]
        public List<BufferData> BufferDataList;

        [ProtoMember(84)]
        public int IsVIP;

        [ProtoMember(85)]
        public int HuangDiRoleID;

        [ProtoMember(86)]
        public List<NPCTaskState> NPCTaskStateList;

        [ProtoMember(87)]
        public int ThearchyElite;

        [ProtoMember(88)]
        public int ThearchyKey;

        [ProtoMember(89)]
        public int DigMoney;

        [ProtoMember(90)]
        public long LingWenOfOrnament;

        [ProtoMember(91)]
        public int LingLi;

        [ProtoMember(92)]
        public int KaifuDaysNum;

        /// <summary>
        /// PictureJudgeReferInfo is also an int-to-int dictionary, but unlike
        /// RoleCommonUseIntPamams it starts null.
        /// </summary>
        [ProtoMember(93)]
        public Dictionary<int, int> PictureJudgeReferInfo;

        [ProtoMember(94)]
        public string FairyQualityTuJian;

        [ProtoMember(95)]
        public FuBenSystemData FuBenDatas;

        [ProtoMember(96)]
        public int HolyShieldHPMax;

        [ProtoMember(97)]
        public string UiLevel;

        [ProtoMember(98)]
        public ShieldData MyShieldData;

        [ProtoMember(99)]
        public int MoHunFireProperty;

        [ProtoMember(100)]
        public int DigScore;

        [ProtoMember(101)]
        public long FairyScore;

        [ProtoMember(102)]
        public long OrnamentScore;

        [ProtoMember(103)]
        public int DefaultSkillID;

        [ProtoMember(104)]
        public int NumSkillID;

        [ProtoMember(105)]
        public List<SkillData> SkillDataList;

        [ProtoMember(106)]
        public int GMAuth;

        [ProtoMember(107)]
        public long YinLiang;

        [ProtoMember(108)]
        public long LuckMoney;

        [ProtoMember(109)]
        public List<GoodsData> UsingGemGoodsList;

        [ProtoMember(110)]
        public int AutoAssignPropertyPoint;

        [ProtoMember(111)]
        public double Experience;

        [ProtoMember(112)]
        public int ZhanHunSchemeID;

        [ProtoMember(113)]
        public Dictionary<int, ZhanHunSchemeData> ZhanHunSchemes;

        [ProtoMember(114)]
        public int MapInstID;

        [ProtoMember(115)]
        public int BagNum;

        [ProtoMember(116)]
        public int OpenGridTime;

        [ProtoMember(117)]
        public int OpenPortableGridTime;

        [ProtoMember(118)]
        public PortableBagData MyPortableBagData;

        [ProtoMember(119)]
        public long StoreYinLiang;

        [ProtoMember(120)]
        public long StoreMoney;

        [ProtoMember(121)]
        public int MeiLanFuWenId;

        [ProtoMember(122)]
        public int MeiLanLuckyValue;

        [ProtoMember(123)]
        public long MarketProfitMoney;

        [ProtoMember(124)]
        public int SurfaceMoney;

        [ProtoMember(125)]
        public int FairyLingJingMoney;

        [ProtoMember(126)]
        public int PaiMaiProfitMoney;

        [ProtoMember(127)]
        public Dictionary<int, int> LearnBangHuiSkill;

        [ProtoMember(128)]
        public List<TaskData> TaskDataList;

        [ProtoMember(129)]
        public List<DailyTaskData> MyDailyTaskDataList;

        [ProtoMember(130)]
        public int LoginNum;

        [ProtoMember(131)]
        public double SDPropertyVal;

        [ProtoMember(132)]
        public double SDPropertyMaxVal;

        [ProtoMember(133)]
        public int IsFlashPlayer;

        [ProtoMember(134)]
        public int AdorationCount;

        [ProtoMember(135)]
        public int InterPower;

        [ProtoMember(136)]
        public int DayOnlineSecond;

        [ProtoMember(137)]
        public string strFeeling;

        [ProtoMember(138)]
        public int WingZhuLingValue;

        [ProtoMember(139)]
        public int HolyShieldExp;

        [ProtoMember(140)]
        public long ElementPowderMoney;

        [ProtoMember(141)]
        public int ChongZhiJiFen;

        [ProtoMember(142)]
        public List<FinishChapterData> FinishChapterDatas;

        [ProtoMember(143)]
        public int OnceAwardFlag;

        [ProtoMember(144)]
        public int NewStep;

        [ProtoMember(145)]
        public long StepTime;

        [ProtoMember(146)]
        public int ReputationCrownLevel;

        [ProtoMember(147)]
        public List<GoodsData> OrnamentGoodsList;

        /// <summary>
        /// Entries are Ornament_HoleMiniInfo records, which can be refreshed in place through their
        /// own CopyFrom.
        /// </summary>
        [ProtoMember(148)]
        public List<Ornament_HoleMiniInfo> OrnamentHoleInfoList;

        [ProtoMember(149)]
        public GuruTalentData guruTalentData;

        /// <summary>
        /// GetCangKuByID reads this list by position.
        /// </summary>
        [ProtoMember(150)]
        public List<BagGridData> BagGridDataList;

        /// <summary>
        /// index is a zero-based list position: with three entries, 0 to 2 return the stored
        /// element, which may itself be null, while -1 or 3 return null, as does any index when the
        /// list is null; a null result alone therefore can't tell a missing slot from a null entry.
        /// </summary>
        public BagGridData GetCangKuByID(int index)
        {
            if (null == BagGridDataList || index < 0 || index >= BagGridDataList.Count)
            {
                return null;
            }

            return BagGridDataList[index];
        }

        /// <summary>
        /// Copies field by field through reflection, so fields added later are included
        /// automatically; the copy is shallow, so list, dictionary and nested-object fields become
        /// shared with other, and this instance's own initial RoleCommonUseIntPamams dictionary is
        /// dropped.
        /// </summary>
        public void CopyFrom(RoleData other)
        {
            if (null == other)
            {
                return;
            }

            // Each FieldInfo reads other's value and writes it into this; the fields are
            // independent of each other, so the order reflection reports them in does not matter.
            foreach (System.Reflection.FieldInfo fi in typeof(RoleData).GetFields())
            {
                fi.SetValue(this, fi.GetValue(other));
            }
        }

        /// <summary>
        /// MemberwiseClone creates a new RoleData with every field copied shallowly, so collection
        /// references are shared; the result is typed object and callers must cast it back to
        /// RoleData.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
