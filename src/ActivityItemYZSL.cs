/*
 * Shows one activity entry whose button either enters, resets or is hidden, based on the state
 * held by YongZheShiLianManager. RefreshUI reads the manager's data and the VIP reset allowance to
 * choose _opType and fill the labels. OnJoinBtnClick acts on whatever _opType the last refresh
 * chose, so a click before any refresh does nothing.
 */
using UnityEngine;
using Server.Data;
using AldaRix.GameFramework;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
public class ActivityItemYZSL : ActivityItemBase
{
    private enum opType : int
    {
        Enter,
        Reset,
        None,
    }

    public ActivityItemYZSL(GameObject go) : base(go)
    {
        itemGo.itemBase = this;
    }

    opType _opType = opType.None;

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
        YongZheShiLianManager.RequestServerInfo();
    }

    public override void RefreshUI(string param = "")
    {
        base.RefreshUI(param);
        int total = YongZheShiLianManager.GetTotalResetTimesByVipLv(Global.Data.roleData.VIPLevel);
        BraveData rsp = YongZheShiLianManager.Inst.Data;
  
        if(rsp!=null)
        {
            // Resets remain while the VIP allowance is above the resets used; with total 3 and
            // ResetTimes 1, isGo is true and reminTime becomes 2.
            bool isGo = total > YongZheShiLianManager.Inst.ResetTimes;
            // A passed or dead run can only be reset, and only while resets remain; any other run
            // with data can be entered.
            if (YongZheShiLianManager.Inst.IsPass || YongZheShiLianManager.Inst.Data.IsDead==1)
            {
                if(isGo)
                {
                    _opType = opType.Reset;
                }
                else
                {
                    _opType = opType.None;
                }
            }
            else
            {
                _opType = opType.Enter;
            }

            reminTime = total - YongZheShiLianManager.Inst.ResetTimes;
        }
        else
        {
            // Without manager data the button is hidden, and reminTime keeps its previous value.
            _opType = opType.None;
        }

        // A current level of 0 or below shows the no-record text instead of a level number.
        if (YongZheShiLianManager.Inst.CurLevel <= 0)
        {
            ContentLb.text = TMLocalization.Get("STR_ZANWUJILU5365");
        }
        else
        {
            ContentLb.text = string.Format(TMLocalization.Get("STR_TONGGUANDIGUAN5366"), YongZheShiLianManager.Inst.CurLevel);
        }

        TimeLb.gameObject.SetActive(true);
        TimeLb.text = string.Format(TMLocalization.Get("STR_ZHONGZHICISHU5367"), YongZheShiLianManager.Inst.ResetTimes, total);
        
        switch(_opType)
        {
            case opType.Enter:
                JoinBtn.Text = TMLocalization.Get("STR_QIANWANG78");
                JoinBtn.gameObject.SetActive(true);
                break;
            case opType.Reset:
                JoinBtn.Text = TMLocalization.Get("STR_ZHONGZHI5368");
                JoinBtn.gameObject.SetActive(true);
                break;
            case opType.None:
                JoinBtn.gameObject.SetActive(false);
                break;
        }
    }

    public override void OnJoinBtnClick()
    {
        base.OnJoinBtnClick();
        switch (_opType)
        {
            case opType.Enter:
                YongZheShiLianManager.RequestEnterFuBen();
                break;
            case opType.Reset:
                ActivityWarriorTestUILogic.OnBtnResetClick(null);
                break;
            case opType.None:
                break;
        }
    }

}
