/*
 * Handles network replies about shop purchases and player-to-player trading for the PlayZone
 * partial class. Each *Respond handler takes an MUSocketConnectEventArgs and checks its field
 * count with AssertNetworkException, stopping if the check fails. It then parses string fields and
 * turns negative return codes into a localized error message or a guide window.
 * GOODSEXCHANGERespond passes its fields to the public ProcessGoodsExchange. That method sorts a
 * trade message by shared failure codes, then by whether the local role is the first role in the
 * message, then by message type, and updates the trade window, Global.Data.ExchangeID and
 * Global.Data.ExchangeDataItem. EXCHANGEDATARespond loads the binary trade payload into
 * ExchangeDataItem, and MOVEGOODSDATARespond removes a moved item from GoodsManager and from the
 * backpack view.
 */
using System;
using UnityEngine;
using System.Net.Sockets;
using AldaRix.GameFramework;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Logic;
using Server.Data;
using Server.Tools;
using Server.Protocol;
using AldaRix.GameEngine;
using AldaRix.UIEngine;

public partial class PlayZone : BasePlayZone, ISystemHelpPart
{
    /// <summary>
    /// Holds the message box shown for the latest incoming trade request (type 1 from another role,
    /// when requests are not refused). Each new request overwrites it, and the code here only
    /// writes it.
    /// </summary>
    public MsgBoxUILogic jiaoyiMsg;

    /// <summary>
    /// 处理共通的返回码。
    /// </summary>
    private void MALLQIANGGOUBUYGOODSRespond(MUSocketConnectEventArgs e)
    {
        // The reply must carry exactly four fields; any other count makes the handler return
        // before fields are parsed.
        if (!AssertNetworkException(e.fields.Length == 4, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }

        // The return code is parsed as a long. Only negative values lead to any action, so a zero
        // or positive code shows nothing here. The second and third fields are parsed as int, and
        // a non-numeric field makes Convert throw.
        long retCode = Convert.ToInt64(e.fields[0]);
        int id = Convert.ToInt32(e.fields[1]);
        int data = Convert.ToInt32(e.fields[2]);

        if (retCode < 0)
        {
            if (retCode == -1)
            {
                // Error text for code -1, shown as both an error message and a box, with 0 as the
                // last argument.
                GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox,
                StringUtil.substitute(TMLocalization.Get("STR_GOUMAIDEWUPINYI4196")), 0);
            }
            else if (retCode == -2)//元宝不足
            {
                // Code -2 opens the guide window of type NeedYuanBao instead of a text message.
                Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedYuanBao);
            }
            else if (retCode == -3)
            {
                // Code -3 is the only case in this method that passes 1 as the last argument to
                // AddGameInfoMessage; every other case passes 0.
                GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox,
                    StringUtil.substitute(TMLocalization.Get("STR_BEIBAOYIMANQINGQING3439")), 1);
            }
            else if (retCode == -20003)
            {
                // Codes -20003 to -20006 each map to their own localized key with no arguments
                // inserted.
                GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, StringUtil.substitute(TMLocalization.Get("STR_GAISHANGPINYIJINGCHU3176")), 0);
            }
            else if (retCode == -20004)
            {
                GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, StringUtil.substitute(TMLocalization.Get("STR_GOUMAIGESHUCHAOGUO4197")), 0);
            }
            else if (retCode == -20005)
            {
                GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, StringUtil.substitute(TMLocalization.Get("STR_QIANGGOUXIANEYIDA4198")), 0);
            }
            else if (retCode == -20006)
            {
                GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, StringUtil.substitute(TMLocalization.Get("STR_GOUMAIGESHUCHAOGUO4199")), 0);
            }
            else
            {
                // Any other negative code falls through to this general key, and retCode is
                // inserted into it, so a reply of "-7" shows that message with -7 filled in.
                GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox,
                    StringUtil.substitute(TMLocalization.Get("STR_CONGSHANGCHENGGOUMAIWU4200"), retCode), 0);
            }
        }
    }

    /// <summary>
    /// 绑元购买商品响应
    /// </summary>
    private void MALL_BUYRespond(MUSocketConnectEventArgs e)
    {
        // The bound-currency purchase reply must carry exactly three fields. Only the first field,
        // the return code, is read.
        if (!AssertNetworkException(e.fields.Length == 3, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }

        long retCode = Convert.ToInt64(e.fields[0]);

        // Uses the same scheme as MALLQIANGGOUBUYGOODSRespond for -1, -2, -3 and the fallback.
        // -102 is handled only here and the -2000x codes are not, so a -20003 here reaches the
        // generic message with the code inserted.
        if (retCode < 0)
        {
            if (retCode == -1)
            {
                GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox,
                StringUtil.substitute(TMLocalization.Get("STR_GOUMAIDEWUPINYI4196")), 0);
            }
            else if (retCode == -2)//元宝不足
            {
                Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedYuanBao);
            }
            else if (retCode == -3)
            {
                GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox,
                     StringUtil.substitute(TMLocalization.Get("STR_BEIBAOYIMANQINGQING3439")), 1);
            }
            else if (retCode == -102)
            {
                // Code -102 maps to its own key with no arguments.
                GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox,
                     StringUtil.substitute(TMLocalization.Get("STR_JIAOSESIWANGSHIWU3440")), 0);
            }
            else
            {
                GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox,
                    StringUtil.substitute(TMLocalization.Get("STR_CONGSHANGCHENGGOUMAIWU4200"), retCode), 0);
            }
        }
    }

    /// <summary>
    /// 银元购买商品响应。
    /// </summary>
    private void YINLIANG_BUYRespond(MUSocketConnectEventArgs e)
    {
        // The silver purchase reply must carry exactly three fields, like MALL_BUYRespond.
        if (!AssertNetworkException(e.fields.Length == 3, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }

        // Unlike the two mall handlers, the code is parsed as int, so a value outside the int
        // range makes Convert.ToInt32 throw OverflowException. This handler has no try block.
        int retCode = Convert.ToInt32(e.fields[0]);

        if (retCode < 0)
        {
            if (retCode == -1)
            {
                // Code -1 here uses key 4201, while the two mall handlers use key 4196 for the
                // same code.
                GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox,
                    StringUtil.substitute(TMLocalization.Get("STR_GOUMAIDEWUPINYI4201")), 0);
            }
            else if (retCode == -2)// 银两不足
            {
                int yinpiaoID = (int)ConfigSystemParam.GetSystemParamIntByName("YinPiaoGoodsID");
                // Code -2 opens the guide window of type NeedJinbi, where the mall handlers open
                // NeedYuanBao.
                Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedJinbi);
            }
            else if (retCode == -3)
            {
                GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox,
                    StringUtil.substitute(TMLocalization.Get("STR_BEIBAOYIMANQINGQING3439")), 1);
            }
            else
            {
                GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox,
                    StringUtil.substitute(TMLocalization.Get("STR_CONGSHANGCHENGGOUMAIWU4200"), retCode), 0);
            }
        }
    }

    /// <summary>
    /// 购买商品交易的响应。
    /// </summary>
    private void GOODSEXCHANGERespond(MUSocketConnectEventArgs e)
    {
        // Requires at least three fields. ProcessGoodsExchange then also reads fields[3], and its
        // try block catches the exception if that index is missing.
        if (!AssertNetworkException(e.fields.Length >= 3, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        // Handing off the raw field array lets ProcessGoodsExchange be called from elsewhere too,
        // since it is public.
        ProcessGoodsExchange(e.fields);
    }

    /// <summary>
    /// 处理商品交易响应。
    /// </summary>
    public void ProcessGoodsExchange(string[] fields)
    {
        // Every parse and UI call below is inside this try, so a malformed field or a failing UI
        // call is logged in the catch and does not reach the caller.
        try
        {
            // Field layout: [0] result or session id, [1] the role the message is about, [2] the
            // other role in the exchange, [3] the message type that picks a branch below.
            int ret = Convert.ToInt32(fields[0]);
            int roleID = Convert.ToInt32(fields[1]);
            int mainRoleID = Convert.ToInt32(fields[2]);
            // Example: ret = -1 with typeID = 3 skips the early block, because types 3 and 11 are
            // excluded from it. It then shows the per-type hint for -1 in the type 3 branch for
            // whichever side matches.
            int typeID = Convert.ToInt32(fields[3]);

            // These return codes end the trade whatever the role, and for -1 to -4 whatever the
            // type except 3 and 11: each shows its hint, closes the trade window and returns
            // before the role check. They run first, so the same values of ret below are only
            // reached when none of them match. For types 3 and 11, -1 to -4 get their per-type
            // hints further down.
            if (-6 == ret)
            {
                Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_DUIFANGZHENGZAIQIECUO4202")),
                    0, MainHintLogic.HintIconType.Goods);

                P2PTradeUILogic.CloseP2PTrade();
                return;
            }
            if (-20 == ret)
            {
                Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_JIAOYIGUOCHENGYOUWAN214")),
                   0, MainHintLogic.HintIconType.Goods);

                P2PTradeUILogic.CloseP2PTrade();
                return;
            }
            else if (-1 == ret && 3 != typeID && 11 != typeID)
            {
                Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_DUIFANGYILIKAIJIAO4204")),
                    0, MainHintLogic.HintIconType.Goods);

                P2PTradeUILogic.CloseP2PTrade();
                return;
            }
            else if (-2 == ret && 3 != typeID && 11 != typeID)
            {
                Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_DUIFANGMUQIANYOUJIAO4205")),
                    0, MainHintLogic.HintIconType.Goods);

                P2PTradeUILogic.CloseP2PTrade();
                return;
            }
            else if (-3 == ret && 3 != typeID && 11 != typeID)
            {
                Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_DUIFANGYILIKAIJIAO4204")),
                    0, MainHintLogic.HintIconType.Goods);

                P2PTradeUILogic.CloseP2PTrade();
                return;
            }
            else if (-4 == ret && 3 != typeID && 11 != typeID)
            {
                Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_DUIFANGZHENGZAIZHANMENG4206")),
                    0, MainHintLogic.HintIconType.Goods);

                P2PTradeUILogic.CloseP2PTrade();
                return;
            }
            else if (-5 == ret)
            {
                Super.HintMainText(TMLocalization.Get("STR_DUIFANGZHENGZAIZHANDOU4207"),
                    0, MainHintLogic.HintIconType.Goods);

                P2PTradeUILogic.CloseP2PTrade();
                return;
            }
            else if (-21 == ret)
            {
                Super.HintMainText(TMLocalization.Get("STR_DANGQIANCHANGJINGBUZHI4208"),
                    0, MainHintLogic.HintIconType.Goods);

                P2PTradeUILogic.CloseP2PTrade();
                return;
            }

            // Splits on which side the local player is. If the local role equals roleID,
            // mainRoleID is the other party. Otherwise roleID is the other party and the message
            // comes from them.
            if (Global.Data.RoleID == roleID)
            {
                // If the other party is not in OtherRoles, the message is ignored without a hint
                // and the trade window is left as it is. The else side below handles this case
                // differently.
                if (!Global.Data.OtherRoles.ContainsKey(mainRoleID))
                {
                    return;
                }
                RoleData otherRoleData = null;
                otherRoleData = Global.Data.OtherRoles[mainRoleID];
                // Type 1 on the local side is the answer to a request the local player sent. A
                // non-negative ret is the session id.
                if (1 == typeID)
                {
                    if (ret < 0)
                    {
                        if (-1 == ret)
                        {
                            Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_DUIFANGYIJINGLIXIAN150")),
                                    0, MainHintLogic.HintIconType.Goods);

                        }
                        else if (-2 == ret)
                        {
                            Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_DUIFANGZHENGZAIHEQI4210")),
                                    0, MainHintLogic.HintIconType.Goods);

                        }
                        else if (-3 == ret || -4 == ret)
                        {
                            Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_DUIFANGJULININGUO4211")),
                                    0, MainHintLogic.HintIconType.Goods);

                        }
                        else if (-10 == ret)
                        {
                            Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_NINYIYOUSHENQINGDE4212")),
                                    0, MainHintLogic.HintIconType.Goods);

                        }
                        else
                        {
                            Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_QINGQIUJIAOYISHIBAI4213"), ret),
                                    0, MainHintLogic.HintIconType.Goods);

                        }
                    }
                    else
                    {
                        // Stores the session id handed back by the server. The accept path in the
                        // other branch also writes this field before replying.
                        Global.Data.ExchangeID = ret;
                    }
                }
                else if (2 == typeID)//拒绝交易
                {
                    // Type 2 closes the trade window. No hint is shown and ExchangeID is left
                    // unchanged here.
                    P2PTradeUILogic.CloseP2PTrade();
                }
                else if (3 == typeID)
                {
                    // Type 3 with ret >= 0 means the trade has been opened. Negative values get
                    // the hints below, and -10 has no case of its own in this branch.
                    if (ret < 0)
                    {
                        if (-1 == ret)
                        {
                            Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_DUIFANGYIJINGLIXIAN150")),
                                    0, MainHintLogic.HintIconType.Goods);

                        }
                        else if (-2 == ret)
                        {
                            Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_DUIFANGZHENGZAIHEQI4210")),
                                    0, MainHintLogic.HintIconType.Goods);

                        }
                        else if (-3 == ret || -4 == ret)
                        {
                            Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_DUIFANGJULININGUO4214")),
                                    0, MainHintLogic.HintIconType.Goods);

                        }
                        else
                        {
                            Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_JIAOYISHIBAI4215"), ret),
                                    0, MainHintLogic.HintIconType.Goods);

                        }
                    }
                    else
                    {
                        //交易双方自动取消战斗
                        if (Global.IsAutoFighting())
                        {
                            // Automatic fighting is stopped first, so it does not keep running
                            // while the trade window is open.
                            Super.HintEndAutoFight();
                        }

                        //到这里的话，要关闭所有与背包相关的界面。
                        CloseRelatedToParcelPart();
                        // The other-role info panel is hidden only when it exists and is open. A
                        // null logic or a closed panel is skipped.
                        OtherRoleInfoUILogic logic = GameUIFrameLogic.GetInstance().m_OtherRoleInfoUILogic;
                        if (logic != null)
                        {
                            if (logic.isOpen())
                            {
                                logic.SetInfoState(false);
                            }
                        }

                        // All windows are closed before DalbeNo.UI opens the P2P trade window on
                        // the next line.
                        CloseAllWindows();
                        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_P2PTrade, true, true, true, true);
                        P2PTradeUILogic p2pTradeUILogic = P2PTradeUILogic.Instance;
                        if (p2pTradeUILogic != null)
                        {
                            // The trade window is given the other party's id. On this side that is
                            // mainRoleID; on the other side it is roleID.
                            p2pTradeUILogic.InitOtherRoleInfo(mainRoleID);
                        }
                    }
                }
                else if (4 == typeID)  // 撤销交易
                {
                    // Type 4 closes the window here without resetting ExchangeID or
                    // ExchangeDataItem. The other side's type 4 branch resets both.
                    P2PTradeUILogic.CloseP2PTrade();
                }
                else if (5 == typeID || 6 == typeID || 7 == typeID || 9 == typeID)
                {
                }
                else if (10 == typeID)//取消交易
                {
                    // Inserts the other party's formatted name, taken from the OtherRoles entry
                    // found above.
                    Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_NINZHONGZHILIAOHEJIAO4216"),
                        Global.FormatRoleName(otherRoleData)),
                            0, MainHintLogic.HintIconType.Goods);

                }
                else if (11 == typeID)
                {
                    // Type 11 ends the exchange. The window is closed and both the session id and
                    // the trade payload are cleared for every ret, and only then is the result
                    // hint chosen.
                    P2PTradeUILogic.CloseP2PTrade();
                    Global.Data.ExchangeID = -1;
                    Global.Data.ExchangeDataItem = null;
                    // The result codes are mapped per value. For example, 0 shows the completion
                    // hint and 1 shows a different hint. -3 and -13 open the NeedYuanBao guide
                    // window, and any unmatched code shows nothing.
                    if (ret == 0)
                    {
                        Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_WANCHENGJIAOYI4217")),
                            0, MainHintLogic.HintIconType.Goods);

                    }
                    else if (1 == ret)
                    {
                        Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_BENCIMEIYOUJIAOYI4218")),
                            0, MainHintLogic.HintIconType.Goods);

                    }
                    else if (ret == -111)
                    {
                        Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_JIAOYISHIBAIDUIFANG4219")),
                            0, MainHintLogic.HintIconType.Goods);

                    }
                    else if (-1001 == ret)
                    {
                        Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_JIAOYISHIBAIDUIFANG4220")),
                            0, MainHintLogic.HintIconType.Goods);
                    }
                    else if (-11 == ret)
                    {
                        Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_JIAOYISHIBAININDE4221")),
                            0, MainHintLogic.HintIconType.Goods);

                    }
                    else if (ret == -1011)
                    {
                        Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_JIAOYISHIBAININDE4222")),
                            0, MainHintLogic.HintIconType.Goods);

                    }
                    else if (-2 == ret)
                    {
                        Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_JIAOYISHIBAININDE4223")),
                            0, MainHintLogic.HintIconType.Goods);

                    }
                    else if (-12 == ret)
                    {
                        Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_JIAOYISHIBAIDUIFANG4224")),
                            0, MainHintLogic.HintIconType.Goods);

                    }
                    else if (-3 == ret)
                    {
                        Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedYuanBao);
                    }
                    else if (-13 == ret)
                    {
                        Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedYuanBao);
                    }
                    else if (-4 == ret)
                    {
                        Super.HintMainText(TMLocalization.Get("STR_JIAOYISHIBAIDUIFANG4225"),
                            0, MainHintLogic.HintIconType.Goods);

                    }
                    else if (-14 == ret)
                    {
                        Super.HintMainText(TMLocalization.Get("STR_JIAOYISHIBAININDE4226"),
                            0, MainHintLogic.HintIconType.Goods);

                    }
                }
            }
            else
            {
                // A message from a role that is not in OtherRoles shows a hint and closes the
                // trade window before any type is looked at.
                if (!Global.Data.OtherRoles.ContainsKey(roleID))
                {
                    Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_MUBIAOBUZAIJIAOYI4227")),
                        0, MainHintLogic.HintIconType.Goods);

                    P2PTradeUILogic.CloseP2PTrade();
                    return;
                }

                RoleData roleData = null;
                // The value read here is tested for null only when building the request prompt.
                // Later branches pass it to Global.FormatRoleName without a check.
                roleData = Global.Data.OtherRoles[roleID];

                // Type 1 from the other side is an incoming request, and ret is the session id the
                // server assigned to it.
                if (1 == typeID) //请求交易。
                {
                    //如果没有设置拒绝交易请求。
                    if (!Global.Data.SysSetting.RefuseExchangeRequest)
                    {
                        // Uses the other role's formatted name when roleData is present, and the
                        // fallback localized word otherwise.
                        string strTemp = StringUtil.substitute(TMLocalization.Get("STR_QINGQIUJIAOYISHIFOU4228"),
                                (null != roleData) ? Global.FormatRoleName(roleData) : TMLocalization.Get("STR_DUIFANG4229"))
                            ;

                        // The prompt holds the incoming session id (ret). Confirm stores it as
                        // ExchangeID and replies with type 3 (accept). Cancel replies with type 2
                        // (refuse). The 20 and { roleID, 0 } are passed to DalbeNo.MessageBox as
                        // given.
                        jiaoyiMsg = DalbeNo.MessageBox(strTemp,
                                    (o1) => //o1 = "确认"按钮。
                                    {
                                        // The session id is stored before the accept is sent. This
                                        // is the value the local-side type 1 branch would
                                        // otherwise set.
                                        Global.Data.ExchangeID = ret;
                                        // Type 3 is sent back as the accept message for the same
                                        // session.
                                        GameInstance.Game.SpriteGoodsExchange(roleID, 3, ret);

                                    },
                                    (o2) => //o2 = "取消"按钮。
                                    {
                                        // Type 2 is sent as the refusal. The automatic path below
                                        // sends the same call when the refuse-exchange setting is
                                        // on.
                                        GameInstance.Game.SpriteGoodsExchange(roleID, 2, ret);
                                    },
                                    string.Empty,
                                    string.Empty,
                                    true,
                                    20,
                                    new int[] { roleID, 0 }
                        );
                    }
                    else
                    {
                        // 自动发拒绝请求。
                        GameInstance.Game.SpriteGoodsExchange(roleID, 2, ret);
                    }
                }
                else if (2 == typeID)    // 拒绝或者交易被关掉
                {
                    // 提示对方已拒绝…
                    Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_DUIFANGJUJUEHENI4230")),
                            0, MainHintLogic.HintIconType.Goods);

                }
                else if (3 == typeID)
                {
                    // Same handling as the local-side type 3 branch, except that -3/-4 insert the
                    // other role's name and -10 has its own key.
                    if (ret < 0)
                    {
                        if (-1 == ret)
                        {
                            Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_DUIFANGYIJINGLIXIAN150")),
                                    0, MainHintLogic.HintIconType.Goods);

                        }
                        else if (-2 == ret)
                        {
                            Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_DUIFANGZHENGZAIHEQI4210")),
                                    0, MainHintLogic.HintIconType.Goods);

                        }
                        else if (-3 == ret || -4 == ret)
                        {
                            // Inserts the requesting role's formatted name into the hint for -3
                            // and -4.
                            Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_JIAOYISHIBAIJULI4231"),
                                    Global.FormatRoleName(roleData)),
                                    0, MainHintLogic.HintIconType.Goods);

                        }
                        else if (-10 == ret)
                        {
                            Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_NINYIJINGZAIJIAOYI4232")),
                                    0, MainHintLogic.HintIconType.Goods);

                        }
                        else
                        {
                            Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_JIAOYISHIBAI4233"), ret),
                                    0, MainHintLogic.HintIconType.Goods);

                        }
                    }
                    else
                    {
                        //交易双方如果在自动战斗，取消。
                        if (Global.IsAutoFighting())
                        {
                            Super.HintEndAutoFight();
                        }

                        //这个时候，要关闭与背包相关的部件。
                        CloseRelatedToParcelPart();
                        OtherRoleInfoUILogic logic = GameUIFrameLogic.GetInstance().m_OtherRoleInfoUILogic;
                        if (logic != null)
                        {
                            if (logic.isOpen())
                            {
                                logic.SetInfoState(false);
                            }
                        }
                        CloseAllWindows();
                        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_P2PTrade, true, true, true, true);
                        P2PTradeUILogic p2pTradeUILogic = P2PTradeUILogic.Instance;
                        if (p2pTradeUILogic != null)
                        {
                            // The window is initialized with roleID, which on this side is the
                            // other party's id.
                            p2pTradeUILogic.InitOtherRoleInfo(roleID);
                        }
                    }
                }
                else if (4 == typeID)
                {
                    // On this side, type 4 closes the window, clears ExchangeID to -1 and
                    // ExchangeDataItem to null, and then shows a hint.
                    P2PTradeUILogic.CloseP2PTrade();
                    Global.Data.ExchangeID = -1;
                    Global.Data.ExchangeDataItem = null;
                    Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_DUIFANGQUXIAOLIAOHE4234")),
                        0, MainHintLogic.HintIconType.Goods);

                }
                else if (5 == typeID || 6 == typeID || 7 == typeID || 9 == typeID)
                {
                }
                else if (10 == typeID)//取消交易
                {
                    Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_DUIFANGQUXIAOLIAOHE4235")),
                        0, MainHintLogic.HintIconType.Goods);

                }
                else if (11 == typeID)
                {
                    P2PTradeUILogic.CloseP2PTrade();
                    Global.Data.ExchangeID = -1;
                    Global.Data.ExchangeDataItem = null;

                    // The result codes partly overlap with the local side but use different keys
                    // and actions. For example, -12 opens the NeedJinbi guide here, and -3 and -13
                    // show text hints instead of a guide window.
                    if (0 == ret)
                    {
                        Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_JIAOYIWANCHENG4236")),
                            0, MainHintLogic.HintIconType.Goods);

                    }
                    else if (1 == ret)
                    {
                        Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_BENCIMEIYOUJIAOYI4218")),
                            0, MainHintLogic.HintIconType.Goods);
                    }
                    else if (-111 == ret)
                    {
                        Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_JIAOYISHIBAININDE4221")),
                            0, MainHintLogic.HintIconType.Goods);

                    }
                    else if (-11 == ret)
                    {
                        Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_JIAOYISHIBAIDUIFANG4219")),
                            0, MainHintLogic.HintIconType.Goods);

                    }
                    else if (-2 == ret)
                    {
                        Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_JIAOYISHIBAIDUIFANG4237")),
                            0, MainHintLogic.HintIconType.Goods);

                    }
                    else if (-12 == ret)
                    {
                        // Code -12 opens the NeedJinbi guide window; every other listed code here
                        // shows a text hint.
                        Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedJinbi);
                    }
                    else if (-3 == ret)
                    {
                        Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_JIAOYISHIBAIDUIFANG4238")),
                            0, MainHintLogic.HintIconType.Goods);

                    }
                    else if (-13 == ret)
                    {
                        Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_JIAOYISHIBAININDE4239")),
                            0, MainHintLogic.HintIconType.Goods);

                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Logs the exception. The catch ends the method, so steps after the failing call do
            // not run.
            MUDebug.LogException(ex);
        }
    }

    /// <summary>
    /// 交易数据推送。
    /// </summary>
    private void EXCHANGEDATARespond(MUSocketConnectEventArgs e)
    {
        // The whole byte payload, from offset 0 to its length, is deserialized into ExchangeData.
        // The result is stored even when it is null, replacing any earlier trade data.
        Global.Data.ExchangeDataItem = DataHelperEx.BytesToObject< ExchangeData>(e.bytesData, 0, e.bytesData.Length);

        // The trade window is refreshed only when data was produced, the instance exists and the
        // window is open. Otherwise the stored data just waits in Global.Data.
        if (null != Global.Data.ExchangeDataItem)
        {
            P2PTradeUILogic temp = P2PTradeUILogic.Instance;
            if (temp != null && temp.isOpen())
            {
                temp.RefreshExchangeData();
            }
        }
    }

    /// <summary>
    /// 移动物品数据推送。移动到什么地方了。
    /// </summary>
    private void MOVEGOODSDATARespond(MUSocketConnectEventArgs e)
    {
        // Requires exactly two fields: a position and the item's database id.
        if (!AssertNetworkException(e.fields.Length == 2, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }

        int pos = Convert.ToInt32(e.fields[0]);
        // The database id is parsed as a long, and this id is what locates the item.
        long dbid = Convert.ToInt64(e.fields[1]);

        // An id that GoodsManager does not know leaves everything unchanged.
        Server.Data.GoodsData goodsData = GoodsManager.GetGoodsDataByDbID(dbid);
        if (null != goodsData)
        {
            // The count is set to zero before removal, so any code still holding this GoodsData
            // object sees it as empty.
            goodsData.GCount = 0;
            GoodsManager.RemoveGoodsData(goodsData);

            // The backpack view is updated only when its instance exists. GoodsManager has already
            // dropped the item either way.
            if (null != CommonBackPackUILogic.CommonBackInstance)
            {
                CommonBackPackUILogic.CommonBackInstance.RemoveBackpackGoods(goodsData);
            }
        }
    }
}
