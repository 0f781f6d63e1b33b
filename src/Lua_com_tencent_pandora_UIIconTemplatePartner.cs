/*
 * Makes the UIIconTemplatePartner component usable from Lua scripts. reg fills the type's Lua
 * table with two callable methods and three read/write properties, then creates its metatable with
 * MonoBehaviour given as the parent type. Every callback follows one stack protocol: the component
 * comes from slot 1 and arguments from slot 2 onward. The callback then calls or assigns the C#
 * member and pushes true first as a success flag, ahead of any value. Exceptions thrown anywhere
 * in a callback are passed to LuaObject.error instead of escaping the callback.
 */
using UnityEngine;
using com.tencent.pandora;

	public class Lua_com_tencent_pandora_UIIconTemplatePartner : LuaObject {
	    public static void reg(System.IntPtr l )
	    {
	        LuaObject.getTypeTable( l, "com.tencent.pandora.UIIconTemplatePartner" );
	        LuaObject.addMember( l, new LuaCSFunction( GenerateIconTemplate ) );
	        LuaObject.addMember( l, new LuaCSFunction( ClearIconTemplate ) );
	        // Each property pairs a getter and a setter callback under the name Lua code uses, so
	        // both reading and assigning goodStr from a script route through this class.
	        LuaObject.addMember( l, "goodStr", new LuaCSFunction( get_goodStr ), new LuaCSFunction( set_goodStr ), true );
	        LuaObject.addMember( l, "isNeed", new LuaCSFunction( get_isNeed ), new LuaCSFunction( set_isNeed ), true );
	        LuaObject.addMember( l, "templateGameObject", new LuaCSFunction( get_templateGameObject ), new LuaCSFunction( set_templateGameObject ), true );
	        LuaObject.createTypeMetatable( l, null, typeof( com.tencent.pandora.UIIconTemplatePartner ), typeof( UnityEngine.MonoBehaviour) );
	    }
	
	    /// <summary>
	    /// The attribute lets the static method be handed to the Lua runtime as a native
	    /// LuaCSFunction, which ahead-of-time compiled platforms need for callbacks from unmanaged
	    /// code.
	    /// </summary>
	    [MonoPInvokeCallbackAttribute( typeof( LuaCSFunction) )]				
	    public static int GenerateIconTemplate( System.IntPtr l )
	    {
	        int result;
	        try
	        {
	
	            // The cast fails if slot 1 holds an object of another type, and that exception is
	            // reported through the catch below like any argument error.
	            com.tencent.pandora.UIIconTemplatePartner self = (com.tencent.pandora.UIIconTemplatePartner)LuaObject.checkSelf( l );
	            string arg0;
	            LuaObject.checkType( l, 2, out arg0 );
	            int arg1;
	            // Slot 3 is read as an int; if checkType throws on a wrong argument,
	            // GenerateIconTemplate is never reached and the component is left untouched.
	            LuaObject.checkType( l, 3, out arg1 );
	            self.GenerateIconTemplate( arg0,arg1 );
	            // Only true goes back to Lua, so the script gets a single return value and nothing
	            // else about the call's outcome.
	            LuaObject.pushValue( l, true );
				return 1;
	        }
	        catch (System.Exception e)
	        {
	            // The count that LuaObject.error returns becomes this callback's return value, so
	            // the exception does not propagate out of the callback.
	            result = LuaObject.error( l, e );
	        }
	        return result;
	    }
	
	
	    [MonoPInvokeCallbackAttribute( typeof( LuaCSFunction) )]				
	    public static int ClearIconTemplate( System.IntPtr l )
	    {
	        int result;
	        try
	        {
	
	            com.tencent.pandora.UIIconTemplatePartner self = (com.tencent.pandora.UIIconTemplatePartner)LuaObject.checkSelf( l );
	            self.ClearIconTemplate( );
	            LuaObject.pushValue( l, true );
				return 1;
	        }
	        catch (System.Exception e)
	        {
	            result = LuaObject.error( l, e );
	        }
	        return result;
	    }
	
	    [MonoPInvokeCallbackAttribute( typeof( LuaCSFunction) )]				
	    public static int get_goodStr( System.IntPtr l )
	    {
	        int result;
	        try
	        {
	            com.tencent.pandora.UIIconTemplatePartner self = (com.tencent.pandora.UIIconTemplatePartner)LuaObject.checkSelf( l );
                // Getters push the flag and then the field and return 2, so Lua receives true as
                // the first result and the current goodStr as the second.
                LuaObject.pushValue( l, true );
                LuaObject.pushValue( l, self.goodStr );
				return 2;
	        }
	        catch (System.Exception e)
	        {
	            result = LuaObject.error( l, e );
	        }
	        return result;
	    }
	
	    [MonoPInvokeCallbackAttribute( typeof( LuaCSFunction) )]				
	    public static int set_goodStr( System.IntPtr l )
	    {
	        int result;
	        try
	        {
	            com.tencent.pandora.UIIconTemplatePartner self = (com.tencent.pandora.UIIconTemplatePartner)LuaObject.checkSelf( l );
            	string v;            	
            	LuaObject.checkType( l, 2, out v); 
                self.goodStr=v;                
				LuaObject.pushValue( l, true );
				return 1;
	        }
	        catch (System.Exception e)
	        {
	            result = LuaObject.error( l, e );
	        }
	        return result;
	    }
	    [MonoPInvokeCallbackAttribute( typeof( LuaCSFunction) )]				
	    public static int get_isNeed( System.IntPtr l )
	    {
	        int result;
	        try
	        {
	            com.tencent.pandora.UIIconTemplatePartner self = (com.tencent.pandora.UIIconTemplatePartner)LuaObject.checkSelf( l );
                LuaObject.pushValue( l, true );
                LuaObject.pushValue( l, self.isNeed );
				return 2;
	        }
	        catch (System.Exception e)
	        {
	            result = LuaObject.error( l, e );
	        }
	        return result;
	    }
	
	    [MonoPInvokeCallbackAttribute( typeof( LuaCSFunction) )]				
	    public static int set_isNeed( System.IntPtr l )
	    {
	        int result;
	        try
	        {
	            com.tencent.pandora.UIIconTemplatePartner self = (com.tencent.pandora.UIIconTemplatePartner)LuaObject.checkSelf( l );
            	int v;            	
            	// isNeed is read and stored as an int, so the value coming from Lua is taken as a
            	// number rather than a boolean.
            	LuaObject.checkType( l, 2, out v); 
                self.isNeed=v;                
				LuaObject.pushValue( l, true );
				return 1;
	        }
	        catch (System.Exception e)
	        {
	            result = LuaObject.error( l, e );
	        }
	        return result;
	    }
	    [MonoPInvokeCallbackAttribute( typeof( LuaCSFunction) )]				
	    public static int get_templateGameObject( System.IntPtr l )
	    {
	        int result;
	        try
	        {
	            com.tencent.pandora.UIIconTemplatePartner self = (com.tencent.pandora.UIIconTemplatePartner)LuaObject.checkSelf( l );
                LuaObject.pushValue( l, true );
                LuaObject.pushValue( l, self.templateGameObject );
				return 2;
	        }
	        catch (System.Exception e)
	        {
	            result = LuaObject.error( l, e );
	        }
	        return result;
	    }
	
	    [MonoPInvokeCallbackAttribute( typeof( LuaCSFunction) )]				
	    public static int set_templateGameObject( System.IntPtr l )
	    {
	        int result;
	        try
	        {
	            com.tencent.pandora.UIIconTemplatePartner self = (com.tencent.pandora.UIIconTemplatePartner)LuaObject.checkSelf( l );
            	UnityEngine.GameObject v;            	
            	// The generic overload reads slot 2 as a GameObject, which is assigned directly to
            	// templateGameObject; the setter returns only true, not the stored object.
            	LuaObject.checkType<UnityEngine.GameObject>( l, 2, out v); 
                self.templateGameObject=v;                
				LuaObject.pushValue( l, true );
				return 1;
	        }
	        catch (System.Exception e)
	        {
	            result = LuaObject.error( l, e );
	        }
	        return result;
	    }
	}
