using UnityEngine;
using AldaRix.UIEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;
using Server.Data;

/// <summary>
/// Tower row shared by the climbing towers: the cleared floor and the sweeps used come from the
/// tower progress the server pushes (ClimbingTowerDataManager); the tower is chosen by
/// CurrentTowerType.
/// </summary>
public abstract class ActivityItemCLIMTOWER : ActivityItemBase
{
    public ActivityItemCLIMTOWER(GameObject go)
        : base(go)
    {
        itemGo.itemBase = this;
    }

    /// <summary>
    /// 爬塔类型 (ClimbingTowerDataManager key)
    /// </summary>
    public abstract int CurrentTowerType();

    public override void OnDataChanged()
    {
        base.OnDataChanged();
        if (isOpen)
        {
            JoinBtn.Text = TMLocalization.Get("STR_Tips_ChaKan");
            ContentLb.gameObject.SetActive(true);
            RefreshUI();
        }
    }

    public override void RefreshUI(string param = "")
    {
        base.RefreshUI(param);
        ClimbingTowerData data = ClimbingTowerDataManager.GetClimbingTowerDataByType(CurrentTowerType());
        ShowProgress(data != null ? data.passLayerCount : 0, data != null ? data.sweepTimes : 0);
    }

    /// <summary>
    /// 扫荡结束: times is the number of sweeps used today, as the server reports it.
    /// </summary>
    public void OnSaoDangOver(int times)
    {
        ClimbingTowerData data = ClimbingTowerDataManager.GetClimbingTowerDataByType(CurrentTowerType());
        ShowProgress(data != null ? data.passLayerCount : 0, times);
    }

    private void ShowProgress(int passLayer, int sweepTimes)
    {
        ClimbingTowerVO vo = ClimbingTowerDataManager.GetClimbingTowerVOByType(CurrentTowerType());
        int totalSweep = vo != null ? vo.SweepTimes : 0;
        ContentLb.text = string.Format(TMLocalization.Get("STR_SAODANGCISHU5361"), sweepTimes, totalSweep);
        ContentLb1.gameObject.SetActive(true);
        ContentLb1.text = string.Format(TMLocalization.Get("STR_DANGQIANTONGGUANCENG5362"), passLayer);
        // A tower can always be entered again, so the row never sorts as finished.
        reminTime = 1;
    }

    public override void OnJoinBtnClick()
    {
        base.OnJoinBtnClick();
        OnItemClick();
    }
}
