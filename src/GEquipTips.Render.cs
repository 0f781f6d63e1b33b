/*
 * Fills and shows an equipment tip in one call: the goods, its owner and the viewed role's data
 * are stored, the object is activated, and then the text, the button menu and the scroll are set
 * up in that order.
 */
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;
using Server.Data;
using UnityEngine;

public partial class GEquipTips : MonoBehaviour
{
    /// <summary>
    /// 填写并显示一件装备的提示: 文字(属性, 价格), 然后是按钮菜单. handValue是双手武器要换的手,
    /// roleEquipData是查看其他角色时那个部位的数据, icon是点开提示的图标(刷新它的战力比较标记)
    /// </summary>
    public void RenderTips(GoodsOwnerTypes goodsOwner, GoodsData goodsData, bool selfBagOnly = true, string priceInfo = null, int handValue = -1, bool isSelfData = true, RoleEquipData roleEquipData = null, int maxBuyNum = 0, IGoodTipSender icon = null)
    {
        m_goodsOwner = goodsOwner;
        ShowData = goodsData;
        IsSelfData = isSelfData;
        m_RoleDataEquipDta = roleEquipData;
        // The as cast gives null for any sender that is not a GoodsIcon, so GIcon can be null even
        // when icon is not.
        GIcon = icon as GoodsIcon;
        gameObject.SetActive(true);
        SetText(goodsOwner, goodsData, priceInfo, handValue, isSelfData, maxBuyNum);
        SetMenus(goodsOwner, goodsData, selfBagOnly);
        ResetTipsScroll();
        if (null != icon && isSelfData)
        {
            GoodsManager.SetEquipGoodsZhanLiStat(icon, goodsData);
        }
    }
}
