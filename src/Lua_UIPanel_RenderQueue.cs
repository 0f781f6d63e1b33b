/*
 * Builds a Lua enum table named "UIPanel.RenderQueue" that maps Automatic, StartAt and Explicit to
 * 0, 1 and 2, then pops one Lua stack value.
 */
using System;

public class Lua_UIPanel_RenderQueue : com.tencent.pandora.LuaObject
{
	public Lua_UIPanel_RenderQueue()
	{
	}

	public static void reg(IntPtr l)
	{
		com.tencent.pandora.LuaObject.getEnumTable(l, "UIPanel.RenderQueue");
		com.tencent.pandora.LuaObject.addMember(l, 0, "Automatic");
		com.tencent.pandora.LuaObject.addMember(l, 1, "StartAt");
		com.tencent.pandora.LuaObject.addMember(l, 2, "Explicit");
		// Runs only after all three members are added, so the pop comes last.
		com.tencent.pandora.LuaDLL.pua_pop(l, 1);
	}
}
