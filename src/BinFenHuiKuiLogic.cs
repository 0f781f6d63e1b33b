/*
 * Shows the BinFen HuiKui progress window. It has four box buttons, each tied to one threshold in
 * the shared HuiKuiVO table, a slider showing how far the role has come, and an action button.
 * InitializeComponent reads the table once to fill the box captions, the amount or day labels, the
 * LimitVals thresholds and the gray box icons, and then calls RefreshData with the current
 * activity data. RefreshData maps points or elapsed days onto the slider and colors the boxes that
 * have been reached. It also plays an effect on each box passed since the value last saved for the
 * role. Clicking a box shows its tip text under an arrow.
 */
using AldaRix.UIEngine;
using UnityEngine;
using Server.Data;
using AldaRix.GameEngine.Logic;
using Mellalia.Contract.Data;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;

public class BinFenHuiKuiLogic : TMUIBase
{
    protected const string n_BtnGet = "BtnGet";
    protected const string n_BoxItem1 = "BoxItem1";
    protected const string n_BoxItem2 = "BoxItem2";
    protected const string n_BoxItem3 = "BoxItem3";
    protected const string n_BoxItem4 = "BoxItem4";
    protected const string n_CurrentLab = "CurrentLab";
    protected const string n_CurrentVal = "CurrentVal";
    protected const string n_AttribLab = "AttribLab";

    protected const string n_ActivityTime = "ActivityTime";
    protected const string n_dayLb1 = "dayLb1";
    protected const string n_dayLb2 = "dayLb2";
    protected const string n_dayLb3 = "dayLb3";
    protected const string n_dayLb4 = "dayLb4";

    protected const string n_AwardShow = "AwardShow";
    protected const string n_Description_Lbl = "Description_Lbl";

    protected TMButton m_BtnGet;
    protected TMButton m_BoxItem1;
    protected TMButton m_BoxItem2;
    protected TMButton m_BoxItem3;
    protected TMButton m_BoxItem4;

    protected UILabel m_CurrentLab;
    protected UILabel m_CurrentVal;
    protected UILabel m_AttribLab;
    protected UILabel m_ActivityTime;
    protected UILabel m_dayLb1;
    protected UILabel m_dayLb2;
    protected UILabel m_dayLb3;
    protected UILabel m_dayLb4;
    protected GameObject m_AwardShow;
    protected GameObject m_ArrowObj;
    protected TMSlider m_TMSlider;
    protected GameObject m_TeXiaoObj;
    protected UILabel m_Description_Lbl;

    /// <summary>
    /// Thresholds of the four boxes, filled in the table's enumeration order; they stay zero unless
    /// the table holds exactly four JiHuoIDs entries.
    /// </summary>
    int[] LimitVals = new int[4];

    /// <summary>
    /// Index of the box last clicked; it stays -1 until a box is clicked.
    /// </summary>
    int lastIndex = -1;

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_BinFen_HuiKui;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }

    public override void Open()
    {
        if (isOpen())
            Close();

        base.Open();
        LoadUIByPath(UIConst.UI_BINFENHUIKUI_PATH);
        OpenForm();
    }
    private void InitData()
    {
    }

    public override void Close()
    {
        if (aTmUIPanel != null)
            aTmUIPanel.StopAllCoroutines();
        base.Close();
    }

    protected override void InitializeComponent(bool bSuccess)
    {
        if (!bSuccess)
        {
            Close();
            return;
        }
        m_BtnGet = GetTMButton(n_BtnGet);
        m_BoxItem1 = GetTMButton(n_BoxItem1);
        m_BoxItem2 = GetTMButton(n_BoxItem2);
        m_BoxItem3 = GetTMButton(n_BoxItem3);
        m_BoxItem4 = GetTMButton(n_BoxItem4);

        m_CurrentLab = GetLabel(n_CurrentLab);
        m_CurrentVal = GetLabel(n_CurrentVal);
        m_AttribLab = GetLabel(n_AttribLab);
        m_ActivityTime = GetLabel(n_ActivityTime);


        m_AwardShow = GetGameObject(n_AwardShow);
        m_ArrowObj = GetGameObject("ArrowObj");
        m_TMSlider = GetTMSlider("TMSlider");
        m_TeXiaoObj = GetGameObject("TeXiaoObj");
        m_ArrowObj.SetActive(false);

        m_Description_Lbl = GetLabel(n_Description_Lbl);

        UIEventListener.Get(m_ArrowObj).onClick = delegate(GameObject go)
        {
            m_ArrowObj.SetActive(false);
        };

        m_BtnGet.MouseLeftButtonUp = OnBtnGetClick;
        m_BoxItem1.MouseLeftButtonUp = OnBoxItem1Click;
        m_BoxItem2.MouseLeftButtonUp = OnBoxItem2Click;
        m_BoxItem3.MouseLeftButtonUp = OnBoxItem3Click;
        m_BoxItem4.MouseLeftButtonUp = OnBoxItem4Click;

        m_dayLb1 = GetLabel(n_dayLb1);
        m_dayLb2 = GetLabel(n_dayLb2);
        m_dayLb3 = GetLabel(n_dayLb3);
        m_dayLb4 = GetLabel(n_dayLb4);

        m_Description_Lbl.text = DalbeNo.GetStringByLocalization("BinFenHuoDong_Description");


        InitData();

        ColorfulActivityTable HuiKuiVO = BinFenActivityLogic.HuiKuiVO;
        if (HuiKuiVO != null)
        {
            if (HuiKuiVO.ButtonType == 1)
            {
                m_BtnGet.Text = TMLocalization.Get("STR_CHONGZHI254");
            }
            m_ActivityTime.text = HuiKuiVO.StartTime.ToString("yyyy.MM.dd") + "-" + HuiKuiVO.EndTime.ToString("yyyy.MM.dd");
            if (HuiKuiVO.JiHuoIDs != null && HuiKuiVO.JiHuoIDs.Count == 4)
            {
                int i = 0;
                TMButton btn = null;
                UILabel lab = null;
                foreach (var item in HuiKuiVO.JiHuoIDs)
                {
                    int key = item.Key;
                    int val = item.Value;
                    if (i == 0)
                    {
                        btn = m_BoxItem1;
                        lab = m_dayLb1;
                    }
                    else if (i == 1)
                    {
                        btn = m_BoxItem2;
                        lab = m_dayLb2;
                    }
                    else if (i == 2)
                    {
                        btn = m_BoxItem3;
                        lab = m_dayLb3;
                    }
                    else if (i == 3)
                    {
                        btn = m_BoxItem4;
                        lab = m_dayLb4;
                    }
                    if (btn != null)
                    {
                        btn.Text = GetStaticTxt(key);
                    }
                    if (lab != null)
                    {
                        if (HuiKuiVO.LimitType == 1)
                        {
                            lab.text = string.Format(TMLocalization.Get("STR_YUAN6680"), val);
                        }
                        else if (HuiKuiVO.LimitType == 2)
                        {
                            m_BtnGet.gameObject.SetActive(false);
                            lab.text = string.Format(TMLocalization.Get("STR_DITIANKAIQI327"), val);
                        }
                    }
                    LimitVals[i] = val;
                    ++i;
                }
                SetButtonIcon(m_BoxItem1, HuiKuiVO.HuoDongTuBiaos[0], true);
                SetButtonIcon(m_BoxItem2, HuiKuiVO.HuoDongTuBiaos[1], true);
                SetButtonIcon(m_BoxItem3, HuiKuiVO.HuoDongTuBiaos[2], true);
                SetButtonIcon(m_BoxItem4, HuiKuiVO.HuoDongTuBiaos[3], true);
            }

        }
        if (BinFenActivityLogic.Instance.CurrentBinFenData != null)
        {
            RefreshData(BinFenActivityLogic.Instance.CurrentBinFenData);
        }

    }
    /// <summary>
    /// Sets the width of the arrow's Bg sprite to 500; m_ArrowObj must already be bound when this
    /// runs.
    /// </summary>
    protected override void InitializeComponent_Local()//该方法会在界面资源载入之前预先加载的资源初始化之后调用
    {
        UISprite arrow = m_ArrowObj.transform.Find("Bg").GetComponent<UISprite>();
        arrow.width = 500;

    }

    private void ShowButtonTeXiao(TMButton btn)
    {
        // Each call makes a fresh copy of the effect object and parents it under the button. The
        // copy is switched on only after a two second delay.
        GameObject go = GameObject.Instantiate(m_TeXiaoObj);
        U3DUtils.AddChild(btn.transform.gameObject, go);
        UIHelper.DelayInvoke(2f, (sender, evt) =>
            {
                go.SetActive(true);
            });
    }
    /// <summary>
    /// 设置图标
    /// </summary>
    /// <param name="btn"></param>
    /// <param name="spriteName"></param>
    /// <param name="isGray">默认为灰（spriteName后面参数为2） false 彩色（spriteName后面参数为1）</param>
    private void SetButtonIcon(TMButton btn, string spriteName, bool isGray = true)
    {
        // Replaces only the last character of the name, with 2 for gray and 1 for color, so a name
        // ending in 1 becomes the same name ending in 2. All four button states get the same
        // sprite, so the look does not change on hover or press.
        if (isGray)
        {
            spriteName = spriteName.Substring(0, spriteName.Length - 1) + "2";
        }
        else
        {
            spriteName = spriteName.Substring(0, spriteName.Length - 1) + "1";
        }
        btn.normalSprite = spriteName;
        btn.hoverSprite = spriteName;
        btn.pressedSprite = spriteName;
        btn.disabledSprite = spriteName;
        btn.Refresh();
    }

    /// <summary>
    /// Maps a JiHuoIDs key from 1 to 4 to a localized caption; any other key gives an empty string.
    /// </summary>
    private string GetStaticTxt(int index)
    {
        string tempStr = string.Empty; ;
        switch (index)
        {
            case 2:
                tempStr = TMLocalization.Get("STR_LINGQUJIANGLI2395");
                break;
            case 3:
                tempStr = TMLocalization.Get("STR_JIHUODUIHUAN330");
                break;
            case 4:
                tempStr = TMLocalization.Get("STR_JIHUOSHANGCHENG269");
                break;
            case 1:
                tempStr = TMLocalization.Get("STR_TEQUAN270");
                break;
        }
        return tempStr;
    }



    private void OnBtnGetClick(GameObject go)
    {
        // Only ButtonType 1 acts here. It opens the window given by UILink when that value is
        // positive, and otherwise the ChongZhi window.
        if (BinFenActivityLogic.HuiKuiVO != null)
        {
            if (BinFenActivityLogic.HuiKuiVO.ButtonType == 1)
            {
                //打开充值界面
                if (BinFenActivityLogic.HuiKuiVO.UILink > 0)
                {
                    DalbeNo.UI((E_UIWindows_Type)BinFenActivityLogic.HuiKuiVO.UILink, true, true, true, true);
                }
                else
                {
                    DalbeNo.UI(E_UIWindows_Type.E_UIWindows_ChongZhi, true, true, true, true);
                }
            }
        }
    }

    private void OnBoxItem1Click(GameObject go)
    {
        OnClickItemIcon(0);
    }
    private void OnBoxItem2Click(GameObject go)
    {
        OnClickItemIcon(1);
    }
    private void OnBoxItem3Click(GameObject go)
    {
        OnClickItemIcon(2);
    }
    private void OnBoxItem4Click(GameObject go)
    {
        OnClickItemIcon(3);
    }
    private void OnClickItemIcon(int index)
    {
        ColorfulActivityTable HuiKuiVO = BinFenActivityLogic.HuiKuiVO;
        if (HuiKuiVO != null)
        {
            lastIndex = index;
            m_AttribLab.text = HuiKuiVO.HuoDongTips[index];
            // Boxes sit 203 units apart, so index 0 puts the arrow at x -190 and index 3 puts it
            // at x 419.
            m_ArrowObj.transform.localPosition = new Vector3(-190 + index * 203, 192, 0);
            m_ArrowObj.gameObject.SetActive(true);
        }
    }
    public void RefreshData(BinFenHuiKuiData data)
    {

        // Progress last saved for this role, or 0 if none; it is compared below to find boxes
        // passed since the previous refresh.
        float lastp = PlayerPrefs.GetFloat("BinFenPoint" + Global.Data.roleData.RoleID, 0f);
        float p = 0;
        if (BinFenActivityLogic.HuiKuiVO.LimitType == 1)
        {
            m_CurrentVal.text = data.Point + "";
            // Points map onto four equal quarters of the slider, one per threshold, with linear
            // steps inside each quarter. With thresholds 100, 300, 600 and 1000 and 200 points, p
            // = 0.25 + 100 * 0.25 / 200 = 0.375.
            if (data.Point <= LimitVals[0])
            {
                p = data.Point * 0.25f / LimitVals[0];
            }
            else if (data.Point <= LimitVals[1])
            {
                p = 0.25f + (data.Point - LimitVals[0]) * 0.25f / (LimitVals[1] - LimitVals[0]);
            }
            else if (data.Point <= LimitVals[2])
            {
                p = 0.5f + (data.Point - LimitVals[1]) * 0.25f / (LimitVals[2] - LimitVals[1]);
            }
            else if (data.Point < LimitVals[3])
            {
                p = 0.75f + (data.Point - LimitVals[2]) * 0.25f / (LimitVals[3] - LimitVals[2]);
            }
            else
            {
                p = 1;
            }
        }
        else if (BinFenActivityLogic.HuiKuiVO.LimitType == 2)
        {
            // Elapsed days since StartTime, kept as a fraction. The ticks are divided by 10000 to
            // give milliseconds, and the difference is then divided down to days. The label counts
            // days from 1, and shows 1 before the start.
            float days = (Global.GetCorrectLocalTime() - BinFenActivityLogic.HuiKuiVO.StartTime.Ticks / 10000) * 1f / 1000 / 60 / 60 / 24;
            m_CurrentVal.text = string.Format(TMLocalization.Get("STR_DITIAN2440"), days < 0 ? 1 : (int)days + 1);
            // Day thresholds are shifted by one because day N starts after N - 1 elapsed days.
            // With thresholds 2, 4, 6 and 8 and 2.5 elapsed days, p = 0.25 + (2.5 - 2 + 1) * 0.25
            // / 2 = 0.4375.
            if (days <= LimitVals[0] - 1)
            {
                p = days * 0.25f / (LimitVals[0] - 1);
            }
            else if (days <= LimitVals[1] - 1)
            {
                p = 0.25f + (days - LimitVals[0] + 1) * 0.25f / (LimitVals[1] - LimitVals[0]);
            }
            else if (days <= LimitVals[2] - 1)
            {
                p = 0.5f + (days - LimitVals[1] + 1) * 0.25f / (LimitVals[2] - LimitVals[1]);
            }
            else if (days < LimitVals[3] - 1)
            {
                p = 0.75f + (days - LimitVals[2] + 1) * 0.25f / (LimitVals[3] - LimitVals[2]);
            }
            else
            {
                p = 1;
            }
        }

        // A box is colored once p reaches its quarter, and the fourth only at exactly 1. The
        // current normalSprite set in InitializeComponent is passed back in, so only its last
        // character changes.
        if (p < 0.25)
        {
            SetButtonIcon(m_BoxItem1, m_BoxItem1.normalSprite, true);
        }
        else
        {
            SetButtonIcon(m_BoxItem1, m_BoxItem1.normalSprite, false);
        }
        if (p < 0.5)
        {
            SetButtonIcon(m_BoxItem2, m_BoxItem2.normalSprite, true);
        }
        else
        {
            SetButtonIcon(m_BoxItem2, m_BoxItem2.normalSprite, false);
        }
        if (p < 0.75)
        {
            SetButtonIcon(m_BoxItem3, m_BoxItem3.normalSprite, true);
        }
        else
        {
            SetButtonIcon(m_BoxItem3, m_BoxItem3.normalSprite, false);
        }
        if (p < 1)
        {
            SetButtonIcon(m_BoxItem4, m_BoxItem4.normalSprite, true);
        }
        else
        {
            SetButtonIcon(m_BoxItem4, m_BoxItem4.normalSprite, false);
        }
        // Effects play only for quarters crossed upward since the saved value. The new value is
        // saved only when it rises, so a lower value never replays an effect.
        if (lastp < p)
        {
            if (lastp < 0.25 && p >= 0.25)
            {
                ShowButtonTeXiao(m_BoxItem1);
            }
            if (lastp < 0.5 && p >= 0.5)
            {
                ShowButtonTeXiao(m_BoxItem2);
            }
            if (lastp < 0.75 && p >= 0.75)
            {
                ShowButtonTeXiao(m_BoxItem3);
            }
            if (lastp < 1 && p == 1)
            {
                ShowButtonTeXiao(m_BoxItem4);
            }

            PlayerPrefs.SetFloat("BinFenPoint" + Global.Data.roleData.RoleID, p);
            PlayerPrefs.Save();
        }
        m_TMSlider.value = p;
    }
    protected override void OnUILoadFinish(bool bSuccess)
    {

    }
}
