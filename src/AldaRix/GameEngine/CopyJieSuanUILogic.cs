/*
 * Shows a dungeon result window. Each ShowJieSuanPanelTypeN entry point builds or adjusts a
 * JieSuanData and passes it with a panel type to ShowJieSuan. ShowJieSuan stores both, picks the
 * button layout, and either opens the window, whose OnUILoadFinish then runs RefreshPanel, or
 * refreshes at once when the window is already open. RefreshPanel fills the win/lose objects,
 * time, item icons, reward counts, player lines and buttons, and for type 5 the arena players. A
 * button click closes the window before running the matching callback from the data.
 */
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;

namespace AldaRix.GameEngine
{
    /// <summary>
    /// 副本结算: the result of a dungeon (win or lose, time, rewards) with one centre button or a
    /// left/right pair whose callbacks the caller gives in the JieSuanData.
    /// </summary>
    public class CopyJieSuanUILogic : TMUIBase
    {
        private const string n_WinObj = "WinObj";
        private const string n_LoseObj = "LoseObj";
        private const string n_TimeLabel = "TimeLabel";
        private const string n_RewardGrid = "RewardGrid";
        private const string n_CenterBtn = "CenterBtn";
        private const string n_LeftBtn = "LeftBtn";
        private const string n_RightBtn = "RightBtn";
        private const string n_AwardGrid = "AwardGrid";
        private const string n_TimeCountDownLb = "TimeCountDownLb";
        private const string n_PlayerInfoGrid = "PlayerInfoGrid";
        private const string n_PlayerInfoItem = "PlayerInfoItem";

        /// <summary>
        /// 奖励的数量: each row (an icon named so, "Obj", with its count's label, "Lb") beside the JieSuanData count it shows
        /// </summary>
        private static readonly string[] AwardNames = { "JinBi", "ZiJin", "JingYan", "MoTie", "ZhanGong", "ChengJiu", "ShengWang", "Brave", "LingJing", "YuanSuFenMo" };

        private JieSuanData m_Data;
        /// <summary>
        /// Panel type of the last ShowJieSuan call; only type 5 changes what is drawn, through
        /// RefreshPlayers.
        /// </summary>
        private int m_PanelType = 0;
        /// <summary>
        /// 1 shows only the centre button and 2 only the left/right pair; ShowJieSuan resets it
        /// from the data.
        /// </summary>
        private int m_BtnState = 1;

        public CopyJieSuanUILogic()
        {
        }

        public override E_UIWindows_Type UIWinowsType()
        {
            return E_UIWindows_Type.E_UIWindow_CopyJieSuanLogic;
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
        }

        public override void Open()
        {
            m_bIsFullScreenUI = false;
            if (isOpen())
            {
                Close();
            }
            base.Open();
            LoadUIByPath(UIConst.UI_COPYJIESUAN_PATH);
            OpenForm();
        }

        protected override void InitializeComponent(bool bSuccess)
        {
            base.InitializeComponent(bSuccess);
            TMButton center = GetTMButton(n_CenterBtn);
            if (center != null)
            {
                center.MouseLeftButtonUp = OnCenterBtnClick;
            }
            TMButton left = GetTMButton(n_LeftBtn);
            if (left != null)
            {
                left.MouseLeftButtonUp = OnLeftBtnClick;
            }
            TMButton right = GetTMButton(n_RightBtn);
            if (right != null)
            {
                right.MouseLeftButtonUp = OnRightBtnClick;
            }
        }

        /// <summary>
        /// Runs once the prefab has loaded and draws whatever ShowJieSuan stored before calling
        /// Open.
        /// </summary>
        protected override void OnUILoadFinish(bool bSuccess)
        {
            RefreshPanel();
        }

        /// <summary>
        /// 按钮状态: 1 the centre button, 2 the left/right pair.
        /// </summary>
        public void SetBtnState(int state)
        {
            // Holds until the next ShowJieSuan, which recomputes the state from the data.
            m_BtnState = state;
            RefreshButtons();
        }

        public void ShowJieSuanPanelType2(JieSuanData data)
        {
            ShowJieSuan(data, 2);
        }

        /// <summary>
        /// 天使神殿结算: 胜负在活动结算数据的IMyAwardParam1(1为胜)
        /// </summary>
        public void ShowJieSuanPanelType3(JieSuanData data)
        {
            // Needs non-null data; a missing ActivityData counts as a loss.
            data.IsWin = data.ActivityData != null && data.ActivityData.IMyAwardParam1 == 1;
            ShowJieSuan(data, 3);
        }

        public void ShowJieSuanPanelType4(JieSuanData data)
        {
            ShowJieSuan(data, 4);
        }

        public void ShowJieSuanPanelType9(JieSuanData data)
        {
            ShowJieSuan(data, 9);
        }

        /// <summary>
        /// 狼魂要塞结算: shown as a plain result with a leave button.
        /// </summary>
        public void ShowJieSuanPanelType9(CopyWolfResultData data)
        {
            JieSuanData d = new JieSuanData();
            // Any non-null result counts as a win; the leave button runs the NPC script with the
            // fixed arguments shown.
            d.IsWin = data != null;
            d.CenterBtnName = TMLocalization.Get("STR_LIKAI86");
            d.OneBtnCallBack = (s) =>
            {
                GameInstance.Game.SpriteRunNPCScript(1000000, 10);
            };
            ShowJieSuan(d, 9);
        }

        public void ShowJieSuanPanelType10(JieSuanData data)
        {
            ShowJieSuan(data, 10);
        }

        /// <summary>
        /// 赤色要塞结算: 胜负在活动结算数据的IMyAwardParam4(1为胜)
        /// </summary>
        public void ShowChiSeYaoSai(JieSuanData data)
        {
            // Works like type 3 but reads IMyAwardParam4 and uses panel type 11.
            data.IsWin = data.ActivityData != null && data.ActivityData.IMyAwardParam4 == 1;
            ShowJieSuan(data, 11);
        }

        public void ShowCastleWarJieSuan(JieSuanData data)
        {
            ShowJieSuan(data, 12);
        }

        private void ShowJieSuan(JieSuanData data, int panelType)
        {
            m_Data = data;
            m_PanelType = panelType;
            // A right-hand callback in the data selects the two-button layout, otherwise the
            // centre button is used. Null data falls to 1, and RefreshPanel then draws nothing.
            m_BtnState = (data != null && data.TwoRightBtnCallBack != null) ? 2 : 1;
            // When the window is closed, Open loads the UI and OnUILoadFinish draws the data
            // later; when it is open, the new data is drawn now.
            if (!isOpen())
            {
                Open();
            }
            else
            {
                RefreshPanel();
            }
        }

        private void RefreshPanel()
        {
            if (m_Data == null)
            {
                return;
            }
            GameObject win = GetGameObject(n_WinObj);
            if (win != null)
            {
                win.SetActive(m_Data.IsWin);
            }
            GameObject lose = GetGameObject(n_LoseObj);
            if (lose != null)
            {
                lose.SetActive(!m_Data.IsWin);
            }
            UILabel time = GetLabel(n_TimeLabel);
            if (time != null)
            {
                // A PassTime of 0 or less leaves the time blank.
                time.text = m_Data.PassTime > 0 ? Global.GetTimeStrBySecEx(m_Data.PassTime) : string.Empty;
            }
            UIGrid grid = GetGrid(n_RewardGrid);
            if (grid != null)
            {
                ReleaseGoodIcons();
                List<GoodsData> rewards = m_Data.ItemRewardList;
                if (rewards != null)
                {
                    for (int i = 0; i < rewards.Count; i++)
                    {
                        // One icon per reward entry; each icon returned is parented to the grid
                        // and laid out by Reposition below.
                        GoodsIcon icon = GetGoodsIcon(rewards[i]);
                        if (icon != null)
                        {
                            icon.SetIconParent(grid.transform);
                        }
                    }
                }
                grid.Reposition();
            }
            RefreshAwards();
            RefreshButtons();
            RefreshPlayers();
        }

        /// <summary>
        /// 奖励的数量 (a count left at -1 was not set: its row hidden), the countdown's name, and the caller's lines
        /// (PlayerInfo: name and number), each cloned from the hidden PlayerInfoItem
        /// </summary>
        private void RefreshAwards()
        {
            // The nums order must match AwardNames: JinBiRewardNum drives "JinBiObj" and
            // "JinBiLb", and so on down to YuanSuFenMoNum.
            int[] nums = { m_Data.JinBiRewardNum, m_Data.ZiJinRewardNum, m_Data.JingYanRewardNum, m_Data.MoTieRewardNum, m_Data.ZhanGongRewardNum,
                m_Data.ChengJiuRewardNum, m_Data.ShengWangRewardNum, m_Data.BraveRewardNum, m_Data.LingJingRewardNum, m_Data.YuanSuFenMoNum };
            for (int i = 0; i < AwardNames.Length; i++)
            {
                GameObject row = GetGameObject(AwardNames[i] + "Obj");
                if (row != null)
                {
                    // -1 marks a count the caller did not set and hides its row, while 0 still
                    // shows as "0".
                    row.SetActive(nums[i] != -1);
                    GetLabel(AwardNames[i] + "Lb", row).text = nums[i].ToString();
                }
            }
            UIGrid awards = GetGrid(n_AwardGrid);
            if (awards != null)
            {
                awards.Reposition();
            }
            UILabel countDown = GetLabel(n_TimeCountDownLb);
            if (countDown != null)
            {
                countDown.text = m_Data.TimeCountDownName;
            }
            UIGrid infoGrid = GetGrid(n_PlayerInfoGrid);
            GameObject item = GetGameObject(n_PlayerInfoItem);
            if (infoGrid == null || item == null)
            {
                return;
            }
            // Earlier lines are destroyed, walking the children from the end; Unity's
            // Object.Destroy completes at the end of the frame.
            for (int i = infoGrid.transform.childCount - 1; i >= 0; i--)
            {
                Object.Destroy(infoGrid.transform.GetChild(i).gameObject);
            }
            // Each clone is activated and given the entry's key as its name and its value as its
            // number, in the collection's enumeration order.
            foreach (KeyValuePair<string, int> info in m_Data.PlayerInfo)
            {
                GameObject line = NGUITools.AddChild(infoGrid.gameObject, item);
                line.SetActive(true);
                GetLabel("NameLb", line).text = info.Key;
                GetLabel("NumLb", line).text = info.Value.ToString();
            }
            infoGrid.Reposition();
        }

        private void RefreshButtons()
        {
            TMButton center = GetTMButton(n_CenterBtn);
            if (center != null)
            {
                center.gameObject.SetActive(m_BtnState == 1);
                // A name is written only when the data gives one; otherwise the button keeps its
                // current text from the prefab or an earlier result.
                if (m_Data != null && !string.IsNullOrEmpty(m_Data.CenterBtnName))
                {
                    center.Text = m_Data.CenterBtnName;
                }
            }
            TMButton left = GetTMButton(n_LeftBtn);
            if (left != null)
            {
                left.gameObject.SetActive(m_BtnState == 2);
                if (m_Data != null && !string.IsNullOrEmpty(m_Data.LeftBtnName))
                {
                    left.Text = m_Data.LeftBtnName;
                }
            }
            TMButton right = GetTMButton(n_RightBtn);
            if (right != null)
            {
                right.gameObject.SetActive(m_BtnState == 2);
                if (m_Data != null && !string.IsNullOrEmpty(m_Data.RightBtnName))
                {
                    right.Text = m_Data.RightBtnName;
                }
            }
        }

        private void OnCenterBtnClick(GameObject go)
        {
            // The callback is read before Close and run after it, so a callback that opens another
            // result or window is not closed again by this click.
            JieSuanCallBack cb = m_Data != null ? m_Data.OneBtnCallBack : null;
            Close();
            if (cb != null)
            {
                // The centre and left buttons pass 1, and the right button passes 2.
                cb(1);
            }
        }

        private void OnLeftBtnClick(GameObject go)
        {
            JieSuanCallBack cb = m_Data != null ? m_Data.TwoLeftBtnCallBack : null;
            Close();
            if (cb != null)
            {
                cb(1);
            }
        }

        private void OnRightBtnClick(GameObject go)
        {
            JieSuanCallBack cb = m_Data != null ? m_Data.TwoRightBtnCallBack : null;
            Close();
            if (cb != null)
            {
                cb(2);
            }
        }
    

        /// <summary>
        /// 个人首领 (组队祭坛) 通关结算: 胜利, 副本的奖励物品, 离开按钮回到原地图
        /// </summary>
        public void ShowJieSuanPanelType13(FuBenTongGuanDataForTeam data)
        {
            JieSuanData d = new JieSuanData();
            d.IsWin = data != null;
            if (data != null && data.GoodsIDList != null)
            {
                for (int i = 0; i < data.GoodsIDList.Count; i++)
                {
                    // One GoodsData with count 1 per listed ID, so an ID listed twice shows two
                    // icons.
                    d.ItemRewardList.Add(new GoodsData { GoodsID = data.GoodsIDList[i], GCount = 1 });
                }
            }
            d.CenterBtnName = TMLocalization.Get("STR_LIKAI86");
            // Same leave callback as the CopyWolfResultData overload.
            d.OneBtnCallBack = (s) =>
            {
                GameInstance.Game.SpriteRunNPCScript(1000000, 10);
            };
            ShowJieSuan(d, 13);
        }

        public void ShowJieSuanPanelType14(JieSuanData data)
        {
            ShowJieSuan(data, 14);
        }

        /// <summary>
        /// 竞技场结算的双方: 自己和对手
        /// </summary>
        public PlayerJingJiMiniData PlayerOne;
        public PlayerJingJiMiniData PlayerTwo;

        /// <summary>
        /// 竞技场结算后的名次变化
        /// </summary>
        public int RankChangeNum;

        /// <summary>
        /// 竞技场(及勇者试炼)结算: 双方的名字、职业与名次，以及自己名次的变化
        /// </summary>
        public void ShowJieSuanPanelType5(JieSuanData data, PlayerJingJiMiniData playerOne, PlayerJingJiMiniData playerTwo, int changeNum)
        {
            // Stored before ShowJieSuan so that RefreshPanel, whether it runs at once or after the
            // UI loads, sees them with m_PanelType already 5.
            PlayerOne = playerOne;
            PlayerTwo = playerTwo;
            RankChangeNum = changeNum;
            ShowJieSuan(data, 5);
            RefreshPlayers();
        }

        private void RefreshPlayers()
        {
            // Any other panel type leaves the arena labels untouched.
            if (m_PanelType != 5)
            {
                return;
            }
            SetPlayerLabels("PlayerOne", PlayerOne);
            SetPlayerLabels("PlayerTwo", PlayerTwo);
            // Looked up at window level, not inside either player block.
            UILabel change = GetLabel("RankChange_Lbl");
            if (change != null)
            {
                // Gains get a plus sign: 3 shows "+3", -2 shows "-2" and 0 shows "0".
                change.text = RankChangeNum > 0 ? "+" + RankChangeNum : RankChangeNum.ToString();
            }
        }

        private void SetPlayerLabels(string root, PlayerJingJiMiniData player)
        {
            GameObject obj = GetGameObject(root);
            if (obj == null)
            {
                return;
            }
            // A missing player hides its whole block.
            obj.SetActive(player != null);
            if (player == null)
            {
                return;
            }
            UILabel name = GetLabel("Name_Lbl", obj);
            if (name != null)
            {
                name.text = player.roleName;
            }
            UILabel rank = GetLabel("Rank_Lbl", obj);
            if (rank != null)
            {
                rank.text = player.ranking.ToString();
            }
            UILabel occ = GetLabel("Occupation_Lbl", obj);
            if (occ != null)
            {
                // occupationId is cast to the Occupation enum to get its display string.
                occ.text = Global.GetOccupationStr((Occupation)player.occupationId);
            }
        }
}
}
