// Stand-in for the Pandora SDK's Lua binding: LuaObject, the base of the generated Lua_* classes and the
// helpers they call to register a C# type with a Lua state and to move values across. The state is a real
// Lua 5.4 state from KeraLua behind the IntPtr. A registered type gets a table of methods and properties
// (looked up along its parent types) and a global class table under its full name; C# objects are pushed
// as userdata carrying an index into an object table here. Registered functions return a success flag
// first; the Lua side drops it, or raises the message that error() left when it is false.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using KeraLua;

namespace com.tencent.pandora
{
    public class LuaObject
    {
        private const string HelperKey = "pandora.binding";

        private const string HelperChunk = @"
local H = { types = {}, objects = setmetatable({}, { __mode = 'v' }) }
local types = H.types

local function check(ok, ...)
    if ok then
        return ...
    end
    error((...), 2)
end

local function wrap(f)
    return function(...)
        return check(f(...))
    end
end

local function find(t, kind, key)
    while t do
        local v = t[kind][key]
        if v ~= nil then
            return v
        end
        t = t.parent and types[t.parent]
    end
    return nil
end

function H.path(name)
    local t = _G
    for part in string.gmatch(name, '[^%.]+') do
        local n = rawget(t, part)
        if n == nil then
            n = {}
            rawset(t, part, n)
        end
        t = n
    end
    return t
end

function H.newtype(name)
    return { name = name, methods = {}, getters = {}, setters = {}, smethods = {}, sgetters = {}, ssetters = {} }
end

function H.method(t, name, f, instance)
    (instance and t.methods or t.smethods)[name] = wrap(f)
end

function H.property(t, name, get, set, instance)
    if get then
        (instance and t.getters or t.sgetters)[name] = wrap(get)
    end
    if set then
        (instance and t.setters or t.ssetters)[name] = wrap(set)
    end
end

function H.finish(t, parent, ctor)
    t.parent = parent
    types[t.name] = t
    t.meta = {
        __pandora = true,
        __name = t.name,
        __index = function(self, key)
            local m = find(t, 'methods', key)
            if m ~= nil then
                return m
            end
            local get = find(t, 'getters', key)
            if get ~= nil then
                return get(self)
            end
            return nil
        end,
        __newindex = function(self, key, value)
            local set = find(t, 'setters', key)
            if set == nil then
                error(string.format('%s has no settable member %s', t.name, tostring(key)), 2)
            end
            set(self, value)
        end,
        __tostring = H.tostr,
        __gc = H.gc,
    }
    local cm = {
        __index = function(c, key)
            local m = find(t, 'smethods', key)
            if m ~= nil then
                return m
            end
            local get = find(t, 'sgetters', key)
            if get ~= nil then
                return get()
            end
            return nil
        end,
        __newindex = function(c, key, value)
            local set = find(t, 'ssetters', key)
            if set ~= nil then
                set(value)
            else
                rawset(c, key, value)
            end
        end,
    }
    if ctor then
        local new = wrap(ctor)
        cm.__call = function(c, ...)
            return new(...)
        end
    end
    setmetatable(H.path(t.name), cm)
end

function H.metafor(...)
    for i = 1, select('#', ...) do
        local t = types[(select(i, ...))]
        if t then
            return t.meta
        end
    end
    if H.base == nil then
        H.base = { __pandora = true, __name = 'object', __tostring = H.tostr, __gc = H.gc }
    end
    return H.base
end

return H
";

        // Delegates handed to native code must live as long as the states that call them.
        private static readonly Dictionary<LuaCSFunction, LuaFunction> s_Functions = new Dictionary<LuaCSFunction, LuaFunction>();
        private static readonly LuaFunction s_ToString = ObjectToString;
        private static readonly LuaFunction s_Collect = CollectObject;

        // Objects handed to Lua, by the index their userdata carries; an object keeps its latest index.
        private static readonly Dictionary<int, object> s_Objects = new Dictionary<int, object>();
        private static readonly Dictionary<object, int> s_ObjectIndex = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);
        private static int s_NextIndex = 1;

        private static readonly Dictionary<Type, string[]> s_TypeNames = new Dictionary<Type, string[]>();

        public LuaObject()
        {
        }

        /// <summary>
        /// Opens the type table of a class; addMember calls fill it until createTypeMetatable closes it.
        /// </summary>
        public static void getTypeTable(IntPtr l, string t)
        {
            Lua lua = State(l);
            lua.PushString(t);
            CallHelper(lua, "newtype", 1, 1);
        }

        /// <summary>
        /// Leaves the global table of an enum (created under its dotted name) on the stack.
        /// </summary>
        public static void getEnumTable(IntPtr l, string t)
        {
            Lua lua = State(l);
            lua.PushString(t);
            CallHelper(lua, "path", 1, 1);
        }

        /// <summary>
        /// An instance method, under the name of the C# function.
        /// </summary>
        public static void addMember(IntPtr l, LuaCSFunction func)
        {
            Lua lua = State(l);
            lua.PushCopy(-1);
            lua.PushString(func.Method.Name);
            lua.PushCFunction(Keep(func));
            lua.PushBoolean(true);
            CallHelper(lua, "method", 4, 0);
        }

        /// <summary>
        /// A property: a getter and a setter, either of them null.
        /// </summary>
        public static void addMember(IntPtr l, string name, LuaCSFunction get, LuaCSFunction set, bool isInstance)
        {
            Lua lua = State(l);
            lua.PushCopy(-1);
            lua.PushString(name);
            PushFunction(lua, get);
            PushFunction(lua, set);
            lua.PushBoolean(isInstance);
            CallHelper(lua, "property", 5, 0);
        }

        /// <summary>
        /// An enum value in the table left by getEnumTable.
        /// </summary>
        public static void addMember(IntPtr l, int v, string name)
        {
            Lua lua = State(l);
            lua.PushInteger(v);
            lua.SetField(-2, name);
        }

        /// <summary>
        /// Closes the type table opened by getTypeTable (and pops it): instances get its members and those of
        /// the parent type, and the class table under the type's name gets the static ones and the constructor.
        /// </summary>
        public static void createTypeMetatable(IntPtr l, LuaCSFunction con, Type self, Type parent)
        {
            Lua lua = State(l);
            if (parent != null)
            {
                lua.PushString(TypeName(parent));
            }
            else
            {
                lua.PushNil();
            }
            PushFunction(lua, con);
            CallHelper(lua, "finish", 3, 0);
        }

        /// <summary>
        /// Registers a type by name with no members of its own, so that its objects reach Lua under that name.
        /// </summary>
        public static void regType(IntPtr l, string name, string parent)
        {
            Lua lua = State(l);
            getTypeTable(l, name);
            if (parent != null)
            {
                lua.PushString(parent);
            }
            else
            {
                lua.PushNil();
            }
            lua.PushNil();
            CallHelper(lua, "finish", 3, 0);
        }

        /// <summary>
        /// Registers an enum by name with the values its C# type has, where that type is loaded.
        /// </summary>
        public static void regEnum(IntPtr l, string name)
        {
            getEnumTable(l, name);
            Type type = FindType(name);
            if (type != null && type.IsEnum)
            {
                foreach (object value in Enum.GetValues(type))
                {
                    addMember(l, Convert.ToInt32(value, CultureInfo.InvariantCulture), Enum.GetName(type, value));
                }
            }
            LuaDLL.pua_pop(l, 1);
        }

        public static object checkSelf(IntPtr l)
        {
            Lua lua = State(l);
            object self = ToObject(lua, 1);
            if (self == null)
            {
                throw new Exception("expect an object as self, got " + lua.TypeName(lua.Type(1)));
            }
            return self;
        }

        public static bool checkType(IntPtr l, int p, out string v)
        {
            Lua lua = State(l);
            LuaType type = lua.Type(p);
            if (type == LuaType.Nil || type == LuaType.None)
            {
                v = null;
                return true;
            }
            if (type == LuaType.String)
            {
                v = lua.ToString(p, false);
                return true;
            }
            if (type == LuaType.Number)
            {
                v = lua.IsInteger(p) ? lua.ToInteger(p).ToString(CultureInfo.InvariantCulture) : lua.ToNumber(p).ToString(CultureInfo.InvariantCulture);
                return true;
            }
            throw new Exception(string.Format("expect string at argument {0}, got {1}", p, lua.TypeName(type)));
        }

        public static bool checkType(IntPtr l, int p, out int v)
        {
            Lua lua = State(l);
            if (lua.Type(p) == LuaType.Number)
            {
                v = lua.IsInteger(p) ? (int)lua.ToInteger(p) : (int)lua.ToNumber(p);
                return true;
            }
            throw new Exception(string.Format("expect number at argument {0}, got {1}", p, lua.TypeName(lua.Type(p))));
        }

        public static bool checkType<T>(IntPtr l, int p, out T v)
        {
            Lua lua = State(l);
            LuaType type = lua.Type(p);
            if (type == LuaType.Nil || type == LuaType.None)
            {
                v = default(T);
                return true;
            }
            object o = ToObject(lua, p);
            if (o is T)
            {
                v = (T)o;
                return true;
            }
            throw new Exception(string.Format("expect {0} at argument {1}, got {2}", typeof(T).Name, p, o != null ? o.GetType().Name : lua.TypeName(type)));
        }

        public static void pushValue(IntPtr l, bool v)
        {
            State(l).PushBoolean(v);
        }

        public static void pushValue(IntPtr l, int v)
        {
            State(l).PushInteger(v);
        }

        public static void pushValue(IntPtr l, string v)
        {
            Lua lua = State(l);
            if (v == null)
            {
                lua.PushNil();
            }
            else
            {
                lua.PushString(v);
            }
        }

        /// <summary>
        /// An engine object that has been destroyed reaches Lua as nil.
        /// </summary>
        public static void pushValue(IntPtr l, UnityEngine.Object o)
        {
            if (o == null)
            {
                State(l).PushNil();
                return;
            }
            PushObject(State(l), o);
        }

        public static void pushValue(IntPtr l, object o)
        {
            PushObject(State(l), o);
        }

        /// <summary>
        /// Leaves the failure flag and the message; the returned count makes them the results.
        /// </summary>
        public static int error(IntPtr l, Exception e)
        {
            Lua lua = State(l);
            lua.PushBoolean(false);
            lua.PushString(e.Message);
            return 2;
        }

        private static Lua State(IntPtr l)
        {
            Lua lua = Lua.FromIntPtr(l);
            lua.Encoding = Encoding.UTF8;
            return lua;
        }

        private static LuaFunction Keep(LuaCSFunction func)
        {
            LuaFunction native;
            if (!s_Functions.TryGetValue(func, out native))
            {
                native = new LuaFunction(func);
                s_Functions[func] = native;
            }
            return native;
        }

        private static void PushFunction(Lua lua, LuaCSFunction func)
        {
            if (func == null)
            {
                lua.PushNil();
            }
            else
            {
                lua.PushCFunction(Keep(func));
            }
        }

        /// <summary>
        /// Pushes the helper table of the state, loading it the first time.
        /// </summary>
        private static void PushHelper(Lua lua)
        {
            if (lua.GetField(LuaRegistry.Index, HelperKey) == LuaType.Table)
            {
                return;
            }
            lua.Pop(1);
            if (lua.LoadString(HelperChunk, "pandora_binding") != LuaStatus.OK || lua.PCall(0, 1, 0) != LuaStatus.OK)
            {
                string message = lua.ToString(-1, false);
                lua.Pop(1);
                throw new Exception("cannot load the Lua binding: " + message);
            }
            lua.PushCFunction(s_ToString);
            lua.SetField(-2, "tostr");
            lua.PushCFunction(s_Collect);
            lua.SetField(-2, "gc");
            lua.PushCopy(-1);
            lua.SetField((int)LuaRegistry.Index, HelperKey);
        }

        /// <summary>
        /// Calls a helper function with the nargs values on top of the stack as its arguments.
        /// </summary>
        private static void CallHelper(Lua lua, string name, int nargs, int nresults)
        {
            PushHelper(lua);
            lua.GetField(-1, name);
            lua.Remove(-2);
            lua.Insert(-(nargs + 1));
            if (lua.PCall(nargs, nresults, 0) != LuaStatus.OK)
            {
                string message = lua.ToString(-1, false);
                lua.Pop(1);
                throw new Exception(message);
            }
        }

        private static void PushObject(Lua lua, object o)
        {
            if (o == null)
            {
                lua.PushNil();
            }
            else if (o is string)
            {
                lua.PushString((string)o);
            }
            else if (o is bool)
            {
                lua.PushBoolean((bool)o);
            }
            else if (o is Enum || o is int || o is long || o is short || o is byte || o is sbyte || o is ushort || o is uint)
            {
                lua.PushInteger(Convert.ToInt64(o, CultureInfo.InvariantCulture));
            }
            else if (o is float || o is double || o is decimal || o is ulong)
            {
                lua.PushNumber(Convert.ToDouble(o, CultureInfo.InvariantCulture));
            }
            else if (o is LuaCSFunction)
            {
                lua.PushCFunction(Keep((LuaCSFunction)o));
            }
            else
            {
                PushUserData(lua, o);
            }
        }

        /// <summary>
        /// The same object gives the same userdata while Lua still holds it.
        /// </summary>
        private static void PushUserData(Lua lua, object o)
        {
            PushHelper(lua);
            lua.GetField(-1, "objects");
            lua.Remove(-2);
            int index;
            if (s_ObjectIndex.TryGetValue(o, out index))
            {
                if (lua.RawGetInteger(-1, index) == LuaType.UserData)
                {
                    lua.Remove(-2);
                    return;
                }
                lua.Pop(1);
            }
            index = s_NextIndex++;
            s_Objects[index] = o;
            s_ObjectIndex[o] = index;
            IntPtr block = lua.NewUserData(sizeof(int));
            Marshal.WriteInt32(block, index);
            string[] names = TypeNames(o.GetType());
            for (int i = 0; i < names.Length; i++)
            {
                lua.PushString(names[i]);
            }
            CallHelper(lua, "metafor", names.Length, 1);
            lua.SetMetaTable(-2);
            lua.PushCopy(-1);
            lua.RawSetInteger(-3, index);
            lua.Remove(-2);
        }

        private static object ToObject(Lua lua, int index)
        {
            index = lua.AbsIndex(index);
            if (lua.Type(index) != LuaType.UserData || !lua.GetMetaTable(index))
            {
                return null;
            }
            lua.GetField(-1, "__pandora");
            bool ours = lua.ToBoolean(-1);
            lua.Pop(2);
            if (!ours)
            {
                return null;
            }
            object o;
            s_Objects.TryGetValue(Marshal.ReadInt32(lua.ToUserData(index)), out o);
            return o;
        }

        private static int ObjectToString(IntPtr l)
        {
            try
            {
                Lua lua = State(l);
                object o = ToObject(lua, 1);
                lua.PushString(o != null ? o.ToString() : "null");
                return 1;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        private static int CollectObject(IntPtr l)
        {
            try
            {
                IntPtr block = Lua.FromIntPtr(l).ToUserData(1);
                if (block != IntPtr.Zero)
                {
                    int index = Marshal.ReadInt32(block);
                    object o;
                    if (s_Objects.TryGetValue(index, out o))
                    {
                        s_Objects.Remove(index);
                        int latest;
                        if (s_ObjectIndex.TryGetValue(o, out latest) && latest == index)
                        {
                            s_ObjectIndex.Remove(o);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return 0;
        }

        private static string TypeName(Type type)
        {
            return type.FullName.Replace('+', '.');
        }

        /// <summary>
        /// The names of a type and its bases, most derived first, under which a registration is looked for.
        /// </summary>
        private static string[] TypeNames(Type type)
        {
            string[] names;
            if (!s_TypeNames.TryGetValue(type, out names))
            {
                List<string> list = new List<string>();
                for (Type t = type; t != null; t = t.BaseType)
                {
                    if (t.FullName != null)
                    {
                        list.Add(TypeName(t));
                    }
                }
                names = list.ToArray();
                s_TypeNames[type] = names;
            }
            return names;
        }

        /// <summary>
        /// A loaded type by its dotted name; a nested type may stand after any of the dots.
        /// </summary>
        private static Type FindType(string name)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                string candidate = name;
                int dot = name.Length;
                while (true)
                {
                    Type type = assembly.GetType(candidate, false);
                    if (type != null)
                    {
                        return type;
                    }
                    if (dot <= 0)
                    {
                        break;
                    }
                    dot = candidate.LastIndexOf('.', dot - 1);
                    if (dot < 0)
                    {
                        break;
                    }
                    candidate = candidate.Substring(0, dot) + "+" + candidate.Substring(dot + 1);
                }
            }
            return null;
        }
    }
}
