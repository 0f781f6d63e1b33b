/*
 * Drives one boss entry in a list: it binds to the boss config row of its data, shows a tip marker
 * and sets a normal, dead or locked look. When the boss has a tip type (HongDian > 0) and the
 * player's level meets ConfigMisc.GetBossUnionLevel, Start registers RefreshHongDian with
 * ActivityTipManager. OnDestroy repeats the same test to decide whether to unregister it.
 */
using UnityEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine;


public class ActivityBossItemUI : MonoBehaviour
{
    public enum BossState
    {
        Normal,
        Die,
        Locked
    }

    public GameObject selectObj;
    public ShowNetImage icon;
    public UILabel bossName;
    public GameObject tip;
    public GameObject die;
    public GameObject lockGo;

    /// <summary>
    /// Must be assigned before Start runs; infoVO is looked up from its BossId.
    /// </summary>
    public ActivityAllVO data;
    private BossInfoVO infoVO;

    void Start()
    {
        infoVO = null != data ? ConfigVO<BossInfoVO>.Instance.GetData(data.BossId) : null;
        if (null != infoVO && infoVO.HongDian > 0)
        {
            int mLevelReq = ConfigMisc.GetBossUnionLevel(infoVO.ID, 0);
            if (null != Global.Data && null != Global.Data.roleData
                && Global.Data.roleData.Level >= mLevelReq)
            {
                ActivityTipManager.RegActivityTipItem(infoVO.HongDian, RefreshHongDian);

            }
        }
        // Sets the initial tip: it is shown only when ConfigMisc.IsBossSelected is true and the
        // tip type is currently active.
        if (null != data && null != infoVO)
        {
            bool bSelected = ConfigMisc.IsBossSelected(infoVO.HongDian);
            bool bDead = ActivityTipManager.IsActive((ActivityTipTypes)infoVO.HongDian);
            tip.SetActive(bSelected ? bDead : false);
        }

    }

    /// <summary>
    /// Tip-change callback that resolves infoVO lazily if it is still null. It shows the tip when e
    /// is active and the boss is selected, and sets Normal when e is active or Die when it is not.
    /// </summary>
    void RefreshHongDian(int type, ActivityTipItem e)
    {
        if (null != data && null == infoVO)
        {
            infoVO = ConfigVO<BossInfoVO>.Instance.GetData(data.BossId);
        }

        if (null != tip)
        {
            tip.SetActive(e.IsActive && ConfigMisc.IsBossSelected(infoVO.HongDian));
            if (!e.IsActive)
                SetState(BossState.Die);
            else
                SetState(BossState.Normal);
        }
    }

    void OnDestroy()
    {
        if (null == infoVO && null != data)
        {
            infoVO = ConfigVO<BossInfoVO>.Instance.GetData(data.BossId);
        }

        if (null != infoVO && infoVO.HongDian > 0)
        {
            int mLevelReq = ConfigMisc.GetBossUnionLevel(infoVO.ID, 0);
            if (null != Global.Data && null != Global.Data.roleData
                && Global.Data.roleData.Level >= mLevelReq)
            {
                ActivityTipManager.UnRegActivityTipItem(infoVO.HongDian, RefreshHongDian);

            }
        }
    }
    /// <summary>
    /// Each state sets all three visuals. Normal shows full colour with no overlays, Die grays the
    /// icon and shows die, and Locked grays the icon and shows lockGo.
    /// </summary>
    public void SetState(BossState state)
    {
        switch (state)
        {
            case BossState.Normal:
                icon.ToGrayBitmap = false;
                die.SetActive(false);
                lockGo.SetActive(false);
                break;
            case BossState.Die:
                icon.ToGrayBitmap = true;
                die.SetActive(true);
                lockGo.SetActive(false);
                break;
            case BossState.Locked:
                icon.ToGrayBitmap = true;
                die.SetActive(false);
                lockGo.SetActive(true);
                break;
        }
    }
}
