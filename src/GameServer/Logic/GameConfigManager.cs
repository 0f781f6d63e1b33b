/*
 * Loads the version XML once and signals the next startup step, and defines integer result codes
 * with a lookup that turns a negative code into localized display text. InitVersionConfig is a
 * Unity coroutine. When LogicResDownload.NetVersionXML is still null, it reads version.xml from
 * the streaming assets folder, decrypts and parses it into that shared field, then raises the
 * static NextStep event with step type 0. StdErrorCode holds only constants and the static
 * GetErrMsg, which keeps no state of its own. Zero and positive codes mean success and produce no
 * message.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;
using Mellalia.Xml;

/// <summary>
/// 配置管理程序
/// </summary>
public class GameConfigManager
{
    #region 公共事件

    /// <summary>
    /// 下一步事件
    /// </summary>
    public static NextStepEventHandler NextStep;

    #endregion 公共事件

    #region 内部访问方法

    /// <summary>
    /// 初始版本文件
    /// </summary>
    /// <returns></returns>
    public static IEnumerator InitVersionConfig()
    {
        // The download runs only while the shared NetVersionXML is null, so a later run after a
        // successful load skips straight to raising NextStep. After a failed run the field stays
        // null and the next run tries again.
        if (null == LogicResDownload.NetVersionXML)
        {
            XElement xml = null;
            // The path comes from the streaming assets helper and is passed through GetWWWPath
            // before the WWW object is created; the request starts as soon as that object is
            // constructed.
            WWW www = new WWW(AldaRix.GameEngine.Logic.PathUtils.GetWWWPath(AldaRix.GameEngine.Logic.PathUtils.SteamingAssetsPath_DontUseThis("version.xml")));
            yield return www;
            // On a load error the coroutine ends here without storing anything and without raising
            // NextStep, so a listener waiting for step 0 gets no call from this run.
            if (!string.IsNullOrEmpty(www.error))
            {
                yield break;
            }
            // The file content is not used as raw text. Its bytes go through
            // Program.DecryptSceneData first, and only the result is decoded as UTF-8 and parsed.
            string versionStr = Global.GetUTF8StringFromBytes(Program.DecryptSceneData(www.bytes));
            xml = XElement.Parse(versionStr);
            // A null parse result also ends the coroutine early, leaving NetVersionXML null and
            // NextStep unraised, the same as a load error.
            if (null == xml)
            {
                yield break;
            }

            // Publishes the parsed document in the shared static field that gates the check above,
            // so other code reads it from LogicResDownload and repeat calls skip the download.
            LogicResDownload.NetVersionXML = xml;

            // The WWW object is disposed only after its bytes have been decrypted and parsed.
            // Clearing the local afterwards drops the last reference this method holds.
            www.Dispose();
            www = null;
        }

        //触发下一步消息
        if (GameConfigManager.NextStep != null)
        {
            // Raised both after a fresh load and when the XML was already present. The sender is
            // null, and StepType 0 is what handlers of NextStep receive for this step.
            NextStepEventArgs nextArgs = new NextStepEventArgs();
            nextArgs.StepType = 0;
            GameConfigManager.NextStep(null, nextArgs);
        }
        // Nothing is yielded between storing the XML and raising the event, so handlers run in the
        // same frame in which the coroutine resumed after the download.
        yield break;        
    }

    #endregion 公共函数


}


namespace GameServer.Logic
{
    /// <summary>
    /// Plain int constants rather than an enum, grouped by area, and several names share a value:
    /// Error_Token_Expired and Error_BagNum_Not_Enough are both -100, the authentication group
    /// reuses -1 through -5, and -1010 appears twice. Code comparing a received int cannot tell
    /// such names apart.
    /// </summary>
    public static class StdErrorCode
    {

        #region 标准信息

        /// <summary>
        /// Codes of zero and above denote success, and GetErrMsg returns an empty string for all of
        /// them, so callers can test for a negative value before showing a message.
        /// </summary>
        public const int Error_Success_No_Info = 0;
        public const int Error_Success = 1;
        public const int Error_Success_Bind = 2;

        #endregion 标准信息

        #region 逻辑错误

        /************************************************************************/
        /* 逻辑错误                                                             */
        /************************************************************************/
        public const int Error_Token_Expired = -100;

        // 标准错误
        public const int Error_Invalid_DBID = -1;
        /// <summary>
        /// The standard errors run from -1 downward with gaps. Error_Data_Overdue,
        /// Error_Operation_Denied and Error_Not_Enter_InTeam have no case in GetErrMsg and fall to
        /// its generic message.
        /// </summary>
        public const int Error_Invalid_Index = -2;
        public const int Error_Config_Fault = -3;
        public const int Error_Data_Overdue = -4;
        public const int Error_Invalid_Operation = -5;
        public const int Error_Goods_Not_Enough = -6;
        public const int Error_Goods_Is_Using = -7;
        public const int Error_Goods_Not_Find = -8;
        public const int Error_JinBi_Not_Enough = -9;
        public const int Error_ZuanShi_Not_Enough = -10;
        public const int Error_Operation_Faild = -11;
        public const int Error_Operation_Denied = -12;
        public const int Error_Type_Not_Match = -13;
        public const int Error_MoneyType_Not_Select = -14;
        public const int Error_DB_Faild = -15;
        public const int Error_No_Residue_Degree = -16;      //达到今日使用次数上限
        public const int Error_BangZuan_Not_Enough = -17;    //绑钻不足
        public const int Error_Invalid_Params = -18;
        public const int Error_Level_Limit = -19;
        public const int Error_Not_Exist = -20;
        public const int Error_Not_Enter_InTeam = -26;


        /// <summary>
        /// Same value as Error_Token_Expired, so neither can have its own case in GetErrMsg's
        /// switch, and both get the generic message.
        /// </summary>
        public const int Error_BagNum_Not_Enough = -100;


        /// <summary>
        /// Error_Has_Get has no case in GetErrMsg. The player and red packet codes from -202 to
        /// -229 do, except Error_RedPacket_Not_Info, which maps to an empty string.
        /// </summary>
        public const int Error_Has_Get = -200;
        public const int Error_Player_Not_Online = -202;
        public const int Error_Convert_Data_Is_Null = -210;
        public const int Error_RedPacket_Type_Is_Invalid = -211;    //红包类型错误
        public const int Error_RedPacket_MoneyType_Is_Invalid = -212;   //红包货币类型错误
        public const int Error_RedPacket_Token_Invalid = -213;  //钻石不足
        public const int Error_RoleID_Invalid = -214;   //未收到红包的玩家
        public const int Error_RedPacket_Level_Enough = -215;   // 当前等级不能发送
        public const int Error_RedPacket_Diamond_Not_Enough = -216; //发送红包钻石不足
        public const int Error_RedPacket_PlayerCount_Not_Enough = -217; // 发送红包数量不足
        public const int Error_RedPacket_PacketID_Invalid = -218;   // 红包不存在
        public const int Error_RedPacket_Invalid_Operation = -219;  // 无效的操作
        public const int Error_RedPacket_Not_Time_Limit = -220; //时间限制不可达
        public const int Error_RedPacket_Had_Picked_Over = -221;    //红包已被抢完
        public const int Error_RedPacket_Not_In_KuaFu = -222;   //非跨服不能发红包
        public const int Error_RedPacket_Had_Picked = -223;     //已经领取过该红包
        public const int Error_RedPacket_Not_Over_Max = -224;   //未到红包上限时间
        public const int Error_RedPacket_Not_Same_Faction = -225;   //对方阵营不可接受红包
        public const int Error_RedPacket_Not_Pick_Self = -226;  //自己发送的红包抢不了
        public const int Error_RedPacket_Not_Info = -227;  //没有找到红包信息
        public const int Error_RedPacket_Peer_Level_Enough = -228;  //对方等级未达到30级
        public const int Error_RedPacket_Peer_Client_Version_Lower = -229;  //对方客户端版本较低
        

        #endregion 逻辑错误

        #region 物品购买使用错误

        /// <summary>
        /// The item and general errors from -300 to -302 have no case in GetErrMsg and show the
        /// generic message with the code appended.
        /// </summary>
        public const int Error_Has_Ownen_ShengBei = -300; // 已经拥有圣杯

        #endregion 物品购买使用错误

        #region 常规错误

        public const int Error_Too_Far = -301;  //距离过远
        public const int Error_Other_Has_Get = -302; // 非交易协议别人已经领取

        #endregion 常规错误

        #region 战盟错误

        /************************************************************************/
        /* 战盟错误                                                             */
        /************************************************************************/
        public const int Error_ZhanMeng_Not_In_ZhanMeng = -1000;
        public const int Error_ZhanMeng_Not_Exist = -1001;
        public const int Error_ZhanMeng_ShouLing_Only = -1002;
        public const int Error_ZhanMeng_Is_Unqualified = -1003;
        public const int Error_ZhanMeng_Has_Bid_OtherSite = -1004;
        public const int Error_ZhanMeng_ZhiWu_Not_Config = -1005;
        public const int Error_ZhanMeng_Not_Allowed_Change_LuoLanChengZhu = -1006; // 不允许变更
        /// <summary>
        /// Error_Denied_As_No_Power sits in this region but uses -22, which lies in the standard
        /// range rather than the -1000 series. It has no case in GetErrMsg.
        /// </summary>
        public const int Error_Denied_As_No_Power = -22; //权限不足
        public const int Error_ZhanMeng_Already_Had_Tan_He = -1007; // 已经结盟已禁止结盟
        public const int Error_ZhanMeng_Already_Join_Tan_He = -1008; // 已在战盟联盟中，无法加入
        public const int Error_ZhanMeng_BangZhu_Not_Tan_He_Cond = -1009; // 帮主未达到联盟天数要求
        /// <summary>
        /// -1010 is also used by Error_Addiction_Forbid_Enter below, and GetErrMsg has no case for
        /// either. The alliance codes it does translate are only -1000 through -1006.
        /// </summary>
        public const int Error_ZhanMeng_BangGong_NotEnough = -1010; // 帮主未达到联盟帮贡要求
        public const int Error_LuoLanCheng_Not_Member = -1013; // 不是落岚阵营战盟
        public const int Error_LuoLanCheng_Is_Full = -1014; // 落岚城成员已满
        public const int Error_ZhanMeng_RedPacket_Send_Count_Invalid = -1015; // 红包分割个数无效
        public const int Error_ZhanMeng_RedPacket_No_Left_Pick_Times = -1016; // 当日领取次数已用完
        public const int Error_ZhanMeng_RedPacket_Had_Picked = -1017; // 红包已领取
        public const int Error_ZhanMeng_RedPacket_Not_Exist = -1018; // 红包不存在
        public const int Error_ZhanMeng_RedPacket_TimeOut = -1019; // 红包领取时间已过期
        public const int Error_ZhanMeng_RedPacket_Day_PickMoney_Limit = -1020; // 今日领用战盟红包金额已达上限
        public const int Error_ZhanMeng_RedPacket_Send_TooMuch_Money = -1021; // 发送红包金额过大(最大100000钻石)

        #endregion 战盟错误

        #region 活动相关

        /************************************************************************/
        /* 活动相关                                                             */
        /************************************************************************/
        public const int Error_Not_In_valid_Time = -2001;
        /// <summary>
        /// Both activity codes have cases. For -2001, the text depends on GetErrMsg's hefuluolan
        /// flag.
        /// </summary>
        public const int Error_Denied_In_Activity_Time = -2002;

        #endregion 活动相关

        #region 战场错误

        /************************************************************************/
        /* 战场错误                                                             */
        /************************************************************************/
        public const int Error_Is_Not_LuoLanChengZhu = -3001;

        #endregion 战场错误

        #region 跨服玩法错误

        /************************************************************************/
        /* 跨服玩法错误Start                                                    */
        /************************************************************************/
        public const int Error_KuaFuFuBenNotExist = -4000;  //副本不存在
        public const int Error_HasInQueue = -4001;  //已经在排队匹配队列里面
        public const int Error_HasInKuaFuFuBen = -4002;  //已在副本房间
        /************************************************************************/
        /* 跨服玩法错误End                                                      */
        /************************************************************************/

        #endregion 跨服玩法错误

        #region 通信错误

        /************************************************************************/
        /* 通信错误                                                             */
        /************************************************************************/
        
        public const int Error_DB_TimeOut = -10000;
        /// <summary>
        /// Of the communication codes, only Error_Server_Not_Registed and
        /// Error_Server_Internal_Error are translated. Timeout, busy, duplicate key, not
        /// implemented, connection and redirect codes produce the generic text.
        /// </summary>
        public const int Error_Server_Busy = -11000;
        public const int Error_Server_Not_Registed = -11001;
        public const int Error_Duplicate_Key_ServerId = -11002;
        public const int Error_Server_Internal_Error = -11003;
        public const int Error_Not_Implement = -11004;
        public const int Error_Connection_Disabled = -11005;
        public const int Error_Connection_Closing = -11006;
        public const int Error_Redirect_Orignal_Server = -11007;    //请求被重定向到原服

        #endregion 通信错误

        #region GM命令
        /// <summary>
        /// These two codes continue the -11000 series directly after the communication codes, and
        /// GetErrMsg has no case for them.
        /// </summary>
        public const int Error_ZoneId = -11008;//跨服分区ID服
        public const int Error_Sensitive = -11009;//敏感词汇

        #endregion
        #region 认证错误

        /************************************************************************/
        /* 认证错误                                                             */
        /************************************************************************/
        public const int Error_Version_Not_Match = -2;
        /// <summary>
        /// The authentication codes overlap the standard range. Passing them to GetErrMsg gives: -1
        /// the Error_Invalid_DBID text, -2 (two names) the Error_Invalid_Index text, -3 the
        /// Error_Config_Fault text, and -5 the Error_Invalid_Operation text. The codes -4 and -101
        /// get the generic message.
        /// </summary>
        public const int Error_Server_Connections_Limit = -101;
        public const int Error_Version_Not_Match2 = -3;
        public const int Error_Token_Expired2 = -1;
        // 账号相关
        public const int Error_Connection_Closing2 = -2;
        public const int Error_Connection_Closing3 = -4;
        public const int Error_Connection_Closing4 = -5;
        public const int Error_Addiction_Forbid_Enter = -1010; // 因为防沉迷受限不能进入某些功能

        #endregion 认证错误

        #region
        /// <summary>
        /// 根据错误码转化为文字
        /// </summary>
        /// <param name="errCode"></param>
        /// <returns></returns>
        public static string GetErrMsg(int errCode, bool hefuluolan = false)
        {
            // Starts empty and stays empty for any errCode of zero or more, since only negative
            // codes enter the switch.
            string msg = string.Empty;
            if (errCode < 0)
            {
                // Cases match on numeric value, so any constant sharing a value with a listed one
                // gets that one's text. Each case fetches a key through TMLocalization.Get, so the
                // wording comes from the loaded localization table.
                switch (errCode)
                {
                    case Error_Invalid_DBID:
                        msg = TMLocalization.Get("STR_WUXIAODE4799");
                        break;
                    case Error_Invalid_Index:
                        msg = TMLocalization.Get("STR_WUXIAODESUOYINZHI4800");
                        break;
                    case Error_Config_Fault:
                        msg = TMLocalization.Get("STR_PEIZHICUOWU4388");
                        break;
                    case Error_Invalid_Operation:
                        msg = TMLocalization.Get("STR_WUXIAOCAOZUO4801");
                        break;
                    case Error_Goods_Not_Enough:
                        msg = TMLocalization.Get("STR_WUPINBUZU4802");
                        break;
                    case Error_Goods_Is_Using:
                        msg = TMLocalization.Get("STR_WUPINZAISHIYONGBU4803");
                        break;
                    case Error_Goods_Not_Find:
                        msg = TMLocalization.Get("STR_WUPINWEIZHAODAO4804");
                        break;
                    case Error_ZuanShi_Not_Enough:
                        msg = TMLocalization.Get("STR_ZUANSHIBUZU2988");
                        break;
                    case Error_Operation_Faild:
                        msg = TMLocalization.Get("STR_CAOZUOSHIBAI4589");
                        break;
                    case Error_Type_Not_Match:
                        msg = TMLocalization.Get("STR_JUJUECAOZUO4805");
                        break;
                    case Error_MoneyType_Not_Select:
                        msg = TMLocalization.Get("STR_WEIXUANZEXIAOHAOQIAN4806");
                        break;
                    case Error_DB_Faild:
                        msg = TMLocalization.Get("STR_SHUJUKUCAOZUOSHI4807");
                        break;
                    case Error_No_Residue_Degree:
                        msg = TMLocalization.Get("STR_WUSHENGYUCISHU2989");
                        break;
                    case Error_BangZuan_Not_Enough:
                        // The only formatted message: the localized template is filled with the
                        // name returned by UIHelper.getBindYuanBaoName.
                        msg = string.Format(TMLocalization.Get("STR_BUZU2689") ,UIHelper.getBindYuanBaoName());
                        break;
                    case Error_Invalid_Params:
                        msg = TMLocalization.Get("STR_CUOWUDECANSHU4808");
                        break;
                    case Error_Level_Limit:
                        msg = TMLocalization.Get("STR_DENGJIXIANZHI4809");
                        break;
                    case Error_Not_Exist:
                        msg = TMLocalization.Get("STR_BUCUNZAI4810");
                        break;
                    case Error_JinBi_Not_Enough:
                        msg = TMLocalization.Get("STR_ZHANMENGZIJINBUZU4811");
                        break;
                    case Error_Player_Not_Online:
                        msg = TMLocalization.Get("STR_WANJIABUZAIXIAN217");
                        break;
                    case Error_Convert_Data_Is_Null:
                        msg = TMLocalization.Get("STR_ZHUANHUANSHUJUWEIKONG218");
                        break;
                    case Error_RedPacket_Type_Is_Invalid:
                        msg = TMLocalization.Get("STR_HONGBAOLEIXINGWUXIAO219");
                        break;
                    case Error_RedPacket_MoneyType_Is_Invalid:
                        msg = TMLocalization.Get("STR_HONGBAOHUOBILEIXING220");
                        break;
                    case Error_RedPacket_Token_Invalid:
                        msg = TMLocalization.Get("STR_DENGLUSHIXIAOZUANSHI4092");
                        break;
                    case Error_RoleID_Invalid:
                        msg = TMLocalization.Get("STR_JIESHOUHONGBAODEWAN221");
                        break;
                    case Error_RedPacket_Level_Enough:
                        msg = TMLocalization.Get("STR_NINDANGQIANDENGJIBU222");
                        break;
                    case Error_RedPacket_Diamond_Not_Enough:
                        msg = TMLocalization.Get("STR_FASONGHONGBAOZUANSHI223");
                        break;
                    case Error_RedPacket_PlayerCount_Not_Enough:
                        msg = TMLocalization.Get("STR_FASONGHONGBAOSHUBU224");
                        break;
                    case Error_RedPacket_PacketID_Invalid:
                        msg = TMLocalization.Get("STR_HONGBAOBUCUNZAI225");
                        break;
                    case Error_RedPacket_Invalid_Operation:
                        // Reuses the same localization key as Error_Invalid_Operation, so both
                        // codes show identical text.
                        msg = TMLocalization.Get("STR_WUXIAOCAOZUO4801");
                        break;
                    case Error_RedPacket_Not_Time_Limit:
                        msg = TMLocalization.Get("STR_HONGBAOYISHIXIAO226");
                        break;
                    case Error_RedPacket_Had_Picked_Over:
                        msg = TMLocalization.Get("STR_HONGBAOYIBEIQIANGWAN227");
                        break;
                    case Error_RedPacket_Not_In_KuaFu:
                        msg = TMLocalization.Get("STR_KUAFUJINZHIFAHONG228");
                        break;
                    case Error_RedPacket_Had_Picked:
                        msg = TMLocalization.Get("STR_YIJINGLINGQUGUOGAI229");
                        break;
                    case Error_RedPacket_Not_Over_Max:
                        msg = TMLocalization.Get("STR_ZUANSHIFENZUANHONGBAO230");
                        break;
                    case Error_RedPacket_Not_Same_Faction:
                        msg = TMLocalization.Get("STR_NINBUSHIBENZHANMENG231");
                        break;
                    case Error_RedPacket_Not_Pick_Self:
                        msg = TMLocalization.Get("STR_NINBUNENGQIANGZIJI232");
                        break;
                    // This case assigns nothing, so GetErrMsg returns an empty string for -227,
                    // just as it does for a success code. A caller that skips empty messages shows
                    // nothing for it.
                    case Error_RedPacket_Not_Info:
                        break;
                    case Error_RedPacket_Peer_Level_Enough:
                        msg = TMLocalization.Get("STR_DENGJIBUZUZANBU233");
                        break;
                    case Error_RedPacket_Peer_Client_Version_Lower:
                        msg = TMLocalization.Get("STR_DUIFANGBANBENHAOBI234");
                        break;
                    case Error_ZhanMeng_Not_In_ZhanMeng:
                        msg = TMLocalization.Get("STR_BUZAIZHANMENGZHONG4812");
                        break;
                    case Error_ZhanMeng_Not_Exist:
                        msg = TMLocalization.Get("STR_ZHANMENGBUCUNZAI4813");
                        break;
                    case Error_ZhanMeng_ShouLing_Only:
                        msg = TMLocalization.Get("STR_ZHANMENGMENGZHUCAINENG4814");
                        break;
                    case Error_ZhanMeng_Is_Unqualified:
                        msg = TMLocalization.Get("STR_ZHANMENGMEIYOUCANZHAN4815");
                        break;
                    case Error_ZhanMeng_Has_Bid_OtherSite:
                        msg = TMLocalization.Get("STR_ZHANMENGYIJINGJINGBIAO4816");
                        break;
                    case Error_ZhanMeng_ZhiWu_Not_Config:
                        msg = TMLocalization.Get("STR_JIAOSEDEZHANMENGZHI4817");
                        break;
                    case Error_ZhanMeng_Not_Allowed_Change_LuoLanChengZhu:
                        msg = TMLocalization.Get("STR_SHABAKECHENGZHUCHI3101");
                        break;
                    case Error_Not_In_valid_Time:
                        {
                            // hefuluolan, false by default, affects only this case: true selects
                            // one localization key and false selects another. Every other code
                            // ignores the flag.
                            if (hefuluolan)
                                msg = TMLocalization.Get("STR_HUODONGWEIKAIQI3158");
                            else
                                msg = TMLocalization.Get("STR_JINGJIASHIJIANYIJIE4818");
                        }
                        break;
                    case Error_Denied_In_Activity_Time:
                        {
                            msg = TMLocalization.Get("STR_HUODONGSHIJIANJINZHI4347");
                        }
                        break;
                    case Error_KuaFuFuBenNotExist:
                        {
                            msg = TMLocalization.Get("STR_KUAFUFUBENBUCUN4819");
                        }
                        break;
                    case Error_HasInQueue:
                        {
                            msg = TMLocalization.Get("STR_YIJINGZAIPIPEIDUI4820");
                        }
                        break;
                    case Error_HasInKuaFuFuBen:
                        {
                            msg = TMLocalization.Get("STR_YIJINGZAIFUBENZHONG4821");
                        }
                        break;
                    case Error_Server_Not_Registed:
                        {
                            msg = TMLocalization.Get("STR_HUODONGZANWEIKAIFANG4822");
                        }
                        break;
                    case Error_Server_Internal_Error:
                        {
                            msg = TMLocalization.Get("STR_FUWUQINEIBUCUO4823");
                        }
                        break;
                    default:
                        // Any other negative code, including every constant without a case, gives
                        // the localized prefix followed by the number and a closing bracket; for
                        // example, -4 yields the prefix text and then "-4]".
                        msg = TMLocalization.Get("STR_QITACUOWUCUOWU2879") + errCode + "]";
                        break;
                }
            }

            // Returns string.Empty for non-negative codes and for -227; every other negative code
            // yields a localized message.
            return msg;
        }
        
        #endregion  结束      

    }
}
