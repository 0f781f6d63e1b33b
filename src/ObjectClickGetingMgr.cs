using UnityEngine;

public class ObjectClickGetingMgr
{
}
