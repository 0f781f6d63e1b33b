using UnityEngine;

public class ObjectRoleFacePart : MonoBehaviour
{
}
