// Stand-in for the Pandora SDK's Lua binding: the reg functions that BindUnity/BindUnityUI list for the
// engine's own types. Each registers its type under its full name (with its parent type) and no members,
// so objects of these types reach Lua under their own name; an enum gets the values its C# type has where
// that type is loaded. No Lua script here calls members of these types.
using System;
using com.tencent.pandora;

public class Lua_UnityEngine_Object : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regType(l, "UnityEngine.Object", null);
    }
}

public class Lua_UnityEngine_AssetBundle : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regType(l, "UnityEngine.AssetBundle", "UnityEngine.Object");
    }
}

public class Lua_UnityEngine_SystemInfo : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regType(l, "UnityEngine.SystemInfo", null);
    }
}

public class Lua_UnityEngine_Vector2 : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regType(l, "UnityEngine.Vector2", null);
    }
}

public class Lua_UnityEngine_Vector3 : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regType(l, "UnityEngine.Vector3", null);
    }
}

public class Lua_UnityEngine_Vector4 : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regType(l, "UnityEngine.Vector4", null);
    }
}

public class Lua_UnityEngine_Component : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regType(l, "UnityEngine.Component", "UnityEngine.Object");
    }
}

public class Lua_UnityEngine_Transform : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regType(l, "UnityEngine.Transform", "UnityEngine.Component");
    }
}

public class Lua_UnityEngine_RectTransform : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regType(l, "UnityEngine.RectTransform", "UnityEngine.Transform");
    }
}

public class Lua_UnityEngine_RectTransform_Axis : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regEnum(l, "UnityEngine.RectTransform.Axis");
    }
}

public class Lua_UnityEngine_RectTransform_Edge : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regEnum(l, "UnityEngine.RectTransform.Edge");
    }
}

public class Lua_UnityEngine_Resources : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regType(l, "UnityEngine.Resources", null);
    }
}

public class Lua_UnityEngine_Sprite : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regType(l, "UnityEngine.Sprite", "UnityEngine.Object");
    }
}

public class Lua_UnityEngine_Application : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regType(l, "UnityEngine.Application", null);
    }
}

public class Lua_UnityEngine_Behaviour : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regType(l, "UnityEngine.Behaviour", "UnityEngine.Component");
    }
}

public class Lua_UnityEngine_MonoBehaviour : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regType(l, "UnityEngine.MonoBehaviour", "UnityEngine.Behaviour");
    }
}

public class Lua_UnityEngine_GameObject : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regType(l, "UnityEngine.GameObject", "UnityEngine.Object");
    }
}

public class Lua_UnityEngine_Canvas : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regType(l, "UnityEngine.Canvas", "UnityEngine.Behaviour");
    }
}

public class Lua_UnityEngine_CanvasGroup : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regType(l, "UnityEngine.CanvasGroup", "UnityEngine.Behaviour");
    }
}

public class Lua_UnityEngine_Event : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regType(l, "UnityEngine.Event", null);
    }
}

public class Lua_UnityEngine_Color : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regType(l, "UnityEngine.Color", null);
    }
}

public class Lua_UnityEngine_Events_UnityEventBase : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regType(l, "UnityEngine.Events.UnityEventBase", null);
    }
}

public class Lua_UnityEngine_Events_UnityEvent : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regType(l, "UnityEngine.Events.UnityEvent", "UnityEngine.Events.UnityEventBase");
    }
}

public class Lua_UnityEngine_EventSystems_UIBehaviour : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regType(l, "UnityEngine.EventSystems.UIBehaviour", "UnityEngine.MonoBehaviour");
    }
}

public class Lua_UnityEngine_UI_Selectable : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regType(l, "UnityEngine.UI.Selectable", "UnityEngine.EventSystems.UIBehaviour");
    }
}

public class Lua_UnityEngine_UI_Button : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regType(l, "UnityEngine.UI.Button", "UnityEngine.UI.Selectable");
    }
}

public class Lua_UnityEngine_UI_Button_ButtonClickedEvent : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regType(l, "UnityEngine.UI.Button.ButtonClickedEvent", "UnityEngine.Events.UnityEvent");
    }
}

public class Lua_UnityEngine_UI_Graphic : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regType(l, "UnityEngine.UI.Graphic", "UnityEngine.EventSystems.UIBehaviour");
    }
}

public class Lua_UnityEngine_UI_MaskableGraphic : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regType(l, "UnityEngine.UI.MaskableGraphic", "UnityEngine.UI.Graphic");
    }
}

public class Lua_UnityEngine_UI_Image : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regType(l, "UnityEngine.UI.Image", "UnityEngine.UI.MaskableGraphic");
    }
}

public class Lua_UnityEngine_UI_Image_FillMethod : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regEnum(l, "UnityEngine.UI.Image.FillMethod");
    }
}

public class Lua_UnityEngine_UI_Image_Type : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regEnum(l, "UnityEngine.UI.Image.Type");
    }
}

public class Lua_UnityEngine_UI_InputField : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regType(l, "UnityEngine.UI.InputField", "UnityEngine.UI.Selectable");
    }
}

public class Lua_UnityEngine_UI_InputField_OnChangeEvent : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regType(l, "UnityEngine.UI.InputField.OnChangeEvent", "UnityEngine.Events.UnityEventBase");
    }
}

public class Lua_UnityEngine_UI_InputField_SubmitEvent : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regType(l, "UnityEngine.UI.InputField.SubmitEvent", "UnityEngine.Events.UnityEventBase");
    }
}

public class Lua_UnityEngine_UI_InputField_LineType : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regEnum(l, "UnityEngine.UI.InputField.LineType");
    }
}

public class Lua_UnityEngine_UI_InputField_CharacterValidation : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regEnum(l, "UnityEngine.UI.InputField.CharacterValidation");
    }
}

public class Lua_UnityEngine_UI_InputField_InputType : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regEnum(l, "UnityEngine.UI.InputField.InputType");
    }
}

public class Lua_UnityEngine_UI_InputField_ContentType : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regEnum(l, "UnityEngine.UI.InputField.ContentType");
    }
}

public class Lua_UnityEngine_UI_Mask : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regType(l, "UnityEngine.UI.Mask", "UnityEngine.EventSystems.UIBehaviour");
    }
}

public class Lua_UnityEngine_UI_MaskableGraphic_CullStateChangedEvent : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regType(l, "UnityEngine.UI.MaskableGraphic.CullStateChangedEvent", "UnityEngine.Events.UnityEventBase");
    }
}

public class Lua_UnityEngine_UI_RawImage : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regType(l, "UnityEngine.UI.RawImage", "UnityEngine.UI.MaskableGraphic");
    }
}

public class Lua_UnityEngine_UI_Scrollbar : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regType(l, "UnityEngine.UI.Scrollbar", "UnityEngine.UI.Selectable");
    }
}

public class Lua_UnityEngine_UI_Scrollbar_ScrollEvent : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regType(l, "UnityEngine.UI.Scrollbar.ScrollEvent", "UnityEngine.Events.UnityEventBase");
    }
}

public class Lua_UnityEngine_UI_Scrollbar_Direction : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regEnum(l, "UnityEngine.UI.Scrollbar.Direction");
    }
}

public class Lua_UnityEngine_UI_ScrollRect : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regType(l, "UnityEngine.UI.ScrollRect", "UnityEngine.EventSystems.UIBehaviour");
    }
}

public class Lua_UnityEngine_UI_ScrollRect_ScrollRectEvent : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regType(l, "UnityEngine.UI.ScrollRect.ScrollRectEvent", "UnityEngine.Events.UnityEventBase");
    }
}

public class Lua_UnityEngine_UI_ScrollRect_ScrollbarVisibility : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regEnum(l, "UnityEngine.UI.ScrollRect.ScrollbarVisibility");
    }
}

public class Lua_UnityEngine_UI_ScrollRect_MovementType : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regEnum(l, "UnityEngine.UI.ScrollRect.MovementType");
    }
}

public class Lua_UnityEngine_UI_Selectable_Transition : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regEnum(l, "UnityEngine.UI.Selectable.Transition");
    }
}

public class Lua_UnityEngine_UI_Slider : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regType(l, "UnityEngine.UI.Slider", "UnityEngine.UI.Selectable");
    }
}

public class Lua_UnityEngine_UI_Slider_SliderEvent : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regType(l, "UnityEngine.UI.Slider.SliderEvent", "UnityEngine.Events.UnityEventBase");
    }
}

public class Lua_UnityEngine_UI_Slider_Direction : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regEnum(l, "UnityEngine.UI.Slider.Direction");
    }
}

public class Lua_UnityEngine_UI_Text : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regType(l, "UnityEngine.UI.Text", "UnityEngine.UI.MaskableGraphic");
    }
}

public class Lua_UnityEngine_UI_Toggle : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regType(l, "UnityEngine.UI.Toggle", "UnityEngine.UI.Selectable");
    }
}

public class Lua_UnityEngine_UI_Toggle_ToggleEvent : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regType(l, "UnityEngine.UI.Toggle.ToggleEvent", "UnityEngine.Events.UnityEventBase");
    }
}

public class Lua_UnityEngine_UI_Toggle_ToggleTransition : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regEnum(l, "UnityEngine.UI.Toggle.ToggleTransition");
    }
}

public class Lua_UnityEngine_UI_ToggleGroup : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regType(l, "UnityEngine.UI.ToggleGroup", "UnityEngine.EventSystems.UIBehaviour");
    }
}

public class Lua_UnityEngine_UI_LayoutGroup : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regType(l, "UnityEngine.UI.LayoutGroup", "UnityEngine.EventSystems.UIBehaviour");
    }
}

public class Lua_UnityEngine_UI_GridLayoutGroup : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regType(l, "UnityEngine.UI.GridLayoutGroup", "UnityEngine.UI.LayoutGroup");
    }
}

public class Lua_UnityEngine_UI_GridLayoutGroup_Constraint : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regEnum(l, "UnityEngine.UI.GridLayoutGroup.Constraint");
    }
}

public class Lua_UnityEngine_UI_GridLayoutGroup_Axis : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regEnum(l, "UnityEngine.UI.GridLayoutGroup.Axis");
    }
}

public class Lua_UnityEngine_UI_GridLayoutGroup_Corner : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regEnum(l, "UnityEngine.UI.GridLayoutGroup.Corner");
    }
}

public class Lua_UnityEngine_UI_HorizontalOrVerticalLayoutGroup : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regType(l, "UnityEngine.UI.HorizontalOrVerticalLayoutGroup", "UnityEngine.UI.LayoutGroup");
    }
}

public class Lua_UnityEngine_UI_HorizontalLayoutGroup : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regType(l, "UnityEngine.UI.HorizontalLayoutGroup", "UnityEngine.UI.HorizontalOrVerticalLayoutGroup");
    }
}

public class Lua_UnityEngine_UI_LayoutRebuilder : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regType(l, "UnityEngine.UI.LayoutRebuilder", null);
    }
}

public class Lua_UnityEngine_UI_LayoutUtility : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regType(l, "UnityEngine.UI.LayoutUtility", null);
    }
}

public class Lua_UnityEngine_UI_VerticalLayoutGroup : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regType(l, "UnityEngine.UI.VerticalLayoutGroup", "UnityEngine.UI.HorizontalOrVerticalLayoutGroup");
    }
}

public class Lua_UnityEngine_UI_BaseMeshEffect : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regType(l, "UnityEngine.UI.BaseMeshEffect", "UnityEngine.EventSystems.UIBehaviour");
    }
}

public class Lua_UnityEngine_UI_Shadow : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regType(l, "UnityEngine.UI.Shadow", "UnityEngine.UI.BaseMeshEffect");
    }
}

public class Lua_UnityEngine_UI_Outline : LuaObject
{
    public static void reg(IntPtr l)
    {
        LuaObject.regType(l, "UnityEngine.UI.Outline", "UnityEngine.UI.Shadow");
    }
}
