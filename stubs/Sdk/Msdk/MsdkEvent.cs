// Stand-in for the Tencent MSDK (Msdk): the object that hands the platform's group callbacks to the game.
// WGPlatform raises them with its answers.
namespace Msdk
{
    public class MsdkEvent
    {
        private static MsdkEvent s_Instance;

        public static MsdkEvent Instance
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = new MsdkEvent();
                }
                return s_Instance;
            }
        }

        public event CreateWXGroupDelegate CreateWXGroupEvent;

        public event JoinWXGroupDelegate JoinWXGroupEvent;

        public event OnCreateGroupV2Delegate OnCreateGroupV2Event;

        public event OnUnbindGroupV2Delegate UnbindGroupV2Event;

        public event OnJoinGroupV2Delegate OnJoinGroupV2Event;

        public event QueryGroupDelegate QueryGroupEvent;

        internal void RaiseCreateWXGroup(GroupRet ret)
        {
            if (CreateWXGroupEvent != null)
            {
                CreateWXGroupEvent(ret);
            }
        }

        internal void RaiseJoinWXGroup(GroupRet ret)
        {
            if (JoinWXGroupEvent != null)
            {
                JoinWXGroupEvent(ret);
            }
        }

        internal void RaiseCreateGroupV2(GroupRet ret)
        {
            if (OnCreateGroupV2Event != null)
            {
                OnCreateGroupV2Event(ret);
            }
        }

        internal void RaiseUnbindGroupV2(GroupRet ret)
        {
            if (UnbindGroupV2Event != null)
            {
                UnbindGroupV2Event(ret);
            }
        }

        internal void RaiseJoinGroupV2(GroupRet ret)
        {
            if (OnJoinGroupV2Event != null)
            {
                OnJoinGroupV2Event(ret);
            }
        }

        internal void RaiseQueryGroup(GroupRet ret)
        {
            if (QueryGroupEvent != null)
            {
                QueryGroupEvent(ret);
            }
        }
    }
}
