/*
 * Shows a title bar with a title and the player's currency amounts above another window, and
 * closes that window with it. Open loads the prefab; InitializeComponent finds the children and
 * wires both buttons; OnUILoadFinish then fills the title and currencies and runs the open
 * callback. setHuoBi rebuilds the currency table from a hidden template entry each time it is
 * called, including whenever CostType is set. Both buttons end in ClosePublic, which closes the
 * owning window named by curType and then the bar, whose Close runs the one-shot OnTopCloseOver
 * callback.
 */
using System;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using UnityEngine;

namespace AldaRix.GameEngine
{
    /// <summary>
    /// 公共顶部标题栏: the title, the currencies and the close/return buttons shown above a window that
    /// has title art (DalbeNo.UIByPublic -> GameUIFrameLogic.OpenNewPublicUI). It belongs to the window
    /// whose type is curType; closing the bar closes that window.
    /// </summary>
    public class PublicTopUILogic : TMUIBase
    {
        /// <summary>
        /// Child object names in the loaded prefab; HuoBiIcon and HuoBiNum are looked up with each
        /// cloned currency entry passed as the second argument.
        /// </summary>
        protected const string n_TitleLabel = "TitleLabel";
        protected const string n_TitleSprite = "TitleSprite";
        protected const string n_CloseBtn = "CloseBtn";
        protected const string n_ReturnBtn = "ReturnBtn";
        protected const string n_HuoBiTable = "HuoBiTable";
        protected const string n_HuoBiItem = "HuoBiItem";
        protected const string n_HuoBiIcon = "HuoBiIcon";
        protected const string n_HuoBiNum = "HuoBiNum";

        /// <summary>
        /// 所属窗口类型 (int of E_UIWindows_Type)
        /// </summary>
        public int curType = 0;

        /// <summary>
        /// 标题: a sprite name of the title art, or a text.
        /// </summary>
        public string TitleTexName = string.Empty;

        /// <summary>
        /// 是否使用飞入飞出动画
        /// </summary>
        public bool isUseTween = true;

        /// <summary>
        /// 打开完成后的回调
        /// </summary>
        public Action OnActionFinishCallBack = null;

        /// <summary>
        /// 点击返回后的回调
        /// </summary>
        public Action OnCloseReturnCallBack = null;

        /// <summary>
        /// 标题栏关闭完成后的回调
        /// </summary>
        public Action OnTopCloseOver = null;

        /// <summary>
        /// Parent of the cloned currency entries; setHuoBi empties and refills it each time.
        /// </summary>
        public UITable m_HuoBiTable;

        private UILabel m_TitleLabel;
        private UISprite m_TitleSprite;
        private TMButton m_CloseBtn;
        private TMButton m_ReturnBtn;
        /// <summary>
        /// Template entry, hidden after lookup so it is only used as the clone source and never
        /// shown itself.
        /// </summary>
        private GameObject m_HuoBiItem;

        /// <summary>
        /// None means only the three fixed currencies are shown.
        /// </summary>
        private CostType m_CostType = CostType.None;

        public PublicTopUILogic()
        {
        }

        public E_UIWindows_Type curWinType
        {
            get { return (E_UIWindows_Type)curType; }
        }

        /// <summary>
        /// 标题栏显示的货币: gold, diamonds and bound diamonds always (the shops pass None for them), plus this one when it is not None.
        /// </summary>
        public CostType CostType
        {
            get { return m_CostType; }
            // Setting this rebuilds the currencies at once; before the prefab has loaded, setHuoBi
            // returns early and RefreshUI builds them after loading.
            set
            {
                m_CostType = value;
                setHuoBi(0);
            }
        }

        public override E_UIWindows_Type UIWinowsType()
        {
            return E_UIWindows_Type.E_UIWindows_PublicTopUI;
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
        }

        public override void Open()
        {
            // The bar only overlays the owning window, so it is not marked full screen.
            m_bIsFullScreenUI = false;
            // Reopening an open bar closes it first, which also fires and clears any pending
            // OnTopCloseOver.
            if (isOpen())
            {
                Close();
            }
            base.Open();
            LoadUIByPath(UIConst.UI_PUBLICTOP_PATH);
            OpenForm();
        }

        protected override void InitializeComponent(bool bSuccess)
        {
            base.InitializeComponent(bSuccess);
            m_TitleLabel = GetLabel(n_TitleLabel);
            m_TitleSprite = GetSprite(n_TitleSprite);
            m_CloseBtn = GetTMButton(n_CloseBtn);
            m_ReturnBtn = GetTMButton(n_ReturnBtn);
            m_HuoBiTable = GetTable(n_HuoBiTable);
            m_HuoBiItem = GetGameObject(n_HuoBiItem);
            if (m_HuoBiItem != null)
            {
                m_HuoBiItem.SetActive(false);
            }
            if (m_CloseBtn != null)
            {
                m_CloseBtn.MouseLeftButtonUp = OnCloseBtnClick;
            }
            if (m_ReturnBtn != null)
            {
                m_ReturnBtn.MouseLeftButtonUp = OnReturnBtnClick;
            }
        }

        protected override void OnUILoadFinish(bool bSuccess)
        {
            // Title and currencies are filled before the open callback runs, so the callback sees
            // a filled bar.
            RefreshUI();
            if (OnActionFinishCallBack != null)
            {
                OnActionFinishCallBack();
            }
        }

        /// <summary>
        /// 刷新标题和货币
        /// </summary>
        public void RefreshUI()
        {
            if (m_TitleSprite != null)
            {
                // The same string is given to both the sprite and the label, so whichever of the
                // two the prefab has shows the title.
                m_TitleSprite.spriteName = TitleTexName;
            }
            if (m_TitleLabel != null)
            {
                m_TitleLabel.text = TitleTexName;
            }
            setHuoBi(0);
        }

        /// <summary>
        /// 刷新货币数量 (after a money change; the argument is the changed money, 0 for all).
        /// </summary>
        public void setHuoBi(int moneyType)
        {
            // Returns without change until the table, the template and the role data all exist.
            if (m_HuoBiTable == null || m_HuoBiItem == null || Global.Data == null || Global.Data.roleData == null)
            {
                return;
            }
            // The old entries are destroyed first, so repeated calls never stack duplicate
            // entries.
            NGUITools.DestroyTabelChild(m_HuoBiTable);
            AddHuoBiItem(CostType.JinBi);
            AddHuoBiItem(CostType.YuanBao);
            AddHuoBiItem(CostType.BYuanBao);
            // The extra currency is skipped when it is None or one of the three already added; for
            // example CostType.YuanBao does not produce a second diamond entry.
            if (m_CostType != CostType.None && m_CostType != CostType.JinBi && m_CostType != CostType.YuanBao && m_CostType != CostType.BYuanBao)
            {
                AddHuoBiItem(m_CostType);
            }
            m_HuoBiTable.Reposition();
        }

        private void AddHuoBiItem(CostType costType)
        {
            GameObject item = NGUITools.AddChild(m_HuoBiTable.gameObject, m_HuoBiItem);
            // Each clone's name ends with the cost type's integer value, so the entries get
            // distinct names.
            item.name = n_HuoBiItem + (int)costType;
            item.SetActive(true);
            UISprite icon = GetSprite(n_HuoBiIcon, item);
            if (icon != null)
            {
                icon.spriteName = GameStoreBaseUILogic.GetMoneyTypeSpriteName((int)costType);
            }
            UILabel num = GetLabel(n_HuoBiNum, item);
            if (num != null)
            {
                num.text = Global.GetRoleOwnNumByCostType((int)costType).ToString();
            }
        }

        private void OnCloseBtnClick(GameObject go)
        {
            ClosePublic();
        }

        private void OnReturnBtnClick(GameObject go)
        {
            // The callback is taken and cleared before closing, so it runs once, after the bar and
            // its window have closed, even if the button is pressed again.
            Action returnBack = OnCloseReturnCallBack;
            OnCloseReturnCallBack = null;
            ClosePublic();
            if (returnBack != null)
            {
                returnBack();
            }
        }

        /// <summary>
        /// 关闭标题栏和它所属的窗口
        /// </summary>
        public void ClosePublic()
        {
            // Closing the bar closes its owner: an open owner is flagged IsOnClose and closed
            // through DalbeNo.UI with the tween flags; otherwise the public-UI path is called with
            // false.
            E_UIWindows_Type winType = curWinType;
            TMUIBase win = GameUIFrameLogic.GetInstance().GetUIInstanceByType(winType);
            if (win != null && win.isOpen())
            {
                win.IsOnClose = true;
                DalbeNo.UI(winType, false, false, isUseTween, isUseTween);
            }
            else
            {
                DalbeNo.UIByPublic(winType, false, null, isUseTween, string.Empty);
            }
            // Only closes the bar if it is still open after its window has been closed.
            if (isOpen())
            {
                Close();
            }
        }

        public override void Close()
        {
            // Read before base.Close, which would make isOpen false; the callback only runs when
            // an open bar was actually closed.
            bool wasOpen = isOpen();
            base.Close();
            if (wasOpen && OnTopCloseOver != null)
            {
                // Cleared before the call, so each assignment of OnTopCloseOver fires at most
                // once.
                Action over = OnTopCloseOver;
                OnTopCloseOver = null;
                over();
            }
        }
    }
}
