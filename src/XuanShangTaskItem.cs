/*
 * Binds one reward-task entry to its UI object, works out an expiry time and shows the timer label
 * only for other roles' tasks.
 */
using System;

using AldaRix.GameEngine.Logic;

using Server.Data;
using UnityEngine;

public class XuanShangTaskItem
{
    private RewardTaskData itemData;
    private GameObject obj;

    private UILabel TimeLabel;

    private long lastTime;

    public XuanShangTaskItem()
    {

    }

    public void InitItemData(RewardTaskData data, GameObject obje)
    {
        if(data != null)
        {
            this.itemData = data;
            this.obj = obje;
            string[] times = ConfigSystemParam.GetSystemParamByName("XuanShangTaskTime", true).Split(',');
            // The first comma-separated value of XuanShangTaskTime is taken as hours and converted
            // at 3,600,000 ms each; a value of 2 adds 7,200,000. An AddTime of 0 gives 0, and
            // negative results are clamped to 0.
            this.lastTime = data.AddTime == 0 ? 0 : data.AddTime + long.Parse(times[0]) * 3600000;
            this.lastTime = this.lastTime < 0 ? 0 : this.lastTime;

            TimeLabel = obje.transform.FindChild("TimeLabel").gameObject.GetComponent<UILabel>();


            // The timer label is hidden when the task belongs to the current role.
            if (data.RoleId == AldaRix.GameEngine.Logic.Global.Data.RoleID)
            {
                TimeLabel.gameObject.SetActive(false);
            }
            else
            {
                TimeLabel.gameObject.SetActive(true);
            }
            

        }
    }

    public void Update()
    {
        if (lastTime > 0 )
        {
        }
    }

    

}
