/*
 * Links a shown message box to its caller's handler. SelectButton reports the chosen button index
 * once, and ButtonClick treats an outside close as a press of the last button before closing
 * MsgBox.
 */
using System;
using UnityEngine;

namespace AldaRix.GameFramework.Logic
{
    /// <summary>
    /// 带回调的消息框(Super.ShowMessageBoxEx): 点第i个按钮时以ID i回调, 然后关闭
    /// </summary>
    public class MessageBoxPart
    {
        public string Title = string.Empty;
        public string Text = string.Empty;
        public string[] Buttons = null;
        public DPSelectedItemEventHandler Handler = null;

        /// <summary>
        /// 显示这个消息框的界面
        /// </summary>
        public MsgBoxUILogic MsgBox = null;

        private bool m_Closed = false;

        /// <summary>
        /// 点了第index个按钮
        /// </summary>
        public void SelectButton(int index)
        {
            // Only the first selection reaches Handler; later clicks or closes are ignored.
            if (m_Closed)
            {
                return;
            }
            m_Closed = true;
            // The shared Super reference is cleared only if it still points at this box, so a
            // newer box stays registered.
            if (Super.m_MessageBoxPart == this)
            {
                Super.m_MessageBoxPart = null;
            }
            if (null != Handler)
            {
                DPSelectedItemEventArgs e = new DPSelectedItemEventArgs();
                e.ID = index;
                Handler(this, e);
            }
        }

        /// <summary>
        /// 从外部关闭: 按最后一个按钮(取消)处理, 并关掉界面
        /// </summary>
        public void ButtonClick(object sender, EventArgs e)
        {
            // With three buttons this picks index 2; with no buttons it picks 0.
            int last = (null != Buttons && Buttons.Length > 0) ? Buttons.Length - 1 : 0;
            SelectButton(last);
            if (null != MsgBox && MsgBox.isOpen())
            {
                MsgBox.Close();
            }
        }
    }
}
