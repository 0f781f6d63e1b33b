/*
 * Client-side helpers for multi-player instances, meaning FuBenVO config entries whose FuBenUse
 * equals T_FUBEN_DUORENFUBEN. Three static dictionaries are built lazily by Init from the config
 * tables on first access through their property getters, guarded by mInitDone. ClearData empties
 * them and resets the flag, so the next access rebuilds them from config. Other helpers check team
 * membership in Global.Data.CurrentCopyTeamData, convert between difficulty levels and localized
 * names, and work out remaining entry or finish counts from the role's FuBenDataList.
 */
using System;
using System.Collections.Generic;
using AldaRix.Common;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;

[Obsolete("用TeamUIManager替代")]
public class TeamManager
{
    /// <summary>
    /// Selects which pair of counters GetFuBenTimesInfo compares: the allowed and used entry
    /// counts, or the allowed and used completion counts.
    /// </summary>
    public enum FUBEN_COUNTTIME_TIME
    {
        ENTER_TIME,//进入的次数
        FINISH_TIME,//完成的次数
    }

    /// <summary>
    /// Set only at the end of Init and reset only by ClearData. Every lazy getter and GetFubenVo
    /// check it before reading the dictionaries.
    /// </summary>
    private static bool mInitDone = false;
    /// <summary>
    /// Indexed by difficulty level minus one. The strings are fetched once, when the type is
    /// initialized, so they reflect the localization in effect at that moment.
    /// </summary>
    private static readonly string[] FUBEN_LEVEL_NAMES = new[] { TMLocalization.Get("STR_MAP_DESC_NORMAL"), TMLocalization.Get("STR_KUNNAN2182"),
        TMLocalization.Get("STR_GAOJI2183"), TMLocalization.Get("STR_LIANYU2184")};
    #region 判断是否有组队操作
    /// <summary>
    /// 判断当前角色是否有组队操作
    /// </summary>
    /// <param name="roleId">当前角色ID</param>
    /// <returns></returns>
    public static bool IsInTeam(int roleId)
    {
        // Returns false outside play or when there is no current team. Otherwise it does a linear
        // scan of TeamRoles for a matching RoleID.
        if (Global.Data.PlayGame && Global.Data.CurrentCopyTeamData != null)
        {
            for (int index = 0; index < Global.Data.CurrentCopyTeamData.TeamRoles.Count; index++)
            {
                CopyTeamMemberData data = Global.Data.CurrentCopyTeamData.TeamRoles[index];
                if (data.RoleID == roleId)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// 显示组队副本弹出框
    /// </summary>
    public static void ShowInCopyTeamMsgBox(bool closeOther = false)
    {
        // The confirm callback opens the team window and passes closeOther through. The cancel
        // button has no handler.
        DalbeNo.MessageBox(TMLocalization.Get("STR_YIJINGBAOMINGZUDUI2179"),
                                               delegate(GameObject go)
                                               {
                                                   //显示组队界面
                                                   DalbeNo.UI(E_UIWindows_Type.E_UIWindows_TeamNewShow, true,
                                                        closeOther, true);
                                               }, null, TMLocalization.Get("STR_QIANWANGTUIDUI2180"), TMLocalization.Get("STR_QUXIAOJINRU2181"));
    }
    #endregion

    #region 组队副本字典
    /// <summary>
    /// Keyed by the config table's own key, not by TabID. It holds only the multi-player entries.
    /// </summary>
    private static Dictionary<int, FuBenVO> mFubenVoDic = new Dictionary<int, FuBenVO>();
    /// <summary>
    /// tabid-副本vo
    /// </summary>
    public static Dictionary<int, FuBenVO> ZuDuiFubenVoDic
    {
        get
        {
            if (!mInitDone) Init();
            return mFubenVoDic;
        }
    }

    /// <summary>
    /// Maps each TabID to the set of FuBenLevel values found for it. Because the values are a
    /// HashSet, repeated levels collapse to a single entry.
    /// </summary>
    private static Dictionary<int, HashSet<int>> mFubenLevelDic = new Dictionary<int, HashSet<int>>();
    /// <summary>
    /// tabid-副本难度level
    /// </summary>
    public static Dictionary<int, HashSet<int>> ZuDuiFubenLevelDic
    {
        get
        {
            if (!mInitDone) Init();
            return mFubenLevelDic;
        }
    }

    /// <summary>
    /// 清除无用数据
    /// </summary>
    public static void ClearData()
    {
        if (mFubenVoDic != null)
        {
            mFubenVoDic.Clear();
        }

        if (mFubenLevelDic != null)
        {
            mFubenLevelDic.Clear();
        }

        if (mFubenTiduDic != null)
        {
            mFubenTiduDic.Clear();
        }

        // Resetting the flag makes the next getter call run Init again and refill from config.
        // Without this step the getters would keep returning the emptied dictionaries.
        mInitDone = false;
    }

    /// <summary>
    /// Maps the first number of each "a,b" pair in the FuBenTiDu parameter to the second numbers
    /// found for it. Values are appended in order, and duplicates are kept.
    /// </summary>
    private static Dictionary<int, List<int>> mFubenTiduDic = new Dictionary<int, List<int>>();
    /// <summary>
    /// tabid-副本提督
    /// </summary>
    public static Dictionary<int, List<int>> ZuDuiFubenTiduDic
    {
        get
        {
            if (!mInitDone) Init();
            return mFubenTiduDic;
        }
    }

    /// <summary>
    /// 初始化各个字典并得到合适的数据
    /// </summary>
    private static void Init()
    {
        if (mInitDone) return;

        var fubenvoDic = ConfigVO<FuBenVO>.Instance.GetData();
        var iter = fubenvoDic.GetEnumerator();
        while (iter.MoveNext())
        {
            var item = iter.Current;
            if (item.Value.FuBenUse == (int)FUBEN_USE.T_FUBEN_DUORENFUBEN)
            {
                // Keys come straight from the config dictionary, so they are unique within one
                // Init pass.
                mFubenVoDic.Add(item.Key, item.Value);

                if (!mFubenLevelDic.ContainsKey(item.Value.TabID))
                    mFubenLevelDic.Add(item.Value.TabID, new HashSet<int>());

                mFubenLevelDic[item.Value.TabID].Add(item.Value.FuBenLevel);
            }
        }

        // The parameter format is "key,value|key,value". For example, "1,3|1,5|2,4" yields {1: [3,
        // 5], 2: [4]}. If a pair is malformed, a number fails to parse, or the string is null, the
        // exception is logged. Pairs parsed before the failure stay, and the rest are skipped.
        try
        {
            string fubenTidu = ConfigSystemParam.GetSystemParamByName("FuBenTiDu");
            string[] itemTempAry = fubenTidu.Split('|');
            foreach (string tempStr in itemTempAry)
            {
                string[] sTempAry = tempStr.Split(',');
                int key = int.Parse(sTempAry[0]);

                if (!mFubenTiduDic.ContainsKey(key))
                {
                    mFubenTiduDic.Add(key, new List<int>());
                }

                mFubenTiduDic[key].Add(int.Parse(sTempAry[1]));
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.ToString());
        }

        // The flag is set even when the FuBenTiDu parse failed, so a partial result is not retried
        // until ClearData runs.
        mInitDone = true;
    }

    /// <summary>
    /// 推荐副本
    /// </summary>
    /// <param name="tabId">副本系列</param>
    /// <param name="playerLv">玩家等级</param>
    public static FuBenVO GetRecomondFuBen(int tabId, int playerLv)
    {
        // Keeps overwriting on every match, so the result is whichever qualifying entry the
        // enumeration reaches last. That entry is not guaranteed to have the highest MinLevel.
        // Returns null when no entry in the series has MinLevel at or below playerLv.
        FuBenVO fubenVo = null;
        var iter = ZuDuiFubenVoDic.GetEnumerator();
        while (iter.MoveNext())
        {
            var item = iter.Current;
            if (item.Value.TabID == tabId && playerLv >= item.Value.MinLevel)
            {
                fubenVo = item.Value;
            }
        }
        return fubenVo;
    }

    /// <summary>
    /// 通过等级得到副本等级名称
    /// </summary>
    /// <param name="fubenlv"></param>
    /// <returns></returns>
    public static string GetFubenLevelStr(int fubenlv)
    {
        // Level N reads FUBEN_LEVEL_NAMES[N - 1], so level 2 gives the second name. Levels outside
        // the enum range return an empty string instead of indexing out of bounds.
        if (fubenlv >= (int)ConstantData.FUBEN_LEVEL.FUBEN_NORMAL && fubenlv <= (int)ConstantData.FUBEN_LEVEL.FUBEN_BERSERKER)
        {
            return FUBEN_LEVEL_NAMES[fubenlv - 1];
        }

        return string.Empty;
    }

    /// <summary>
    /// 通过副本名称得到副本等级
    /// </summary>
    /// <param name="levelName"></param>
    /// <returns></returns>
    public static int GetFubenLvByStr(string levelName)
    {
        // This is the inverse of GetFubenLevelStr: position i maps back to level i + 1. A name
        // that matches nothing, including null, returns -1.
        for (int i = 0; i < FUBEN_LEVEL_NAMES.Length; i++)
        {
            if (string.Equals(levelName, FUBEN_LEVEL_NAMES[i]))
            {
                return i + 1;
            }
        }

        return -1;
    }

    /// <summary>
    /// 得到FubenVO对象
    /// </summary>
    /// <returns></returns>
    public static FuBenVO GetFubenVo(int tabid, int fubenLv)
    {
        // Initializes explicitly because it reads the field rather than the lazy property. Returns
        // the first entry matching both series and difficulty, or null.
        if (!mInitDone) Init();

        var iter = mFubenVoDic.GetEnumerator();
        while (iter.MoveNext())
        {
            var item = iter.Current;
            if (item.Value.TabID == tabid && item.Value.FuBenLevel == fubenLv)
            {
                return item.Value;
            }
        }

        return null;
    }
    #endregion

    #region 搜索到了队伍
    /// <summary>
    /// 搜索到的队伍信息
    /// </summary>
    public static CopySearchTeamData CopyTeamSearchData { get; set; }
    #endregion

    #region 组队副本判断
    /// <summary>
    /// 是否是多人副本
    /// </summary>
    public static bool IsDuoRenFuBen(FuBenVO fubenVo)
    {
        if (fubenVo == null) return false;

        return fubenVo.FuBenUse == (int)FUBEN_USE.T_FUBEN_DUORENFUBEN;
    }

    /// <summary>
    /// 副本次数信息
    /// </summary>
    /// <param name="fuBenVo"></param>
    public static void GetFuBenTimesInfo(FuBenVO fuBenVo, out int leftTime, out int totalTime, FUBEN_COUNTTIME_TIME countType = FUBEN_COUNTTIME_TIME.ENTER_TIME)
    {
        // Both outputs are zeroed first, so every early return reports 0 of 0.
        leftTime = 0;
        totalTime = 0;
        if (fuBenVo == null) return;
        if (Global.Data.roleData.FuBenDatas == null || Global.Data.roleData.FuBenDatas.FuBenDataList == null) return;

        FuBenData fuBenData = null;
        // For these three scene classes the role's count record is looked up by the series TabID.
        // For every other scene class it is looked up by the instance ID.
        SceneUIClasses sceneCls = AldaRix.GameEngine.Logic.Global.GetMapSceneUIClass(fuBenVo.MapCode);
        switch (sceneCls)
        {
            case SceneUIClasses.ZuDuiBoss:
            case SceneUIClasses.KFMiJiShouHuFuBen:
            case SceneUIClasses.KaLiMaTemple:
                fuBenData = Global.Data.roleData.FuBenDatas.FuBenDataList.Find(e => e.TimesID == fuBenVo.TabID);
                break;
            default:
                fuBenData = Global.Data.roleData.FuBenDatas.FuBenDataList.Find(e => e.TimesID == fuBenVo.ID);
                break;
        }

        if (fuBenData != null)
        {
            // Remaining equals allowed minus used. For example, EnterNumber 3 with EnterNum 1
            // gives leftTime 2 and totalTime 3. The result goes negative if the used count exceeds
            // the allowed count.
            switch (countType)
            {
                case FUBEN_COUNTTIME_TIME.ENTER_TIME:
                    leftTime = fuBenVo.EnterNumber - fuBenData.EnterNum;
                    totalTime = fuBenVo.EnterNumber;
                    break;
                case FUBEN_COUNTTIME_TIME.FINISH_TIME:
                    leftTime = fuBenVo.FinishNumber - fuBenData.FinishNum;
                    totalTime = fuBenVo.FinishNumber;
                    break;
            }

        }
        else
        {
            // With no record yet, both outputs are the full EnterNumber, whatever countType was
            // requested.
            totalTime = fuBenVo.EnterNumber;
            leftTime = fuBenVo.EnterNumber;
        }
    }
    #endregion
}
