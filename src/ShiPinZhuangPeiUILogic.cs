/*
 * Drives the ornament fitting window, which shows one item per hole with the equipped ornament's
 * name, lock state, level, grade and next upgrade costs. Opening sends RequestOranmentInfo.
 * RefreshEquipShiPin stores the hole data in EquipInfo and redraws; until it is called, ShowHoles
 * returns early. Clicks on a hole or on its upgrade buttons only send requests through
 * ShiPinManager, turning the hole's object name back into its index, and the window changes only
 * when RefreshEquipShiPin runs again.
 */
using Server.Data;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 饰品装配
/// </summary>
public class ShiPinZhuangPeiUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public ShiPinZhuangPeiUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_ShiPin_ZhuangPei;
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
        LoadUIByPath(UIConst.UI_SHIPINZHUANGPEI_PATH);
        OpenForm();
        // This is sent after OpenForm, so the window is shown before any hole data exists.
        ShiPinManager.RequestOranmentInfo(Global.Data.roleData.RoleID);
    }

    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        m_CloseBtn = GetTMButton(n_CloseBtn);
        if (m_CloseBtn != null)
        {
            m_CloseBtn.MouseLeftButtonUp = OnCloseBtnClick;
        }
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    /// <summary>
    /// 各栏位的饰品(服务器最近一次给的)
    /// </summary>
    public SOrnamentSys_OranmentInfoPlayer EquipInfo;

    /// <summary>
    /// 自动升级进行中
    /// </summary>
    public bool IsAutoShengJi = false;

    /// <summary>
    /// 栏位里的饰品变了
    /// </summary>
    public void RefreshEquipShiPin(SOrnamentSys_OranmentInfoPlayer info)
    {
        // Replaces the previous data as a whole before redrawing.
        EquipInfo = info;
        ShowHoles();
    }

    private const string n_HoleGrid = "HoleGrid";
    private const string n_HoleItem = "HoleItem";
    private const string n_Hole = "Hole";

    /// <summary>
    /// 各栏位: 饰品的名字, 未解锁的显示锁
    /// </summary>
    private void ShowHoles()
    {
        UIGrid grid = GetGrid(n_HoleGrid);
        GameObject item = GetGameObject(n_HoleItem);
        if (grid == null || item == null || EquipInfo == null || EquipInfo.listHoleInfo == null)
        {
            return;
        }
        for (int i = 0; i < EquipInfo.listHoleInfo.Count; i++)
        {
            SOrnamentSys_HoleInfo hole = EquipInfo.listHoleInfo[i];
            // Hole objects are named Hole plus nIndex, so hole 3 becomes "Hole3". A redraw reuses
            // the existing child and clones the HoleItem template only the first time a hole
            // appears. OnHoleClick and HoleIndexOf later parse the same name back.
            Transform t = grid.transform.Find(n_Hole + hole.nIndex);
            GameObject go = t != null ? t.gameObject : NGUITools.AddChild(grid.gameObject, item);
            go.name = n_Hole + hole.nIndex;
            go.SetActive(true);
            GoodVO vo = hole.ItemInfo != null ? ConfigVO<GoodVO>.Instance.GetData(hole.ItemInfo.nGoodsID) : null;
            GetLabel("Name_Lbl", go).text = vo != null ? vo.Title : string.Empty;
            GetGameObject("Lock", go).SetActive(hole.nIsUnLocked == 0);
            // onClick is assigned rather than added, so repeated redraws do not stack handlers.
            UIEventListener.Get(go).onClick = OnHoleClick;
            ShowLevelAndGrade(go, hole.ItemInfo);
        }
        // This runs after the loop so that newly cloned children are laid out too.
        grid.Reposition();
    }

    /// <summary>
    /// 栏位里饰品的等级和阶, 升到下一级(金币, 灵纹)和下一阶(金币, 材料)的花费; 已到最高的不显示花费
    /// </summary>
    private void ShowLevelAndGrade(GameObject go, SOrnamentSys_OranmentInfo info)
    {
        GameObject levelUp = GetGameObject("ShengJiBtn", go);
        GameObject gradeUp = GetGameObject("ShengXingBtn", go);
        levelUp.SetActive(info != null);
        gradeUp.SetActive(info != null);
        UIEventListener.Get(levelUp).onClick = OnShengJiClick;
        UIEventListener.Get(gradeUp).onClick = OnShengXingClick;
        // The level row is nLevel + 1, and the grade row is step nGrade + 1 of the group named by
        // the ornament's stat row. An ornament at level 4 and grade 2 shows the costs of level row
        // 5 and of step 3.
        ShiPinLevelVO level = info != null ? ShiPinLevelVO.GetDataByID(info.nLevel + 1) : null;
        ShiPinShuXingVO shuXing = info != null ? ShiPinShuXingVO.GetDataByID(info.nGoodsID) : null;
        ShiPinJinJieVO grade = shuXing != null ? ShiPinJinJieVO.GetDataByID(shuXing.JinJieID, info.nGrade + 1) : null;
        GetLabel("Level_Lbl", go).text = info != null ? info.nLevel.ToString() : string.Empty;
        GetLabel("Grade_Lbl", go).text = info != null ? info.nGrade.ToString() : string.Empty;
        GetLabel("ShengJiJinBi_Lbl", go).text = level != null ? level.CostJinBi.ToString() : string.Empty;
        GetLabel("ShengJiLingWen_Lbl", go).text = level != null ? level.LingWenCost.ToString() : string.Empty;
        GetLabel("ShengXingJinBi_Lbl", go).text = grade != null ? grade.MoneyCost.ToString() : string.Empty;
        string goods = string.Empty;
        if (grade != null)
        {
            foreach (var item in grade.CostGoods)
            {
                GoodVO vo = ConfigVO<GoodVO>.Instance.GetData(item.Key);
                // Entries are joined with no separator: goods titled A and B costing 5 and 2 give
                // "Ax5Bx2". A goods id missing from GoodVO is shown as the number.
                goods += (vo != null ? vo.Title : item.Key.ToString()) + "x" + item.Value;
            }
        }
        GetLabel("ShengXingGoods_Lbl", go).text = goods;
    }

    /// <summary>
    /// Expects the button's parent to be the hole object, so a parent named "Hole3" yields 3.
    /// </summary>
    private int HoleIndexOf(GameObject btn)
    {
        return Global.SafeConvertToInt32(btn.transform.parent.name.Substring(n_Hole.Length));
    }

    /// <summary>
    /// 栏位里饰品的升级
    /// </summary>
    private void OnShengJiClick(GameObject go)
    {
        ShiPinManager.RequestShengJi(Global.Data.roleData.RoleID, HoleIndexOf(go));
    }

    /// <summary>
    /// 栏位里饰品的升星
    /// </summary>
    private void OnShengXingClick(GameObject go)
    {
        ShiPinManager.RequestShengXing(Global.Data.roleData.RoleID, HoleIndexOf(go));
    }

    /// <summary>
    /// 点栏位: 未解锁的解锁, 有饰品的卸下, 解锁了的空栏位装上背包里的第一件饰品
    /// </summary>
    private void OnHoleClick(GameObject go)
    {
        // Hole objects exist only after ShowHoles has run with EquipInfo set, and this lookup
        // relies on that.
        SOrnamentSys_HoleInfo hole = ShiPinManager.GetHoleInfoByIdx(EquipInfo.listHoleInfo, Global.SafeConvertToInt32(go.name.Substring(n_Hole.Length)));
        if (hole == null)
        {
            return;
        }
        if (hole.nIsUnLocked == 0)
        {
            ShiPinManager.RequestUnLockHole(Global.Data.roleData.RoleID, hole.nIndex);
            return;
        }
        if (hole.ItemInfo != null)
        {
            ShiPinManager.RequestOrnamentTakeOff(Global.Data.roleData.RoleID, hole.nIndex);
            return;
        }
        // When the bag is empty, nothing is sent. Otherwise the first item GetAllShiPin returns is
        // equipped, with no choice offered.
        AldaRix.Common.ListView<GoodsData> bag = ShiPinManager.GetAllShiPin();
        if (bag.Count > 0)
        {
            ShiPinManager.RequestOrnamentInlay(Global.Data.roleData.RoleID, hole.nIndex, bag[0].Id);
        }
    }

    /// <summary>
    /// 升级成功的特效
    /// </summary>
    public void PlayLevelUpSucessEffect()
    {
        PlayEffect("LevelUpEffect");
    }

    /// <summary>
    /// 升星成功的特效(hole 为升星的栏位，可为 null)
    /// </summary>
    public void OnGradeUpSucessEffect(SOrnamentSys_HoleInfo hole)
    {
        PlayEffect("GradeUpEffect");
    }

    /// <summary>
    /// 停止自动升级(升级失败时)
    /// </summary>
    public void StopAutoShengJi()
    {
        IsAutoShengJi = false;
    }

    private void PlayEffect(string name)
    {
        // Turning the object off and then on makes components that start on enable replay, even
        // when the effect is already active. A missing object is ignored.
        GameObject effect = GetGameObject(name);
        if (effect != null)
        {
            effect.SetActive(false);
            effect.SetActive(true);
        }
    }
}
