/*
 * Shows a loading window with a localized label while a coroutine gets the game ready for login.
 * The coroutine preloads skeletons and shared bundles, reads the packaged and persisted version
 * tables, and fills Global.RootParams and the Context and Global settings from them. It then
 * downloads four platform resource bundles, loads the game configs and loads the login map scene.
 * Each yield waits for its download or load before the next step, and later steps read state set
 * by earlier ones, such as LogicResDownload.NetVersionXML and Context.ResVersion. At the end the
 * window closes itself and hands over to the login screen that the login mode selects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using static AldaRix.GameEngine.Network.GameInstance;
using AldaRix.UIEngine;
using UnityEngine;
using Server.Tools;
using Mellalia.Xml;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;
namespace AldaRix.GameEngine
{
    public class UpdateUILogic : TMUIBase
    {
        /// <summary>
        /// Name of the widget that GetLabel looks up in the loaded update UI.
        /// </summary>
        private const string Label = "Label";
        private UILabel m_Label;
        public UpdateUILogic()
        {
            
        }
        public override E_UIWindows_Type UIWinowsType()
        {
            return E_UIWindows_Type.E_UIWindows_UpdateUI;
        }

        /// <summary>
        /// Opening again while already open closes the current window first, so it is loaded and
        /// shown from scratch.
        /// </summary>
        public override void Open()
        {
            if (isOpen())
                Close();

            base.Open();

            LoadUIByPath(UIConst.UI_UPDATE_PATH);

            OpenForm();
           
            // The coroutine runs on the main game object, not on this window, so it keeps going
            // after Close is called near its end.
            GameAppRoot.m_MainGame.StartCoroutine(InitGame());
        }

        /// <summary>
        /// On a failed load the window closes and no label is looked up; on success the label is
        /// fetched and its text set.
        /// </summary>
        protected override void InitializeComponent(bool bSuccess)
        {
            if (!bSuccess)
            {
                Close();
                return;
            }

            m_Label = GetLabel(Label);
            Show();
        }

        protected override void OnUILoadFinish(bool bSuccess)
        {
        }

        public override void Close()
        {
            base.Close();
            // Clears the frame's reference to this window so it is no longer treated as the live
            // update UI.
            GameUIFrameLogic.GetInstance().m_iUpdateUILogic = null;
        }

        void Show()
        {
            // Show can run before a label was found, so a missing widget is skipped instead of
            // throwing.
            if(m_Label!=null)
            {
                m_Label.text = TMLocalization.Get("STR_ZAIRUYOUXIZHONG1641");
            }
        }

        IEnumerator InitGame()
        {
            yield return RoleSkeletonManager.PreLoadSkeleton();
            yield return MainGame._current.LoadShareBundle();
            if (!Logic.LGQualityManager.LowMem)
                yield return MainGame._current.LoadEffectShareBundle();
            MUDebug.Log("111111111");
            // The network version table is read from the packaged version.xml only when nothing
            // has set it yet; its bytes are decrypted and then parsed as UTF-8 XML.
            if ( LogicResDownload.NetVersionXML == null)
            {
                WWW version = new WWW(PathUtils.GetWWWPath(PathUtils.SteamingAssetsPath_DontUseThis("version.xml")));
                yield return version;
                // On a request error the table stays null and the error is only logged; the later
                // steps still run and read from it.
                if ( !string.IsNullOrEmpty(version.error) )
                {
                    MUDebug.LogError(version.error);
                }
                else
                {
                    string xmlStr = Global.GetUTF8StringFromBytes(Program.DecryptSceneData(version.bytes));
                    XElement root = XElement.Parse(xmlStr);
                    if( root != null )
                        LogicResDownload.NetVersionXML = root;
                }
            }

            // 数据目录里的版本表: 更新包解压出的version.xml, 没有更新过时没有
            string localVersion = PathUtils.GetPersistentPath("version.xml");
            // When no persisted version.xml exists, VersionXml is set to null rather than keeping
            // an earlier value.
            LogicResDownload.VersionXml = File.Exists(localVersion) ? XElement.Parse(Global.GetUTF8StringFromBytes(File.ReadAllBytes(localVersion))) : null;
            // CDN资源的下载(地址是启动设置的URL)
            MainGame._current.gameObject.AddComponent<DownLoadAssestManager>();

            //初始化网路配置参数
            InitRootParams();

            //初始化其他参数
            InitParams();

            // 服务器上有更新的资源版本时也更新: 它的更新包清单(ZIP/ZIPIndex.xml)里每个包的ID是这个包带来的版本
            WWW zipIndex = new WWW(string.Format(UpdateZipManager.PRE_HTTP_URL, LogicResDownload.ReadXmlConfigStr(LogicResDownload.NetVersionXML, string.Empty, "URL"), "ZIPIndex.xml", Context.ResVersion));
            // InitParams has already set Context.ResVersion, which this request URL uses.
            yield return zipIndex;
            // If the index request fails, IsFenBao keeps the value that InitParams gave it.
            if (string.IsNullOrEmpty(zipIndex.error))
            {
                List<XElement> files = XmlManager.GetXElementList(XElement.Parse(Global.GetUTF8StringFromBytes(zipIndex.bytes)), "File");
                for (int i = 0; i < files.Count; i++)
                {
                    // The OR keeps the flag true once any package ID is above the current version;
                    // with ResVersion 5 and IDs 3 and 6 the flag ends up true.
                    LogicResDownload.IsFenBao |= Global.SafeConvertToInt32(new UpdateIndexVo(files[i]).FileID) > Context.ResVersion;
                }
            }

            // The four bundles below load one after another. A failed download is logged and
            // skipped, so the remaining bundles and the config load still run.
            string url = PathUtils.WebPath(StringUtil.substitute("GameSite/{0}/{1}", Global.Data.GamePingTaiID, "GameRes_VO.unity3d"));
            WWW www = new WWW(url);
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                MUDebug.LogError(www.error);
            }
            else
            {
                AssetBundleManager.AddAssetBundle("GameRes_VO", www.assetBundle);
            }
             
            url = PathUtils.WebPath(StringUtil.substitute("GameSite/{0}/{1}", Global.Data.GamePingTaiID, "GameRes.unity3d"));
            www = new WWW(url);
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                MUDebug.LogError(www.error);
            }
            else
            {
                AssetBundleManager.AddAssetBundle("GameRes", www.assetBundle);
            }

            // The two isolated bundles come from a folder chosen by Context.IsolateResID, which
            // InitParams reads with a default of "1".
            url = PathUtils.WebPath(StringUtil.substitute("GameSite/{0}/ServerRes/{1}/{2}", Global.Data.GamePingTaiID, Context.IsolateResID, "IsolateRes.unity3d"));
            www = new WWW(url);
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                MUDebug.LogError(www.error);
            }
            else
            {
                AssetBundleManager.AddAssetBundle("IsolateRes", www.assetBundle);
            }

            url = PathUtils.WebPath(StringUtil.substitute("GameSite/{0}/ServerRes/{1}/{2}", Global.Data.GamePingTaiID, Context.IsolateResID, "IsolateRes_VO.unity3d"));
            www = new WWW(url);
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                MUDebug.LogError(www.error);
            }
            else
            {
                AssetBundleManager.AddAssetBundle("IsolateRes_VO", www.assetBundle);
            }

            // Game configs load only after all four bundle requests have finished, whether or not
            // they succeeded.
            yield return MainGame._current.StartCoroutine(Super.LoadGameConfigs(false));
            
            InitFilterFields();

            // The map download starts here and is waited on later, so it overlaps the notch-screen
            // and APM setup below.
            WWW mapWWW = new WWW(PathUtils.WebPath(string.Format("Map/{0}", "000a_denglu.unity3d")));

            if (!Context.IsHaiwai)
                AuroraSdk.m_enable = ShareManager.LuncherOpen;
                
            NotchScreenSolution.Instance.Init();
            NotchScreenSolution.Instance.ClearListener();
            NotchScreenSolution.Instance.SetOrientationListener(MainGame.OnScreenOrientationChange);

            CubeApmAgent.MarkLoadlevel("000a_denglu.unity3d");

            yield return mapWWW;
            if (!string.IsNullOrEmpty(mapWWW.error))
            {
                MUDebug.Log(string.Format("Loading URL error:{0}", mapWWW.error));
            }
            else if (mapWWW.assetBundle != null)
            {
                Global.Login3DBakMapLoader = mapWWW.assetBundle;
            }
            else
            {
                byte[] decryptDate = Program.DecryptSceneData(mapWWW.bytes);
                AssetBundleCreateRequest abCR = AssetBundle.LoadFromMemoryAsync(decryptDate);
                yield return abCR;
                Global.Login3DBakMapLoader = abCR.assetBundle;
            }
            //处理快速登录加载黑屏问题
            Global.MainCamera.transform.localPosition = new Vector3(-0.13f, 0.2f, 69.2f);
            Global.MainCamera.transform.localRotation =Quaternion.Euler(0,180,0);
            Global.MainCamera.nearClipPlane = 0.01f;
            Global.MainCamera.farClipPlane = 80.0f;
            Global.MainCamera.fieldOfView = 22;
            // The camera is placed before the scene loads, so the login map is first drawn from
            // this fixed pose.
            UnityEngine.SceneManagement.SceneManager.LoadScene("000a_denglu");
            // LoadScene completes on a later frame, so waiting one frame lets the new scene be in
            // place before the screen listener is set up again and the load is marked complete.
            yield return null;
            
			NotchScreenSolution.Instance.Init();
			NotchScreenSolution.Instance.ClearListener();
			NotchScreenSolution.Instance.SetOrientationListener(MainGame.OnScreenOrientationChange);
            
            CubeApmAgent.MarkLoadlevelCompleted();
            Close();
			
			
            // Mode "0" opens the game's own login screen; any other value opens the platform login
            // without the extra option set to false.
            string mode = Global.GetLoginMode();
            if (mode == "0")
                Super.ShowUserLogin(MainGame._current.NewStage);
            else
                Super.ShowPlatformUserLogin(MainGame._current.NewStage,false);
        }

        /// <summary>
        /// Builds the dictionary that becomes Global.RootParams. The editor and Windows player get
        /// fixed local values chosen by this machine's address. Other platforms read the "Info"
        /// section of the network version table, plus version codes from the persisted version
        /// table.
        /// </summary>
        void InitRootParams()
        {
            Dictionary<string, string> rootParams = new Dictionary<string, string>();
            try
            {
                // Every platform starts with uid "-1"; no branch below replaces it.
                rootParams["uid"] = "-1";
                if (Application.isEditor || Application.platform == RuntimePlatform.WindowsPlayer)
                {
                    string ip = UnityEngine.Network.player.ipAddress;
                    // For these machines only serverip is set, so every other key is missing from
                    // the dictionary.
                    if (ip == "192.168.0.66" || ip == "192.168.0.145" || ip == "192.168.1.248" || ip == "192.168.1.166")
                    {
                        rootParams["serverip"] = "192.168.0.145";
                    }
                    else
                    {
                        rootParams["serverip"] = "192.168.0.206";

                        rootParams["voiceserverip"] = "192.168.0.205:8080/test/audiochat/"; 
                        rootParams["pushserverip"] = "192.168.0.205:8080/test/audiochat/"; 

                        rootParams["serverlisturl"] = "192.168.0.205:8080/UCLogin/GetServerList.aspx"; 
                        rootParams["serverlisturlsecond"] = "192.168.0.205:8080/UCLogin/GetServerList.aspx";
                        rootParams["verifyaccountserverip"] = "localhost:1131/";
                        rootParams["payserverip"] = "localhost:1131/";
                        rootParams["login"] = "0";
                        rootParams["gameid"] = "local";
                        rootParams["lang"] = "0";
                        rootParams["isolateresid"] = "1";
                        rootParams["roleNum"] = "0";
                        rootParams["deleteRole"] = "1";
                        rootParams["loginport"] = "4402";
                        rootParams["gameport"] = "4403";
                    }
                }
                else
                {
                    rootParams["serverip"] = Global.ReadXmlConfigStr(LogicResDownload.NetVersionXML, "Info", "serverip");
                    rootParams["voiceserverip"] = Global.ReadXmlConfigStr(LogicResDownload.NetVersionXML, "Info", "voiceserverip");
                    rootParams["pushserverip"] = Global.ReadXmlConfigStr(LogicResDownload.NetVersionXML, "Info", "pushserverip");
                    rootParams["serverlisturl"] = Global.ReadXmlConfigStr(LogicResDownload.NetVersionXML, "Info", "serverlisturl");
                    rootParams["serverlisturlsecond"] = Global.ReadXmlConfigStr(LogicResDownload.NetVersionXML, "Info", "serverlisturlsecond");
                    rootParams["queueserverlisturl"] = Global.ReadXmlConfigStr(LogicResDownload.NetVersionXML, "Info", "queueserverlisturl");
                    rootParams["verifyaccountserverip"] = Global.ReadXmlConfigStr(LogicResDownload.NetVersionXML, "Info", "verifyaccountserverip");
                    rootParams["payserverip"] = Global.ReadXmlConfigStr(LogicResDownload.NetVersionXML, "Info", "payserverip");
                  
                    rootParams["serverid"] = Global.ReadXmlConfigStr(LogicResDownload.NetVersionXML, "Info", "serverid");
                    rootParams["gameid"] = Global.ReadXmlConfigStr(LogicResDownload.NetVersionXML, "Info", "gameid");
                    MUDebug.Log("靠NetVersionXML赋值login", Global.ReadXmlConfigStr(LogicResDownload.NetVersionXML, "Info", "login"));
                    rootParams["login"] = Global.ReadXmlConfigStr(LogicResDownload.NetVersionXML, "Info", "login");
                    rootParams["lang"] = Global.ReadXmlConfigStr(LogicResDownload.NetVersionXML, "Info", "lang");
                    rootParams["isolateresid"] = Global.ReadXmlConfigStr(LogicResDownload.NetVersionXML, "Info", "isolateresid");
                    rootParams["roleNum"] = Global.ReadXmlConfigStr(LogicResDownload.NetVersionXML, "Info", "roleNum");
                    rootParams["deleteRole"] = Global.ReadXmlConfigStr(LogicResDownload.NetVersionXML, "Info", "deleteRole");
                    rootParams["loginport"] = Global.ReadXmlConfigStr(LogicResDownload.NetVersionXML, "Info", "loginport");
                    rootParams["gameport"] = Global.ReadXmlConfigStr(LogicResDownload.NetVersionXML, "Info", "gameport");

                    // The resource and application version entries are set only in this branch,
                    // and they come from the persisted table, which is null when no update was
                    // ever unpacked.
                    rootParams["resver"] = Global.ReadXmlConfigStr(LogicResDownload.VersionXml, "Resource", "VerCode");
                    rootParams["resverText"] = Global.ReadXmlConfigStr(LogicResDownload.VersionXml, "Resource", "VerText");
                    rootParams["exever"] = Global.ReadXmlConfigStr(LogicResDownload.VersionXml, "Application", "VerCode");
                    rootParams["exeverText"] = Global.ReadXmlConfigStr(LogicResDownload.VersionXml, "Application", "VerText");
                }
            }
            catch (Exception ex)
            {
                // An exception ends the filling early, but the entries added so far are still
                // assigned below.
                MUDebug.LogError("初始化配置文件错误  +" + ex.Message);
            }

            Global.RootParams = rootParams;
        }

        /// <summary>
        /// Copies the launch parameters into Context and Global, using a fallback value when a name
        /// is absent, for example resver "0" and lang "0".
        /// </summary>
        void InitParams()
        {
            string country = Super.GetXapParamByName("country", string.Empty);
            if ("korea" == country)
            {
                // 10000 × 1000 × 3600 ticks is one hour, so this moves the 1970 base by ten hours:
                // forward for "korea", back for "vietnam".
                Network.Tools.MyDateTime.Before1970Ticks += 10000L * 1000L * 3600L * 10;
            }
            else if ("vietnam" == country)
            {
                Network.Tools.MyDateTime.Before1970Ticks -= 10000L * 1000L * 3600L * 10;
            }
            Game.CurrentSession.GamePingTaiID = Super.GetXapParamByName("gameid", "local");
            // 数据目录里的资源版本比启动设置的旧时, 登录界面在后台下载更新包
            Context.ResVersion = Global.SafeConvertToInt32(Super.GetXapParamByName("resver", "0"));
            // IsFenBao starts true when the network table's resource VerCode is above the launch
            // resver; the ZIPIndex check in InitGame can only turn it on, never off.
            LogicResDownload.IsFenBao = LogicResDownload.ReadXmlConfigInt(LogicResDownload.NetVersionXML, "Resource", "VerCode") > Context.ResVersion;
            Context.GameLang = Global.SafeConvertToInt32(Super.GetXapParamByName("lang", "0"));
            Context.IsolateResID = Super.GetXapParamByName("isolateresid", "1");
            Context.PingTaiName = Super.GetXapParamByName("pingtainame", "local");
            // The TGW protocol switch is enabled only for the exact name "TengXun".
            Network.ProtocolTypes.EnableTengXunTGW = ("TengXun" == Context.PingTaiName);
            Context.XapAbsoluteWebPath = Super.GetXapParamByName("XapWebPath", string.Empty);
            Context.ReportStatURL = Super.GetXapParamByName("serverip", string.Empty);
            //聊天
            Global.ChatVoiceServerURL = Super.GetXapParamByName("voiceserverip", string.Empty);
            Global.VerifyAccountServerURL = Super.GetXapParamByName("verifyaccountserverip", string.Empty);
            Global.PayServerURL = Super.GetXapParamByName("payserverip", string.Empty);

            Global.ServerListURL = Super.GetXapParamByName("serverlisturl", string.Empty);
            Global.RecommondServerListURL = Super.GetXapParamByName("queueserverlisturl", string.Empty);
            Global.ServerListURLSecond = Super.GetXapParamByName("serverlisturlsecond", string.Empty);
            Global.PushServerURL = Super.GetXapParamByName("pushserverip", string.Empty);

            // The appeal page is the account verification URL with "Appeal.aspx" appended; with no
            // verification URL it is just "Appeal.aspx".
            Global.AppealURL = Global.VerifyAccountServerURL + "Appeal.aspx";
        }

        void InitFilterFields()
        {
            Global.InitFilterFieldsForTencent();

            // In every branch the notice is marked as shown once a last server ID has been stored.
            // Only platforms outside these names also send an activation report when the user ID
            // is empty or "-1".
            if(Global.GetLoginMode()=="0" || PlatSDKMgr.PlatName == "TM")
            {
                if (PlayerPrefs.GetInt("NoticeShowed") == 0 && PlayerPrefs.GetInt("NewLastServerInfoID") != 0)
                    PlayerPrefs.SetInt("NoticeShowed", 1);

            }
            else if(PlatSDKMgr.PlatName == "QQ" || PlatSDKMgr.PlatName == "YYB")
            {
                if (PlayerPrefs.GetInt("NoticeShowed") == 0 && PlayerPrefs.GetInt("NewLastServerInfoID") != 0)
                    PlayerPrefs.SetInt("NoticeShowed", 1);
            }
            else
            {
                if (PlayerPrefs.GetInt("NoticeShowed") == 0 && PlayerPrefs.GetInt("NewLastServerInfoID") != 0)
                    PlayerPrefs.SetInt("NoticeShowed", 1);

                string uid = Global.Data.UserID;

                if (string.IsNullOrEmpty(uid) || uid.Equals("-1"))
                    PlatSDKMgr.ActiveReport();
            }
        }
    }
}
