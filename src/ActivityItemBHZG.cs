/*
 * Specializes an activity entry for a matching activity. The join button toggles sign-up through
 * WangZheXiaGuManager. RefreshUI sets the button caption from IsSignUp. The description is hidden
 * while the activity is open, and the red dot follows the BingHuo tip state.
 */
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;
using UnityEngine;

public class ActivityItemBHZG : ActivityItemBase {
	private bool isMatching = false;

	public ActivityItemBHZG(GameObject go) : base(go) {
		// Repeats the back-link the base constructor already set.
		itemGo.itemBase = this;
	}

	public override void OnDataChanged()
	{
		base.OnDataChanged();
        if (isOpen)
        {
            //如果活动开启了 此处隐藏描述信息
			ContentLb.gameObject.SetActive(false);
		}
	}

	public override void RegHongDian() {
        ActivityTipManager.RegActivityTipItem(ActivityTipTypes.BingHuo, delegate (int s, ActivityTipItem e) {
            HongDian.SetActive(e.IsActive);
        });
    }

    public override void UnRegHongDian()
	{
		ActivityTipManager.RegActivityTipItem(ActivityTipTypes.BingHuo, null);
	}

    public override void OnJoinBtnClick()
    {
        base.OnJoinBtnClick();
		// Requests joining when not matching and cancelling when matching, using the state cached
		// at the last RefreshUI.
		WangZheXiaGuManager.RequestJoin(!isMatching);
	}

	public override void RefreshUI(string param = "")
	{
		base.RefreshUI(param);

		isMatching = WangZheXiaGuManager.IsSignUp;
		if (isMatching)
		{
			JoinBtn.Text = TMLocalization.Get("STR_QUXIAOPIPEI1006");
        }
		else
		{
			JoinBtn.Text = TMLocalization.Get("STR_ZIDONGPIPEI34");
		}
    }

	
}
