using AldaRix.UIEngine;
using UnityEngine;

public class FashionBaseUILogic : TMUIBase
{
}
