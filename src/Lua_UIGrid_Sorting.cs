/*
 * Fills the Lua table for UIGrid.Sorting with the names None, Alphabetic, Horizontal, Vertical and
 * Custom, valued 0 through 4.
 */
using UnityEngine;

public class Lua_UIGrid_Sorting : com.tencent.pandora.LuaObject
{
	public static void reg(System.IntPtr l)
	{
		com.tencent.pandora.LuaObject.getEnumTable(l, "UIGrid.Sorting");
		com.tencent.pandora.LuaObject.addMember(l, 0, "None");
		com.tencent.pandora.LuaObject.addMember(l, 1, "Alphabetic");
		com.tencent.pandora.LuaObject.addMember(l, 2, "Horizontal");
		com.tencent.pandora.LuaObject.addMember(l, 3, "Vertical");
		com.tencent.pandora.LuaObject.addMember(l, 4, "Custom");
		// Pops one value from the stack once all five members are added.
		com.tencent.pandora.LuaDLL.pua_pop(l, 1);
	}
}
