using UnityEngine;

public class FuWuTiaoKuanRuKou : MonoBehaviour
{
}
