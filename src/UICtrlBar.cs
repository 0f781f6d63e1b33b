using UnityEngine;

public class UICtrlBar : MonoBehaviour
{
}
