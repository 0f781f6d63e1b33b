using UnityEngine;

public class NumberKeyboardPart : MonoBehaviour
{
}
