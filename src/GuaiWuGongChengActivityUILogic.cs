/*
 * Shows a full-screen information page for one activity tab item handed in through SetParam before
 * Open: background and banner images, a date range, localized rules text and an optional 3D model.
 * OnUILoadFinish reads the item once the layout exists. It starts an asynchronous model load into
 * the ModalShow container, whose bundle ID, position, scale and rotation come from the item's
 * '|'-separated Param. Close cancels a pending model load and clears the item, which is why Open
 * saves the item and restores it around Close.
 */
using System;
using System.Text;
using UnityEngine;
using AldaRix.UIEngine;
using AldaRix.GameEngine.Logic;
using Server.Data;

/// <summary>
/// 怪物攻城 活动说明
/// </summary>
public class GuaiWuGongChengActivityUILogic : TMUIBase {

    //持有组件
    private GameObject m_ModalShow;
    private UILabel m_activityTimeLabelDes;
    private UILabel m_activityTimeLabelValue;
    private UILabel m_guizeLabelDes;
    public ShowNetImage m_beijingShowNetImage;
    public ShowNetImage m_bannerShowNetImage;
    //
    private string s_ModalShow = "ModalShow";
    private string s_activityTimeLabelDes = "activityTimeLabelDes";
    private string s_activityTimeLabelValue = "activityTimeLabelValue";
    private string s_guizeLabelDes = "guizeLabelDes";
    private string s_beijing = "beijing";
    private string s_banner = "banner";
    //
    string m_modelBundleID;

    /// <summary>
    /// Set only by SetParam and cleared by Close. OnUILoadFinish skips every display step and
    /// LoadComplete returns early when it is null.
    /// </summary>
    MActivityTabItem m_activityTabVO;//活动VO

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_GuaiWuGongChengActivityUI;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }

    public override void SetParam(object param)
    {
        // Arguments of any other type, and null, are ignored, which leaves the previously stored
        // item in place.
        if (param != null)
        {
            if (param is MActivityTabItem)
            {
                MActivityTabItem actTabVO = (MActivityTabItem)param;
                if (actTabVO != null)
                {
                    m_activityTabVO = actTabVO;
                }
            }
        }
    }

    public override void Open()
    {
        if (isOpen())
        {
            // Close nulls m_activityTabVO, so it is held in a local and put back before the layout
            // reloads.
            MActivityTabItem activityTabVO = m_activityTabVO;
            Close();
            m_activityTabVO = activityTabVO;
        }
        base.Open();

        LoadUIByPath(UIConst.UI_GuaiWuGongChengActivityUI_PATH);
        OpenForm();  
    }

    protected override void InitializeComponent(bool bSuccess)
    {
        if (!bSuccess)
        {
            Close();
            return;
        }
    }

    protected override void InitializeComponent_Local()
    {
        // Needs m_ModalShow, which OnUILoadFinish fetches. It places the model container at a
        // fixed offset and scales it to 70%.
        m_ModalShow.transform.localPosition = new Vector3(140f, -105f, -500f);
        m_ModalShow.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        m_ModalShow = GetGameObject(s_ModalShow);
        m_activityTimeLabelDes = GetLabel(s_activityTimeLabelDes);
        m_activityTimeLabelValue = GetLabel(s_activityTimeLabelValue);
        m_guizeLabelDes = GetLabel(s_guizeLabelDes);
        m_beijingShowNetImage = GetGameObject(s_beijing).GetComponent<ShowNetImage>();
        m_bannerShowNetImage = GetGameObject(s_banner).GetComponent<ShowNetImage>();
        GetTMButton("CloseBtn").MouseLeftButtonUp = delegate(GameObject obj)
        {
            CloseByPublicUI(null, false);
        };
        //显示相关

        m_activityTimeLabelDes.text = TMLocalization.Get("STR_HUODONGSHIJIAN143");

        // Without an item, only the close button and the time caption are set, and no images,
        // dates, rules or model appear.
        if (m_activityTabVO != null)
        {
            // URL赋值
            StringBuilder sb = new StringBuilder();
            // UIConst.PATH_FULI is used as a format string with the image name as its argument.
            // The builder is emptied after each use so the next text does not append to the old
            // one.
            sb.AppendFormat(UIConst.PATH_FULI, m_activityTabVO.Background);
            m_beijingShowNetImage.URL = sb.ToString();
            sb.Remove(0, sb.Length);

            sb.AppendFormat(UIConst.PATH_FULI, m_activityTabVO.Image);
            m_bannerShowNetImage.URL = sb.ToString();
            sb.Remove(0, sb.Length);

            //位置赋值
            if(!string.IsNullOrEmpty(m_activityTabVO.Param))
            {
                float x = 0;
                float y = 0;
                ActivityTabData.WorkImage(m_activityTabVO, out x, out y);
                // The offset from ActivityTabData.WorkImage is applied only when both coordinates
                // are non-negative; otherwise the banner keeps its layout position.
                if (x >= 0 && y >= 0)
                {
                    m_bannerShowNetImage.transform.localPosition = new Vector3(x, y, 0);
                }
            }

            //时间
            DateTime startTime = m_activityTabVO.FromDate;
            DateTime endTime = m_activityTabVO.ToDate;
            sb.Append(startTime.ToString("yyyy.MM.dd"));
            sb.Append("-");
            sb.Append(endTime.ToString("yyyy.MM.dd"));
            m_activityTimeLabelValue.text = sb.ToString();
            sb.Remove(0, sb.Length);
            //规则说明
            ShowHideTool.SetLocalizationText(m_guizeLabelDes, TMLocalization.Get(m_activityTabVO.StringParam));
            if (m_activityTabVO.Param != null && !string.IsNullOrEmpty(m_activityTabVO.Param))
            {
                // The first '|' segment is the model's asset bundle ID. With an empty Param no
                // model is loaded.
                string[] p = m_activityTabVO.Param.Split('|');
                if(p.Length > 0)
                {
                    m_modelBundleID = p[0];
                }
            }

            //模型加载
            if (!string.IsNullOrEmpty(m_modelBundleID))
            {
                // LoadComplete receives the instance when it is ready. Close passes the same ID
                // and callback to cancel it.
                MuAssetManager.Instance.BeginInstantiate(m_modelBundleID, LoadComplete, CacheType.CacheAutoRelease, CacheType.CacheAutoRelease, CacheType.NotCache);
            }
        }
    }

    /// <summary>
    /// Ignores a result that arrives after Close has cleared the item. Param segments 1, 2 and 3
    /// hold position, scale and rotation as integer triples. For example,
    /// "id|0,-100,0|150,150,150|0,180,0" puts the model at y −100, scales it by 150 and turns it
    /// 180° about y. Fewer than four segments, or non-integer parts, throw.
    /// </summary>
    private void LoadComplete(GameObject go)
    {
        if (go == null || m_activityTabVO == null)
        {
            return;
        }

        //添加
        U3DUtils.ReplaceLayerInChildren(go, m_ModalShow.layer);
        U3DUtils.AddChild(m_ModalShow, go, true, false);

        string[] param = m_activityTabVO.Param.Split('|');

        Vector3 pos = Vector3.zero;
        string[] posA = param[1].Split(',');
        pos = new Vector3(int.Parse(posA[0]), int.Parse(posA[1]), int.Parse(posA[2]));
        Vector3 rotation = Vector3.zero;
        string[] rotationA = param[3].Split(',');
        rotation = new Vector3(int.Parse(rotationA[0]), int.Parse(rotationA[1]), int.Parse(rotationA[2]));
        Vector3 size = Vector3.zero;
        string[] sizeA = param[2].Split(',');
        size = new Vector3(int.Parse(sizeA[0]), int.Parse(sizeA[1]), int.Parse(sizeA[2]));

        go.transform.localPosition = pos;
        go.transform.localRotation = Quaternion.Euler(rotation.x, rotation.y, rotation.z);
        go.transform.localScale = size;

        //章节模型默认为站立动作
        Animator anim = go.GetComponent<Animator>();
        // Clears the movement flags and sets Stand so a model with an Animator idles.
        if (anim != null)
        {
            anim.SetBool("Run", false);
            anim.SetBool("Walk", false);
            anim.SetBool("Stand", true);
            anim.SetBool("Ride_Skill", false);
        }

        UIHelper.SetRenderQueue(go, m_ModalShow.GetComponent<Modal3DShow>(), true);
    }

    public override void Close()
    {
        // Stops the coroutines and cancels pending model instantiation with the ID and callback
        // used to start it. The fields are cleared before base.Close runs.
        if (aTmUIPanel != null)
            aTmUIPanel.StopAllCoroutines();

        if (!string.IsNullOrEmpty(m_modelBundleID))
        {
            MuAssetManager.Instance.StopInstantiate(m_modelBundleID, LoadComplete);
        }
        m_modelBundleID = null;
        m_activityTabVO = null;
        base.Close();
    }
}
