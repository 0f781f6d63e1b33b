/*
 * Loads a full-screen window's UI from a fixed path and opens it. Once loading finishes, it wires
 * the close button so the window can be dismissed through the shared close routine.
 */
using UnityEngine;
using AldaRix.UIEngine;

namespace AldaRix.GameEngine
{
    public class CityHolyUILogic : TMUIBase
    {
        public override E_UIWindows_Type UIWinowsType()
        {
            return E_UIWindows_Type.E_UIWindows_CityHolyUI;
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
        }
        public override void Open()
        {
            // If the window is already open it is closed first, so the load and form setup always
            // start from a closed state.
            if (isOpen())
                Close();
            base.Open();
            LoadUIByPath(UIConst.UI_CITYHOLY_PATH);
            OpenForm();
        }

        public override void Close()
        {
            base.Close();
        }

        protected override void InitializeComponent(bool bSuccess)
        {
            if (!bSuccess)
            {
                Close();
                return;
            }
        }

        protected override void OnUILoadFinish(bool bSuccess)
        {
            GetTMButton("CloseBtn").MouseLeftButtonUp = delegate(GameObject obj)
            {
                CloseByPublicUI(null, false);
            };
        }
    }
}
