/*
 * Shows one red packet in one of two panels: a closed panel with the sender and a grab button, or
 * an opened panel with the picked amount, progress and the list of pickers. OnUILoadFinish caches
 * the widgets and hides both panels. ShowCloseItem or ShowOpenItem then fills one panel from
 * server data, but stops at a hint on a cross-server map. ShowOpenItem records the packet as
 * picked, sets isPrivate and refreshes the red packet list window if it is open. Close then uses
 * isPrivate and the packet type to drop the packet ID and update the chat red-point tips.
 */
#region namespace

using System;
using System.Collections.Generic;
using Server.Data;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using AldaRix.GameEngine;
using AldaRix.GameFramework;
using UnityEngine;
using AldaRix.GameFramework.Logic;

#endregion

public class RedBagItemUILogic : TMUIBase
{
    #region FieldName

    protected const string n_ClosePanel = "ClosePanel";
    protected const string n_OpenPanel = "OpenPanel";
    protected const string n_RedBagItem = "RedBagItem";
    protected const string n_OnClickClose = "OnClickClose";
    protected const string n_CloseBtnLabel = "CloseBtnLabel";
    protected const string n_CloseBtnName = "CloseBtnName";
    protected const string n_CloseRoleLevel = "CloseRoleLevel";
    protected const string n_BtnState = "BtnState";
    protected const string n_CloseRoleVIP = "CloseRoleVIP";
    protected const string n_BtnRob = "BtnRob";
    protected const string n_CloseRole = "CloseRole";
    protected const string n_CloseRoleIcon = "CloseRoleIcon";
    protected const string n_alreadyType = "alreadyType";
    protected const string n_TotalType = "TotalType";
    protected const string n_OpenLabelPass = "OpenLabelPass";
    protected const string n_OpenLabelGet = "OpenLabelGet";
    protected const string n_OpenRoleLevel = "OpenRoleLevel";
    protected const string n_OpenRoleVIP = "OpenRoleVIP";
    protected const string n_OpenBtnName = "OpenBtnName";
    protected const string n_OpenBtnLabel = "OpenBtnLabel";
    protected const string n_alreadyLabel = "alreadyLabel";
    protected const string n_TotalLabel = "TotalLabel";
    protected const string n_Finish = "Finish";
    protected const string n_Total = "Total";
    protected const string n_ItemGrid = "ItemGrid";
    protected const string n_OpenRoleIcon = "OpenRoleIcon";
    protected const string n_moneyType = "moneyType";
    protected const string n_ItemRoleFrame = "ItemRoleFrame";
    protected const string n_line = "line";
    protected const string n_fine = "fine";
    protected const string n_name = "name";
    protected const string n_moneyLabel = "moneyLabel";
    protected const string n_ItemRoleVIP = "ItemRoleVIP";
    protected const string n_ItemRoleLevel = "ItemRoleLevel";
    protected const string n_ItemRoleIcon = "ItemRoleIcon";

    #endregion

    #region FieldDefine

    protected GameObject m_ClosePanel;
    protected GameObject m_OpenPanel;
    protected GameObject m_RedBagItem;
    protected GameObject m_OnClickClose;
    protected UILabel m_CloseBtnLabel;
    protected UILabel m_CloseBtnName;
    protected UILabel m_CloseRoleLevel;
    protected UILabel m_BtnState;
    protected UILabel m_CloseRoleVIP;
    protected TMButton m_BtnRob;
    protected GameObject m_CloseRole;
    protected ShowNetImage m_CloseRoleIcon;
    protected UISprite m_alreadyType;
    protected UISprite m_TotalType;
    protected UILabel m_OpenLabelPass;
    protected UILabel m_OpenLabelGet;
    protected UILabel m_OpenRoleLevel;
    protected UILabel m_OpenRoleVIP;
    protected UILabel m_OpenBtnName;
    protected UILabel m_OpenBtnLabel;
    protected UILabel m_TotalLabel;
    protected UILabel m_alreadyLabel;
    protected GameObject m_Finish;
    protected GameObject m_Total;
    protected UIGrid m_ItemGrid;
    protected ShowNetImage m_OpenRoleIcon;
    protected UISprite m_moneyType;
    protected UISprite m_ItemRoleFrame;
    protected UISprite m_line;
    protected UISprite m_fine;
    protected UILabel m_name;
    protected UILabel m_moneyLabel;
    protected UILabel m_ItemRoleVIP;
    protected UILabel m_ItemRoleLevel;
    protected ShowNetImage m_ItemRoleIcon;
   

    #endregion

    
    /// <summary>
    /// Set by both Show methods and read by the grab button and Close; holds the packet shown most
    /// recently.
    /// </summary>
    private long curRedBagID;
    /// <summary>
    /// Packet type from the server data; Close maps 1, 2 and any other positive value to the world,
    /// faction and private chat tips, and leaves the tips alone when it is zero or less.
    /// </summary>
    private int curRedBagType;

    /// <summary>
    /// -1 until ShowOpenItem runs, and ShowCloseItem resets it to -1; ShowOpenItem sets 0 for a
    /// type 3 packet sent by the current player, otherwise 1. Close drops the packet ID only when
    /// it is above 0.
    /// </summary>
    int isPrivate = -1;

    public long CurRedBagID
    {
        get { return curRedBagID; }
        set { curRedBagID = value; }
    }

    public override void Open()
    {
        if (isOpen())
            Close();

        m_bIsFullScreenUI = false;
        base.Open();

        LoadUIByPath(UIConst.UI_REDBAGITEM_PATH);

        OpenForm();
    }

    public override void Close()
    {
        // This work only happens while the opened panel is showing, so closing from the closed
        // panel leaves the packet ID and the tips as they were.
        if (m_OpenPanel.activeSelf)
        {
            if(isPrivate > 0)
                RedBagUILogic.RedPacketDic.RemoveRedBagID(CurRedBagID);

            if (curRedBagType > 0)
            {
                //发送红包界面红点提示
                if (curRedBagType == 1)
                {
                    // Each branch asks whether packets of that type still need a red point and
                    // sets the matching chat tip to that answer.
                    bool isRedpoint = RedBagUILogic.RedPacketDic.IsRedPointBtType(1);
                    ActivityTipManager.SetActivityTipItemActive(ActivityTipTypes.ChatWorld, isRedpoint);
                }
                else if (curRedBagType == 2)
                {
                    bool isRedpoint = RedBagUILogic.RedPacketDic.IsRedPointBtType(2);
                    ActivityTipManager.SetActivityTipItemActive(ActivityTipTypes.ChatFaction, isRedpoint);
                }
                else
                {
                    bool isRedpoint = RedBagUILogic.RedPacketDic.IsRedPointBtType(3);
                    ActivityTipManager.SetActivityTipItemActive(ActivityTipTypes.ChatPrivate, isRedpoint);
                }
            }
        }
        base.Close();
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_RedBagItemUI;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        // Five below the top level, which the reconnection window uses, so the reconnection dialog
        // ranks above this window.
        return E_UIWindow_Level.E_UIWindow_Level_MaxLevel - 5;
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        m_ClosePanel = GetGameObject(n_ClosePanel);
        m_OpenPanel = GetGameObject(n_OpenPanel);
        m_RedBagItem = GetGameObject(n_RedBagItem);
        m_OnClickClose = GetGameObject(n_OnClickClose);
        // Assigning onClick replaces any earlier handler, so a reload does not stack Close calls.
        UIEventListener.Get(m_OnClickClose).onClick = (GameObject e) =>
            {
                //关闭Panel
                Close();
            };
        m_CloseBtnLabel = GetLabel(n_CloseBtnLabel, m_ClosePanel);
        m_CloseBtnName = GetLabel(n_CloseBtnName, m_ClosePanel);
        m_CloseRoleLevel = GetLabel(n_CloseRoleLevel, m_ClosePanel);
        m_BtnState = GetLabel(n_BtnState, m_ClosePanel);
        m_CloseRoleVIP = GetLabel(n_CloseRoleVIP, m_ClosePanel);
        m_BtnRob = GetTMButton(n_BtnRob, m_ClosePanel);
        m_CloseRole = GetGameObject(n_CloseRole, m_ClosePanel);
        m_CloseRoleIcon = GetNetImage(n_CloseRoleIcon, m_ClosePanel);

        m_alreadyType = GetSprite(n_alreadyType, m_OpenPanel);
        m_TotalType = GetSprite(n_TotalType, m_OpenPanel);
        m_OpenLabelPass = GetLabel(n_OpenLabelPass, m_OpenPanel);
        m_OpenLabelGet = GetLabel(n_OpenLabelGet, m_OpenPanel);
        m_OpenRoleLevel = GetLabel(n_OpenRoleLevel, m_OpenPanel);
        m_OpenRoleVIP = GetLabel(n_OpenRoleVIP, m_OpenPanel);
        m_OpenBtnName = GetLabel(n_OpenBtnName, m_OpenPanel);
        m_OpenBtnLabel = GetLabel(n_OpenBtnLabel, m_OpenPanel);
        m_TotalLabel = GetLabel(n_TotalLabel, m_OpenPanel);
        m_alreadyLabel = GetLabel(n_alreadyLabel, m_OpenPanel);
        m_Finish = GetGameObject(n_Finish, m_OpenPanel);
        m_Total = GetGameObject(n_Total, m_OpenPanel);
        m_ItemGrid = GetGrid(n_ItemGrid, m_OpenPanel);
        m_OpenRoleIcon = GetNetImage(n_OpenRoleIcon, m_OpenPanel);

        // Both panels stay hidden until a Show method picks one.
        m_ClosePanel.SetActive(false);
        m_OpenPanel.SetActive(false);

        //--资源加载完成后设置红包buf边框的spriteName，兼容历史数据
        NetAtlasManagerEx.SetAtlasAndSprite(m_RedBagItem.transform.FindChild(n_fine).gameObject, "local_Atlas", "ShouQiZuiJia");
        NetAtlasManagerEx.SetAtlasAndSprite(m_BtnRob.gameObject, "local_Atlas", "button_qiang");
    }

    /// <summary>
    /// Reads m_OpenBtnLabel, m_OpenPanel, m_CloseRole and m_ClosePanel, so those widgets must
    /// already be cached when this runs.
    /// </summary>
    protected override void InitializeComponent_Local()
    {
        //--资源加载完成后调整红包部分显示问题
        m_OpenBtnLabel.transform.Find("BtnFrame").GetComponent<UISprite>().height = 70;
        m_OpenBtnLabel.transform.Find("BtnFrame").localPosition = new Vector3(0, -62, 0);
        m_OpenPanel.transform.Find("RedBagItemBg").GetComponent<ShowNetImage>().MakePixelPerfect = false;
        m_OpenPanel.transform.Find("RedBagItemBg").GetComponent<UITexture>().width = 610;
        m_CloseRole.transform.localPosition = new Vector3(10, -120, 0);
        m_ClosePanel.transform.Find("BtnFrame").GetComponent<UISprite>().height = 70;
    }

    public void ShowCloseItem(RedPacketLookUpData data)
    {
        if (data == null)
        {
            Close();
            return;
        }

        // Stored before the cross-server check, so Close refers to this packet even when the
        // method stops at the hint.
        this.CurRedBagID = data.RedPacketId;

        //--屏蔽限制跨服
        if (Global.isKuaFuMap(-1))
        {
            Super.HintMainText(TMLocalization.Get("STR_SHENYUANSHIJIEZHONGWU255"), 0, MainHintLogic.HintIconType.Goods,-1,-1);
            return;
        }

        if (data.RedPacket != null)
        {
            m_CloseBtnLabel.text = TMLocalization.Get(data.RedPacket.LuckyTxt);
            curRedBagType = data.RedPacket.RedPacketType;
        }       

        isPrivate = -1;
        if (data.RoleData != null)
        {
            MUDebug.LogError("data.RoleData.HeadURL："+ data.RoleData.HeadURL);
            // A RoleId of zero or less gets the fixed red packet image instead of a player head.
            if (data.RoleData.RoleId > 0)
            {
                SetHeadIconTex(m_CloseRoleIcon.gameObject, (Occupation)data.RoleData.Occupation, data.RoleData.UserID, data.RoleData.HeadURL, 80, 80, 5);
            }
            else
            {
                m_CloseRoleIcon.URL = "NetImages/GameRes/MU2ImagesNew/RedBag/HongBao_MU.png";
            }
               
            m_CloseBtnName.text = string.Format(TMLocalization.Get("STR_DEHONGBAO302"), TMLocalization.Get(data.RoleData.RoleName));
            if (data.RoleData.RoleVIP > 0)
                m_CloseRoleVIP.text = string.Format("v{0}", data.RoleData.RoleVIP);
            else
                m_CloseRoleVIP.text = string.Empty;

            // The level is shown only for a real role with a positive level.
            if (data.RoleData.RoleId > 0 && data.RoleData.RoleLevel > 0)
                m_CloseRoleLevel.text = Global.SetLevel(data.RoleData.RoleLevel);
            else
                m_CloseRoleLevel.text = string.Empty;
        }

        // Assigning replaces the previous handler, so a click grabs whatever packet CurRedBagID
        // holds at click time; the closed panel hides right after the command is sent.
        m_BtnRob.MouseLeftButtonUp = (GameObject obj) =>
            {
                //点击领取红包
                GameInstance.Game.SpriteOpenHongBaoCmd(CurRedBagID, 2);
                m_ClosePanel.SetActive(false);
            };

        m_ClosePanel.SetActive(true);
        m_OpenPanel.SetActive(false);
    }

    public void ShowOpenItem(RedPacketPickData data)
    {
        if (data == null)
        {
            Close();
            return;
        }

        //--屏蔽限制跨服
        if (Global.isKuaFuMap(-1))
        {
            Super.HintMainText(TMLocalization.Get("STR_SHENYUANSHIJIEZHONGWU255"), 0, MainHintLogic.HintIconType.Goods,-1,-1);
            return;
        }

        // The currency type defaults to 1 when no packet details arrive; it picks the icons here
        // and in the picker list.
        int NumType = 1;
        if (data.PacketData != null)
        {
            if (data.PacketData.RedPacket != null)
            {
                CurRedBagID = data.PacketData.PacketId;
                // The shared picked list is created on first use, and each positive packet ID is
                // added only once.
                if (RedBagUILogic.RedPacketDic.HadPickedList == null)
                    RedBagUILogic.RedPacketDic.HadPickedList = new List<long>();
                if (CurRedBagID > 0 && !RedBagUILogic.RedPacketDic.HadPickedList.Contains(CurRedBagID))
                    RedBagUILogic.RedPacketDic.HadPickedList.Add(CurRedBagID);

                curRedBagType = data.PacketData.RedPacket.RedPacketType;

                NumType = data.PacketData.RedPacket.MoneyType;
                m_OpenBtnLabel.text = TMLocalization.Get(data.PacketData.RedPacket.LuckyTxt);
                // The format receives picks so far and the packet count, e.g. 3 and 10.
                m_OpenLabelGet.text = string.Format(TMLocalization.Get("STR_YILINGQUGEGONG303"), data.PacketData.HadPickedTimes, data.PacketData.RedPacket.PacketCount);
                //发送红包界面图标赋值，根据货币种类显示图标
                m_alreadyType.spriteName = UIHelper.GetCurrencyAtlasSpriteName(NumType);
                m_TotalType.spriteName = UIHelper.GetCurrencyAtlasSpriteName(NumType);

                // Money picked over the total, each passed through GetNumberString; outside ina
                // and en, 56789 over 123456789 becomes 5.6 with the WAN string over 1.2 with the
                // YI string.
                m_alreadyLabel.text = string.Format("{0}/{1}", GetNumberString(data.PacketData.HadPickedMoneyCount),GetNumberString(data.PacketData.RedPacket.TotalMoneyCount));
            }
            if (data.PacketData.RoleData != null)
            {
                RolePacketBaseData roledata = data.PacketData.RoleData;
                if (roledata.RoleName != null)
                {
                    // The name is localized in place on the server data object, so anything
                    // reading this object afterwards sees the localized name.
                    roledata.RoleName = TMLocalization.Get(roledata.RoleName);
                }

                if (roledata.RoleId > 0)
                {
                    SetHeadIconTex(m_OpenRoleIcon.gameObject, (Occupation)roledata.Occupation, roledata.UserID,roledata.HeadURL, 80, 80, 5);
                }
                else
                {
                    m_OpenRoleIcon.URL = "NetImages/GameRes/MU2ImagesNew/RedBag/HongBao_MU.png";
                }
                m_OpenBtnName.text = string.Format(TMLocalization.Get("STR_DEHONGBAO302"), TMLocalization.Get(roledata.RoleName));
                if (roledata.RoleVIP > 0)
                    m_OpenRoleVIP.text = string.Format("v{0}", roledata.RoleVIP);
                else
                    m_OpenRoleVIP.text = string.Empty;
                if (roledata.RoleId > 0 && roledata.RoleLevel > 0)
                    m_OpenRoleLevel.text = Global.SetLevel(roledata.RoleLevel);
                else
                    m_OpenRoleLevel.text = string.Empty;
            }

            RedPacketData redPacket = data.PacketData;

            bool isRunTime = false;
            // True once the number of picks has reached the packet count.
            bool isNoNumTimes = (redPacket.RedPacket != null && redPacket.HadPickedTimes >= redPacket.RedPacket.PacketCount);

            // 0 marks the current player's own private packet, type 3 sent by this role; any other
            // packet gets 1.
            this.isPrivate = (redPacket != null && redPacket.RedPacket != null && redPacket.RedPacket.RedPacketType == 3 
                && redPacket.RoleData.RoleId > 0 && Global.Data != null && Global.Data.roleData != null && redPacket.RoleData.RoleId == Global.Data.roleData.RoleID)
                ? 0 : 1;

            // Both times must be strings that DateTime.Parse accepts, or it throws a
            // FormatException.
            System.DateTime time1 = System.DateTime.Parse(redPacket.SendPacketTime);
            System.DateTime time2 = System.DateTime.Parse(redPacket.EndPacketTime);
            System.DateTime time3 = Global.GetCorrectDateTime();

            // The window is inclusive: with send at 10:00, end at 11:00 and a corrected now of
            // 11:00, the packet still counts as running.
            if (time3.Ticks >= time1.Ticks && time3.Ticks <= time2.Ticks)
            {
                isRunTime = true;
            }
            if (!isRunTime)
            {
                //红包时间过期
                m_OpenLabelPass.text = TMLocalization.Get("STR_GAIHONGBAOCHAOGUOXIAO33");
                m_OpenLabelPass.gameObject.SetActive(true);
                m_Total.SetActive(false);
                m_Finish.SetActive(false);
            }
            else
            {
                //红包时间未过期
                m_OpenLabelPass.gameObject.SetActive(false);

                // For the player's own private packet, the waiting text shows only while nobody
                // has picked. If picks have run out and this player got nothing, Finish shows.
                // Otherwise the player's own amount shows.
                if (data.RoleMyData != null)
                {
                    //自己抢过红包
                    if (isPrivate == 0)
                    {
                        m_OpenLabelPass.text = (data.RoleDataList == null || data.RoleDataList.Count <= 0) ? TMLocalization.Get("STR_DENGDAIDUIFANGLINGQU10"):string.Empty;
                        m_OpenLabelPass.gameObject.SetActive(true);
                        m_Total.SetActive(false);
                        m_Finish.SetActive(false);
                    }
                    else if (isNoNumTimes && data.RoleMyData.PickMoneyCount <= 0)
                    {
                        //领取次数已经达到上限
                        m_OpenLabelPass.gameObject.SetActive(false);
                        m_Total.SetActive(false);
                        m_Finish.SetActive(true);
                    }
                    else
                    {
                        // Uses the plain ToString, unlike the shortened amounts elsewhere in this
                        // window.
                        m_TotalLabel.text = data.RoleMyData.PickMoneyCount.ToString();
                        m_Total.SetActive(true);
                        m_OpenLabelPass.gameObject.SetActive(false);
                        m_Finish.SetActive(false);
                    }
                }
                else
                {
                    //自己没有领取过红包
                    m_OpenLabelPass.gameObject.SetActive(false);
                    // With no record for this player, the Finish marker shows, the same as when
                    // picks ran out.
                    m_Total.SetActive(false);
                    m_Finish.SetActive(true);
                }
            }
           
        }
        // The picker list is refreshed only when the server sends one; otherwise the grid keeps
        // its previous rows.
        if (data.RoleDataList != null)
        {
            RefreshList(data.RoleDataList, NumType);
        }

        RedBagUILogic uiLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_RedBagUI) as RedBagUILogic;
        // Tells the open list window about this packet and passes whether it is the player's own
        // private packet.
        if (uiLogic != null && uiLogic.isOpen())
            uiLogic.RefreshItem(CurRedBagID, isPrivate == 0);

        m_ClosePanel.SetActive(false);
        m_OpenPanel.SetActive(true);
    }

    /// <summary>
    /// Reuses existing grid rows before cloning more from the m_RedBagItem template. With 3 rows
    /// and 5 entries, rows 0 to 2 are reused and 2 are added; with 5 rows and 2 entries, rows 2 to
    /// 4 stay hidden. Every entry must be non-null, since RefreshItem reads it without a check.
    /// </summary>
    public void RefreshList(List<RedPacketPickBaseData> RoleDataList, int type)
    {
        int count = m_ItemGrid.transform.childCount;
        for (int i = 0; i < count; i++)
        {
            m_ItemGrid.transform.GetChild(i).gameObject.SetActive(false);
        }


        for (int i = 0; i < RoleDataList.Count; i++)
        {
            GameObject obj = null;
            if (i < count)
            {
                obj = m_ItemGrid.transform.GetChild(i).gameObject;             
            }
            else
            {
                obj = NGUITools.AddChild(m_ItemGrid.gameObject, m_RedBagItem);
            }

            obj.SetActive(true);
            // Only the last entry passes true, which hides its divider line.
            RefreshItem(obj, RoleDataList[i], type, i== RoleDataList.Count -1);
        }
        // Asks the grid to lay out the shown rows again.
        m_ItemGrid.repositionNow = true;
    }

    /// <summary>
    /// Looks up the row's widgets into the shared fields on every call, so after RefreshList those
    /// fields point at the last row.
    /// </summary>
    void RefreshItem(GameObject item, RedPacketPickBaseData rpd = null, int type = 1, bool isLast = false)
    {       

        m_moneyType = GetSprite(n_moneyType, item);
        m_ItemRoleFrame = GetSprite(n_ItemRoleFrame, item);
        m_line = GetSprite(n_line, item);
        m_fine = GetSprite(n_fine, item);
        //--资源加载完成后设置红包buf边框的spriteName，兼容历史数据
        NetAtlasManagerEx.SetAtlasAndSprite(m_fine.gameObject, "local_Atlas", "ShouQiZuiJia");
        
        m_name = GetLabel(n_name, item);
        m_moneyLabel = GetLabel(n_moneyLabel, item);
        m_ItemRoleVIP = GetLabel(n_ItemRoleVIP, item);
        m_ItemRoleLevel = GetLabel(n_ItemRoleLevel, item);
        m_ItemRoleIcon = GetNetImage(n_ItemRoleIcon, item);
        
        if (rpd.RoleData != null)
        {
            RolePacketBaseData data = rpd.RoleData;

            if (m_ItemRoleIcon != null)
            {
                SetHeadIconTex(m_ItemRoleIcon.gameObject, (Occupation)data.Occupation, data.UserID,data.HeadURL, 80, 80, 5);
            }

            m_name.text = data.RoleName;
            if (data.RoleVIP > 0)
                m_ItemRoleVIP.text = string.Format("v{0}", data.RoleVIP);
            else
                m_ItemRoleVIP.text = string.Empty;
            m_ItemRoleLevel.text = Global.SetLevel(data.RoleLevel);
        }
        //发送红包界面图标赋值，根据货币种类显示图标

        m_moneyType.spriteName = UIHelper.GetCurrencyAtlasSpriteName(type);
        // An IsBest value above 0 shows the best-pick marker.
        m_fine.gameObject.SetActive(rpd.IsBest > 0);
        m_line.gameObject.SetActive(!isLast);
        // The amount text is only written when positive; otherwise a reused row keeps its earlier
        // text.
        if (rpd.PickMoneyCount > 0)
            m_moneyLabel.text = GetNumberString(rpd.PickMoneyCount);
          
    }

    string GetNumberString(long num)
    {
        // Narrows the value to int and uses the int overload.
        return GetNumberString((int)num);
    }

    /// <summary>
    /// Shortens amounts outside ina and en. Below 1000 the plain number is shown. From 1000, num /
    /// 1000 times 0.1 goes to STR_SHULIANG_WAN, so 56789 gives 56, then 5.6. From 10000000, num /
    /// 10000000 times 0.1 goes to STR_SHULIANG_YI, so 123456789 gives 12, then 1.2. Integer
    /// division drops remainders, so 1999 gives 0.1.
    /// </summary>
    string GetNumberString(int num)
    {
        // The languages ina and en always get the plain digits.
        if (TMLocalization.CurLanguage == "ina" || TMLocalization.CurLanguage == "en")
        {
            return num.ToString();
        }

        string result = string.Empty;
        int num2 = num / 10000 /1000;

        int num1 = num / 1000;
        double num3 = 0;
        if (num2 >= 1)
        {
            num3 = num2 * 0.1;
            result = string.Format(TMLocalization.Get("STR_SHULIANG_YI"), num3);
        }
        else if (num1 >= 1)
        {
            num3 = num1 * 0.1;
            result = string.Format(TMLocalization.Get("STR_SHULIANG_WAN"), num3);
        }
        else
        {
            result = num.ToString();
        }

        return result;
    }
}
