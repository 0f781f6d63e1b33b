/*
 * Makes the UIIconTexturePartner component usable from Lua scripts. reg registers one method,
 * ApplyTexture, and two string properties, texturePath and defaultTexturePath, then builds the
 * metatable with MonoBehaviour as the parent type. Each callback takes the component from stack
 * slot 1 and its arguments from slot 2 onward. It pushes true first as a success flag and turns
 * any exception into a Lua error through LuaObject.error.
 */
using UnityEngine;
using System;
using com.tencent.pandora;

public class Lua_com_tencent_pandora_UIIconTexturePartner : LuaObject {
    public static void reg(System.IntPtr l )
    {
        LuaObject.getTypeTable( l, "com.tencent.pandora.UIIconTexturePartner" );
        LuaObject.addMember( l, new LuaCSFunction(ApplyTexture) );
        LuaObject.addMember( l, "texturePath", new LuaCSFunction(get_texturePath), new LuaCSFunction(set_texturePath), true );
        LuaObject.addMember( l, "defaultTexturePath", new LuaCSFunction(get_defaultTexturePath), new LuaCSFunction(set_defaultTexturePath), true );
        // Members must be added before this call, since only what was registered into the type
        // table above is available to scripts through the metatable.
        LuaObject.createTypeMetatable( l, null, typeof( com.tencent.pandora.UIIconTexturePartner ), typeof( UnityEngine.MonoBehaviour) );
    }

    [MonoPInvokeCallbackAttribute( typeof( LuaCSFunction) )]				
    public static int ApplyTexture( System.IntPtr l )
    {
        int result;
        try
        {

            com.tencent.pandora.UIIconTexturePartner self = (com.tencent.pandora.UIIconTexturePartner)LuaObject.checkSelf( l );
            string arg0;
            // The two strings are taken positionally from slots 2 and 3, so swapping them in the
            // Lua call swaps the two arguments ApplyTexture receives.
            LuaObject.checkType( l, 2, out arg0 );
            string arg1;
            LuaObject.checkType( l, 3, out arg1 );
            self.ApplyTexture( arg0,arg1 );
            LuaObject.pushValue( l, true );
			return 1;
        }
        catch (System.Exception e)
        {
            // Exceptions from the cast, from argument reading or from ApplyTexture itself all end
            // here, and the value LuaObject.error returns is what Lua gets as the result count.
            result = LuaObject.error( l, e );
        }
        return result;
    }

    [MonoPInvokeCallbackAttribute( typeof( LuaCSFunction) )]				
    public static int get_texturePath( System.IntPtr l )
    {
        int result;
        try
        {
            com.tencent.pandora.UIIconTexturePartner self = (com.tencent.pandora.UIIconTexturePartner)LuaObject.checkSelf( l );
            LuaObject.pushValue( l, true );
            // Returning 2 gives Lua true as the first result and texturePath as the second; the
            // other getter below follows the same layout.
            LuaObject.pushValue( l, self.texturePath );
			return 2;
        }
        catch (System.Exception e)
        {
            result = LuaObject.error( l, e );
        }
        return result;
    }

    [MonoPInvokeCallbackAttribute( typeof( LuaCSFunction) )]				
    public static int set_texturePath( System.IntPtr l )
    {
        int result;
        try
        {
            com.tencent.pandora.UIIconTexturePartner self = (com.tencent.pandora.UIIconTexturePartner)LuaObject.checkSelf( l );
        	string v;            	
        	// The new value is read from slot 2 because slot 1 holds the component itself; only
        	// true is pushed back after the assignment.
        	LuaObject.checkType( l, 2, out v); 
            self.texturePath=v;                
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
    public static int get_defaultTexturePath( System.IntPtr l )
    {
        int result;
        try
        {
            com.tencent.pandora.UIIconTexturePartner self = (com.tencent.pandora.UIIconTexturePartner)LuaObject.checkSelf( l );
            LuaObject.pushValue( l, true );
            LuaObject.pushValue( l, self.defaultTexturePath );
			return 2;
        }
        catch (System.Exception e)
        {
            result = LuaObject.error( l, e );
        }
        return result;
    }

    [MonoPInvokeCallbackAttribute( typeof( LuaCSFunction) )]				
    public static int set_defaultTexturePath( System.IntPtr l )
    {
        int result;
        try
        {
            com.tencent.pandora.UIIconTexturePartner self = (com.tencent.pandora.UIIconTexturePartner)LuaObject.checkSelf( l );
        	string v;            	
        	LuaObject.checkType( l, 2, out v); 
            self.defaultTexturePath=v;                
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
