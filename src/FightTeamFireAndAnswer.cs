/*
 * Shows a guild fire-and-answer activity panel: the remaining time, participant count, experience
 * rate, answer progress, and buttons to buy a drink or join the answering. SetData stores the
 * server snapshot and must come before Update does anything, because Update returns early while
 * m_data is null. After that, Update refreshes the countdown and the progress label every frame.
 * Drink purchases go through a confirmation box to RequestToDrink. Answers are sent after a delay
 * by a coroutine on aTmUIPanel, which Close stops along with all other coroutines on that panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AldaRix.Common;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;
public class FightTeamFireAndAnswer : TMUIBase
	{
		/// <summary>
		/// One pending answer: it counts as correct only when m_AnswerResult is non-empty and
		/// equals m_AnswerSelect exactly.
		/// </summary>
		public class AnswerData
		{
			public int m_QuestionID = -1;

			public string m_AnswerResult = string.Empty;

			public string m_AnswerSelect = string.Empty;
		}

		protected const string n_DrinkButton = "DrinkButton";

		protected const string n_AnswerButton = "AnswerButton";

		protected const string n_timeLb = "timeLb";

		protected const string n_memberLb = "memberLb";

		protected const string n_expRateLb = "expRateLb";

		protected const string n_procLb = "procLb";

		/// <summary>
		/// Per-member drink limit; it sets the red or white colour of the counter and whether the
		/// drink button is enabled.
		/// </summary>
		public static readonly int MAX_DRINK_PERMEMBER = 5;

		protected TMButton m_DrinkButton;

		protected TMButton m_AnswerButton;

		protected UILabel m_timeLb;

		protected UILabel m_memberLb;

		protected UILabel m_expRateLb;

		protected UILabel m_procLb;

		protected GameObject m_DaTi_effect;

		private BangHuiKaoHuoData m_data;

		private List<KeyValuePair<int, int>> beginTimeList;

		private ListView<ActivityAllVO> m_VoDatas;

		private int PrepareTime;

		private FightTeamFireAndAnswer.AnswerData m_AnswerData;

		private Coroutine cor;

		/// <summary>
		/// Shared by every instance and built only once; it captures no instance state, because
		/// RequestToDrink reads only global role data.
		/// </summary>
		private static UIEventListener.VoidDelegate ctw;

		public FightTeamFireAndAnswer.AnswerData AnswerResult
		{
			get
			{
				return this.m_AnswerData;
			}
			set
			{
				this.m_AnswerData = value;
			}
		}

		public override E_UIWindows_Type UIWinowsType()
		{
			return E_UIWindows_Type.E_UIWindows_FireAndAnswer;
		}

		public override E_UIWindow_Level UIWindowLevel()
		{
			return E_UIWindow_Level.E_UIWindow_Level_MainUIClose;
		}

		/// <summary>
		/// If the window is already open it is closed first, so reopening reloads the layout and
		/// starts from a fresh state.
		/// </summary>
		public override void Open()
		{
			if (base.isOpen())
			{
				this.Close();
			}
			base.Open();
			base.LoadUIByPath(UIConst.UI_FightFireAndAnswer_PATH);
			base.OpenForm();
		}

		/// <summary>
		/// Stopping every coroutine on the panel also cancels a pending delayed answer started by
		/// DelayToAnswer.
		/// </summary>
		public override void Close()
		{
			if (this.aTmUIPanel != null)
			{
				this.aTmUIPanel.StopAllCoroutines();
			}
			base.Close();
		}

		protected override void InitializeComponent(bool bSuccess)
		{
			if (!bSuccess)
			{
				this.Close();
				return;
			}
		}

		protected override void OnUILoadFinish(bool bSuccess)
		{
			// The lookup names match the n_ constants declared above.
			this.m_DrinkButton = this.GetTMButton("DrinkButton");
			this.m_AnswerButton = this.GetTMButton("AnswerButton");
			this.m_timeLb = this.GetLabel("timeLb");
			this.m_memberLb = this.GetLabel("memberLb");
			this.m_expRateLb = this.GetLabel("expRateLb");
			this.m_procLb = this.GetLabel("procLb");
			this.m_DaTi_effect = this.GetGameObject("DaTi_effect");
			this.m_DrinkButton.MouseLeftButtonUp = new ButtonUpEventHandler(this.OnDrinkButtonClick);
			this.m_AnswerButton.MouseLeftButtonUp = new ButtonUpEventHandler(this.OnAnswerButtonClick);
			NetAtlasManagerEx.SetPng(this.m_AnswerButton.transform.parent.Find("bg").gameObject, "NetImages/GameRes/MU2ImagesFromAtlas/FightFireAndAnswer_Atlas/Men.png", 0);
		}

		protected override void InitializeComponent_Local()
		{
			this.m_AnswerButton.transform.parent.Find("bg").GetComponent<ShowNetImage>().MakePixelPerfect = false;
			this.m_AnswerButton.transform.parent.Find("bg").GetComponent<UITexture>().width = 430;
			this.m_AnswerButton.transform.parent.Find("bg").GetComponent<UITexture>().height = 356;
			this.m_AnswerButton.transform.parent.Find("InfoGroup").localPosition = new Vector3(-125f, 10f, 0f);
			this.m_DrinkButton.pixelSnap = false;
			this.m_DrinkButton.target.width = 115;
			this.m_DrinkButton.transform.localPosition = new Vector3(-65f, -121f, 0f);
			this.m_AnswerButton.pixelSnap = false;
			this.m_AnswerButton.target.width = 115;
			this.m_AnswerButton.transform.localPosition = new Vector3(65f, -121f, 0f);
			this.m_AnswerButton.transform.Find("DaTi_effect").localScale = new Vector3(1.3f, 1f, 1f);
		}

		private void OnDrinkButtonClick(GameObject go)
		{
			if (this.m_data == null)
			{
				return;
			}
			// The value at index 50 is used as the number of drinks already bought, and it selects
			// the cost, donation and rate tiers.
			int num = Global.Data.roleData.RoleCommonUseIntPamams[50];
			int drinkCost = FightTeamFireAndAnswer.GetDrinkCost(num);
			int drinkDonate = FightTeamFireAndAnswer.GetDrinkDonate(num);
			int drinkExpRate = FightTeamFireAndAnswer.GetDrinkExpRate(num);
			// Drinks left, for example 5 - 3 = 2, which shows in white; at 5 bought it is 0 and
			// shows in red.
			int num2 = FightTeamFireAndAnswer.MAX_DRINK_PERMEMBER - num;
			string color = (num2 > 0) ? UIConst.NewUI_Str_White : UIConst.NewUI_Str_Red;
			string content = string.Format(TMLocalization.Get("STR_QUEDINGXIAOHAOZUANSHI383"), drinkCost, drinkDonate, drinkExpRate);
			if (FightTeamFireAndAnswer.ctw == null)
			{
				FightTeamFireAndAnswer.ctw = delegate(GameObject e)
				{
					FightTeamFireAndAnswer.RequestToDrink();
				};
			}
			DalbeNo.MessageBox(content, FightTeamFireAndAnswer.ctw, null, string.Format(TMLocalization.Get("STR_QINGHEJIU5809"), color, num, FightTeamFireAndAnswer.MAX_DRINK_PERMEMBER), TMLocalization.Get("STR_Common_Cancel"), true, -1, null, null, true);
		}

		private void OnAnswerButtonClick(GameObject go)
		{
			FightTeamAnswer.RequestJoinDaTi();
		}

		private void UpdateReminTime()
		{
			// The tick difference is divided by 1000 into whole seconds, so 90500 becomes 90.
			this.m_timeLb.text = string.Format(TMLocalization.Get("STR_SHENGYUSHIJIAN5810"), UIHelper.FormatSecs1((this.m_data.KaoHuoEndTicks - Global.GetCorrectLocalTime()) / 1000L, "-"));
		}

		public void SetData(BangHuiKaoHuoData data)
		{
			this.m_data = data;
			this.m_memberLb.text = string.Format(TMLocalization.Get("STR_CANYURENSHU5811"), data.KaoHuoRoleCnt);
			this.m_expRateLb.text = string.Format(TMLocalization.Get("STR_JINGYANBEILV5812"), data.KaoHuoExpRate);
			this.m_VoDatas = ActivityShowUIBaseLogic.GetVoData(ActivityTeamType.ZhanMengDaTi);
			// Only the first activity entry is read, so GetVoData must return at least one entry.
			this.beginTimeList = UIHelper.ParserTimeListString(this.m_VoDatas[0].OpenTime);
			this.PrepareTime = this.m_VoDatas[0].ReadyTime;
			this.UpdateAnswerTime();
			int num = Global.Data.roleData.RoleCommonUseIntPamams[50];
			int num2 = FightTeamFireAndAnswer.MAX_DRINK_PERMEMBER - num;
			// Enabled only while fewer than MAX_DRINK_PERMEMBER drinks have been bought, for
			// example 4 bought leaves 1 and stays enabled.
			this.m_DrinkButton.isEnabled = (num2 > 0);
			this.UpdateReminTime();
		}

		public void DelayToAnswer(float delay = 0f, int index = 0)
		{
			if (this.aTmUIPanel)
			{
				// Only the latest coroutine handle is kept, so StopToAnswer cancels only the one
				// started last.
				this.cor = this.aTmUIPanel.StartCoroutine(this.DelayAnswerIenm(delay, index));
			}
		}

		public void StopToAnswer()
		{
			if (this.aTmUIPanel && this.cor != null)
			{
				this.aTmUIPanel.StopCoroutine(this.cor);
			}
		}

		private IEnumerator DelayAnswerIenm(float delay = 0f, int selectIndex = 0)
		{
			yield return new WaitForSeconds(delay);
			// m_AnswerData is read after the wait, so a value assigned through AnswerResult during
			// the delay is the one sent.
			if (this.m_AnswerData != null)
			{
				int result = 0;
				if (!string.IsNullOrEmpty(this.m_AnswerData.m_AnswerResult) && string.Equals(this.m_AnswerData.m_AnswerResult, this.m_AnswerData.m_AnswerSelect))
				{
					result = 1;
				}
				// The request is sent even when result is 0, with the chosen index passed through
				// unchanged.
				FightTeamAnswer.RequestAnswerDaTi(this.m_AnswerData.m_QuestionID, result, selectIndex);
			}
			yield break;
		}

		private void UpdateAnswerTime()
		{
			// With no answering data, the label shows schedule text and the effect is hidden.
			// Otherwise it shows question progress and the effect is visible.
			if (Global.Data.DaTiData == null)
			{
				int nowSecond = 0;
				int num = 0;
				int num2 = 0;
				bool flag = false;
				DateTime correctDateTime = Global.GetCorrectDateTime();
				// Seconds since midnight, for example 13:05:20 gives 13*3600 + 5*60 + 20 = 47120.
				nowSecond = correctDateTime.Hour * 3600 + correctDateTime.Minute * 60 + correctDateTime.Second;
				ActivityTipManager.GetActivityTimes(this.beginTimeList, nowSecond, out num, out num2, out flag);
				// Before both returned times, the stage check decides between one fixed text and a
				// countdown built from num3 seconds.
				if (nowSecond < num && nowSecond < num2)
				{
					Enum_Activity_Stage enum_Activity_Stage = Enum_Activity_Stage.None;
					int num3 = 0;
					bool flag2 = false;
					bool activityStage = ActivityTipManager.GetActivityStage(this.beginTimeList, this.PrepareTime, out enum_Activity_Stage, out num3, out flag2);
					if (activityStage)
					{
						this.m_procLb.text = TMLocalization.Get("STR_DATIJINDUYIWAN5813");
					}
					else
					{
						this.m_procLb.text = string.Format(TMLocalization.Get("STR_DATIJINDUHOUKAI5814"), UIHelper.FormatSecs(num3));
					}
				}
				else if (nowSecond <= num || nowSecond >= num2)
				{
					this.m_procLb.text = TMLocalization.Get("STR_DATIJINDUYIWAN5813");
				}
				this.m_DaTi_effect.SetActive(false);
			}
			else
			{
				this.SetQuestion(Global.Data.DaTiData.CurQuestion, Global.Data.DaTiData.TotalQuestion);
				this.m_DaTi_effect.SetActive(true);
			}
		}

		public void SetQuestion(int cur, int total)
		{
			this.m_procLb.text = string.Format(TMLocalization.Get("STR_DATIJINDU5815"), cur, total);
		}

		public override void Update(float deltaTime)
		{
			base.Update(deltaTime);
			if (this.m_data == null)
			{
				return;
			}
			this.UpdateReminTime();
			this.UpdateAnswerTime();
		}

		public static int GetDrinkCost(int drinkTimes)
		{
			// The index is clamped to the array: with 3 entries, drinkTimes 5 reads entry 2, and
			// drinkTimes 0 or below reads entry 0.
			int[] systemParamIntArrayByName = ConfigSystemParam.GetSystemParamIntArrayByName("ZMKHzuanshi");
			if (drinkTimes >= systemParamIntArrayByName.Length)
			{
				return systemParamIntArrayByName[systemParamIntArrayByName.Length - 1];
			}
			if (drinkTimes <= 0)
			{
				return systemParamIntArrayByName[0];
			}
			return systemParamIntArrayByName[drinkTimes];
		}

		public static int GetDrinkDonate(int drinkTimes)
		{
			// Uses the same clamping as GetDrinkCost, applied to the donation table.
			int[] systemParamIntArrayByName = ConfigSystemParam.GetSystemParamIntArrayByName("ZMKHgongxian");
			if (drinkTimes >= systemParamIntArrayByName.Length)
			{
				return systemParamIntArrayByName[systemParamIntArrayByName.Length - 1];
			}
			if (drinkTimes <= 0)
			{
				return systemParamIntArrayByName[0];
			}
			return systemParamIntArrayByName[drinkTimes];
		}

		public static int GetDrinkExpRate(int drinkTimes)
		{
			int systemParamIntNumByName = ConfigSystemParam.GetSystemParamIntNumByName("ZMKHmax");
			int num = ConfigSystemParam.GetSystemParamIntNumByName("ZMKHbuff");
			// Returns the per-drink buff, or 0 once 100 plus drinkTimes times the buff exceeds the
			// max. With buff 10 and max 150, drinkTimes 5 gives 150 and returns 10, while
			// drinkTimes 6 gives 160 and returns 0.
			int expRate = 100 + drinkTimes * num;
			if (expRate > systemParamIntNumByName)
			{
				num = 0;
			}
			return num;
		}

		public static string KaoHuoErrorCodeToString(KaoHuoErrorCodes errCode)
		{
			switch (errCode)
			{
			case KaoHuoErrorCodes.KaoHuo_BangHuiNotFind:
				return TMLocalization.Get("STR_NINHUANMEIYOUJIARU5736");
			case KaoHuoErrorCodes.KaoHuo_BangHuiHasEnd:
				return TMLocalization.Get("STR_HUANMEIDAOKAOHUOSHI5816");
			case KaoHuoErrorCodes.KaoHuo_Operate_Level:
				return TMLocalization.Get("STR_KAOHUOGONGNENGSHANGWEI5817");
			case KaoHuoErrorCodes.KaoHuo_Role_NotAtKaoHuoSence:
				return TMLocalization.Get("STR_DANGQIANDITUWUFA5739");
			case KaoHuoErrorCodes.KaoHuo_Drink_No_Easier:
				return TMLocalization.Get("STR_WEINENGZHENGQUEZHAODAO5740");
			case KaoHuoErrorCodes.KaoHuo_Drink_Enough:
				return TMLocalization.Get("STR_NIYIJINGQINGDAJIA5818");
			case KaoHuoErrorCodes.KaoHuo_Drink_MaxTimes:
				return TMLocalization.Get("STR_JIUYIJINGHEGUANGLIAO5819");
			case KaoHuoErrorCodes.KaoHuo_Drink_Yuanbao_Not_Enough:
				return TMLocalization.Get("STR_ZUANSHIBUZUQINGCHONG5820");
			case KaoHuoErrorCodes.KaoHuo_LuiShi_Zuanshi:
				return TMLocalization.Get("STR_DENGLUSHIXIAOZUANSHI4092");
			case KaoHuoErrorCodes.KaoHuo_J_Result:
			// KaoHuo_J_Result and any unlisted code give an empty string.
			default:
				return string.Empty;
			}
		}

		public static void RequestToDrink()
		{
			// With a single element, the message body is just the role ID.
			string msg = TMTools.GetStringWithSplitStr(":", new object[]
			{
				Global.Data.RoleID
			});
			GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_BANGHUI_KAOHUI_DRINK_WINE, msg);
		}

		public static void RequestToKaoHuo()
		{
			string msg = TMTools.GetStringWithSplitStr(":", new object[]
			{
				Global.Data.RoleID
			});
			GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_BANGHUI_KAOHUI_REQUEST, msg);
		}
	}
