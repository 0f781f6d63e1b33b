/*
 * Drives the create-role screen: the player picks one of four occupations and types a name or
 * requests a random one, and creation then runs as a chain across server replies. The create
 * button only sends the precheck 3065. runCreateRoleHander, the step after the precheck passes,
 * either sends create command 84 at once or first posts the name and its CRCGetName value to the
 * address in system parameter CreateRoleURL. In that second case OnCheckNameResult sends command
 * 84. m_Occupation and the name field are read again at each step, so their values at send time
 * are what the server receives.
 */
using AldaRix.GameFramework.Logic;
using System;
using System.Collections.Generic;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 创建角色: 选职业、取名 (可随机), 先做创建预检查 (3065), 通过后 (runCreateRoleHander) 经名字服务器校验再发创建 (84)
/// </summary>
public class CreateRoleUILogic : TMUIBase
{
    private const string n_BackBtn = "BackBtn";
    private const string n_CreateBtn = "CreateBtn";
    private const string n_RandomBtn = "RandomBtn";
    private const string n_NameInput = "NameInput";
    private const string n_OccupationBtn = "OccupationBtn";

    /// <summary>
    /// 可选职业 (按钮 OccupationBtn0..3 的顺序)
    /// </summary>
    private static readonly Occupation[] OCCUPATIONS = new Occupation[]
    {
        Occupation.Warrior, Occupation.Magician, Occupation.Archer, Occupation.Wizzard,
    };

    private const int CMD_RANDOM_NAME = 264;
    private const int CMD_CREATE_ROLE = 84;
    private const int CMD_CREATE_ROLE_PRECHECK = 3065;

    private TMButton m_BackBtn;
    private TMButton m_CreateBtn;
    private TMButton m_RandomBtn;
    private UIInput m_NameInput;
    private List<TMButton> m_OccupationBtns = new List<TMButton>();

    /// <summary>
    /// 0 从选角界面进入 (可返回), 1 还没有角色
    /// </summary>
    private int m_WindowType = 0;

    private Occupation m_Occupation = Occupation.Warrior;

    public CreateRoleUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_CreateRoleUI;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = true;
        // An instance that is already open is closed first, so the layout is loaded and opened
        // afresh.
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_CREATEROLE_PATH);
        OpenForm();
    }

    /// <summary>
    /// Buttons are looked up by name, and any that are missing are skipped. Each occupation handler
    /// captures its own copy of the loop index, because a for-loop variable is shared, and every
    /// lambda would otherwise see its final value of 4.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        m_BackBtn = GetTMButton(n_BackBtn);
        m_CreateBtn = GetTMButton(n_CreateBtn);
        m_RandomBtn = GetTMButton(n_RandomBtn);
        m_NameInput = GetUIInput(n_NameInput);
        if (m_BackBtn != null)
        {
            m_BackBtn.MouseLeftButtonUp = OnBackBtnClick;
        }
        if (m_CreateBtn != null)
        {
            m_CreateBtn.MouseLeftButtonUp = OnCreateBtnClick;
        }
        if (m_RandomBtn != null)
        {
            m_RandomBtn.MouseLeftButtonUp = OnRandomBtnClick;
        }
        m_OccupationBtns.Clear();
        for (int i = 0; i < OCCUPATIONS.Length; i++)
        {
            TMButton btn = GetTMButton(n_OccupationBtn + i);
            m_OccupationBtns.Add(btn);
            if (btn != null)
            {
                int index = i;
                btn.MouseLeftButtonUp = (go) =>
                {
                    SelectOccupation(OCCUPATIONS[index]);
                };
            }
        }
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        // A SetWindowType call made before the layout loaded only stored the type, because the
        // back button was still null, so both settings are applied here.
        SelectOccupation(m_Occupation);
        SetWindowType(m_WindowType);
    }

    /// <summary>
    /// 没有角色时 (1) 不能返回选角界面
    /// </summary>
    public void SetWindowType(int type)
    {
        m_WindowType = type;
        if (m_BackBtn != null)
        {
            m_BackBtn.gameObject.SetActive(type == 0);
        }
    }

    private void SelectOccupation(Occupation occupation)
    {
        m_Occupation = occupation;
        for (int i = 0; i < m_OccupationBtns.Count; i++)
        {
            if (m_OccupationBtns[i] != null)
            {
                // The chosen occupation's button is disabled and the rest enabled, which both
                // marks the choice and stops it being picked again.
                m_OccupationBtns[i].isEnabled = OCCUPATIONS[i] != occupation;
            }
        }
    }

    private int Sex
    {
        get { return RoleManagerUILogic.GetRoleSexByOccupation(m_Occupation); }
    }

    private string InputName
    {
        // The input passes through Global.StringTrim and then String.Trim, so a name made only of
        // whitespace ends up empty and is rejected on create.
        get { return m_NameInput != null ? Global.StringTrim(m_NameInput.value).Trim() : string.Empty; }
    }

    private void OnBackBtnClick(GameObject go)
    {
        Close();
        SelectRoleUILogic roleSelector = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_SelectRoleUI) as SelectRoleUILogic;
        if (roleSelector != null)
        {
            roleSelector.bSetVisible = true;
        }
    }

    /// <summary>
    /// 随机名字 (回应 264 由 SetRandomPreName 填入)
    /// </summary>
    private void OnRandomBtnClick(GameObject go)
    {
        Super.ShowNetWaiting(null, false);
        // Sends "UserID:Sex", with the sex taken from the currently selected occupation, so the
        // random name matches the current pick.
        GameInstance.Game.SendData(string.Format("{0}:{1}", GameInstance.Game.CurrentSession.UserID, Sex), CMD_RANDOM_NAME);
    }

    public void SetRandomPreName(string name)
    {
        if (m_NameInput != null)
        {
            m_NameInput.value = name;
        }
    }

    /// <summary>
    /// 名字不能为空; 先向服务器做创建预检查
    /// </summary>
    private void OnCreateBtnClick(GameObject go)
    {
        if (string.IsNullOrEmpty(InputName))
        {
            Super.HintMainText(TMLocalization.Get("STR_QINGSHURUJIAOSEMING"));
            return;
        }
        Super.ShowNetWaiting(null, false);
        // Only the precheck goes out here; runCreateRoleHander reads the input again, so edits
        // made while waiting change the name that is created.
        GameInstance.Game.SendData(string.Format("{0}:{1}", GameInstance.Game.CurrentSession.UserID, InputName), CMD_CREATE_ROLE_PRECHECK);
    }

    /// <summary>
    /// 预检查通过: 有名字服务器时先校验名字, 否则直接创建
    /// </summary>
    public void runCreateRoleHander()
    {
        string url = GetCreateRoleRequestURL();
        if (string.IsNullOrEmpty(url))
        {
            // With no name server configured, the name is sent joined to PlatSDKMgr.PlatName by
            // '$'.
            SendCreateRole(string.Format("{0}${1}", InputName, PlatSDKMgr.PlatName), string.Empty);
            return;
        }
        string roleName = InputName;
        CRCGetName crc = new CRCGetName();
        crc.update(System.Text.Encoding.UTF8.GetBytes(roleName));
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters.Add("roleName", roleName);
        parameters.Add("CrcName", crc.getValue().ToString());
        // The name and its CRCGetName value, computed over the name's UTF-8 bytes, are posted with
        // a 10-second timeout, and OnCheckNameResult handles the reply.
        HttpRequestManager.Instance.HttpPost(url, parameters, null, OnCheckNameResult, 10f);
    }

    /// <summary>
    /// 名字服务器的回复 "名字,是否通过,crc"
    /// </summary>
    private void OnCheckNameResult(WWW ret)
    {
        if (ret == null || !string.IsNullOrEmpty(ret.error) || string.IsNullOrEmpty(ret.text))
        {
            DalbeNo.MessageBoxStyle1Copy(TMLocalization.Get("STR_SHANGWEILIANJIEDAOFU323"), null);
            return;
        }
        string[] fields = ret.text.Split(',');
        // Example: "Hero,true,12345" sends the create command with the name Hero. Fewer than three
        // fields, or a second field that Global.SafeConvertToBoolean does not read as true, shows
        // the failure message instead.
        if (fields.Length < 3 || !Global.SafeConvertToBoolean(fields[1]))
        {
            DalbeNo.MessageBoxStyle1Copy(TMLocalization.Get("STR_GAIMINGSHIBAIJIAOSE463"), null);
            return;
        }
        // The name sent comes from the server's reply, not from the input box, so the server's
        // spelling is what gets created.
        SendCreateRole(fields[0].Trim(), fields[2]);
    }

    /// <summary>
    /// 创建角色 (84): "UserID:性别:职业:名字:区号"
    /// </summary>
    private void SendCreateRole(string roleName, string crcName)
    {
        Session session = GameInstance.Game.CurrentSession;
        PlatSDKMgr._lastCreateRole = roleName;
        Super.ShowNetWaiting(null, false);
        // The ':' separator means the fields reach the server in the order UserID, sex, occupation
        // number, name, zone ID.
        string cmd = TMTools.GetStringWithSplitStr(":", session.UserID, Sex, (int)m_Occupation, roleName, LoginLogic.GetZoneID());
        GameInstance.Game.SendData(cmd, CMD_CREATE_ROLE);
    }

    /// <summary>
    /// 创建成功后的过场: 没有过场动画时立即回调
    /// </summary>
    public void PlayEndCreateCG(EventHandler onEnd)
    {
        if (onEnd != null)
        {
            // Called synchronously, so the caller's continuation runs before this method returns.
            onEnd(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// 创建角色时校验名字的服务器地址 (系统参数 CreateRoleURL), 没有时为空
    /// </summary>
    public static string GetCreateRoleRequestURL()
    {
        // Quiet lookup: a missing parameter gives an empty string without logging an error, which
        // makes runCreateRoleHander create the role directly.
        return ConfigSystemParam.GetSystemParamByName("CreateRoleURL", true);
    }
}
