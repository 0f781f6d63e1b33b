namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 搜索角色的用途 (sent with the search, and tells the result window what it lists)
    /// </summary>
    public enum FriendsSearchResultDataSource
    {
        SearchFriends,
        SearchEnemy,
        SearchShield,
        Recommend,
        OneKeyFriends,
    }
}
