/*
 * Shop window content that reports its close button to its owner. Start hooks CloseBtn once, so
 * that a click reports ID -1 with SaleID as IDType through DPSelectedItem. Destroy clears the
 * handler before removing the object.
 */
using System;
using AldaRix.GameFramework.Logic;
using UnityEngine;

/// <summary>
/// NPC 商店窗口的内容。SaleID 为商店种类(NPC 对话里的功能 1→0, 8→1, 13→2, 14→3)。
/// 关闭按钮(CloseBtn)报告 ID -1，窗口的主人据此关闭商店。
/// </summary>
public class NPCSalePart : MonoBehaviour
{
    /// <summary>
    /// 商店种类
    /// </summary>
    public int SaleID = 0;

    /// <summary>
    /// 打开商店的 NPC
    /// </summary>
    public int NpcID = -1;

    public Func<object, DPSelectedItemEventArgs, bool> DPSelectedItem;

    private bool m_Started = false;

    /// <summary>
    /// 换成 npcID 的商店(SaleID 先设好)
    /// </summary>
    public void InitPartData(int npcID)
    {
        NpcID = npcID;
    }

    private void Start()
    {
        // Guards against hooking the button a second time.
        if (m_Started)
        {
            return;
        }
        m_Started = true;
        Transform close = transform.Find("CloseBtn");
        if (close != null)
        {
            UIEventListener.Get(close.gameObject).onClick = delegate (GameObject go) { Report(-1); };
        }
    }

    private bool Report(int id)
    {
        // With no handler a report returns false; otherwise it returns the handler's result.
        if (DPSelectedItem == null)
        {
            return false;
        }
        DPSelectedItemEventArgs e = new DPSelectedItemEventArgs();
        e.ID = id;
        e.IDType = SaleID;
        return DPSelectedItem(this, e);
    }

    /// <summary>
    /// 销毁商店内容(关窗口后)
    /// </summary>
    public void Destroy()
    {
        // Cleared first, so any report made before the object is actually gone returns false.
        DPSelectedItem = null;
        UnityEngine.Object.Destroy(gameObject);
    }
}
