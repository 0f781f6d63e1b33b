using UnityEngine;

public class GTxtMenuItem : MonoBehaviour
{
}
