/*
 * An info panel for a territory contest scene, fed from outside in two ways. The static
 * qizhiPosData setter stores a flag position and writes "x,y" to the QiZhiPos label of the open
 * instance. SetSceneInfo fills in the territory name, guild name, head counts and flag-holding
 * time, using config rows looked up by LingDiID. A position set while the panel is closed is
 * stored but not written to any label, and Close resets both values to null.
 */
using Server.Data;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 争霸信息栏
/// </summary>
public class ShenYuanZhengBaInfoLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public ShenYuanZhengBaInfoLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_ShenYuanZhengBa_InfoUI;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_MainUIClose;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = false;
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_SHENYUANZHENGBAINFO_PATH);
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

    private static KFLDQiZhiPos m_QiZhiPosData;

    /// <summary>
    /// 旗帜的位置(界面打开时由数据管理器更新), 显示在打开着的界面上
    /// </summary>
    public static KFLDQiZhiPos qizhiPosData
    {
        get { return m_QiZhiPosData; }
        set
        {
            m_QiZhiPosData = value;
            // The label is written only when the value is non-null and an instance exists and is
            // open. A null value only clears the stored field and leaves the label text as it was.
            ShenYuanZhengBaInfoLogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ShenYuanZhengBa_InfoUI) as ShenYuanZhengBaInfoLogic;
            if (value != null && logic != null && logic.isOpen())
            {
                logic.GetLabel("QiZhiPos").text = string.Format("{0},{1}", value.PosX, value.PosY);
            }
        }
    }

    /// <summary>
    /// 最近一次的场景信息
    /// </summary>
    public KFLDSceneSimpleInfo SceneInfo;

    /// <summary>
    /// 场景信息更新了: 领地, 夺得旗帜的战盟, 场景里的人数(领地的人数上限)和本战盟的人数, 旗帜已占领的时间(要占领的时间)
    /// </summary>
    public void SetSceneInfo(KFLDSceneSimpleInfo info)
    {
        SceneInfo = info;
        // Either config row may be missing. The labels then fall back to an empty name and to 0
        // for the people limit and the target time.
        ShenYuanZhengBaVO vo = ShenYuanZhengBaVO.GetDataByID(info.LingDiID);
        ZhengBaInfoVO infoVO = ShenYuanZhengBaVO.GetZhengBaInfoVOByID(info.LingDiID);
        GetLabel("LingDiName").text = vo != null ? vo.NameTextShow : string.Empty;
        // An empty or null guild name shows the localized STR_ZANWUZHANMENG24 text instead.
        GetLabel("BangHuiName").text = string.IsNullOrEmpty(info.BangHuiName) ? TMLocalization.Get("STR_ZANWUZHANMENG24") : info.BangHuiName;
        GetLabel("RoleNum").text = string.Format("{0}/{1}", info.CurrentNum, infoVO != null ? infoVO.Max_people : 0);
        GetLabel("MyNum").text = info.MyNum.ToString();
        // Held seconds are (corrected local time minus takeTick) / 1000, clamped at 0. For
        // example, takeTick 1000000 and a current time of 1065500 give 65. A takeTick of 0 or
        // below shows 0.
        long takeSecs = info.takeTick > 0 ? System.Math.Max(0, (Global.GetCorrectLocalTime() - info.takeTick) / 1000) : 0;
        GetLabel("QiZhiTime").text = string.Format("{0}/{1}", UIHelper.FormatSecs1(takeSecs, "-"), UIHelper.FormatSecs1(infoVO != null ? infoVO.Target_time : 0, "-"));
    }

    public override void Close()
    {
        // Clearing goes through the property setter, which touches no label because the value is
        // null.
        qizhiPosData = null;
        SceneInfo = null;
        base.Close();
    }
}
