using UnityEngine;

public class ShenQiJiNengMgr : MonoBehaviour
{
}
