using AldaRix.UIEngine;
using UnityEngine;

public class HeFuHuoDongDengLuAndLuoLanBaseUILogic : TMUIBase
{
}
