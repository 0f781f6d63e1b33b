using UnityEngine;

public class SystemHelpPart : MonoBehaviour
{
}
