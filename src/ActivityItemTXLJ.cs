/*
 * Keeps the parent's hiding of the description but reworks the rest. Server info is also requested
 * from TieXueLuJingManager. Join acts like a row click unless Global.IsForbidFun(302) is true. The
 * button always shows the STR_Tips_ChaKan text, and no red dot is registered.
 */
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;

public class ActivityItemTXLJ : ActivityItemBHZG {
    private bool isMatching = false;

	public ActivityItemTXLJ(UnityEngine.GameObject go) : base(go) {
        itemGo.itemBase = this;
    }

    public override void RequestServerInfo()
    {
        base.RequestServerInfo();
        TieXueLuJingManager.RequestServerInfo();
    }

    public override void OnJoinBtnClick()
    {
        if (Global.IsForbidFun(302))
        {
            return;
        }

        OnItemClick();
    }

    public override void RefreshUI(string param="")
    {
        isMatching = TieXueLuJingManager.IsSignUp;
        JoinBtn.Text = TMLocalization.Get("STR_Tips_ChaKan");
    }

    public override void RegHongDian() { }

    public override void UnRegHongDian() { }
}
