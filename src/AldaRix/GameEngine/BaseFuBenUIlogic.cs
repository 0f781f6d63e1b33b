/*
 * Runs a full-screen tabbed window whose five tabs, in FuBenPart_Enum order, each map to a child
 * window type. CurType holds the selected tab and CurOpen that tab's window type, or NONE.
 * SelectedTabDelegate updates both and passes the old and new types to DalbeNo.UI with false and
 * true. InitializeComponent starts the tab control on CurType, so SetType must come before Open,
 * and Close or AllClose reset both fields and the red-point callbacks.
 */
using UnityEngine;

using ProtoBuf;
using Client;
using Server;

using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine;
namespace AldaRix.GameEngine
{
    public class BaseFuBenUIlogic : TMUIBase
    {
        private const string Close_Button   = "Close_Button";

        private const string JuQingRedPoint = "JuQingRedPoint";
        private const string RiChangRedPoint = "RiChangRedPoint";
        private const string ShiLuoRedPoint = "ShiLuoRedPoint";
        private const string VIPRedPoint = "VIPRedPoint";



        private TMButton m_Close_Button;

        private GameObject m_JuQingRedPoint;
        private GameObject m_RiChangRedPoint;
        private GameObject m_ShiLuoRedPoint;
        private GameObject m_VIPRedPoint;


  

        /// <summary>
        /// Read by InitializeComponent as the starting tab index. AllClose and the closing branches
        /// of Close reset it to JQFB.
        /// </summary>
        public FuBenPart_Enum CurType = FuBenPart_Enum.JQFB;
        /// <summary>
        /// Window type of the selected tab. NONE means none is tracked, and closing code then skips
        /// the DalbeNo.UI call.
        /// </summary>
        E_UIWindows_Type CurOpen = E_UIWindows_Type.NONE;


        public  BaseFuBenUIlogic()
        {

        }

        public override E_UIWindows_Type UIWinowsType()
        {
            return E_UIWindows_Type.E_UIWindows_BaseFuBenUIlogic;
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
        }

        public override void Open()
        {
            m_bIsFullScreenUI = true;

            // The Close run here may reset CurType to JQFB, so a tab set with SetType can be lost
            // if Open is called on a window that is already open.
            if (isOpen())
            {
                Close();
            }


            base.Open();

            LoadUIByPath(UIConst.UI_BASEFUBENUI_PATH);
            OpenForm();
        }

        public override void Close()
        {
           
            
            // Three paths follow: the team path, the ShiLuoZhiTa path and the general path. Only
            // the first and last close this window.
            ActivityShiLuoZhiTaUILogic _logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ShiLuoZhiTa) as ActivityShiLuoZhiTaUILogic;

            if (Global.Data.CurrentCopyTeamData != null && CurOpen == E_UIWindows_Type.E_UIWindows_DuoRenFuBenUIlogic)
            {

                DuoRenFuBenUIlogic uilogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_DuoRenFuBenUIlogic) as DuoRenFuBenUIlogic;
                if (uilogic != null && uilogic.isOpen())
                {
                    uilogic.Close();
                }
                CurType = FuBenPart_Enum.JQFB;
                CurOpen = E_UIWindows_Type.NONE;
                ResetActivityTip();
                base.Close();
            }
            else if (_logic != null && _logic.isOpen())
            {
                // In this path the window stays open. The RiChangFuBen type gets true unless the
                // HolyTower rank window is open.
                DalbeNo.UI(E_UIWindows_Type.E_UIWindows_ShiLuoZhiTa, false);

                RankHolyTowerUIlgic _rankUi = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_Rank_HolyTower) as RankHolyTowerUIlgic;
                if (_rankUi != null && _rankUi.isOpen())
                {
                    DalbeNo.UI(E_UIWindows_Type.E_UIWindows_RiChangFuBenUIlogic, false);
                }
                else
                {
                    DalbeNo.UI(E_UIWindows_Type.E_UIWindows_RiChangFuBenUIlogic, true);
                }
            }
            else
            {

                if (CurOpen != E_UIWindows_Type.NONE && (E_UIWindows_Type)GameUIFrameLogic.GetInstance().GetCurOpenWindowType() != E_UIWindows_Type.E_UIWindow_ZuDuiDamageBox)
                {
                    DalbeNo.UI(CurOpen, false);
                }
                CurType = FuBenPart_Enum.JQFB;
                CurOpen = E_UIWindows_Type.NONE;
                ResetActivityTip();
                base.Close();
            }
        }

        public enum FuBenPart_Enum
        {
            JQFB,
            RCFB,
            KLMFB,
            SLZT,
            VIPFB,
        }

        /// <summary>
        /// Skips Close's branch checks and always passes CurOpen, when not NONE, to DalbeNo.UI with
        /// false.
        /// </summary>
        public void AllClose()
        {
            if (CurOpen != E_UIWindows_Type.NONE)
            {
                DalbeNo.UI(CurOpen, false);
            }
            CurType = FuBenPart_Enum.JQFB;
            CurOpen = E_UIWindows_Type.NONE;
            ResetActivityTip();
            base.Close();
        }

        private void ResetActivityTip()
        {
            // Registers null for the ids that InitializeComponent gives callbacks, plus 2005.
            ActivityTipManager.RegActivityTipItem(2001, null);
            ActivityTipManager.RegActivityTipItem(2003, null);
            ActivityTipManager.RegActivityTipItem(2005, null);
            ActivityTipManager.RegActivityTipItem(2004, null);
        }

        /// <summary>
        /// After a failed load the window is closed and no field is assigned. The VIP tab is index
        /// 4, so the tabs list needs at least five entries. Its collider is disabled just before,
        /// so false is what reaches SetActivityTipItemActive for 2004.
        /// </summary>
        protected override void InitializeComponent( bool bSuccess )
        {
            if (!bSuccess)
            {
                Close();
                return;
            }

            m_Close_Button         = GetTMButton(Close_Button);

            m_JuQingRedPoint = GetGameObject(JuQingRedPoint);

            m_RiChangRedPoint = GetGameObject(RiChangRedPoint);

            m_ShiLuoRedPoint = GetGameObject(ShiLuoRedPoint);

            m_VIPRedPoint = GetGameObject(VIPRedPoint);

            m_Close_Button.MouseLeftButtonUp = (GameObject e) =>
            {
                Close();
            };



            m_ShiLuoRedPoint.SetActive(false);


      



            if (aTmUIPanel != null)
            {
                aTmUIPanel.InItTabStateControlForOpenUI(SelectedTabDelegate, (int)CurType);
            }

            ActivityTipManager.RegActivityTipItem(2001, (int d, ActivityTipItem item) =>
            {
                m_JuQingRedPoint.SetActive(item.IsActive);
            });
            ActivityTipManager.RegActivityTipItem(2003, (int d, ActivityTipItem item) =>
            {
                m_RiChangRedPoint.SetActive(item.IsActive);
            });
            ActivityTipManager.RegActivityTipItem(2004, (int d, ActivityTipItem item) =>
            {
                m_VIPRedPoint.SetActive(false);
            });
            if (aTmUIPanel != null)
            {


                aTmUIPanel.tabs[(int)FuBenPart_Enum.VIPFB].imageBtn.target.GrayScale = true;
                aTmUIPanel.tabs[(int)FuBenPart_Enum.VIPFB].imageBtn.target.Invalidate(false);
                aTmUIPanel.tabs[(int)FuBenPart_Enum.VIPFB].imageBtn.GetComponent<BoxCollider>().enabled = false;
                ActivityTipManager.SetActivityTipItemActive(2004, aTmUIPanel.tabs[(int)FuBenPart_Enum.VIPFB].imageBtn.GetComponent<BoxCollider>().enabled);
            }

           

         
        }

        /// <summary>
        /// Only stores the tab. It takes effect when InitializeComponent next builds the tab
        /// control.
        /// </summary>
        public void SetType(FuBenPart_Enum type)
        {
            CurType = type;
        }

        protected override void OnUILoadFinish(bool bSuccess)
        {
         
        }


        /// <summary>
        /// Returns false, leaving CurOpen and the windows untouched, while the RCFB or KLMFB
        /// feature is not opened. Otherwise the old type gets false, an open ShiLuoZhiTa window is
        /// closed, and then the new type gets true. Example: moving from JQFB to VIPFB passes
        /// GeRenBoss false, then VIPFuBenUIlogic true.
        /// </summary>
        bool SelectedTabDelegate(int _tab)
        {

            CurType = (FuBenPart_Enum)_tab;
            E_UIWindows_Type OldOpen = CurOpen;
            switch ((FuBenPart_Enum)_tab)
            {
                case FuBenPart_Enum.JQFB:
                    {
                        CurOpen = E_UIWindows_Type.E_UIWindows_GeRenBoss;
                    }
                    break;
                case FuBenPart_Enum.RCFB:
                    if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.RiChangFuBen))
                    {
                        return false;
                    }
                    {
                        CurOpen = E_UIWindows_Type.E_UIWindows_RiChangFuBenUIlogic;

                    }
                    break;
                case FuBenPart_Enum.KLMFB:
                    if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.DuoRenFuBen))
                    {
                        return false;
                    }
                    {
                        CurOpen = E_UIWindows_Type.E_UIWindows_DuoRenFuBenUIlogic;
                    }
                    break;
                case FuBenPart_Enum.SLZT:
                    {
                        CurOpen = E_UIWindows_Type.E_UIWindows_DuoRenFuBenUIlogic;
                    }
                    break;
                case FuBenPart_Enum.VIPFB:
                    CurOpen = E_UIWindows_Type.E_UIWindows_VIPFuBenUIlogic;
                    break;
                // An unknown index keeps the previous CurOpen, so that type is passed false and
                // then true again.
                default:
                    break;
            }
            if (OldOpen != E_UIWindows_Type.NONE)
            {
                DalbeNo.UI(OldOpen, false);
            }
            ActivityShiLuoZhiTaUILogic _logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ShiLuoZhiTa) as ActivityShiLuoZhiTaUILogic;
            if (_logic != null && _logic.isOpen())
            {
                _logic.Close();
            }
            DalbeNo.UI(CurOpen, true);

            return true;
        }        
    }
}
