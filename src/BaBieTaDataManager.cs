/*
 * Holds static helpers and server message handlers for the tower activity. Request methods send a
 * command carrying the role ID, and each Respond method decodes a reply and forwards it to the
 * matching window only if that window is open. The award reply stores the layer and claim state in
 * one role parameter, and CheckRedPoint later decodes it to decide whether the activity tip is
 * shown. Other helpers read the local reward and activity tables: rows of a reward type, the first
 * and last map IDs of the activity, a reward's goods list, and the configured skip steps.
 */
using System;
using System.Collections.Generic;
using Server.Data;
using UnityEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine;
using AldaRix.UIEngine;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Network;
using Mellalia.Contract.Data;
using AldaRix.Common;

public class BaBieTaDataManager
{
    #region 奖励
    public enum BaBieTaAwardVOType
    {
        RankAward=1,
        PassStageAward=2,
        PerStageAward=3,
    }
    /// <summary>
    /// Scans the whole reward table and keeps the non-null rows whose Type equals the given value,
    /// in enumeration order. The result is a new list, empty when nothing matches.
    /// </summary>
    public static ListView<BabietaRewardVO> GetDataListByType(BaBieTaDataManager.BaBieTaAwardVOType type)
    {
        var enumerator = BabietaRewardVO.GetEnumrator();
        ListView<BabietaRewardVO> listView = new ListView<BabietaRewardVO>();
        while (enumerator.MoveNext())
        {
            if (enumerator.Current.Value == null)
                continue;
            if (enumerator.Current.Value.Type == (int)type)
            {
                listView.Add(enumerator.Current.Value);
            }
        }
        // The enumerator is disposed by hand because it is driven by MoveNext rather than by
        // foreach.
        enumerator.Dispose();
        return listView;
    }

    #endregion

    #region 打开入口界面
    public enum BaBieTaEnterState
    {
        Ready=0,
        Fight=1,
    }
    /// <summary>
    /// 将 层数与奖励状态 合并成一个int值
    /// </summary>
    public static int EncodeBaBieTaRoleParamsValue(int layer, BabelTowerAwardState state)
    {
        // Example: layer 12 with state GetAward (1) gives 121. The state must stay in 0 to 9 for
        // decoding to split it back out; the states defined below use 0 to 2.
        return layer * 10 + (int)state;
    }

    public static bool DecodeBaBieTaRoleParamsValue(int roleParamsVal, out int layer, out BabelTowerAwardState state)
    {
        // Both out values are set before the sign check, so callers get values even when false is
        // returned. Example: 121 gives layer 12 and state 1.
        layer = roleParamsVal / 10;
        state = (BabelTowerAwardState)(roleParamsVal % 10);
        // A negative stored value is reported as invalid, and callers such as CheckRedPoint then
        // ignore the decoded values.
        if (roleParamsVal < 0)
            return false;
        return true;
    }

    public static int MinLevelFuBenID
    {
        get
        {
            // Takes the first entry of the activity list for team type 8300; returns 0 when the
            // list is null or empty.
            var enumerator = ActivityAllVO.GetAllDataByTeamType(8300);
            if (enumerator != null && enumerator.Count>0)
            {
                return enumerator[0].HuoDongMap;
            }
            return 0;
        }
    }

    public static int MaxLevelFuBenID
    {
        get
        {
            var enumerator = ActivityAllVO.GetAllDataByTeamType(8300);
            if (enumerator != null && enumerator.Count > 0)
            {
                // Mirrors MinLevelFuBenID, but uses the last entry of the same list.
                return enumerator[enumerator.Count-1].HuoDongMap;
            }
            return 0;
        }
    }

    public static List<GoodsData> GetBaBieTaRewardList(BabietaRewardVO vo)
    {
        // Always returns a list, never null. vo itself is dereferenced, so it must not be null.
        List<GoodsData> list = new List<GoodsData>();
        // Goods parsed from the Reward string come first; each currency amount is then added as
        // one goods entry only when it is above zero.
        if (!string.IsNullOrEmpty(vo.Reward))
        {
            list.AddRange(UIHelper.ParseRewardGoodsList(vo.Reward));
        }
        GoodsData gold;
        GoodsData gongxian;
        GoodsData lingwen;
        if (vo.Gold>0)
        {
            gold = new GoodsData() { GoodsID = UIHelper.GetGoodIDByCurrencyType(MoneyTypes.TongQian), GCount = vo.Gold };
            list.Add(gold);
        }
        if (vo.Gongxian > 0)
        {
            gongxian = new GoodsData() { GoodsID = UIHelper.GetGoodIDByCurrencyType(MoneyTypes.ZhanGong), GCount = vo.Gongxian };
            list.Add(gongxian);
        }
        if (vo.Lingwen > 0)
        {
            lingwen = new GoodsData() { GoodsID = UIHelper.GetGoodIDByCurrencyType(MoneyTypes.PowderOfOrnament), GCount = vo.Lingwen };
            list.Add(lingwen);
        }

        return list;
    }

    public static int GetStepByFuBenID(int fubenID)
    {
        // Converts a map ID into a 1-based step. The first map gives 1 and the next ID gives 2.
        // When the activity list is empty, the minimum is 0 and the result is fubenID + 1.
        return fubenID - MinLevelFuBenID + 1;
    }

    public static int GetEnterStep(int maxEnterStep)
    {
        // With no configured steps, the given step is returned as is.
        int[] steps = ConfigSystemParam.GetSystemParamIntArrayByName("BaBieTaTiaoCeng");
        if (steps == null || steps.Length <= 0)
        {
            return maxEnterStep;
        }

        int maxTiaoStep = 0;
        // Keeps the last configured step, in array order, that is not above maxEnterStep. Example:
        // steps {10, 20, 30} and maxEnterStep 25 give 20, so 21 is returned. A value below every
        // step gives 0 and returns 1.
        for (int i = 0; i < steps.Length; i++)
        {
            if (maxEnterStep >= steps[i])
            {
                maxTiaoStep = steps[i];
            }
        }
        return maxTiaoStep + 1;
    }

    public static void CheckRedPoint()
    {
        // The tip stays off when role data is missing or the stored value is negative.
        bool isShowTip = false;
        if (Global.Data != null && Global.Data.roleData != null)
        {
            int layer = 0;
            BabelTowerAwardState state;
            // Reads the value that RespondAwardUIData stored for LookUp and GetAward replies, so
            // the tip reflects the last such reply.
            if (BaBieTaDataManager.DecodeBaBieTaRoleParamsValue(Global.GetRoleCommonUseParamsValue(RoleCommonUseIntParamsIndexs.BabelTowerAward), out layer, out state))
            {
                isShowTip = state == BabelTowerAwardState.GetAward;
            }
        }
        ActivityTipManager.SetActivityTipItemActive(ActivityTipTypes.BaBieTa_Award, isShowTip);
    }


    #endregion

    #region 请求 入口 排名 奖励 界面 发送请求

    /// <summary>
    /// 请求、刷新 入口界面 数据
    /// </summary>
    public static void RequestUIData(int roleID)
    {
        // The command string carries only the role ID.
        string strcmd = TMTools.GetStringWithSplitStr(":", new object[] { roleID });
        GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_GET_BABELTOWER_DATA, strcmd);
    }

    /// <summary>
    /// 响应数据 - 入口界面
    /// </summary>
    public static void RespondUIData(MUSocketConnectEventArgs e)
    {
        // An empty or undecodable reply is dropped; otherwise the passed layer is pushed into the
        // entry window only when it is open.
        MyBabelTowerData dataReceive = DataHelperEx.BytesToObject<MyBabelTowerData>(e.bytesData, 0, e.bytesData.Length);
        if (dataReceive == null)
        {
            return;
        }
        BaBieTaUILogic baBieTaUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_BaBieTa) as BaBieTaUILogic;
        if (baBieTaUILogic!=null && baBieTaUILogic.isOpen())
        {
            baBieTaUILogic.InitAllData(dataReceive.PassLayer);
        }
    }
    /// <summary>
    /// 响应数据-入口界面 积分
    /// </summary>
    public static void RespondDamageData(MUSocketConnectEventArgs e)
    {
        MyDamageData dataReceive = DataHelperEx.BytesToObject<MyDamageData>(e.bytesData, 0, e.bytesData.Length);
        if (dataReceive == null)
        {
            return;
        }
        BaBieTaInfoUILogic baBieTaInfoUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_BaBieTaInfo) as BaBieTaInfoUILogic;
        if (baBieTaInfoUILogic != null && baBieTaInfoUILogic.isOpen())
        {
            baBieTaInfoUILogic.SetDamageData(dataReceive);
        }
    }
    /// <summary>
    /// 响应数据-入口界面 副本初始化数据
    /// </summary>
    public static void RespondFuBenInitData(MUSocketConnectEventArgs e)
    {
        MyBabelTowerFuBenData dataReceive = DataHelperEx.BytesToObject<MyBabelTowerFuBenData>(e.bytesData, 0, e.bytesData.Length);
        if (dataReceive == null)
        {
            return;
        }
        BaBieTaInfoUILogic baBieTaInfoUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_BaBieTaInfo) as BaBieTaInfoUILogic;
        if (baBieTaInfoUILogic != null && baBieTaInfoUILogic.isOpen())
        {
            baBieTaInfoUILogic.InitFubenData(dataReceive);
        }
    }

    /// <summary>
    /// 请求、刷新 排名界面 数据
    /// </summary>
    public static void RequestRankUIData(int roleID)
    {
        string strcmd = TMTools.GetStringWithSplitStr(":", new object[] { roleID });
        GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_GET_BABELTOWER_RANK, strcmd);
    }

    /// <summary>
    /// 响应数据 - 排名界面
    /// </summary>
    public static void RespondRankUIData(MUSocketConnectEventArgs e)
    {
        // The decoded list is passed on as returned by the decoder, with no null check of its own.
        List<BabelTowerRankItemData> dataReceive = DataHelperEx.BytesToObject<List<BabelTowerRankItemData>>(e.bytesData, 0, e.bytesData.Length);
        
        BaBieTaRankUILogic baBieTaRankUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_BaBieTaRank) as BaBieTaRankUILogic;
        if (baBieTaRankUILogic != null && baBieTaRankUILogic.isOpen())
        {
            baBieTaRankUILogic.SetRankInfo(dataReceive);
        }
    }


    /// <summary>
    /// 请求 奖励界面数据
    /// </summary>
    public static void RequestAwardData(int roleID, BabelTowerAwardOperates operate)
    {
        // Sends the role ID and the operate value as an int, joined with ":". The operate value
        // tells the server whether to look up, claim or fetch rank rewards.
        string strcmd = TMTools.GetStringWithSplitStr(":", new object[] { roleID, (int)operate });
        GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_GET_BABELTOWER_GET_AWARD, strcmd);
    }

    /// <summary>
    /// 响应数据 - 奖励界面
    /// </summary>
    public static void RespondAwardUIData(MUSocketConnectEventArgs e)
    {
        // Field 0 holds the error code. On success, fields 1 to 4 are read as layer, state, rank
        // and operate, in that order.
        if (e.fields.Length < 3)
        {
            MUDebug.LogError("奖励界面消息数据错误！");
            return;
        }
        BabelTowerError errorCode = (BabelTowerError)int.Parse(e.fields[0]);
        if (ErrorCodeHandler(errorCode))
        {
            int layer = int.Parse(e.fields[1]);
            BabelTowerAwardState state = (BabelTowerAwardState)int.Parse(e.fields[2]);
            int rank = int.Parse(e.fields[3]);
            BabelTowerAwardOperates operate = (BabelTowerAwardOperates)int.Parse(e.fields[4]);
            // Only LookUp and GetAward replies update the stored layer and state, so a rank-reward
            // reply never changes the red point data.
            if (operate == BabelTowerAwardOperates.LookUp || operate == BabelTowerAwardOperates.GetAward)
            {
                int param = EncodeBaBieTaRoleParamsValue(layer, state);
                // The role parameter is written before either window is refreshed, so
                // UpdateRedPoint and a later CheckRedPoint both see the new state.
                Global.Data.roleData.RoleCommonUseIntPamams[(int)RoleCommonUseIntParamsIndexs.BabelTowerAward] = param;
            }
            BaBieTaAwardUILogic baBieTaAwardUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_BaBieTaReward) as BaBieTaAwardUILogic;
            if (baBieTaAwardUILogic != null && baBieTaAwardUILogic.isOpen())
            {
                baBieTaAwardUILogic.SetData(operate, layer, state, rank);
            }
            // The entry window is refreshed as well, so its red point follows a claim made from
            // the award window.
            BaBieTaUILogic baBieTaUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_BaBieTa) as BaBieTaUILogic;
            if (baBieTaUILogic != null && baBieTaUILogic.isOpen())
            {
                baBieTaUILogic.UpdateRedPoint();
            }
           
        }
    }
    #endregion

    #region 错误码
    /// <summary>
    /// Codes read from the first field of an award reply. Each value other than Succeed has its own
    /// hint text in ErrorCodeHandler.
    /// </summary>
    public enum BabelTowerError
    {
        Succeed = 0,  //成功                   
        BangHuiID_Invalid = 1,  //角色ID非法
        NotGetAward = 2,  //当前没有奖励可领取
        GetAwardPeriodInvalid = 3,  //领取奖励时间已过
        HasGetAward = 4,  //该奖励用户已经领取
        AwardCfgErros = 5,  //奖励数据配置错误
        OperateTypeErrors = 6,  //操作类型错误
    }

    /// <summary>
    /// 错误码处理，返回true为操作成功
    /// </summary>
    private static bool ErrorCodeHandler(BabelTowerError errorCode)
    {
        // Only Succeed returns true. A known failure code shows its hint text, and an unknown code
        // returns false with no message.
        switch (errorCode)
        {
            case BabelTowerError.Succeed:
                return true;
            case BabelTowerError.BangHuiID_Invalid:
                AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_DANGQIANWANJIAMEIYOU342"));
                break;
            case BabelTowerError.NotGetAward:
                AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_NINDANGQIANMEIYOULING343"));
                break;
            case BabelTowerError.GetAwardPeriodInvalid:
                AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_LINGJIANGSHIJIANYIGUO344"));
                break;
            case BabelTowerError.HasGetAward:
                AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_NINYIJINGLINGGUOJIANG345"));
                break;
            case BabelTowerError.AwardCfgErros:
                AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_JIANGLIPEIZHICUOWU346"));
                break;
            case BabelTowerError.OperateTypeErrors:
                AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_CAOZUOLEIXINGBUHE347"));
                break;
            default:
                break;
        }
        return false;
    }

    /// <summary>
    /// Sent to the server as an int and echoed back in the reply's fifth field. SetData uses it to
    /// tell which tab a reply belongs to.
    /// </summary>
    public enum BabelTowerAwardOperates
    {
        LookUp = 0, // 只请求数据
        GetAward = 1,   //领取奖励
        RankAward = 2,  //请求排名奖励
    }

    /// <summary>
    /// These values must stay below 10, because EncodeBaBieTaRoleParamsValue packs the state into
    /// the last decimal digit.
    /// </summary>
    public enum BabelTowerAwardState
    {
        NotAward = 0,   //不可领取奖励
        GetAward = 1,   //可领取奖励    UI显示 小黄点
        HasAward = 2,   //奖励已领取
    }

    public enum BabelTowerAwardTypes
    {
        RankAward = 1,  //排名奖励
        PassAward = 2,  //通关奖励
        SkipLayerAward = 3, //跳层奖励
    }
    #endregion
}
