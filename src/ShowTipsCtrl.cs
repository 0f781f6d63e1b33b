using UnityEngine;

public class ShowTipsCtrl : MonoBehaviour
{
}
