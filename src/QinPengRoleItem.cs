using UnityEngine;

public class QinPengRoleItem : MonoBehaviour
{
}
