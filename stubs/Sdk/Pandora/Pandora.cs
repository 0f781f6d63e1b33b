// Stand-in for the Pandora SDK: its start. No activity service runs here, so no panel ever comes; the
// start makes the SDK's Lua state (stubs/Lua), in which the panels' scripts run, with every binding list
// registered. A second start keeps the state.
using UnityEngine;

namespace com.tencent.pandora
{
    public class Pandora
    {
        private static Pandora s_Instance;

        public static Pandora Instance
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = new Pandora();
                }
                return s_Instance;
            }
        }

        public LuaState luaState;

        public void Init()
        {
            if (luaState == null)
            {
                luaState = new LuaState();
                Debug.Log("Pandora: Lua state ready");
            }
        }
    }
}
