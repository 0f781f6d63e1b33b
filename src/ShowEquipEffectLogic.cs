using UnityEngine;

public class ShowEquipEffectLogic
{
}
