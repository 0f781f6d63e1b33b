/*
 * Activity list entry for the class-8 daily task chain, showing finished groups of ten and
 * progress within the current group. RefreshUI reads counts from TaskManager and the daily record
 * to fill two labels and the done state. OnJoinBtnClick auto-paths to the held task if there is
 * one. Otherwise it walks to or clicks NPC 119, then closes the activity window.
 */
using UnityEngine;
using AldaRix.UIEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.Drawing;
using Server.Data;
using AldaRix.GameFramework.Logic;


public class ActivityItemRCRW : ActivityItemBase
{
    public ActivityItemRCRW(GameObject go)
        : base(go)
    {
        itemGo.itemBase = this;
    }

    public override void OnDataChanged()
    {
        base.OnDataChanged();

        if (isOpen)
        {
            ContentLb.gameObject.SetActive(true);
            ContentLb1.gameObject.SetActive(true);
            RefreshUI();
        }
    }

    public override void RefreshUI(string param = "")
    {
        base.RefreshUI(param);

        // lingShi1 and lingShi2 are reused. They first hold the counts from CanDoPaoHuanTask, then
        // the current and maximum counts from the daily record.
        int lingShi1 = 1, lingShi2 = 0;
        bool hasHuanTask = TaskManager.CanDoPaoHuanTask(8, out lingShi1, out lingShi2);
        // Finished groups of ten are the current count, minus one while a task is still available,
        // divided by 10. For example, 23 with a task available gives 22 / 10 = 2, and a maximum of
        // 100 gives 10.
        int yiHuan = (lingShi1 - (hasHuanTask ? 1 : 0)) / 10;
        int maxHuan = lingShi2 / 10;
        ContentLb.text = string.Format(TMLocalization.Get("STR_HUANSHU5357"), yiHuan, maxHuan);

        int curTimes = 0;
        DailyTaskData td = TaskManager.FindDailyTaskDataByTaskClass(8);
        if (td != null)
        {
            // RecNum + 1 is clamped to the daily maximum. With no record, the count is 1.
            curTimes = td.RecNum + 1;
            lingShi2 = TaskManager.GetMaxDailyTaskNum(8, td);
            lingShi1 = Mathf.Min(curTimes, lingShi2);
        }
        else
        {
            lingShi1 = 1;
        }

        if (hasHuanTask)
        {
            SetDoneState(false);
            JoinBtn.gameObject.SetActive(true);
            JoinBtn.Text = TMLocalization.Get("STR_QIANWANG78");
            // Progress within the current group is (count - 1) % 10. For example, a count of 13
            // shows 2 of 10, and a count of 1 shows 0 of 10.
            ContentLb1.text = string.Format(TMLocalization.Get("STR_JINDU5358"), ((lingShi1 - 1) % 10), 10);
        }
        else
        {
            JoinBtn.gameObject.SetActive(false);
            SetDoneState(true);
            reminTime = 0;
            ContentLb1.text = string.Format(TMLocalization.Get("STR_JINDU5358"), 10, 10);
        }
    }

    public override void OnJoinBtnClick()
    {
        base.OnJoinBtnClick();
        TaskData havingData;
        Super.FindHavingMainTask(8, out havingData);
        if (havingData != null)
        {
            Super.ProccessAutoTaskFindRoad(havingData.DoingTaskID);
        }
        else
        {
            DailyTaskData td = TaskManager.FindDailyTaskDataByTaskClass(8);
            NPCInfoVO nvo = null;
            // With no daily record, or with a record at HuanID 1 and RecNum 0, the role walks to
            // NPC 119. Otherwise NPC 119 is clicked directly.
            if (td == null || (td != null && td.HuanID == 1 && td.RecNum == 0))
            {
                int mapanErla = -1;
                int npcID = 119;
                nvo = ConfigVO<NPCInfoVO>.Instance.GetData(npcID);
                if (nvo != null)
                {
                    Point point = ConfigMap.GetNPCPointByID(nvo.MapCode, npcID);
                    Global.Data.TargetNpcID = npcID;
                    int mapanRobot = mapanErla == 60900 ? 30 : 0;
                    bool flag = Global.Data.GameScene.AutoFindRoad(nvo.MapCode, point, 2 + mapanRobot, ExtActionTypes.EXTACTION_NPCDLG, -1, true);
                }
            }
            else
            {
                nvo = ConfigVO<NPCInfoVO>.Instance.GetData(119);
                if (nvo != null)
                    GameInstance.Game.SpriteClickOnNPC(nvo.MapCode, 0x7f000077, 119);
            }
        }
        // The activity window closes after every branch, even when the NPC config lookup returned
        // null.
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_BaseActivityUIlogic, false, false, true, true, null);
    }
}
