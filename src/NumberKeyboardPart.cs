/*
 * Number pad component. Start binds the child buttons Btn0–Btn9, BtnDel and BtnOK. Digits build
 * m_Num in base ten, capped at twelve nines and optionally clamped to MaxNum. Confirm, and delete
 * on an empty entry, report through DPSelectedItem with m_Num as MyID.
 */
using AldaRix.GameFramework.Logic;
using UnityEngine;

/// <summary>
/// 数字键盘(预设 BackPack/NumberKeyboardPart)：按钮 Btn0..Btn9 输入，BtnDel 删除，BtnOK 确认。
/// 确认时报告 IDType 1、MyID 为输入的数；没有可删的数字时按删除报告 IDType 0。
/// </summary>
public class NumberKeyboardPart : MonoBehaviour
{
    /// <summary>
    /// 最大值，0 为不限
    /// </summary>
    public long MaxNum = 0;

    public DPSelectedItemEventHandler DPSelectedItem;

    /// <summary>
    /// 显示输入的数
    /// </summary>
    public UILabel numLabel;

    private long m_Num = 0;

    public long Num
    {
        get { return m_Num; }
    }

    private void Start()
    {
        for (int i = 0; i <= 9; i++)
        {
            Transform t = transform.Find("Btn" + i);
            if (t != null)
            {
                // This is a fresh copy of i for each iteration, so each click closure keeps its
                // own digit instead of sharing the loop variable.
                int digit = i;
                UIEventListener.Get(t.gameObject).onClick = delegate (GameObject go) { OnDigit(digit); };
            }
        }
        Transform del = transform.Find("BtnDel");
        if (del != null)
        {
            UIEventListener.Get(del.gameObject).onClick = delegate (GameObject go) { OnDelete(); };
        }
        Transform ok = transform.Find("BtnOK");
        if (ok != null)
        {
            UIEventListener.Get(ok.gameObject).onClick = delegate (GameObject go) { OnConfirm(); };
        }
        // A label assigned in the inspector is kept; the child Num_Lbl is looked up only when none
        // was set.
        if (numLabel == null)
        {
            Transform lbl = transform.Find("Num_Lbl");
            if (lbl != null)
            {
                numLabel = lbl.GetComponent<UILabel>();
            }
        }
        RefreshLabel();
    }

    public void OnDigit(int digit)
    {
        // The digit is appended: 12 followed by 3 gives 123.
        long num = m_Num * 10 + digit;
        // A digit that would push the value past twelve nines is ignored and the value stays
        // unchanged.
        if (num > 999999999999L)
        {
            return;
        }
        // Example with MaxNum 500: 50 followed by 7 gives 507, which is clamped to 500. Further
        // digits keep clamping back to 500.
        if (MaxNum > 0 && num > MaxNum)
        {
            num = MaxNum;
        }
        m_Num = num;
        RefreshLabel();
    }

    public void OnDelete()
    {
        // Delete on an entry that is already 0 changes nothing and reports IDType 0 instead.
        if (m_Num == 0)
        {
            Report(0);
            return;
        }
        // Integer division drops the last digit, so 507 becomes 50 and 5 becomes 0.
        m_Num = m_Num / 10;
        RefreshLabel();
    }

    public void OnConfirm()
    {
        Report(1);
    }

    private void Report(int idType)
    {
        // Without a subscriber nothing is reported.
        if (DPSelectedItem != null)
        {
            DPSelectedItemEventArgs e = new DPSelectedItemEventArgs();
            e.IDType = idType;
            e.MyID = m_Num;
            DPSelectedItem(this, e);
        }
    }

    private void RefreshLabel()
    {
        if (numLabel != null)
        {
            numLabel.text = m_Num.ToString();
        }
    }
}
