using AldaRix.UIEngine;
using UnityEngine;

public class ClimbingTowerInfoBaseLogic : TMUIBase
{
}
