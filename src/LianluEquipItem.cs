using UnityEngine;

public class LianluEquipItem : MonoBehaviour
{
}
