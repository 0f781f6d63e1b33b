/*
 * Lazily created singleton that fetches rank lists by type, caches each type for a short time and
 * pushes every list to all open rank windows. GetRankListByType either replays the cached list
 * through NotifyPaiHangData or sends command 263 and stamps the request time. It also requests a
 * listed role's equipment and keeps the roles admired so far. Destroy drops the instance with its
 * caches and zeroes the static timestamps.
 */
using AldaRix.GameEngine.Network;
using System.Collections.Generic;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Server.Data;

/// <summary>
/// 排行榜: 按类型请求和缓存排行数据 (回应 263 经 NotifyPaiHangData 送到打开中的排行界面)、查看榜上角色、膜拜
/// </summary>
public class ITopListUI
{
    /// <summary>
    /// 排行类型 (PaiHangData.PaiHangType)
    /// </summary>
    public enum RankType
    {
        /// <summary>
        /// The numeric values go to the server and index both the timestamp array and the cache;
        /// Max must stay last because it sizes _lastRankDataTime.
        /// </summary>
        DengJi,
        ZhanLi,
        JingJiChang,
        ChiBang,
        ShiLian,
        Kill,
        ShengWang,
        ShenGe,
        ZhanShenTa,
        KuaFu,
        KuaFuTianTi,
        ShengShiJiaRen,
        ShengShiYingJie,
        Admire,
        Max,
    }

    // 排行列表 (GETPAIHANGLIST)、榜上角色的装备 (GETROLEUSINGGOODSDATALIST)、膜拜 (ADMIREDPLAYER)
    private const int CMD_GETPAIHANGLIST = 263;
    private const int CMD_GETROLEUSINGGOODSDATALIST = 513;
    private const int CMD_ADMIREDPLAYER = 529;

    /// <summary>
    /// 同一类型的排行在这么多毫秒内不再向服务器请求
    /// </summary>
    private const long RANK_DATA_REFRESH_TICKS = 60 * 1000;

    /// <summary>
    /// 显示排行的界面
    /// </summary>
    private static readonly E_UIWindows_Type[] RANK_WINDOWS = new E_UIWindows_Type[]
    {
        E_UIWindows_Type.E_UIWindows_Rank_Arena,
        E_UIWindows_Type.E_UIWindows_Rank_Fight,
        E_UIWindows_Type.E_UIWindows_ShengShiJiaRenRank,
        E_UIWindows_Type.E_UIWindows_ShengShiYingJieRank,
        E_UIWindows_Type.E_UIWindows_Rank_HolyTower,
        E_UIWindows_Type.E_UIWindows_RankKill,
        E_UIWindows_Type.E_UIWindows_Rank_KuaFu,
        E_UIWindows_Type.E_UIWindows_Rank_Level,
        E_UIWindows_Type.E_UIWindows_Rank_ShenGe,
        E_UIWindows_Type.E_UIWindows_RankShengWang,
        E_UIWindows_Type.E_UIWindows_Rank_ShiLian,
        E_UIWindows_Type.E_UIWindows_Rank_Wing,
    };

    /// <summary>
    /// 各类型上次请求的时间, 置 0 时下次一定重新请求
    /// </summary>
    public static long[] _lastRankDataTime = new long[(int)RankType.Max];

    private static ITopListUI m_Instance;

    public static ITopListUI instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new ITopListUI();
            }
            return m_Instance;
        }
    }

    /// <summary>
    /// 收到的排行 (类型, 数据)
    /// </summary>
    private Dictionary<int, PaiHangData> m_RankDatas = new Dictionary<int, PaiHangData>();

    /// <summary>
    /// 今天膜拜过的角色
    /// </summary>
    private HashSet<int> m_AdmiredRoles = new HashSet<int>();

    /// <summary>
    /// 退出时清除排行数据
    /// </summary>
    public static void Destroy()
    {
        // The timestamps are static and outlive the instance, so they are zeroed here; the cache
        // and the admired set go with the dropped instance, and a fresh instance starts empty.
        m_Instance = null;
        for (int i = 0; i < _lastRankDataTime.Length; i++)
        {
            _lastRankDataTime[i] = 0;
        }
    }

    /// <summary>
    /// 取类型 type 的排行: 最近取过时直接用缓存, 否则向服务器请求
    /// </summary>
    public void GetRankListByType(RankType type)
    {
        long now = Global.GetCorrectLocalTime();
        PaiHangData data;
        // Example: a request at 100000 and a new call at 130000 gives 30000, which is under 60000,
        // so a cached list is replayed without a request; at 170000 a new request is sent. A zero
        // stamp or a missing cached list always leads to a request.
        if (_lastRankDataTime[(int)type] > 0 && now - _lastRankDataTime[(int)type] < RANK_DATA_REFRESH_TICKS
            && m_RankDatas.TryGetValue((int)type, out data))
        {
            NotifyPaiHangData(data);
            return;
        }
        // The stamp is set before any reply arrives; while no list is cached, the next call still
        // requests, because the cache check fails.
        _lastRankDataTime[(int)type] = now;
        Super.ShowNetWaiting(null, false);
        GameInstance.Game.SendData(string.Format("{0}:{1}", Global.Data.RoleID, (int)type), CMD_GETPAIHANGLIST);
    }

    /// <summary>
    /// 收到排行: 记下并送到打开中的排行界面
    /// </summary>
    public void NotifyPaiHangData(PaiHangData data)
    {
        if (data == null)
        {
            return;
        }
        // Keyed by the type carried in the data, so a newer list replaces the older one of the
        // same type.
        m_RankDatas[data.PaiHangType] = data;
        for (int i = 0; i < RANK_WINDOWS.Length; i++)
        {
            // Windows that are not a RankUILogic or are not open are skipped; every open one
            // receives the list, whatever type it shows.
            RankUILogic ui = GameUIFrameLogic.GetInstance().GetUIInstanceByType(RANK_WINDOWS[i]) as RankUILogic;
            if (ui != null && ui.isOpen())
            {
                ui.RefreshRankInfo(data);
            }
        }
    }

    /// <summary>
    /// 自己在类型 type 排行中的名次, 不在榜上为 0
    /// </summary>
    public int GetSelfRankNum(RankType type)
    {
        PaiHangData data;
        // A missing type or a null list counts as not ranked.
        if (!m_RankDatas.TryGetValue((int)type, out data) || data.PaiHangList == null)
        {
            return 0;
        }
        for (int i = 0; i < data.PaiHangList.Count; i++)
        {
            if (data.PaiHangList[i] != null && data.PaiHangList[i].RoleID == Global.Data.RoleID)
            {
                // The position is one-based; example: the own role at index 2 returns 3.
                return i + 1;
            }
        }
        return 0;
    }

    /// <summary>
    /// 请求榜上角色 roleID 的装备 (回应 513 经 ReceiveRoleData 送回)
    /// </summary>
    public void GetRoleData(int roleID)
    {
        PlayZone zone = PlayZone.GetInstance();
        if (zone != null)
        {
            zone.RoleSelectDataEnum = AskRoleSelect.TopList;
        }
        Super.ShowNetWaiting(null, false);
        GameInstance.Game.SendData(string.Format("{0}:{1}", Global.Data.RoleID, roleID), CMD_GETROLEUSINGGOODSDATALIST);
    }

    /// <summary>
    /// 收到榜上角色的装备: 打开中的排行界面显示模型
    /// </summary>
    public void ReceiveRoleData(RoleData4Selector data)
    {
        if (data == null)
        {
            return;
        }
        for (int i = 0; i < RANK_WINDOWS.Length; i++)
        {
            RankUILogic ui = GameUIFrameLogic.GetInstance().GetUIInstanceByType(RANK_WINDOWS[i]) as RankUILogic;
            if (ui != null && ui.isOpen())
            {
                ui.RefreshModel(data);
            }
        }
    }

    /// <summary>
    /// 查看角色的详细属性
    /// </summary>
    public void RequestLookOther(int roleID)
    {
        // Ids of 0 or less are ignored.
        if (roleID <= 0)
        {
            return;
        }
        GameInstance.Game.SpriteGetOtherAttrib(roleID);
    }

    /// <summary>
    /// 膜拜角色 roleID
    /// </summary>
    public void ReqestChongBai(int roleID)
    {
        // The admired set fills only through AddChongBai, so until a success is recorded, repeated
        // calls for the same role still send 529.
        if (roleID <= 0 || CheckIsHaveAdmired(roleID))
        {
            return;
        }
        GameInstance.Game.SendData(string.Format("{0}:{1}", Global.Data.RoleID, roleID), CMD_ADMIREDPLAYER);
    }

    /// <summary>
    /// 膜拜成功 (admireType 为排行的种类)
    /// </summary>
    public void AddChongBai(int admireType, int roleID)
    {
        // Adding a role that is already in the set changes nothing.
        m_AdmiredRoles.Add(roleID);
    }

    public bool CheckIsHaveAdmired(int roleID)
    {
        return m_AdmiredRoles.Contains(roleID);
    }

    /// <summary>
    /// 翅膀在排行界面显示的模型: 翅膀模型不分职业, 就是翅膀本身
    /// </summary>
    public int GetChiBangGLGoods(int wingID, int occupation)
    {
        return wingID;
    }
}
