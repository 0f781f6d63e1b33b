/// <summary>
/// Turns numeric results of faction operations into localized messages. BangHuiErrorEnum names the
/// codes, and GetErrorMsg casts any int to that enum and switches on it to pick a TMLocalization
/// key. Zero is success and every named error is negative. A code with no case, including
/// QuitError_NeedChgMengZhu, falls through to a generic text followed by the raw number.
/// </summary>
public class BangHuiErrorCodes
{
    /// <summary>
    /// Each value must stay distinct, because GetErrorMsg has one case per member and C# rejects
    /// duplicate case labels.
    /// </summary>
    public enum BangHuiErrorEnum
    {
        Success = 0,
        JinBiNotEnough = -10,
        ZuanShiNotEnough = -11,
        BangZuanNotEnough = -12,

        GoodsNotEnough = -50,

        ServerNetError = -100,

        QuitError_NeedChgMengZhu = -400,

        AlreadyApplyBH = -600,//加入战盟错误
        ManualApplyMaxLimit = -601,//申请加入战盟达到上限,手动申请
        OneKeyApplyMaxLimit = -602,//申请加入战盟达到上限，一键申请
        BHLvlIsFull = -700,//该战盟已达到最高等级
        BHLvlHadChanged = -701,//战盟已升级成功
        BHZiJinNotEnough = -702,//战盟资金不足

        JuanXianTimesFull = -800,//捐款次数已达上限
        JuanXianValueNotEnough = -801,//捐献值不足
        AlreadyGetJuanXianAward = -802,
        BagNotEnough = -803,
        ConfigError = -998,//配置错误
        DBError = -999,//数据库错误

        FactionNotExist = -1001,//战盟不存在

        RoleNotExist = -1010,//角色不存在

        AlreadyHasFaction = -1020,//玩家已经存在战盟
        NotInFaction = -1021,//玩家不存在战盟
        BHNameAlreadyExist = -1031,//该战盟名字已经被使用过了
        MemberNumFull = -1060,//战盟成员已经满了
        ZhiWuNumFull = -1061,//该职务的成员已经满了
        PlayerIsDelete = -1062,//玩家数据已经不存在

        HadNoPower = -1070,//没有权限进行当前操作

        OtherHadCancelApply = -1200,//玩家已经被其他战盟取消申请
        LinShiChengYuanUnableChgZhiWu = -1201,//战盟临时成员无法被任命为该职务
        OnlyFuMengZhuCanChgToMengZhu = -1202,//只能副盟主转为盟主
        CanNotExitBanghui = -1212,//目前战盟处于战斗状态，不能退出

        ShouLingCannotQuit = -2100,//首领不能退出

        /// <summary>
        /// These two are listed out of numeric order; -1022 and -1006 sit among the other -1000
        /// codes, so check them for clashes before adding codes in that range.
        /// </summary>
        Error_ZhanMeng_Not_Allowed_Change_KFBaZhu = -1022,//神域霸主操作错误
        Error_ZhanMeng_Not_Allowed_Change_LuoLanChengZhu = -1006,//洛兰城主操作错误
    }

    public static string GetErrorMsg(int code)
    {
        // The cast never fails in C#: an int with no matching member simply reaches the default
        // branch, as with GetErrorMsg(-400) or GetErrorMsg(7).
        BangHuiErrorEnum e = (BangHuiErrorEnum)code;
        switch (e)
        {
            case BangHuiErrorEnum.JuanXianTimesFull: return TMLocalization.Get("STR_JINRIJUANXIANCISHU5718");
            // These two codes yield an empty string, so a caller that displays the result shows
            // nothing for them.
            case BangHuiErrorEnum.JuanXianValueNotEnough: return string.Empty;
            case BangHuiErrorEnum.AlreadyGetJuanXianAward: return string.Empty;
            case BangHuiErrorEnum.BagNotEnough: return TMLocalization.Get("STR_BEIBAOYIMANQINGXIAN2697");
            case BangHuiErrorEnum.ConfigError: return TMLocalization.Get("STR_PEIZHICUOWU4388");
            case BangHuiErrorEnum.DBError: return TMLocalization.Get("STR_SHUJUKUCUOWU4381");
            case BangHuiErrorEnum.FactionNotExist: return TMLocalization.Get("STR_ZHANMENGBUCUNZAI4341");

            case BangHuiErrorEnum.JinBiNotEnough: return TMLocalization.Get("STR_ITEM_GOLD_NOTENOUGH");
            case BangHuiErrorEnum.ZuanShiNotEnough: return TMLocalization.Get("STR_ZUANSHIBUZU2988");
            // The localized template takes one argument, which is filled with the name UIHelper
            // gives for the bound currency.
            case BangHuiErrorEnum.BangZuanNotEnough: return string.Format(TMLocalization.Get("STR_BUZU2689"), UIHelper.getBindYuanBaoName());

            case BangHuiErrorEnum.AlreadyApplyBH: return TMLocalization.Get("STR_SHENQINGCHENGGONGQINGNAI5713");
            case BangHuiErrorEnum.ManualApplyMaxLimit: return TMLocalization.Get("STR_SHENQINGDETAIDUOLA5714");
            // The manual and one-key apply limits share one message, so the text alone does not
            // tell them apart.
            case BangHuiErrorEnum.OneKeyApplyMaxLimit: return TMLocalization.Get("STR_SHENQINGDETAIDUOLA5714");
            case BangHuiErrorEnum.BHLvlIsFull: return TMLocalization.Get("STR_ZHANMENGYIDADAOZUI5715");
            case BangHuiErrorEnum.BHLvlHadChanged: return TMLocalization.Get("STR_ZHANMENGSHENGJICHENGGONG5716");
            case BangHuiErrorEnum.BHZiJinNotEnough: return TMLocalization.Get("STR_ZHANMENGZIJINBUZU5717");

            case BangHuiErrorEnum.AlreadyHasFaction: return TMLocalization.Get("STR_ZHANMENGYICUNZAI5719");
            case BangHuiErrorEnum.NotInFaction: return TMLocalization.Get("STR_BUZAIZHANMENGZHONG5720");

            case BangHuiErrorEnum.MemberNumFull: return TMLocalization.Get("STR_ZHANMENGCHENGYUANSHULIANG5722");
            case BangHuiErrorEnum.ZhiWuNumFull: return TMLocalization.Get("STR_DANGQIANZHIWEIYIMAN5723");
            case BangHuiErrorEnum.OtherHadCancelApply: return TMLocalization.Get("STR_YIJINGQUXIAOGAISHEN333");
            case BangHuiErrorEnum.LinShiChengYuanUnableChgZhiWu: return TMLocalization.Get("STR_LINSHICHENGYUANBUNENG5727");
            case BangHuiErrorEnum.OnlyFuMengZhuCanChgToMengZhu: return TMLocalization.Get("STR_ZHIYOUFUMENGZHUCAI5728");
            case BangHuiErrorEnum.BHNameAlreadyExist: return TMLocalization.Get("STR_ZHANMENGMINGCHENGYIJING5721");
            case BangHuiErrorEnum.CanNotExitBanghui: return TMLocalization.Get("STR_ZHANMENGZHANCHANGQIJIAN260");
            case BangHuiErrorEnum.ShouLingCannotQuit: return TMLocalization.Get("STR_ZHANMENGHUANYOUQITA5726");

            case BangHuiErrorEnum.HadNoPower: return TMLocalization.Get("STR_MEIYOUGAIQUANXIAN362");

            case BangHuiErrorEnum.RoleNotExist: return TMLocalization.Get("STR_JIAOSEBUCUNZAI4756");

            case BangHuiErrorEnum.ServerNetError: return TMLocalization.Get("STR_FUWUQIWANGLUOCUO332");
            // Success also returns a message, so a caller that gets 0 receives display text rather
            // than an empty string.
            case BangHuiErrorEnum.Success: return TMLocalization.Get("STR_JUANXIANCHENGGONG5711");
            case BangHuiErrorEnum.PlayerIsDelete: return TMLocalization.Get("STR_WANJIACHUYUSHANCHU367");
            case BangHuiErrorEnum.GoodsNotEnough: return TMLocalization.Get("STR_CAILIAOBUZU241");
            case BangHuiErrorEnum.Error_ZhanMeng_Not_Allowed_Change_KFBaZhu: return TMLocalization.Get("STR_SHENYUANBAZHUCHIYOU382");
            case BangHuiErrorEnum.Error_ZhanMeng_Not_Allowed_Change_LuoLanChengZhu: return TMLocalization.Get("STR_LUOLANCHENGZHUCHIYOU4647");
            // The raw code is appended to the localized text, so code -400 yields that text
            // followed by -400.
            default: return TMLocalization.Get("STR_WEIZHICUOWU5730") + code;
        }

    }
}
