/*
 * Pet detail window opened with a GoodsData parameter. On load it shows the pet's name, base star
 * and whether it is equipped. Its fight button either sends the pet back to the pet bag or equips
 * it into a slot. Other code calls the static RefreshUI after pet data changes, so an open window
 * redraws.
 */
using System.Collections.Generic;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;

/// <summary>
/// 精灵详情
/// </summary>
public class PetDetailUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public PetDetailUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_PetDetail;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
    }

    public override void Open()
    {
        // Unlike the full-screen pet windows, this one is not full screen and is shown at the
        // NormalTop level.
        m_bIsFullScreenUI = false;
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_PETDETAIL_PATH);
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
    private const int SITE_EQUIP_PET = 5000;

    /// <summary>
    /// 显示的精灵 (打开时的参数)
    /// </summary>
    public GoodsData m_Pet;

    public override void SetParam(object param)
    {
        base.SetParam(param);
        // A parameter other than GoodsData leaves m_Pet null, and ShowPet then draws nothing.
        m_Pet = param as GoodsData;
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        GetTMButton("ChuZhanBtn").MouseLeftButtonUp = OnChuZhanBtnClick;
        ShowPet();
    }

    private void OnCloseBtnClick(GameObject go)
    {
        // Closes directly instead of going through CloseByPublicUI.
        Close();
    }

    /// <summary>
    /// 精灵的名字, 星级(PetVO), 是否出战
    /// </summary>
    private void ShowPet()
    {
        if (m_Pet == null)
        {
            return;
        }
        // The current copy with the same DbID replaces the passed one, looked up in the equipped
        // list first and then the pet bag. If neither list has it, the passed copy stays.
        GoodsData pet = PetDataController.GetPetDataByListAndDBID(Global.Data.equipPet, m_Pet.Id)
            ?? PetDataController.GetPetDataByListAndDBID(Global.Data.JingLingGoodsDataList, m_Pet.Id);
        if (pet != null)
        {
            m_Pet = pet;
        }
        PetVO vo = PetVO.GetVOByID(m_Pet.GoodsID);
        GetLabel("Name_Lbl").text = GoodsManager.GetGoodsNameByID(m_Pet.GoodsID);
        GetLabel("Star_Lbl").text = vo != null ? vo.BasicStar.ToString() : "0";
        // Site 5000 marks an equipped pet.
        GetGameObject("Fight").SetActive(m_Pet.Site == SITE_EQUIP_PET);
    }

    /// <summary>
    /// 出战(放到第一个空着的位置, 都满时出战位)或收回
    /// </summary>
    private void OnChuZhanBtnClick(GameObject go)
    {
        if (m_Pet == null)
        {
            return;
        }
        if (m_Pet.Site == SITE_EQUIP_PET)
        {
            GameInstance.Game.SpriteModGoods(3, m_Pet.Id, m_Pet.GoodsID, 0, SITE_PET_BAG, m_Pet.GCount, -1);
            return;
        }
        int index = 0;
        // Scanning from the last slot down leaves index at the lowest empty slot. For example,
        // slot 0 taken with 1 and 2 free gives 1; when all slots are taken, index stays 0.
        for (int slot = SLOT_COUNT - 1; slot >= 0; slot--)
        {
            if (PetInSlot(slot) == null)
            {
                index = slot;
            }
        }
        GameInstance.Game.SpriteModGoods(3, m_Pet.Id, m_Pet.GoodsID, 0, SITE_EQUIP_PET, m_Pet.GCount, index);
    }

    private static GoodsData PetInSlot(int index)
    {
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
    /// 精灵变了: 打开中的精灵详情重新显示
    /// </summary>
    public static void RefreshUI()
    {
        // Static so it can be called without a reference; it redraws only when an instance exists
        // and is open.
        PetDetailUILogic ui = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_PetDetail) as PetDetailUILogic;
        if (ui != null && ui.isOpen())
        {
            ui.ShowPet();
        }
    }
}
