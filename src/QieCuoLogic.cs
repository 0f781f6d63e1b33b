/*
 * Lists pending duel invites from Global.Data.qieCuoQueue, keyed by the inviter's role ID, and
 * lets the player answer each one. OnUILoadFinish hides the row template and builds the rows.
 * Update counts whole seconds, lowers each invite's remaining time, drops expired ones and
 * rebuilds. Answer sends the reply, drops that invite and rebuilds. Every pass over the queue
 * holds a lock on it, and a rebuild that finds no invites closes the window.
 */
using System.Collections.Generic;
using AldaRix.Common;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;

/// <summary>
/// 切磋: 等着回答的邀请 (Global.Data.qieCuoQueue, 按邀请人), 每个邀请人的名字和剩下的秒数; 同意或拒绝 (CHALLENGE_RESPONSE)
/// </summary>
public class QieCuoLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";
    private const string n_InviteGrid = "InviteGrid";
    private const string n_InviteItem = "InviteItem";
    private const string n_Name_Lbl = "Name_Lbl";
    private const string n_Time_Lbl = "Time_Lbl";
    private const string n_AgreeBtn = "AgreeBtn";
    private const string n_RefuseBtn = "RefuseBtn";

    private TMButton m_CloseBtn;

    /// <summary>
    /// 不到一秒的时间, 满一秒时各邀请的秒数减一
    /// </summary>
    private float m_Second;

    public QieCuoLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_QieCuoUI;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = false;
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_QIECUO_PATH);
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

    protected override void OnUILoadFinish(bool bSuccess)
    {
        GetGameObject(n_InviteItem).SetActive(false);
        // Resets the sub-second carry so the first tick comes a full second after loading.
        m_Second = 0f;
        RefreshInvites();
    }

    private void OnCloseBtnClick(GameObject go)
    {
        Close();
    }

    /// <summary>
    /// 邀请的时间到了就从队列里去掉; 没有邀请了就关闭
    /// </summary>
    public override void Update(float deltaTime)
    {
        m_Second += deltaTime;
        if (m_Second < 1f || null == Global.Data.qieCuoQueue)
        {
            return;
        }
        // Subtracting one instead of zeroing keeps the leftover fraction: after a 2.5 s frame the
        // carry is 1.5, so the next frame ticks again and no time is lost.
        m_Second -= 1f;
        lock (Global.Data.qieCuoQueue)
        {
            // Expired keys are collected first because removing from the dictionary while the
            // foreach enumerates it would throw.
            List<int> over = new List<int>();
            foreach (KeyValuePair<int, ChallengeInviteDataInfo> kv in Global.Data.qieCuoQueue)
            {
                kv.Value.totalTime--;
                // An invite with totalTime 1 reaches 0 on this tick and is removed before the
                // rebuild, so a row never shows 0.
                if (kv.Value.totalTime <= 0)
                {
                    over.Add(kv.Key);
                }
            }
            for (int i = 0; i < over.Count; i++)
            {
                Global.Data.qieCuoQueue.Remove(over[i]);
            }
        }
        RefreshInvites();
    }

    private void RefreshInvites()
    {
        GameObject grid = GetGameObject(n_InviteGrid);
        // Rows are rebuilt from scratch on every call, so the grid always mirrors the queue.
        TMTools.ClearAllChild(grid.transform);
        int count = 0;
        if (null != Global.Data.qieCuoQueue)
        {
            lock (Global.Data.qieCuoQueue)
            {
                foreach (KeyValuePair<int, ChallengeInviteDataInfo> kv in Global.Data.qieCuoQueue)
                {
                    // Copied to a local inside the loop so each row's buttons answer their own
                    // inviter.
                    int roleID = kv.Key;
                    GameObject go = NGUITools.AddChild(grid, GetGameObject(n_InviteItem));
                    go.name = roleID.ToString();
                    go.SetActive(true);
                    GetLabel(n_Name_Lbl, go).text = kv.Value.challengeInviteData.roleName;
                    GetLabel(n_Time_Lbl, go).text = kv.Value.totalTime.ToString();
                    GetTMButton(n_AgreeBtn, go).MouseLeftButtonUp = delegate(GameObject btn)
                    {
                        Answer(roleID, 1);
                    };
                    GetTMButton(n_RefuseBtn, go).MouseLeftButtonUp = delegate(GameObject btn)
                    {
                        Answer(roleID, 0);
                    };
                    count++;
                }
            }
        }
        grid.GetComponent<UIGrid>().Reposition();
        // An empty or missing queue closes the window, so it shuts itself once the last invite is
        // answered or expires.
        if (count == 0)
        {
            Close();
        }
    }

    /// <summary>
    /// 回答邀请人 roleID: 1同意 0拒绝
    /// </summary>
    private void Answer(int roleID, int act)
    {
        GameInstance.Game.SpriteQieCuoResponse(roleID, act);
        // The invite leaves the queue as soon as the reply is sent, and the rebuild below closes
        // the window if it was the last one.
        lock (Global.Data.qieCuoQueue)
        {
            Global.Data.qieCuoQueue.Remove(roleID);
        }
        RefreshInvites();
    }
}
