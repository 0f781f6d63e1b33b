using UnityEngine;

public class FriendRecommendItem : MonoBehaviour
{
}
