/*
 * Drives the merge-server activity tab window. The constructor fills three lookup tables that map
 * each of eight activity types to its child window, its red-point tip type and the function ID
 * used for the forbid check. InitBtnType builds the tab list from MergeActivityTabVO, skipping
 * forbidden or unmapped types, and stores window-type values; GetHuodongType maps those values
 * back to activity types. Tip registration tags each tab button with its tip type, so tipHandler
 * can find the button whose red-point icon it should toggle. This relies on BtnDic[i] matching
 * BtnType[i].
 */
using System;
using System.Collections.Generic;
using AldaRix.UIEngine;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Logic;
using Server;
using Server.Data;
using UnityEngine;

public class HeFuHuoDongMainUILogic : FuLiBaseLogic
{
    /// <summary>
    /// Keyed by activity type; GetHuodongType also searches it backwards, by value, so each window
    /// type should appear only once.
    /// </summary>
    public readonly Dictionary<HeFuHuoDongType, E_UIWindows_Type> HeFuHuoDongUIDic;
    public readonly Dictionary<HeFuHuoDongType, ActivityTipTypes> HeFuHuoDongTipDic;
    /// <summary>
    /// Holds the function IDs passed to Global.IsForbidFun; a tab type missing here is never
    /// checked for being forbidden.
    /// </summary>
    public readonly Dictionary<HeFuHuoDongType, GongNengIDs> HeFuHuoDongIDIPDic;
    
    public HeFuHuoDongMainUILogic()
    {
        HeFuHuoDongUIDic = new Dictionary<HeFuHuoDongType, E_UIWindows_Type>();
        HeFuHuoDongUIDic.Add(HeFuHuoDongType.BangPai, E_UIWindows_Type.E_UIWindows_HeFuHuoDong_MengGongUI);
        HeFuHuoDongUIDic.Add(HeFuHuoDongType.BOSS, E_UIWindows_Type.E_UIWindows_HeFuHuoDong_BossUI);
        HeFuHuoDongUIDic.Add(HeFuHuoDongType.SHOP, E_UIWindows_Type.E_UIWindows_HeFuHuoDong_Store);
        HeFuHuoDongUIDic.Add(HeFuHuoDongType.Login, E_UIWindows_Type.E_UIWindows_HeFuHuoDong_DengLuLiBao);
        HeFuHuoDongUIDic.Add(HeFuHuoDongType.LuoLanZhenBa, E_UIWindows_Type.E_UIWindows_HeFuHuoDong_LuoLanZhengBa);
        HeFuHuoDongUIDic.Add(HeFuHuoDongType.TotalLogin, E_UIWindows_Type.E_UIWindows_HeFuHuoDong_TotalLogin);
        HeFuHuoDongUIDic.Add(HeFuHuoDongType.TotalCharge, E_UIWindows_Type.E_UIWindows_HeFuHuoDong_TotalCharge);
        HeFuHuoDongUIDic.Add(HeFuHuoDongType.TotalCost, E_UIWindows_Type.E_UIWindows_HeFuHuoDong_TotalCost);

        HeFuHuoDongTipDic = new Dictionary<HeFuHuoDongType, ActivityTipTypes>();
        HeFuHuoDongTipDic.Add(HeFuHuoDongType.BangPai, ActivityTipTypes.MergeServerZhanMeng);
        HeFuHuoDongTipDic.Add(HeFuHuoDongType.BOSS, ActivityTipTypes.MergeServerBoss);
        HeFuHuoDongTipDic.Add(HeFuHuoDongType.SHOP, ActivityTipTypes.MergeServerShop);
        HeFuHuoDongTipDic.Add(HeFuHuoDongType.Login, ActivityTipTypes.MergeServerLogin);
        HeFuHuoDongTipDic.Add(HeFuHuoDongType.LuoLanZhenBa, ActivityTipTypes.MergeServerLuoLan);
        HeFuHuoDongTipDic.Add(HeFuHuoDongType.TotalLogin, ActivityTipTypes.MergeServerTotalLogin);
        HeFuHuoDongTipDic.Add(HeFuHuoDongType.TotalCharge, ActivityTipTypes.MergeServerTotalCharge);
        HeFuHuoDongTipDic.Add(HeFuHuoDongType.TotalCost, ActivityTipTypes.MergeServerTotalConsume);

        HeFuHuoDongIDIPDic = new Dictionary<HeFuHuoDongType, GongNengIDs>();
        HeFuHuoDongIDIPDic.Add(HeFuHuoDongType.BangPai, GongNengIDs.MergeServerZhanMeng);
        HeFuHuoDongIDIPDic.Add(HeFuHuoDongType.BOSS, GongNengIDs.MergeServerBoss);
        HeFuHuoDongIDIPDic.Add(HeFuHuoDongType.SHOP, GongNengIDs.MergeServerShop);
        HeFuHuoDongIDIPDic.Add(HeFuHuoDongType.Login, GongNengIDs.MergeServerLogin);
        HeFuHuoDongIDIPDic.Add(HeFuHuoDongType.LuoLanZhenBa, GongNengIDs.MergeServerLuoLan);
        HeFuHuoDongIDIPDic.Add(HeFuHuoDongType.TotalLogin, GongNengIDs.MergeServerTotalLogin);
        HeFuHuoDongIDIPDic.Add(HeFuHuoDongType.TotalCharge, GongNengIDs.MergeServerTotalCharge);
        HeFuHuoDongIDIPDic.Add(HeFuHuoDongType.TotalCost, GongNengIDs.MergeServerTotalConsume);
    }

    /// <summary>
    /// Linear search that returns the first key whose window matches. An unknown window yields -1,
    /// which is not a key in any of the three tables, so tip registration skips it and
    /// GetUINameByIndex looks up config id -1.
    /// </summary>
    public HeFuHuoDongType GetHuodongType(E_UIWindows_Type winType)
    {
        foreach (var item in HeFuHuoDongUIDic)
        {
            if (item.Value == winType)
                return item.Key;
        }

        return (HeFuHuoDongType)(-1);
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_HeFuHuoDong_MainUI;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }

    public override void Open()
    {
        // The full-screen flag is set before base.Open runs; if the window is already open, it is
        // closed first so it reopens fresh.
        m_bIsFullScreenUI = true;
        if (isOpen())
        {
            Close();
        }
        base.Open();

        LoadUIByPath(UIConst.UI_HeFuHuoDongMainUI_PATH);
        OpenForm();
    }

    public override void OpenPanel(int type)
    {
        CloseCurUI();
        // Records the requested window as current after closing the previous child window.
        curUIType = (E_UIWindows_Type)type;
        DalbeNo.UI((E_UIWindows_Type)type);
    }

    public override void InitBtnType()
    {
        // Both lists are rebuilt from scratch and receive the same values in the config
        // enumeration order, so the tab order follows MergeActivityTabVO.
        BtnType.Clear();
        BtnRecommand.Clear();
        var enumerator = MergeActivityTabVO.GetEnumrator();
        while (enumerator.MoveNext())
        {
            HeFuHuoDongType tabID = (HeFuHuoDongType)enumerator.Current.Key;
            bool bIsForbidFun = false;
            if (HeFuHuoDongIDIPDic.ContainsKey(tabID))
                bIsForbidFun = Global.IsForbidFun((int)HeFuHuoDongIDIPDic[tabID]);
            if (bIsForbidFun)
                continue;

            if (HeFuHuoDongUIDic.ContainsKey(tabID))
            {
                BtnType.Add((int)HeFuHuoDongUIDic[tabID]);
                BtnRecommand.Add((int)HeFuHuoDongUIDic[tabID]);
            }
        }
    }

    public override void RegistActivityTip()
    {
        for (int i = 0; i < BtnType.Count; i++)
        {
            RegItemTip(i);
        } 
    }

    public override void ClearActivityTip()
    {
        for (int i = 0; i < BtnType.Count; i++)
        {
            UnRegItemTip(i);
        }
    }

    public void RegItemTip(int index)
    {
        // index addresses BtnType and BtnDic together; the window type is mapped back to an
        // activity type to find its tip type.
        int type = BtnType[index];
        HeFuHuoDongType hefuType = GetHuodongType((E_UIWindows_Type)type);
        ActivityTipTypes tipTypes = ActivityTipTypes.MergeServerLogin;
        if (HeFuHuoDongTipDic.TryGetValue(hefuType, out tipTypes))
        {
            // Tags the button with its tip type; tipHandler reads this tag to find the button.
            Global.SetParamOb<ActivityTipTypes>(BtnDic[index], tipTypes);
            ActivityTipManager.RegActivityTipItem(tipTypes, new ActivityTipEventHandler(tipHandler));
        }
    }

    /// <summary>
    /// Picks the first button whose tag equals the fired tip type and sets its n_HuoDongTipIcon
    /// child active to match args.IsActive. If no button matches, it logs an error and returns.
    /// </summary>
    void tipHandler(int type, ActivityTipItem args)
    {
        GameObject huoDonObj = null;
        for (int i = 0; i < BtnDic.Count; i++)
        {
            ActivityTipTypes tipTypes = Global.GetParamOb<ActivityTipTypes>(BtnDic[i]);
            if (type == (int)tipTypes)
            {
                huoDonObj = BtnDic[i];
                break;
            }
        }
        // Unity's Object bool conversion treats both null and destroyed objects as missing.
        if (!huoDonObj)
        {
            MUDebug.LogError("未找到指定类型的红点" + (ActivityTipTypes)type);
            return;
        }

        GameObject tipIconObj = GetGameObject(n_HuoDongTipIcon, huoDonObj);

        NGUITools.SetActive(tipIconObj, args.IsActive);
    }

    public void UnRegItemTip(int index)
    {
        int type = BtnType[index];
        HeFuHuoDongType hefuType = GetHuodongType((E_UIWindows_Type)type);
        ActivityTipTypes tipTypes = ActivityTipTypes.MergeServerLogin;
        if (HeFuHuoDongTipDic.TryGetValue(hefuType, out tipTypes))
        {
            // A new delegate for the same method on the same instance compares equal, so it
            // matches the handler added in RegItemTip.
            ActivityTipManager.UnRegActivityTipItem(tipTypes, new ActivityTipEventHandler(tipHandler), true);
        }
    }

    public override FuLiTabVO.TYPE_FULITAB ActivityGroup()
    {
        return FuLiTabVO.TYPE_FULITAB.HEFU;
    }

    /// <summary>
    /// index is a window-type value. The name comes from the MergeActivityTabVO config for the
    /// matching activity id. If that entry is missing, the name comes from ActivityTabData for the
    /// same index, localized first. Literal backslash-n pairs become line breaks; if neither source
    /// has an entry, an empty string is returned.
    /// </summary>
    public override string GetUINameByIndex(int index)
    {
        string tabName = string.Empty;
        HeFuHuoDongType type = GetHuodongType((E_UIWindows_Type)index);

        int id = (int)type;
        MergeActivityTabVO vo = ConfigVO<MergeActivityTabVO>.Instance.GetData(id);
        if (vo != null)
        {
            tabName = vo.Name.Replace("\\n", "\n");
        }
        else
        {
            Server.Data.MActivityTabItem item = ActivityTabData.GetDataByID(index);

            if (item != null)
            {
                item.Name = TMLocalization.Get(item.Name);
                tabName = item.Name.Replace("\\n", "\n");
            }
        }


        return tabName;
    }
}
