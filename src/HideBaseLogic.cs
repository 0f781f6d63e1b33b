using AldaRix.UIEngine;
using UnityEngine;

public class HideBaseLogic : TMUIBase
{
}
