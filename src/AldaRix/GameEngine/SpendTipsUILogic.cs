/*
 * Shows a spend confirmation window with a text, a cost amount, its currency icon and OK/Cancel
 * buttons. Callers fill it through InitTipsInfo, which may run before or after the layout finishes
 * loading. RefreshTips does nothing until OnUILoadFinish has set m_Loaded, and OnUILoadFinish
 * calls it again, so the stored values reach the labels either way. Either button closes the
 * window first and then runs its stored callback.
 */
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using UnityEngine;

namespace AldaRix.GameEngine
{
    /// <summary>
    /// 消费提示
    /// </summary>
    public class SpendTipsUILogic : TMUIBase
    {
        private const string n_CloseBtn = "CloseBtn";

        private TMButton m_CloseBtn;

        public SpendTipsUILogic()
        {
        }

        public override E_UIWindows_Type UIWinowsType()
        {
            return E_UIWindows_Type.E_UIWindows_SpendTipsUI;
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
        }

        /// <summary>
        /// Reopening while already open closes the current instance first, so the layout is loaded
        /// fresh; the window is marked as not full-screen.
        /// </summary>
        public override void Open()
        {
            m_bIsFullScreenUI = false;
            if (isOpen())
            {
                Close();
            }
            base.Open();
            LoadUIByPath(UIConst.UI_SPENDTIPS_PATH);
            OpenForm();
        }

        protected override void InitializeComponent(bool bSuccess)
        {
            base.InitializeComponent(bSuccess);
            m_CloseBtn = GetTMButton(n_CloseBtn);
            if (m_CloseBtn != null)
            {
                m_CloseBtn.MouseLeftButtonUp = OnCloseBtnClick;
            }
        }

        private void OnCloseBtnClick(GameObject go)
        {
            Close();
        }
    

        private TipsCallBack m_OkBack;
        private TipsCallBack m_CancelBack;
        private string m_TipsText = string.Empty;
        private int m_CostNum;
        private MoneyTypes m_CostType;
        private bool m_Loaded = false;

        /// <summary>
        /// 提示文字、花费(数量和货币)以及确定/取消的回调
        /// </summary>
        public void InitTipsInfo(TipsCallBack okBack, TipsCallBack cancelBack, string text, int num, MoneyTypes type)
        {
            m_OkBack = okBack;
            m_CancelBack = cancelBack;
            // A null text is stored as empty, so the label never receives null.
            m_TipsText = text ?? string.Empty;
            m_CostNum = num;
            m_CostType = type;
            RefreshTips();
        }

        protected override void OnUILoadFinish(bool bSuccess)
        {
            // A failed load leaves m_Loaded false, so RefreshTips keeps skipping the labels.
            m_Loaded = bSuccess;
            TMButton ok = GetTMButton("OkBtn");
            if (ok != null)
            {
                ok.MouseLeftButtonUp = OnOkBtnClick;
            }
            TMButton cancel = GetTMButton("CancelBtn");
            if (cancel != null)
            {
                cancel.MouseLeftButtonUp = OnCancelBtnClick;
            }
            RefreshTips();
        }

        private void RefreshTips()
        {
            if (!m_Loaded)
            {
                return;
            }
            UILabel text = GetLabel("Tips_Lbl");
            if (text != null)
            {
                text.text = m_TipsText;
            }
            UILabel num = GetLabel("Cost_Lbl");
            if (num != null)
            {
                num.text = m_CostNum.ToString();
            }
            UISprite icon = GetSprite("CostIcon_Spr");
            if (icon != null)
            {
                // The currency is passed to UIHelper as its int value to choose the icon sprite.
                icon.spriteName = UIHelper.GetCurrencyAtlasSpriteName((int)m_CostType);
            }
        }

        private void OnOkBtnClick(GameObject go)
        {
            // The callback is read before Close and run after it, so the window is already closed
            // when the callback runs; a null callback only closes it.
            TipsCallBack cb = m_OkBack;
            Close();
            if (cb != null)
            {
                cb();
            }
        }

        private void OnCancelBtnClick(GameObject go)
        {
            TipsCallBack cb = m_CancelBack;
            Close();
            if (cb != null)
            {
                cb();
            }
        }
}
}
