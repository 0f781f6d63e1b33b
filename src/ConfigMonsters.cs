/// <summary>
/// 怪物表的行，按怪物 ID
/// </summary>
public static class ConfigMonsters
{
    /// <summary>
    /// Looks up the monster table row whose ID is monsterID.
    /// </summary>
    public static MonsterVO GetMonsterXmlNodeByID(int monsterID)
    {
        return ConfigVO<MonsterVO>.Instance.GetData(monsterID);
    }
}
