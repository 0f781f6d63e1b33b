/*
 * Drives the reconnection window after the network link drops. EnterReconnection counts the
 * attempt and shows a waiting indicator. After two seconds it sends one automatic reconnect
 * request through the supplied handler. It also arms a shared static timer that, after time plus
 * two seconds, opens the dialog through ShowRecoonectionDialog and passes the same handler to the
 * dialog's ReconnectionPart. CleanReconnectionInfo cancels that timer, resets the counter and
 * isNeedReconnection, and closes the window. The timer field tells every delayed callback whether
 * the attempt is still live.
 */
using UnityEngine;
using System;
using AldaRix.UIEngine;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine;
using AldaRix.GameFramework;
using AldaRix.GameFramework.Logic;

public class ReconnectionUI : TMUIBase
{
    private const string n_ReconnectionPart = "ReconnectionPart";

    public const Byte NET_FLAG_IMMEDIATE_RECONNECTION = 1;
    public const Byte NET_FLAG_IMMEDIATE_REFRESH = 2;

    public const Byte BTN_EVENT_ID_RECONNECT = 1;
    public const Byte BTN_EVENT_ID_BACK_LOGIN = 2;

    private GameObject m_ReconnectionPart;
    private ReconnectionPart m_part;
    public static bool isNeedReconnection = true;

    /// <summary>
    /// Non-null only while an attempt is pending; both delayed callbacks check it, so work
    /// scheduled before CleanReconnectionInfo is dropped.
    /// </summary>
    static DispatcherTimer netReconnectoinTimer;

    public override E_UIWindow_Level UIWindowLevel()
    {
        // Top window level; the red packet window ranks five below this.
        return E_UIWindow_Level.E_UIWindow_Level_MaxLevel;
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindow_ReconnectionUI;
    }


    public override void Open()
    {
        m_bIsFullScreenUI = false;

        if (isOpen())
            Close();

        base.Open();

        LoadUIByPath(UIConst.UI_ReconnectionUIPath);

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

        m_ReconnectionPart = GetGameObject(n_ReconnectionPart);
        m_part = m_ReconnectionPart.GetComponent<ReconnectionPart>();

    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        
    }

    /// <summary>
    /// Puts the game into a neutral state for the waiting period: hides the skill camera, cancels
    /// auto pathing and notifies its listener with state 1, then skips any active guide.
    /// </summary>
    static private void oldCode() {
        UISceneManager.Instance.RoleSkillCamera.gameObject.SetActive(false);

        PlayZone playZone = PlayZone.GetInstance();
        
        if (null != playZone && null != playZone.scene)
        {
            //--清除自动寻路的锁定对象
            playZone.scene.CancelAutoFindRoad(true);
            if (playZone.scene.AutoFindRoadDecoNotify != null && playZone.scene.AutoFindRoadDecoNotify != null)
            {
                playZone.scene.AutoFindRoadDecoNotify(playZone.scene, new StateNotifyEventArgs()
                {
                    state = 1,
                });
            }
        }

        //--关闭引导
        UserHelpManager.Instance.OnSkipGuide();
    }

    static public void EnterReconnection(float time,ReconnectionEventHandler m_DPSelectedItem)
    {
        ReconnectionUI tmUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_ReconnectionUI) as ReconnectionUI;
        // Once the dialog is on screen, further calls change nothing.
        if (tmUI != null && tmUI.isOpen())
        {
            return;
        }
        Global.g_nReconnTimes += 1;
        Super.ShowReconnectNetWaiting();

      
        if (m_DPSelectedItem != null)
        {
            // Example with time 10: the automatic reconnect fires at 2 seconds and the dialog
            // opens at 12 seconds; if CleanReconnectionInfo ran first, the timer is null and
            // neither happens.
            UIHelper.DelayInvoke(2, (object sender, EventArgs e) =>
            {
                if (netReconnectoinTimer != null)
                    m_DPSelectedItem(null, new ReconnectionEventArgs { BtnEvent = BTN_EVENT_ID_RECONNECT, NetFlag = NET_FLAG_IMMEDIATE_RECONNECTION, BtnIsClick = false });
            });
        }

        // Only the first call of an attempt arms the timer; later calls while it is pending still
        // count and can schedule another automatic reconnect.
        if (netReconnectoinTimer == null)
        {
            oldCode();

            netReconnectoinTimer = UIHelper.DelayInvoke(time + 2,(object sender, EventArgs e) =>
            {
                if (netReconnectoinTimer != null)
                {
                    // Cleared before the dialog opens, so the next drop starts a fresh attempt.
                    netReconnectoinTimer = null;

                    ShowRecoonectionDialog(m_DPSelectedItem);
                    Super.HideNetWaiting();
                }
            });
        }
    }

    static public void CleanReconnectionInfo(){
        
        if (netReconnectoinTimer != null)
        {
            // Stops and detaches the pending timer so its callback cannot open the dialog after
            // the connection is back.
            netReconnectoinTimer.Stop();
            netReconnectoinTimer.Dispose();
            netReconnectoinTimer.Tick = null;
            netReconnectoinTimer = null;
        }

        Global.g_nReconnTimes = 0;
        ReconnectionUI.isNeedReconnection = true;
        ReconnectionUI tmUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_ReconnectionUI) as ReconnectionUI;
        if (tmUI != null && tmUI.isOpen())
        {
            DalbeNo.UI(E_UIWindows_Type.E_UIWindow_ReconnectionUI, false);
        }
    }

    static public void ShowRecoonectionDialog(ReconnectionEventHandler m_DPSelectedItem)
    {

        DalbeNo.UI(E_UIWindows_Type.E_UIWindow_ReconnectionUI, true);
        ReconnectionUI tmUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_ReconnectionUI) as ReconnectionUI;
        if (tmUI != null && tmUI.isOpen())
        {
            U3DUtils.AddChild(GameAppRoot.m_MainGame.SpecialStage.gameObject, tmUI.aTmUIPanel.gameObject);
        }
        if (tmUI != null)
            tmUI.m_part.SetListener(m_DPSelectedItem);
    }
}
