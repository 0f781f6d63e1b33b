/*
 * Holds, as public fields with no logic, a match outcome and timing, reward counts and items,
 * button labels with their callbacks, and an untyped extra object.
 */
using UnityEngine;
using System.Collections.Generic;
using Server.Data;

namespace AldaRix.GameEngine
{
    public class JieSuanData
    {
        public bool IsWin;
		/// <summary>
		/// IsShowStar is the only bool field that starts true; IsWin starts false.
		/// </summary>
		public bool IsShowStar = true;
        public int CopyId;
        public int PassTime;
        public int[] PingXing;
        public int OverDeFen;

        /// <summary>
        /// Starts as an empty dictionary, not null, so entries can be added to a new instance right
        /// away.
        /// </summary>
        public Dictionary<string, int> PlayerInfo = new Dictionary<string, int>();

        public ActivityJieSuanData ActivityData;

        /// <summary>
        /// These callbacks, like PingXing and ActivityData, stay null until assigned.
        /// </summary>
        public JieSuanCallBack OneBtnCallBack;
        public JieSuanCallBack TwoLeftBtnCallBack;
        public JieSuanCallBack TwoRightBtnCallBack;

        public string CenterBtnName;
        public string LeftBtnName;
        public string RightBtnName;

        //Goods Reward.
        public int MoRenHuaFeiDaoJuId = -1;
        public int MoRenHuaFeiDaoJuNum = -1;
        public int ShuangBeiXiaoHaoZuanShiNum = -1;
        public int SanBeiXiaoHaoZuanShiNum = -1;

        /// <summary>
        /// Every count field from here up to the default-item fields starts at -1 instead of 0
        /// until set.
        /// </summary>
        public int JinBiRewardNum = -1;
        public int ZiJinRewardNum = -1;
        public int JingYanRewardNum = -1;
        public int MoTieRewardNum = -1;
        public int ZhanGongRewardNum = -1;
        public int ChengJiuRewardNum = -1;
        public int ShengWangRewardNum = -1;
        public int BraveRewardNum = -1;
        public int LingJingRewardNum = -1;
        public int YuanSuFenMoNum = -1;
        /// <summary>
        /// Also starts empty rather than null.
        /// </summary>
        public List<GoodsData> ItemRewardList = new List<GoodsData>();

        /// <summary>
        /// The initializer runs once for each new instance, so the label is fetched at construction
        /// and won't follow later localization changes.
        /// </summary>
        public string TimeCountDownName = TMLocalization.Get("STR_FUBENSHENGYUSHIJIAN5664");//副本剩余时间

        /// <summary>
        /// Typed as object, so a reader must cast it back to whatever type was stored.
        /// </summary>
        public object CustomData;
    }
}
