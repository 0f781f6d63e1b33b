// Stand-in for the Pandora SDK's Lua binding: marks a class whose static GetBindList() returns the reg
// functions of one group of bindings; groups are bound in the order the attribute gives.
using System;

namespace com.tencent.pandora
{
    [AttributeUsage(AttributeTargets.Class)]
    public class LuaBinderAttribute : Attribute
    {
        public int order;

        public LuaBinderAttribute(int order)
        {
            this.order = order;
        }
    }
}
