/*
 * Handles the replies for the XuanShang task board: claiming a reward, taking a task, board
 * counts, notices about other players, task completion and assist invitations. Each handler reads
 * positional text fields from e.fields and treats the first one as a result code or an id.
 * Depending on that value it shows a localized hint, updates TaskManager or JoiningDataManager
 * state, or asks the server for the panel again through XuanShangTaskPanelInfo. The XuanShangTask
 * window is touched only when it is open, and it is rebuilt from the reward task list that
 * TaskManager holds.
 */
using Client;
using Share.Protocol;
using System;

public partial class PlayZone : BasePlayZone {
    /// <summary>
    /// 领取悬赏任务奖励
    /// </summary>
    /// <param name="e"></param>
    private void XUANSHANGTASKLINGQURWEARDRespond(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e) {
        // Requires one field, the claim result.
        if (!AssertNetworkException(e.fields.Length == 1, e.fields.Length, (AldaRix.GameEngine.Network.TCPGameServerCmds)e.CmdID)) {
            return;
        }
        int result = Convert.ToInt32(e.fields[0]);
        // Result 0 requests the whole task panel again instead of editing local state. Results -8
        // and -9 show hints, and other codes show nothing.
        if (result == 0) {
            AldaRix.GameEngine.Network.GameInstance.Game.XuanShangTaskPanelInfo();
        }
        else if (result == -8) {
            AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get(PandoraKey.STR_WEIZHAODAOKELINGQU4484), PandoraKey.PublicSize, MainHintLogic.HintIconType.Goods);
        }
        else if (result == -9) {
            AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get(PandoraKey.STR_BEIBAOYIMAN4175), PandoraKey.PublicSize, MainHintLogic.HintIconType.Goods);
        }
    }
    /// <summary>
    /// 悬赏任务界面点击接取按钮响应
    /// </summary>
    /// <param name="e"></param>
    private void JIEQUXUANSHAUNGTASKRepspond(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e) {
        // The first field is the result. The second field is read as the task id only when the
        // result is 0.
        int nResult = Convert.ToInt32(e.fields[0]);
        if (nResult == 0) { // 接取成功
            int id = Convert.ToInt32(e.fields[1]);
            // The same task id refreshes JoiningDataManager first, then the open window, then
            // TaskManager.
            JoiningDataManager.RefreshRewardTaskStat(id);
            AldaRix.GameEngine.XuanShangTaskUILogic logic = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_XuanShangTask) as AldaRix.GameEngine.XuanShangTaskUILogic;
            if (logic!=null&& logic.isOpen()) {
                logic.RefreshTaskJieQuState(id);
            }
            AldaRix.GameEngine.Logic.TaskManager.SetXuanShangTaskState(id);
        }
        else if(nResult == -1){
            // Result -1 shows a hint, and other nonzero results are ignored.
            AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get(PandoraKey.STR_KEJIEQUCISHUBU4485), PandoraKey.PublicSize, MainHintLogic.HintIconType.Goods);
        }
    }
    /// <summary>
    /// 悬赏任务界面获取数据更新
    /// </summary>
    /// <param name="e"></param>
    private void XUANSHANGTASKDATAUPDATARespond(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e) {
        // Expects four fields in order: free count, total count, total time and buy count.
        if (!AssertNetworkException(e.fields.Length == 4, e.fields.Length, (AldaRix.GameEngine.Network.TCPGameServerCmds)e.CmdID)) {
            return;
        }
        int freeCount = Convert.ToInt32(e.fields[0]);
        int totalCount = Convert.ToInt32(e.fields[1]);
        int totalTime = Convert.ToInt32(e.fields[2]);
        int buyCount = Convert.ToInt32(e.fields[3]);
        // The counts are stored in TaskManager first, and the open window is then rebuilt from
        // TaskManager's RewardTaskDataList.
        AldaRix.GameEngine.Logic.TaskManager.UpdateXuanShangTaskData(freeCount, totalCount, totalTime, buyCount);
        AldaRix.GameEngine.XuanShangTaskUILogic logic = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_XuanShangTask) as AldaRix.GameEngine.XuanShangTaskUILogic;
        if (logic != null&&logic.isOpen()) {
            logic.InitUI(AldaRix.GameEngine.Logic.TaskManager.XuanShangTaskData.RewardTaskDataList);
        }
    }
    /// <summary>
    /// 接受到提示其他人取消了悬赏任务
    /// </summary>
    /// <param name="e"></param>
    private void TONGZHIXUANSHANGTASKQUXIAORespond(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e) {
        // Expects three fields in order: task id, a point value and a player name.
        if (!AssertNetworkException(e.fields.Length == 3, e.fields.Length, (AldaRix.GameEngine.Network.TCPGameServerCmds)e.CmdID)) {
            return;
        }
        int id = Convert.ToInt32(e.fields[0]);
        int point = Convert.ToInt32(e.fields[1]);
        string name = Convert.ToString(e.fields[2]);
        // The name is joined in front of the localized text, so the hint starts with the player's
        // name.
        AldaRix.GameFramework.Logic.Super.HintMainText(name + TMLocalization.Get(PandoraKey.STR_YIZHONGZHIRENWUREN4486), PandoraKey.PublicSize, MainHintLogic.HintIconType.Goods);
        AldaRix.GameEngine.XuanShangTaskUILogic logic = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_XuanShangTask) as AldaRix.GameEngine.XuanShangTaskUILogic;
        if (logic!=null && logic.isOpen()) {
            logic.OtherPlayerRefresh(id, point, name);
        }
    }
    /// <summary>
    /// Carries one field, the id of the task that ended.
    /// </summary>
    private void TUISONGXUANSHANGTASKOVERRespond(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e) {
        if (!AssertNetworkException(e.fields.Length == 1, e.fields.Length, (AldaRix.GameEngine.Network.TCPGameServerCmds)e.CmdID)) {
            return;
        }
        int id = Convert.ToInt32(e.fields[0]);
        AldaRix.GameEngine.XuanShangTaskUILogic logic = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_XuanShangTask) as AldaRix.GameEngine.XuanShangTaskUILogic;
        if (logic != null && logic.isOpen()) {//如果悬赏任务界面处于打开状态才会请求
            AldaRix.GameEngine.Network.GameInstance.Game.XuanShangTaskPanelInfo();
        }  
    }
    /// <summary>
    /// 邀请助战返回消息
    /// </summary>
    /// <param name="e"></param>
    private void YAOQINGXUANSHANGTASKZHUZHANRespond(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e) {
        // The first field is the result, and it decides how many more fields are read. Results 0
        // and the negative codes read none, 2 reads a guid and a category id, and 3 reads an
        // operate type, category id, name and level. For example, fields 3,1,7,name,40 show the
        // refusal hint formatted with that name.
        int result = Convert.ToInt32(e.fields[0]);
        //处理结果
        if (result == 0) {//成功提示
            AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get(PandoraKey.STR_YAOQINGCHENGGONG4487), PandoraKey.PublicSize, MainHintLogic.HintIconType.Goods);
        }
        else if (result == 2) {//收到助战
            int guid = Convert.ToInt32(e.fields[1]);
            int categoryId = Convert.ToInt32(e.fields[2]);
            if (AldaRix.GameEngine.GameUIFrameLogic.GetInstance().m_MainUILogic != null && AldaRix.GameEngine.GameUIFrameLogic.GetInstance().m_MainUILogic.isOpen()) {
                // The main window handles the invitation only while it is open, but the panel is
                // requested from the server either way.
                AldaRix.GameEngine.GameUIFrameLogic.GetInstance().m_MainUILogic.YaoqingHandler(result, guid, categoryId, YaoQingTipType.XuanShangTask);
            }
            //请求数据
            AldaRix.GameEngine.Network.GameInstance.Game.XuanShangTaskPanelInfo();
        }
        else if (result == 3) {
            int oprateType = Convert.ToInt32(e.fields[1]);
            int categoryId = Convert.ToInt32(e.fields[2]);
            string name = Convert.ToString(e.fields[3]);
            int level = Convert.ToInt32(e.fields[4]);
            if (oprateType == 0) {//0：确认响应
                if(AldaRix.GameEngine.GameUIFrameLogic.GetInstance().m_MainUILogic != null && AldaRix.GameEngine.GameUIFrameLogic.GetInstance().m_MainUILogic.isOpen()) {
                    AldaRix.GameEngine.GameUIFrameLogic.GetInstance().m_MainUILogic.ShowYaoQingTip(YaoQingTipType.XuanShangTask, categoryId, name, level, -1L);
                }
            }
            else if (oprateType == 1) {//1：拒绝响应
                AldaRix.GameFramework.Logic.Super.HintMainText(string.Format(TMLocalization.Get(PandoraKey.STR_JUJUELIAONIDEYAO4488), name), PandoraKey.PublicSize, MainHintLogic.HintIconType.Goods);
            }
            else {//2：反找队伍 点击是
                // Reached for every operate type other than 0 and 1. The task window stores the
                // assist info only if it is open.
                AldaRix.GameEngine.XuanShangTaskUILogic logic = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_XuanShangTask) as AldaRix.GameEngine.XuanShangTaskUILogic;
                if (logic != null && logic.isOpen()) {
                    logic.SetZhuZhanInfo(categoryId, level, name);
                }
            }
        }
        else if( result == -1) {
            // Each listed negative code maps to one localized hint. Codes such as -7 and -8, and
            // any code not listed, show nothing.
            AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get(PandoraKey.STR_MUBIAOWANJIABUZAI4489), PandoraKey.PublicSize, MainHintLogic.HintIconType.Goods);
        }
        else if (result == -2) {
            AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get(PandoraKey.STR_DUIFANGMEIYOUZHUZHAN4490), PandoraKey.PublicSize, MainHintLogic.HintIconType.Goods);
        }
        else if (result == -3) {
            AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get(PandoraKey.STR_RENWUSHUJUCUOWU4491), PandoraKey.PublicSize, MainHintLogic.HintIconType.Goods);
        }
        else if (result == -4) {
            AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get(PandoraKey.STR_CAOZUOGUOYUPINFAN4492), PandoraKey.PublicSize, MainHintLogic.HintIconType.Goods);
        }
        else if (result == -5) {
            AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get(PandoraKey.STR_NIYIMEIYOUZHUZHAN4493), PandoraKey.PublicSize, MainHintLogic.HintIconType.Goods);
        }
        else if (result == -6) {
            AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get(PandoraKey.STR_CANSHUSHUJUCUOWU4494), PandoraKey.PublicSize, MainHintLogic.HintIconType.Goods);
        }
        else if (result == -9) {
            AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get(PandoraKey.STR_RENWUWEILINGQU4495), PandoraKey.PublicSize, MainHintLogic.HintIconType.Goods);
        }
        else if (result == -10) {
            AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get(PandoraKey.STR_YAOQINGDEWANJIADENG4496), PandoraKey.PublicSize, MainHintLogic.HintIconType.Goods);
        }
        else if(result == -11) {
            AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get(PandoraKey.STR_ZHUZHANRENWUYIBEI4497), PandoraKey.PublicSize, MainHintLogic.HintIconType.Goods);
        }
    }
}
