/*
 * Plain data holder for client-side settings: every option is a public field with its default set
 * inline, so a freshly constructed instance already holds the default configuration. Most switches
 * start false, while ShowMonsterName, ShowGoodsPackName, TeamFreePick and the four voice flags
 * start true, and PlayerNum starts at 20. There is no validation, so any int can be stored in
 * PlayerNum.
 */
using System;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 本地保存的系统设置(Global.LoadSystemSettings/SaveSystemSettings)
    /// </summary>
    public class SystemSettingData
    {
        public bool HideOtherRoles = false;
        public bool HideOtherRolesBloodBar = false;
        public bool HideChatPopupWin = false;
        public bool HideGameEffect = false;
        public bool HideTeamMembersFace = false;
        public bool HidePaiHangHeaderPics = false;
        public bool RefuseTeamRequest = false;
        public bool RefusePrivateChat = false;
        public bool RefuseExchangeRequest = false;
        public bool RefuseShowFlowerEffect = false;
        public bool CloseGameMusic = false;
        public bool mCloseGameAudio = false;
        public bool AutoAcceptTeamApply = false;
        public bool AutoAcceptTeamInvite = false;
        /// <summary>
        /// Like the flags listed after it up to TeamFreePick, this one defaults to true, unlike the
        /// Hide and Refuse switches above.
        /// </summary>
        public bool ShowMonsterName = true;
        public bool ShowGoodsPackName = true;
        public bool BangHuiJoin = false;
        public bool TeamFreePick = true;

        /// <summary>
        /// 语音自动播放: 私聊, 好友, 队伍, 战盟
        /// </summary>
        public bool SiLiaoYuYin = true;
        public bool HaoYouYuYin = true;
        public bool DuiWuYuYin = true;
        public bool BangHuiYuYin = true;

        /// <summary>
        /// 同屏显示的玩家数
        /// </summary>
        public int PlayerNum = 20;

        /// <summary>
        /// 自动吞噬的装备颜色
        /// </summary>
        public bool eatBai = false;
        public bool eatlv = false;
        public bool eatLan = false;
        public bool eatZi = false;
        public bool eatCheng = false;
        public bool eatHong = false;
    }
}
