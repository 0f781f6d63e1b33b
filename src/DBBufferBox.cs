using UnityEngine;

public class DBBufferBox : MonoBehaviour
{
}
