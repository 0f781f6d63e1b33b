/*
 * Keeps the friend list in Global.Data.FriendDataList and links it to the friend windows. A server
 * update comes in through RespondFriendItemDataChange, which merges one record by DbID with
 * AddFriendsItem. It then calls RefreshFriendsUI, so the friend, enemy and block windows that are
 * open rebuild from that shared list. GetNewData and GetFriendsRequestData only send requests and
 * do not change the list themselves. CloseAllFriendsUI walks FRIEND_WINDOWS to shut every friend
 * window at once.
 */
using Server.Data;
using AldaRix.UIEngine;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine;
using System.Collections.Generic;
using UnityEngine;

public class FriendsManager
{

    // 好友申请列表 (回应 GetFriendRequestRespond 1513)
    private const int CMD_FRIEND_APPLY_LIST = 1513;

    /// <summary>
    /// 好友类型 (FriendData.FriendType): 0 好友, 1 屏蔽, 2 仇人
    /// </summary>
    public const int FRIEND_TYPE_FRIEND = 0;

    /// <summary>
    /// 好友界面的各个窗口
    /// </summary>
    private static readonly E_UIWindows_Type[] FRIEND_WINDOWS = new E_UIWindows_Type[]
    {
        E_UIWindows_Type.E_UIWindows_FriendUIFriends,
        E_UIWindows_Type.E_UIWindows_FriendUIEnemy,
        E_UIWindows_Type.E_UIWindows_FriendUIShield,
        E_UIWindows_Type.E_UIWindows_FriendUIRecall,
        E_UIWindows_Type.E_UIWindows_FriendRecommend,
        E_UIWindows_Type.E_UIWindows_FriendUIRequestList,
        E_UIWindows_Type.E_UIWindows_FriendUISearch,
        E_UIWindows_Type.E_UIWindows_FriendUISearchResult,
    };

    /// <summary>
    /// 角色 roleID 是否是自己的好友
    /// </summary>
    public static bool isFriend(int roleID)
    {
        // Scans the shared list in a loop; a null list, meaning no data has arrived yet, gives
        // false instead of an error.
        List<FriendData> list = Global.Data.FriendDataList;
        if (list == null)
        {
            return false;
        }
        for (int i = 0; i < list.Count; i++)
        {
            // Both checks are needed because the same OtherRoleID can appear with FriendType 1
            // (block) or 2 (enemy). For example, a role held only as a blocked entry returns false
            // here.
            if (list[i].OtherRoleID == roleID && list[i].FriendType == FRIEND_TYPE_FRIEND)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 加入 (或按 DbID 替换) 一条好友数据
    /// </summary>
    public static void AddFriendsItem(FriendData data)
    {
        if (data == null)
        {
            return;
        }
        // Creates the shared list on first use, so one record can be added before any full list
        // has arrived.
        if (Global.Data.FriendDataList == null)
        {
            Global.Data.FriendDataList = new List<FriendData>();
        }
        List<FriendData> list = Global.Data.FriendDataList;
        for (int i = 0; i < list.Count; i++)
        {
            // DbID is the key. A record already present is replaced in place, keeping its position
            // and adding no duplicate; for example, a changed record with DbID 7 overwrites the
            // old DbID 7 entry.
            if (list[i].DbID == data.DbID)
            {
                list[i] = data;
                return;
            }
        }
        // A DbID not yet in the list is appended at the end.
        list.Add(data);
    }

    /// <summary>
    /// 重新取好友列表
    /// </summary>
    public static void GetNewData(int serchType)
    {
        // Only sends the request; serchType is passed through unchanged.
        GameInstance.Game.SpriteGetFriends(serchType);
    }

    /// <summary>
    /// 重新取好友申请列表
    /// </summary>
    public static void GetFriendsRequestData()
    {
        // The payload is the player's own RoleID as a plain decimal string, for example 1024
        // becomes "1024".
        GameInstance.Game.SendData(string.Format("{0}", Global.Data.RoleID), CMD_FRIEND_APPLY_LIST);
    }

    /// <summary>
    /// 列表类型的名字 (好友 / 仇人 / 屏蔽)
    /// </summary>
    public static string GetNameStrByFriendType(FriendsSearchResultDataSource type)
    {
        switch (type)
        {
            case FriendsSearchResultDataSource.SearchEnemy:
                return TMLocalization.Get("STR_SUDI51");
            case FriendsSearchResultDataSource.SearchShield:
                return TMLocalization.Get("STR_PINGBI1712");
        }
        // SearchFriends, and any value not matched above, falls through to the friends title key.
        return TMLocalization.Get("STR_HAOYOU978");
    }

    /// <summary>
    /// 刷新打开中的好友、仇人、屏蔽列表
    /// </summary>
    public static void RefreshFriendsUI()
    {
        // Only open windows are refreshed; a closed window rebuilds from the list when it next
        // loads.
        GameUIFrameLogic frame = GameUIFrameLogic.GetInstance();
        FriendsUI_FriendsLogic friendsUI = frame.GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_FriendUIFriends) as FriendsUI_FriendsLogic;
        if (friendsUI != null && friendsUI.isOpen())
        {
            // RefreshData rebuilds the rows from the shared list. The red point depends on
            // FriendApplyList instead, so it is refreshed as a separate step.
            friendsUI.RefreshData();
            friendsUI.RefreshFriendRequestRedPoint();
        }
        FriendsUI_EnemyLogic enemyUI = frame.GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_FriendUIEnemy) as FriendsUI_EnemyLogic;
        if (enemyUI != null && enemyUI.isOpen())
        {
            enemyUI.RefreshData();
        }
        FriendsUI_ShieldLogic shieldUI = frame.GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_FriendUIShield) as FriendsUI_ShieldLogic;
        if (shieldUI != null && shieldUI.isOpen())
        {
            shieldUI.RefreshData();
        }
    }

    /// <summary>
    /// 关闭所有好友界面
    /// </summary>
    public static void CloseAllFriendsUI()
    {
        for (int i = 0; i < FRIEND_WINDOWS.Length; i++)
        {
            // Null is given for a window that was never created, and such windows are skipped.
            TMUIBase ui = GameUIFrameLogic.GetInstance().GetUIInstanceByType(FRIEND_WINDOWS[i]);
            if (ui != null && ui.isOpen())
            {
                // Close is called only on open windows, so closed ones are left untouched.
                ui.Close();
            }
        }
    }

    /// <summary>
    /// 一个好友的数据变化 (3296): 替换后刷新
    /// </summary>
    public static void RespondFriendItemDataChange(MUSocketConnectEventArgs e)
    {
        // The whole buffer, from offset 0, is one FriendData. A null result leaves both the list
        // and the windows unchanged.
        FriendData data = DataHelperEx.BytesToObject<FriendData>(e.bytesData, 0, e.bytesData.Length);
        if (data == null)
        {
            return;
        }
        // The merge runs first and the refresh second, so the open windows read the updated list.
        AddFriendsItem(data);
        RefreshFriendsUI();
    }
}
