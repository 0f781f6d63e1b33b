/*
 * Interface objects tracked by system help, valued implicitly from LeaderRoleFace = 0 to
 * ZhuanShengSubmit = 8.
 */
namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 系统帮助关注的界面对象 (SystemHelpMgr.OnAction)
    /// </summary>
    public enum UIObjIDs
    {
        LeaderRoleFace,
        MainGameTaskBoxTaskDesc,
        NpcDialogPart,
        WorldMapTrans,
        AutoPart,
        FriendRecommendPart,
        RiChangFuBenDetailpartEnter,
        ZhuanShengPart,
        ZhuanShengSubmit,
    }
}
