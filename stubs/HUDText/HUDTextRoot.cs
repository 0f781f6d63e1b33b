// Stand-in for the HUD Text add-on's HUDTextRoot: marks the object under which floating texts are made.
using UnityEngine;

public class HUDTextRoot : MonoBehaviour
{
    public static GameObject go;

    void Awake()
    {
        go = gameObject;
    }
}
