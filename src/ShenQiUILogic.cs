/*
 * Full-screen window showing the artifact's level, its goods and the material needed for the next
 * level. The level comes from the role's common parameters, and the material from the role's
 * occupation rows in DaTianShiLevelUp.xml. The up button sets IsWaitingUpdate and sends the role
 * ID with 1603; HandleShenQiUpdate takes the reply, clears the flag, replays an effect and
 * redraws.
 */
using System.Collections.Generic;
using TMAudio;
using AldaRix.GameEngine.GameCore;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 神器
/// </summary>
public class ShenQiUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public ShenQiUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_ShenQiUI;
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
        LoadUIByPath(UIConst.UI_SHENQI_PATH);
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
        TMButton upBtn = GetTMButton(n_UpBtn);
        if (upBtn != null)
        {
            upBtn.MouseLeftButtonUp = OnUpBtnClick;
        }
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        ShowShenQi();
    }

    private const string n_UpBtn = "UpBtn";

    /// <summary>
    /// 神器升级 (UPDATEARTIFACTDATA): "角色ID"
    /// </summary>
    private const int CMD_SPR_UPDATEARTIFACTDATA = 1603;

    /// <summary>
    /// 神器等级 (通用参数 ShenQiDengJI)
    /// </summary>
    private static int ShenQiLevel()
    {
        Dictionary<int, int> param = Global.Data.roleData.RoleCommonUseIntPamams;
        int level = 0;
        if (param != null)
        {
            // Level stays 0 when the entry is missing, and also when the parameter table is null.
            param.TryGetValue((int)RoleCommonUseIntParamsIndexs.ShenQiDengJI, out level);
        }
        return level;
    }

    /// <summary>
    /// 本职业在这一等级的神器表行 (ShenQi/DaTianShiLevelUp.xml), 没有时为 null
    /// </summary>
    private static XmlNodeData LevelRow(int level)
    {
        XmlNodeData dt = XmlDataManager.GetXmlData("Config/ShenQi/DaTianShiLevelUp.xml");
        XmlNodeData row = null;
        if (dt != null && dt.NodeList != null)
        {
            for (int i = 0; i < dt.NodeList.Count; i++)
            {
                // The loop does not stop at a match, so when several rows share occupation and
                // level the last one wins.
                if (dt.NodeList[i].GetInt("Occupation") == Global.Data.roleData.Occupation && dt.NodeList[i].GetInt("Level") == level)
                {
                    row = dt.NodeList[i];
                }
            }
        }
        return row;
    }

    /// <summary>
    /// 神器的等级和它的物品, 升下一级要的材料(拥有的/要的); 已到最高级时不显示材料
    /// </summary>
    private void ShowShenQi()
    {
        int level = ShenQiLevel();
        GetLabel("Level_Lbl").text = level.ToString();
        List<int> goods = RoleDataHelper.GetShenQiData(Global.Data.roleData);
        string names = string.Empty;
        if (goods != null)
        {
            for (int i = 0; i < goods.Count; i++)
            {
                // Names are joined by single spaces, with none before the first.
                names += (i > 0 ? " " : string.Empty) + GoodsManager.GetGoodsNameByID(goods[i]);
            }
        }
        GetLabel("Goods_Lbl").text = names;
        XmlNodeData row = LevelRow(level);
        // Material is shown only when rows exist for both this level and the next, so at the top
        // level both material labels are blank; e.g. owning 4 of a NeedGoodsNum of 10 shows 4/10.
        bool canUp = row != null && LevelRow(level + 1) != null;
        // The requirement is read from the current level's row, not from the next level's.
        int needID = canUp ? row.GetInt("NeedGoodsID") : 0;
        GetLabel("NeedGoods_Lbl").text = canUp ? GoodsManager.GetGoodsNameByID(needID) : string.Empty;
        GetLabel("NeedGoodsNum_Lbl").text = canUp ? string.Format("{0}/{1}", GoodsManager.GetTotalGoodsCountByID(needID), row.GetInt("NeedGoodsNum")) : string.Empty;
    }

    private void OnUpBtnClick(GameObject go)
    {
        // The flag is set before sending so it is already true for the whole wait for the reply.
        IsWaitingUpdate = true;
        GameInstance.Game.SendData(string.Format("{0}", Global.Data.RoleID), CMD_SPR_UPDATEARTIFACTDATA);
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    /// <summary>
    /// 神器升级请求发出后、回复到达前为 true
    /// </summary>
    public bool IsWaitingUpdate = false;

    /// <summary>
    /// 神器升级的回复：upgraded 为 true 时升了一级(结果 0)，否则只是进度增加(结果 1)
    /// </summary>
    public void HandleShenQiUpdate(bool upgraded)
    {
        IsWaitingUpdate = false;
        GameObject effect = GetGameObject(upgraded ? "UpSuccessEffect" : "UpEffect");
        if (effect != null)
        {
            // Turning the effect off and on again restarts it even when it is still active from an
            // earlier reply.
            effect.SetActive(false);
            effect.SetActive(true);
        }
        if (upgraded)
        {
            TMAudioManager.Instance.PlaySound("HUD_Player_BadgeUpgrade", 1);
        }
        ShowShenQi();
    }
}
