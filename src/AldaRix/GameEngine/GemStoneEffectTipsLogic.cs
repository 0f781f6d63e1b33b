/*
 * Shows a popup comparing the gem-stone tier a role's gem points have reached with the next tier.
 * ShowGemStoneEffectTips opens the window through DalbeNo.UI and looks it up in GameUIFrameLogic.
 * If the window is open, it fills both sections via SetCurrentGemPoint and picks the black or
 * white background. SetCurrentGemPoint reuses one StringBuilder for both sections and pads an
 * empty section to a fixed line count. It lifts the title when attribute lists run longer than
 * that count. Either background closes the window once its handler is attached after loading.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using AldaRix.UIEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.Common;


namespace AldaRix.GameEngine
{
    public class GemStoneEffectTipsLogic : TMUIBase
    {
        private const string BakCloseBlack = "BakClose_black";
        private const string BakCloseWhite = "BakClose_white";
        private const string LblTitle = "LblTitle";
        private const string LblCurrentTitle = "LblCurrentTitle";
        private const string LblCurrentContent = "LblCurrentContent";
        private const string LblNextTitle = "LblNextTitle";
        private const string LblNextContent = "LblNextContent";
        private const string Next = "Next";
        private const string ContentTable = "ContentTable";
        private const string Title = "Title";

        private GameObject m_BakCloseBlack;
        private GameObject m_BakCloseWhite;
        private UILabel m_LblTitle;
        private UILabel m_LblCurrentTitle;
        private UILabel m_LblCurrentContent;
        private UILabel m_LblNextTitle;
        private UILabel m_LblNextContent;
        private UITable m_ContentTable;
        private GameObject m_Next;
        private GameObject m_Title;

        /// <summary>
        /// 构造函数
        /// </summary>
        public GemStoneEffectTipsLogic()
            : base()
        {
        }

        /// <summary>
        /// 获取该UI的类型
        /// </summary>
        /// <returns></returns>
        public override E_UIWindows_Type UIWinowsType()
        {
            return E_UIWindows_Type.E_UIWindows_GemStoneEffectTipsUI;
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
            m_bIsFullScreenUI = false;

            // Reopening an open tip closes it first.
            if (isOpen())
            {
                Close();
            }

            base.Open();

            LoadUIByPath(UIConst.UI_GEM_STONE_EffectTips_Path);

            OpenForm();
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
            m_BakCloseBlack = GetGameObject(BakCloseBlack);
            m_BakCloseWhite = GetGameObject(BakCloseWhite);
            m_LblTitle = GetLabel(LblTitle);
            m_LblCurrentTitle = GetLabel(LblCurrentTitle);
            m_LblCurrentContent = GetLabel(LblCurrentContent);
            m_LblNextTitle = GetLabel(LblNextTitle);
            m_LblNextContent = GetLabel(LblNextContent);
            m_Next = GetGameObject(Next);
            m_Title = GetGameObject(Title);
            m_ContentTable = GetTable(ContentTable);
        }

        protected override void OnUILoadFinish(bool bSuccess)
        {
            // Only backgrounds already resolved into the fields get click handlers; a null field
            // is skipped.
            InitEvent();
        }

        private void InitEvent()
        {
            if (null != m_BakCloseBlack)
            {
                UIEventListener.Get(m_BakCloseBlack).onClick = (go) =>
                {
                    Close();
                };
            }
            if(null != m_BakCloseWhite)
            {
                UIEventListener.Get(m_BakCloseWhite).onClick = (go) =>
                {
                    Close();
                };
            }
        }

        public static void ShowGemStoneEffectTips(bool isSelfData = true, bool isShowBlackBagroud = true)
        {
            // Content is written only if the lookup then finds the instance and it reports open.
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_GemStoneEffectTipsUI, true, false, true, true, null);
            var tmpGemStoneEffectTips = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_GemStoneEffectTipsUI) as GemStoneEffectTipsLogic;
            if (null != tmpGemStoneEffectTips && tmpGemStoneEffectTips.isOpen())
            {
                // isSelfData selects whose gem point total is read, and is passed straight to
                // GoodsManager.
                var currentGemPoint = GoodsManager.GetRoleBaoShiStonePoint(isSelfData);
                tmpGemStoneEffectTips.SetCurrentGemPoint(currentGemPoint);
                tmpGemStoneEffectTips.SetIsShowBlackBagroud(isShowBlackBagroud);
            }
        }
        /// <summary>
        /// 设置当前宝石点数
        /// </summary>
        /// <param name="point"></param>
        private void SetCurrentGemPoint(int point)
        {
            Dictionary<int, float> startIndex_valueDic;
            GemStoneAttributeVO preGemVo;
            GemStoneAttributeVO currentGemVo;
            GemStoneAttributeVO nextGemVo;
            // For this point total the lookup fills the current and next tier entries; either may
            // come back null and is handled below.
            preGemVo = GemStoneAttributeVO.GetCurrentGemStoneAttributeVO(point, out startIndex_valueDic, out currentGemVo, out nextGemVo);
            var currentGemsb = new StringBuilder();
            string contentStr = null;
            //成功改变效果的行数
            int numLineNegative = 0;
            // Each section is laid out for 5 attribute lines; lines beyond that in either section
            // are summed into numLineNegative.
            int lastLinenum = 5;
            if (null != currentGemVo)
            {
                // The current tier counts as active only once point reaches its TotalPoint. The
                // progress text is then green; otherwise it is red.
                bool isActive = point >= currentGemVo.TotalPoint;
                int attributeLineCount = 0;

                currentGemsb.Append(currentGemVo.GetTitle());
                if (!isActive)
                {
                    currentGemsb.Append(Global.GetColorStringForNGUIText("f94f4f", string.Format(TMLocalization.Get("STR_WEIJIHUO349"), point, currentGemVo.TotalPoint)));
                }
                else
                {
                    currentGemsb.Append(Global.GetColorStringForNGUIText("00ff00", string.Format(TMLocalization.Get("STR_YIJIHUO350"), point, currentGemVo.TotalPoint)));
                }
                currentGemsb.AppendLine();
                currentGemsb.Append(currentGemVo.GetAttributeStr(isActive, lastLinenum, out attributeLineCount));
                contentStr = currentGemsb.ToString();
                // The builder is cleared after each section so the next section starts empty.
                currentGemsb.Remove(0, currentGemsb.Length);
                m_LblCurrentContent.text = contentStr;
                if (attributeLineCount > lastLinenum)
                {
                    numLineNegative = numLineNegative + attributeLineCount - lastLinenum;
                }
            }
            else
            {
                currentGemsb.Append(TMLocalization.Get("STR_Common_None"));//无
                // With no current tier the section is None plus 5 blank lines, matching the height
                // of a 5-line attribute list.
                for (int i = 0; i < lastLinenum; i++ )
                {
                    currentGemsb.AppendLine();
                }
                contentStr = currentGemsb.ToString();
                m_LblCurrentContent.text = contentStr;
                currentGemsb.Remove(0, currentGemsb.Length);
            }
            #region
            if (null != nextGemVo)
            {
                // The next tier is always treated as not active, so its progress text is always
                // red.
                bool isNextActive = false;
                int nextAttributeLineCount = 0;

                currentGemsb.Append(nextGemVo.GetTitle());
                if (!isNextActive)
                {
                    currentGemsb.Append(Global.GetColorStringForNGUIText("f94f4f", string.Format(TMLocalization.Get("STR_WEIJIHUO351"), point, nextGemVo.TotalPoint)));
                }
                currentGemsb.AppendLine();
                currentGemsb.Append(nextGemVo.GetAttributeStr(isNextActive, lastLinenum, out nextAttributeLineCount));
                contentStr = currentGemsb.ToString();
                currentGemsb.Remove(0, currentGemsb.Length);
                m_LblNextContent.text = contentStr;
                if (nextAttributeLineCount > lastLinenum)
                {
                    numLineNegative = numLineNegative + nextAttributeLineCount - lastLinenum;
                }
            }
            else
            {
                currentGemsb.Append(TMLocalization.Get("STR_Common_None"));//无
                for (int i = 0; i < lastLinenum; i++ )
                {
                    currentGemsb.AppendLine();
                }
                contentStr = currentGemsb.ToString();
                m_LblNextContent.text = contentStr;
                currentGemsb.Remove(0, currentGemsb.Length);
            }
            #endregion
            if (numLineNegative > 0)
            {
                // Each extra line counts as 16 pixels and the title moves up by half. E.g. 7
                // current and 6 next lines give 2 + 1 = 3 extra lines, 48 pixels, and a 24-pixel
                // lift (integer division).
                int pixelOffset = numLineNegative * 16;
                Vector3 v3 = m_Title.transform.localPosition;
                m_Title.transform.localPosition = new Vector3(v3.x, v3.y + pixelOffset/2, v3.z);
            }
            // Re-lays out the content table after the label texts have changed size.
            m_ContentTable.Reposition();
        }

        /// <summary>
        /// 设置是否黑色显示背景
        /// </summary>
        /// <param name="isShowBlackGroud"></param>
        private void SetIsShowBlackBagroud( bool isShowBlackGroud)
        {
            // Exactly one of the two backgrounds is shown: black when requested, white otherwise.
            if (null != m_BakCloseBlack)
            {
                m_BakCloseBlack.SetActive(isShowBlackGroud);
            }
            if (null != m_BakCloseWhite)
            {
                m_BakCloseWhite.SetActive(!isShowBlackGroud);
            }
        }

        public override void Close()
        {
            // Drops the control references after the base close.
            base.Close();
            m_BakCloseBlack = null;
            m_LblTitle = null;
            m_LblCurrentTitle = null;
            m_LblCurrentContent = null;
            m_LblNextTitle = null;
            m_LblNextContent = null;
            m_Next = null;
        }

    }
}
