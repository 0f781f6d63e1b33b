/*
 * Bundles the state another client needs to show and track one role into a single protobuf-net
 * contract of 69 tagged members: identity, position, life and magic, team and faction, timed
 * values, gear, titles, buffs, mounts and extra int parameters. Each member is read and written by
 * its tag number, so sender and receiver must agree on every tag. Renumbering a member, or reusing
 * a retired number for another type, misreads data instead of failing. Members left at zero or
 * null are not written and arrive as their defaults.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class RoleDataMini
    {
        [ProtoMember(1)]
        public int RoleID;

        [ProtoMember(2)]
        public string RoleName;

        [ProtoMember(3)]
        public int RoleSex;

        [ProtoMember(4)]
        public int Occupation;

        [ProtoMember(5)]
        public int Level;

        [ProtoMember(6)]
        public int Faction;

        [ProtoMember(7)]
        public int PKMode;

        [ProtoMember(8)]
        public int PKValue;

        [ProtoMember(9)]
        public int MapCode;

        [ProtoMember(10)]
        public int RoleDirection;

        [ProtoMember(11)]
        public int PosX;

        [ProtoMember(12)]
        public int PosY;

        [ProtoMember(13)]
        public int MaxLifeV;

        [ProtoMember(14)]
        public int LifeV;

        [ProtoMember(15)]
        public int MaxMagicV;

        [ProtoMember(16)]
        public int MagicV;

        /// <summary>
        /// BodyCode is the only double in this contract, so it is encoded as a fixed eight-byte
        /// value rather than a varint like its integer neighbours.
        /// </summary>
        [ProtoMember(17)]
        public double BodyCode;

        [ProtoMember(18)]
        public int WeaponCode;

        [ProtoMember(19)]
        public string OtherName;

        [ProtoMember(20)]
        public int TeamID;

        [ProtoMember(21)]
        public int TeamLeaderRoleID;

        [ProtoMember(22)]
        public int PKPoint;

        /// <summary>
        /// A 32-bit int on the wire; zero is omitted, and a negative value still encodes but takes
        /// ten bytes as a varint.
        /// </summary>
        [ProtoMember(23)]
        public int StartPurpleNameTicks;

        [ProtoMember(24)]
        public string BattleNameStart;

        [ProtoMember(25)]
        public string BattleNameIndex;

        [ProtoMember(26)]
        public int ZoneID;

        [ProtoMember(27)]
        public string BHName;

        [ProtoMember(28)]
        public int BHVerify;

        [ProtoMember(29)]
        public int BHZhiWu;

        /// <summary>
        /// FSHuDunStart and FSHuDunSeconds sit at tags 30 and 33, not next to each other, so
        /// readers must pair them by tag. The same holds for ZhongDu at 34/35 and DongJie at 37/38.
        /// </summary>
        [ProtoMember(30)]
        public int FSHuDunStart;

        [ProtoMember(31)]
        public int BattleWhichSide;

        [ProtoMember(32)]
        public int DSHideStart;

        [ProtoMember(33)]
        public int FSHuDunSeconds;

        [ProtoMember(34)]
        public int ZhongDuStart;

        [ProtoMember(35)]
        public int ZhongDuSeconds;

        [ProtoMember(36)]
        public int JieriChengHao;

        [ProtoMember(37)]
        public int DongJieStart;

        [ProtoMember(38)]
        public int DongJieSeconds;

        /// <summary>
        /// An empty list is not written, so a receiver that starts without its own list gets null
        /// here rather than an empty list; the other list and dictionary members behave the same
        /// way.
        /// </summary>
        [ProtoMember(39)]
        public List<GoodsData> GoodsDataList;

        [ProtoMember(40)]
        public int ChangeLifeLev;

        [ProtoMember(41)]
        public string StallName;

        [ProtoMember(42)]
        public WingData MyWingData;

        [ProtoMember(43)]
        public int VIPLevel;

        /// <summary>
        /// Maps an int key to that key's RoleEquipData; protobuf-net sends each entry as a
        /// key/value pair under tag 44.
        /// </summary>
        [ProtoMember(44)]
        public Dictionary<int, RoleEquipData> RoleEquipPartDataDic;

        [ProtoMember(45)]
        public List<TitleData> TitleDatas;

        [ProtoMember(46)]
        public int CurrZhanYin;

        [ProtoMember(47)]
        public GoodsData BattlePet;

        [ProtoMember(48)]
        public List<BuffData> BuffDataList;

        [ProtoMember(49)]
        public int BuffStatus;

        [ProtoMember(50)]
        public int BuffEffects;

        [ProtoMember(51)]
        public int TempCamp;

        [ProtoMember(52)]
        public int Camp;

        [ProtoMember(53)]
        public int TitleID1;

        [ProtoMember(54)]
        public int TitleID2;

        [ProtoMember(55)]
        public int ZhuanZhiLv;

        [ProtoMember(56)]
        public ChuanGongData ChuanGongData;

        [ProtoMember(57)]
        public int FirstBossAttacker;

        [ProtoMember(58)]
        public int KingOfBattleCaijiIconState;

        [ProtoMember(59)]
        public int CampFlag;

        [ProtoMember(60)]
        public string openid;

        [ProtoMember(61)]
        public string headIconURL;

        [ProtoMember(62)]
        public List<SurfaceData> surfaceList;

        [ProtoMember(63)]
        public int ShieldHP;

        [ProtoMember(64)]
        public int ShieldID;

        [ProtoMember(65)]
        public int ShengeLevel;

        [ProtoMember(66)]
        public MountsDataV2 MountsDataV2;

        [ProtoMember(67)]
        public List<BufferDataMini> BufferMiniInfo;

        [ProtoMember(68)]
        public int IsVIP;

        /// <summary>
        /// Open-ended int-to-int parameters: a new key needs no new tag, but both sides must agree
        /// on what each key means.
        /// </summary>
        [ProtoMember(69)]
        public Dictionary<int, int> RoleOtherCommonUseIntPamams;
    }
}
