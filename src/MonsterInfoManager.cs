using UnityEngine;

public class MonsterInfoManager
{
}
