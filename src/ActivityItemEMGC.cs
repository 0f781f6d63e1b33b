using UnityEngine;
using AldaRix.UIEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;
using Server.Data;
using AldaRix.Common;

/// <summary>
/// Row of the devil square (恶魔广场): the entries of the player's level bracket (the activity's
/// count plus the VIP extra); the button opens the devil square window.
/// </summary>
public class ActivityItemEMGC : ActivityItemBase
{
    private int m_MaxEnterNum = 0;
    private int m_EnterNum = 0;

    public ActivityItemEMGC(GameObject go)
        : base(go)
    {
        itemGo.itemBase = this;
    }

    public override void OnDataChanged()
    {
        base.OnDataChanged();
        if (isOpen)
        {
            JoinBtn.Text = TMLocalization.Get("STR_QIANWANG78");
            ActivityAllVO vo = GetLevelVO();
            m_MaxEnterNum = vo != null ? vo.ActivityTime + VipManager.GetVIPEMoGuangChang() : 0;
            RefreshUI();
        }
    }

    public override void RefreshUI(string param = "")
    {
        base.RefreshUI(param);
        // param is "key:entered", as the blood castle row reads it.
        if (!string.IsNullOrEmpty(param))
        {
            string[] fields = param.Split(':');
            if (fields.Length > 1)
            {
                m_EnterNum = Global.SafeConvertToInt32(fields[1]);
            }
        }
        UpdateTimesInfo(m_EnterNum, m_MaxEnterNum, string.Empty);
    }

    public override void OnJoinBtnClick()
    {
        base.OnJoinBtnClick();
        OnItemClick();
    }

    /// <summary>
    /// 进入恶魔广场: the same checks and entry request as the blood castle (needed goods, paying
    /// for the missing ones, then entering the activity's map).
    /// </summary>
    public static void EnterFubenHandler(ActivityAllVO activityAllVo)
    {
        ActivityItemXSCB.EnterFubenHandler(activityAllVo);
    }

    /// <summary>
    /// The devil square row of the player's level: the first bracket holding the level, or the
    /// first one for a player below all brackets.
    /// </summary>
    private ActivityAllVO GetLevelVO()
    {
        ListView<ActivityAllVO> list = ActivityShowUIBaseLogic.GetVoData(ActivityTeamType.EMoGuangChang);
        if (list == null || list.Count <= 0)
        {
            return null;
        }
        int level = Global.Data.roleData.Level;
        for (int i = 0; i < list.Count; i++)
        {
            if ((level >= list[i].MinLevel && level <= list[i].MaxLevel) || level < list[0].MinLevel)
            {
                return list[i];
            }
        }
        return null;
    }
}
