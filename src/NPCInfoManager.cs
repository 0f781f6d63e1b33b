using UnityEngine;

public class NPCInfoManager
{
}
