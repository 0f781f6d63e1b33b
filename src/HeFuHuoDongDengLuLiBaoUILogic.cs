/*
 * Builds the seven login-gift rows once the prefab has loaded, then asks the server for the login
 * state. ReturnGetInitData marks each day as claimed, claimable or not yet reached.
 * ReturnGetReward marks one day as claimed after a successful claim. Rows are keyed by day in the
 * base map, and each row's button sends a claim for its own day.
 */
using System;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;

/// <summary>
/// 合服活动-登录礼包: one row per login day; a day that is reached can be claimed once.
/// </summary>
public class HeFuHuoDongDengLuLiBaoUILogic : HeFuHuoDongDengLuAndLuoLanBaseUILogic
{
    /// <summary>
    /// 礼包天数
    /// </summary>
    private const int LOGIN_GIFT_DAYS = 7;

    public HeFuHuoDongDengLuLiBaoUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_HeFuHuoDong_DengLuLiBao;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }

    protected override HeFuHuoDongType GetHeFuHuoDongType()
    {
        return HeFuHuoDongType.Login;
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        base.OnUILoadFinish(bSuccess);
        // Without the grid or the row prefab, no rows are built and no login info is requested.
        if (m_itemGrid == null || m_itemRewardPrefab == null)
        {
            return;
        }
        for (int day = 1; day <= LOGIN_GIFT_DAYS; day++)
        {
            HeFuHuoDongDengLuAndLuoLanItem item = new HeFuHuoDongDengLuAndLuoLanItem();
            item.dayIndex = day;
            item.itemParentObj = NGUITools.AddChild(m_itemGrid.gameObject, m_itemRewardPrefab);
            NGUITools.SetActive(item.itemParentObj, true);
            // Each row shows only its login panel; the contest panel of the shared prefab is
            // hidden.
            NGUITools.SetActive(GetGameObject(dengluObj, item.itemParentObj), true);
            NGUITools.SetActive(GetGameObject(luolanzhengbaObj, item.itemParentObj), false);
            UILabel dayLbl = GetLabel(denglu_tianshu, item.itemParentObj);
            if (dayLbl != null)
            {
                dayLbl.text = day.ToString();
            }
            item.redPointObj = GetGameObject(huoDongTipObj, item.itemParentObj);
            NGUITools.SetActive(item.redPointObj, false);
            item.haveGetRewardObj = GetGameObject(haveGetAwardObj, item.itemParentObj);
            NGUITools.SetActive(item.haveGetRewardObj, false);
            item.btnGetReward = GetTMButton(getRewardBtn, item.itemParentObj);
            if (item.btnGetReward != null)
            {
                // Buttons start disabled, and red dots start hidden, until the server's login data
                // arrives.
                item.btnGetReward.isEnabled = false;
                // The day is copied on each pass so each delegate sends its own day. Without the
                // copy, every delegate would share the loop variable and send 8 once the loop has
                // ended.
                int claimDay = day;
                item.btnGetReward.MouseLeftButtonUp = delegate(GameObject s)
                {
                    HeFuRecordUpManager.Instance.CMD_SPR_MERGESERVER_AWARD_UpMsg(HeFuHuoDongType.Login, claimDay);
                };
            }
            m_dengLuAndLuoLanItemDic.Add(day, item);
        }
        m_itemGrid.repositionNow = true;
        HeFuRecordUpManager.Instance.CMD_SPR_MERGESERVER_INFOS_UpMsg(HeFuHuoDongType.Login);
    }

    /// <summary>
    /// 登录数据: days up to nLoginDays can be claimed unless their bit in nAwardTakeFlags (bit day-1)
    /// says they were.
    /// </summary>
    public void ReturnGetInitData(ResMergeServerLoginData data)
    {
        if (data == null)
        {
            return;
        }
        // Only resCode 1 means success. Any other code is shown as a MergeActivityErrorCode, and
        // the rows are left unchanged.
        if (data.resCode != 1)
        {
            HeFuRecordUpManager.Instance.ShowErrorCodeMsg((MergeActivityErrorCode)data.resCode);
            return;
        }
        foreach (var kv in m_dengLuAndLuoLanItemDic)
        {
            int day = kv.Key;
            // Day d uses bit d-1. With nAwardTakeFlags 5 (binary 101) and nLoginDays 4, days 1 and
            // 3 show as claimed, days 2 and 4 are claimable, and days 5 to 7 wait.
            bool taken = (data.nAwardTakeFlags & (1 << (day - 1))) != 0;
            bool canTake = !taken && day <= data.nLoginDays;
            SetItemState(kv.Value, taken, canTake);
        }
    }

    /// <summary>
    /// 领取结果 (day is the claimed day)
    /// </summary>
    public void ReturnGetReward(int day, int returnCode)
    {
        if (returnCode != 1)
        {
            HeFuRecordUpManager.Instance.ShowErrorCodeMsg((MergeActivityErrorCode)returnCode);
            return;
        }
        HeFuHuoDongDengLuAndLuoLanItem item;
        if (m_dengLuAndLuoLanItemDic.TryGetValue(day, out item))
        {
            // A reply for a day that has no row is ignored.
            SetItemState(item, true, false);
        }
    }

    private void SetItemState(HeFuHuoDongDengLuAndLuoLanItem item, bool taken, bool canTake)
    {
        // A claimed row swaps its button for the claimed mark. An unclaimed row keeps its button,
        // which is enabled and red-dotted only when the day is claimable.
        NGUITools.SetActive(item.haveGetRewardObj, taken);
        if (item.btnGetReward != null)
        {
            NGUITools.SetActive(item.btnGetReward.gameObject, !taken);
            item.btnGetReward.isEnabled = canTake;
        }
        NGUITools.SetActive(item.redPointObj, canTake);
        for (int i = 0; i < item.goodsIconList.Count; i++)
        {
            // Icons get a tick only when the day is claimed.
            item.goodsIconList[i].SetSelectSprite(taken, GoodsIcon.GoodsIconSelectType.DuiGou);
        }
    }
}
