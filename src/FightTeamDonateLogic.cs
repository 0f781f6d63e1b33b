/*
 * Runs a full-screen guild donation window: three paid donation tiers, a progress bar toward three
 * gift thresholds, and gift claiming. InitializeComponent binds the widgets and then calls
 * GetXmlData, which fills the lookup dictionaries and price labels from config tables. It then
 * sends a query to the server. NotifyJuanXianDataFromServer stores the reply in curJuanXianData,
 * redraws the bar and gift states, and sets isCountEnough. The button handlers and ShowAward read
 * that state before sending donate or claim requests. Results come back through the two result
 * methods as hint text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AldaRix.UIEngine;
using AldaRix.GameEngine.Network;
using TMAudio;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine;
using AldaRix.Common;

/// <summary>
/// Window type and level tell the UI framework which window this is and that it fills the screen.
/// </summary>
public class FightTeamDonateLogic : TMUIBase
{
    #region UI组件名称

    /// <summary>
    /// Names passed to the Get* helpers in InitializeComponent to bind the matching fields below.
    /// </summary>
    protected const string n_Btn_JuanXian_1 = "Btn_JuanXian_1";
    protected const string n_Btn_JuanXian_2 = "Btn_JuanXian_2";
    protected const string n_Btn_JuanXian_3 = "Btn_JuanXian_3";
    protected const string n_LingQu = "LingQu";
    protected const string n_Spr_Gift_1 = "Spr_Gift_1";
    protected const string n_Spr_Gift_2 = "Spr_Gift_2";
    protected const string n_Spr_Gift_3 = "Spr_Gift_3";
    protected const string n_YiLingQu_1 = "YiLingQu_1";
    protected const string n_YiLingQu_2 = "YiLingQu_2";
    protected const string n_YiLingQu_3 = "YiLingQu_3";
    protected const string n_CloseBak = "CloseBak";
    protected const string n_Lbl_JuanXian_1 = "Lbl_JuanXian_1";
    protected const string n_Lbl_JuanXian_2 = "Lbl_JuanXian_2";
    protected const string n_Lbl_JuanXian_3 = "Lbl_JuanXian_3";
    protected const string n_Lbl_Gift_Count_3 = "Lbl_Gift_Count_3";
    protected const string n_Lbl_JuanXian_Count = "Lbl_JuanXian_Count";
    protected const string n_Lbl_JuanXian_Money_1 = "Lbl_JuanXian_Money_1";
    protected const string n_Lbl_JuanXian_Money_2 = "Lbl_JuanXian_Money_2";
    protected const string n_Lbl_JuanXian_Money_3 = "Lbl_JuanXian_Money_3";
    protected const string n_Lbl_JuanXian_ZhanGong_1 = "Lbl_JuanXian_ZhanGong_1";
    protected const string n_Lbl_JuanXian_ZhanGong_2 = "Lbl_JuanXian_ZhanGong_2";
    protected const string n_Lbl_JuanXian_ZhanGong_3 = "Lbl_JuanXian_ZhanGong_3";
    protected const string n_Lbl_Gift_Count_1 = "Lbl_Gift_Count_1";
    protected const string n_Lbl_Gift_Count_2 = "Lbl_Gift_Count_2";
    protected const string n_AwardPanel = "AwardPanel";
    protected const string n_MoneyPt = "MoneyPt";
    protected const string n_JuanXianTiShi1 = "JuanXianTiShi1";
    protected const string n_JuanXianTiShi2 = "JuanXianTiShi2";
    protected const string n_JuanXianTiShi3 = "JuanXianTiShi3";
    protected const string n_AwardGrid = "AwardGrid";
    /// <summary>
    /// Marker shown in the award panel when a gift tier has not been reached.
    /// </summary>
    private const string n_CanNot = "CanNot";
    protected const string n_Sprite1 = "Sprite1";
    protected const string n_Sprite2 = "Sprite2";
    protected const string n_Sprite3 = "Sprite3";

    #endregion

    #region UI组件对应的变量
    /// <summary>
    /// Filled in InitializeComponent; null before the layout loads.
    /// </summary>
    protected TMButton m_Btn_JuanXian_1;
    protected TMButton m_Btn_JuanXian_2;
    protected TMButton m_Btn_JuanXian_3;
    protected TMButton m_LingQu;
    protected UISprite m_Spr_Gift_1;
    protected UISprite m_Spr_Gift_2;
    protected UISprite m_Spr_Gift_3;
    protected UISprite m_YiLingQu_1;
    protected UISprite m_YiLingQu_2;
    protected UISprite m_YiLingQu_3;
    protected UISprite m_CloseBak;
    protected UILabel m_Lbl_JuanXian_1;
    protected UILabel m_Lbl_JuanXian_2;
    protected UILabel m_Lbl_JuanXian_3;
    protected UILabel m_Lbl_Gift_Count_3;
    protected UILabel m_Lbl_JuanXian_Count;
    protected UILabel m_Lbl_JuanXian_Money_1;
    protected UILabel m_Lbl_JuanXian_Money_2;
    protected UILabel m_Lbl_JuanXian_Money_3;
    protected UILabel m_Lbl_JuanXian_ZhanGong_1;
    protected UILabel m_Lbl_JuanXian_ZhanGong_2;
    protected UILabel m_Lbl_JuanXian_ZhanGong_3;
    protected UILabel m_Lbl_Gift_Count_1;
    protected UILabel m_Lbl_Gift_Count_2;
    protected GameObject m_AwardPanel;
    protected GameObject m_MoneyPt;
    protected GameObject m_JuanXianTiShi1;
    protected GameObject m_JuanXianTiShi2;
    protected GameObject m_JuanXianTiShi3;

    /// <summary>
    /// Holds the goods icons that ShowAward rebuilds on each gift click.
    /// </summary>
    protected UITable m_AwardGrid;
    GameObject m_CanNot;
    /// <summary>
    /// Each of these gets the "Zhangong" sprite from "local_Atlas" during initialisation.
    /// </summary>
    protected GameObject m_Sprite1;
    protected GameObject m_Sprite2;
    protected GameObject m_Sprite3;

    #endregion


    #region 变量

    /// <summary>
    /// One row per ZhanMengJuanXianVO, keyed by its ID; isJuanXianUpLevel looks rows up by tier
    /// number 1 to 3.
    /// </summary>
    private DictionaryView<int, ZhanMengJuanXianXmlData> XmlDataDic;

    /// <summary>
    /// list<赠送的id,需要的资金> 
    /// </summary>
    private Dictionary<int, int> GiftZiJinXmlData;

    /// <summary>
    /// One donation tier: Count from Times, ZiJin and ZhanGong gained, and the BangJin or BangZuan
    /// cost.
    /// </summary>
    public class ZhanMengJuanXianXmlData
    {
        public int Count;
        public int ZiJin;
        public int ZhanGong;
        public int BangJin;
        public int BangZuan;
    }

    /// <summary>
    /// Maps each BangHuiShenJiVO ID to its ShengJiZiJin, parsed with int.Parse.
    /// </summary>
    private Dictionary<int, int> ZhanMengUpXmlData;

    /// <summary>
    /// 捐献资金当日最大数量
    /// </summary>
    int MaxZiJinCount = 1;

    /// <summary>
    /// Starts true so the buttons work before the first server reply; set false once the summed
    /// donations reach MaxDonateCount.
    /// </summary>
    bool isCountEnough = true;
    /// <summary>
    /// 捐献的最大次数
    /// </summary>
    int MaxDonateCount
    {
        // Base count plus a VIP bonus. VIPZhanMengDonationTimes is read once as "level,extra"
        // pairs split by '|'. With a base of 5, an entry "3,2" and VIP level 3, the result is 7. A
        // VIP level with no entry gets only the base. A malformed pair makes int.Parse throw.
        get
        {
            if (VIPZhanMengDonationTimesDict == null)
            {
                VIPZhanMengDonationTimesDict = new Dictionary<int, int>();
                string[] strs = ConfigSystemParam.GetStringArray("VIPZhanMengDonationTimes", '|');
                foreach (var item in strs)
                {
                    string[] tempsPair = item.Split(',');
                    VIPZhanMengDonationTimesDict[int.Parse(tempsPair[0])] = int.Parse(tempsPair[1]);
                }
            }

            // -1 marks "not read yet"; GetXmlData also reassigns it every time it runs.
            if (_MaxDonateCount == -1)
            {
                _MaxDonateCount = Global.SafeConvertToInt32(ConfigSystemParam.GetSystemParamByName("ZhanMengJuanXianTimes"));
            }
            if (VIPZhanMengDonationTimesDict.ContainsKey(Global.Data.roleData.VIPLevel))
            {
                return _MaxDonateCount + VIPZhanMengDonationTimesDict[Global.Data.roleData.VIPLevel];
            }
            return _MaxDonateCount;
        }
    }
    /// <summary>
    /// Static, so the cached base and VIP table are shared by every instance and outlive a closed
    /// window.
    /// </summary>
    private static int _MaxDonateCount = -1;
    private static Dictionary<int, int> VIPZhanMengDonationTimesDict = null;
    /// <summary>
    /// Index 0 to 2 holds the colliders of gifts 1 to 3; disabling one makes a claimed gift
    /// unclickable.
    /// </summary>
    BoxCollider[] m_Box_Gift;

    #endregion

    /// <summary>
    /// Mirrors BangHuiTodayTotalJuanXian from the latest server reply.
    /// </summary>
    int CurrentZiJinCount;

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_FightTeamDonate;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }

    /// <summary>
    /// Closes an already open instance first, so the layout is always reloaded from
    /// UI_FightTeamDonate_PATH.
    /// </summary>
    public override void Open()
    {
        m_bIsFullScreenUI = true;
        if (this.isOpen())
        {
            this.Close();
        }
        base.Open();
        this.LoadUIByPath(UIConst.UI_FightTeamDonate_PATH);

        this.OpenForm();
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
    }

    /// <summary>
    /// Registers null for GuildCanDonate before closing; the callback registered in
    /// NotifyJuanXianDataFromServer drives this window's hint objects.
    /// </summary>
    public override void Close()
    {
        ActivityTipManager.RegActivityTipItem(ActivityTipTypes.GuildCanDonate, null);
        base.Close();
    }

    /// <summary>
    /// Closes on a failed load. Otherwise it binds widgets, then GetXmlData, which must follow
    /// because it writes the price labels. Each donate handler parses its price back from that
    /// label text. It rejects the click once isCountEnough is false. The balance check differs by
    /// tier: tier 1 checks Money1 plus YinLiang, tier 2 checks Gold, tier 3 checks UserMoney. A
    /// shortfall opens a guide window whose selection closes this window. If isJuanXianUpLevel
    /// holds, a notice box comes first. Tiers 2 and 3 then ask for confirmation, while tier 1 sends
    /// at once. The server query is sent last.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        if (false == bSuccess)
        {
            Close();
            return;
        }

        #region 初始化UI组件

        m_Btn_JuanXian_1 = GetTMButton(n_Btn_JuanXian_1);
        m_Btn_JuanXian_2 = GetTMButton(n_Btn_JuanXian_2);
        m_Btn_JuanXian_3 = GetTMButton(n_Btn_JuanXian_3);
        m_LingQu = GetTMButton(n_LingQu);
        m_Spr_Gift_1 = GetSprite(n_Spr_Gift_1);
        m_Spr_Gift_2 = GetSprite(n_Spr_Gift_2);
        m_Spr_Gift_3 = GetSprite(n_Spr_Gift_3);
        m_YiLingQu_1 = GetSprite(n_YiLingQu_1);
        m_YiLingQu_2 = GetSprite(n_YiLingQu_2);
        m_YiLingQu_3 = GetSprite(n_YiLingQu_3);
        m_CloseBak = GetSprite(n_CloseBak);
        m_Lbl_JuanXian_1 = GetLabel(n_Lbl_JuanXian_1);
        m_Lbl_JuanXian_2 = GetLabel(n_Lbl_JuanXian_2);
        m_Lbl_JuanXian_3 = GetLabel(n_Lbl_JuanXian_3);
        m_Lbl_Gift_Count_3 = GetLabel(n_Lbl_Gift_Count_3);
        m_Lbl_JuanXian_Count = GetLabel(n_Lbl_JuanXian_Count);
        m_Lbl_JuanXian_Money_1 = GetLabel(n_Lbl_JuanXian_Money_1);
        m_Lbl_JuanXian_Money_2 = GetLabel(n_Lbl_JuanXian_Money_2);
        m_Lbl_JuanXian_Money_3 = GetLabel(n_Lbl_JuanXian_Money_3);
        m_Lbl_JuanXian_ZhanGong_1 = GetLabel(n_Lbl_JuanXian_ZhanGong_1);
        m_Lbl_JuanXian_ZhanGong_2 = GetLabel(n_Lbl_JuanXian_ZhanGong_2);
        m_Lbl_JuanXian_ZhanGong_3 = GetLabel(n_Lbl_JuanXian_ZhanGong_3);
        m_Lbl_Gift_Count_1 = GetLabel(n_Lbl_Gift_Count_1);
        m_Lbl_Gift_Count_2 = GetLabel(n_Lbl_Gift_Count_2);
        m_AwardPanel = GetGameObject(n_AwardPanel);
        m_MoneyPt = GetGameObject(n_MoneyPt);
        m_JuanXianTiShi1 = GetGameObject(n_JuanXianTiShi1);
        m_JuanXianTiShi2 = GetGameObject(n_JuanXianTiShi2);
        m_JuanXianTiShi3 = GetGameObject(n_JuanXianTiShi3);

        m_AwardGrid = GetTable(n_AwardGrid);

        m_CanNot = GetGameObject(n_CanNot);

        m_Box_Gift = new BoxCollider[3];
        m_Box_Gift[0] = m_Spr_Gift_1.GetComponent<BoxCollider>();
        m_Box_Gift[1] = m_Spr_Gift_2.GetComponent<BoxCollider>();
        m_Box_Gift[2] = m_Spr_Gift_3.GetComponent<BoxCollider>();

        donatePt = m_MoneyPt.GetComponent<TMSlider>();

        m_Sprite1 = GetGameObject(n_Sprite1);
        m_Sprite2 = GetGameObject(n_Sprite2);
        m_Sprite3 = GetGameObject(n_Sprite3);

        NetAtlasManagerEx.SetAtlasAndSprite(m_Sprite1, "local_Atlas", "Zhangong");
        NetAtlasManagerEx.SetAtlasAndSprite(m_Sprite2, "local_Atlas", "Zhangong");
        NetAtlasManagerEx.SetAtlasAndSprite(m_Sprite3, "local_Atlas", "Zhangong");
        #endregion

        GetXmlData();

        #region UI事件注册

        m_Btn_JuanXian_1.MouseLeftButtonUp = delegate(GameObject s)
        {
            int number = int.Parse(m_Lbl_JuanXian_1.text);

            if (!isCountEnough)
            {
                Super.HintMainText(TMLocalization.Get("STR_YIDAJUANXIANCISHU5774"));
            }
            else if (Global.Data.roleData.Money1 + Global.Data.roleData.YinLiang < number)
            {
                Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedJinbi, delegate(object w, DPSelectedItemEventArgs e)
                {
                    this.Close();
                    this.CloseByPublicUI(null, false, E_UIWindows_Type.NONE);
                },String.Empty,String.Empty);
            }
            else
            {
                if (isJuanXianUpLevel(1))
                {
                    DalbeNo.MessageBox(TMLocalization.Get("STR_ZHANMENGJIJINDADAO5775"), delegate(GameObject sv)
                    {
                        RequestJuanXianCmd(1);
                    });
                }
                else
                {
                    RequestJuanXianCmd(1);
                }
            }
        };

        m_Btn_JuanXian_2.MouseLeftButtonUp = delegate(GameObject s)
        {
            int number = int.Parse(m_Lbl_JuanXian_2.text);
            if (!isCountEnough)
            {
                Super.HintMainText(TMLocalization.Get("STR_YIDAJUANXIANCISHU5774"));
            }
            else
                if (Global.Data.roleData.Gold < number)
                {
                    Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedBindZuanShi, delegate(object w, DPSelectedItemEventArgs e)
                    {
                        this.Close();
                        this.CloseByPublicUI(null, false, E_UIWindows_Type.NONE);
                    }, String.Empty, String.Empty);
                }
                else
                {
                    if (isJuanXianUpLevel(2))
                    {
                        DalbeNo.MessageBox(TMLocalization.Get("STR_ZHANMENGJIJINDADAO5775"), delegate(GameObject sv)
                        {
                            DalbeNo.MessageBoxCanSelect(Global.GetLang(string.Format(TMLocalization.Get("STR_SHIFOUJUANXIAN5776"), UIHelper.getBindYuanBaoName())), delegate(GameObject g)
                            {
                                RequestJuanXianCmd(2);
                            }, null, MsgBoxUILogic.MsgBoxBtnType.IsDonate, 50, number);
                        });
                    }
                    else
                    {
                        DalbeNo.MessageBoxCanSelect(Global.GetLang(string.Format(TMLocalization.Get("STR_SHIFOUJUANXIAN5776"), UIHelper.getBindYuanBaoName())), delegate(GameObject g)
                        {
                            RequestJuanXianCmd(2);
                        }, null, MsgBoxUILogic.MsgBoxBtnType.IsDonate, 50, number);
                    }
                }
        };

        m_Btn_JuanXian_3.MouseLeftButtonUp = delegate(GameObject s)
        {
            if (!isCountEnough)
            {
                Super.HintMainText(TMLocalization.Get("STR_YIDAJUANXIANCISHU5774"));
            }
            else
            {
                int number = int.Parse(m_Lbl_JuanXian_3.text);
                if (Global.Data.roleData.UserMoney < number)
                {
                    Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedYuanBao, delegate(object w, DPSelectedItemEventArgs e)
                    {
                        this.Close();
                        this.CloseByPublicUI(null, false, E_UIWindows_Type.NONE);
                    },String.Empty,String.Empty);
                }
                else
                {
                    if (isJuanXianUpLevel(3))
                    {
                        DalbeNo.MessageBox(TMLocalization.Get("STR_ZHANMENGJIJINDADAO5775"), delegate(GameObject sv)
                        {
                            DalbeNo.MessageBoxCanSelect(TMLocalization.Get("STR_SHIFOUJUANXIANZUANSHI5777"), delegate(GameObject g)
                            {
                                RequestJuanXianCmd(3);
                            }, null, MsgBoxUILogic.MsgBoxBtnType.IsDonate, 40, number);
                        });
                    }
                    else
                    {
                        DalbeNo.MessageBoxCanSelect(TMLocalization.Get("STR_SHIFOUJUANXIANZUANSHI5777"), delegate(GameObject g)
                        {
                            RequestJuanXianCmd(3);
                        }, null, MsgBoxUILogic.MsgBoxBtnType.IsDonate, 40, number);
                    }
                }
            }
        };

        UIEventListener.Get(m_Spr_Gift_1.gameObject).onClick = delegate(GameObject s)
        {
            ShowAward(1);
        };

        UIEventListener.Get(m_Spr_Gift_2.gameObject).onClick = delegate(GameObject s)
        {
            ShowAward(2);
        };

        UIEventListener.Get(m_Spr_Gift_3.gameObject).onClick = delegate(GameObject s)
        {
            ShowAward(3);
        };

        #endregion
        RequestJuanXianDataCmd();

        UIEventListener.Get(m_CloseBak.gameObject).onClick = delegate(GameObject obj)
        {
            m_AwardPanel.gameObject.SetActive(false);
        };
    }

    /// <summary>
    /// Widens each donation button to 260 and moves its "Sprite" child and hint object. Both
    /// children must exist under the button, since the result of Find is used directly.
    /// </summary>
    protected override void InitializeComponent_Local()
    {
        m_Btn_JuanXian_1.pixelSnap = false;
        m_Btn_JuanXian_1.target.width = 260;
        m_Btn_JuanXian_1.transform.Find("Sprite").localPosition = new Vector3(-85, 1, 0);
        m_Btn_JuanXian_1.transform.Find(n_JuanXianTiShi1).localPosition = new Vector3(110, 15, 0);
        m_Btn_JuanXian_1.target.width = 260;

        m_Btn_JuanXian_2.pixelSnap = false;
        m_Btn_JuanXian_2.target.width = 260;
        m_Btn_JuanXian_2.transform.Find("Sprite").localPosition = new Vector3(-85, 1, 0);
        m_Btn_JuanXian_2.transform.Find(n_JuanXianTiShi2).localPosition = new Vector3(110, 15, 0);
        m_Btn_JuanXian_1.target.width = 260;

        m_Btn_JuanXian_3.pixelSnap = false;
        m_Btn_JuanXian_3.target.width = 260;
        m_Btn_JuanXian_3.transform.Find("Sprite").localPosition = new Vector3(-85, 1, 0);
        m_Btn_JuanXian_3.transform.Find(n_JuanXianTiShi3).localPosition = new Vector3(110, 15, 0);
    }



    /// <summary>
    /// 显示每个捐献档的物品栏
    /// </summary>
    /// <param name="idx"></param>
    void ShowAward(int idx)
    {
        // Gift tiers 1 to 3 map to ZhanMengZiJinVO IDs; an unknown tier does nothing.
        var vo = ConfigVO<ZhanMengZiJinVO>.Instance.GetData(idx);

        if (vo == null)
        {
            return;
        }

        // Clears old icons so clicks on different gifts do not stack their goods.
        m_AwardGrid.Clear();

        // GoodsID holds "goodsId,count" entries separated by '|'.
        string[] goods = vo.GoodsID.Split('|');

        if (goods != null)
        {
            for (int i = 0; i < goods.Length; i++)
            {
                GoodsIcon tempgoods = GetGoodsIcon(null);

                Server.Data.GoodsData goodsData = new Server.Data.GoodsData();

                // For "1001,5" the icon gets GoodsID 1001 and GCount 5. An entry without a comma
                // keeps a default GoodsData, and a failed TryParse leaves that field at 0.
                string[] goodsStr = goods[i].Split(',');
                if (goodsStr != null && goodsStr.Length > 1)
                {
                    int.TryParse(goodsStr[1], out goodsData.GCount);
                    int.TryParse(goodsStr[0], out goodsData.GoodsID);
                }
                tempgoods.goodsData = goodsData;
                tempgoods.SetPartent(m_AwardGrid.transform);
            }
        }

        // Repositions once, after every icon has been parented.
        m_AwardGrid.Reposition();

        // Until the server query has answered, the tier counts as not reached. If the tier is
        // reached, clicking claims directly and the item panel is not shown. Otherwise the panel
        // opens with the claim button hidden and the "cannot claim" marker shown.
        bool ret = curJuanXianData != null && curJuanXianData.BangHuiTodayTotalJuanXian >= GiftZiJinXmlData[idx];
        if (ret)
        {
            RequestGetGiftCmd(idx);
        }
        else
        {
            m_AwardPanel.gameObject.SetActive(true);
            // Clears the claim handler, since the panel only opens here when nothing can be
            // claimed.
            m_LingQu.MouseLeftButtonUp = null;

            m_LingQu.gameObject.SetActive(false);
            m_CanNot.SetActive(true);
        }

    }

    /// <summary>
    /// 表数据
    /// </summary>
    void GetXmlData()
    {
        // Creates fresh dictionaries on each call, so the Add calls below never collide with data
        // from an earlier load.
        XmlDataDic = new DictionaryView<int, ZhanMengJuanXianXmlData>();
        GiftZiJinXmlData = new Dictionary<int, int>();
        ZhanMengUpXmlData = new Dictionary<int, int>();

        // Labels are filled by row position, while the dictionaries are keyed by ID. Rows must
        // come as IDs 1, 2 and 3 in that order, or the shown prices and the looked-up tier data
        // disagree.
        ListView<ZhanMengJuanXianVO> xmlList = ZhanMengJuanXianVO.GetAllData();

        if (xmlList == null)
        {
            return;
        }

        for (int i = 0; i < xmlList.Count; i++)
        {
            ZhanMengJuanXianXmlData tempData = new ZhanMengJuanXianXmlData();
            int id = xmlList[i].ID;
            tempData.Count = xmlList[i].Times;
            tempData.ZiJin = xmlList[i].ZhanMengZiJin;
            tempData.ZhanGong = xmlList[i].ZhanGong;
            tempData.BangJin = xmlList[i].NeedBangJin;
            tempData.BangZuan = xmlList[i].NeedBangZuan;

            XmlDataDic.Add(id, tempData);

            if (i == 0)
            {
                // Tier 1 shows its BangJin cost, and tiers 2 and 3 show BangZuan. The child label
                // shows "+ZiJin" gained, which NotifyJuanXianResultFromServer later repeats as the
                // success hint.
                m_Lbl_JuanXian_1.text = tempData.BangJin.ToString();
                m_Lbl_JuanXian_Money_1.transform.GetChild(0).GetComponent<UILabel>().text = "+" + tempData.ZiJin.ToString();
                m_Lbl_JuanXian_ZhanGong_1.transform.GetChild(0).GetComponent<UILabel>().text = "+" + tempData.ZhanGong.ToString();
            }
            else if (i == 1)
            {
                m_Lbl_JuanXian_2.text = tempData.BangZuan.ToString();
                m_Lbl_JuanXian_Money_2.transform.GetChild(0).GetComponent<UILabel>().text = "+" + tempData.ZiJin.ToString();
                m_Lbl_JuanXian_ZhanGong_2.transform.GetChild(0).GetComponent<UILabel>().text = "+" + tempData.ZhanGong.ToString();
            }
            else if (i == 2)
            {
                m_Lbl_JuanXian_3.text = tempData.BangZuan.ToString();
                m_Lbl_JuanXian_Money_3.transform.GetChild(0).GetComponent<UILabel>().text = "+" + tempData.ZiJin.ToString();
                m_Lbl_JuanXian_ZhanGong_3.transform.GetChild(0).GetComponent<UILabel>().text = "+" + tempData.ZhanGong.ToString();
            }
        }

        // If this table is missing, the count label, MaxZiJinCount and gift thresholds stay unset.
        ListView<ZhanMengZiJinVO> xmlZhanMengList = ZhanMengZiJinVO.GetAllData();

        if (xmlZhanMengList == null)
        {
            return;
        }

        // Re-reads the base count so a changed config takes effect even after the static cache was
        // filled.
        _MaxDonateCount = Global.SafeConvertToInt32(ConfigSystemParam.GetSystemParamByName("ZhanMengJuanXianTimes"));
        // Shows 0 used until the server reply gives the real count.
        m_Lbl_JuanXian_Count.transform.GetChild(0).GetComponent<UILabel>().text = string.Format(Global.GetLang("{0}/{1}"), 0, MaxDonateCount);

        // Divisor for the first bar value in NotifyJuanXianDataFromServer and the cap used for
        // isMax in NotifyJuanXianResultFromServer.
        MaxZiJinCount = Global.SafeConvertToInt32(ConfigSystemParam.GetSystemParamByName("ZiJinDaily"));

        for (int i = 0; i < xmlZhanMengList.Count; i++)
        {
            int id = xmlZhanMengList[i].ID;

            int needCount = xmlZhanMengList[i].NeedZiJin;

            // Dictionary.Add throws on a repeated ID. ShowAward and NotifyJuanXianDataFromServer
            // index IDs 1, 2 and 3 directly, so all three must exist.
            GiftZiJinXmlData.Add(id, needCount);


            if (id == 1)
            {
                m_Lbl_Gift_Count_1.text = needCount + string.Empty;
            }
            else if (id == 2)
            {
                m_Lbl_Gift_Count_2.text = needCount + string.Empty;
            }
            else if (id == 3)
            {
                m_Lbl_Gift_Count_3.text = needCount + string.Empty;
            }
        }

        ListView<BangHuiShenJiVO> xmlShengJiList = BangHuiShenJiVO.GetAllData();

        if (xmlShengJiList == null)
        {
            return;
        }

        for (int i = 0; i < xmlShengJiList.Count; i++)
        {
            // int.Parse throws if ShengJiZiJin is not a plain integer.
            ZhanMengUpXmlData.Add(xmlShengJiList[i].ID, int.Parse(xmlShengJiList[i].ShengJiZiJin));
        }
    }

    /// <summary>
    /// False before any server reply, so no notice appears then. Otherwise the result depends only
    /// on whether BangHuiTotalMoney has reached JiJinShangXian for the guild's current level.
    /// </summary>
    bool isJuanXianUpLevel(int id)
    {
        if (curJuanXianData == null)
        {
            return false;
        }

        int total = CurrentZiJinCount + XmlDataDic[id].ZiJin;

        var vo = ConfigVO<ZhanMengJiBieVO>.Instance.GetData(curJuanXianData.BangHuiLvl);

        if (curJuanXianData.BangHuiTotalMoney >= vo.JiJinShangXian)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Null until the first server reply; read by ShowAward, isJuanXianUpLevel and
    /// NotifyJuanXianResultFromServer.
    /// </summary>
    Server.Data.BangHuiQueryJuanXianData curJuanXianData;

    /// <summary>
    /// 更新当前捐献资金数据
    /// </summary>
    /// <param name="data"></param>
    public void NotifyJuanXianDataFromServer(Server.Data.BangHuiQueryJuanXianData data)
    {
        if (data == null)
        {
            return;
        }

        curJuanXianData = data;

        CurrentZiJinCount = data.BangHuiTodayTotalJuanXian;

        donatePt.value = data.BangHuiTodayTotalJuanXian / (float)MaxZiJinCount;

        // Walks the thresholds in enumeration order as if they ascend, giving each of N gifts 1/N
        // of the bar. With thresholds 100, 300 and 600 and a total of 400, the loop passes 100 and
        // 300 and stops at 600. That gives progress (400-300)/(600-300) = 0.333, so pt = 2/3 +
        // 0.333/3 ≈ 0.778.
        var iter = GiftZiJinXmlData.GetEnumerator();

        int index = 0;
        int prevCount = 0;
        float pt = 0;
        bool isOver = false;

        while (iter.MoveNext())
        {
            int needCount = iter.Current.Value;
            int deltaCount = data.BangHuiTodayTotalJuanXian - prevCount;
            int deltaNeedCount = needCount - prevCount;

            float cur_progress = deltaCount / (float)deltaNeedCount;
            if (data.BangHuiTodayTotalJuanXian < needCount)
            {
                pt = (float)index / GiftZiJinXmlData.Count + cur_progress / GiftZiJinXmlData.Count;
                isOver = true;
                break;
            }
            index++;
            prevCount = needCount;
        }
        // Reaching every threshold never breaks the loop, so the bar is full.
        if (!isOver)
        {
            pt = 1.0f;
        }

        // Clamps the value into the slider's 0 to 1 range.
        if (pt < 0)
        {
            pt = 0;
        }
        else if (pt > 1)
        {
            pt = 1;
        }

        donatePt.value = pt;

        // Resets all three gifts to the claimable look, clickable and white, before each one is
        // overridden below.
        m_Spr_Gift_1.spriteName = "JiangLI1_DailingQu";
        m_Spr_Gift_2.spriteName = "JiangLI2_DailingQu";
        m_Spr_Gift_3.spriteName = "JiangLI3_DailingQu";

        m_Box_Gift[0].enabled = true;
        m_Box_Gift[1].enabled = true;
        m_Box_Gift[2].enabled = true;

        m_Lbl_Gift_Count_3.color = DalbeNo.HexToColorEx(0xffffff);
        m_Lbl_Gift_Count_2.color = DalbeNo.HexToColorEx(0xffffff);
        m_Lbl_Gift_Count_1.color = DalbeNo.HexToColorEx(0xffffff);

        // Child 0 of each gift sprite is a marker shown only when the gift is reached but not yet
        // claimed. A locked gift stays clickable so ShowAward can open its panel. A claimed gift,
        // listed in GetJuanXianAwardList, shows its claimed sprite and loses its collider.
        GameObject sign;
        sign = m_Spr_Gift_3.transform.GetChild(0).gameObject;

        if (data.BangHuiTodayTotalJuanXian < GiftZiJinXmlData[3])
        {
            m_Spr_Gift_3.spriteName = "JiangLI3_WeiJieSuo";
            sign.SetActive(false);
            m_Box_Gift[2].enabled = true;
            m_Lbl_Gift_Count_3.color = DalbeNo.HexToColorEx(0xffffff);
        }
        else if (data.GetJuanXianAwardList != null && data.GetJuanXianAwardList.Contains(3))
        {
            sign.SetActive(false);
            m_YiLingQu_3.gameObject.SetActive(true);
            m_Box_Gift[2].enabled = false;
        }
        else
        {
            sign.SetActive(true);
        }

        sign = m_Spr_Gift_2.transform.GetChild(0).gameObject;
        if (data.BangHuiTodayTotalJuanXian < GiftZiJinXmlData[2])
        {
            m_Spr_Gift_2.spriteName = "JiangLI2_WeiJieSuo";
            m_Box_Gift[1].enabled = true;
            m_Lbl_Gift_Count_2.color = DalbeNo.HexToColorEx(0xffffff);
            sign.SetActive(false);
        }
        else if (data.GetJuanXianAwardList != null && data.GetJuanXianAwardList.Contains(2))
        {
            sign.SetActive(false);
            m_YiLingQu_2.gameObject.SetActive(true);
            m_Box_Gift[1].enabled = false;
        }
        else
        {
            sign.gameObject.SetActive(true);
        }

        sign = m_Spr_Gift_1.transform.GetChild(0).gameObject;
        if (data.BangHuiTodayTotalJuanXian < GiftZiJinXmlData[1])
        {
            m_Spr_Gift_1.spriteName = "JiangLI1_WeiJieSuo";
            m_Box_Gift[0].enabled = true;
            m_Lbl_Gift_Count_1.color = DalbeNo.HexToColorEx(0xffffff);
            sign.SetActive(false);
        }
        else if (data.GetJuanXianAwardList != null && data.GetJuanXianAwardList.Contains(1))
        {
            sign.SetActive(false);
            m_YiLingQu_1.gameObject.SetActive(true);
            m_Box_Gift[0].enabled = false;
        }
        else
        {
            sign.gameObject.SetActive(true);
        }

        // Sums every entry in JuanXianDict as donations already used, capped at MaxDonateCount.
        // With values 2 and 3 and a max of 4, the label reads "4/4" and isCountEnough becomes
        // false.
        int temp = 0;
        if (data.JuanXianDict != null)
        {
            foreach (var value in data.JuanXianDict.Values)
            {
                temp += value;
            }
        }

        temp= temp <= MaxDonateCount ? temp : MaxDonateCount;
        m_Lbl_JuanXian_Count.transform.GetChild(0).GetComponent<UILabel>().text = string.Format(Global.GetLang("{0}/{1}"), temp, MaxDonateCount);
        isCountEnough = MaxDonateCount > temp;
        // The callback shows the three button hints while GuildCanDonate is active; the next line
        // activates it only while donations remain.
        ActivityTipManager.RegActivityTipItem(ActivityTipTypes.GuildCanDonate, delegate(int s, ActivityTipItem e)
        {
            m_JuanXianTiShi1.SetActive(e.IsActive);
            m_JuanXianTiShi2.SetActive(e.IsActive);
            m_JuanXianTiShi3.SetActive(e.IsActive);
        });
        ActivityTipManager.SetActivityTipItemActive(ActivityTipTypes.GuildCanDonate, isCountEnough);
    }

    /// <summary>
    /// 捐献返回
    /// </summary>
    /// <param name="retCode"></param>
    /// <param name="juanxianId"></param>
    public void NotifyJuanXianResultFromServer(int retCode, int juanxianId)
    {
        // Any non-negative code counts as success, and negative codes go to ShowTips.
        if (retCode >= 0)
        {
            // Uses the total from the last query reply. When it has reached MaxZiJinCount, an
            // empty hint is passed instead of the fund gain text.
            bool isMax = curJuanXianData.BangHuiTodayTotalJuanXian >= MaxZiJinCount;

            if (juanxianId == 1)
            {
                Super.HintMainText(isMax ? string.Empty : m_Lbl_JuanXian_Money_1.text + m_Lbl_JuanXian_Money_1.transform.GetChild(0).GetComponent<UILabel>().text);
            }
            else if (juanxianId == 2)
            {
                if (juanxianId == 2)
                {
                    Super.HintMainText(isMax ? string.Empty : m_Lbl_JuanXian_Money_2.text + m_Lbl_JuanXian_Money_2.transform.GetChild(0).GetComponent<UILabel>().text);
                }
            }
            else if (juanxianId == 3)
            {
                Super.HintMainText(isMax ? string.Empty : m_Lbl_JuanXian_Money_3.text + m_Lbl_JuanXian_Money_3.transform.GetChild(0).GetComponent<UILabel>().text);
            }

            if (GameUIFrameLogic.GetInstance().m_iPublicTopUILogic != null)
            {
                // Switches the shared top bar to show ZhanGong after a donation.
                GameUIFrameLogic.GetInstance().m_iPublicTopUILogic.CostType = CostType.ZhanGong;
            }
        }
        else
        {
            ShowTips(retCode);
        }
    }


    /// <summary>
    /// 领取奖励返回
    /// </summary>
    /// <param name="retCode"></param>
    public void NotifyGetGiftResultFromServer(int retCode, int hongbaoId)
    {
        // A positive code needs no hint here. Code 0 reaches ShowTips and shows the success text,
        // while -16 has its own message.
        if (retCode > 0)
        {

        }
        else if (retCode == -16)
        {
            Super.HintMainText(TMLocalization.Get("STR_WUSHENGYUCISHU2989"));
        }
        else
        {
            ShowTips(retCode);
        }
    }




    /// <summary>
    /// Zero shows the claim success text; other codes go through BangHuiErrorCodes.
    /// </summary>
    void ShowTips(int code)
    {
        if (code == 0)
        {
            Super.HintMainText(TMLocalization.Get("STR_CHENGGONGLINGQUJUANXIAN5778"));
        }
        else
        {
            Super.HintMainText(BangHuiErrorCodes.GetErrorMsg(code));
        }
    }

    #region 事件处理
    /// <summary>
    /// 请求捐献数据
    /// </summary>
    public void RequestJuanXianDataCmd()
    {
        // Sends nothing when not in game or without a network object; the reply arrives through
        // NotifyJuanXianDataFromServer.
        if (Global.Data.PlayGame == false)
        {
            return;
        }
        if (GameUIFrameLogic.GetInstance().Net == null)
        {
            return;
        }

        string command = GameUIFrameLogic.GetInstance().Net.GetCurrentSession().RoleID.ToString();

        GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_BANGHUI_QUERY_JUAN_XIAN, command);
    }
    /// <summary>
    /// 请求捐献
    /// </summary>
    public void RequestJuanXianCmd(int id)
    {
        if (Global.Data.PlayGame == false)
        {
            return;
        }
        if (GameUIFrameLogic.GetInstance().Net == null)
        {
            return;
        }

        // The sound plays before sending, whatever the server answers.
        TMAudioManager.Instance.PlaySound("HUD_Alliance_Donate", 1.0f, 0, false); 

        // Joins the role ID and tier number with ':'; the result comes back through
        // NotifyJuanXianResultFromServer.
        string command = TMTools.GetStringWithSplitStr(":", GameUIFrameLogic.GetInstance().Net.GetCurrentSession().RoleID.ToString(), id);

        GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_BANGHUI_JUAN_XIAN_REQUEST, command);
    }



    /// <summary>
    /// 请求领取奖励
    /// </summary>
    public void RequestGetGiftCmd(int awardId)
    {
        if (Global.Data.PlayGame == false)
        {
            return;
        }
        if (GameUIFrameLogic.GetInstance().Net == null)
        {
            return;
        }

        // Same format with the gift ID; the result comes back through
        // NotifyGetGiftResultFromServer.
        string command = TMTools.GetStringWithSplitStr(":", GameUIFrameLogic.GetInstance().Net.GetCurrentSession().RoleID.ToString(), awardId);

        GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_BANGHUI_GET_JUAN_XIAN_AWARD, command);
    }



    /// <summary>
    /// Slider on MoneyPt showing progress toward the gift thresholds, set in
    /// NotifyJuanXianDataFromServer.
    /// </summary>
    TMSlider donatePt;
    #endregion

}
