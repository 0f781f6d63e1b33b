/*
 * Shows a popup with the player's combat power gain or loss, playing a sound, a label tween and
 * material effects for the direction of the change. OnUILoadFinish records the current combat
 * power as the baseline. ZhanLiChange (given a difference) or ZhanLiChangeTo (given a new total)
 * then display the change. Both skip while the completed main task id is 106 or the baseline is
 * zero, and a zero change closes the window.
 */
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using TMAudio;
using UnityEngine;

public class ZhanDouLiUpLogic : TMUIBase
{
	protected const string n_Lbl_ZhanDouLiDown = "Lbl_ZhanDouLiDown";

	protected const string n_Lbl_ZhanDouLiUp = "Lbl_ZhanDouLiUp";

	protected const string n_Panel = "Panel";

	protected const string n_sheng = "sheng";

	protected const string n_jiang = "jiang";

	protected const string n_Anim = "Anim";

	protected const string n_Boom = "Boom";

	protected const string n_Anim1 = "Anim1";

	protected UILabel m_Lbl_ZhanDouLiDown;

	protected UILabel m_Lbl_ZhanDouLiUp;

	protected GameObject m_Panel;

	protected GameObject m_sheng;

	protected GameObject m_jiang;

	protected GameObject m_Anim;

	protected GameObject m_Boom;

	protected GameObject m_Anim1;

	private int OldZhanLi;

	private int NewZhanLi;

	private int ChangeZhanLi;

	private FxMaterialAnimation mUpAnim;

	private FxMaterialAnimation mDownAnim;

	private FxMaterialAnimation mBoomAnim;

	public override E_UIWindows_Type UIWinowsType()
	{
		return E_UIWindows_Type.E_UIWindows_ZhanLiTiSheng;
	}

	public override E_UIWindow_Level UIWindowLevel()
	{
		return E_UIWindow_Level.E_UIWindow_Level_MsgBox;
	}

	public override void Open()
	{
		if (isOpen())
		{
			Close();
		}
		base.Open();
		LoadUIByPath(UIConst.UI_ZHANLIUP_PATH);
		OpenForm();
	}

	protected override void OnUILoadFinish(bool bSuccess)
	{
		// Baseline for ZhanLiChangeTo; a zero value here makes both change methods skip the
		// display.
		OldZhanLi = Global.Data.roleData.CombatForce;
		if (aTmUIPanel != null)
		{
			// While the panel is hidden, the callback switches the effects and labels off, so a
			// reopened window does not show the last change.
			aTmUIPanel.Callback = OnVisible;
		}
	}

	private void OnVisible(bool show)
	{
		if (!show)
		{
			if (m_Panel != null)
			{
				m_Panel.SetActive(false);
			}
			if (m_Lbl_ZhanDouLiUp != null)
			{
                m_Lbl_ZhanDouLiUp.gameObject.SetActive(false);
			}
			if (m_Lbl_ZhanDouLiDown != null)
			{
                m_Lbl_ZhanDouLiDown.gameObject.SetActive(false);
			}
			if (m_sheng != null)
			{
				m_sheng.SetActive(false);
			}
			if (m_jiang != null)
			{
				m_jiang.SetActive(false);
			}
		}
	}

	public override void Close()
	{
		// Detaching the callback first keeps OnVisible from running during or after closing.
		if (aTmUIPanel != null)
		{
			aTmUIPanel.Callback = null;
		}
		base.Close();
	}

	protected override void InitializeComponent(bool bSuccess)
	{
		if (!bSuccess)
		{
			Close();
			return;
		}
		m_Lbl_ZhanDouLiDown = GetLabel("Lbl_ZhanDouLiDown");
		m_Lbl_ZhanDouLiUp = GetLabel("Lbl_ZhanDouLiUp");
		m_Panel = GetGameObject("Panel");
		m_sheng = GetGameObject("sheng");
		m_jiang = GetGameObject("jiang");
		m_Anim = GetGameObject("Anim");
		m_Boom = GetGameObject("Boom");
		m_Anim1 = GetGameObject("Anim1");
		mUpAnim = m_Anim.GetComponent<FxMaterialAnimation>();
		mDownAnim = m_Anim1.GetComponent<FxMaterialAnimation>();
		mBoomAnim = m_Boom.GetComponent<FxMaterialAnimation>();
		NetAtlasManagerEx.SetMeshTextureInChildren(m_sheng, "Text", "_MainTex", true);
		NetAtlasManagerEx.SetMeshTextureInChildren(m_jiang, "Text", "_MainTex", true);
	}

	public override void Update(float deltaTime)
	{
	}

	public void ZhanLiChange(int changeZhanLi)
	{
		// This method never touches the baseline, so it does not affect what ZhanLiChangeTo
		// measures from.
		if (Global.Data.roleData.CompletedMainTaskID == 106 || OldZhanLi == 0)
		{
			ChangeZhanLi = 0;
			return;
		}
		if (changeZhanLi != 0)
		{
			m_Panel.SetActive(true);
			ChangeZhanLi = changeZhanLi;
			// Zero is ruled out above, so this branch means a gain. The down label takes the value
			// as is, because a negative number already carries its sign. For example, 150 shows
			// "+150" and -150 shows "-150".
			if (ChangeZhanLi >= 0)
			{
				TMAudioManager.Instance.PlaySound("HUD_Game_Powerup", 1f, 0f, false);
				m_Lbl_ZhanDouLiUp.text = TMTools.GetString("+", ChangeZhanLi.ToString());
				m_sheng.SetActive(true);
				m_jiang.SetActive(false);
				// Effects play only if the object is active in the whole hierarchy, which depends
				// on the window itself being shown.
				if (m_sheng.activeInHierarchy)
				{
					mUpAnim.Play();
					mBoomAnim.Play();
				}
                m_Lbl_ZhanDouLiUp.gameObject.SetActive(true);
                m_Lbl_ZhanDouLiDown.gameObject.SetActive(false);
				UITweener component = m_Lbl_ZhanDouLiUp.gameObject.GetComponent<UITweener>();
				if (component != null)
				{
					// Rewinding before playing restarts the label tween on each change, even if
					// the previous one is still running.
					component.ResetToBeginning();
					component.PlayForward();
				}
			}
			else
			{
				TMAudioManager.Instance.PlaySound("HUD_Game_Powerdown", 1f, 0f, false);
				m_Lbl_ZhanDouLiDown.text = ChangeZhanLi.ToString();
				m_sheng.SetActive(false);
				m_jiang.SetActive(true);
				if (m_jiang.activeInHierarchy && mDownAnim != null)
				{
					mDownAnim.Play();
				}
                m_Lbl_ZhanDouLiUp.gameObject.SetActive(false);
                m_Lbl_ZhanDouLiDown.gameObject.SetActive(true);
				UITweener component2 = m_Lbl_ZhanDouLiDown.gameObject.GetComponent<UITweener>();
				if (component2 != null)
				{
					component2.ResetToBeginning();
					component2.PlayForward();
				}
			}
		}
		else
		{
			Close();
		}
	}

	public void ZhanLiChangeTo(int newZhanLi, int oldZhanLi = -1)
	{
		// While skipped, the new total still becomes the baseline, so the first shown change is
		// measured from the latest value.
		if (Global.Data.roleData.CompletedMainTaskID == 106 || OldZhanLi == 0)
		{
			OldZhanLi = newZhanLi;
			NewZhanLi = newZhanLi;
			return;
		}
		NewZhanLi = newZhanLi;
		// A negative oldZhanLi (the default is -1) keeps the stored baseline. The baseline moves
		// to the new value after showing, so the next call measures from it. Example: old 1000
		// and new 1200 shows +200.
		if (oldZhanLi >= 0)
		{
			OldZhanLi = oldZhanLi;
		}
		// Equal totals close the window, just as a zero difference does in ZhanLiChange.
		if (OldZhanLi != NewZhanLi)
		{
			m_Panel.SetActive(true);
			ChangeZhanLi = NewZhanLi - OldZhanLi;
			OldZhanLi = NewZhanLi;
			if (ChangeZhanLi >= 0)
			{
				TMAudioManager.Instance.PlaySound("HUD_Game_Powerup", 1f, 0f, false);
				m_Lbl_ZhanDouLiUp.text = TMTools.GetString("+", ChangeZhanLi.ToString());
				m_sheng.SetActive(true);
				m_jiang.SetActive(false);
				if (m_sheng.activeInHierarchy)
				{
					mUpAnim.Play();
					mBoomAnim.Play();
				}
                m_Lbl_ZhanDouLiUp.gameObject.SetActive(true);
                m_Lbl_ZhanDouLiDown.gameObject.SetActive(false);
				UITweener component = m_Lbl_ZhanDouLiUp.gameObject.GetComponent<UITweener>();
				if (component != null)
				{
					component.ResetToBeginning();
					component.PlayForward();
				}
			}
			else
			{
				TMAudioManager.Instance.PlaySound("HUD_Game_Powerdown", 1f, 0f, false);
				m_Lbl_ZhanDouLiDown.text = ChangeZhanLi.ToString();
				m_sheng.SetActive(false);
				m_jiang.SetActive(true);
				if (m_jiang.activeInHierarchy && mDownAnim != null)
				{
					mDownAnim.Play();
				}
                m_Lbl_ZhanDouLiUp.gameObject.SetActive(false);
                m_Lbl_ZhanDouLiDown.gameObject.SetActive(true);
				UITweener component2 = m_Lbl_ZhanDouLiDown.gameObject.GetComponent<UITweener>();
				if (component2 != null)
				{
					component2.ResetToBeginning();
					component2.PlayForward();
				}
			}
		}
		else
		{
			Close();
		}
	}
}
