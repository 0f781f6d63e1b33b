using UnityEngine;

public class KuaFuLoginManager
{
}
