/*
 * Builds the rank-reward list, one row per DuanWeiPaiHangVO record. Awake loads every record, and
 * Start runs after it, so the list is ready when rows are cloned from G_Item into G_GridItem. Each
 * row gets a rank-range caption and an icon for each reward good. Every icon is wired to drag the
 * shared scroll view and to show a goods tip on click.
 */
using UnityEngine;
using AldaRix.Common;
using AldaRix.GameFramework.Logic;
using System.Collections.Generic;
using Server.Data;

public class KuaFuZhanPaiHangAwardLogic : MonoBehaviour
{
    public GameObject G_Item;
    public UIGrid G_GridItem;
    public UIPanel G_ItemScrollView;

    /// <summary>
    /// Filled once in Awake; Start iterates it in stored order, so the rows keep that order.
    /// </summary>
    private ListView<DuanWeiPaiHangVO> ListDuanWeiPaiHangVO;

    void Awake()
    {
        ListDuanWeiPaiHangVO=DuanWeiPaiHangVO.GetAllData();
    }
	// Use this for initialization
	void Start ()
    {
        for (int i = 0; i < ListDuanWeiPaiHangVO.Count; i++)
        {
            // Cloned rows are switched on explicitly, so an inactive template still yields visible
            // rows.
            GameObject tmp_Obj = NGUITools.AddChild(G_GridItem.gameObject,G_Item);
            tmp_Obj.SetActive(true);
            PaiHangBangAwardItem tmp_item = tmp_Obj.GetComponent<PaiHangBangAwardItem>();
            // The rank icon is cleared, so reward rows show only the text caption.
            tmp_item.G_MinCiIcon.spriteName = string.Empty;
            SetAwardGoods(tmp_item, ListDuanWeiPaiHangVO[i].Award);
            // The equal check runs first, so a row with a single rank, such as 1 to 1, reads
            // prefix+1+suffix. An EndRank of -1 uses a different suffix key. Any other pair
            // becomes a range, so 4 and 10 give prefix+"4-10"+suffix.
            if (ListDuanWeiPaiHangVO[i].StarRank == ListDuanWeiPaiHangVO[i].EndRank)
            {
                tmp_item.G_MingCiLabel.text = TMLocalization.Get("STR_DI628") + ListDuanWeiPaiHangVO[i].StarRank + TMLocalization.Get("STR_MING6147");
            }
            else if (ListDuanWeiPaiHangVO[i].EndRank == -1)
            {
                tmp_item.G_MingCiLabel.text = TMLocalization.Get("STR_DI628") + ListDuanWeiPaiHangVO[i].StarRank + TMLocalization.Get("STR_MINGYIXIA6284");
            }
            else
            {
                tmp_item.G_MingCiLabel.text = TMLocalization.Get("STR_DI628") + ListDuanWeiPaiHangVO[i].StarRank + "-" + ListDuanWeiPaiHangVO[i].EndRank + TMLocalization.Get("STR_MING6147");
            }
        }
    }
    private void SetAwardGoods(PaiHangBangAwardItem paiHangBangAwardItem,string awardGoodsString)
    {
        // The award string is parsed into GoodsData; each parsed good becomes one icon under the
        // row's goods grid.
        List<GoodsData> goodList = UIHelper.ParseRewardGoodsList(awardGoodsString, 0, int.MaxValue);
        for (int i = 0; i < goodList.Count; i++)
        {
            var item = GoodIconManager.GetGoodsIcon();
            item.SetGoodsIcon(goodList[i]);
            item.SetIconParent(paiHangBangAwardItem.G_AwardGoodsGrid.transform);
            // The added UIDragScrollView points at the outer scroll view, so dragging on an icon
            // scrolls the whole list.
            item.gameObject.AddComponent<UIDragScrollView>();
            item.GetComponent<UIDragScrollView>().scrollView = G_ItemScrollView.GetComponent<UIScrollView>();
            // Because item is declared inside the loop body, each lambda captures its own icon and
            // shows that icon's goodsData.
            item.OnMouseButtonUp=(s) => { TMTools.ShowTip(item, TipTypes.GoodsText, GoodsOwnerTypes.SysGifts, item.goodsData, true, null, false, true); };
        }
    }
	// Update is called once per frame
	void Update () {
	
	}
}
