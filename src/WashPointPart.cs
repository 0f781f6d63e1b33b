/*
 * Runs a confirmation panel. Awake fills its labels from localization and wires the buttons.
 * Close, Cancel and the optional back area only hide the panel, while OK raises WashPointReqeust
 * and then hides it. A blurred background is taken from UIManage when the panel is enabled and
 * handed back when it is disabled or destroyed.
 */
using UnityEngine;
using AldaRix.GameEngine.Network;

/// <summary>
/// 洗点
/// </summary>
public class WashPointPart : MonoBehaviour
{
    /// <summary>
    /// 标题
    /// </summary>
    public UILabel Title;

    /// <summary>
    /// 减少属性
    /// </summary>
    public UILabel ReduceAttr;

    ///<summary>
    ///属性减少的值
    ///</summary>
    public UILabel ReduceVal;

    ///<summary>
    ///取消洗点按钮
    ///</summary>
    public UIButton CancelBtn;

    /// <summary>
    /// 确定洗点按钮
    /// </summary>
    public UIButton OkBtn;

    /// <summary>
    /// 关闭按钮
    /// </summary>
    public TMButton CloseBtn;

    /// <summary>
    /// 提示信息二
    /// </summary>
    public UILabel XiDianLb2;

    /// <summary>
    /// 消耗对象
    /// </summary>
    public GameObject CostObj;

    /// <summary>
    /// 表格
    /// </summary>
    public UIGrid Grid;

    /// <summary>
    /// 免费次数信息
    /// </summary>
    public UILabel FreeLb;

    /// <summary>
    /// 剩余次数
    /// </summary>
    public UILabel LastTimes;

    /// <summary>
    /// 请求洗点
    /// </summary>
    public MouseLeftButtonUpEventHandler WashPointReqeust;
    public GameObject m_back;
    public UITexture mBak;

    public WashPointPart()
    {
    }

    /// <summary>
    /// Hands the render texture back and clears it so that the next AddBak fetches a fresh one.
    /// When OnDisable and then OnDestroy both run, the second call finds no texture and does
    /// nothing.
    /// </summary>
    public void CloseBak()
    {
        if (mBak && mBak.mainTexture)
        {
            UIManage.GetInstance().ReleaseBlurSceneBackground(mBak.mainTexture as RenderTexture, false);
            mBak.mainTexture = null;
        }
    }

    public void AddBak()
    {
        if (mBak != null)
        {
            // Fetching only when empty prevents a second background being taken on repeated
            // enables.
            if (mBak.mainTexture == null)
                mBak.mainTexture = UIManage.GetInstance().GetBlurUIBackground();
        }
    }

    void OnEnable()
    {
        AddBak();
    }

    void OnDisable()
    {
        CloseBak();
    }

    void OnDestroy()
    {
        CloseBak();
    }

    /// <summary>
    /// Needs Title, ReduceAttr, XiDianLb2, CancelBtn, OkBtn and a child named "Label" under
    /// CancelBtn. CloseBtn and m_back may be left unset.
    /// </summary>
    void Awake()
    {
        Title.text = TMLocalization.Get("STR_JIANGSUOYOUSHUXINGDIAN7226");
        ReduceAttr.text = TMLocalization.Get("STR_XIAOHAOZUANSHI36");

        XiDianLb2.text = TMLocalization.Get("STR_JIADIAN_WASHPOINT"); ;

        CancelBtn.transform.FindChild("Label").GetComponent<UILabel>().text = TMLocalization.Get("STR_Common_Cancel");

        if (CloseBtn != null)
        {
            CloseBtn.MouseLeftButtonUp = (s) => { CloseWindow(); };
        }
        
        if(m_back != null)
        {
            ShowNetImage bak = m_back.GetComponent<ShowNetImage>();
            if(bak != null)
            {
                bak.URL = "NetImages/GameRes/MU2ImagesNew/RoleUI/2CiQueRenJieMian_02.png";
                bak.ForceShow();
            }
            UIEventListener.Get(m_back).onClick = (s)=>{ CloseWindow(); };
        }

        OkBtn.onClick.Add(new EventDelegate(SetSuggestMsg));
        CancelBtn.onClick.Add(new EventDelegate(CloseWindow));
    }

    /// <summary>
    /// 关闭窗口
    /// </summary>
    private void CloseWindow()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// 加点
    /// </summary>
    private void SetSuggestMsg()
    {
        // Listeners run before the panel hides, and hiding then triggers OnDisable, which releases
        // the blurred background.
        if (WashPointReqeust != null)
            WashPointReqeust(this, new AldaRix.GameEngine.MouseEvent("mouseUp", null));
        this.gameObject.SetActive(false);

    }
}
