/*
 * Enum naming what a request for a role's data is for.
 */
namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 请求角色数据的用途
    /// </summary>
    public enum AskRoleSelect
    {
        None,
        TopList,
    }
}
