/*
 * Opens the gold shop as a new role and feeds the store a server reply built in the test. It then
 * checks how each item cell shows its price colour, remaining buys, sold-out mark and condition
 * mark. Finally, a purchase callback recolours the prices against the gold held at that moment.
 * The role's gold is set directly on the client data, not through the server.
 */
using System.Collections.Generic;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StoreRulesTests
    {
        // an item on the gold shop's first page (热销, 101)
        private static ShopItemData Item(int id, int goodsID, int price, int limit, int bought)
        {
            return new ShopItemData()
            {
                PlacesID = 101,
                ShopDataID = id,
                SalesID = id,
                BuyTimes = bought,
                goodsInfo = new ShopGoodsInfo() { GoodsID = goodsID, ZhanMengLv = -1, MoneyType = (int)MoneyTypes.TongQian, Price = price, GouMaiNum = limit },
            };
        }

        [Fact]
        public void AShopShowsPricesRedWhenTheGoldIsShortAndMarksSoldOutAndLockedGoods()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("pricer"));
                Assert.True(s.CreateRole("Pricer", 0));
                s.Click(GameSession.FunctionButtons + "RightBot_BtnShangCheng");
                GameStoreBaseUILogic window = s.Screen<GameStoreBaseUILogic>(E_UIWindows_Type.E_UIWindow_BaseStore);
                // The table fills over frames after the window opens. Cells are named placement
                // id, underscore, then the entry's index in the reply.
                Assert.True(s.RunUntil(() => null != GameObject.Find("UI Root/GUI_GameStore/Table/101_0")));
                // Set before the reply is handed over, so the cells are coloured against 100 gold:
                // 50 is affordable and 500 is not.
                Global.Data.roleData.Money1 = 100;

                // The gold shop's items as the server could send them (a daily refresh at 05:00).
                RespondFreshShopItemsData data = new RespondFreshShopItemsData()
                {
                    nShopType = (int)GameStore.StoreType.Money,
                    shopItemDatas = new List<ShopItemData>()
                    {
                        Item(1, 1001, 50, -1, 0),    // affordable, no limit
                        Item(2, 1002, 500, 3, 1),    // too dear, 2 left
                        Item(3, 1001, 10, 2, 2),     // sold out
                        Item(4, 1105, 10, -1, 0),    // needs level 10
                    },
                };
                // The reply goes straight to the store's callback, as if it had arrived from the
                // network.
                GameStore.instance.GetStoreDataListBack(data);

                GameObject table = window.GetGameObject("Table");
                UILabel price1 = window.GetSprite("CostType", table.transform.Find("101_0").gameObject).GetComponentInChildren<UILabel>();
                UILabel price2 = window.GetSprite("CostType", table.transform.Find("101_1").gameObject).GetComponentInChildren<UILabel>();
                Assert.Equal("50", price1.text);
                Assert.Equal(new Color(255, 255, 255), price1.color);
                Assert.Equal("500", price2.text);
                Assert.Equal(new Color(255, 0, 0), price2.color);
                // An unlimited item hides its remaining-buys label altogether.
                Assert.False(window.GetLabel("CanBuyNumValue", table.transform.Find("101_0").gameObject).gameObject.activeSelf);
                Assert.Equal("2", window.GetLabel("CanBuyNumValue", table.transform.Find("101_1").gameObject).text);
                Assert.False(window.GetGameObject("ShouQing", table.transform.Find("101_1").gameObject).activeSelf);
                Assert.True(window.GetGameObject("ShouQing", table.transform.Find("101_2").gameObject).activeSelf);
                // Goods 1105 needs level 10, which the new role lacks, so the condition mark shows
                // and the price sprite is hidden.
                GameObject locked = table.transform.Find("101_3").gameObject;
                Assert.True(window.GetGameObject("TiaoJian", locked).activeSelf);
                Assert.False(window.GetSprite("CostType", locked).gameObject.activeSelf);

                // Gold earned turns the dear price white once a purchase refreshes the colours.
                Global.Data.roleData.Money1 = 600;
                // The callback checks every price again against the gold at that moment. 600 now
                // covers 500, so the red price turns white.
                window.BuySuccessCallBack();
                Assert.Equal(new Color(255, 255, 255), price2.color);
            }
        }
    }
}
