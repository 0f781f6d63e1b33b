using UnityEngine;

public class ReconnectionPart : MonoBehaviour
{
}
