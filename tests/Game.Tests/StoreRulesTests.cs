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
        private const string Goods =
            "<Good ID=\"90001\" Title=\"potion\" Categoriy=\"701\" GoodsColor=\"ffffff\" IconCode=\"90001\" ToLevel=\"1\" ToOccupation=\"-1\" ToSex=\"-1\" GoodsQuality=\"0\" SuitGroup=\"-1\" ExecMagic=\"\" ToType=\"-1\" ToTypeProperty=\"-1\" />\n" +
            "<Good ID=\"90002\" Title=\"elixir\" Categoriy=\"701\" GoodsColor=\"ffffff\" IconCode=\"90002\" ToLevel=\"1\" ToOccupation=\"-1\" ToSex=\"-1\" GoodsQuality=\"0\" SuitGroup=\"-1\" ExecMagic=\"\" ToType=\"-1\" ToTypeProperty=\"-1\" />\n" +
            "<Good ID=\"90004\" Title=\"ring\" Categoriy=\"6\" GoodsColor=\"ffffff\" IconCode=\"90004\" ToLevel=\"50\" ToOccupation=\"-1\" ToSex=\"-1\" GoodsQuality=\"2\" SuitGroup=\"-1\" ExecMagic=\"\" ToType=\"-1\" ToTypeProperty=\"-1\" />";

        private static ShopItemData Item(int place, int goodsID, int price, int limit, int bought)
        {
            return new ShopItemData()
            {
                PlacesID = place,
                ShopDataID = place,
                SalesID = place,
                BuyTimes = bought,
                goodsInfo = new ShopGoodsInfo() { GoodsID = goodsID, ZhanMengLv = -1, MoneyType = (int)MoneyTypes.TongQian, Price = price, GouMaiNum = limit },
            };
        }

        [Fact]
        public void AShopShowsPricesRedWhenTheGoldIsShortAndMarksSoldOutAndLockedGoods()
        {
            Dictionary<string, string> tables = new Dictionary<string, string>()
            {
                { "Good", Goods },
                { "SystemParams", "<Param Name=\"BraveFirst\" Value=\"1,99999\" />" },
            };
            using (RulesWorld world = new RulesWorld(tables))
            {
                world.Role.Money1 = 100;
                GameUIFrameLogic frame = GameUIFrameLogic.GetInstance();
                frame.Add(new GameStoreBaseUILogic(), string.Empty);
                int type = (int)E_UIWindows_Type.E_UIWindow_BaseStore;
                AllShopInfoData shops = GameStore.instance.AllShopInfo;
                RespondFreshShopItemsData items = GameStore.instance.storeData;
                try
                {
                    frame.OpenUI(type, true, false);
                    TMUIBase window = frame.GetUIInstanceByType(type);
                    Assert.True(window.isOpen());

                    // The shop list, then the items of the one shop (a daily refresh at 05:00).
                    AllShopInfoData all = new AllShopInfoData();
                    all.ShopInfoList.Add(new ShopInfoData() { Id = (int)GameStore.StoreType.Money, OpenVal = 1, Name = "shop", Cost = (int)MoneyTypes.TongQian, RefreshTimePointStr = "05:00", RefreshWeekPointStr = string.Empty });
                    GameStore.RespondAllShopData(new MUSocketConnectEventArgs() { bytesData = DataHelperEx.ObjectToBytes(all) });
                    RespondFreshShopItemsData data = new RespondFreshShopItemsData()
                    {
                        nShopType = (int)GameStore.StoreType.Money,
                        shopItemDatas = new List<ShopItemData>()
                        {
                            Item(1, 90001, 50, -1, 0),    // affordable, no limit
                            Item(2, 90002, 500, 3, 1),    // too dear, 2 left
                            Item(3, 90001, 10, 2, 2),     // sold out
                            Item(4, 90004, 10, -1, 0),    // needs level 50
                        },
                    };
                    GameStore.instance.GetStoreDataListBack(data);

                    GameObject table = window.GetGameObject("Table");
                    UILabel price1 = window.GetSprite("CostType", table.transform.Find("1_0").gameObject).GetComponentInChildren<UILabel>();
                    UILabel price2 = window.GetSprite("CostType", table.transform.Find("2_1").gameObject).GetComponentInChildren<UILabel>();
                    Assert.Equal("50", price1.text);
                    Assert.Equal(new Color(255, 255, 255), price1.color);
                    Assert.Equal("500", price2.text);
                    Assert.Equal(new Color(255, 0, 0), price2.color);
                    Assert.False(window.GetLabel("CanBuyNumValue", table.transform.Find("1_0").gameObject).gameObject.activeSelf);
                    Assert.Equal("2", window.GetLabel("CanBuyNumValue", table.transform.Find("2_1").gameObject).text);
                    Assert.False(window.GetGameObject("ShouQing", table.transform.Find("2_1").gameObject).activeSelf);
                    Assert.True(window.GetGameObject("ShouQing", table.transform.Find("3_2").gameObject).activeSelf);
                    GameObject locked = table.transform.Find("4_3").gameObject;
                    Assert.True(window.GetGameObject("TiaoJian", locked).activeSelf);
                    Assert.False(window.GetSprite("CostType", locked).gameObject.activeSelf);

                    // Gold earned turns the dear price white once a purchase refreshes the colours.
                    world.Role.Money1 = 600;
                    ((GameStoreBaseUILogic)window).BuySuccessCallBack();
                    Assert.Equal(new Color(255, 255, 255), price2.color);
                }
                finally
                {
                    frame.Release();
                    GameStore.instance.AllShopInfo = shops;
                    GameStore.instance.storeData = items;
                }
            }
        }
    }
}
