using UnityEngine;

public class EquipManager
{
}
