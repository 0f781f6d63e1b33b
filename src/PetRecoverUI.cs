/*
 * Full-screen window for recovering one pet. The list joins unused pet-category items from the
 * main bag with everything in the pet bag, and each child is named by DbID so the selection can be
 * matched by name. The recover button sends the role id and the DbID to the server. It blocks
 * further sends until RecoverySuccess reports back, which on success rebuilds the list and the
 * currency label.
 */
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;

/// <summary>
/// 精灵回收: 背包和精灵背包里(没有出战)的精灵和身上的灵晶; 选中一只回收(RECOVER_SPRITE_FRAGEMENT), 换成灵晶
/// </summary>
public class PetRecoverUI : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";
    private const string n_PetGrid = "PetGrid";
    private const string n_PetItem = "PetItem";
    private const string n_IconParent = "IconParent";
    private const string n_Name = "Name";
    private const string n_SelectMark = "SelectMark";
    private const string n_LingJing = "LingJing";
    private const string n_RecoverBtn = "RecoverBtn";

    /// <summary>
    /// 精灵回收 (RECOVER_SPRITE_FRAGEMENT, 回复FairyRecycleReturnGoods)
    /// </summary>
    private const int CMD_SPR_RECOVER_SPRITE_FRAGEMENT = 1954;

    private TMButton m_CloseBtn;
    private GameObject m_PetGrid;
    private GameObject m_PetItem;
    private UILabel m_LingJing;
    private TMButton m_RecoverBtn;
    private List<GameObject> m_Items = new List<GameObject>();
    private GoodsData m_SelectPet;

    public PetRecoverUI()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_PetRecover;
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
        LoadUIByPath(UIConst.UI_PETRECOVER_PATH);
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
        m_PetGrid = GetGameObject(n_PetGrid);
        m_PetItem = GetGameObject(n_PetItem);
        if (m_PetItem != null)
        {
            m_PetItem.SetActive(false);
        }
        m_LingJing = GetLabel(n_LingJing);
        m_RecoverBtn = GetTMButton(n_RecoverBtn);
        if (m_RecoverBtn != null)
        {
            m_RecoverBtn.MouseLeftButtonUp = OnRecoverBtnClick;
        }
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        // Each opening starts with nothing selected.
        m_SelectPet = null;
        ShowPets();
    }

    public override void Close()
    {
        // Only the tracked list is emptied here.
        m_Items.Clear();
        base.Close();
    }

    /// <summary>
    /// 能回收的精灵(以DbID为名): 背包里的精灵和精灵背包里的
    /// </summary>
    private void ShowPets()
    {
        ClearGoodsItems(m_Items);
        if (m_LingJing != null)
        {
            // Shows the role's current currency each time the list is rebuilt.
            m_LingJing.text = Global.Data.roleData.FairyLingJingMoney.ToString();
        }
        if (m_PetGrid == null || m_PetItem == null)
        {
            return;
        }
        List<GoodsData> pets = new List<GoodsData>();
        List<GoodsData> bag = Global.Data.roleData.GoodsDataList;
        for (int i = 0; bag != null && i < bag.Count; i++)
        {
            // Main-bag goods with Using above 0 are left out, as are goods outside the pet
            // category.
            if (bag[i].Using <= 0 && GoodVOLogic.GetCategoriyByGoodsID(bag[i].GoodsID) == (int)ItemCategory.PET)
            {
                pets.Add(bag[i]);
            }
        }
        if (Global.Data.JingLingGoodsDataList != null)
        {
            // Everything in the pet bag is added without an in-use check.
            pets.AddRange(Global.Data.JingLingGoodsDataList);
        }
        for (int i = 0; i < pets.Count; i++)
        {
            GoodsData pet = pets[i];
            GameObject item = NGUITools.AddChild(m_PetGrid, m_PetItem);
            item.SetActive(true);
            item.name = pet.Id.ToString();
            GetLabel(n_Name, item).text = GoodVOLogic.GetGoodsNameByID(pet.GoodsID, true);
            // The mark reflects the current selection, so a rebuild keeps it visible; after a
            // successful recovery the selection is already null.
            GetGameObject(n_SelectMark, item).SetActive(m_SelectPet != null && m_SelectPet.Id == pet.Id);
            GoodsIcon icon = GetGoodsIcon(pet);
            icon.SetIconParent(GetGameObject(n_IconParent, item).transform);
            // The lambda captures this iteration's pet, so each icon selects its own entry.
            icon.OnMouseButtonUp = delegate (GameObject go) { OnPetClick(pet); };
            m_Items.Add(item);
        }
        UIGrid grid = m_PetGrid.GetComponent<UIGrid>();
        if (grid != null)
        {
            grid.repositionNow = true;
        }
    }

    private void OnPetClick(GoodsData pet)
    {
        m_SelectPet = pet;
        for (int i = 0; i < m_Items.Count; i++)
        {
            // Compares each child's name with the DbID text set in ShowPets, so only the clicked
            // pet's mark is shown.
            GetGameObject(n_SelectMark, m_Items[i]).SetActive(m_Items[i].name == pet.Id.ToString());
        }
    }

    private void OnRecoverBtnClick(GameObject go)
    {
        // Clicks are ignored while a request is outstanding.
        if (isRecoving)
        {
            return;
        }
        if (m_SelectPet == null)
        {
            Super.HintMainText(TMLocalization.Get("STR_WEIXUANZHONGJINGLINGWU6230"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            return;
        }
        isRecoving = true;
        // The payload is "roleID:petDbID", e.g. "12345:678".
        GameInstance.Game.SendData(string.Format("{0}:{1}", Global.Data.RoleID, m_SelectPet.Id), CMD_SPR_RECOVER_SPRITE_FRAGEMENT);
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    /// <summary>
    /// 回收请求已发出
    /// </summary>
    public bool isRecoving = false;

    /// <summary>
    /// 回收的结果(0 成功): 成功时精灵已经离开背包或精灵背包, 列表和灵晶重新显示
    /// </summary>
    public void RecoverySuccess(int errCode)
    {
        // Cleared for any result code, so a failed recovery lets the button send again; on failure
        // the list and selection stay as they are.
        isRecoving = false;
        if (errCode == 0)
        {
            m_SelectPet = null;
            ShowPets();
        }
    }
}
