/*
 * Builds an item tip panel from configuration tables and the current role's data. RefreshGoods
 * reads the shown item's GoodVO and picks a drop list or a pack list for it, then fills
 * m_AwardGrid with reused or newly pooled GoodsIcon children, each with a name label.
 * CalcFashionAttr appends attribute lines to a text block, using CombineValue to merge paired
 * min/max attributes into single range entries. SetPropsPanel sets the footer buttons for the
 * owner type and resizes and moves the background, drag collider and footer. SetPropsPanel reads
 * txtInfoFashion1's height, so that text must be filled before it runs. GetMaxBuyNum turns a role
 * balance and a unit price into a capped buy count.
 */
using System;
using System.Collections.Generic;
using AldaRix.GameFramework.Logic;
using UnityEngine;
using Server.Data;
using AldaRix.GameEngine.Logic;
using AldaRix.Common;
/// <summary>
/// 物品弹出框
/// </summary>
public partial class GGoodTips : MonoBehaviour
{
    /// <summary>
    /// 重新刷新物品
    /// </summary>
    /// <param name="goodsID"></param>
    private void RefreshGoods(int goodsID)
    {
        // Holds an NGUI color prefix such as "[code]" built from the quality color. It stays empty
        // when no color is returned, because appending an empty string adds nothing.
        System.Text.StringBuilder colorSignal = new System.Text.StringBuilder();
        // If the item has no GoodVO, nothing below runs and the grid and label keep whatever they
        // showed before.
        GoodVO gVo = ConfigVO<GoodVO>.Instance.GetData(goodsID);
        bool rand = false;
        if (gVo != null)
        {
            String commandStr = GoodsManager.GetGoodsQualityColor(gVo.GoodsQuality);
            if (!commandStr.Equals(string.Empty))
            {
                colorSignal.Append("[");
                colorSignal.Append(commandStr);
                colorSignal.Append("]");
            }
            else
            {
                colorSignal.Append(string.Empty);
            }

            // A non-empty ExecMagic sets rand, which later picks MonsterGoodsListVO over
            // GoodsPackVO. It also picks which of the two localized header texts m_AwareLab gets.
            if (gVo.ExecMagic != null && !string.IsNullOrEmpty(gVo.ExecMagic))
            {
                rand = true;
                m_AwareLab.text = colorSignal.ToString() + TMLocalization.Get("STR_SUIJIHUODEYIXIA333");
            }
            else
            {
                rand = false;
                m_AwareLab.text = colorSignal.ToString() + TMLocalization.Get("STR_KEHUODEYIXIADAO334");
            }
            // Takes the text between the first '(' and the first ')'. For "(12,15)", begin is 0
            // and end is 6, so value = Substring(1, 5) = "12,15". If either bracket is missing, or
            // ')' comes first, monsterDropID stays 0.
            int begin = gVo.ExecMagic != null ? gVo.ExecMagic.IndexOf('(') : -1;
            int end = gVo.ExecMagic != null ? gVo.ExecMagic.IndexOf(')') : -1;
            int monsterDropID = 0;
            if (begin >= 0 && end >= 0 && end > begin)
            {
                string value = gVo.ExecMagic.Substring(begin + 1, end - begin - 1);
                if (value != null && !string.IsNullOrEmpty(value))
                {
                    // A comma list holds one drop ID per occupation, indexed by the role's
                    // Occupation. For "12,15" with Occupation 1, monsterDropID becomes 15. If
                    // Occupation is past the end, the ID stays 0.
                    if (value.Contains(","))
                    {
                        string[] strs = value.Split(',');
                        // Contains(",") guarantees at least two entries, so strs[1] is in range.
                        // The header is reset to the second text and switched to the first only if
                        // the first two IDs match or Global.GetBoxSuiJi reports this item.
                        m_AwareLab.text = colorSignal.ToString() + TMLocalization.Get("STR_KEHUODEYIXIADAO334");
                        if (strs[0] == strs[1] || Global.GetBoxSuiJi(goodsID))
                            m_AwareLab.text = colorSignal.ToString() + TMLocalization.Get("STR_SUIJIHUODEYIXIA333");
                        for (int i = 0; i < strs.Length; i++)
                        {
                            if (i != Global.Data.roleData.Occupation)
                                continue;
                            // A failed parse writes 0, which sends the lookup below to the
                            // GoodsPackVO branch.
                            int.TryParse(strs[i], out monsterDropID);
                            break;
                        }
                    }
                    else
                    {
                        int.TryParse(value, out monsterDropID);
                    }
                }
            }
            // Counted before any icons are added, so icons created in the loop below are not part
            // of this count.
            int gridCount = m_AwardGrid.transform.childCount;
            DictionaryView<int, GoodsData> goods = null;
            // Example: with rand true and monsterDropID 15, the list comes from MonsterGoodsListVO
            // 15's GoodsID. Otherwise it comes from the pack row keyed by this item's own ID.
            if (rand && monsterDropID > 0)
            {
                MonsterGoodsListVO vo = ConfigVO<MonsterGoodsListVO>.Instance.GetData(monsterDropID);
                if (vo != null)
                {
                    goods = GoodsManager.ParseArray2(vo.GoodsID, false);
                }
            }
            else
            {
                GoodsPackVO vo = ConfigVO<GoodsPackVO>.Instance.GetData(gVo.ID);
                if (vo != null)
                {
                    goods = GoodsManager.ParseArray(vo.Item, false);
                }
            }
            // When neither table yields a list, the reward grid and header are hidden and the
            // plain description blocks are shown instead.
            if (goods == null)
            {
                m_AwardGrid.transform.parent.gameObject.SetActive(false);
                m_AwareLab.gameObject.SetActive(false);
                txtInfo.transform.parent.gameObject.SetActive(true);
                txtInfo.transform.parent.parent.Find("LevelBak").gameObject.SetActive(true);
                txtInfo.transform.parent.parent.Find("Label").gameObject.SetActive(true);
                txtInfo.transform.parent.parent.Find("BangDing").gameObject.SetActive(true);
            }
            else
            {
                #region 添加奖励物品图标
                // Extra children from an earlier, longer list are deactivated, not destroyed, so a
                // later refresh can reuse them.
                if (goods.Count < gridCount)
                {
                    //需要关闭
                    for (int i = goods.Count; i < gridCount; i++)
                    {
                        m_AwardGrid.transform.GetChild(i).gameObject.SetActive(false);
                    }
                }
                // Counts only non-null entries. It is the child slot the next icon fills, so null
                // entries leave no gap.
                int index = 0;
                //物品预制列表
                foreach (KeyValuePair<int, GoodsData> kv in goods)
                {
                    GoodsData tempGoods = kv.Value;
                    if (tempGoods == null)
                        continue;
                    GoodsIcon icon = null;
                    // Reuses the existing child at this slot if it carries a GoodsIcon. Otherwise
                    // a pooled icon is fetched and parented under the grid.
                    if (gridCount > index)
                    {
                        var trans = m_AwardGrid.transform.GetChild(index);
                        if (trans != null && trans.GetComponent<GoodsIcon>() != null)
                        {
                            icon = trans.GetComponent<GoodsIcon>();
                        }
                    }
                    if (icon == null)
                    {
                        icon = GetGoodsIcon();
                        icon.SetIconParent(m_AwardGrid.transform);
                    }
                    icon.gameObject.SetActive(true);
                    icon.goodsData = tempGoods;
                    icon.GoodsNum.text = tempGoods.GCount.ToString();
                    // The icon is drawn at 80% scale. Its collider is widened to 400 with its
                    // center at x 155, so it covers x from -45 to 355 in the icon's local space,
                    // reaching across to the name label placed to its right.
                    icon.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                    icon.GetComponent<BoxCollider>().size = new Vector3(400f, 82f, 0f);
                    icon.GetComponent<BoxCollider>().center = new Vector3(155f, 0f, 0f);
                    UILabel backTxt = null;
                    // The label is found by name, so refreshing a reused icon updates the label it
                    // already has instead of cloning another from G_ZhuJiaTxt.
                    Transform oldBackTxt = icon.transform.Find("GoodTipsBackTxt");
                    if (oldBackTxt != null)
                        backTxt = oldBackTxt.GetComponent<UILabel>();
                    if (backTxt == null)
                        backTxt = GameObject.Instantiate(icon.G_ZhuJiaTxt);
                    backTxt.name = "GoodTipsBackTxt";
                    backTxt.transform.parent = icon.transform;
                    backTxt.pivot = UIWidget.Pivot.Left;
                    backTxt.text = ConfigVO<GoodVO>.Instance.GetData(tempGoods.GoodsID).Title;
                    // GoodsNum text comes from an int's ToString and is never empty here, so the
                    // title is always run through the STR_X70 format together with the count.
                    if (icon.GoodsNum.text != string.Empty)
                    {
                        backTxt.text = string.Format(TMLocalization.Get("STR_X70"), backTxt.text, icon.GoodsNum.text);
                    }
                    backTxt.transform.localScale = new Vector3(1, 1, 1);
                    backTxt.transform.localPosition = new Vector3(50, 0, 1);
                    backTxt.LabelPath = string.Empty;
                    backTxt.fontSize = 25;
                    backTxt.gameObject.SetActive(true);
                    backTxt.overflowMethod = UILabel.Overflow.ResizeHeight;
                    backTxt.width = 320;
                    index++;
                }
                // Tells the UIGrid to lay out its children again, placing the new and reactivated
                // icons.
                if (m_AwardGrid.GetComponent<UIGrid>() != null)
                {
                    m_AwardGrid.GetComponent<UIGrid>().repositionNow = true;
                }
                #endregion
            }
        }
    }
    /// <summary>
    /// Takes an icon from GoodIconManager and binds it to data, which is null by default. When
    /// ManagerGoodsIcon is set, the icon is also added to ManagerIcons, so the class keeps a list
    /// of the icons it obtained.
    /// </summary>
    public GoodsIcon GetGoodsIcon(GoodsData data = null)
    {
        GoodsIcon icon = GoodIconManager.GetGoodsIcon();
        icon.SetGoodsIcon(data);
        if (ManagerGoodsIcon)
        {
            ManagerIcons.Add(icon);
        }
        return icon;
    }
    #region 格式化属性
    /// <summary>
    /// 计算时装的属性
    /// </summary>
    /// <param name="goodVO"></param>
    private void CalcFashionAttr(GoodVO goodVO, TextBlock txtInfoFashion1, TextBlock txtInfoFashion2, GoodsData gd)
    {
        // dic maps attribute IDs to raw values. combinDic maps IDs 95, 96, 98 and 99 to "min-max"
        // strings built from paired entries in dic.
        var dic = FashionBaseUILogic.GetFashionAttrDic(gd);
        var combinDic = CombineValue(dic);
        var enumerator = dic.GetEnumerator();
        var combinEnumerator = combinDic.GetEnumerator();
        string txt = string.Empty;
        int index = 0;
        while (enumerator.MoveNext())
        {
            // Skips IDs found in keys, and IDs already present as combined entries, so those are
            // printed only by the second loop.
            if (ContainCombineKey(enumerator.Current.Key))
                continue;
            if (combinDic.ContainsKey(enumerator.Current.Key))
                continue;
            var attrVO = ConfigVO<RoleTipVO>.Instance.GetData(enumerator.Current.Key);
            txt = attrVO.Name;
            // Type 1 is cast to int, which truncates: 12.7 prints "+12". Any other type is shown
            // as a percent: 0.25 prints "+25%".
            if (attrVO.Type == 1)
            {
                txt = txt + " +" + (int)enumerator.Current.Value;
            }
            else
            {
                float value = enumerator.Current.Value;
                txt = txt + " +" + value * 100 + "%";
            }
            // index keeps counting across both loops. Either branch appends the line and a newline
            // to txtInfoFashion1, and the text is not cleared here, so lines add onto whatever it
            // already holds.
            index++;
            if (index % 2 == 1)
            {
                if (txtInfoFashion1 != null)
                {
                    txtInfoFashion1.text = txtInfoFashion1.text + txt + "\n";
                }
            }
            else
            {
                if (txtInfoFashion1 != null)
                {
                    txtInfoFashion1.text = txtInfoFashion1.text + txt + "\n";
                }
            }
        }
        // The combined pass prints only the name unless the attribute's type is 1, in which case
        // the "min-max" string is appended.
        txt = string.Empty;
        while (combinEnumerator.MoveNext())
        {
            var attrVO = ConfigVO<RoleTipVO>.Instance.GetData(combinEnumerator.Current.Key);
            txt = attrVO.Name;
            if (attrVO.Type == 1)
            {
                txt = txt + " +" + combinEnumerator.Current.Value;
            }
            index++;
            if (index % 2 == 1)
            {
                if (txtInfoFashion1 != null)
                {
                    txtInfoFashion1.text = txtInfoFashion1.text + txt + "\n";
                }
            }
            else
            {
                if (txtInfoFashion1 != null)
                {
                    txtInfoFashion1.text = txtInfoFashion1.text + txt + "\n";
                }
            }

        }
    }
    /// <summary>
    /// 判断属性属于合并属性 尘魂 瘟疫圆盾 双倍辅助
    /// </summary>
    /// <param name="key"></param>
    public bool ContainCombineKey(int key)
    {
        // Linear scan of the keys field. An empty array matches nothing.
        for (int i = 0; i < keys.Length; i++)
        {
            if (keys[i] == key) return true;
        }
        return false;
    }
    /// <summary>
    /// Merges the pairs (3,4) into 98, (5,6) into 99, (7,8) into 95 and (9,10) into 96. Both keys
    /// of a pair reach the same code, so the ContainsKey guard stops a second Add, which would
    /// throw. A null input returns an empty dictionary, and attr itself is not changed.
    /// </summary>
    public Dictionary<int, string> CombineValue(Dictionary<int, float> attr)
    {
        Dictionary<int, string> dicTemp = new Dictionary<int, string>();
        if (attr == null) return dicTemp;
        foreach (var item in attr)
        {
            switch (item.Key)
            {
                case 3:
                    if (attr.ContainsKey(4) &&
                        attr.ContainsKey(3) && !dicTemp.ContainsKey(98))
                    {
                        float max = 0;
                        float min = 0;
                        max = attr[4];
                        min = attr[3];
                        float bonus = 0;
                        // TryGetValue leaves bonus at 0 when the target ID is absent. The bonus is
                        // added to both ends of the range.
                        attr.TryGetValue(98, out bonus);
                        max += bonus;
                        // Rounds a positive fraction up: any fractional part adds 1, and the later
                        // int cast drops the fraction. Example: min 10.2 and max 20 with bonus 0.5
                        // give 10.7 and 20.5, then 11.7 and 21.5, and the entry is "11-21".
                        max = max - (int)max > 0 ? max + 1 : max;
                        min = min + bonus;
                        min = min - (int)min > 0 ? min + 1 : min;
                        dicTemp.Add(98, ((int)min).ToString() + "-" + ((int)max).ToString());
                    }
                    break;
                case 4:
                    if (attr.ContainsKey(3) && !dicTemp.ContainsKey(98) && attr.ContainsKey(4))
                    {
                        float max = 0;
                        float min = 0;
                        float bonus = 0f;
                        attr.TryGetValue(98, out bonus);
                        max = (attr[4] + bonus);
                        min = (attr[3] + bonus);
                        max = max - (int)max > 0 ? max + 1 : max;
                        min = min - (int)min > 0 ? min + 1 : min;
                        dicTemp.Add(98, ((int)min).ToString() + "-" + ((int)max).ToString());
                    }
                    break;
                case 5:
                    if (attr.ContainsKey(6) && !dicTemp.ContainsKey(99) && attr.ContainsKey(5))
                    {
                        float max = 0;
                        float min = 0;
                        float bonus = 0;
                        attr.TryGetValue(99, out bonus);
                        max = attr[6] + bonus;
                        min = attr[5] + bonus;
                        max = max - (int)max > 0 ? max + 1 : max;
                        min = min - (int)min > 0 ? min + 1 : min;
                        dicTemp.Add(99, ((int)min).ToString() + "-" + ((int)max).ToString());
                    }
                    break;
                case 6:
                    if (attr.ContainsKey(5) && !dicTemp.ContainsKey(99) && attr.ContainsKey(6))
                    {
                        float max = 0;
                        float min = 0;
                        float bonus = 0;
                        attr.TryGetValue(99, out bonus);
                        max = attr[6] + bonus;
                        min = attr[5] + bonus;
                        max = max - (int)max > 0 ? max + 1 : max;
                        min = min - (int)min > 0 ? min + 1 : min;
                        dicTemp.Add(99, ((int)min).ToString() + "-" + ((int)max).ToString());
                    }
                    break;
                case 7:
                    if (attr.ContainsKey(8) && attr.ContainsKey(7) && !dicTemp.ContainsKey(95))
                    {
                        float max = 0;
                        float min = 0;
                        float bonus = 0;
                        attr.TryGetValue(95, out bonus);
                        max = attr[8] + bonus;
                        min = attr[7] + bonus;
                        max = max - (int)max > 0 ? max + 1 : max;
                        min = min - (int)min > 0 ? min + 1 : min;
                        dicTemp.Add(95, ((int)min).ToString() + "-" + ((int)max).ToString());
                    }
                    break;
                case 8:
                    if (attr.ContainsKey(7) && attr.ContainsKey(8) && !dicTemp.ContainsKey(95))
                    {
                        float max = 0;
                        float min = 0;
                        float bonus = 0;
                        attr.TryGetValue(95, out bonus);
                        max = attr[8] + bonus;
                        min = attr[7] + bonus;
                        max = max - (int)max > 0 ? max + 1 : max;
                        min = min - (int)min > 0 ? min + 1 : min;
                        dicTemp.Add(95, ((int)min).ToString() + "-" + ((int)max).ToString());
                    }
                    break;
                case 9:
                    if (attr.ContainsKey(9) && attr.ContainsKey(10) && !dicTemp.ContainsKey(96))
                    {
                        float max = 0;
                        float min = 0;
                        float bonus = 0;
                        attr.TryGetValue(96, out bonus);
                        max = attr[10] + bonus;
                        min = attr[9] + bonus;
                        max = max - (int)max > 0 ? max + 1 : max;
                        min = min - (int)min > 0 ? min + 1 : min;
                        dicTemp.Add(96, ((int)min).ToString() + "-" + ((int)max).ToString());
                    }
                    break;
                case 10:
                    if (attr.ContainsKey(9) && attr.ContainsKey(10) && !dicTemp.ContainsKey(96))
                    {
                        float max = 0;
                        float min = 0;
                        float bonus = 0;
                        attr.TryGetValue(96, out bonus);
                        max = attr[10] + bonus;
                        min = attr[9] + bonus;
                        max = max - (int)max > 0 ? max + 1 : max;
                        min = min - (int)min > 0 ? min + 1 : min;
                        dicTemp.Add(96, ((int)min).ToString() + "-" + ((int)max).ToString());
                    }
                    break;
            }
        }

        return dicTemp;
    }
    #endregion
    /// <summary>
    /// 设置Tips底部显示物品数量和合成按钮
    /// </summary>
    /// <param name="goodsOwner"></param>
    private void SetPropsPanel(GoodsOwnerTypes goodsOwner, GoodsData goodsData)
    {
        // Resets the money widgets, since the branches below only turn parts of them off.
        _MoneyType.SetActive(false);
        _MoneyBak.gameObject.SetActive(true);

        // bakHeight is changed to 100 or 80 by the buy and split branches. Only the non-fashion
        // foot placement reads bakHeight and childHeight.
        int bakHeight = 36;//按钮白色背景框的留白高度
        int childHeight = 20; //子物体距离白色背景框的距离
        // The fashion branch, for fashion items that are not mounts, returns at its end, so the
        // rest of the method handles only other goods.
        if (GoodsManager.IsFashion(goodsData) && !GoodsManager.IsFashionZuoQi(goodsData))
        {
            FashionSliderStar.gameObject.SetActive(false);
            // The expression yields Forge_Star in both cases. Dividing the float by 5 maps 0 to 5
            // stars onto the slider: 3 stars gives 0.6.
            float star = goodsData.Forge_Star != 0 ? goodsData.Forge_Star : 0;
            FashionSliderStar.value = star / 5;
            // For SysGifts and mallSale the star slider stays hidden. Every other owner moves
            // GoodsProperty and shows the slider.
            switch (goodsOwner)
            {
                case GoodsOwnerTypes.SysGifts:
                case GoodsOwnerTypes.mallSale:
                    break;
                default:
                    GoodsProperty.gameObject.transform.localPosition = new Vector2(188,  - 20);
                    FashionSliderStar.gameObject.SetActive(true);
                    break;
            }
            // The background grows by half the extra text height plus 40, with a minimum of 530.
            // Example: txtInfo 200, fashion text 120 and Bak 400 give 363, then 181 by int
            // division, then max(530, 621) = 621. It builds on the current Bak.height, so every
            // call adds to it again.
            int extraHeight = txtInfo.ActualHeight + 43 + txtInfoFashion1.ActualHeight;
            Bak.height = Math.Max(530, extraHeight / 2 + Bak.height + 40);//牌子总高度，最低530
            // Places the panel from the new height: a height of 621 gives a y of 310.5 - 196 - 45
            // = 69.5.
            transform.localPosition = new Vector3(0, Bak.height * .5f - 196 - 45, 0);

            BottomTrans.transform.localPosition = new Vector3(BottomTrans.transform.localPosition.x, Bak.transform.localPosition.y - Bak.height + 43);
            MenusList.transform.localPosition = new Vector3(Menus.transform.localPosition.x, Bak.transform.localPosition.y - Bak.height + 20, 0);

            // The clip region and the drag collider are centered at 144 - height/2 with the given
            // height, so their top edge stays at y 144 however tall they get.
            int height = Bak.height - 95;
            if (null != ScrollPanel)
            {
                ScrollPanel.baseClipRegion = new Vector4(
                    0,
                    144 - height / 2,
                    355,
                    height
                    );
            }

            DragColider.size = new Vector3(355, height);
            DragColider.center = new Vector3(0, 144 - height / 2, 0);
            // Moves the root down by the fashion text widget's height. The shift is relative to
            // the current position, so it adds up across calls.
            fashionFuLingRoot.transform.localPosition = new Vector3(
                fashionFuLingRoot.transform.localPosition.x,
                fashionFuLingRoot.transform.localPosition.y - this.txtInfoFashion1.GetComponent<UIWidget>().height);
            if (DaoJiShi != null)
                DaoJiShi.transform.localPosition = new Vector3(DaoJiShi.transform.localPosition.x, DaoJiShi.transform.localPosition.y - extraHeight / 2);
            // Store sales set up the buy footer with the quantity buttons and the max button,
            // which is tagged HeCheng.
            if (goodsOwner == GoodsOwnerTypes.mallSale)//商城出售
            {
                AddIcon.isEnabled = true;
                SubIcon.isEnabled = true;
                BuyNumIcon.BtnTag = TipsOperationTypes.Goumai.ToString();
                _MoneyType.SetActive(false);
                bakHeight = 100;
                BuyNumIcon.Text = TMLocalization.Get("STR_Tips_Buy");
                FootBuy.SetActive(true);
                m_BtnMaxNum.BtnTag = TipsOperationTypes.HeCheng.ToString();

                m_BtnMaxNum.gameObject.SetActive(true);
                m_BtnMaxNum.transform.localPosition = new Vector3(103, 48, 0);
                FootBuyTxtNum.pivot = UIWidget.Pivot.Center;
                FootBuyTxtNum.transform.localPosition = new Vector3(-8, -1, 0);
                if (DaoJiShi != null)
                    Foot.transform.localPosition = new Vector3(Foot.transform.localPosition.x, DaoJiShi.transform.localPosition.y + 50);
            }
            return;
        }

        // JiaoYiShuo turns off the quantity and max buttons. OtherOnSale keeps them enabled but
        // hides add and sub. NPCSale and mallSale keep all of them usable.
        if (goodsOwner == GoodsOwnerTypes.NPCSale || goodsOwner == GoodsOwnerTypes.mallSale || goodsOwner == GoodsOwnerTypes.OtherOnSale || goodsOwner == GoodsOwnerTypes.JiaoYiShuo)//NPC出售(可以购买多个格子)
        {
            if (goodsOwner == GoodsOwnerTypes.JiaoYiShuo)
            {
                BuyNumIcon.BtnTag = TipsOperationTypes.JiaoYiShuoGouMai.ToString();
                m_BtnMaxNum.Label.text = TMLocalization.Get("STR_Common_Max");
                m_BtnMaxNum.isEnabled = false;
                AddIcon.isEnabled = false;
                SubIcon.isEnabled = false;
            }
            else
            {
                AddIcon.isEnabled = true;
                SubIcon.isEnabled = true;
                if (goodsOwner == GoodsOwnerTypes.OtherOnSale)
                {
                    BuyNumIcon.BtnTag = TipsOperationTypes.OtherStallGouMai.ToString();
                    AddIcon.gameObject.SetActive(false);
                    SubIcon.gameObject.SetActive(false);
                }
                else
                {
                    BuyNumIcon.BtnTag = TipsOperationTypes.Goumai.ToString();
                }
                if (goodsOwner == GoodsOwnerTypes.mallSale)
                {
                    _MoneyType.SetActive(false);
                }
            }

            bakHeight = 100;
            BuyNumIcon.Text = TMLocalization.Get("STR_Tips_Buy");
            FootBuy.SetActive(true);
            if (goodsOwner != GoodsOwnerTypes.JiaoYiShuo)
            {
                m_BtnMaxNum.BtnTag = TipsOperationTypes.HeCheng.ToString();
                m_BtnMaxNum.gameObject.SetActive(true);
                m_BtnMaxNum.transform.localPosition = new Vector3(103, 48, 0);
                FootBuyTxtNum.pivot = UIWidget.Pivot.Center;
                FootBuyTxtNum.transform.localPosition = new Vector3(-8, -1, 0);
            }
            else
            {
                m_BtnMaxNum.gameObject.SetActive(false);
                AddIcon.gameObject.SetActive(false);
                SubIcon.gameObject.SetActive(false);
            }
        }
        else if (goodsOwner == GoodsOwnerTypes.SelfBag && goodsData.GCount > 1)//自己背包且可拆分
        {
            BuyNumIcon.BtnTag = TipsOperationTypes.Caifen.ToString();
            bakHeight = 80;
            m_BtnMaxNum.BtnTag = TipsOperationTypes.CMax.ToString();
            m_BtnMaxNum.isEnabled = true;
            AddIcon.isEnabled = true;
            SubIcon.isEnabled = true;

            MaxCaifenNum = goodsData.GCount - 1;
            CaifenNum = 1;
            FootBuyTxtNum.text = CaifenNum.ToString();
            _MoneyType.SetActive(false);
            _MoneyBak.gameObject.SetActive(false);
        }
        else
        {
            // Any other owner, or a single item in the bag, gets no quantity footer.
            FootBuy.SetActive(false);
        }

        bool isCaiLiao = false;
        GoodVO goodVO = ConfigVO<GoodVO>.Instance.GetData(goodsData.GoodsID);
        if (goodVO != null)
        {
            // Category 90 decides the extra 100-unit layout used for JiaoYiShuo below.
            isCaiLiao = goodVO.Categoriy == 90;//材料
        }
        int extraHeight2 = txtInfoFashion1.ActualHeight + 43;
        //当前背景高度
        if (!BuyNumIcon.gameObject.activeSelf)
        {
            if (Global.IsForbidFun(359, false))
            {
                Bak.height = 507;
            }
            else
            {
                Bak.height = 541;
            }
        }
        // For a category-90 item in JiaoYiShuo the background grows by 100 and moves up 100.
        // BottomTrans adds the same 100 so it stays at the same place relative to the background's
        // top.
        if (goodsOwner == GoodsOwnerTypes.JiaoYiShuo && isCaiLiao != false)
        {
            Bak.height += 100;
            BottomTrans.transform.localPosition = new Vector3(BottomTrans.transform.localPosition.x, Bak.transform.localPosition.y - Bak.height + 43 + 100);
            var pos = Bak.transform.localPosition;
            Bak.transform.localPosition = new Vector3(pos.x, pos.y + 100, pos.z);
        }
        else
        {
            BottomTrans.transform.localPosition = new Vector3(BottomTrans.transform.localPosition.x, Bak.transform.localPosition.y - Bak.height + 43);
           
        }
        // Without a price line only 70 is trimmed instead of 95. In both cases the collider's top
        // edge stays at y 144.
        if (!txtSalePrice.gameObject.activeSelf && !FootIntroTxtNum.gameObject.activeSelf)//没有出售价格
        {
            //没有价格就不用显示一个居中了
            int height = Bak.height - 70;
            DragColider.size = new Vector3(355, height);
            DragColider.center = new Vector3(0, 144 - height / 2, 0);
        }
        else
        {
            int height = Bak.height - 95;
            DragColider.size = new Vector3(355, height);
            DragColider.center = new Vector3(0, 144 - height / 2, 0);
        }
        // With the buy footer shown, the foot sits at a fixed y of -257, and the intro count
        // appears only for the own bag.
        if (FootBuy.activeSelf)//出售需要2格子
        {
            Foot.localPosition = new Vector3(Foot.localPosition.x, -257, 0);

            FootIntroTxtNum.gameObject.SetActive(goodsOwner == GoodsOwnerTypes.SelfBag);
        }
        else
        {
            if (goodsOwner == GoodsOwnerTypes.SelfBag && goodsData.GCount > 1)//自己背包且可拆分
            {
                // Splittable stacks also drop the foot by half of bakHeight, which is 80 / 2 = 40,
                // below the body and the fashion text.
                Foot.localPosition = new Vector3(Foot.localPosition.x, Body.localPosition.y - extraHeight2 - childHeight - bakHeight / 2, 0);
            }
            else
            {
                Foot.localPosition = new Vector3(Foot.localPosition.x, Body.localPosition.y - extraHeight2 - childHeight, 0);
            }

            // Reads the _goodsData field, not the goodsData parameter. Category 400 hides the
            // intro count.
            GoodVO goodVo = ConfigVO<GoodVO>.Instance.GetData(_goodsData.GoodsID);
            if (goodVo != null && goodVo.Categoriy == 400)
            {
                NGUITools.SetActive(FootIntroTxtNum.gameObject, false);
            }
            else
            {
                NGUITools.SetActive(FootIntroTxtNum.gameObject, true);
            }
        }
        // For category-90 items in JiaoYiShuo the foot drops 95 in net (-100 + 5), while its
        // parent, the title and NewBak all rise 100, matching the background moved up earlier.
        if (goodsOwner == GoodsOwnerTypes.JiaoYiShuo)
        {
            if (isCaiLiao)
            {
                if (Foot != null)
                {
                    var pos = Foot.localPosition;
                    Foot.localPosition = new Vector3(pos.x, pos.y - 100 + 5, pos.z);
                }
                var tran = Foot.transform.parent;
                if (null != tran) { var pos = tran.localPosition; tran.localPosition = new Vector3(pos.x, pos.y + 100, pos.z); }
                if (txtTitle != null)
                {
                    var pos = txtTitle.transform.localPosition;
                    txtTitle.transform.localPosition = new Vector3(pos.x, pos.y + 100, pos.z);
                    var newTran = txtTitle.transform.parent.Find("NewBak");
                    if (null != newTran) { var pos2 = newTran.transform.localPosition; newTran.transform.localPosition = new Vector3(pos2.x, pos2.y + 100, pos2.z); }
                }
            }
        }
        // The final position is fixed at (0, -10), and the menu list is put 20 above the
        // background's bottom edge.
        transform.localPosition = new Vector3(0, -10, 0);
        MenusList.transform.localPosition = new Vector3(Menus.transform.localPosition.x, Bak.transform.localPosition.y - Bak.height + 20, 0);
    }
    #region  出售价格的前出售 只决定 上端图标精灵 和 出售价格（和 出售物品总价继续坚持）
    /// <summary>
    /// For the "ina" and "ru" languages the price's Sprite child is moved to x 75 and x 145. The
    /// label's active state is changed only when it differs from isVisi.
    /// </summary>
    private void setTxtSalePrice(bool isVisi)
    {
        if (TMLocalization.CurLanguage == "ina")
        {
            txtSalePrice.transform.Find("Sprite").localPosition = new Vector3(75f, 0, 0);
        }
        if (TMLocalization.CurLanguage == "ru")
        {
            txtSalePrice.transform.Find("Sprite").localPosition = new Vector3(145f, 0, 0);
        }

        if (txtSalePrice.gameObject.activeSelf != isVisi)
        {
            txtSalePrice.gameObject.SetActive(isVisi);//出售价格

        }
    }
    #endregion
    /// <summary>
    /// 转换最大可购买数量(扣除玩家现有数量)
    /// </summary>
    /// <param name="goodsPriceUnit"></param>
    /// <param name="price"></param>
    /// <param name="maxXianGou"></param>
    /// <returns></returns>
    private int GetMaxBuyNum(int goodsPriceUnit, int price, int maxXianGou = 0)
    {
        // Reads the role balance for the given price unit. An unmatched unit leaves the balance at
        // 0, so the result is 0.
        long maxBuy = 0;
        if (goodsPriceUnit == (Byte)ItemCostType.eICT_COIN)
        {
            maxBuy = Global.Data.roleData.Money1;
        }
        else if (goodsPriceUnit == (Byte)ItemCostType.eICT_BANDCOIN)
        {
            maxBuy = Global.Data.roleData.Money1;
        }
        else if (goodsPriceUnit == (Byte)ItemCostType.eICT_DpMoney)
        {
            maxBuy = Global.Data.roleData.UserMoney;
        }
        else if (goodsPriceUnit == (Byte)ItemCostType.eICT_UseGold)
        {
            maxBuy = Global.Data.roleData.Gold;
        }
        else if (goodsPriceUnit == (Byte)ItemCostType.eICT_DepotCoin)
        {
            maxBuy = Global.Data.roleData.Money1;
        }
        else if (goodsPriceUnit == (Byte)ItemCostType.eICT_GuildContri)
        {
            maxBuy = Global.GetRoleCommonUseParamsValue(11);
        }
        else if (goodsPriceUnit == (Byte)ItemCostType.eICT_BangGong)
        {
            maxBuy = Global.Data.roleData.BangGong;
        }
        else if (goodsPriceUnit == (Byte)ItemCostType.eICT_JiFen)
        {
            maxBuy = Global.GetRoleCommonUseParamsValue(0);
        }
        else if (goodsPriceUnit == (Byte)ItemCostType.eICT_ZhanGong)
        {
            maxBuy = Global.GetRoleCommonUseParamsValue(18);
        }
        else if (goodsPriceUnit == (Byte)ItemCostType.eICT_ZhanHun)
        {
            maxBuy = Global.Data.roleData.ZhanHunMoney;
        }
        else if (goodsPriceUnit == (Byte)ItemCostType.eICT_SpriteMoney)
        {
            maxBuy = Global.Data.roleData.SpriteMoney;
        }
        else if (goodsPriceUnit == (Byte)ItemCostType.eICT_ForceMoney)
        {
            maxBuy = Global.Data.roleData.BraveMoney;
        }
        else if (goodsPriceUnit == (Byte)ItemCostType.eICT_Eligma)
        {
            maxBuy = Global.Data.roleData.HunJingMoney;
        }
        else if (goodsPriceUnit == (Byte)ItemCostType.eICT_Luck)
        {
            maxBuy = Global.Data.roleData.LuckMoney;
        }
        else if (goodsPriceUnit == (int)ItemCostType.eICT_ThearchyKey)
        {
            maxBuy = Global.Data.roleData.ThearchyKey;
        }
        else if (goodsPriceUnit == (int)ItemCostType.eICT_ThearchyElite)
        {
            maxBuy = Global.Data.roleData.ThearchyElite;
        }
        // A price of 0 returns 0 before the division below, so it never divides by zero.
        if (price == 0)
        {
            return 0;
        }
        // Integer division drops the remainder: a balance of 1050 at price 100 gives 10. A
        // quotient beyond int range wraps in the cast, and a negative price also gives a negative
        // count. A negative count is logged and still returned.
        int ret = (int)(maxBuy / price);
        // A limit of 0 means no limit. Otherwise the count is cut to it: with a limit of 8, a
        // count of 10 becomes 8.
        if (maxXianGou != 0 && ret > maxXianGou)
        {
            ret = maxXianGou;
        }
        if (ret < 0)
        {
            Debug.Log("获取到的最大购买数量为：" + ret);
        }
        // The result is never more than 999.
        return Mathf.Min(ret, 999);
    }
}
