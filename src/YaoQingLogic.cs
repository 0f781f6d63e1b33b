/*
 * Drives one invitation tip popup for team dungeons, bounty tasks, chance encounters or a
 * team-leader transfer. Init stores the invitation and wires the buttons, RefreshUI fills in the
 * text and shows the object, and Update fades the popup out near the end of its configured
 * lifetime. Accepting usually sends a request and flies the tip into the main UI's join button;
 * declining sends a refusal and asks the main UI to close the tip. The fade and the fly-in both
 * end in Reset, which destroys the GameObject.
 */
using System;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using static AldaRix.GameEngine.Network.GameInstance;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using UnityEngine;

public class YaoQingLogic : MonoBehaviour
{
	/// <summary>
	/// Total on-screen seconds, read from the TipsDisappear system parameter in Init.
	/// </summary>
	private int LIFETIME;

	public UILabel m_title;

	public UILabel m_taskDescription;

	public TMButton m_agreeBtn;

	public TMButton m_disAgreeBtn;

	public UILabel m_TitleRight;

	public UILabel m_TitleCenter;

	public TMButton m_teamAgreeBtn;

	public GameObject m_titles;

	private int roleId;

	private string roleName;

	private int taskid;

	private int taskQuality;

	private long teamid;

	private YaoQingTipType curTipType;

	/// <summary>
	/// Realtime stamp taken in Init; the fade timer counts from it.
	/// </summary>
	private float missTime;

	/// <summary>
	/// Set once the fade starts; accepting after that point only shows an expired hint.
	/// </summary>
	private bool isMissing;

	private Action<int> callBack;

	private Action<YaoQingTipType> moveEndCallBack;

	private void Update()
	{
		float realtimeSinceStartup = Time.realtimeSinceStartup;
		// The fade starts two seconds before the lifetime ends, so the two-second alpha tween
		// finishes right at LIFETIME. For example, LIFETIME 10 starts fading at 8 seconds. The
		// isMissing flag keeps the fade from restarting every frame.
		if (realtimeSinceStartup - missTime >= LIFETIME - 2f && !isMissing)
		{
			isMissing = true;
			PlayMissAnim();
		}
	}

	private void PlayMissAnim()
	{
		TweenAlpha tweenAlpha = TweenAlpha.Begin(base.gameObject, 2f, 0f);
        tweenAlpha.method = UITweener.Method.EaseInOut;
		// AnimFinish is bound by name, so renaming that method silently breaks the finish
		// callback.
		EventDelegate eventDelegate = new EventDelegate(this, "AnimFinish");
        tweenAlpha.onFinished.Add(eventDelegate);
        tweenAlpha.PlayForward();
	}

	private void AnimFinish()
	{
		if (callBack != null)
		{
			callBack(roleId);
		}
		Reset();
	}

	private void MoveJoinBtnEnd()
	{
		if (moveEndCallBack != null)
		{
			moveEndCallBack(curTipType);
		}
		// For bounty tasks, the open bounty window is told to add the accepted task before the tip
		// is destroyed.
		if (curTipType == YaoQingTipType.XuanShangTask)
		{
			XuanShangTaskUILogic xuanShangTaskUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_XuanShangTask) as XuanShangTaskUILogic;
			if (xuanShangTaskUILogic != null && xuanShangTaskUILogic.isOpen())
			{
				xuanShangTaskUILogic.GetNewTaskItem(taskid);
			}
		}
		Reset();
	}

	/// <summary>
	/// Clears the state and destroys this popup, so nothing may use the component after it runs.
	/// </summary>
	public void Reset()
	{
		isMissing = false;
		missTime = 0f;
		curTipType = YaoQingTipType.None;
		if (base.gameObject != null)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	public void PlayMove2JoinBtnAnim(Transform target, Action<YaoQingTipType> callBack = null)
	{
		// Moves to the target's world position while scaling to zero over half a second;
		// MoveJoinBtnEnd runs when the move ends.
		TweenPosition tweenPosition = TweenPosition.Begin(base.gameObject, 0.5f, target.transform.position, true);
        tweenPosition.method = UITweener.Method.EaseInOut;
		EventDelegate eventDelegate = new EventDelegate(this, "MoveJoinBtnEnd");
        tweenPosition.onFinished.Add(eventDelegate);
		this.moveEndCallBack = callBack;
        tweenPosition.PlayForward();
		TweenScale tweenScale = TweenScale.Begin(base.gameObject, 0.5f, Vector3.zero);
        tweenScale.method = UITweener.Method.EaseInOut;
        tweenScale.PlayForward();
	}

	public void Init(YaoQingTipType tipType, int roleId, string roleName, int taskId, long teamid)
	{
		this.roleId = roleId;
		this.roleName = roleName;
		taskid = taskId;
		curTipType = tipType;
		this.teamid = teamid;
		// int.Parse throws if the parameter is not an integer string.
		LIFETIME = int.Parse(ConfigSystemParam.GetSystemParamByName("TipsDisappear", true));
        // A leader transfer shows only the single title and the team-agree button; every other
        // type shows the title group with the agree and refuse buttons.
        m_teamAgreeBtn.gameObject.SetActive(tipType == YaoQingTipType.TransTeamLeader);
        m_agreeBtn.gameObject.SetActive(tipType != YaoQingTipType.TransTeamLeader);
        m_disAgreeBtn.gameObject.SetActive(tipType != YaoQingTipType.TransTeamLeader);
		m_titles.gameObject.SetActive(tipType != YaoQingTipType.TransTeamLeader);
        m_title.gameObject.SetActive(tipType == YaoQingTipType.TransTeamLeader);
		if (tipType == YaoQingTipType.XuanShangTask)
		{
			taskQuality = XuanShangTaskVO.GetXSTaskVO(taskid).TaskQuality;
		}
		else if (tipType == YaoQingTipType.QiyuTask)
		{
			// For chance and team dungeon types, taskQuality holds the dungeon id, which RefreshUI
			// uses to look up the copy name.
			taskQuality = taskId;
		}
		else if (tipType == YaoQingTipType.TeamFubenEnter || tipType == YaoQingTipType.TeamFubenInvite)
		{
			taskQuality = taskId;
		}
		isMissing = false;
		missTime = Time.realtimeSinceStartup;
		m_agreeBtn.MouseLeftButtonUp = delegate
		{
			// Once the fade has started, accepting only shows the expired hint and sends nothing.
			if (isMissing)
			{
				Super.HintMainText(TMLocalization.Get("STR_GAIYAOQINGYIGUOQI6502"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
			}
			else if (curTipType == YaoQingTipType.XuanShangTask)
			{
				Game.XuanShangTaskYaoQingXiangGuan(2, taskid, roleId);
			}
			else if (curTipType == YaoQingTipType.TeamFubenEnter)
			{
				// Here the fly-in starts before the register request is sent; for invites the
				// apply request is sent first.
				PlayMove2JoinBtnAnim(GameUIFrameLogic.GetInstance().m_MainUILogic.m_RTopBtnJoin.transform, delegate
				{
				});
				Game.SpriteRegCopyTeamEventNotify(taskid, 0);
			}
			else if (curTipType == YaoQingTipType.TeamFubenInvite)
			{
				Game.SpriteCopyTeam(TeamCmds.Apply, teamid, 0L, 0L, 0L);
				PlayMove2JoinBtnAnim(GameUIFrameLogic.GetInstance().m_MainUILogic.m_RTopBtnJoin.transform, delegate
				{
				});
			}
		};
		m_teamAgreeBtn.MouseLeftButtonUp = delegate
		{
			if (curTipType == YaoQingTipType.TransTeamLeader)
			{
				PlayMove2JoinBtnAnim(GameUIFrameLogic.GetInstance().m_MainUILogic.m_RTopBtnJoin.transform, delegate
				{
				});
			}
		};
		m_disAgreeBtn.MouseLeftButtonUp = delegate
		{
			if (curTipType == YaoQingTipType.XuanShangTask)
			{
				Game.XuanShangTaskYaoQingXiangGuan(1, taskid, roleId);
			}
			else if (curTipType == YaoQingTipType.TeamFubenEnter)
			{
				Game.SpriteCopyTeam(TeamCmds.Quit, teamid, 0L, 0L, 0L);
			}
			else if (curTipType == YaoQingTipType.TeamFubenInvite)
			{
				Game.SpriteCopyTeam(TeamCmds.Refuse, teamid, 0L, 0L, 0L);
			}
			MainUILogic mainUILogic = GameUIFrameLogic.GetInstance().m_MainUILogic;
			if (mainUILogic != null && mainUILogic.isOpen())
			{
				// A positive team id is the key the main UI uses for team tips; otherwise the
				// inviter's role id is used.
				if (this.teamid > 0)
				{
					mainUILogic.CloseYaoQingTip((int)this.teamid, taskid);
				}
				else
				{
					mainUILogic.CloseYaoQingTip(this.roleId, taskid);
				}
			}
		};
	}

	public void RefreshUI()
	{
		// Does nothing until Init has set a type; after Reset the type is None again.
		if (curTipType == YaoQingTipType.None)
		{
			return;
		}
		int num = 0;
		string text = string.Empty;
		// Every non-bounty type looks up the dungeon level from taskid and wraps its label in an
		// NGUI colour tag for levels 1 to 4; other levels keep the plain label. For example, level
		// 2 gives "[3eb431](label)[-]".
		if (curTipType != YaoQingTipType.XuanShangTask)
		{
			num = FuBenVO.GetFuBenVOById(taskid).FuBenLevel;
			text = TeamManager.GetFubenLevelStr(num);
			if (num == 1)
			{
				text = "[fff1d4](" + text + ")[-]";
			}
			else if (num == 2)
			{
				text = "[3eb431](" + text + ")[-]";
			}
			else if (num == 3)
			{
				text = "[2085d2](" + text + ")[-]";
			}
			else if (num == 4)
			{
				text = "[9b55dd](" + text + ")[-]";
			}
		}
		switch (curTipType)
		{
		case YaoQingTipType.TeamFubenEnter:
		case YaoQingTipType.TeamFubenInvite:
		{
			FuBenVO fuBenVOById = FuBenVO.GetFuBenVOById(taskid);
			// A FuBenUse of 15 picks the chance-encounter title; the description is built the same
			// way in both cases.
			if (fuBenVOById != null && fuBenVOById.FuBenUse == 15)
			{
				m_TitleRight.text = TMLocalization.Get("STR_DEQIYUYAOQING6503");
				m_TitleCenter.text = roleName;
				m_taskDescription.text = "[FFF1D4FF]" + FuBenVO.GetFuBenVOById(taskQuality).CopyName + "[-]" + text;
			}
			else
			{
				m_TitleRight.text = TMLocalization.Get("STR_DEFUBENYAOQING6504");
				m_TitleCenter.text = roleName;
				m_taskDescription.text = "[FFF1D4FF]" + FuBenVO.GetFuBenVOById(taskQuality).CopyName + "[-]" + text;
			}
			break;
		}
		case YaoQingTipType.XuanShangTask:
		{
			m_TitleRight.text = TMLocalization.Get("STR_DEXUANSHANGRENWUYAO6505");
			m_TitleCenter.text = roleName;
			string text2 = string.Empty;
			// Quality 1 to 4 picks a localized grade; any other value leaves the grade empty.
			if (taskQuality == 1)
			{
				text2 = TMLocalization.Get("STR_PUTONG6506");
			}
			else if (taskQuality == 2)
			{
				text2 = TMLocalization.Get("STR_JINGLIANG6507");
			}
			else if (taskQuality == 3)
			{
				text2 = TMLocalization.Get("STR_XIYOU6508");
			}
			else if (taskQuality == 4)
			{
				text2 = TMLocalization.Get("STR_CHUANSHUO6509");
			}
			m_taskDescription.text = TMLocalization.Get("STR_RENWUPINZHI413") + text2 + "[-]";
			break;
		}
		case YaoQingTipType.QiyuTask:
			m_TitleRight.text = TMLocalization.Get("STR_DEQIYUYAOQING6503");
			m_TitleCenter.text = roleName;
			m_taskDescription.text = "[FFF1D4FF]" + FuBenVO.GetFuBenVOById(taskQuality).CopyName + "[-]" + text;
			break;
		case YaoQingTipType.TransTeamLeader:
			m_title.text = TMLocalization.Get("STR_SHOUDAONINBEIRENMING6511");
			m_taskDescription.text = "[FFF1D4FF]" + FuBenVO.GetFuBenVOById(taskid).CopyName + "[-]" + text;
			break;
		}
		// The tip becomes visible only here, after its text is set.
		base.gameObject.SetActive(true);
	}
}
