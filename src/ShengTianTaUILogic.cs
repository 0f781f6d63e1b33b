/*
 * Supplies the Sheng Tian Ta tower's specific values to ClimbingTowerBaseLogic: its layer
 * background images, window type, tower type 60, activity team type, prefab path and function id
 * 356. It also picks dungeon id groups from a system parameter and adjusts the info grid, hint
 * button and help panel layout.
 */
using UnityEngine;

public class ShengTianTaUILogic : ClimbingTowerBaseLogic
{
    protected override string MaxLayerNetImageURL => "NetImages/GameRes/MU2Images/ShengTianTa/ShengTianTaDi_2.png";
    protected override string NormalLayerNetImageURL => "NetImages/GameRes/MU2Images/ShengTianTa/ShengTianTaDi.png";
    public override int StartIdxOffset()
    {
        return 1;
    }

    public override AldaRix.UIEngine.E_UIWindows_Type UIWinowsType()
    {
        return AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_ShengTianTa;
    }

    public override int CurrentTowerType()
    {
        return 60;
    }

    public override AldaRix.GameEngine.Logic.ActivityTeamType CurrentActivityTeamType()
    {
        return AldaRix.GameEngine.Logic.ActivityTeamType.ShengTianTa;
    }

    public override string GetUIPrefabName()
    {
        return UIConst.UI_ShengTianTa_PATH;
    }

    public override int CurrentGongNengIDs()
    {
        return 356;
    }

    public override string[] GetClimbingTowerFuBenID(int groupIndex)
    {
        // Groups are separated by '|' and ids by ','; the index is clamped into range, so
        // "a,b|c,d" with index 5 or -1 yields ["c","d"] or ["a","b"].
        string raw = ConfigSystemParam.GetSystemParamByName("ShengGuangTaFenZu", true);
        string[] splits = raw.Split('|');

        if (splits == null || splits.Length <= 0)
        {
            return null;
        }
        if (groupIndex < 0)
        {
            groupIndex = 0;
        }
        if (groupIndex >= splits.Length - 1)
        {
            groupIndex = splits.Length - 1;
        }

        return splits[groupIndex].Split(',');
    }

    /// <summary>
    /// The grid and position overrides run after the base initialization.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        m_InfoGrid.GetComponent<UIGrid>().cellHeight = 30.0f;
        m_InfoGrid.transform.localPosition = new Vector3(-430.0f, 0f, 0f);
    }

    protected override void InitializeComponent_Local()
    {
        m_BtnHint.transform.localPosition = new Vector3(0f, 186f, 300f);
        m_HelpPanel.transform.Find("bg").GetComponent<UISprite>().width = 660;
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        base.OnUILoadFinish(bSuccess);
    }

    public override void Close()
    {
        // Skips base.Close when the window is not open.
        if (!m_bIsOpen)
        {
            return;
        }
        base.Close();
    }
}
