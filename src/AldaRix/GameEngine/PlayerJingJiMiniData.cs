namespace AldaRix.GameEngine
{
    /// <summary>
    /// 竞技场结算面板上一方玩家的简要信息
    /// </summary>
    public class PlayerJingJiMiniData
    {
        public int roleId;
        public string roleName;
        public int sex;
        public int occupationId;
        public int ranking;
    }
}
