/*
 * Handles the server's list of active titles: it stores the list on the shared role data and
 * pushes it into the title window if that window instance exists.
 */
using System.Collections.Generic;
using Server.Data;
using AldaRix.UIEngine;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine;
using UnityEngine;

public class ChengHaoDataManager
{

    /// <summary>
    /// 已激活的称号列表 (1374): 写回角色数据并刷新称号界面
    /// </summary>
    public static void RespondActiveTitleData(MUSocketConnectEventArgs e)
    {
        List<TitleData> list = DataHelperEx.BytesToObject<List<TitleData>>(e.bytesData, 0, e.bytesData.Length);
        if (list == null)
        {
            // A null result becomes an empty list, so later readers of TitleDatas get no titles
            // instead of null.
            list = new List<TitleData>();
        }
        Global.Data.roleData.TitleDatas = list;
        ChengHaoLogic chLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ChengHao) as ChengHaoLogic;
        if (chLogic != null)
        {
            // This call replaces the window's list. If the window is closed, the list is stored
            // but nothing is drawn.
            chLogic.UpdateTitleData(list, false);
        }
    }
}
