/*
 * Fills in and shows an item tooltip. RenderTips takes an owner context and a server goods record,
 * sets the use-lock and limited-time countdown state, and stores the item as the current one. It
 * then calls SetText, SetMenus and SetPropsPanel in that order and restarts a delayed re-enable
 * coroutine. SetText fills the title, quality background, level, class, type, icon, description
 * and price area; the owner context picks the stall, shop, bag or view-only price layout and may
 * wire the two currency buttons. A typed buy quantity comes back through inputNumCallBack, and
 * ChaiFen splits one unit off the item that RenderTips last stored.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using Server.Data;
using UnityEngine;

public partial class GGoodTips : MonoBehaviour {

    #region 物品数量输入
    /// <summary>
    /// Reads the MountsExpGoods system parameter as '|'-separated entries whose first ','-separated
    /// field is a goods ID, and returns true on the first entry whose ID matches. For example, with
    /// a parameter of "101,5|202,3" and a goodsID of 202, the second entry matches and the loop
    /// stops. An ID that matches no entry returns false.
    /// </summary>
    private bool isMountExpGoods(int goodsID)
    {
        bool isComed = false;
        string tempExpIDs = ConfigSystemParam.GetSystemParamByName("MountsExpGoods", true);
        string[] ids = tempExpIDs.Split('|');
        for (int i = 0; i < ids.Length; i++)
        {
            if (ids[i].Split(',').Length > 0 && goodsID.ToString().Equals(ids[i].Split(',')[0]))
            {
                isComed = true;
                break;
            }
        }
        return isComed;
    }
    private void ChaiFen()
    {
        // Looks the record up again by database ID from the stored _goodsData, so nothing happens
        // when the bag no longer holds that item.
        Server.Data.GoodsData goodsData = GoodsManager.GetGoodsDataByDbID(_goodsData.Id);

        if (goodsData != null)
        {
            GoodVO goodVO = ConfigVO<GoodVO>.Instance.GetData(goodsData.GoodsID);
            // Categories of 340 and above take the pet-heart capacity check and the
            // ChaiFenBackpack request; lower categories take the ordinary capacity check and
            // SpriteSplitGoods, which also passes the slot site. Both paths split exactly one
            // unit.
            if (goodVO.Categoriy >= 340)//340是特殊礼物魔灵精华
            {
                if (GoodsManager.CanAddGoodsPetHeart(goodsData.GoodsID, 1, goodsData.Binding, goodsData.Endtime))
                {
                    GameInstance.Game.ChaiFenBackpack(_goodsData.Id, 1);
                }
                else
                {
                    // The request is not sent when the capacity check fails; only this hint is
                    // shown.
                    Super.HintMainText(TMLocalization.Get("STR_BEIBAOYIMANQINGXIAN2699"), 0, MainHintLogic.HintIconType.Goods);
                }
            }
            else
            {
                if (GoodsManager.CanAddGoods(goodsData.GoodsID, 1, goodsData.Binding, goodsData.Endtime))
                {
                    GameInstance.Game.SpriteSplitGoods(goodsData.Id, goodsData.Site, goodsData.GoodsID, 1);
                }
                else
                {
                    Super.HintMainText(TMLocalization.Get("STR_BEIBAOYIMANQINGXIAN2699"), 0, MainHintLogic.HintIconType.Goods);
                }
            }
            // Raised with both IDs set to 0 whenever the record was found, whether or not a split
            // request went out.
            DPSelectedItem(this, new DPSelectedItemEventArgs
            {
                IDType = 0,
                ID = 0,
            });

        }
    }
    void inputNumCallBack(System.Object sender, DPSelectedItemEventArgs args)
    {
        // Clamps the typed amount to the range 1 to MaxBuyNum and shows a hint for each side that
        // was exceeded. With MaxBuyNum 5, an input of 9 becomes 5. The lower bound is applied
        // first, so with MaxBuyNum 0 an input of 0 is raised to 1 and then lowered to 0.
        int num = (Int32)args.MyID;
        if (num < 1)
        {
            num = 1;
            Super.HintMainText(TMLocalization.Get("STR_QINGSHURUZHENGQUEDE2696"), 0, MainHintLogic.HintIconType.Goods);
        }
        if (num > MaxBuyNum)
        {
            num = MaxBuyNum;
            Super.HintMainText(TMLocalization.Get("STR_SHURUHUOWUSHULIANG2695"), 0, MainHintLogic.HintIconType.Goods);
        }
        // BuyNum must be set before RefreshPrice, because the footer number and the price are both
        // derived from it.
        BuyNum = num;
        FootBuyNumber.text = BuyNum.ToString();
        RefreshPrice();
    }
    #endregion
    public void RenderTips(GoodsOwnerTypes goodsOwner, Server.Data.GoodsData goodsData, bool selfBagOnly = true, string priceInfo = null, int maxBuyNum = 0, IGoodTipSender icon = null, bool IsBangDing = false)
    {
        // Resets the limited-time flag and hides the expired label on every call, so a previous
        // item's expiry state does not carry over.
        _goodsOwner = goodsOwner;
        isLimitedTimeGood = false;
        if (DaoJiShiLimitedTimeLabel != null)
        {
            DaoJiShiLimitedTimeLabel.gameObject.SetActive(false);
        }

        if (null != DaoJiShi)
        {

            // Caches the first two children of DaoJiShi as its label and value. This relies on the
            // child order in the prefab.
            DaoJiShiLbl = DaoJiShi.transform.GetChild(0).GetComponent<UILabel>();
            DaoJishiValue = DaoJiShi.transform.GetChild(1).GetComponent<UILabel>();

        }


        // Use lock: the item unlocks NeedTimeToUse minutes after GainTime. For example, GainTime
        // 10:00 with 30 minutes unlocks at 10:30; at 10:20 CanUseLastTime becomes 600 seconds, the
        // use button is disabled and the countdown is shown. When GainTime is empty,
        // ShiyongIcon.isEnabled keeps whatever an earlier render left.
        if (goodsData.GainTime != null && goodsData.GainTime != "")
        {
            labelEndTime = DaoJiShi.transform.FindChild("DaoJiShiValue").gameObject.GetComponent<UILabel>();
            labelTimeKey = DaoJiShi.transform.FindChild("DaoJiShiTxt").gameObject.GetComponent<UILabel>();
            labelTimeKey.text = TMLocalization.Get("STR_JIEFENGDAOJISHI1294");
            DateTime triggerStarttime = Convert.ToDateTime(goodsData.GainTime);
            GoodVO celldata = ConfigVO<GoodVO>.Instance.GetData(goodsData.GoodsID);
            if (celldata != null)
            {
                triggerStarttime = triggerStarttime.AddMinutes(celldata.NeedTimeToUse);
                if (Global.GetCorrectDateTime() < triggerStarttime)
                {
                    TimeSpan ts3 = triggerStarttime - Global.GetCorrectDateTime();
                    CanUseLastTime = ts3.TotalSeconds;
                    Debug.LogError("endTIme:" + triggerStarttime.ToString("yyyy-MM-dd HH:mm:ss") + " currentTime:" + Global.GetCorrectDateTime().ToString("yyyy-MM-dd HH:mm:ss") + " CanUseLastTime:" + CanUseLastTime);
                    ShiyongIcon.isEnabled = false;
                    openTimeLimit = true;
                    secondStartTime = 0;
                    DaoJiShi.SetActive(true);
                }
                else
                {
                    ShiyongIcon.isEnabled = true;
                    openTimeLimit = false;
                    DaoJiShi.SetActive(false);
                }
            }
        }

        // The limited-time countdown applies only to the player's own bag and only while the use
        // button is enabled. An item still under the use lock therefore keeps the unlock countdown
        // instead.
        if (this._goodsOwner == GoodsOwnerTypes.SelfBag)
        {
            if (ShiyongIcon.isEnabled)
            {
                if (GoodsManager.GetGoodIsLimitedTimeGood(goodsData.GoodsID))
                {
                    if (!string.IsNullOrEmpty(goodsData.Starttime) && !string.IsNullOrEmpty(goodsData.Endtime))
                    {

                        labelTimeKey = DaoJiShi.transform.FindChild("DaoJiShiTxt").gameObject.GetComponent<UILabel>();
                        labelTimeKey.text = TMLocalization.Get("STR_DAOJISHI132");
                        labelEndTime = DaoJiShi.transform.FindChild("DaoJiShiValue").gameObject.GetComponent<UILabel>();
                        DateTime curr = Global.GetCorrectDateTime();
                        DateTime sttime = Convert.ToDateTime(goodsData.Starttime);
                        DateTime endtime = Convert.ToDateTime(goodsData.Endtime);
                        // The window is inclusive at both ends. Inside it, the countdown runs to
                        // Endtime; outside it, whether before or after, the expired text is shown
                        // and the countdown is hidden. isLimitedTimeGood is set in both cases once
                        // both time strings exist.
                        if (curr >= sttime && curr <= endtime)
                        {
                            TimeSpan ts = endtime - curr;
                            CanUseLastTime = ts.TotalSeconds;
                            openTimeLimit = true;
                            secondStartTime = 0;
                            DaoJiShi.SetActive(true);
                        }
                        else
                        {
                            openTimeLimit = false;
                            if (DaoJiShiLimitedTimeLabel != null)
                            {
                                DaoJiShiLimitedTimeLabel.text = TMLocalization.Get("STR_WUPINYISHIXIAO91");
                                DaoJiShiLimitedTimeLabel.gameObject.SetActive(true);
                            }

                            DaoJiShi.SetActive(false);
                        }
                        isLimitedTimeGood = true;

                    }
                }
            }
        }
       

        this.gameObject.SetActive(true);
        this.transform.localPosition = new Vector3(-40, 0, 0);

        // The sender is cast directly to GoodsIcon. _goodsData must be stored here because ChaiFen
        // later reads it to find the item.
        GIcon = (GoodsIcon)icon;
        goodsID = goodsData.GoodsID;
        _goodsData = goodsData;
        GGoodTips.LastGoodsID = goodsID;
        // SetText, SetMenus and SetPropsPanel receive the record directly. They run after the
        // active, position and stored-state changes above.
        this.SetText(goodsOwner, goodsData, priceInfo, maxBuyNum, IsBangDing);
        this.SetMenus(goodsOwner, goodsData, selfBagOnly);
        this.SetPropsPanel(goodsOwner, goodsData);

        // Only one delayed refresh may be pending. Stopping the previous one means that rendering
        // tooltips in quick succession restarts the 0.8 second wait instead of queueing several
        // toggles.
        if (curIter != null)
        {
            StopCoroutine(curIter);
        }
        curIter = DelayShow();
        StartCoroutine(curIter);

    }

    /// <summary>
    /// After 0.8 seconds, deactivates and reactivates the tooltip object, which makes Unity run
    /// OnDisable and OnEnable again on it and its children. The null check covers the object having
    /// been destroyed during the wait.
    /// </summary>
    IEnumerator DelayShow()
    {
        yield return new WaitForSeconds(0.8f);
        if (this.gameObject != null)
        {
            gameObject.SetActive(false);
            gameObject.SetActive(true);
        }
    }

    private void SetText(GoodsOwnerTypes goodsOwner, Server.Data.GoodsData goodsData, string priceInfo = null, int maxBuyNum = 0, bool IsBangDing = false)
    {
        // The cannot-sell label is hidden before any early return, so a tooltip that bails out
        // never shows it.
        m_CannotSell.gameObject.SetActive(false);
        if (goodsData == null)
            return;

        GoodVO goodsVO = ConfigVO<GoodVO>.Instance.GetData(goodsData.GoodsID);
        // AddExp runs only for exp coupons, because of short-circuit evaluation. It runs before
        // the config null check, so it happens even when no GoodVO exists for the item.
        if (GoodsManager.IsExpQuan(goodsData.GoodsID) && GoodsManager.AddExp(goodsData.Id))
        {
            CommonBackPackUILogic backpack = CommonBackPackUILogic.CommonBackInstance;
            if (backpack != null && backpack.isOpen())
            {
                backpack.UpdateRedPoint(goodsData);
            }
        }

        if (goodsVO == null)
            return;


        if (BangDing != null)
        {
            if (IsBangDing)
            {
                BangDing.text = TMLocalization.Get("STR_GOUMAIHOUBANGDING1293");
            }
            else
            {
                BangDing.text = string.Empty;
            }
        }
        //物品名称设置
        txtTitle.Text = Global.GetColorStringForNGUIText(goodsVO.GoodsColor, goodsVO.Title);
        // Fashion items with a forge level above 0 get the level appended to the title.
        // Multi-language builds replace the concatenated text with a format string that takes the
        // level.
        if (GoodsManager.IsFashion(goodsData) && goodsData.Forge_level > 0)
        {
            txtTitle.Text = Global.GetColorStringForNGUIText(goodsVO.GoodsColor, goodsVO.Title + "(" + goodsData.Forge_level + TMLocalization.Get("STR_JI256"));
            if (Context.IsMultiLanguage)
            {
                txtTitle.Text = Global.GetColorStringForNGUIText(goodsVO.GoodsColor, goodsVO.Title + string.Format(TMLocalization.Get("STR_JI78"), goodsData.Forge_level));
            }
        }

        //标题本色设置
        int goodsQuality = goodsVO.GoodsQuality;
        // Quality picks both the title sprite and the background image: 0 to 4 each have their own
        // pair. Case 5 changes only the background URL, so SprTitleBak keeps the previous sprite.
        // Any other value falls back to the quality-0 look.
        switch (goodsQuality)
        {
            case 0:
                SprTitleBak.spriteName = "BaiPinJie";
                newBak.URL = "NetImages/GameRes/MU2ImagesNew/CommomTipsBg/TIPS_Bai.png";
                break;

            case 2:
                SprTitleBak.spriteName = "LanPinJie";
                newBak.URL = "NetImages/GameRes/MU2ImagesNew/CommomTipsBg/TIPS_Lan.png";
                break;

            case 3:
                SprTitleBak.spriteName = "ZiPinJie";
                newBak.URL = "NetImages/GameRes/MU2ImagesNew/CommomTipsBg/TIPS_Zi.png";
                break;

            case 4:
                SprTitleBak.spriteName = "ChengPinJie";
                newBak.URL = "NetImages/GameRes/MU2ImagesNew/CommomTipsBg/TIPS_Cheng.png";
                break;
            case 1:
                SprTitleBak.spriteName = "LvPinJie";
                newBak.URL = "NetImages/GameRes/MU2ImagesNew/CommomTipsBg/TIPS_Lv.png";
                break;
            case 5:
                newBak.URL = "NetImages/GameRes/MU2ImagesNew/CommomTipsBg/TIPS_fen.png";
                break;
            default:
                SprTitleBak.spriteName = "BaiPinJie";
                newBak.URL = "NetImages/GameRes/MU2ImagesNew/CommomTipsBg/TIPS_Bai.png";
                break;
        }



        //等级文本设置
        int convertLifeCount = goodsVO.ToZhuanSheng;
        // The required level is at least 1, whatever the config says. Levels of 400 and above are
        // formatted by Global.SetLevel; lower ones use the plain level format string.
        int convertLevel = MathUtils.GMax(goodsVO.ToLevel, 1);
        string temStr = string.Empty;
        if (convertLevel >= 400)
        {
            temStr = Global.SetLevel(convertLevel, true, true);
        }
        else
        {
            temStr = String.Format(TMLocalization.Get("STR_JI1986"), convertLevel);
        }
        // The level turns red when the role's change-life count is below the requirement, or when
        // it is equal and the role level is lower. For example, with a requirement of 0 and 50
        // against a role at 0 and 40, the level is red.
        if (Global.Data.roleData.ChangeLifeCount == convertLifeCount)
        {
            if (Global.Data.roleData.Level < convertLevel)
            {
                txtLevel.textColor = 0x9E2D1E;
            }
        }
        else if (Global.Data.roleData.ChangeLifeCount < convertLifeCount)
        {
            txtLevel.textColor = 0x9E2D1E;
        }

        if (GoodsManager.IsFashionCloth(goodsVO))
        {
            txtLevel.Text = TMLocalization.Get("STR_SHIZHUANG269");
        }
        else
        {
            // The red NGUI colour tag compares the level alone and ignores the change-life count.
            // Fashion clothing replaces the level text entirely.
            txtLevel.Text = Global.Data.roleData.Level >= convertLevel ? temStr : ("[F94F4FFF]" + temStr);
        }

        //职业文本
        this.txtOcc.textColor = 0x677880;
        //职业文本设置
        int toOccupation = (int)goodsVO.ToOccupation;
        // A negative ToOccupation means any class and gets the shared label. Otherwise the text
        // turns red when the role's original occupation, not its current one, differs from the
        // requirement.
        if (toOccupation >= 0)
        {
            if (Global.CalcOriginalOccupationID(Global.Data.roleData.Occupation) != goodsVO.ToOccupation)
            {
                this.txtOcc.textColor = 0xF94F4F;
            }
            this.txtOcc.Text = Global.GetOccupationStr(goodsVO.ToOccupation);
        }
        else
        {
            this.txtOcc.Text = TMLocalization.Get("STR_TONGYONGZHIYE2701");
            this.txtOcc.textColor = 0xCCE2F6;
        }
        //类型文本设置
        int categroy = goodsVO.Categoriy;
        string GoodsCategoryName = GoodsManager.GetGoodsNameByCategory(categroy);
        // Only a non-empty category name is wrapped in parentheses; an empty name is written as
        // is.
        if (!string.IsNullOrEmpty(GoodsCategoryName))
        {
            this.txtType.Text = "(" + GoodsCategoryName + ")";
        }
        else
        {
            this.txtType.Text = GoodsCategoryName;
        }
        this.txtType.textColor = 0x8DACC8;
        //物品图标
        string tmpIcon = goodsVO.IconCode;
        // The icon file name falls back to the goods ID when IconCode is empty. IsLocal is set
        // when the ID is listed in LocalGoodsIdDic.
        if (string.IsNullOrEmpty(tmpIcon))
        {
            tmpIcon = goodsVO.ID.ToString();
        }
        if (TMLocalization.LocalGoodsIdDic.ContainsKey(goodsVO.ID.ToString()))
        {
            newGoodIcon.IsLocal = true;
        }
        else
        {

            newGoodIcon.IsLocal = false;
        }
        newGoodIcon.URL = "NetImages/GameRes/MU2Images/Goods/" + tmpIcon + ".png";




        //文本信息设置
        int countHelper = 0;
        // Counts the '{' characters in the description to decide whether it is a format string.
        int tempIndex = 0;
        while (true) {
            int num = goodsVO.Description.IndexOf('{', tempIndex);
            if (num != -1) {
                countHelper++;
                tempIndex = num + 1;
            } else {
                break;
            }
        }

        // With exactly one brace, the description is formatted with the item count; for example,
        // "Holds {0} charges" with GCount 3 becomes "Holds 3 charges". With zero braces, or two or
        // more, the text is shown unformatted.
        if (countHelper == 1)
        {
            // Turns each literal backslash-n pair into a real newline and writes the result back
            // into goodsVO.Description. Running the replacement again on converted text changes
            // nothing.
            goodsVO.Description = goodsVO.Description.Replace(@"\n", "\n");
            string descrtEx = String.Format("[8dacc8]" + goodsVO.Description + "[-]", goodsData == null ? 1 : goodsData.GCount);
            txtInfo.Text = descrtEx.ToString();
        }
        else
        {
            goodsVO.Description = goodsVO.Description.Replace(@"\n", "\n");
            string descrtEx = "[8dacc8]" + goodsVO.Description + "[-]";
            descrtEx.Replace(@"\n", "\n");
            txtInfo.Text = descrtEx;
        }

        CheckIsDisplayShenGeJueXingResetNumLabel(goodsVO.ID);
        //时装物品信息名称
        if (GoodsManager.IsFashion(goodsVO))
        {
            if (txtInfoFashion1 != null)
            {
                txtInfoFashion1.gameObject.SetActive(true);
            }
            if (txtInfoFashion2 != null)
            {
                txtInfoFashion2.gameObject.SetActive(true);
            }
            // Fashion items show the two extra attribute labels, filled by CalcFashionAttr; all
            // other items hide them.
            CalcFashionAttr(goodsVO, txtInfoFashion1, txtInfoFashion2, goodsData);
        }
        else
        {
            if (txtInfoFashion1 != null)
            {
                txtInfoFashion1.gameObject.SetActive(false);
            }
            if (txtInfoFashion2 != null)
            {
                txtInfoFashion2.gameObject.SetActive(false);
            }

        }
        //底部面板
        //物品数量
        goodsNum = goodsData == null ? 1 : goodsData.GCount;
        if (goodsData != null)
        {
            // A negative database ID with no owner shows the total count for the goods ID from
            // GoodsManager instead of this record's own count.
            if (goodsData.Id < 0L)
            {
                if (goodsOwner == GoodsOwnerTypes.None)
                    goodsNum = GoodsManager.GetTotalGoodsCountByID(goodsData.GoodsID);
            }
        }





        txtNum_Bak.gameObject.SetActive(true);

        // Items with more than one use show the remaining-uses label. Gift, fashion-equip and
        // fashion-unequipped views hide the count area. Stall views switch the first constant
        // label to the unit-price text.
        if (goodsVO.UsingNum > 1)
        {
            this.FootIntroTxtNum.Text = TMLocalization.Get("STR_SHENGYUCISHU111");
            this.txtNum_1.text = goodsNum.ToString();
        }
        else
        {
            if (goodsOwner == GoodsOwnerTypes.SysGifts || goodsOwner == GoodsOwnerTypes.SelfFashionSystemEquip || goodsOwner == GoodsOwnerTypes.SelfFashionSystemNoEquip)
            {
                txtNum_Bak.gameObject.SetActive(false);
                this.FootIntroTxtNum.Text = string.Empty;
                this.txtNum_1.text = string.Empty;
            }
            else
            {
                if (goodsOwner == GoodsOwnerTypes.JiaoYiShuo)
                {
                    this.FootIntroTxtNum.Text = string.Empty;
                    ConstTexts[0].Text = TMLocalization.Get("STR_DANJIA555");
                    this.txtNum_1.text = goodsNum.ToString();
                }
                else
                {
                    this.FootIntroTxtNum.Text = TMLocalization.Get("STR_SHULIANG553");
                    this.txtNum_1.text = goodsNum.ToString();
                }
            }
        }

        FootBuyTxtNum.color = DalbeNo.HexToColorEx(0xCDE2F7);


        // Stall purchase: priceInfo must be "type,total" or SetText stops here. Type 2 means
        // diamonds, and anything else is treated as gold (0). The buy amount starts at the full
        // stack, and the unit price is the total divided by the count using integer division. For
        // example, "2,1000" with GCount 3 gives diamonds at 333 each.
        if (goodsOwner == GoodsOwnerTypes.JiaoYiShuo)//当前窗口为交易摊位
        {
            if (priceInfo != null)//摊位上的商品信息
            {
                if (!GoodsManager.IsFashion(goodsVO))
                {
                    JiaoYiNumber.gameObject.SetActive(true);
                }
                string[] prices = priceInfo.Split(',');
                if (prices.Length != 2)
                    return;
                this.PriceTypeIndex = Convert.ToInt32(prices[0]);
                money1.gameObject.SetActive(true);
                money2.gameObject.SetActive(false);
                money1.SetButtonBackgroundSprite("DanXuanKuang02", string.Empty, string.Empty);
                if (PriceTypeIndex == 2)
                {
                    PriceTypeIndex = 2;
                    money1.Text = TMLocalization.Get("STR_ZUANSHIGOUMAI2703");//钻石购买
                }
                else
                {
                    PriceTypeIndex = 0;
                    money1.Text = TMLocalization.Get("STR_Tips_ByGold");
                }
                money1.Label.color = DalbeNo.HexToColorEx(0xE1D4A9);
                money2.Label.color = DalbeNo.HexToColorEx(0x677880);
                SetMoneyIcon(PriceTypeIndex);
                this.MaxBuyNum = goodsData == null ? 1 : goodsData.GCount;
                BuyNum = MaxBuyNum;
                this.BuyOnePrice = Convert.ToInt32(prices[1]) / BuyNum;
                this.FootBuyNumber.text = BuyNum.ToString();
                this.FootBuyTxtNum.text = BuyOnePrice.ToString();
                RefreshPrice();
            }
        }
        else if (goodsOwner == GoodsOwnerTypes.mallSale || goodsOwner == GoodsOwnerTypes.NPCSale || goodsOwner == GoodsOwnerTypes.OtherOnSale)//摊位类型为npc出售
        {
            // Shop purchase: priceInfo is "flags,unitPrice", and unlike the stall the second field
            // is already a per-unit price.
            if (priceInfo != null)
            {
                string[] prices = priceInfo.Split(',');
                if (prices.Length != 2)
                    return;
                this.PriceTypeIndex = Convert.ToInt32(prices[0]);
                // The flags are bits: 129 means both 128 and 1 are set. Both buttons are then
                // shown with money2 selected as index 4. With only 128, money1 alone is shown as
                // index 0; with only 1, money2 alone is shown as index 4.
                if ((129 & PriceTypeIndex) == 129)
                {
                    money1.gameObject.SetActive(true);
                    money2.gameObject.SetActive(true);
                    money2.SetButtonBackgroundSprite("DanXuanKuang02", string.Empty, string.Empty);
                    money1.SetButtonBackgroundSprite("DanXuanKuang01", string.Empty, string.Empty);
                    PriceTypeIndex = 4;
                    money2.Label.color = DalbeNo.HexToColorEx(0xE1D4A9);
                    money1.Label.color = DalbeNo.HexToColorEx(0x677880);
                }
                else if ((128 & PriceTypeIndex) != 0)
                {
                    money1.gameObject.SetActive(true);
                    money2.gameObject.SetActive(false);
                    money1.SetButtonBackgroundSprite("DanXuanKuang02", string.Empty, string.Empty);
                    PriceTypeIndex = 0;
                    money1.Label.color = DalbeNo.HexToColorEx(0xE1D4A9);
                    money2.Label.color = DalbeNo.HexToColorEx(0x677880);
                }
                else if ((1 & PriceTypeIndex) != 0)
                {
                    money2.gameObject.SetActive(true);
                    money1.gameObject.SetActive(false);
                    money2.SetButtonBackgroundSprite("DanXuanKuang02", string.Empty, string.Empty);

                    PriceTypeIndex = 4;
                    money2.Label.color = DalbeNo.HexToColorEx(0xE1D4A9);
                    money1.Label.color = DalbeNo.HexToColorEx(0x677880);
                }
                else if (goodsOwner == GoodsOwnerTypes.JiaoYiShuo)
                {
                    money1.gameObject.SetActive(true);
                    money2.gameObject.SetActive(false);
                    money1.SetButtonBackgroundSprite("DanXuanKuang02", string.Empty, string.Empty);
                    if (PriceTypeIndex == 2)
                    {
                        PriceTypeIndex = 2;
                        money1.Text = TMLocalization.Get("STR_ZUANSHIGOUMAI2703");//钻石购买
                    }
                    else
                    {
                        PriceTypeIndex = 0;
                        money1.Text = TMLocalization.Get("STR_Tips_ByGold");
                    }
                    money1.Label.color = DalbeNo.HexToColorEx(0xE1D4A9);
                    money2.Label.color = DalbeNo.HexToColorEx(0x677880);
                }
                // Mall sales overwrite the chosen index with the raw flags value, so SetMoneyIcon
                // and GetMaxBuyNum receive that value. For example, "129,50" passes 129.
                if (goodsOwner == GoodsOwnerTypes.mallSale)
                {
                    PriceTypeIndex = int.Parse(prices[0]);
                }
                SetMoneyIcon(PriceTypeIndex);
                this.BuyOnePrice = Convert.ToInt32(prices[1]);
                // The maximum is worked out from the selected currency, the unit price and the
                // caller's maxBuyNum, and the buy amount resets to 1.
                this.MaxBuyNum = GetMaxBuyNum(PriceTypeIndex, BuyOnePrice, maxBuyNum);
                this.BuyNum = 1;
                if (goodsOwner == GoodsOwnerTypes.JiaoYiShuo)
                {
                    FootBuyTxtNum.text = (goodsData == null ? 1 : goodsData.GCount).ToString();
                }
                else
                {
                    // Clicking a currency button selects it, recomputes MaxBuyNum for index 0 or 4
                    // with the maxBuyNum captured from this call, and then refreshes the icon and
                    // price.
                    money1.MouseLeftButtonUp = (GameObject s) =>
                    {
                        money1.SetButtonBackgroundSprite("DanXuanKuang02", string.Empty, string.Empty);
                        money2.SetButtonBackgroundSprite("DanXuanKuang01", string.Empty, string.Empty);
                        money1.Label.color = DalbeNo.HexToColorEx(0xE1D4A9);
                        money2.Label.color = DalbeNo.HexToColorEx(0x677880);
                        PriceTypeIndex = 0;
                        MaxBuyNum = GetMaxBuyNum(PriceTypeIndex, BuyOnePrice, maxBuyNum);
                        SetMoneyIcon(PriceTypeIndex);
                        RefreshPrice();
                    };
                    money2.MouseLeftButtonUp = (GameObject s) =>
                    {
                        money2.SetButtonBackgroundSprite("DanXuanKuang02", string.Empty, string.Empty);
                        money1.SetButtonBackgroundSprite("DanXuanKuang01", string.Empty, string.Empty);
                        money2.Label.color = DalbeNo.HexToColorEx(0xE1D4A9);
                        money1.Label.color = DalbeNo.HexToColorEx(0x677880);

                        PriceTypeIndex = 4;
                        MaxBuyNum = GetMaxBuyNum(PriceTypeIndex, BuyOnePrice, maxBuyNum);
                        SetMoneyIcon(PriceTypeIndex);
                        RefreshPrice();
                    };
                    FootBuyTxtNum.text = BuyNum >= 0 ? BuyNum.ToString() : "0";
                }
                RefreshPrice();
            }
        }
        else if (goodsOwner == GoodsOwnerTypes.SelfBag || goodsOwner == GoodsOwnerTypes.ChatGoods || goodsOwner == GoodsOwnerTypes.FallGoods)//摊位类型为玩家背包
        {
            // Bag, chat and dropped items show the NPC sale price. When that price is 0 or less,
            // GetGoodsSaleToNpcZaizao supplies the price and money icon 1 is used. Otherwise the
            // icon is 0 for unbound items and 4 for bound ones.
            int goodsPrice = 0;
            if (goodsData != null)
            {
                goodsPrice = EquipManager.GetGoodsSaleToNpcPrice(goodsData);
                if (goodsPrice <= 0)
                {
                    goodsPrice = EquipManager.GetGoodsSaleToNpcZaizao(goodsData);
                    SetMoneyIcon(1);
                }
                else//绑金 非绑金 图标
                {
                    SetMoneyIcon(goodsData.Binding <= 0 ? 0 : 4);
                }
            }
            if (goodsPrice > 0)
            {
                setTxtSalePrice(true);
                txtSalePrice.Text = TMLocalization.Get("STR_SHOUJIA112");
                this.txtSalePrice_1.text = goodsPrice.ToString();
            }
            else
            {
                // When neither price is positive, a SaleStatus of 1 still shows PriceTwo; other
                // values hide the price. The money icon is cleared with -1 in both cases.
                if (goodsVO.SaleStatus == 1)
                {
                    setTxtSalePrice(true);
                    txtSalePrice.Text = TMLocalization.Get("STR_SHOUJIA112");
                    this.txtSalePrice_1.text = goodsVO.PriceTwo.ToString();
                }
                else
                {
                    setTxtSalePrice(false);
                    m_CannotSell.gameObject.SetActive(false);
                    m_CannotSell.text = TMLocalization.Get("STR_BUKECHUSHOU1123");
                }
                SetMoneyIcon(-1);
            }
        }
        else if (goodsOwner == GoodsOwnerTypes.SysGifts || goodsOwner == GoodsOwnerTypes.SelfStall || goodsOwner == GoodsOwnerTypes.None || goodsOwner == GoodsOwnerTypes.SelfFashionSystemEquip || goodsOwner == GoodsOwnerTypes.SelfFashionSystemNoEquip) //礼包物品查看 自身摊位 chat物品
        {
            // Gift, own-stall, ownerless and fashion views show no price at all.
            setTxtSalePrice(false);
            this.txtSalePrice.Text = string.Empty;
            SetMoneyIcon(-1);
        }
        else if (goodsOwner == GoodsOwnerTypes.SelfPet || goodsOwner == GoodsOwnerTypes.Guide)
        {
            // Pets and guides show the NPC sale price only when SaleStatus is 1. Only pets set a
            // money icon, which follows the binding flag.
            if (goodsVO.SaleStatus == 1)
            {
                setTxtSalePrice(true);
                txtSalePrice.Text = TMLocalization.Get("STR_SHOUJIA112");
                this.txtSalePrice_1.text = EquipManager.GetGoodsSaleToNpcPrice(goodsData).ToString();
            }
            else
            {
                setTxtSalePrice(false);
                m_CannotSell.gameObject.SetActive(false);
                m_CannotSell.text = TMLocalization.Get("STR_BUKECHUSHOU1123");
            }
            if (goodsOwner == GoodsOwnerTypes.SelfPet)
            {
                SetMoneyIcon(goodsData.Binding <= 0 ? 0 : 4);
            }
        }
        // Resets the description line height and spacing before layout.
        txtInfo.LineHeight = 0;
        txtInfo.Label.spacingY = 0;
        if (m_AwardGrid != null && m_AwareLab != null)
        {
            // Treasure chests, detected by FALL_BAOXIANG in ExecMagic or by a positive BaoguoID,
            // show the reward grid instead of the description. They hide the LevelBak, Label and
            // BangDing siblings found by name next to txtInfo's parent, and then fill the grid
            // through RefreshGoods.
            if ((!string.IsNullOrEmpty(goodsVO.ExecMagic) && goodsVO.ExecMagic.Contains("FALL_BAOXIANG")) || goodsVO.BaoguoID > 0)
            {
                m_AwardGrid.transform.parent.gameObject.SetActive(true);
                m_AwareLab.gameObject.SetActive(true);
                txtInfo.transform.parent.gameObject.SetActive(false);
                //介绍
                txtInfo.transform.parent.parent.Find("LevelBak").gameObject.SetActive(false);  //级别面板                                     
                txtInfo.transform.parent.parent.Find("Label").gameObject.SetActive(false);     //描述
                txtInfo.transform.parent.parent.Find("BangDing").gameObject.SetActive(false);  //绑定
                RefreshGoods(goodsVO.ID);
            }
            else
            {
                // Non-chest items hide only the grid and its label here.
                m_AwardGrid.transform.parent.gameObject.SetActive(false);
                m_AwareLab.gameObject.SetActive(false);
            }

        }
    }

}
