// Stand-in for the NGUI EventDelegate: a callback list entry that is either a plain C# delegate or a
// method named on a MonoBehaviour (called through reflection with its Parameter values).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();

    /// <summary>
    /// One argument of a method named by string: a value, or else the object itself.
    /// </summary>
    public class Parameter
    {
        public UnityEngine.Object obj;

        private object m_Value;

        public object value
        {
            get { return m_Value != null ? m_Value : (object)obj; }
            set { m_Value = value; }
        }
    }

    public bool oneShot;

    private MonoBehaviour m_Target;
    private string m_MethodName;
    private Callback m_Callback;
    private MethodInfo m_Method;
    private Parameter[] m_Parameters;

    public EventDelegate()
    {
    }

    public EventDelegate(Callback call)
    {
        Set(call);
    }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        Set(target, methodName);
    }

    /// <summary>
    /// Arguments of a method named by string, one slot per method parameter.
    /// </summary>
    public Parameter[] parameters
    {
        get
        {
            if (m_Parameters == null)
            {
                FindMethod();
            }
            return m_Parameters;
        }
    }

    private bool isValid
    {
        get { return m_Callback != null || (m_Target != null && !string.IsNullOrEmpty(m_MethodName)); }
    }

    private void Set(Callback call)
    {
        m_Callback = call;
        m_Target = null;
        m_MethodName = null;
        m_Method = null;
        m_Parameters = new Parameter[0];
    }

    private void Set(MonoBehaviour target, string methodName)
    {
        m_Callback = null;
        m_Target = target;
        m_MethodName = methodName;
        m_Method = null;
        m_Parameters = null;
    }

    private void FindMethod()
    {
        m_Parameters = new Parameter[0];
        if (m_Target == null || string.IsNullOrEmpty(m_MethodName))
        {
            return;
        }
        for (Type type = m_Target.GetType(); type != null; type = type.BaseType)
        {
            m_Method = type.GetMethod(m_MethodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (m_Method != null)
            {
                break;
            }
        }
        if (m_Method == null)
        {
            Debug.LogError("Could not find method '" + m_MethodName + "' on " + m_Target.GetType());
            return;
        }
        ParameterInfo[] infos = m_Method.GetParameters();
        m_Parameters = new Parameter[infos.Length];
        for (int i = 0; i < infos.Length; i++)
        {
            m_Parameters[i] = new Parameter();
        }
    }

    /// <summary>
    /// This instance Execute is private in this stub, so code outside the class can run an entry
    /// only through the static list Execute; NGUI's own EventDelegate.Execute is public.
    /// </summary>
    private bool Execute()
    {
        if (m_Callback != null)
        {
            m_Callback();
            return true;
        }
        if (m_Target == null)
        {
            return false;
        }
        if (m_Parameters == null || (m_Method == null && !string.IsNullOrEmpty(m_MethodName)))
        {
            Parameter[] kept = m_Parameters;
            FindMethod();
            if (kept != null && kept.Length == m_Parameters.Length)
            {
                m_Parameters = kept;
            }
        }
        if (m_Method == null)
        {
            return false;
        }
        object[] args = new object[m_Parameters.Length];
        for (int i = 0; i < args.Length; i++)
        {
            args[i] = m_Parameters[i] != null ? m_Parameters[i].value : null;
        }
        m_Method.Invoke(m_Target, args);
        return true;
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return !isValid;
        }
        if (obj is Callback)
        {
            Callback callback = (Callback)obj;
            if (callback.Equals(m_Callback))
            {
                return true;
            }
            return m_Target != null && callback.Target == (object)m_Target && callback.Method.Name == m_MethodName;
        }
        EventDelegate del = obj as EventDelegate;
        if (del != null)
        {
            if (m_Callback != null)
            {
                return m_Callback.Equals(del.m_Callback);
            }
            return del.m_Callback == null && (object)m_Target == (object)del.m_Target && m_MethodName == del.m_MethodName;
        }
        return false;
    }

    public override int GetHashCode()
    {
        return m_Callback != null ? m_Callback.GetHashCode() : (m_MethodName != null ? m_MethodName.GetHashCode() : 0);
    }

    /// <summary>
    /// Runs every valid entry; one-shot entries are removed once they have run.
    /// </summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
        {
            return;
        }
        for (int i = 0; i < list.Count; )
        {
            EventDelegate del = list[i];
            // A null entry is removed from the list here, whereas NGUI's list Execute leaves a
            // null entry in place and steps past it.
            if (del == null)
            {
                list.RemoveAt(i);
                continue;
            }
            del.Execute();
            if (i >= list.Count)
            {
                break;
            }
            if (list[i] != del)
            {
                continue;
            }
            if (del.oneShot)
            {
                list.RemoveAt(i);
                continue;
            }
            i++;
        }
    }

    public static EventDelegate Set(List<EventDelegate> list, Callback callback)
    {
        if (list == null)
        {
            return null;
        }
        EventDelegate del = new EventDelegate(callback);
        list.Clear();
        list.Add(del);
        return del;
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        return Add(list, callback, false);
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        if (list == null)
        {
            return null;
        }
        for (int i = 0; i < list.Count; i++)
        {
            EventDelegate existing = list[i];
            if (existing != null && existing.Equals(callback))
            {
                return existing;
            }
        }
        EventDelegate del = new EventDelegate(callback);
        del.oneShot = oneShot;
        list.Add(del);
        return del;
    }

    public static void Add(List<EventDelegate> list, EventDelegate ev)
    {
        Add(list, ev, ev != null && ev.oneShot);
    }

    public static void Add(List<EventDelegate> list, EventDelegate ev, bool oneShot)
    {
        if (list == null || ev == null)
        {
            return;
        }
        for (int i = 0; i < list.Count; i++)
        {
            EventDelegate existing = list[i];
            if (existing != null && existing.Equals(ev))
            {
                return;
            }
        }
        // This stub stores the given instance itself and overwrites its oneShot flag, so the
        // caller's object and the list entry are one and the same; NGUI instead adds a new
        // EventDelegate copied from it and leaves the argument unchanged.
        ev.oneShot = oneShot;
        list.Add(ev);
    }

    public static bool Remove(List<EventDelegate> list, Callback callback)
    {
        if (list == null)
        {
            return false;
        }
        for (int i = 0; i < list.Count; i++)
        {
            EventDelegate del = list[i];
            if (del != null && del.Equals(callback))
            {
                list.RemoveAt(i);
                return true;
            }
        }
        return false;
    }

    public static bool Remove(List<EventDelegate> list, EventDelegate ev)
    {
        if (list == null)
        {
            return false;
        }
        for (int i = 0; i < list.Count; i++)
        {
            EventDelegate del = list[i];
            if (del != null && del.Equals(ev))
            {
                list.RemoveAt(i);
                return true;
            }
        }
        return false;
    }
}
