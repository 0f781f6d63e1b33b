/*
 * Keeps the Pandora panel's state for the whole game as a single lazily created instance, and
 * reports each stage to the platform as a named event. PandoraInt must run first, because
 * PandoraLogin returns without effect until IsInited is set. The role-info report is sent only
 * after a login, and PandoraLogout clears every flag. Each report goes through Report, which
 * attaches the open ID and, when available, the role ID.
 */
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using Msdk;

/// <summary>
/// 潘多拉(平台的运营活动面板)的接入: 初始化, 角色登录和登出时通知平台, 游戏允许显示拍脸面板和转发消息的开关
/// </summary>
public class GamePandora
{
    private static GamePandora s_Instance;

    public static GamePandora Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = new GamePandora();
            }
            return s_Instance;
        }
    }

    /// <summary>
    /// 已初始化(登录界面打开时)
    /// </summary>
    public bool IsInited;

    /// <summary>
    /// 角色已进入游戏
    /// </summary>
    public bool IsLogin;

    /// <summary>
    /// 新手引导后才可以显示拍脸面板
    /// </summary>
    public bool PaiLianUIIsCanVisible;

    /// <summary>
    /// 可以把潘多拉的消息转给游戏
    /// </summary>
    public bool IsCanForwardPandoraMessage;

    public void PandoraInt()
    {
        // IsInited is set only after Init returns, so if Init throws, later PandoraLogin calls
        // keep returning early.
        com.tencent.pandora.Pandora.Instance.Init();
        IsInited = true;
        Report("pandorainit");
    }

    /// <summary>
    /// 角色进入游戏
    /// </summary>
    public void PandoraLogin()
    {
        if (!IsInited)
        {
            return;
        }
        IsLogin = true;
        Report("pandoralogin");
    }

    /// <summary>
    /// 角色数据已可取: 把角色信息告诉潘多拉
    /// </summary>
    public void sendCanGetRoleInforMeeageToPandora()
    {
        if (!IsLogin)
        {
            return;
        }
        Report("pandoraroleinfo");
    }

    /// <summary>
    /// 回到登录或选角色: 关掉面板和消息转发
    /// </summary>
    public void PandoraLogout()
    {
        // The logout event is sent only when a login was recorded, so two logouts in a row report
        // once, while the flags are reset every time.
        if (IsLogin)
        {
            Report("pandoralogout");
        }
        IsLogin = false;
        PaiLianUIIsCanVisible = false;
        IsCanForwardPandoraMessage = false;
    }

    /// <summary>
    /// 测试用: 打开潘多拉的测试面板
    /// </summary>
    public void OpenPandoraTestUI()
    {
        Report("pandoratest");
    }

    private void Report(string name)
    {
        Dictionary<string, string> eventParams = new Dictionary<string, string>();
        // When Global.Data is null the event carries only the openid entry.
        if (Global.Data != null)
        {
            eventParams.Add("roleid", Global.Data.RoleID.ToString());
        }
        eventParams.Add("openid", WGPlatformUnity.openId);
        WGPlatform.Instance.WGReportEvent(name, eventParams);
    }
}
