/*
 * Shows a full-screen window of combat-power reward tiers from the FuLiZhanLiVO config, with the
 * role's combat force and, per tier, the power needed and the reward. On load it shows the current
 * combat force and queries the server. RefreshGainStates turns the server's claimed-id list into
 * m_Items, and UpdateAwardGainState marks one tier claimed after a claim. Both then call
 * RefreshItems, which sorts m_Items and rebuilds the grid. Unclaimed tiers get a claim button and
 * claimed ones get a done marker.
 */
using System.Collections.Generic;
using AldaRix.Common;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 战力奖励: 角色的战力, 各档 (FuLiZhanLi.xml) 要的战力和奖励, 已领的在后; 战力够的领取 (1946)
/// </summary>
public class FuLiPartZhanLiLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";
    private const string n_ZhanLi_Lbl = "ZhanLi_Lbl";
    private const string n_Award = "Award";
    private const string n_Item = "FuLiPartZhanLiItem";
    private const string n_NeedZhanLi_Lbl = "NeedZhanLi_Lbl";
    private const string n_Award_Lbl = "Award_Lbl";
    private const string n_BtnGet = "BtnGet";
    private const string n_Done = "yiwancheng";

    private TMButton m_CloseBtn;

    /// <summary>
    /// 各档和它的领取状态
    /// </summary>
    private List<FuLiPartZhanLiItemData> m_Items = new List<FuLiPartZhanLiItemData>();

    public FuLiPartZhanLiLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindow_FuLiItemZhanLi;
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
        LoadUIByPath(UIConst.UI_FULIPARTZHANLI_PATH);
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

    protected override void OnUILoadFinish(bool bSuccess)
    {
        GetGameObject(n_Item).SetActive(false);
        // The label is set once here from the role's current combat force; RefreshItems reads
        // CombatForce again to enable buttons but never rewrites this label.
        GetLabel(n_ZhanLi_Lbl).text = Global.Data.roleData.CombatForce.ToString();
        GameInstance.Game.SpriteQueryZhanLiGiftInfo();
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    /// <summary>
    /// 已领的档 (服务器: 档的ID, 逗号分隔)
    /// </summary>
    public void RefreshGainStates(string gained)
    {
        List<int> ids = new List<int>();
        // Empty fields are skipped, so "" gives no ids and "3,,5," gives [3, 5]; each non-empty
        // field goes through SafeConvertToInt32.
        string[] fields = gained.Split(',');
        for (int i = 0; i < fields.Length; i++)
        {
            if (fields[i].Length > 0)
            {
                ids.Add(Global.SafeConvertToInt32(fields[i]));
            }
        }
        // m_Items is rebuilt from the full config on every call, one item per tier, so tiers
        // absent from the string are marked CanNotGain.
        m_Items.Clear();
        ListView<FuLiZhanLiVO> list = ConfigVO<FuLiZhanLiVO>.Instance.GetDataList();
        for (int i = 0; i < list.Count; i++)
        {
            FuLiPartZhanLiItemData item = new FuLiPartZhanLiItemData();
            item.GetStaticData(list[i].ID);
            item.mZhanLiItemGainStates = ids.Contains(item.ID) ? FuLiPartZhanLiGainState.Gained : FuLiPartZhanLiGainState.CanNotGain;
            m_Items.Add(item);
        }
        RefreshItems();
    }

    /// <summary>
    /// 领到了档 id
    /// </summary>
    public void UpdateAwardGainState(int id)
    {
        for (int i = 0; i < m_Items.Count; i++)
        {
            // An id that matches no tier changes nothing, yet the grid is still rebuilt.
            if (m_Items[i].ID == id)
            {
                m_Items[i].mZhanLiItemGainStates = FuLiPartZhanLiGainState.Gained;
            }
        }
        RefreshItems();
    }

    private void RefreshItems()
    {
        // Sort reorders m_Items in place using the items' own comparison, so row order can differ
        // from config order.
        m_Items.Sort();
        GameObject grid = GetGameObject(n_Award);
        GameObject template = GetGameObject(n_Item);
        TMTools.ClearAllChild(grid.transform);
        for (int i = 0; i < m_Items.Count; i++)
        {
            FuLiZhanLiVO vo = m_Items[i].GetStaticData();
            int id = vo.ID;
            bool gained = m_Items[i].mZhanLiItemGainStates == FuLiPartZhanLiGainState.Gained;
            GameObject go = NGUITools.AddChild(grid, template);
            go.name = id.ToString();
            go.SetActive(true);
            GetLabel(n_NeedZhanLi_Lbl, go).text = vo.needZhanli.ToString();
            GetLabel(n_Award_Lbl, go).text = GoodsManager.GetGoodsListText(GoodsManager.GetDummyGoodsDataList(vo.AwardGoods));
            TMButton btnGet = GetTMButton(n_BtnGet, go);
            // The claim button shows only on unclaimed tiers; the done marker below shows only on
            // claimed ones.
            btnGet.gameObject.SetActive(!gained);
            // Enabling depends on power alone: with combat force 12000, a tier needing 10000 is
            // clickable and one needing 15000 is greyed out.
            btnGet.isEnabled = Global.Data.roleData.CombatForce >= vo.needZhanli;
            btnGet.MouseLeftButtonUp = delegate(GameObject btn)
            {
                GameInstance.Game.SpriteGetZhanLiGift(id);
            };
            GetGameObject(n_Done, go).SetActive(gained);
        }
        grid.GetComponent<UIGrid>().Reposition();
    }
}
