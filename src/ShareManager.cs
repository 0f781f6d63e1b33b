using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using AldaRix.JavaPlugins;
using Server.Data;
using Mellalia.Contract;
using Mellalia.Xml;
using UnityEngine;
using Network = AldaRix.GameEngine.Network;

public class ShareManager
{
    public enum ShareBigImageType
    {
        QQFriend,
        WXFriend,
        QQZone,
        WXZone,
        None
    }

    public enum PlatIcon
    {
        QQ,
        QQ_Big,
        QQ_Vip,
        QQ_VipBig,
        QQ_Share,
        QQ_ShareZone,
        WX,
        WX_Big,
        WX_Share,
        WX_ShareZone
    }

    public enum QQGroupPush_Error
    {
        Error_QQGroupPush_Fail,
        Error_QQGroupPush_Succeed,
        Error_QQGroupPush_NotJoinFaction = -1,
        Error_QQGroupPush_BHNotLeader = -2,
        Error_QQGroupPush_SendTimesNotEnough = -3,
        Error_QQGroupPush_NotInSendPushTime = -4,
        Error_QQGroupPush_CDWaiting = -5,
        Error_QQGroupPush_NotBingQQGroup = -6,
        Error_QQGroupPush_NotSignUp = -7,
        Error_QQGroupPush_LunKong = -8,
    }

    //折射互推-功能类型
    public enum QQPushFunction
    {
        KingOfBattle = 1,
        LuoLanChengZhan = 2,
        LostCity = 3,
        Max,
    }

    public static bool ShareOpen
    {
        get
        {
            try
            {
                return false;
            }
            catch
            {
                MUDebug.LogError("SystemParams.xml平台开关配置错误PlatformOpenState");
                return false;
            }
        }
    }

    public static bool TecentVideoOpen
    {
        get
        {
            try
            {
                int[] Split_PlatformOpenState = ConfigSystemParam.GetSystemParamIntArrayByName("TencentVideoOpenState", ',');

                string downloadChannel = TencentPluginMgr.GetDownloadChannel();
                string[] openChannelIDs = ConfigSystemParam.GetStringArray("TencentVideoChannelId", ',');

                bool needopen = false;
                if (openChannelIDs != null && !string.IsNullOrEmpty(downloadChannel))
                {
                    for (int i = 0; i < openChannelIDs.Length; i++)
                    {
                        if (string.Equals(openChannelIDs[i], downloadChannel))
                        {
                            needopen = true;
                            break;
                        }
                    }
                }

                return needopen && Split_PlatformOpenState[1] == 1;
            }
            catch
            {
                MUDebug.LogError("SystemParams.xml平台开关配置错误TencentVideoOpenState");
                return false;
            }
        }
    }

    public static bool LuncherOpen
    {
        get
        {
            try
            {
                int[] Split_PlatformOpenState = ConfigSystemParam.GetSystemParamIntArrayByName("PlatformLuncherOpenState", ',');
                return Split_PlatformOpenState[1] == 1 && ShareOpen;
            }
            catch
            {
                MUDebug.LogError("SystemParams.xml平台开关配置错误PlatformLuncherOpenState");
                return false;
            }
        }
    }

    public static bool GZoneOpen
    {
        get
        {
            try
            {
                int[] Split_PlatformOpenState = ConfigSystemParam.GetSystemParamIntArrayByName("PlatformGZoneOpenState", ',');
                return Split_PlatformOpenState[1] == 1 && ShareOpen;
            }
            catch
            {
                MUDebug.LogError("SystemParams.xml平台开关配置错误PlatformLuncherOpenState");
                return false;
            }
        }
    }

    private static bool _tencent_Privilege = false;

    public static bool Tencent_Privilege => _tencent_Privilege;


    public static int OUT_OF_DATE_MINUTES = 120;

    public static List<QWUnit> qwUnitList = new List<QWUnit>();

    public static void ResetData()
    {
        LocalFriendXml = null;
        _tencent_Privilege = false;
    }

    public static OSType GetOSType()
    {
        OSType osType = OSType.All;
#if UNITY_IPHONE
        osType = OSType.IOS;
#elif UNITY_ANDROID
        osType = OSType.Android;
#endif
        return osType;
    }

    public static string ShareImgFilePath => QMQJJava.GetSDcardpath();

    public static string GetPlatformIconURL(PlatIcon iconType)
    {
        switch (iconType)
        {
            case PlatIcon.QQ:
                return "NetImages/GameRes/MU2Images/QinPeng/Icon_QQ.png";
            case PlatIcon.QQ_Big:
                return "NetImages/GameRes/MU2Images/QinPeng/Icon_QQ2.png";
            case PlatIcon.QQ_Vip:
                return "NetImages/GameRes/MU2Images/QinPeng/Icon_QQVip.png";
            case PlatIcon.QQ_VipBig:
                return "NetImages/GameRes/MU2Images/QinPeng/Icon_QQHuiYuan2.png";
            case PlatIcon.QQ_Share:
                return "NetImages/GameRes/MU2Images/QinPeng/XuanYao_QQ1.png";
            case PlatIcon.QQ_ShareZone:
                return "NetImages/GameRes/MU2Images/QinPeng/XuanYao_QQ2.png";
            case PlatIcon.WX:
                return "NetImages/GameRes/MU2Images/QinPeng/Icon_WeiXin.png";
            case PlatIcon.WX_Big:
                return "NetImages/GameRes/MU2Images/QinPeng/Icon_WeiXin2.png";
            case PlatIcon.WX_Share:
                return "NetImages/GameRes/MU2Images/QinPeng/XuanYao_WeiXin1.png";
            case PlatIcon.WX_ShareZone:
                return "NetImages/GameRes/MU2Images/QinPeng/XuanYao_WeiXin2.png";
            default:
                return string.Empty;
        }
    }

    public static void OnPlatformFriendDataCallBack(bool isOk, Msdk.RelationRet ret)
    {
        MUDebug.Log("-----------平台好友数据-------");

        if (isOk && ret != null)
        {
            if (ret.persons == null)
            {
                MUDebug.LogError("平台好友数据为null");
                return;
            }

            MUDebug.Log("平台：" + ret.platform);

            bool bSaveLocalData = true;
            if (ret.type == 0)
            {
                ret.persons[0].openId = Global.Data.UserID;
                Global.Data.SetPlatformFriendInfo(ret.persons[0]);
                bSaveLocalData = false;
            }
            else
            {
                for (int i = 0; i < ret.persons.Count; i++)
                {
                    Global.Data.SetPlatformFriendInfo(ret.persons[i]);
                }

                bSaveLocalData = true;
            }


            if (bSaveLocalData)
            {
                //如果有更新信息的话，就拉取服务端数据
                var msdkPlatform = PlatSDKMgr.MsdkPlatform;
                PlatformType platform = PlatformType.OFFICAL;
                if (msdkPlatform == Msdk.ePlatform.ePlatform_QQ)
                {
                    platform = PlatformType.QQ;
                }
                else if (msdkPlatform == Msdk.ePlatform.ePlatform_Weixin)
                {
                    platform = PlatformType.WX;
                }

                var os = GetOSType();

                List<string> requirIds = new List<string>();
                for (int i = 0; i < ret.persons.Count; i++)
                {
                    MUDebug.LogError(ret.persons[i].ToString());
                    var me = Global.Data.GetServerRoleData(ret.persons[i].openId, platform, os);
                    if (me == null)
                    {
                        //说明没有openid对应的角色信息
                        requirIds.Add(ret.persons[i].openId);
                    }
                    else
                    {
                        //超过OUT_OF_DATE_MINUTES分钟需要重拉
                        DateTime tick = Global.Data.GetServerRoleTick(ret.persons[i].openId, platform, os);
                        if ((DateTime.Now - tick).TotalMinutes >= OUT_OF_DATE_MINUTES)
                        {
                            requirIds.Add(ret.persons[i].openId);
                        }
                    }
                }

                if (Global.Data.PlayGame)
                {
                    QWFriendRequire req = new QWFriendRequire();
                    req.ids = requirIds;

                    //系统
                    if (os == OSType.IOS)
                    {
                        req.IosAndroid = "0";
                    }
                    else if (os == OSType.Android)
                    {
                        req.IosAndroid = "1";
                    }

                    //平台
                    if (platform == PlatformType.QQ)
                    {
                        req.QWType = "2";
                    }
                    if (platform == PlatformType.WX)
                    {
                        req.QWType = "1";
                    }
                    GameUIFrameLogic.GetInstance().SendMessage(Network.TCPGameServerCmds.CMD_SPR_QW_REQUIRE_FRIENDS, DataHelperEx.ObjectToBytes(req));

                    QinPengUILogic qinpengUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_QinPeng) as QinPengUILogic;
                    //如果打开好友界面，就立即发送实时信息请求
                    if (qinpengUILogic != null && qinpengUILogic.isOpen())
                    {
                        RequestFriendDataInTime(Global.Data.RoleID, Global.Data.UserID);
                    }
                    MUDebug.Log("Global.Data != null && Global.Data.PlayGame");
                }
                else
                {
                    MUDebug.Log("调用      GetFriendDataInfo(requirIds)");
                    GetFriendDataInfo(requirIds);
                }
            }
        }
        else
        {
            MUDebug.LogError("平台好友数据返回失败，显示缓存");
            QinPengUILogic uilogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_QinPeng) as QinPengUILogic;
            if (uilogic != null && uilogic.isOpen())
            {
                uilogic.RefreshUI(true);
            }
            return;
        }
    }

    public static void GetFriendDataInfo(List<string> requirIds)
    {
        qwUnitList.Clear();
        string param = "param=";

        if (requirIds != null)
        {
            for (int i = 0; i < requirIds.Count; i++)
            {
                param = param + "," + requirIds[i];
            }
        }

        if (Global.ServerListURL != null)
        {
            MainGame._current.StartCoroutine(GetFriendCallBack(Global.ServerListURL + "getuserfriendlist.php?" + param));

            MUDebug.Log(" Global.VersionXml != null   " + Global.ServerListURL + "getuserfriendlist.php?" + param);
        }
        else
        {
            MUDebug.Log("走更新流程   ");
            GetVersionInfo(param);
        }
    }

    public static void GetVersionInfo(string param)
    {
        MUDebug.LogError("更新 version");
        MainGame._current.StartCoroutine(GetFriendCallBack(Global.ServerListURL + "getuserfriendlist.php?" + param));

        MUDebug.Log("更新完成   Global.ServerListURL ===   " + Global.ServerListURL + "   getuserfriendlist.php?" + param);
    }

    public static IEnumerator GetFriendCallBack(string url)
    {
        MUDebug.Log("请求地址  ==============   " + url);

        WWW www = new WWW(url);
        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            MUDebug.LogError(www.error);
        }
        else
        {
            if (!string.IsNullOrEmpty(www.text))
            {
                MUDebug.Log("www.text  ===  " + www.text);
                List<QWUnit> unit = LitJson.JsonMapper.ToObject<List<QWUnit>>(www.text);
                if (unit != null)
                {
                    qwUnitList = unit;

                    for (int i = 0; i < unit.Count; i++)
                    {
                        MUDebug.Log("数据返回 -------------------------- " + unit[i]);
                    }
                }
                else
                {
                    MUDebug.LogWarning("list  ===  null");
                }
            }
            else
            {
                MUDebug.LogWarning("www.text  ===  null");
            }

            MUDebug.Log("www.bytes   ==  " + www.bytes);

            LoginLogic login = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_LoginUI) as LoginLogic;
            if (login != null && login.isOpen())
            {
                MUDebug.Log("login.RefreshUI(qwUnitList);");

                login.RefreshUI(qwUnitList);
            }

            SelectServerLogic selectsercer = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_SelectServer) as SelectServerLogic;

            if (selectsercer != null && selectsercer.isOpen())
            {
                MUDebug.Log("selectsercer.ShowMyFriend();");

                selectsercer.ShowMyFriend();
            }
        }
    }

    public static void RequestSendGift(QWGiveReward giveReward)
    {
        byte[] msg = DataHelperEx.ObjectToBytes(giveReward);
        GameUIFrameLogic.GetInstance().SendMessage(Network.TCPGameServerCmds.CMD_SPR_QW_SEND_GIFT, msg);
    }

    public static void RespondFriendData(Network.MUSocketConnectEventArgs e)
    {   
        if (Global.Data != null && !Global.Data.PlayGame)
        {
            return;
        }

        QinPengUILogic qinpengUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_QinPeng) as QinPengUILogic;
        QWFriendData qWFriendData = DataHelperEx.BytesToObject<QWFriendData>(e.bytesData, 0, e.bytesData.Length);


        if (Global.Data != null && Global.Data.roleData != null)
        {
            if (qWFriendData == null)
            {
                qWFriendData = new QWFriendData();
            }

            if (qWFriendData.friends == null)
            {
                qWFriendData.friends = new List<QWUnit>();
            }

            MUDebug.Log("判断服务器是否返回了自己的信息,如果没有本地存一个");

            var meinfo = qWFriendData.friends.Find((u) =>
            {
                return string.Equals(u.uid, Global.Data.UserID);
            });

            if (meinfo == null)
            {
                MUDebug.Log("-----------平台服务器没返回自己的数据，客户端构造一个-------");
                meinfo = new QWUnit();
                meinfo.uid = Global.Data.UserID;
                meinfo.rid = Global.Data.RoleID;
                meinfo.roleName = Global.Data.RoleName;
                meinfo.zoneID = Global.Data.roleData.ZoneID;
                meinfo.level = Global.Data.roleData.Level;
                meinfo.combatForce = Global.Data.roleData.CombatForce;

                OSType os = OSType.All;
#if UNITY_IPHONE
                os = OSType.IOS;
#elif UNITY_ANDROID
                os = OSType.Android;
#endif
                meinfo.IosAndroid = ((int)os).ToString();


                var msdkPlatform = PlatSDKMgr.MsdkPlatform;
                if (msdkPlatform == Msdk.ePlatform.ePlatform_QQ)
                {
                    meinfo.QWType = "2";
                }
                else if (msdkPlatform == Msdk.ePlatform.ePlatform_Weixin)
                {
                    meinfo.QWType = "1";
                }

                qWFriendData.friends.Add(meinfo);
                MUDebug.Log(meinfo.ToString());
            }
        }
        else
        {
            return;
        }

        //先清空角色信息数据，再存入数据
        Global.Data.ClearPlatFriendData();

        for (int i = 0; i < qWFriendData.friends.Count; i++)
        {
            Global.Data.SetPlatServerData(qWFriendData.friends[i], true);
            MUDebug.LogError(qWFriendData.friends[i].ToString());
        }

        //把服务器返回来的数据做本地存储
        SaveLocalPlatFriendData(GameAppRoot.m_MainGame, Global.Data.GetPlatServerRoleDataEnum());

        //播放界面 -- 如果当前界面打开显示 
        if (qinpengUILogic != null && qinpengUILogic.isOpen())
        {
            qinpengUILogic.RefreshUI(true);
        }
    }

    public static void RequestFriendDataInTime(int roleID, string userID)
    {
        QWSendList data = new QWSendList();
        data.nRequestRoleID = roleID;
        data.nRequestUserID = userID;

        byte[] msg = DataHelperEx.ObjectToBytes(data);
        GameUIFrameLogic.GetInstance().SendMessage(Network.TCPGameServerCmds.CMD_SPR_QW_SEND_LIST, msg);
    }

    public static void RespondFriendDataInTime(Network.MUSocketConnectEventArgs e)
    {
        if (!Global.Data.PlayGame)
        {
            return;
        }

        QWSendList sendList = DataHelperEx.BytesToObject<QWSendList>(e.bytesData, 0, e.bytesData.Length);

        MUDebug.Log("-----------服务器返回平台好友实时数据-------");

        if (sendList != null)
        {
            MUDebug.Log(sendList.ToString());
        }

        Global.Data.QWSendListData = sendList;

        QinPengUILogic qqpengUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_QinPeng) as QinPengUILogic;
        if (qqpengUILogic != null && qqpengUILogic.isOpen())
        {
            qqpengUILogic.UpdateAllItemState(sendList);
        }
    }

    public static void RespondZengSongResult(Network.MUSocketConnectEventArgs e)
    {
        if (!TMTools.AssertNetworkException(e.fields.Length == 2, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }

        int resCode = Global.SafeConvertToInt32(e.fields[0]);
        QWFriendSendGiftErrorCodes ret = (QWFriendSendGiftErrorCodes)resCode;
        if (ret == QWFriendSendGiftErrorCodes.Error_SendGift_Succeed)
        {
            string openId = e.fields[1];

            PlatformType platform = PlatformType.OFFICAL;
            var msdkPlatform = PlatSDKMgr.MsdkPlatform;
            if (msdkPlatform == Msdk.ePlatform.ePlatform_QQ)
            {
                platform = PlatformType.QQ;
            }
            else if (msdkPlatform == Msdk.ePlatform.ePlatform_Weixin)
            {
                platform = PlatformType.WX;
            }
            var os = GetOSType();

            var me = Global.Data.GetServerRoleData(openId, platform, os);
            //修改客户端上对应玩家的是否可赠送信息
            if (me != null)
            {
                me.lastSendTime = Global.GetCorrectLocalTime();
            }

            string diamondName = TMLocalization.Get("STR_ZENGSONGCHENGGONGSHIFOU2020");
            if (msdkPlatform == Msdk.ePlatform.ePlatform_QQ)
            {
                diamondName = TMLocalization.Get("STR_ZENGSONGCHENGGONGSHIFOU2021");
            }
            else if (msdkPlatform == Msdk.ePlatform.ePlatform_Weixin)
            {
                diamondName = TMLocalization.Get("STR_ZENGSONGCHENGGONGSHIFOU2022");
            }

            DalbeNo.MessageBox(diamondName, o => {
                Msdk.WGPlatformUnity.MsdkSendHeartFriend(openId, string.Format(TMLocalization.Get("STR_HAOYOUSONGLA2023"), UIHelper.getBindYuanBaoName()), string.Format(TMLocalization.Get("STR_HAOYOUGEINIZENGSONG2024"), UIHelper.getBindYuanBaoName()));
            }
            , null, TMLocalization.Get("STR_TONGZHI2025"), TMLocalization.Get("STR_BUTONGZHI2026"));

            QinPengUILogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_QinPeng) as QinPengUILogic;
            if (logic != null && logic.isOpen())
            {
                if (me != null)
                {
                    logic.UpdateItemSendState(openId, me.lastSendTime);
                }
            }
        }
        else if (resCode == -1)
        {
            Global.HintMainText(TMLocalization.Get("STR_JINRIZENGSONGLIWU2027")); //"今日已赠送过礼物"
        }
        else if (resCode == -2)
        {
            Global.HintMainText(TMLocalization.Get("STR_ZENGSONGDEZHANGHAOBU75")); //"赠送的账号不合法"
        }
        else if (resCode == -3)
        {
            Global.HintMainText(TMLocalization.Get("STR_ZENGSONGDEJIAOSEBU2029")); //"赠送的角色不合法"
        }
        else if (resCode == -4)
        {
            Global.HintMainText(TMLocalization.Get("STR_BUNENGFASONGGEIZI2030")); //"服务器超载，请不要太过频繁"
        }
        else if (resCode == -5)
        {
            Global.HintMainText(TMLocalization.Get("STR_CIWANJIABINGBUSHI2031")); //"此玩家并不是你的好友"
        }
        else if (resCode == -6)
        {
            Global.HintMainText(TMLocalization.Get("STR_TONGYIGEZHANGHAOMEI2032")); //"同一个账号每天只能播放两个角色"
        }
        else if (resCode == -7)
        {
            Global.HintMainText(TMLocalization.Get("STR_YIJINGZENGSONGGUOGAI2033")); //"你已经赠送过该列表里的角色"
        }
    }
    #region 发送平台信息给server

    public static void SendPlatInfoToServer()
    {
        Msdk.ePlatform msdkPlatform = PlatSDKMgr.MsdkPlatform;
        if (msdkPlatform != Msdk.ePlatform.ePlatform_QQ &&
            msdkPlatform != Msdk.ePlatform.ePlatform_Weixin)
        {
            return;
        }


        //“0”为ios IOS，“1”为安卓 Android
        int osflag = -1;
        //判断手机类型
        OSType os = GetOSType();
        switch (os)
        {
            case OSType.IOS:
                osflag = 0;
                break;
            case OSType.Android:
                osflag = 1;
                break;
            case OSType.All:
                break;
        }

        int qwtype = 0;//好友来自的平台
        msdkPlatform = PlatSDKMgr.MsdkPlatform;
        if (Msdk.WGPlatformUnity.LaunchfromGamecenter)
        {
            if (msdkPlatform == Msdk.ePlatform.ePlatform_QQ)
            {

                qwtype = 2;//QQ
            }
            else if (msdkPlatform == Msdk.ePlatform.ePlatform_Weixin)
            {
                qwtype = 1;//微信               
            }
        }

        int vipflag = 0;//QQVIP
        if (msdkPlatform == Msdk.ePlatform.ePlatform_QQ)
        {


            QQVIP qqvip = TencentPluginMgr._QQvip;
            if (qqvip.Super)
            {
                vipflag = 2; //超级会员
            }
            else if (qqvip.Normal)
            {
                vipflag = 1;//会员
            }
            else
            {
                vipflag = 0;//不是会员
            }

        }

        TencentPrivilegeData data = new TencentPrivilegeData();
        data.nIOSAndroid = osflag; //0:ISO;1:Android;
        data.nQWType = qwtype;//1wx 2qq
        data.nQQVip = vipflag;//QQ会员状态
        data.nRoleID = Global.Data.RoleID;//游戏RoleID;
        data.strUserID = Global.Data.UserID; //登录openid
        if (Global.Data.RolePlatformData != null)
        {
            data.strPicURL = Global.Data.RolePlatformData.pictureLarge; //头像url
        }
        data.TencentVedioVip = TencentVideoInfo.Instance.status;
        byte[] buf = DataHelperEx.ObjectToBytes(data);
        GameUIFrameLogic.GetInstance().SendMessage(Network.TCPGameServerCmds.CMD_SPR_TENCENT_PRIVILEGE_BYPROTO, buf);
        MUDebug.Log(
            $"发送给服务器 玩家平台数据:userID={data.strUserID};roleID={data.nRoleID};osFlag={data.nIOSAndroid};qqWxFlag={data.nQWType};vipFlag={data.nQQVip};picture={data.strPicURL};TencentVedioVip={data.TencentVedioVip}");

        Global.Data.roleData.openid = Global.Data.UserID;

        if (Global.Data.RolePlatformData != null)
        {
            Global.Data.roleData.headIconURL = Global.Data.RolePlatformData.pictureLarge;
        }

        MainUILogic mainLogic = GameUIFrameLogic.GetInstance().m_MainUILogic;
        if (mainLogic != null && mainLogic.isOpen())
        {
            if (mainLogic.aTmUIPanel && mainLogic.aTmUIPanel.gameObject.activeInHierarchy)
            {
                mainLogic.SetRolePhotoUrl();
            }
        }

        SystemSettingUILogic settinglogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_SystemSettingUI) as SystemSettingUILogic;
        if (settinglogic != null && settinglogic.isOpen())
        {
            settinglogic.SetUserPicInfo();
        }
    }

    /// <summary>
    /// 返回：腾讯特权数据
    /// </summary>
    public static void RespondPlatInfo(Network.MUSocketConnectEventArgs e)
    {
        if (!TMTools.AssertNetworkException(e.fields.Length >= 1, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }

        _tencent_Privilege = string.Equals(e.fields[0], "1");
        MUDebug.Log("接收服务器 玩家平台数据 _tencent_Privilege={0}", _tencent_Privilege);

        var mainui = GameUIFrameLogic.GetInstance().m_MainUILogic;
        if (mainui != null && mainui.isOpen())
        {
            mainui.UpdateLunchFromCenterState();
        }
    }
    #endregion

    #region 本地存储平台好友数据
    private static XElement LocalFriendXml
    {
        get;
        set;
    }

    private static string PlatFriend => PathUtils.GetPersistentPath(string.Format("platfriend/{0}.xml", Global.Data.UserID));


    /// <summary>
    /// 所有好友的角色数据得到后调用
    /// </summary>
    public static void GetLocalPlatFriendData(MonoBehaviour mono,PlatformType pt)
    {
       
        if (LocalFriendXml == null)
        {
            mono.StartCoroutine(InitLocalPlatXml(pt));
        }
        else
        {
            InitLocalFriendData(pt);
        }
    }

    private static void InitLocalFriendData(PlatformType platformType)
    {
        OSType osType = OSType.All;
#if UNITY_IPHONE
        osType = OSType.IOS;
#elif UNITY_ANDROID
        osType = OSType.Android;
#endif

        string platform = string.Empty;
        string platformId = string.Empty;

        if (platformType == PlatformType.QQ)
        {
            platformId = "2";
            platform = "QQ";
        }
        else if (platformType == PlatformType.WX)
        {
            platformId = "1";
            platform = "WX";
        }

        string system = string.Empty;
        string systemId = string.Empty;
        if (osType == OSType.IOS)
        {
            systemId = "0";
            system = "IOS";
        }
        else if (osType == OSType.Android)
        {
            systemId = "1";
            system = "Android";
        }

        var qqElement = LocalFriendXml.Element(platform);
        if (qqElement == null)
            return;
        var android = qqElement.Element(system);

        if (android != null)
        {
            var friendsXml = android.Elements("Friend");
            if (friendsXml != null)
            {
                foreach (var friendXml in friendsXml)
                {
                    QWUnit newdata = new QWUnit();
                    newdata.QWType = platformId;
                    newdata.IosAndroid = systemId;
                    newdata.Parse(friendXml);
                    Global.Data.SetPlatServerData(newdata, false);
                }
            }
        }
    }

    //所有好友的角色数据得到后调用
    public static void SaveLocalPlatFriendData(MonoBehaviour mono, Dictionary<PlatformType, Dictionary<string, PlatServerRoleData>>.Enumerator data)
    {
        string system = string.Empty;

        OSType osType = OSType.All;
#if UNITY_IPHONE
        osType = OSType.IOS;
#elif UNITY_ANDROID
        osType = OSType.Android;
#endif

        system = osType == OSType.IOS ? "IOS" : "Android";

        while (data.MoveNext())
        {
            var keyvalue = data.Current;

            string platform = string.Empty;

            if (keyvalue.Key == PlatformType.QQ)
            {
                platform = "QQ";
            }
            else if (keyvalue.Key == PlatformType.WX)
            {
                platform = "WX";
            }

            if (platform == string.Empty)
                continue;

            var qqElment = LocalFriendXml.Element(platform);
            var andoridElement = qqElment.Element(system);

            if (andoridElement != null)
            {
                var children = andoridElement.Children;
                if (children != null && children.Count > 0)
                {
                    for (int i = children.Count - 1; i >= 0; i--)
                    {
                        if (andoridElement != null && children[i] != null)
                        {
                            andoridElement.RemoveChild(children[i]);
                        }
                    }
                }
            }

            if (keyvalue.Value != null)
            {
                if (andoridElement != null)
                {
                    if (keyvalue.Value != null)
                    {
                        var dataTranslator = keyvalue.Value.GetEnumerator();
                        while (dataTranslator.MoveNext())
                        {
                            QWUnit qwUnit = dataTranslator.Current.Value.GetData(osType);
                            if (qwUnit == null)
                                continue;
                            var xmlRoleData = XElement.Parse(qwUnit.ToString());
                            if (xmlRoleData != null)
                            {
                                andoridElement.AppendChild(xmlRoleData);
                            }
                        }
                    }
                }
            }

        }
        LocalFriendXml.Save(PlatFriend);
    }


    private static IEnumerator InitLocalPlatXml(PlatformType platformType)
    {
        if (File.Exists(PlatFriend))
        {
            WWW www = new WWW(PathUtils.GetWWWPath(PlatFriend));
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                MUDebug.LogError(www.error);
                MUDebug.LogError(PlatFriend + "提示");
                yield break;
            }

            var content = Global.GetUTF8StringFromBytes(www.bytes);
            XElement xml = XElement.Parse(content);
            if (xml != null)
            {
                LocalFriendXml = xml;
            }

            www.Dispose();
        }

        if (LocalFriendXml == null)
        {
            XmlDocument xmlDoc = new XmlDocument();
            XmlDeclaration dec = xmlDoc.CreateXmlDeclaration("1.0", "utf-8", string.Empty);
            xmlDoc.AppendChild(dec);
            var xmlRoot = xmlDoc.CreateElement("Root");
            xmlDoc.AppendChild(xmlRoot);
            var xmlHead = xmlDoc.CreateElement("Info");
            xmlHead.AppendAttribute("LastUpdateTime", string.Empty);//上次更新时间
            xmlRoot.AppendChild(xmlHead);

            var xmlQQ = xmlDoc.CreateElement("QQ");
            xmlRoot.AppendChild(xmlQQ);
            var xmlAndroid1 = xmlDoc.CreateElement("Android");
            var xmlIOS1 = xmlDoc.CreateElement("IOS");
            xmlQQ.AppendChild(xmlAndroid1);
            xmlQQ.AppendChild(xmlIOS1);

            var xmlWX = xmlDoc.CreateElement("WX");
            xmlRoot.AppendChild(xmlWX);
            var xmlAndroid2 = xmlDoc.CreateElement("Android");
            var xmlIOS2 = xmlDoc.CreateElement("IOS");
            xmlWX.AppendChild(xmlAndroid2);
            xmlWX.AppendChild(xmlIOS2);
            byte[] bytes = new byte[0];
            Global.SaveBytesToFile(PlatFriend, bytes);
            if (xmlDoc.Save(PlatFriend))
            {
                MUDebug.Log("OK Save to" + PlatFriend);
            }
            else
            {
                MUDebug.Log("Error Save to" + PlatFriend);
            }
            LocalFriendXml = xmlRoot;
        }

        InitLocalFriendData(platformType);
    }
    #endregion


    #region 分享结果回调
    /// <summary>
    /// 分享大图的回调
    /// </summary>
    public static ShareBigImageType shareImgType = ShareBigImageType.None;
    public static void OnShareResultCallBack(bool shareok)
    {
        if (shareImgType == ShareBigImageType.WXZone)
        {
            SharePanelUILogic instance = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_SharePanel) as SharePanelUILogic;
            if (instance!=null && instance.isOpen())
            {
                instance.ShareBtnEnable(!shareok);
            }
            PetHeChengSuccessUI instance1 = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_JingLin_HeCheng) as PetHeChengSuccessUI;
            if (instance1 != null && instance1.isOpen())
            {
                instance1.ShareBtnEnable(!shareok);
            }
               
        }
    }
    #endregion

    #region QQ群推送相关

    public interface IQQGroupPushable
    {
        /// <summary>
        /// 刷新群推送信息,全功能点类型通用
        /// </summary>
        void RefreshQQPushInfo(int remindTimes, DateTime lastSendTime);
    }

    public static readonly float SEND_QQGROUPMSG_INTERVAL = 2 * 60f;
    public static readonly float SEND_QQGROUPMSG_BEFORE = 10 * 60f;
    public static readonly int[] SEND_QQGROUPMSG_COUNT = new int[] { 3, 4, 2 };

    public static int GetQQGRoupPushMaxTimes(QQPushFunction funcType)
    {
        if (funcType >= QQPushFunction.Max)
            return 0;

        return SEND_QQGROUPMSG_COUNT[(int) funcType - 1];
    }

    public static bool IsQQGroupPushOpen
    {
        get
        { 
            return ShareOpen && PlatSDKMgr.MsdkPlatform == Msdk.ePlatform.ePlatform_QQ && !Global.IsForbidFun(6008);
        }
    }

    public static void NotifyQQPush(Network.MUSocketConnectEventArgs e)
    {
        
    }

    //首次请求折射信息
    public static void RequestQQPushInfo(QQPushFunction pushFunctionType)
    {
        string strParam = TMTools.GetStringWithSplitStr(":", (int)pushFunctionType);
        GameUIFrameLogic.GetInstance().SendMessage(Network.TCPGameServerCmds.CMD_SPR_GET_SEND_QQPUSH_INFO, strParam);
    }

    //发送
    public static void RequestSendQQPush(QQPushFunction pushFunctionType)
    {
        string strParam = TMTools.GetStringWithSplitStr(":", (int)pushFunctionType);

        GameUIFrameLogic.GetInstance().SendMessage(Network.TCPGameServerCmds.CMD_SPR_SEND_QQPUSH, strParam);
    }

    //返回发起折射次数信息
    public static void RespondQQPushInfo(Network.MUSocketConnectEventArgs e)
    {
        if (!TMTools.AssertNetworkException(e.fields.Length >= 4, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }

        int remindTimes = Global.SafeConvertToInt32(e.fields[1]);
        int lastSendTimeSeconds = Global.SafeConvertToInt32(e.fields[2]);
        var lastSendTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(lastSendTimeSeconds).ToLocalTime();

        QQPushFunction pushFunctionType=(QQPushFunction)Global.SafeConvertToInt32(e.fields[3]);
        E_UIWindows_Type uiType=E_UIWindows_Type.NONE;
        //折射功能类型-QQ推送通知玩法-UIType
        switch (pushFunctionType)
        {
            case QQPushFunction.KingOfBattle:
                uiType=E_UIWindows_Type.E_UIWindows_ActivityFightTeamFightUI;
                break;
            case QQPushFunction.LuoLanChengZhan:
                uiType = E_UIWindows_Type.E_UIWindow_CastleWarUI;
                break;
            case QQPushFunction.LostCity:
                uiType =E_UIWindows_Type.E_UIWindow_LostCity;
                break;
        }
        if (uiType != E_UIWindows_Type.NONE)
        {
            var refreshboosUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(uiType);
            if (refreshboosUI != null && refreshboosUI.isOpen()&&refreshboosUI is IQQGroupPushable)
            {
                var qQGroupPushableUI=refreshboosUI as IQQGroupPushable;
                qQGroupPushableUI.RefreshQQPushInfo(remindTimes, lastSendTime);
            }
        }
    }

    
    //发送QQ推送结果
    public static void RespondSendQQPush(Network.MUSocketConnectEventArgs e)
    {
        SendQQGroupPushResult data = DataHelperEx.BytesToObject<SendQQGroupPushResult>(e.bytesData, 0, e.bytesData.Length);

        var resCode = (QQGroupPush_Error) data.resCode;
        var isOk = ErrorHintHandler(resCode);

        if (isOk)
        {
            QQPushFunction type = (QQPushFunction) data.type;
            RequestQQPushInfo(type);

            string szMsg = string.Empty;
            switch (type)
            {
                case QQPushFunction.KingOfBattle:
                    szMsg = TMLocalization.Get("STR_MENGZHANJIJIANGKAISHI111"); //"『盟战积极报名，盟王竞争卡位』活动将于3分钟后开启，点击加入战斗";
                    break;
                case QQPushFunction.LuoLanChengZhan:
                    szMsg = TMLocalization.Get("STR_LUOLANCHENGZHANJIJIANG112"); //"『罗兰城战积极报名，争取城主之位』活动将于3分钟后开启，点击加入战斗";
                    break;
                case QQPushFunction.LostCity:
                    szMsg = TMLocalization.Get("STR_MISHIZHICHENGJIJIANG113"); //"『迷失之城积极报名，谁才是城主大人』活动将于3分钟后开启，点击加入战斗";
                    break;
            }

            if (MUDebug.IsOpenDebug)
            {
                MUDebug.LogError($"返回群消息QQGroupPushInfo:{data.PlatFormGroup}");
            }
            
            if (!string.IsNullOrEmpty(data.PlatFormGroup) && PlatSDKMgr.MsdkPlatform == Msdk.ePlatform.ePlatform_QQ)
            {
                //平台json格式转unity
                var groupRet = LitJson.JsonMapper.ToObject<Msdk.GroupRet>(data.PlatFormGroup);
                if (MUDebug.IsOpenDebug)
                {
                    MUDebug.LogError(string.Format("GroupRet:{0}",groupRet!=null?groupRet.ToString():"null"));    
                }
                if (groupRet != null)
                {

                    string groupid = groupRet.mQQGroupInfo.groupOpenid;

                    var gorupName = TMLocalization.Get("STR_MENGZHUFAQILIAOJI114");
                    var infoStr = szMsg;

                    if (requestCallback == null)
                    {
                        requestCallback = (www) =>
                        {
                            if (www == null)
                            {
                                MUDebug.LogError($"群消息 www 为null");
                                return;
                            }

                            if (!string.IsNullOrEmpty(www.error))
                            {
                                MUDebug.LogError($"群消息www error ：{ www.error}" );
                                return;
                            }

                            if (string.IsNullOrEmpty(www.text))
                            {
                                MUDebug.LogError($"群消息www text 为null");
                                return;
                            }

                            MUDebug.Log($"群消息www text 为{www.text}");
                            var result = MUJson.jsonDecode(www.text) as Hashtable;
                            int ret = (int)result["ret"];
                            if (ret == 0)
                            {
                                Global.HintMainText(TMLocalization.Get("STR_CHENGGONGFASONGJIJIE115"));
                                MUDebug.LogWarning("群消息 发送成功");
                            }
                            else
                            {
                                Global.HintMainText(TMLocalization.Get("STR_FASONGJIJIELINGDAO116"));
                                MUDebug.LogWarning($"群消息 发送失败：{result["msg"]}");
                            }                          
                        };
                    }

                    TencentPluginMgr.QQSendMsgToGroup(groupid, gorupName, infoStr, requestCallback);

                }
            }
        }
    }

    private static bool ErrorHintHandler(QQGroupPush_Error ret)
    {
        bool success = false;
        switch (ret)
        {
            case QQGroupPush_Error.Error_QQGroupPush_Fail:
                Global.HintMainText(TMLocalization.Get("STR_FASONGJIJIEXINXI117"));
                break;
            case QQGroupPush_Error.Error_QQGroupPush_Succeed:
                success = true;
                Global.HintMainText(TMLocalization.Get("STR_YICHENGGONGXIANGQUNHE118"));
                break;
            case QQGroupPush_Error.Error_QQGroupPush_NotJoinFaction:
                Global.HintMainText(TMLocalization.Get("STR_SHANGWEIJIARUZHANMENG6980"));
                break;
            case QQGroupPush_Error.Error_QQGroupPush_BHNotLeader:
                Global.HintMainText(TMLocalization.Get("STR_NINBUSHIZHANMENGZHI119"));
                break;
            case QQGroupPush_Error.Error_QQGroupPush_SendTimesNotEnough:
                Global.HintMainText(TMLocalization.Get("STR_CISHUBUZUFASONG120"));
                break;
            case QQGroupPush_Error.Error_QQGroupPush_NotInSendPushTime:
                Global.HintMainText(TMLocalization.Get("STR_HUODONGKAIQIQIANSHI121"));
                break;
            case QQGroupPush_Error.Error_QQGroupPush_CDWaiting:
                Global.HintMainText(TMLocalization.Get("STR_JIJIELINGLENGQUEZHONG122"));
                break;
            case QQGroupPush_Error.Error_QQGroupPush_NotBingQQGroup:
                if (Global.Data.roleData.BHZhiWu == 1 || Global.Data.roleData.BHZhiWu == 2)
                {
                    Global.HintMainText(TMLocalization.Get("STR_QINGBANGDINGQUNHOUZAI123"));
                }
                else
                {
                    Global.HintMainText(TMLocalization.Get("STR_DANGQIANZHANMENGWEIBANG124"));
                }
                break;
            case QQGroupPush_Error.Error_QQGroupPush_NotSignUp:
                Global.HintMainText(TMLocalization.Get("STR_SUOZAIZHANMENGWEIBAO125"));
                break;
            case QQGroupPush_Error.Error_QQGroupPush_LunKong:
                Global.HintMainText(TMLocalization.Get("STR_ZHANMENGZAIZHANMENGZHAN126"));
                break;
        }

        return success;
    }

    private static HttpRequestManager.HttpCallback requestCallback;
    #endregion
}
