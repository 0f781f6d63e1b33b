/*
 * Full-screen pet lineup window that keeps a selected pet between redraws. Clicks only send move
 * requests through SpriteModGoods. The lists change when outside code updates Global.Data and
 * calls RefreshUI, which also recomputes the activated pet groups. The pet grid is rebuilt from a
 * hidden template on every refresh, and Close drops the item list and selection so the next
 * opening starts with nothing selected.
 */
using System.Collections.Generic;
using Server.Data;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 精灵出战: 上阵的位置(Slot0 出战位, 其余辅助位)和精灵背包里的精灵(PetGrid). 点精灵选中它, 再点一个位置让它上阵(Site 5000);
/// 点位置上的精灵卸下(回精灵背包, Site 4000); 位置上的"封印"把精灵放回背包(FairyIconBg)
/// </summary>
public class PetFightUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";
    private const string n_Slot = "Slot";
    private const string n_PetGrid = "PetGrid";
    private const string n_PetItem = "PetItem";

    /// <summary>
    /// 上阵的位置数
    /// </summary>
    private const int SLOT_COUNT = 3;

    /// <summary>
    /// 精灵背包和上阵精灵的位置(Site)
    /// </summary>
    private const int SITE_PET_BAG = 4000;
    private const int SITE_EQUIP_PET = 5000;

    private TMButton m_CloseBtn;
    /// <summary>
    /// Holds one FairyIconBg per GameObject named Slot0 to Slot2. An entry is null when the object
    /// or component is missing, and such slots are skipped on refresh.
    /// </summary>
    private FairyIconBg[] m_Slots = new FairyIconBg[SLOT_COUNT];
    private GameObject m_PetGrid;
    private GameObject m_PetItem;
    private List<FairyIconBg> m_PetItems = new List<FairyIconBg>();

    /// <summary>
    /// 选中的精灵(精灵背包里的)
    /// </summary>
    private GoodsData m_SelectPet;

    public PetFightUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_JingLin_Main;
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
        LoadUIByPath(UIConst.UI_PETFIGHT_PATH);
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
        for (int i = 0; i < SLOT_COUNT; i++)
        {
            GameObject slot = GetGameObject(n_Slot + i);
            m_Slots[i] = slot != null ? slot.GetComponent<FairyIconBg>() : null;
        }
        m_PetGrid = GetGameObject(n_PetGrid);
        m_PetItem = GetGameObject(n_PetItem);
        if (m_PetItem != null)
        {
            m_PetItem.SetActive(false);
        }
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        // The reset on the first draw means no pet is selected when the window opens.
        RefreshUI(true);
        // 选中的精灵的详情, 上阵的布阵
        GetTMButton("DetailBtn").MouseLeftButtonUp = delegate(GameObject go)
        {
            if (m_SelectPet == null)
            {
                Super.HintMainText(TMLocalization.Get("STR_WEIXUANZHONGJINGLINGWU6230"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                return;
            }
            // The selected pet is passed as the detail window's parameter.
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_PetDetail, true, false, true, true, m_SelectPet);
        };
        GetTMButton("BuZhenBtn").MouseLeftButtonUp = delegate(GameObject go)
        {
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_PetBuZhen, true, false, true, true);
        };
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    public override void Close()
    {
        m_PetItems.Clear();
        m_SelectPet = null;
        base.Close();
    }

    /// <summary>
    /// 精灵给角色加的总属性
    /// </summary>
    public FairyTotalAddProps m_TotalAddProps;

    public void RefreshRightAttbute(FairyTotalAddProps props)
    {
        m_TotalAddProps = props;
    }

    /// <summary>
    /// 精灵变了 (isReset 时不再选中精灵): 上阵的位置和精灵背包重新显示
    /// </summary>
    public void RefreshUI(bool isReset)
    {
        // Activated groups are rebuilt on every refresh, before any item is drawn.
        PetDataController.ActivatePetGroup();
        if (isReset)
        {
            m_SelectPet = null;
        }
        for (int i = 0; i < SLOT_COUNT; i++)
        {
            if (m_Slots[i] != null)
            {
                // Each slot is redrawn with the pet whose BagIndex matches it, or null when the
                // slot is empty.
                m_Slots[i].RefreshUI(GetSlotPet(i), OnSlotPetClick, -1, i, false, false, -1, OnSlotClick, i);
            }
        }
        for (int i = 0; i < m_PetItems.Count; i++)
        {
            // Old items are cleared before the list is emptied and new children are added.
            m_PetItems[i].Clear();
        }
        m_PetItems.Clear();
        List<GoodsData> pets = Global.Data.JingLingGoodsDataList;
        // A selection whose DbID is no longer in the pet bag, e.g. after the pet left the bag, is
        // dropped.
        if (m_SelectPet != null && PetDataController.GetPetDataByListAndDBID(pets, m_SelectPet.Id) == null)
        {
            m_SelectPet = null;
        }
        if (pets == null || m_PetGrid == null || m_PetItem == null)
        {
            return;
        }
        for (int i = 0; i < pets.Count; i++)
        {
            GameObject obj = NGUITools.AddChild(m_PetGrid, m_PetItem);
            obj.SetActive(true);
            // Each child is named after the pet's DbID and is highlighted again if it matches the
            // surviving selection.
            obj.name = pets[i].Id.ToString();
            FairyIconBg item = obj.GetComponent<FairyIconBg>();
            item.RefreshUI(pets[i], OnPetClick, -1, -1, true);
            item.SetSelect(m_SelectPet != null && m_SelectPet.Id == pets[i].Id);
            m_PetItems.Add(item);
        }
        UIGrid grid = m_PetGrid.GetComponent<UIGrid>();
        if (grid != null)
        {
            // Children were added at the end, so the grid is asked to lay them out again.
            grid.repositionNow = true;
        }
    }

    /// <summary>
    /// 在位置 index 上阵的精灵, 没有时为 null
    /// </summary>
    private GoodsData GetSlotPet(int index)
    {
        // Returns the first equipped entry whose BagIndex equals the slot index.
        List<GoodsData> equipPet = Global.Data.equipPet;
        for (int i = 0; equipPet != null && i < equipPet.Count; i++)
        {
            if (equipPet[i].BagIndex == index)
            {
                return equipPet[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 选中精灵背包里的精灵
    /// </summary>
    private void OnPetClick(FairyIconBg item)
    {
        // Stores the clicked item's pet and highlights only that item.
        m_SelectPet = item.petData;
        for (int i = 0; i < m_PetItems.Count; i++)
        {
            m_PetItems[i].SetSelect(m_PetItems[i] == item);
        }
    }

    /// <summary>
    /// 点了位置: 选中的精灵在这里上阵
    /// </summary>
    private void OnSlotClick(int index)
    {
        if (m_SelectPet == null)
        {
            Super.HintMainText(TMLocalization.Get("STR_WEIXUANZHONGJINGLINGWU6230"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            return;
        }
        // The selected pet is sent to the clicked slot with its whole count. This window does not
        // change until RefreshUI runs.
        GameInstance.Game.SpriteModGoods(3, m_SelectPet.Id, m_SelectPet.GoodsID, 0, SITE_EQUIP_PET, m_SelectPet.GCount, index);
    }

    /// <summary>
    /// 点了位置上的精灵: 卸下
    /// </summary>
    private void OnSlotPetClick(FairyIconBg slot)
    {
        GoodsData pet = slot.petData;
        if (pet != null)
        {
            // Sends the pet back to the pet bag with index -1; clicks on empty slots are ignored.
            GameInstance.Game.SpriteModGoods(3, pet.Id, pet.GoodsID, 0, SITE_PET_BAG, pet.GCount, -1);
        }
    }

    /// <summary>
    /// 精灵离开了背包: 不再选中它
    /// </summary>
    public void RemoveBackpackGoods(GoodsData goods)
    {
        // Matched by DbID, since the removed goods may be a different object than the selected
        // one.
        if (goods != null && m_SelectPet != null && m_SelectPet.Id == goods.Id)
        {
            m_SelectPet = null;
        }
    }
}
