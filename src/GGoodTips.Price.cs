/*
 * Shows the total cost of a purchase quantity in the item tooltip and colours it against what the
 * player can spend. RefreshPrice uses the committed BuyNum and checks the role's balance in the
 * currency picked by PriceTypeIndex. RefreshTempPrice previews another quantity without changing
 * BuyNum and checks it against MaxBuyNum. Both need the price, quantity and currency fields set
 * first.
 */
using UnityEngine;
using AldaRix.GameEngine.Logic;

public partial class GGoodTips : MonoBehaviour
{
    public TextBlock txtSalePrice;//原价
    public UILabel priceAll;
    public UILabel FootBuyTxtNum;

    /// <summary>
    /// 购买数量
    /// </summary>
    int BuyNum = 0;
    /// <summary>
    /// 单价
    /// </summary>
    int BuyOnePrice = 0;
    /// <summary>
    /// 0元宝 2钻石 3金币  334天威钥匙 333天威精华
    /// </summary>
    int PriceTypeIndex;
    /// <summary>
    /// 商店物品可购买数量
    /// </summary>
    private int MaxBuyNum = 0;


    /// <summary>
    /// 更新价格
    /// </summary>
    private void RefreshPrice()
    {
        setTxtSalePrice(false);
        txtSalePrice.Text = TMLocalization.Get("STR_ZONGJIA44");
        // The total is an int product, for example a unit price of 50 and BuyNum 3 give 150.
        int numprice = BuyOnePrice * BuyNum;
        priceAll.text = numprice.ToString();//变化的价格
        SetMoneyIcon(PriceTypeIndex);
        // Stays 0 for any PriceTypeIndex not listed below, such as 1 or 12, so any positive total
        // then shows as unaffordable.
        long moneyNum = 0;
        if (PriceTypeIndex == 0)
            moneyNum = Global.Data.roleData.Money1;
        else if (PriceTypeIndex == 2)//0元宝 2用户币 3金币
            moneyNum = Global.Data.roleData.UserMoney;
        else if (PriceTypeIndex == 4)//4绑金 
            moneyNum = Global.Data.roleData.Money1;
        else if (PriceTypeIndex == 3)
            moneyNum = Global.Data.roleData.Gold;
        else if (PriceTypeIndex == 5)
            moneyNum = Global.GetRoleCommonUseParamsValue(11);
        else if (PriceTypeIndex == 6)
            moneyNum = Global.Data.roleData.BangGong;
        else if (PriceTypeIndex == 7)
            moneyNum = Global.GetRoleCommonUseParamsValue(0);
        else if (PriceTypeIndex == 8)
            moneyNum = Global.GetRoleCommonUseParamsValue(18);

        else if (PriceTypeIndex == 9)
            moneyNum = Global.Data.roleData.ZhanHunMoney;//战魂币
        else if (PriceTypeIndex == 10)
            moneyNum = Global.Data.roleData.SpriteMoney;//精灵币
        else if (PriceTypeIndex == 11)
            moneyNum = Global.Data.roleData.BraveMoney;//勇者币
        else if (PriceTypeIndex == 13)
            moneyNum = Global.Data.roleData.HunJingMoney;//魂晶币
        else if (PriceTypeIndex == 14)
            moneyNum = Global.Data.roleData.LuckMoney;//硬气币

        else if (PriceTypeIndex == 334)
            moneyNum = Global.Data.roleData.ThearchyKey;//天威钥匙

        else if (PriceTypeIndex == 333)
            moneyNum = Global.Data.roleData.ThearchyElite;//天威精华    


        // A balance exactly equal to the total counts as enough and gets the normal colour.
        priceAll.color = DalbeNo.HexToColorEx(moneyNum < numprice ? 0X9e2d1e : (uint)0Xcde2f7); //货币不足时红色



    }

    /// <summary>
    /// Refreshs the temp price.显示的价格是临时计算的价格 当前选中的数量是固定的
    /// </summary>
    /// <param name="tempBuyNum">Temp buy number.</param>
    private void RefreshTempPrice(int tempBuyNum)
    {


        setTxtSalePrice(false);
        txtSalePrice.Text = TMLocalization.Get("STR_ZONGJIA44");

        // BuyNum is left unchanged, so a later RefreshPrice goes back to the committed quantity.
        priceAll.text = (BuyOnePrice * tempBuyNum).ToString();//变化的价格

        SetMoneyIcon(PriceTypeIndex);
        // This checks the quantity against the stock limit, not the balance, and colours only the
        // quantity label. With MaxBuyNum 5, a quantity of 6 gets the warning colour and 5 does
        // not.
        FootBuyTxtNum.color = DalbeNo.HexToColorEx(tempBuyNum > MaxBuyNum ? 0Xf94f4f : (uint)0Xcde2f7);
    }
}
