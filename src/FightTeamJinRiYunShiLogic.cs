/*
 * Shows the player's current fortune tier in a popup, prices the next refresh and sends a refresh
 * request to the server. Static members read refresh limits and costs from system config on first
 * use and keep them in static fields, with -1 meaning not yet read; they are public so other
 * screens can check, open or describe the refresh too. The window binds its widgets in
 * InitializeComponent, loads its layout in Open, then OnUILoadFinish prices the refresh and shows
 * the tier, and RefreshYunShi repeats that. CalcYunShiJiaGe stores the ticket cost in mCostNum,
 * which OnBtnApplyClick compares with the tickets held, so pricing must run before the apply
 * button is used.
 */
using System.Collections.Generic;
using System;

using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using AldaRix.GameFramework.Logic;
using MobileProto;

public class FightTeamJinRiYunShiLogic : TMUIBase
{
    protected const string n_btnClose = "btnClose";
    protected const string n_BtnApply = "BtnApply";
    protected const string n_ZhanMengYunShi = "ZhanMengYunShi";
    protected const string n_zuanshiSprite = "zuanshiSprite";
    protected const string n_NoRequestHint = "NoRequestHint";
    protected const string n_zuanshicount = "zuanshicount";
    protected const string n_name = "name";
    protected const string n_Mask = "Mask";
    protected const string n_NoRequest = "NoRequest";
    protected const string n_GengGaiYunShi_effect = "GengGaiYunShi_effect";
    protected const string n_Ticket = "Ticket";

    protected TMButton m_btnClose;
    protected TMButton m_BtnApply;
    protected UISprite m_ZhanMengYunShi;
    protected UISprite m_zuanshiSprite;
    protected UILabel m_NoRequestHint;
    protected UILabel m_zuanshicount;
    protected UILabel m_name;
    protected UITexture m_Mask;
    protected UnityEngine.GameObject m_NoRequest;
    protected UnityEngine.GameObject m_GengGaiYunShi_effect;
    protected ShowNetImage m_Ticket;

    /// <summary>
    /// Maps a VIP level to extra refreshes, built once from config strings of the form
    /// "level,extra"; an entry lacking a comma or a number makes the split or int.Parse throw.
    /// </summary>
    private static Dictionary<int, int> VIPChangeFateTimesDict;

    /// <summary>
    /// Refresh limit is the configured base plus the bonus for the player's VIP level, read fresh
    /// on every call; e.g. base 3 with VIP 5 mapped to 2 gives 5, and a level with no entry gives
    /// just 3.
    /// </summary>
    public static int YunShiCiShu
    {
        get
        {
            if (VIPChangeFateTimesDict == null)
            {
                VIPChangeFateTimesDict = new Dictionary<int, int>();
                var tList = ConfigSystemParam.GetStringArray("VIPChangeFateTimes");
                foreach (var item in tList)
                {
                    var tArr = item.Split(',');
                    // A repeated level overwrites the earlier entry, so the last one in the list
                    // wins.
                    VIPChangeFateTimesDict[int.Parse(tArr[0])] = int.Parse(tArr[1]);
                }
            }
            if (_yunShiciShu == -1)
            {
                _yunShiciShu = ConfigSystemParam.GetSystemParamIntNumByName("YunShiCiShu");
            }
            if (VIPChangeFateTimesDict.ContainsKey(Global.Data.roleData.VIPLevel))
            {
                return _yunShiciShu + VIPChangeFateTimesDict[Global.Data.roleData.VIPLevel];
            }

            return _yunShiciShu;
        }
    }
    public static int YunShiOpenLevel
    {
        get
        {
            if (_YunShiOpenLevel == -1)
            {
                _YunShiOpenLevel = ConfigSystemParam.GetSystemParamIntNumByName("YunShiOpenLevel");
            }
            return _YunShiOpenLevel;
        }
    }
    public static int ShuaXinQuanID
    {
        get
        {
            if (_ShuaXinQuanID == -1)
            {
                _ShuaXinQuanID = ConfigSystemParam.GetSystemParamIntNumByName("ShuaXinJuanID");
            }
            return _ShuaXinQuanID;
        }
    }
    public static int ShuaXinJuanZuanShi
    {
        get
        {
            if (_ShuaXinJuanZuanShi == -1)
            {
                _ShuaXinJuanZuanShi = ConfigSystemParam.GetSystemParamIntNumByName("ShuaXinJuanZuanShi");
            }
            return _ShuaXinJuanZuanShi;
        }
    }
    /// <summary>
    /// Cached config values; -1 marks unread, and once read they are not reloaded for the life of
    /// the process.
    /// </summary>
    static int _yunShiciShu = -1;
    static int _YunShiOpenLevel = -1;
    static int _ShuaXinQuanID = -1;
    static int _ShuaXinJuanZuanShi = -1;
    /// <summary>
    /// Compares refreshes already used, kept in the role's common int params, with YunShiCiShu;
    /// e.g. 2 used of a limit of 3 returns true, 3 used returns false.
    /// </summary>
    public static bool CanChangeYunShi()
    {
        int refreshYunShiTimes = Global.Data.roleData.RoleCommonUseIntPamams[(int)GuildProto.RoleCommonUseIntParamType.RefreshYunShiTimes];
        return refreshYunShiTimes < YunShiCiShu;
    }

    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);

        m_btnClose = GetTMButton(n_btnClose);
        m_BtnApply = GetTMButton(n_BtnApply);
        m_ZhanMengYunShi = GetSprite(n_ZhanMengYunShi);
        m_zuanshiSprite = GetSprite(n_zuanshiSprite);
        m_NoRequestHint = GetLabel(n_NoRequestHint);
        m_zuanshicount = GetLabel(n_zuanshicount);
        m_name = GetLabel(n_name);
        m_Mask = GetUITexture(n_Mask);
        m_NoRequest = GetGameObject(n_NoRequest);
        m_GengGaiYunShi_effect = GetGameObject(n_GengGaiYunShi_effect);
        m_Ticket = GetNetImage(n_Ticket);

        m_btnClose.MouseLeftButtonUp = OnbtnCloseClick;
        m_BtnApply.MouseLeftButtonUp = OnBtnApplyClick;

    }

    protected override void InitializeComponent_Local()
    {
        // Fixed layout positions; Find returns null if "Title/descBg" or "GanTanHao" is missing
        // under the button's parent, and then the position set throws.
        m_BtnApply.transform.parent.Find("Title").Find("descBg").localPosition = new UnityEngine.Vector3(-20, -195, 0);
        m_BtnApply.transform.localPosition = new UnityEngine.Vector3(-2, -147, 0);
        if (TMLocalization.CurLanguage == "en" && Global.IsDNY)
        {
            m_BtnApply.transform.parent.Find("GanTanHao").localPosition = new UnityEngine.Vector3(-155, -190, 0);
        }
        else if (TMLocalization.CurLanguage == "ina" && Global.IsDNY)
        {
            m_BtnApply.transform.parent.Find("GanTanHao").localPosition = new UnityEngine.Vector3(-160, -190, 0);
        }
    }
    /// <summary>
    /// An already open window is closed first, so the layout is loaded again from scratch.
    /// </summary>
    public override void Open()
    {
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_FightChangeYunShi_PATH);
        OpenForm();
    }
    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_MsgBox;
    }
    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindow_FightTeamChangeYunShi;
    }

    /// <summary>
    /// When the manual refresh button ID is 0 the button shows a try-once label with no cost;
    /// otherwise the cost is shown and the label moves 38 units right to make room for it.
    /// </summary>
    private void CalcYunShiJiaGe()
    {
        int btnid = Global.GetRoleCommonUseParamsValue((int)GuildCommonUseIntParamType.ManualRefreshYunShiButtonID);
        if (btnid == 0)
        {
            m_BtnApply.Label.text = TMLocalization.Get("STR_TIYANYICI5912");
            m_zuanshicount.gameObject.SetActive(false);
            m_BtnApply.Label.transform.localPosition = UnityEngine.Vector3.zero;
        }
        else
        {
            m_zuanshicount.gameObject.SetActive(true);
            m_BtnApply.Label.transform.localPosition = new UnityEngine.Vector3(38f, 0, 0);
            m_BtnApply.Label.text = TMLocalization.Get("STR_GENGGAIYUNSHI775");
        }
        // The cost table is indexed by refreshes used, clamped to its last entry; e.g. table
        // [1,2,3] with 5 used gives index 2 and a cost of 3.
        int[] shuaxincishuxiaohao = ConfigSystemParam.GetSystemParamIntArrayByName("YunShiCiShuShuaXinJuan");
        int shuaxincishu = Global.Data.roleData.RoleCommonUseIntPamams[(int)MobileProto.GuildProto.RoleCommonUseIntParamType.RefreshYunShiTimes];
        // With no table, mCostNum keeps its earlier value (0 before the first set) and the cost
        // label is left as it was.
        if (shuaxincishuxiaohao != null)
        {
            shuaxincishu = shuaxincishu >= shuaxincishuxiaohao.Length ? shuaxincishuxiaohao.Length - 1 : shuaxincishu;
            mCostNum = shuaxincishuxiaohao[shuaxincishu];
            int num = GoodsManager.GetTotalGoodsCountByIDIngnoreTime(ShuaXinQuanID);
            // The ticket icon shows whenever at least one ticket is held, even fewer than the
            // cost; without tickets the price is shown in diamonds, e.g. cost 3 at 20 diamonds
            // each shows 60.
            if (num > 0)
            {
                m_Ticket.gameObject.SetActive(true);
                m_zuanshiSprite.gameObject.SetActive(false);
                m_zuanshicount.text = mCostNum.ToString();
            }
            else
            {
                m_Ticket.gameObject.SetActive(false);
                m_zuanshiSprite.gameObject.SetActive(true);
                m_zuanshicount.text = (mCostNum * ShuaXinJuanZuanShi).ToString();
            }
        }
    }
    /// <summary>
    /// Apply is enabled only while refreshes remain and the tier is not 4, the last case SetYunShi
    /// handles.
    /// </summary>
    protected override void OnUILoadFinish(bool bSuccess)
    {
        CalcYunShiJiaGe();
        SetYunShi(m_ZhanMengYunShi, m_name);
        m_BtnApply.isEnabled = CanChangeYunShi() && Global.GetRoleCommonUseParamsValue((int)GuildProto.RoleCommonUseIntParamType.YunShiType)!=4;
        // The blurred background is built only when none is set, so a reload does not create a
        // second render texture; it is sized to the first UIRoot's manual size and released in
        // OnbtnCloseClick.
        if (m_Mask != null && m_Mask.mainTexture == null)
        {
            m_Mask.mainTexture = UIManage.GetInstance().GetBlurUIBackground();
            m_Mask.height = UIRoot.list[0].manualHeight;
            m_Mask.width = UIRoot.list[0].manualWidth;
            m_Mask.gameObject.AddMissingComponent<TMUIAdaption>();
        }
    }

    /// <summary>
    /// Reprices and redraws the tier; the effect was turned off when the request was sent, so
    /// turning it on here shows it again.
    /// </summary>
    public void RefreshYunShi()
    {
        CalcYunShiJiaGe();
        //刷新运势特效
        m_GengGaiYunShi_effect.SetActive(true);
        SetYunShi(m_ZhanMengYunShi, m_name);
        m_BtnApply.isEnabled = CanChangeYunShi() && Global.GetRoleCommonUseParamsValue((int)GuildProto.RoleCommonUseIntParamType.YunShiType) != 4;
    }
    /// <summary>
    /// Maps tier 0 to 4 to a sprite, the name from the GeRenYunShiVO config and a text color; any
    /// other value leaves the sprite and label unchanged.
    /// </summary>
    public static void SetYunShi(UISprite sprite, UILabel label)
    {
        int yunshi = Global.GetRoleCommonUseParamsValue((int)GuildProto.RoleCommonUseIntParamType.YunShiType);
        switch (yunshi)
        {
            case 0: sprite.spriteName = "ZhanMeng_YunShi1"; label.text = ConfigVO<GeRenYunShiVO>.Instance.GetData(0).Name; label.color = DalbeNo.HexToColorEx(0xffffff); break;
            case 1: sprite.spriteName = "ZhanMeng_YunShi2"; label.text = ConfigVO<GeRenYunShiVO>.Instance.GetData(1).Name; label.color = DalbeNo.HexToColorEx(0x7bf883); break;
            case 2: sprite.spriteName = "ZhanMeng_YunShi3"; label.text = ConfigVO<GeRenYunShiVO>.Instance.GetData(2).Name; label.color = DalbeNo.HexToColorEx(0x40c7ff); break;
            case 3: sprite.spriteName = "ZhanMeng_YunShi4"; label.text = ConfigVO<GeRenYunShiVO>.Instance.GetData(3).Name; label.color = DalbeNo.HexToColorEx(0xd479ff); break;
            case 4: sprite.spriteName = "ZhanMeng_YunShi5"; label.text = ConfigVO<GeRenYunShiVO>.Instance.GetData(4).Name; label.color = DalbeNo.HexToColorEx(0xffa04c); break;
        }
    }
    /// <summary>
    /// Uses the same tier colors as SetYunShi, so a change to one needs the same change in the
    /// other.
    /// </summary>
    public static void SetYunShiLableColor(UILabel label)
    {
        int yunshi = Global.GetRoleCommonUseParamsValue((int)GuildProto.RoleCommonUseIntParamType.YunShiType);
        switch (yunshi)
        {
            case 0: label.color = DalbeNo.HexToColorEx(0xffffff); break;
            case 1: label.color = DalbeNo.HexToColorEx(0x7bf883); break;
            case 2: label.color = DalbeNo.HexToColorEx(0x40c7ff); break;
            case 3: label.color = DalbeNo.HexToColorEx(0xd479ff); break;
            case 4: label.color = DalbeNo.HexToColorEx(0xffa04c); break;
        }
    }
    private void OnbtnCloseClick(UnityEngine.GameObject go)
    {
        //当前UI是用Blur模糊方式加载的UI,关闭时需要释放创建的RenderTexture
        if (m_Mask && m_Mask.mainTexture)
        {
            UIManage.GetInstance().ReleaseBlurSceneBackground(m_Mask.mainTexture as UnityEngine.RenderTexture);
            // Clearing the texture makes OnUILoadFinish build a new background the next time the
            // window opens.
            m_Mask.mainTexture = null;
        }
        Close();
    }
    /// <summary>
    /// Tickets needed for the next refresh, set by CalcYunShiJiaGe.
    /// </summary>
    private int mCostNum;
    /// <summary>
    /// A shortfall only asks for confirmation when the button ID is nonzero; e.g. cost 3, 1 ticket
    /// held and 20 diamonds per ticket shows a charge of (3-1)*20 = 40. With a zero ID or enough
    /// tickets the request goes out at once.
    /// </summary>
    private void OnBtnApplyClick(UnityEngine.GameObject go)
    {

        int num = GoodsManager.GetTotalGoodsCountByIDIngnoreTime(ShuaXinQuanID);
        int btnid = Global.GetRoleCommonUseParamsValue((int)GuildCommonUseIntParamType.ManualRefreshYunShiButtonID);
        if (mCostNum > num && btnid > 0)
        {
            var str = Global.GetLang(string.Format(TMLocalization.Get("STR_NINDANGQIANBUZUSHI5446"), ConfigVO<GoodVO>.Instance.GetData(ShuaXinQuanID).Title));
            DalbeNo.MessageBoxCanSelect(str, (g) =>
            {
                // Confirming sends the same request as the direct path, with the role ID as a
                // string, and hides the effect until RefreshYunShi shows it again.
                SendMessage(TCPGameServerCmds.CMD_SPR_BANGHUI_RefreshYunShi, Global.Data.RoleID.ToString());
                m_GengGaiYunShi_effect.SetActive(false);
            }, null, MsgBoxUILogic.MsgBoxBtnType.IsSweep, 40, (mCostNum - num) * ShuaXinJuanZuanShi);
        }
        else
        {
            SendMessage(TCPGameServerCmds.CMD_SPR_BANGHUI_RefreshYunShi, Global.Data.RoleID.ToString());
            m_GengGaiYunShi_effect.SetActive(false);
        }
    }

    /// <summary>
    /// Static entry point for buttons on other screens: it opens the window only while refreshes
    /// remain, otherwise it shows a hint text.
    /// </summary>
    public static void OpenChangeYunShiUI(UnityEngine.GameObject go)
    {
        if (CanChangeYunShi())
        {
            DalbeNo.UI(E_UIWindows_Type.E_UIWindow_FightTeamChangeYunShi, true, false, true, true);
        }
        else
        {
            Global.HintMainText(TMLocalization.Get("STR_JINRIGENGGAIYUNSHI5913"));
        }
    }

    /// <summary>
    /// Turns a manual refresh result code into localized text; a code matching none of the listed
    /// results returns an empty string.
    /// </summary>
    public static string GetErrStr(int code)
    {
        GuildProto._ManualRefreshYunShiResult result = (GuildProto._ManualRefreshYunShiResult)code;
        if (result == GuildProto._ManualRefreshYunShiResult.Succ)
        {
            return TMLocalization.Get("STR_CHENGGONGQIYUQUANWEI5914");
        }
        else if (result == GuildProto._ManualRefreshYunShiResult.NoBangHui)
        {
            return TMLocalization.Get("STR_MEIYOUZHANMENG5915");
        }
        else if (result == GuildProto._ManualRefreshYunShiResult.NoTimes)
        {
            return TMLocalization.Get("STR_CISHUBUZU4461");
        }
        else if (result == GuildProto._ManualRefreshYunShiResult.CfgError)
        {
            return TMLocalization.Get("STR_PEIZHICUOWU4388");
        }
        else if (result == GuildProto._ManualRefreshYunShiResult.NoZuanShi)
        {
            return TMLocalization.Get("STR_ZUANSHIBUZU2988");
        }
        else
            return string.Empty;
    }
}
