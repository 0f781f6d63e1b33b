/*
 * Language picker window. After the UI loads, OnUILoadFinish reads the "Languages" text resource,
 * which holds one "name&code" entry per CRLF line, and clones the SelectLanguageItem template into
 * the grid for each entry. Clicking an entry switches TMLocalization to that code, loads its
 * localization table, runs the Next callback, closes the window and passes the code to the
 * platform SDK. Open marks the window full-screen and loads it from
 * UIConst.UI_SELECTLANGUAGE_PATH.
 */
using AldaRix.UIEngine;
using UnityEngine;
using System.IO;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;

public class SelectLanguageLogic : TMUIBase
{
    protected const string n_BtnClose = "BtnClose";
    protected const string n_CloseBak = "CloseBak";
    protected const string n_Background = "Background";
    protected const string n_PnlItemServersWidget = "PnlItemServersWidget";
    protected const string n_SelectLanguageItem = "SelectLanguageItem";
    protected const string n_PnlItemLanguages = "PnlItemLanguages";
    protected const string n_EachItemList = "EachItemList";
    // Components
    public System.Action Next;
    protected TMButton m_BtnClose;
    protected UISprite m_CloseBak;
    protected UITexture m_Background;
    protected GameObject m_PnlItemServersWidget;
    protected GameObject m_SelectLanguageItem;
    protected UIScrollView m_PnlItemLanguages;
    protected UIGrid m_EachItemList;

    /// <summary>
    /// On failure the window closes at once and no fields are looked up. Otherwise each field is
    /// fetched by the child name held in the matching constant.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        if (bSuccess == false)
        {
            this.Close();
            return;
        }

        m_BtnClose = GetTMButton(n_BtnClose);
        m_CloseBak = GetSprite(n_CloseBak);
        m_Background = GetUITexture(n_Background);
        m_PnlItemServersWidget = GetGameObject(n_PnlItemServersWidget);
        m_SelectLanguageItem = GetGameObject(n_SelectLanguageItem);
        m_PnlItemLanguages = GetUIScrollView(n_PnlItemLanguages);
        m_EachItemList = GetGrid(n_EachItemList);
        m_BtnClose.MouseLeftButtonUp = OnBtnCloseClick;
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_SelectLangugae;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return base.UIWindowLevel();
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        TextAsset textAsset = Resources.Load<TextAsset>("Languages");
        string content = textAsset.text;

        if (!string.IsNullOrEmpty(content))
        {
            // Blank lines are dropped, and only CRLF separates entries. For example, "English&en"
            // gives the label "English", the code "en" and the object name "go_English&en".
            string[] line = content.Split(new string[] { "\r\n" }, System.StringSplitOptions.RemoveEmptyEntries);

            foreach (var l in line)
            {
                string language = l.Split('&')[0];
                string languageCode = l.Split('&')[1];

                GameObject item = NGUITools.AddChild(m_EachItemList.gameObject, m_SelectLanguageItem);
                item.name = "go_" + l;
                item.SetActive(true);

                UILabel txt_LanguageName = GetLabel("txtLanguageName", item);

                // languageCode is declared inside the loop, so each handler keeps its own entry's
                // code.
                UIEventListener.Get(item).onClick = (s) =>
                    {
                        TMLocalization.CurLanguage = languageCode;
                        MUDebug.Log(TMLocalization.LANGUAGE_TXT_PATH + "/" + languageCode + "/Localization");
                        TextAsset LocalizationText = Resources.Load<TextAsset>(TMLocalization.LANGUAGE_TXT_PATH + "/" + languageCode + "/Localization");
                        // If the resource is missing, LoadCSV is skipped but the rest of the
                        // handler still runs.
                        if (LocalizationText != null)
                        {
                            TMLocalization.LoadCSV(LocalizationText.bytes, languageCode, false);//切换语言时，强制刷新
                        }
                        Next();
                        Close();
                        Global.isSelectLanguageLogic = false;
                        // Both SDK calls read TMLocalization.CurLanguage, which already holds the
                        // chosen code.
                        PlatSDKMgr.ChangeSDKLanguage(TMLocalization.CurLanguage);
                        PlatSDKMgr.GetGameLanguage(TMLocalization.CurLanguage);
                    };

                txt_LanguageName.text = language;
            }
        }

        m_EachItemList.repositionNow = true;

        // The file is deleted each time this method runs, before any language is picked.
        string txtPath = Application.persistentDataPath + "/version.xml";
        if (File.Exists(txtPath))
        {
            MUDebug.Log("version文件存在,需要删除");
            File.Delete(txtPath);
        }
    }


    private void OnBtnCloseClick(GameObject go)
    {
        this.Close();
    }

    public override void Open()
    {
        m_bIsFullScreenUI = true;

        // An open window is closed before it is opened again, so Open can be called repeatedly.
        if (this.isOpen())
        {
            this.Close();
        }
        base.Open();
        
        LoadUIByPath(UIConst.UI_SELECTLANGUAGE_PATH);

        OpenForm();
    }

    public override void Close()
    {
        base.Close();

    }
}
