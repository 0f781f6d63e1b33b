/*
 * Shows the MoHun fire level and its attributes. After load it draws the level stored on the role
 * data, then asks the server for a refresh. HandleMoHunData takes the reply, writes the new level
 * back to the role data and redraws. The fire button sends the request to raise the level, and its
 * answer comes back the same way. ShowLevel rebuilds the attribute rows from the MoHunVO rows for
 * this level and the next.
 */
using Server.Data;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 魔魂觉醒
/// </summary>
public class MoHunJueXinLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public MoHunJueXinLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_MoHunJueXing;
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
        LoadUIByPath(UIConst.UI_MOHUNJUEXIN_PATH);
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
        GetTMButton("FireBtn").MouseLeftButtonUp = OnFireBtnClick;
        ShowLevel(Global.Data.roleData.MoHunFireProperty);
        // 魔魂的等级和积分 (回复 SPR_MOHUN_FLUSH)
        GameInstance.Game.SpriteMoHunFlush();
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    /// <summary>
    /// 点燃下一级(回复 SPR_MOHUN_FIRE)
    /// </summary>
    private void OnFireBtnClick(GameObject go)
    {
        GameInstance.Game.SpriteMoHunFire();
    }

    public MoHunFireLogicData m_Data;

    public void HandleMoHunData(MoHunFireLogicData data)
    {
        // The reply is kept even when it carries an error; only a zero ErrorCode changes the role
        // data and the display.
        m_Data = data;
        if (data.ErrorCode != 0)
        {
            return;
        }
        // Writing the level back means the next open draws the newest level before the server
        // answers.
        Global.Data.roleData.MoHunFireProperty = data.FireLevel;
        GetLabel("JiFen_Lbl").text = data.XunBaoJiFen.ToString();
        ShowLevel(data.FireLevel);
    }

    /// <summary>
    /// 魔魂的等级和这一级的属性(MoHun.xml), 一项一行, 带下一级的增加
    /// </summary>
    private void ShowLevel(int level)
    {
        GetLabel("Level_Lbl").text = level.ToString();
        MoHunVO cur = ConfigVO<MoHunVO>.Instance.GetData(level);
        // At the top level next can be null, and it is passed on as is to each item.
        MoHunVO next = ConfigVO<MoHunVO>.Instance.GetData(level + 1);
        GameObject grid = GetGameObject("AttrGrid");
        GameObject template = GetGameObject("AttrItem");
        // The template is hidden so only its clones show. Old rows are cleared before the early
        // return, so a level without a config row leaves the grid empty.
        template.SetActive(false);
        TMTools.ClearAllChild(grid.transform);
        if (cur == null)
        {
            return;
        }
        foreach (int id in cur.showShuXing.Keys)
        {
            GameObject go = NGUITools.AddChild(grid, template);
            go.name = id.ToString();
            go.SetActive(true);
            go.GetComponent<MoHunItem>().RefreshUI(id, cur, next);
        }
        grid.GetComponent<UIGrid>().Reposition();
    }
}
