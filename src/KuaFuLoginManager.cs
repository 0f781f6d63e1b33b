/*
 * Holds the cross-server address and the platform credentials in static fields that every caller
 * shares. SetKuaFuServer stores the address. IsKuaFuServer and LoginKuaFuServer count it as usable
 * only when the IP is non-empty and the port is positive, and IsKuaFuLoginMode1 hands out the
 * stored credentials. ChangeToOriginalServer and ClearKuaFuData wipe the address, while
 * OnChangeServerComplete clears only the direct-login flag.
 */
using AldaRix.GameEngine.Logic;

/// <summary>
/// 跨服登录: 服务器要求切到跨服服务器时记下它的地址 (SetKuaFuServer), 重新登录时连接它,
/// 失败或结束时回到原服务器
/// </summary>
public class KuaFuLoginManager
{
    private static string m_KuaFuIP = string.Empty;
    private static int m_KuaFuPort = 0;

    /// <summary>
    /// 正在直接登录跨服服务器 (切换还没完成)
    /// </summary>
    private static bool m_DirectLogin = false;

    /// <summary>
    /// 跨服登录用的平台凭据 (登录原服务器时记下)
    /// </summary>
    public static string Ticket = string.Empty;
    public static string A2 = string.Empty;
    public static string SdkUID = string.Empty;
    public static string OpenKey = string.Empty;
    public static string Pf = string.Empty;

    /// <summary>
    /// 记下跨服服务器的地址, 下次连接时使用
    /// </summary>
    public static void SetKuaFuServer(string ip, int port)
    {
        m_KuaFuIP = ip ?? string.Empty;
        m_KuaFuPort = port;
        // The flag is raised only for a usable address, so SetKuaFuServer(null, 0) clears it.
        m_DirectLogin = !string.IsNullOrEmpty(m_KuaFuIP) && port > 0;
    }

    /// <summary>
    /// 当前要连的是跨服服务器
    /// </summary>
    public static bool IsKuaFuServer()
    {
        return !string.IsNullOrEmpty(m_KuaFuIP) && m_KuaFuPort > 0;
    }

    /// <summary>
    /// 有跨服服务器时给出它的地址
    /// </summary>
    public static bool LoginKuaFuServer(out string ip, out int port)
    {
        ip = m_KuaFuIP;
        port = m_KuaFuPort;
        return IsKuaFuServer();
    }

    public static bool DirectLogin()
    {
        return m_DirectLogin;
    }

    /// <summary>
    /// 跨服登录被拒: 回到原服务器
    /// </summary>
    public static void ChangeToOriginalServer()
    {
        m_KuaFuIP = string.Empty;
        m_KuaFuPort = 0;
        m_DirectLogin = false;
    }

    /// <summary>
    /// 退回登录界面时清除跨服数据
    /// </summary>
    public static void ClearKuaFuData()
    {
        ChangeToOriginalServer();
    }

    /// <summary>
    /// 进入了 (跨服或原) 服务器, 切换完成
    /// </summary>
    public static void OnChangeServerComplete()
    {
        // The address stays, so IsKuaFuServer can still be true after this call.
        m_DirectLogin = false;
    }

    /// <summary>
    /// 跨服时用平台凭据登录 (而不是账号密码); 给出凭据
    /// </summary>
    public static bool IsKuaFuLoginMode1(ref string ticket, ref string a2, ref string sdkUID, ref string openkey, ref string pf)
    {
        // Credentials are handed out only with a usable address and a non-empty Ticket; otherwise
        // the ref arguments keep their incoming values.
        if (!IsKuaFuServer() || string.IsNullOrEmpty(Ticket))
        {
            return false;
        }
        ticket = Ticket;
        a2 = A2;
        sdkUID = SdkUID;
        openkey = OpenKey;
        pf = Pf;
        return true;
    }
}
