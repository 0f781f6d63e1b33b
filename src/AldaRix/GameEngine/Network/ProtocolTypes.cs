namespace AldaRix.GameEngine.Network
{
    /// <summary>
    /// 协议选项: 腾讯平台时连接前发TGW头
    /// </summary>
    public static class ProtocolTypes
    {
        public static bool EnableTengXunTGW = false;
    }
}
