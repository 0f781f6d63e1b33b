using UnityEngine;

public class GetGoodsHintPart : MonoBehaviour
{
}
