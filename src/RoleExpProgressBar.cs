using UnityEngine;

public class RoleExpProgressBar : MonoBehaviour
{
}
