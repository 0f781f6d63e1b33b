/*
 * Runs a full-screen UI window where the player spends gold (JinBi) or diamonds (ZuanShi) on an
 * admire action toward a shown role or NPC; each subclass fixes which of the two window variants
 * it serves. Open stores the subclass's window type in a static field before loading the layout.
 * After the load, widgets are bound, the toggles are set up and GameInstance.Game.GetMoBaiInfo is
 * called. InitAllData takes an AdmireInfo, fills the labels, loads a player or NPC model and
 * selects gold. The static helpers read that same static field to map the window type to a hero
 * type, an NPC id and a title index.
 */
using System.Collections.Generic;

using UnityEngine;
using AldaRix.UIEngine;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using Server.Data;
using System.Text;
/// <summary>
/// Abstract base; each subclass only supplies UIWinowsType, which Open reads to decide which of the
/// two variants this window shows.
/// </summary>
public abstract class MoBaiLogic : TMUIBase
{
    protected MoBaiLogic() { }

    /// <summary>
    /// Reports the normal full-screen level, matching the m_bIsFullScreenUI flag that Open sets.
    /// </summary>
    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }

    /// <summary>
    /// Reopens rather than stacking: an open window is closed first. The variant's type is then
    /// stored in the shared static field before the layout load, so OnUILoadFinish and the static
    /// helpers already see it.
    /// </summary>
    public override void Open()
    {
        m_bIsFullScreenUI = true;
        if (isOpen())
        {
            Close();
        }

        base.Open();
        _currentUIWinowsType = UIWinowsType();
        // A config value above zero selects the older LoadRoleRes path in InitAllData; any value
        // of 0 or below selects LoadUISceneRoleRes.
        MoBaiModelIsUseOld = (ConfigSystemParam.GetSystemParamIntNumByName("MoBaiModelIsUseOld") > 0);
        LoadUIByPath(UIConst.UI_MOBAI_PATH);
        OpenForm();
    }
    /// <summary>
    /// Binds every widget after the framework's own initialization; later methods assume these
    /// fields are set.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        GetComponent(); 
    }
    /// <summary>
    /// Adjusts the right panel in code: the toggle grid becomes one column with 50-unit rows, its
    /// frame is 112 high, the confirm button is 270 wide and the currency icon is moved.
    /// </summary>
    protected override void InitializeComponent_Local()
    {
        m_WorshipRightToogle2.transform.parent.GetComponent<UIGrid>().cellHeight = 50;
        m_WorshipRightToogle2.transform.parent.GetComponent<UIGrid>().maxPerLine = 1;
        m_WorshipRightToogle2.transform.parent.localPosition = new Vector3(-116, -20, 0);
        m_WorshipRightToogle2.transform.parent.parent.Find("WorshipRightFrame").GetComponent<UISprite>().height = 112;
        m_WorshipRightBtn.pixelSnap = false;
        m_WorshipRightBtn.target.width = 270;
        m_WorshipBtnHuoBi.transform.localPosition = new Vector3(-88, 1, 0);
    }
    /// <summary>
    /// The LuoLanChengZhu variant shows the activity button and the question mark; ZuiQiangZhanLi
    /// hides both, and any other type leaves them as they are.
    /// </summary>
    protected override void OnUILoadFinish(bool bSuccess)
    {
        var _type = _currentUIWinowsType;
        switch (_type)
        {
            case E_UIWindows_Type.E_UIWindows_MobaiLuoLanChengZhu:
                {
                    m_WorshipLeftBtn.gameObject.SetActive(true);
                    m_CastleWarUIQuestion.gameObject.SetActive(true);
                    break;
                }
            case E_UIWindows_Type.E_UIWindows_MobaiZuiQiangZhanLi:
                {
                    m_WorshipLeftBtn.gameObject.SetActive(false);
                    m_CastleWarUIQuestion.gameObject.SetActive(false);
                    break;
                }
        }
        // Maps each window type to its position in the comma-separated MoBaiChengHao parameter
        // read by GetChengTitleId: LuoLanChengZhu uses entry 0 and ZuiQiangZhanLi entry 1. A new
        // dictionary is built on each load, so Add never meets a duplicate key.
        dictAllMoBaiSystemParamsIndex = new Dictionary<int, int>();
        dictAllMoBaiSystemParamsIndex.Add((int)E_UIWindows_Type.E_UIWindows_MobaiLuoLanChengZhu, 0);
        dictAllMoBaiSystemParamsIndex.Add((int)E_UIWindows_Type.E_UIWindows_MobaiZuiQiangZhanLi, 1);

        // Reward slots stay hidden until switchMoney knows which rewards are non-zero.
        m_WorshipRightItem1.SetActive(false);
        m_WorshipRightAdd.SetActive(false);
        m_WorshipRightItem2.SetActive(false);

        // Sets only startsActive here and does not refresh cost or rewards, since data has not
        // been set yet.
        setDefaultSelectToggle(true);

        createAwardListIcon();

        // Shows 0/0 until InitAllData or SetMoBaiCiShu supplies real counts.
        SetMoBaiCiShu(0, 0);

        // Requests data for the hero type derived from the stored window type.
        GameInstance.Game.GetMoBaiInfo((int)getCurrentMoBaiAdmireHeroType());
    }

    /// <summary>
    /// Builds a fixed AdmireInfo with one gold entry and one diamond entry and no RoleData, then
    /// passes it to InitAllData, which therefore takes the NPC branch.
    /// </summary>
    private void testData()
    {
        AdmireInfo info = new AdmireInfo();
        info.CurAdmireCount = 1;
        info.MaxAdmireCount = 10;
        info.listAwardInfo = new List<AdmireAdwardInfo>();
        AdmireAdwardInfo obj1 = new AdmireAdwardInfo();
        obj1.NeedMoneyType = (int)AdmireMoneyType.JinBi;
        obj1.NeedMoneyNum =  123;
        obj1.AdwardExp = 1200;
        obj1.AwardJinBi = 1300;
        info.listAwardInfo.Add(obj1);
        AdmireAdwardInfo obj2 = new AdmireAdwardInfo();
        obj2.NeedMoneyType = (int)AdmireMoneyType.ZuanShi;
        obj2.NeedMoneyNum = 456;
        obj2.AdwardExp = 2200;
        obj2.AwardJinBi = 2300;
        info.listAwardInfo.Add(obj2);
        info.BHName = TMLocalization.Get("STR_ZHANMENGXIAOAGE416");
        InitAllData(info);
    }

    /// <summary>
    /// 设置默认的toggle 选中
    /// </summary>
    /// <param name="isSelectJinMi"></param>
    private void setDefaultSelectToggle(bool isSelectJinMi , bool isUpdateUI = false)
    {
        // startsActive controls what the pair shows when it first activates; exactly one of the
        // two is on.
        m_WorshipRightToogle1.startsActive = isSelectJinMi;
        m_WorshipRightToogle2.startsActive = !isSelectJinMi;
        // For a live window it also sets value and refreshes cost and rewards. For example, true
        // turns toggle1 on, turns toggle2 off and calls switchMoney(JinBi).
        if (isUpdateUI)
        {
            m_WorshipRightToogle1.value = isSelectJinMi;
            m_WorshipRightToogle2.value = !isSelectJinMi;
            switchMoney(isSelectJinMi ? AdmireMoneyType.JinBi : AdmireMoneyType.ZuanShi);
        }
    }

    /// <summary>
    /// 创建奖励
    /// </summary>
    private void createAwardListIcon()
    {
        // Nothing is built if the slot array has not been created by GetComponent.
        if (m_WorshipRightItem == null)
        {
            return;
        }
        // Slot i shows the goods for moneyTypeList[i]: slot 0 is Exp and slot 1 is TongQian. The
        // loop below indexes goodIdList by slot, so the slot array must not be longer than this
        // list; both hold 2.
        MoneyTypes[] moneyTypeList = new MoneyTypes[] { AldaRix.GameEngine.Logic.MoneyTypes.Exp, MoneyTypes.TongQian };
        int[] goodIdList = new int[moneyTypeList.Length];
        for (int i = 0; i < moneyTypeList.Length; i++)
        {
            goodIdList[i] = UIHelper.GetGoodIDByCurrencyType(moneyTypeList[i]);
        }

        // The plus-sign grid is hidden while icons are attached and is shown again 0.1 s later by
        // the delayed callback below.
        m_WorshipRightAddGrid.gameObject.SetActive(false);
        for (int i = 0; i < m_WorshipRightItem.Length; i++)
        {
            Transform icon = m_WorshipRightItem[i].transform.Find("icon");
            GoodsData newGoodsData = GoodsManager.Parse(goodIdList[i].ToString(),false);
            GoodsIcon goodsIcon = GetGoodsIcon(newGoodsData);
            // Clicking an icon opens a goods tip for that reward; each closure captures its own
            // iteration's newGoodsData.
            goodsIcon.OnMouseButtonUp = delegate(GameObject ev)
            {
                TMTools.ShowTip(null, TipTypes.GoodsText, GoodsOwnerTypes.SysGifts, newGoodsData, true, null, true, true);
            };

            DalbeNo.AddChild2(icon.gameObject, goodsIcon.gameObject);
        }

        //WorshipRightAddGrid 延迟显示 显示“+号”
        UIHelper.DelayInvoke(0.1f, (sender, e) =>
        {
            // Guards against the grid being gone when the delayed call fires.
            if (m_WorshipRightAddGrid != null)
            {
                m_WorshipRightAddGrid.gameObject.SetActive(true);
            }
        });
    }

    /// <summary>
    /// 设置膜拜次数
    /// </summary>
    /// <param name="currSize">当前膜拜次数</param>
    /// <param name="MaxSize">最大膜拜次数</param>
    public void SetMoBaiCiShu(int currSize, int MaxSize)
    {
        // Caches the counts for the limit check in OnClickMoBai and renders them as current/max,
        // for example 3 and 10 give "3/10".
        CurAdmireCount = currSize;
        MaxAdmireCount = MaxSize;
        if (m_WorshipValue != null)
		{
            m_WorshipValue.text = string.Format("{0}/{1}", currSize, MaxSize);
		}
    }
    /// <summary>
    /// Changes only the current count and keeps the cached maximum.
    /// </summary>
    public void SetMoBaiCiShu(int currSize)
    {
        this.SetMoBaiCiShu(currSize, this.MaxAdmireCount);
    }
    public override void Close()
    {
        base.Close();
    }
    /// <summary>
    /// Looks up each widget by its name constant and wires click and change handlers.
    /// </summary>
    private void GetComponent()
    { 

        m_WorshipLookOtherRole = GetTMButton(WorshipLeftNumber);
        m_WorshipLookOtherRole.MouseLeftButtonUp = OnClickOtherRole;
        m_WorshipLeftBtn = GetTMButton(WorshipLeftBtn);
        m_WorshipLeftBtn.MouseLeftButtonUp = OnClickGoToActivity;
        m_WorshipLeftName = GetLabel(WorshipLeftName);
        m_Worshipzhanli = GetLabel(Worshipzhanli);
        m_WorshipLeftFightTeamName = GetLabel(WorshipLeftFightTeamName);
        m_WorshipBtnHuoBiLabel = GetLabel(WorshipBtnHuoBiLabel);
        m_WorshipRightItemName1 = GetLabel(WorshipRightItemName1);
        m_WorshipRightItemName2 = GetLabel(WorshipRightItemName2);

        m_WorshipRightToogle1 = GetToggle(WorshipRightToogle1);
        m_WorshipRightToogle2 = GetToggle(WorshipRightToogle2);
        EventDelegate.Add(m_WorshipRightToogle1.onChange, onToggleMoney);
        EventDelegate.Add(m_WorshipRightToogle2.onChange, onToggleMoney);

        m_WorshipRightBtn = GetTMButton(WorshipRightBtn);
        m_WorshipRightBtn.MouseLeftButtonUp = OnClickMoBai;

        m_CastleWarUIQuestion = GetTMButton(CastleWarUIQuestion);
        m_CastleWarUIQuestion.MouseLeftButtonUp = OnClickQuestPanel;

        // The help panel starts hidden; the question button opens it and TipClose closes it.
        m_PanelTip = GetGameObject(PanelTip);
        m_PanelTip.gameObject.SetActive(false);
        m_WorshipRightItem1 = GetGameObject(WorshipRightItem1);
        // vtItem1, vtAdd and vtItem2 keep the layout's original positions, so switchMoney can
        // restore them after centering a single reward.
        vtItem1 = m_WorshipRightItem1.transform.localPosition;
        m_WorshipRightAdd = GetGameObject(WorshipRightAdd);
        vtAdd = m_WorshipRightAdd.transform.localPosition;
        m_WorshipRightItem2 = GetGameObject(WorshipRightItem2);
        vtItem2 = m_WorshipRightItem2.transform.localPosition;
        m_PanlTipClose = GetTMButton(TipClose, m_PanelTip.gameObject);
        m_PanlTipClose.MouseLeftButtonUp = OnClickTipClose;

        m_WorshipZhanLi = GetGameObject(WorshipLeftHead);
        m_WorshipBtnHuoBi = GetSprite(WorshipBtnHuoBi);
        m_ChengHaorTexture = GetNetImage(ChengHaorTexture);
        m_Role3DModal = GetGameObject(Role3DModal).GetComponent<Modal3DShow>();

        m_WorshipValue = GetLabel(WorshipValue);

        // Builds the names WorshipRightItem1 and WorshipRightItem2, the same names used for
        // m_WorshipRightItem1/2, as the two icon slots filled by createAwardListIcon.
        m_WorshipRightItem = new GameObject[2];
        for (int i = 0; i < m_WorshipRightItem.Length; i++)
        {
            m_WorshipRightItem[i] = GetGameObject(string.Format("{0}{1}", WorshipRightItem, (i + 1)));
        }

        m_WorshipRightAddGrid = GetGrid(WorshipRightAddGrid);
        // If the shared top bar is open, its close callback clears the static window type.
        // getCurrentMoBaiLogic then returns null and the mapping helpers fall back to their
        // defaults. Assignment replaces any earlier callback, and GoToOtherUI may later replace
        // this one.
        PublicTopUILogic mainUILogic = GameUIFrameLogic.GetInstance().m_iPublicTopUILogic;
        if (mainUILogic != null && mainUILogic.isOpen())
        {
            mainUILogic.OnTopCloseOver = delegate()
            {
                _currentUIWinowsType = E_UIWindows_Type.NONE;
            };
        }

        // Sets the combat-power icon sprite and the help panel's image.
        NetAtlasManagerEx.SetAtlasAndSprite(m_WorshipZhanLi.transform.Find(WorshipLeftHead).gameObject, "local_Atlas", "zhandouli");
        NetAtlasManagerEx.SetPng((m_PanelTip.transform.FindChild("TipIcon")).gameObject, "NetImages/GameRes/MU2ImagesFromAtlas/CastleWarUI/bg.png", 29);
    }
    /// <summary>
    /// 获取称号id
    /// </summary>
    private int GetChengTitleId()
    {
        // Returns 0 in each of these cases: the type is the enum's zero value, the parameter is
        // missing or empty, the type has no index, or the index lies past the parsed list.
        // Example: a MoBaiChengHao of "5,7" parses to {5,7}, and ZuiQiangZhanLi's index 1 returns
        // 7.
        int titleId = 0;

        E_UIWindows_Type _type = _currentUIWinowsType;
        if (_type == 0) { return titleId; }

        int[] systemParamValue = null;
        string[] arrParams = ConfigSystemParam.GetStringArray("MoBaiChengHao", new char[] { ',' });
        if (arrParams != null && arrParams.Length > 0)
        {
            systemParamValue = new int[arrParams.Length];
            for (int i = 0; i < arrParams.Length; i++)
            {
                systemParamValue[i] = Global.SafeConvertToInt32(arrParams[i]);
            }
        }
        if (systemParamValue == null) { return titleId; }


        int tmIndex = -1;
        if (dictAllMoBaiSystemParamsIndex.TryGetValue((int)_type, out tmIndex))
        {
            if (tmIndex < 0 || tmIndex >= systemParamValue.Length)
            {
                return titleId;
            }
            titleId = systemParamValue[tmIndex];
        }
        return titleId;
    }

    /// <summary>
    /// 膜拜货币类型toggle被改变的时候
    /// </summary>
    private void onToggleMoney()
    {
        // Both toggles fire this handler on change; toggle1 is checked first, and if neither is on
        // nothing changes.
        if (m_WorshipRightToogle1.value)
        {
            switchMoney(AdmireMoneyType.JinBi);
        }
        else if (m_WorshipRightToogle2.value)
        {
            switchMoney(AdmireMoneyType.ZuanShi);
        }
    }

    /// <summary>
    /// Stores the selection that OnClickMoBai later sends, swaps the currency icon and fetches the
    /// reward entry whose NeedMoneyType matches.
    /// </summary>
    private void switchMoney(AdmireMoneyType currentSelectMoneyType)
    {
        _currentSelectMoneyType = currentSelectMoneyType;


        switch (currentSelectMoneyType)
        {
            case AdmireMoneyType.JinBi:
                m_WorshipBtnHuoBi.spriteName = "Gold";
                break;
            case AdmireMoneyType.ZuanShi:
                m_WorshipBtnHuoBi.spriteName = "Zuanshi";
                break;
        }

        AdmireAdwardInfo _info = GetAdmireAdwardInfo((int)currentSelectMoneyType);
        if (_info != null)
        {
            // Only a gold reward: item2 is shown alone, moved to the plus sign's position to
            // center it. Example: AdwardExp 0 and AwardJinBi 1300.
            if (_info.AdwardExp == 0 && _info.AwardJinBi != 0)
            {
                m_WorshipRightItem1.SetActive(false);
                m_WorshipRightAdd.SetActive(false);
                m_WorshipRightItem2.SetActive(true);
                m_WorshipRightItem2.transform.localPosition = vtAdd;
            }
            else if (_info.AdwardExp != 0 && _info.AwardJinBi == 0)
            {
                // Only an exp reward: item1 is shown alone at the plus sign's position.
                m_WorshipRightItem1.SetActive(true);
                m_WorshipRightAdd.SetActive(false);
                m_WorshipRightItem2.SetActive(false);
                m_WorshipRightItem1.transform.localPosition = vtAdd;
            }
            else
            {
                // Reached when both rewards are non-zero or both are zero; all three parts return
                // to their saved positions.
                m_WorshipRightItem1.SetActive(true);
                m_WorshipRightAdd.SetActive(true);
                m_WorshipRightItem2.SetActive(true);
                m_WorshipRightItem1.transform.localPosition = vtItem1;
                m_WorshipRightAdd.transform.localPosition = vtAdd;
                m_WorshipRightItem2.transform.localPosition = vtItem2;
            }
            // Labels show the raw numbers; for example NeedMoneyNum 123 shows "123" on the button.
            m_WorshipBtnHuoBiLabel.text = _info.NeedMoneyNum.ToString();
            m_WorshipRightItemName1.text = _info.AdwardExp.ToString();
            m_WorshipRightItemName2.text = _info.AwardJinBi.ToString();
        }
        else
        {
            // No data, or no entry for this currency, shows zeros and leaves slot visibility as it
            // was.
            m_WorshipBtnHuoBiLabel.text = "0";
            m_WorshipRightItemName1.text = "0";
            m_WorshipRightItemName2.text = "0";
        }

    }
    /// <summary>
    /// 查看被膜拜角色的属性
    /// </summary>
    void OnClickOtherRole(GameObject go)
    {
        // Only a real role can be inspected, by its RoleID; the NPC fallback has no RoleData.
        if (data != null && data.RoleData != null)
        {
            GameInstance.Game.SpriteGetOtherAttrib(data.RoleData.RoleID, false);
        }
    }
    void OnClickGoToActivity(GameObject go)
    {
        // Stops with a hint when Global.IsHavingBangHui returns false.
        if (!Global.IsHavingBangHui())
        {
            Super.HintMainText(TMLocalization.Get("STR_QINGXIANJIARUYIGE6809")); //当前玩家没有帮会，不能参与此活动
            return;
        }

        // Looks up activity data for team type 13000. If a record exists but the activity is
        // closed, the returned time text is put before the hint. If no record is found, the check
        // is skipped and navigation goes ahead.
        ActivityAllVO _activityAllVO = ActivityAllVO.GetDataByTeamType(13000);
        if (_activityAllVO != null)
        {
            string Time = null;
            bool isActivityOpen = ActivityModuleManager.IsActivityOpen(_activityAllVO, out Time);
            if (!isActivityOpen)
            {
                Super.HintMainText(Time + TMLocalization.Get("STR_KAIQILUOLANCHENGZHAN417")); //开启罗兰城战
                return;
            }
        }

        // Opens the castle war window and, through GoToOtherUI, arranges a return to this window
        // when the top bar closes.
        GoToOtherUI(E_UIWindows_Type.E_UIWindow_CastleWarUI);
    }
    /// <summary>
    /// 膜拜
    /// </summary>
    /// <param name="go"></param>
    void OnClickMoBai(GameObject go)
    {
        // Checks run in order before the request is sent: data present, count below the maximum,
        // an entry for the chosen currency, and enough of that currency.
        if (data == null)
        {
            return;
        }

        //今日膜拜上限
        if (CurAdmireCount >= MaxAdmireCount)
        {
            Super.HintMainText(TMLocalization.Get("STR_JINRIMOBAICISHU418")); //今日膜拜次数已达上限
            return;
        }
        AdmireHeroType currHeroType = getCurrentMoBaiAdmireHeroType();
        AdmireMoneyType currentSelectMoneyType = _currentSelectMoneyType;
        AdmireAdwardInfo _info = GetAdmireAdwardInfo((int)currentSelectMoneyType);
        if (_info == null)
        {
            return;
        }
        if (currentSelectMoneyType == AdmireMoneyType.JinBi)
        {
            // The gold balance is read from roleData.Money1 as a long; it stays 0 without role
            // data, which fails any positive cost.
            long own = 0;
            if (Global.Data != null && Global.Data.roleData != null)
            {
                own = Global.Data.roleData.Money1;
            }

            if (own < _info.NeedMoneyNum)
            {
                Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedJinbi);
                Super.HintMainText(TMLocalization.Get("STR_ITEM_GOLD_NOTENOUGH"));
                return;
            }
        }
        else if (currentSelectMoneyType == AdmireMoneyType.ZuanShi)
        {
            // The diamond balance is read from UserMoney.
            int own = 0;
            if (Global.Data != null && Global.Data.roleData != null)
            {
                own = Global.Data.roleData.UserMoney;
            }

            if (own < _info.NeedMoneyNum)
            {
                Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedYuanBao);
                Super.HintMainText(TMLocalization.Get("STR_ZUANSHIBUZU2988")); //钻石不足
                return;
            }
        }
        // Sends the hero type and currency as ints. The shown count changes only when
        // SetMoBaiCiShu or InitAllData is called afterwards.
        GameInstance.Game.AddMoBaiInfo((int)currHeroType, (int)currentSelectMoneyType);
    }

    /// <summary>
    /// 点击问号问题解答机制
    /// </summary>
    /// <param name="go"></param>
    void OnClickQuestPanel(GameObject go)
    {
        m_PanelTip.gameObject.SetActive(true);
    }
    /// <summary>
    /// 关闭策划机制的问题解答
    /// </summary>
    /// <param name="go"></param>
    void OnClickTipClose(GameObject go)
    {
        m_PanelTip.gameObject.SetActive(false);
    }
    /// <summary>
    /// 得到奖励的数据
    /// </summary>
    /// <param name="NeedMoneyType"></param>
    private AdmireAdwardInfo GetAdmireAdwardInfo(int NeedMoneyType)
    {
        // Returns the first entry whose NeedMoneyType matches, or null when there is none or data
        // is unset; listAwardInfo must be non-null once data is set.
        AdmireAdwardInfo result = null;
        if (data == null)
        {
            return result;
        }
        result = data.listAwardInfo.Find(obj => { return obj.NeedMoneyType == NeedMoneyType; });
        return result;
    }
    /// <summary>
    /// Stores the data, then fills the left side from RoleData for a player, or from NPC config for
    /// the current window type. Finally it selects gold and refreshes the count. A null argument
    /// clears data and returns without touching the UI.
    /// </summary>
    public void InitAllData(AdmireInfo data)
    {
        this.data = data;
        if (data == null)
        {
            return;
        }
        RoleData4Selector rd = data.RoleData;

        if (rd != null)
        {
            m_WorshipLookOtherRole.gameObject.SetActive(true);
            m_ChengHaorTexture.gameObject.SetActive(true);
            // The title image comes from the MoBaiChengHao entry for this window type.
            m_ChengHaorTexture.URL = ChengHaoVO.GetChengHaoImgURL(GetChengTitleId());

            m_WorshipZhanLi.gameObject.SetActive(true);
            m_Worshipzhanli.text = rd.CombatForce.ToString();
            m_WorshipLeftName.transform.localPosition = new Vector3(0, 206, 0);
            // The name is shown as s<ZoneID>.<RoleName>, so zone 12 with name "abc" gives
            // "s12.abc".
            m_WorshipLeftName.text = string.Format("s{0}.{1}", rd.ZoneID, rd.RoleName);
            m_WorshipLeftFightTeamName.text = data.BHName;
            //model
            float scale = 2.5F;
            // The player model is scaled 2.5 and placed at y -260; the NPC branch uses a
            // configured scale and y -330.
            m_Role3DModal.transform.localScale = new Vector3(scale, scale, scale);
            m_Role3DModal.transform.localPosition = new Vector3(0f, -260, 700f);
            int animalId = 0;
            // The flag read in Open picks the loader. The two loaders take different scale
            // arguments (1 vs 1.5); the second one also takes a fixed position, a 180-degree
            // rotation and PKPoint.
            if (this.MoBaiModelIsUseOld)
            {
                UIHelper.LoadRoleRes(
                m_Role3DModal, rd.Occupation, rd.RoleSex,
                rd.RoleName,       //名字
                rd.GoodsDataList,  //英雄数据
                null,              //坐骑数据
                rd.MyWingData,     //翅膀数据
                rd.RoleID,         //RoleID
                rd.MyShieldData,   //盾牌数据
                rd.RoleEquipDataDic,//装备数据
                1f,  //缩放大小
                animalId,//坐骑类型 0 没有 1大卫 2小卫 3萌宠
                rd.mohunData,
                rd.HunQiSuit,
                null,
                rd.surfaceList
                );
            }
            else
            {
                UIHelper.LoadUISceneRoleRes(
                    m_Role3DModal, rd.RoleID, rd.Occupation, rd.RoleSex,
                    rd.RoleName,       //名字
                    rd.GoodsDataList,  //英雄数据
                    null,              //坐骑数据
                    rd.MyWingData,     //翅膀数据
                    rd.MyShieldData,   //盾牌数据
                    rd.RoleEquipDataDic,//装备数据
                    1.5f,  //缩放大小
                    animalId,//坐骑类型 0 没有 1大卫 2小卫 3萌宠
                    rd.mohunData,
                    new Vector3(-2.3F, 5.1F, -17.6F),
                    new Vector3(0, 180, 0),
                    rd.HunQiSuit,
                    rd.PKPoint, rd.surfaceList
                    );
            }


        }
        else
        {
            // Without role data, hides the inspect button, title and power, and shows the NPC tied
            // to this window type.
            m_WorshipLookOtherRole.gameObject.SetActive(false);
            m_ChengHaorTexture.gameObject.SetActive(false);
            m_WorshipZhanLi.gameObject.SetActive(false);
            m_Worshipzhanli.text = "0";

            string text = string.Empty;
            // NPC id 291 or 292 comes from the window type, or 0 for any other type.
            int npcExenstionID = getCurrentMoBaiNPCExenstionID();
            NPCInfoVO npcInfoVO = ConfigVO<NPCInfoVO>.Instance.GetData(npcExenstionID);
            if (npcInfoVO != null)
            {
                text = npcInfoVO.SName;
                if (!string.IsNullOrEmpty(npcInfoVO.Function))
                {
                    // With a Function value the label reads Function•SName, otherwise just SName;
                    // it stays empty when the NPC config is missing.
                    text = new System.Text.StringBuilder(npcInfoVO.Function).Append("•").Append(npcInfoVO.SName).ToString();
                }
            }
            m_WorshipLeftName.transform.localPosition = new Vector3(0, 250, 0);
            m_WorshipLeftName.text = text;
            m_WorshipLeftFightTeamName.text = string.Empty;

            float scale = NPCInfoVOLogic.GetNPC3DResScaleByID(npcExenstionID);
            m_Role3DModal.transform.localScale = new Vector3(scale, scale, scale);
            m_Role3DModal.transform.localPosition = new Vector3(0f, -330, 700f);
            UIHelper.LoadNpcRes(m_Role3DModal, npcExenstionID, 0.8F, true, GSpriteTypes.NPC);
        }


        // Selects gold and refreshes cost and rewards now that data is set; it must follow the
        // assignment because switchMoney reads data.
        setDefaultSelectToggle(true, true);
        SetMoBaiCiShu(data.CurAdmireCount, data.MaxAdmireCount);
    }

    /// <summary>
    /// Maps NPC id 291 or 292 to a window type and opens it unless it is already open; any other id
    /// does nothing.
    /// </summary>
    public static void ShowMoBaiLogic(int statueRoleID,int npcExenstionID)
    {
        E_UIWindows_Type _type = E_UIWindows_Type.NONE;
        switch (npcExenstionID)
        {
            case MO_BAI_NPC_EXENSTION_ID_LUO_LAN_CHENG_ZHU:
                _type = E_UIWindows_Type.E_UIWindows_MobaiLuoLanChengZhu;
                break;
            case MO_BAI_NPC_EXENSTION_ID_ZUI_QIANG_ZHAN_LI:
                _type = E_UIWindows_Type.E_UIWindows_MobaiZuiQiangZhanLi;
                break;
        }
        if (_type == 0) { return; }


        TMUIBase mUIBase = GameUIFrameLogic.GetInstance().GetUIInstanceByType(_type);
        if (mUIBase != null && mUIBase.isOpen()) { return; }

        DalbeNo.UI(_type);

        return;
    }

	/// <summary>
	/// Returns Wall for LuoLanChengZhu and Rank for ZuiQiangZhanLi. Any other type, including after
	/// the top-bar callback resets it, gives -1 cast to the enum.
	/// </summary>
	private static AdmireHeroType getCurrentMoBaiAdmireHeroType()
	{
		AdmireHeroType _type = (AdmireHeroType)(-1);
        switch (_currentUIWinowsType)
        {
            case E_UIWindows_Type.E_UIWindows_MobaiLuoLanChengZhu:
                {
                    _type = AdmireHeroType.Wall;
                    break;
                }
            case E_UIWindows_Type.E_UIWindows_MobaiZuiQiangZhanLi:
                {
                    _type = AdmireHeroType.Rank;
                    break;
                }
        }

        return _type;
    }
	/// <summary>
	/// Returns 291 or 292 for the two variants and 0 for any other type.
	/// </summary>
	private static int getCurrentMoBaiNPCExenstionID()
	{
		int npcExenstionID=0;
        switch (_currentUIWinowsType)
        {
            case E_UIWindows_Type.E_UIWindows_MobaiLuoLanChengZhu:
                {
		            npcExenstionID = MO_BAI_NPC_EXENSTION_ID_LUO_LAN_CHENG_ZHU;
                    break;
                }
            case E_UIWindows_Type.E_UIWindows_MobaiZuiQiangZhanLi:
                {
		            npcExenstionID = MO_BAI_NPC_EXENSTION_ID_ZUI_QIANG_ZHAN_LI;
                    break;
                }
        }

        return npcExenstionID;
    }

    /// <summary>
    /// Gives other code the live window through the static type; null when the type is the zero
    /// value.
    /// </summary>
    public static TMUIBase getCurrentMoBaiLogic()
    {
        E_UIWindows_Type _type = _currentUIWinowsType;
        if (_type == 0) { return null; }

        return GameUIFrameLogic.GetInstance().GetUIInstanceByType(_type);
    }

    /// <summary>
    /// Opens another window. If that window is open and the top bar is showing, the top bar's close
    /// callback is replaced with one that reopens whichever type is stored when it fires. This also
    /// drops the clearing callback set in GetComponent.
    /// </summary>
    public static void GoToOtherUI(E_UIWindows_Type otherWinType)
    {
        DalbeNo.UI(otherWinType);

        TMUIBase otherUIBase = GameUIFrameLogic.GetInstance().GetUIInstanceByType(otherWinType);
        if (otherUIBase != null && otherUIBase.isOpen())
        {
            PublicTopUILogic mainUILogic = GameUIFrameLogic.GetInstance().m_iPublicTopUILogic;
            if (mainUILogic != null && mainUILogic.isOpen())
            {
                mainUILogic.OnTopCloseOver = delegate()
                {
                    E_UIWindows_Type _type = _currentUIWinowsType;
                    if (_type != 0)
                    {
                        DalbeNo.UI(_type);
                    }
                };
            }
        }
    }

    /// <summary>
    /// Only ADMIRE_COUNT_OVER and ADMIRE_OK show a hint; the listed error codes show nothing, and
    /// any unlisted code matches no case.
    /// </summary>
    public static void ShowErrMessage(AdmireErrorCode code)
    {
        switch (code)
        {
            case AdmireErrorCode.ADMIRE_HERO_TYPE_ERROR:
            case AdmireErrorCode.ADMIRE_HERO_ROLE_ERROR:
            case AdmireErrorCode.ADMIRE_MONET_TYPE_ERROR:
            case AdmireErrorCode.ADMIRE_CONFIG_ERROR:
                {
                }
                break;
            case AdmireErrorCode.ADMIRE_COUNT_OVER:
                {
                    Super.HintMainText(TMLocalization.Get("STR_JINRIMOBAICISHU418"));
                }
                break;
            case AdmireErrorCode.ADMIRE_LEVEL_NOT_ENOUGH:
            case AdmireErrorCode.ADMIRE_MONEY_NOT_ENOUGH:
            case AdmireErrorCode.ADMIRE_UNKONW_ERROR:
                {
                }
                break;
            case AdmireErrorCode.ADMIRE_OK:
                {
                    Super.HintMainText(TMLocalization.Get("STR_MOBAICHENGGONG419"));
                }
                break;
        }
    }
    #region 变量
    #region UI组件前缀
    /// <summary>
    /// Widget names looked up in GetComponent; each must match an object name in the loaded layout.
    /// </summary>
    const string Role3DModal = "Role3DModal";
    const string WorshipLeftNumber = "WorshipLeftNumber";
    const string WorshipLeftBtn = "WorshipLeftBtn";
    const string WorshipLeftName = "WorshipLeftName";
    const string Worshipzhanli = "Worshipzhanli";
    const string WorshipLeftFightTeamName = "WorshipLeftFightTeamName";
    const string WorshipBtnHuoBiLabel = "WorshipBtnHuoBiLabel";
    const string WorshipLeftHead = "WorshipLeftHead";
    const string CastleWarUIQuestion = "CastleWarUIQuestion";
    const string WorshipRightItemName1 = "WorshipRightItemName1";
    const string WorshipRightItemName2 = "WorshipRightItemName2";
    const string WorshipRightToogle1 = "WorshipRightToogle1";
    const string WorshipRightToogle2 = "WorshipRightToogle2";
    const string WorshipBtnHuoBi = "WorshipBtnHuoBi";
    const string WorshipRightBtn = "WorshipRightBtn";
    const string PanelTip = "PanelTip";
    const string WorshipRightItem1 = "WorshipRightItem1";
    const string WorshipRightAdd = "WorshipRightAdd";
    const string WorshipRightItem2 = "WorshipRightItem2";
    const string TipClose = "TipClose";
    const string WorshipRightItem = "WorshipRightItem";
    const string WorshipRightAddGrid = "WorshipRightAddGrid";
    const string ChengHaorTexture = "ChengHaorTexture";
    const string WorshipValue = "WorshipValue";

    /// <summary>
    /// NPC ids for the two variants: ShowMoBaiLogic maps them to window types and
    /// getCurrentMoBaiNPCExenstionID maps back.
    /// </summary>
    public const int MO_BAI_NPC_EXENSTION_ID_LUO_LAN_CHENG_ZHU = 291;
    public const int MO_BAI_NPC_EXENSTION_ID_ZUI_QIANG_ZHAN_LI = 292;
    #endregion

    #region UIcomponent
    /// <summary>
    /// 查看角色按钮
    /// </summary>
    TMButton m_WorshipLookOtherRole;
    /// <summary>
    /// 点击活动入口按钮
    /// </summary>
    TMButton m_WorshipLeftBtn;
    /// <summary>
    /// 膜拜人的名字
    /// </summary>
    UILabel m_WorshipLeftName;
    /// <summary>
    /// 战斗力
    /// </summary>
    UILabel m_Worshipzhanli;
    /// <summary>
    /// 帮会
    /// </summary>
    UILabel m_WorshipLeftFightTeamName;
    /// <summary>
    /// 消耗货币值
    /// </summary>
    UILabel m_WorshipBtnHuoBiLabel;
    /// <summary>
    /// 奖励1
    /// </summary>
    UILabel m_WorshipRightItemName1;
    /// <summary>
    /// 奖励2
    /// </summary>
    UILabel m_WorshipRightItemName2;
    /// <summary>
    /// toggle 金币
    /// </summary>
    UIToggle m_WorshipRightToogle1;
    /// <summary>
    /// toggle 钻石
    /// </summary>
    UIToggle m_WorshipRightToogle2;
    /// <summary>
    /// 膜拜货币类型
    /// </summary>
    UISprite m_WorshipBtnHuoBi;
    /// <summary>
    /// 模型
    /// </summary>
    Modal3DShow m_Role3DModal;
    /// <summary>
    /// 战力锚点 根据数据显示
    /// </summary>
    GameObject m_WorshipZhanLi;
	/// <summary>
	/// 确认膜拜按钮
	/// </summary>
    TMButton m_WorshipRightBtn;
    /// <summary>
    /// 问号按钮打开策划机制
    /// </summary>
    TMButton m_CastleWarUIQuestion;
    /// <summary>
    /// 策划机制的问题解答
    /// </summary>
    GameObject m_PanelTip;
    /// <summary>
    ///策划资源，奖励item1
    /// </summary>
    GameObject m_WorshipRightItem1;
    /// <summary>
    /// +号
    /// </summary>
    GameObject m_WorshipRightAdd;
    /// <summary>
    ///策划资源，奖励item2
    /// </summary>
    GameObject m_WorshipRightItem2;
    /// <summary>
    /// 关闭策划机制按钮
    /// </summary>
    TMButton m_PanlTipClose;
    /// <summary>
    /// 用于显示膜拜物品 1，2或者更多
    /// </summary>
    GameObject[] m_WorshipRightItem;
    /// <summary>
    /// Grid holding the plus sign; createAwardListIcon hides it and shows it again after a delay.
    /// </summary>
    UIGrid m_WorshipRightAddGrid;
    /// <summary>
    /// 显示称号
    /// </summary>
    ShowNetImage m_ChengHaorTexture;
    /// <summary>
    /// 膜拜次数
    /// </summary>
    UILabel m_WorshipValue;
    #endregion

    #region 数据


    #region 静态数据
	public static long MoBaiTime = -1;
	/// <summary>
	/// 当前要打开的界面类型
	/// </summary>
	private static E_UIWindows_Type _currentUIWinowsType = E_UIWindows_Type.NONE;
	/// <summary>
	/// 膜拜类型
	/// </summary>
	public static EDiaoXiangAdmireType admireType = EDiaoXiangAdmireType.debug;
    #endregion

    #region 非静态数据
	/// <summary>
	/// 界面类型对应系统参数名称索引
	/// </summary>
    Dictionary<int, int> dictAllMoBaiSystemParamsIndex = null;

	/// <summary>
	/// 服务器返回的数据
	/// </summary>
    AdmireInfo data = null;
	/// <summary>
	/// Currency chosen by the toggles; OnClickMoBai reads it for the balance check and the request.
	/// </summary>
	private AdmireMoneyType _currentSelectMoneyType = AdmireMoneyType.JinBi;
    /// <summary>
    /// Cached by SetMoBaiCiShu for the daily limit check in OnClickMoBai.
    /// </summary>
    private int CurAdmireCount = 0; 
    private int MaxAdmireCount = 0; 
    /// <summary>
    /// Original positions saved in GetComponent; switchMoney moves a single reward to vtAdd and
    /// restores these for the two-reward layout.
    /// </summary>
    private Vector3 vtItem1, vtAdd, vtItem2;
	/// <summary>
	/// 魔拜模型是否使用旧模式
	/// </summary>
    private bool MoBaiModelIsUseOld;
    #endregion
    #endregion
    #endregion
}
