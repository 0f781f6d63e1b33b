/*
 * Stores the camera's local position in Awake and sets Instance to the most recently awakened
 * copy. StopShake snaps the transform back to that stored position.
 */
using UnityEngine;

/// <summary>
/// 震屏: 挂在摄像机上, Instance 为当前的那个. StopShake 停止震动, 摄像机回到原位.
/// </summary>
public class CameraShake : MonoBehaviour
{
    public static CameraShake Instance;

    private Vector3 m_OriginalPos;

    void Awake()
    {
        Instance = this;
        m_OriginalPos = transform.localPosition;
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public void StopShake()
    {
        transform.localPosition = m_OriginalPos;
    }
}
