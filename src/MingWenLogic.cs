/*
 * Drives the full-screen inscription window, switching between four child views (equip, wash,
 * recycle and forge) and showing view-specific text in one info label. Button clicks go through
 * ShowChild, which records NowChildUI, prepares state for that view and calls RefreshInfo. Server
 * replies arrive through the public methods, which store their data and call RefreshInfo again.
 * Equip, wash and save send "RoleID:Id" with a command number, while recycle and forge only track
 * selections locally. Static helpers supply property names, forge values per quality and suit
 * tiers to other code.
 */
using System;
using System.Collections.Generic;
using AldaRix.Common;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;

/// <summary>
/// 铭文
/// </summary>
public class MingWenLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public MingWenLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_MingWenUI;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = true;
        // An already open window is closed first, so reopening starts from a fresh load.
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_MINGWEN_PATH);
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
        m_MingWen = GetTMButton(n_MingWen);
        m_XiLian = GetTMButton(n_XiLian);
        m_HuiShou = GetTMButton(n_HuiShou);
        m_QiangHua = GetTMButton(n_QiangHua);
        m_MingWeiEffectGroup = GetGameObject(n_MingWeiEffectGroup) ?? new GameObject(n_MingWeiEffectGroup);
        m_InfoLabel = GetLabel(n_InfoLabel);
        if (m_MingWen != null)
        {
            m_MingWen.MouseLeftButtonUp = MingWen_Click;
        }
        if (m_XiLian != null)
        {
            m_XiLian.MouseLeftButtonUp = XiLianBtn_Click;
        }
        if (m_HuiShou != null)
        {
            m_HuiShou.MouseLeftButtonUp = HuiShou_Click;
        }
        if (m_QiangHua != null)
        {
            m_QiangHua.MouseLeftButtonUp = QiangHua_Click;
        }
        TMButton xiLianDo = GetTMButton(n_XiLianDoBtn);
        if (xiLianDo != null)
        {
            xiLianDo.MouseLeftButtonUp = XiLianDoBtn_Click;
        }
        TMButton baoCun = GetTMButton(n_BaoCunBtn);
        if (baoCun != null)
        {
            baoCun.MouseLeftButtonUp = BaoCunBtn_Click;
        }
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        if (m_MingWen != null)
        {
            // The window starts on the equip view once the layout has loaded.
            MingWen_Click(m_MingWen.gameObject);
        }
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    // 装配铭文
    private const int CMD_ZHUANGPEI = 15058;

    // 洗练铭文, 保存洗练结果
    private const int CMD_XILIAN = 15060;
    private const int CMD_XILIAN_BAOCUN = 15061;

    /// <summary>
    /// 子界面: 铭文 0, 洗练 1, 回收 2, 强化 3
    /// </summary>
    public const int CHILD_MINGWEN = 0;
    public const int CHILD_XILIAN = 1;
    public const int CHILD_HUISHOU = 2;
    public const int CHILD_QIANGHUA = 3;

    private const string n_MingWen = "MingWen";
    private const string n_XiLian = "XiLian";
    private const string n_HuiShou = "HuiShou";
    private const string n_QiangHua = "QiangHua";
    private const string n_MingWeiEffectGroup = "MingWeiEffectGroup";
    private const string n_InfoLabel = "InfoLabel";
    private const string n_XiLianDoBtn = "XiLianDoBtn";
    private const string n_BaoCunBtn = "BaoCunBtn";

    public TMButton m_MingWen;
    public TMButton m_XiLian;
    public TMButton m_HuiShou;
    public TMButton m_QiangHua;

    /// <summary>
    /// 铭位特效
    /// </summary>
    public GameObject m_MingWeiEffectGroup;

    private UILabel m_InfoLabel;

    /// <summary>
    /// 当前的子界面
    /// </summary>
    public int NowChildUI = CHILD_MINGWEN;

    /// <summary>
    /// 强化界面选中的铭文图标
    /// </summary>
    public GameObject nowQiangHuaItem;

    /// <summary>
    /// 强化的铭文已满级
    /// </summary>
    public bool IsLvMax = false;

    /// <summary>
    /// 放进回收栏的铭文
    /// </summary>
    private List<GoodsData> m_HuiShouList = new List<GoodsData>();

    /// <summary>
    /// 正在洗练的铭文和洗练结果
    /// </summary>
    private GoodsData m_XiLianGoods;
    private EpigraphWashResultData m_XiLianResult;

    /// <summary>
    /// 强化前后的等级和基础属性
    /// </summary>
    private int m_QiangHuaOldLevel;
    private int m_QiangHuaNewLevel;
    private Dictionary<long, double> m_QiangHuaOldProps;
    private Dictionary<long, double> m_QiangHuaNewProps;

    /// <summary>
    /// 选中强化材料后预计达到的等级
    /// </summary>
    private int m_VirtualLevel;

    public void MingWen_Click(GameObject go)
    {
        ShowChild(CHILD_MINGWEN);
    }

    public void XiLianBtn_Click(GameObject go)
    {
        ShowChild(CHILD_XILIAN);
    }

    public void HuiShou_Click(GameObject go)
    {
        ShowChild(CHILD_HUISHOU);
    }

    public void QiangHua_Click(GameObject go)
    {
        ShowChild(CHILD_QIANGHUA);
    }

    /// <summary>
    /// 洗练: 回复 15060 (CMD_SPR_XiLianMingWen_Reapond) 带洗出的属性
    /// </summary>
    public void XiLianDoBtn_Click(GameObject go)
    {
        if (m_XiLianGoods != null)
        {
            // The payload is "RoleID:Id"; for example, role 1001 washing goods 88 sends "1001:88".
            // Nothing is sent until GetXiLianGoods has found an item.
            GameInstance.Game.SendData(string.Format("{0}:{1}", Global.Data.RoleID, m_XiLianGoods.Id), CMD_XILIAN);
        }
    }

    /// <summary>
    /// 保存洗练结果: 回复 15061 (CMD_SPR_XiLianCaoZuoMingWen_Reapond)
    /// </summary>
    public void BaoCunBtn_Click(GameObject go)
    {
        // Saving requires a wash result that has already arrived through XiLianServerData.
        if (m_XiLianGoods != null && m_XiLianResult != null)
        {
            GameInstance.Game.SendData(string.Format("{0}:{1}", Global.Data.RoleID, m_XiLianGoods.Id), CMD_XILIAN_BAOCUN);
        }
    }

    /// <summary>
    /// 洗练的铭文: 角色的第一件铭文
    /// </summary>
    private GoodsData GetXiLianGoods()
    {
        List<GoodsData> goodsList = Global.Data.roleData.GoodsDataList;
        // The null test sits in the loop condition, so a null list returns null. Goods without a
        // GoodVO are skipped.
        for (int i = 0; goodsList != null && i < goodsList.Count; i++)
        {
            GoodVO vo = ConfigVO<GoodVO>.Instance.GetData(goodsList[i].GoodsID);
            if (vo != null && vo.Categoriy == (int)ItemCategories.MingWen)
            {
                return goodsList[i];
            }
        }
        return null;
    }

    private void ShowChild(int child)
    {
        NowChildUI = child;
        // The wash target is picked once and then kept across view switches.
        if (child == CHILD_XILIAN && m_XiLianGoods == null)
        {
            m_XiLianGoods = GetXiLianGoods();
        }
        if (child != CHILD_HUISHOU)
        {
            // Leaving the recycle view empties the recycle list, so selections there do not
            // survive a switch.
            m_HuiShouList.Clear();
        }
        if (m_MingWeiEffectGroup != null)
        {
            m_MingWeiEffectGroup.SetActive(child == CHILD_MINGWEN);
        }
        RefreshInfo();
    }

    private void RefreshInfo()
    {
        if (m_InfoLabel == null)
        {
            return;
        }
        switch (NowChildUI)
        {
            case CHILD_HUISHOU:
                m_InfoLabel.text = m_HuiShouList.Count.ToString();
                break;
            case CHILD_QIANGHUA:
                // With IsLvMax set, a localized text is shown; otherwise the previewed level, so 4
                // shows "+4".
                m_InfoLabel.text = IsLvMax ? TMLocalization.Get("STR_DANGQIANQIANGHUADENGJI296") : string.Format("+{0}", m_VirtualLevel);
                break;
            case CHILD_XILIAN:
                m_InfoLabel.text = GetXiLianText();
                break;
            default:
                m_InfoLabel.text = string.Empty;
                break;
        }
    }

    /// <summary>
    /// 洗练的铭文的随机属性, 有洗练结果时后面跟洗出的值: "名字 值 -> 新值" 一行一个
    /// </summary>
    private string GetXiLianText()
    {
        if (m_XiLianGoods == null || m_XiLianGoods.Epigraph_RandomProps == null)
        {
            return string.Empty;
        }
        List<string> lines = new List<string>();
        foreach (KeyValuePair<long, double> prop in m_XiLianGoods.Epigraph_RandomProps)
        {
            // Each key is cast to int for the name lookup. Values use default number formatting.
            string line = string.Format("{0} {1}", GetPropertyName((int)prop.Key), prop.Value);
            double newValue;
            if (m_XiLianResult != null && m_XiLianResult.RandomProps != null && m_XiLianResult.RandomProps.TryGetValue(prop.Key, out newValue))
            {
                // Only properties that appear in both the item and the result get an arrow, as in
                // "name 10 -> 14".
                line = string.Format("{0} -> {1}", line, newValue);
            }
            lines.Add(line);
        }
        return string.Join("\n", lines.ToArray());
    }

    #region 装配 / 卸下

    /// <summary>
    /// 装配铭文
    /// </summary>
    public void ZhuangPeiMW(GoodsData goods)
    {
        if (goods == null)
        {
            return;
        }
        // The send is not awaited; success is shown later when ServerMsgZhuangPei is called.
        GameInstance.Game.SendData(string.Format("{0}:{1}", Global.Data.RoleID, goods.Id), CMD_ZHUANGPEI);
    }


    /// <summary>
    /// 装配成功
    /// </summary>
    public void ServerMsgZhuangPei()
    {
        Super.HintMainText(TMLocalization.Get("STR_CAOZUOCHENGGONG5924"));
        RefreshInfo();
    }

    /// <summary>
    /// 卸下成功
    /// </summary>
    public void XieXiaMinwWen()
    {
        Super.HintMainText(TMLocalization.Get("STR_CAOZUOCHENGGONG5924"));
        RefreshInfo();
    }

    /// <summary>
    /// 背包整理后重新显示
    /// </summary>
    public void ServerClearUp()
    {
        RefreshInfo();
    }

    #endregion

    #region 洗练


    /// <summary>
    /// 洗练的结果 (还没保存)
    /// </summary>
    public void XiLianServerData(EpigraphWashResultData result)
    {
        m_XiLianResult = result;
        RefreshInfo();
    }

    /// <summary>
    /// 洗练结果已保存
    /// </summary>
    public void BaoCunServerData()
    {
        // The pending result is dropped first so the wash text no longer shows arrows.
        m_XiLianResult = null;
        if (m_XiLianGoods != null)
        {
            // The item is reloaded by its database id to pick up the saved properties. If it is no
            // longer found, the old copy is kept.
            GoodsData newData = GoodsManager.GetGoodsDataByDbID(m_XiLianGoods.Id);
            if (newData != null)
            {
                m_XiLianGoods = newData;
            }
        }
        Super.HintMainText(TMLocalization.Get("STR_CAOZUOCHENGGONG5924"));
        RefreshInfo();
    }

    #endregion

    #region 回收

    /// <summary>
    /// 从背包放进回收栏
    /// </summary>
    public void SetMingWenToHuiShou(GoodsData goods)
    {
        // Duplicates are rejected by reference here, while SetMingWenToBackPack removes entries by
        // Id.
        if (goods == null || m_HuiShouList.Contains(goods))
        {
            return;
        }
        m_HuiShouList.Add(goods);
        RefreshInfo();
    }

    /// <summary>
    /// 从回收栏放回背包
    /// </summary>
    public void SetMingWenToBackPack(GoodsData goods)
    {
        if (goods == null)
        {
            return;
        }
        // Walks backwards so RemoveAt does not skip entries. Every entry with that Id is removed,
        // not just the first.
        for (int i = m_HuiShouList.Count - 1; i >= 0; i--)
        {
            if (m_HuiShouList[i].Id == goods.Id)
            {
                m_HuiShouList.RemoveAt(i);
            }
        }
        RefreshInfo();
    }


    /// <summary>
    /// 回收成功: 清空回收栏
    /// </summary>
    public void HuiShouServerData()
    {
        m_HuiShouList.Clear();
        Super.HintMainText(TMLocalization.Get("STR_CAOZUOCHENGGONG5924"));
        RefreshInfo();
    }

    #endregion

    #region 强化

    /// <summary>
    /// 选中要强化的铭文图标
    /// </summary>
    public void setMingWenData(GameObject item)
    {
        nowQiangHuaItem = item;
        GoodsData goods = GetQiangHuaGoods();
        m_VirtualLevel = goods != null ? goods.Forge_level : 0;
        // With no icon selected, the level is 0 and IsLvMax is false.
        IsLvMax = goods != null && goods.Forge_level >= GetQiangHuaMaxLevel(goods);
        RefreshInfo();
    }

    private GoodsData GetQiangHuaGoods()
    {
        if (nowQiangHuaItem == null)
        {
            return null;
        }
        GoodsIcon icon = nowQiangHuaItem.GetComponent<GoodsIcon>();
        return icon != null ? icon.goodsData : null;
    }

    /// <summary>
    /// 铭文的强化上限 (系统参数 EpigraphMaxForgeLevel)
    /// </summary>
    private static int GetQiangHuaMaxLevel(GoodsData goods)
    {
        // The goods argument is not read, so every item shares the single cap from the system
        // parameter.
        return ConfigSystemParam.GetSystemParamIntNumByName("EpigraphMaxForgeLevel");
    }

    /// <summary>
    /// 选了强化材料: 预计的等级 (每件材料一级, 不超过上限)
    /// </summary>
    public void SetVirualMingWenData()
    {
        GoodsData goods = GetQiangHuaGoods();
        if (goods == null)
        {
            return;
        }
        int maxLevel = GetQiangHuaMaxLevel(goods);
        // Always the real level plus one, not cumulative across calls. For example, level 9 with
        // cap 10 gives 10 and sets IsLvMax, and level 10 stays at 10.
        m_VirtualLevel = Mathf.Min(maxLevel, goods.Forge_level + 1);
        IsLvMax = m_VirtualLevel >= maxLevel;
        RefreshInfo();
    }

    /// <summary>
    /// 强化成功: 强化前后的等级和基础属性
    /// </summary>
    public void ClearQiangHuaRight(int oldLevel, int newLevel, Dictionary<long, double> oldProps, Dictionary<long, double> newProps)
    {
        m_QiangHuaOldLevel = oldLevel;
        m_QiangHuaNewLevel = newLevel;
        m_QiangHuaOldProps = oldProps;
        m_QiangHuaNewProps = newProps;
        // The preview restarts from the new real level.
        m_VirtualLevel = newLevel;
        GoodsData goods = GetQiangHuaGoods();
        IsLvMax = goods != null && newLevel >= GetQiangHuaMaxLevel(goods);
        RefreshInfo();
    }

    #endregion

    #region 属性

    /// <summary>
    /// 属性 shuXingID (ExtPropIndexes) 的名字
    /// </summary>
    public static string GetPropertyName(int shuXingID)
    {
        // An id outside the name table gives an empty string rather than throwing.
        if (shuXingID >= 0 && shuXingID < ExtPropIndexes.ExtPropIndexChineseNames.Length)
        {
            return ExtPropIndexes.ExtPropIndexChineseNames[shuXingID];
        }
        return string.Empty;
    }

    /// <summary>
    /// 套装属性的名字 (含四维属性)
    /// </summary>
    public static string GetPropertyNameWithSiWei(int shuXingID)
    {
        // Returns exactly GetPropertyName's result; suit properties get no extra handling here.
        return GetPropertyName(shuXingID);
    }

    /// <summary>
    /// 铭文提示里套装属性的名字
    /// </summary>
    public static string GetPropertyNameFormEpigraphTips(int shuXingID)
    {
        return GetPropertyName(shuXingID);
    }

    /// <summary>
    /// 属性 propKey (EpigraphPropertyVO 的 ID) 每强化一级加的值 (按品质 quality)
    /// </summary>
    public static double GetQHValue(long propKey, int quality)
    {
        EpigraphPropertyVO vo = EpigraphPropertyVO.GetKaiFuhuoDongChongJiVo((int)propKey);
        if (vo == null || string.IsNullOrEmpty(vo.QiangHua))
        {
            return 0;
        }
        // QiangHua holds '|'-separated values indexed by quality, so "1|2.5|4" with quality 1
        // gives 2.5. A missing row, an out-of-range quality or unparsable text gives 0.
        string[] values = vo.QiangHua.Split('|');
        if (quality < 0 || quality >= values.Length)
        {
            return 0;
        }
        double value;
        // This double.TryParse uses the current culture, unlike the invariant parsing in XElement.
        return double.TryParse(values[quality], out value) ? value : 0;
    }

    /// <summary>
    /// 套装 suitID 的各档属性; currentNum 为身上装配的这一套铭文的件数
    /// </summary>
    public static ListView<MySuitProp> ListMySuitProp(int suitID, out int currentNum)
    {
        currentNum = 0;
        List<GoodsData> goodsList = Global.Data.roleData.GoodsDataList;
        if (goodsList != null)
        {
            for (int i = 0; i < goodsList.Count; i++)
            {
                // Counts only equipped goods (Using above 0) in the role's list that belong to
                // this suit.
                if (goodsList[i].Using > 0 && goodsList[i].Epigraph_SuitId == suitID)
                {
                    currentNum++;
                }
            }
        }
        ListView<MySuitProp> list = new ListView<MySuitProp>();
        ListView<EpigraphSuitVO> suits = EpigraphSuitVO.GetEpigraphSuitVOWithSuitID(suitID);
        for (int i = 0; i < suits.Count; i++)
        {
            EpigraphSuitVO vo = suits[i];
            // Each suit tier passes its type, id, value and needed count, with the three middle
            // arguments fixed at 0.
            list.Add(new MySuitProp(vo.PropType, vo.PropID, vo.PropValue, 0, 0, 0, vo.NeedNum));
        }
        return list;
    }

    #endregion
}
