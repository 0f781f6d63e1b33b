/*
 * Core part of the static Super facade: shared game data access, launch parameters, screen hints,
 * a network-waiting flag, message boxes and the login screens. Most methods fetch a window from
 * GameUIFrameLogic's singleton and open it, doing nothing when it is absent.
 * OnGameServerLoginSuccess reads the chosen server from the launch parameters through
 * GetXapParamByName, builds the line data and moves on to role selection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;

namespace AldaRix.GameFramework.Logic
{
    /// <summary>
    /// 游戏的总入口: 常用的提示, 等待框, 各个主要界面的打开, 以及游戏数据(GData)
    /// </summary>
    public static partial class Super
    {
        #region 数据

        /// <summary>
        /// 游戏数据, 与Global.Data是同一个对象
        /// </summary>
        public static GData GData
        {
            get
            {
                // The data object is created on first access, so callers can reach it before login
                // without a null check.
                if (null == Global.Data)
                {
                    Global.Data = new GData();
                }
                return Global.Data;
            }
        }

        /// <summary>
        /// 界面的根容器
        /// </summary>
        public static SpriteSL MainWindowRoot
        {
            // The root is null until the main game object exists, and callers pass it on to
            // methods that accept null.
            get { return (null != GameAppRoot.m_MainGame) ? GameAppRoot.m_MainGame.NewStage : null; }
        }

        /// <summary>
        /// 连接游戏服务器失败(回到登录界面时设置)
        /// </summary>
        public static bool ConnectToGameServerFailed = false;

        /// <summary>
        /// 各种消息框"不再提示"的选择: 0 仍提示, 1 不再提示
        /// </summary>
        public static int[] MessageBoxIsHint = new int[32];

        /// <summary>
        /// 读取启动参数(服务器列表, 端口等), 没有时返回默认值
        /// </summary>
        public static string GetXapParamByName(string name, string defVal = "")
        {
            string value = null;
            // The default is returned when the parameter table is absent, the name is empty, the
            // key is missing or the stored value is null. An empty stored value is returned as is.
            if (null != Global.RootParams && !string.IsNullOrEmpty(name) && Global.RootParams.TryGetValue(name, out value) && null != value)
            {
                return value;
            }
            return defVal;
        }

        #endregion 数据

        #region 提示

        /// <summary>
        /// 在屏幕中间飘一条提示
        /// </summary>
        public static void HintMainText(string text, int hintType = 0, MainHintLogic.HintIconType iconType = MainHintLogic.HintIconType.Goods, int goodsID = -1, int goodsCount = -1)
        {
            // Empty text is dropped before logging, so no blank entry is written.
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            MUDebug.Log("HintMainText: " + text);
            MainHintLogic hint = GameUIFrameLogic.GetInstance().m_MainHintLogic;
            if (null != hint)
            {
                hint.AddHintText(text, hintType, iconType, goodsID, goodsCount);
            }
        }

        /// <summary>
        /// 带图标的提示
        /// </summary>
        public static void HintMainText(string text, MainHintLogic.HintIconType hintType)
        {
            // Passes hint type 0 and uses the given icon, keeping the default goods ID and count.
            HintMainText(text, 0, hintType);
        }

        private static int s_NetWaitingCount = 0;
        private static string s_NetWaitingText = null;

        /// <summary>
        /// 是否正在显示网络等待
        /// </summary>
        public static bool IsNetWaiting
        {
            get { return s_NetWaitingCount > 0; }
        }

        public static string NetWaitingText
        {
            get { return s_NetWaitingText; }
        }

        /// <summary>
        /// 显示网络等待(请求发出后等服务器回复), HideNetWaiting关闭
        /// </summary>
        /// <param name="canCancel">是否可点击取消</param>
        public static void ShowNetWaiting(string text = null, bool canCancel = false)
        {
            // The count is set to 1 rather than incremented, so one HideNetWaiting ends every
            // earlier ShowNetWaiting. Showing twice and hiding once leaves IsNetWaiting false. The
            // text is the one from the last call.
            s_NetWaitingCount = 1;
            s_NetWaitingText = text;
            MUDebug.Log("ShowNetWaiting: " + (text ?? string.Empty));
        }

        /// <summary>
        /// 断线重连时的网络等待
        /// </summary>
        public static void ShowReconnectNetWaiting()
        {
            ShowNetWaiting(TMLocalization.Get("STR_ZHENGZAILIANJIEYOUXI3442"), false);
        }

        public static void HideNetWaiting()
        {
            s_NetWaitingCount = 0;
            s_NetWaitingText = null;
        }

        /// <summary>
        /// 缺少某种货币或物品时的获取途径界面
        /// </summary>
        public static void ShowGuideWindow(int guideType, DPSelectedItemEventHandler callback = null, string customLinkIDs = "", string customTitle = "")
        {
            BaodianUILogic ui = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_BaodianGuide) as BaodianUILogic;
            if (null == ui)
            {
                return;
            }
            // The window is opened before it is configured. Null link IDs or title are passed on
            // as empty strings.
            ui.Open();
            ui.SetWindowType(guideType, customLinkIDs ?? string.Empty, customTitle ?? string.Empty, callback);
        }

        public static void ShowGuideWindow(BaodianUILogic.GuideType guideType, DPSelectedItemEventHandler callback = null, string customLinkIDs = "", string customTitle = "")
        {
            // The enum is passed on as its underlying integer value.
            ShowGuideWindow((int)guideType, callback, customLinkIDs, customTitle);
        }

        #endregion 提示

        #region 消息框

        /// <summary>
        /// 消息框: 标题, 内容; 其余参数(类型, 位置和大小, 是否模态)由消息框自己决定
        /// </summary>
        public static void ShowMessageBoxEx(SpriteSL root, int type, string title, string text, int left = -1, int top = -1, int width = -1, int height = -1, bool modal = true)
        {
            DalbeNo.MessageBoxStyle1(text, null, false);
        }

        /// <summary>
        /// 带按钮的消息框, 点第i个按钮时回调的ID为i
        /// </summary>
        public static void ShowMessageBoxEx(string title, string text, DPSelectedItemEventHandler handler, string[] buttons)
        {
            // The part is stored as the current callback box, replacing any earlier one, so
            // SelectButton can reach its handler.
            MessageBoxPart part = new MessageBoxPart();
            part.Title = title;
            part.Text = text;
            part.Buttons = buttons;
            part.Handler = handler;
            m_MessageBoxPart = part;

            // Only the first two entries are ever used, and missing ones become empty names.
            string okName = (null != buttons && buttons.Length > 0) ? buttons[0] : string.Empty;
            string noName = (null != buttons && buttons.Length > 1) ? buttons[1] : string.Empty;
            UIEventListener.VoidDelegate okdel = delegate (GameObject go)
            {
                part.SelectButton(0);
            };
            if (null == buttons || buttons.Length < 2)
            {
                // With fewer than two buttons, a single-button box is shown, and its button
                // reports index 0.
                part.MsgBox = DalbeNo.MessageBoxStyle1(text, okdel, true);
                return;
            }
            UIEventListener.VoidDelegate canceldel = delegate (GameObject go)
            {
                part.SelectButton(1);
            };
            // With two or more buttons, confirm reports 0 and cancel reports 1, matching their
            // positions in the array.
            part.MsgBox = DalbeNo.MessageBox(text, okdel, canceldel, okName, noName);
        }

        /// <summary>
        /// 只有一个按钮的消息框
        /// </summary>
        public static void ShowMessageBoxEx(string title, string text, DPSelectedItemEventHandler handler, string button)
        {
            // The single name is wrapped in an array, which takes the one-button path.
            ShowMessageBoxEx(title, text, handler, new string[] { button });
        }

        #endregion 消息框

        #region 登录

        /// <summary>
        /// 平台登录界面(从游戏中退出时也用)
        /// </summary>
        public static LoginLogic platformLogin = null;

        /// <summary>
        /// 账号登录界面: 游戏自己的账号登录(登录方式"0")
        /// </summary>
        public static void ShowUserLogin(SpriteSL root)
        {
            LoginLogic login = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_LoginUI) as LoginLogic;
            if (null != login)
            {
                // The login type is set before Open, so the window starts in account-login mode.
                login.m_GameLoginType = LoginLogic.LoginType.TM_Login;
                login.Open();
            }
        }

        /// <summary>
        /// 平台登录界面
        /// </summary>
        /// <param name="reLogin">是否是退出游戏后重新登录</param>
        public static LoginLogic ShowPlatformUserLogin(SpriteSL root, bool reLogin)
        {
            LoginLogic login = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_LoginUI) as LoginLogic;
            if (null != login)
            {
                login.m_GameLoginType = LoginLogic.LoginType.PlatformUser_Login;
                login.Open();
            }
            // The field is assigned even when the lookup failed, so it may become null.
            platformLogin = login;
            return login;
        }

        /// <summary>
        /// 选择角色界面(连接游戏服务器)
        /// </summary>
        public static void ShowRoleManager(SpriteSL root)
        {
            RoleManagerUILogic roleManager = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_RoleManagerUI) as RoleManagerUILogic;
            if (null != roleManager)
            {
                roleManager.Open();
            }
        }

        /// <summary>
        /// 登录服务器验证通过, 进入选择角色
        /// </summary>
        public static void OnGameServerLoginSuccess()
        {
            ConnectToGameServerFailed = false;
            // 选中的区(LoginGame写入启动参数serverip, gameport)就是要连的游戏服务器
            Global.CurrentListData = new LineData();
            Global.CurrentListData.GameServerIP = GetXapParamByName("serverip", string.Empty);
            // A missing or non-numeric port turns into a number through SafeConvertToInt32. The
            // default "0" gives port 0.
            Global.CurrentListData.GameServerPort = Global.SafeConvertToInt32(GetXapParamByName("gameport", "0"));
            // 区的线路: 只有这一条
            Global.LineDataList = new List<LineData>() { Global.CurrentListData };
            // Role selection opens under the stage root, which is null until the main game exists.
            ShowRoleManager(MainWindowRoot);
        }

        #endregion 登录
    }
}
