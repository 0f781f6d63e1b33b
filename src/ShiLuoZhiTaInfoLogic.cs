/*
 * An info panel for the tower. A static helper maps a copy map ID to a floor number using the
 * first value of ConfigSystemParam.GetPataIndexRange. SetInfoParam stores a rating number and
 * shows it on a label. OnLeaveClick runs a fixed NPC script.
 */
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine;
using System;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 失落之塔信息
/// </summary>
public class ShiLuoZhiTaInfoLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public ShiLuoZhiTaInfoLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_ShiLuoZhiTaInfo;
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
        LoadUIByPath(UIConst.UI_SHILUOZHITAINFO_PATH);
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

    /// <summary>
    /// 副本(地图)ID 是第几层：按失落之塔的副本ID范围，第一层为 1
    /// </summary>
    public static int GetStepByID(int fuBenID)
    {
        int min = 0;
        // Any exception while reading the range falls back to 0, which makes every ID return 0.
        try
        {
            min = ConfigSystemParam.GetPataIndexRange()[0];
        }
        catch (Exception)
        {
            min = 0;
        }
        if (min <= 0 || fuBenID < min)
        {
            return 0;
        }
        // Floor is ID minus min plus 1; for example, min 5000 and ID 5002 give floor 3. IDs below
        // min, or a min of 0 or less, give 0. No upper bound is checked.
        return fuBenID - min + 1;
    }

    /// <summary>
    /// 关卡评定的数值(击杀数减去用时等)
    /// </summary>
    public int InfoParam;

    /// <summary>
    /// 更新关卡评定的数值
    /// </summary>
    public void SetInfoParam(int value)
    {
        InfoParam = value;
        UILabel lbl = GetLabel("InfoParam_Lbl");
        if (lbl != null)
        {
            lbl.text = value.ToString();
        }
    }

    /// <summary>
    /// 结算界面的离开：离开副本
    /// </summary>
    public void OnLeaveClick(int btn)
    {
        // btn is not read, so the same script runs whichever button was pressed.
        GameInstance.Game.SpriteRunNPCScript(1000000, 10);
    }
}
