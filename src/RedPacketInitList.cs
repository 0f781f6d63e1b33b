/*
 * Tracks unclaimed red packet IDs per packet type for red-dot checks. RefreshList rebuilds both
 * collections from a server list. AddRedBagID, RemoveRedBagID and RemovePassRedBagID then update
 * them one packet at a time, and IsRedPointBtType reports whether a type still has any.
 */
using System;
using System.Collections.Generic;
using Server.Data;

public class RedPacketInitList
{
    public Dictionary<int, List<long>> RedPacketsList = new Dictionary<int, List<long>>();

    public List<long> HadPickedList = new List<long>();

    public void RefreshList(QueryRedPacketList data, int roleID)
    {
        // 按红包类型重建未领取的红包列表：领过的和自己发的不算
        RedPacketsList.Clear();
        HadPickedList.Clear();
        // A null list or a null packet array leaves both collections empty.
        if (null == data || null == data.RedPackets)
        {
            return;
        }

        if (null != data.HadPickedList)
        {
            HadPickedList.AddRange(data.HadPickedList);
        }

        for (int i = 0; i < data.RedPackets.Count; i++)
        {
            RedPacketData rpd = data.RedPackets[i];
            // Picked IDs are loaded before this loop, so a packet that was already picked is never
            // listed.
            if (null == rpd || null == rpd.RedPacket || HadPickedList.Contains(rpd.PacketId))
            {
                continue;
            }

            if (null != rpd.RoleData && rpd.RoleData.RoleId == roleID)
            {
                continue;
            }

            AddRedBagID(rpd.PacketId, rpd.RedPacket.RedPacketType);
        }
    }

    public void AddRedBagID(long id, int redType)
    {
        List<long> list = null;
        if (!RedPacketsList.TryGetValue(redType, out list))
        {
            list = new List<long>();
            RedPacketsList[redType] = list;
        }

        // Duplicates are ignored, so adding the same ID twice leaves one entry; the picked list is
        // not checked here.
        if (!list.Contains(id))
        {
            list.Add(id);
        }
    }

    public bool IsRedPointBtType(int redType)
    {
        List<long> list = null;
        return RedPacketsList.TryGetValue(redType, out list) && list.Count > 0;
    }

    /// <summary>
    /// A picked packet leaves every type list and is recorded as picked. For example, with type 2
    /// holding [5, 7], removing 5 leaves [7] and a picked list of [5]. RefreshList clears the
    /// picked list again.
    /// </summary>
    public void RemoveRedBagID(long id)
    {
        foreach (List<long> list in RedPacketsList.Values)
        {
            list.Remove(id);
        }

        if (!HadPickedList.Contains(id))
        {
            HadPickedList.Add(id);
        }
    }

    public void RemovePassRedBagID(long id, int redType)
    {
        // 过期的红包只从它所在类型的列表里去掉
        List<long> list = null;
        if (RedPacketsList.TryGetValue(redType, out list))
        {
            list.Remove(id);
        }
    }
}
