using UnityEngine;

/// <summary>
/// 特效旋转: turns its object by RotationValue (degrees a second) while enabled, as a spinner.
/// </summary>
public class FxRotation : MonoBehaviour
{
    public Vector3 RotationValue = new Vector3(0f, 0f, 30f);

    void Update()
    {
        if (RotationValue != Vector3.zero)
        {
            transform.localEulerAngles = transform.localEulerAngles + RotationValue * Time.deltaTime;
        }
    }
}
