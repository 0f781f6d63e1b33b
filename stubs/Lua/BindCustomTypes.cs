// Stand-in for the Pandora SDK's Lua binding: the reg functions that BindCustom lists for the UI kit's
// types whose nested enums it binds (UIGrid, UIPanel). Each registers its type under its name with the
// member that panel scripts set here, an enum field passed as its number.
using System;
using com.tencent.pandora;

public class Lua_UIGrid : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.getTypeTable(l, "UIGrid");
        LuaObject.addMember(l, "arrangement", get_arrangement, set_arrangement, true);
        LuaObject.createTypeMetatable(l, null, typeof(UIGrid), typeof(UnityEngine.MonoBehaviour));
    }

    public static int get_arrangement(IntPtr l)
    {
        try
        {
            UIGrid self = (UIGrid)LuaObject.checkSelf(l);
            LuaObject.pushValue(l, true);
            LuaObject.pushValue(l, (int)self.arrangement);
            return 2;
        }
        catch (Exception e)
        {
            return LuaObject.error(l, e);
        }
    }

    public static int set_arrangement(IntPtr l)
    {
        try
        {
            UIGrid self = (UIGrid)LuaObject.checkSelf(l);
            int v;
            LuaObject.checkType(l, 2, out v);
            self.arrangement = (UIGrid.Arrangement)v;
            LuaObject.pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return LuaObject.error(l, e);
        }
    }
}

public class Lua_UIPanel : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.getTypeTable(l, "UIPanel");
        LuaObject.addMember(l, "renderQueue", get_renderQueue, set_renderQueue, true);
        LuaObject.createTypeMetatable(l, null, typeof(UIPanel), typeof(UnityEngine.MonoBehaviour));
    }

    public static int get_renderQueue(IntPtr l)
    {
        try
        {
            UIPanel self = (UIPanel)LuaObject.checkSelf(l);
            LuaObject.pushValue(l, true);
            LuaObject.pushValue(l, (int)self.renderQueue);
            return 2;
        }
        catch (Exception e)
        {
            return LuaObject.error(l, e);
        }
    }

    public static int set_renderQueue(IntPtr l)
    {
        try
        {
            UIPanel self = (UIPanel)LuaObject.checkSelf(l);
            int v;
            LuaObject.checkType(l, 2, out v);
            self.renderQueue = (UIPanel.RenderQueue)v;
            LuaObject.pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return LuaObject.error(l, e);
        }
    }
}
