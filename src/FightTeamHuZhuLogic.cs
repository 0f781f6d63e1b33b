/*
 * Full-screen window that lists faction members' luck values for sharing. InitializeComponent
 * binds widgets and asks the server for share data, and GetShareDataList rebuilds the grid with
 * one FightTeamHuZhuItem cloned from the RoleItem template per entry. RefreshYunShiState updates
 * the share counter and re-evaluates every row's buttons. The static Instance is set when loading
 * finishes and cleared on Close. CanShareYunShi compares the role's integer parameter at index 54
 * with the configured YunShiShareTimes limit.
 */
using System.Collections.Generic;
using UnityEngine;
using AldaRix.Common;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using Server.Data;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.GameCore;

public class FightTeamHuZhuLogic : TMUIBase
{
    /// <summary>
    /// Child object names looked up in InitializeComponent; they must match the loaded UI.
    /// </summary>
    protected const string n_Btn_change = "Btn_change";
    protected const string n_Btn_TeamList = "Btn_TeamList";
    protected const string n_CloseBg = "CloseBg";
    protected const string n_lblLeft = "lblLeft";
    protected const string n_lblRight = "lblRight";
    protected const string n_RefreshContent = "RefreshContent";
    protected const string n_LvBtn = "LvBtn";
    protected const string n_TeamRolesUI = "TeamRolesUI";
    protected const string n_RoleItem = "RoleItem";
    protected const string n_newRenWu = "newRenWu";
    protected const string n_RolesGrid = "RolesGrid";



    /// <summary>
    /// Set in OnUILoadFinish and cleared in Close, so it is null before loading finishes and after
    /// the window closes.
    /// </summary>
    public static FightTeamHuZhuLogic Instance;

    protected TMButton m_Btn_change;

    protected TMButton m_Btn_TeamList;

    protected UISprite m_CloseBg;

    protected UILabel m_lblLeft;

    protected UILabel m_lblRight;

    protected UILabel m_RefreshContent;

    protected UIToggle m_LvBtn;

    protected GameObject m_TeamRolesUI;

    protected GameObject m_RoleItem;

    protected GameObject m_newRenWu;

    protected UIGrid m_RolesGrid;

    /// <summary>
    /// -1 marks "not loaded"; the getter re-reads the config while the value is 0 or below, so a
    /// non-positive config value is fetched again on every access.
    /// </summary>
    private static int _YunShiShareTimes = -1;
    public static int YunShiShareTimes
    {
        get
        {
            if (_YunShiShareTimes <= 0)
            {
                _YunShiShareTimes = ConfigSystemParam.GetSystemParamIntNumByName("YunShiShareTimes");
            }
            return _YunShiShareTimes;
        }
    }

    /// <summary>
    /// Rebuilt by each GetShareDataList call; RefreshYunShiState walks the grid's children instead
    /// of this list.
    /// </summary>
    private List<FightTeamHuZhuItem> itemList;

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindow_FightTeamHuZhu;
    }

    /// <summary>
    /// As with other windows, an open instance is closed first so the layout is reloaded.
    /// </summary>
    public override void Open()
    {
        m_bIsFullScreenUI = true;
        if (isOpen())
        {
            this.Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_FightHuZhu_PATH);
        OpenForm();
    }

    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        if (!bSuccess)
        {
            Close();
            return;
        }



        m_Btn_change = GetTMButton(n_Btn_change);

        m_Btn_TeamList = GetTMButton(n_Btn_TeamList);

        m_CloseBg = GetSprite(n_CloseBg);

        m_lblLeft = GetLabel(n_lblLeft);

        m_lblRight = GetLabel(n_lblRight);

        m_RefreshContent = GetLabel(n_RefreshContent);

        m_LvBtn = GetToggle(n_LvBtn);

        m_TeamRolesUI = GetGameObject(n_TeamRolesUI);

        m_RoleItem = GetGameObject(n_RoleItem);

        m_newRenWu = GetGameObject(n_newRenWu);

        m_RolesGrid = GetGrid(n_RolesGrid);

        GameInstance.Game.SpriteGetBangHuiYunShiShareData();

        m_lblRight.transform.GetChild(0).GetComponent<UILabel>().text = string.Format("{0}/{1}", Global.Data.roleData.RoleCommonUseIntPamams[54], YunShiShareTimes);
    }


    /// <summary>
    /// Places the change button at a fixed local position.
    /// </summary>
    protected override void InitializeComponent_Local()
    {
        m_Btn_change.transform.localPosition = new Vector3(-180, -596, 0);
    }

    /// <summary>
    /// Sharing is allowed while the stored count is below the limit: a count of 2 with a limit of 3
    /// allows it, and 3 does not.
    /// </summary>
    public static bool CanShareYunShi()
    {
        int count = Global.Data.roleData.RoleCommonUseIntPamams[54];
        return count < YunShiShareTimes;
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        // Instance is published only once the UI has loaded, not when Open is called.
        Instance = this;

        m_Btn_change.MouseLeftButtonUp = OnBtn_changeClick;
        m_Btn_TeamList.MouseLeftButtonUp = OnBtn_TeamListClick;
        // The change button is hidden when changing is not allowed, and nothing in this class
        // shows it again.
        if (!FightTeamJinRiYunShiLogic.CanChangeYunShi())
        {
            m_Btn_change.gameObject.SetActive(false);
        }
        // The left label is written only when the role's luck ID has a config row.
        GeRenYunShiVO vo = ConfigVO<GeRenYunShiVO>.Instance.GetData(RoleDataHelper.GetRoleCommonUseIntParams(RoleCommonUseIntParamsIndexs.TodayYunShi));
        if (vo != null)
        {
            m_lblLeft.transform.GetChild(0).GetComponent<UILabel>().text = string.Format("[{0}]{1}[-]", GoodsManager.GetGoodsQualityColor(vo.PinZhi), vo.Name);
        }
    }

    private void OnBtn_changeClick(GameObject go)
    {
        FightTeamJinRiYunShiLogic.OpenChangeYunShiUI(go);
    }

    private void OnBtn_TeamListClick(GameObject go)
    {
        // The counter is redrawn from the local value right away, before the requested data
        // returns.
        GameInstance.Game.SpriteGetBangHuiYunShiShareData();
        m_lblRight.transform.GetChild(0).GetComponent<UILabel>().text = string.Format("{0}/{1}", Global.Data.roleData.RoleCommonUseIntPamams[54], YunShiShareTimes);
    }

    public void GetShareDataList(List<BangHuiRoleLuckShareData> list)
    {
        // Old rows are cleared first, so a null or empty list leaves an empty grid and skips the
        // reposition and label update.
        m_RolesGrid.Clear();
        if (null != itemList)
        {
            itemList.Clear();
        }
        else
        {
            itemList = new List<FightTeamHuZhuItem>();
        }

        if (null == list || list.Count == 0)
        {
            return;
        }

        for (int i = 0; i < list.Count; i++)
        {
            FightTeamHuZhuItem item = AddZhanMengItem(list[i]);
            if (item != null)
            {
                itemList.Add(item);
            }
        }

        // Repositioning once after every row is added lays out the grid a single time.
        m_RolesGrid.Reposition();

        GeRenYunShiVO vo = ConfigVO<GeRenYunShiVO>.Instance.GetData(RoleDataHelper.GetRoleCommonUseIntParams(RoleCommonUseIntParamsIndexs.TodayYunShi));
        if (vo != null)
        {
            m_lblLeft.transform.GetChild(0).GetComponent<UILabel>().text = string.Format("[{0}]{1}[-]", GoodsManager.GetGoodsQualityColor(vo.PinZhi), vo.Name);
        }
    }

    public void RefreshYunShi()
    {
        GeRenYunShiVO vo = ConfigVO<GeRenYunShiVO>.Instance.GetData(RoleDataHelper.GetRoleCommonUseIntParams(RoleCommonUseIntParamsIndexs.TodayYunShi));
        if (vo != null)
        {
            m_lblLeft.transform.GetChild(0).GetComponent<UILabel>().text = string.Format("[{0}]{1}[-]", GoodsManager.GetGoodsQualityColor(vo.PinZhi), vo.Name);
        }
    }

    /// <summary>
    /// Without a supplied object, the RoleItem template is cloned under the grid and the clone is
    /// activated explicitly.
    /// </summary>
    private FightTeamHuZhuItem AddZhanMengItem(BangHuiRoleLuckShareData data, GameObject newObj = null)
    {
        if (null == newObj)
        {
            newObj = NGUITools.AddChild(m_RolesGrid.gameObject, m_RoleItem);
        }

        newObj.SetActive(true);
        FightTeamHuZhuItem scrip = newObj.GetComponent<FightTeamHuZhuItem>();
        scrip.data = data;
        scrip.Lbl_PlayerName.text = data.RoleName;
        scrip.Lbl_PlayerZhanLi.text = data.BangHuiMemberCombatForce.ToString();
        scrip.Lbl_PlayerLevel.text = Global.SetLevel(data.Level, true, true);
        scrip.SetVipLabel(data.VIPExp);

        // The head icon is requested at 80 by 80 from the original occupation, openid and icon
        // URL.
        SetHeadIconTex(scrip.IconImg.gameObject, Global.CalcOriginalOccupationID(data.Occupation), data.openid, data.headIconURL, 80, 80);
        scrip.occImg.ShowImage(TouXianUILogic.GetZhiYeTitleTextureName(data.Occupation, data.ZhuanZhiLv));

        // Without a config row for the member's luck ID, the row keeps the template's luck text.
        GeRenYunShiVO vo = ConfigVO<GeRenYunShiVO>.Instance.GetData(data.YunShi);
        if (vo != null)
        {
            scrip.yunShi.text = string.Format("[{0}]{1}[-]", GoodsManager.GetGoodsQualityColor(vo.PinZhi), vo.Name);
        }

        // Marks the row that belongs to the local role.
        scrip.IsMe.SetActive(Global.Data.RoleID == data.RoleID);

        // SetBtnState runs last because it reads data, which was assigned above.
        scrip.SetBtnState();
        return scrip;
    }

    public void RefreshYunShiState()
    {
        m_lblRight.transform.GetChild(0).GetComponent<UILabel>().text = string.Format("{0}/{1}", Global.Data.roleData.RoleCommonUseIntPamams[54], YunShiShareTimes);
        // An empty grid needs no button refresh, but the counter above is still updated.
        if (0 == m_RolesGrid.transform.childCount)
        {
            return;
        }

        for (int i = 0; i < m_RolesGrid.transform.childCount; i++)
        {
            FightTeamHuZhuItem item = m_RolesGrid.transform.GetChild(i).GetComponent<FightTeamHuZhuItem>();
            // Unity's bool conversion skips children without the component as well as destroyed
            // ones.
            if (item)
            {
                item.SetBtnState();
            }
        }
    }

    public override void Close()
    {
        // Instance is cleared before the base close, so other code sees no instance from this
        // point on.
        Instance = null;
        base.Close();
    }
}
