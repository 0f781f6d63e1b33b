using System;

namespace com.tencent.pandora
{
	/// <summary>
	/// The UI kit's and the Pandora SDK's own types. Their parent types (MonoBehaviour) are
	/// listed under LuaBinder(0); each nested enum follows its outer type.
	/// </summary>
	[LuaBinder(2)]
	public class BindCustom
	{
		public static Action<IntPtr>[] GetBindList()
		{
			Action<IntPtr>[] list = {
			    Lua_UIGrid.reg,
			    Lua_UIGrid_Arrangement.reg,
			    Lua_UIGrid_Sorting.reg,
			    Lua_UIPanel.reg,
			    Lua_UIPanel_RenderQueue.reg,
			    Lua_com_tencent_pandora_UIIconTemplatePartner.reg,
			    Lua_com_tencent_pandora_UIIconTexturePartner.reg,
			};
			return list;
		}
	}
}
