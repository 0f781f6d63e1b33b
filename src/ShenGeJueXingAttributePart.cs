/*
 * Runs the awakening section of a panel. The owner assigns the public widget fields before calling
 * Init. Init hides the template objects, creates the success effect under its parent and keeps it
 * hidden, and wires up the awakening button. A click checks gold, then LingLi, then each required
 * material. The first shortfall shows a hint and a guide window and stops; when all checks pass,
 * the JueXing request goes to the server. PlayJueXingEffect shows the effect again.
 */
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;
using System;
using UnityEngine;

public class ShenGeJueXingAttributePart
{
	public const string n_jueXingBtn = "jueXingBtn";

	public const string n_JueXingXiaoHaoGlodNum = "JueXingXiaoHaoGlodNum";

	public const string n_jiChuAttributeItem = "jiChuAttributeItem";

	public const string n_skillItemParent = "skillItemParent";

	public const string n_jueXingXiaoHaoObj = "jueXingXiaoHaoObj";

	public const string n_jiChuShuXingGrid = "jiChuShuXingGrid";

	public const string n_zhanDouAttributeItemGrid = "jichu_zhanDouAttributeItemGrid";

	public const string n_jueXingXiaoHaoItemGrid = "jueXingXiaoHaoItemGrid";

	public const string n_jueXingEffectParent = "jueXingEffectParent";

	public const string n_lingLiValue = "lingLiValue";

	public const string n_lingliSprite = "lingliSprite";

	public TMButton m_jueXingBtn;

	public UILabel m_JueXingXiaoHaoGlodNum;

	public UILabel m_lingLiValue;

	public GameObject m_jiChuAttributeItem;

	public GameObject m_skillItemParent;

	public GameObject m_jueXingXiaoHaoObj;

	public GameObject m_jueXingEffectParent;

	public UIGrid m_jiChuShuXingGrid;

	public UIGrid m_zhanDouAttributeItemGrid;

	public UIGrid m_jueXingXiaoHaoItemGrid;

	public UISprite m_lingliSprite;

	/// <summary>
	/// Init uses the pre-assigned widget fields; the only one it looks up itself is m_lingliSprite,
	/// found under parentGo.
	/// </summary>
	public void Init(GameObject parentGo)
	{
		NGUITools.SetActive(this.m_jiChuAttributeItem, false);
		NGUITools.SetActive(this.m_skillItemParent, false);
		// The prefab is loaded from Resources and then instantiated under the effect parent, and
		// the variable is reused to hold the instance.
		GameObject original = Resources.Load("UITeXiao/Prefabs_new/QiangHuaJieMian/JueXingChengGong_effect") as GameObject;
		original = NGUITools.AddChild(this.m_jueXingEffectParent, original);
		Global.AddTMUIRenderWidgets(original, TMUIRendererQueue.Overlay);
		NetAtlasManagerEx.SetMeshTextureInChildren(this.m_jueXingEffectParent, "Plane_", "_MainTex", false);
		NetAtlasManagerEx.SetMeshTextureInChildren(this.m_jueXingEffectParent, "Plane_ (2)", "_MainTex", false);
		// The effect stays hidden until PlayJueXingEffect turns it on.
		NGUITools.SetActive(this.m_jueXingEffectParent, false);
		this.m_jueXingBtn.MouseLeftButtonUp = new ButtonUpEventHandler(this.OnjueXingBtnClick);
		this.m_lingliSprite = Global.GetSprite(parentGo, "lingliSprite");
		this.m_lingliSprite.spriteName = UIHelper.GetCurrencyAtlasSpriteName(CostType.GodHeadLingLi);
	}

	/// <summary>
	/// Each GoodIdStrs entry is read as "id,count" with int.Parse, so a malformed entry throws. For
	/// example, with "1001,3" and 2 owned, the loop stops, and the guide window opens for item 1001
	/// because goodId still holds the first item found short.
	/// </summary>
	public void OnjueXingBtnClick(GameObject go)
	{
		ShenGeJueXingVO shenGeJueXingVO = ShenGeJueXingManager.GetShenGeJueXingVO();
		long money = Global.Data.roleData.Money1;
		long requiredMoney = shenGeJueXingVO.JinBi;
		if (money < requiredMoney)
		{
			Super.HintMainText(TMLocalization.Get("STR_ITEM_GOLD_NOTENOUGH"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
			Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedJinbi, null, string.Empty, string.Empty);
			return;
		}
		long requiredLingLi = shenGeJueXingVO.LingLi;
		long lingLi = Global.Data.roleData.LingLi;
		if (lingLi < requiredLingLi)
		{
			Super.HintMainText(TMLocalization.Get("STR_LINGLIBUZU463"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
			Super.ShowGuideWindow(UIHelper.GetGoodIDByCurrencyType(MoneyTypes.GodHeadLingLi), null, string.Empty, string.Empty);
			return;
		}
		int goodId = 0;
		int goodCount = 0;
		int reqGoodCount = 0;
		string[] goodInfo = null;
		bool lackGoods = false;
		for (int i = 0; i < shenGeJueXingVO.GoodIdStrs.Length; i++)
		{
			goodInfo = shenGeJueXingVO.GoodIdStrs[i].Split(new char[]
			{
				','
			});
			goodId = int.Parse(goodInfo[0]);
			goodCount = GoodsManager.GetTotalGoodsCountByID(goodId);
			reqGoodCount = int.Parse(goodInfo[1]);
			if (goodCount < reqGoodCount)
			{
				lackGoods = true;
				break;
			}
		}
		if (lackGoods)
		{
			Super.HintMainText(TMLocalization.Get("STR_ShenGeJueXing_CaiLiaoBuZu"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
			Super.ShowGuideWindow(goodId, null, string.Empty, string.Empty);
			return;
		}
		// Nothing is deducted here; the client only sends the request after all three checks pass.
		ShenGeJueXingManager.CMD_SPR_GODHOODOPT_SendMsg(ShenGeClientToServerType.JueXing);
	}

	/// <summary>
	/// The textures are applied again before the effect parent is shown; nothing here hides it
	/// afterwards.
	/// </summary>
	public void PlayJueXingEffect()
	{
		NetAtlasManagerEx.SetMeshTextureInChildren(this.m_jueXingEffectParent, "Plane_", "_MainTex", false);
		NetAtlasManagerEx.SetMeshTextureInChildren(this.m_jueXingEffectParent, "Plane_ (2)", "_MainTex", false);
		NGUITools.SetActive(this.m_jueXingEffectParent, true);
	}

	public void Clear()
	{
	}
}
