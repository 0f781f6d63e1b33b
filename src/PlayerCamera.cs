/*
 * Each LateUpdate, after the frame's movement, puts the main camera at the leader's position plus
 * an offset blended between NearOffset and FarOffset, then turns it to face the leader. A missing
 * link anywhere from Global down to the leader's 3D object skips that frame.
 */
using System;
using AldaRix.GameEngine.Logic;
using UnityEngine;

/// <summary>
/// 场景的跟随摄像机: 挂在场景对象上, 每帧让主摄像机跟着主角, 距离在最近和最远之间按mZoomLerp插值(0最近, 1最远).
/// IsStopCameraCtrl时不动(结算画面等自己控制摄像机时)
/// </summary>
public class PlayerCamera : MonoBehaviour
{
    /// <summary>
    /// 缩放(0..1)
    /// </summary>
    public float mZoomLerp = 0.5f;

    public bool IsStopCameraCtrl = false;

    /// <summary>
    /// 最近和最远时摄像机离主角的偏移
    /// </summary>
    public Vector3 NearOffset = new Vector3(0f, 6f, -6f);
    public Vector3 FarOffset = new Vector3(0f, 14f, -14f);

    void LateUpdate()
    {
        if (IsStopCameraCtrl || null == Global.MainCamera || null == Global.Data || null == Global.Data.GameScene
            || null == Global.Data.GameScene.Leader || null == Global.Data.GameScene.Leader.The3DGameObject)
        {
            return;
        }
        Vector3 target = Global.Data.GameScene.Leader.The3DGameObject.transform.position;
        // Clamped so a value outside 0..1 cannot go past either offset; with the defaults, 0.5
        // gives an offset of (0, 10, -10).
        float zoom = Mathf.Clamp01(mZoomLerp);
        Vector3 offset = Vector3.Lerp(NearOffset, FarOffset, zoom);
        Global.MainCamera.transform.position = target + offset;
        Global.MainCamera.transform.rotation = Quaternion.LookRotation(target - Global.MainCamera.transform.position);
    }
}
