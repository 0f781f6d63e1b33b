/*
 * Builds the reward screen for one merge-server activity (HeFuHuoDongType.LuoLanZhenBa) on top of
 * the shared login/LuoLan base window. Once the UI has loaded, it asks the server for the activity
 * state. It then creates one grid item for each MergeRolandVO entry and stores each item in
 * m_dengLuAndLuoLanItemDic, keyed by the VO's Identity. ReturnGetInitData handles the server's
 * state reply and sets each item's claimable or claimed look. ReturnGetReward marks a single item
 * as claimed after a successful claim. Both replies only reach items found in that dictionary.
 */
using System;
using AldaRix.UIEngine;
using UnityEngine;

public class HeFuHuoDongLuoLanZhengBaUILogic : HeFuHuoDongDengLuAndLuoLanBaseUILogic
{
    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }
    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_HeFuHuoDong_LuoLanZhengBa;
    }
    protected override HeFuHuoDongType GetHeFuHuoDongType()
    {
        return HeFuHuoDongType.LuoLanZhenBa;
    }
    protected override void OnUILoadFinish(bool bSuccess)
    {
        base.OnUILoadFinish(bSuccess);
        // Sends the info request before the items below exist; ReturnGetInitData walks
        // m_dengLuAndLuoLanItemDic, so it can only update items already added to it.
        HeFuRecordUpManager.Instance.CMD_SPR_MERGESERVER_INFOS_UpMsg(HeFuHuoDongType.LuoLanZhenBa);

        // The index follows the VO enumeration order and is cast to E_ItemIndex in InitItem. Only
        // the value equal to E_ItemIndex.ChengZhu gets the ChengZhu label; every other position
        // gets the other label.
        int index=0;
        GameObject newObj = null;
        HeFuHuoDongDengLuAndLuoLanItem dengLuAndLuoLanItem = null;
        var enumerator = MergeRolandVO.GetEnumrator();
        while (enumerator.MoveNext())
        {
            dengLuAndLuoLanItem = new HeFuHuoDongDengLuAndLuoLanItem();
            dengLuAndLuoLanItem.rolandVO = enumerator.Current.Value;

            newObj = NGUITools.AddChild(m_itemGrid.gameObject, m_itemRewardPrefab);
            NGUITools.SetActive(newObj, true);
            dengLuAndLuoLanItem.itemParentObj = newObj;
            // The red point starts hidden and is later shown only while the item's claim button is
            // enabled.
            dengLuAndLuoLanItem.redPointObj = GetGameObject(huoDongTipObj, dengLuAndLuoLanItem.itemParentObj);
            NGUITools.SetActive(dengLuAndLuoLanItem.redPointObj, false);
            // Dictionary.Add throws ArgumentException if two VOs share an Identity, which would
            // stop building the remaining items.
            m_dengLuAndLuoLanItemDic.Add(dengLuAndLuoLanItem.rolandVO.Identity, dengLuAndLuoLanItem);

            InitItem((E_ItemIndex)index, dengLuAndLuoLanItem);

            index++;
        }
        enumerator.Dispose();

        // Lets the NGUI grid lay out the children just added.
        m_itemGrid.repositionNow = true;

        string tipContext = TMLocalization.Get("STR_HeFuLuoLanZhengBaGuiZeDes");
        // The help button is shown only when the rules text is localized to something non-empty;
        // otherwise it is hidden and no handlers are attached.
        if (!string.IsNullOrEmpty(tipContext))
        {
            NGUITools.SetActive(m_helpBtn.gameObject, true);
            m_helpBtn.MouseLeftButtonUp = delegate(GameObject go)
            {
                NGUITools.SetActive(m_helpPanel, true);
            };
            UIEventListener.Get(m_helpPanelCloseObj).onClick = delegate(GameObject go)
            {
                NGUITools.SetActive(m_helpPanel, false);
            };

            // Turns each literal backslash-n pair from the localized text into a real line break.
            m_helpLabel.text = tipContext.Replace("\\n", "\n");
        }
        else
            NGUITools.SetActive(m_helpBtn.gameObject, false);    
    }

    /// <summary>
    /// Each item prefab holds both a login layout and this activity's layout, so the login one is
    /// hidden here. The claimed mark and the claim button start hidden, and the button also starts
    /// disabled, until a server reply changes them. One goods entry is set up for each string in
    /// goodsStrArr.
    /// </summary>
    void InitItem(E_ItemIndex itemIndex,HeFuHuoDongDengLuAndLuoLanItem dengLuAndLuoLanItem)
    {
        GameObject dengLuObj = GetGameObject(dengluObj, dengLuAndLuoLanItem.itemParentObj);
        GameObject luoLanZhengBaObj = GetGameObject(luolanzhengbaObj, dengLuAndLuoLanItem.itemParentObj);
        NGUITools.SetActive(dengLuObj, false);
        NGUITools.SetActive(luoLanZhengBaObj, true);

        //领取标签
        UILabel typeLbl = GetLabel(luolanzheng_luolanchengzhu, dengLuAndLuoLanItem.itemParentObj);
        if (itemIndex == E_ItemIndex.ChengZhu)
            typeLbl.text = TMLocalization.Get("STR_HeFuHuoDong_luolanzhengba_luolanchengzhu");
        else
            typeLbl.text = TMLocalization.Get("STR_HeFuHuoDong_luolanzhengba_luolanguizu");

        UILabel jiangliLbl = GetLabel(luolanzheng_jiangli, dengLuAndLuoLanItem.itemParentObj);

        jiangliLbl.text = TMLocalization.Get("STR_HeFuLuoLanZhengBa_JiangLi");

        UILabel haveGetLbl = GetLabel(haveGetAwardLbl, dengLuAndLuoLanItem.itemParentObj);
        haveGetLbl.text = TMLocalization.Get("STR_TASK_DAILYTASK_ALREAD_GET");

        //已领取奖励列表
        dengLuAndLuoLanItem.haveGetRewardObj = GetGameObject(haveGetAwardObj, dengLuAndLuoLanItem.itemParentObj);
        NGUITools.SetActive(dengLuAndLuoLanItem.haveGetRewardObj, false);

        //领取奖励按钮
        dengLuAndLuoLanItem.btnGetReward = GetTMButton(getRewardBtn, dengLuAndLuoLanItem.itemParentObj);
        NGUITools.SetActive(dengLuAndLuoLanItem.btnGetReward.gameObject, false);
        dengLuAndLuoLanItem.btnGetReward.isEnabled = false;
        dengLuAndLuoLanItem.btnGetReward.MouseLeftButtonUp = delegate(GameObject s)
        {
            // The claim request carries only the activity type and a byte 0, not this item's
            // Identity.
            HeFuRecordUpManager.Instance.CMD_SPR_MERGESERVER_AWARD_UpMsg(HeFuHuoDongType.LuoLanZhenBa, Convert.ToByte(0));
        };

        for (int i = 0; i < dengLuAndLuoLanItem.rolandVO.goodsStrArr.Length;i++ )
        {
            InitItemGrid(dengLuAndLuoLanItem.rolandVO.GetGoodsData(dengLuAndLuoLanItem.rolandVO.goodsStrArr[i]), dengLuAndLuoLanItem);
        }

    }

    /// <summary>
    /// resCode 1 means success; any other value is shown as a MergeActivityErrorCode. Only the item
    /// whose key equals nIdentityFlags changes its button's enabled state: flag 2 shows the claimed
    /// mark, flag 1 enables the button, and other values disable it. Non-matching items keep
    /// ShowHaveGetLabel false. For example, with items 1 and 2 and a reply of identity 2 with flag
    /// 1, both buttons are shown but only item 2's is enabled and shows a red point.
    /// </summary>
    public void ReturnGetInitData(ResNYActivityLuoLanData data)
    {
        if (data.resCode == 1)
        {
            int key=0;
            HeFuHuoDongDengLuAndLuoLanItem dengLuAndLuoLanItem = null;
            
            foreach(var item in m_dengLuAndLuoLanItemDic)
            {
                key = item.Key;
                dengLuAndLuoLanItem = item.Value;
                bool ShowHaveGetLabel = false;
                //判断这个id返回是否已领取
                if (key == data.nIdentityFlags)
                {
                    if (data.nAwardTakeFlags == 2)
                    {
                        ShowHaveGetLabel = true;
                    }

                    if (data.nAwardTakeFlags == 1)
                    {
                        ShowHaveGetLabel = false;
                        dengLuAndLuoLanItem.btnGetReward.isEnabled = true;
                    }
                    else
                        dengLuAndLuoLanItem.btnGetReward.isEnabled = false;
                }
                //蒙上已领取和可领取字样
                NGUITools.SetActive(dengLuAndLuoLanItem.haveGetRewardObj, ShowHaveGetLabel);
                NGUITools.SetActive(dengLuAndLuoLanItem.btnGetReward.gameObject, !ShowHaveGetLabel);
                //将对应的窗体选中或取消
                for (int j = 0; j < dengLuAndLuoLanItem.goodsIconList.Count;j++ )
                {
                    // Icons get the check mark only on the matching item, and only when its flag
                    // is 2.
                    dengLuAndLuoLanItem.goodsIconList[j].SetSelectSprite((key == data.nIdentityFlags && data.nAwardTakeFlags == 2),GoodsIcon.GoodsIconSelectType.DuiGou);
                }
                // The red point mirrors the button's enabled state, so it is on only where a claim
                // is possible.
                NGUITools.SetActive(dengLuAndLuoLanItem.redPointObj, dengLuAndLuoLanItem.btnGetReward.isEnabled);
            }
        }
        else
            HeFuRecordUpManager.Instance.ShowErrorCodeMsg((MergeActivityErrorCode)data.resCode);
    }

    /// <summary>
    /// returnCode 1 means success and marks the item with this identity as claimed: the button is
    /// disabled and hidden, the red point is cleared, the claimed mark is shown and every goods
    /// icon is ticked. Any other code is shown as an error.
    /// </summary>
    public void ReturnGetReward(int identity, int returnCode)
    {
        if (returnCode == 1)
        {
            int key = 0;
            HeFuHuoDongDengLuAndLuoLanItem dengLuAndLuoLanItem = null;

            foreach (var parKv in m_dengLuAndLuoLanItemDic)
            {
                key = parKv.Key;
                dengLuAndLuoLanItem = parKv.Value;
                if (key == identity)
                {
                    dengLuAndLuoLanItem.btnGetReward.isEnabled = false;
                    NGUITools.SetActive(dengLuAndLuoLanItem.redPointObj, false);
                    NGUITools.SetActive(dengLuAndLuoLanItem.haveGetRewardObj, true);
                    NGUITools.SetActive(dengLuAndLuoLanItem.btnGetReward.gameObject, false);
                    for (int j = 0; j < dengLuAndLuoLanItem.goodsIconList.Count; j++)
                    {
                        dengLuAndLuoLanItem.goodsIconList[j].SetSelectSprite(true, GoodsIcon.GoodsIconSelectType.DuiGou);
                    }
                }
            }
        }
        else
            HeFuRecordUpManager.Instance.ShowErrorCodeMsg((MergeActivityErrorCode)returnCode);
    }

    
}
