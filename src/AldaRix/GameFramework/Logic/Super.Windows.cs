/*
 * Window, dialog, hint and config helpers for the shared static Super class. Child windows are
 * named and counted by InitChildWindow and are always torn down through CloseChildWindow, which
 * both the by-name overload and the password-window helper reach. ShowDialogBox builds its own
 * label and buttons under the window body, and may run a coroutine on MainGame._current that
 * presses the first button when time runs out. LoadGameConfigs is a coroutine that fills the
 * shared GData in three stages. The caller must drive it with StartCoroutine or by iterating it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using Mellalia.Xml;
using UnityEngine;

namespace AldaRix.GameFramework.Logic
{
    /// <summary>
    /// 子窗口, 对话框, 提示, 游戏主界面和配置的加载
    /// </summary>
    public static partial class Super
    {
        #region 子窗口

        /// <summary>
        /// 居中时子窗口的左边位置
        /// </summary>
        public static int GetChildLeft(int parentWidth, int childWidth)
        {
            // Integer division truncates, and a child wider than its parent is pinned to 0 rather
            // than going negative: parent 800 and child 300 give 250, while child 900 gives -50,
            // which becomes 0.
            return Math.Max(0, (parentWidth - childWidth) / 2);
        }

        /// <summary>
        /// 居中时子窗口的上边位置
        /// </summary>
        public static int GetChildTop(int parentHeight, int childHeight)
        {
            return Math.Max(0, (parentHeight - childHeight) / 2);
        }

        /// <summary>
        /// 新建的子窗口: 以内容的名字命名, 放到最前
        /// </summary>
        public static void InitChildWindow(GChildWindow win, string name)
        {
            if (null == win)
            {
                return;
            }
            win.gameObject.name = string.IsNullOrEmpty(name) ? "ChildWindow" : name;
            // The shared counter goes up once for each window set up here, and nothing in these
            // files lowers it when a window closes.
            GChildWindow.ZZ++;
        }

        /// <summary>
        /// 关闭并去掉子窗口
        /// </summary>
        public static void CloseChildWindow(SpriteSL root, GChildWindow win)
        {
            if (null == win)
            {
                return;
            }
            // The window is hidden first so it disappears at once, because Unity's Destroy only
            // takes effect at the end of the frame.
            win.Visibility = false;
            if (null != root)
            {
                // Detaching from the root stops the root from holding a child that is about to be
                // destroyed; with no root, the object is only destroyed.
                root.Remove(win.gameObject);
            }
            UnityEngine.Object.Destroy(win.gameObject);
        }

        /// <summary>
        /// 按名字关闭子窗口
        /// </summary>
        public static void CloseChildWindow(SpriteSL root, string name)
        {
            if (null == root || string.IsNullOrEmpty(name))
            {
                return;
            }
            // Counting down means that if Remove shifts later children left, the indices not yet
            // visited keep their place, so no match is skipped. Every child with the name is
            // closed, not just the first.
            for (int i = root.Length() - 1; i >= 0; i--)
            {
                GameObject child = root[i];
                if (null != child && child.name == name)
                {
                    GChildWindow win = child.GetComponent<GChildWindow>();
                    if (null != win)
                    {
                        CloseChildWindow(root, win);
                    }
                }
            }
        }

        public static void CloseNoTitleWindow(SpriteSL root, NoTitleWindow win)
        {
            CloseChildWindow(root, win);
        }

        /// <summary>
        /// 对话框: 一段文字和一到两个按钮. 点按钮时DialogBoxReturn为按钮的序号(0, 1), 然后触发ChildWindowClose;
        /// 到showTicks毫秒还没有点时按第一个按钮
        /// </summary>
        public static NoTitleWindow ShowDialogBox(SpriteSL root, int type, string text, int left, int top, int showTicks, string title, string button0, string button1)
        {
            GameObject go = new GameObject("DialogBoxWindow");
            // The dialog is created here and is not pooled, so each call makes a new window. The
            // caller learns the result by reading DialogBoxReturn after the window closes.
            NoTitleWindow win = go.AddComponent<NoTitleWindow>();
            InitChildWindow(win, "DialogBoxWindow");
            win.Left = left;
            win.Top = top;
            // The caller's type is kept in Tag so a close handler can tell which dialog produced
            // the result.
            win.Tag = type;
            if (null != root)
            {
                root.AddChild(go);
            }

            GameObject body = win.BodyPresenter;
            GameObject textObj = new GameObject("Text");
            textObj.transform.parent = body.transform;
            UILabel label = textObj.AddComponent<UILabel>();
            label.text = text;
            win.TitleText = title;
            label.text = text;

            // Each button keeps its position as its return value even when the other is empty:
            // with button0 empty and button1 set, the only button returns 1.
            string[] names = new string[] { button0, button1 };
            for (int i = 0; i < names.Length; i++)
            {
                if (string.IsNullOrEmpty(names[i]))
                {
                    continue;
                }
                // The loop variable is copied, because a C# for-loop variable is shared by every
                // closure made in the loop. Capturing i directly would make every button return 2.
                int ret = i;
                GameObject btn = new GameObject("Button" + i);
                btn.transform.parent = body.transform;
                btn.AddComponent<BoxCollider>();
                GameObject btnText = new GameObject("Label");
                btnText.transform.parent = btn.transform;
                btnText.AddComponent<UILabel>().text = Global.GetLang(names[i]);
                UIEventListener.Get(btn).onClick = delegate (GameObject g)
                {
                    // This guard ignores clicks after the window has already closed, for example
                    // by the timeout or by the other button.
                    if (null == win || !win.isOpen())
                    {
                        return;
                    }
                    win.DialogBoxReturn = ret;
                    win.Close();
                };
            }

            if (showTicks > 0 && null != MainGame._current)
            {
                // showTicks is in milliseconds and WaitForSeconds takes seconds: 5000 becomes 5f.
                // With no running MainGame, or a value of 0 or less, the dialog waits for a click
                // only.
                MainGame._current.StartCoroutine(CloseDialogBoxLater(win, showTicks / 1000f));
            }
            return win;
        }

        private static IEnumerator CloseDialogBoxLater(NoTitleWindow win, float seconds)
        {
            yield return new WaitForSeconds(seconds);
            // If the player answered before the timer ran out, the window is no longer open, so
            // the earlier answer is kept and not overwritten with 0.
            if (null != win && win.isOpen())
            {
                win.DialogBoxReturn = 0;
                win.Close();
            }
        }

        /// <summary>
        /// 打开一个全屏的窗口时隐藏主界面, 关闭时再显示
        /// </summary>
        public static void SwitchSelfWindowAndMainUI(GameObject selfWindow, bool showMainUI)
        {
            MainUILogic mainUI = GameUIFrameLogic.GetInstance().m_MainUILogic;
            if (null != mainUI && mainUI.isOpen())
            {
                // The main UI is only toggled when it is already open, so this call never opens it
                // by itself.
                mainUI.SetVisibleState(showMainUI);
            }
            if (null != selfWindow && showMainUI)
            {
                // Showing the main UI again also deactivates the caller's full-screen window, so
                // the pair stays mutually exclusive. With showMainUI false, selfWindow is left as
                // it is.
                selfWindow.SetActive(false);
            }
        }

        /// <summary>
        /// 关闭切换地图时的加载界面
        /// </summary>
        public static void HideChangingMapWindow(SpriteSL root)
        {
            TMUIBase ui = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_LoadingMapUI);
            if (null != ui && ui.isOpen())
            {
                ui.Close();
            }
        }

        /// <summary>
        /// 关闭二级密码验证窗口
        /// </summary>
        public static void CloseVerifySecondPasswordWindow()
        {
            if (null != GameAppRoot.m_MainGame)
            {
                // The window may sit under either stage, so both are searched by name.
                CloseChildWindow(GameAppRoot.m_MainGame.Stage, "VerifySecondPasswordWindow");
                CloseChildWindow(GameAppRoot.m_MainGame.NewStage, "VerifySecondPasswordWindow");
            }
        }

        #endregion 子窗口

        #region 消息框

        /// <summary>
        /// 当前打开的带回调的消息框(没有时为null)
        /// </summary>
        public static MessageBoxPart m_MessageBoxPart = null;

        /// <summary>
        /// 消息框(位置, 大小, 透明度和偏移由消息框自己决定)
        /// </summary>
        public static void ShowMessageBox(SpriteSL root, int type, string title, string text, int left, int top, int width, int height, double alpha, Vector3 offset)
        {
            DalbeNo.MessageBoxStyle1(text, null, false);
        }

        #endregion 消息框

        #region 提示

        /// <summary>
        /// 系统提示的向导窗口是否可以显示(玩家没有选择"不再提示")
        /// </summary>
        public static bool CanShowSystemWizard(int wizardIndex)
        {
            // An index outside the 32-slot MessageBoxIsHint array has no stored choice and counts
            // as still showing. Index 40 returns true, and so does -1.
            if (wizardIndex < 0 || wizardIndex >= MessageBoxIsHint.Length)
            {
                return true;
            }
            // A value of 0 means the player has not chosen "don't show again"; any other value
            // suppresses the wizard.
            return MessageBoxIsHint[wizardIndex] == 0;
        }

        /// <summary>
        /// 屏幕中间的BOSS提示, 显示seconds秒
        /// </summary>
        public static void HintBossText(string text, float seconds)
        {
            BossTipLogic bossTip = GameUIFrameLogic.GetInstance().m_BossTipLogic;
            if (null == bossTip || string.IsNullOrEmpty(text))
            {
                return;
            }
            // The tip window is opened on demand, so the caller only needs to supply the text and
            // duration.
            if (!bossTip.isOpen())
            {
                bossTip.Open();
            }
            bossTip.RefreshUI(text, seconds);
        }

        /// <summary>
        /// 结束自动挂机
        /// </summary>
        public static void HintEndAutoFight(bool showHint = true)
        {
            // Each part of the chain is checked so this can run before a game scene exists, for
            // example at login.
            if (null != Global.Data && null != Global.Data.GameScene && Global.IsAutoFighting())
            {
                Global.Data.GameScene.CancelAutoFight(0, true);
            }
            if (showHint)
            {
                // The hint is shown even when no auto-fight was running, unless showHint is false.
                HintMainText(Global.GetLang("自动战斗已结束"));
            }
        }

        /// <summary>
        /// 系统消息框中的提示(聊天的系统频道)
        /// </summary>
        public static void AddPersonalHintText(GameInfoTextItem item)
        {
            if (null == item || string.IsNullOrEmpty(item.TextMsg))
            {
                return;
            }
            ChatUILogic.AddSystemChatMessage(item.TextMsg, ENUM_ChatChannel.System);
        }

        /// <summary>
        /// 游戏信息的颜色(ARGB): 错误红色, 重要橙色, 其他白色
        /// </summary>
        public static uint GetGameInfoTextItemColor(GameInfoTextItem item)
        {
            if (null == item)
            {
                // The top byte is alpha, so every color here is fully opaque. A null item gets the
                // same white as an ordinary one.
                return 0xFFFFFFFF;
            }
            switch (item.GameInfoTypeIndex)
            {
                case GameInfoTypeIndexes.Error:
                    return 0xFFFF0000;
                case GameInfoTypeIndexes.Hot:
                    return 0xFFFFA500;
            }
            return 0xFFFFFFFF;
        }

        /// <summary>
        /// 系统自动发的聊天(省电模式等处随机显示一条), 由AutoSystemChatMgr读入
        /// </summary>
        public static string[] AutoSystemChatItemsArray = null;

        /// <summary>
        /// 完成任务后开启了新系统时, 打开新功能预告
        /// </summary>
        public static void AddMainMenuUISystemNaviBox(SpriteSL bottomMenu, int taskID, int triggerCondition)
        {
            AldaRix.Common.ListView<SystemOpenVO> list = ConfigVO<SystemOpenVO>.Instance.GetDataList();
            for (int i = 0; i < list.Count; i++)
            {
                // A config row matches only when both the trigger kind and its parameter equal the
                // completed task. The first match opens the preview, and the method returns at
                // once, so later rows are not checked.
                if (list[i].TriggerCondition == triggerCondition && list[i].TimeParameters == taskID)
                {
                    GongNengYuGaoUILogic yuGao = GameUIFrameLogic.GetInstance().m_iGongNengYuGaoUILogic;
                    if (null != yuGao && !yuGao.isOpen())
                    {
                        yuGao.Open();
                    }
                    return;
                }
            }
        }

        #endregion 提示

        #region 其他

        /// <summary>
        /// 等级礼包: 已达到等级的礼包个数, 没有时为0
        /// </summary>
        public static long CanOpenUpLevelGiftBag()
        {
            if (null == Global.Data || null == Global.Data.roleData)
            {
                return 0;
            }
            long count = 0;
            AldaRix.Common.ListView<FuLiLevelVO> list = ConfigVO<FuLiLevelVO>.Instance.GetDataList();
            for (int i = 0; i < list.Count; i++)
            {
                // Every config row at or below the role's level is counted: rows for levels 10, 20
                // and 30 with a role at level 25 give 2.
                if (list[i].level <= Global.Data.roleData.Level)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// 防沉迷(实名认证)页面的地址(启动参数fangchenmiurl)
        /// </summary>
        public static string GetFangChenMiURL()
        {
            // With the parameter missing, this returns an empty string, which ExternalNavigateURL
            // ignores.
            return GetXapParamByName("fangchenmiurl", string.Empty);
        }

        /// <summary>
        /// 用外部浏览器打开网页
        /// </summary>
        public static void ExternalNavigateURL(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return;
            }
            Application.OpenURL(url);
        }

        /// <summary>
        /// 进入游戏地图: 建立游戏区域(PlayZone), 已有时重新显示
        /// </summary>
        public static void ShowGameManager(SpriteSL root)
        {
            PlayZone playZone = PlayZone.GetInstance();
            if (null != playZone)
            {
                // The existing zone is only reactivated, so whatever state it holds survives
                // leaving and re-entering the map.
                playZone.gameObject.SetActive(true);
                return;
            }
            GameObject go = new GameObject("PlayZone");
            if (null != root)
            {
                root.AddChild(go);
            }
            go.AddComponent<PlayZone>();
        }

        #endregion 其他

        #region 剧情动画

        private static CgController s_CgCtrl = null;

        /// <summary>
        /// 剧情动画(CG)的播放
        /// </summary>
        public static CgController CgCtrl
        {
            get
            {
                // The controller is built on first access and reused for the life of the process.
                if (null == s_CgCtrl)
                {
                    s_CgCtrl = new CgController();
                }
                return s_CgCtrl;
            }
        }

        #endregion 剧情动画

        #region 更新和配置

        private static UpdateGame s_UpdateGame = null;

        /// <summary>
        /// 登录前的灰度更新(没有时为null)
        /// </summary>
        public static UpdateGame GetUpdateGameInstance
        {
            get { return s_UpdateGame; }
        }

        /// <summary>
        /// After this, GetUpdateGameInstance returns null until ShowLoginGrayUpdate makes a new
        /// instance.
        /// </summary>
        public static void SetUpdateGameToNull()
        {
            s_UpdateGame = null;
        }

        /// <summary>
        /// 登录前检查灰度更新, 检查完(或更新完)后执行nextStep
        /// </summary>
        public static void ShowLoginGrayUpdate(SpriteSL root, Action nextStep)
        {
            // Each call replaces any earlier instance. nextStep is stored on the updater, so the
            // login flow continues when the updater calls it.
            s_UpdateGame = new UpdateGame();
            s_UpdateGame.NextStep = nextStep;
        }

        /// <summary>
        /// 读入游戏的配置: 升级经验, 转生经验比例, 各地图的传送点
        /// </summary>
        /// <param name="reload">重新读入(更新资源后)</param>
        public static IEnumerator LoadGameConfigs(bool reload)
        {
            if (reload)
            {
                // Cached XML is cleared on reload so that updated resource files are read again
                // and not served from the cache.
                XmlManager.ClearPartXml();
            }

            GData data = GData;
            XElement expXml = XmlManager.GetGameResXml("Config/Experience.xml");
            if (null != expXml)
            {
                List<XElement> rows = expXml.Elements();
                int maxLevel = 0;
                for (int i = 0; i < rows.Count; i++)
                {
                    // The first pass finds the highest level, so the array can be indexed directly
                    // by level without resizing.
                    maxLevel = Math.Max(maxLevel, rows[i].GetAttributeInt("Level", 0));
                }
                // Rows for levels 1 to 3 give an array of length 4. Index 0 stays 0 unless a row
                // has Level 0, or a row lacks the attribute and defaults to it.
                long[] exps = new long[maxLevel + 1];
                for (int i = 0; i < rows.Count; i++)
                {
                    int level = rows[i].GetAttributeInt("Level", 0);
                    // A negative level would be out of range for the array, so such rows are
                    // skipped. With duplicate levels, the last row wins.
                    if (level >= 0)
                    {
                        exps[level] = rows[i].GetAttributeLong("Experience", 0);
                    }
                }
                data.LevelUpExperienceList = exps;
            }
            else if (null == data.LevelUpExperienceList)
            {
                data.LevelUpExperienceList = new long[0];
            }
            // Yielding between stages spreads the parsing over frames instead of stalling one.
            yield return null;

            XElement proportionXml = XmlManager.GetGameResXml("Config/ChangeLifeExp.xml");
            if (null != proportionXml)
            {
                // The old table is cleared only when the file was found, so a missing file leaves
                // the previous proportions in place.
                data.LevelUpExpProportionList.Clear();
                List<XElement> rows = proportionXml.Elements();
                for (int i = 0; i < rows.Count; i++)
                {
                    // Rows are keyed by rebirth ID, and a row without ExpProportion counts as 1.0.
                    // Duplicate IDs keep the last row.
                    data.LevelUpExpProportionList[rows[i].GetAttributeInt("ChangeLifeID", 0)] = rows[i].GetAttributeDouble("ExpProportion", 1.0);
                }
            }
            yield return null;

            Dictionary<int, MapTeleports> teleportsDict = new Dictionary<int, MapTeleports>();
            foreach (KeyValuePair<int, SettingMapVO> pair in ConfigVO<SettingMapVO>.Instance.GetData())
            {
                // Maps without a teleports.xml are left out of the dictionary rather than given an
                // empty entry.
                XElement xml = XmlManager.GetGameMapSettingsXml(pair.Key, "teleports.xml");
                if (null == xml)
                {
                    continue;
                }
                MapTeleports mapTeleports = new MapTeleports();
                mapTeleports.MapCode = pair.Key;
                List<XElement> rows = xml.Elements();
                for (int i = 0; i < rows.Count; i++)
                {
                    MapTeleportItem item = new MapTeleportItem();
                    // Key and To default to -1 when absent, while missing coordinates default to
                    // 0.
                    item.TeleportKey = rows[i].GetAttributeInt("Key", -1);
                    item.TeleportPos = new AldaRix.Drawing.Point(rows[i].GetAttributeInt("X", 0), rows[i].GetAttributeInt("Y", 0));
                    item.ToMapID = rows[i].GetAttributeInt("To", -1);
                    item.ToMapPos = new AldaRix.Drawing.Point(rows[i].GetAttributeInt("ToX", 0), rows[i].GetAttributeInt("ToY", 0));
                    mapTeleports.TeleportsList.Add(item);
                }
                teleportsDict[pair.Key] = mapTeleports;
            }
            // The dictionary is built locally and assigned whole, so readers never see a
            // half-filled table, and maps dropped from the config disappear on reload.
            data.MapTeleportsDict = teleportsDict;
            yield return null;
        }

        #endregion 更新和配置
    }
}
