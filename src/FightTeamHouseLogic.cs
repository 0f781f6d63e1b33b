/*
 * Builds and refreshes a full-screen window for the role's faction, using the faction's detail
 * data and the BangHuiShenJiVO upgrade table. InitializeComponent binds the widgets, wires the
 * upgrade button and asks the server for the detail data of Global.Data.roleData.Faction.
 * RefreshZhanMengInfo fills the labels, bulletin input and 3D flag model from that data, then
 * hands the level to DisplayUpInfo. DisplayUpInfo sets CurrentLevel and enables the upgrade button
 * only when the stored TotalMoney covers the listed cost. NotifyBuildingLevelUpSucess turns a
 * negative result into a hint and otherwise re-queries and redisplays, while bulletin edits pass
 * replacement, a length limit and a word filter before they are sent.
 */
using AldaRix.Common;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Server.Data;
using System;
using TMAudio;
using UnityEngine;

public class FightTeamHouseLogic : TMUIBase
{

    /// <summary>
    /// Object names looked up by GetTMButton, GetLabel and GetGameObject in InitializeComponent, so
    /// each must match a child of the loaded UI or the lookup fails.
    /// </summary>
    private const string Btn_UpZhanMeng = "Btn_UpZhanMeng";

    private const string Lbl_TeamName = "Lbl_TeamName";

    private const string Lbl_MengZhuName = "Lbl_MengZhuName";

    private const string Lbl_TeamLevel = "Lbl_TeamLevel";

    private const string Lbl_TeamCount = "Lbl_TeamCount";

    private const string Lbl_TeamZhanGong = "Lbl_TeamZhanGong";

    private const string Lbl_TeamZhanLi = "Lbl_TeamZhanLi";

    private const string Lbl_QiZhiLevel = "Lbl_QiZhiLevel";

    private const string Lbl_TeamJingGao = "Lbl_TeamJingGao";

    private const string Lbl_UpCostMoney = "Lbl_UpCostMoney";

    private const string Model3DShow = "Model3DShow";

    private const string GiftPanel = "GiftPanel";

    private const string GongGao_Input = "GongGao_Input";

    private const string CostPanel = "CostPanel";

    /// <summary>
    /// Widget references stay null until InitializeComponent runs with a successful load.
    /// </summary>
    private TMButton m_Btn_UpZhanMeng;

    private UILabel m_Lbl_TeamName;

    private UILabel m_Lbl_MengZhuName;

    private UILabel m_Lbl_TeamLevel;

    private UILabel m_Lbl_TeamCount;

    private UILabel m_Lbl_TeamZhanGong;

    private UILabel m_Lbl_TeamZhanLi;

    private UILabel m_Lbl_QiZhiLevel;

    private UILabel m_Lbl_TeamJingGao;

    private UILabel m_Lbl_UpCostMoney;

    private GameObject m_Model3DShow;

    private GameObject m_GiftPanel;

    private GameObject m_GongGao_Input;

    private GameObject m_CostPanel;

    /// <summary>
    /// Upgrade rows keyed by their ID; each InitBuildParams call replaces this with a new
    /// dictionary.
    /// </summary>
    private DictionaryView<int, BangHuiShenJiVO> DicBH;

    private UIInput m_gonggao_Input;

    /// <summary>
    /// Detail data from the last non-null RefreshZhanMengInfo call; OnSubmitGongGaoInput reads its
    /// BHID and writes the accepted bulletin back into it.
    /// </summary>
    private BangHuiDetailData MyBangHuiDetailData;

    private Modal3DShow m_Modal3DShow;

    /// <summary>
    /// Level last shown by DisplayUpInfo; the upgrade button requests CurrentLevel + 1, so it is 0
    /// until the first display.
    /// </summary>
    private int CurrentLevel;

    /// <summary>
    /// Set only in RefreshZhanMengInfo, so a DisplayUpInfo call from NotifyBuildingLevelUpSucess
    /// compares against the funds from the last refresh.
    /// </summary>
    private int TotalMoney;

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_FightTeamHouse;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }

    /// <summary>
    /// Closing an already open window first makes a second Open reload the layout instead of
    /// stacking on the old one.
    /// </summary>
    public override void Open()
    {
        m_bIsFullScreenUI = true;
        if (isOpen())
        {
            this.Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_FightTeamHouse_PATH);
        OpenForm();

        // 打开战盟大厅音效
        TMAudioManager.Instance.PlaySound("INTERFACE_Mainmenu_OpenAlliance", 1.0f, 0.0f, false);
    }

    /// <summary>
    /// Left empty because widget setup happens in InitializeComponent.
    /// </summary>
    protected override void OnUILoadFinish(bool bSuccess)
    {
    }

    public override void Close()
    {
        base.Close();
    }

    /// <summary>
    /// 初始化组件，组件都位于Form 上
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        if (!bSuccess)
        {
            Close();
            return;
        }
        m_Btn_UpZhanMeng = GetTMButton(Btn_UpZhanMeng);
        m_Lbl_TeamName = GetLabel(Lbl_TeamName);
        m_Lbl_MengZhuName = GetLabel(Lbl_MengZhuName);
        m_Lbl_TeamLevel = GetLabel(Lbl_TeamLevel);
        m_Lbl_TeamCount = GetLabel(Lbl_TeamCount);
        m_Lbl_TeamZhanGong = GetLabel(Lbl_TeamZhanGong);
        m_Lbl_TeamZhanLi = GetLabel(Lbl_TeamZhanLi);
        m_Lbl_QiZhiLevel = GetLabel(Lbl_QiZhiLevel);
        m_Lbl_TeamJingGao = GetLabel(Lbl_TeamJingGao);
        m_Lbl_UpCostMoney = GetLabel(Lbl_UpCostMoney);
        m_Model3DShow = GetGameObject(Model3DShow);
        m_GiftPanel = GetGameObject(GiftPanel);
        m_GongGao_Input = GetGameObject(GongGao_Input);
        m_gonggao_Input = m_GongGao_Input.GetComponent<UIInput>();
        m_CostPanel = GetGameObject(CostPanel);
        m_Modal3DShow = m_Model3DShow.GetComponent<Modal3DShow>();
    
        m_Btn_UpZhanMeng.MouseLeftButtonUp = delegate(GameObject s)
        {
            GameInstance.Game.SpriteZhanMengBuildLevelUpCmd(Global.Data.roleData.Faction, CurrentLevel + 1);
        };
        InitBuildParams();
        GameInstance.Game.SpriteQueryBangHuiDetail(Global.Data.roleData.Faction);
    }

    /// <summary>
    /// 初始化战盟建筑升级的字典
    /// </summary>
    private void InitBuildParams()
    {
        // Copies every row of the upgrade table into a new dictionary keyed by row ID.
        DicBH = new DictionaryView<int, BangHuiShenJiVO>();
        AldaRix.Common.ListView<BangHuiShenJiVO> TempDic = BangHuiShenJiVO.GetAllData();
        int iD = 0;
        BangHuiShenJiVO t = null;
        for (int i = 0; i < TempDic.Count; i++)
        {
            t = TempDic[i];
            iD = t.ID;
            DicBH.Add(iD, t);
        }
    }
    /// <summary>
    /// 显示战盟3D模型
    /// </summary>
    /// <param name="level"></param>
    private void Show3dModel(int level)
    {
        // Only the first child is removed, and Unity's Destroy takes effect at the end of the
        // frame, so the old model still counts as a child until then.
        if (m_Model3DShow.transform.childCount > 0)
        {
            UnityEngine.Object.Destroy(m_Model3DShow.transform.GetChild(0).gameObject);
        }
        BangHuiShenJiVO bhvo = BangHuiShenJiVO.GetData(level);
        // The asset name loses its ".unity3d" suffix and gains the "UIModel/" prefix, so
        // "Flag3.unity3d" becomes "UIModel/Flag3".
        string name = bhvo.FlagName.Replace(".unity3d", string.Empty);
        name = "UIModel/" + name;
        UIHelper.LoadModelResource(m_Model3DShow.GetComponent<Modal3DShow>(), name, 1.0f, null);
    }
    /// <summary>
    /// 刷新战盟界面信息
    /// </summary>
    /// <param name="myBangHuiDetailData"></param>
    public void RefreshZhanMengInfo(BangHuiDetailData myBangHuiDetailData)
    {
        // Null data shows a hint and returns, leaving every label and the stored detail data as
        // they were.
        if (null == myBangHuiDetailData)
        {
            Super.HintMainText(TMLocalization.Get("STR_YAOCHAKANDEZHANMENG2575"), 0, MainHintLogic.HintIconType.Goods);
            return;
        }
        MyBangHuiDetailData = myBangHuiDetailData;
        m_gonggao_Input.value = myBangHuiDetailData.BHBulletin;
        // Only the leader or a role whose position value is 2 gets an enabled collider, which lets
        // the bulletin input take focus and submit.
        if (Global.IsBangHuiLeader(Global.Data.roleData, myBangHuiDetailData) || Global.GetBangHuiZhiWuByRoleID(Global.Data.roleData, myBangHuiDetailData) == 2)
        {
            m_gonggao_Input.GetComponent<BoxCollider>().enabled = true;
            // An empty bulletin is shown as a localized prompt written into the input's value.
            if (m_gonggao_Input.value == string.Empty)
            {
                m_gonggao_Input.value = TMLocalization.Get("STR_QINGSHURUGAOSHINEI5879");
            }
            // Clearing first keeps repeated refreshes from attaching OnSubmitGongGaoInput more
            // than once, which would send the bulletin once per attached handler.
            m_gonggao_Input.onSubmit.Clear();
            m_gonggao_Input.onSubmit.Add(new EventDelegate(OnSubmitGongGaoInput));
        }
        else
        {
            m_gonggao_Input.GetComponent<BoxCollider>().enabled = false;
            if (m_gonggao_Input.value == string.Empty)
            {
                m_gonggao_Input.value = TMLocalization.Get("STR_ZANWUGAOSHI5880");
            }
        }
        // Shows "s", the zone, a dot and the name, followed by NGUI's "[-]" colour-end tag: zone
        // 12 and name "Wolves" give "s12.Wolves[-]".
        m_Lbl_TeamName.text = "s" + myBangHuiDetailData.ZoneID + "." + myBangHuiDetailData.BHName + "[-]";
        m_Lbl_MengZhuName.text = Global.FormatRoleName(myBangHuiDetailData.ZoneID, myBangHuiDetailData.BZRoleName);
        m_Lbl_TeamLevel.text = myBangHuiDetailData.QiLevel + TMLocalization.Get("STR_JI477");
        // For "zh" the level number comes before the localized word, and for any other language
        // the word comes first.
        if (TMLocalization.CurLanguage != "zh")
        {
            m_Lbl_TeamLevel.text = TMLocalization.Get("STR_JI477") + myBangHuiDetailData.QiLevel;
        }
        // Member count is always shown against a fixed 30.
        m_Lbl_TeamCount.text = myBangHuiDetailData.TotalNum + "/30";
        m_Lbl_TeamZhanGong.text = myBangHuiDetailData.TotalMoney + string.Empty;
        m_Lbl_TeamZhanLi.text = myBangHuiDetailData.TotalCombatForce + string.Empty;
        Show3dModel(myBangHuiDetailData.QiLevel);
        m_Lbl_TeamJingGao.text = Global.ZhanMengWeiHuXiaoHao + string.Empty;
        // TotalMoney must be stored before DisplayUpInfo, because that method compares it with the
        // upgrade cost.
        TotalMoney = myBangHuiDetailData.TotalMoney;
        DisplayUpInfo(myBangHuiDetailData.QiLevel);
        // The cost panel is shown to the role whose RoleID equals BZRoleID or whose position value
        // is 2, and hidden for everyone else.
        if (myBangHuiDetailData.BZRoleID == Global.Data.roleData.RoleID || Global.GetBangHuiZhiWuByRoleID(Global.Data.roleData, myBangHuiDetailData) == 2)
        {
            m_CostPanel.SetActive(true);
        }
        else
        {
            m_CostPanel.SetActive(false);
        }
    }
    /// <summary>
    /// 显示战盟升级消耗信息
    /// </summary>
    /// <param name="Lv"></param>
    public void DisplayUpInfo(int Lv)
    {
        // Updating CurrentLevel first makes the next upgrade click request Lv + 1.
        CurrentLevel = Lv;
        m_Lbl_QiZhiLevel.text = string.Format(TMLocalization.Get("STR_ZHANMENGQIZHIJI5909"), Lv);
        m_Lbl_TeamLevel.text = Lv + TMLocalization.Get("STR_JI477");
        if (TMLocalization.CurLanguage != "zh")
        {
            m_Lbl_TeamLevel.text = TMLocalization.Get("STR_JI477") + Lv;
        }
        // A null table returns here, after the level labels are set but before the button or cost
        // panel change.
        AldaRix.Common.ListView<BangHuiShenJiVO> alllist = BangHuiShenJiVO.GetAllData();
        if (alllist == null)
        {
            return;
        }
        // The last row's ID is taken as the top level, so this relies on the table holding at
        // least one row with the highest level last.
        int id = alllist[alllist.Count - 1].ID;
        // At the top level the cost panel is hidden and the button disabled, because there is no
        // next level to buy.
        if (id == Lv)
        {
            m_CostPanel.SetActive(false);
            m_Btn_UpZhanMeng.isEnabled = false;
        }
        else
        {
            // index ends up holding the cost from the row whose ID equals the current level, and
            // stays 0 when no row matches.
            int index = 0;
            for (int i = 0; i < alllist.Count; i++)
            {
                if (Lv == alllist[i].ID)
                {
                    // ShengJiZiJin is a string, and Int32.Parse throws FormatException when it is
                    // not a plain integer.
                    index = Int32.Parse(alllist[i].ShengJiZiJin);
                    break;
                }
            }
            m_Lbl_UpCostMoney.text = index + string.Empty;
            // With a cost of 5000, funds of 4200 disable the button and use the first colour,
            // while funds of 6000 enable it and use the second.
            if (TotalMoney < index)
            {
                m_Btn_UpZhanMeng.isEnabled = false;
                m_Lbl_UpCostMoney.color = DalbeNo.HexToColorEx(0x9e2d1e);
            }
            else
            {
                m_Btn_UpZhanMeng.isEnabled = true;
                m_Lbl_UpCostMoney.color = DalbeNo.HexToColorEx(0xe1d4a9);
            }
        }
    }
    /// <summary>
    /// 发送公告信息
    /// </summary>
    private void OnSubmitGongGaoInput()
    {
        // Submitting before any detail data has arrived does nothing.
        if (null == MyBangHuiDetailData)
        {
            return;
        }
        string inputNotice = m_gonggao_Input.value;
        // Writing the replaced text back into the input shows the filtered text to the user.
        if (Global.IncludeReplaceFilterFileds(inputNotice))
        {
            inputNotice = Global.ReplaceFilterFileds(inputNotice);
            m_gonggao_Input.value = inputNotice;
        }
        // Exactly 100 characters is still accepted, and longer text shows a hint and sends
        // nothing.
        if (inputNotice.Length > 100)
        {
            Super.HintMainText(TMLocalization.Get("STR_NINSHURUDEZHANMENG2423"), 0, MainHintLogic.HintIconType.Goods);
            return;
        }
        else
        {
            // Everything after this runs in the filter callback, so the send and the cache update
            // happen only when the callback reports success.
            WordsFilterMgr.ExecWordsFilter(inputNotice, (content, result) => {
                // A positive ret shows the service's code and message and sends nothing.
                if (result.ret > 0)
                {
                    Super.HintMainText(string.Format(TMLocalization.Get("STR_YUGUOLVCIFUWU2426"), result.ret, result.msg), 0, MainHintLogic.HintIconType.Goods);
                    return;
                }
                // A positive is_dirty rejects the bulletin with a hint.
                if (result.is_dirty > 0)
                {
                    Super.HintMainText(TMLocalization.Get("STR_ZHANMENGGONGGAOBUNENG2559"), 0, MainHintLogic.HintIconType.Goods);
                    return;
                }
                // The filter's returned text is sent after removing apostrophes, pipes, dollar
                // signs and both ASCII and full-width colons, so "Meet at 8:00" becomes "Meet at
                // 800".
                inputNotice = result.msg;
                inputNotice = Global.StringReplaceAll(inputNotice, "'", string.Empty);
                inputNotice = Global.StringReplaceAll(inputNotice, "|", string.Empty);
                inputNotice = Global.StringReplaceAll(inputNotice, "$", string.Empty);
                inputNotice = Global.StringReplaceAll(inputNotice, ":", string.Empty);
                inputNotice = Global.StringReplaceAll(inputNotice, "：", string.Empty);
                // Only the cached detail data gets the stripped text; the input field keeps what
                // the user typed.
                GameInstance.Game.SpriteUpdateBangHuiBulletinMsg(MyBangHuiDetailData.BHID, inputNotice);
                MyBangHuiDetailData.BHBulletin = inputNotice;
            }
            );
        }
    }
    /// <summary>
    /// 通知战盟升级事件
    /// </summary>
    /// <param name="newLevel"></param>
    /// <param name="subMoney"></param>
    public void NotifyBuildingLevelUpSucess(int newLevel, int subMoney)
    {
        // A negative newLevel is an error code, and each known code maps to its own localized
        // hint.
        if (newLevel < 0)
        {
            string strMsg = string.Empty;
            switch (newLevel)
            {
                case (int)Client_Common.XianMengJianZhuShengJiError.XianMengJianZhuShengJiError_FeiZhanMengChengYuang:
                    strMsg = TMLocalization.Get("STR_FEIZHANMENGCHENGYUAN2584");
                    break;
                case (int)Client_Common.XianMengJianZhuShengJiError.XianMengJianZhuShengJiError_PeiZhiXiangCuoWu:
                    strMsg = TMLocalization.Get("STR_PEIZHIXIANGCUOWU2585");
                    break;
                case (int)Client_Common.XianMengJianZhuShengJiError.XianMengJianZhuShengJiError_GaiZhanMengBuCunZai:
                    strMsg = TMLocalization.Get("STR_GAIZHANMENGBUCUNZAI2586");
                    break;
                case (int)Client_Common.XianMengJianZhuShengJiError.XianMengJianZhuShengJiError_XiangCuoWu_MengZhuZhiWeiShengJi2:
                    strMsg = TMLocalization.Get("STR_ZHIYOUMENGZHUNENGJIN2490");
                    break;
                case (int)Client_Common.XianMengJianZhuShengJiError.XianMengJianZhuShengJiError_ZhanMengJianZhuJiBieGuoDi:
                    strMsg = TMLocalization.Get("STR_ZHANMENGJIANZHUJIBIE2587");
                    break;
                case (int)Client_Common.XianMengJianZhuShengJiError.XianMengJianZhuShengJiError_ZhanMengZiJinBuZu:
                    strMsg = TMLocalization.Get("STR_ZHANMENGZIJINBUZU2588");
                    break;
                case (int)Client_Common.XianMengJianZhuShengJiError.XianMengJianZhuShengJiError_ZhanMengZiJinGuoDiNotiCao:
                    // This message places the Global.ZhanMengWeiHuXiaoHao value between two
                    // localized strings.
                    strMsg = TMLocalization.Get("STR_ZHANMENGZIJINGUODI2589") + Global.ZhanMengWeiHuXiaoHao + TMLocalization.Get("STR_DECAOZUOBUNENGZHI2590");
                    break;
                case (int)Client_Common.XianMengJianZhuShengJiError.XianMengJianZhuShengJiError_XianMengJianZhuCanNoShengJi:
                    strMsg = TMLocalization.Get("STR_SHENGJISUOXUYAODE2591");
                    break;
                // Unknown codes append the raw number and "]", so -99 shows the localized prefix
                // followed by "-99]".
                default:
                    strMsg = TMLocalization.Get("STR_QITACUOWUCUOWU2592") + newLevel + "]";
                    break;
            }
            Super.HintMainText(strMsg, 0, MainHintLogic.HintIconType.Goods);
        }
        else
        {
            // On success the detail data is requested again and the new level is shown at once,
            // before that reply arrives.
            GameInstance.Game.SpriteQueryBangHuiDetail(Global.Data.roleData.Faction);
            DisplayUpInfo(newLevel);
        }
    }
}
