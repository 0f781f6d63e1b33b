// Stand-in for the engine (UnityEngine): Input. There is no touch screen, keyboard or gyroscope here: no touch
// and no key is reported, the gyroscope keeps the values set on it.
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
            get { return 0; }
        }

        public static Touch GetTouch(int index)
        {
            throw new ArgumentException("Index out of bounds.");
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return false;
        }
    }
}
