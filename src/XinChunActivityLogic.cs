/*
 * Drives the New Year activity window. Its tab buttons come from the server activity table,
 * filtered to one group and to switched-on entries, and each tab is labeled with its activity's
 * localized name. A static check reads a system parameter to decide whether a numbered New Year
 * tab is inside its time window.
 */
using AldaRix.GameEngine.Logic;
using System;
using System.Collections.Generic;
using AldaRix.UIEngine;
using Server.Data;

/// <summary>
/// 新春活动: 服务器的活动表 (ActivityTabData) 里新春的一组 (Group 2) 开着的活动, 每个一个页签 (活动ID 即页的窗口类型)
/// </summary>
public class XinChunActivityLogic : FuLiBaseLogic
{
    /// <summary>
    /// 活动表里新春活动的组
    /// </summary>
    private const int NewYearGroup = 2;

    public XinChunActivityLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindow_XinChunMainUI;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }

    public override void Open()
    {
        // Any instance that is already open is closed first, so each Open loads the prefab and
        // shows the form from a closed state.
        m_bIsFullScreenUI = true;
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_XINCHUNACTIVITY_PATH);
        OpenForm();
    }

    public override void InitBtnType()
    {
        base.InitBtnType();
        // BtnType receives the activity ID itself rather than a position. Entries that are
        // switched off or belong to another group are left out.
        foreach (KeyValuePair<int, MActivityTabItem> pair in ActivityTabData.m_ActivityTab)
        {
            if (pair.Value.Group == NewYearGroup && pair.Value.Switch)
            {
                BtnType.Add(pair.Key);
            }
        }
    }

    public override string GetUINameByIndex(int index)
    {
        MActivityTabItem item = ActivityTabData.GetDataByID(index);
        // An unknown ID gives an empty label instead of null.
        return item != null ? TMLocalization.Get(item.Name) : string.Empty;
    }

    /// <summary>
    /// 福利里第 num 个新春活动页签是否显示：按系统参数 XinChunActivityTime_{num}(没有时用 XinChunActivityTime)，
    /// "1,开服第几天,到第几天" 或 "2,开始时间,结束时间"，当前在时间内时显示
    /// </summary>
    public static bool CanShowBtn(short num)
    {
        // The numbered key is tried first, and the shared key is used only when it is missing or
        // empty. For example, num 3 tries XinChunActivityTime_3 and then XinChunActivityTime.
        string param = ConfigSystemParam.GetSystemParamByName("XinChunActivityTime_" + num, true);
        if (string.IsNullOrEmpty(param))
        {
            param = ConfigSystemParam.GetSystemParamByName("XinChunActivityTime", true);
        }
        if (string.IsNullOrEmpty(param))
        {
            return false;
        }
        string[] parts = param.Split(',');
        if (parts.Length != 3)
        {
            return false;
        }
        DateTime now = Global.GetCorrectDateTime();
        DateTime start;
        DateTime end;
        // Type 1 counts days from the server start time. For example, "1,0,7" runs from server
        // start to seven days later.
        int type = Global.SafeConvertToInt32(parts[0]);
        if (type == 1)
        {
            DateTime open = Global.GetServerStartTime();
            start = open.AddDays(Global.SafeConvertToInt32(parts[1]));
            end = open.AddDays(Global.SafeConvertToInt32(parts[2]));
        }
        else if (type == 2)
        {
            // Both dates must parse. A wrong part count, an unknown type or an empty parameter
            // also hides the tab.
            if (!DateTime.TryParse(parts[1], out start) || !DateTime.TryParse(parts[2], out end))
            {
                return false;
            }
        }
        else
        {
            return false;
        }
        // Both ends of the window are inclusive.
        return now >= start && now <= end;
    }
}
