/*
 * Wing leaderboard built on the shared rank window. It requests the ChiBang ranking and keeps the
 * order the data arrives in. Each row shows a wing-level title and two values through a format
 * string, and a selection shows only the wing model.
 */
using AldaRix;
using AldaRix.UIEngine;
using Server;
using Server.Data;
using UnityEngine;
public class RankWingUILogic : RankUILogic
{
    #region 初始化
    public RankWingUILogic() { }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_Rank_Wing;
    }

    /// <summary>
    /// 获取每一条记录title
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    protected override string GetItemContentTitle(PaiHangItemData data) {
        return TMLocalization.Get("STR_CHIBANGDENGJI6622");
    }
    /// <summary>
    /// 获取每一条记录内容
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    protected override string GetItemContent(PaiHangItemData data) {
        return string.Format(TMLocalization.Get("STR_JIEXING5634"), data.Val1, data.Val2);
    }
    /// <summary>
    /// 获取刷新规则描述
    /// </summary>
    /// <returns></returns>
    protected override string GetRefreshRuleStr() {
        return TMLocalization.Get("STR_CHIBANGPAIXINGBANGSHI6623");
    }

    /// <summary>
    /// Shows only the wing view and destroys its old children. It then resolves the model ID from
    /// the role's WingID and occupation and loads that wing.
    /// </summary>
    protected override void RefreshShowModel(RoleData4Selector _data)
    {
        this.renWuModalShow.gameObject.SetActive(false);
        this.chiBangModalShow.gameObject.SetActive(true);
        this.shengHuiModalShow.gameObject.SetActive(false);
        if (null != renWuModalShow)
        {
            chiBangModalShow.ClearAllChildren();
            int _childCount = chiBangModalShow.transform.childCount;
            for (int i = 0; i < _childCount; ++i)
            {
                Object.Destroy(chiBangModalShow.transform.GetChild(i).gameObject);
            }
        }
        int _wingID = ITopListUI.instance.GetChiBangGLGoods(_data.MyWingData.WingID, _data.Occupation);
        MUDebug.LogWarning(" 翅膀真实id是： " + _wingID);
        UIHelper.LoadWingsRes(chiBangModalShow, _wingID, 180f, 0.005f, 0, true);
    }

    protected override void RequestRankData() {
        ITopListUI.instance.GetRankListByType(ITopListUI.RankType.ChiBang);
    }

    /// <summary>
    /// Left empty, so ranks follow the order in which entries arrive.
    /// </summary>
    protected override void SortListItem(PaiHangData data)
    {
    }
    #endregion
}
