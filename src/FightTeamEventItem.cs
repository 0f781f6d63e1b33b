/*
 * Fills one row of the application list from a BangHuiUIItem. SetItemInfo keeps the role id and
 * the record itself, so the owning list can later read the row's check box and BangHuiUIData when
 * it sends replies. It then writes the name, level, online state, force and VIP labels and the two
 * images.
 */
using UnityEngine;
using System;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;



public class FightTeamEventItem : TMItemUIBase
{
	public UILabel	Lbl_MemberName;
	public UILabel	Lbl_MemberLevel;
	public UILabel	Lbl_ZhanLi;
	public UILabel	Lbl_ApplyTime;
	public UILabel	Lbl_VipLevel;
	public UILabel	Lbl_Online;
	
	public ShowNetImage	NetImg_MemberPhoto;
	
	public TMButton	Btn_Agree;
	public TMButton	Btn_Refuse;
	
	public UISprite Spr_CheckBox;
	public ShowNetImage occImg;
	
	public int RoleId;
	public BangHuiUIItem BangHuiUIData;
	
	
	
	public void SetItemInfo( BangHuiUIItem data)
	{
		RoleId = data.OtherRoleID;
		BangHuiUIData = data;
		
		// A level above zero shows the role name and formatted level; otherwise the name label
		// gets BHName and the level label gets OtherRoleName.
		if(data.Level>0)
		{
			Lbl_MemberName.text = data.OtherRoleName;
			Lbl_MemberLevel.text = Global.SetLevel(data.Level,true);
		}
		else
		{
			Lbl_MemberName.text = data.BHName;
			Lbl_MemberLevel.text = data.OtherRoleName;
		}
		
		Lbl_Online.text =( data.IsOnline== false)?TMLocalization.Get("STR_LIXIAN334"):TMLocalization.Get("STR_ZAIXIAN796");

		SetHeadIconTex(NetImg_MemberPhoto.gameObject,Global.CalcOriginalOccupationID(data.Occupation),data.openid, data.headIconURL, 80, 80);
		
		//战力
		Lbl_ZhanLi.text = TMLocalization.Get("STR_ZHANDOULI5783")+data.Force.ToString();
		
		//vip
		if(data.VipLv>0)
		{
			Lbl_VipLevel.gameObject.SetActive(true);
			Lbl_VipLevel.text = "v" + data.VipLv;
		}	
		else
		{
			Lbl_VipLevel.gameObject.SetActive(false);	
		}
		System.DateTime time = new System.DateTime(data.Time*10000);
		occImg.ShowImage(TouXianUILogic.GetZhiYeTitleTextureName(data.Occupation,data.ZhuanZhiLv));
	}
	

	

}
