/*
 * A full-screen wing infusion window. RefreshUI reads the role's infusion value and the config row
 * for the current wing. It then shows value/max, the material and gold cost of one infusion, and
 * one cloned row for each bonus attribute. SendZhuLing sends command 736 only while isZhuLingLock
 * is false, then sets the lock. This class never clears the lock, so the next send waits until it
 * is reset elsewhere. While auto mode is on, each RefreshUI tries to send the next request, which
 * is how auto infusion keeps going until Close turns it off.
 */
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;

/// <summary>
/// 注灵(翅膀铸灵): 铸灵值和翅膀这一阶的上限, 这一阶的属性(铸灵表 NewZhuLing.xml 按翅膀阶数, 一种一行, 以属性ID为名),
/// 一次铸灵的材料和金币; 铸灵按钮铸一次, 自动按钮一直铸到出错
/// </summary>
public class ZhuLingUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";
    private const string n_ZhuLingValue_Lbl = "ZhuLingValue_Lbl";
    private const string n_NeedGoods_Lbl = "NeedGoods_Lbl";
    private const string n_CostMoney_Lbl = "CostMoney_Lbl";
    private const string n_AttrGrid = "AttrGrid";
    private const string n_AttrItem = "AttrItem";
    private const string n_Name_Lbl = "Name_Lbl";
    private const string n_Value_Lbl = "Value_Lbl";
    private const string n_ZhuLingBtn = "ZhuLingBtn";
    private const string n_AutoBtn = "AutoBtn";

    /// <summary>
    /// 翅膀铸灵 "角色ID", 回复 SCWingZhuLing (错误码, 铸灵值)
    /// </summary>
    private const int CMD_SPR_WING_ZHULING = 736;

    private TMButton m_CloseBtn;
    private GameObject m_AttrGrid;
    private GameObject m_AttrItem;
    /// <summary>
    /// The attribute rows cloned by the last refresh, kept so the next refresh can destroy them.
    /// </summary>
    private List<GameObject> m_Items = new List<GameObject>();

    public ZhuLingUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindow_ZhuLing;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = true;
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_ZHULING_PATH);
        OpenForm();
    }

    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        m_CloseBtn = GetTMButton(n_CloseBtn);
        if (m_CloseBtn != null)
        {
            m_CloseBtn.MouseLeftButtonUp = OnCloseBtnClick;
        }
        m_AttrGrid = GetGameObject(n_AttrGrid);
        m_AttrItem = GetGameObject(n_AttrItem);
        if (m_AttrItem != null)
        {
            m_AttrItem.SetActive(false);
        }
        GetTMButton(n_ZhuLingBtn).MouseLeftButtonUp = delegate (GameObject s)
        {
            SendZhuLing();
        };
        GetTMButton(n_AutoBtn).MouseLeftButtonUp = delegate (GameObject s)
        {
            SetIsAuto(!IsAuto);
            if (IsAuto)
            {
                SendZhuLing();
            }
        };
    }

    public override void Close()
    {
        // Turning auto off here stops any later RefreshUI from sending further requests.
        IsAuto = false;
        m_Items.Clear();
        base.Close();
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    /// <summary>
    /// 铸灵一次; 上一次的回复还没到时不发
    /// </summary>
    private void SendZhuLing()
    {
        if (isZhuLingLock)
        {
            return;
        }
        isZhuLingLock = true;
        GameInstance.Game.SendData(string.Format("{0}", Global.Data.RoleID), CMD_SPR_WING_ZHULING);
    }

    /// <summary>
    /// 翅膀这一阶的铸灵表行, 没有翅膀或表里没有时为null
    /// </summary>
    private static NewZhuLingVO GetZhuLingVO()
    {
        WingData wing = Global.Data.roleData.MyWingData;
        // WingID is used directly as the NewZhuLingVO row ID.
        return wing != null && wing.WingID > 0 ? ConfigVO<NewZhuLingVO>.Instance.GetData(wing.WingID) : null;
    }

    /// <summary>
    /// 铸灵请求发出、回复还没到
    /// </summary>
    public bool isZhuLingLock = false;

    /// <summary>
    /// 自动铸灵中
    /// </summary>
    public bool IsAuto = false;

    /// <summary>
    /// 开关自动铸灵
    /// </summary>
    public void SetIsAuto(bool auto)
    {
        IsAuto = auto;
        GameObject light = GetGameObject("AutoLight");
        if (light != null)
        {
            light.SetActive(auto);
        }
    }

    /// <summary>
    /// 铸灵值变了：刷新显示；playEffect 时播特效
    /// </summary>
    public void RefreshUI(bool playEffect)
    {
        UILabel lbl = GetLabel(n_ZhuLingValue_Lbl);
        // If any of these is missing, the whole refresh is skipped, including the auto-mode
        // resend.
        if (lbl == null || m_AttrGrid == null || m_AttrItem == null)
        {
            return;
        }
        int value = Global.Data.roleData.WingZhuLingValue;
        NewZhuLingVO vo = GetZhuLingVO();
        // Without a row only the raw value is shown, for example "120" instead of "120/500".
        lbl.text = vo != null ? string.Format("{0}/{1}", value, vo.MaxValue) : value.ToString();
        for (int i = 0; i < m_Items.Count; i++)
        {
            Destroy(m_Items[i]);
        }
        m_Items.Clear();
        // Goods has the form "goodsID,count". For example, "2001,5" shows the item's name, the
        // owned count and "/5". Any other shape leaves the label empty.
        string[] need = vo != null ? vo.Goods.Split(',') : new string[0];
        int goodsID = need.Length == 2 ? Global.SafeConvertToInt32(need[0]) : 0;
        GetLabel(n_NeedGoods_Lbl).text = need.Length == 2 ? string.Format("{0} {1}/{2}", GoodsManager.GetGoodsNameByID(goodsID), GoodsManager.GetTotalGoodsCountByID(goodsID), need[1]) : string.Empty;
        GetLabel(n_CostMoney_Lbl).text = vo != null ? vo.JinBi.ToString() : string.Empty;
        // Up to six attribute IDs; an ID of zero or below, or one with no RoleTipVO row, gets no
        // row.
        int[] keys = vo != null ? new int[] { vo.Sx1, vo.Sx2, vo.Sx3, vo.Sx4, vo.Sx5, vo.Sx6 } : new int[0];
        for (int i = 0; i < keys.Length; i++)
        {
            RoleTipVO tip = ConfigVO<RoleTipVO>.Instance.GetData(keys[i]);
            if (keys[i] <= 0 || tip == null)
            {
                continue;
            }
            GameObject item = NGUITools.AddChild(m_AttrGrid, m_AttrItem);
            item.SetActive(true);
            item.name = keys[i].ToString();
            GetLabel(n_Name_Lbl, item).text = tip.Name;
            // The bonus is the row's GetAddValue for this attribute at the current infusion value.
            GetLabel(n_Value_Lbl, item).text = "+" + vo.GetAddValue(keys[i], value);
            m_Items.Add(item);
        }
        // 自动铸灵: 上一次成功了就接着铸
        if (IsAuto)
        {
            SendZhuLing();
        }
        if (playEffect)
        {
            GameObject effect = GetGameObject("ZhuLingEffect");
            if (effect != null)
            {
                // Deactivating and then reactivating restarts the effect even if it is already
                // showing.
                effect.SetActive(false);
                effect.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 翅膀或背包变了：重新计算翅膀(铸灵)的红点
    /// </summary>
    public static void SetAvtivityTips()
    {
        ActivityTipManager.ChiBangUpTip();
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        RefreshUI(false);
    }
}
