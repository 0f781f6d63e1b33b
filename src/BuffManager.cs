using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using Server.Data;

/// <summary>
/// Buffer管理: the role's timed buffers (roleData.BufferDataList), looked up by id or by the goods
/// that gives them. StartTime is in milliseconds of the corrected clock, BufferSecs the duration.
/// </summary>
public static class BuffManager
{
    private static List<BufferData> BufferList
    {
        get
        {
            RoleData roleData = Global.Data != null ? Global.Data.roleData : null;
            if (roleData == null)
            {
                return null;
            }
            if (roleData.BufferDataList == null)
            {
                roleData.BufferDataList = new List<BufferData>();
            }
            return roleData.BufferDataList;
        }
    }

    /// <summary>
    /// 添加或替换 Buffer (one per BufferID)
    /// </summary>
    public static void AddBufferData(BufferData bufferData)
    {
        List<BufferData> list = BufferList;
        if (bufferData == null || list == null)
        {
            return;
        }
        RestoreBufferDataBufferSecs(bufferData);
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] != null && list[i].BufferID == bufferData.BufferID)
            {
                list[i] = bufferData;
                return;
            }
        }
        list.Add(bufferData);
    }

    public static BufferData GetBufferDataByID(int bufferID)
    {
        List<BufferData> list = BufferList;
        if (list == null)
        {
            return null;
        }
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] != null && list[i].BufferID == bufferID)
            {
                return list[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 物品附带的Buffer (the BUFF of its ExecMagic)
    /// </summary>
    public static BufferData GetBufferDataByGoodsID(int goodsID)
    {
        int bufferID = Global.GetGoodsBindBufferID(goodsID);
        return bufferID >= 0 ? GetBufferDataByID(bufferID) : null;
    }

    /// <summary>
    /// 是否已过期
    /// </summary>
    public static bool IsBufferDataOver(BufferData bufferData)
    {
        if (bufferData == null)
        {
            return true;
        }
        if (bufferData.BufferSecs <= 0)
        {
            return false;
        }
        return Global.GetCorrectLocalTime() >= bufferData.StartTime + bufferData.BufferSecs * 1000L;
    }

    /// <summary>
    /// 角色身上 bufferID 的 Buffer 是否不存在或已过期；bufferData 为找到的 Buffer(没有时为 null)
    /// </summary>
    public static bool IsBufferDataOver(int bufferID, out BufferData bufferData)
    {
        bufferData = GetBufferDataByID(bufferID);
        return IsBufferDataOver(bufferData);
    }

    /// <summary>
    /// 是否有未过期的 Buffer
    /// </summary>
    public static bool IsBufferExist(int bufferID)
    {
        BufferData data = GetBufferDataByID(bufferID);
        return data != null && !IsBufferDataOver(data);
    }

    /// <summary>
    /// 接收时对时: a buffer without a start is taken to start now.
    /// </summary>
    public static void RestoreBufferDataBufferSecs(BufferData bufferData)
    {
        if (bufferData != null && bufferData.StartTime <= 0)
        {
            bufferData.StartTime = Global.GetCorrectLocalTime();
        }
    }
}
