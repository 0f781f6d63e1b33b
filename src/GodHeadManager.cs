using UnityEngine;

public class GodHeadManager
{
}
