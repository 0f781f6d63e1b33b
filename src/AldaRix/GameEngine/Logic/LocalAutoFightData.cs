/*
 * A mutable bag of public fields that holds the auto-fight settings saved locally together with
 * the live auto-fight state. The state region records whether fighting is running, where it
 * started, how often it was cancelled, and who is being followed. The settings and pickup regions
 * hold pickup, potion, return, revival and per-category and per-colour switches with their
 * thresholds. Clone gives a field-by-field copy that can be edited apart from this instance.
 */
using System;
using AldaRix.Drawing;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 本地保存的挂机设置(Global.LoadAutoFightSettings/SaveAutoFightSettings), 以及挂机的状态
    /// </summary>
    public class LocalAutoFightData
    {
        #region 状态

        /// <summary>
        /// 是否正在挂机
        /// </summary>
        public bool Fighting = false;

        /// <summary>
        /// 挂机开始的位置
        /// </summary>
        public Point FightPoint = new Point(-1, -1);

        /// <summary>
        /// 挂机被取消的次数
        /// </summary>
        public int CancelFightingNum = 0;

        /// <summary>
        /// 跟随队长挂机
        /// </summary>
        public bool FollowFighting = false;
        public bool FollowAutoFight = false;
        /// <summary>
        /// Starts at -1, like FightPoint's (-1, -1), before anything is set.
        /// </summary>
        public int FollowRoleID = -1;

        #endregion 状态

        #region 设置

        public int FightRadius = 10;
        public int MaxFightSecs = 0;
        public float TimeMax = 0f;
        public int Multi = 1;
        public int SkillID = -1;
        public long GoldUsed = 0;

        public bool AutoGetEquips = true;
        public bool AutoGetThings = true;
        public bool AutoGetMoney = true;
        public bool AutoGetDrugs = true;
        public bool AutoPickUp = true;
        /// <summary>
        /// Starts at 0, while the bool pickup switches next to it start true.
        /// </summary>
        public int AutoPickThingFlags = 0;

        public bool AutoGoBack = false;
        public bool AutoGoBackWhenNoLifeDrugs = false;
        public bool AutoGoBackWhenNoMagicDrugs = false;
        public bool DontAttackBigBoss = false;
        public bool AutoRealive = false;
        public bool AutoUseExpCard = false;
        public bool AutoUseLifeReserveDrugs = true;
        public bool AutoUseMagicReserveDrugs = true;
        public bool AutoAntiAttack = false;
        public bool AutoOpenLieHuoJianQi = false;
        public bool AutoOpenFSHunDun = false;
        public bool AutoZhaohuanShenshou = false;
        public bool AutoBuyDrug = false;
        public bool IsOnlineGuaJi = false;

        /// <summary>
        /// 生命/魔法低于百分之多少时吃药
        /// </summary>
        public int LifeLessThanX = 50;
        public int MagicLessThanX = 50;
        public int LifeLessThanXAutoUse = 0;
        /// <summary>
        /// These AutoUse thresholds start at 0, unlike LifeLessThanX and MagicLessThanX, which
        /// start at 50.
        /// </summary>
        public int MagicLessThanXAutoUse = 0;
        public bool LifeLessThanXDoByVIP = false;
        public bool MagicLessThanXDoByVIP = false;

        /// <summary>
        /// White and green collection start on; blue and purple start off.
        /// </summary>
        public bool AutoCollectWhite = true;
        public bool AutoCollectGreen = true;
        public bool AutoCollectBlue = false;
        public bool AutoCollectPurple = false;

        #endregion 设置

        #region 自动拾取

        public bool YaoPin = true;
        public bool ZhuangBei = true;
        public bool QiTaDaoJu = true;
        public bool CaiLiao = true;
        public bool YuanBao = true;
        public bool JinBi = true;
        public bool RenWuDaoJu = true;
        public bool TuJianSuiPian = true;
        public bool BaoShi = true;
        public bool YuMao = true;
        public bool MenPiaoCaiLiao = true;

        /// <summary>
        /// All six colour switches start true, as do all the category switches above.
        /// </summary>
        public bool Color_Bai = true;
        public bool Color_Lv = true;
        public bool Color_Lan = true;
        public bool Color_Zi = true;
        public bool Color_Cheng = true;
        public bool Color_Hong = true;

        #endregion 自动拾取

        /// <summary>
        /// 设置界面修改的副本
        /// </summary>
        public LocalAutoFightData Clone()
        {
            // MemberwiseClone copies each field's value into a new object, so changing the copy's
            // bool and number fields leaves this instance unchanged.
            return (LocalAutoFightData)MemberwiseClone();
        }
    }
}
