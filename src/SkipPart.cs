using UnityEngine;

public class SkipPart : MonoBehaviour
{
}
