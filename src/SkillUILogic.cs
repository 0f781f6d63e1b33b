/*
 * Drives a full-screen skill window with an upgrade tab, which levels up or activates skills, and
 * a configuration tab, which assigns learned skills to scheme slots. Static caches filled by
 * InitSkillIDList hold the occupation's main skill IDs and the normal skill ID. OnUILoadFinish
 * builds one item per main skill and records items, child icons and level labels in dictionaries
 * that the click handlers read. mCurSkill holds the selection and must be set before any panel
 * refresh reads it. Requests go out through SendMessage, and the public Refresh and
 * ActiveSkillTalent methods redraw afterwards. Selecting a skill also previews it on a 3D model
 * through an action queue that Update advances.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using AldaRix.UIEngine;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine;
using AldaRix.GameEngine.GameCore;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using Server.Data;
using AldaRix.GameFramework;

public class SkillUILogic : TMUIBase
{
    #region 控件名称
    /// <summary>
    /// 等级
    /// </summary>
    protected const string Level = "Level";

    /// <summary>
    /// Control names passed to the GetTMButton, GetLabel, GetSprite and GetGameObject lookups.
    /// ActiveState and NormalState are prefixes that ProcessTabState and ShowStart complete with a
    /// tab number, e.g. ActiveState2.
    /// </summary>
    protected const string MainSkill = "MainSkill";
    protected const string SkillIcon = "SkillIcon";
    protected const string ChooseRotation = "ChooseRotation";
    protected const string ButtonWidget = "ButtonWidget";
    protected const string NormalState = "NormalState";
    protected const string ActiveState = "ActiveState";

    protected const string Upgrade = "Upgrade";
    protected const string ActiveBtn = "ActiveBtn";
    protected const string OneKey = "OneKey";
    protected const string CostMoney = "CostMoney";
    protected const string CostGood = "CostGood";

    protected const string NormalSkill = "NormalSkill";

    protected const string ConfigBtn = "ConfigBtn";
    protected const string ConfigNo = "ConfigNo";
    protected const string Left = "Left";
    protected const string Right = "Right";
    protected const string ConfigList = "ConfigList";


    protected const string Equip = "Equip";
    protected const string SkillLevel = "SkillLevel";
    protected const string SkillName = "SkillName";
    protected const string Attr1 = "Attr1";
    protected const string Attr2 = "Attr2";
    protected const string SkillDesc = "SkillDesc";
    protected const string LevelAdd = "LevelAdd";
    protected const string SkillCondition = "SkillCondition";
    protected const string ActiveMoney = "ActiveMoney";
    protected const string NormalLevel = "NormalLevel";
    protected const string CDValue = "CDValue";


    /// <summary>
    /// Slot names for main skill items. OnUILoadFinish looks slots up again as "Pos{i}", so slot i
    /// holds the i-th ID of skillIDList, and an ID with no matching slot gets no item.
    /// </summary>
    protected const string Pos0 = "Pos0";
    protected const string Pos1 = "Pos1";
    protected const string Pos2 = "Pos2";
    protected const string Pos3 = "Pos3";
    protected const string Pos5 = "Pos5";
    protected const string Pos4 = "Pos4";
    protected const string Pos6 = "Pos6";
    protected const string Pos7 = "Pos7";

    protected const string SkillItem = "SkillItem";
    protected const string Role3DModal = "Role3DModal";

    protected const string ConfigTab = "ConfigTab";
    protected const string UpgradeTab = "UpgradeTab";
    protected const string UpgradePanel = "UpgradePanel";
    protected const string ConfigPanel = "ConfigPanel";


    /// <summary>
    /// Effect objects that AddChild moves under whichever item just changed. Each exists once, so
    /// showing it somewhere new moves the single instance rather than cloning it.
    /// </summary>
    protected const string TiHuanAoYi_effect = "TiHuanAoYi_effect";
    protected const string AoYiJiHuo_effect = "AoYiJiHuo_effect";
    protected const string JiNengShengJi_effect = "JiNengShengJi_effect";
    #endregion

    #region ui资源
    protected TMButton m_Upgrade;
    protected TMButton m_ActiveBtn;
    protected TMButton m_OneKey;
    //升级 相关
    protected UILabel m_CostMoney;
    protected GameObject m_CostGood;
    protected GameObject m_NormalSkill;
    protected TMButton m_ConfigBtn;
    protected UISprite m_ConfigNo;
    protected UISprite m_Left;
    protected UISprite m_Right;
    protected GameObject m_ConfigList;

    protected TMButton m_Equip;
    protected UILabel m_SkillLevel, m_SkillName, m_Attr1, m_Attr2, m_SkillDesc, m_LevelAdd,
        m_SkillCondition, m_ActiveMoney, m_NormalLevel, m_CDValue;

    protected GameObject m_Pos0, m_Pos1, m_Pos2, m_Pos3, m_Pos5, m_Pos4, m_Pos6, m_Pos7;
    protected GameObject m_SkillItem, m_Role3DModal;

    protected GameObject m_ConfigTab, m_UpgradeTab, m_UpgradePanel, m_ConfigPanel;

    protected GameObject m_TiHuanAoYi_effect, m_AoYiJiHuo_effect, m_JiNengShengJi_effect;
    #endregion

    /// <summary>
    /// m_JiNengXuanZe is a template. OnUILoadFinish clones it into the panel as
    /// m_JiNengXuanZe_effect, which SetChooseEffect then moves under the selected icon.
    /// </summary>
    private GameObject m_JiNengXuanZe, m_JiNengManJi, m_JiNengXuanZe_effect;

    /// <summary>
    /// Set once the UI has loaded and cleared in Close, so a caller must check it for null before
    /// calling the public refresh methods.
    /// </summary>
    public static SkillUILogic Instance;

    #region 声明
    // 技能还需要的等级条件
    public string RenWuBuZu = TMLocalization.Get("STR_KAIQIJINENGXUYAO6711");//"您的任务等级: [ffffff][{0}][-][-]后开启技能[ffffff][{1}][-][-]";
    /// <summary>
    /// These format strings are fetched when the instance is constructed. Their {0} and {1} are
    /// filled by ClickChildSkill, ProcessUpgradePanel and ProcessConfigPanel.
    /// </summary>
    public string DengJiBuZu = TMLocalization.Get("STR_KAIQIJINENGXUYAO6712");//"您的等级: [ffffff][{0}][-][-]后开启技能[ffffff][{1}][-][-]";
    public string ZhuJiNengDengJiBuZu = TMLocalization.Get("STR_XUYAOJINENGDADAO6713");//"需要技能:[ffffff][{0}][-]达到[FFc900]{1}级[-]";
    public string JiNengWeiJiHuo = TMLocalization.Get("STR_XUYAOJIHUOJINENG443");//"需要激活:[ffffff][{0}][-]";
    public string XuYaoWuPinJiHuo = TMLocalization.Get("STR_JIHUOAOYIXUYAO444");//"激活[ffffff][{0}][-]需要物品: [ffffff][{1}][-]";

    /// <summary>
    /// Name pattern of the configuration slots. Slots are numbered from 1, so list index i maps to
    /// item_zuo{i+1}.
    /// </summary>
    protected const string item_zuo = "item_zuo{0}";
    /// <summary>
    /// Selected skill ID, or -1 when nothing is selected. It may be a main skill, a child skill or
    /// the normal skill; handlers tell these apart through SkillActVO.MainSkillID and nNormalSkill.
    /// </summary>
    private int mCurSkill = -1;
    /// <summary>
    /// Maps each main skill ID to its instantiated item and is filled by ProcessSkillItem. Several
    /// methods index it directly, so an ID must have an item before those methods are called for
    /// it.
    /// </summary>
    private Dictionary<int, GameObject> mainSkillList = new Dictionary<int, GameObject>();
    /// <summary>
    /// Maps each child skill ID to its icon inside a main item and is filled by ProcessSkillItem.
    /// ShowAoYi, the lock handlers and the talent refreshes look selections up here.
    /// </summary>
    private Dictionary<int, GameObject> childSkillList = new Dictionary<int, GameObject>();
    /// <summary>
    /// Maps each main skill ID to the level label under its Pos slot. ProcessSkillItem reads it, so
    /// OnUILoadFinish adds an entry before creating the item.
    /// </summary>
    private Dictionary<int, UILabel> skill2LevelLabel = new Dictionary<int, UILabel>();

    public static int MaxHP = 500;
    /// <summary>
    /// Static and shared by every instance. -1 means not loaded yet; InitSkillIDList fills it and
    /// ResetSkillData sets it back to -1.
    /// </summary>
    private static int nNormalSkill = -1;
    /// <summary>
    /// Static cache of the occupation's main skill IDs, built once by InitSkillIDList. It is null
    /// until then and after ResetSkillData, so code that indexes it calls InitSkillIDList first.
    /// </summary>
    private static List<int> skillIDList;

    /// <summary>
    /// Scheme index used by the configuration slots. It stays 1 in this class, and ShowEquipSkill
    /// is also called with 1.
    /// </summary>
    private int nCurScheme = 1;
    /// <summary>
    /// Skill group shown in the configuration list. The Left and Right handlers keep it at 0 or 1,
    /// and slot positions sent to the server are offset by four per group.
    /// </summary>
    private int nCurSkillGroup;
    /// <summary>
    /// Extra skill levels granted by talents, keyed by skill ID. LoadGuruSkill rebuilds it each
    /// time the UI loads, and ShowSkillInfo shows each value as the (+n) part.
    /// </summary>
    private Dictionary<int, int> guruSkillLevelDir = new Dictionary<int, int>();

    public static int mMaxLevel
    {
        // Read from the system parameters on every access rather than cached. checkSingleHongDian,
        // ShowSkillInfo and ProcessUpgradePanel compare skill levels against it.
        get { return ConfigSystemParam.GetSystemParamIntNumByName("PlayerMaxLevel"); }
    }

    #endregion

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_SkillUI;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }

	/// <summary>
	/// Inis the component.
	/// </summary>
	/// <param name="bSuccess">If set to <c>true</c> b success.</param>
    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);

        m_Equip = GetTMButton(Equip);
        m_SkillLevel = GetLabel(SkillLevel);
        m_SkillName = GetLabel(SkillName);
        m_Attr1 = GetLabel(Attr1);
        m_Attr2 = GetLabel(Attr2);
        m_SkillDesc = GetLabel(SkillDesc);
        m_LevelAdd = GetLabel(LevelAdd);
        m_SkillCondition = GetLabel(SkillCondition);
        m_ActiveMoney = GetLabel(ActiveMoney);
        m_NormalLevel = GetLabel(NormalLevel);
        m_CDValue = GetLabel(CDValue);

        m_Pos0 = GetGameObject(Pos0);
        m_Pos1 = GetGameObject(Pos1);
        m_Pos2 = GetGameObject(Pos2);
        m_Pos3 = GetGameObject(Pos3);
        m_Pos5 = GetGameObject(Pos5);
        m_Pos4 = GetGameObject(Pos4);
        m_Pos6 = GetGameObject(Pos6);
        m_Pos7 = GetGameObject(Pos7);
        m_SkillItem = GetGameObject(SkillItem);
        m_Role3DModal = GetGameObject(Role3DModal);

        m_ConfigTab = GetGameObject(ConfigTab);
        m_UpgradeTab = GetGameObject(UpgradeTab);
        m_UpgradePanel = GetGameObject(UpgradePanel);
        m_ConfigPanel = GetGameObject(ConfigPanel);

        m_TiHuanAoYi_effect = GetGameObject(TiHuanAoYi_effect);
        m_AoYiJiHuo_effect = GetGameObject(AoYiJiHuo_effect);
        m_JiNengShengJi_effect = GetGameObject(JiNengShengJi_effect);

        m_JiNengXuanZe = GetGameObject(JiNengXuanZe);
        m_JiNengManJi = GetGameObject(JiNengManJi);

        m_Upgrade = GetTMButton(Upgrade, m_UpgradePanel);
        m_CostMoney = GetLabel(CostMoney, m_UpgradePanel);
        m_CostGood = GetGameObject(CostGood, m_UpgradePanel);
        m_NormalSkill = GetGameObject(NormalSkill, m_UpgradePanel);

        m_ActiveBtn = GetTMButton(ActiveBtn, m_UpgradePanel);
        m_OneKey = GetTMButton(OneKey, m_UpgradePanel);

        //所有技能玩家升级提示语
        string skillUpOn = ConfigSystemParam.GetSystemParamByName("SkillLevelUpOn", true);
        if (!string.IsNullOrEmpty(skillUpOn))
        {
            string[] temp = skillUpOn.Split(',');
            if (temp.Length > 1)
            {
                GetLabel("DengJiLimit", m_UpgradePanel).text = string.Format(TMLocalization.Get("STR_JIHUOJIZHIHOUKAI6716"), temp[0], temp[1]);
                GetLabel("DengJiLimit", m_UpgradePanel).overflowMethod = UILabel.Overflow.ResizeFreely;

                if (Global.Data.roleData.Level >= Global.SafeConvertToInt32(temp[0]) || Global.Data.roleData.VIPLevel >= Global.SafeConvertToInt32(temp[1]))
                {
                    UpLevelLimit = false;
                }
                else
                {
                    UpLevelLimit = true;
                }
            }
        }

        if (UpLevelLimit)
        {
            m_OneKey.isEnabled = false;
        }
        else 
        {
            GetLabel("DengJiLimit", m_UpgradePanel).gameObject.SetActive(false);
        }

        m_ConfigBtn = GetTMButton(ConfigBtn, m_ConfigPanel);
        m_ConfigNo = GetSprite(ConfigNo, m_ConfigPanel);
        m_Left = GetSprite(Left, m_ConfigPanel);
        m_Right = GetSprite(Right, m_ConfigPanel);
        m_ConfigList = GetGameObject(ConfigList, m_ConfigPanel);

        #region 海外背景
        if (Context.IsHaiwai)
        {
            Transform t = m_SkillItem.transform.parent.FindChild("Texture");
            if (t != null)
            {
                ShowNetImage pic = t.gameObject.AddComponent<ShowNetImage>();
                if (pic != null)
                {
                    pic.URL = "NetImages/GameRes/ResourcesImages/BeiJing.jpg";
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Sets fixed sizes and positions on the description background and on the condition label's
    /// children by child index. The prefab must therefore keep a child named Sprite beside the
    /// description and keep those two children in that order.
    /// </summary>
    protected override void InitializeComponent_Local()
    {
        m_SkillDesc.transform.parent.Find("Sprite").GetComponent<UISprite>().width = 570;

        m_SkillCondition.transform.GetChild(1).GetComponent<UISprite>().height = 125;
        m_SkillCondition.transform.GetChild(0).localPosition = new Vector3(0, 90, 0);
    }

    public override void Open()
    {
        // Closing first when the window is already open makes a second Open go through Close
        // before the prefab is loaded again.
        if (isOpen())
        {
            Close();
        }

        m_bIsFullScreenUI = true;

        base.Open();

        LoadUIByPath(UIConst.UI_SKILL_PATH);

        OpenForm();

        // The skill camera is switched on here. Close, tip clicks and guide windows switch it off.
        UISceneManager.Instance.RoleSkillCamera.gameObject.SetActive(true);

        TMAudio.TMAudioManager.Instance.PlaySound("INTERFACE_Mainmenu_OpenSkill");
    }

    /// <summary>
    /// Clears both static caches, so the next InitSkillIDList reads the system parameters again for
    /// the current role's occupation.
    /// </summary>
    public static void ResetSkillData()
    {
        skillIDList = null;
        nNormalSkill = -1;
    }

	/// <summary>
	/// Close this UI panel.
	/// </summary>
    public override void Close()
    {
        // Cameras are refreshed with true here and with false once the UI finishes loading.
        if (UIManage.GetInstance().MainCamera != null)
        {
            UIManage.GetInstance().RefreshCameras(true);
        }

        UISceneManager.Instance.RoleSkillCamera.gameObject.SetActive(false);
        // Dropping the fake sprite and curTMAnimation makes the next PlaySkill build a new
        // animation around the current model target.
        Instance = null;

        if (fakeSprite != null)
        {
            fakeSprite.Destroy();
            fakeSprite = null;
        }

        curTMAnimation = null;

        base.Close();

        // Hides any network wait indicator that ActiveTalent or SwitchSkillIcon left showing.
        Super.HideNetWaiting();
    }

    /// <summary>
    /// Fills both static caches, each only while it is empty. OccupationSkill holds one
    /// comma-separated list per occupation, separated by '|' and indexed by the role's Occupation:
    /// with "11,12|21,22" and Occupation 1 the list becomes [21, 22]. PuGongSkill holds one ID per
    /// occupation, separated by commas. int.Parse throws on a non-numeric entry, and a string with
    /// too few parts throws when indexed.
    /// </summary>
    private static void InitSkillIDList()
    {
        if (skillIDList == null)
        {
            skillIDList = new List<int>();
            string skillStr = ConfigSystemParam.GetSystemParamByName("OccupationSkill", true);
            string[] arr = skillStr.Split('|');
            skillStr = arr[Global.Data.roleData.Occupation];
            arr = skillStr.Split(',');
            for (int i = 0; i < arr.Length; i++)
            {
                skillIDList.Add(int.Parse(arr[i]));
            }
        }

        if (nNormalSkill == -1)
        {
            string puGongSkill = ConfigSystemParam.GetSystemParamByName("PuGongSkill", true);
            string[] puGongSkillArr = puGongSkill.Split(',');
            nNormalSkill = int.Parse(puGongSkillArr[Global.Data.roleData.Occupation]);
        }
    }

    /// <summary>
    /// Raises the UI load finish event.
    /// </summary>
    /// <param name="bSuccess">If set to <c>true</c> b success.</param>
	protected override void OnUILoadFinish(bool bSuccess)
    {
        // Talent bonus levels must be ready before any ShowSkillInfo call, and InitLeftMenu below
        // triggers one through ClickConfigTab.
        LoadGuruSkill();

        // Published before the items exist, so static callers can reach the instance from here on.
        Instance = this;

        m_Equip.AudioName = UIAudioName.SpecailAudio;
        // The Equip button equips or unequips the selected child skill through ActiveTalent.
        m_Equip.MouseLeftButtonUp = ActiveTalent;

        // Makes sure skillIDList is built before the loop indexes it. Items are created in list
        // order.
        InitSkillIDList();
        for (int i = 0; i < skillIDList.Count; i++)
        {
            MagicInfoVO vo = ConfigVO<MagicInfoVO>.Instance.GetData(skillIDList[i]);
            GameObject parent = GetGameObject(string.Format("Pos{0}", i));
            if (null != parent)
            {
                // Child 0 of each Pos slot is that skill's level label. It must be recorded before
                // ProcessSkillItem runs, because that method reads it.
                UILabel level = parent.transform.GetChild(0).GetComponent<UILabel>();

                skill2LevelLabel[skillIDList[i]] = level;
                // Each item is cloned from the SkillItem template, named with the skill ID and
                // then wired up by ProcessSkillItem.
                GameObject go = NGUITools.AddChild(parent, m_SkillItem);
                go.name = vo.ID.ToString();
                go.SetActive(true);
                ProcessSkillItem(go, vo.ID);
            }
        }

        // Each effect's renderers get a TMUIRendererWidget in the Overlay queue before the effects
        // are first shown.
        ProcessMeshRender(m_TiHuanAoYi_effect);
        ProcessMeshRender(m_AoYiJiHuo_effect);
        ProcessMeshRender(m_JiNengShengJi_effect);

        // The selection effect is cloned once into the panel and reused for every later selection.
        m_JiNengXuanZe_effect = NGUITools.AddChild(m_aTMPanel.gameObject, m_JiNengXuanZe);

        // Order matters. InitLeftMenu selects the first main skill through ClickConfigTab, which
        // needs mainSkillList filled above. InitUpgradePanel then names and wires the normal skill
        // item that ClickUpgradeTab later selects.
        InitLeftMenu();
        InitUpgradePanel();
        InitConfigPanel();
        ProcessSkillState();

        // Keeps the 3D skill camera in step with the panel's visibility.
        aTmUIPanel.Callback += OnUIVisible;

        // The upgrade tab's marker shows whether any skill can be activated or upgraded now.
        GetGameObject("Hongdian", m_UpgradeTab).SetActive(CheckSkillMenuHongDian());

        if (UIManage.GetInstance().MainCamera != null)
        {
            UIManage.GetInstance().RefreshCameras(false);
        }
    }

    /// <summary>
    /// Sums skill levels granted by talents. Only talents whose TianFuPropertyVO has EffectType 3
    /// count. Their property map for the current point value has skill-ID strings as keys and level
    /// counts as values, which are cast to int. Bonuses for one skill from several talents add up:
    /// +2 and +1 for skill 101 give guruSkillLevelDir[101] = 3. A null talent list leaves the map
    /// empty, and a non-numeric key throws in int.Parse.
    /// </summary>
    private void LoadGuruSkill()
    {
        guruSkillLevelDir.Clear();

        if (Global.Data.roleData.guruTalentData != null)
        {
            List<Server.Data.GuruTalent_TalentSkillInfo> list = Global.Data.roleData.guruTalentData.DetailInfo;
            if (list != null && list.Count > 0)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i] == null)
                    {
                        continue;
                    }

                    TianFuPropertyVO vo = TianFuPropertyVO.GetTianFuProper(list[i].nTalentSkillID);
                    if (vo == null || vo.EffectType != 3)
                    {
                        continue;
                    }

                    Dictionary<string, float> propertyDic = vo.GetPropertyDirByLevel(list[i].nPoint);
                    if (propertyDic != null && propertyDic.Count > 0)
                    {
                        Dictionary<string, float>.Enumerator em = propertyDic.GetEnumerator();
                        int skillID = -1;
                        int skillLevel = -1;
                        int oldLevel = 0;
                        while (em.MoveNext())
                        {
                            skillID = int.Parse(em.Current.Key);
                            skillLevel = (int)em.Current.Value;
                            oldLevel = 0;
                            if (guruSkillLevelDir.TryGetValue(skillID, out oldLevel))
                            {
                                guruSkillLevelDir[skillID] = oldLevel + skillLevel;
                            }
                            else
                            {
                                guruSkillLevelDir.Add(skillID, skillLevel);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Shows the markers on every main item and its children, plus the normal skill item's marker,
    /// which is its child 2. ClickUpgradeTab and the refresh methods call this.
    /// </summary>
    private void CheckAllHongDian()
    {
        Dictionary<int, GameObject>.Enumerator em = mainSkillList.GetEnumerator();
        while (em.MoveNext())
        {
            CheckHongDian(em.Current.Value, em.Current.Key);
        }

        m_NormalSkill.transform.GetChild(2).gameObject.SetActive(checkSingleHongDian(nNormalSkill));
    }

    /// <summary>
    /// Hides every marker. The configuration tab calls this, so markers appear only on the upgrade
    /// tab.
    /// </summary>
    private void ResetAllHongDian()
    {
        Dictionary<int, GameObject>.Enumerator em = mainSkillList.GetEnumerator();
        while (em.MoveNext())
        {
            ResetHongDian(em.Current.Value, em.Current.Key);
        }

        m_NormalSkill.transform.GetChild(2).gameObject.SetActive(false);
    }

    /// <summary>
    /// The main marker is the parent of the MainHongdian texture, and each child icon's marker is
    /// its child 2, so the prefab must keep that layout.
    /// </summary>
    private void ResetHongDian(GameObject go, int mainSkillID)
    {
        if (null == go)
        {
            return;
        }

        SkillActVO vo = ConfigVO<SkillActVO>.Instance.GetData(mainSkillID);
        GetUITexture("MainHongdian", go).transform.parent.gameObject.SetActive(false);
        for (int i = 0; i < vo.ChildSkill.Count; i++)
        {
            GetGameObject(vo.ChildSkill[i].ToString(), go).transform.GetChild(2).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// A locked main skill always has its markers hidden. Otherwise each marker follows
    /// checkSingleHongDian, for the main skill and for each ID in SkillActVO.ChildSkill.
    /// </summary>
    private void CheckHongDian(GameObject go, int mainSkillID)
    {
        if (null == go)
        {
            return;
        }

        SkillActVO vo = ConfigVO<SkillActVO>.Instance.GetData(mainSkillID);

        if (vo.Lock)
        {
            ResetHongDian(go, mainSkillID);
            return;
        }

        bool flag = checkSingleHongDian(mainSkillID);
        GetUITexture("MainHongdian", go).transform.parent.gameObject.SetActive(flag);
        if (vo.ChildSkill != null)
        {
            for (int i = 0; i < vo.ChildSkill.Count; i++)
            {
                flag = checkSingleHongDian(vo.ChildSkill[i]);
                GetGameObject(vo.ChildSkill[i].ToString(), go).transform.GetChild(2).gameObject.SetActive(flag);
            }
        }
    }

    /// <summary>
    /// Returns true when the player can act on the skill now. For an unlearned skill with AutoStart
    /// 0, every activation requirement must hold: task progress, role level, the main skill learned
    /// and at its required level when MainSkillID is not 0, enough goods and enough Money1. An
    /// unlearned skill with any other AutoStart gives false. A learned skill qualifies only if it
    /// is a main skill (MainSkillID 0) below mMaxLevel, below the role level, below
    /// SkillLevelUpVO.MaxLevel and affordable through GetCostMoney. With no SkillLevelUpVO, passing
    /// the level checks is enough.
    /// </summary>
    private static bool checkSingleHongDian(int skillID)
    {
        SkillActVO vo = ConfigVO<SkillActVO>.Instance.GetData(skillID);
        Server.Data.SkillData sd = SkillManager.GetSkillDataByID(skillID);
        MagicInfoVO magicVO = ConfigVO<MagicInfoVO>.Instance.GetData(skillID);

        if (null == sd)
        {
            if (magicVO.AutoStart == 0)
            {

                if (vo.NeedTask > Global.Data.roleData.CompletedMainTaskID)
                {
                    return false;
                }

                if (vo.NeedLevel > Global.Data.roleData.Level)
                {
                    return false;
                }

                if (vo.MainSkillID != 0)
                {
                    Server.Data.SkillData skill = SkillManager.GetSkillDataByID(vo.MainSkillID);
                    if (null == skill)
                    {
                        return false;
                    }

                    if (vo.MainSLevel > skill.SkillLevel)
                    {
                        return false;
                    }
                }

                int goodNum = GoodsManager.GetTotalGoodsCountByID(vo.NeedGoods);
                if (vo.NeedGoodsNum > goodNum)
                {
                    return false;
                }

                if (vo.NeedMoney > Global.Data.roleData.Money1)
                {
                    return false;
                }

                return true;
            }
        }
        else
        {
            if (vo.MainSkillID == 0 && sd.SkillLevel < SkillUILogic.mMaxLevel)
            {
                if (sd.SkillLevel >= Global.Data.roleData.Level)
                {
                    return false;
                }

                SkillLevelUpVO upVO = ConfigVO<SkillLevelUpVO>.Instance.GetData(sd.SkillID);
                if (upVO != null)
                {
                    if (sd.SkillLevel >= upVO.MaxLevel)
                    {
                        return false;
                    }

                    int costMoney = GetCostMoney(upVO, sd.SkillLevel);
                    if (costMoney > Global.Data.roleData.Money1)
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Static, so it works without an open window. It returns false until the skill system function
    /// is open. Then it checks the normal skill, each unlocked main skill and that skill's
    /// children, in that order, and returns true at the first one checkSingleHongDian accepts.
    /// Locked main skills and their children are skipped.
    /// </summary>
    public static bool CheckSkillMenuHongDian()
    {
        if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.SkillSystem, false, false))
            return false;

        InitSkillIDList();

        bool flag = checkSingleHongDian(nNormalSkill);
        if (flag)
        {
            return true;
        }

        for (int i = 0; i < skillIDList.Count; i++)
        {
            SkillActVO vo = ConfigVO<SkillActVO>.Instance.GetData(skillIDList[i]);
            if (vo.Lock)
            {
                continue;
            }

            flag = checkSingleHongDian(skillIDList[i]);
            if (flag)
            {
                return true;
            }

            for (int j = 0; j < vo.ChildSkill.Count; j++)
            {
                flag = checkSingleHongDian(vo.ChildSkill[j]);
                if (flag)
                {
                    return true;
                }
            }
        }

        return false;
    }

    private void OnUIVisible(bool flag)
    {
        UISceneManager.Instance.RoleSkillCamera.gameObject.SetActive(flag);
    }

    /// <summary>
    /// Adds a TMUIRendererWidget in the Overlay queue to every renderer under the effect. A second
    /// call on the same object would add a second widget to each renderer.
    /// </summary>
    private void ProcessMeshRender(GameObject go)
    {
        Renderer[] arr = go.GetComponentsInChildren<Renderer>();
        foreach (Renderer item in arr)
        {
            TMUIRendererWidget wid = item.transform.gameObject.AddComponent<TMUIRendererWidget>();
            wid.queue = TMUIRendererQueue.Overlay;
        }
    }

    /// <summary>
    /// Loads the role model into Role3DModal at a fixed position with a 90-degree Y rotation.
    /// PlayConfigPanelAnimation calls this when no model target exists yet.
    /// </summary>
    private void LoadPlayerModel()
    {
        UIHelper.ProcessLoadUIRoleModel(m_Role3DModal.GetComponent<Modal3DShow>(), new Vector3(2.95f, 15.1f, -12.7f), new Vector3(0, 90, 0), null, GHAStageType.None, 0);
    }

    /// <summary>
    /// 凹依小提示点击图标选择到相应的页签
    /// </summary>
    /// <param name="goodsID"></param>
    public void ShowAoYi(int goodsID)
    {
        // Switches to the upgrade tab first, so ClickChildSkill fills the upgrade layout. The
        // goods ID maps to a child skill through SkillActVO; if no child icon has that ID, nothing
        // else happens. The toggle group is cleared before the child is selected, so only its
        // toggle stays on.
        ClickUpgradeTab(GetTMButton("ButtonWidget2", m_UpgradeTab).gameObject);
        int skillID = SkillActVO.GetSkillIDByGoods(goodsID);
        if (childSkillList.ContainsKey(skillID))
        {
            PlaySkill(skillID);
            UIToggle toggle = childSkillList[skillID].GetComponent<UIToggle>();
            UIToggle.ClearAllState(toggle.group);
            ClickChildSkill(childSkillList[skillID]);
            toggle.value = true;
        }
    }

    /// <summary>
    /// Starts on the configuration tab. ClickConfigTab shows m_ConfigPanel and selects the first
    /// main skill; then the panel is hidden again and ShowStart plays the tabs' slide-in.
    /// </summary>
    private void InitLeftMenu()
    {
        GetTMButton("ButtonWidget1", m_ConfigTab).MouseLeftButtonUp = ClickConfigTab;
        GetTMButton("ButtonWidget2", m_UpgradeTab).MouseLeftButtonUp = ClickUpgradeTab;

        ClickConfigTab(GetTMButton("ButtonWidget1", m_ConfigTab).gameObject);

        m_ConfigPanel.SetActive(false);

        ShowStart();
    }

    private void ClickConfigTab(GameObject go)
    {
        GameObject active = go.transform.parent.gameObject;
        // Ignored when this tab's ActiveState1 sprite is already showing.
        if (null != GetSprite("ActiveState1", active) && GetSprite("ActiveState1", active).gameObject.activeSelf)
        {
            return;
        }

        m_ConfigPanel.SetActive(true);
        m_UpgradePanel.SetActive(false);

        ProcessTabState(m_ConfigTab, m_UpgradeTab, "1", "2");
        // Selects the item of skillIDList[0], so that ID must have an item in mainSkillList.
        GameObject first = GetUITexture(skillIDList[0].ToString(), mainSkillList[skillIDList[0]]).gameObject;

        // The Hongdian markers are moved under whichever state sprite of each tab is visible, so
        // they stay shown as the tabs swap sprites.
        GetGameObject("Hongdian", m_ConfigTab).transform.parent = GetSprite("ActiveState1", m_ConfigTab).transform;
        GetGameObject("Hongdian", m_UpgradeTab).transform.parent = GetSprite("NormalState2", m_UpgradeTab).transform;

        UIToggle.ClearAllState(first.GetComponent<UIToggle>().group);
        ClickMainSkill(first);
        // Reset after the selection so that a later click on the same first skill passes the
        // same-skill check in TrueClickMainSkill.
        mCurSkill = -1;
        ResetAllHongDian();
        ResetSkillIcon();
    }

    private void ClickUpgradeTab(GameObject go)
    {
        GameObject active = go.transform.parent.gameObject;
        // Ignored when this tab is already active. Otherwise it shows every main item's level
        // label and swaps the panels.
        if (GetSprite("ActiveState2", active).gameObject.activeSelf)
        {
            return;
        }

        Dictionary<int, GameObject>.Enumerator em = mainSkillList.GetEnumerator();
        while (em.MoveNext())
        {
            UILabel level = em.Current.Value.transform.parent.GetChild(0).GetComponent<UILabel>();
            level.gameObject.SetActive(true);
        }

        m_ConfigPanel.SetActive(false);
        m_UpgradePanel.SetActive(true);

        ProcessTabState(m_UpgradeTab, m_ConfigTab, "2", "1");

        GetGameObject("Hongdian", m_UpgradeTab).transform.parent = GetSprite("ActiveState2", m_UpgradeTab).transform;
        GetGameObject("Hongdian", m_ConfigTab).transform.parent = GetSprite("NormalState1", m_ConfigTab).transform;

        // Selects the normal skill item. Its name is the skill ID, so ClickMainSkill can parse it.
        m_NormalSkill.GetComponent<UIToggle>().value = true;
        ClickMainSkill(m_NormalSkill);
        CheckAllHongDian();
    }

    /// <summary>
    /// tag1 and tag2 complete the sprite names of the active and inactive tab: "2" gives
    /// ActiveState2. The inactive tab's normal sprite slides from x 9 to -16 and the active tab's
    /// active sprite from -16 to -1, while the other two sprites are hidden. Each tween restarts
    /// from its start with no delay.
    /// </summary>
    private void ProcessTabState(GameObject active, GameObject deactive, string tag1, string tag2)
    {
        TweenPosition tp = GetSprite(ActiveState + tag2, deactive).GetComponent<TweenPosition>();
        tp.gameObject.SetActive(false);

        tp = GetSprite(NormalState + tag2, deactive).GetComponent<TweenPosition>();
        tp.from = new Vector3(9, 0, 0);
        tp.to = new Vector3(-16, 0, 0);
        tp.gameObject.SetActive(true);
        tp.delay = 0f;
        tp.ResetToBeginning();
        tp.PlayForward();

        tp = GetSprite(ActiveState + tag1, active).GetComponent<TweenPosition>();
        tp.from = new Vector3(-16, 0, 0);
        tp.to = new Vector3(-1, 0, 0);
        tp.gameObject.SetActive(true);
        tp.delay = 0f;
        tp.ResetToBeginning();
        tp.PlayForward();

        tp = GetSprite(NormalState + tag1, active).GetComponent<TweenPosition>();
        tp.gameObject.SetActive(false);
    }

    /// <summary>
    /// Plays the opening slide-in. The configuration tab's ActiveState1 sprite and the upgrade
    /// tab's NormalState2 sprite both slide from x -191 to -1, and the second starts
    /// ButtonTweenInterval later. Here tag1 belongs to the inactive tab, the reverse of
    /// ProcessTabState's parameters.
    /// </summary>
    private void ShowStart()
    {
        GameObject active = m_ConfigTab;
        GameObject deactive = m_UpgradeTab;

        int tag1 = 2, tag2 = 1;

        TweenPosition tp = GetSprite(ActiveState + tag1, deactive).GetComponent<TweenPosition>();
        tp.duration = PublicNewLeftUILogic.ButtonTweenDuration;
        tp.gameObject.SetActive(false);

        tp = GetSprite(NormalState + tag1, deactive).GetComponent<TweenPosition>();
        tp.from = new Vector3(-191, 0, 0);
        tp.to = new Vector3(-1, 0, 0);
        tp.gameObject.SetActive(true);
        tp.duration = PublicNewLeftUILogic.ButtonTweenDuration;
        tp.delay = PublicNewLeftUILogic.LeftUITweenTime + PublicNewLeftUILogic.ButtonTweenInterval;

        tp.ResetToBeginning();
        tp.PlayForward();


        tp = GetSprite(ActiveState + tag2, active).GetComponent<TweenPosition>();
        tp.from = new Vector3(-191, 0, 0);
        tp.to = new Vector3(-1, 0, 0);
        tp.gameObject.SetActive(true);

        tp.delay = PublicNewLeftUILogic.LeftUITweenTime;
        tp.duration = PublicNewLeftUILogic.ButtonTweenDuration;

        tp.ResetToBeginning();
        tp.PlayForward();

        tp = GetSprite(NormalState + tag2, active).GetComponent<TweenPosition>();
        tp.duration = PublicNewLeftUILogic.ButtonTweenDuration;
        tp.gameObject.SetActive(false);
    }

    /// <summary>
    /// Builds the preview of a skill on the 3D model and does nothing while the model has no
    /// target. On first use it wraps the role data in an OtherRoleSprite bound to the target's
    /// Animator and disables PlayRoleActions before a TMAnimation takes over the animator. It then
    /// queues one ActionName per skill along the NextMagicID chain, plays the first and leaves the
    /// rest to Update: skill 101 whose next is 102, which has none, gives two actions.
    /// </summary>
    public void PlaySkill(int skillID)
    {
        // 动画
        GameObject target = m_Role3DModal.GetComponent<Modal3DShow>()._Target;
        if (target == null)
        {
            return;
        }
        LeaderMoveUI lmgo = target.GetComponent<LeaderMoveUI>();
        if (null != lmgo)
        {
            // Stops any move left running by an earlier type 17 or 18 skill.
            lmgo.Stop();
        }

        if (curTMAnimation == null)
        {
            fakeSprite = new AldaRix.GameEngine.GameCore.OtherRoleSprite(Global.Data.roleData, true);
            fakeSprite.animator = target.GetComponent<Animator>();
            PlayRoleActions prs = target.GetComponent<PlayRoleActions>();
            prs.enabled = false;
            fakeSprite.BodyObject = target;

            curTMAnimation = new TMAnimation(fakeSprite);
        }

        if (defaultActionName == null)
        {
            GetDefautAction();
        }

        if (null != CurSkillEffect)
        {
            // The previous skill effect is removed before the queue is rebuilt.
            ManagedObject.RemoveObject(CurSkillEffect);
        }

        actionQueue.Clear();
        MagicInfoVO vo = ConfigVO<MagicInfoVO>.Instance.GetData(skillID);
        while (vo != null)
        {
            ActionName an = new ActionName();
            an.skillID = vo.ID;
            an.upperAnimName = AttackState.GetAttackAnim(vo.ID, PlayZone.GetInstance().scene.Leader.WeaponState);
            // The lower-body clip name is the upper-body clip name with an X prefix.
            an.lowerAnimName = "X" + an.upperAnimName;
            actionQueue.Add(an);
            vo = ConfigVO<MagicInfoVO>.Instance.GetData(vo.NextMagicID);
        }

        if (actionQueue.Count > 0)
        {
            PlayAction(actionQueue[0]);
        }
    }

    private void StopAction(ActionName an)
    {
        GameObject target = m_Role3DModal.GetComponent<Modal3DShow>()._Target;
        if (target == null)
        {
            actionQueue.Clear();
            MUDebug.LogError("模型加载失败");
            return;
        }

        skeletonAnimation = target.GetComponent<Animator>();
        UIHelper.StopRoleAction(target, Global.Data.roleData.Occupation, an.upperAnimName, Global.Data.roleData.RoleSex, an.wrapMode, true, PlayMode.StopSameLayer);
        UIHelper.StopRoleAction(target, Global.Data.roleData.Occupation, an.lowerAnimName, Global.Data.roleData.RoleSex, an.wrapMode, false, PlayMode.StopSameLayer);
    }

    /// <summary>
    /// Switches the skill camera back on after a tip or guide window has switched it off.
    /// </summary>
    public void ShowSkeletonModel()
    {
        UISceneManager.Instance.RoleSkillCamera.gameObject.SetActive(true);
    }

    /// <summary>
    /// Plays one action and records endTime from the upper clip's length, which Update uses to
    /// advance the queue. Skill types 17 and 18 also start a LeaderMoveUI move with different
    /// parameters, adding the component only when the target lacks one. skillID -1 marks the
    /// default stand action, which loads no effect and keeps any summoned monster.
    /// </summary>
    private void PlayAction(ActionName an)
    {
        GameObject target = m_Role3DModal.GetComponent<Modal3DShow>()._Target;
        if (target == null)
        {
            actionQueue.Clear();
            MUDebug.LogError("模型加载失败");
            return;
        }

        MagicInfoVO vo = ConfigVO<MagicInfoVO>.Instance.GetData(an.skillID);
        if (vo != null)
        {
            if (vo.SkillType == 17)
            {
                LeaderMoveUI lmgo = target.GetComponent<LeaderMoveUI>();
                if (null == lmgo)
                {
                    lmgo = target.AddComponent<LeaderMoveUI>();
                }
                lmgo.enabled = true;
                lmgo.Init(target, 3.0f, 0.5f, 1.5f, true, vo.MoveDelay);
            }
            else if (vo.SkillType == 18)
            {
                LeaderMoveUI lmgo = target.GetComponent<LeaderMoveUI>();
                if (null == lmgo)
                {
                    lmgo = target.AddComponent<LeaderMoveUI>();
                }
                lmgo.enabled = true;
                lmgo.Init(target, 3.0f, 0.3f, 1.5f, false, 0.2f);
            }
        }

        skeletonAnimation = target.GetComponent<Animator>();

        curTMAnimation.PlayAnimation(an.upperAnimName, an.lowerAnimName);

        AnimationClip clip = curTMAnimation.GetClip(an.upperAnimName);
        // If the clip is missing, endTime keeps its old value, so Update may advance at once.
        if (null != clip)
            endTime = Time.time + clip.length;

        if (an.skillID > 0)
        {
            UIHelper.LoadSkillEffect(AttackState.GetDecorationCode(an.skillID, PlayZone.GetInstance().scene.Leader.WeaponState), target, m_Role3DModal.GetComponent<Modal3DShow>(), false);
        }

        // 发射物
        mDelayLoadDecoration = false;
        // These IDs load a target decoration after a delay. Update counts mDelayTime down from 1
        // second and then calls loadTargetDecoration with the saved skill data and target.
        if (an.skillID == 53100 || an.skillID == 53110 || an.skillID == 53120 || an.skillID == 52300 || an.skillID == 52310 || an.skillID == 52320
            || an.skillID == 52130 || an.skillID == 52140 || an.skillID == 52150 || an.skillID == 52151)
        {
            mDelayLoadDecoration = true;
            mDelayMagicData = vo;
            mDelayGo = target;
            mDelayTime = 1f;
        }

        // A monster summoned by an earlier skill is destroyed whenever a real skill starts.
        if (null != CallMonster && an.skillID != -1)
        {
            GameObject.Destroy(CallMonster);
        }

        // 召唤怪物
        if (an.skillID == 53360 || an.skillID == 53370 || an.skillID == 53380)
        {
            // For the three IDs above, CallGuardShow is read as '|'-separated pairs of skill ID
            // and monster ID. Entries with fewer than two parts are skipped, and each pair
            // matching the skill loads its monster under the model's parent.
            string magics = ConfigSystemParam.GetSystemParamByName("CallGuardShow", true);

            foreach (string str in magics.Split('|'))
            {
                string[] strs = str.Split(',');
                if (strs.Length < 2)
                {
                    continue;
                }
                if (an.skillID == System.Convert.ToInt32(strs[0]))
                {
                    UIHelper.LoadMonsterRes(target.transform.parent.gameObject, System.Convert.ToInt32(strs[1]), 1.0f, new OnLoadMonsterNPCComplete(onMonsterLoadComplete));
                }
            }
        }
    }

    /// <summary>
    /// Resolves the decoration code and loads its effect on the RoleSkill layer, two units in front
    /// of the target. A decoration ID missing from the table loads nothing.
    /// </summary>
    private void loadTargetDecoration(MagicInfoVO magicData, GameObject go)
    {
        int targetDecorationId = Global.GetMagicCode(magicData.TargetDecoration, null);
        DecorationVO tarDecVO;
        if (ConfigVO<DecorationVO>.Instance.GetData().TryGetValue(targetDecorationId, out tarDecVO))
        {
            FxResLoaderData data = new FxResLoaderData();
            data.assetName = tarDecVO.ResName;
            data.isLimited = false;
            data.magicID = magicData.ID;
            data.soundName = tarDecVO.Sound;
            data.parent = null;
            data.layer = LayerMask.NameToLayer("RoleSkill");
            data.localPosition = go.transform.position + go.transform.forward * 2;

            new FxResLoader(data, new OnLoadFxResComplete(onLoadComplete));
        }
    }

    /// <summary>
    /// Moves the loaded effect onto the RoleSkill layer and destroys every FxGrabPass object in it,
    /// inactive ones included.
    /// </summary>
    private void onLoadComplete(FxResLoaderData data, GameObject obj)
    {
        U3DUtils.ReplaceLayerInChildren(obj, LayerMask.NameToLayer("RoleSkill"), null);

        FxGrabPass[] fxGrapPass = obj.GetComponentsInChildren<FxGrabPass>(true);
        foreach (FxGrabPass a in fxGrapPass)
        {
            GameObject.Destroy(a.gameObject);
        }
    }

    /// <summary>
    /// Puts the monster on the RoleSkill layer and reassigns each material's shader by finding it
    /// again by name. It then places the monster three units in front of the model with an
    /// OtherMoveUI and stores it, so PlayAction can destroy it later.
    /// </summary>
    private void onMonsterLoadComplete(MonsterNPCLoaderData data, GameObject obj)
    {
        U3DUtils.ReplaceLayerInChildren(obj, LayerMask.NameToLayer("RoleSkill"), null);
        Renderer[] renderers = obj.GetComponentsInChildren<Renderer>();
        for (int i = 0; i < renderers.Length; ++i)
        {
            // 替换为界面上使用的shader
            renderers[i].sharedMaterial.shader = Shader.Find(renderers[i].sharedMaterial.shader.name);
        }

        GameObject target = m_Role3DModal.GetComponent<Modal3DShow>()._Target;
        obj.transform.position = target.transform.position + target.transform.forward * 3;
        obj.AddComponent<OtherMoveUI>().Init(obj, 0, 0, 3, true);

        CallMonster = obj;
    }

    /// <summary>
    /// Builds the stand action from the leader's weapon state.
    /// </summary>
    private void GetDefautAction()
    {
        defaultActionName = new ActionName();
        WeaponStates ws = PlayZone.GetInstance().scene.Leader.WeaponState;
        defaultActionName.upperAnimName = ws.ToString() + "Stand";
        defaultActionName.lowerAnimName = "XZStand";
        defaultActionName.skillID = -1;    //无技能播放时站立,不读技能数据
        defaultActionName.wrapMode = WrapMode.Loop;
    }

    /// <summary>
    /// Runs the delayed decoration and advances the action queue. Once the current clip's end time
    /// passes, the front action is removed and the next one plays, or the default stand action when
    /// the queue is empty. The default is played without being queued, so the queue stays empty and
    /// advancing stops until PlaySkill fills it again.
    /// </summary>
    public override void Update(float deltaTime)
    {
        if (mDelayTime > 0)
        {
            mDelayTime -= Time.deltaTime;
        }

        if (mDelayTime <= 0 && mDelayLoadDecoration)
        {
            mDelayLoadDecoration = false;
            loadTargetDecoration(mDelayMagicData, mDelayGo);
        }

        if (actionQueue.Count > 0 && skeletonAnimation != null && Time.time >= endTime)
        {
            actionQueue.RemoveAt(0);

            if (actionQueue.Count > 0)
            {
                PlayAction(actionQueue[0]);
            }
            else
            {
                if (defaultActionName == null)
                {
                    GetDefautAction();
                }

                PlayAction(defaultActionName);
            }
        }
    }

    /// <summary>
    /// Fills one main skill item. The main icon is found as MainSkill on first use and then renamed
    /// to the skill ID, so later calls from the refresh methods find it by that ID. Child icons
    /// from the TMUIModulePanel take their IDs from SkillActVO.ChildSkill by position, so
    /// ChildSkill needs at least as many entries as there are icons.
    /// </summary>
    private void ProcessSkillItem(GameObject go, int mainSkillID)
    {
        GameObject[] goGoods = go.GetComponent<TMUIModulePanel>().m_allGameObject;

        SkillActVO vo = ConfigVO<SkillActVO>.Instance.GetData(mainSkillID);
        UILabel label = skill2LevelLabel[mainSkillID];

        UITexture texture = GetUITexture(MainSkill, go);

        if (null == texture)
        {
            texture = GetUITexture(mainSkillID.ToString(), go);
        }

        texture.name = mainSkillID.ToString();

        MagicInfoVO magic = ConfigVO<MagicInfoVO>.Instance.GetData(mainSkillID);
        // Clicks reach TrueClickMainSkill, which parses the texture's name, so the rename above
        // must come first.
        UIEventListener.Get(texture.gameObject).onClick = TrueClickMainSkill;
        mainSkillList[mainSkillID] = go;
        Server.Data.SkillData sd = SkillManager.GetSkillDataByID(mainSkillID);
        // An unlearned main skill is grey and shows no level.
        texture.GrayScale = null == sd ? true : false;
        label.text = sd != null ? Global.SetLevel(sd.SkillLevel) : string.Empty;

        for (int i = 0; i < goGoods.Length; i++)
        {
            goGoods[i].name = vo.ChildSkill[i].ToString();
            ShowNetImage pic = goGoods[i].GetComponent<ShowNetImage>();
            UIEventListener.Get(goGoods[i]).onClick = TrueClickChildSkill;
            childSkillList[vo.ChildSkill[i]] = goGoods[i];

            SkillActVO skillVO = ConfigVO<SkillActVO>.Instance.GetData(vo.ChildSkill[i]);
            MagicInfoVO magicVO = ConfigVO<MagicInfoVO>.Instance.GetData(vo.ChildSkill[i]);

            pic.URL = PathUtils.GetSkillIconString(skillVO.SPIcon);

            GameObject choose = goGoods[i].transform.GetChild(0).gameObject;
            choose.SetActive(false);
            // Children are grey whenever the main skill is unlearned; otherwise only while the
            // child itself is unlearned.
            if (sd == null)
            {
                pic.GetComponent<UITexture>().GrayScale = true;//设置灰度
                choose.SetActive(false);
            }
            else
            {
                Server.Data.SkillData data = SkillManager.GetSkillDataByID(magicVO.ID);
                if (data != null)
                {
                    pic.GetComponent<UITexture>().GrayScale = false;
                }
                else
                {
                    pic.GetComponent<UITexture>().GrayScale = true;
                }
            }
        }

        // When a child is equipped (RelateSkillID not 0), the main icon shows that child's icon
        // instead of its own.
        if (sd != null && sd.RelateSkillID != 0)
        {

            magic = ConfigVO<MagicInfoVO>.Instance.GetData(sd.RelateSkillID);
            texture.GetComponent<ShowNetImage>().URL = PathUtils.GetSkillIconString(magic);
        }
        else
        {
            texture.GetComponent<ShowNetImage>().URL = PathUtils.GetSkillIconString(magic);
        }
    }

    /// <summary>
    /// Applies ProcessSkillEquipState to every main skill ID. With flag false the selection
    /// rotation stops and the equipped-child marker is hidden; the Left and Right handlers do this
    /// before switching groups.
    /// </summary>
    private void ProcessSkillState(bool flag = true)
    {
        if (skillIDList != null)
        {
            for (int i = 0; i < skillIDList.Count; i++)
            {
                ProcessSkillEquipState(skillIDList[i], flag);
            }
        }
    }

    /// <summary>
    /// 当前是否还存在可领取的凹依
    /// </summary>
    public static bool HaveAoYiHongDian()
    {
        // Returns true when some learned main skill has no equipped child, its AOYI_HongDian
        // preference is still unset (-1) and at least one of its children is learned. ActiveTalent
        // sets the preference to 1, which ends the condition for that main skill.
        InitSkillIDList();
        for (int i = 0; i < skillIDList.Count; i++)
        {
            Server.Data.SkillData sd = SkillManager.GetSkillDataByID(skillIDList[i]);
            if (null == sd)
            {
                continue;
            }

            int show = PlayerPrefs.GetInt(string.Format(AOYI_HongDian, Global.Data.RoleID, sd.SkillID), -1);
            SkillActVO vo = ConfigVO<SkillActVO>.Instance.GetData(skillIDList[i]);
            if (sd.RelateSkillID <= 0 && show == -1 && vo.ChildSkill != null)
            {
                for (int j = 0; j < vo.ChildSkill.Count; j++)
                {
                    Server.Data.SkillData chilsd = SkillManager.GetSkillDataByID(vo.ChildSkill[j]);
                    if (chilsd != null)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Only learned main skills are processed; child IDs and unlearned skills return early. Each
    /// child icon's Hongdian follows the same rule as HaveAoYiHongDian. The icon's child 0 is
    /// shown, with its FxRotation running, only for the equipped child and only when flag is true.
    /// </summary>
    private void ProcessSkillEquipState(int skillID, bool flag)
    {
        Server.Data.SkillData skillData = SkillManager.GetSkillDataByID(skillID);
        if (null == skillData)
        {
            return;
        }

        SkillActVO vo = ConfigVO<SkillActVO>.Instance.GetData(skillID);
        if (vo == null) return;
        if (vo.MainSkillID == 0)
        {
            GameObject mainItem = mainSkillList[skillID];
            GetSprite(ChooseRotation, mainItem).GetComponent<FxRotation>().enabled = flag;
            GameObject[] gos = mainItem.GetComponent<TMUIModulePanel>().m_allGameObject;
            if (skillData != null)
            {
                int show = PlayerPrefs.GetInt(string.Format(AOYI_HongDian, Global.Data.RoleID, skillData.SkillID), -1);
                for (int i = 0; i < gos.Length; i++)
                {
                    GameObject ugo = gos[i].transform.GetChild(0).gameObject;
                    // Child icon names were set to the child IDs by ProcessSkillItem.
                    int tempID = int.Parse(gos[i].name);
                    if (skillData.RelateSkillID <= 0 && show == -1)
                    {
                        Server.Data.SkillData chilsd = SkillManager.GetSkillDataByID(tempID);
                        if (chilsd != null)
                        {
                            GetGameObject("Hongdian", gos[i]).SetActive(true);
                        }
                        else
                        {
                            GetGameObject("Hongdian", gos[i]).SetActive(false);
                        }
                    }
                    else
                    {
                        GetGameObject("Hongdian", gos[i]).SetActive(false);
                    }
                    if (tempID == skillData.RelateSkillID)
                    {
                        ugo.SetActive(flag);
                        FxRotation rotation = ugo.GetComponent<FxRotation>();
                        rotation.enabled = true;
                    }
                    else
                    {
                        ugo.SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Click handler for main skill icons and for the normal skill item. A locked skill is refused:
    /// the toggle group is cleared and the previous selection's toggle is switched back on before a
    /// hint is shown; with no previous selection it returns with no hint. A click on the selected
    /// skill does nothing; any other click plays the preview and fills the panels through
    /// ClickMainSkill.
    /// </summary>
    private void TrueClickMainSkill(GameObject obj)
    {
        int skillID = int.Parse(obj.name);

        SkillActVO vo = ConfigVO<SkillActVO>.Instance.GetData(skillID);
        if (vo != null && vo.Lock)
        {
            UIToggle.ClearAllState(obj.GetComponent<UIToggle>().group);

            if (mCurSkill == -1)
            {
                return;
            }

            if (mCurSkill == nNormalSkill)
            {
                m_NormalSkill.GetComponent<UIToggle>().value = true;
            }
            else if (mCurSkill != -1)
            {
                vo = ConfigVO<SkillActVO>.Instance.GetData(mCurSkill);
                // A main skill is found through its renamed texture in mainSkillList, a child
                // skill in childSkillList.
                if (vo.MainSkillID == 0)
                {
                    GetUITexture(mCurSkill.ToString(), mainSkillList[mCurSkill]).GetComponent<UIToggle>().value = true;
                }
                else
                {
                    childSkillList[mCurSkill].GetComponent<UIToggle>().value = true;
                }
            }
            else
            {
                obj.GetComponent<UIToggle>().value = false;
            }

            Super.HintMainText(TMLocalization.Get("STR_JINENGCIBANBENWEI6717"));//"这个技能在本版本还不能使用，请稍候",

            return;
        }

        if (mCurSkill == skillID)
        {
            return;
        }

        PlaySkill(skillID);
        ClickMainSkill(obj);
    }

    /// <summary>
    /// Moves the single selection effect under the toggle's active sprite, at 0.7 scale for child
    /// icons. The widget is removed from its panel before the move and invalidated after it, and
    /// the effect is hidden during the change and shown at the end.
    /// </summary>
    void SetChooseEffect(GameObject obj, bool isChild)
    {
        m_JiNengXuanZe_effect.SetActive(false);

        UIToggle toggle = obj.GetComponent<UIToggle>();
        UIWidget widget = obj.GetComponent<UIWidget>();
        widget.RemoveFromPanel();
        m_JiNengXuanZe_effect.transform.SetParent(toggle.activeSprite.transform);

        if (isChild)
        {
            m_JiNengXuanZe_effect.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        }
        else
        {
            m_JiNengXuanZe_effect.transform.localScale = Vector3.one;
        }

        m_JiNengXuanZe_effect.transform.localPosition = Vector3.zero;

        widget.Invalidate(true);
        m_JiNengXuanZe_effect.SetActive(true);

    }

    /// <summary>
    /// Shows the level, attribute and cooldown rows, hides the Equip button and then fills
    /// whichever panel is visible. On the configuration side, a learned skill whose toggle is on
    /// also marks the replaceable slots through ProcessSkillPanel, and an unlearned one clears
    /// those marks.
    /// </summary>
    private void ClickMainSkill(GameObject mainSkill)
    {
        SetChooseEffect(mainSkill, false);
        TMAudio.TMAudioManager.Instance.PlaySound("INTERFACE_Skill_Clickskill");
        int skillID = int.Parse(mainSkill.name);
        mCurSkill = skillID;
        m_LevelAdd.gameObject.SetActive(true);
        m_Attr1.gameObject.SetActive(true);
        m_Attr2.gameObject.SetActive(true);
        m_CDValue.transform.parent.gameObject.SetActive(true);
        m_Equip.gameObject.SetActive(false);

        if (m_UpgradePanel.activeSelf)
        {
            ProcessUpgradePanel();
        }
        else
        {
            m_ConfigPanel.SetActive(true);
            ProcessConfigPanel();
            Server.Data.SkillData skd = SkillManager.GetSkillDataByID(mCurSkill);
            if (null != skd)
            {
                GameObject first = GetUITexture(mCurSkill.ToString(), mainSkillList[mCurSkill]).gameObject;
                if (first.GetComponent<UIToggle>().value)
                {
                    ProcessSkillPanel();
                }
            }
            else
            {
                ResetSkillIcon();
            }
        }
    }

    /// <summary>
    /// Same refusal rules as TrueClickMainSkill for locked skills, except that with no previous
    /// selection the clicked toggle is switched off and the hint is still shown.
    /// </summary>
    private void TrueClickChildSkill(GameObject obj)
    {
        int skillID = int.Parse(obj.name);

        SkillActVO vo = ConfigVO<SkillActVO>.Instance.GetData(skillID);
        if (vo != null && vo.Lock)
        {
            UIToggle.ClearAllState(obj.GetComponent<UIToggle>().group);

            if (mCurSkill == nNormalSkill)
            {
                m_NormalSkill.GetComponent<UIToggle>().value = true;
            }
            else if (mCurSkill != -1)
            {
                vo = ConfigVO<SkillActVO>.Instance.GetData(mCurSkill);
                if (vo.MainSkillID == 0)
                {
                    GetUITexture(mCurSkill.ToString(), mainSkillList[mCurSkill]).GetComponent<UIToggle>().value = true;
                }
                else
                {
                    childSkillList[mCurSkill].GetComponent<UIToggle>().value = true;
                }
            }
            else
            {
                obj.GetComponent<UIToggle>().value = false;
            }

            Super.HintMainText(TMLocalization.Get("STR_JINENGCIBANBENWEI6717"));//"这个技能在本版本还不能使用，请稍候",

            return;
        }

        if (mCurSkill == skillID)
        {
            return;
        }

        PlaySkill(skillID);
        ClickChildSkill(obj);
    }

    /// <summary>
    /// Shows a child skill, which has no levels of its own. The level, attribute, cooldown, upgrade
    /// and cost rows are hidden, and the description comes from SkillDescVO.AoyiDesc. An unlearned
    /// child lists its unmet requirements; a learned one shows the Equip button instead.
    /// </summary>
    private void ClickChildSkill(GameObject childSkill)
    {
        SetChooseEffect(childSkill, true);
        int skillID = int.Parse(childSkill.name);
        SkillActVO vo = ConfigVO<SkillActVO>.Instance.GetData(skillID);
        mCurSkill = skillID;

        Server.Data.SkillData skillData = SkillManager.GetSkillDataByID(skillID);

        m_LevelAdd.gameObject.SetActive(false);
        m_Attr1.gameObject.SetActive(false);
        m_Attr2.gameObject.SetActive(false);
        m_CDValue.transform.parent.gameObject.SetActive(false);
        m_OneKey.gameObject.SetActive(false);
        GetLabel("DengJiLimit", m_UpgradePanel).gameObject.SetActive(false);

        m_Upgrade.gameObject.SetActive(false);
        m_CostMoney.transform.parent.gameObject.SetActive(false);

        MagicInfoVO magic = ConfigVO<MagicInfoVO>.Instance.GetData(skillID);
        SkillDescVO skillVO = ConfigVO<SkillDescVO>.Instance.GetData(skillID);
        MagicInfoVO mainMagic = ConfigVO<MagicInfoVO>.Instance.GetData(vo.MainSkillID);
        m_SkillDesc.text = skillVO.AoyiDesc;
        m_SkillName.text = vo.SPName;
        m_SkillLevel.text = string.Empty;

        if (skillData == null)
        {
            m_SkillCondition.gameObject.SetActive(true);
            m_Equip.gameObject.SetActive(false);
            m_CostGood.SetActive(false);
            m_ActiveBtn.gameObject.SetActive(false);
            m_ActiveMoney.transform.parent.gameObject.SetActive(false);

            if (!m_UpgradePanel.activeSelf)
            {
                m_ConfigPanel.SetActive(false);
            }

            m_JiNengManJi.SetActive(false);

            StringBuilder sb = new StringBuilder();

            Server.Data.SkillData msd = SkillManager.GetSkillDataByID(vo.MainSkillID);
            int count = 0;
            // Each unmet requirement adds one line: a missing or too-low main skill, unfinished
            // task progress, then role level.
            if (null == msd || msd.SkillLevel < vo.MainSLevel)
            {
                ++count;
                sb.AppendLine(string.Format(ZhuJiNengDengJiBuZu, mainMagic.Name, vo.MainSLevel));
            }

            if (Global.Data.roleData.CompletedMainTaskID < vo.NeedTask)
            {
                ++count;
                sb.AppendLine(string.Format(RenWuBuZu, ConfigVO<TaskVO>.Instance.GetData(vo.NeedTask).Title, vo.SPName));
            }

            if (Global.Data.roleData.Level < vo.NeedLevel)
            {
                ++count;
                sb.AppendLine(string.Format(DengJiBuZu, vo.NeedLevel, mainMagic.Name));
            }

            MagicInfoVO currentMagic = ConfigVO<MagicInfoVO>.Instance.GetData(skillID);
            // On the configuration side the goods line is added whenever AutoStart is 0 and the
            // goods exist. On the upgrade side it is added only next to another unmet requirement,
            // and in that case the method returns with the list shown.
            if (false == m_UpgradePanel.activeSelf)
            {
                m_ConfigPanel.SetActive(false);
                if (currentMagic.AutoStart == 0)
                {
                    GoodVO goodvo = ConfigVO<GoodVO>.Instance.GetData(vo.NeedGoods);
                    if (null != goodvo)
                    {
                        ++count;
                        sb.AppendLine(string.Format(XuYaoWuPinJiHuo, goodvo.Title, vo.SPName));
                    }
                }

                m_SkillCondition.text = sb.ToString();
            }
            else
            {
                if (sb.Length != 0)
                {
                    if (currentMagic.AutoStart == 0)
                    {
                        GoodVO goodvo = ConfigVO<GoodVO>.Instance.GetData(vo.NeedGoods);
                        if (null != goodvo)
                        {
                            ++count;
                            sb.AppendLine(string.Format(XuYaoWuPinJiHuo, goodvo.Title, mainMagic.Name));
                        }
                    }
                    m_SkillCondition.gameObject.SetActive(sb.Length > 0);
                    m_SkillCondition.text = sb.ToString();
                    return;
                }

                // Every requirement is met on the upgrade side. With AutoStart 0 the goods icon,
                // the activation button and the money cost are shown, and the cost label turns
                // 0xf94f4f when Money1 is below NeedMoney.
                m_SkillCondition.gameObject.SetActive(false);

                if (currentMagic.AutoStart == 0)
                {
                    m_CostGood.SetActive(true);
                    GoodsIcon goodIcon;
                    // An icon already under CostGood is reused, so repeated views do not stack
                    // icons.
                    if (m_CostGood.transform.childCount != 0)
                    {
                        goodIcon = m_CostGood.transform.GetChild(0).GetComponent<GoodsIcon>();
                    }
                    else
                    {
                        goodIcon = GetGoodsIcon();
                    }
                    int haveNum = GoodsManager.GetTotalGoodsCountByID(vo.NeedGoods);
                    Server.Data.GoodsData goodsData = new Server.Data.GoodsData();
                    goodsData.GoodsID = vo.NeedGoods;
                    goodsData.GCount = haveNum;
                    goodIcon.goodsData = goodsData;
                    goodIcon.SetIconParent(m_CostGood.transform);
                    goodIcon.OnMouseButtonUp = delegate (GameObject obj)
                    {
                        // The 3D skill camera is switched off before the goods tip opens.
                        UISceneManager.Instance.RoleSkillCamera.gameObject.SetActive(false);
                        TMTools.ShowTip(goodIcon, TipTypes.GoodsText, GoodsOwnerTypes.SysGifts, goodIcon.goodsData);
                    };

                    m_CostGood.SetActive(true);
                    m_ActiveBtn.gameObject.SetActive(true);
                    goodIcon.NeedGoodsCount = vo.NeedGoodsNum;
                    m_ActiveMoney.text = vo.NeedMoney.ToString();
                    m_ActiveMoney.color = (vo.NeedMoney <= Global.Data.roleData.Money1) ? DalbeNo.HexToColorEx(16777215) : DalbeNo.HexToColorEx(0xf94f4f);
                    m_ActiveMoney.transform.parent.gameObject.SetActive(true);
                }
                else
                {
                    //激活不需要消耗和显示资源
                    m_CostGood.SetActive(false);
                }
            }

            m_SkillCondition.gameObject.SetActive(sb.Length > 0);
            if (sb.Length > 0)
            {
                m_SkillCondition.text = sb.ToString();
            }
        }
        else
        {
            m_ActiveMoney.transform.parent.gameObject.SetActive(false);
            m_ActiveBtn.gameObject.SetActive(false);
            m_SkillCondition.gameObject.SetActive(false);
            m_CostGood.SetActive(false);
            m_Equip.gameObject.SetActive(true);
            Server.Data.SkillData msd = SkillManager.GetSkillDataByID(vo.MainSkillID);
            if (null != msd)
            {
                GameObject go = m_Equip.transform.GetChild(0).gameObject;
                // The Equip button reads as unequip when this child is already the main skill's
                // RelateSkillID. Otherwise its child 0 marker is shown while the AOYI_HongDian
                // preference is unset. ActiveTalent sends the matching request.
                if (msd.RelateSkillID == skillID)
                {
                    m_Equip.GetComponentInChildren<UILabel>().text = TMLocalization.Get("STR_XIEZAI5");//"卸载";
                    go.SetActive(false);
                }
                else
                {
                    int show = PlayerPrefs.GetInt(string.Format(AOYI_HongDian, Global.Data.RoleID, msd.SkillID), -1);
                    if (show == -1)
                    {
                        go.SetActive(true);
                    }

                    m_Equip.GetComponentInChildren<UILabel>().text = TMLocalization.Get("STR_Common_Equip");//"装备";
                }
            }
        }

        // On the configuration tab a child selection leaves m_ConfigPanel hidden.
        if (!m_UpgradePanel.activeSelf)
        {
            m_ConfigPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Fills the level and attribute labels for a learned skill or for a level-1 placeholder.
    /// Attribute i is Origin_i + Rate_i × (level − 1), taken from the equipped child's SkillDescVO
    /// when RelateSkillID is set: Origin1 50, Rate1 5 and level 3 give 60. A talent bonus of n
    /// levels adds Rate × n, shown as the extra part. With showADD and a level below mMaxLevel, the
    /// next-level gain is also shown.
    /// </summary>
    private void ShowSkillInfo(Server.Data.SkillData skillData, bool showADD)
    {
        SkillDescVO vo = ConfigVO<SkillDescVO>.Instance.GetData(mCurSkill);
        m_SkillLevel.gameObject.SetActive(true);
        m_SkillLevel.text = Global.SetLevel(skillData.SkillLevel);

        if (null != guruSkillLevelDir && guruSkillLevelDir.ContainsKey(skillData.SkillID))
        {
            // Talent levels appear next to the skill level: level 7 with 2 talent levels reads
            // 7(+2).
            m_LevelAdd.transform.GetChild(0).GetComponent<UILabel>().text = string.Format("{0}(+{1})", skillData.SkillLevel, guruSkillLevelDir[skillData.SkillID]);
        }
        else
        {
            m_LevelAdd.transform.GetChild(0).GetComponent<UILabel>().text = skillData.SkillLevel + "";
        }

        UILabel textAdd = m_LevelAdd.transform.GetChild(1).GetComponent<UILabel>();

        // Missing description data shows a hint and leaves the attribute labels as they were.
        if (null == vo)
        {
            Super.HintMainText(TMLocalization.Get("STR_JINENGSHUJUCUOWU6718"));//"技能数据错误";
            return;
        }

        m_Attr1.text = vo.Desc1 + ":";
        UILabel text = m_Attr1.transform.GetChild(0).GetComponent<UILabel>();
        double first = 0;
        double second = 0;

        double first2 = 0;
        double second2 = 0;
        double duration = 0;
        double delay = 0;
        SkillDescVO relateSkillVO = null;

        if (skillData.RelateSkillID != 0)
        {
            relateSkillVO = ConfigVO<SkillDescVO>.Instance.GetData(skillData.RelateSkillID);
            first += relateSkillVO.Origin1 + relateSkillVO.Rate1 * (skillData.SkillLevel - 1);

            if (guruSkillLevelDir != null && guruSkillLevelDir.ContainsKey(skillData.RelateSkillID))
            {
                first2 += relateSkillVO.Rate1 * guruSkillLevelDir[skillData.RelateSkillID];
            }

            MagicInfoVO mvo_a = ConfigVO<MagicInfoVO>.Instance.GetData(skillData.RelateSkillID);
            m_SkillName.text = mvo_a.Name;
            m_SkillDesc.text = mvo_a.Description;
            duration = mvo_a.CDTime;
            if (vo.Desc1 == TMLocalization.Get("STR_LENGQUESHIJIAN6719"))//"冷却时间"
            {
                duration += (skillData.SkillLevel - 1) * duration;
            }
        }
        else
        {
            MagicInfoVO mvo_b = ConfigVO<MagicInfoVO>.Instance.GetData(skillData.SkillID);
            m_SkillName.text = mvo_b.Name;
            m_SkillDesc.text = mvo_b.Description;
            duration = mvo_b.CDTime;
            first = vo.Origin1 + vo.Rate1 * (skillData.SkillLevel - 1);
            if (guruSkillLevelDir != null && guruSkillLevelDir.ContainsKey(skillData.SkillID))
            {
                first2 += vo.Rate1 * guruSkillLevelDir[skillData.SkillID];
            }
            // In this branch, when Desc1 equals the cooldown label text, the cooldown row shows
            // the first attribute's value.
            if (vo.Desc1 == TMLocalization.Get("STR_LENGQUESHIJIAN6719"))//"冷却时间"
            {
                duration = first;
            }
        }

        // Values are rounded to three decimals before display, and the bonus part is added only
        // when the bonus is positive.
        duration = System.Math.Round(duration, 3);
        m_CDValue.text = duration + TMLocalization.Get("STR_MIAO1937"); ;//秒

        first = System.Math.Round(first, 3);
        first2 = System.Math.Round(first2, 3);
        if (first2 <= 0)
        {
            text.text = !vo.IsPercent1 ? first.ToString() : first + "%";
        }
        else
        {
            text.text = string.Format("{0}(+{1})", !vo.IsPercent1 ? first.ToString() : first + "%",
                !vo.IsPercent1 ? first2.ToString() : first2 + "%");
        }

        // An empty or blank Desc2 hides the second attribute row.
        if (vo.Desc2.Trim().Length == 0)
        {
            m_Attr2.gameObject.SetActive(false);
        }
        else
        {
            m_Attr2.gameObject.SetActive(true);
            m_Attr2.text = vo.Desc2 + ":";
            text = m_Attr2.transform.GetChild(0).GetComponent<UILabel>();
            if (relateSkillVO != null)
            {
                second += relateSkillVO.Origin2 + relateSkillVO.Rate2 * (skillData.SkillLevel - 1);

                if (guruSkillLevelDir != null && guruSkillLevelDir.ContainsKey(skillData.SkillID))
                {
                    second2 += relateSkillVO.Rate2 * guruSkillLevelDir[skillData.SkillID];
                }
            }
            else
            {
                
                second += vo.Origin2 + vo.Rate2 * (skillData.SkillLevel - 1);

                if (guruSkillLevelDir != null && guruSkillLevelDir.ContainsKey(skillData.SkillID))
                {
                    second2 += vo.Rate2 * guruSkillLevelDir[skillData.SkillID];
                }
            }

            second = System.Math.Round(second, 3);
            second2 = System.Math.Round(second2, 3);
            if (second2 <= 0)
            {
                text.text = !vo.IsPercent2 ? second.ToString() : second + "%";
            }
            else
            {
                text.text = string.Format("{0}({1})", !vo.IsPercent2 ? second.ToString() : second + "%",
                    !vo.IsPercent2 ? second2.ToString() : second2 + "%");
            }
        }

        // Next-level gain is the value at the next level minus the current value: with Origin1 50,
        // Rate1 5 and level 3, 50 + 5 × 3 − 60 = 5. The gain labels and the +1 label are hidden at
        // mMaxLevel or when showADD is false.
        if (skillData.SkillLevel != mMaxLevel && showADD)
        {
            textAdd.gameObject.SetActive(true);
            textAdd.text = 1 + "";
            text = m_Attr1.transform.GetChild(1).GetComponent<UILabel>();
            text.gameObject.SetActive(true);
            text.gameObject.SetActive(skillData.SkillLevel != mMaxLevel);

            if (relateSkillVO != null)
            {
                first = relateSkillVO.Origin1 + relateSkillVO.Rate1 * (skillData.SkillLevel) - first;
            }
            else
            {
                first = vo.Origin1 + vo.Rate1 * (skillData.SkillLevel) - first;
            }

            first = System.Math.Round(first, 3);
            text.text = !vo.IsPercent1 ? first.ToString() : first + "%";

            text = m_Attr2.transform.GetChild(1).GetComponent<UILabel>();
            text.gameObject.SetActive(true);
            text.gameObject.SetActive(skillData.SkillLevel != mMaxLevel);
            if (relateSkillVO != null)
            {
                second = relateSkillVO.Origin2 + relateSkillVO.Rate2 * (skillData.SkillLevel) - second;
            }
            else
            {
                second = vo.Origin2 + vo.Rate2 * (skillData.SkillLevel) - second;
            }

            second = System.Math.Round(second, 3);
            text.text = !vo.IsPercent2 ? second.ToString() : second + "%";
        }
        else
        {
            m_Attr2.transform.GetChild(1).gameObject.SetActive(false);
            m_Attr1.transform.GetChild(1).gameObject.SetActive(false);
            textAdd.gameObject.SetActive(false);
        }
    }

    private void StopAllRotation()
    {
    }

    /// <summary>
    /// 播放技能图标出现动画.
    /// </summary>
    public void PlaySkillItemAnimation()
    {
        // Enables and plays the Animation on every main item.
        Dictionary<int, GameObject>.Enumerator em = mainSkillList.GetEnumerator();
        while (em.MoveNext())
        {
            Animation anim = em.Current.Value.GetComponent<Animation>();
            anim.enabled = true;
            anim.Play();
        }
    }

    /// <summary>
    /// 播放配置界面切换动画
    /// </summary>
    public void PlayConfigPanelAnimation()
    {
        // Shows every level label and loads the role model when there is neither a model target
        // nor an animation yet. The configuration panel's JiNeng_QieHuanYe animation plays only
        // when neither the upgrade panel nor the Equip button is visible.
        Dictionary<int, GameObject>.Enumerator em = mainSkillList.GetEnumerator();
        UILabel label;
        while (em.MoveNext())
        {
            label = em.Current.Value.transform.parent.GetChild(0).GetComponent<UILabel>();
            label.gameObject.SetActive(true);
        }

        if (null == m_Role3DModal.GetComponent<Modal3DShow>()._Target && curTMAnimation == null)
        {
            LoadPlayerModel();
        }

        if (m_UpgradePanel.activeSelf || m_Equip.gameObject.activeSelf)
        {
            return;
        }

        m_ConfigPanel.SetActive(true);
        Animator anim = m_ConfigPanel.GetComponent<Animator>();
        anim.enabled = true;
        anim.Play("JiNeng_QieHuanYe");
    }

    /// <summary>
    /// Handles a level-up result. It refreshes the markers, moves the level-up effect onto the
    /// normal skill's parent or the main item, and updates that skill's level label. It redraws the
    /// upgrade panel when the upgraded skill is the selection. Any ID other than the normal skill
    /// must be in mainSkillList and skill2LevelLabel.
    /// </summary>
    public void RefreshUpgradeSkill(Server.Data.SCSkillLevelUp skillLevelUP)
    {
        CheckAllHongDian();
        GetGameObject("Hongdian", m_UpgradeTab).SetActive(CheckSkillMenuHongDian());
        if (skillLevelUP.SkillID == nNormalSkill)
        {
            AddChild(m_JiNengShengJi_effect, m_NormalSkill.transform.parent.gameObject);
            m_NormalLevel.text = Global.SetLevel(skillLevelUP.SkillLevel);
        }
        else
        {
            AddChild(m_JiNengShengJi_effect, mainSkillList[skillLevelUP.SkillID]);
        }

        if (mCurSkill == skillLevelUP.SkillID)
        {
            ProcessUpgradePanel();
        }

        if (skillLevelUP.SkillID != nNormalSkill)
        {
            GameObject mainSkill = mainSkillList[skillLevelUP.SkillID];
            skill2LevelLabel[skillLevelUP.SkillID].text = Global.SetLevel(skillLevelUP.SkillLevel);
        }

        Super.HintMainText(TMLocalization.Get("STR_JINENGSHENGJICHENGGONG6720"));//技能升级成功
    }

    /// <summary>
    /// Set in InitializeComponent from the SkillLevelUpOn parameter, read as "level,VIP level". The
    /// limit is off when the role's Level reaches the first number or its VIPLevel reaches the
    /// second: "60,3" with level 45 and VIP 4 gives false. It stays false when the parameter is
    /// empty or has one part. While true, OneKey is disabled and the DengJiLimit label is shown.
    /// </summary>
    private bool UpLevelLimit;

    private void InitUpgradePanel()
    {
        // Names the normal skill item with its ID so TrueClickMainSkill and ClickMainSkill can
        // parse it, and routes its clicks there.
        m_NormalSkill.name = nNormalSkill.ToString();
        MagicInfoVO normalVO = ConfigVO<MagicInfoVO>.Instance.GetData(nNormalSkill);
        m_NormalSkill.GetComponent<ShowNetImage>().URL = PathUtils.GetSkillIconString(normalVO);
        UIEventListener.Get(m_NormalSkill.gameObject).onClick = TrueClickMainSkill;

        // The activation and both upgrade buttons act on whatever mCurSkill is at click time.
        m_ActiveBtn.MouseLeftButtonUp = delegate (GameObject obj)
        {
            TMAudio.TMAudioManager.Instance.PlaySound("HUD_Skill_Activation", 1f, 0, false);
            ActiveSkill();
        };

        m_OneKey.MouseLeftButtonUp = delegate (GameObject obj)
        {
            UpgradeSkillLevel(true);
        };

        m_Upgrade.MouseLeftButtonUp = delegate (GameObject obj)
        {
            UpgradeSkillLevel(false);
        };

        m_NormalSkill.GetComponent<UIToggle>().value = true;
        Server.Data.SkillData nsd = SkillManager.GetSkillDataByID(nNormalSkill);
        if (null != nsd)
        {
            m_NormalLevel.text = Global.SetLevel(nsd.SkillLevel);
        }
    }

    /// <summary>
    /// Cost to upgrade from a level: round(NeedJinBi + MoneyMulti × (level − 1)^MoneyRate). With
    /// NeedJinBi 100, MoneyMulti 10, MoneyRate 2 and level 3 this is 100 + 10 × 4 = 140. At level 1
    /// the power term is 0 for a positive MoneyRate, leaving NeedJinBi.
    /// </summary>
    private static int GetCostMoney(SkillLevelUpVO levelVO, int level)
    {
        double tempCostMoney = System.Math.Pow(level - 1, levelVO.MoneyRate);
        tempCostMoney = levelVO.NeedJinBi + levelVO.MoneyMulti * tempCostMoney;
        return (int)System.Math.Round(tempCostMoney);
    }

    /// <summary>
    /// 升级技能
    /// </summary>
    /// <param name="oneKey"></param>
    private void UpgradeSkillLevel(bool oneKey)
    {
        // Checks before sending. The skill data must exist, its level must be below the role
        // level, and a child skill returns silently. The first level's cost must be affordable;
        // otherwise a guide window about money opens.
        Server.Data.SkillData sd = SkillManager.GetSkillDataByID(mCurSkill);

        if (null == sd)
        {
            Super.HintMainText(TMLocalization.Get("STR_SHUJUCUOWUQINGZHONG6721"));//"数据错误，请重进游戏",
            return;
        }

        if (sd.SkillLevel >= Global.Data.roleData.Level)
        {
            Super.HintMainText(TMLocalization.Get("STR_YIDADAOZUIGAODENG6722"));//"技能已经达到最高级别!\n通过提升人物等级可以提升技能上限",
            return;
        }

        if (mCurSkill != nNormalSkill)
        {
            SkillActVO vo = ConfigVO<SkillActVO>.Instance.GetData(mCurSkill);
            if (vo.MainSkillID != 0)
            {
                return;
            }
        }

        MagicInfoVO magic = ConfigVO<MagicInfoVO>.Instance.GetData(mCurSkill);
        int costMoney = 0;
        int level = sd.SkillLevel;
        SkillLevelUpVO vo_a = ConfigVO<SkillLevelUpVO>.Instance.GetData(mCurSkill);
        costMoney += GetCostMoney(vo_a, level);
        if (costMoney > Global.Data.roleData.Money1)
        {
            Super.HintMainText(TMLocalization.Get("STR_JINBIBUZUWUFA6723"));//"金币不足无法升级",
            // The 3D skill camera is switched off before the guide window opens.
            UISceneManager.Instance.RoleSkillCamera.gameObject.SetActive(false);
            PlayZone.GetInstance().ShowBaodianGuideWindow(BaodianUILogic.GuideType.NeedJinbi);
            return;
        }
        else
        {
            m_JiNengShengJi_effect.SetActive(false);
            if (oneKey)
            {
                // One-key upgrade sums costs level by level while the next level stays below the
                // role level and the total stays within Money1. Take level 5, role level 8, costs
                // of 100, 120 and 140 for levels 5 to 7, and 300 money: 100 + 120 = 220, and
                // adding 140 would exceed 300, so the box shows 220. The request itself carries
                // only the skill and the one-key flag.
                while (true)
                {
                    level++;
                    if (level >= Global.Data.roleData.Level)
                    {
                        break;
                    }
                    int tempCost = GetCostMoney(vo_a, level);
                    if (costMoney + tempCost > Global.Data.roleData.Money1)
                    {
                        break;
                    }
                    costMoney += tempCost;
                }
                DalbeNo.MessageBox(string.Format(TMLocalization.Get("STR_SHIFOUXIAOHAOJINBI6724"), costMoney, magic.Name),
                    delegate (GameObject obj)
                    {
                        TMAudio.TMAudioManager.Instance.PlaySound("HUD_Skill_Upgrade", 1f, 0, false);
                        GameInstance.Game.SpriteUpSkillLevel(mCurSkill, oneKey ? 1 : 0);
                    },
                    null, TMLocalization.Get("STR_Common_Sure"), TMLocalization.Get("STR_Common_Cancel"));
            }
            else
            {
                TMAudio.TMAudioManager.Instance.PlaySound("HUD_Skill_Upgrade", 1f, 0, false);
                GameInstance.Game.SpriteUpSkillLevel(mCurSkill, oneKey ? 1 : 0);
            }
        }
    }

    private void ActiveSkill()
    {
        // Activates mCurSkill. A skill with AutoStart 0 needs NeedGoodsNum of NeedGoods, opening a
        // guide window for those goods when short, and NeedMoney in Money1; any other skill is
        // sent without these checks. The payload is role ID, skill ID and 0, with ":" as separator
        // argument.
        SkillActVO vo = ConfigVO<SkillActVO>.Instance.GetData(mCurSkill);
        MagicInfoVO magicVO = ConfigVO<MagicInfoVO>.Instance.GetData(mCurSkill);
        if (magicVO == null || vo == null)
        {
            Super.HintMainText(TMLocalization.Get("STR_SHUJUCUOWUQINGZHONG6725"));//"数据错误，请重进游戏",
            return;
        }

        if (magicVO.AutoStart == 0)
        {
            int haveNum = GoodsManager.GetTotalGoodsCountByID(vo.NeedGoods);
            GoodVO gvo = ConfigVO<GoodVO>.Instance.GetData(vo.NeedGoods);
            if (haveNum < vo.NeedGoodsNum)
            {
                Super.HintMainText(string.Format(TMLocalization.Get("STR_BUZUWUFAJIHUO445"), gvo.Title));//"物品："+vo.Title+"\n数量不足,无法激活"
                UISceneManager.Instance.RoleSkillCamera.gameObject.SetActive(false);
                Super.ShowGuideWindow(gvo.ID);
                return;
            }

            if (Global.Data.roleData.Money1 < vo.NeedMoney)
            {
                Super.HintMainText(TMLocalization.Get("STR_JINBIBUZUWUFA446"));//"金币不足,无法激活",
                return;
            }
        }

        m_AoYiJiHuo_effect.SetActive(false);
        string value = TMTools.GetStringWithSplitStr(":", Global.Data.RoleID, mCurSkill, 0);
        SendMessage(TCPGameServerCmds.CMD_SPR_ACTIVE_SKILL, value);
    }

    /// <summary>
    /// Redraws after a skill becomes active. For a main skill, its item and the upgrade panel are
    /// rebuilt. For a child, the activation effect moves onto its icon, the current child view is
    /// refreshed and the parent main item is rebuilt to update its greying. Lookups use
    /// TryGetValue, so IDs without items are skipped.
    /// </summary>
    public void RefreshActiveSkill(Server.Data.SkillData skillData)
    {
        GetGameObject("Hongdian", m_UpgradeTab).SetActive(CheckSkillMenuHongDian());
        CheckAllHongDian();
        SkillActVO sk = ConfigVO<SkillActVO>.Instance.GetData(skillData.SkillID);
        if (sk != null)
        {
            if (sk.MainSkillID == 0)
            {
                GameObject oldgo;
                if (mainSkillList.TryGetValue(skillData.SkillID, out oldgo))
                {
                    ProcessSkillItem(oldgo, skillData.SkillID);
                }
                ProcessUpgradePanel();
            }
            else
            {
                GameObject go1;
                if (childSkillList.TryGetValue(skillData.SkillID, out go1))
                {
                    AddChild(m_AoYiJiHuo_effect, go1);
                }
                GameObject go;
                if (childSkillList.TryGetValue(mCurSkill, out go))
                {
                    ClickChildSkill(go);
                }
                GameObject go2;
                if (mainSkillList.TryGetValue(sk.MainSkillID, out go2))
                {
                    ProcessSkillItem(go2, sk.MainSkillID);
                }
            }
        }
    }

    /// <summary>
    /// Moves an effect under the parent at its local origin and re-enables its FxPlayController.
    /// With a null child or parent nothing moves; the parent's name is logged only when the child
    /// is missing and the parent exists.
    /// </summary>
    private void AddChild(GameObject child, GameObject parent)
    {

        if (child == null || parent == null)
        {
            if (parent != null)
            {
                MUDebug.LogError("添加失败" + parent.name);
            }
            return;
        }

        FxPlayController fpc = child.GetComponent<FxPlayController>();
        if (null != fpc)
        {
            fpc.enabled = true;
        }
        child.SetActive(true);
        child.transform.SetParent(parent.transform);
        child.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Equips or unequips the selected child on its main skill, which must be learned. The last
    /// payload value is 1 when the child is already equipped and 0 otherwise. It also sets the
    /// AOYI_HongDian preference to 1 (key AOYI_1234_101 for role 1234 and main skill 101) and
    /// updates the activity tip before waiting on the network.
    /// </summary>
    private void ActiveTalent(GameObject go)
    {
        SkillActVO vo = ConfigVO<SkillActVO>.Instance.GetData(mCurSkill);
        Server.Data.SkillData sd = SkillManager.GetSkillDataByID(vo.MainSkillID);
        if (null != sd)
        {
            if (sd.RelateSkillID == mCurSkill)
            {
                TMAudio.TMAudioManager.Instance.PlaySound("HUD_Skill_Xie");
            }
            else
            {
                TMAudio.TMAudioManager.Instance.PlaySound("HUD_Skill_Chuan");
            }

            PlayerPrefs.SetInt(string.Format(AOYI_HongDian, Global.Data.RoleID, sd.SkillID), 1);
            ActivityTipManager.SetActivityTipItemActive(ActivityTipTypes.SkillAoYi, HaveAoYiHongDian());
            m_TiHuanAoYi_effect.SetActive(false);
            string value = TMTools.GetStringWithSplitStr(":", Global.Data.RoleID, mCurSkill, sd.RelateSkillID != mCurSkill ? 0 : 1);
            SendMessage(TCPGameServerCmds.CMD_SPR_ACTIVE_TALENT, value);

            Super.ShowNetWaiting();
        }
    }

    /// <summary>
    /// Redraws after an equip change. It plays the swap effect when a child is now equipped,
    /// rebuilds the main item and the selection markers, refreshes the selected child view and
    /// reloads scheme 1's slots. mCurSkill must still be a child in childSkillList.
    /// </summary>
    public void ActiveSkillTalent(Server.Data.SkillData sd)
    {
        if (sd.RelateSkillID != 0)
        {
            AddChild(m_TiHuanAoYi_effect, mainSkillList[sd.SkillID]);
        }

        ProcessSkillItem(mainSkillList[sd.SkillID], sd.SkillID);
        ProcessSkillState();
        ClickChildSkill(childSkillList[mCurSkill]);
        ShowEquipSkill(1);
    }

    private void ProcessUpgradePanel()
    {
        // Fills the upgrade panel for mCurSkill, or returns when the skill has no MagicInfoVO. A
        // learned skill shows its stats with next-level gains and its cost, which turns 0xf94f4f
        // when unaffordable. An unlearned skill shows level-1 stats, plus the activation goods,
        // button and cost once the task and level requirements are met and AutoStart is 0.
        MagicInfoVO magic = ConfigVO<MagicInfoVO>.Instance.GetData(mCurSkill);
        if (magic == null)
        {
            return;
        }
        Server.Data.SkillData skillData = SkillManager.GetSkillDataByID(magic.ID);
        SkillLevelUpVO vo = ConfigVO<SkillLevelUpVO>.Instance.GetData(mCurSkill);
        SkillActVO skillvo = ConfigVO<SkillActVO>.Instance.GetData(mCurSkill);
        m_ActiveBtn.gameObject.SetActive(false);
        m_CostGood.gameObject.SetActive(false);
        m_ActiveMoney.transform.parent.gameObject.SetActive(false);
        if (null != skillData)
        {
            ShowSkillInfo(skillData, true);
            int costMoney = GetCostMoney(vo, skillData.SkillLevel);
            m_CostMoney.text = costMoney.ToString();
            m_CostMoney.color = (costMoney <= Global.Data.roleData.Money1) ? DalbeNo.HexToColorEx(16777215) : DalbeNo.HexToColorEx(0xf94f4f);

            //判断是否限制按钮
            if (!UpLevelLimit)
            {
                m_OneKey.isEnabled = true;
                GetLabel("DengJiLimit", m_UpgradePanel).gameObject.SetActive(false);
            }
            else
            {
                m_OneKey.isEnabled = false;
                GetLabel("DengJiLimit", m_UpgradePanel).gameObject.SetActive(true);
            }

            m_SkillCondition.gameObject.SetActive(false);
            // At mMaxLevel both upgrade buttons and the cost row are hidden and JiNengManJi is
            // shown.
            bool max = skillData.SkillLevel >= mMaxLevel;
            m_OneKey.gameObject.SetActive(!max);
            m_Upgrade.gameObject.SetActive(!max);
            m_CostMoney.transform.parent.gameObject.SetActive(!max);
            m_JiNengManJi.SetActive(max);
        }
        else
        {
            m_SkillCondition.gameObject.SetActive(true);

            Server.Data.SkillData sd = new Server.Data.SkillData();
            sd.SkillID = magic.ID;
            sd.SkillLevel = 1;
            ShowSkillInfo(sd, false);

            m_Upgrade.gameObject.SetActive(false);
            m_OneKey.gameObject.SetActive(false);
            m_CostMoney.transform.parent.gameObject.SetActive(false);
            GetLabel("DengJiLimit", m_UpgradePanel).gameObject.SetActive(false);

            m_SkillCondition.gameObject.SetActive(false);
            if (Global.Data.roleData.CompletedMainTaskID < skillvo.NeedTask)
            {
                TaskVO tvo = ConfigVO<TaskVO>.Instance.GetData(skillvo.NeedTask);
                m_SkillCondition.text = string.Format(RenWuBuZu, tvo.Title, magic.Name);
                return;
            }

            if (Global.Data.roleData.Level < skillvo.NeedLevel)
            {
                m_SkillCondition.text = string.Format(DengJiBuZu, skillvo.NeedLevel, magic.Name);
                return;
            }

            if (magic.AutoStart == 0)
            {
                m_SkillCondition.gameObject.SetActive(false);
                m_ActiveBtn.gameObject.SetActive(true);
                m_CostGood.SetActive(true);
                m_ActiveMoney.transform.parent.gameObject.SetActive(true);
                GoodsIcon goodIcon;
                if (m_CostGood.transform.childCount != 0)
                {
                    goodIcon = m_CostGood.transform.GetChild(0).GetComponent<GoodsIcon>();
                }
                else
                {
                    goodIcon = GetGoodsIcon();
                }
                int haveNum = GoodsManager.GetTotalGoodsCountByID(skillvo.NeedGoods);
                Server.Data.GoodsData goodsData = new Server.Data.GoodsData();
                goodsData.GoodsID = skillvo.NeedGoods;
                goodsData.GCount = haveNum;
                goodIcon.goodsData = goodsData;
                goodIcon.SetIconParent(m_CostGood.transform);
                goodIcon.OnMouseButtonUp = delegate (GameObject obj)
                {
                    UISceneManager.Instance.RoleSkillCamera.gameObject.SetActive(false);
                    TMTools.ShowTip(goodIcon, TipTypes.GoodsText, GoodsOwnerTypes.SysGifts, goodIcon.goodsData);
                };


                m_CostGood.SetActive(true);
                m_ActiveBtn.gameObject.SetActive(true);
                goodIcon.NeedGoodsCount = skillvo.NeedGoodsNum;
                m_ActiveMoney.text = skillvo.NeedMoney.ToString();
                m_ActiveMoney.color = (skillvo.NeedMoney <= Global.Data.roleData.Money1) ? DalbeNo.HexToColorEx(16777215) : DalbeNo.HexToColorEx(0xf94f4f);
            }
        }
    }
    #region 拖动技能

    /// <summary>
    /// 切换技能
    /// </summary>
    /// <param name="go"></param>
    private void SwitchSkillIcon(GameObject go)
    {
        // Click on a configuration slot: puts mCurSkill into that slot. The slot's skill ID must
        // be in the current group, otherwise a data-error hint is shown. Nothing is sent when the
        // selection is already that skill or is unlearned. The server slot index is pos + group ×
        // 4, so position 2 in group 1 is 6.
        int skillID = int.Parse(go.name);

        int[] skillIDs = Global.Data.roleData.ZhanHunSchemes[nCurScheme].GetSkillIDs(nCurSkillGroup);
        int pos = 0;
        for (; pos < skillIDs.Length; pos++)
        {
            if (skillIDs[pos] == skillID)
            {
                break;
            }
        }

        if (pos >= skillIDs.Length)
        {
            Super.HintMainText(TMLocalization.Get("STR_JINENGSHUJUCUOWU6718"));//"技能数据错误
            return;
        }

        if (mCurSkill == skillID)
        {
            return;
        }

        Server.Data.SkillData sd = SkillManager.GetSkillDataByID(mCurSkill);
        if (null != sd)
        {
            string value = TMTools.GetStringWithSplitStr(":", Global.Data.RoleID, nCurScheme, pos + nCurSkillGroup * 4, mCurSkill);
            SendMessage(TCPGameServerCmds.CMD_SPR_ZHANHUN_SCHEME_SKILL, value);
            Super.ShowNetWaiting();
            Super.HintMainText(TMLocalization.Get("STR_JINENGSHEZHICHENGGONG6728"));//"技能切换成功
        }
    }

    /// <summary>
    /// 切换配置返回
    /// </summary>
    public void SwitchSkillRespond()
    {
        // Reloads scheme 1's slots, the selection markers and the replaceable-slot marks. The
        // group arrows call this as well.
        ShowEquipSkill(1);
        ProcessSkillState();
        ProcessSkillPanel();
    }
    #endregion

    #region 配置

    private void InitConfigPanel()
    {
        ShowEquipSkill(1);
        // Each arrow steps nCurSkillGroup and clamps it with Mathf.Clamp01 cast to int, so it
        // stays 0 or 1: from 0, Left gives −1, clamped to 0; from 1, Right gives 2, clamped to 1.
        // The number sprite and slots are refreshed after each step.
        UIEventListener.Get(m_Left.gameObject).onClick = delegate (GameObject obj) 
        {
            ResetSkillIcon();
            ProcessSkillState(false);
            nCurSkillGroup--;
            nCurSkillGroup = (int)Mathf.Clamp01(nCurSkillGroup);
            m_ConfigNo.alpha = 1;
            m_ConfigNo.spriteName = ((nCurSkillGroup == 0) ? "Nomber01" : "Nomber02");
            SwitchSkillRespond(); 
        };
        UIEventListener.Get(m_Right.gameObject).onClick = delegate (GameObject obj) 
        {
            ResetSkillIcon();
            ProcessSkillState(false);
            nCurSkillGroup++;
            nCurSkillGroup = (int)Mathf.Clamp01(nCurSkillGroup);
            m_ConfigNo.alpha = 1;
            m_ConfigNo.spriteName = ((nCurSkillGroup == 0) ? "Nomber01" : "Nomber02");
            SwitchSkillRespond(); 
        };
    }

    /// <summary>
    /// Fills the slots from item_zuo1 onward using scheme idx and the current group. A learned
    /// skill's slot is renamed to its ID for SwitchSkillIcon and shows its icon, or the equipped
    /// child's icon. An empty or unlearned slot shows its child 0, clears its texture and shows a
    /// hint when clicked.
    /// </summary>
    private void ShowEquipSkill(int idx)
    {
        Server.Data.ZhanHunSchemeData data = Global.Data.roleData.ZhanHunSchemes[idx];
        int[] skills = data.GetSkillIDs(nCurSkillGroup);


        for (int i = 0; i < skills.Length; i++)
        {
            Transform parent = GetGameObject(string.Format(item_zuo, i + 1), m_ConfigList).transform; //clone_skill_bj
            Server.Data.SkillData sd = SkillManager.GetSkillDataByID(skills[i]);

            Transform texTr = parent.GetChild(0);

            if (null != sd)
            {
                texTr.GetChild(0).gameObject.SetActive(false);
                texTr.name = sd.SkillID.ToString();
                MagicInfoVO vo = ConfigVO<MagicInfoVO>.Instance.GetData(sd.SkillID);
                if (sd.RelateSkillID != 0)
                {
                    vo = ConfigVO<MagicInfoVO>.Instance.GetData(sd.RelateSkillID);
                }

                ShowNetImage tex = texTr.GetComponent<ShowNetImage>();
                if (tex != null)
                {
                    tex.URL = PathUtils.GetSkillIconString(vo);
                }
                else
                {
                    MUDebug.LogError("界面错误");
                }
                UIEventListener.Get(texTr.gameObject).onClick = SwitchSkillIcon;
            }
            else
            {
                texTr.GetChild(0).gameObject.SetActive(true);
                UITexture tex = texTr.GetComponent<UITexture>();
                tex.mainTexture = null;
                UIEventListener.Get(texTr.gameObject).onClick = SetTextTips;
            }
        }
    }

    void SetTextTips(GameObject go)
    {
        Super.HintMainText(TMLocalization.Get("STR_GAIJINENGLANHUANWEI6729"));//"该技能栏会优先显示技能组1 技能栏显示不下的时候，要替换当前
    }

    private void ProcessConfigPanel()
    {
        // Fills the name, description and stats for mCurSkill without next-level gains. For an
        // unlearned skill it joins the unmet task and level requirements, plus the goods
        // requirement when AutoStart is 0, with newlines.
        MagicInfoVO magic = ConfigVO<MagicInfoVO>.Instance.GetData(mCurSkill);
        if (magic == null)
        {
            return;
        }
        Server.Data.SkillData skillData = SkillManager.GetSkillDataByID(magic.ID);
        m_SkillName.text = magic.Name;
        m_SkillDesc.text = magic.Description;
        SkillActVO vo = ConfigVO<SkillActVO>.Instance.GetData(mCurSkill);
        if (null != skillData)
        {
            ShowSkillInfo(skillData, false);

            m_SkillCondition.gameObject.SetActive(false);
        }
        else
        {
            Server.Data.SkillData sd = new Server.Data.SkillData();
            sd.SkillID = magic.ID;
            sd.SkillLevel = 1;
            ShowSkillInfo(sd, false);

            m_SkillCondition.gameObject.SetActive(true);
            StringBuilder sb = new StringBuilder();
            if (Global.Data.roleData.CompletedMainTaskID < vo.NeedTask)
            {
                TaskVO tvo = ConfigVO<TaskVO>.Instance.GetData(vo.NeedTask);
                sb.Append(string.Format(RenWuBuZu, tvo.Title, magic.Name));
            }

            if (Global.Data.roleData.Level < vo.NeedLevel)
            {
                if (sb.Length != 0)
                {
                    sb.Append("\n");
                }

                sb.Append(string.Format(DengJiBuZu, vo.NeedLevel, magic.Name));
            }

            if (magic.AutoStart == 0)
            {
                GoodVO gvo = ConfigVO<GoodVO>.Instance.GetData(vo.NeedGoods);
                if (null != gvo)
                {
                    if (sb.Length != 0)
                    {
                        sb.Append("\n");
                    }
                    sb.Append(string.Format(XuYaoWuPinJiHuo, gvo.Title, magic.Name));
                }
            }
            m_SkillCondition.text = sb.ToString();
        }
    }

    private void ProcessSkillPanel()
    {
        // Shows child 1 of each slot that holds a learned skill other than the selection, marking
        // slots the selection could replace. Slots holding the selection itself or no learned
        // skill are cleared. Nothing happens with no selection.
        if (mCurSkill == -1)
        {
            return;
        }
        Server.Data.ZhanHunSchemeData data = Global.Data.roleData.ZhanHunSchemes[nCurScheme];
        if (data != null)
        {
            int[] skills = data.GetSkillIDs(nCurSkillGroup);
            for (int i = 0; i < skills.Length; i++)
            {
                Transform parent = GetGameObject(string.Format(item_zuo, i + 1), m_ConfigList).transform; //clone_skill_bj
                Server.Data.SkillData sd = SkillManager.GetSkillDataByID(skills[i]);
                if (skills[i] != mCurSkill && null != sd)
                {
                    parent.GetChild(1).gameObject.SetActive(true);
                }
                else
                {
                    parent.GetChild(1).gameObject.SetActive(false);
                }
            }
        }
    }

    private void ResetSkillIcon()
    {
        // Clears those marks for every child of m_ConfigList, so the children must be named
        // item_zuo1 onward with no gaps.
        for (int i = 0; i < m_ConfigList.transform.childCount; i++)
        {
            GetGameObject(string.Format(item_zuo, i + 1), m_ConfigList).transform.GetChild(1).gameObject.SetActive(false);
        }
    }
    #endregion

    public static string GetELearnSkillStr(int code)
    {
        // Maps a result code, cast to ELearnSkill, to its localized message. Codes not listed give
        // an empty string.
        ELearnSkill cu = (ELearnSkill)code;
        switch (cu)
        {
            case ELearnSkill.AlreadyLearn:
                return TMLocalization.Get("STR_JINENGYIXUEXI6730");//"技能已学习!";
            case ELearnSkill.NotValidType:
                return TMLocalization.Get("STR_FEIFACAOZUOLEIXING6731");//"非法操作类型!";
            case ELearnSkill.NotValidOccupation:
                return TMLocalization.Get("STR_FEIFACAOZUOZHIYE6732");//"非法操作职业!";
            case ELearnSkill.NotEnoughRoleLevel:
                return TMLocalization.Get("STR_WANJIADENGJIBUZU6733");//"玩家等级不足!";
            case ELearnSkill.NotEnoughMainTask:
                return TMLocalization.Get("STR_ZHUJINENGDENGJIREN6734");//"主技能等级任务不足!";
            case ELearnSkill.NotEnoughMainSkillData:
                return TMLocalization.Get("STR_ZHUJINENGSHUJUCUO6735");//"主技能数据错误!";
            case ELearnSkill.NotEnoughMainSkillLevel:
                return TMLocalization.Get("STR_ZHUJINENGDENGJIBU6736");//"主技能等级不足!";
            case ELearnSkill.NotEnoughGold:
                return TMLocalization.Get("STR_ZUANSHIBUZU2988");//"钻石不足!";
            case ELearnSkill.NotEnoughMoney:
                return TMLocalization.Get("STR_ITEM_GOLD_NOTENOUGH");//"金币不足!";
            case ELearnSkill.NotEnoughGoods:
                return TMLocalization.Get("STR_WUPINBUZU3472");//"物品不足!";
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Preference key per role and main skill. A missing value (read as -1) keeps the child markers
    /// on, and ActiveTalent writes 1.
    /// </summary>
    public const string AOYI_HongDian = "AOYI_{0}_{1}";
    protected const string JiNengXuanZe = "JiNengXuanZe";
    private const string JiNengManJi = "JiNengManJi";

    /// <summary>
    /// Preview state, created on the first PlaySkill and dropped in Close.
    /// </summary>
    private TMAnimation curTMAnimation;
    private OtherRoleSprite fakeSprite;
    public GameObject CurSkillEffect;
    public Animator skeletonAnimation;
    private ActionName defaultActionName;
    /// <summary>
    /// Actions still to play for the previewed skill. The front entry is the one playing, and
    /// endTime is when its clip ends.
    /// </summary>
    private List<ActionName> actionQueue = new List<ActionName>();
    private float endTime;

    /// <summary>
    /// Pending target decoration: Update counts mDelayTime down and then loads it once for
    /// mDelayMagicData at mDelayGo.
    /// </summary>
    private float mDelayTime;
    private bool mDelayLoadDecoration;
    private MagicInfoVO mDelayMagicData;
    private GameObject mDelayGo;
    /// <summary>
    /// Monster summoned by the last preview; it is destroyed when another skill starts.
    /// </summary>
    private GameObject CallMonster;

    /// <summary>
    /// One preview step: skill ID, upper and lower clip names, and a wrap mode that defaults to
    /// Once. Only the default stand action sets Loop.
    /// </summary>
    class ActionName
    {
        public int skillID;
        public string upperAnimName;
        public string lowerAnimName;
        public WrapMode wrapMode = WrapMode.Once;
    };
}
