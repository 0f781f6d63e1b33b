/*
 * Shows an element heart's upgrade panel and sends its upgrade request. MainLogic stores the goods
 * and draws them; ShowGoods reads this level's and the next level's ElementsHeartPropertyVO rows.
 * The up button sends the role ID and the goods DbID with command 724. OnLevelUp reloads the goods
 * from the bag by DbID and redraws, so the shown level follows the server's update.
 */
using Server.Data;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 元素之心升级
/// </summary>
public class ElementHeartLvUpLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public ElementHeartLvUpLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_ElementHeartLvUp;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = false;
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_ELEMENTHEARTLVUP_PATH);
        OpenForm();
    }

    /// <summary>
    /// Wires the close and up buttons; a button missing from the layout stays unwired.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        m_CloseBtn = GetTMButton(n_CloseBtn);
        if (m_CloseBtn != null)
        {
            m_CloseBtn.MouseLeftButtonUp = OnCloseBtnClick;
        }
        TMButton upBtn = GetTMButton(n_UpBtn);
        if (upBtn != null)
        {
            upBtn.MouseLeftButtonUp = OnUpBtnClick;
        }
    }

    private void OnCloseBtnClick(GameObject go)
    {
        Close();
    }

    /// <summary>
    /// 要升级的元素之心
    /// </summary>
    public GoodsData m_CurGoods;

    public void MainLogic(GoodsData goodsData)
    {
        m_CurGoods = goodsData;
        ShowGoods();
    }

    private const string n_UpBtn = "UpBtn";

    /// <summary>
    /// 元素之心升级 (回复 POWER_ELEMENTHRTRespond)
    /// </summary>
    private const int CMD_SPR_POWER_ELEMENTHRT = 724;

    /// <summary>
    /// 元素之心的名字和等级, 这一级和下一级的属性与战力, 升级要的和拥有的元素粉末
    /// </summary>
    private void ShowGoods()
    {
        if (m_CurGoods == null)
        {
            return;
        }
        // A Forge_level of 0 or below is shown as level 1, so a new heart shows rows 1 and 2. At
        // the top level the next row is missing and its labels go blank.
        int level = m_CurGoods.Forge_level > 0 ? m_CurGoods.Forge_level : 1;
        ElementsHeartPropertyVO cur = ElementsHeartPropertyVO.GetDataByID(m_CurGoods.GoodsID, level);
        ElementsHeartPropertyVO next = ElementsHeartPropertyVO.GetDataByID(m_CurGoods.GoodsID, level + 1);
        GetLabel("Name_Lbl").text = GoodsManager.GetGoodsNameByID(m_CurGoods.GoodsID);
        GetLabel("Level_Lbl").text = level.ToString();
        GetLabel("Prop_Lbl").text = PropText(cur);
        GetLabel("NextProp_Lbl").text = PropText(next);
        GetLabel("ZhanLi_Lbl").text = cur != null ? cur.ZhanLi.ToString() : string.Empty;
        GetLabel("NextZhanLi_Lbl").text = next != null ? next.ZhanLi.ToString() : string.Empty;
        // The cost comes from the current row, since NeedPowder prices going from this level to
        // the next. It is blank when either row is missing.
        GetLabel("Cost_Lbl").text = next != null && cur != null ? cur.NeedPowder.ToString() : string.Empty;
        GetLabel("Have_Lbl").text = Global.Data.roleData.ElementPowderMoney.ToString();
    }

    /// <summary>
    /// 一行的属性 "属性名+值", 多项时换行
    /// </summary>
    private static string PropText(ElementsHeartPropertyVO vo)
    {
        if (vo == null || string.IsNullOrEmpty(vo.PropertyID) || string.IsNullOrEmpty(vo.Property))
        {
            return string.Empty;
        }
        // PropertyID and Property are parallel '|' lists paired by position, and extra entries in
        // the longer one are dropped. For example, "3|5" with "100|20" gives property 3's name
        // plus "+100", a newline, then property 5's name plus "+20".
        string[] ids = vo.PropertyID.Split('|');
        string[] values = vo.Property.Split('|');
        string text = string.Empty;
        for (int i = 0; i < ids.Length && i < values.Length; i++)
        {
            text += (i > 0 ? "\n" : string.Empty) + MingWenLogic.GetPropertyName(Global.SafeConvertToInt32(ids[i])) + "+" + values[i];
        }
        return text;
    }

    /// <summary>
    /// 升级(POWER_ELEMENTHRT): "角色ID:元素之心DbID"
    /// </summary>
    private void OnUpBtnClick(GameObject go)
    {
        if (m_CurGoods != null)
        {
            GameInstance.Game.SendData(string.Format("{0}:{1}", Global.Data.RoleID, m_CurGoods.Id), CMD_SPR_POWER_ELEMENTHRT);
        }
    }

    /// <summary>
    /// 升级的结果: 成功时按背包里的新数据重显, 否则提示结果码
    /// </summary>
    public void OnLevelUp(int result)
    {
        // A nonzero result shows the failure text with the code appended, but the goods are still
        // reloaded and redrawn below.
        if (result != 0)
        {
            Super.HintMainText(TMLocalization.Get("STR_CAOZUOSHIBAI") + result);
        }
        if (m_CurGoods != null)
        {
            GoodsData newData = GoodsManager.GetGoodsDataByDbID(m_CurGoods.Id);
            if (newData != null)
            {
                // If the DbID is no longer in the bag, the old data is kept.
                m_CurGoods = newData;
            }
        }
        ShowGoods();
    }
}
