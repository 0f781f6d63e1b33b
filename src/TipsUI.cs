using UnityEngine;

public class TipsUI : MonoBehaviour
{
}
