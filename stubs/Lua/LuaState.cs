// Stand-in for the Pandora SDK's Lua binding: the Lua state its panels' scripts run in, a KeraLua Lua 5.4
// state with the standard libraries. Made, it registers every binding list (a class marked [LuaBinder]
// whose static GetBindList() gives reg functions) in the order the attribute gives. Chunks run with
// doString; a global is set by name.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using KeraLua;

namespace com.tencent.pandora
{
    public class LuaState : IDisposable
    {
        private readonly Lua m_Lua;

        public LuaState()
        {
            m_Lua = new Lua();
            m_Lua.Encoding = Encoding.UTF8;
            SortedList<int, Type> binders = new SortedList<int, Type>();
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types;
                }
                foreach (Type type in types)
                {
                    LuaBinderAttribute binder = type != null ? type.GetCustomAttribute<LuaBinderAttribute>() : null;
                    if (binder != null)
                    {
                        binders.Add(binder.order, type);
                    }
                }
            }
            foreach (Type type in binders.Values)
            {
                Action<IntPtr>[] list = (Action<IntPtr>[])type.GetMethod("GetBindList").Invoke(null, null);
                for (int i = 0; i < list.Length; i++)
                {
                    list[i](L);
                }
            }
        }

        public IntPtr L
        {
            get { return m_Lua.Handle; }
        }

        public object this[string name]
        {
            set
            {
                LuaObject.pushValue(L, value);
                m_Lua.SetGlobal(name);
            }
        }

        /// <summary>
        /// Runs a chunk; a chunk that does not load or run raises its message.
        /// </summary>
        public void doString(string chunk)
        {
            if (m_Lua.LoadString(chunk) != LuaStatus.OK || m_Lua.PCall(0, 0, 0) != LuaStatus.OK)
            {
                string message = m_Lua.ToString(-1, false);
                m_Lua.Pop(1);
                throw new Exception(message);
            }
        }

        public void Dispose()
        {
            m_Lua.Dispose();
        }
    }
}
