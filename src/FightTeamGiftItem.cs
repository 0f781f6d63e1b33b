/*
 * Shows one guild gift entry and its state. State 0 shows the get button, the coloured sprite and
 * a live countdown to expiry one day after the given time. Any other state shows the look button,
 * the grey sprite and fixed status text.
 */
using System;
using Server.Data;
using UnityEngine;

public class FightTeamGiftItem : MonoBehaviour
{
	public string PlayerName = string.Empty;

	public UILabel Lbl_MemberName;

	public UILabel Lbl_GiftState;

	public UISprite Spr_Gift;

	public UISprite Spr_GiftGrey;

	public TMButton Btn_Get;

	public TMButton Btn_Look;

	public long HongBaoId;

	public int MaxHongBaoCount;

	public bool isGuoQi;

	public int HongbaoSate;

	private long CurrentTme;

	public void SetHongBaoState(int state, long mTime)
	{
		this.HongbaoSate = state;
		// Cancelled first so repeated calls never stack a second one-second timer.
		base.CancelInvoke("TickOut");
		this.Btn_Get.gameObject.SetActive(state == 0);
		this.Btn_Look.gameObject.SetActive(state != 0);
		this.Spr_Gift.gameObject.SetActive(state == 0);
		this.Spr_GiftGrey.gameObject.SetActive(state != 0);
		if (state == 0)
		{
			// mTime times 10000 gives DateTime ticks, so mTime is read as milliseconds counted
			// from the DateTime epoch.
			DateTime timeSpam = new DateTime(mTime * 10000L);
			timeSpam = timeSpam.AddDays(1.0);
			DateTime now = DateTime.Now;
			TimeSpan timeSpan = timeSpam - now;
			if (timeSpan.TotalSeconds > 0.0)
			{
				this.CurrentTme = (long)timeSpan.TotalSeconds;
				// With zero initial delay the first tick runs at once and subtracts one, so 3600
				// seconds first shows as 3599.
				base.InvokeRepeating("TickOut", 0f, 1f);
			}
			else
			{
				this.Lbl_GiftState.text = UIConst.Color_Str_Normal + TMLocalization.Get("STR_JULIGUOQI5821") + UIConst.Color_Str_Red + TMLocalization.Get("STR_YIGUOQI630");
			}
		}
		else if (state == 1)
		{
			this.Lbl_GiftState.text = UIConst.Color_Str_Normal + TMLocalization.Get("STR_HONGBAOZHUANGTAI5822") + UIConst.Color_Str_Red + TMLocalization.Get("STR_TASK_DAILYTASK_ALREAD_GET");
		}
		else
		{
			this.Lbl_GiftState.text = UIConst.Color_Str_Normal + TMLocalization.Get("STR_HONGBAOZHUANGTAI5822") + UIConst.Color_Str_Red + TMLocalization.Get("STR_YIQIANGWAN5823");
		}
	}

	private void TickOut()
	{
		this.CurrentTme -= 1L;
		if (this.CurrentTme > 0L)
		{
			this.Lbl_GiftState.text = UIConst.Color_Str_Normal + TMLocalization.Get("STR_JULIGUOQI5821") + UIHelper.FormatSecs2(this.CurrentTme);
			return;
		}
		// Clamped to zero and the timer stopped, then the label switches to the same expired text
		// SetHongBaoState uses.
		this.CurrentTme = 0L;
		base.CancelInvoke("TickOut");
		this.Lbl_GiftState.text = UIConst.Color_Str_Normal + TMLocalization.Get("STR_JULIGUOQI5821") + UIConst.Color_Str_Red + TMLocalization.Get("STR_YIGUOQI630");
	}
}
