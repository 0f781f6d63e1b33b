/*
 * Shows floating text above characters. Experience and gold messages go through one shared HUDText
 * object that is created on first use under HUDTextRoot and then reused. Every other message goes
 * to a sprite's AddHeadText with a DmgInfoType that selects how it is displayed. ShowText formats
 * the leader's text with a plus or minus sign, and ShowNumberText formats damage numbers and also
 * counts reflect, miss, excellent-hit and absorb events in SkillBuffLog.
 */
using AldaRix.GameEngine.GameCore;
using AldaRix.GameEngine.Logic;
using UnityEngine;
namespace AldaRix.GameEngine.Logic {

    public class HUDTextManager {
        /// <summary>
        /// Shared floating-text component for gain messages; it stays null until
        /// PreloadLeaderGainText first runs, and is reused afterwards.
        /// </summary>
        public static HUDText LeaderGainTextHeadText;

        /// <summary>
        /// 获得经验或者金钱时飘字 玩家头顶飘字 增减都是
        /// </summary>
        /// <param name="picTextColor"></param>
        /// <param name="text"></param>
        /// <param name="moveTicks"></param>
        /// <param name="offsetX"></param>
        public static void ShowTextForExpOrGold(Color picTextColor, string text,
            float moveTicks, float offsetX = 0, float fontSize = 0) {
            PreloadLeaderGainText();
            // moveTicks is divided by 1000 before it is passed on, so a value of 1500 reaches Add
            // as 1.5.
            LeaderGainTextHeadText.Add(text, picTextColor, moveTicks / 1000f, offsetX, fontSize);
        }

        public static void PreloadLeaderGainText() {
            // The prefab is loaded and instantiated only while no instance exists, so repeated
            // calls never create a second object. The instance is placed at local position (280,
            // -150, 0) and limited to six entries.
            if (null == LeaderGainTextHeadText) {
                GameObject go = Resources.Load("Prefabs/HUD/HUDText") as GameObject;
                GameObject goInstance = NGUITools.AddChild(HUDTextRoot.go, go);
                HUDTextManager.LeaderGainTextHeadText = goInstance.GetComponentInChildren<HUDText>();
                LeaderGainTextHeadText.transform.localPosition = new Vector3(280, -150, 0);
                LeaderGainTextHeadText.MaxCount = 6;
            }
        }

        public static void ShowText(string text, int numType, long numVal, DmgInfoType textType = DmgInfoType.Normal) {
            if (Global.Data.GameScene.Leader == null) {
                return;
            }

            // Type 0 always prints a plus sign, so text "HP" with value 50 gives "HP+50". Any
            // other type prints a minus sign, or only the bare text when the value is 0.
            if (numType == 0) {//加血
                Global.Data.GameScene.Leader.AddHeadText(string.Format("{0}+{1}", text, numVal), textType);
            } else {
                if (numVal == 0) {
                    Global.Data.GameScene.Leader.AddHeadText(text, textType);
                } else {
                    Global.Data.GameScene.Leader.AddHeadText(string.Format("{0}-{1}", text, numVal), textType);
                }
            }
        }

        public static void ShowNumberText(GSprite sprite, int numVal, DmgInfoType textType = DmgInfoType.Normal, bool plusSymbol = false) {
            if (plusSymbol) {
                if (textType == DmgInfoType.XiShou || textType == DmgInfoType.HuiFu)
                    sprite.AddHeadText(string.Format("+{0}", numVal), textType);
                else
                    sprite.AddHeadText(numVal.ToString(), textType);
            } else {
                // Without plusSymbol these two types show the value negated, so 120 appears as
                // -120.
                if (textType == DmgInfoType.LeaderNormal || textType == DmgInfoType.HolyShield) {
                    sprite.AddHeadText((-numVal).ToString(), textType);
                } else {
                    sprite.AddHeadText(numVal.ToString(), textType);
                }
            }

            if (textType == DmgInfoType.FanTan) {
                SkillBuffLog.RecordDamageThornNum(numVal);
            }
            if (textType == DmgInfoType.Miss) {
                SkillBuffLog.AddShowDogeTimes();
            }
            if (textType == DmgInfoType.ZhuoYueAttack) {
                SkillBuffLog.AddFatalAttackTimes(numVal);
            }
            if (textType == DmgInfoType.XiShou) {
                SkillBuffLog.AddDecreaseInjurePercentTimes();
            }
        }

        public static void ShowText(GSprite sprite, Color picTextColor, string text) {
            sprite.AddHeadText(text, DmgInfoType.LeaderNormal);
        }

        public static void ShowText(GSprite sprite, string text) {
            sprite.AddHeadText(text, DmgInfoType.Normal);
        }
    }
}
