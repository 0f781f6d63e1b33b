/*
 * Shows the reward tiers of a cumulative-spending activity (id 73) and lets the player claim each
 * tier. InitializeComponent binds the widgets and requests the activity data. SetUIByCommd takes
 * the server reply and the tier config, rebuilds AwardState and the spent total, and then
 * MainLogic builds one row per tier. A claim button sends its tier id to the server, and
 * GetAwardResponse marks that tier claimed and redraws only that row through RefreshSelectItem.
 * Both redraw paths recompute the red dot for counter 22053 from whether any tier is claimable.
 */
using Server.Data;
using System;
using System.Collections.Generic;

using UnityEngine;


using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;


namespace AldaRix.GameEngine
{
	public class XinChunXFGiftLogic: AldaRix.UIEngine.TMUIBase
	{
        /// <summary>
        /// Tier config, replaced by SetUIByCommd when the config supplies one. Rows are built in
        /// its enumeration order and matched by each value's ID, not by the dictionary key.
        /// </summary>
        public Dictionary<int, NewYearTotalConsumeActivityConfigItem> AwardDict = new Dictionary<int, NewYearTotalConsumeActivityConfigItem>();

        /// <summary>
        /// Maps a tier id to "NoActive", "IsActive" or "IsGeted". A tier id missing from it is
        /// drawn as "NoActive". It is cleared and refilled from the server reply on each
        /// SetUIByCommd that has server data.
        /// </summary>
        private Dictionary<int, string> AwardState = new Dictionary<int, string>();
        /// <summary>
        /// Total spent, as reported by the server. It is shown in the header and as the numerator
        /// of each row's progress label.
        /// </summary>
        private int chongZhiNum =0;
        #region UI
        protected const string n_KaiFuPartBossKeXingItem = "KaiFuPartBossKeXingItem";
        protected const string n_panel = "panel";
        protected const string n_Award = "Award";
        protected const string n_GoodsIcon = "GoodsIcon";


        protected const string n_Gou = "Gou";
        protected const string n_chongZhiNum = "chongZhiNum";
        protected const string n_time = "time";
        protected const string n_GetAwardTime = "GetAwardTime";
        protected const string n_HongDian = "HongDian";
        protected GameObject m_KaiFuPartBossKeXingItem;
        protected GameObject m_GoodsIcon;
        protected GameObject m_Gou;
        protected GameObject M_HongDian;
        protected UIScrollView m_panel;
        protected UIGrid m_Award;
        protected UILabel m_chongZhiNum;
        protected UILabel m_time;
        protected UILabel m_GetAwardTime; 
        #endregion


        public override AldaRix.UIEngine.E_UIWindows_Type UIWinowsType()
		{ 
            return AldaRix.UIEngine.E_UIWindows_Type.E_UIWindow_XinChunXiaoFei;
		}
		
		public override AldaRix.UIEngine.E_UIWindow_Level UIWindowLevel() 
		{ 
			return AldaRix.UIEngine.E_UIWindow_Level.E_UIWindow_Level_NormalTop;
        }

		/// <summary>
		/// On a failed load the window closes instead of binding widgets. Widgets are bound before
		/// the data request so that SetUIByCommd and MainLogic can find m_time, m_chongZhiNum and
		/// m_Award already set.
		/// </summary>
		protected override void InitializeComponent(bool bSuccess)
		{
			if (!bSuccess)
			{
				Close();
				return;
			}
            m_KaiFuPartBossKeXingItem = GetGameObject(n_KaiFuPartBossKeXingItem);
            m_GoodsIcon = GetGameObject(n_GoodsIcon);
            m_panel = GetUIScrollView(n_panel);
            m_Award = GetGrid(n_Award);
            m_chongZhiNum = GetLabel(n_chongZhiNum);
            m_time = GetLabel(n_time);
            m_GetAwardTime = GetLabel(n_GetAwardTime);
            m_Gou = GetGameObject(n_Gou);
			GameInstance.Game.RequestNYInfo(73);
            m_chongZhiNum.gameObject.SetActive(true);
           
           

		}

        protected override void InitializeComponent_Local()
        {
            // Moves the sibling named Sprite of the total label to the fixed local position (100,
            // 95, 0).
            m_chongZhiNum.transform.parent.Find("Sprite").localPosition = new Vector3(100, 95, 0);
        }

        /// <summary>
        /// 刷新已领取项
        /// </summary>
        /// <param name="id"></param>
        private void RefreshSelectItem(int id)
        {
            // Walks every row. The row whose name equals id is redrawn from AwardState, and every
            // other row is only checked for a claimable state. Because of this, isActive ends up
            // true when any row, this one included, can be claimed.
            if (m_Award != null && m_Award.transform.childCount > 0)
            {
                GameObject childObj = null;
                bool isActive = false;
                for (int i = 0; i < m_Award.transform.childCount; i++)
                {
                    childObj = m_Award.transform.GetChild(i).gameObject;
                    
                    // Row names were set to tier ids in MainLogic, so the row is matched by its
                    // name.
                    if (Global.SafeConvertToInt32(childObj.name) == id)
                    {

						GameObject item = childObj;
						TMButton TM_BtnGet= null;
						GameObject yiwgObj =null;
						UILabel ChongZhiNum =null;
						UIGrid goodGrid = null;
						UILabel minZuanShi=null;
						System.String Goods=null;
                        // The header total is rewritten with the current chongZhiNum before the
                        // row is redrawn.
                        m_chongZhiNum.text = string.Format(TMLocalization.Get("STR_LEIJIXIAOFEIZUANSHI2908"), chongZhiNum.ToString());
                        foreach (var item1 in AwardDict)
                        {
                            if (item1.Value.ID == id)
							{//奖励物品表中的钻石数和已经领取的item的钻石信息比较，并设置界面对应领取内容；
                                // MainLogic renamed the button from BtnGet to the tier id, so it
                                // is looked up here by that id.
                                TM_BtnGet = GetTMButton((id).ToString(), item);
                                M_HongDian = GetGameObject(n_HongDian, item);
								minZuanShi = GetLabel("MinZuanShi", item);
								yiwgObj = GetGameObject("yiwancheng", item);
								ChongZhiNum = GetLabel("ChongZhiNumLable", item);
								goodGrid = GetGrid("goodsGou", item);
								item.SetActive(true);
                                string state = "NoActive";
                                if (AwardState.ContainsKey(item1.Value.ID))
                                {
                                    state = AwardState[item1.Value.ID];
                                }
                               
                                Goods = item1.Value.Goods;//传入对应所选值。
                                List <GoodsData> awardGoodsDataList= UIHelper.ParseRewardGoodsList(Goods, 0, int.MaxValue);
                               // For a claimed tier, one check mark per reward good is appended to
                               // goodsGou, matching the icons in the goods grid. For example, a
                               // Goods string that parses to 3 goods adds 3 marks.
                               for (int j = 0; j < awardGoodsDataList.Count; j++)
                               {
                                    if (state == "IsGeted")
                                    {
                                        if (goodGrid)
                                        {
                                            GameObject obj = null;
                                            obj = NGUITools.AddChild(goodGrid.gameObject, m_Gou);
                                            obj.SetActive(true);
                                        }
                                    }
                               }

                                if (goodGrid)
                                {
                                    goodGrid.repositionNow = true;
                                }

                                // This state-to-widget mapping must stay in step with the switch
                                // in MainLogic.
                                switch (state)
                                {
                                    case "NoActive":

                                        TM_BtnGet.gameObject.SetActive(true);
                                        M_HongDian.SetActive(false);
                                        TM_BtnGet.isEnabled = false;
										yiwgObj.SetActive(false);
										ChongZhiNum.gameObject.SetActive(true);
										break;
                                    case "IsActive":
										TM_BtnGet.gameObject.SetActive(true);
                                        M_HongDian.SetActive(true);
										TM_BtnGet.isEnabled = true;
										yiwgObj.SetActive(false);
										ChongZhiNum.gameObject.SetActive(false);
                                        if (!isActive)
                                        {
                                            isActive = true;
                                        }
                                        break;
                                    case "IsGeted":
										TM_BtnGet.gameObject.SetActive(false);
                                        M_HongDian.SetActive(false);
										TM_BtnGet.isEnabled = false;
										yiwgObj.SetActive(true);
										ChongZhiNum.gameObject.SetActive(false);
                                        break;
                                }
                                // Stops scanning AwardDict once the matching tier has been
                                // handled.
                                break;
                            }
                        }

                    }
                    else
                    {
                        foreach (var item1 in AwardDict)
                        {
                            if (item1.Value.ID == Global.SafeConvertToInt32(childObj.name))
                            {
                                string state = "NoActive";
                                if (AwardState.ContainsKey(Global.SafeConvertToInt32(childObj.name)))
                                {
                                    state = AwardState[Global.SafeConvertToInt32(childObj.name)];
                                }
                                if (state == "IsActive")
                                {
                                    if (!isActive)
                                    {
                                        isActive = true;
                                    }
                                }
                                break;
                            }
                        }
                    }
                    // This runs after every row, so the last call, made once all rows are scanned,
                    // carries the final flag: 1 when some tier is claimable, otherwise 0.
                    ActivityTipManager.OnChangeItemCountValue(22053, isActive ? 1 : 0);//红点显示
                }
            }
        }

        /// <summary>
        /// //刷新界面信息
        /// </summary>
        private void MainLogic()
        {
            // Clears the grid first so that a redraw does not stack new rows on the old ones. Then
            // it clones the row template once per AwardDict entry.
            m_Award.ClearListBox();

            GameObject item = null;
            TMButton TM_BtnGet = null;
            GameObject yiwgObj = null;
            UIGrid goodGrid = null;
            UILabel ChongZhiNum = null;
            UIGrid goodGridGou = null;
            UILabel minZuanShi = null;
            System.String Goods = null;

            m_chongZhiNum.text = string.Format(TMLocalization.Get("STR_LEIJIXIAOFEIZUANSHI2908"), chongZhiNum.ToString());
            bool isActive = false; // 是否显示红点状态
            foreach (var item1 in AwardDict)
            {
                item = NGUITools.AddChild(m_Award.gameObject, m_KaiFuPartBossKeXingItem);
                // Both the row and its button are named after the tier id. RefreshSelectItem finds
                // rows by this name, and GetAward_Click parses the button name into the claim id.
                item.name = item1.Value.ID.ToString();
                TM_BtnGet = GetTMButton("BtnGet", item);
                M_HongDian = GetGameObject(n_HongDian, item);
                minZuanShi = GetLabel("MinZuanShi", item);
                TM_BtnGet.name = item1.Value.ID.ToString();
                minZuanShi.text = item1.Value.MinZuanShi.ToString();

                TM_BtnGet.MouseLeftButtonUp = (GameObject obj) =>
                {
                    GetAward_Click(obj);
                };
                yiwgObj = GetGameObject("yiwancheng", item);
                ChongZhiNum = GetLabel("ChongZhiNumLable", item);
                // Progress reads total/threshold. For example, 350 spent against a MinZuanShi of
                // 500 shows "350/500".
                ChongZhiNum.text = chongZhiNum.ToString()+"/"+ item1.Value.MinZuanShi;
                Goods = item1.Value.Goods;

                goodGrid = GetGrid("goods", item);
                goodGridGou = GetGrid("goodsGou", item);
                List<GoodsData> awardGoodsDataList = UIHelper.ParseRewardGoodsList(Goods, 0, int.MaxValue);
                string state = "NoActive";
                if (AwardState.ContainsKey(item1.Value.ID))
                {
                    state = AwardState[item1.Value.ID];
                }
                // Each reward good gets a clickable icon in the goods grid. For a claimed tier, it
                // also gets a matching check mark in goodsGou.
                for (int i = 0; i < awardGoodsDataList.Count; i++)
                {
                    if (state == "IsGeted")
                    {
                        if (goodGridGou)
                        {
                            GameObject obj = null;
                            obj = NGUITools.AddChild(goodGridGou.gameObject, m_Gou);
                            obj.SetActive(true);
                        }
                    }
                    GoodsIcon goodsIcon = GetGoodsIcon(awardGoodsDataList[i]);
                    // goodsIcon is declared inside the loop, so each handler opens the tip for its
                    // own good.
                    goodsIcon.OnMouseButtonUp = (GameObject go) =>
                    {
                        TMTools.ShowTip(goodsIcon, TipTypes.GoodsText, GoodsOwnerTypes.SysGifts, goodsIcon.goodsData);
                    };
                    if (goodGrid)
                    {
                        goodsIcon.SetIconParent(goodGrid.transform);
                    }
                }
                if (goodGrid)
                {
                    goodGrid.repositionNow = true;
                }


                // NoActive shows a disabled button plus the progress label. IsActive shows an
                // enabled button with the red dot and marks the page as claimable. IsGeted hides
                // the button and shows the yiwancheng object.
                switch (state)
                {
                    case "NoActive":
                        TM_BtnGet.gameObject.SetActive(true);
                        M_HongDian.SetActive(false);
                        TM_BtnGet.isEnabled = false;
                        yiwgObj.SetActive(false);
                        ChongZhiNum.gameObject.SetActive(true);
                        break;
                    case "IsActive":
                        TM_BtnGet.gameObject.SetActive(true);
                        M_HongDian.SetActive(true);
                        if (!isActive)
                        {
                            isActive = true;
                        }
                        TM_BtnGet.isEnabled = true;
                        yiwgObj.SetActive(false);
                        ChongZhiNum.gameObject.SetActive(false);
                        break;
                    case "IsGeted":
                        TM_BtnGet.gameObject.SetActive(false);
                        M_HongDian.SetActive(false);
                        TM_BtnGet.isEnabled = false;
                        yiwgObj.SetActive(true);
                        ChongZhiNum.gameObject.SetActive(false);
                        break;
                }

                item.SetActive(true);
            }

            m_Award.Reposition();
            // Starts the staggered row animation once every row exists and the grid has been
            // repositioned.
            StartCoroutine(ShoeItemTweenAnim(), "XinChunXFGiftLogic.ShoeItemTweenAnim");
            // Sets 1 when at least one tier is claimable, otherwise 0.
            ActivityTipManager.OnChangeItemCountValue(22053, isActive ? 1 : 0);//红点显示
        }

        /// <summary>
        /// 逐项播放展开动画
        /// </summary>
        /// <param name="frist"></param>
        /// <returns></returns>
        private System.Collections.IEnumerator ShoeItemTweenAnim(bool frist = false)
        {
            // Collapses every active row to zero height first, so each row stays flat until its
            // own tween plays.
            List<string> strs = new List<string>();
            for (int i = 0; i < m_Award.transform.childCount; i++)
            {
                if (m_Award.transform.GetChild(i).gameObject.activeSelf)
                {
                    strs.Add(m_Award.transform.GetChild(i).name);
                    m_Award.transform.GetChild(i).localScale = new Vector3(1, 0, 1);
                }
            }
            // Names are tier ids sorted as strings, so ids 1, 2 and 10 play in the order 1, 10, 2.
            strs.Sort();
            for (int i = 0; i < strs.Count; i++)
            {
                if (m_Award.transform.FindChild(strs[i]).gameObject.activeSelf)
                {
                    // Each row waits 0.2 s before its TweenScale plays forward. For example, the
                    // fifth row starts after 1 s.
                    yield return new WaitForSeconds(0.2f);
                    m_Award.transform.FindChild(strs[i]).GetComponent<TweenScale>().PlayForward();
                }
            }
        }

        private void GetAward_Click(GameObject obj)
        {
            // The button name is the tier id set in MainLogic. Convert.ToInt32 throws on a name
            // that is not numeric.
            GameInstance.Game.RequestGetNYInfo(73, Convert.ToInt32(obj.name));
        }

        /// <summary>
        /// 领取奖励成功要处理UI显示
        /// </summary>
        /// <param name="getAwardData"></param>
        public void GetAwardResponse(ResNYActivityAwardData getAwardData)
        {
            // A null reply is ignored.
            if (getAwardData != null)
            {
                // resCode 1 is success. Each listed negative code shows its own localized hint,
                // and any other code shows a generic error with the code appended.
                if (getAwardData.resCode == 1)
                {//领取奖励成功，相应项奖励状态变更已领取，领取按钮显示已领取图片
                    // Only a tier already present in AwardState is switched to IsGeted, but the
                    // row is redrawn in either case.
                    if (AwardState.ContainsKey(getAwardData.value))
                    {
                        AwardState[getAwardData.value] = "IsGeted";
                    }
                    RefreshSelectItem(getAwardData.value);
                }
                else if (getAwardData.resCode == -3)
                {
                    Super.HintMainText(TMLocalization.Get("STR_BEIBAOYIMANQINGXIAN2697"));
                    //提示背包已满
                }
                else if (getAwardData.resCode == -4)
                {
                    Super.HintMainText(TMLocalization.Get("STR_GONGNENGWEIKAIQIQING337"));
                    //功能未开启
                }
                else if (getAwardData.resCode == -5)
                {
                    Super.HintMainText(TMLocalization.Get("STR_ZHONGFULINGQULIAOQING469"));
                    //重复领取
                }
                else if (getAwardData.resCode == -8)
                {
                    Super.HintMainText(TMLocalization.Get("STR_BUZAIHUODONGSHIJIAN518"));
                    //不在活动时间
                }
                else if (getAwardData.resCode == -9)
                {
                    Super.HintMainText(TMLocalization.Get("STR_BUMANZULINGQUTIAO340"));
                    //不满足领取条件
                }
                else if (getAwardData.resCode == -10)
                {
                    Super.HintMainText(TMLocalization.Get("STR_SHURUCANSHUCUOWU341"));
                    //输入参数错误 
                }
                else if (getAwardData.resCode == -11)
                {
                    Super.HintMainText(TMLocalization.Get("STR_WEISHANGBANGBUNENGLING342"));
                    //未上榜， 不能领取
                }
                else if (getAwardData.resCode == -12)
                {
                    Super.HintMainText(TMLocalization.Get("STR_BUZAILINGQUDEJIANG343"));
                    //不在领取的奖励当中
                }
                else
                {
                    // For example, resCode -7 shows the generic error text followed by -7.
                    Super.HintMainText(TMLocalization.Get("STR_XITONGCUOWU344") + getAwardData.resCode);
                }
            }
        }

        #region IGameLogic
        public override void Open()
        {
            // An already open window is closed before it is opened again.
            if (isOpen())
            {
                Close();
            }
            m_bIsFullScreenUI = true;
            base.Open();
            m_nWindowAllColse = true;
            LoadUIByPath(UIConst.UI_XinChunXiaoFei);
            OpenForm();
        }

        public override void Close()
        {
            base.Close();
        }

        protected override void OnUILoadFinish(bool bSuccess)
        {
        }


        public void SetUIByCommd(ResNYActivityTotalConsumData ServerData, NewYearTotalConsumeActivityConfig m_data)
        {
            // A null config dictionary keeps the previous AwardDict.
            if (m_data.AwardDict != null)
            {
                AwardDict = m_data.AwardDict;
            }
            // Without server data nothing else changes: the time label, states, total and rows all
            // keep their previous values.
            if (ServerData != null)
            {
                NewYearOpenTime nyoT = Global.Data.GetOpenTime(73);
                if (nyoT != null)
                {
                    // The label is set only when both dates are present, as start-end, each
                    // formatted with the localized pattern. If an open time is found but one of
                    // its dates is empty, the label keeps its old text.
                    if (!(string.IsNullOrEmpty(nyoT.fromDate) || string.IsNullOrEmpty(nyoT.toDate)))
                    {
                        DateTime BeginDate = DateTime.Parse(nyoT.fromDate);
                        DateTime EndDateT = DateTime.Parse(nyoT.toDate);
                        m_time.text = BeginDate.ToString(TMLocalization.Get("STR_NIANYUERISHI385")) + "-" + EndDateT.ToString(TMLocalization.Get("STR_NIANYUERISHI385"));
                    }
                }
                else
                {
                    m_time.text = string.Empty;
                }
                
                //由服务器刷新数据
                AwardState.Clear();
                chongZhiNum = ServerData.nTotalConsum;
                if (ServerData.consumList != null)
                {
                    ResNYActivityTotalConsumInfo getAwardData = null;
                    // Server states map as follows: 0 becomes NoActive, 1 becomes IsActive, 2
                    // becomes IsGeted, and any other value becomes NoActive. Each id must appear
                    // once, since Dictionary.Add throws on a repeated key.
                    for (int i = 0; i < ServerData.consumList.Count; i++)
                    {
                        getAwardData = ServerData.consumList[i];
                        if (getAwardData.state == 0)
                        {
                            AwardState.Add(getAwardData.id, "NoActive");
                        }
                        else if (getAwardData.state == 1)
                        {
                            AwardState.Add(getAwardData.id, "IsActive");
                        }
                        else if (getAwardData.state == 2)
                        {
                            AwardState.Add(getAwardData.id, "IsGeted");
                        }
                        else
                        {
                            AwardState.Add(getAwardData.id, "NoActive");
                        }
                    }
                }
                // Rows are rebuilt only after AwardState and the total have been refreshed.
                MainLogic();
            }
        }

        private void SetParent(GameObject par, GameObject obj)
        {
            // Resets local scale to 1 after reparenting, so the child takes its size from the new
            // parent alone.
            obj.transform.parent = par.transform;
            obj.transform.localScale = new Vector3(1, 1, 1);
        }

        #endregion
    }
}
