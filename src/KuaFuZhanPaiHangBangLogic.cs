/*
 * Builds the cross-server ranking list from a dictionary that maps rank to player data and shows
 * the rank tier icon of the selected player. Awake fills the dictionary with four fixed entries
 * keyed 1 to 4. Start then clones one row per entry, showing either a medal sprite or a number for
 * the rank, the head icon, the class title, the name, the alliance name and the power. Each row's
 * GameObject name carries "{RoleID}_{RoleDuanWei}", and ClickItem parses it back to choose the
 * tier icon. The first row is selected at the end of Start.
 */
using System;
using UnityEngine;
using Server.Data;
using AldaRix.GameEngine.Logic;
using AldaRix.Common;
using AldaRix.GameFramework.Logic;

/// <summary>
/// 跨服战排行榜逻辑层
/// </summary>

public class KuaFuZhanPaiHangBangLogic : TMItemUIBase
{
    public GameObject G_item;
    public UIPanel G_ItemScrollView;
    public UIGrid G_ItemGrid;
    public ShowNetImage G_DuanWeiIcon;

    /// <summary>
    /// The dictionary key is used as the displayed rank, and the value holds the row's player
    /// fields.
    /// </summary>
    private KuaFuZhanPaiHangBangData kuaFuZhanPaiHangBangData;

    void Awake()
    {
        #region 测试数据

        kuaFuZhanPaiHangBangData = new KuaFuZhanPaiHangBangData();
        PlayDatas tmp_data = new PlayDatas();
        tmp_data.Occupation = 0;
        tmp_data.ZhuanZhiLv = 0;
        tmp_data.PlayerName = TMLocalization.Get("STR_WANJIA6285");
        tmp_data.ZhanMengName = TMLocalization.Get("STR_DEZHANMENG6286");
        tmp_data.PlayerZhanLi = "5456765";
        tmp_data.RoleDuanWei = 1;
        // The keys must be unique because Dictionary.Add throws on a duplicate, so each entry uses
        // the next rank.
        kuaFuZhanPaiHangBangData.AllData.Add(1, tmp_data);

        PlayDatas tmp_data2 = new PlayDatas();
        tmp_data2.Occupation = 1;
        tmp_data2.ZhuanZhiLv = 1;
        tmp_data2.PlayerName = TMLocalization.Get("STR_WANJIA6287");
        tmp_data2.ZhanMengName = TMLocalization.Get("STR_DEZHANMENG6288");
        tmp_data2.PlayerZhanLi = "888888";
        tmp_data2.RoleDuanWei = 2;
        kuaFuZhanPaiHangBangData.AllData.Add(2, tmp_data2);

        PlayDatas tmp_data3 = new PlayDatas();
        tmp_data3.Occupation = 2;
        tmp_data3.ZhuanZhiLv = 2;
        tmp_data3.PlayerName = TMLocalization.Get("STR_WANJIA6289");
        tmp_data3.ZhanMengName = TMLocalization.Get("STR_DEZHANMENG6290");
        tmp_data3.PlayerZhanLi = "66666";
        tmp_data3.RoleDuanWei = 3;
        kuaFuZhanPaiHangBangData.AllData.Add(3, tmp_data3);

        PlayDatas tmp_data4 = new PlayDatas();
        tmp_data4.Occupation = 2;
        tmp_data4.ZhuanZhiLv = 3;
        tmp_data4.PlayerName = TMLocalization.Get("STR_WANJIA6291");
        tmp_data4.ZhanMengName = TMLocalization.Get("STR_DEZHANMENG6292");
        tmp_data4.PlayerZhanLi = "5497944";
        tmp_data4.RoleDuanWei = 4;
        kuaFuZhanPaiHangBangData.AllData.Add(4, tmp_data4);
        #endregion
    }
    // Use this for initialization
    void Start () 
    {
        var ie = kuaFuZhanPaiHangBangData.AllData.GetEnumerator();
        while (ie.MoveNext())
        {
            GameObject tmp_Obj = NGUITools.AddChild(G_ItemGrid.gameObject, G_item);
            tmp_Obj.SetActive(true);
            // The tier is encoded in the object name because ClickItem gets only the GameObject
            // and reads the part after the underscore.
            tmp_Obj.name = string.Format("{0}_{1}", ie.Current.Value.RoleID, ie.Current.Value.RoleDuanWei);
            UIEventListener.Get(tmp_Obj).onClick = ClickItem;
            PaiHangBangitem tmp_data = tmp_Obj.GetComponent<PaiHangBangitem>();
            SetMingCi(tmp_data, ie.Current.Key);
            // The occupation is converted with CalcOriginalOccupationID before it is used for the
            // head image, together with the entry's openid and head URL.
            SetHeadIconTex(tmp_data.G_icon.gameObject, Global.CalcOriginalOccupationID(ie.Current.Value.Occupation),
                                            ie.Current.Value.openid, ie.Current.Value.headIconURL,
                                            80, 80, 5, false);
            // The class title texture depends on both the occupation and the ZhuanZhiLv level.
            tmp_data.G_Profession.URL = TouXianUILogic.GetZhiYeTitleTextureName(ie.Current.Value.Occupation, ie.Current.Value.ZhuanZhiLv);
            tmp_data.G_playername.text = ie.Current.Value.PlayerName;
            tmp_data.G_zhanMengLb.text = string.Format("{0}{1}", TMLocalization.Get("STR_ZHANMENG6293"), ie.Current.Value.ZhanMengName);
            tmp_data.G_PlayerZhanLi.text = ie.Current.Value.PlayerZhanLi;
        }
        // This selects the first grid child, so at least one row must exist or GetChild(0) fails.
        ClickItem(G_ItemGrid.transform.GetChild(0).gameObject);
    }

    private void ClickItem(GameObject obj)
    {
        // The path is a fixed folder, the tier icon name and ".png". A name like "7_2" gives tier
        // 2, and that looks up the KuaFuZhanDuanWeiVO with ID 3.
        G_DuanWeiIcon.URL = string.Format("{0}{1}{2}", "NetImages/GameRes/MU2Images/KaFuTianTi/", GetDuanWeiIcon(Convert.ToInt32(obj.name.Split('_')[1])), ".png");
    }
    private void SetMingCi(PaiHangBangitem paiHangBangitem, int mingCi)
    {
        // Ranks 1 to 3 hide the number and show a medal sprite. Every other rank, such as 4, hides
        // the sprite and shows "4" as text.
        switch (mingCi)
        {
            case 1:
                paiHangBangitem.G_MingCiNum.gameObject.SetActive(false);
                paiHangBangitem.G_MingCiIcon.gameObject.SetActive(true);
                paiHangBangitem.G_MingCiIcon.spriteName = "PaiHang_MingCi_01";
                break;
            case 2:
                paiHangBangitem.G_MingCiNum.gameObject.SetActive(false);
                paiHangBangitem.G_MingCiIcon.gameObject.SetActive(true);
                paiHangBangitem.G_MingCiIcon.spriteName = "PaiHang_MingCi_02";
                break;
            case 3:
                paiHangBangitem.G_MingCiNum.gameObject.SetActive(false);
                paiHangBangitem.G_MingCiIcon.gameObject.SetActive(true);
                paiHangBangitem.G_MingCiIcon.spriteName = "PaiHang_MingCi_03";
                break;
            default:
                paiHangBangitem.G_MingCiNum.gameObject.SetActive(true);
                paiHangBangitem.G_MingCiIcon.gameObject.SetActive(false);
                paiHangBangitem.G_MingCiNum.text = mingCi.ToString();
                break;
        }
    }

    /// <summary>
    /// Tier values are zero-based while record IDs start one higher, hence the +1 match. The method
    /// scans all records linearly and returns null if none matches.
    /// </summary>
    private string GetDuanWeiIcon(int duanWeiValue)
    {
        ListView<KuaFuZhanDuanWeiVO> tmpData = KuaFuZhanDuanWeiVO.GetAllData();
        for (int i = 0; i < tmpData.Count; i++)
        {
            if (tmpData[i].ID == duanWeiValue + 1)
            {
                return tmpData[i].Icon;
            }
        }
        return null; 
    }
    // Update is called once per frame
    void Update () {
	
	}
}
