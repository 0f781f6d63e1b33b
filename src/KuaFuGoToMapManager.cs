using UnityEngine;

public class KuaFuGoToMapManager
{
}
