using AldaRix.GameEngine.Logic;
using System;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 新春活动
/// </summary>
public class XinChunActivityLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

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
        m_bIsFullScreenUI = true;
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_XINCHUNACTIVITY_PATH);
        OpenForm();
    }

    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        m_CloseBtn = GetTMButton(n_CloseBtn);
        if (m_CloseBtn != null)
        {
            m_CloseBtn.MouseLeftButtonUp = OnCloseBtnClick;
        }
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    /// <summary>
    /// 福利里第 num 个新春活动页签是否显示：按系统参数 XinChunActivityTime_{num}(没有时用 XinChunActivityTime)，
    /// "1,开服第几天,到第几天" 或 "2,开始时间,结束时间"，当前在时间内时显示
    /// </summary>
    public static bool CanShowBtn(short num)
    {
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
        int type = Global.SafeConvertToInt32(parts[0]);
        if (type == 1)
        {
            DateTime open = Global.GetServerStartTime();
            start = open.AddDays(Global.SafeConvertToInt32(parts[1]));
            end = open.AddDays(Global.SafeConvertToInt32(parts[2]));
        }
        else if (type == 2)
        {
            if (!DateTime.TryParse(parts[1], out start) || !DateTime.TryParse(parts[2], out end))
            {
                return false;
            }
        }
        else
        {
            return false;
        }
        return now >= start && now <= end;
    }
}
