using UnityEngine;

/// <summary>
/// 实例化: makes the working copy of a loaded prefab (UI parts, icons).
/// </summary>
public static class SpawnManager
{
    public static Object Instantiate(Object original)
    {
        if (original == null)
        {
            return null;
        }
        return Object.Instantiate(original);
    }
}
