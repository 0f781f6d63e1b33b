// Stand-in for the engine (UnityEngine): Input. There is no touch screen, keyboard or gyroscope here: the only
// key is the host's press (PressKey: down in the next frame), the gyroscope keeps the values set on it, and the
// only touch is the host's tap on an object of the scene (TapOn): one finger down where the scene's camera
// shows the object, up the frame after.
using System;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4,
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        Home = 278,
        F1 = 282,
    }

    public struct Touch
    {
        private int m_FingerId;
        private Vector2 m_Position;
        private Vector2 m_DeltaPosition;
        private TouchPhase m_Phase;

        public Vector2 position
        {
            get { return m_Position; }
            set { m_Position = value; }
        }

        public TouchPhase phase
        {
            get { return m_Phase; }
            set { m_Phase = value; }
        }
    }

    public sealed class Gyroscope
    {
        internal Gyroscope()
        {
        }

        public bool enabled { get; set; }
        public float updateInterval { get; set; }
        public Vector3 gravity { get; set; }
        public Vector3 rotationRate { get; set; }
        public Vector3 userAcceleration { get; set; }
    }

    public static class Input
    {
        private static readonly Gyroscope s_Gyro = new Gyroscope();
        private static Vector2 s_TapPosition;
        private static int s_TapFrame = int.MinValue;
        private static KeyCode s_Key = KeyCode.None;
        private static int s_KeyFrame = int.MinValue;

        public static Gyroscope gyro
        {
            get { return s_Gyro; }
        }

        public static Vector3 mousePosition
        {
            get { return Vector3.zero; }
        }

        public static int touchCount
        {
            get { return Time.frameCount == s_TapFrame || Time.frameCount == s_TapFrame + 1 ? 1 : 0; }
        }

        public static Touch GetTouch(int index)
        {
            if (index >= touchCount)
            {
                throw new ArgumentException("Index out of bounds.");
            }
            Touch touch = new Touch();
            touch.position = s_TapPosition;
            touch.phase = Time.frameCount == s_TapFrame ? TouchPhase.Began : TouchPhase.Ended;
            return touch;
        }

        /// <summary>
        /// For the host: a tap on the object's box collider where the scene's camera shows it in front and on the
        /// screen (down in the next frame, up in the one after); false, and no tap, when go has no box collider
        /// or that camera does not show it. The screen's other cameras (the UI's) draw no map sprites.
        /// </summary>
        public static bool TapOn(GameObject go, Camera camera)
        {
            BoxCollider[] boxes = go.GetComponents<BoxCollider>();
            if (boxes.Length == 0 || null == camera || !camera.enabled)
            {
                return false;
            }
            Vector3 center = go.transform.TransformPoint(boxes[0].center);
            Vector3 p = camera.WorldToScreenPoint(center);
            if (p.z > camera.nearClipPlane && camera.pixelRect.Contains(p))
            {
                s_TapPosition = p;
                s_TapFrame = Time.frameCount + 1;
                return true;
            }
            return false;
        }

        /// <summary>For the host: the key goes down in the next frame (GetKeyDown is true in that frame only).</summary>
        public static void PressKey(KeyCode key)
        {
            s_Key = key;
            s_KeyFrame = Time.frameCount + 1;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return key == s_Key && Time.frameCount == s_KeyFrame;
        }
    }
}
