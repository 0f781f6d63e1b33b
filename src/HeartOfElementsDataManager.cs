using AldaRix.GameEngine.Network;
using Server.Data;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine;
using UnityEngine;

public class HeartOfElementsDataManager
{

    // 元素之心穿戴 / 卸下 (ELEMENT_HEART_TAKE_UNTAKE)
    private const int CMD_ELEMENT_HEART_TAKE_UNTAKE = 2012;

    /// <summary>
    /// 召唤次数的状态 (外城战), 离开时清零
    /// </summary>
    public static int CurrZhaoHuanNumState = 0;

    /// <summary>
    /// 召唤数据 (服务器字段原样), 离开时清空
    /// </summary>
    public static string[] _ZhaoHuanData = null;

    /// <summary>
    /// 1 从元素背包穿上, 2 从身上卸下
    /// </summary>
    public static void HandleHeartOfElements(int type, GoodsData goodsData)
    {
        if (goodsData == null)
        {
            return;
        }
        GameInstance.Game.SendData(string.Format("{0}:{1}:{2}", Global.Data.RoleID, type, goodsData.Id), CMD_ELEMENT_HEART_TAKE_UNTAKE);
    }
}
