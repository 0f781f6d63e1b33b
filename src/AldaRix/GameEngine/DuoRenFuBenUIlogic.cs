/*
 * Turns a team-dungeon error reply into a localized hint. ProcessErrorCode parses the first field
 * as a CopyTeamErrorCodes value, picks a localization key and shows the text with
 * Super.HintMainText. One code opens a confirmation box instead and shows no hint. The window
 * class itself only reports its type and full-screen level.
 */
using System;
using AldaRix.UIEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using UnityEngine;

namespace AldaRix.GameEngine
{
    /// <summary>
    /// Registered as E_UIWindows_DuoRenFuBenUIlogic, the type BaseFuBenUIlogic uses for both its
    /// KLMFB and SLZT tabs. BaseFuBenUIlogic also closes it directly when team data exists.
    /// </summary>
    public class DuoRenFuBenUIlogic : TMUIBase
    {
        public DuoRenFuBenUIlogic()
        {
        }

        public override E_UIWindows_Type UIWinowsType()
        {
            return E_UIWindows_Type.E_UIWindows_DuoRenFuBenUIlogic;
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
        }
        protected override void OnUILoadFinish(bool bSuccess)
        {
        }

        /// <summary>
        /// fields[0] must hold a decimal integer. Otherwise Convert.ToInt32 throws FormatException,
        /// or OverflowException past the int range. An empty array throws IndexOutOfRangeException
        /// before any text is chosen.
        /// </summary>
        public static void ProcessErrorCode(string[] fields)
        {
            int errorCode = Convert.ToInt32(fields[0]);

            // The cast accepts any int, so numbers outside the enum fall to the default case. That
            // case leaves text empty, and the empty string is still passed to HintMainText.
            CopyTeamErrorCodes err = (CopyTeamErrorCodes)errorCode;
            string text = string.Empty;

            // Each case only chooses a key; the text shown is whatever TMLocalization returns for
            // it.
            switch (err)
            {
                case CopyTeamErrorCodes.ERR_NO_TEAM:
                    {
                        text = TMLocalization.Get("STR_NIYIJINGBUZAIFANG5469");
                    }
                    break;
                case CopyTeamErrorCodes.ERR_TEAM_IS_DESTORYED:
                    {
                        text = TMLocalization.Get("STR_FANGJIANYIJIESAN5470");
                    }
                    break;
                case CopyTeamErrorCodes.ERR_ALLREADY_HAS_TEAM:
                    {
                        text = TMLocalization.Get("STR_YIYOUFANGJIAN5471");
                    }
                    break;
                case CopyTeamErrorCodes.ERR_NOT_TEAM_LEADER:
                    {
                        text = TMLocalization.Get("STR_NIBUSHIFANGZHUFANG5472");
                    }
                    break;
                case CopyTeamErrorCodes.ERR_TEAM_IS_FULL:
                    {
                        text = TMLocalization.Get("STR_DUIWUYIJINGMANYUAN5473");
                    }
                    break;
                case CopyTeamErrorCodes.ERR_FORCE_LOW:
                    {
                        text = TMLocalization.Get("STR_WEIDADAOFANGJIANDE5474");
                    }
                    break;
                case CopyTeamErrorCodes.ERR_NO_ACCEPTABLE_TEAM:
                    {
                        text = TMLocalization.Get("STR_DANGQIANWUKEJIARU5475");
                    }
                    break;
                case CopyTeamErrorCodes.ERR_HAS_NORMALTEAM:
                    {
                        text = TMLocalization.Get("STR_ZHIYOUDUICHANGCAIYOU5465");
                    }
                    break;
                case CopyTeamErrorCodes.NotInNormalMap:
                    {
                        text = TMLocalization.Get("STR_FUBENHUODONGZHONGWU5476");
                    }
                    break;
                case CopyTeamErrorCodes.ERR_LEAVE_TEAM:
                    {
                        text = TMLocalization.Get("STR_LIKAIFANGJIAN5477");
                    }
                    break;
                case CopyTeamErrorCodes.ERR_KICK_OUT:
                    {
                        text = TMLocalization.Get("STR_BEITICHUFANGJIAN5478");
                    }
                    break;
                case CopyTeamErrorCodes.ServerException:
                    {
                        text = TMLocalization.Get("STR_FUWUQIYICHANG3200");
                    }
                    break;
                case CopyTeamErrorCodes.CenterServerFailed:
                    {
                        text = TMLocalization.Get("STR_FUWUZHONGXINYICHANG5479");
                    }
                    break;
                case CopyTeamErrorCodes.TeamAlreadyStart:
                    {
                        text = TMLocalization.Get("STR_FANGJIANYIJINGKAISHI5480");
                    }
                    break;
                case CopyTeamErrorCodes.NotInMyTeam:
                    {
                        text = TMLocalization.Get("STR_BUZAIBENDUIWU5481");
                    }
                    break;
                case CopyTeamErrorCodes.MemeberNotReady:
                    {
                        text = TMLocalization.Get("STR_DUIYOUSHANGWEIZHUNBEI5482");
                    }
                    break;
                case CopyTeamErrorCodes.KFServerIsBusy:
                    {
                        text = TMLocalization.Get("STR_FUWUQIFANMANG5483");
                    }
                    break;
                case CopyTeamErrorCodes.EnterNumError:
                    {
                        text = TMLocalization.Get("STR_NINJINRIDEJINRU4337");
                    }
                    break;
                case CopyTeamErrorCodes.AllreadyHasTeam2:
                    {
                        text = TMLocalization.Get("STR_NINYIYOUDUIWU5484");
                    }
                    break;
                // This is the only case that reads past fields[0], so fields[3] and fields[4] must
                // exist and be integers. The confirm callback captures them and resends
                // TeamCmds.Create with the same fubenId and minValue. The early return skips
                // HintMainText.
                case CopyTeamErrorCodes.RealyKickTeamMembers:
                    {
                        int fubenId = Convert.ToInt32(fields[3]);
                        int minValue = Convert.ToInt32(fields[4]);
                        DalbeNo.MessageBox(TMLocalization.Get("STR_DUIWUZHONGYOUBUMAN5485"), (GameObject s) =>
                        {
                            GameInstance.Game.SpriteCopyTeam(TeamCmds.Create, fubenId, minValue);
                        });

                        return;
                    }
                case CopyTeamErrorCodes.NeedTaskError:
                    {
                        text = TMLocalization.Get("STR_XUYAOWANCHENGZHIDING5486");
                    }
                    break;
                default:
                    break;
            }

            // Reached by every case except RealyKickTeamMembers.
            Super.HintMainText(text);
        }
    }
}
