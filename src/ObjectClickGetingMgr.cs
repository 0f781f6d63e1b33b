/*
 * Static registry of running click-to-get actions, keyed by id, that stores each action's cancel
 * callback. Gathering (CaijiObject) is additionally tracked through whether the CaiJiLogic window
 * is open and unfinished, so it can be queried and cancelled even without a registered callback.
 */
using System;
using System.Collections.Generic;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 点击物体后的读条获取(采集、拾取怪物尸体)：同一种(ObjectClickGetIDs)同时只有一个，
/// 开始时登记取消时要做的事，CancelClickGetThing 打断它
/// </summary>
public class ObjectClickGetingMgr
{
    private static Dictionary<int, Action> m_CancelActions = new Dictionary<int, Action>();

    /// <summary>
    /// 开始一种获取；同种正在进行的先被打断
    /// </summary>
    public static void StartClickGetThing(int id, Action onCancel)
    {
        // A running action with the same id is cancelled first, which runs its callback, before
        // the new one is stored.
        CancelClickGetThing(id);
        m_CancelActions[id] = onCancel;
    }

    /// <summary>
    /// 这种获取已正常结束，不再需要打断
    /// </summary>
    public static void FinishClickGetThing(int id)
    {
        m_CancelActions.Remove(id);
    }

    public static bool IsClickGeting(int id)
    {
        if (m_CancelActions.ContainsKey(id))
        {
            return true;
        }
        // Gathering counts as running while its window is open and not finished, even if nothing
        // is registered.
        if (id == (int)ObjectClickGetIDs.CaijiObject)
        {
            CaiJiLogic caiJi = GetCaiJiLogic();
            return caiJi != null && !caiJi.IsCaiJiFinish;
        }
        return false;
    }

    /// <summary>
    /// 打断一种正在进行的获取；采集还会关掉采集读条
    /// </summary>
    public static void CancelClickGetThing(int id)
    {
        Action onCancel = null;
        if (m_CancelActions.TryGetValue(id, out onCancel))
        {
            // The entry is removed before the callback runs, so a callback that cancels the same
            // id again finds nothing and does not run twice.
            m_CancelActions.Remove(id);
            if (onCancel != null)
            {
                onCancel();
            }
        }

        // This check runs whether or not a callback was registered, so cancelling gathering always
        // closes an open, unfinished gathering window.
        if (id == (int)ObjectClickGetIDs.CaijiObject)
        {
            CaiJiLogic caiJi = GetCaiJiLogic();
            if (caiJi != null && !caiJi.IsCaiJiFinish)
            {
                caiJi.Close();
            }
        }
    }

    private static CaiJiLogic GetCaiJiLogic()
    {
        CaiJiLogic caiJi = GameUIFrameLogic.GetInstance().m_CaiJiLogic;
        // A window that exists but is closed is treated as no window.
        if (caiJi != null && caiJi.isOpen())
        {
            return caiJi;
        }
        return null;
    }
}
