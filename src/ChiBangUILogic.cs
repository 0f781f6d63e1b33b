/*
 * Runs the full-screen wing window. Open closes any copy that is already open, then loads the wing
 * prefab again. InitializeComponent binds the close, wear, star-up and upgrade buttons; each
 * action button sends only the role ID, with its own command code. After the prefab loads,
 * InitPartData reads the role's wing data and the wing config for the role's occupation, and fills
 * the labels and the wear button. SetChiBang and JingJieChengGong are the entry points that refill
 * the window when results arrive. They also clear the auto flags when a result fails.
 */
using Server.Data;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 翅膀
/// </summary>
public class ChiBangUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public ChiBangUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_ChiBangUI;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = true;
        // Closing an open copy first means each Open goes through a fresh prefab load and
        // OpenForm.
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_CHIBANG_PATH);
        OpenForm();
    }

    /// <summary>
    /// Each button is looked up by its prefab name and is bound only if it is found. A missing
    /// button leaves the rest of the window working.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        m_CloseBtn = GetTMButton(n_CloseBtn);
        if (m_CloseBtn != null)
        {
            m_CloseBtn.MouseLeftButtonUp = OnCloseBtnClick;
        }
        TMButton peiDai = GetTMButton(n_PeiDaiBtn);
        if (peiDai != null)
        {
            peiDai.MouseLeftButtonUp = OnPeiDaiBtnClick;
        }
        TMButton shengXing = GetTMButton(n_ShengXingBtn);
        if (shengXing != null)
        {
            shengXing.MouseLeftButtonUp = OnShengXingBtnClick;
        }
        TMButton jinJie = GetTMButton(n_JinJieBtn);
        if (jinJie != null)
        {
            jinJie.MouseLeftButtonUp = OnJinJieBtnClick;
        }
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    /// <summary>
    /// 佩戴翅膀: 回复 611 (WINGOFFONRespond) "0:翅膀ID" 时翅膀戴上
    /// </summary>
    private void OnPeiDaiBtnClick(GameObject go)
    {
        // The request text is only the role ID. The command code is the only thing that tells
        // wear, star-up and upgrade apart.
        GameInstance.Game.SendData(string.Format("{0}", Global.Data.RoleID), CMD_SPR_WINGOFFON);
    }

    /// <summary>
    /// 升星: 回复 609 (WINGUPSTARRespond) 带新的星数; 金币不足时打开金币的获取指引
    /// </summary>
    private void OnShengXingBtnClick(GameObject go)
    {
        GameInstance.Game.SendData(string.Format("{0}", Global.Data.RoleID), CMD_SPR_WINGUPSTAR);
    }

    /// <summary>
    /// 进阶: 回复 610 (WINGUPGRADERespond) 带新的翅膀ID; 材料不足时提示
    /// </summary>
    private void OnJinJieBtnClick(GameObject go)
    {
        GameInstance.Game.SendData(string.Format("{0}", Global.Data.RoleID), CMD_SPR_WINGUPGRADE);
    }

    /// <summary>
    /// 翅膀变化的类型 (SetChiBang)
    /// </summary>
    public enum ChangeType
    {
        ChiBang,
        Star,
    }

    private const string n_LevelLabel = "LevelLabel";
    private const string n_StarLabel = "StarLabel";
    private const string n_PeiDaiBtn = "PeiDaiBtn";
    private const string n_NameLabel = "NameLabel";
    private const string n_StarCostLabel = "StarCostLabel";
    private const string n_JinJieCostLabel = "JinJieCostLabel";
    private const string n_ShengXingBtn = "ShengXingBtn";
    private const string n_JinJieBtn = "JinJieBtn";

    /// <summary>
    /// 佩戴/卸下翅膀
    /// </summary>
    private const int CMD_SPR_WINGOFFON = 611;

    /// <summary>
    /// 升星, 进阶
    /// </summary>
    private const int CMD_SPR_WINGUPSTAR = 609;
    private const int CMD_SPR_WINGUPGRADE = 610;

    /// <summary>
    /// These flags are only cleared here: by the Stop methods, and by SetChiBang when a result
    /// fails.
    /// </summary>
    private bool m_AutoJingJie = false;
    private bool m_AutoTiSheng = false;

    protected override void OnUILoadFinish(bool bSuccess)
    {
        // This runs whatever bSuccess is. Labels that a failed load did not provide are skipped by
        // the null checks.
        InitPartData();
    }

    /// <summary>
    /// 刷新翅膀数据: 阶数, 星数, 名字(wing_职业 表), 升星的金币(满星时空), 进阶的材料"名字 有的/要的"(最高阶时空)
    /// </summary>
    public void InitPartData()
    {
        // With no wing, the level and star labels show "0", the name and both costs are empty, and
        // the wear button stays enabled.
        WingData wing = Global.Data.roleData.MyWingData;
        UILabel level = GetLabel(n_LevelLabel);
        if (level != null)
        {
            // The level label shows WingID directly.
            level.text = wing != null ? wing.WingID.ToString() : "0";
        }
        UILabel star = GetLabel(n_StarLabel);
        if (star != null)
        {
            star.text = wing != null ? wing.ForgeLevel.ToString() : "0";
        }
        // The config table is picked by occupation, so occupation 2 reads "wing_2", and the row is
        // looked up by WingID.
        WingVO vo = wing != null ? ConfigVO<WingVO>.GetInstance(string.Format("wing_{0}", Global.Data.roleData.Occupation)).GetData(wing.WingID) : null;
        SetLabelText(n_NameLabel, vo != null ? vo.Name : string.Empty);
        // The gold cost shows only while ForgeLevel is below StarNum. For example, StarNum 10 and
        // ForgeLevel 10 leave the label empty.
        SetLabelText(n_StarCostLabel, vo != null && wing.ForgeLevel < vo.StarNum ? vo.StarJinBi.ToString() : string.Empty);
        string jinJieCost = string.Empty;
        // JinJieGoods is read as "goodsID,count". "1001,5" with 3 in the bag shows "<name> 3/5".
        // An empty string splits into one part, so the label stays empty.
        string[] goods = vo != null ? vo.JinJieGoods.Split(',') : new string[0];
        if (goods.Length > 1)
        {
            int goodsID = Global.SafeConvertToInt32(goods[0]);
            jinJieCost = string.Format("{0} {1}/{2}", GoodVOLogic.GetGoodsNameByID(goodsID), GoodsManager.GetTotalGoodsCountByID(goodsID), goods[1]);
        }
        SetLabelText(n_JinJieCostLabel, jinJieCost);
        // The wear button is disabled while the wing's Using value is above zero.
        SetPeiDaiBtn(wing != null && wing.Using > 0);
    }

    private void SetLabelText(string name, string text)
    {
        UILabel label = GetLabel(name);
        if (label != null)
        {
            label.text = text;
        }
    }

    /// <summary>
    /// 进阶/升星结果: refresh, and keep the auto loop going on success.
    /// </summary>
    /// <summary>
    /// 上一次升星是否暴击(服务器给的，界面显示)
    /// </summary>
    public int LastIsBaoJi;

    public void SetChiBang(bool refresh, bool success, int changeType, int failedOld, int ret, int isBaoJi = 0)
    {
        // The crit flag is stored before anything else, so LastIsBaoJi reflects the latest result
        // even when no refresh follows.
        LastIsBaoJi = isBaoJi;
        if (success && isBaoJi > 0)
        {
            GameObject baoJi = GetGameObject("BaoJiEffect");
            if (baoJi != null)
            {
                // Turning the effect off and then on restarts it, even if the previous crit effect
                // is still showing.
                baoJi.SetActive(false);
                baoJi.SetActive(true);
            }
        }
        if (refresh)
        {
            InitPartData();
        }
        // A negative ret counts as failure even when success is true, and it stops both auto
        // loops.
        if (!success || ret < 0)
        {
            StopAutoJingJie();
            StopAutoTiSheng();
        }
    }

    /// <summary>
    /// 进阶成功
    /// </summary>
    public void JingJieChengGong()
    {
        // This stops only the upgrade loop. The star loop flag is left as it is.
        StopAutoJingJie();
        InitPartData();
    }

    /// <summary>
    /// 佩戴按钮 (shown as worn)
    /// </summary>
    public void SetPeiDaiBtn(bool worn)
    {
        TMButton btn = GetTMButton(n_PeiDaiBtn);
        if (btn != null)
        {
            btn.isEnabled = !worn;
        }
    }

    public void StopAutoJingJie()
    {
        m_AutoJingJie = false;
    }

    public void StopAutoTiSheng()
    {
        m_AutoTiSheng = false;
    }
}
