using UnityEngine;

public class NPCSalePart : MonoBehaviour
{
}
