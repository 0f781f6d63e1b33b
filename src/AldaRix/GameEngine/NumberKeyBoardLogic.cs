/*
 * Lets the player type a non-negative number on a pop-up keypad, echoing it into a target label
 * and reporting it on every key. ShowKeyBoard stores the callbacks, cap and offset and resets the
 * number before opening. InitializeComponent wires the buttons once the UI has loaded. Closing
 * reports the final number once to the close callback.
 */
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using UnityEngine;

namespace AldaRix.GameEngine
{
    /// <summary>
    /// 数字键盘: keys 0-9, delete and OK. The number typed is written into the target label
    /// (capped at the maximum) and reported to the owner on every key; OK or a click outside
    /// closes it.
    /// </summary>
    public class NumberKeyBoardLogic : TMUIBase
    {
        private const string n_Num = "Num";
        private const string n_Del = "Del";
        private const string n_OK = "OK";
        private const string n_Bak = "Bak";

        private DPSelectedItemEventHandler m_CallBack;
        private DPSelectedItemEventHandler m_CloseCallBack;
        private UILabel m_TargetLabel;
        /// <summary>
        /// Any value of 0 or below, including the default -1, means there is no cap.
        /// </summary>
        private long m_MaxNum = -1;
        private long m_CurNum = 0;
        private Vector3 m_Offset = Vector3.zero;

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_MsgBox;
        }

        public long CurNum
        {
            get { return m_CurNum; }
        }

        public void ShowKeyBoard(DPSelectedItemEventHandler callBack, UILabel label, long maxNum, DPSelectedItemEventHandler closeCallBack, Vector3 offset)
        {
            m_CallBack = callBack;
            m_CloseCallBack = closeCallBack;
            m_TargetLabel = label;
            m_MaxNum = maxNum;
            m_Offset = offset;
            m_CurNum = 0;
            Open();
        }

        public override void Open()
        {
            // An already open keypad is closed first so the form reloads with the new settings.
            if (isOpen())
            {
                Close();
            }
            base.Open();
            LoadUIByPath(UIConst.UI_NUMBER_KEYBOARD_PATH);
            OpenForm();
        }

        public override void Close()
        {
            // Read before base.Close so the close callback fires only when an open keypad actually
            // closes.
            bool wasOpen = isOpen();
            base.Close();
            if (wasOpen && m_CloseCallBack != null)
            {
                DPSelectedItemEventHandler closeCallBack = m_CloseCallBack;
                // Cleared before the call so a Close from inside the callback, or any later Close,
                // does not report again.
                m_CloseCallBack = null;
                closeCallBack(this, new DPSelectedItemEventArgs() { MyID = m_CurNum, ID = (int)m_CurNum });
            }
        }

        /// <summary>
        /// Closes the keypad if loading failed. Each digit button captures its own copy of the loop
        /// index. Del drops the last digit by integer division, so 123 becomes 12.
        /// </summary>
        protected override void InitializeComponent(bool bSuccess)
        {
            if (!bSuccess)
            {
                Close();
                return;
            }
            for (int i = 0; i <= 9; i++)
            {
                int num = i;
                GetTMButton(n_Num + i).MouseLeftButtonUp = delegate(GameObject go)
                {
                    OnNumClick(num);
                };
            }
            GetTMButton(n_Del).MouseLeftButtonUp = delegate(GameObject go)
            {
                SetNum(m_CurNum / 10);
            };
            GetTMButton(n_OK).MouseLeftButtonUp = delegate(GameObject go)
            {
                Close();
            };
            UIEventListener.Get(GetGameObject(n_Bak)).onClick = delegate(GameObject go)
            {
                Close();
            };
            aTmUIPanel.transform.localPosition = m_Offset;
        }

        protected override void OnUILoadFinish(bool bSuccess)
        {
        }

        private void OnNumClick(int num)
        {
            long value = m_CurNum * 10 + num;
            // Keeps the number within int range because ID is cast to int. For example, 300000000
            // followed by 0 gives 3000000000, which is rejected, so 300000000 stays.
            if (value > int.MaxValue)
            {
                value = m_CurNum;
            }
            SetNum(value);
        }

        private void SetNum(long value)
        {
            // The cap is applied after the range check. With a cap of 500, typing 5, 0, 0, 0 gives
            // 5, 50, 500, then 5000 capped back to 500.
            if (m_MaxNum > 0 && value > m_MaxNum)
            {
                value = m_MaxNum;
            }
            m_CurNum = value;
            if (m_TargetLabel != null)
            {
                m_TargetLabel.text = m_CurNum.ToString();
            }
            if (m_CallBack != null)
            {
                m_CallBack(this, new DPSelectedItemEventArgs() { MyID = m_CurNum, ID = (int)m_CurNum });
            }
        }
    }
}
