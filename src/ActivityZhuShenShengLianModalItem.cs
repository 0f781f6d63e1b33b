using UnityEngine;

public class ActivityZhuShenShengLianModalItem : MonoBehaviour
{
}
