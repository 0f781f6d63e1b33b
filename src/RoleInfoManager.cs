using UnityEngine;

public class RoleInfoManager
{
}
