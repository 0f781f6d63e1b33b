/*
 * Drives the info panel for this trial on top of the arena info panel it inherits from.
 * YongZheShiLianManager.RespondRoundData opens it and calls SetTimeInfo and SetShowType for each
 * round phase, and SetEnemyInfo fills the opponent block. Once the UI has loaded, the panel starts
 * in time mode.
 */
using UnityEngine;
using AldaRix.UIEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine;
using Server.Data;

public class YongZheShiLianInfoLogic : JingJiChangInfoLogic
{
    /// <summary>
    /// time matches neither check in SetShowType, so it hides both the PK object and the box
    /// object.
    /// </summary>
    public enum ShowType
    {
        vs, box, time
    }

    public YongZheShiLianInfoLogic()
        : base()
    {
    }

    #region 初始化
    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_YongZheShiLianInfo;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_MainUIClose;
    }
    #endregion

    protected override void OnUILoadFinish(bool bSuccess)
    {
        base.OnUILoadFinish(bSuccess);
        SetShowType(ShowType.time);
    }

    public override void SetEnemyInfo(RoleData roleData)
    {
        this.m_EnemyData = roleData;
        // The enemy is stored both on this instance and in the base class's static field, and the
        // rest of the method reads the static one.
        JingJiChangInfoLogic.m_EnemyRoleData = roleData;
        if (JingJiChangInfoLogic.m_EnemyRoleData != null)
        {
            m_RoleInfo2.SetActive(true);
            string sHeadPath = PathUtils.GetOccupationHeadIcon((int)Global.CalcOriginalOccupationID(JingJiChangInfoLogic.m_EnemyRoleData.Occupation));
            m_RoleIconImg2.ShowImage(sHeadPath);
            m_nameLb2.text = JingJiChangInfoLogic.m_EnemyRoleData.RoleName;

            // Mathf.Lerp clamps its factor to 0..1, so a ratio of 0.5 gives half of MAX_LENGTH.
            float fLfv = JingJiChangInfoLogic.m_EnemyRoleData.LifeV / JingJiChangInfoLogic.m_EnemyRoleData.MaxLifeV;
            m_fg2.width = (int)Mathf.Lerp(0, MAX_LENGTH, fLfv);
        }
        else
        {
            m_RoleInfo2.SetActive(false);
        }
    }

    public void SetTimeInfo(string title, int millTimes)
    {
        m_LblState.text = title;
        m_BoxLblState.text = title;
        // Milliseconds become whole seconds by integer division, so 2500 becomes 2.
        CurrentTimes = millTimes / 1000;
    }

    public void SetShowType(ShowType showType)
    {
        if (m_PKObj != null)
        {
            m_PKObj.SetActive(showType == ShowType.vs);
        }

        if (m_BoxObj != null)
        {
            m_BoxObj.SetActive(showType == ShowType.box);
        }
    }
}
