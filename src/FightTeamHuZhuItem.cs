/*
 * One row of the luck-sharing list, filled in by FightTeamHuZhuLogic, which sets data and the
 * labels and then calls SetBtnState. Start wires two buttons that send a share or a share request
 * for data's zone and role. Each button checks the same limit that SetBtnState uses to enable it.
 */
using AldaRix.Common;
using AldaRix.GameEngine.GameCore;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;

public class FightTeamHuZhuItem : MonoBehaviour
{
    public UILabel Lbl_PlayerName;

    public UILabel Lbl_PlayerVIP;

    public UILabel Lbl_PlayerZhanLi;
    public UILabel Lbl_PlayerLevel;

    public ShowNetImage IconImg;

    public ShowNetImage occImg;

    public TMButton Btn_Refresh;
    public UILabel huZhuTimes;

    public UILabel yunShi;
    public TMButton ShareToHim;
    public TMButton AskShare;
    public GameObject IsMe;
    public UILabel ShareToHimLabel;
    public UILabel AskShareLabel;
    /// <summary>
    /// Assigned by AddZhanMengItem; both click handlers read it when clicked, not when wired.
    /// </summary>
    public BangHuiRoleLuckShareData data;

    /// <summary>
    /// The long is cast to int before conversion, so a level above 0 shows as "v" plus the level (3
    /// gives "v3"), and any other level hides the label.
    /// </summary>
    public void SetVipLabel(long Exp)
    {
        int viplevel = FightTeamManagerItem.GetVIPLevel((int)Exp);
        if (viplevel > 0)
        {
            Lbl_PlayerVIP.text = "v" + viplevel;
            Lbl_PlayerVIP.gameObject.SetActive(true);
        }
        else
        {
            Lbl_PlayerVIP.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Unity runs Start after the row has been created and filled, and the handlers look up data
    /// and the limits only at click time.
    /// </summary>
    void Start()
    {
        ShareToHim.MouseLeftButtonUp = delegate(GameObject obj)
        {
            if (!FightTeamHuZhuLogic.CanShareYunShi())
            {
                Super.HintMainText(TMLocalization.Get("STR_JINRIFENXIANGCISHU336"), 0, MainHintLogic.HintIconType.Goods);
            }
            else
            {
                GameInstance.Game.SpriteShareYunShi(data.ZoneID, data.RoleID, 0);
            }
        };

        AskShare.MouseLeftButtonUp = delegate(GameObject obj)
        {
            // A request is refused once the target's ShareLuckTimes reaches the daily limit.
            if (data.ShareLuckTimes >= FightTeamHuZhuLogic.YunShiShareTimes)
            {
                Super.HintMainText(TMLocalization.Get("STR_WANJIAJINRIFENXIANG5911"), 0, MainHintLogic.HintIconType.Goods);
            }
            else
            {
                GameInstance.Game.SpriteRequestShareYunShi(data.ZoneID, data.RoleID);
            }
        };
    }

    public void SetBtnState()
    {
        bool canShare = FightTeamHuZhuLogic.CanShareYunShi();
        // Each hint label is visible exactly when its button is disabled, so the two always show
        // opposite states.
        bool canAsk = data.ShareLuckTimes < FightTeamHuZhuLogic.YunShiShareTimes;

        AskShare.isEnabled = canAsk;
        AskShareLabel.gameObject.SetActive(!canAsk);

        ShareToHim.isEnabled = canShare;
        ShareToHimLabel.gameObject.SetActive(!canShare);
    }
}
