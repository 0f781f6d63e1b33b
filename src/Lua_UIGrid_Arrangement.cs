/*
 * Publishes UIGrid.Arrangement names to a Lua state, giving Horizontal, Vertical and CellSnap the
 * values 0, 1 and 2.
 */
using UnityEngine;

public class Lua_UIGrid_Arrangement : com.tencent.pandora.LuaObject
{
	public static void reg(System.IntPtr l)
	{
		com.tencent.pandora.LuaObject.getEnumTable(l, "UIGrid.Arrangement");
		com.tencent.pandora.LuaObject.addMember(l, 0, "Horizontal");
		com.tencent.pandora.LuaObject.addMember(l, 1, "Vertical");
		com.tencent.pandora.LuaObject.addMember(l, 2, "CellSnap");
		// Pops one value from the stack once all three members are added.
		com.tencent.pandora.LuaDLL.pua_pop(l, 1);
	}
}
