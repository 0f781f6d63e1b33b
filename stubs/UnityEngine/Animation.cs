// Stand-in for the engine (UnityEngine): animation. Clips hold no keys here: playing one records which clip
// and state are playing, and the state's time runs for the clip's length; curves evaluate for real.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Loop = 2,
    }

    public enum PlayMode
    {
        StopSameLayer = 0,
    }

    public sealed class AnimationClip : Object
    {
        public float length { get; set; }
        public WrapMode wrapMode { get; set; }
    }

    public sealed class AnimationState
    {
        private float m_StartTime;
        private float m_Time;
        private bool m_Enabled;

        internal AnimationState(AnimationClip clip, string name)
        {
            this.clip = clip;
            this.name = name;
            speed = 1f;
            wrapMode = clip != null ? clip.wrapMode : WrapMode.Default;
        }

        public AnimationClip clip { get; private set; }
        public string name { get; set; }
        public float speed { get; set; }
        public WrapMode wrapMode { get; set; }

        public float length
        {
            get { return clip == null ? 0f : clip.length; }
        }

        /// <summary>Seconds played: runs with Time.time while the state is enabled.</summary>
        public float time
        {
            get { return m_Enabled ? m_Time + (Time.time - m_StartTime) * speed : m_Time; }
            set
            {
                m_Time = value;
                m_StartTime = Time.time;
            }
        }

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled != value)
                {
                    m_Time = time;
                    m_StartTime = Time.time;
                    m_Enabled = value;
                }
            }
        }

        /// <summary>Enabled and, unless looping, not yet past the clip's end.</summary>
        internal bool Playing
        {
            get { return m_Enabled && (wrapMode == WrapMode.Loop || time < length); }
        }
    }

    /// <summary>
    /// Legacy animation player. Clips hold no keys here; a state plays for its clip's length. On a placeholder
    /// object a clip asked for by name that is not there is created blank (length 0).
    /// </summary>
    public sealed class Animation : Behaviour, IEnumerable
    {
        private readonly List<AnimationState> m_States = new List<AnimationState>();
        private AnimationClip m_Clip;

        public AnimationClip clip
        {
            get
            {
                if (m_Clip == null && IsPlaceholder)
                {
                    m_Clip = BlankState(gameObject.name).clip;
                }
                return m_Clip;
            }
            set { m_Clip = value; }
        }

        public WrapMode wrapMode { get; set; }

        public AnimationState this[string name]
        {
            get { return GetState(name); }
        }

        public bool isPlaying
        {
            get
            {
                for (int i = 0; i < m_States.Count; i++)
                {
                    if (m_States[i].Playing)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        private bool IsPlaceholder
        {
            get { return (object)m_GameObject != null && m_GameObject.m_Placeholder; }
        }

        public AnimationClip GetClip(string name)
        {
            AnimationState s = GetState(name);
            return s == null ? null : s.clip;
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            AnimationState s = FindState(newName);
            if (s != null)
            {
                m_States.Remove(s);
            }
            m_States.Add(new AnimationState(clip, newName));
        }

        public bool IsPlaying(string name)
        {
            AnimationState s = FindState(name);
            return s != null && s.Playing;
        }

        public bool Play()
        {
            AnimationClip c = clip;
            if (c == null)
            {
                return false;
            }
            if (FindState(c.name) == null)
            {
                AddClip(c, c.name);
            }
            return Play(c.name, PlayMode.StopSameLayer);
        }

        public bool Play(string animation)
        {
            return Play(animation, PlayMode.StopSameLayer);
        }

        /// <summary>Plays the named clip from its start; false when this Animation has no clip of that name.</summary>
        public bool Play(string animation, PlayMode mode)
        {
            AnimationState s = GetState(animation);
            // For a name it does not know, Play returns false without logging anything, where
            // Unity's Play also logs a warning.
            if (s == null)
            {
                return false;
            }
            for (int i = 0; i < m_States.Count; i++)
            {
                m_States[i].enabled = false;
            }
            // The state is rewound even when it is already playing, while Unity's Play leaves an
            // already playing state where it is and only stops the others.
            s.time = 0f;
            s.enabled = true;
            return true;
        }

        public void Stop()
        {
            for (int i = 0; i < m_States.Count; i++)
            {
                m_States[i].enabled = false;
                m_States[i].time = 0f;
            }
        }

        public void Stop(string name)
        {
            AnimationState s = FindState(name);
            if (s != null)
            {
                s.enabled = false;
                s.time = 0f;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return m_States.ToArray().GetEnumerator();
        }

        private AnimationState FindState(string name)
        {
            for (int i = 0; i < m_States.Count; i++)
            {
                if (m_States[i].name == name)
                {
                    return m_States[i];
                }
            }
            return null;
        }

        private AnimationState GetState(string name)
        {
            AnimationState s = FindState(name);
            if (s == null && name != null && IsPlaceholder)
            {
                s = BlankState(name);
            }
            return s;
        }

        private AnimationState BlankState(string name)
        {
            AnimationState s = FindState(name);
            if (s == null)
            {
                AnimationClip c = new AnimationClip();
                c.name = name;
                s = new AnimationState(c, name);
                m_States.Add(s);
            }
            return s;
        }
    }

    public struct AnimatorStateInfo
    {
        internal int m_Hash;

        public int fullPathHash
        {
            get { return m_Hash; }
        }
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }

    public sealed class Animator : Behaviour
    {
        private readonly Dictionary<int, object> m_Parameters = new Dictionary<int, object>();
        private int m_StateHash;

        public float speed { get; set; } = 1f;

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        /// <summary>Layers of the controller: its base layer, none without a controller.</summary>
        public int layerCount
        {
            get { return runtimeAnimatorController == null ? 0 : 1; }
        }

        public static int StringToHash(string name)
        {
            // stable across runs (string.GetHashCode is not)
            unchecked
            {
                int h = (int)2166136261;
                for (int i = 0; i < name.Length; i++)
                {
                    h = (h ^ name[i]) * 16777619;
                }
                return h;
            }
        }

        public void Play(string stateName)
        {
            Play(StringToHash(stateName), -1, 0f);
        }

        public void Play(string stateName, int layer)
        {
            Play(StringToHash(stateName), layer, 0f);
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            Play(StringToHash(stateName), layer, normalizedTime);
        }

        public void Play(int stateNameHash, int layer, float normalizedTime)
        {
            // Only the hash is kept and nothing plays: layer and normalizedTime are ignored, while
            // Unity switches the given layer to that state at that normalized time.
            m_StateHash = stateNameHash;
        }

        public void CrossFade(string stateName, float transitionDuration)
        {
            // transitionDuration is ignored and the state switches at once, where Unity blends
            // into it over that time.
            Play(stateName);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            AnimatorStateInfo info;
            // fullPathHash is just the hash last given to Play, whatever the layer, and it changes
            // at once; in Unity it is the hash of the layer-qualified path and changes only after
            // the animator updates.
            info.m_Hash = m_StateHash;
            return info;
        }

        public void SetBool(string name, bool value)
        {
            // Any name is stored under its hash, while Unity accepts only parameters the
            // controller declares, of the matching type, and warns about others.
            m_Parameters[StringToHash(name)] = value;
        }

        public void SetInteger(string name, int value)
        {
            m_Parameters[StringToHash(name)] = value;
        }

        public int GetInteger(string name)
        {
            object v;
            return m_Parameters.TryGetValue(StringToHash(name), out v) && v is int ? (int)v : 0;
        }

        public void SetFloat(string name, float value)
        {
            m_Parameters[StringToHash(name)] = value;
        }

        public float GetFloat(string name)
        {
            object v;
            return m_Parameters.TryGetValue(StringToHash(name), out v) && v is float ? (float)v : 0f;
        }
    }

    public struct Keyframe
    {
        private float m_Time;
        private float m_Value;
        private float m_InTangent;
        private float m_OutTangent;

        public Keyframe(float time, float value)
        {
            m_Time = time;
            m_Value = value;
            m_InTangent = 0f;
            m_OutTangent = 0f;
        }

        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            m_Time = time;
            m_Value = value;
            m_InTangent = inTangent;
            m_OutTangent = outTangent;
        }

        public float time
        {
            get { return m_Time; }
            set { m_Time = value; }
        }

        public float value
        {
            get { return m_Value; }
            set { m_Value = value; }
        }

        public float inTangent
        {
            get { return m_InTangent; }
            set { m_InTangent = value; }
        }

        public float outTangent
        {
            get { return m_OutTangent; }
            set { m_OutTangent = value; }
        }
    }

    /// <summary>A curve through keys; between two keys the value follows the cubic Hermite spline of their tangents.</summary>
    public sealed class AnimationCurve
    {
        private Keyframe[] m_Keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

        public AnimationCurve()
        {
            m_Keys = new Keyframe[0];
        }

        public Keyframe[] keys
        {
            get { return (Keyframe[])m_Keys.Clone(); }
            set
            {
                m_Keys = value == null ? new Keyframe[0] : (Keyframe[])value.Clone();
                Array.Sort(m_Keys, (a, b) => a.time.CompareTo(b.time));
            }
        }

        public int length
        {
            get { return m_Keys.Length; }
        }

        public float Evaluate(float time)
        {
            int n = m_Keys.Length;
            if (n == 0)
            {
                return 0f;
            }
            // Outside the keys the value always clamps to the first or last key, while Unity
            // follows preWrapMode and postWrapMode, which clamp this way by default.
            if (time <= m_Keys[0].time)
            {
                return m_Keys[0].value;
            }
            if (time >= m_Keys[n - 1].time)
            {
                return m_Keys[n - 1].value;
            }
            int i = 0;
            while (i < n - 2 && time >= m_Keys[i + 1].time)
            {
                i++;
            }
            Keyframe k0 = m_Keys[i];
            Keyframe k1 = m_Keys[i + 1];
            float dt = k1.time - k0.time;
            if (dt <= 0f)
            {
                return k1.value;
            }
            float t = (time - k0.time) / dt;
            float t2 = t * t;
            float t3 = t2 * t;
            float h00 = 2f * t3 - 3f * t2 + 1f;
            float h10 = t3 - 2f * t2 + t;
            float h01 = -2f * t3 + 3f * t2;
            float h11 = t3 - t2;
            // An infinite tangent is multiplied in like any other, giving an infinite or NaN
            // value, where Unity holds k0's value up to the next key.
            return h00 * k0.value + h10 * dt * k0.outTangent + h01 * k1.value + h11 * dt * k1.inTangent;
        }
    }
}
