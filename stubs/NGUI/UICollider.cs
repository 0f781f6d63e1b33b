// Stand-in for the game's UICollider: a touch-blocking area that the chat window keeps a reference to.
using UnityEngine;

public class UICollider : MonoBehaviour
{
}
