using UnityEngine;

public class ClimbingTowerDataManager
{
}
