/*
 * Shows the player's four main currency amounts plus one extra consumption-currency slot, and can
 * play a highlight effect on any of them. Setting CostType refreshes every label from the role
 * data and picks the extra slot's sprite and amount. setHuoBi can then be called again with a
 * value for the types whose amount comes from the caller. Start registers the object in a shared
 * UI list and makes the first currency icon open the recharge screen; Destor removes that click
 * handler.
 */
using UnityEngine;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;

public class HuoBiTongYong : MonoBehaviour {

	/// <summary>
	/// 元宝
	/// </summary>
	public UISprite _YuanBao;
	public UILabel _YuanBaoLabel;
	public UIRenderQueue _YuanBaoEffect;
	/// <summary>
	/// 绑定元宝
	/// </summary>
	public UISprite _BangDingYuanBao;
	public UILabel _BangDingYuanBaoLabel;
	public UIRenderQueue _BamgDingYuanBaoEffect;
	/// <summary>
	/// 金币
	/// </summary>
	public UISprite _JinBi;
	public UILabel _JinBiLabel;
	public UIRenderQueue _JinBiEffect;
	/// <summary>
	/// 绑定金币
	/// </summary>
	public UISprite _BangDingJinBi;
	public UILabel _BangDingJinBiLabel;
	public UIRenderQueue _BangDingJinBiEffect;
	/// <summary>
	/// 消耗道具
	/// </summary>
	public UISprite _XiaoHaoHuoBi;
	public UILabel _XiaoHaoHuoBiLabel;
	public UIRenderQueue _XiaoHaoHuoBiEffect;

	/// <summary>
	/// Selects what the extra slot shows; it is written only through CostType, so the labels
	/// refresh on every change.
	/// </summary>
	private CostType _CostType;

	void Start()
	{
		// Keeps the same object from being added to the shared list twice.
		if(!UIGlobal.TongYongHuoBi.Contains(this.gameObject))
		{
			UIGlobal.TongYongHuoBi.Add(this.gameObject);
		}
		UIEventListener.Get(_YuanBao.gameObject).onClick = ShowChongZhiUI;
	}

	/// <summary>
	/// 根据CostType设置货币图片。
	/// </summary>
	public CostType CostType{
		get{return _CostType;}
		// Calls setHuoBi with valueNum 0, so XunBaoJiFen, ZhanChangBi and EquipPower show 0 until
		// setHuoBi is called again with the real amount; setHuoBi(120), for example, shows 120.
		set{_CostType = value; setHuoBi();}
	}

	public string YuanBaoLabel{
		get{return _YuanBaoLabel.text;}
		set{_YuanBaoLabel.text = value;}
	}
	
	public string BangDingYuanBaoLabel{
		get{return _BangDingYuanBaoLabel.text;}
		set{_BangDingYuanBaoLabel.text = value;}
	}
	
	public string JinBiLabel{
		get{return _JinBiLabel.text;}
		set{_JinBiLabel.text = value;}
	}
	
	public string BangDingJinBiLabel{
		get{return _BangDingJinBiLabel.text;}
		set{_BangDingJinBiLabel.text = value;}
	}

	public string XiaoHaoHuoBi{
		get{return _XiaoHaoHuoBi.spriteName;}
		// MakePixelPerfect resizes the sprite to match the newly chosen image.
		set{_XiaoHaoHuoBi.spriteName = value; _XiaoHaoHuoBi.MakePixelPerfect();}
	}

	public string XiaoHaoHuoBiLabel{
		get{return _XiaoHaoHuoBiLabel.text;}
		set{_XiaoHaoHuoBiLabel.text = value;}
	}

	public void setHuoBi(int valueNum = 0){

		long YinLiang = Global.Data.roleData.Money1;
		long BuDingJinBi = Global.Data.roleData.YinLiang;
		int BuDingYuanBao = Global.Data.roleData.Gold;
		int YuanBao = Global.Data.roleData.UserMoney;

		// JinBiLabel takes roleData.YinLiang and BangDingJinBiLabel takes roleData.Money1.
		YuanBaoLabel = YuanBao.ToString();
		BangDingYuanBaoLabel = BuDingYuanBao.ToString();
		JinBiLabel = BuDingJinBi.ToString();
		BangDingJinBiLabel = YinLiang.ToString();


		// JinBi, YuanBao, BYuanBao, BJinBi and any unlisted type leave the extra slot as it was;
		// only the cases that set both the label and the sprite change it.
		switch(_CostType){
		case CostType.JinBi:
			break;
		case CostType.RongLianZhi:
			XiaoHaoHuoBiLabel = Global.GetRoleOwnNumByMoneyType(13).ToString();
			XiaoHaoHuoBi = "Motie";
			break;
		case CostType.ChengJiu:
			XiaoHaoHuoBiLabel = Global.GetRoleCommonUseParamsValue(RoleCommonUseIntParamsIndexs.ChengJiu).ToString();
			XiaoHaoHuoBi = "ChengJiu";
			break;
		case CostType.ShengWang:
			XiaoHaoHuoBiLabel = Global.GetRoleCommonUseParamsValue(RoleCommonUseIntParamsIndexs.ShengWang).ToString();
			XiaoHaoHuoBi = "ShengWangZhi";
			break;

		case CostType.YuanBao:
		case CostType.BYuanBao:
		case CostType.BJinBi:
			break;
		case CostType.ZhanGong:
			XiaoHaoHuoBiLabel = Global.Data.roleData.BangGong.ToString();
			XiaoHaoHuoBi = "ZhanGongZhi";
			break;
		case CostType.XunBaoJiFen:
			XiaoHaoHuoBiLabel = valueNum.ToString();
			XiaoHaoHuoBi = "XunBaoJifen";
			break;
		case CostType.ZhanChangBi:
			XiaoHaoHuoBiLabel = valueNum.ToString();
			XiaoHaoHuoBi = "ZhangChangBi";
			break;
		case CostType.EquipPower:
			XiaoHaoHuoBiLabel = valueNum.ToString();
			XiaoHaoHuoBi = UIHelper.GetCurrencyAtlasSpriteName(_CostType);
			break;
		}
	
	}

	void ShowChongZhiUI(GameObject go)
	{
		PlayZone.GetInstance().ShowUI(ChuanQiUI.ChongZhi,0);
	}

	public void Destor()
	{
		UIEventListener.Get(_YuanBao.gameObject).onClick -= ShowChongZhiUI;
	}

	public void ShowEffect(int mCostType)
	{
		// -1 means no effect, and any value not matched below also does nothing.
		if(mCostType == -1)
		{
			return;
		}
		switch(mCostType)
		{
			
		case (int)CostType.YuanBao:
			_YuanBaoEffect.ShowEffect = true;
			break;
		case (int)CostType.BYuanBao:
			_BamgDingYuanBaoEffect.ShowEffect = true;
			break;
		case (int)CostType.JinBi:
			_JinBiEffect.ShowEffect = true;
			break;
		case (int)CostType.BJinBi:
			_BangDingJinBiEffect.ShowEffect = true;
			break;
		// These values light the extra slot only when they equal the current CostType, so a value
		// for another type plays nothing.
		case 5:
		case 15:
		case 95:
		case 110:
		case 113:
		case 118:
		case 136:
		case 333:
		case 334:
			if((int)_CostType == mCostType){
				_XiaoHaoHuoBiEffect.ShowEffect = true;
			}
			break;
		}
	}
}
