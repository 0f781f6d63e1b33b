/*
 * Shows a progress tip for the role's timed ChuanGong session. Open closes instead of showing when
 * the role has no ChuanGongData. OnUILoadFinish works out the start time by taking the configured
 * duration away from the session's end time. Update then advances the clock by each frame's delta,
 * fills the foreground sprite and percent label, and closes the tip at completion.
 * CanCloseChuanGongTip lets other code ask whether the session is over.
 */
using AldaRix.UIEngine;
using AldaRix.GameEngine.Logic;
using UnityEngine;
using Server.Data;
public class ChuanGongTipUILogic : AldaRix.UIEngine.TMUIBase
{
    #region 继承自基类的接口
    #region 控件名字
    //内容框
    protected const string n_Foreground = "Foreground";
    protected const string n_Name = "Name";
    protected const string n_ProgressLabel = "ProgressLabel";

    protected UISprite m_Foreground;
    protected UILabel m_Name;
    protected UILabel m_ProgressLabel;

    #endregion
    #endregion

    #region 重载接口
    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindow_ChuanGong;
    }
    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_MainUICloseTop;
    }
    public override void Open() 
    {
        if (Global.Data.roleData.ChuanGongData == null)
        {
            this.Close();
            return;
        }

        if (isOpen()) 
            Close();
        m_bIsFullScreenUI = false;
        base.Open();
        LoadUIByPath(UIConst.UI_ChuanGongiTip_PATH);
        OpenForm(); 
    }
    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        GetComponent();
    }
    protected override void OnUILoadFinish(bool bSuccess)
    {
        m_Foreground.fillAmount = 0;
        m_ProgressLabel.text = "0%";

        // Local time and EndTime are both divided by 1000 before they are compared against
        // TotalChuanGongTimes; with no data the bar starts at zero with the full duration ahead.
        currentTime = Global.GetCorrectLocalTime() / 1000;
        var chuanGongData = Global.Data.roleData.ChuanGongData;
        if (chuanGongData != null)
        {
            endTime = chuanGongData.EndTime / 1000;
            startTime = endTime - TotalChuanGongTimes;
        }
        else
        {
            endTime = currentTime + TotalChuanGongTimes;
            startTime = currentTime;
        }
        // Example: duration 60 and end 1000 give a start of 940; at a current time of 970 the
        // label reads 30*100/60 = 50%.
        m_ProgressLabel.text = string.Format("{0}%", (int)(currentTime - startTime) * 100 / (TotalChuanGongTimes));
    }
    public override void Close() 
    {
        base.Close();
    }
    /// <summary>
    /// 是否能够关闭传功Tip界面
    /// </summary>
    public static bool CanCloseChuanGongTip()
    {
        if (Global.Data.roleData.ChuanGongData == null)
        {
            return true;
        }
        else
        {
            // Both sides are divided by 1000 first, so the tip counts as closable only once local
            // time has passed the end at that scale.
            return  Global.GetCorrectLocalTime() / 1000 > Global.Data.roleData.ChuanGongData.EndTime / 1000;
        }
    }
    /// <summary>
    /// 获取控件
    /// </summary>
    private void GetComponent()
    {
        m_Foreground = GetSprite(n_Foreground);       
        m_Name = GetLabel(n_Name);
        m_ProgressLabel = GetLabel(n_ProgressLabel);
    }

    #endregion

    /// <summary>
    /// -1 marks a value not yet read; after the first read the config value is cached for all
    /// instances.
    /// </summary>
    private static int _TotalChuanGongTimes = -1;
    /// <summary>
    /// 传功时长
    /// </summary>
    public static int TotalChuanGongTimes
    {
        get
        {
            if (_TotalChuanGongTimes == -1)
            {
                _TotalChuanGongTimes = ConfigSystemParam.GetSystemParamIntNumByName("ChuanDaoTimes");
            }
            return _TotalChuanGongTimes;
        }
    }
    /// <summary>
    /// Adds up deltaTime from the moment this object is created, giving a second limit beside the
    /// start/end proportion.
    /// </summary>
    float times = 0;
    double startTime;
    double endTime;
    double currentTime;

    public override void Update(float deltaTime)
    {
        times += deltaTime;
        currentTime += deltaTime;
        var proportion = (currentTime - startTime) / TotalChuanGongTimes;
        // Reaching the end time or running for the full duration closes the tip. Otherwise the
        // sprite fill is the fraction and the label shows its truncated percent, so 0.457 shows
        // 45%.
        if (proportion >= 1 || times >= TotalChuanGongTimes)
        {
            Close();
        }
        else 
        {
            m_Foreground.fillAmount = (float)proportion;
            m_ProgressLabel.text = string.Format("{0}%", (int)(100 * m_Foreground.fillAmount));
        }
        
    }
}
