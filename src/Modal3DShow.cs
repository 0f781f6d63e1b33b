using UnityEngine;

public class Modal3DShow : MonoBehaviour
{
}
