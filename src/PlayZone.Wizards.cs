/*
 * Handles the play zone's hint prompts. Queue-draining methods take pending goods database IDs off
 * the front of shared lists, at most once per throttle interval. Gate methods check role state and
 * Super.CanShowSystemWizard, and return early if a window for the same wizard index already
 * exists. ProcessGameInfoTextErrCode maps server error codes onto those methods. The same partial
 * class also reacts to server open-window notices, UI control events, team member level and combat
 * power updates, the music setting and VIP state. The Last...Tick fields and the pending lists are
 * shared state that successive calls read and consume.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Server.Data;
using Server.Protocol;
using Server.Tools;
using TMAudio;
using AldaRix.Drawing;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using AldaRix.GameFramework.Logic;


public partial class PlayZone : BasePlayZone, ISystemHelpPart
{
    /// <summary>
    /// Takes the head database ID, then keeps popping following entries that have the same GoodsID
    /// into a local batch. It stops at the first valid entry with a different GoodsID, which stays
    /// queued for a later call. For example, a queue of A(goods 5), B(goods 5), C(no data), D(goods
    /// 7) consumes A, B and C and leaves D at the head.
    /// </summary>
    private void ShowNewTiShiGoodsWizard()
    {
        long nowTicks = Global.GetCorrectLocalTime();
        
        // 这个方法不是经常调用 1秒就显示一次吧, 显示的时候, Tick记录到
        if (nowTicks - LastShowNewTiShiGoodsWizardTick < 1000)
            return;

        // The timestamp is stored before the wizard gate. So a call refused by CanShowSystemWizard
        // still starts a new throttle window.
        LastShowNewTiShiGoodsWizardTick = nowTicks;

        if (!Super.CanShowSystemWizard((int)SystemWizardIndexs.NEW_GOODS))
            return;

        if (NewTiShiGoodsDbIDList.Count <= 0)
            return;

        long goodsDbID = NewTiShiGoodsDbIDList[0];
        // The head is removed before it is validated. A missing or in-use entry is therefore
        // dropped rather than retried.
        AS3Ext.splice(NewTiShiGoodsDbIDList, 0, 1);

        GoodsData goodsData = GoodsManager.GetGoodsDataByDbID(goodsDbID);

        // 如果捡不到东西了
        // 在包裹中的道具才行
        if (goodsData == null || goodsData.Using > 0)
            return;

        List <long> goodsDbIDList = new List <long>();
        // Each pass removes exactly one head entry, so the loop ends once the queue is empty or a
        // different GoodsID is found.
        while (NewTiShiGoodsDbIDList.Count > 0)
        {
            GoodsData tmpGoodsData = GoodsManager.GetGoodsDataByDbID(NewTiShiGoodsDbIDList[0]);
            if (tmpGoodsData != null && tmpGoodsData.Using <= 0)
            {
                // Breaks without removing the entry, so the next call treats that goods type as
                // its own head.
                if (goodsData.GoodsID != tmpGoodsData.GoodsID)
                    break;

                goodsDbIDList.Add(NewTiShiGoodsDbIDList[0]);
            }

            // 不管是否捡到货物，都要将打包的货物从[等待捡取队列]中删除
            AS3Ext.splice(NewTiShiGoodsDbIDList, 0, 1);
        }

        if (goodsDbIDList.Count > 0)
            AS3Ext.splice(goodsDbIDList, 0, 0, goodsDbID);

    }


    /// <summary>
    /// 显示投保窗口和合成减损向导
    /// </summary>
    public void ShowTouBaoWizard()
    {
        // The insurance list has priority: while it holds entries, the synthesis lists are not
        // touched. Both branches share LastShowTouBaoWizardTick, so together they release at most
        // one entry per interval.
        if (ShowTouBaoWizardList.Count > 0)
        {
            long nowTicks = Global.GetCorrectLocalTime();
            if (nowTicks - LastShowTouBaoWizardTick < 1000)
                return;

            LastShowTouBaoWizardTick = nowTicks;

            // Remove of the element read at index 0 deletes the first equal occurrence, which is
            // that same head entry.
            ShowTouBaoWizardList.Remove(ShowTouBaoWizardList[0]);
            return;
        }

        if (ShowHeChengWizardList.Count > 0)
        {
            long nowTicks = Global.GetCorrectLocalTime();
            if (nowTicks - LastShowTouBaoWizardTick < 1000)
                return;

            LastShowTouBaoWizardTick = nowTicks;

            ShowHeChengWizardList.Remove(ShowHeChengWizardList[0]);
            // The two synthesis lists are consumed in lockstep. ShowHeChengWizardList2 must be
            // non-empty whenever ShowHeChengWizardList is, or the index 0 read throws
            // ArgumentOutOfRangeException.
            ShowHeChengWizardList2.Remove(ShowHeChengWizardList2[0]);
        }
    }

    /// <summary>
    /// Same batching as ShowNewTiShiGoodsWizard, but over NewEquipGoodsInfo records keyed by their
    /// goodsDbID field. It adds a usability check on the head item.
    /// </summary>
    public void ShowNewEquipGoodsWizard()
    {
        long nowTicks = Global.GetCorrectLocalTime();

        //这个方法不是经常调用 1秒就显示一次吧, 显示的时候, Tick记录到
        if (nowTicks - LastShowNewEquipGoodsWizardTick < 1000)
            return;

        // Recorded before the NEW_EQUIP gate, so refused calls still consume the interval.
        LastShowNewEquipGoodsWizardTick = nowTicks;

        if (!Super.CanShowSystemWizard((int)SystemWizardIndexs.NEW_EQUIP))
            return;

        if (NewEquipGoodsDbIDList.Count <= 0)
            return;

        NewEquipGoodsInfo newEquip = NewEquipGoodsDbIDList[0];
        AS3Ext.splice(NewEquipGoodsDbIDList, 0, 1);

        GoodsData goodsData = GoodsManager.GetGoodsDataByDbID(newEquip.goodsDbID);
        // 如果捡不到东西了
        if (goodsData == null || goodsData.Using > 0)
            return;

        // Runs after the head was already removed. An unusable head is discarded, while its
        // same-GoodsID followers stay queued for later calls.
        if (!GoodsManager.CanUseGoods(goodsData.GoodsID))
            return;

        List <NewEquipGoodsInfo> newEquipList = new List <NewEquipGoodsInfo>();
        while (NewEquipGoodsDbIDList.Count > 0)
        {
            GoodsData tmpGoodsData = GoodsManager.GetGoodsDataByDbID(NewEquipGoodsDbIDList[0].goodsDbID);
            if (tmpGoodsData != null && tmpGoodsData.Using <= 0)
            {
                // Comparison is by GoodsID, not database ID. Two separate drops of the same item
                // type join one batch.
                if (goodsData.GoodsID != tmpGoodsData.GoodsID)
                    break;

                newEquipList.Add(NewEquipGoodsDbIDList[0]);
            }

            // 不管是否捡到货物，都要将打包的货物从&ldquo;等待捡取队列&rdquo;中删除
            AS3Ext.splice(NewEquipGoodsDbIDList, 0, 1);
        }

        if (newEquipList.Count > 0)
            AS3Ext.splice(newEquipList, 0, 0, newEquip);
    }

    /// <summary>
    /// 等级奖励可领取通知
    /// </summary>
    public void ShowUpLevelGiftWizard()
    {
        // A result of zero or less means the gift bag cannot be opened yet, so the method stops.
        long UplevelGiftInitSecondTicks = Super.CanOpenUpLevelGiftBag();
        if (UplevelGiftInitSecondTicks <= 0)
            return;
    }

    /// <summary>
    /// 悟性满了
    /// </summary>
    public void ShowLingLiFullWizard()
    {
		// Stops when the role's InterPower is zero or negative.
		if (AldaRix.GameEngine.Logic.Global.Data.roleData.InterPower <= 0)
            return;
    }

    /// <summary>
    /// 显示登录送礼的图标，可领取
    /// </summary>
    public void ShowLoginTimesGiftWizard()
    {
    }

    /// <summary>
    /// 显示在线领奖向导
    /// </summary>
    public void ShowOnlineTimeGiftWizard()
    {
    }

    /// <summary>
    /// 连续登录2000小时，连续充值2000小时
    /// </summary>
    public void ShowLingLi2000Wizard()
    {
    }

    /// <summary>
    /// 推荐开启挂机
    /// </summary>
    public void ShowEnterAutoFightWizard()
    {
    }

    /// <summary>
    /// 提示整理背包
    /// </summary>
    public void ShowHintCleanUpBagWizard()
    {
    }

    public void ShowGetCopyMapAwardWizard()
    {
    }

    /// <summary>
    /// 显示接下一个泡鬟随机任务的图标向导
    /// </summary>
    public void ShowNextPaoHuanTaskWizard(int taskID)
    {
        // Gates run in this order: wizard allowed, no such window already open, task config
        // present, task class accepted, then the level check in TaskManager.
        if (!Super.CanShowSystemWizard((int)SystemWizardIndexs.TIPS_NEXT_TUCAO))
        {
            return;
        }

        // A non-null window means this wizard is already on screen. Returning avoids stacking a
        // second copy.
        NoTitleWindow ntw = FindSystemWizardWindow((int)SystemWizardIndexs.TIPS_NEXT_TUCAO);

        if (null != ntw)
        {
            return;
        }

        // An unknown taskID gives null config and ends the method.
        TaskVO data = ConfigVO<TaskVO>.Instance.GetData(taskID);
        if (data == null)
        {
            return;
        }

        int taskClass = data.TaskClass;
        // Accepts any class whose enum value lies from TC_CAUTION_RANDOM through
        // TASK_JINGYING_FUBEN inclusive, plus TASK_SHATTEMPLE. Reordering those enum members
        // changes which classes pass.
        if ((taskClass < (int)EnumTaskClass.TC_CAUTION_RANDOM ||
				taskClass > (int)EnumTaskClass.TASK_JINGYING_FUBEN) && taskClass != (int)EnumTaskClass.TASK_SHATTEMPLE)
        {
            return;
        }

        int minLev;
        int maxLev;
		// The last argument is false. The minLev and maxLev outputs are filled by the call.
		if (!TaskManager.CanTaskPaoHuanTask(taskClass, out minLev, out maxLev, false))
		{
			return;
		}
    }

    /// <summary>
    /// 显示没有元宝的提示，直接跳转到充值界面
    /// </summary>
    public void ShowHintNoYuanBaoWizard()
    {
        // Reached from ProcessGameInfoTextErrCode for NoYuanBao. The gate and the open-window
        // check mirror the other hint methods.
        if (!Super.CanShowSystemWizard((int)SystemWizardIndexs.HINT_NO_YUANBAO))
        {
            return;
        }

        NoTitleWindow ntw = FindSystemWizardWindow((int)SystemWizardIndexs.HINT_NO_YUANBAO);

        if (null != ntw)
        {
            return;
        }
    }

    /// <summary>
    /// 显示帝皇战等玩法的立刻参加向导
    /// </summary>
    public void ShowHintHuangChengZhanStartWizard()
    {
		// The cheap role checks run before the wizard gate: level at least 50, a non-zero Faction,
		// and at least one entry counted by GetTotalLingDiNumByBHID for that Faction.
		if (AldaRix.GameEngine.Logic.Global.Data.roleData.Level < 50)
			return;

		if (AldaRix.GameEngine.Logic.Global.Data.roleData.Faction <= 0)
			return;

		// Faction is passed as the guild identifier here, so a role in a guild with a count of
		// zero is filtered out.
		if (AldaRix.GameEngine.Logic.Global.GetTotalLingDiNumByBHID(AldaRix.GameEngine.Logic.Global.Data.roleData.Faction) <= 0)
			return;

		if (!Super.CanShowSystemWizard((int)SystemWizardIndexs.HINT_HUANGCHENGZHAN_START))
		{
			return;
		}

        NoTitleWindow ntw = FindSystemWizardWindow((int)SystemWizardIndexs.HINT_HUANGCHENGZHAN_START);

		if (null != ntw)
		{
			return;
		}
	}

    /// <summary>
    /// 显示双倍经验时间剩余五分钟, 双倍灵力时间剩余五分钟
    /// </summary>
    public void ShowHintDblExpAndLingLiStartWizard()
    {
        // Reached for the DblExpAndLingLiStart error code. It refuses when the gate fails or the
        // same window is already present.
        if (!Super.CanShowSystemWizard((int)SystemWizardIndexs.HINT_DBLEXPANDLINGLI_START))
        {
            return;
        }

        NoTitleWindow ntw = FindSystemWizardWindow((int)SystemWizardIndexs.HINT_DBLEXPANDLINGLI_START);

        if (null != ntw)
        {
            return;
        }
    }

    /// <summary>
    /// 处理服务器的重载通知
    /// </summary>
    /// <param name="msg"></param>
    public void ShowHintReloadXmlWizard(string msg)
    {
        // The msg argument is not read before the gate.
        if (!Super.CanShowSystemWizard((int)SystemWizardIndexs.HINT_RELOADXML))
            return;
    }

    /// <summary>
    /// 处理物品不够的提示规则
    /// toBuyGoodsFromType 跳转去的商品来源类型 0:其他 1:奇珍阁 2:集市交易 3银两购买
    /// </summary>
    /// <param name="goodsID"></param>
    /// <param name="toByGoodsFromType"></param>
    public void ShowHintNoGoodsToBuyWizard(int goodsID, int toByGoodsFromType)
    {
        // toByGoodsFromType follows the summary: 0 other, 1 奇珍阁, 2 market, 3 silver.
        // ProcessGameInfoTextErrCode chooses the value.
        if (!Super.CanShowSystemWizard((int)SystemWizardIndexs.HINT_NOGOODS_TOBUY))
            return;
    }

    /// <summary>
    /// 没有传送卷的提示，提示购买
    /// </summary>
    public void ShowNoChuanSongJuanWizard()
    {
		// Reached for the NoChuanSongJuan error code, with the usual gate and duplicate check.
		if (!Super.CanShowSystemWizard((int)SystemWizardIndexs.HINT_NOCHUANSONGJUAN))
		{
			return;
		}

		NoTitleWindow ntw = FindSystemWizardWindow((int)SystemWizardIndexs.HINT_NOCHUANSONGJUAN);

		if (null != ntw)
		{
			return;
		}
	}

    /// <summary>
    /// Reached for the NoTongQian error code, with the same gate and duplicate-window pattern.
    /// </summary>
    public void ShowNoTongQianWizard()
    {
		if (!Super.CanShowSystemWizard((int)SystemWizardIndexs.HINT_NOTONGQIAN))
		{
			return;
		}

		NoTitleWindow ntw = FindSystemWizardWindow((int)SystemWizardIndexs.HINT_NOTONGQIAN);

		if (null != ntw)
		{
			return;
		}
    }

    public void ExecuteSystemSettings()
    {
        // Applies the stored music setting. When it is set, background playback stops. Otherwise
        // background music and ambient sound restart for the role's current map.
        if (Global.Data.SysSetting.CloseGameMusic)
        {
            // Writes back the value already tested, so the setting is unchanged on this path.
            Global.Data.SysSetting.CloseGameMusic = true;
            TMAudioManager.Instance.AudioMixer.StopBackground();
        }
        else
        {
            // Both tracks are looked up from the role's MapCode. After a map change, calling this
            // again switches to the new map's music.
            TMAudioManager.Instance.PlayBackgroundSound(SettingMapVOLogic.GetMapMusicFileByCode(Global.Data.roleData.MapCode, true));
            TMAudioManager.Instance.PlayGlobalAMB(SettingMapVOLogic.GetEnvironmentMusicByCode(Global.Data.roleData.MapCode));

            Global.Data.SysSetting.CloseGameMusic = false;
        }
    }

    protected bool IsChangingLine()
    {
        // Reads the line-change flag kept on Super.GData.
        return (Super.GData.IsChangingLine);
    }

    protected void HideChangingLineWindow()
    {
    }

    /// <summary>
    /// 处理新手礼包
    /// </summary>
    public void ProcessNewStepGift()
    {
    }

    public void RefreshChildWindowsGoodsCount()
    {
        // Only forwards to TryShowNextJingMaiLevelGuangHuan.
        TryShowNextJingMaiLevelGuangHuan();
    }

    protected void FlashBigAwardGiftIcon()
    {
    }
    public void RefreshVIPIcon()
    {
		// The previous VIP value is captured before it is overwritten.
		int old = Global.Data.roleData.IsVIP;
		// A positive ProcessMonthVIP result keeps the role's VIP type from VipManager. Anything
		// else resets IsVIP to VipTypes.Default.
		if (VipManager.ProcessMonthVIP() > 0 )
		{
            Global.Data.roleData.IsVIP = VipManager.GetVipType();
		}
		else
		{
            Global.Data.roleData.IsVIP = (int)VipTypes.Default;
		}
    }

    protected void ProcessNewGoodsAnimation(int goodsID)
    {
        // Without a bottom menu there is no bag button to animate toward.
        if (null == BottomMenu)
            return;

		// SafeGetComponent on the ParcelBtn child looks up the GIcon. A null result skips the
		// animation setup.
		GIcon iconParachuteRoad = U3DExt.SafeGetComponent<GIcon>(BottomMenu.FindName("ParcelBtn"));

		if (null != iconParachuteRoad)
		{
			// Picks a start point within about 32 pixels of the window centre. For example, a 1280
			// by 720 window gives x near 608 to 672 and y near 328 to 392.
			int containerX = rand.Next((int)Math.Floor(Global.GlobalMainWindow.ActualWidth / 2) - 32, (int)Math.Floor(Global.GlobalMainWindow.ActualWidth / 2) + 32);
			int containerY = rand.Next((int)Math.Floor(Global.GlobalMainWindow.ActualHeight / 2) - 32, (int)Math.Floor(Global.GlobalMainWindow.ActualHeight / 2) + 32);

			Point registPoint = new Point(containerX, containerY);

			double targetX = 0;
			double targetY = 0;
			Point destPoint = new Point((int)targetX, (int)targetY); // 这是个浮点型...
		}
	}

    /// <summary>
    /// 执行 NPC 要求的剧情
    /// hint 参数指明是否是提示语句, 0 为不是提示(直接执行) 1 为需要执行 2 为需要离开 3 位置状态已经过期
    /// </summary>
    /// <param name="npcID"></param>
    /// <param name="scriptID"></param>
    public void ExecuteNPCScriptHint(int npcID, int scriptID, int hint = 0)
    {
        // title stays empty if hint is outside 0 to 3, but the confirmation dialog is still shown.
        string title = "";
        if (hint == 0)
        {
            // hint 0 runs the NPC script at once, with no dialog.
            GameInstance.Game.SpriteRunNPCScript(npcID, scriptID);
            return;
        }
        else if (hint == 1)
        {
            // With hint 1, the text depends on scriptID: 1 to 3 share one text, 10 depends on the
            // scene class, and 4 has its own. Any other scriptID runs immediately, like hint 0.
            if (scriptID == 1 || scriptID == 2 || scriptID == 3)
            {
                title = DalbeNo.GetStringByLocalization("STR_OUT_COPYBATTLE");
            }
            else if (scriptID == 10)
            {
                // GetMapSceneUIClass is compared against two dungeon scene classes. Every other
                // scene gets the general activity text.
                if (Global.GetMapSceneUIClass() == SceneUIClasses.JinBiFuBen)
                    title = TMLocalization.Get("STR_SHIFOULIKAIFUBEN3416");
                else if (Global.GetMapSceneUIClass() == SceneUIClasses.JingYanFuBen)
                    title = TMLocalization.Get("STR_LIKAIFUBENJIANGWU3417");
                else
                    title = TMLocalization.Get("STR_HUODONGJINXINGZHONGLI3418");
            }
            else if (scriptID == 4)
            {
                title = TMLocalization.Get("STR_NINQUERENYAOJINRU3419");
            }
            else
            {
                GameInstance.Game.SpriteRunNPCScript(npcID, scriptID);
                return;
            }
        }
        else if (hint == 2)
        {
            title = TMLocalization.Get("STR_NINQUERENYAOLIKAI3420");
        }
        else if (hint == 3)
        {
            title = TMLocalization.Get("STR_ZHENYINGZHANWEIJIESHU3421");
        }

        // Centres a 300-pixel-wide area horizontally at y 170, with 确定 and 取消 buttons.
        NoTitleWindow msgBox = Super.ShowDialogBox(Root, 1, title,
            (int)Global.GlobalMainWindow.ActualWidth / 2 - 150, 170, 10000, string.Empty, "确定", "取消");
        msgBox.ChildWindowClose = delegate(object s1, EventArgs e1)
        {
            // s1 is the dialog window itself, so its DialogBoxReturn holds the chosen button.
            int ret = (s1 as NoTitleWindow).DialogBoxReturn;

            // The window is closed before the script runs, whichever button was pressed.
            Super.CloseNoTitleWindow(Root, s1 as NoTitleWindow);
            // Only a return value of 0 runs the script. Any other value just closes the dialog.
            if (ret == 0)
            {
                GameInstance.Game.SpriteRunNPCScript(npcID, scriptID);
            }

            return true;
        };
    }


    protected void ProcessGameInfoTextErrCode(int errCode, string text, int toBuyGoodsID)
    {
        // The int is cast straight to HintErrCodeTypes. Codes with no case, and the cases that
        // only break, do nothing.
        switch ((HintErrCodeTypes)(errCode))
        {
        case HintErrCodeTypes.NoBagGrid:             // 背包空间不足
			ShowHintCleanUpBagWizard();
			break;
		case HintErrCodeTypes.NoChongXueNum:             // 宠物潜力不足
            break;

		case HintErrCodeTypes.NoLingLi:              // 灵力不足
            break;

		case HintErrCodeTypes.NoLingFu:              // 灵符不足
            break;

		case HintErrCodeTypes.NoYuanBao:             // 元宝不足
			ShowHintNoYuanBaoWizard();
			break;

		case HintErrCodeTypes.CangBaoGeStart:        // 藏宝阁开
			break;

		case HintErrCodeTypes.YaBiaoStart:           // 押镖开
			break;

		case HintErrCodeTypes.NoXiaoLaBa:            // 缺少小喇叭
			break;
		case HintErrCodeTypes.NoYaBiaoLing:           // 其他队员缺少押镖令
			break;
		case HintErrCodeTypes.WuXingStart:           //五行秘境开
			break;
		case HintErrCodeTypes.LingDiZhanStart:       // 领地战开
			break;
		case HintErrCodeTypes.HuangChengZhanStart:        //帝皇战开
			ShowHintHuangChengZhanStartWizard();
			break;
		case HintErrCodeTypes.DblExpAndLingLiStart:       //双倍经验和双倍灵力过期
			ShowHintDblExpAndLingLiStartWizard();
			break;
		case HintErrCodeTypes.AddShenFenZheng:       // 提示增加防沉迷身份证的窗口
			// Mode 0 shows the identity-check window without disconnecting.
			HintHintAddShenFenZheng(0);
			break;
		case HintErrCodeTypes.EnterAFProtect:
			// Asks the scene to enter the server's auto-fight protection with argument 1.
			scene.ServerEnterAutoFightingProtect(1);
			break;

		case HintErrCodeTypes.HintReloadXML:         // 提醒服务器用户更新
			HintReloadXML(text);
			break;
		case HintErrCodeTypes.ForceShenFenZheng:     // 提示增加防沉迷身份证的窗口, 并强制增加
			// Mode 1 disconnects and opens the external page before showing the window.
			HintHintAddShenFenZheng(1);
			break;
		case HintErrCodeTypes.HorseLuckyFull:
			break;
		case HintErrCodeTypes.ToBuyGoodsID:
				// Uses source 1 (奇珍阁) when the system params say this goods must be bought there,
				// and source 0 otherwise.
				if (ConfigSystemParam.IsNeedToQiZhenGe(toBuyGoodsID)) {
					this.ShowHintNoGoodsToBuyWizard(toBuyGoodsID, 1);
				} 
				else {
					this.ShowHintNoGoodsToBuyWizard(toBuyGoodsID, 0);
				}
				break;

		case HintErrCodeTypes.ToBuyFromQiZhenGe:
				this.ShowHintNoGoodsToBuyWizard(toBuyGoodsID, 1);
				break;

		case HintErrCodeTypes.ToBuyFromMarket:
				this.ShowHintNoGoodsToBuyWizard(toBuyGoodsID, 2);
				break;

		case HintErrCodeTypes.ToBuyFromYinLiang: 
				this.ShowHintNoGoodsToBuyWizard(toBuyGoodsID, 3);
				break;


		case HintErrCodeTypes.ToBuyMagicDrugs:
				this.ShowBuyMagicDrugsWizard();
				break;

		case HintErrCodeTypes.NoShiLianLing:
				// The incoming toBuyGoodsID is replaced with the ShiLianLingGoodsID system param
				// before the buy hint.
				toBuyGoodsID = (int)ConfigSystemParam.GetSystemParamIntByName("ShiLianLingGoodsID");
				this.ShowHintNoGoodsToBuyWizard(toBuyGoodsID, 0);
				break;

		case HintErrCodeTypes.NoChuanSongJuan:
				this.ShowNoChuanSongJuanWizard();
				break;

		case HintErrCodeTypes.ToVip:
				// Opens the VIP window on its experience-upgrade subtype.
				this.ShowMUVipWindow((int)VipSubType.Expupgrade);
				break;

		case HintErrCodeTypes.NoTongQian:
				this.ShowNoTongQianWizard();
				break;
		case HintErrCodeTypes.CallAutoSkill:
				break;
        case HintErrCodeTypes.NeedUpdateApp:
                {
                    string mstr = TMLocalization.Get("STR_ZUNJINGDEYONGHUNIN3422");
                    string LiJiTuiChu = TMLocalization.Get("STR_LIJITUICHU3424");
                    string gengxin = TMLocalization.Get("STR_GENGXINTISHI3423");

                    string str = mstr;
                    string ok = LiJiTuiChu;
                    // The quit callback is created on first use and cached in bhf. Later
                    // NeedUpdateApp notices reuse the same delegate.
                    if (bhf == null)
                    {
                        bhf = delegate( System.Object s, DPSelectedItemEventArgs e1)
                        {
							// Application.Quit ends the player in a built game. In the Unity
							// editor the call is ignored.
							Application.Quit();

                            return;
                        };
                    }

                    // Shows the update title, message and a single quit button. Confirming runs
                    // the cached callback.
                    Super.ShowMessageBoxEx(gengxin, str, bhf, ok);
                }
                break;
            case HintErrCodeTypes.NeedUpdateRes:
                {
                    // Same flow as NeedUpdateApp, with a different message key and its own cached
                    // delegate in bhg.
                    string mstr = TMLocalization.Get("STR_ZUNJINGDEYONGHUNIN3425");
                    string LiJiTuiChu = TMLocalization.Get("STR_LIJITUICHU3424");
                    string gengxin = TMLocalization.Get("STR_GENGXINTISHI3423");

                    string str = mstr;
                    string ok = LiJiTuiChu;
                    if (bhg == null)
                    {
                        bhg = delegate( System.Object s, DPSelectedItemEventArgs e1)
                        {
							Application.Quit();

                            return;
                        };
                    }

                    Super.ShowMessageBoxEx(gengxin, str, bhg, ok);
                }
                break;
        }
    }

    /// <summary>
    /// 关掉运镖副本的送运镖狱脚本，告诉服务器不再送运镖
    /// Execute一次
    /// </summary>
    protected void HideBringToLaoFangWindow()
    {
    }

    /// <summary>
    /// Linear search of the current copy team for roleID. The first match gets its Level and
    /// ChangeLifeLev updated.
    /// </summary>
    protected void RefreshTeamDataLevel(int roleID, int level, int zhuanShengLevel)
    {
        bool findFlag = false;
        // With no current copy team, nothing is updated and findFlag stays false.
        if (Global.Data.CurrentCopyTeamData != null)
        {
            for (int i = 0; i < Global.Data.CurrentCopyTeamData.TeamRoles.Count; i++)
            {
                if (Global.Data.CurrentCopyTeamData.TeamRoles[i].RoleID == roleID)
                {
                    findFlag = true;
					Global.Data.CurrentCopyTeamData.TeamRoles[i].Level = level;
					Global.Data.CurrentCopyTeamData.TeamRoles[i].ChangeLifeLev = zhuanShengLevel;
                    break;
                }
            }
        }
        if (!findFlag)
        {
            return;
        }
    }

    /// <summary>
    /// Same search as RefreshTeamDataLevel, but only CombatForce is updated on the first matching
    /// member.
    /// </summary>
    protected void RefreshTeamDataZhanLi(int roleID, int zhanLi)
    {
        bool findFlag = false;
		if (Global.Data.CurrentCopyTeamData != null)
        {
			for (int i = 0; i < Global.Data.CurrentCopyTeamData.TeamRoles.Count; i++)
            {
				if (Global.Data.CurrentCopyTeamData.TeamRoles[i].RoleID == roleID)
                {
                    findFlag = true;
					Global.Data.CurrentCopyTeamData.TeamRoles[i].CombatForce = zhanLi;
                    break;
                }
            }
        }
        if (!findFlag)
        {
            return;
        }
    }

    public void CloseFirstWorldPart()
    {
    }

    public void ShowFirstWorldTalkWizard()
    {
		// Taskid starts as the completed main task ID. Further down it is replaced by the first
		// main task ID if that one is not finished.
		int Taskid = Global.Data.roleData.CompletedMainTaskID;
		// A pending deep link takes priority and is handled only once per PlayZone, guarded by
		// FirstShowDeepLink. Otherwise the announcement window may open once under its own flag.
		if (!string.IsNullOrEmpty(PlatSDKEventListening.DeepLinkMsg) && !FirstShowDeepLink)
        {
			// The deep-link text is converted to an int and cast to ChuanQiUI to choose the UI to
			// open.
			GetInstance().ShowUI((ChuanQiUI)Global.SafeConvertToInt32(PlatSDKEventListening.DeepLinkMsg));
            FirstShowDeepLink = true;

			MUDebug.Log("PlatSDKEventListening.DeepLinkMsg : " + PlatSDKEventListening.DeepLinkMsg);
        }
		else if (!FirstShowTWGongGao 
			     && Taskid >= TaskManager.GetFirstMainTaskID() 
			     && !Context.IsAPPVerify
			     && Context.IsDNY
				 && ConfigSystemParam.GetSystemParamIntByName("OpenGongGaoUI") == 1)
		{
			DalbeNo.UI(E_UIWindows_Type.E_UIWindows_TW_GongGaoUI,true,true,true,true);

			FirstShowTWGongGao = true;
        }

        // 第一条主线任务完成,则显示项目介绍对话
		if (Taskid >= TaskManager.GetFirstMainTaskID())
		{
			GameInstance.Game.SpriteShowGonggaoPage();
			return;
		}

		// else if 第一条主线任务为接取状态
		Taskid = TaskManager.GetFirstMainTaskID(); //首次接取时，服务器没有给消息，但是客户端已经完成一半朝相同的操作方向走，所以都是客户端自己提示的第一个主线任务
		// Looks up the first main task's config to find where its first target lives.
		TaskVO oldTaskData = ConfigVO<TaskVO>.Instance.GetData()[Taskid];
		if (oldTaskData != null)
		{
			int targetType = oldTaskData.TargetType1;
			int targetNpc = oldTaskData.TargetNPC1;
			// -1 means no target map was found. The map check further down is then skipped.
			int targetMapCode = -1;
			// Kill-NPC, talk, enter-map, cross-server, guild-battle, level and unlisted target
			// types resolve the map through the NPC table. Kill-monster and collect-goods use the
			// monster table, kill-item uses the task's own TargetMapCode1, and use-goods resolves
			// none.
			if (targetType == (int)TaskTargetType.TT_KILL_NPC)
			{
				if (targetNpc != -1)
				{
					NPCInfoVO data = ConfigVO<NPCInfoVO>.Instance.GetData(targetNpc);
					// A missing NPC row is logged with both IDs and ends the method before
					// alreadyRequestedNotice is set.
					if (data == null)
					{
						MUDebug.LogError("NPC表没有：" + targetNpc + "\u3000TASK ID:" + Taskid);
						return;
					}
					targetMapCode = Global.GetNPCOrMonsterMapCodeByID(data.MapCode);
				}
			}
			else if (targetType == (int)TaskTargetType.TT_KILL_MONSTER)
			{
				if (targetNpc != -1)
				{
					MonsterVO data = ConfigVO<MonsterVO>.Instance.GetData(targetNpc);
					targetMapCode = Global.GetNPCOrMonsterMapCodeByID(data.MapCode);
				}
			}
			else if (targetType == (int)TaskTargetType.TT_KILL_ITEM)
			{
                if(targetNpc != -1)
                {
                    targetMapCode = oldTaskData.TargetMapCode1;
                }
			}
			else if (targetType == (int)TaskTargetType.TT_COLLECT_GOODS)
			{
				if (targetNpc != -1)
				{
					MonsterVO data = ConfigVO<MonsterVO>.Instance.GetData(targetNpc);
					targetMapCode = Global.GetNPCOrMonsterMapCodeByID(data.MapCode);
				}
			}
			else if (targetType == (int)TaskTargetType.TT_USE_GOODS)
			{
			}
			else if (targetType == (int)TaskTargetType.TT_TALK)
			{
				if (targetNpc != -1)
				{
					NPCInfoVO data = ConfigVO<NPCInfoVO>.Instance.GetData(targetNpc);
					targetMapCode = Global.GetNPCOrMonsterMapCodeByID(data.MapCode);
				}
			}
			else if (targetType == (int)TaskTargetType.TT_ENTER_MAP)
			{
				if (targetNpc != -1)
				{
					NPCInfoVO data = ConfigVO<NPCInfoVO>.Instance.GetData(targetNpc);
					targetMapCode = Global.GetNPCOrMonsterMapCodeByID(data.MapCode);
				}
			}
			else if (targetType == (int)TaskTargetType.TT_KUAFU_BATTLE)
			{
				if (targetNpc != -1)
				{
					NPCInfoVO data = ConfigVO<NPCInfoVO>.Instance.GetData(targetNpc);
					targetMapCode = Global.GetNPCOrMonsterMapCodeByID(data.MapCode);
				}
			}
			else if (targetType == (int)TaskTargetType.TT_GUILD_BATTLE)
			{
				if (targetNpc != -1)
				{
					NPCInfoVO data = ConfigVO<NPCInfoVO>.Instance.GetData(targetNpc);
					targetMapCode = Global.GetNPCOrMonsterMapCodeByID(data.MapCode);
				}
			}
			else if (targetType == (int)TaskTargetType.TT_LEVEL_INCREASE)
			{
				if (targetNpc != -1)
				{
					NPCInfoVO data = ConfigVO<NPCInfoVO>.Instance.GetData(targetNpc);
					targetMapCode = Global.GetNPCOrMonsterMapCodeByID(data.MapCode);
				}
			}
			else if (targetType != (int)TaskTargetType.TT_USE_GOODS)
			{
				if (targetNpc != -1)
				{
					NPCInfoVO data = ConfigVO<NPCInfoVO>.Instance.GetData(targetNpc);
                    targetMapCode = Global.GetNPCOrMonsterMapCodeByID(data.MapCode);
				}
			}

			// If the target map is known and the role is elsewhere, the method returns before
			// setting the notice flag. A later call can then try again.
			if (targetMapCode > 0)
			{
				if (Global.Data.roleData.MapCode != targetMapCode)
				{
					return;
				}
			}
		}
		// Static flag on BasePlayZone, so it is shared by every PlayZone instance.
		BasePlayZone.alreadyRequestedNotice = true;
		//如果为新创建的角色则不弹出提示
		if (PlayerPrefs.GetInt(Global.Data.roleData.RoleID + "NewUser", 0) == 0)
		{
		}
		else if (Taskid > 1000)
		{
			// Taskid here is the first main task ID. Path-finding starts only when that ID is
			// above 1000, with false as the second argument.
			Super.ProccessAutoTaskFindRoad(Taskid, false);
		}
    }

    public void ShowFirstGuide()
    {
        //vvv 此处为特殊需求，主线任务需要停留在接取状态。第一条主线接取后，直接提手指示引导部分。导致第二条接取时，无任务可提交，Server会拒绝接第二条主线。
        Debug.Log("Enter ShowFirstGuide...");
        // The first guide runs only for a role whose completed main task ID is below 1000 and
        // whose NewUser pref is still 0.
        bool isFirstGuid = false;
        if (Global.Data != null && Global.Data.roleData != null &&
            Global.Data.roleData.CompletedMainTaskID < 1000 && PlayerPrefs.GetInt(Global.Data.roleData.RoleID + "NewUser", 0) == 0)
        {
            isFirstGuid = true;
			UserHelpManager.Instance.OnFirstTask();
            // Sets the per-role NewUser pref to 1 and saves it at once, so the guide runs only
            // once per role on this device.
            PlayerPrefs.SetInt(Global.Data.roleData.RoleID + "NewUser", 1);
            PlayerPrefs.Save();
        }

        // When the first guide did not run, the return-to-game window may open if
        // Global.isShowPlReturnGameUI is set.
        if (!isFirstGuid)
        {
            /********************平凉微端回流游戏活动****************/
            if (Global.isShowPlReturnGameUI)
            {
                DalbeNo.UI(E_UIWindows_Type.E_UIWindow_PLReturnGame, true, false, true, true);
            }
            /********************平凉微端回流游戏活动**************** 完 */
        }
    }



    /// <summary>
    /// In mode 1 the connection is dropped and the external page opened before the window appears.
    /// Both modes end by showing the window with the same mode.
    /// </summary>
    protected void HintHintAddShenFenZheng(int mode)
	{
        if (mode == 1)
        {
            GameInstance.Game.Disconnect();
            Super.ExternalNavigateURL(Super.GetFangChenMiURL());
        }

        ShowFangChenMiPartWindow(mode);
	}

    protected void HintReloadXML(string text)
    {
        // Passes the server text straight to the reload hint wizard.
        ShowHintReloadXmlWizard(text);
    }

    #region ISystemHelpPart 成员

    /// <summary>
    /// 处理服务器聊天涌来的通知 客户端强制打开某个窗口
    /// </summary>
    /// <param name="windowType"></param>
    /// <param name="extraParam"></param>
    public void ServerNotifyOpenWindow(int roleID, int windowType, string extraParam)
    {
        // Notices addressed to another role are ignored.
        if (Global.Data.RoleID != roleID)
            return;
        switch ((ServerNotifyOpenWindowTypes)windowType)
        {
            case ServerNotifyOpenWindowTypes.NpcDummy:
                {
                    int monNpcMapCodeID = AldaRix.GameEngine.Logic.Global.SafeConvertToInt32(extraParam);

                    // Adds the same 0x7F000000 offset that OnOpenNPCSale applies to its first
                    // field.
                    int iNPCOrMonsterMapCode = 0x7F000000 + monNpcMapCodeID;
                }
                break;
            case ServerNotifyOpenWindowTypes.MapPosRecord:
                {
                    int mapCode = Global.SafeConvertToInt32(extraParam);
                }
                break;
            case ServerNotifyOpenWindowTypes.CountDownWindow:
                {
                    // An empty parameter string shows nothing.
                    if (string.IsNullOrEmpty(extraParam))
                        break;
                    // 格式是 秒数$需要显示秒数$内容
                    // 10$1$稻草人屯活动开始，还有10秒开始
                    string[] paramList = extraParam.Split('$');
                    // Anything other than exactly three $-separated fields is ignored. A $ inside
                    // the content text therefore drops the notice.
                    if (paramList.Length != 3)
                        break;

                    int seconds = Global.SafeConvertToInt32(paramList[0]);
                    int needShowSeconds = Global.SafeConvertToInt32(paramList[1]);
                    string content = paramList[2];

                    // Only 1 to 5 seconds starts a countdown. With the documented example
                    // "10$1$…", seconds is 10 and nothing is shown. "3$1$…" calls Countdown(3,
                    // null, false).
                    if (seconds >= 1 && seconds <= 5)
                    {
                        // A show-seconds field of 1 passes false as the third Countdown argument.
                        // Every other value passes true.
                        if (needShowSeconds == 1)
                        {
                            SystemHelpPart.Countdown(seconds, null, false);
                        }
                        else
                        {
                            SystemHelpPart.Countdown(seconds, null, true);
                        }
                    }
                }
                break;
        }
    }
    #endregion


    private void OnPrivateChat(PlayGameContolEvent evt)
    {
        if (evt == null)
            return;
    }
     
    private void OnSendMail(PlayGameContolEvent evt)
    {
        if (evt == null)
            return;
        // argu must be a BaseEventArgs with a non-null Tag. Otherwise the member access throws
        // before the email window opens.
        ShowEmailWindow(false, (evt.argu as AldaRix.GameEngine.BaseEventArgs).Tag.ToString());
    }

    private void OnOpenBaoDian(PlayGameContolEvent evt)
    {
        if (evt == null)
            return;
    }

    private void OnOpenNPCSale(PlayGameContolEvent evt)
    {
        if (evt == null)
            return;
        // argu is expected as "code:number". For example "12:3" opens ShowNPCSaleWindow(0x7F000000
        // + 12, 3). A string with no colon makes ss[1] throw IndexOutOfRangeException.
        string[] ss = (evt.argu as string).Split(':');
        ShowNPCSaleWindow(0x7F000000 + Global.SafeConvertToInt32(ss[0]), Global.SafeConvertToInt32(ss[1]));
    }

    private void OnOpenMallBuyGoodsID(PlayGameContolEvent evt)
    {
        if (evt == null)
            return;
        string goodsid = evt.argu as string;
        // The goods ID arrives as a string and is converted before opening the mall on that item.
        ShowMallWindow(false, Global.SafeConvertToInt32(goodsid));
    }

    private void OnOpenMergeWin(PlayGameContolEvent evt)
    {
        if (evt == null)
           return;
        string goodsid = evt.argu as string;
        // Same string-to-int goods ID handling, but opening the synthesis window.
        ShowSyntesizeWindow(false, Global.SafeConvertToInt32(goodsid));
    }
}
