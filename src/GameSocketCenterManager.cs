using UnityEngine;

public class GameSocketCenterManager
{
}
