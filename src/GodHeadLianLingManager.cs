using UnityEngine;

public class GodHeadLianLingManager
{
}
