using UnityEngine;

public class LaBaPanelControl : MonoBehaviour
{
}
