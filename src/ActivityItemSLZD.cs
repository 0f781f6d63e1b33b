/*
 * Activity list entry that shows the remaining time limit of the first map in
 * Global.GetGuMuMapList. On join, it checks a function ban, that time limit and level ranges
 * before running an NPC script. RequestServerInfo asks the server for the time. RefreshUI derives
 * the done state and reminTime from it. OnJoinBtnClick repeats the same limit computation, so both
 * treat an empty map list as no time left.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AldaRix.UIEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.Drawing;
using Server.Data;
using AldaRix.GameFramework.Logic;

public class ActivityItemSLZD : ActivityItemBase
{
	public ActivityItemSLZD(GameObject go)
        : base(go)
    {
        itemGo.itemBase = this;
    }

    public override void OnDataChanged()
    {
        base.OnDataChanged();
        if (isOpen)
        {
            RefreshUI();
        }
    }

    public override void RequestServerInfo()
    {
        base.RequestServerInfo();
        GameInstance.Game.SendRequestShiLianZhiDiTime();
    }

    public override void UpdateTime()
    {
        base.UpdateTime();
    }

    public override void RefreshUI(string param = "")
    {
        base.RefreshUI(param);

        List<int> guMuMapList = Global.GetGuMuMapList();
        // An empty map list counts as 0 seconds; only the first map's limit is read.
        long limitTime = guMuMapList.Count <= 0 ? 0 : Global.GetMapLimitTime(guMuMapList[0]);
        bool isDone = limitTime <= 0;
        reminTime = isDone ? 0 : 1;

        if (isDone)
        {
            JoinBtn.gameObject.SetActive(false);
            ContentLb.text = TMLocalization.Get("STR_YIWANCHENG5359");
            SetDoneState(true);
        }
        else
        {
            JoinBtn.gameObject.SetActive(true);
            JoinBtn.Text = TMLocalization.Get("STR_QIANWANG78");
            // The [RRGGBB]...[-] markup colours the prefix and the formatted time separately in
            // the label.
            ContentLb.text = "[8DACC8]" + TMLocalization.Get("STR_GUAJISHENGYU5360") + "[-][7ae47a]" + UIHelper.FormatSecs(limitTime, ":") + "[-]";
            SetDoneState(false);
        }
    }

    public override void OnJoinBtnClick()
    {
        // The ban check runs before base.OnJoinBtnClick, so a banned function also skips the base
        // handler.
        if (Global.IsForbidFun(22, true))
        {
            return;
        }

        base.OnJoinBtnClick();

        int minLevel = 0;
        int maxLevel = 0;

        Dictionary<int, int> guMuLvLimit = Global.GetGuMuMapLevelLimit();
        Dictionary<int, int>.Enumerator enumerator = guMuLvLimit.GetEnumerator();

        int curLevel = Global.Data.roleData.Level;
        // Looks for a range [Key, Value] containing the role's level. If several contain it, the
        // last one enumerated wins. If none does, both bounds stay 0 and the level checks below
        // are skipped.
        while (enumerator.MoveNext())
        {
            if (curLevel >= enumerator.Current.Key)
            {
                if (curLevel <= enumerator.Current.Value)
                {
                    minLevel = enumerator.Current.Key;
                    maxLevel = enumerator.Current.Value;
                    continue;
                }
            }
        }

        List<int> guMuMapList = Global.GetGuMuMapList();
        long limitTime = guMuMapList.Count <= 0 ? 0 : Global.GetMapLimitTime(guMuMapList[0]);
        if (limitTime <= 0)
        {
            Super.HintMainText(TMLocalization.Get("STR_JINRIYIWUJINRU5114"), 0, MainHintLogic.HintIconType.Goods);
            return;
        }

        if (maxLevel > 0 && curLevel > maxLevel)
        {
            Super.HintMainText(TMLocalization.Get("STR_CHAOCHUSHILIANZUIDA5333"), 0, MainHintLogic.HintIconType.Goods);
            return;
        }

        if (minLevel > 0 && curLevel < minLevel)
        {
            Super.HintMainText(TMLocalization.Get("STR_DENGJIBUZU5278"), 0, MainHintLogic.HintIconType.Goods);
            return;
        }

        ShiLianZhiDiLogic.SpriteRunNPCScript(-1, 800);
    }
}
