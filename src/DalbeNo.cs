/*
 * Static hub for opening and closing UI windows and for showing message boxes. The static
 * constructor builds three lookup tables: which windows get the shared top frame and its title,
 * which currency that frame shows, and which config id can switch a window off. InitUIDic then
 * fills a registry that groups windows into systems. UI finds a window's system in that registry,
 * checks the function unlock, and prepares the shared left tab strip and top frame. It then closes
 * sibling tabs and finally asks GameUIFrameLogic to open the window, while GetUIBySystemType
 * filters the registry into the tabs visible right now and the rest of the class holds dialog,
 * color, prefab, collider and shader helpers.
 */
using Client;
using AldaRix;
using AldaRix.Common;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Msdk;
using Server.Data;
using System;
using System.Collections.Generic;
using UnityEngine;
using TMAudio;
public class DalbeNo
{
    /// <summary>
    /// Describes a window to open together with an extra step to run on it: uiType names the
    /// window, handleType is either None or SelectTab, and handleParam carries the value that step
    /// needs, boxed as object.
    /// </summary>
    public struct OpenUIParam
    {
        public E_UIWindows_Type uiType;
        public OpenUIHandleType handleType;
        public object handleParam;

        public OpenUIParam(E_UIWindows_Type _uiType, OpenUIHandleType _handleType, object _handleParam)
        { uiType = _uiType; handleType = _handleType; handleParam = _handleParam; }
    }

    /// <summary>
    /// Groups of windows that share one left tab strip; the int values are the outer keys of
    /// _mlSytemAndUIDic. NONE is what GetSystemByWindowType returns when no group lists a window.
    /// Members that InitUIDic never registers, such as E_GameStore or E_Team_System, make
    /// GetUIBySystemType return null.
    /// </summary>
    public enum E_System_Type
    {
        NONE,
        E_Role_System,
        E_Skill_System,
        E_Setting_System,
        E_Rank_System,
        E_Lianlu_System,
        E_HeCheng_System,
        E_ChengHao_System,
        E_Trade_System,
        E_JingJiChang_System,
        E_FightTeam_System,
        E_QiFu_System,
        E_OtherRole_System,
        E_ChengJiu_System,
        E_Friends_Syste,
        E_Team_System,
        E_Dragon_System,
        E_HuoYue_System,
        E_GameStore,
        E_Map,
        E_JingLing,
        E_FuLi_System,
        E_ChiBangSystem,
        E_Activity_System,
        E_Mount_System,
        E_FuBen_System,
        E_Fashion_System,
        E_Thearchy_System,
        E_ShiPin_System,
        E_BinFenActivity_System,
        E_KuaFuTower_System,
        E_GodHead_System,
        E_HunYin_System,
    }

    /// <summary>
    /// Follow-up step carried in OpenUIParam; SelectTab is the only step besides None.
    /// </summary>
    public enum OpenUIHandleType
    {
        None,
        SelectTab,
    }


    /// <summary>
    /// Windows shown inside the shared top frame, keyed by the window enum's int value. The value
    /// is the title passed to OpenNewPublicUI as TitleTexName and returned by GetBtnIconName; most
    /// are fixed asset-style names and some are localized texts. Whether a window is listed here is
    /// all that UI and UIByPublic check before opening or closing that frame for it.
    /// </summary>
    private readonly static Dictionary<int, string> _mlNeedPublicUITitleStrDic;

    /// <summary>
    /// Currency the shared frame should display for a window, keyed by the window enum's int value;
    /// GetWindowCostTypeByUI turns a missing entry into CostType.None.
    /// </summary>
    private readonly static Dictionary<int, CostType> _windowNeedHuoBiType;

    //IDIP 需要控制的窗口
    internal readonly static Dictionary<int, int> _IdipControl;

    /// <summary>
    /// Runs once, before the first use of the class, and builds the three lookup tables.
    /// Dictionary.Add throws on a repeated key, so each window may appear only once per table. A
    /// repeat would make the type initializer fail, and every later access to DalbeNo would then
    /// throw TypeInitializationException. The TMLocalization.Get calls here resolve their text at
    /// that one moment, and nothing in this class rewrites those stored strings afterwards.
    /// </summary>
    static DalbeNo()
    {
        Dictionary<int, string> dic = new Dictionary<int, string>();
        // Many windows share one title; every ranking window below, for example, maps to the same
        // PaiHangBang entry, so all tabs of such a group pass the same title to the frame.
        dic.Add((int)E_UIWindows_Type.E_UIWindows_ROLE, "biaotizi_juese");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_Skill, "JiNeng");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_ZhanHunSkill, "JiNeng");
        dic.Add((int)E_UIWindows_Type.E_UIWindow_FiveSoul, "JiNeng");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_FIVESOULSINFO, "JiNeng");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_FiveSoulMix, "JiNeng");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_ZhanHunShuXingBraranoCheng, "ZhanHunBraranoCheng");
        dic.Add((int)E_UIWindows_Type.E_UIWindow_YEARCARD, "biannianshi");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_ChiBang, "biaotizi_juese");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_ZhuLing, "biaotizi_juese");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_LINGYU, "biaotizi_juese");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_RoleAttr, "biaotizi_juese");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_BEIBAO, "beibao");
        dic.Add((int)E_UIWindows_Type.E_UIWindow_QinPeng, "PaiHangBang");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_Rank_Fight, "PaiHangBang");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_Rank_HolyTower, "PaiHangBang");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_Rank_Wing, "PaiHangBang");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_Rank_Level, "PaiHangBang");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_ShengShiJiaRenRank, "PaiHangBang");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_ShengShiYingJieRank, "PaiHangBang");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_Rank_Arena, "PaiHangBang");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_Rank_KuaFu, "PaiHangBang");
        dic.Add((int)E_UIWindows_Type.E_UiWindows_ShenBing, "PaiHangBang");
        dic.Add((int)E_UIWindows_Type.E_UiWindows_Shared_Qiji, "PaiHangBang");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_RankShengWang, "PaiHangBang");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_EquipIntensify, "LianLu");
        dic.Add((int)E_UIWindows_Type.E_UIWindow_ChuanChen, "ChuanChen");
        dic.Add((int)E_UIWindows_Type.E_UiWindows_HuiShou, "HuiShou");
        dic.Add((int)E_UIWindows_Type.E_UiWindow_ZhuiJia, "LianLu");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_JingLian, "LianLu");
        dic.Add((int)E_UIWindows_Type.E_UiWindows_HeCheng, "hecheng");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_GUOSHIHECHENG, "hecheng");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_BaoShiHunCheng, "hecheng");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_BaoShiJingZhuo, "hecheng");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_ZhuangBeiJinJie, "hecheng");
        dic.Add((int)E_UIWindows_Type.E_UiWindows_MingWenJinJie, "hecheng");
        dic.Add((int)E_UIWindows_Type.E_UiWindows_ElementComposeMain, "hecheng");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_ChengHao, "ChengHao");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_GuruTalent, "GuruTalent");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_JingJiChang, "ShiJieJingYing");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_JiaoYiHang_Buy, "JiaoYiHang");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_JiaoYiHang_Sold, "JiaoYiHang");
        dic.Add((int)E_UIWindows_Type.E_UiWindows_JiaoYiHang_Record, "JiaoYiHang");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_JiaoYiHang_Mine, "JiaoYiHang");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_Trade_Record, "JiaoYiHang");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_FightTeamAuction, "JiaoYiHang");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_ZuoQi, "ZuoQi");
        dic.Add((int)E_UIWindows_Type.E_UiWindows_FaZhen, "Mount");
        dic.Add((int)E_UIWindows_Type.E_UiWindows_FaZhenFazhen, "Mount");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_FaZhenBraranoCheng, "Mount");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_FaZhenBianShen, "Mount");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_PetTujian, "Tujian");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_Mohun, "MoHunJueXing");
        dic.Add((int)E_UIWindows_Type.E_UiWindows_FightTeamManager, "ZhanMeng");
        dic.Add((int)E_UIWindows_Type.E_UiWindows_FightTeamInfo, "ZhanMeng");
        dic.Add((int)E_UIWindows_Type.E_UiWindows_FightTeamAppointment, "ZhanMeng");
        dic.Add((int)E_UIWindows_Type.E_UiWindows_FightTeamMeChange, "ZhanMeng");
        dic.Add((int)E_UIWindows_Type.E_UiWindows_FightTeamMember, "ZhanMeng");
        dic.Add((int)E_UIWindows_Type.E_UiWindows_FightTeamContribute, "ZhanMeng");
        dic.Add((int)E_UIWindows_Type.E_UiWindows_FightTeamMerge, "ZhanMeng");
        dic.Add((int)E_UIWindows_Type.E_UIWindow_FightingSignaturePlace, "ZhanMeng");
        dic.Add((int)E_UIWindows_Type.E_UiWindows_FightTeamBoss, "ZhanMeng");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_FightTeamHouse, "ZhanMeng");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_FightTeamManager, "ZhanMeng");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_FightTeamDonate, "ZhanMeng");
        dic.Add((int)E_UIWindows_Type.E_UIWindow_FightTeamHuZhu, "ZhanMeng");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_FightTeamCreate, "ZhanMeng");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_ChengJiu, "chakanjuesexunxi");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_KaifuhuodongChengjiu, "Chengjiu");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_ChengJiuReward, "Chengjiu");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_KaifuhuodongReward, "Chengjiu");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_KaifuhuodongLevelUp, "chakanjuesexunxi");
        dic.Add((int)E_UIWindows_Type.E_UiWindow_Qianghua, "chakanjuesexunxi");
        dic.Add((int)E_UIWindows_Type.E_UiWindow_Shenbing, "chakanjuesexunxi");
        dic.Add((int)E_UIWindows_Type.E_UiWindow_Xiangqian, "chakanjuesexunxi");
        dic.Add((int)E_UIWindows_Type.E_UiWindow_OtherRole, "chakanjuesexunxi");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_FriendsHaoyou, "HaoYou");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_FriendUIEnemy, "HaoYou");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_FriendUIShield, "HaoYou");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_MailAll, "HaoYou");
        dic.Add((int)E_UIWindows_Type.E_UiWindows_shenyuanxiangqian, "Nvshencifu");
        dic.Add((int)E_UIWindows_Type.E_UiWindows_DialogBox03, "Diaoxiangmobai");
        dic.Add((int)E_UIWindows_Type.E_UiWindows_Diaoxiangkc, "Diaoxiangmobai");
        dic.Add((int)E_UIWindows_Type.E_UiWindows_Diaoxiangyule, "Diaoxiangmobai");
        dic.Add((int)E_UIWindows_Type.E_UiWindows_TuJianZhenJinFa, "biaotizi_juese");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_SHENGHUI, "biaotizi_juese");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_MeiRiBiZuo, string.Empty);
        dic.Add((int)E_UIWindows_Type.E_UIWindows_JINGLING, "jingling");
        dic.Add((int)E_UIWindows_Type.E_UIWindow_JingLin_ZuHe, TMLocalization.Get("STR_ZUHE7030"));
        dic.Add((int)E_UIWindows_Type.E_UIWindows_PetHuiShou, "Chengjiu");
        dic.Add((int)E_UIWindows_Type.E_UIWindow_JuLongBaoZang, "JuLongBaoZang");
        dic.Add((int)E_UIWindows_Type.E_UIWindow_JuLongBaoZang_Panzi, "JuLongBaoZang");
        dic.Add((int)E_UIWindows_Type.E_UiWindow_Shangpin, "ShangCheng");
        dic.Add((int)E_UIWindows_Type.E_UIWindow_ShoppingMallIn, "ShangCheng");
        dic.Add((int)E_UIWindows_Type.E_UIWindow_BaseStore, "ShangCheng");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_SpecialBuy_Buy, "ShangCheng");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_HunQiSystem, "HunQiSystem");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_EquipBaoShi, "EquipBaoShi");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_WeiMianHuoDong, "HuoDong");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_HuoDong, "HuoDong");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_BaseActivityUIlogic, "HuoDong");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_GuiZuExam, "HuoDong");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_MAP, "map");
        dic.Add((int)E_UIWindows_Type.E_UIWindow_WorldMapForm, "map");
        dic.Add((int)E_UIWindows_Type.E_UIWindow_DeepMineMap, "map");
        dic.Add((int)E_UIWindows_Type.E_UiWindows_TuJianBody, "tujian");

        dic.Add((int)E_UIWindows_Type.E_UiWindows_FuLi, "FuLi");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_FuLiChongZhi, "FuLiChongZhi");

        dic.Add((int)E_UIWindows_Type.E_UIWindow_ChengJiu, "chengjiu");
        dic.Add((int)E_UIWindows_Type.E_UIWindow_ChengJiuStreak, "chengjiu");
        dic.Add((int)E_UIWindows_Type.E_UIWindow_ChengJiuChampion, "chengjiu");
        dic.Add((int)E_UIWindows_Type.E_UIWindow_ChengJiuMercenarys, "chengjiu");
        dic.Add((int)E_UIWindows_Type.E_UiWindow_CahDps, "chengjiu");//古武积分榜UI
        dic.Add((int)E_UIWindows_Type.E_UIWindows_GuiZu, "chengjiu");
        dic.Add((int)E_UIWindows_Type.E_UiWindows_KaiFuHuodong, "kaifuhuodong");

        dic.Add((int)E_UIWindows_Type.E_UIWindows_XinChunHuodong, "xinchunHuodong");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_MenPai, "zhuanzhi");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_ALCHEMY, "alchemy");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_IDIPSPECIALACT, "xinfukuanghuan");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_CASTLEWAR, "CastleWar");
        dic.Add((int)E_UIWindows_Type.E_UIWindow_CastleWarUI, "CastleWar");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_ANGEL_PALACE, "AngelPalace");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_AngelPalaceUI, "AngelPalace");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_MingWen, "MingWen");

        dic.Add((int)E_UIWindows_Type.E_UIWindows_WanMoTa, "WanMoTa");

        dic.Add((int)E_UIWindows_Type.E_UIWindows_HolyShengtianta, "shengtianta");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_ShengTianTa, "shengtianta");

        // Keys built as E_UIWindows_OneGodForm plus 1, 2 or 3 address whichever windows follow it
        // directly in the enum, so these entries shift if that enum is reordered; the OneGoodForm
        // and CommonGodForm offsets below work the same way.
        dic.Add((int)E_UIWindows_Type.E_UIWindows_OneGodForm, TMLocalization.Get("STR_SHIZHUANG269"));
        dic.Add((int)E_UIWindows_Type.E_UIWindows_OneGodForm + 1, TMLocalization.Get("STR_WUQI270"));
        dic.Add((int)E_UIWindows_Type.E_UIWindows_OneGodForm + 2, TMLocalization.Get("STR_Wings"));
        dic.Add((int)AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_OneGodForm + 3,TMLocalization.Get("STR_HUNQI4935"));
        dic.Add((int)AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_FashionQiangHua, TMLocalization.Get("STR_LianLu_QiangHua"));
        dic.Add((int)AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_FashionHuiShou, TMLocalization.Get("STR_Backpack_BtnRecycle"));

        dic.Add((int)E_UIWindows_Type.E_UiWindows_YuanSuZhiXin, TMLocalization.Get("STR_YUANSUZHIXIN475"));//元素之心Title

        dic.Add((int)E_UIWindows_Type.E_UiWindow_OneGoodForm, TMLocalization.Get("STR_SHIPIN125"));

        dic.Add((int)E_UIWindows_Type.E_UiWindow_OneGoodForm + 1, TMLocalization.Get("STR_TUJIAN7"));

        dic.Add((int)E_UIWindows_Type.E_UiWindow_OneGoodForm + 2, TMLocalization.Get("STR_ZUHE7030"));
        dic.Add((int)E_UIWindows_Type.E_UiWindow_OneGoodForm + 3, TMLocalization.Get("STR_Backpack_BtnRecycle"));
        dic.Add((int)E_UIWindows_Type.E_UiWindow_Shenyuan, TMLocalization.Get("STR_HOLYSHIELD_NAME"));//英雄远征

        dic.Add((int)E_UIWindows_Type.E_UIWindows_Gift, TMLocalization.Get("STR_BINFENHUODONG57")/*活动*/);
        dic.Add((int)E_UIWindows_Type.E_UIWindows_DefenseBattle, "zhanmengshenyuan");
        dic.Add((int)E_UIWindows_Type.E_UIWindows_BaBieTa, TMLocalization.Get("STR_BABIETA286"));
        dic.Add((int)AldaRix.UIEngine.E_UIWindows_Type.E_UiWindow_QierEvent, TMLocalization.Get("STR_HEFUHUODONG235"));
        dic.Add((int)AldaRix.UIEngine.E_UIWindows_Type.E_UiWindow_EquipPower, TMLocalization.Get("STR_TILIAN52"));
        dic.Add((int)AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_ShenGeJueXing, TMLocalization.Get("STR_ShenGeJueXing_JueXing"));

       
        dic.Add((int)AldaRix.UIEngine.E_UIWindows_Type.E_UiWindows_CommonGodForm, TMLocalization.Get("STR_SHENGE236"));
        dic.Add((int)AldaRix.UIEngine.E_UIWindows_Type.E_UiWindows_CommonGodForm + 2, TMLocalization.Get("STR_JITAN295"));


        dic.Add((int)AldaRix.UIEngine.E_UIWindows_Type.E_UiWindow_EquipForm, TMLocalization.Get("STR_SHENGE236"));

        dic.Add((int)AldaRix.UIEngine.E_UIWindows_Type.E_UiWindow_GodHeadMoonForm, "zhushenshenglian");
        dic.Add((int)AldaRix.UIEngine.E_UIWindows_Type.E_UiWindow_ShenGeYuanFenForm, TMLocalization.Get("STR_YUANFEN296"));
        dic.Add((int)AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_HunJieUI, TMLocalization.Get("STR_HUNJIE550"));
        dic.Add((int)AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_Rank_ShenGe, "PaiHangBang");
        _mlNeedPublicUITitleStrDic = dic;

        // Windows listed here but absent from the title table, such as E_UIWindows_Guild or
        // E_UiWindows_FightTeamShop, still report their currency through GetWindowCostTypeByUI,
        // but UI opens no shared frame for them.
        Dictionary<int, CostType> dic2 = new Dictionary<int, CostType>();
        dic2.Add((int)E_UIWindows_Type.E_UIWindows_Guild, CostType.ShengWang);
        dic2.Add((int)E_UIWindows_Type.E_UIWindow_JuLongBaoZang, CostType.JingLing);
        dic2.Add((int)E_UIWindows_Type.E_UIWindow_JuLongBaoZang_Panzi, CostType.ZhanHun);
        dic2.Add((int)AldaRix.UIEngine.E_UIWindows_Type.E_UIWindow_HolyEquipChuanCheng, CostType.ShiLian);
        dic2.Add((int)AldaRix.UIEngine.E_UIWindows_Type.E_UiWindows_FightTeamMember, AldaRix.GameEngine.CostType.ZhanGong);
        dic2.Add((int)AldaRix.UIEngine.E_UIWindows_Type.E_UiWindows_FightTeamInfo, AldaRix.GameEngine.CostType.ZhanGong);
        dic2.Add((int)AldaRix.UIEngine.E_UIWindows_Type.E_UiWindows_FightTeamMeChange, AldaRix.GameEngine.CostType.ZhanGong);
        dic2.Add((int)AldaRix.UIEngine.E_UIWindows_Type.E_UiWindows_FightTeamContribute, AldaRix.GameEngine.CostType.ZhanGong);
        dic2.Add((int)AldaRix.UIEngine.E_UIWindows_Type.E_UiWindows_FightTeamAppointment, AldaRix.GameEngine.CostType.ZhanGong);
        dic2.Add((int)AldaRix.UIEngine.E_UIWindows_Type.E_UiWindows_FightTeamBoss, AldaRix.GameEngine.CostType.ZhanGong);
        dic2.Add((int)AldaRix.UIEngine.E_UIWindows_Type.E_UiWindows_FightTeamMerge, AldaRix.GameEngine.CostType.ZhanGong);
        dic2.Add((int)AldaRix.UIEngine.E_UIWindows_Type.E_UiWindows_FightTeamApply, AldaRix.GameEngine.CostType.ZhanGong);
        dic2.Add((int)AldaRix.UIEngine.E_UIWindows_Type.E_UiWindows_FightTeamLog, AldaRix.GameEngine.CostType.ZhanGong);
        dic2.Add((int)AldaRix.UIEngine.E_UIWindows_Type.E_UiWindows_FightTeamShop, AldaRix.GameEngine.CostType.ZhanGong);

        dic2.Add((int)AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_SHENGHUI, AldaRix.GameEngine.CostType.ShengWang);
        dic2.Add((int)AldaRix.UIEngine.E_UIWindows_Type.E_UiWindows_HuiShou, AldaRix.GameEngine.CostType.LingJing);
        dic2.Add((int)AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_JINGLING, AldaRix.GameEngine.CostType.LingJing);
        dic2.Add((int)E_UIWindows_Type.E_UiWindows_YuanSuZhiXin, CostType.PetFenMo);
        dic2.Add((int)E_UIWindows_Type.E_UiWindow_OneGoodForm, CostType.PowderOfOrnament);
        dic2.Add((int)E_UIWindows_Type.E_UiWindow_OneGoodForm + 3, CostType.PowderOfOrnament);

        dic2.Add((int)E_UIWindows_Type.E_UiWindow_EquipPower, CostType.EquipPower);
        dic2.Add((int)E_UIWindows_Type.E_UIWindows_ShenGeJueXing, CostType.EquipPower);

        dic2.Add((int)E_UIWindows_Type.E_UiWindows_CommonGodForm, CostType.GodHeadLingLi);
        dic2.Add((int)E_UIWindows_Type.E_UiWindows_CommonGodForm + 2, CostType.GodHeadLingLi);

        dic2.Add((int)E_UIWindows_Type.E_UiWindow_EquipForm, CostType.GodHeadLingLi);
        dic2.Add((int)E_UIWindows_Type.E_UiWindow_GodHeadMoonForm, CostType.GodHeadLingLi);
        _windowNeedHuoBiType = dic2;

        // Values are config ids handed to Global.IsForbidFun in GetUIBySystemType; a window whose
        // id is forbidden is dropped from its system's tab list. Several windows share one id, so
        // a single switch hides, for example, all four OneGoodForm tabs together.
        Dictionary<int, int> dic3 = new Dictionary<int, int>();
        dic3.Add((int)E_UIWindows_Type.E_UiWindows_FightTeamBoss, 183);
        dic3.Add((int)E_UIWindows_Type.E_UIWindows_ZhuLing, 51);
        dic3.Add((int)E_UIWindows_Type.E_UIWindows_LINGYU, 363);
        dic3.Add((int)E_UIWindows_Type.E_UIWindows_GuruTalent, 12102);
        dic3.Add((int)E_UIWindows_Type.E_UIWindows_RuneSoulLiquid, 2915);
        dic3.Add((int)E_UIWindows_Type.E_UIWindows_RuneSoulChange, 2915);
        dic3.Add((int)E_UIWindows_Type.E_UiWindow_OneGoodForm, 12103);
        dic3.Add((int)E_UIWindows_Type.E_UiWindow_OneGoodForm + 1, 12103);
        dic3.Add((int)E_UIWindows_Type.E_UiWindow_OneGoodForm + 2, 12103);
        dic3.Add((int)E_UIWindows_Type.E_UiWindow_OneGoodForm + 3, 12103);
        dic3.Add((int)E_UIWindows_Type.E_UIWindows_HolyShengtianta, 356);
        dic3.Add((int)E_UIWindows_Type.E_UIWindows_JingLian, 354);
        dic3.Add((int)E_UIWindows_Type.E_UIWindow_ShoppingMallIn, 2918);
        dic3.Add((int)E_UIWindows_Type.E_UIWindows_BaBieTa, 365);
        dic3.Add((int)E_UIWindows_Type.E_UIWindows_FashionQiangHua, 364);
        dic3.Add((int)E_UIWindows_Type.E_UIWindows_FashionHuiShou, 364);
        dic3.Add((int)E_UIWindows_Type.E_UiWindow_EquipPower, 369);
        dic3.Add((int)E_UIWindows_Type.E_UIWindows_ShenGeJueXing, 369);
        dic3.Add((int)E_UIWindows_Type.E_UiWindows_CommonGodForm, 367);
        dic3.Add((int)E_UIWindows_Type.E_UiWindows_CommonGodForm + 2, 367);
        dic3.Add((int)E_UIWindows_Type.E_UiWindow_GodHeadMoonForm, 371);
        dic3.Add((int)E_UIWindows_Type.E_UiWindow_EquipForm, 368);
        dic3.Add((int)E_UIWindows_Type.E_UIWindows_MarryMain, 84);
        dic3.Add((int)E_UIWindows_Type.E_UIWindows_MarryParty, 84);
        dic3.Add((int)E_UIWindows_Type.E_UIWindows_MarryRing, 84);

        _IdipControl = dic3;
    }



    /// <summary>
    /// Registry of tab strips. The outer key is an E_System_Type value, the inner key a window
    /// value, and the inner value that tab's raw text. It starts empty and stays empty until
    /// InitUIDic runs, so before then GetUIBySystemType returns null and GetSystemByWindowType
    /// returns NONE. SetSystemUITabName rewrites entries in place, and GetUIBySystemType hands out
    /// filtered copies rather than this data.
    /// </summary>
    private static Dictionary<int, Dictionary<int, string>> _mlSytemAndUIDic = new Dictionary<int, Dictionary<int, string>>();

    /// <summary>
    /// Associates a window value with a previous window, given as an OpenUIParam; the one entry
    /// sends E_UIWindow_FiveSoul to E_UIWindows_ZhanHunSkill with handle None and parameter 1. The
    /// field is readonly, but the dictionary itself can still be changed by any caller.
    /// </summary>
    public static readonly Dictionary<int, OpenUIParam> CurToPrevUITypeDic = new Dictionary<int, OpenUIParam>()
    {
        {(int)E_UIWindows_Type.E_UIWindow_FiveSoul,new OpenUIParam(E_UIWindows_Type.E_UIWindows_ZhanHunSkill,OpenUIHandleType.None,1)},
    };

    /// <summary>
    /// 公共左侧页签对应功能是否可用
    /// </summary>
    /// <param name="windowType"></param>
    /// <returns></returns>
    public static bool PublicNewLeftFuctionIsOpen(E_UIWindows_Type windowType)
    {
        // Every window except the two handled in the switch reports true.
        bool isOpen = true;
        switch (windowType)
        {
            case E_UIWindows_Type.E_UIWindows_ShenGeJueXing:
                // Availability of the awakening tab follows a flag kept by ShenGeJueXingManager
                // rather than any unlock check here.
                isOpen = ShenGeJueXingManager.IsSelectedJueXingTab;
                break;
            case E_UIWindows_Type.E_UIWindows_HunJieUI:
                // On a cross-server map the tab is refused at once, and the hint shown in the
                // branch below is skipped.
                if (Global.isKuaFuMap(-1, true))
                {
                    return false;
                }
                // Opens when marriage data exists and either the marry type is positive or a ring
                // id of 0 or more is stored. For example, byMarrytype 0 with nRingID 0 still
                // opens, while byMarrytype 0 with nRingID -1 does not.
                if (MarrySystemUIManager.mMarriageData != null
                    && (MarrySystemUIManager.mMarriageData.byMarrytype > 0 || MarrySystemUIManager.mMarriageData.nRingID >= 0))
                {
                    isOpen = true;
                }
                else
                {
                    isOpen = false;
                    // A refusal here also shows a hint to the player, so callers need not show
                    // their own.
                    Super.HintMainText(TMLocalization.Get("STR_GAIGONGNENGWEIKAIQI551"), 0, MainHintLogic.HintIconType.Goods);
                }
                break;
        }
        return isOpen;
    }

    /// <summary>
    /// 初始化主界面副系统
    /// </summary>
    public static void InitUIDic()
    {
        // Only the first five systems are guarded by ContainsKey and the later Add calls are not.
        // A second call therefore skips the guarded systems and then throws ArgumentException at
        // E_HeCheng_System, so this must run exactly once, before any lookup that needs the
        // registry.
        if (!_mlSytemAndUIDic.ContainsKey((int)E_System_Type.E_Role_System))
        {
            // Values are stored exactly as TMLocalization returns them, with no id prefix added
            // here, so any id that GetUIBySystemType reads must come from the localized text
            // itself.
            _mlSytemAndUIDic.Add((int)E_System_Type.E_Role_System, new Dictionary<int, string>() { { (int)E_UIWindows_Type.E_UIWindows_ROLE, TMLocalization.Get("STR_SHUXING7031") },
            { (int)E_UIWindows_Type.E_UIWindows_BEIBAO, TMLocalization.Get("STR_BEIBAO7032") },
            { (int)E_UIWindows_Type.E_UIWindows_HunQiSystem, TMLocalization.Get("STR_HUNQI7033") },
            { (int)E_UIWindows_Type.E_UIWindows_MenPai, TMLocalization.Get("STR_ZHUANZHI7034") },
            { (int)E_UIWindows_Type.E_UIWindows_SHENGHUI, TMLocalization.Get("STR_SHENGHUI7035") },
            { (int)E_UIWindows_Type.E_UIWindows_ChengHao, TMLocalization.Get("STR_CHENGHAO7036") },
            {(int)E_UIWindows_Type.E_UIWindows_GuruTalent,TMLocalization.Get("STR_DASHITIANFU521")}});
        }

        if (!_mlSytemAndUIDic.ContainsKey((int)E_System_Type.E_ChiBangSystem))
        {
            _mlSytemAndUIDic.Add((int)E_System_Type.E_ChiBangSystem, new Dictionary<int, string>() { 
            { (int)E_UIWindows_Type.E_UIWindows_ChiBang, TMLocalization.Get("STR_CHIBANG522") }, 
            { (int)E_UIWindows_Type.E_UIWindows_ZhuLing, TMLocalization.Get("STR_ZHULING523") },
            { (int)E_UIWindows_Type.E_UIWindows_LINGYU, TMLocalization.Get("STR_LINGYU552") }});
        }

        if (!_mlSytemAndUIDic.ContainsKey((int)E_System_Type.E_Mount_System))
        {

            _mlSytemAndUIDic.Add((int)E_System_Type.E_Mount_System, new Dictionary<int, string>() 
            { 
            { (int)E_UIWindows_Type.E_UiWindows_FaZhen, TMLocalization.Get("STR_ZUOQI7038") },
            { (int)E_UIWindows_Type.E_UiWindows_FaZhenFazhen, TMLocalization.Get("STR_PIFU7039") },{ (int)E_UIWindows_Type.E_UIWindows_FaZhenBraranoCheng, TMLocalization.Get("STR_QIZHUANG7040") }});
        }

        if (!_mlSytemAndUIDic.ContainsKey((int)E_System_Type.E_Rank_System))
        {
            _mlSytemAndUIDic.Add((int)E_System_Type.E_Rank_System, new Dictionary<int, string>() 
            {{ (int)E_UIWindows_Type.E_UIWindows_Rank_Fight, TMLocalization.Get("STR_ZHANDOULI7041") },
            { (int)E_UIWindows_Type.E_UIWindows_Rank_Level, TMLocalization.Get("STR_DENGJI7042") },
            { (int)E_UIWindows_Type.E_UIWindows_Rank_ShenGe, TMLocalization.Get("STR_SHENGE553") },
            { (int)E_UIWindows_Type.E_UIWindows_Rank_Arena, TMLocalization.Get("STR_JINGJICHANG7043") },
            { (int)E_UIWindows_Type.E_UIWindows_Rank_HolyTower, TMLocalization.Get("STR_WANMOTA7044") },
            { (int)E_UIWindows_Type.E_UIWindows_Rank_Wing, TMLocalization.Get("STR_CHIBANG7045") },
            { (int)E_UIWindows_Type.E_UIWindows_RankShengWang, TMLocalization.Get("STR_SHENGHUI7035") },
            {(int)E_UIWindows_Type.E_UIWindows_Rank_KuaFu, TMLocalization.Get("STR_SHENYUAN7046") },
            {(int)E_UIWindows_Type.E_UIWindows_ShengShiJiaRenRank, TMLocalization.Get("STR_SHENGSHIJIAREN524") },
            {(int)E_UIWindows_Type.E_UIWindows_ShengShiYingJieRank, TMLocalization.Get("STR_SHENGSHIYINGJIE525") },
            });
        }

        if (!_mlSytemAndUIDic.ContainsKey((int)E_System_Type.E_Lianlu_System))
        {
            // In the last two entries 369 fills the {0} placeholder of the localized format
            // string, so where it lands depends on that string; the same number keys these two
            // windows in _IdipControl.
            _mlSytemAndUIDic.Add((int)E_System_Type.E_Lianlu_System, new Dictionary<int, string>() 
            { 
            { (int)E_UIWindows_Type.E_UIWindows_EquipIntensify, TMLocalization.Get("STR_QIANGHUA7047") },
            { (int)E_UIWindows_Type.E_UIWindows_EquipBaoShi, TMLocalization.Get("STR_XIANGQIAN7048") },
            { (int)E_UIWindows_Type.E_UIWindow_ChuanChen, TMLocalization.Get("STR_CHUANCHENG7049") },
            { (int)E_UIWindows_Type.E_UiWindow_ZhuiJia, TMLocalization.Get("STR_ZHUIJIA7050") },
            { (int)E_UIWindows_Type.E_UIWindows_JingLian, TMLocalization.Get("STR_JINGLIAN526") },
            {(int)E_UIWindows_Type.E_UiWindow_EquipPower, string.Format(TMLocalization.Get("STR_TILIAN554"), 369.ToString())},
            {(int)E_UIWindows_Type.E_UIWindows_ShenGeJueXing, string.Format(TMLocalization.Get("STR_JUEXING555"), 369.ToString())},
            });
        }

        _mlSytemAndUIDic.Add((int)E_System_Type.E_HeCheng_System, new Dictionary<int, string>() { 
        { (int)E_UIWindows_Type.E_UiWindows_HeCheng, TMLocalization.Get("STR_DAOJUHECHENG7051") },
        { (int)E_UIWindows_Type.E_UIWindows_BaoShiHunCheng, TMLocalization.Get("STR_BAOSHIHECHENG7052") },
        { (int)E_UIWindows_Type.E_UIWindows_BaoShiJingZhuo, TMLocalization.Get("STR_BAOSHIJINGZHUO527") },
        { (int)E_UIWindows_Type.E_UIWindows_GUOSHIHECHENG, TMLocalization.Get("STR_GUOSHIHECHENG7053") },
        { (int)E_UIWindows_Type.E_UIWindows_ZhuangBeiJinJie, TMLocalization.Get("STR_ZHUANGBEIJINJIE7054") },
        {(int)E_UIWindows_Type.E_UiWindows_MingWenJinJie,TMLocalization.Get("STR_MINGWENJINJIE556") },
        {(int)E_UIWindows_Type.E_UiWindows_ElementComposeMain,TMLocalization.Get("STR_DATIANSHI7055")} });

        _mlSytemAndUIDic.Add((int)E_System_Type.E_Trade_System, new Dictionary<int, string>() 
        { 
        { (int)E_UIWindows_Type.E_UIWindows_JiaoYiHang_Buy, TMLocalization.Get("STR_GOUMAI7056") },
        { (int)E_UIWindows_Type.E_UIWindows_JiaoYiHang_Sold, TMLocalization.Get("STR_CHUSHOU7057") },
         { (int)E_UIWindows_Type.E_UIWindows_Trade_Record, TMLocalization.Get("STR_SHOUYI7058") },
         { (int)E_UIWindows_Type.E_UIWindows_Trade_AskToBuy, TMLocalization.Get("STR_QIUGOU7090") },
         { (int)E_UIWindows_Type.E_UIWindows_JiaoYiHang_Mine, TMLocalization.Get("STR_WODEQIUGOU7091") },
         { (int)E_UIWindows_Type.E_UIWindows_FightTeamAuction, TMLocalization.Get("STR_ZHANMENGPAIMAI7059") }});

        _mlSytemAndUIDic.Add((int)E_System_Type.E_FightTeam_System, new Dictionary<int, string>() 
        { 
        { (int)E_UIWindows_Type.E_UIWindows_FightTeamHouse, TMLocalization.Get("STR_ZHANMENGXINXI7060") },
        { (int)E_UIWindows_Type.E_UIWindows_FightTeamManager, TMLocalization.Get("STR_ZHANMENGGUANLI7061") },
         { (int)E_UIWindows_Type.E_UIWindows_FightTeamDonate, TMLocalization.Get("STR_ZHANMENGJUANXIAN7062") },
        { (int)E_UIWindows_Type.E_UIWindow_FightTeamHuZhu, TMLocalization.Get("STR_YUNSHIFENXIANG7063") },
        {(int)E_UIWindows_Type.E_UiWindows_FightTeamBoss,TMLocalization.Get("STR_ZHANMENGJINENG476") }});

        _mlSytemAndUIDic.Add((int)E_System_Type.E_QiFu_System, new Dictionary<int, string>() { { (int)E_UIWindows_Type.E_UIWindows_Mohun, TMLocalization.Get("STR_MOHUNJUEXING7064") } });

        _mlSytemAndUIDic.Add((int)E_System_Type.E_Friends_Syste, new Dictionary<int, string>() { 
        { (int)E_UIWindows_Type.E_UIWindows_FriendsHaoyou, TMLocalization.Get("STR_HAOYOU7065") },
        { (int)E_UIWindows_Type.E_UIWindows_FriendUIEnemy, TMLocalization.Get("STR_SUDI477") },
        { (int)E_UIWindows_Type.E_UIWindows_FriendUIShield, TMLocalization.Get("STR_PINGBI7067") }, 
         { (int)E_UIWindows_Type.E_UIWindow_QinPeng, TMLocalization.Get("STR_QINPENG7068") } });

        _mlSytemAndUIDic.Add((int)E_System_Type.E_ChengJiu_System, new Dictionary<int, string>() { 
        { (int)E_UIWindows_Type.E_UIWindow_ChengJiu, TMLocalization.Get("STR_RONGYAO7069") },
        { (int)E_UIWindows_Type.E_UIWindow_ChengJiuStreak, TMLocalization.Get("STR_LILIAN7070") },
        { (int)E_UIWindows_Type.E_UIWindow_ChengJiuChampion, TMLocalization.Get("STR_HUODONG7071") },
        { (int)E_UIWindows_Type.E_UIWindow_ChengJiuMercenarys, TMLocalization.Get("STR_SHEJIAO7072") },
         { (int)E_UIWindows_Type.E_UIWindows_GuiZu, TMLocalization.Get("STR_HUOYUE7073") }});

        _mlSytemAndUIDic.Add((int)E_System_Type.E_Skill_System, new Dictionary<int, string>() { 
        { (int)E_UIWindows_Type.E_UIWindows_FIVESOULSINFO, TMLocalization.Get("STR_JINENG7074") },
        { (int)E_UIWindows_Type.E_UIWindows_FiveSoulMix, TMLocalization.Get("STR_ZHUANGBEIZHANHUN7075") }});

        _mlSytemAndUIDic.Add((int)E_System_Type.E_Map, new Dictionary<int, string>() { 
        { (int)E_UIWindows_Type.E_UIWindow_WorldMapForm, TMLocalization.Get("STR_QUYUDITU7076") },
        { (int)E_UIWindows_Type.E_UIWindows_MAP, TMLocalization.Get("STR_SHIJIEDITU7077") }, 
        { (int)E_UIWindows_Type.E_UIWindow_DeepMineMap, TMLocalization.Get("STR_SHENYUANWEIMIAN345") }});

        _mlSytemAndUIDic.Add((int)E_System_Type.E_JingLing, new Dictionary<int, string>() { 
        { (int)E_UIWindows_Type.E_UIWindows_JINGLING, TMLocalization.Get("STR_CHUZHAN7079") },
        { (int)E_UIWindows_Type.E_UiWindows_TuJianBody, TMLocalization.Get("STR_TUJIAN7080") },
        { (int)E_UIWindows_Type.E_UIWindow_JingLin_ZuHe, TMLocalization.Get("STR_JIBAN7081") },
        { (int)E_UIWindows_Type.E_UiWindows_HuiShou, TMLocalization.Get("STR_HUISHOU7082") },
        {(int)E_UIWindows_Type.E_UiWindows_YuanSuZhiXin,TMLocalization.Get("STR_JINGLINGZHIXIN478") }});
        _mlSytemAndUIDic.Add((int)E_System_Type.E_Activity_System, new Dictionary<int, string>() 
        { 
        { (int)E_UIWindows_Type.E_UIWindows_HuoDong, TMLocalization.Get("STR_HUODONG7071") },
        { (int)E_UIWindows_Type.E_UIWindows_GuiZuExam, TMLocalization.Get("STR_GUIZUJITAN7083") }, 
        { (int)E_UIWindows_Type.E_UIWindows_MeiRiBiZuo, TMLocalization.Get("STR_MEIRIBIZUO7084") },
        { (int)E_UIWindows_Type.E_UIWindows_WeiMianHuoDong, TMLocalization.Get("STR_WEIMIANHUODONG346") }});

        // string.Concat puts the number in front of the localized text: with a text of ",X", 356
        // would give "356,X", and GetUIBySystemType would read 356 as the function id. The same
        // number is this window's _IdipControl id.
        _mlSytemAndUIDic.Add((int)E_System_Type.E_FuBen_System, new Dictionary<int, string>() 
        { 
        { (int)E_UIWindows_Type.E_UIWindows_FuBen, TMLocalization.Get("STR_FUBEN7086") },
        { (int)E_UIWindows_Type.E_UIWindows_NewFuBen, TMLocalization.Get("STR_RICHANGFUBEN7087") },
        { (int)E_UIWindows_Type.E_UIWindows_ClimbingTowerNew, TMLocalization.Get("STR_ZUDUIFUBEN479") }, 
        {(int)E_UIWindows_Type.E_UIWindows_WanMoTa,TMLocalization.Get("STR_WANMOTA7044") },
        {(int)E_UIWindows_Type.E_UIWindows_HolyShengtianta,string.Concat(356,TMLocalization.Get("STR_SHENGTIANTA528")) }});

        // Numbers are concatenated in front of the texts here too; 364 matches the _IdipControl id
        // of the two fashion windows, while 19 and 1016 appear only in this table.
        _mlSytemAndUIDic.Add((int)E_System_Type.E_Fashion_System, new Dictionary<int, string>() 
        {
            { (int)E_UIWindows_Type.E_UIWindows_OneGodForm, TMLocalization.Get("STR_SHIZHUANG480") },
            { (int)E_UIWindows_Type.E_UIWindows_OneGodForm+1, TMLocalization.Get("STR_WUQI481") },
            { (int)E_UIWindows_Type.E_UIWindows_OneGodForm+2, string .Concat( 19,TMLocalization.Get("STR_CHIBANG482"))},
             {(int)E_UIWindows_Type.E_UIWindows_OneGodForm+3, string.Concat(1016,TMLocalization.Get("STR_HUNQI483"))},
            { (int)E_UIWindows_Type.E_UIWindows_FashionQiangHua, string .Concat( 364,TMLocalization.Get("STR_QIANGHUA557"))},

            { (int)E_UIWindows_Type.E_UIWindows_FashionHuiShou, string .Concat( 364,TMLocalization.Get("STR_HUISHOU532"))},
        });

        // Registered with no tabs, so GetUIBySystemType returns an empty dictionary for it rather
        // than null, GetSystemByWindowType never yields it, and UI skips its sibling loop because
        // Count is 0.
        _mlSytemAndUIDic.Add((int)E_System_Type.E_Thearchy_System, new Dictionary<int, string>() { });

        // All four tabs carry 12103 in front, the same id that _IdipControl uses for these
        // windows.
        _mlSytemAndUIDic.Add((int)E_System_Type.E_ShiPin_System, new Dictionary<int, string>() { { (int)E_UIWindows_Type.E_UiWindow_OneGoodForm, string.Concat(12103, TMLocalization.Get("STR_SHIPIN529")) }, { (int)E_UIWindows_Type.E_UiWindow_OneGoodForm+1, string.Concat(12103, TMLocalization.Get("STR_TUJIAN530")) }, { (int)E_UIWindows_Type.E_UiWindow_OneGoodForm+2, string.Concat(12103, TMLocalization.Get("STR_ZUHE531")) },
            { (int)E_UIWindows_Type.E_UiWindow_OneGoodForm+3, string.Concat(12103, TMLocalization.Get("STR_HUISHOU532")) } });
        _mlSytemAndUIDic.Add((int)E_System_Type.E_KuaFuTower_System, new Dictionary<int, string> 
        { { (int)E_UIWindows_Type.E_UIWindows_BaBieTa, string.Concat(365, TMLocalization.Get("STR_BABIETA558")) } });

        _mlSytemAndUIDic.Add((int)E_System_Type.E_GodHead_System, new Dictionary<int, string>() {
        { (int)E_UIWindows_Type.E_UiWindows_CommonGodForm, TMLocalization.Get("STR_SHENGE553")}, 
        { (int)E_UIWindows_Type.E_UiWindows_CommonGodForm+2, TMLocalization.Get("STR_JITAN559")}, 
        { (int)E_UIWindows_Type.E_UiWindow_EquipForm, TMLocalization.Get("STR_JUEXING560")}});

        // Both tabs are prefixed with 84, the number _IdipControl gives the Marry windows.
        _mlSytemAndUIDic.Add((int)E_System_Type.E_HunYin_System, new Dictionary<int,string>(){ 
        {(int)E_UIWindows_Type.E_UiWindow_ShenGeYuanFenForm,string.Concat(84,TMLocalization.Get("STR_YUANFEN561"))},
        {(int)E_UIWindows_Type.E_UIWindows_HunJieUI,string.Concat(84,TMLocalization.Get("STR_HUNJIE562"))}});
    }

    /// <summary>
    /// Replaces the raw text of one tab that InitUIDic already registered. Unknown systems or
    /// windows are ignored, so this can rename a tab but never add one. The new content is read by
    /// GetUIBySystemType exactly like the original, id prefix included. Strips that are already
    /// built keep the copy they were given.
    /// </summary>
    public static void SetSystemUITabName(E_System_Type systemType, E_UIWindows_Type winType, string content)
    {
        int key = (int)systemType;
        if (_mlSytemAndUIDic != null && _mlSytemAndUIDic.ContainsKey(key))
        {
            if (_mlSytemAndUIDic[key] != null && _mlSytemAndUIDic[key].ContainsKey((int)winType))
            {
                _mlSytemAndUIDic[key][(int)winType] = content;
            }
        }
    }

    /// <summary>
    /// 根据系统类型获取界面相关数据
    /// </summary>
    /// <param name="systemType"></param>
    /// <returns></returns>
    public static Dictionary<int, string> GetUIBySystemType(E_System_Type systemType)
    {
        // Builds the visible tab list for one system from the registered tab texts. Returns null
        // when the system was never registered, for example before InitUIDic has run. Otherwise it
        // returns a new dictionary that callers may change without touching the registered data.
        // Each stored value must hold a comma. The part before the first comma is a function id,
        // or "-1" for always shown, and the part after it is the label. With "-1,Bag" the tab
        // always appears as "Bag". With "12,Skills" it appears as "Skills" only while
        // GongnengYugaoMgr reports function 12 as opened; a locked tab is only left out, with no
        // hint of its opening condition.
        Dictionary<int, string> dict = null;
        int eType = (int)systemType;
        _mlSytemAndUIDic.TryGetValue(eType, out dict);
        if (dict == null)
            return dict;
        string str = null;
        Dictionary<int, string> UIDic = new Dictionary<int, string>();
        foreach (KeyValuePair<int, string> item in dict)
        {
            // Windows listed in _IdipControl are dropped outright when their config id is
            // forbidden, before any unlock or platform test.
            if (_IdipControl.ContainsKey(item.Key))
            {
                int nConfigSid = _IdipControl[item.Key];
                if (Global.IsForbidFun(nConfigSid))
                    continue;
            }

            // In the Friends system only QinPeng is special: its stored label is swapped for a
            // platform-specific text, while its id prefix still decides unlocks.
            if (eType == (int)E_System_Type.E_Friends_Syste)
            {
                // str is reset for each item, so a text chosen for one entry never carries over to
                // the next.
                str = string.Empty;
                if (item.Key == (int)E_UIWindows_Type.E_UIWindow_QinPeng)
                {
                    // Only ePlatform_Weixin and ePlatform_QQ yield a text, and only while
                    // ShareManager.ShareOpen is true; every other platform leaves str empty.
                    Msdk.ePlatform platformType = PlatSDKMgr.MsdkPlatform;
                    switch (platformType)
                    {
                        case Msdk.ePlatform.ePlatform_None:
                            break;
                        case Msdk.ePlatform.ePlatform_Weixin:
                            if (ShareManager.ShareOpen)
                                str = TMLocalization.Get("STR_WEIXINHAOYOU7088");
                            break;
                        case Msdk.ePlatform.ePlatform_QQ:
                            if (ShareManager.ShareOpen)
                                str = TMLocalization.Get("STR_HAOYOU7089");
                            break;
                        case Msdk.ePlatform.ePlatform_WTLogin:
                            break;
                        case Msdk.ePlatform.ePlatform_QQHall:
                            break;
                        case Msdk.ePlatform.ePlatform_Guest:
                            break;
                        default:
                            break;
                    }

                    // An empty str drops the QinPeng tab entirely, even when its id marks it as
                    // always shown.
                    if(!string.IsNullOrEmpty(str))
                    {
                        // StartsWith is a plain prefix test, so any stored value beginning with
                        // -1, such as "-15,X", is also treated as always shown; this holds in
                        // every branch below.
                        if (item.Value.StartsWith("-1"))
                        {
                            UIDic.Add(item.Key, str);
                        }
                        else
                        {
                            // The text before the first comma goes through
                            // Global.SafeConvertToInt32; "12,Friends", for example, gives 12,
                            // which is then cast to GongNengIDs.
                            int id = Global.SafeConvertToInt32(item.Value.Substring(0, item.Value.IndexOf(',')));
                            if (GongnengYugaoMgr.IsGongNengOpened((GongNengIDs)id, false))
                            {
                                UIDic.Add(item.Key, str);
                            }
                        }
                    }
                }
                else
                {
                    if (item.Value.StartsWith("-1"))
                    {
                        UIDic.Add(item.Key, item.Value.Substring(item.Value.IndexOf(',') + 1));
                    }
                    else
                    {
                        int id = Global.SafeConvertToInt32(item.Value.Substring(0, item.Value.IndexOf(',')));
                        if (GongnengYugaoMgr.IsGongNengOpened((GongNengIDs)id, false))
                        {
                            UIDic.Add(item.Key, item.Value.Substring(item.Value.IndexOf(',') + 1));
                        }
                    }
                }
            }
            else if (eType == (int)E_System_Type.E_Trade_System)
            {
                //交易所拍卖门关闭先屏蔽拍卖
                if (item.Key == (int)E_UIWindows_Type.E_UIWindows_FightTeamAuction)
                {
                    // The auction tab ignores its id prefix. It appears only while
                    // FightTeamAuctionLogic.IS_ENABLE is on and the role's Faction is above 0, and
                    // its label is still taken from after the first comma.
                    if (FightTeamAuctionLogic.IS_ENABLE && Global.Data.roleData.Faction > 0)
                    {
                        UIDic.Add(item.Key, item.Value.Substring(item.Value.IndexOf(',') + 1));
                    }
                }
                else
                {
                    if (item.Value.StartsWith("-1"))
                    {
                        UIDic.Add(item.Key, item.Value.Substring(item.Value.IndexOf(',') + 1));
                    }
                    else
                    {
                        int id = Global.SafeConvertToInt32(item.Value.Substring(0, item.Value.IndexOf(',')));
                        if (GongnengYugaoMgr.IsGongNengOpened((GongNengIDs)id, false))
                        {
                            UIDic.Add(item.Key, item.Value.Substring(item.Value.IndexOf(',') + 1));
                        }
                    }
                }
            }
            else
            {
                if (item.Value.StartsWith("-1"))
                {
                    UIDic.Add(item.Key, item.Value.Substring(item.Value.IndexOf(',') + 1));
                }
                else
                {
                    int id = Global.SafeConvertToInt32(item.Value.Substring(0, item.Value.IndexOf(',')));
                    if (GongnengYugaoMgr.IsGongNengOpened((GongNengIDs)id, false))
                    {
                        UIDic.Add(item.Key, item.Value.Substring(item.Value.IndexOf(',') + 1));
                    }
                }
            }

        }
        return UIDic;
    }

    /// <summary>
    /// Finds the system whose registered tabs include the window by scanning every system and each
    /// of its tabs, so the cost grows with the registry. It reads the raw registry, so hidden,
    /// forbidden or locked tabs still map to their system. The first match in the registry's key
    /// order wins, and NONE comes back when no system lists the window, including before InitUIDic.
    /// </summary>
    public static E_System_Type GetSystemByWindowType(E_UIWindows_Type _UIWindows_Type)
    {
        // Both key sets are copied into arrays first, and the loops index those snapshots.
        int[] parentKeys = new int[_mlSytemAndUIDic.Count];
        _mlSytemAndUIDic.Keys.CopyTo(parentKeys, 0);
        if (parentKeys != null)
        {
            for (int i = 0; i < parentKeys.Length; i++)
            {
                if (_mlSytemAndUIDic[parentKeys[i]] != null)
                {
                    int[] childKeys = new int[_mlSytemAndUIDic[parentKeys[i]].Keys.Count];
                    _mlSytemAndUIDic[parentKeys[i]].Keys.CopyTo(childKeys, 0);
                    if (childKeys != null)
                    {
                        for (int j = 0; j < childKeys.Length; j++)
                        {
                            if (childKeys[j] == (int)_UIWindows_Type)
                            {
                                return (E_System_Type)(parentKeys[i]);
                            }
                        }
                    }
                }
            }
        }
        return E_System_Type.NONE;
    }

    /// <summary>
    /// True only when the window that GameUIFrameLogic reports as currently open is one of the
    /// system's visible tabs. A window hidden by the filter in GetUIBySystemType, or an
    /// unregistered system, gives false. This asks GameUIFrameLogic, not this class's own
    /// GetCurOpenWindowType.
    /// </summary>
    public static bool IsSystemOpen(E_System_Type systemType)
    {
        Dictionary<int, string> dict = GetUIBySystemType(systemType);
        if (dict != null && dict.ContainsKey(GameUIFrameLogic.GetInstance().GetCurOpenWindowType()))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The last window that UI opened with an entry in the title table. UI sets it only on such
    /// opens and nothing in this class clears it, so after that window closes it still names it
    /// until another framed window opens.
    /// </summary>
    static AldaRix.UIEngine.E_UIWindows_Type curOpenNeedPublicUIType = AldaRix.UIEngine.E_UIWindows_Type.NONE;

    /// <summary>
    /// Returns the tracked framed window, which may differ from the window GameUIFrameLogic
    /// currently shows.
    /// </summary>
    public static E_UIWindows_Type GetCurOpenWindowType()
    {
        return curOpenNeedPublicUIType;
    }

    /// <summary>
    /// System of the last framed window opened; NONE while no such window has been opened yet,
    /// since the field starts as NONE, or when that window belongs to no system.
    /// </summary>
    public static E_System_Type GetCurOpenUISystemType()
    {
        var windowType = GetCurOpenWindowType();
        return GetSystemByWindowType(windowType);
    }

    public static E_System_Type GetSystemType(E_UIWindows_Type winType)
    {
        return GetSystemByWindowType(winType);
    }

    //指示界面打开状态，在特殊需求中需要使用上一个界面，故增加该指示器
    public static int CurrShowWindowType = 0;

    #region 新增功能
    /// <summary>
    /// Main entry for opening or closing a window. The order matters: the system is resolved first,
    /// the shared left strip and top frame are prepared, sibling tabs are closed, and only then is
    /// GameUIFrameLogic.OpenUI called with the original flags. The window therefore opens into
    /// frames that are already in place. A blocked open returns early after a hint and changes
    /// nothing else.
    /// </summary>
    public static void UI(E_UIWindows_Type winType, bool isOpen = true, bool isCloseOther = false, bool isUseTween = true, bool isStartShowTween = true, object param = null)
    {
        E_System_Type systemType = E_System_Type.NONE;
        systemType = GetSystemByWindowType(winType);

        // Recorded before the unlock check, so a refused open, or a close, also overwrites
        // CurrShowWindowType with this window.
        CurrShowWindowType = (int)winType;
        if (isOpen)
        {
            // Uses the window overload of CanOpenWindow, a plain GongnengYugaoMgr check; closes
            // are never blocked.
            if (!CanOpenWindow(winType))
            {
                Super.HintMainText(TMLocalization.Get("STR_GONGNENGSHANGWEIKAIQI7090"), 0, MainHintLogic.HintIconType.Goods);
                return;
            }
        }
        else
        {
            //关闭需要关闭的公共UI
            if (_mlNeedPublicUITitleStrDic.ContainsKey((int)winType))
            {
                // On close the shared frame is torn down first. Because false is passed,
                // UIByPublic also closes the left strip when the strip is showing this window.
                UIByPublic(winType, false, null, isUseTween, string.Empty);
            }
        }

        //打开公共子系统
        if (isOpen && systemType != E_System_Type.NONE)
        {
            // Builds or switches the left tab strip for the system. When the title branch below
            // also runs, UIByPublic reaches the same strip again. If the strip then reports itself
            // open for this system and window, that second call returns without rebuilding.
            OpenPublicLeftUISystemType(systemType, winType, isUseTween);
        }

        //打开公共UI
        if (isOpen && _mlNeedPublicUITitleStrDic.ContainsKey((int)winType))
        {
            // Only framed opens update the tracked window, and the field is set before the frame
            // opens.
            curOpenNeedPublicUIType = winType;
            UIByPublic(winType, isOpen, null, isUseTween, _mlNeedPublicUITitleStrDic[(int)winType]);
        }

        //需要关闭其他界面
        if (systemType != E_System_Type.NONE)
        {
            // Closes every other open window of the same system so only one tab's window is shown,
            // hidden tabs' windows included.
            var brotherUIDic = _mlSytemAndUIDic[(int)systemType];
            // This loop runs for closes as well as opens, so closing one tab of a system also
            // closes any other open tab window of that system. The registry lookup above cannot
            // miss, because systemType came from that same registry.
            if (brotherUIDic != null && brotherUIDic.Count > 0)
            {
                foreach (var d in brotherUIDic)
                {
                    if (d.Key != (int)winType)
                    {
                        var ui = GameUIFrameLogic.GetInstance().GetUIInstanceByType((E_UIWindows_Type)(d.Key));
                        if (ui != null)
                        {
                            if (ui.isOpen())
                            {
                                ui.Close();
                            }
                        }
                    }
                }
            }
        }

        // The flags pass through unchanged: isCloseOther is left to GameUIFrameLogic, and param
        // reaches the window only through this call.
        GameUIFrameLogic.GetInstance().OpenUI((int)winType, isOpen, isCloseOther, isStartShowTween, param);
    }

    /// <summary>
    /// Opens or closes like the base UI call, then attaches backAction to whatever is open. A
    /// backActionType of 1 uses SetUICloseCallBack, which sets OnClose on the top frame; any other
    /// value uses SetUICloseCallBack0, which sets OnTopCloseOver. The callback is attached after
    /// the call because both setters act only on a frame or window that is already open.
    /// </summary>
    public static void UI(E_UIWindows_Type winType, bool isOpen, bool isCloseOther, Action backAction, int backActionType = 0, bool isUseTween = true, bool isStartShowTween = true, object param = null)
    {
        UI(winType, isOpen, isCloseOther, isUseTween, isStartShowTween, param);
        if (backAction != null)
        {
            if (backActionType == 1)
                SetUICloseCallBack(winType, backAction);
            else
                SetUICloseCallBack0(winType, backAction);
        }
    }

    /// <summary>
    /// Turns a window to return to into the callback form: when triggered, the callback reopens
    /// backWinType with isCloseOther true, unless Global.Data.PlayGame is false by then. With
    /// backWinType NONE no callback is built, and the call behaves like the plain UI overload.
    /// </summary>
    public static void UI(E_UIWindows_Type winType, bool isOpen, bool isCloseOther, E_UIWindows_Type backWinType, int backActionType = 0, bool isUseTween = true, bool isStartShowTween = true, object param = null)
    {
        Action backAction = null;
        if (backWinType != E_UIWindows_Type.NONE)
        {
            backAction = delegate
            {
                if (!Global.Data.PlayGame)
                {
                    return;
                }
                UI(backWinType, true, true);
            };
        }
        UI(winType, isOpen, isCloseOther, backAction, backActionType, isUseTween, isStartShowTween, param);
    }

    /// <summary>
    /// 界面是否需要打开公共UI
    /// </summary>
    /// <param name="winType"></param>
    /// <returns></returns>
    public static bool GetWindowTypeIsNeedPublicUI(E_UIWindows_Type winType)
    {
        // Only the title table is checked, not whether GameUIFrameLogic knows the window;
        // IsContainPublicUI adds that second check.
        if (_mlNeedPublicUITitleStrDic.ContainsKey((int)winType))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 设置打开新界面时，点击返回后的回调
    /// </summary>
    /// <param name="openNewUi"></param>
    /// <param name="onClose"></param>
    public static void SetCloseReturnCallBack(E_UIWindows_Type openNewUi, Action onClose)
    {
        // Only the shared top frame can hold this callback, and only while it is open; otherwise
        // the call does nothing and the window itself gets no callback. The assignment replaces
        // any earlier OnCloseReturnCallBack.
        PublicTopUILogic top = GameUIFrameLogic.GetInstance().m_iPublicTopUILogic;
        if (top != null && top.isOpen())
        {
            top.OnCloseReturnCallBack = onClose;
        }
    }

    /// <summary>
    /// 设置打开新界面时，点击关闭后的回调
    /// </summary>
    /// <param name="openNewUi"></param>
    /// <param name="onClose"></param>
    public static void SetUICloseCallBack(E_UIWindows_Type openNewUi, Action onClose)
    {
        // Prefers the open top frame and replaces its OnClose. Only when no top frame is open does
        // the window's own close handle receive the callback, and when neither is open the
        // callback is dropped.
        PublicTopUILogic top = GameUIFrameLogic.GetInstance().m_iPublicTopUILogic;
        if (top != null && top.isOpen())
        {
            top.OnClose = onClose;
        }
        else
        {
            var ui = GameUIFrameLogic.GetInstance().GetUIInstanceByType(openNewUi);
            if (ui != null && ui.isOpen())
            {
                ui.SetCloseHandle(onClose);
            }
        }
    }

    /// <summary>
    /// Same routing as SetUICloseCallBack, but on the top frame it sets OnTopCloseOver instead of
    /// OnClose. The window fallback is identical, so when no top frame is open the two setters
    /// behave the same.
    /// </summary>
    public static void SetUICloseCallBack0(E_UIWindows_Type openNewUi, Action onClose)
    {
        PublicTopUILogic top = GameUIFrameLogic.GetInstance().m_iPublicTopUILogic;
        if (top != null && top.isOpen())
        {
            top.OnTopCloseOver = onClose;
        }
        else
        {
            var ui = GameUIFrameLogic.GetInstance().GetUIInstanceByType(openNewUi);
            if (ui != null && ui.isOpen())
            {
                ui.SetCloseHandle(onClose);
            }
        }
    }

    /// <summary>
    /// Returns the title-table entry that UI also passes as the frame title; windows not listed
    /// give an empty string.
    /// </summary>
    public static string GetBtnIconName(E_UIWindows_Type winType)
    {
        string textureName = string.Empty;

        if (_mlNeedPublicUITitleStrDic.TryGetValue((int)winType, out textureName))
        {
            return textureName;
        }
        return string.Empty;
    }

    #endregion

    //获取界面需要的货币类型
    public static CostType GetWindowCostTypeByUI(E_UIWindows_Type winType)
    {
        if (_windowNeedHuoBiType.ContainsKey((int)winType))
        {
            return _windowNeedHuoBiType[(int)winType];
        }
        return CostType.None;
    }

    /// <summary>
    /// Opens or closes the shared frame parts for one window: first the left tab strip if the
    /// window belongs to a system, then the top frame if it has a title entry. On close the strip
    /// is shut only while it is showing this very window, so closing a window that is not the
    /// strip's current tab leaves the strip alone.
    /// </summary>
    public static void UIByPublic(E_UIWindows_Type windowType, bool isOpen, System.Action OnActionFinishCallBack, bool isUseTween, string TitleTexName)
    {
        E_System_Type systemType = E_System_Type.NONE;
        systemType = GetSystemByWindowType(windowType);
        if (systemType != E_System_Type.NONE)
        {
            if (isOpen)
            {
                OpenPublicLeftUISystemType(systemType, windowType, isUseTween);
            }
            else
            {
                if (GameUIFrameLogic.GetInstance().m_iPublicNewLeftUILogic != null && GameUIFrameLogic.GetInstance().m_iPublicNewLeftUILogic.CurOpenWindowType == windowType)
                {
                    GameUIFrameLogic.GetInstance().m_iPublicNewLeftUILogic.Close();
                }
            }
        }

        if (_mlNeedPublicUITitleStrDic.ContainsKey((int)windowType))
        {
            // A titled window missing from GameUIFrameLogic.UINameDic throws, with the window's
            // int value in the message; by then the left strip has already been handled.
            if (GameUIFrameLogic.GetInstance().UINameDic.ContainsKey((int)windowType))
            {
                GameUIFrameLogic.GetInstance().OpenNewPublicUI(windowType, isOpen, OnActionFinishCallBack, isUseTween, TitleTexName);
            }
            else
            {
                throw new Exception(string.Format("将要开启的错误界面枚举是 {0}", ((int)windowType)));
            }
        }
    }

    /// <summary>
    /// True only when the window has a title entry and GameUIFrameLogic can resolve it, which is
    /// exactly the case where UIByPublic opens the frame instead of throwing.
    /// </summary>
    public static bool IsContainPublicUI(E_UIWindows_Type windowType)
    {
        if (_mlNeedPublicUITitleStrDic != null && _mlNeedPublicUITitleStrDic.ContainsKey((int)windowType))
        {
            if (GameUIFrameLogic.GetInstance().UINameDic.ContainsKey((int)windowType))
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 将世界地图位置点转换成屏幕位置点
    /// </summary>
    /// <param name="pos"></param>
    /// <returns></returns>
    public static Vector3 GetScreenPos(Vector3 pos)
    {
        if (GameAppRoot.m_MainGame == null)
        {
            return Vector3.zero;
        }
        if (GameAppRoot.m_MainGame.MainCamera == null)
        {
            return Vector3.zero;
        }
        // Converts from world to screen with the main camera and returns the screen point. Returns
        // zero when the game or camera is missing.
        Vector3 v = GameAppRoot.m_MainGame.MainCamera.WorldToScreenPoint(pos);
        return v;
    }

    public static string GetStringByLocalization(string key)
    {
        // Until the localization table is marked as set, no lookup is made and an empty string is
        // returned.
        if (Localization.localizationHasBeenSet == false)
        {
            return string.Empty;
        }
        return TMLocalization.Get(key);
    }

    #region 更改颜色代码
    /// <summary>
    /// 将32位ARGB整数转换为颜色，透明度为0时视为不透明
    /// </summary>
    public static Color HexToColorEx(uint val)
    {
        // Each ARGB byte is scaled by 1/255, and an alpha byte of 0 is promoted to fully opaque.
        // For example, 0x80FF0000 gives a about 0.502 with r 1, g 0 and b 0, while 0x00FF0000
        // gives the same red with a 1, so no fully transparent color can be produced this way.
        float inv = 1f / 255f;
        Color c = Color.black;
        c.a = inv * ((val >> 24) & 0xFF);
        c.r = inv * ((val >> 16) & 0xFF);
        c.g = inv * ((val >> 8) & 0xFF);
        c.b = inv * ((val >> 0) & 0xFF);
        if (c.a == 0f) c.a = 1f;
        return c;
    }

    /// <summary>
    /// 将颜色转换为RGB整数（不含透明度）
    /// </summary>
    /// <param name="c"></param>
    /// <returns></returns>
    public static int ColorToIntEx(Color c)
    {
        // Packs the rounded 0 to 255 channels as 0xRRGGBB and drops alpha, so HexToColorEx reads
        // the result back as opaque. For example, (1, 0.2, 0) gives 0xFF3300. Channels are not
        // clamped, so values outside 0 to 1 spill into the neighbouring bits.
        int col = 0;
        col |= Mathf.RoundToInt(c.r * 255) << 16;
        col |= Mathf.RoundToInt(c.g * 255) << 8;
        col |= Mathf.RoundToInt(c.b * 255) << 0;
        return col;
    }
    #endregion

    //背包空间不足时弹出提示，确认后再进入
    public static void CheckBagFullCanEnterActivity(System.Action enterFunc)
    {
        // A null callback only logs an error: the dialog still appears when the bag is nearly
        // full, and OK then does nothing.
        if (enterFunc == null)
        {
            MUDebug.LogError(new string[] { "传入回调为空" });
        }
        // The threshold is inclusive: a LastBagCount of 5 or less asks first, while 6 or more
        // enters at once. OK runs enterFunc, and cancel runs a shared handler that acts only on
        // certain maps.
        if (GoodsManager.LastBagCount() <= 5)
        {
            MsgBoxUILogic.MsgBoxStyle msgBoxStyle = new MsgBoxUILogic.MsgBoxStyle();
            msgBoxStyle.ContentTxtAlign = NGUIText.Alignment.Center;
            msgBoxStyle.BtnType = MsgBoxUILogic.MsgBoxBtnType.IsBackpackFull;
            string content = TMLocalization.Get("STR_WANJIABAOWEIBUZU7091");
            UIEventListener.VoidDelegate okFunc = delegate(GameObject go)
            {
                if (enterFunc != null)
                    enterFunc.Invoke();
            };
            // The cancel delegate is built once and kept in the static field, so every later
            // dialog reuses the same handler.
            if (onBagNotEnoughCancel == null)
            {
                onBagNotEnoughCancel = (GameObject obj) =>
                {
                    OnBagNotEnoughCancelHandle();
                };
            }
            // Empty button names are passed, so MessageBox uses the localized Sure and Cancel
            // labels.
            MessageBox(content, okFunc, onBagNotEnoughCancel, msgBoxStyle, string.Empty, string.Empty, true, -1, null, null, true);
        }
        else
        {
            if (enterFunc != null)
                enterFunc.Invoke();
        }
    }

    private static void OnBagNotEnoughCancelHandle()
    {
        // The decision depends on the current scene class: PaTa, ShengTianTaTower and
        // ZhuShenShengLian react, and any other scene ignores the cancel.
        SceneUIClasses mapType = Global.GetMapSceneUIClass(-1);
        if (mapType == SceneUIClasses.PaTa)
        {
            // On PaTa the two overlay windows are closed before the FuBen event is dispatched with
            // ScriptID 10 and Hint 0.
            UI(E_UIWindows_Type.E_UIWindow_CopyJieSuanLogic, false, false);
            UI(E_UIWindows_Type.E_UIWindows_ShiLuoZhiTaInfo, false, false);
            string eventName = PlayGameControlEvents.EventFuBen;
            ScriptEventArgs args = new ScriptEventArgs();
            args.NpcID = 1000000;//此数值随便
            args.ScriptID = 10;
            args.Hint = 0;
            Global.GlobalEventDispatcher.dispatchEvent(new PlayGameContolEvent(eventName, args));
        }
        else if (mapType == SceneUIClasses.ShengTianTaTower || mapType == SceneUIClasses.ZhuShenShengLian)
        {
            // Here the same NPC id and script id go straight to SpriteRunNPCScript, and afterwards
            // the window of ClimbingTowerInfoBaseLogic is closed if an instance exists.
            GameInstance.Game.SpriteRunNPCScript(1000000, 10);
            ClimbingTowerInfoBaseLogic info=ClimbingTowerInfoBaseLogic.Instance;
            if (info != null)
                UI(info.UIWinowsType(), false, false);
        }
    }

    /// <summary>
    /// Created lazily by CheckBagFullCanEnterActivity and never replaced afterwards.
    /// </summary>
    static UIEventListener.VoidDelegate onBagNotEnoughCancel = null;

    /// <summary>
    /// 弹出现在无法购买
    /// </summary>
    /// <param name="strText">显示类容</param>
    /// <param name="gd">弹出装备图标</param>
    /// <param name="okdel">确定的事件回调</param>
    /// <param name="canceldel">取消的事件回调</param>
    public static void MessageBoxPreview(string strText, GoodsData gd, UIEventListener.VoidDelegate okdel, UIEventListener.VoidDelegate canceldel = null, string OkName = "", string NoName = "")
    {
        // The preview box opens through UI, so the unlock check and shared-frame logic apply.
        // Text, callbacks and the item are filled in only when the box actually opened; otherwise
        // the call has no effect. The item is wrapped in a one-element list because SetGoodsData
        // takes a list.
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_NORMALMSGBOX, true, false);
        NormalMsgBoxUILogic msgbox = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_NORMALMSGBOX) as NormalMsgBoxUILogic;
        if (msgbox != null && msgbox.isOpen())
        {
            msgbox.Message = strText;
            msgbox.OkDel = okdel;
            msgbox.CancelDel = canceldel;
            ListView<GoodsData> list = new ListView<GoodsData>();
            list.Add(gd);
            msgbox.SetGoodsData(list);
        }
    }

    /// <summary>
    /// 弹出话框
    /// </summary>
    /// <param name="strText">显示类容</param>
    /// <param name="okdel">确定的事件回调</param>
    /// <param name="canceldel">取消的事件回调</param>
    /// <param name="OkName">确定按钮显示的文字</param>
    /// <param name="NoName">取消按钮显示的文字</param>
    /// <returns></returns>
    public static MsgBoxUILogic MessageBox(string strText, UIEventListener.VoidDelegate okdel = null, UIEventListener.VoidDelegate canceldel = null, string OkName = "", string NoName = "", bool closeIsCancel = true, int backtime = -1, int[] param = null, GoodsData goodsData = null, bool clickOutSideToClose = true)
    {
        // Forwards with no style, which means no scene filter and a cost panel set to -1, -1.
        return MessageBox(strText, okdel, canceldel, null, OkName, NoName, closeIsCancel, backtime, param, goodsData, clickOutSideToClose);
    }

    public static MsgBoxUILogic MessageBox(string strText, UIEventListener.VoidDelegate okdel, UIEventListener.VoidDelegate canceldel, MsgBoxUILogic.MsgBoxStyle style, string OkName = "", string NoName = "", bool closeIsCancel = true, int backtime = -1, int[] param = null, GoodsData goodsData = null, bool clickOutSideToClose = true)
    {
        // A style with a showInThisScene list limits where the box may appear: in any other scene
        // class nothing is created and null is returned, so callers of this overload must accept
        // null.
        if (style != null && style.showInThisScene != null && !style.showInThisScene.Contains((int)Global.GetMapSceneUIClass(-1)))
        {
            return null;
        }

        // Every call builds a fresh MsgBoxUILogic, so boxes are never reused between calls.
        MsgBoxUILogic msgboxUi = new MsgBoxUILogic(strText, goodsData);
        msgboxUi.OkDel = okdel;
        msgboxUi.CancelDel = canceldel;

        msgboxUi.Style = style;
        msgboxUi.CloseIsCancel = closeIsCancel;
        msgboxUi.ClickOutSideToClose = clickOutSideToClose;
        // Only an exactly empty name selects the localized default; any other text, spaces
        // included, is used as given.
        if (OkName == string.Empty)
        {
            msgboxUi.OKName = TMLocalization.Get("STR_Common_Sure");
        }
        else
        {
            msgboxUi.OKName = OkName;
        }
        if (NoName == string.Empty)
        {
            msgboxUi.CancelName = TMLocalization.Get("STR_Common_Cancel");
        }
        else
        {
            msgboxUi.CancelName = NoName;
        }
        // Open runs before the cost panel and the countdown are applied, so those settings land on
        // the box that is already shown.
        msgboxUi.Open();

        // Without a style the cost panel gets -1, -1; with one it takes the style's showCostType
        // and showCostNumber.
        if (msgboxUi != null && style != null)
        {
            msgboxUi.SetCostPanel(style.showCostType, style.showCostNumber);

        }
        else
        {
            msgboxUi.SetCostPanel(-1, -1);
        }

        // A countdown starts only for a backtime above 0, with param applied first when given.
        // Otherwise param is cleared and the countdown set to -1, so param has no effect without a
        // positive backtime.
        if (msgboxUi != null && backtime > 0)
        {
            if (param != null)
            {
                msgboxUi.SetParam(param);
            }
            msgboxUi.SetBackTime(backtime);
        }
        else
        {
            msgboxUi.SetParam(null);
            msgboxUi.SetBackTime(-1);
        }
        return msgboxUi;
    }

    //弹出二级确认框，只能选择同意或不同意
    //params:
    // strText:需要弹出的文字信息
    // okdel:代理函数——确定时调用
    // canceldel:代理函数——不确定时调用
    // type：更改确认框按钮
    // costType：右上角消耗类型，为-1表示不显示
    // costNumber：右上角消耗数值，为-1表示不显示
    //return:
    //弹出的确认框，自动确认时为null
    public static MsgBoxUILogic MessageBoxCanSelect(string strText, UIEventListener.VoidDelegate okdel, UIEventListener.VoidDelegate canceldel = null, MsgBoxUILogic.MsgBoxBtnType type = MsgBoxUILogic.MsgBoxBtnType.All, int costType = -1, int costNumber = -1, string OkName = "", string NoName = "", int costType1 = -1, int costNumber1 = -1, int activity = -1)
    {
        // Each listed button type has a player preference in Global.Data. When that preference is
        // off, the dialog is skipped, okdel is invoked with null straight away, and null is
        // returned. ActivityTip instead skips when the bit numbered activity in AutoActivityTip is
        // 1. HeartOfElementsZJZH skips when the PlayerPrefs int stored under the role id followed
        // by HeartofElementsZJZH is 1. For these skippable types okdel must not be null.
        if ((type == MsgBoxUILogic.MsgBoxBtnType.IsBackpackFull &&
            !Global.Data.AutoAlertBackpackIsFull) ||
            (type == MsgBoxUILogic.MsgBoxBtnType.IsGetDouble &&
            !Global.Data.AutoAlertDouble) ||
            (type == MsgBoxUILogic.MsgBoxBtnType.IsTen &&
            !Global.Data.AutoTen) ||
            (type == MsgBoxUILogic.MsgBoxBtnType.IsChuanCheng &&
            !Global.Data.AutoChuanCheng) ||
            (type == MsgBoxUILogic.MsgBoxBtnType.IsBuyGood &&
            !Global.Data.AutoBuyGood) ||
            (type == MsgBoxUILogic.MsgBoxBtnType.IsSweep &&
            !Global.Data.AutoSweep) ||
            (type == MsgBoxUILogic.MsgBoxBtnType.SaoDangSpecial &&
            !Global.Data.AutoSweep) ||
            (type == MsgBoxUILogic.MsgBoxBtnType.IsJiaoYiHang &&
            !Global.Data.AutoJiaoYiHang) ||
            (type == MsgBoxUILogic.MsgBoxBtnType.BuyMarryRing &&
            !Global.Data.ShowBuyMarryRing) ||
            (type == MsgBoxUILogic.MsgBoxBtnType.IsRelife &&
            !Global.Data.AutoRelife) ||
            (type == MsgBoxUILogic.MsgBoxBtnType.IsDonate &&
            !Global.Data.AutoDonate) ||
             (type == MsgBoxUILogic.MsgBoxBtnType.IsZhuLing &&
            !Global.Data.AutoZhuLing) ||
            (type == MsgBoxUILogic.MsgBoxBtnType.IsLingYu &&
            !Global.Data.AutoLingYu) ||
            (type == MsgBoxUILogic.MsgBoxBtnType.IsGodHead && !Global.Data.AutoGodHead) ||
            (type == MsgBoxUILogic.MsgBoxBtnType.IsThearchy && !Global.Data.AutoThearchy) ||
            (type == MsgBoxUILogic.MsgBoxBtnType.IsHolyShield && !Global.Data.AutoHolyShield) ||
              (type == MsgBoxUILogic.MsgBoxBtnType.IsOneKeyTask && !Global.Data.AutoOneKeyTask) ||
            (type == MsgBoxUILogic.MsgBoxBtnType.IsChuanDaoIgnoreAward && !Global.Data.isChuanDaoIgnoreAward) ||
            (type == MsgBoxUILogic.MsgBoxBtnType.PKModeTip && !Global.Data.ShowPKModeMsg) ||
            ((type == MsgBoxUILogic.MsgBoxBtnType.ActivityTip && Global.GetIntSomeBit(Global.Data.AutoActivityTip, activity) == 1)
                || (type == MsgBoxUILogic.MsgBoxBtnType.HeartOfElementsZJZH && PlayerPrefs.GetInt(Global.Data.RoleID.ToString() + "HeartofElementsZJZH") == 1)))
        {
            okdel(null);
            return null;
        }
        // Unlike the plain MessageBox, content here is centered in both alignment and pivot, and
        // the activity number travels inside the style.
        MsgBoxUILogic.MsgBoxStyle msgBoxStyle = new MsgBoxUILogic.MsgBoxStyle();
        msgBoxStyle.ContentTxtAlign = NGUIText.Alignment.Center;
        msgBoxStyle.ContentPivot = UIWidget.Pivot.Center;
        msgBoxStyle.BtnType = type;
        msgBoxStyle.showCostType = costType;
        msgBoxStyle.showCostNumber = costNumber;
        msgBoxStyle.activity = activity;

        MsgBoxUILogic msgBoxUILogic = MessageBox(strText, okdel, canceldel, msgBoxStyle, OkName, NoName);

        // MessageBox can still return null through its scene filter, so the cost widgets are
        // touched only for a real box.
        if (msgBoxUILogic != null)
        {
            // The first cost widget is shown for every type except SaoDangSpecial, even when
            // costType and costNumber are -1. Its icon and number are overwritten only for
            // positive values: costType 3 with costNumber 0, for example, updates the icon but
            // keeps whatever number text the widget held.
            if (type != MsgBoxUILogic.MsgBoxBtnType.SaoDangSpecial)
                msgBoxUILogic.m_Cost.SetActive(true);
            if (costType > 0)
            {

                // The icon and number are found by the child names HuoBiIcon and HuoBiNum, so the
                // box prefab must keep those names.
                msgBoxUILogic.m_Cost.transform.FindChild("HuoBiIcon").gameObject.GetComponent<UISprite>().spriteName = UIHelper.GetCurrencyAtlasSpriteName(costType);
            }

            if (costNumber > 0)
            {
                msgBoxUILogic.m_Cost.transform.FindChild("HuoBiNum").gameObject.GetComponent<UILabel>().text = costNumber.ToString();
            }

            // The second cost widget depends on costType1 alone: -1 hides it, and any other value
            // shows it and always writes costNumber1. So costType1 0 with costNumber1 -1 shows
            // "-1" without changing the icon.
            if (costType1 != -1)
            {
                msgBoxUILogic.m_Cost1.SetActive(true);
                if (costType1 > 0)
                {
                    msgBoxUILogic.m_Cost1.transform.FindChild("HuoBiIcon").gameObject.GetComponent<UISprite>().spriteName = UIHelper.GetCurrencyAtlasSpriteName(costType1);
                }

                msgBoxUILogic.m_Cost1.transform.FindChild("HuoBiNum").gameObject.GetComponent<UILabel>().text = costNumber1.ToString();
            }
            else
            {
                msgBoxUILogic.m_Cost1.SetActive(false);
            }
        }

        return msgBoxUILogic;
    }

    /// <summary>
    /// Opens the spend-tips window through UI and initializes it only when it is open; if the open
    /// is refused, the callbacks are dropped without either one running.
    /// </summary>
    public static void ShowSpendTipsUI(TipsCallBack okBack, TipsCallBack cancleBack, string Str, int num, MoneyTypes type)
    {
        UI(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_SpendTipsUI, true, false);
        AldaRix.GameEngine.SpendTipsUILogic spendTips = GameUIFrameLogic.GetInstance().GetUIInstanceByType(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_SpendTipsUI) as AldaRix.GameEngine.SpendTipsUILogic;
        if (spendTips != null && spendTips.isOpen())
        {
            spendTips.InitTipsInfo(okBack, cancleBack, Str, num, type);
        }

    }

    /// <summary>
    /// A box with only a yes button and no close button; isHandleOk is stored as closeIsHandleOk on
    /// the style.
    /// </summary>
    public static MsgBoxUILogic MessageBoxStyle1(string strText, UIEventListener.VoidDelegate okdel = null, bool isHandleOk = false)
    {
        MsgBoxUILogic.MsgBoxStyle msgBoxStyle = new MsgBoxUILogic.MsgBoxStyle();
        msgBoxStyle.ContentTxtAlign = NGUIText.Alignment.Center;
        msgBoxStyle.BtnType = MsgBoxUILogic.MsgBoxBtnType.YesOnly;
        msgBoxStyle.IsShowCloseBtn = false;
        msgBoxStyle.ContentPivot = UIWidget.Pivot.Center;
        msgBoxStyle.closeIsHandleOk = isHandleOk;
        return MessageBox(strText, okdel, null, msgBoxStyle, string.Empty, string.Empty, true, -1, null, null, true);
    }

    //兑换码弹出框
    public static MsgBoxUILogic MessageBoxStyle1Copy(string strText, UIEventListener.VoidDelegate okdel = null, bool isHandleOk = false)
    {
        MsgBoxUILogic.MsgBoxStyle msgBoxStyle = new MsgBoxUILogic.MsgBoxStyle();
        msgBoxStyle.ContentTxtAlign = NGUIText.Alignment.Center;
        msgBoxStyle.BtnType = MsgBoxUILogic.MsgBoxBtnType.YesOnly;
        msgBoxStyle.IsShowCloseBtn = false;
        msgBoxStyle.ContentPivot = UIWidget.Pivot.Center;
        msgBoxStyle.closeIsHandleOk = isHandleOk;
        MsgBoxUILogic msgUINow = MessageBox(strText, okdel, null, msgBoxStyle, string.Empty, string.Empty, true, -1, null, null, true);
        // Uses the returned box without a null check. The Close button is made visible after
        // opening, overriding the hidden close button the style asked for.
        UIButton close = msgUINow.GetButton("Close");
        close.gameObject.SetActive(true);

        // Replaces the null param that MessageBox set (backtime was -1) with {-1, 0}.
        msgUINow.SetParam(new int[] { -1, 0 });
        return msgUINow;
    }


    /// <summary>
    /// 显示菜单控件
    /// </summary>
    /// <param name="data">数据,key:菜单项id,value:菜单项名称</param>
    /// <param name="handler">菜单项点击处理函数</param>
    /// <param name="parent">父节点</param>
    /// <param name="depth">DEPTH</param>
    /// <param name="autoReposition">是否自动布局</param>
    public static MenuUIWidget ShowMenuWidget(Dictionary<int, string> data, MenuUIWidget.MenuItemClickHandler handler, Transform parent, int depth, bool autoReposition = false)
    {
        // The prefab is loaded from Resources on every call and added as a new child of parent, so
        // each call creates another menu. parent must not be null, and the prefab must carry a
        // MenuUIWidget.
        GameObject prefab = Resources.Load("MU2Prefabs/NewUI/TeamUINew/MenuUI") as GameObject;
        MenuUIWidget obj = NGUITools.AddChild(parent.gameObject, prefab).GetComponent<MenuUIWidget>();
        obj.SetData(data);
        obj.SetDepth(depth);
        obj.handler = handler;
        if (autoReposition)
        {
            obj.AutoReposition();
        }
        return obj;
    }

    /// <summary>
    /// Keeps one shared left tab strip in GameUIFrameLogic and points it at the right system and
    /// window; windows unknown to UINameDic get no strip at all.
    /// </summary>
    public static void OpenPublicLeftUISystemType(E_System_Type systemType, E_UIWindows_Type winType, bool isUseTween = false)
    {
        if (GameUIFrameLogic.GetInstance().UINameDic.ContainsKey((int)winType))
        {
            // The strip object is created lazily on first use.
            if (GameUIFrameLogic.GetInstance().m_iPublicNewLeftUILogic == null)
            {
                GameUIFrameLogic.GetInstance().m_iPublicNewLeftUILogic = new PublicNewLeftUILogic();
            }

            if (GameUIFrameLogic.GetInstance().m_iPublicNewLeftUILogic.bIsOpen)
            {
                // A strip that is open for another system is closed and replaced by a new
                // instance, which then falls through and is filled below.
                if (GameUIFrameLogic.GetInstance().m_iPublicNewLeftUILogic.systemType != systemType)
                {
                    GameUIFrameLogic.GetInstance().m_iPublicNewLeftUILogic.Close();
                    GameUIFrameLogic.GetInstance().m_iPublicNewLeftUILogic = new PublicNewLeftUILogic();
                }
                else
                {
                    // Same system: only the highlighted window changes and the buttons are
                    // refreshed. The tab list the strip already holds is kept, so tabs unlocked
                    // since it opened do not appear until it is rebuilt.
                    if (GameUIFrameLogic.GetInstance().m_iPublicNewLeftUILogic.CurOpenWindowType != winType)
                    {
                        GameUIFrameLogic.GetInstance().m_iPublicNewLeftUILogic.CurOpenWindowType = winType;
                        GameUIFrameLogic.GetInstance().m_iPublicNewLeftUILogic.RefreshBtn();
                    }
                    return;
                }
            }
            // A closed or replaced strip is filled with the filtered list from GetUIBySystemType
            // before Open, so its buttons reflect unlocks, _IdipControl switches and platform
            // state at this moment.
            Dictionary<int, string> dic = GetUIBySystemType(systemType);

            GameUIFrameLogic.GetInstance().m_iPublicNewLeftUILogic.systemType = systemType;
            GameUIFrameLogic.GetInstance().m_iPublicNewLeftUILogic.allBtnData = dic;
            GameUIFrameLogic.GetInstance().m_iPublicNewLeftUILogic.isUseTween = isUseTween;
            GameUIFrameLogic.GetInstance().m_iPublicNewLeftUILogic.CurOpenWindowType = winType;
            GameUIFrameLogic.GetInstance().m_iPublicNewLeftUILogic.Open();
        }
    }

    //打开游戏教学
    public static void OpenPlayGameGuide()
    {
        // The guide logic is created once and reused, and Open is called on every request whether
        // or not the guide is already showing.
        if (GameUIFrameLogic.GetInstance().m_iPlayGameGuideLogic == null)
        {
            GameUIFrameLogic.GetInstance().m_iPlayGameGuideLogic = new PlayGameGuideUILogic();
        }

        if (GameUIFrameLogic.GetInstance().m_iPlayGameGuideLogic != null)
        {
            GameUIFrameLogic.GetInstance().m_iPlayGameGuideLogic.Open();
        }
    }


    //打开服务器错误信息界面
    public static void OpenSystemErrorText()
    {
        // Created once; Open is skipped while the logic reports itself open, so repeated errors do
        // not reopen it.
        if (GameUIFrameLogic.GetInstance().m_SystemErrorTextUILogic == null)
        {
            GameUIFrameLogic.GetInstance().m_SystemErrorTextUILogic = new SystemErrorTextUILogic();
        }

        if (!(GameUIFrameLogic.GetInstance().m_SystemErrorTextUILogic.bIsOpen))
        {
            GameUIFrameLogic.GetInstance().m_SystemErrorTextUILogic.Open();
        }
    }

    public static void OpenLianZhan()
    {
        // Global.CloseLianZhanGuWu turns this feature off entirely.
        if(Global.CloseLianZhanGuWu)
        return;

        if (GameUIFrameLogic.GetInstance().m_LianZhanUILogic == null)
        {
            GameUIFrameLogic.GetInstance().m_LianZhanUILogic = new LianZhanUILogic();
        }

        if (GameUIFrameLogic.GetInstance().m_LianZhanUILogic != null)
        {
            // An open instance is closed and discarded, so every call starts a fresh
            // LianZhanUILogic rather than reusing the one shown.
            if (GameUIFrameLogic.GetInstance().m_LianZhanUILogic.isOpen())
            {
                GameUIFrameLogic.GetInstance().m_LianZhanUILogic.Close();
                GameUIFrameLogic.GetInstance().m_LianZhanUILogic = null;
            }

            if (GameUIFrameLogic.GetInstance().m_LianZhanUILogic == null)
            {
                GameUIFrameLogic.GetInstance().m_LianZhanUILogic = new LianZhanUILogic();
            }
            GameUIFrameLogic.GetInstance().m_LianZhanUILogic.Open();
        }
    }

    public static void RoleManagerOpenLoadingUIMap(SpriteSL root)
    {
        // Opens the loading window with isCloseOther true, then configures it through a direct
        // cast whose result is used without a null check, so the window must exist once UI
        // returns.
        UI(E_UIWindows_Type.E_UIWindows_LoadingMapUI, true, true);
        LoadingMapUILogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_LoadingMapUI) as LoadingMapUILogic;
        // The map loaded is the current role's MapCode, with LoadType 2.
        logic.MapCode = Global.Data.roleData.MapCode;
        logic.LoadType = 2;
        // When loading finishes, the map-change wait flag is cleared first and then the game view
        // is shown. After that, music is started or stopped according to the setting, and a hint
        // is shown on cross-server maps.
        logic.WorkFinished = new EventHandler(
            (s2, e2) =>
            {
                Global.Data.WaitingForMapChange = false;

                Super.ShowGameManager(root);

                //进入游戏地图的游戏音乐
                if (!Global.Data.SysSetting.CloseGameMusic)
                {
                    // The track comes from the map's entry in SettingMapVOLogic; with game music
                    // turned off, any playing track is stopped instead.
                    TMAudioManager.Instance.PlayBackgroundSound(
                     SettingMapVOLogic.GetMapMusicFileByCode(Global.Data.roleData.MapCode, true));
                }
                else
                {
                    TMAudioManager.Instance.StopBackGroundSound();
                }

                if (Global.isKuaFuMap(-1, true))
                {
                    Super.HintMainText(TMLocalization.Get("STR_NINYIJINRUZIYOU217"), 0, MainHintLogic.HintIconType.Goods);
                }
            });
    }

    /// <summary>
    /// Gives a list item a trigger BoxCollider sized to its widget bounds. An existing BoxCollider
    /// is reused and any other collider type is replaced. Returns null for a null object.
    /// </summary>
    public static BoxCollider AddListItemCollider(GameObject go)
    {
        if (go != null)
        {
            Collider coll = go.GetComponent<Collider>();
            BoxCollider boxColl = coll as BoxCollider;
            if (boxColl == null)
            {
                if (coll != null)
                {
                    // Destroy is deferred and meant for play mode, so edit-mode calls use
                    // DestroyImmediate.
                    if (Application.isPlaying)
                    {
                        UnityEngine.Object.Destroy(coll);
                    }
                    else
                    {
                        UnityEngine.Object.DestroyImmediate(coll);
                    }
                }
                boxColl = go.AddComponent<BoxCollider>();
            }
            int depth = NGUITools.CalculateNextDepth(go);
            // Bounds are measured relative to the item's own transform, so the box centers on its
            // widgets; the z of both center and size is set to 0.
            Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(go.transform);
            boxColl.isTrigger = true;
            boxColl.center = new Vector3(bounds.center.x, bounds.center.y, 0);
            boxColl.size = new Vector3(bounds.size.x, bounds.size.y, 0);
            return boxColl;
        }
        return null;
    }

    /// <summary>
    /// 添加到TMUI界面的内容
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="go"></param>
    /// <returns></returns>
    public static GameObject AddChild2(GameObject parent, GameObject go)
    {
        // Reparents go under parent and resets its local position, rotation and scale so it sits
        // at the parent's origin. Only the root object's layer is copied, not the children's. With
        // either argument null nothing moves and go is returned as it was.
        if (go != null && parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    /// <summary>
    /// 添加到TMUI界面的内容
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="component"></param>
    /// <returns></returns>
    public static GameObject AddChild2(GameObject parent, Component component)
    {
        // Same as the GameObject overload but works on the component's object. It returns null
        // only for a null component, even when parent is null.
        if (null != component && parent != null)
        {
            GameObject go = component.gameObject;
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return (null == component) ? null : component.gameObject;
    }

    /// <summary>
    /// Cached GoodIcon prefab, not an instance, loaded by NEW; once it is set, later NEW calls for
    /// that icon skip Resources.Load.
    /// </summary>
    public static GameObject GoodIconCacheObj = null;

    /// <summary>
    /// Instantiates a UI prefab and returns its T component. Without a path, typeof(T).ToString()
    /// supplies the full type name, namespace included. The name GoodIcon is redirected to
    /// BackPack/GoodIcon, and only that prefab is cached.
    /// </summary>
    public static T NEW<T>(string path = "") where T : class
    {
        string assetpath = string.Empty;
        if (path == string.Empty)
        {
            assetpath = typeof(T).ToString();
        }
        else
        {
            assetpath = path;
        }
        // For example, NEW with a type whose full name is GoodIcon ends up loading
        // MU2Prefabs/UI/BackPack/GoodIcon.
        if (assetpath == "GoodIcon")
        {
            assetpath = "BackPack/GoodIcon";
        }
        GameObject go = null;

        if (assetpath.Equals("BackPack/GoodIcon"))
        {
            if (GoodIconCacheObj != null)
            {
                go = GoodIconCacheObj;
            }
            else
            {
                GoodIconCacheObj = Resources.Load(string.Format("MU2Prefabs/UI/{0}", assetpath)) as GameObject;
                go = GoodIconCacheObj;
            }
        }
        else
        {
            go = Resources.Load(string.Format("MU2Prefabs/UI/{0}", assetpath)) as GameObject;
        }
        // A missing prefab returns null. A prefab without a T component also returns null, but
        // only after an instance has been created.
        if (null == go)
        {
            return null;
        }
        // Instances are created through SpawnManager and reset to unit scale at the origin;
        // parenting is left to the caller.
        go = SpawnManager.Instantiate(go) as GameObject;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        return go.GetComponent(typeof(T)) as T;
    }

    /// <summary>
    /// 取低24位转换为6位十六进制字符串
    /// 参数:
    /// num 整数
    /// 返回值:
    /// string
    /// </summary>
    public static string DecimalToHex(int num)
    {
        // Keeps the low 24 bits and pads to six uppercase digits: 255 gives "0000FF", 0x12ABCDEF
        // gives "ABCDEF", and -1 gives "FFFFFF".
        num &= 0xFFFFFF;
        return num.ToString("X6");
    }

    static bool CanOpenWindow(E_UIWindows_Type windowType)
    {
        // Window permission comes from GongnengYugaoMgr alone; UI uses this overload.
        return GongnengYugaoMgr.IsGongNengOpened(windowType);
    }

    static bool CanOpenWindow(E_System_Type systemType)
    {
        // Membership in a fight team comes first: with a Faction of 0 or less, the create window
        // opens instead and the check fails.
        if (systemType == E_System_Type.E_FightTeam_System)
        {
            if (Global.Data.roleData.Faction <= 0)
            {
                UI(E_UIWindows_Type.E_UIWindows_FightTeamCreate, true, true);
                return false;
            }
        }
        // Counts visible tabs that GongnengYugaoMgr reports as opened, and the system passes when
        // at least one is. no holds the index of the last locked tab, so with three locked tabs
        // the check is repeated on keys[2] with the flag true before failing. States locked, open,
        // locked give yescount 1 and return true.
        Dictionary<int, string> systemTool = GetUIBySystemType(systemType);
        if (systemTool != null)
        {
            int[] keys = new int[systemTool.Keys.Count];
            systemTool.Keys.CopyTo(keys, 0);
            int yescount = 0;
            int no = 0;
            for (int i = 0; i < keys.Length; i++)
            {
                if (GongnengYugaoMgr.IsGongNengOpened((E_UIWindows_Type)keys[i]))
                {
                    yescount++;
                }
                else
                {
                    no = i;
                }
            }
            if (yescount == 0)
            {
                GongnengYugaoMgr.IsGongNengOpened((E_UIWindows_Type)keys[no], true);
                return false;
            }
        }
        return true;
    }


    /// <summary>
    /// Returns the first open window among the system's visible tabs, in the filtered dictionary's
    /// order. Hidden tabs are not considered, and null comes back when none is open or the system
    /// is unregistered.
    /// </summary>
    public static TMUIBase GetOpenUIInTheSystem(E_System_Type sysType)
    {
        Dictionary<int, string> tools = GetUIBySystemType(sysType);
        if (tools != null && tools.Count > 0)
        {
            foreach (var d in tools)
            {
                var ui = GameUIFrameLogic.GetInstance().GetUIInstanceByType((E_UIWindows_Type)d.Key);
                if (ui == null) continue;

                if (ui.isOpen())
                {
                    return ui;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// 添加通用背包控件
    /// </summary>
    /// <param name="parentPanel">父层panel</param>
    /// <param name="pos">生成位置</param>
    /// <param name="beiBaoType">背包类型</param>
    /// <returns></returns>
    public static CommonBackPackUILogic AddCommonBackPack(UIPanel parentPanel, Vector3 pos, BaoGuoMode beiBaoType = BaoGuoMode.BackPack)
    {
        // Each call creates a new backpack logic, and the mode is set before OpenCommonBackPack so
        // it applies from the first display.
        CommonBackPackUILogic logic = new CommonBackPackUILogic();
        logic.iBaoGuoMode = beiBaoType;
        logic.OpenCommonBackPack(parentPanel, pos);

        return logic;
    }

    /// <summary>
    /// Cached shaders used by GetAwakenShader and GetUnAwakenShader; they start null and are filled
    /// only by the Shader.Find fallback.
    /// </summary>
    public static Shader shaderAwaken = null;
    public static Shader shaderUnAwaken = null;

    /// <summary>
    /// 觉醒Shader
    /// </summary>
    /// <returns></returns>
    public static Shader GetAwakenShader(bool isCache = true)
    {
        // Bypasses the cache and runs Shader.Find on every call.
        if (!isCache)
        {
            return Shader.Find(UIConst.SHADER_AWAKEN);
        }
        // With the cache empty, MainGame's own FindShader is tried first; its result is returned
        // but not stored, so it is asked again next time. Only when it finds nothing is
        // Shader.Find used and its result cached. With no MainGame._current, the cached value is
        // returned, possibly null.
        if (shaderAwaken == null)
        {
            if (MainGame._current != null)
            {
                Shader tempShader = MainGame._current.FindShader(UIConst.SHADER_AWAKEN);
                if (tempShader == null)
                {
                    shaderAwaken = Shader.Find(UIConst.SHADER_AWAKEN);
                }
                else
                {
                    return tempShader;
                }
            }
        }
        return shaderAwaken;
    }

    /// <summary>
    /// 未觉醒Shader
    /// </summary>
    /// <returns></returns>
    public static Shader GetUnAwakenShader(bool isCache = true)
    {
        // Mirrors GetAwakenShader for the unawakened shader, with the same cache rule and the same
        // fallback order.
        if (!isCache)
        {
            return Shader.Find(UIConst.SHADER_UNAWAKEN);
        }

        if (shaderUnAwaken == null)
        {
            if (MainGame._current != null)
            {
                Shader tempShader = MainGame._current.FindShader(UIConst.SHADER_UNAWAKEN);
                if (tempShader == null)
                {
                    shaderUnAwaken = Shader.Find(UIConst.SHADER_UNAWAKEN);
                }
                else
                {
                    return tempShader;
                }
            }
        }
        return shaderUnAwaken;
    }
}
