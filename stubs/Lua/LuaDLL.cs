// Stand-in for the Pandora SDK's Lua binding: the native Lua entry points, under the SDK's "pua_" names,
// handed on to KeraLua's Lua 5.4 state behind the pointer.
using System;
using KeraLua;

namespace com.tencent.pandora
{
    public class LuaDLL
    {
        public static void pua_pop(IntPtr l, int n)
        {
            Lua.FromIntPtr(l).Pop(n);
        }
    }
}
