// Stand-in for the Pandora SDK's Lua binding: the signature of a C# function that Lua calls. It receives the
// lua_State pointer and returns how many values it left on the stack (the first one is the success flag).
using System;

namespace com.tencent.pandora
{
    public delegate int LuaCSFunction(IntPtr l);
}
