/*
 * Fills a small popup that sets the bonus the player already has beside the next tier still to
 * reach. It covers equipment enhancement, equipment add-on levels, or a fixed VIP text.
 * QiangHuaTips and ZhuiJiaTips set the title. DisplayExtra or DisplayZhuiJiaExtra then collect one
 * level per worn item through EveryPosForgeLv and walk the tier table in ID order with
 * isFitCondition until the first unmet tier. setExtraTips or setZhuiJiaExtraTips render the tier
 * before it as the current section and that tier as the next section. MaxXmlBuffCount is written
 * by DisplayExtra and read by setExtraTips to bound the next tier, so the two must run in that
 * order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AldaRix.UIEngine;
using AldaRix.GameEngine.Logic;
using Server.Data;
using AldaRix.Common;


namespace AldaRix.GameEngine
{
    public class EffectTipsLogic : TMUIBase
    {
        /// <summary>
        /// Child node names looked up in the loaded prefab; every field resolved from them is
        /// null-checked before use, except in the close handler hookup.
        /// </summary>
        private const string BakClose = "BakClose";
        private const string LblTitle = "LblTitle";
        private const string LblCurrentTitle = "LblCurrentTitle";
        private const string LblCurrentContent = "LblCurrentContent";
        private const string LblNextTitle = "LblNextTitle";
        private const string LblNextContent = "LblNextContent";
        private const string Next = "Next";

        /// <summary>
        /// Set in OnUILoadFinish and cleared in Close, so it is non-null from load completion until
        /// the next Close.
        /// </summary>
        public static EffectTipsLogic Instance = null;

        private UISprite m_BakClose;
        private UILabel m_LblTitle;
        private UILabel m_LblCurrentTitle;
        private UILabel m_LblCurrentContent;
        private UILabel m_LblNextTitle;
        private UILabel m_LblNextContent;
        private GameObject m_Next;

        /// <summary>
        /// 强化Buff表中最大条数
        /// </summary>
        private int MaxXmlBuffCount = 0;

        /// <summary>
        /// 构造函数
        /// </summary>
        public EffectTipsLogic()
            : base()
        {
        }

        /// <summary>
        /// 获取该UI的类型
        /// </summary>
        /// <returns></returns>
        public override E_UIWindows_Type UIWinowsType()
        {
            return E_UIWindows_Type.E_UIWindows_EffectTipsUI;
        }

        /// <summary>
        /// 打开窗口时的UI层级
        /// </summary>
        /// <returns></returns>
        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_MsgBox;
        }

        /// <summary>
        /// 打开UI
        /// </summary>
        public override void Open()
        {
            // The tip is a popup layered over other UI, not a full-screen window.
            m_bIsFullScreenUI = false;

            // Reopening an already open tip closes it first, which also clears Instance, so each
            // open starts from a closed window.
            if (isOpen())
            {
                Close();
            }

            base.Open();

            LoadUIByPath(UIConst.UI_EffectTips_Path);

            OpenForm();
        }

        /// <summary>
        /// UI载入完成
        /// </summary>
        /// <param name="bSuccess">
        /// 成功：true
        /// 失败：false
        /// </param>
        protected override void OnUILoadFinish(bool bSuccess)
        {
            // Set whether or not the load succeeded.
            Instance = this;
        }

        /// <summary>
        /// 初始化控件
        /// </summary>
        protected override void InitializeComponent(bool bSuccess)
        {
            if (bSuccess == false)
            {
                Close();
                return;
            }
            m_BakClose = GetSprite(BakClose);
            m_LblTitle = GetLabel(LblTitle);
            m_LblCurrentTitle = GetLabel(LblCurrentTitle);
            m_LblCurrentContent = GetLabel(LblCurrentContent);
            m_LblNextTitle = GetLabel(LblNextTitle);
            m_LblNextContent = GetLabel(LblNextContent);
            m_Next = GetGameObject(Next);

            InitEvent();
        }

        /// <summary>
        /// Clicking the background sprite closes the tip; if the sprite was not found, the window
        /// gets no click-to-close handler.
        /// </summary>
        private void InitEvent()
        {
            if(null != m_BakClose)
            {
                UIEventListener.Get(m_BakClose.gameObject).onClick = (go) =>
                {
                    Close();
                };
            }
        }

        /// <summary>
        /// 标题栏
        /// </summary>
        private string Title
        {
            // This setter and the four below are write-only and do nothing while their label is
            // unresolved, for example if a tip method runs before InitializeComponent or after a
            // failed load.
            set
            {
                if (null != m_LblTitle)
                {
                    m_LblTitle.text = value;
                }
            }
        }

        /// <summary>
        /// 当前效果描述
        /// </summary>
        private string CurrentEffectTitle
        {
            set
            {
                if (null != m_LblCurrentTitle)
                {
                    m_LblCurrentTitle.text = value;
                }
            }
        }

        /// <summary>
        /// 当前效果加成内容
        /// </summary>
        private string CurrentEffectContent
        {
            set
            {
                if (null != m_LblCurrentContent)
                {
                    m_LblCurrentContent.text = value;
                }
            }
        }

        /// <summary>
        /// 下一级效果描述
        /// </summary>
        private string NextEffectTitle
        {
            set
            {
                if (null != m_LblNextTitle)
                {
                    m_LblNextTitle.text = value;
                }
            }
        }

        /// <summary>
        /// 下一级效果加成内容
        /// </summary>
        private string NextEffectContent
        {
            set
            {
                if (null != m_LblNextContent)
                {
                    m_LblNextContent.text = value;
                }
            }
        }

        /// <summary>
        /// 强化看板描述
        /// </summary>
        /// <param name="isOther"></param>
        /// <param name="qiangHuaType"></param>
        public void QiangHuaTips(bool isOther = false, QiangHuaType qiangHuaType = QiangHuaType.CharacterEquip)
        {
            // The title comes from the localization table; all tier logic is in DisplayExtra,
            // keyed by qiangHuaType, which defaults to character equipment.
            this.Title = TMLocalization.Get("STR_LianLu_QiangHuaAdd");
            this.DisplayExtra(isOther, qiangHuaType);
        }

        /// <summary>
        /// 追加描述
        /// </summary>
        /// <param name="isOther"></param>
        public void ZhuiJiaTips(bool isOther = false)
        {
            // Add-on tips always read the character's worn equipment; there is no type choice
            // here.
            this.Title = TMLocalization.Get("STR_ZHUIJIAXIAOGUOJIACHENG1188");
            this.DisplayZhuiJiaExtra(isOther);
        }

        /// <summary>
        /// VIP描述
        /// </summary>
        public void VipTips()
        {
            // VIP tips have no next tier, so the whole next section is hidden and only the current
            // title and content are written.
            NGUITools.SetActive(m_Next, false);
            Title = TMLocalization.Get("STR_HUTI5702");
            CurrentEffectTitle = TMLocalization.Get("STR_JIACHENGXIAOGUO5703");
            CurrentEffectContent = TMLocalization.Get("STR_DAIJIERU5704");
        }

        /// <summary>
        /// 显示强化额外描述
        /// </summary>
        /// <param name="isOther"></param>
        /// <param name="qiangHuaType"></param>
        private void DisplayExtra(bool isOther = false, QiangHuaType qiangHuaType = QiangHuaType.CharacterEquip)
        {
            // Fallback first ID, used when the table has no rows of this type.
            int beginId = 1;//强化buff表最小ID
            ListView<CQQiangHuaBuffVO> tmpTableList = CQQiangHuaBuffVO.GetCountByType((int)qiangHuaType);
            if (null != tmpTableList)
            {
                if (tmpTableList.Count > 0)
                {
                    beginId = tmpTableList[0].ID;
                }
                // Takes the rows of this type as consecutive IDs from beginId. For example, 5 rows
                // starting at ID 11 give 5 + 11 - 1 = 15, the last ID. With an empty or null list
                // the value is 0, the loop below does not run, and the labels keep their previous
                // text.
                MaxXmlBuffCount = tmpTableList.Count + beginId - 1;
            }
            else
            {
                MaxXmlBuffCount = 0;
            }

            var bonus = 0;

            // One level per counted item: forge level, from the local or the inspected player's
            // worn gear for character equipment, or the mount items otherwise.
            List<int> forgeLvList = EveryPosForgeLv(false, isOther, qiangHuaType);
            // Each tier needs Value_1 items at forge level Value_2 or higher. bonus keeps the
            // matched count of the last tier passed, for display as current progress.
            for (int i = beginId; i <= MaxXmlBuffCount; ++i)
            {
                var obj = ConfigVO<CQQiangHuaBuffVO>.Instance.GetData(i);
                if (null != obj)
                {
                    // Rows of another type inside the ID range are skipped.
                    if (obj.Type != (int)qiangHuaType)
                        continue;
                    int count = 0;
                    // The first unmet tier ends the walk: the previous ID is shown as current with
                    // the last passed count, and this tier as next with its own count. E.g. tiers
                    // 11 and 12 met, tier 13 needs 4 items but only 2 qualify: setExtraTips(12,
                    // count at 12, 2). If the first tier already fails, beginId - 1 is passed,
                    // which setExtraTips shows as no current bonus.
                    if (!isFitCondition(forgeLvList, obj.Value_1, obj.Value_2, out count))
                    {
                        if (beginId == i)
                        {
                            setExtraTips(beginId - 1, bonus, count, qiangHuaType);
                        }
                        else
                        {
                            setExtraTips(i - 1, bonus, count, qiangHuaType);
                        }
                        break;
                    }
                    else//打印加成效果描述
                    {
                        bonus = count;
                        // Every tier met: the last one is current, and setExtraTips finds no next
                        // tier because level + 1 exceeds MaxXmlBuffCount.
                        if (MaxXmlBuffCount == i)
                        {
                            setExtraTips(MaxXmlBuffCount, count, count, qiangHuaType);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 设置强化Tips描述
        /// </summary>
        /// <param name="level">显示等级</param>
        /// <param name="count1">当前达到条件装备数量</param>
        /// <param name="count2">下一级达到条件装备数量</param>
        private void setExtraTips(int level, int count1, int count2, QiangHuaType qiangType = QiangHuaType.CharacterEquip)
        {
            var lastBonus = string.Empty;
            var tmpObj = ConfigVO<CQQiangHuaBuffVO>.Instance.GetData(level);
            ListView<CQQiangHuaBuffVO> tmpTableList = CQQiangHuaBuffVO.GetCountByType((int)qiangType);
            // No tier reached yet: level is 0 (the default beginId of 1 minus 1) or the ID just
            // below this type's first row, which DisplayExtra passes when the first tier fails.
            if (level == 0 || (null != tmpTableList && tmpTableList.Count > 0 && tmpTableList[0].ID == level + 1))
            {
                CurrentEffectContent = Global.GetColorStringForNGUIText("ffffff", TMLocalization.Get("STR_Common_None"));
            }
            else
            {
                if (null != tmpObj)
                {
                    // Show_Value is a template split on 'X'; it needs at least one 'X' because
                    // tmpArr[1] is read, and text after a second 'X' is dropped. E.g. "A X B X"
                    // with Value_1 4 and Value_2 10 gives "A 4 B 10".
                    var tmpArr = tmpObj.Show_Value.Split('X');
                    lastBonus = tmpArr[0] + tmpObj.Value_1 + tmpArr[1] + tmpObj.Value_2;
                    lastBonus = Global.GetColorStringForNGUIText("8dacc8", lastBonus);
                    // Green progress such as (4/4), then the localized activated label.
                    lastBonus += Global.GetColorStringForNGUIText("7ae47a", " （" + count1.ToString() + "/" + tmpObj.Value_1.ToString() + "）" + TMLocalization.Get("STR_YIJIHUO318"));
                    lastBonus += "\n";
                    // One line per attribute bonus of this tier; keys with no RoleTipVO entry add
                    // nothing.
                    if (null != tmpObj.propertyDir && tmpObj.propertyDir.Count > 0)
                    {
                        var tmpEnduration = tmpObj.propertyDir.GetEnumerator();
                        while (tmpEnduration.MoveNext())
                        {
                            var key = tmpEnduration.Current;
                            var tmpTabel = RoleTipVO.GetVoByZiDuan(key.Key);
                            if (null != tmpTabel)
                            {
                                lastBonus += Global.GetColorStringForNGUIText("8dacc8", tmpTabel.Name);
                                // Type 0 values are fractions shown as percentages (0.5 becomes
                                // +50%); Type 1 values are cast to int, dropping decimals; any
                                // other type prints only the name.
                                if (tmpTabel.Type == 0)//百分比
                                {
                                    lastBonus += Global.GetColorStringForNGUIText("ffffff", "+" + (tmpEnduration.Current.Value * 100f).ToString() + "%");
                                }
                                else if (tmpTabel.Type == 1)//数值
                                {
                                    lastBonus += Global.GetColorStringForNGUIText("ffffff", "+" + ((int)tmpEnduration.Current.Value).ToString());
                                }
                                lastBonus += "\n";
                            }
                        }
                    }
                    CurrentEffectContent = lastBonus;
                }
                else
                {
                    CurrentEffectContent = Global.GetColorStringForNGUIText("ffffff", TMLocalization.Get("STR_Common_None"));//无
                }
            }

            var nextBonus = string.Empty;
            // The next tier is the following ID, shown only if its row exists and lies within this
            // type's range set by DisplayExtra.
            level += 1;
            tmpObj = ConfigVO<CQQiangHuaBuffVO>.Instance.GetData(level);
            if (null != tmpObj && level <= MaxXmlBuffCount)
            {
                var tmpArr = tmpObj.Show_Value.Split('X');
                var tmpStr = string.Empty;
                // The '+' in the second template part is removed and Value_2 is appended in white
                // with its own '+', so the increase is coloured apart from the template text.
                tmpStr = tmpArr[1].Replace("+", string.Empty) + Global.GetColorStringForNGUIText("ffffff", "+" + tmpObj.Value_2);
                nextBonus = tmpArr[0] + tmpObj.Value_1 + tmpStr;
                nextBonus = Global.GetColorStringForNGUIText("8dacc8", nextBonus);

                // For non-Chinese text when Context.IsDNY is set, the progress goes on its own
                // line.
                if (TMLocalization.CurLanguage != "zh" && Context.IsDNY)
                {
                    nextBonus += "\n";
                }
                // Red progress such as (2/4) against the next tier's required count, then the
                // localized not-activated label.
                nextBonus += Global.GetColorStringForNGUIText("f94f4f", " （" + count2.ToString() + "/" + tmpObj.Value_1.ToString() + "）" + TMLocalization.Get("STR_WEIJIHUO319"));
                nextBonus += "\n";

                if (null != tmpObj.propertyDir && tmpObj.propertyDir.Count > 0)
                {
                    var tmpEnduration = tmpObj.propertyDir.GetEnumerator();
                    while (tmpEnduration.MoveNext())
                    {
                        var key = tmpEnduration.Current;
                        var tmpTabel = RoleTipVO.GetVoByZiDuan(key.Key);
                        if (null != tmpTabel)
                        {
                            // Next-tier attribute lines are grey for both name and value, unlike
                            // the blue and white current lines.
                            nextBonus += Global.GetColorStringForNGUIText("8e8e8f", tmpTabel.Name);
                            if (tmpTabel.Type == 0)//百分比
                            {
                                nextBonus += Global.GetColorStringForNGUIText("8e8e8f", "+" + (tmpEnduration.Current.Value * 100f).ToString() + "%");
                            }
                            else if (tmpTabel.Type == 1)//数值
                            {
                                nextBonus += Global.GetColorStringForNGUIText("8e8e8f", "+" + ((int)tmpEnduration.Current.Value).ToString());
                            }
                            nextBonus += "\n";
                        }
                    }
                }
                NextEffectContent = nextBonus;
            }
            else
            {
                NextEffectContent = Global.GetColorStringForNGUIText("ffffff", TMLocalization.Get("STR_Common_None"));//无
            }
        }

        /// <summary>
        /// 判断是否达到加成条件
        /// </summary>
        /// <param name="ForgeLv"></param>
        /// <param name="count"></param>
        /// <param name="level"></param>
        /// <returns></returns>
        private bool isFitCondition(List<int> ForgeLv, int count, int level, out int c)
        {
            // c counts entries at or above the required level (the level argument, fed Value_2),
            // and the tier holds when c reaches count (fed Value_1). E.g. levels [10, 12, 8, 15]
            // with level 10 and count 3 give c = 3 and true. A count of 0 holds even for an empty
            // list, and c is the full count whether or not the check passes.
            c = 0;
            for (int i = 0; i < ForgeLv.Count; ++i)
            {
                if (ForgeLv[i] >= level)
                {
                    c += 1;
                }
            }
            if (c >= count)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 遍历保存部位强化等级
        /// </summary>
        /// <param name="isZhuiJia"></param>
        /// <param name="isOther"></param>
        /// <returns></returns>
        private List<int> EveryPosForgeLv(bool isZhuiJia = false, bool isOther = false, QiangHuaType qiangType = QiangHuaType.CharacterEquip)
        {
            // An empty list, never null, is returned when there is no data, so callers can iterate
            // directly.
            List<int> ForgeLv = new List<int>();
            Dictionary<long, GoodsData> tmpDictionary = null;
            // Only CharacterEquip honours isOther; every other type reads the local player's mount
            // items.
            if (qiangType == QiangHuaType.CharacterEquip)
            {
                if (isOther)
                {
                    tmpDictionary = GoodsManager.GetOtherUsingGoodsDataList();
                }
                else
                {
                    tmpDictionary = AldaRix.GameFramework.Logic.Super.GData.RoleUsingGoodsDataList;
                }
            }
            else
            {
                tmpDictionary = AldaRix.GameFramework.Logic.Super.GData.MountUsingGoodsDataList;
            }

            if (null == tmpDictionary || tmpDictionary.Count <= 0)
                return ForgeLv;


            var tmpGoodsDataEnumerator = tmpDictionary.GetEnumerator();
            while (tmpGoodsDataEnumerator.MoveNext())
            {
                // Character items must also pass IsWearEquip to count; mount items are all
                // counted.
                if (qiangType == QiangHuaType.CharacterEquip)
                {
                    if (!GoodsManager.IsWearEquip(tmpGoodsDataEnumerator.Current.Value))
                        continue;
                }
                // In add-on mode each item adds its add-on level; otherwise it adds its forge
                // level.
                if (isZhuiJia) ForgeLv.Add(tmpGoodsDataEnumerator.Current.Value.AppendPropLev);
                else ForgeLv.Add(tmpGoodsDataEnumerator.Current.Value.Forge_level);
            }
            return ForgeLv;
        }

        /// <summary>
        /// 显示追加额外描述
        /// </summary>
        /// <param name="isOther"></param>
        private void DisplayZhuiJiaExtra(bool isOther = false)
        {
            // Add-on tiers are ZhuiJiaBuffVO IDs 1 to 5, a fixed range, unlike the table-derived
            // range in DisplayExtra.
            const int MaxCountCondition = 5;
            var bonus = 0;

            // Uses add-on levels (isZhuiJia true) of the character's worn equipment.
            var forgeLvList = EveryPosForgeLv(true, isOther);
            for (int i = 1; i <= MaxCountCondition; ++i)
            {
                var obj = ConfigVO<ZhuiJiaBuffVO>.Instance.GetData(i);
                if (null != obj)
                {
                    int count = 0;
                    // Same stop-at-first-unmet-tier logic as DisplayExtra. A missing row is
                    // skipped, so if row 5 is missing and rows 1 to 4 are met, no tip text is
                    // written.
                    if (!isFitCondition(forgeLvList, obj.Value_1, obj.Value_2, out count))
                    {
                        if (i == 1)
                        {
                            this.setZhuiJiaExtraTips(0, bonus, count);
                        }
                        else
                        {
                            this.setZhuiJiaExtraTips(i - 1, bonus, count);
                        }
                        break;
                    }
                    else//打印加成效果描述
                    {
                        bonus = count;
                        if (MaxCountCondition == i)
                        {
                            // All five tiers met: tier 5 is current, and the next section shows
                            // row 6 only if the table has one.
                            this.setZhuiJiaExtraTips(5, count, count);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 设置装备追加Tips描述
        /// </summary>
        /// <param name="level"></param>
        /// <param name="count1"></param>
        /// <param name="count2"></param>
        private void setZhuiJiaExtraTips(int level, int count1, int count2)
        {
            var lastBonus = string.Empty;
            var tmpObj = ConfigVO<ZhuiJiaBuffVO>.Instance.GetData(level);
            // Level 0 means no tier has been reached.
            if (level == 0)
            {
                CurrentEffectContent = Global.GetColorStringForNGUIText("ffffff", TMLocalization.Get("STR_Common_None"));//无
            }
            else
            {
                if (null != tmpObj)
                {
                    // The current tier prints Show_Value whole, then a life line with
                    // MaxLifePercent as a percentage (0.5 shows +50%).
                    lastBonus = tmpObj.Show_Value;
                    lastBonus = Global.GetColorStringForNGUIText("8dacc8", lastBonus);
                    lastBonus += Global.GetColorStringForNGUIText("7ae47a", " （" + count1.ToString() + "/" + tmpObj.Value_1.ToString() + "）" + TMLocalization.Get("STR_YIJIHUO318"));
                    lastBonus += "\n";
                    lastBonus += Global.GetColorStringForNGUIText("8dacc8", TMLocalization.Get("STR_SHENGMINGJIACHENG295"));
                    lastBonus += Global.GetColorStringForNGUIText("ffffff", "+" + (tmpObj.MaxLifePercent * 100f).ToString() + "%");
                    lastBonus += "\n";

                    CurrentEffectContent = lastBonus;
                }
                else
                {
                    CurrentEffectContent = Global.GetColorStringForNGUIText("ffffff", TMLocalization.Get("STR_Common_None"));//无
                }
            }

            var nextBonus = string.Empty;
            level += 1;
            tmpObj = ConfigVO<ZhuiJiaBuffVO>.Instance.GetData(level);
            // Unlike setExtraTips there is no upper bound here; any existing next row is shown.
            if (null != tmpObj)
            {
                nextBonus = tmpObj.Show_Value;
                // Show_Value is split on '+': the part before is blue and the part after is white
                // with its '+' restored. It needs at least one '+', and anything after a second
                // '+' is dropped.
                var tmpArr = nextBonus.Split('+');
                nextBonus = Global.GetColorStringForNGUIText("8dacc8", tmpArr[0]) + Global.GetColorStringForNGUIText("ffffff", "+" + tmpArr[1]);
                if (TMLocalization.CurLanguage != "zh" && Context.IsDNY)
                {
                    nextBonus += "\n";
                }
                nextBonus += Global.GetColorStringForNGUIText("f94f4f", " （" + count2.ToString() + "/" + tmpObj.Value_1.ToString() + "）" + TMLocalization.Get("STR_WEIJIHUO319"));
                nextBonus += "\n";
                nextBonus += Global.GetColorStringForNGUIText("8dacc8", TMLocalization.Get("STR_SHENGMINGJIACHENG295"));
                nextBonus += Global.GetColorStringForNGUIText("ffffff", "+" + (tmpObj.MaxLifePercent * 100f).ToString() + "%");
                nextBonus += "\n";

                NextEffectContent = nextBonus;
            }
            else
            {
                NextEffectContent = Global.GetColorStringForNGUIText("ffffff", TMLocalization.Get("STR_Common_None"));//无
            }
        }

        public override void Close()
        {
            base.Close();
            // Cleared after the base close, so Instance never points at a closed window.
            Instance = null;
        }
    }
}
