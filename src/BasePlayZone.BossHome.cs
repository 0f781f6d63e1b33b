/*
 * Handles three server replies inside the partial PlayZone class. The tower auto-exit reply checks
 * for a single field, cancels auto-fight, opens the settlement window and fills a JieSuanData.
 * That data's single button either calls RelifeOnOriginalPoint or leaves through whichever tower
 * info logic is available. The two MoHun replies deserialize the same MoHunFireLogicData from raw
 * bytes. The fire reply also shows a hint for some error codes, and both replies pass the data to
 * the MoHunJueXin window only when it is open and the data is not null.
 */
using Client;
using Server.Data;
using System;
using UnityEngine;

public partial class PlayZone : BasePlayZone
{
    /// <summary>
    /// 爬塔自动退出副本
    /// </summary>
    /// <param name="e"></param>
    private void SPR_PATAZHUDONGTUICHUFUBENRespond(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
    {
        // The reply must carry exactly one field. Any other count is reported through
        // AssertNetworkException and the handler stops.
        if (!AssertNetworkException(e.fields.Length == 1, e.fields.Length, (AldaRix.GameEngine.Network.TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        string result = Convert.ToString(e.fields[0]);
        // Returns before auto-fight is cancelled or any settlement panel is built.
        if (result.Equals("0"))//{挑战超时}提示
        {
            return;
        }
        if (AldaRix.GameEngine.Logic.Global.IsAutoFighting() == true)
        {
            AldaRix.GameEngine.Logic.Global.Data.GameScene.CancelAutoFight(0, true);
        }
        DalbeNo.UI(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindow_CopyJieSuanLogic, true, false, true);//打开结算界面
        // The settlement logic is fetched by window type after the open request, and it receives
        // the filled data at the end.
        AldaRix.GameEngine.CopyJieSuanUILogic logic = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindow_CopyJieSuanLogic) as AldaRix.GameEngine.CopyJieSuanUILogic;
        AldaRix.GameEngine.JieSuanData data = new AldaRix.GameEngine.JieSuanData();
        // The panel is shown as a loss with only the single centre button wired, so both
        // two-button callbacks are cleared.
        data.IsWin = false;
        data.CenterBtnName     = TMLocalization.Get(PandoraKey.STR_LIKAIFUBEN93); //"离开副本";
        data.TimeCountDownName = TMLocalization.Get(PandoraKey.STR_LIKAIDAOJISHI4498); //"离开倒计时:";
        data.TwoRightBtnCallBack = null;
        data.TwoLeftBtnCallBack = null;
        // A role with zero or negative life gets the revive callback instead of a leave callback.
        // For example, LifeV 0 takes this branch and LifeV 1 takes the leave branch.
        if ((AldaRix.GameEngine.Logic.Global.Data.roleData.LifeV <= 0))
        {
            data.OneBtnCallBack = new AldaRix.GameEngine.JieSuanCallBack((ss) =>
            {
                AldaRix.GameEngine.Logic.Global.Data.GameScene.RelifeOnOriginalPoint();
            });
        }
        else
        {
            // For a living role, the button callback stays null unless one of the two leave
            // handlers below is found.
            ShiLuoZhiTaInfoLogic shiLuo = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_ShiLuoZhiTaInfo) as ShiLuoZhiTaInfoLogic;
            if (shiLuo != null && shiLuo.isOpen())
            {
                data.OneBtnCallBack = new AldaRix.GameEngine.JieSuanCallBack(shiLuo.OnLeaveClick);
            }

            // When the climbing tower instance exists this assignment replaces the one above and
            // binds the climbing tower's leave handler.
            var climgingInfo = ClimbingTowerInfoBaseLogic.Instance;
            if (climgingInfo != null)
            {
                data.OneBtnCallBack = new AldaRix.GameEngine.JieSuanCallBack(climgingInfo.OnLeaveClick);
            }
        }
        logic.ShowJieSuanPanelType10(data);
    }

    /// <summary>
    /// 魔魂诀心点火返回
    /// </summary>
    /// <param name="e"></param>
    private void SPR_MOHUN_FIRERespond(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
    {
        // Deserializes the whole payload from offset 0. A null result skips both the error hints
        // and the window update.
        MoHunFireLogicData result = DataHelperEx.BytesToObject<MoHunFireLogicData>(e.bytesData, 0, e.bytesData.Length);
        // Error code 0 shows no hint. Codes 1 and 4 show text hints, 3 opens a guide window, and
        // other nonzero codes show nothing. The data still reaches the window after an error.
        if (result != null && result.ErrorCode != 0)
        {
            switch (result.ErrorCode)
            {
                case 1:
                    AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get(PandoraKey.STR_SHUJUYICHANG4499), PandoraKey.PublicSize, MainHintLogic.HintIconType.Goods);
                    break;
                case 3:
                    AldaRix.GameFramework.Logic.Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedXunBaoJiFen);
                    break;
                case 4:
                    AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get(PandoraKey.STR_YIDIANRANDAOZUIGAO4500), PandoraKey.PublicSize, MainHintLogic.HintIconType.Goods);
                    break;
            }
        }
        MoHunJueXinLogic logic = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_MoHunJueXing) as MoHunJueXinLogic;
        if (logic != null && logic.isOpen() && result != null)
        {
            logic.HandleMoHunData(result);
        }
    }

    /// <summary>
    /// 魔魂诀心重刷返回
    /// </summary>
    /// <param name="e"></param>
    private void SPR_MOHUN_FLUSHRespond(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
    {
        // Uses the same payload type and window as the fire reply, but no error code produces a
        // hint here.
        MoHunFireLogicData result = DataHelperEx.BytesToObject<MoHunFireLogicData>(e.bytesData, 0, e.bytesData.Length);
        if (result != null && result.ErrorCode != 0)
        {
            switch (result.ErrorCode)
            {
                case 1:
                    break;
                case 3:
                    break;
                case 4:
                    break;
            }
        }
        MoHunJueXinLogic logic = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_MoHunJueXing) as MoHunJueXinLogic;
        if (logic != null && logic.isOpen() && result != null)
        {
            logic.HandleMoHunData(result);
        }
    }
}
