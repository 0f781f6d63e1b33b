using UnityEngine;

public class PiliangUsePart : MonoBehaviour
{
}
