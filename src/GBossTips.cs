using UnityEngine;

public class GBossTips : MonoBehaviour
{
}
