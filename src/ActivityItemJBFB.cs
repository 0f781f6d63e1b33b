using UnityEngine;
using AldaRix.UIEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using Server.Data;

/// <summary>
/// Row of TanLanDongKu (贪婪洞窟, the gold dungeon): entries used today against the dungeon's daily entries plus the VIP extra,
/// from the dungeon data the server sends (FUBENDATA / FUBENALLDATA refresh it).
/// </summary>
public class ActivityItemJBFB : ActivityItemBase
{
    public ActivityItemJBFB(GameObject go)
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
            RefreshUI();
        }
    }

    public override void RequestServerInfo()
    {
        base.RequestServerInfo();
        GameInstance.Game.SpriteQueryFubenInfo();
    }

    public override void RefreshUI(string param = "")
    {
        base.RefreshUI(param);
        FuBenVO fubenvo = FuBenVO.GetFuBenVOById(Data.HuoDongMap);
        if (fubenvo == null)
        {
            return;
        }
        FuBenData fubenData = Global.GetFuBenData(Data.HuoDongMap);
        int enterNum = fubenData != null ? Mathf.Max(0, fubenData.EnterNum) : 0;
        // A negative EnterNumber means no daily limit.
        int total = fubenvo.EnterNumber < 0 ? -1 : fubenvo.EnterNumber + VipManager.GetJinBiFuBenExternNumByVip();
        UpdateTimesInfo(enterNum, total, string.Empty);
    }

    public override void OnJoinBtnClick()
    {
        base.OnJoinBtnClick();
        OnItemClick();
    }
}
