/*
 * Builds the pet collection screen. Once the UI prefab has loaded, ShowPets clones a hidden
 * template row under the grid for every goods entry of the pet category, marks the pets already
 * collected and writes the collected/total count. The rows are tracked in m_Items so that each
 * rebuild starts from the previous set. The static Refresh and SetRole3DModalIsVisible find the
 * instance through the UI frame and do nothing while it is closed.
 */
using System.Collections.Generic;
using AldaRix.Common;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;

/// <summary>
/// 精灵图鉴: 所有的精灵(Good.xml 类别9, 精灵ID即物品ID), 已收集的(角色的图鉴 FairyQualityTuJian)有标记, 和收集的数量;
/// 点精灵看它的提示
/// </summary>
public class PetTuJianUI : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";
    private const string n_PetGrid = "PetGrid";
    private const string n_PetItem = "PetItem";
    private const string n_IconParent = "IconParent";
    private const string n_Name = "Name";
    private const string n_GotMark = "GotMark";
    private const string n_TuJianNum = "TuJianNum";

    private TMButton m_CloseBtn;
    private GameObject m_PetGrid;
    private GameObject m_PetItem;
    private UILabel m_TuJianNum;
    private List<GameObject> m_Items = new List<GameObject>();

    public PetTuJianUI()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UiWindows_TuJianBody;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }

    public override void Open()
    {
        // An already open instance goes through Close first, which also empties m_Items, before
        // the prefab is loaded again.
        m_bIsFullScreenUI = true;
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_PETTUJIAN_PATH);
        OpenForm();
    }

    /// <summary>
    /// Looks up widgets by name and hides the row template so only its clones are visible; any of
    /// these may be null if the prefab lacks them, and ShowPets checks the grid and the template.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        m_CloseBtn = GetTMButton(n_CloseBtn);
        if (m_CloseBtn != null)
        {
            m_CloseBtn.MouseLeftButtonUp = OnCloseBtnClick;
        }
        m_PetGrid = GetGameObject(n_PetGrid);
        m_PetItem = GetGameObject(n_PetItem);
        if (m_PetItem != null)
        {
            m_PetItem.SetActive(false);
        }
        m_TuJianNum = GetLabel(n_TuJianNum);
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        ShowPets();
    }

    public override void Close()
    {
        // Empties the row list so a later ShowPets starts with no tracked rows.
        m_Items.Clear();
        base.Close();
    }

    /// <summary>
    /// 每只精灵一项(以精灵ID为名): 图标, 名字, 已收集的标记
    /// </summary>
    private void ShowPets()
    {
        // Runs before the null checks, so the previous rows are handed to ClearGoodsItems even
        // when nothing new can be built.
        ClearGoodsItems(m_Items);
        if (m_PetGrid == null || m_PetItem == null)
        {
            return;
        }
        int got = 0;
        ListView<GoodVO> goods = ConfigVO<GoodVO>.Instance.GetDataList();
        for (int i = 0; i < goods.Count; i++)
        {
            if (goods[i].Categoriy != (int)ItemCategory.PET)
            {
                continue;
            }
            // A dummy goods record for the pet ID feeds both the icon and the tip shown on click;
            // the delegate captures this iteration's pet and icon.
            GoodsData pet = GoodsManager.GetDummyGoodsData(goods[i].ID);
            GameObject item = NGUITools.AddChild(m_PetGrid, m_PetItem);
            item.SetActive(true);
            item.name = goods[i].ID.ToString();
            GetLabel(n_Name, item).text = goods[i].Title;
            bool isGot = PetDataController.IsInTuJian(goods[i].ID);
            GetGameObject(n_GotMark, item).SetActive(isGot);
            got += isGot ? 1 : 0;
            GoodsIcon icon = GetGoodsIcon(pet);
            icon.SetIconParent(GetGameObject(n_IconParent, item).transform);
            icon.OnMouseButtonUp = delegate (GameObject go)
            {
                TMTools.ShowTip(icon, TipTypes.GoodsText, GoodsOwnerTypes.OtherRole, pet);
            };
            m_Items.Add(item);
        }
        if (m_TuJianNum != null)
        {
            // The total is the number of rows built in this pass, which equals the number of
            // pet-category goods; 3 collected out of 12 shows "3/12".
            m_TuJianNum.text = string.Format("{0}/{1}", got, m_Items.Count);
        }
        UIGrid grid = m_PetGrid.GetComponent<UIGrid>();
        if (grid != null)
        {
            // Has the grid lay out the newly added children.
            grid.repositionNow = true;
        }
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    /// <summary>
    /// 图鉴变了: 打开中的图鉴重新显示 (isReset 时回到第一页)
    /// </summary>
    public static void Refresh(bool isReset)
    {
        PetTuJianUI ui = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UiWindows_TuJianBody) as PetTuJianUI;
        if (ui != null && ui.isOpen())
        {
            ui.ShowPets();
            // Shows the model again after the rebuild.
            SetRole3DModalIsVisible(true);
        }
    }

    /// <summary>
    /// 显示或隐藏精灵模型 (弹出提示时隐藏)
    /// </summary>
    public static void SetRole3DModalIsVisible(bool visible)
    {
        PetTuJianUI ui = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UiWindows_TuJianBody) as PetTuJianUI;
        if (ui == null || !ui.isOpen())
        {
            return;
        }
        GameObject modal = ui.GetGameObject("Role3DModal");
        if (modal != null)
        {
            modal.SetActive(visible);
        }
    }
}
