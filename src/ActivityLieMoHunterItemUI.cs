/*
 * Holds the UI parts of one entry and switches them between a normal look and a locked look.
 */
using UnityEngine;

public class ActivityLieMoHunterItemUI : MonoBehaviour
{
	public enum HunterItemState
	{
		Normal = 0,
		Locked = 1
	}

	private HunterItemState mState = HunterItemState.Locked;

	public GameObject selectObj;

	public ShowNetImage icon;

	public UILabel bossName;

	public GameObject tip;

	public GameObject die;

	public GameObject lockGo;

	public ActivityAllVO data;

	public HunterItemState State
	{
		get
		{
			return mState;
		}
	}

	/// <summary>
	/// Both states hide the die object; Locked greys the icon and shows the lock.
	/// </summary>
	public void SetState(HunterItemState state)
	{
		mState = state;
		switch (state)
		{
		case HunterItemState.Normal:
			icon.ToGrayBitmap = false;
			die.SetActive(false);
			lockGo.SetActive(false);
			break;
		case HunterItemState.Locked:
			icon.ToGrayBitmap = true;
			die.SetActive(false);
			lockGo.SetActive(true);
			break;
		}
	}
}
