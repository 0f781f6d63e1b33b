// Stand-in for the NGUI UICamera: the camera that turns touches into UI events. There is no touch
// screen here; the host raises the events through Notify, which also keeps the pressed object and
// the drag distance that the game reads back (IsPressed, currentTouch).
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    /// <summary>
    /// One touch (or the mouse): where it is and how far it moved.
    /// </summary>
    public class MouseOrTouch
    {
        public Vector2 pos;
        public Vector2 delta;
        public Vector2 totalDelta;
        public GameObject pressed;
    }

    private static List<UICamera> list = new List<UICamera>();

    public static MouseOrTouch currentTouch = new MouseOrTouch();

    /// <summary>
    /// World position of the last hit.
    /// </summary>
    public static Vector3 lastWorldPosition = Vector3.zero;

    public LayerMask eventReceiverMask = -1;

    private Camera m_Camera;

    private Camera cachedCamera
    {
        get
        {
            if (m_Camera == null)
            {
                m_Camera = GetComponent<Camera>();
            }
            return m_Camera;
        }
    }

    /// <summary>
    /// The camera of the first UI camera, or the main camera when there is none.
    /// </summary>
    public static Camera mainCamera
    {
        get
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] != null && list[i].cachedCamera != null)
                {
                    return list[i].cachedCamera;
                }
            }
            return Camera.main;
        }
    }

    /// <summary>
    /// The camera the current event came through.
    /// </summary>
    public static Camera currentCamera
    {
        get { return mainCamera; }
    }

    public static bool IsPressed(GameObject go)
    {
        return go != null && currentTouch.pressed == go;
    }

    /// <summary>
    /// Sends an input event (OnClick, OnPress, OnDrag …) to the object, keeping the touch state:
    /// a press starts a new drag and is remembered until released, a drag adds its distance.
    /// </summary>
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go == null)
        {
            return;
        }
        if (funcName == "OnPress" && obj is bool)
        {
            if ((bool)obj)
            {
                currentTouch.pressed = go;
                currentTouch.delta = Vector2.zero;
                currentTouch.totalDelta = Vector2.zero;
            }
            else if (currentTouch.pressed == go)
            {
                currentTouch.pressed = null;
            }
        }
        else if (funcName == "OnDrag" && obj is Vector2)
        {
            currentTouch.delta = (Vector2)obj;
            currentTouch.totalDelta = currentTouch.totalDelta + currentTouch.delta;
            currentTouch.pos = currentTouch.pos + currentTouch.delta;
        }
        lastWorldPosition = go.transform.position;
        go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
    }

    void OnEnable()
    {
        list.Add(this);
    }

    void OnDisable()
    {
        list.Remove(this);
    }
}
