using UnityEngine;

public class FxPlayController : MonoBehaviour
{
}
