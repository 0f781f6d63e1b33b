using UnityEngine;

public class FriendsManager
{
}
