/*
 * Shows a hint window when the player gets an item, with a button to equip it or use it that
 * counts down. Open does nothing in the gold and experience dungeon scenes. On the first call it
 * loads the window's UI, and after that it only shows it again. InitData fills in the item name,
 * the quality colour, the info line and the icon, then sets the deadline that Update counts down
 * to. When time runs out the window hides, and for equipment AutoEquip may equip the item for
 * low-level roles; Close also calls AutoEquip. After InitData, the window also hides when the
 * shown item is removed.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Logic;
using AldaRix;
using Server.Data;
using System.Timers;
/// <summary>
/// 物品获得提示窗
/// 
/// </summary>
public class GoodsAchieveHintLogic : HideBaseLogic
{
    /// <summary>
    /// Names of the child controls that InitializeComponent looks up in the loaded UI.
    /// </summary>
    const string Btn_Submit = "Btn_Submit";
    const string Lbl_GoodsName = "Lbl_GoodsName";
    const string Lbl_GoodsInfo = "Lbl_GoodsInfo";
    const string Item = "Item";
    const string IconParent = "IconParent";
    const string Grid = "Grid";
    const string Spr_OnClick = "Spr_OnClick";
    const string UpArrow = "UpArrow";

    /// <summary>
    /// InitData and Update only act on EquipForUse and GoodForUse; any other value starts no
    /// countdown and leaves the submit button as it was.
    /// </summary>
    public enum HintType
    {
        EquipForUse = 1, //装备可以使用（绿色提示 替换的装备）
        GoodForUse = 2, //普通道具可使用（绿色提示 普通道具使用）
        ChengHaoJiHuo = 3, //称号激活（绿色提示 称号激活）
        GoodForHeCheng = 4, //可合成的道具（绿色提示 跳转宝石合成）
    }

    TMButton m_Btn_Submit;
    UILabel m_Lbl_GoodsName;
    UILabel m_Lbl_GoodsInfo;
    UISprite m_Spr_OnClick;
    UISprite m_UpArrow;
    GameObject m_Item;
    GameObject m_IconParent;
    UIGrid m_Grid;
    /// <summary>
    /// Set for every type in InitData and read by AutoEquip, while curType is only updated for the
    /// two counted-down types and drives Update.
    /// </summary>
    HintType m_HintType;
    TweenAlpha tweenAlpha;
    UIPanel tweenPanel;
    /// <summary>
    /// Combat power gain passed to InitData; a positive value lets AutoEquip equip the item even
    /// when the hint type is not EquipForUse.
    /// </summary>
    int ZhanDouLi = 0;
    HintType curType;
    GoodsData goodData;
    /// <summary>
    /// Realtime, in seconds since startup, at which the countdown ends; -1 means no countdown is
    /// running.
    /// </summary>
    float targetTime = -1f;

    public override AldaRix.UIEngine.E_UIWindows_Type UIWinowsType()
    {
        return AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_GoodsAchieveHint;
    }
    public override AldaRix.UIEngine.E_UIWindow_Level UIWindowLevel()
    {
        return AldaRix.UIEngine.E_UIWindow_Level.E_UIWindow_Level_MainUIClose;
    }
    public override void Open()
    {
        // 金币副本和经验副本 屏蔽 获得物品
        if (AldaRix.GameEngine.Logic.Global.GetMapSceneUIClass() == SceneUIClasses.JinBiFuBen || AldaRix.GameEngine.Logic.Global.GetMapSceneUIClass() == SceneUIClasses.JingYanFuBen)
        {
            return;
        }
        // A window that is already open only needs to be shown again, so the UI is loaded just
        // once.
        if (isOpen())
        {
            ShowControl();
        }
        else
        {
            base.Open();
            LoadUIByPath(UIConst.UI_GOODSACHIEVE_PATH);
            OpenForm();
        }
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
       
    }

    public override void Close()
    {
        // Runs before unsubscribing, so closing the window can still equip the item from the last
        // hint.
        AutoEquip();
        GoodsManager.OnGoodsRemove -= OnGoodsRemoveHandler;
        base.Close();
    }

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
        if (targetTime > 0f)
        {
            if (curType == HintType.EquipForUse)
            {
                // Remaining seconds are truncated, e.g. a target of 105.7 at time 101.2 gives 4
                // and shows "(4s)"; the countdown ends as soon as less than one second is left.
                int time = (int)(targetTime - Time.realtimeSinceStartup);
                if (time <= 0)
                {
                    targetTime = -1f;
                    HideControl();
                    AutoEquip();
                }
                else
                {
                    m_Btn_Submit.Label.text = TMLocalization.Get("STR_Tips_PeiDai") + "(" + time + "s)";
                }
            }
            else if (curType == HintType.GoodForUse)
            {
                int time = (int)(targetTime - Time.realtimeSinceStartup);
                if (time <= 0)
                {
                    targetTime = -1f;
                    HideControl();
                }
                else
                {
                    m_Btn_Submit.Label.text = TMLocalization.Get("STR_Tips_ShiYong") + "(" + time + "s)";
                }
            }
        }

        // Hides the hint once the shown equipment is marked as in use, whether or not the
        // countdown has ended.
        if (goodData != null && curType == HintType.EquipForUse && goodData.Using == 1)
        {
            HideControl();
        }
    }
    /// <summary>
    /// Caches the controls by name; the up arrow stays hidden until an equipment hint turns it on.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        if (!bSuccess)
        {
            ShowControl();
        }
        m_Btn_Submit = GetTMButton(Btn_Submit);
        m_Lbl_GoodsName = GetLabel(Lbl_GoodsName);
        m_Lbl_GoodsInfo = GetLabel(Lbl_GoodsInfo);
        m_Spr_OnClick = GetSprite(Spr_OnClick);
        m_UpArrow = GetSprite(UpArrow);

        m_Item = GetGameObject(Item);
        m_IconParent = GetGameObject(IconParent);
        m_Grid = GetGrid(Grid);
        tweenAlpha = m_Item.GetComponent<TweenAlpha>();
        tweenPanel = m_Item.GetComponent<UIPanel>();
        ZhanDouLi = 0;
        NGUITools.SetActive(m_UpArrow.gameObject, false);
    }

    protected override void InitializeComponent_Local()
    {
        m_Spr_OnClick.pivot = UIWidget.Pivot.BottomLeft;
        m_Spr_OnClick.height = 100;
    }
    public void InitData(GoodsData goodsData, HintType type, int Zhanli = 0)
    {
        ShowControl();
        goodData = goodsData;
        GoodVO goodVO = ConfigVO<GoodVO>.Instance.GetData(goodsData.GoodsID);
        // Fallback countdown in seconds.
        int time = 5;
        // The parameter is a comma list whose first entry is the equipment countdown and second
        // the item countdown, e.g. "8,3" gives 8s and 3s; with fewer than two entries both use 5.
        string autoTimeStr = ConfigSystemParam.GetSystemParamByName("XianShiTime");
        string[] times = autoTimeStr.Split(',');
        switch (type)
        {
            case HintType.EquipForUse:
                time = times.Length < 2 ? 5 : AldaRix.GameEngine.Logic.Global.SafeConvertToInt32(times[0]);
                m_Btn_Submit.gameObject.SetActive(true);
                m_Btn_Submit.Label.text = TMLocalization.Get("STR_Tips_PeiDai") + "(" + time + "s)";
                int pingfen = (int)GoodsManager.GetEquipZhanLi(goodsData);
                // The power gain shown is the Zhanli argument, not a value computed here.
                m_Lbl_GoodsInfo.text = "[8dacc8]" + TMLocalization.Get("STR_ZHANDOULI159") + "[-]" + "[ffffff]+" + Zhanli + "[-]";
                NGUITools.SetActive(m_UpArrow.gameObject, true);
                targetTime = Time.realtimeSinceStartup + time;
                curType = HintType.EquipForUse;
                break;
            case HintType.GoodForUse:
                time = times.Length < 2 ? 5 : AldaRix.GameEngine.Logic.Global.SafeConvertToInt32(times[1]);
                m_Btn_Submit.gameObject.SetActive(true);
                m_Btn_Submit.Label.text = TMLocalization.Get("STR_Tips_ShiYong") + "(" + time + "s)";
                m_Lbl_GoodsInfo.text = "[fff1d4]" + TMLocalization.Get("STR_HUODEXINWUPIN3891") + "[-]";
                NGUITools.SetActive(m_UpArrow.gameObject, false);
                targetTime = Time.realtimeSinceStartup + time;
                curType = HintType.GoodForUse;
                break;
        }
        // The icon is created once under IconParent and reused by later hints.
        GoodsIcon icon = m_IconParent.GetComponentInChildren<GoodsIcon>();
        if (icon == null)
        {
            icon = GetGoodsIcon();
            icon.SetIconParent(m_IconParent.transform);
        }
        else
        {
            if (icon.GoodImg != null && !icon.GoodImg.URL.Equals(string.Empty))
            {
                icon.GoodImg.ReleaseImage();
            }
            // Runs while the icon still holds the previous item, so a pending equipment hint can
            // be applied before it is replaced.
            AutoEquip();
            icon.SetGoodsIcon();
        }
        
        // Clears any click handler left on the click sprite.
        UIEventListener.Get(m_Spr_OnClick.gameObject).onClick = null;
        m_HintType = type;
        ZhanDouLi = Zhanli;
        // Only a configured item with a positive database Id gets the name, tooltip and button
        // actions; otherwise just the icon image is set.
        if (goodVO != null && goodsData.Id > 0)
        {
            icon.goodsData = goodsData;
            icon.OnMouseButtonUp = delegate(GameObject s)
            {
                TMTools.ShowTip(icon, AldaRix.GameFramework.Logic.TipTypes.GoodsText, GoodsOwnerTypes.SysGifts, icon.goodsData);
            };
            GoodVO config = ConfigVO<GoodVO>.Instance.GetData(goodsData.GoodsID);
            int color = 0;
            string titleColor = string.Empty;
            if (config != null)
            {
                color = config.GoodsQuality;
            }
            // Quality 0 to 5 picks a colour tag; any other quality leaves the name without a
            // colour prefix.
            switch (color)
            {
                case 0:
                    titleColor = "[d2daf1]";
                    break;
                case 1:
                    titleColor = "[88f2a6]";
                    break;
                case 2:
                    titleColor = "[89c1f5]";
                    break;
                case 3:
                    titleColor = "[c982f8]";
                    break;
                case 4:
                    titleColor = "[ffc259]";
                    break;
                case 5:
                    titleColor = "[ff77ac]";
                    break;
            }
            List<string> zhuoYueList = GoodsManager.GetZhuoYueAttribute(goodsData);
            string title=string.Empty;
            // Items with at least one entry from GetZhuoYueAttribute get a localized prefix before
            // the title.
            if (zhuoYueList != null && zhuoYueList.Count > 0) {
                title = TMLocalization.Get("STR_ZHUOYUEDE1775") + goodVO.Title;
            }
            else
            {
                title = goodVO.Title;
            }
            m_Lbl_GoodsName.text = titleColor+title+ "[-]";
            // The handler captures this call's type and icon: equipment is equipped from the
            // icon's data, a usable item opens its tip from the bag. Either way the window then
            // hides.
            m_Btn_Submit.MouseLeftButtonUp = delegate(GameObject s)
            {
                switch (type)
                {
                    case HintType.EquipForUse:
                        GoodsManager.ToUseGoodsDBId(icon.goodsData.Id, true);
                        break;
                    case HintType.GoodForUse:
                        TMTools.ShowTip(icon, AldaRix.GameFramework.Logic.TipTypes.GoodsText, GoodsOwnerTypes.SelfBag, icon.goodsData);
                        break;
                }
                HideControl();
            };
        }
        else
        {
            if (icon.GoodImg != null && !icon.GoodImg.URL.Equals(string.Empty))
            {
                icon.GoodImg.ReleaseImage();
            }
            icon.SetGoodsIcon(goodsData);
        }
        tweenPanel.alpha = 1f;
        // Subscribed on every InitData call, while Close removes the handler once.
        GoodsManager.OnGoodsRemove += OnGoodsRemoveHandler;
    }

    private void OnGoodsRemoveHandler(GoodsData removeData)
    {
        // Matches by database Id, so only the exact item instance shown here hides the hint.
        if (removeData.Id==goodData.Id)
        {
            HideControl();
        }
    }

    private void AutoEquip()
    {
        if (m_IconParent != null)
        {
            GoodsIcon icon = m_IconParent.GetComponentInChildren<GoodsIcon>();
            // Auto-equip only applies while the role level is at or below the AutoEquipLevel
            // parameter, e.g. level 30 with a parameter of 40 qualifies.
            if (icon != null && AldaRix.GameEngine.Logic.Global.Data.roleData != null && AldaRix.GameEngine.Logic.Global.Data.roleData.Level <= ConfigSystemParam.GetSystemParamIntNumByName("AutoEquipLevel"))
            {
                // Equips when the last hint was for equipment or came with a positive power gain.
                if (m_HintType==HintType.EquipForUse || ZhanDouLi > 0 )
                {
                    if (icon.goodsData != null)
                    {
                        GoodsManager.ToUseGoodsDBId(icon.goodsData.Id, true);
                    }
                    else
                    {
                        Debug.LogError("为什么会为空");
                    }
                }
            }
        }
    }
}
