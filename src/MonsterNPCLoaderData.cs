using AldaRix.GameEngine.Logic;
using UnityEngine;

/// <summary>
/// 怪物/NPC模型加载数据: the monster or NPC id (typeID), its resource name and where it goes.
/// </summary>
public class MonsterNPCLoaderData
{
    public int typeID;
    public GSpriteTypes spriteType = GSpriteTypes.Monster;
    public string resName;
    public GameObject parent;
    public float scale = 1f;
}

/// <summary>
/// 怪物/NPC模型加载完成
/// </summary>
public delegate void OnLoadMonsterNPCComplete(MonsterNPCLoaderData data, GameObject go);
