/*
 * Shows the shared counter MoBaiLogic.MoBaiTime as mm:ss text and as slider fill out of 600
 * seconds. Once the layout loads, TickProc runs once per second, advances the shared counter and
 * redraws both widgets. Close stops that coroutine through the panel before base cleanup. The
 * Award button asks the game to stop the activity.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Network;
using Server.Data;
using AldaRix.Common;

public class MoBaingLogic : TMUIBase {

    private const string Award = "Award";
    private const string time = "time";
    private const string ExpBar = "ExpBar";

    private TMButton m_Award;
    private UILabel m_time;
    private UISlider m_ExpBar;

    public MoBaingLogic():base()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_Mobaing;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = false;
        if (isOpen())
            Close();
        base.Open();
        LoadUIByPath(UIConst.UI_MOBAING_PATH);
        OpenForm();

    }


    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        GetComponent();
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {

        if (aTmUIPanel != null)
        {
            StartCoroutine(TickProc(), "MoBaingLogic.TickProc", false);
        }
        // Visibility is decided once at load. The coroutine does not hide the button when the
        // counter later reaches 600.
        m_Award.gameObject.SetActive(MoBaiLogic.MoBaiTime < 600L);
    }
    public override void Close()
    {
        Reset();
        base.Close();
    }

    private void GetComponent() 
    { 
        m_Award = GetTMButton(Award);
        m_time = GetLabel(time);
        m_ExpBar = GetSlider(ExpBar);
        m_Award.MouseLeftButtonUp = new ButtonUpEventHandler(OnClickStopMoBai);
    }
    private void Reset()
    {
        
        if (aTmUIPanel!=null)
        {
            aTmUIPanel.StopAllCoroutines();
        }
    }
    private void OnClickStopMoBai(GameObject go) 
    {
        GameInstance.Game.StopMoBai();
    }
    IEnumerator TickProc()
    {
        while (true)
        {
            // The counter advances only while it is below 600 and admireType is non-zero. With
            // admireType 0 the loop redraws the same value each second.
            if (MoBaiLogic.MoBaiTime < 600L&&MoBaiLogic.admireType !=  0)
                MoBaiLogic.MoBaiTime += 1;
            long minTime = MoBaiLogic.MoBaiTime/60;
            long secTime = MoBaiLogic.MoBaiTime%60;
            // Pads to two digits: 125 seconds gives minTime 2 and secTime 5, so the text is
            // "02:05" and the slider value is 125/600, about 0.21.
            string minStr = minTime/10 > 0 ? (string.Empty + minTime) : ("0" + minTime);
            string secStr = secTime / 10 > 0 ? (string.Empty + secTime) : ("0" + secTime);
            m_time.text = minStr + ":" + secStr;
            m_ExpBar.value = MoBaiLogic.MoBaiTime*1f/600f;
            
            // Ends at 600 (shown as "10:00" with a full bar) or on a negative value. Otherwise it
            // waits one second.
            if (MoBaiLogic.MoBaiTime < 0 || MoBaiLogic.MoBaiTime >= 600L)
            {
                yield break;
            }
            else
            {
                yield return new WaitForSeconds(1);
            }
        }
	}
}
