/*
 * Activity list entry that learns from a server reply whether a feast is available. On join, it
 * either joins at once when the leader is already near the configured spot, or auto-paths to the
 * configured NPC. RequestServerInfo sends the query. RefreshUI parses the reply passed as param
 * into _haveYanHui and _yanHuiType. OnJoinBtnClick then uses these to look up the entry in the
 * GleeFeastAwardVO config.
 */
using AldaRix.Common;
using System;
using UnityEngine;
using AldaRix.UIEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.Drawing;
using Server.Data;
using AldaRix.GameFramework.Logic;

public class ActivityItemLLSY : ActivityItemBase
{
    /// <summary>
    /// Set only by RefreshUI from the reply. These stay false and 0 until a reply arrives.
    /// </summary>
    private bool _haveYanHui;
    private int _yanHuiType;

    public ActivityItemLLSY(GameObject go)
        : base(go)
    {
        itemGo.itemBase = this;
    }

    public override void OnDataChanged()
    {
        base.OnDataChanged();
        JoinBtn.gameObject.SetActive(false);
    }

    public override void RequestServerInfo()
    {
        base.RequestServerInfo();
        GameInstance.Game.HaveYanHuiNPC();
    }

    public override void RefreshUI(string param = "")
    {
        base.RefreshUI(param);
        if (isOpen)
        {
            // An empty param, or one without exactly two ':'-separated fields, leaves the stored
            // state and the labels unchanged.
            if (string.IsNullOrEmpty(param))
                return;

            string[] strs = param.Split(':');

            if (strs.Length != 2)
                return;

            // The flag is true for any first field other than 1. For example, "0:3" gives true
            // with type 3, and "1:3" gives false.
            _haveYanHui = (Global.SafeConvertToInt32(strs[0]) == 1) ? false : true;
            _yanHuiType = Global.SafeConvertToInt32(strs[1]);
         
            if (_haveYanHui)
            {
                ContentLb.text = string.Empty;
                JoinBtn.gameObject.SetActive(true);
                JoinBtn.Text = TMLocalization.Get("STR_QIANWANG78");
            }
            else
            {
                ContentLb.text = TMLocalization.Get("STR_CHENGZHUKESHENQING5355");
                JoinBtn.gameObject.SetActive(false);
            }
        }
    }

    public override void OnJoinBtnClick()
    {
        base.OnJoinBtnClick();
        // Stops with a hint when no positive type has been parsed or when Global.HaveYanHui is
        // false.
        if(_yanHuiType<=0 || !Global.HaveYanHui)
        {
            Super.HintMainText(TMLocalization.Get("STR_DANGQIANYANHUIMEIYOU5356"), 0, MainHintLogic.HintIconType.Goods);
            return;
        }

        DictionaryView<int, GleeFeastAwardVO> data = ConfigVO<GleeFeastAwardVO>.Instance.GetData();

        if (data == null || data.Count <= 0)
            return;

        // data[_yanHuiType] is indexed directly, so the parsed type must be a key of the config.
        if(Global.Data.roleData.MapCode == data[_yanHuiType].MapCode)
        {
            Point point = Global.Data.GameScene.Leader.Coordinate;
            // On the same map and within 400 units of the configured point, it joins directly and
            // closes the activity window without walking.
            if (MovingUtils.InCircle(new Point(point.X, Global.Data.GameScene.Leader.Coordinate.Y), new Point(data[_yanHuiType].X, data[_yanHuiType].Y), 400))//略过这段对话,直接参加活动
            {
                GameInstance.Game.JoinYanHui();
                DalbeNo.UI(E_UIWindows_Type.E_UIWindows_BaseActivityUIlogic, false, false, true, true, null);
                return;
            }
        }

        Point targetPoint = new Point(data[_yanHuiType].X, data[_yanHuiType].Y);
        Global.Data.TargetNpcID = data[_yanHuiType].NPCID;
        // That one NPC ID adds 30 to the stop distance of 2, giving 32; every other NPC gives 2.
        int mapanErla = data[_yanHuiType].NPCID == 60900 ? 30 : 0;
        bool flag = Global.Data.GameScene.AutoFindRoad(data[_yanHuiType].MapCode, targetPoint, 2 + mapanErla, ExtActionTypes.EXTACTION_NPCDLG, -1, true);
        // The activity window is closed only when AutoFindRoad reports that pathing started.
        if (flag)
        {
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_BaseActivityUIlogic, false, false, true, true, null);
        }
    }
}
