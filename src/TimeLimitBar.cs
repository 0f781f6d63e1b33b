using UnityEngine;

public class TimeLimitBar : MonoBehaviour
{
}
