/*
 * Drives a full-screen map screen and its reward preview panel. On load it creates one map cell
 * per configured ShenYuanZhengBaVO row. Each refresh merges the data manager's server map items
 * into per-cell ClientLingDiInfo records, then redraws every cell plus the king and level labels.
 * New server data enters through the static UpdateUIByData, which only stores and redraws while
 * this window is open. Clicking a cell records whether it can be fought and requests that map's
 * details. The mount and fashion buttons open a preview that loads the player's 3D model, and in
 * mount mode chains a horse load through OnRoleLoadCallBack and OnHorseLoadCompleted.
 */
using AldaRix.Common;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using Server.Data;
using System;
using System.Collections.Generic;
using UnityEngine;

public class ShenYuanZhengBaMainUILogic : TMUIBase
{
    /// <summary>
    /// The n_ constants are child object names handed to the GetXxx lookups, so each must match an
    /// object name in the loaded UI.
    /// </summary>
    protected const string n_CastleWarUIQuestion = "CastleWarUIQuestion";
    protected const string n_PanelTip = "HelpPanel";
    protected const string n_HelpLb = "HelpLb";
    protected const string n_uiDes = "uiDes";
    protected const string n_Mask = "Mask";
    protected const string n_TipBgBack = "TipBgBack";
    protected const string n_TipIcon = "TipIcon";
    private const string n_CastleWarUIRightTitleName = "CastleWarUIRightTitleName";
    private const string n_CastleWarUIRightTitleTeam = "CastleWarUIRightTitleTeam";
    private const string n_CastleWarUIRightMaxMap = "CastleWarUIRightMaxMap";
    private const string n_CastleWarUIRightFightMap = "CastleWarUIRightFightMap";
    protected const string n_CastleWarUIMountSprite = "CastleWarUIMountSprite";
    protected const string n_CastleWarUIFashionSprite = "CastleWarUIFashionSprite";
    protected const string n_CastleWarUIEverydaySprite = "CastleWarUIEverydaySprite";
    protected const string n_ZuoQiChengHaoPanel = "ZuoQiChengHaoPanel";
    protected const string n_CenterRole3DModal = "CenterRole3DModal";
    protected const string n_Center = "Center";
    protected const string n_CloseBtn = "CloseBtn";
    protected const string n_UseBtn = "UseBtn";
    protected const string n_Title = "Title";
    protected const string n_Attribute = "Attribute";
    protected const string n_NoLabel = "NoLabel";
    protected const string n_ChengHaoTexture = "ChengHaoTexture";
    protected const string n_CastleWarUILeft = "CastleWarUILeft";
    protected const string n_LingDiCell = "LingDiCell";
    /// <summary>
    /// Assigned from the singleton in OnUILoadFinish and destroyed and nulled in Close, so the
    /// methods that read it depend on the window having finished loading.
    /// </summary>
    private ShenYuanZhengBaDataManager dataManager;
    protected TMButton m_CastleWarUIQuestion;
    protected GameObject m_PanelTip;
    protected UILabel m_HelpLb;
    protected UILabel m_uiDes;
    protected UITexture m_Mask;
    protected UILabel m_PlayName;
    protected UILabel m_TeamName;
    protected UILabel m_MaxLevel;
    protected UILabel m_CanFightLevel;
    protected TMButton m_CastleWarUIMountSprite;
    protected TMButton m_CastleWarUIFashionSprite;
    protected TMButton m_CastleWarUIEverydaySprite;
    protected GameObject m_ZuoQiChengHaoPanel;
    protected TMButton m_CloseBtn;
    protected TMButton m_UseBtn;
    protected UILabel m_Title;
    protected UILabel m_Attribute;
    protected UILabel m_NoLabel;
    /// <summary>
    /// Six labels, AttribLabel1 to AttribLabel6; both attribute fillers stop at this length, so any
    /// property past the sixth is not shown.
    /// </summary>
    protected UILabel[] m_AttribLabel;
    protected ShowNetImage m_ChengHaoTexture;
    protected GameObject m_Role3DModalGameObject;
    protected UITexture m_ZuoQiMask;
    /// <summary>
    /// The loaders and fakeSprite below belong to the current preview; ShowPanelAward3DModal stops
    /// or destroys them before starting a new load.
    /// </summary>
    private Modal3DShow m_Role3DShowObj;
    private AldaRix.GameEngine.GameCore.OtherRoleSprite fakeSprite;
    private HorseResLoader mHorseLoader;
    private RoleResLoader roleResLoader;
    /// <summary>
    /// Starts at -1 and is set to the configured mount id each time the mount preview opens; the
    /// Use button label and the id it sends are both decided by comparing it with the player's
    /// UsingSkinID.
    /// </summary>
    private int currentMountID = -1;
    /// <summary>
    /// Preview mode: 0 shows the mount, 1 shows the title.
    /// </summary>
    private int PanelAwardType;
    protected GameObject m_leftRoot;
    protected GameObject m_LingDiCell;
    /// <summary>
    /// Cells in config order; updateUIByData redraws by walking this list.
    /// </summary>
    protected List<GameObject> listAllLingDiGameObject;
    /// <summary>
    /// Keyed by map id. updateUIByData writes server data through this dictionary and then redraws
    /// each cell from the object stored on it by SetParamOb; at load both are given the same
    /// instance.
    /// </summary>
    protected DictionaryView<int, ClientLingDiInfo> dictAllClientLingDiInfo;
    /// <summary>
    /// Set on each cell click from dataManager.isCanFight; being static, it can be read without a
    /// reference to this window and keeps its value after the window closes.
    /// </summary>
    public static bool CurrentSelectLingDiClientIsCanFight;


    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_ShenYuanZhengBa_MainUI;
    }

    /// <summary>
    /// Looks up every widget by name and wires the click handlers, so the handlers rely on it
    /// having run. Help text comes from the activity config for team type 8400, with literal
    /// backslash-n pairs turned into newlines, and the question button shows only when that config
    /// and its Explain text exist. Clicking the help mask closes help, clicking the preview's
    /// Center texture acts like its Close button, and when Context.IsHaiwai is set a ShowNetImage
    /// is added to the left root to load the map picture.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);


        m_CastleWarUIQuestion = GetTMButton(n_CastleWarUIQuestion);
        m_CastleWarUIQuestion.MouseLeftButtonUp = OnCastleWarUIQuestionClick;

        m_PanelTip = GetGameObject(n_PanelTip);
        m_HelpLb = GetLabel(n_HelpLb, m_PanelTip);

        ActivityAllVO act = ActivityAllVO.GetDataByTeamType(8400);
        m_HelpLb.text = (act == null || string.IsNullOrEmpty(act.Explain)) ? string.Empty : act.Explain.Replace("\\n", "\n");

        m_uiDes = GetLabel(n_uiDes);
        if (m_uiDes != null)
        {
            m_uiDes.text = string.Format(TMLocalization.Get("STR_HUODONGSHIJIAN5210"), (act == null || string.IsNullOrEmpty(act.HuoDongTime)) ? string.Empty : act.HuoDongTime);
        }
        m_CastleWarUIQuestion.gameObject.SetActive(act != null && !string.IsNullOrEmpty(act.Explain));

        m_Mask = GetUITexture(n_Mask, m_PanelTip);
        UIEventListener.Get(m_Mask.gameObject).onClick = OnHelpCloseClick;

        m_PlayName = GetLabel(n_CastleWarUIRightTitleName);
        
        m_TeamName = GetLabel(n_CastleWarUIRightTitleTeam);
        m_MaxLevel = GetLabel(n_CastleWarUIRightMaxMap);
        m_CanFightLevel = GetLabel(n_CastleWarUIRightFightMap);


        m_CastleWarUIMountSprite = GetTMButton(n_CastleWarUIMountSprite);
        m_CastleWarUIFashionSprite = GetTMButton(n_CastleWarUIFashionSprite);
        m_CastleWarUIEverydaySprite = GetTMButton(n_CastleWarUIEverydaySprite);

        this.m_CastleWarUIMountSprite.MouseLeftButtonUp = OnCastleWarUIMountSpriteClick;
        this.m_CastleWarUIFashionSprite.MouseLeftButtonUp = OnCastleWarUIFashionSpriteClick;
        this.m_CastleWarUIEverydaySprite.MouseLeftButtonUp = new ButtonUpEventHandler(OnCastleWarUIEverydaySpriteClick);

        //坐骑称号预览
        m_ZuoQiChengHaoPanel = GetGameObject(n_ZuoQiChengHaoPanel);


        m_Role3DModalGameObject = GetGameObject(n_CenterRole3DModal, m_ZuoQiChengHaoPanel);


        m_ZuoQiMask = GetUITexture(n_Center, m_ZuoQiChengHaoPanel);
        UIEventListener.Get(m_ZuoQiMask.gameObject).onClick = OnCloseBtnClick;

        m_Role3DShowObj = m_Role3DModalGameObject.GetComponent<Modal3DShow>();

        this.m_CloseBtn = GetTMButton(n_CloseBtn, m_ZuoQiChengHaoPanel);
        this.m_UseBtn = GetTMButton(n_UseBtn, m_ZuoQiChengHaoPanel);
        this.m_Title = GetLabel(n_Title, m_ZuoQiChengHaoPanel);
        this.m_Attribute = GetLabel(n_Attribute, m_ZuoQiChengHaoPanel);
        this.m_NoLabel = GetLabel(n_NoLabel, m_ZuoQiChengHaoPanel);
        this.m_NoLabel.gameObject.SetActive(true);

        m_AttribLabel = new UILabel[6];
        for (int i = 0; i < m_AttribLabel.Length; i++)
        {
            m_AttribLabel[i] = GetLabel(string.Format("AttribLabel{0}", i + 1), m_ZuoQiChengHaoPanel);
        }
        m_ChengHaoTexture = GetNetImage(n_ChengHaoTexture, m_ZuoQiChengHaoPanel);

        this.m_CloseBtn.MouseLeftButtonUp = OnCloseBtnClick;

        m_leftRoot = GetGameObject(n_CastleWarUILeft);
        m_LingDiCell = GetGameObject(n_LingDiCell);


        if (Context.IsHaiwai)
        {
            ShowNetImage img = m_leftRoot.gameObject.AddComponent<ShowNetImage>();
            if (img != null)
            {
                img.URL = "NetImages/GameRes/ResourcesImages/map.png";
                img.MakePixelPerfect = true;
            }
        }

    }

    /// <summary>
    /// Resizes the help panel's "Sprite" child to 800 by 500 and moves it 60 units down; it reads
    /// m_PanelTip, so it depends on InitializeComponent having set it.
    /// </summary>
    protected override void InitializeComponent_Local()
    {
        // 适配优化 /////////////////////////////////////////////
        m_PanelTip.transform.Find("Sprite").GetComponent<UISprite>().width = 800;
        m_PanelTip.transform.Find("Sprite").GetComponent<UISprite>().height = 500;
        m_PanelTip.transform.Find("Sprite").localPosition = new Vector3(0, -60, 0);
    }

    /// <summary>
    /// Builds the cells, draws them at once from whatever the data manager already holds, and only
    /// then asks the server for fresh map info.
    /// </summary>
    protected override void OnUILoadFinish(bool bSuccess)
    {

        dataManager = ShenYuanZhengBaDataManager.Instance;

        listAllLingDiGameObject = new List<GameObject>();
        dictAllClientLingDiInfo = new DictionaryView<int, ClientLingDiInfo>();

        // Every config row gets one cell; the row's key becomes the dictionary key.
        DictionaryView<int, ShenYuanZhengBaVO>.Enumerator enumerator = ShenYuanZhengBaVO.GetEnumrator();

        while (enumerator.MoveNext())
        {
            KeyValuePair<int, ShenYuanZhengBaVO> curKValue = enumerator.Current;
            int id = curKValue.Key;
            ShenYuanZhengBaVO vo = curKValue.Value;

            // Only the config row is filled here; serverInfo is set later by updateUIByData.
            ClientLingDiInfo clientInfo = new ClientLingDiInfo();
            clientInfo.zhengBaVo = vo;
            // NGUITools.AddChild instantiates the m_LingDiCell template as a child of m_leftRoot;
            // the clone stays in template state until BindDataToGameObject positions it.
            GameObject go = NGUITools.AddChild(m_leftRoot, m_LingDiCell);
            AldaRix.GameEngine.Logic.Global.SetParamOb<ClientLingDiInfo>(go, clientInfo);



            listAllLingDiGameObject.Add(go);
            dictAllClientLingDiInfo.Add(id, clientInfo);

        }

        // Drawing before the server answers lets cells show their position and lock state
        // immediately, using the manager's current AllInfor and KingInfo.
        updateUIByData();

        ShenYuanZhengBaDataManager.RequestGetMapInfo();




    }





    #region 服务器模块






    /// <summary>
    /// Entry point for new map data. When no open instance of this window exists, nothing is stored
    /// and nothing is redrawn; otherwise the data goes to the manager first, because updateUIByData
    /// reads AllInfor and KingInfo from it.
    /// </summary>
    public static void UpdateUIByData(KFLDMapSimpleData retData)
    {
        E_UIWindows_Type windowType = E_UIWindows_Type.E_UIWindows_ShenYuanZhengBa_MainUI;
        // The cast with as yields null when the registered instance is missing or of another type,
        // which the next check treats as closed.
        ShenYuanZhengBaMainUILogic mainUILogic = (AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(windowType)) as ShenYuanZhengBaMainUILogic;
        if (mainUILogic != null && mainUILogic.isOpen())
        {
            ShenYuanZhengBaDataManager.Instance.SimpleData = retData;
            mainUILogic.updateUIByData();
        }
    }










    #endregion



    /// <summary>
    /// The full-screen flag is set before the open check; a second call on an open window returns
    /// without loading the UI path again.
    /// </summary>
    public override void Open()
    {
        this.m_bIsFullScreenUI = true;
        if (isOpen())
        {
            return;
        }
        base.Open();
        LoadUIByPath(UIConst.UI_ShenYuanZhengBaMain_PATH);
        OpenForm();
    }


    /// <summary>
    /// The blurred background is created only the first time; the mask keeps that texture until
    /// Close releases it.
    /// </summary>
    private void OnCastleWarUIQuestionClick(GameObject go)
    {
        if (m_Mask != null && m_Mask.mainTexture == null)
        {
            m_Mask.mainTexture = UIManage.GetInstance().GetBlurUIBackground();
        }
        m_PanelTip.SetActive(true);
    }

    private void OnHelpCloseClick(GameObject go)
    {
        m_PanelTip.SetActive(false);

    }

    /// <summary>
    /// Positions a cell at the config UiX and UiY under m_leftRoot, names it by config ID, for
    /// example ID 3 becomes "3", and sets its sprites and labels from the unlock state and server
    /// info. Locked cells are grayscaled, show the lock and hide the flag and the "ing" marker.
    /// </summary>
    private void BindDataToGameObject(ClientLingDiInfo clientInfo, GameObject goMap)
    {

        // On a null argument the cell is left as it was and only an error is logged.
        if (goMap == null || clientInfo == null)
        {
            Debug.LogError("BindDataToGameObject()  goMap == null||clientInfo==null  (goMap == null):" + (goMap == null));
            return;
        }

        // The manager decides unlock from the config MapLevel; this one value drives grayscale,
        // lock, flag and "ing".
        bool unlockState = dataManager.isUnlock(clientInfo.zhengBaVo.MapLevel);

        ShenYuanZhengBaVO vo = clientInfo.zhengBaVo;
        AldaRix.GameEngine.Logic.Global.SetParamOb<ClientLingDiInfo>(goMap, clientInfo);

        goMap.transform.localPosition = new Vector3(vo.UiX, vo.UiY, 0);
        goMap.SetActive(true);
        goMap.name = clientInfo.zhengBaVo.ID.ToString();



        UISprite bg = goMap.GetComponent<UISprite>();
        if (bg != null)
        {
            bg.spriteName = vo.BgTextureName;
            bg.GrayScale = !unlockState;
            bg.MakePixelPerfect();
        }

        UISprite mapNameBg = GetSprite("mapNameBg", goMap);
        if (mapNameBg != null)
        {
            mapNameBg.spriteName = vo.NameBgTextureName;
        }


        UISprite mapNameText = GetSprite("mapNameText", goMap);
        if (mapNameText != null)
        {
            // The path is built from NameTextureName, so a name "abc" loads
            // ".../ShenYuanZhengBaUI/abc.png".
            NetAtlasManagerEx.SetPng(mapNameText.gameObject, "NetImages/GameRes/MU2ImagesFromAtlas/ShenYuanZhengBaUI/" + vo.NameTextureName + ".png", 3);
            mapNameText.MakePixelPerfect();
            // When SetPng left a ShowNetImage on the object, its MakePixelPerfect flag is set as
            // well.
            if (mapNameText.GetComponent<ShowNetImage>() != null)
            {
                mapNameText.GetComponent<ShowNetImage>().MakePixelPerfect = true;
            }
        }




        // Flag rule: locked, or unlocked with no holding team, hides it; held by the player's own
        // team uses "zhanLingWoFang"; held by anyone else uses "zhanLingDiFang".
        UISprite qizhiSprite = GetSprite("qizhi", goMap);
        if (qizhiSprite != null)
        {
            if (unlockState)
            {
                if (clientInfo.IsHaveTeamFight())
                {
                    qizhiSprite.gameObject.SetActive(true);

                    if (clientInfo.IsCurrentPlayTeamFight())
                    {
                        qizhiSprite.spriteName = "zhanLingWoFang";
                    }
                    else
                    {
                        qizhiSprite.spriteName = "zhanLingDiFang";
                    }
                    qizhiSprite.MakePixelPerfect();

                }
                else
                {
                    qizhiSprite.gameObject.SetActive(false);
                }


            }
            else
            {
                qizhiSprite.gameObject.SetActive(false);
            }

        }


        // Shown only when the cell is unlocked and GetKFLDState is FIGHTING.
        GameObject ingGo = GetGameObject("ing", goMap);
        if (ingGo != null)
        {
            if (unlockState)
            {
                if (clientInfo.GetKFLDState() == KFLDState.FIGHTING)
                {
                    ingGo.SetActive(true);
                }
                else
                {
                    ingGo.SetActive(false);
                }
            }
            else
            {
                ingGo.SetActive(false);
            }


        }



        // Label rule, independent of lock state: own team holds it gives STR_WOFANGZHANLING541 and
        // an empty team line; another holder gives the winner's server name and guild name; no
        // holder gives STR_ZHENGBAJINXINGZHONG542 while FIGHTING and STR_XUWEIYIDAI543 otherwise.
        UILabel lblServer = GetLabel("serverName", goMap);
        UILabel lblTeam = GetLabel("teamName", goMap);
        if (clientInfo.IsHaveTeamFight())
        {         

                if (clientInfo.IsCurrentPlayTeamFight())
                {
                    lblServer.text = TMLocalization.Get("STR_WOFANGZHANLING541");
                    lblServer.effectStyle = UILabel.Effect.Outline8;
                    lblServer.effectColor = NGUITools.ParseColor("174416", 0);
                    lblServer.effectDistance = new Vector2(2, 2);

                    lblTeam.text = string.Empty;

                }
                else
                {
                    // [ffffff]...[-] is NGUI color markup that renders the wrapped text white.
                    lblServer.text = string.Format("[ffffff]{0}[-]", AldaRix.GameEngine.Logic.Global.GetServerName(clientInfo.serverInfo.WinServerID));
                    lblServer.effectStyle = UILabel.Effect.Outline8;
                    lblServer.effectColor = NGUITools.ParseColor("3c3525", 0);
                    lblServer.effectDistance = new Vector2(2, 2);
                    lblTeam.text = string.Format("[ffffff]{0}[-]", clientInfo.serverInfo.WinBangHuiName);
                    lblTeam.effectStyle = UILabel.Effect.Outline8;
                    lblTeam.effectColor = NGUITools.ParseColor("3c3525", 0);
                    lblTeam.effectDistance = new Vector2(2, 2);
                }

        

        }
        else
        {
            if (clientInfo.GetKFLDState() == KFLDState.FIGHTING)
            {
                lblServer.text = TMLocalization.Get("STR_ZHENGBAJINXINGZHONG542");
                lblServer.effectStyle = UILabel.Effect.Outline8;
                lblServer.effectColor = NGUITools.ParseColor("3c3525", 0);
                lblServer.effectDistance = new Vector2(2, 2);

                lblTeam.text = string.Empty;

            }
            else
            {
                lblServer.text = TMLocalization.Get("STR_XUWEIYIDAI543");
                lblServer.effectStyle = UILabel.Effect.Outline8;
                lblServer.effectColor = NGUITools.ParseColor("3c3525", 0);
                lblServer.effectDistance = new Vector2(2, 2);

                lblTeam.text = string.Empty;
            }
        }

        GameObject lockGo = GetGameObject("lock", goMap);
        if (lockGo != null)
        {
            lockGo.SetActive(!unlockState);
        }


        // Assignment replaces any earlier handler, so repeated redraws leave exactly one click
        // handler per cell.
        UIEventListener.Get(goMap).onClick = OnClickSmallMap;
    }

    /// <summary>
    /// Reads the info bound to the clicked cell; cells with none are ignored.
    /// </summary>
    private void OnClickSmallMap(GameObject goMap)
    {

        ClientLingDiInfo clientInfo = AldaRix.GameEngine.Logic.Global.GetParamOb<ClientLingDiInfo>(goMap);
        if (clientInfo == null)
        {
            return;
        }
        // The static flag is written before the detail request is sent, so it already holds this
        // cell's value when the request goes out.
        CurrentSelectLingDiClientIsCanFight = dataManager.isCanFight(clientInfo);

        if (clientInfo != null)
        {
            // The request is keyed by the config ID, the same value used as the cell's name.
            ShenYuanZhengBaDataManager.RequestGetLingDiInfo(clientInfo.zhengBaVo.ID);
        }

    }

    /// <summary>
    /// Two passes. First, each non-null KFLDMapItem replaces serverInfo on the record with the same
    /// LingDiID; maps missing from AllInfor keep their previous serverInfo, and a null AllInfor
    /// skips this pass. Second, every cell is redrawn, followed by the king and level labels.
    /// </summary>
    private void updateUIByData()
    {
        List<KFLDMapItem> allInfo = dataManager.AllInfor;
        if (allInfo != null)
        {
            for (int i = 0; i < allInfo.Count; i++)
            {
                KFLDMapItem temp = allInfo[i];
                if (temp != null)
                {
                    ClientLingDiInfo clientInfo;
                    if (dictAllClientLingDiInfo.TryGetValue(temp.LingDiID, out clientInfo))
                    {
                        clientInfo.serverInfo = temp;
                    }
                    else
                    {
                        // An id with no existing record gets a new one when config has that id,
                        // but it has no cell in listAllLingDiGameObject, so the second pass never
                        // draws it.
                        ShenYuanZhengBaVO data = ShenYuanZhengBaVO.GetDataByID(temp.LingDiID);
                        if (data != null)
                        {
                            clientInfo = new ClientLingDiInfo();
                            clientInfo.serverInfo = temp;
                            clientInfo.zhengBaVo = data;
                            dictAllClientLingDiInfo.Add(temp.LingDiID, clientInfo);
                        }

                        // This error is logged in this branch whether or not the config row was
                        // found.
                        Debug.LogError("客户端表与服务器表不一致  需要看下代码 理论上永远进不来");

                    }

                }
            }


        }



        if (listAllLingDiGameObject != null)
        {

            for (int i = 0; i < listAllLingDiGameObject.Count; i++)
            {
                GameObject go = listAllLingDiGameObject[i];
                if (go != null)
                {
                    ClientLingDiInfo clientInfo = AldaRix.GameEngine.Logic.Global.GetParamOb<ClientLingDiInfo>(go);
                    // A cell with no bound info is skipped by BindDataToGameObject's own null
                    // check.
                    BindDataToGameObject(clientInfo, go);
                }

            }
        }


        KFLDKingInfo kingInfo = dataManager.KingInfo;

        // No king info or a ServerID of 0 or less shows STR_XUWEIYIDAI5026 on both lines.
        if (kingInfo == null || kingInfo.ServerID <= 0)
        {
            m_PlayName.text = TMLocalization.Get("STR_XUWEIYIDAI5026");
            m_TeamName.text = TMLocalization.Get("STR_XUWEIYIDAI5026");
        }
        else
        {
            // For example, a king on server 12 named A shows the name of server 12, a space, then
            // A.
            m_PlayName.text = string.Format("{0} {1}", AldaRix.GameEngine.Logic.Global.GetServerName(kingInfo.ServerID), kingInfo.RoleName);
            m_TeamName.text = string.Format("[adbac8]{0}[-]", kingInfo.BangHuiName);
        }

        // Both lines fill a localized template with a string supplied by the manager.
        m_MaxLevel.text = string.Format(TMLocalization.Get("STR_SHANGCIZHANLINGZUIGAO544"), dataManager.GetCurrentPlayTakeLingDiMaxLevelStr());
        m_CanFightLevel.text = string.Format(TMLocalization.Get("STR_BENCIKEZHENGBALING545"), dataManager.GetCurrentPlayCanFightLingDiILevelStr());

    }



    //坐骑与称号

    class ActionName
    {
        /// <summary>
        /// Upper- and lower-body animation names handed together to TMAnimation.PlayAnimation.
        /// </summary>
        public string upperAnimName;
        public string lowerAnimName;
    }

    /// <summary>
    /// Destroys every child of the 3D holder, horse and rider included, then hides the panel.
    /// Destroy takes effect at the end of the frame, so childCount stays fixed while the loop runs.
    /// </summary>
    private void OnCloseBtnClick(GameObject go)
    {
        for (int i = this.m_Role3DModalGameObject.transform.childCount - 1; i >= 0; i--)
        {
            GameObject.Destroy(this.m_Role3DModalGameObject.transform.GetChild(i).gameObject);
        }

        this.m_ZuoQiChengHaoPanel.SetActive(false);
    }

    /// <summary>
    /// Mount button: blurs the mask on first use, shows the panel and builds the preview in mode 0.
    /// </summary>
    private void OnCastleWarUIMountSpriteClick(GameObject go)
    {
        if (m_ZuoQiMask != null && m_ZuoQiMask.mainTexture == null)
        {
            m_ZuoQiMask.mainTexture = UIManage.GetInstance().GetBlurUIBackground();
        }
        this.m_ZuoQiChengHaoPanel.SetActive(true);
        PanelAwardType = 0;
        ShowPanelAward3DModal();
    }

    /// <summary>
    /// Fashion button: same as the mount button but in mode 1, the title preview.
    /// </summary>
    private void OnCastleWarUIFashionSpriteClick(GameObject go)
    {
        if (m_ZuoQiMask != null && m_ZuoQiMask.mainTexture == null)
        {
            m_ZuoQiMask.mainTexture = UIManage.GetInstance().GetBlurUIBackground();
        }
        this.m_ZuoQiChengHaoPanel.SetActive(true);
        PanelAwardType = 1;
        ShowPanelAward3DModal();
    }



    /// <summary>
    /// Only sends the award request; no panel is opened here.
    /// </summary>
    private void OnCastleWarUIEverydaySpriteClick(GameObject go)
    {
        ShenYuanZhengBaDataManager.RequestGetAwardInfo();
    }


    #region     转生坐骑与称号

    /// <summary>
    /// Does nothing without role or mount data. For example, currentMountID 5 and UsingSkinID 5
    /// give STR_Tips_XieXia; any other skin gives STR_Tips_ShiYong.
    /// </summary>
    public void SetButton()
    {
        if (Global.Data.roleData != null && Global.Data.roleData.mountsDataV2 != null)
        {
            if (Global.Data.roleData.mountsDataV2.UsingSkinID == currentMountID)
                m_UseBtn.Label.text = TMLocalization.Get("STR_Tips_XieXia");
            else
                m_UseBtn.Label.text = TMLocalization.Get("STR_Tips_ShiYong");
        }
    }


    /// <summary>
    /// Tears down the previous preview by stopping both loaders, destroying fakeSprite and clearing
    /// all six attribute labels, then reads the mount and title ids from the first ZhengBaInfoVO
    /// and branches on PanelAwardType.
    /// </summary>
    public void ShowPanelAward3DModal()
    {
        if (this.roleResLoader != null)
        {
            this.roleResLoader.Stop();
            this.roleResLoader = null;
        }

        if (fakeSprite != null)
            fakeSprite.Destroy();

        if (mHorseLoader != null)
        {
            mHorseLoader.Stop();
            mHorseLoader = null;
        }

        for (int i = 0; i < m_AttribLabel.Length; i++)
        {
            m_AttribLabel[i].text = string.Empty;
        }

        int mountId = 0;
        int titleIdZhuan = 0;
        int titleIdZu = 0;

        // Without a first row all three ids stay 0.
        ZhengBaInfoVO firstVo = ZhengBaInfoVO.GetFirstVO();
        if (firstVo != null)
        {
            mountId = firstVo.Mount_id;
            titleIdZhuan = firstVo.TitleIdBaZhu;
            titleIdZu = firstVo.TitleIdGuiZu;
        }
        // The player's role in this activity decides both the Use button and which title is shown.
        ShenYuanZhiWu work = dataManager.GetCurrentPlayShenYuanZhiWu();

        if (PanelAwardType == 0)//坐骑
        {
            m_Title.text = TMLocalization.Get("STR_ZHUANSHUZUOQI203");
            m_UseBtn.gameObject.SetActive(true);
            m_ChengHaoTexture.gameObject.SetActive(false);

            // Set before the role load starts, because OnRoleLoadCallBack uses it to pick the
            // horse.
            currentMountID = mountId;

            // Only SHEN_YUAN_ZHI_WU_BA_ZHU may use the mount; every other role hides the button
            // and sees STR_CHENGWEISHENYUANBAZHU546.
            if (work == ShenYuanZhiWu.SHEN_YUAN_ZHI_WU_BA_ZHU)
            {
                if (Global.Data.roleData.mountsDataV2 != null && Global.Data.roleData.mountsDataV2.UsingSkinID == currentMountID)
                    m_UseBtn.Label.text = TMLocalization.Get("STR_Tips_XieXia");
                else
                    m_UseBtn.Label.text = TMLocalization.Get("STR_Tips_ShiYong");

                // The handler is replaced on each mount preview and treats the button label as its
                // state: a label equal to STR_Tips_ShiYong sends currentMountID, any other label
                // sends 0. The label therefore has to be kept in step, as the check above and
                // SetButton do.
                this.m_UseBtn.MouseLeftButtonUp = (go) =>
                {
                    //检查坐骑功能是否关闭
                    if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.ZuoQi, true, false)) return;

                    if (this.m_UseBtn.Label.text == TMLocalization.Get("STR_Tips_ShiYong"))
                    {
                        AldaRix.GameEngine.Network.GameInstance.Game.CMD_SPR_MOUNTLIST_TAKESKIN(currentMountID);
                    }
                    else
                    {
                        AldaRix.GameEngine.Network.GameInstance.Game.CMD_SPR_MOUNTLIST_TAKESKIN(0);
                    }
                };
                m_NoLabel.text = string.Empty;


            }
            else
            {
                m_UseBtn.gameObject.SetActive(false);
                m_NoLabel.text = TMLocalization.Get("STR_CHENGWEISHENYUANBAZHU546");

            }

            //坐骑属性和特殊属性
            DuiHuanMountsVO curXnd = DuiHuanMountsVO.GetData(currentMountID, 1);
            // Attributes come from the level 1 exchange-mount row for currentMountID; without a
            // row the labels stay cleared.
            if (curXnd != null)
            {
                RefreshAttribute(curXnd);
            }
            // The mount preview uses 0.32 scale; the title preview uses 0.8.
            m_Role3DShowObj.transform.localScale = new Vector3(0.32f, 0.32f, 0.32f);
            var roleData = Global.Data.roleData;
            int bshowQualification = 0; //是否展示品阶  1=展示品阶 0=不展示
            // Loads the player's own appearance. Only this mode passes OnRoleLoadCallBack, so a
            // horse and fakeSprite are created only in the mount preview.
            roleResLoader = UIHelper.LoadRoleRes(m_Role3DShowObj, roleData.Occupation, roleData.RoleSex, Global.FormatRoleName(roleData.ZoneID, roleData.RoleName), roleData.GoodsDataList, null, roleData.MyWingData, roleData.RoleID, roleData.MyShieldData, roleData.RoleEquipPartDataDic, 1.5f, bshowQualification, null, 0, OnRoleLoadCallBack, roleData.surfaceList);
        }
        else//称号
        {
            m_Title.text = TMLocalization.Get("STR_ZHUANSHUCHENGHAO221");
            m_UseBtn.gameObject.SetActive(false);
            m_ChengHaoTexture.gameObject.SetActive(true);
            m_Role3DShowObj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            ChengHaoVO chenghaoVo = null;
            // BA_ZHU and NORAML_MENG_ZHU show titleIdZhuan; GUI_ZU and NORAML_CHENG_YUAN show
            // titleIdZu. Any other role leaves chenghaoVo null, the attribute labels empty, and
            // m_NoLabel and the texture URL as they were.
            switch (work)
            {
                case ShenYuanZhiWu.SHEN_YUAN_ZHI_WU_BA_ZHU:
                    m_NoLabel.text = TMLocalization.Get("STR_YIJIHUO432");
                    this.m_ChengHaoTexture.URL = ChengHaoVO.GetTitleImgURL(titleIdZhuan);
                    chenghaoVo = ConfigVO<ChengHaoVO>.Instance.GetData(titleIdZhuan);
                    break;
                case ShenYuanZhiWu.SHEN_YUAN_ZHI_WU_NORAML_MENG_ZHU:
                    m_NoLabel.text = TMLocalization.Get("STR_CHENGWEISHENYUANBAZHU546");
                    this.m_ChengHaoTexture.URL = ChengHaoVO.GetTitleImgURL(titleIdZhuan);
                    chenghaoVo = ConfigVO<ChengHaoVO>.Instance.GetData(titleIdZhuan);
                    break;
                case ShenYuanZhiWu.SHEN_YUAN_ZHI_WU_GUI_ZU:
                    m_NoLabel.text = TMLocalization.Get("STR_YIJIHUO432");
                    this.m_ChengHaoTexture.URL = ChengHaoVO.GetTitleImgURL(titleIdZu);
                    chenghaoVo = ConfigVO<ChengHaoVO>.Instance.GetData(titleIdZu);
                    break;
                case ShenYuanZhiWu.SHEN_YUAN_ZHI_WU_NORAML_CHENG_YUAN:
                    m_NoLabel.text = TMLocalization.Get("STR_CHENGWEISHENYUANGUIZU547");
                    this.m_ChengHaoTexture.URL = ChengHaoVO.GetTitleImgURL(titleIdZu);
                    chenghaoVo = ConfigVO<ChengHaoVO>.Instance.GetData(titleIdZu);
                    break;

            }

            // Fills labels in the dictionary's enumeration order; with eight properties only the
            // first six appear.
            if (chenghaoVo != null)
            {
                int p = 0;
                Dictionary<string, string> propertyDict = chenghaoVo.GetProperty();
                foreach (KeyValuePair<string, string> item in propertyDict)
                {
                    if (p < m_AttribLabel.Length)
                    {
                        m_AttribLabel[p].text = "[8DACC8]" + item.Key + "：[-] " + item.Value;
                    }
                    else
                    {
                        break;
                    }
                    p++;
                }
            }
            var roleData = Global.Data.roleData;
            int bshowQualification = 0; //是否展示品阶  1=展示品阶 0=不展示
            // A null callback here means no horse and no fakeSprite for the title preview.
            roleResLoader = UIHelper.LoadRoleRes(this.m_Role3DShowObj, roleData.Occupation, roleData.RoleSex, Global.FormatRoleName(roleData.ZoneID, roleData.RoleName), roleData.GoodsDataList, null, roleData.MyWingData, roleData.RoleID, roleData.MyShieldData, roleData.RoleEquipPartDataDic, 1.5f, bshowQualification, null, 0, null, roleData.surfaceList);
        }
    }


    /// <summary>
    /// ProPerty holds key,value pairs joined by "|", and pair i goes to label i. A pair that does
    /// not split into exactly two parts leaves its label empty.
    /// </summary>
    private void RefreshAttribute(DuiHuanMountsVO curXnd)
    {
        DuiHuanMountsVO info = curXnd;
        string[] strArr = info.ProPerty.Split('|');
        if (strArr != null)
        {
            for (int i = 0; i < strArr.Length; i++)
            {
                if (i < m_AttribLabel.Length)
                {
                    string str = strArr[i];
                    string[] tempArr = str.Split(',');
                    if (tempArr != null && tempArr.Length == 2)
                    {
                        float value = Global.SafeConvertToFloat(tempArr[1]);
                        string text = "[8DACC8]" + RoleTipVO.GetNameByZiDuan(tempArr[0]) + ":[-] ";

                        RoleTipVO vo = RoleTipVO.GetVoByZiDuan(tempArr[0]);
                        // Type 0 values are shown as a percentage, so "0.5" becomes "50%"; other
                        // types show the raw text.
                        if (vo != null && vo.Type == 0)
                        {
                            float v1024 = 0;
                            // A failed parse leaves the value at 0, giving "0%".
                            float.TryParse(tempArr[1], out v1024);
                            text += v1024 * 100 + "%";
                        }
                        else
                        {
                            text += tempArr[1];
                        }
                        m_AttribLabel[i].text = text;
                    }
                }
                else
                {
                    break;
                }

            }
        }
    }

    /// <summary>
    /// Wraps the loaded model in fakeSprite to drive its animations and removes its PlayRoleActions
    /// component. The riding idle pose comes from the player's current mount config, falling back
    /// to "Stand" and "Ride_X". Then a horse is loaded from the player's mount data.
    /// </summary>
    private void OnRoleLoadCallBack(RoleLoaderData data, GameObject go)
    {
        RoleData rData = Global.Data.roleData;
        fakeSprite = new AldaRix.GameEngine.GameCore.OtherRoleSprite(rData, true);
        fakeSprite.animator = go.GetComponent<Animator>();
        fakeSprite.BodyObject = go;

        PlayRoleActions roleActions = go.GetComponent<PlayRoleActions>();
        if (null != roleActions)
        {
            GameObject.Destroy(roleActions);
        }

        // The clone, not rData.mountsDataV2, is the object whose IsUse and IsRiding are set below.
        Server.Data.MountsDataV2 mount = rData.mountsDataV2 != null ? rData.mountsDataV2.Clone() : null;
        TMAnimation mAnim = new TMAnimation(fakeSprite);
        ActionName act1 = new ActionName();
        if (mount != null)
        {
            DuiHuanMountsVO xnd = ConfigVO<DuiHuanMountsVO>.Instance.GetData(mount.MountID);
            if (xnd != null)
            {
                // The upper name is "Ride_" followed by the leader's WeaponState and the config's
                // OnHorseIdleUper.
                act1.upperAnimName = "Ride_" + PlayZone.GetInstance().scene.Leader.WeaponState + xnd.OnHorseIdleUper;
                act1.lowerAnimName = xnd.OnHorseIdleUnder;
            }
            else
            {
                act1.upperAnimName = "Ride_" + PlayZone.GetInstance().scene.Leader.WeaponState + "Stand";
                act1.lowerAnimName = "Ride_X";
            }
        }
        else
        {
            act1.upperAnimName = "Ride_" + PlayZone.GetInstance().scene.Leader.WeaponState + "Stand";
            act1.lowerAnimName = "Ride_X";
        }
        mAnim.PlayAnimation(act1.upperAnimName, act1.lowerAnimName);

        //加载坐骑
        if (null != mount)
        {
            mount.IsUse = true;
            mount.IsRiding = true;
            HorseLoadData hData = new HorseLoadData();
            hData.SetData(mount);
            // Only a positive currentMountID overrides the horse shown; the initial -1 or a 0 from
            // a missing config row keeps the player's own mount.
            if (this.currentMountID > 0)
            {
                hData.duiHuanMountID = this.currentMountID;
            }
            hData.leader = go;
            mHorseLoader = new HorseResLoader(hData, OnHorseLoadCompleted);
        }
    }


    /// <summary>
    /// Finds the hang point named by the load data. If it is missing, the horse is destroyed and
    /// the rider stays unattached. Otherwise particles are shrunk and wrapped for UI rendering, the
    /// rider's layer is copied down the horse, the horse goes under the 3D show object and the
    /// rider under the hang point.
    /// </summary>
    private void OnHorseLoadCompleted(HorseLoadData data, GameObject go)
    {
        GameObject obj = U3DUtils.FindGameObjectByName(go, data.hangPointName);
        if (null == obj)
        {
            NGUITools.Destroy(go);
            return;
        }

        var particles = go.GetComponentsInChildren<ParticleSystem>(true);
        for (int i = 0; i < particles.Length; i++)
        {
            if (particles[i] != null)
            {
                particles[i].transform.localScale = new Vector3(0.15f, 0.15f, 0.15f);
                NGUITools.AddMissingComponent<TMUIRendererWidget>(particles[i].gameObject);
            }
        }
        U3DUtils.ReplaceLayerInChildren(go, data.leader.layer, null);

        //将坐骑设置为3D展示模型的子物体
        U3DUtils.AddChild(this.m_Role3DShowObj.gameObject, go, true, false);
        U3DUtils.AddChild(obj, data.leader, true, false);

        //调整坐骑及人物的位置
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.Euler(0, 130, 0);
        // The horse is scaled 150 times relative to the show object, while the rider is reset to
        // unit scale and zero rotation under the hang point.
        go.transform.localScale = Vector3.one * 150;

        data.leader.transform.localRotation = Quaternion.Euler(Vector3.zero);
        data.leader.transform.localScale = Vector3.one;

        //播放坐骑的动画
        Animator anim = go.GetComponent<Animator>();
        // Leaves only the Stand flag true, so the horse's Animator needs these four bool
        // parameters.
        anim.SetBool("Run", false);
        anim.SetBool("Walk", false);
        anim.SetBool("Stand", true);
        anim.SetBool("Ride_Skill", false);
    }





    #endregion


    /// <summary>
    /// Destroys and nulls the data manager, releases the blurred textures made for the help and
    /// preview masks and clears their click handlers, then calls base.Close.
    /// </summary>
    public override void Close()
    {
        if (this.dataManager != null)
        {

            this.dataManager.Destroy();
            this.dataManager = null;

        }

        // Unity's implicit bool on UnityEngine.Object is false for both null and destroyed
        // objects, so the release runs only for a live mask that has a texture.
        if (m_Mask && m_Mask.mainTexture)
        {
            UIEventListener.Get(m_Mask.gameObject).onClick = null;
            UIManage.GetInstance().ReleaseBlurSceneBackground(m_Mask.mainTexture as RenderTexture, false);
            m_Mask.mainTexture = null;
        }
        if (m_ZuoQiMask && m_ZuoQiMask.mainTexture)
        {
            UIEventListener.Get(m_ZuoQiMask.gameObject).onClick = null;
            UIManage.GetInstance().ReleaseBlurSceneBackground(m_ZuoQiMask.mainTexture as RenderTexture, false);
            m_ZuoQiMask.mainTexture = null;
        }

        base.Close();
    }


}
