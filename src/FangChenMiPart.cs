using UnityEngine;

public class FangChenMiPart : MonoBehaviour
{
}
