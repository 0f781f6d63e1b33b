/*
 * Full-screen lineup window that shows how many pets are equipped in Global.Data.equipPet and
 * which pet sits in each of three slots. Clicking an occupied slot asks the server to move that
 * pet back to the pet bag. The window itself changes only when RefreshUI is called again.
 */
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;

/// <summary>
/// 精灵布阵
/// </summary>
public class PetBuZhenUI : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public PetBuZhenUI()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_PetBuZhen;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = true;
        // Closing an instance that is already open makes a second Open reload the layout from
        // scratch.
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_PETBUZHEN_PATH);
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
    }

    private const int SLOT_COUNT = 3;
    private const int SITE_PET_BAG = 4000;

    protected override void OnUILoadFinish(bool bSuccess)
    {
        RefreshUI();
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    /// <summary>
    /// 上阵的精灵变了: 上阵的数目, 每个位置上的精灵(点了收回)
    /// </summary>
    public void RefreshUI()
    {
        List<GoodsData> equipPet = Global.Data.equipPet;
        GetLabel("EquipCountLabel").text = (equipPet != null ? equipPet.Count : 0).ToString();
        for (int slot = 0; slot < SLOT_COUNT; slot++)
        {
            GoodsData pet = null;
            // If several equipped pets share a BagIndex, the last one in list order takes the
            // slot.
            for (int i = 0; equipPet != null && i < equipPet.Count; i++)
            {
                if (equipPet[i].BagIndex == slot)
                {
                    pet = equipPet[i];
                }
            }
            GameObject slotObj = GetGameObject("Slot" + slot);
            GetLabel("Name_Lbl", slotObj).text = pet != null ? GoodsManager.GetGoodsNameByID(pet.GoodsID) : string.Empty;
            // The handler is replaced on every refresh and captures this iteration's pet, so each
            // slot releases its own pet; clicks on empty slots are ignored.
            UIEventListener.Get(slotObj).onClick = delegate(GameObject go)
            {
                if (pet != null)
                {
                    GameInstance.Game.SpriteModGoods(3, pet.Id, pet.GoodsID, 0, SITE_PET_BAG, pet.GCount, -1);
                }
            };
        }
    }
}
