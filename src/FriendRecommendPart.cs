using UnityEngine;

public class FriendRecommendPart : MonoBehaviour
{
}
