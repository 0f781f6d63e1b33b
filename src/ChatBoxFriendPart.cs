using UnityEngine;

public class ChatBoxFriendPart : MonoBehaviour
{
}
