/*
 * Named int constants for gather icon states; only the normal state, 0, is defined.
 */
namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 采集图标的状态 (RoleDataMini.KingOfBattleCaijiIconState)
    /// </summary>
    public static class GatherColIcon
    {
        public const int NormalGatherColIcon = 0;
    }
}
