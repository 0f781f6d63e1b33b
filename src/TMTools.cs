/*
 * Gathers static UI helpers: string joining, child cleanup, a logged check on server data, sound
 * requests to TMAudioManager, goods-tip display and the number keyboard. The ShowTip overloads all
 * go through OpenGoodIconTip, which opens the tip window on demand. Each overload then forwards
 * its arguments unchanged to the matching GoodIconTip.ShowTip. The number keyboard logic is
 * created once and kept on GameUIFrameLogic.
 */
using System.Text;
using AldaRix.GameEngine;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;

/// <summary>
/// 界面工具: command strings, goods tips, the number keyboard, sounds.
/// </summary>
public static class TMTools
{
    /// <summary>
    /// 用分隔符连接: GetStringWithSplitStr(":", 12, "a") gives "12:a".
    /// </summary>
    public static string GetStringWithSplitStr(string split, params object[] args)
    {
        // A null args array gives an empty string. A null element appends nothing, but its
        // separator is still written.
        StringBuilder sb = new StringBuilder();
        if (args != null)
        {
            for (int i = 0; i < args.Length; i++)
            {
                if (i > 0)
                {
                    sb.Append(split);
                }
                sb.Append(args[i]);
            }
        }
        return sb.ToString();
    }

    /// <summary>
    /// 连接字符串
    /// </summary>
    public static string GetString(params object[] args)
    {
        StringBuilder sb = new StringBuilder();
        if (args != null)
        {
            for (int i = 0; i < args.Length; i++)
            {
                sb.Append(args[i]);
            }
        }
        return sb.ToString();
    }

    /// <summary>
    /// 删除所有子节点
    /// </summary>
    public static void ClearAllChild(Transform parent)
    {
        if (parent == null)
        {
            return;
        }
        // Children are walked backwards and detached before Destroy. Destroy is deferred, so
        // detaching makes childCount drop to zero right away for code that runs next.
        for (int i = parent.childCount - 1; i >= 0; i--)
        {
            GameObject go = parent.GetChild(i).gameObject;
            go.transform.parent = null;
            Object.Destroy(go);
        }
    }

    /// <summary>
    /// 网络数据检查: false (and logged) when a server message does not have what it must.
    /// </summary>
    public static bool AssertNetworkException(bool condition, int fieldCount, object cmd)
    {
        // Logs only on failure and hands the condition back, so callers can write if
        // (!AssertNetworkException(...)) return;.
        if (!condition)
        {
            MUDebug.LogError("网络数据错误: " + (cmd != null ? cmd.ToString() : string.Empty) + " " + fieldCount);
        }
        return condition;
    }

    public static void PlaySoundAudio(int soundID)
    {
        // The ID is used as a decimal sound name, so 12 requests "12".
        TMAudio.TMAudioManager.Instance.PlaySound(soundID.ToString());
    }

    public static void PlaySoundAudio(string soundName)
    {
        TMAudio.TMAudioManager.Instance.PlaySound(soundName);
    }

    #region 物品提示
    /// <summary>
    /// 物品提示界面, opened when it is not.
    /// </summary>
    private static GoodIconTip OpenGoodIconTip()
    {
        GoodIconTip tip = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_GoodIconTip) as GoodIconTip;
        // An existing but closed tip is asked to open through DalbeNo.UI. A null instance gets no
        // open request.
        if (tip != null && !tip.isOpen())
        {
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_GoodIconTip, true, false);
        }
        // The tip is returned only if it reports open after the request. Otherwise every ShowTip
        // overload does nothing.
        return tip != null && tip.isOpen() ? tip : null;
    }

    public static void ShowTip(IGoodTipSender sender, TipTypes tipType, GoodsOwnerTypes goodsOwner, GoodsData goodData, bool isSelfData = true, RoleEquipData RoleEquipPartData = null, bool SelfBagOnly = true, bool uiBackground = true, bool IsBangDing = false)
    {
        GoodIconTip tip = OpenGoodIconTip();
        if (tip != null)
        {
            tip.ShowTip(sender, tipType, goodsOwner, goodData, isSelfData, RoleEquipPartData, SelfBagOnly, uiBackground, IsBangDing);
        }
    }

    public static void ShowTip(IGoodTipSender sender, TipTypes tipType, GoodsOwnerTypes goodsOwner, GoodsPriceUnitTypes goodsPriceUnit, int price, int goodsID, long goodsDbID = -1, int roleID = -1, bool SelfBagOnly = true, bool IsBangDing = false)
    {
        GoodIconTip tip = OpenGoodIconTip();
        if (tip != null)
        {
            tip.ShowTip(sender, tipType, goodsOwner, goodsPriceUnit, price, goodsID, goodsDbID, roleID, SelfBagOnly, IsBangDing);
        }
    }

    public static void ShowTip(GoodsData goodData, TipTypes tipType, GoodsOwnerTypes goodsOwner, int roleID, bool SelfBagOnly = true, bool IsBangDing = false)
    {
        GoodIconTip tip = OpenGoodIconTip();
        if (tip != null)
        {
            tip.ShowTip(goodData, tipType, goodsOwner, roleID, SelfBagOnly, IsBangDing);
        }
    }

    public static void ShowTip(IGoodTipSender sender, TipTypes tipType, GoodsOwnerTypes goodsOwner, int goodsPriceUnit, int price, GoodsData goodsData, bool SelfBagOnly = true, bool IsBangDing = false)
    {
        GoodIconTip tip = OpenGoodIconTip();
        if (tip != null)
        {
            tip.ShowTip(sender, tipType, goodsOwner, goodsPriceUnit, price, goodsData, SelfBagOnly, IsBangDing);
        }
    }

    public static void ShowTip(IGoodTipSender sender, TipTypes tipType, GoodsOwnerTypes goodsOwner, GoodsPriceUnitTypes goodsPriceUnit, int price, GoodsData goodsData, int MaxBuyNum = 0, bool SelfBagOnly = true, bool IsBangDing = false)
    {
        GoodIconTip tip = OpenGoodIconTip();
        if (tip != null)
        {
            tip.ShowTip(sender, tipType, goodsOwner, goodsPriceUnit, price, goodsData, MaxBuyNum, SelfBagOnly, IsBangDing);
        }
    }

    /// <summary>
    /// 服务器返回的物品数据 goes to the open goods tip.
    /// </summary>
    public static void NotifyGetGoodsDataByDBID(GoodsData goodsData)
    {
        GoodIconTip tip = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_GoodIconTip) as GoodIconTip;
        if (tip == null)
        {
            return;
        }
        // Unlike OpenGoodIconTip, the data is passed on even if the tip is still not open after
        // the open request.
        if (!tip.isOpen())
        {
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_GoodIconTip, true, false);
        }
        tip.NotifyGetGoodsDataByDBID(goodsData);
    }
    #endregion

    /// <summary>
    /// 打开数字键盘: the number typed shows in label (at most maxNum when it is above 0) and is
    /// reported to callBack as DPSelectedItemEventArgs.MyID on every key.
    /// </summary>
    public static void OpenNumberKeyBoard(DPSelectedItemEventHandler callBack, UILabel label, long maxNum = -1, DPSelectedItemEventHandler closeCallBack = null, Vector3 offset = default(Vector3))
    {
        GameUIFrameLogic frame = GameUIFrameLogic.GetInstance();
        // The keyboard logic is created on first use and reused for every later call.
        if (frame.m_KeyBoardLogic == null)
        {
            frame.m_KeyBoardLogic = new NumberKeyBoardLogic();
        }
        frame.m_KeyBoardLogic.ShowKeyBoard(callBack, label, maxNum, closeCallBack, offset);
    }
}
