//主角vip信息

using System;
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using Server.Data;

public class VipManager
{
    /// <summary>
    /// Built once by GetbloodCastleVIPTimes from VIPEnterBloodCastleCountAddValue. ClearData does
    /// not reset it, so after the first build it is reused for the life of the type.
    /// </summary>
    private static Dictionary<int, int> bloodCastleVIPTimesDic;

    /// <summary>
    /// Built by GetEMoGuangChangVIPTimes from VIPDemonSquareTimes. ClearData sets it back to null,
    /// which forces a rebuild on the next call.
    /// </summary>
    private static Dictionary<int, int> eMoVIPTimesDic;

    /// <summary>
    /// Returns 1 when the VIP buffer exists and has not expired, and 0 otherwise.
    /// </summary>
    public static double ProcessMonthVIP()
    {
        double vipcount = 0;
        BufferData bufferData = BuffManager.GetBufferDataByID((int)BufferID.BufferID_VIP);
        if (bufferData == null)
        {
            return vipcount;
        }

        if (!BuffManager.IsBufferDataOver(bufferData))
        {
            vipcount = 1;
        }

        return vipcount;
    }

    /// <summary>
    /// 得到vipType
    /// </summary>
    /// <returns></returns>
    public static int GetVipType()
    {
        // Returns 0 when the buffer is absent or expired; otherwise it returns BufferVal cast to
        // int. IsVipOfMonth, IsVipOfSeason and IsVipOfHalfYear compare against this value.
        BufferData bufferData = BuffManager.GetBufferDataByID((int)BufferID.BufferID_VIP);
        if (bufferData == null)
        {
            return 0;
        }

        if (BuffManager.IsBufferDataOver(bufferData))
        {
            return 0;
        }

        return (int)bufferData.BufferVal;
    }

    /// <summary>
    /// 是否是VIP
    /// </summary>
    /// <returns></returns>
    public static bool IsVip()
    {
        // Reads the role's VIPLevel rather than the VIP buffer, so IsVip and GetVipType can
        // disagree.
        return Global.Data.roleData.VIPLevel > 0;
    }

    /// <summary>
    /// 当前vip是否月vip
    /// </summary>
    /// <returns></returns>
    public static bool IsVipOfMonth()
    {
        // GetVipType returns 0 when no buffer is active, so this check and the two that follow are
        // all false in that case.
        return 1 == GetVipType();
    }

    /// <summary>
    /// 当前vip是否季vip
    /// </summary>
    /// <returns></returns>
    public static bool IsVipOfSeason()
    {
        return 3 == GetVipType();
    }

    /// <summary>
    /// 当前vip是否半年vip
    /// </summary>
    /// <returns></returns>
    public static bool IsVipOfHalfYear()
    {
        return 6 == GetVipType();
    }

    /// <summary>
    /// vip类型名字
    /// </summary>
    /// <returns></returns>
    public static string GetVipTypeNameString()
    {
        // Each check calls GetVipType again and re-reads the buffer. Returns an empty string when
        // the value matches none of the three types.
        if (IsVipOfMonth())
        {
            return TMLocalization.Get("STR_BAIYINGUIZU2185");
        }
        else if (IsVipOfSeason())
        {
            return TMLocalization.Get("STR_HUANGJINGUIZU2186");
        }
        else if (IsVipOfHalfYear())
        {
            return TMLocalization.Get("STR_ZUANSHIGUIZU2187");
        }
        else
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// 获得vip绑定物品id
    /// </summary>
    /// <returns></returns>
    public static int GetVipBindGoodsID()
    {
        // Unlike GetVipType, this method does not check expiry, so an expired buffer still yields
        // an item ID. Returns -1 when there is no buffer or its value matches no EVIPType case.
        BufferData bdData = BuffManager.GetBufferDataByID((int)BufferID.BufferID_VIP);
        if (bdData == null)
        {
            return -1;
        }
        if (bdData.BufferVal == (long)EVIPType.MONTH)
        {
            return 30000;
        }
        else if (bdData.BufferVal == (long)EVIPType.SEASON)
        {
            return 30001;
        }
        else if (bdData.BufferVal == (long)EVIPType.HALFYEAR)
        {
            return 30002;
        }

        return -1;
    }

    /// <summary>
    /// 当前vip的一次性奖励标记位
    /// </summary>
    /// <returns></returns>
    public static long GetVipOnceAwardFlagField()
    {
        //月
        if (IsVipOfMonth())
        {
            // These are the same bits that IsMonthVipOnceAwardTaked, IsSeasonVipOnceAwardTaked and
            // IsHalfYearVipOnceAwardTaked test in OnceAwardFlag.
            return 0x02;
        }
        //季
        else if (IsVipOfSeason())
        {
            return 0x04;
        }
        //半年
        else if (IsVipOfHalfYear())
        {
            return 0x08;
        }
        //没vip
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// 主角月vip一次性奖励是否已被领取
    /// </summary>
    /// <returns></returns>
    public static bool IsMonthVipOnceAwardTaked()
    {
        long flag = 0x02;
        // This is a bit test. For example, OnceAwardFlag 0x06 has bits 0x02 and 0x04 set, so the
        // month and season checks return true and the half-year check returns false.
        return (Global.Data.roleData.OnceAwardFlag & flag) > 0;
    }

    /// <summary>
    /// 主角季vip一次性奖励是否已被领取
    /// </summary>
    /// <returns></returns>
    public static bool IsSeasonVipOnceAwardTaked()
    {
        long flag = 0x04;
        return (Global.Data.roleData.OnceAwardFlag & flag) > 0;
    }

    /// <summary>
    /// 主角半年vip一次性奖励是否已被领取
    /// </summary>
    /// <returns></returns>
    public static bool IsHalfYearVipOnceAwardTaked()
    {
        long flag = 0x08;
        return (Global.Data.roleData.OnceAwardFlag & flag) > 0;
    }

    public static bool IsVipOnceAwardTaked()
    {
        // With no active tier the mask is 0, so the AND is 0 and the result is false.
        long flag = GetVipOnceAwardFlagField();
        return (Global.Data.roleData.OnceAwardFlag & flag) > 0;
    }

    public static bool IsVipOnceAwardTakedEx(int vipType)
    {
        // Takes the type as an argument instead of reading the buffer. A vipType outside the three
        // EVIPType values leaves the mask at 0, so the result is false.
        long flag = 0;
        if (vipType == (int)EVIPType.MONTH)
        {
            flag = 0x02;
        }
        else if (vipType == (int)EVIPType.SEASON)
        {
            flag = 0x04;
        }
        else if (vipType == (int)EVIPType.HALFYEAR)
        {
            flag = 0x08;
        }
        return (Global.Data.roleData.OnceAwardFlag & flag) > 0;
    }

    /// <summary>
    /// VIP 玩家的等级
    /// </summary>
    /// <returns></returns>
    public static int GetVIPLeve()
    {
        return Global.Data.roleData.VIPLevel;
    }

    /// <summary>
    /// VIP等级最大级别
    /// </summary>
    /// <returns></returns>
    public static int GetMaxLevel()
    {
        return (int)EVIPType.MaxVipLeve;
    }


    /// <summary>
    /// 获取vip可多次传送BOSS的vip等级
    /// </summary>
    /// <returns></returns>
    public static int GetBossChuanSongVIPLv()
    {
        return ConfigSystemParam.GetSystemParamIntNumByName("VIPBossChuanSong");
    }

    /// <summary>
    /// 根据VIP等级得到经脉地精额外次数
    /// </summary>
    /// <param name="vipLV">VIP等级</param>
    /// <returns></returns>
    public static int GetJingJiExternTimeByVIPLv(int vipLV)
    {
        // The array is indexed directly by VIP level. A level below zero or past the end returns
        // 0. For example, with entries "0|2|4", level 1 reads "2".
        string[] strAry = ConfigSystemParam.GetStringArray("VIPJingJi");
        if (vipLV < 0 || vipLV >= strAry.Length)
            return 0;

        return Global.SafeConvertToInt32(strAry[vipLV]);
    }

    /// <summary>
    /// 获取VIP自动买药水的级别
    /// </summary>
    /// <returns></returns>
    public static int GetZiDongMaiHongYaoVIPLv()
    {
        return ConfigSystemParam.GetSystemParamIntNumByName("VIPZiDongMaiYaoHong");
    }
    /// <summary>
    /// 自动买蓝
    /// </summary>
    /// <returns></returns>
    public static int GetZiDongMaiLanYaoVIPLv()
    {
        return ConfigSystemParam.GetSystemParamIntNumByName("VIPZiDongMaiYaoLan");
    }

    /// <summary>
    /// 经验副本VIP额外次数
    /// </summary>
    /// <returns></returns>
    public static int GetJingYanFuBenExternNumByVip(int vipLV)
    {
        // Parses "vip,num|vip,num" again on every call. Empty items and items without exactly two
        // parts are skipped, and a repeated vip keeps the last num. A non-numeric part makes
        // int.Parse throw.
        string str = ConfigSystemParam.GetSystemParamByName("VIPJinYanFuBenNum");
        Dictionary<int, int> dic = new Dictionary<int, int>();
        if (!string.IsNullOrEmpty(str))
        {
            string[] strAry = str.Split('|');
            if (strAry != null && strAry.Length > 0)
            {
                for (int i = 0; i < strAry.Length; i++)
                {
                    string itemStr = strAry[i];
                    if (string.IsNullOrEmpty(itemStr))
                    {
                        continue;
                    }

                    string[] itemVipNumAry = itemStr.Split(',');
                    if (itemVipNumAry == null || itemVipNumAry.Length != 2)
                    {
                        continue;
                    }

                    int vip = int.Parse(itemVipNumAry[0]);
                    int num = int.Parse(itemVipNumAry[1]);
                    if (dic.ContainsKey(vip))
                    {
                        dic[vip] = num;
                    }
                    else
                    {
                        dic.Add(vip, num);
                    }

                }
            }
        }

        // Requires an exact match. With "1,2|3,5", level 3 gives 5 but level 2 gives 0, unlike the
        // at-or-below lookup in GetVIPBloodCast.
        if (dic.ContainsKey(vipLV))
        {
            return dic[vipLV];
        }

        return 0;
    }

    /// <summary>
    /// 金币副本VIP额外次数
    /// </summary>
    /// <returns></returns>
    public static int GetJinBiFuBenExternNumByVip()
    {
        int num = 0;
        
        num = ConfigSystemParam.GetSystemParamVipLeveValue("VIPJinBiFuBenNum");

        return num;
    }

    /// <summary>
    /// 获取自动回收的VIP等级 
    /// </summary>
    /// <returns></returns>
    public static int GetZiDongHuiShouVipLv()
    {
        return ConfigSystemParam.GetSystemParamIntNumByName("VIPZiDongHuiShouShip");
    }

    public static Dictionary<int, int> GetbloodCastleVIPTimes()
    {
        // Filled only when the cache is null, so the parameter is read once. A repeated VIP level
        // makes Add throw partway through, leaving a non-null, partly filled dictionary that later
        // calls return as is.
        if (bloodCastleVIPTimesDic == null)
        {
            bloodCastleVIPTimesDic = new Dictionary<int, int>();
            string param = ConfigSystemParam.GetSystemParamByName("VIPEnterBloodCastleCountAddValue");
            if (!string.IsNullOrEmpty(param))
            {
                string[] paramary = param.Split('|');
                if (paramary != null && paramary.Length > 0)
                {
                    for (int i = 0; i < paramary.Length; i++)
                    {
                        string paramstr = paramary[i];
                        if (string.IsNullOrEmpty(paramstr))
                        {
                            continue;
                        }

                        string[] vipAry = paramstr.Split(',');
                        if (vipAry != null && vipAry.Length == 2)
                        {
                            int viplevel = int.Parse(vipAry[0]);
                            int addtimes = int.Parse(vipAry[1]);
                            bloodCastleVIPTimesDic.Add(viplevel, addtimes);
                        }

                    }
                }
            }
        }

        return bloodCastleVIPTimesDic;
    }

    public static int GetVIPBloodCast()
    {
        Dictionary<int, int> dic = GetbloodCastleVIPTimes();
        if (dic != null && dic.Count > 0)
        {
            // Tries an exact match first. Otherwise it keeps overwriting num with every entry
            // whose key is at or below the role's level, so the enumeration order decides which
            // one wins. For example, with {1: 1, 3: 2} and level 2, only key 1 qualifies, giving
            // 1. At level 0 nothing qualifies, giving 0.
            if (dic.ContainsKey(Global.Data.roleData.VIPLevel))
            {
                return dic[Global.Data.roleData.VIPLevel];
            }
            else
            {
                int num = 0;
                var iter = dic.GetEnumerator();
                while (iter.MoveNext())
                {
                    if (Global.Data.roleData.VIPLevel >= iter.Current.Key)
                    {
                        num = iter.Current.Value;
                    }
                }
                return num;
            }
        }

        return 0;
    }

    /// <summary>
    /// Resets only the demon square cache, so GetEMoGuangChangVIPTimes re-reads config on its next
    /// call. The blood castle cache is left in place.
    /// </summary>
    public static void ClearData()
    {
        if (eMoVIPTimesDic != null)
        {
            eMoVIPTimesDic.Clear();
            eMoVIPTimesDic = null;
        }
    }

    /// <summary>
    /// 获取VIP配置的鲜血魔身VIP等级
    /// </summary>
    /// <returns></returns>
    public static Dictionary<int, int> GetEMoGuangChangVIPTimes()
    {
        // Lazy build identical to GetbloodCastleVIPTimes, including the throw on a repeated VIP
        // level, but reading VIPDemonSquareTimes.
        if (eMoVIPTimesDic == null)
        {
            eMoVIPTimesDic = new Dictionary<int, int>();
            string param = ConfigSystemParam.GetSystemParamByName("VIPDemonSquareTimes");
            if (!string.IsNullOrEmpty(param))
            {
                string[] paramary = param.Split('|');
                if (paramary != null && paramary.Length > 0)
                {
                    for (int i = 0; i < paramary.Length; i++)
                    {
                        string paramstr = paramary[i];
                        if (string.IsNullOrEmpty(paramstr))
                        {
                            continue;
                        }

                        string[] vipAry = paramstr.Split(',');
                        if (vipAry != null && vipAry.Length == 2)
                        {
                            int viplevel = int.Parse(vipAry[0]);
                            int addtimes = int.Parse(vipAry[1]);
                            eMoVIPTimesDic.Add(viplevel, addtimes);
                        }

                    }
                }
            }
        }

        return eMoVIPTimesDic;
    }

    /// <summary>
    /// 根据主角VIP等级，得到鲜血魔身 VIP额外次数
    /// </summary>
    /// <returns></returns>
    public static int GetVIPEMoGuangChang()
    {
        Dictionary<int, int> dic = GetEMoGuangChangVIPTimes();
        if (dic != null && dic.Count > 0)
        {
            // Same lookup as GetVIPBloodCast: an exact level match first, then the last enumerated
            // entry whose key is at or below the level.
            if (dic.ContainsKey(Global.Data.roleData.VIPLevel))
            {
                return dic[Global.Data.roleData.VIPLevel];
            }
            else
            {
                int num = 0;
                var iter = dic.GetEnumerator();
                while (iter.MoveNext())
                {
                    if (Global.Data.roleData.VIPLevel >= iter.Current.Key)
                    {
                        num = iter.Current.Value;
                    }
                }
                return num;
            }
        }

        return 0;
    }

    public static int GetWarriorTestVipAddTimes(int vipLv)
    {
        // Rebuilds the table on each call. A repeated VIP key in the parameter makes dic.Add
        // throw.
        string str = ConfigSystemParam.GetSystemParamByName("VIPWarriorTrainingTimes");
        if (string.IsNullOrEmpty(str))
        {
            return 0;
        }

        string[] sary = str.Split('|');
        if (sary == null || sary.Length == 0)
        {
            return 0;
        }

        Dictionary<int, int> dic = new Dictionary<int, int>();

        for (int i = 0; i < sary.Length; i++)
        {
            if (string.IsNullOrEmpty(sary[i]))
            {
                continue;
            }

            string[] itemAry = sary[i].Split(',');
            if (itemAry == null || itemAry.Length != 2)
            {
                continue;
            }

            int vip = Global.SafeConvertToInt32(itemAry[0]);
            int addtime = Global.SafeConvertToInt32(itemAry[1]);
            dic.Add(vip, addtime);
        }

        int num = 0;
        // Starting at int.MinValue lets the first qualifying entry win. After that, only keys at
        // or above the current best replace it, so the enumeration order of the dictionary does
        // not change the result.
        int bestKey = int.MinValue;
        var iter = dic.GetEnumerator();
        while (iter.MoveNext())
        {
            // Returns the highest tier whose key is at or below the given level; e.g. "2,1|5,3"
            // gives 0 for level 0 through 1, 1 for 2 through 4, and 3 from 5 up.
            if (vipLv >= iter.Current.Key && iter.Current.Key >= bestKey)
            {
                bestKey = iter.Current.Key;
                num = iter.Current.Value;
            }
        }

        return num;
    }
}
