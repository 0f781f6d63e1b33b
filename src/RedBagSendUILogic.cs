/*
 * A popup where the player sets up and sends a red packet. SetParam reads the packet kind index
 * and an optional receiver id. Open loads the layout, and OnUILoadFinish binds the widgets, wires
 * the currency toggles and number keyboards, then calls InitPanel. Each edit (plus/minus buttons,
 * keyboard results, currency toggles) goes through RuleValue. RuleValue clamps costDiamond and
 * sendNumber against the cached RedBagVO row and the player's UserMoney, and refreshes the derived
 * labels through RefreshSend. The send button validates again, checks the blessing text, filters
 * it through WordsFilterMgr, then issues a SendRedPacket; isLock and Update allow at most one
 * request per second.
 */
using System;
using UnityEngine;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using Server.Data;



public class RedBagSendUILogic : TMUIBase
{
    #region 属性
    /// <summary>
    /// Child object names looked up in OnUILoadFinish; each must match an object in the layout
    /// loaded from UI_REDBAGSEND_PATH.
    /// </summary>
    protected const string n_BtnSendClose  = "BtnSendClose";
    protected const string n_BtnSend       = "BtnSend";
    protected const string n_AddDiamondBtn = "AddDiamondBtn";
    protected const string n_AddCostBtn    = "AddCostBtn";
    protected const string n_SubCostBtn    = "SubCostBtn";
    protected const string n_AddNumBtn     = "AddNumBtn";
    protected const string n_SubNumBtn     = "SubNumBtn";
    protected const string n_labeDiamondNum= "labeDiamondNum";
    protected const string n_labelGoldNum  = "labelGoldNum";
    protected const string n_labelText     = "labelText";
    protected const string n_labelNameNum  = "labelNameNum";
    protected const string n_labelBagNum   = "labelBagNum";
    protected const string n_labelTextNum  = "labelTextNum";
    protected const string n_ShowSendLabel = "ShowSendLabel";
    protected const string n_OnClickClose  = "OnClickClose";
    protected const string n_TypeDiamond   = "TypeDiamond";
    protected const string n_TypeBind      = "TypeBind";
    protected const string n_TypeGold      = "TypeGold";
    protected const string n_Input         = "Input";
    protected const string n_Name          = "Name";
    protected const string n_Cost          = "Cost";
    protected const string n_Number        = "Number";
    protected const string n_InputCost     = "InputCost";
    protected const string n_InputNum      = "InputNum";
    protected const string n_IconType      = "IconType";


    /// <summary>
    /// Widget references are null until OnUILoadFinish fills them from the loaded layout.
    /// </summary>
    protected TMButton m_BtnSendClose;
    protected TMButton m_BtnSend;
    protected TMButton m_AddDiamondBtn;
    protected TMButton m_AddCostBtn;
    protected TMButton m_SubCostBtn;
    protected TMButton m_AddNumBtn;
    protected TMButton m_SubNumBtn;
    protected UILabel  m_labeDiamondNum;
    protected UILabel m_labelGoldNum;
    protected UILabel m_labelText;
    protected UILabel  m_labelNameNum;
    protected UILabel m_labelBagNum;
    protected UILabel m_ShowSendLabel;
    protected UILabel m_labelTextNum;
    protected UITexture  m_OnClickClose;
    protected UIToggle m_TypeDiamond;
    protected UIToggle m_TypeBind;
    protected UIToggle m_TypeGold;
    protected GameObject m_Input;
    protected GameObject m_Name;
    protected GameObject m_Cost;
    protected GameObject m_Number;
    protected GameObject m_InputCost;
    protected GameObject m_InputNum;
    protected UISprite m_IconType;

    /// <summary>
    /// Key for the RedBagVO config row, also sent as RedPacketType; set only by SetParam.
    /// </summary>
    private int selectIndex;
    /// <summary>
    /// Zero means no specific receiver; only a positive value is copied into the request.
    /// </summary>
    private int receiverRid;
    /// <summary>
    /// Set when a send request goes out and cleared by Update once deltaTotal reaches one second,
    /// so repeated presses in that window send nothing.
    /// </summary>
    private bool isLock;
    private float deltaTotal;
    /// <summary>
    /// Config row for selectIndex, loaded lazily by RuleValue and the keyboard handlers; Close
    /// clears it so the next open reloads the row for the new selectIndex.
    /// </summary>
    private RedBagVO redBagVO;
    /// <summary>
    /// Currency code sent as MoneyType and passed to RefreshSend; it keeps its default 1 until a
    /// currency toggle is clicked.
    /// </summary>
    private int costType = 1;
    /// <summary>
    /// Total amount and packet count are held as long but cast to int when the request is built.
    /// </summary>
    private long costDiamond = 1L;
    private long sendNumber = 1L;
    #endregion
    #region 方法
    #region 生命周期

    /// <summary>
    /// 工具构造方法
    /// </summary>
    public RedBagSendUILogic()
    {

    }

    /// <summary>
    /// 设置参数
    /// </summary>
    /// <param name="param"></param>
    public override void SetParam(object param)
    {
        // The parameter must be a string: "3,1024" gives selectIndex 3 and receiverRid 1024, and
        // "3" gives 3 and 0. A part that fails to parse leaves 0.
        string paramStr = (string)param;
        if(paramStr.Contains(","))
        {
            // Only the first two comma parts are read; "3," splits into two parts, and the empty
            // second part parses to receiverRid 0.
            string[] para = paramStr.Split(',');
            if (para != null && para.Length > 1)
            {
                int.TryParse(para[0], out selectIndex);
                int.TryParse(para[1], out receiverRid);
            }
        }
        else
        {
            // Reset explicitly so a receiver from an earlier SetParam call does not carry over.
            int.TryParse(paramStr, out selectIndex);
            receiverRid = 0;
        }
       
    }

    public override void Open()
    {
        // Reopening an open window first runs Close, which releases the blur background and clears
        // redBagVO before the layout loads again.
        if (this.isOpen())
        {
            this.Close();
        }
        m_bIsFullScreenUI = false;
        base.Open();
        // Widgets are not usable until the load callback OnUILoadFinish binds them.
        LoadUIByPath(UIConst.UI_REDBAGSEND_PATH);
        OpenForm();
    }

    /// <summary>
    /// 界面关闭
    /// </summary>
    public override void Close()
    {
        // Cleared so RuleValue reloads the row for whatever selectIndex the next SetParam gives;
        // the blur texture is released before the base close runs.
        redBagVO = null;
        CloseBak();
        base.Close();
    }

    /// <summary>
    /// 界面类型
    /// </summary>
    /// <returns></returns>
    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_RedBagSendUI;
    }

    /// <summary>
    /// 界面显示等级
    /// </summary>
    /// <returns></returns>
    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_Max_1;
    }

    /// <summary>
    /// 界面加载完成后的回调函数
    /// </summary>
    /// <param name="bSuccess"></param>
    protected override void OnUILoadFinish(bool bSuccess)
    {
        // Buttons are used without null checks below, so each named button must exist in the
        // layout.
        this.m_BtnSendClose = this.GetTMButton(n_BtnSendClose);
        m_BtnSend = GetTMButton(n_BtnSend);
        m_AddDiamondBtn = GetTMButton(n_AddDiamondBtn);
        m_AddCostBtn = GetTMButton(n_AddCostBtn);
        m_SubCostBtn = GetTMButton(n_SubCostBtn);
        m_AddNumBtn = GetTMButton(n_AddNumBtn);
        m_SubNumBtn = GetTMButton(n_SubNumBtn);
        m_labeDiamondNum = GetLabel(n_labeDiamondNum);
        m_labelGoldNum = GetLabel(n_labelGoldNum);
        m_labelText = GetLabel(n_labelText);
        m_labelNameNum = GetLabel(n_labelNameNum);
        m_labelBagNum = GetLabel(n_labelBagNum);
        m_ShowSendLabel = GetLabel(n_ShowSendLabel);
        m_labelTextNum = GetLabel(n_labelTextNum);
        m_OnClickClose = this.GetUITexture(n_OnClickClose);
        m_TypeDiamond = this.GetToggle(n_TypeDiamond);
        m_TypeBind = GetToggle(n_TypeBind);
        m_TypeGold = GetToggle(n_TypeGold);
        m_Input = this.GetGameObject(n_Input);
        m_Name = this.GetGameObject(n_Name);
        m_Cost = this.GetGameObject(n_Cost);
        m_Number = this.GetGameObject(n_Number);
        m_InputCost = this.GetGameObject(n_InputCost);
        m_InputNum = this.GetGameObject(n_InputNum);
        m_IconType = GetSprite(n_IconType);
       
        // Handlers are assigned with =, replacing any earlier handler instead of stacking another
        // on each load.
        this.m_BtnSendClose.MouseLeftButtonUp = new ButtonUpEventHandler(this.OnBtnSendCloseClick);
        m_BtnSend.MouseLeftButtonUp = new ButtonUpEventHandler(this.OnBtnSendClick);
        m_AddDiamondBtn.MouseLeftButtonUp = new ButtonUpEventHandler(this.OnAddDiamondBtnClick);
        m_AddCostBtn.MouseLeftButtonUp = new ButtonUpEventHandler(this.OnAddCostBtnClick);
        m_SubCostBtn.MouseLeftButtonUp = new ButtonUpEventHandler(this.OnSubCostBtnClick);
        m_AddNumBtn.MouseLeftButtonUp = new ButtonUpEventHandler(this.OnAddNumBtnClick);
        m_SubNumBtn.MouseLeftButtonUp = new ButtonUpEventHandler(this.OnSubNumBtnClick);

        
        InitSelectBtn();
        // 输入钻石回调
        UIEventListener.Get(m_InputCost).onClick = (o) => {
            if (redBagVO == null)
            {
                redBagVO = ConfigVO<RedBagVO>.Instance.GetData(selectIndex);
            }
            TMTools.OpenNumberKeyBoard(CostCallBack, m_labelNameNum, redBagVO == null ? -1 : redBagVO.ZuanShiMax);
        };
        // 输入红包个数回调
        UIEventListener.Get(m_InputNum).onClick = (o) => {
            if (redBagVO == null)
            {
                redBagVO = ConfigVO<RedBagVO>.Instance.GetData(selectIndex);
            }
            TMTools.OpenNumberKeyBoard(NumberCallBack, m_labelBagNum, redBagVO == null?-1:redBagVO.PlayerMax);
        };
        // AddBak runs last; it sets the blurred background and makes tapping it close the window.
        InitPanel();
        AddBak();
    }

    /// <summary>
    /// 初始化红包类别索引
    /// </summary>
    public void InitSelectBtn()
    {
        
        // HongBaoFaFangType is a comma list of currency codes: entry 0 drives the gold toggle, 1
        // the bind toggle, 2 the diamond toggle. A toggle is shown only if its entry exists, so a
        // two-entry list shows gold and bind and hides diamond. A null list leaves the toggles as
        // the layout has them.
        int[] fafangType = ConfigSystemParam.GetSystemParamIntArrayByName("HongBaoFaFangType", ',');
        if (fafangType == null) { return; }
        if (fafangType.Length > 2)
        {
            m_TypeDiamond.gameObject.SetActive(true);
            int goodId = UIHelper.GetGoodIDByCurrencyType((MoneyTypes)fafangType[2]);
            // The toggle's Label child gets the currency item's Title, and its Sprite grandchild
            // gets the currency icon.
            Transform trans = m_TypeDiamond.transform.FindChild("Label");
            if (trans != null)
            {
                GoodVO _vo = ConfigVO<GoodVO>.Instance.GetData(goodId);
                if (trans.GetComponent<UILabel>() != null && _vo != null)
                {
                    trans.GetComponent<UILabel>().text = _vo.Title;
                }
                if (trans.FindChild("Sprite") != null && trans.FindChild("Sprite").GetComponent<UISprite>() != null)
                {
                    trans.FindChild("Sprite").GetComponent<UISprite>().spriteName = UIHelper.GetCurrencyAtlasSpriteName(fafangType[2]);
                }
            }
            // The handler captures fafangType; a click switches costType and revalidates with
            // hints.
            UIEventListener.Get(m_TypeDiamond.gameObject).onClick = delegate (GameObject e)
            {
                costType = fafangType[2];
                RuleValue(true);
            };
        }
        else
        {
            m_TypeDiamond.gameObject.SetActive(false);
        }

       
        if (fafangType.Length > 1)
        {
            m_TypeBind.gameObject.SetActive(true);
            int goodId = UIHelper.GetGoodIDByCurrencyType((MoneyTypes)fafangType[1]);
            Transform trans = m_TypeBind.transform.FindChild("Label");
            if (trans != null)
            {
                GoodVO _vo = ConfigVO<GoodVO>.Instance.GetData(goodId);
                if (trans.GetComponent<UILabel>() != null && _vo != null)
                {
                    trans.GetComponent<UILabel>().text = _vo.Title;
                }
                if (trans.FindChild("Sprite") != null && trans.FindChild("Sprite").GetComponent<UISprite>() != null)
                {
                    trans.FindChild("Sprite").GetComponent<UISprite>().spriteName = UIHelper.GetCurrencyAtlasSpriteName(fafangType[1]);
                }
            }
            UIEventListener.Get(m_TypeBind.gameObject).onClick = delegate (GameObject e)
            {
                costType = fafangType[1];
                RuleValue(true);
            };
        }
        else
        {
            m_TypeBind.gameObject.SetActive(false);
        }

        if (fafangType.Length > 0)
        {
            m_TypeGold.gameObject.SetActive(true);
            int goodId = UIHelper.GetGoodIDByCurrencyType((MoneyTypes)fafangType[0]);
            Transform trans = m_TypeGold.transform.FindChild("Label");
            if (trans != null)
            {
                GoodVO _vo = ConfigVO<GoodVO>.Instance.GetData(goodId);
                if (trans.GetComponent<UILabel>() != null && _vo != null)
                {
                    trans.GetComponent<UILabel>().text = _vo.Title;
                }
                if (trans.FindChild("Sprite") != null && trans.FindChild("Sprite").GetComponent<UISprite>() != null)
                {
                    trans.FindChild("Sprite").GetComponent<UISprite>().spriteName = UIHelper.GetCurrencyAtlasSpriteName(fafangType[0]);
                }
            }
            UIEventListener.Get(m_TypeGold.gameObject).onClick = delegate (GameObject e)
            {
                costType = fafangType[0];
                RuleValue(true);
            };
        }
        else
        {
            m_TypeGold.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 红包个数
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    public void NumberCallBack(object sender, DPSelectedItemEventArgs args)
    {
        // The keyboard has already written into the label; the text is parsed and then clamped by
        // RuleValue.
        sendNumber = Global.SafeConvertToInt32(m_labelBagNum.text);
        RuleValue(true);
    }
    /// <summary>
    /// 红包钻石
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    public void CostCallBack(object sender, DPSelectedItemEventArgs args)
    {
        // Parsed as Int64 to match costDiamond, then clamped by RuleValue, which may rewrite the
        // label.
        costDiamond = Global.SafeConvertToInt64(m_labelNameNum.text);
        RuleValue(true);
    }

    #region 点击事件

    /// <summary>
    /// 发红包 关闭
    /// </summary>
    private void OnBtnSendCloseClick(GameObject go)
    {
        this.Close();
    }

    /// <summary>
    /// 发红包
    /// </summary>
    private void OnBtnSendClick(GameObject go)
    {
        // RuleValue clamps the values and returns false at the first broken rule after showing a
        // hint. The values are already corrected, so a second press can pass.
        bool ruleValue = RuleValue(true);
        if (ruleValue)
        {
            // The character limit comes from HongBaoJiYu but is forced to 40 when the language is
            // "zh"; InitPanel applies the same rule to characterLimit, and both must stay in step.
            int HongBaoJiYu = ConfigSystemParam.GetSystemParamIntNumByName("HongBaoJiYu");
            if (TMLocalization.CurLanguage == "zh") HongBaoJiYu = 40;
            // Trimmed, so whitespace-only input counts as empty below.
            var txt = m_Input.GetComponent<UIInput>().value.Trim();
            //过滤屏蔽词语.
            if (Global.IsHaveHtmlLabel(txt))
            {
                // Text containing markup labels is rejected before the length check and the filter
                // call.
                AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_NISHURUDENEIRONG5559"), 0, MainHintLogic.HintIconType.Goods);
                return;
            }
            // Length is measured on the trimmed text, while characterLimit caps the raw input.
            if (txt.Length > HongBaoJiYu)
            {
                AldaRix.GameFramework.Logic.Super.HintMainText(string.Format(TMLocalization.Get("STR_HONGBAOJIYUBUNENG307"), HongBaoJiYu), 0, MainHintLogic.HintIconType.Goods);
                return;
            }
            // Filtering is asynchronous; the request is built in the callback. On a server error
            // (ret > 0) or a flagged word (is_dirty > 0), the input is replaced by result.msg and
            // nothing is sent.
            WordsFilterMgr.ExecWordsFilter(
                   txt,
                   (object content, ExecWordsFilterEventArgs result) =>
                   {
                       if (result.ret > 0)//过滤词库服务器返回的错误
                       {
                           AldaRix.GameFramework.Logic.Super.HintMainText(string.Format(TMLocalization.Get("STR_YUGUOLVCIFUWU2426"), result.ret, result.msg), 0, MainHintLogic.HintIconType.Goods);
                           m_Input.GetComponent<UIInput>().value = result.msg;
                           return ;
                       }
                       if (result.is_dirty > 0)//过滤现有词语
                       {
                           AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_BUNENGBAOHANGUOJIA5802"), 0, MainHintLogic.HintIconType.Goods);
                           m_Input.GetComponent<UIInput>().value = result.msg;
                           return ;
                       }
                       // Uses the txt captured before filtering; an empty blessing is replaced by
                       // the input's defaultText, which becomes LuckyTxt.
                       if (txt == string.Empty)
                       {
                           m_Input.GetComponent<UIInput>().value = m_Input.GetComponent<UIInput>().defaultText;
                       }
                       SendRedPacket sendRedPacket = new SendRedPacket();
                       sendRedPacket.RedPacketType = selectIndex;
                       sendRedPacket.MoneyType = costType;
                       // Values are cast to int for the request; RuleValue has already clamped
                       // them to the config limits where those are positive.
                       sendRedPacket.TotalMoneyCount = (int)costDiamond;
                       sendRedPacket.PacketCount = (int)sendNumber;
                       if (receiverRid > 0)
                       {
                           sendRedPacket.ReceiverRid = receiverRid;
                       }
                       sendRedPacket.LuckyTxt = m_Input.GetComponent<UIInput>().value;
                       // The lock is checked only here, after the filter round-trip, so several
                       // presses can each start a filter call but only the first result within a
                       // second sends.
                       if (!isLock)
                       {
                           isLock = true;
                           GameInstance.Game.SpriteChaXunJiLuCmd(sendRedPacket);
                       }
                       
                   });
        }
    }

    /// <summary>
    /// 增加钻石
    /// </summary>
    /// <param name="go"></param>
    private void OnAddDiamondBtnClick(GameObject go)
    {
        // Opens the E_UIWindows_ChongZhi window; the balance label is not refreshed here.
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_ChongZhi);
    }

    /// <summary>
    /// 增加消耗(真正钻石)
    /// </summary>
    /// <param name="go"></param>
    private void OnAddCostBtnClick(GameObject go)
    {
        // The label is set and turned white before RuleValue, which may clamp the value and
        // overwrite both text and colour.
        costDiamond = costDiamond + 1;
        m_labelNameNum.text = costDiamond.ToString();
        m_labelNameNum.color = Color.white;
        RuleValue(true);
    }

    /// <summary>
    /// 减少消耗（真正钻石）
    /// </summary>
    /// <param name="go"></param>
    private void OnSubCostBtnClick(GameObject go)
    {
        // No lower bound here. With ZuanShiMin 10 and enough balance, 10 becomes 9, then RuleValue
        // raises it back to 10 and shows a hint.
        costDiamond = costDiamond - 1;
        m_labelNameNum.text = costDiamond.ToString();
        m_labelNameNum.color = Color.white;
        RuleValue(true);
    }

    /// <summary>
    /// 增加红包个数
    /// </summary> 
    /// <param name="go"></param>
    private void OnAddNumBtnClick(GameObject go)
    {
        // No upper bound here; RuleValue caps the count at PlayerMax when PlayerMax is positive,
        // or by the derived amount.
        sendNumber = sendNumber + 1;
        m_labelBagNum.text = sendNumber.ToString();
        m_labelBagNum.color = Color.white;
        RuleValue(true);
    }

    /// <summary>
    /// 减少红包个数
    /// </summary>
    /// <param name="go"></param>
    private void OnSubNumBtnClick(GameObject go)
    {
        // No lower bound here; RuleValue raises the count to PlayerMin when PlayerMin is positive.
        sendNumber = sendNumber - 1;
        m_labelBagNum.text = sendNumber.ToString();
        m_labelBagNum.color = Color.white;
        RuleValue(true);
    }

    #endregion

    
    /// <summary>
    /// 初始化面板
    /// </summary>
    private void InitPanel()
	{    
        // Same limit rule as OnBtnSendClick, applied as the input's characterLimit and shown as a
        // "length/limit" counter.
        int HongBaoJiYu = ConfigSystemParam.GetSystemParamIntNumByName("HongBaoJiYu");
        if (TMLocalization.CurLanguage == "zh") HongBaoJiYu = 40;
        m_Input.GetComponent<UIInput>().characterLimit = HongBaoJiYu;
        m_Input.GetComponent<UIInput>().defaultText = TMLocalization.Get("STR_GONGXIFACAIDAJI308");
        m_labelTextNum.text = string.Format("{0}/{1}", m_Input.GetComponent<UIInput>().value.Length,HongBaoJiYu);
        //钻石数量
        m_labelNameNum.text = costDiamond.ToString();
        //红包个数
        m_labelBagNum.text = sendNumber.ToString();
        // Clamps the initial 1 and 1 to the config row silently; the result is ignored because no
        // hint is wanted on open.
        RuleValue(false);
        // Reads Global.Data.roleData without a null check, unlike RuleValue.
        RefreshDiamond();
        // The counter refreshes as the player types, using the limit captured here.
        EventDelegate.Add(m_Input.GetComponent<UIInput>().onChange, () =>
        {
           m_labelTextNum.text = string.Format("{0}/{1}", m_Input.GetComponent<UIInput>().value.Length, HongBaoJiYu);
        });
    }

    /// <summary>
    /// 刷新发送类别
    /// </summary>
    private void RefreshSend(int type)
    {
        // Both count buttons are re-enabled on every refresh.
        this.m_AddNumBtn.isEnabled = true;
        this.m_SubNumBtn.isEnabled = true;
        m_IconType.spriteName = UIHelper.GetCurrencyAtlasSpriteName(type);
        // RedBagParamVO is keyed by currency code; its Params multiplies the amount, so
        // costDiamond 10 and Params 100 show 1000. RuleValue later reads that label as the cap on
        // packet count. With no row, the labels keep their old text.
        RedBagParamVO cfg = ConfigVO<RedBagParamVO>.Instance.GetData(type);
        if (cfg != null)
        {
            m_labelGoldNum.text = (costDiamond * cfg.Params).ToString();
            int goodId = UIHelper.GetGoodIDByCurrencyType((MoneyTypes)type);
            GoodVO good = ConfigVO<GoodVO>.Instance.GetData(goodId);
            if (good != null)
            {
                // The title-less string key is used when the currency item has no GoodVO row.
                m_ShowSendLabel.text = string.Format(TMLocalization.Get("STR_XIAOHAODEZUANSHIJIANG309"), cfg.Params, good.Title);
            }
            else
            {
                m_ShowSendLabel.text = string.Format(TMLocalization.Get("STR_XIAOHAODEZUANSHIJIANG310"), cfg.Params);
            }
        }
    }
    
    /// <summary>
    /// 规则
    /// </summary>
    /// <param name="isHint"></param>
    /// <returns></returns>
    private bool RuleValue(bool isHint = false)
    {
        // The amount is checked against the balance, then the minimum, then the maximum, and only
        // the first matching case applies. The count is then checked against its minimum, its
        // maximum, and the derived amount. Each failing case clamps the value and rewrites its
        // label. With isHint, the first failure shows a hint and returns false; without it,
        // checking continues and true is returned.
        bool ret = true;
        if (redBagVO == null)
        {
            redBagVO = ConfigVO<RedBagVO>.Instance.GetData(selectIndex);
        }
        if (redBagVO != null)
        {
            // RefreshSend runs first so m_labelGoldNum matches the current amount, and runs again
            // after any clamp.
            RefreshSend(costType);
            // Amount above balance: with UserMoney 50, ZuanShiMin 10 and costDiamond 80, the
            // amount becomes 50 in white. With UserMoney 5, it becomes 10 in red, since the
            // balance is below the minimum.
            if (Global.Data != null && Global.Data.roleData != null && Global.Data.roleData.UserMoney < costDiamond)
            {
                if (Global.Data.roleData.UserMoney < redBagVO.ZuanShiMin)
                {
                    costDiamond = redBagVO.ZuanShiMin;
                    m_labelNameNum.color = DalbeNo.HexToColorEx(UIConst.NewUI_UInt_Red);
                }
                else
                {
                    costDiamond = Global.Data.roleData.UserMoney;
                    m_labelNameNum.color = Color.white;
                }
                m_labelNameNum.text = costDiamond.ToString();
                RefreshSend(costType);
                if (isHint)
                {
                    Super.HintMainText(TMLocalization.Get("STR_ZUANSHIBUZU2988"), 0, MainHintLogic.HintIconType.Goods);
                    ret = false;
                    return ret;
                }
            }
            else if (redBagVO.ZuanShiMin > 0 && costDiamond < redBagVO.ZuanShiMin)
            {
                // The minimum applies only when ZuanShiMin > 0; the amount turns red when the
                // balance cannot cover it.
                costDiamond = redBagVO.ZuanShiMin;
                if (Global.Data != null && Global.Data.roleData != null && Global.Data.roleData.UserMoney < redBagVO.ZuanShiMin)
                {
                    m_labelNameNum.color = DalbeNo.HexToColorEx(UIConst.NewUI_UInt_Red);
                }
                else
                {
                    m_labelNameNum.color = Color.white;
                }
                m_labelNameNum.text = costDiamond.ToString();
                RefreshSend(costType);
                if (isHint)
                {
                    Super.HintMainText(string.Format(TMLocalization.Get("STR_HONGBAOJINEBUKE311"), redBagVO.ZuanShiMin), 0, MainHintLogic.HintIconType.Goods);
                    ret = false;
                    return ret;
                }
            }
            else if (redBagVO.ZuanShiMax > 0 && costDiamond > redBagVO.ZuanShiMax)
            {
                // The maximum applies only when ZuanShiMax > 0; the amount is cut to ZuanShiMax.
                costDiamond = redBagVO.ZuanShiMax;
                m_labelNameNum.color = Color.white;
                m_labelNameNum.text = costDiamond.ToString();
                RefreshSend(costType);
                if (isHint)
                {
                    Super.HintMainText(string.Format(TMLocalization.Get("STR_HONGBAOJINEBUKE312"), redBagVO.ZuanShiMax), 0, MainHintLogic.HintIconType.Goods);
                    ret = false;
                    return ret;
                }
            }

            // Count bounds apply only when positive; zero disables that bound.
            if (redBagVO.PlayerMin > 0 && sendNumber < redBagVO.PlayerMin)
            {
                sendNumber = redBagVO.PlayerMin;
                m_labelBagNum.color = Color.white;
                m_labelBagNum.text = sendNumber.ToString();
                if (isHint)
                {
                    Super.HintMainText(string.Format(TMLocalization.Get("STR_LINGQURENSHUBUKE313"), redBagVO.PlayerMin), 0, MainHintLogic.HintIconType.Goods);
                    ret = false;
                    return ret;
                }
            }
            else if (redBagVO.PlayerMax > 0 && sendNumber > redBagVO.PlayerMax)
            {
                sendNumber = redBagVO.PlayerMax;
                m_labelBagNum.color = Color.white;
                m_labelBagNum.text = sendNumber.ToString();
                if (isHint)
                {
                    Super.HintMainText(string.Format(TMLocalization.Get("STR_LINGQURENSHUBUKE314"), redBagVO.PlayerMax), 0, MainHintLogic.HintIconType.Goods);
                    ret = false;
                    return ret;
                }
            }
            else if (sendNumber > Global.SafeConvertToInt64(m_labelGoldNum.text))
            {
                // When the count exceeds the value in m_labelGoldNum (costDiamond × Params), it is
                // set to costDiamond. For example, amount 10 with Params 1 shows 10, so a count of
                // 15 becomes 10.
                sendNumber = (int)costDiamond;
                m_labelBagNum.color = Color.white;
                m_labelBagNum.text = sendNumber.ToString();
                if (isHint)
                {
                    Super.HintMainText(TMLocalization.Get("STR_LINGQURENSHUBUKE315"), 0, MainHintLogic.HintIconType.Goods);
                    ret = false;
                    return ret;
                }
            }
            else
            {
                // Every rule passed: both labels return to white and the derived labels are
                // refreshed.
                m_labelNameNum.color = Color.white;
                m_labelBagNum.color = Color.white;
                RefreshSend(costType);
            }
        }
        // Also true when no config row exists for selectIndex, since no checks run then.
        return ret;
    }

    /// <summary>
    /// 刷新钻石的显示
    /// </summary>
    public void RefreshDiamond()
    {
        // Shows the current UserMoney; it is called from InitPanel only, so the label is not
        // refreshed after recharging.
        this.m_labeDiamondNum.text = Global.Data.roleData.UserMoney.ToString();
    }

    /// <summary>
    /// 增加背景(二者通用)
    /// </summary>
    private void AddBak(bool uiBackground = true)
    {
        // The background is applied only while the texture is empty; CloseBak empties it, so each
        // open acquires a fresh blur texture. uiBackground picks the UI blur over the scene blur,
        // and tapping the background closes the window.
        if (this.m_OnClickClose != null)
        {
            if (this.m_OnClickClose.mainTexture == null)
            {
                if (uiBackground)
                    this.m_OnClickClose.mainTexture = UIManage.GetInstance().GetBlurUIBackground();
                else
                    this.m_OnClickClose.mainTexture = UIManage.GetInstance().GetBlurSceneBackground();
                UIEventListener.Get(this.m_OnClickClose.gameObject).onClick = delegate (GameObject e)
                {
                    this.Close();
                };
            }
        }
    }

    /// <summary>
    /// 关闭背景
    /// </summary>
    private void CloseBak()
    {
        if (this.m_OnClickClose && this.m_OnClickClose.mainTexture)
        {
            // The texture goes back to UIManage and the field is nulled so AddBak acquires a new
            // one next time; the Unity bool checks also skip destroyed objects.
            UIManage.GetInstance().ReleaseBlurSceneBackground(this.m_OnClickClose.mainTexture as RenderTexture, true);
            this.m_OnClickClose.mainTexture = null;
        }
    }

    /// <summary>
    /// 刷新
    /// </summary>
    /// <param name="deltaTime"></param>
    public override void Update(float deltaTime)
    {
        // The lock timer counts only while isLock is set and resets to zero instead of carrying
        // the remainder. At 0.016 s per frame, the lock lasts about 63 frames.
        base.Update(deltaTime);
        if (isLock)
        {
            deltaTotal += deltaTime;
            if (deltaTotal >= 1f)
            {
                isLock = false;
                deltaTotal = 0;
            }
        }
    }
    #endregion
    #endregion
}
