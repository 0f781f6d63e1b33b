/*
 * Drives one entry on a rotating ring list. The entry's config is looked up through the integer
 * name of its parent transform, and its labels, image and lock state are filled from that config
 * and the player's role data. On Start it hides itself, then fades in after a delay that grows
 * with its angular distance from the centre slot. Its current angle is the ring's z rotation plus
 * ItemAngle, and only an entry at CenterAngle opens its expanded panel; an off-centre click first
 * rotates the ring and opens in the completion callback. FuBenBaseUILogic.Instance holds the
 * shared IsOpenDlg flag and the current item, and CloseItem plays the opening tweens in reverse.
 */
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using Server.Data;
using UnityEngine;

/// <summary>
/// 副本UIItemLogic
/// </summary>
public class FuBenItem : MonoBehaviour
{
    public UISprite m_top;
    public UISprite m_bottom;
    public UISprite m_ActivityContentBg;
    public UISprite m_bottombar;
    public GameObject m_bg;
    public UISprite m_BgSprite;
    public GameObject m_DragWidget;
    public UITexture m_Itemimage;
    public GameObject m_ActivityContent;
    public GameObject m_ItemTitlepic;
    /// <summary>
    /// Set only when the background width tween finishes opening; CloseItem does nothing while this
    /// is false.
    /// </summary>
    public bool OpenItem = false;
    /// <summary>
    /// This entry's fixed offset on the ring in degrees, added to the ring's z rotation to get its
    /// current angle.
    /// </summary>
    public int ItemAngle;
    /// <summary>
    /// Base panel depth: the centred entry goes to depth+2, and off-centre entries go below depth
    /// by their distance in tens of degrees.
    /// </summary>
    public int depth;
    public GameObject m_CenterBtn_TiShi;
    public UISprite Cover;
    public UILabel titleLabel;
    public UILabel BossName;
    public UILabel Condition;
    public int FuBenID;
    public UISprite Lock; 

    private Animation startAni;

    private DispatcherTimer aniTimer;
    /// <summary>
    /// Divides the angular distance from centre to give the start delay, e.g. 40 degrees off centre
    /// gives 40 / 10 = 4.
    /// </summary>
    public float AnimationDelta = 10;
    /// <summary>
    /// Angular distance over which SetPanelDepth fades alpha from 1, e.g. 10 degrees off centre
    /// with 10 gives 1 - 10/10 = 0.
    /// </summary>
    public float AlphaDelta = 10;

    /// <summary>
    /// Angle, in the signed range GetDelta returns, at which an entry counts as centred and can
    /// open.
    /// </summary>
    public static int CenterAngle = -90;

    /// <summary>
    /// Its placeholder takes the config's Preview2 value to build the entry image URL.
    /// </summary>
    public static string Pic_URL = "NetImages/GameRes/MU2Images/FuBen/{0}";


    /// <summary>
    /// 更新副本界面
    /// </summary>
    public void UpdateFubenInfo()
    {

        // The parent's name must parse as an integer ID, otherwise int.Parse throws.
        FuBenID = int.Parse(transform.parent.name);
        FuBenVO fubenVo = ConfigVO<FuBenVO>.Instance.GetData(FuBenID);

        // The challenge count text is written only when both the main task and the level
        // requirement are met; InitFubenInfo then overwrites Condition for locked entries and
        // FuBenUse 999.
        if (fubenVo != null && AldaRix.GameEngine.Logic.Global.Data.roleData.CompletedMainTaskID >= fubenVo.TaskID && AldaRix.GameEngine.Logic.Global.Data.roleData.Level >= fubenVo.MinLevel)
        {
            string startNum = string.Empty;
            int enterNum = fubenVo.EnterNumber;
            // The configured entry limit is raised by VIP bonuses for FuBenUse 4 and 5; other uses
            // keep the configured number.
            if (fubenVo.FuBenUse == 4)
            {
                enterNum += VipManager.GetJingYanFuBenExternNumByVip(AldaRix.GameEngine.Logic.Global.Data.roleData.VIPLevel);
            }
            else if (fubenVo.FuBenUse == 5)
            {
                enterNum += VipManager.GetJinBiFuBenExternNumByVip();
            }

            if (AldaRix.GameEngine.Logic.Global.Data.roleData.FuBenDatas != null)
            {
                FuBenData fubenData = AldaRix.GameEngine.Logic.Global.GetFuBenData(fubenVo.ID);
                if (fubenData != null)
                {
                    // The used count turns red once it reaches the limit (3 of 3 is red, 2 of 3 is
                    // white), and the hint marker is hidden once entry records exist.
                    startNum = string.Format(TMLocalization.Get("STR_TIAOZHANCISHU5453"), UIConst.NewUI_Str_Normal, fubenData.EnterNum >= enterNum ? UIConst.NewUI_Str_Red : UIConst.NewUI_Str_White, fubenData.EnterNum, enterNum);
                    m_CenterBtn_TiShi.SetActive(false);
                }
                else
                {
                    startNum = string.Format(TMLocalization.Get("STR_TIAOZHANCISHU5454"), UIConst.NewUI_Str_Normal, 0, enterNum);
                    // With no record for this entry, the hint marker shows only when FuBenUse is
                    // 1.
                    m_CenterBtn_TiShi.SetActive(true && fubenVo.FuBenUse == 1);
                }
            }
            else
            {

                m_CenterBtn_TiShi.SetActive(true && fubenVo.FuBenUse == 1);
                // With no entry records at all, a format with no leading colour argument is used
                // and shows zero uses.
                startNum = string.Format(TMLocalization.Get("STR_TIAOZHANCISHU5455"), 0, enterNum);
            }
            Condition.text = startNum;
        }
        // Runs whether or not the requirement check passed, so locked entries still get their
        // image, titles and lock state.
        InitFubenInfo();
    }

    /// <summary>
    /// 初始化副本信息
    /// </summary>
    void InitFubenInfo()
    {
        int fuBenId = int.Parse(transform.parent.name);
        FuBenVO fubenVo = ConfigVO<FuBenVO>.Instance.GetData(fuBenId);
        if (fubenVo == null)
        {
            return;
        }
        
        // The image URL is set before the lock check; a locked entry's image is then also switched
        // to grayscale.
        m_Itemimage.GetComponent<ShowNetImage>().URL = string.Format(Pic_URL, fubenVo.Preview2);
        titleLabel.text = fubenVo.CopyName;
        BossName.text = fubenVo.CopyName;

        if (fubenVo != null)
        {
            // FuBenUse 999 takes priority over the lock state: Condition gets a fixed red
            // localized text, and Lock and the hint marker are left as they are.
            if(fubenVo.FuBenUse == 999)
            {
                Condition.text = UIConst.NewUI_Str_Red + TMLocalization.Get("STR_JINGQINGQIDAI1548") + "[-]";
            }
            else if (fubenVo.MinLevel > AldaRix.GameEngine.Logic.Global.Data.roleData.Level || fubenVo.TaskID > AldaRix.GameEngine.Logic.Global.Data.roleData.CompletedMainTaskID)
            {
                // Locked when either the level or the main task requirement is unmet: the config's
                // Describe is shown in red (NGUI's "[-]" closes the colour), the lock shows, the
                // image turns grey and the hint is hidden.
                Condition.text = UIConst.NewUI_Str_Red + fubenVo.Describe + "[-]";
                Lock.gameObject.SetActive(true);
                m_Itemimage.GetComponent<ShowNetImage>().ToGrayBitmap = true;
                m_CenterBtn_TiShi.SetActive(false);
            }
            //解锁
            else
            {
                Lock.gameObject.SetActive(false);
            }
        }
        
    }

    /// <summary>
    /// Maps the ring's z euler angle from 0..360 into -180..180, then adds ItemAngle and rounds,
    /// e.g. ring z 350 becomes -10, and with ItemAngle -80 the result is -90, the centre.
    /// </summary>
    int GetDelta()
    {
        float angel = RotateList.Instance.waiHuan.localEulerAngles.z;
        angel = angel > 180 ? angel - 360 : angel;
        return Mathf.RoundToInt(angel + ItemAngle);
    }

    void Start()
    {
        startAni = GetComponent<Animation>();
        int delta = GetDelta();

        // The delay grows with distance from centre so entries appear outward from the middle,
        // e.g. delta -50 gives |-50 + 90| = 40 and a delay of 40 / AnimationDelta.
        delta = Mathf.Abs(delta - CenterAngle);
        aniTimer = UIHelper.DelayInvoke(delta / AnimationDelta, delegate
        {
            if (this.gameObject != null)
            {
                this.gameObject.SetActive(true);

            }

            startAni.Play("FuBenPeiTU");
            return;
        });
        // The entry hides itself after scheduling the timer; the timer callback reactivates it and
        // plays the start animation.
        if (this.gameObject != null)
        {
            gameObject.SetActive(false);
        }

        // Clicks are taken from the drag widget, not from this object.
        UIEventListener.Get(m_DragWidget).onClick = ClickItem;
    }

    public void ClickItem(GameObject obj = null)
    {
        int fuBenId = int.Parse(transform.parent.name);
        FuBenVO fubenVo = ConfigVO<FuBenVO>.Instance.GetData(fuBenId);
        if (fubenVo == null)
        {
            return;
        }
        // Clicks are checked in order: missing config, FuBenUse 999, unmet main task, low level,
        // then angle, and each failure simply returns.
        if (fubenVo.FuBenUse == 999)
        {
            return;
        }
        if (fubenVo.TaskID > AldaRix.GameEngine.Logic.Global.Data.roleData.CompletedMainTaskID)
        {
            // The Describe hint is shown only if the required task exists in config; either way
            // the click stops here.
            TaskVO taskVo = ConfigVO<TaskVO>.Instance.GetData(fubenVo.TaskID);
            if (taskVo != null)
            {
                AldaRix.GameFramework.Logic.Super.HintMainText(UIConst.NewUI_Str_Red + fubenVo.Describe + "[-]", hintType: MainHintLogic.HintIconType.Goods);
            }
            return;
        }

        if (fubenVo != null && fubenVo.MinLevel > AldaRix.GameEngine.Logic.Global.Data.roleData.Level)
        {
            AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_NINDEDENGJIBUZU5447"), hintType: MainHintLogic.HintIconType.Goods);
            return;
        }
        int delta = GetDelta();
        // Only entries strictly within 35 degrees of CenterAngle react, i.e. between -125 and -55
        // exclusive.
        if (delta <=  CenterAngle - 35 || delta >= CenterAngle + 35)
        {
            return;
        }

        // 当 Item 停下来的时候，再点击，有时候会出现角度和法考 10 * N 除不尽的情况，弹出其他界面
        if(Mathf.Abs(delta) %10 != 0)
        {
            // For example -85 is rejected here while -80 passes.
            return;
        }

        if (FuBenBaseUILogic.Instance == null || RotateList.Instance == null)
        {
            return;
        }
        // While a panel is open, a click only closes it, so another click is needed to open an
        // entry.
        if (FuBenBaseUILogic.Instance.IsOpenDlg)
        {
            FuBenBaseUILogic.Instance.CloseFuBenItem();
            return;
        }

        // An off-centre entry asks the ring to rotate it to centre and opens in the completion
        // callback; a rotation already in progress blocks it.
        if (delta != CenterAngle)
        {
            if (RotateList.Instance.isClickRotate || FuBenBaseUILogic.Instance.IsOpenDlg)
            {
                return;
            }
            RotateList.Instance.SetRotateAngle(ItemAngle, () =>
            {
                OpenDlg();
            });
        }
        else
        {
            OpenDlg();
        }


    }

    /// <summary>
    /// Opens only when no panel is open and the recomputed angle, the same value GetDelta gives, is
    /// exactly CenterAngle, which also guards calls from the rotation callback.
    /// </summary>
    void OpenDlg()
    {
        if (FuBenBaseUILogic.Instance == null || FuBenBaseUILogic.Instance.IsOpenDlg)
        {
            return;
        }

        // Any previously current item is closed first.
        if (FuBenBaseUILogic.Instance.curItem != null)
        {
            FuBenBaseUILogic.Instance.CloseFuBenItem();
        }



        float angel = RotateList.Instance.waiHuan.localEulerAngles.z;
        angel = angel > 180 ? angel - 360 : angel;
        int delta = Mathf.RoundToInt(angel + ItemAngle);
        //半角打开会有偏差，如果不是10倍数且不是中间值就不在继续执行了
        if (delta % 10 != 0 || delta != CenterAngle)
        {
            return;
        }
        // Gives this entry centre depth, full scale and full alpha before anything expands.
        SetPanelDepth(delta);

        FuBenVO fubenVo = ConfigVO<FuBenVO>.Instance.GetData(FuBenID);
        // Entry uses found in TeamFuBenBaseUILogic.FUBEN_DATA_DIC are handed to ProcessClickItem
        // without the expand tweens, and IsOpenDlg is not set for them.
        if(TeamFuBenBaseUILogic.FUBEN_DATA_DIC.ContainsValue(fubenVo.FuBenUse))
        {
            FuBenBaseUILogic.Instance.ProcessClickItem(this);
            return;
        }
        // Hides the collapsed background and widens the content background; the true argument
        // makes ActivityContentBgCb a one-shot callback for when the widening ends.
        m_bg.gameObject.SetActive(false);
        var tweenw = m_ActivityContentBg.GetComponent<TweenWidth>();
        EventDelegate.Add(tweenw.onFinished, ActivityContentBgCb, true);
        m_ActivityContentBg.gameObject.SetActive(true);
        m_ActivityContentBg.alpha = 1f;
        tweenw.ResetToBeginning();
        tweenw.PlayForward();
        // Content alpha is only rewound here; ActivityContentBgCb plays it once the background is
        // wide.
        m_ActivityContent.GetComponent<TweenAlpha>().ResetToBeginning();
        GetComponent<ActivityContent>().Open(m_ActivityContentBg.GetComponent<TMUIModulePanel>(), titleLabel.text);
        tweenw = m_top.GetComponent<TweenWidth>();
        tweenw.ResetToBeginning();
        tweenw.PlayForward();
        tweenw = m_bottom.GetComponent<TweenWidth>();
        tweenw.ResetToBeginning();
        tweenw.PlayForward();
        if (FuBenBaseUILogic.Instance != null)
        {
            FuBenBaseUILogic.Instance.ProcessClickItem(this);
            // IsOpenDlg is set after ProcessClickItem, so the next click on any entry closes this
            // panel.
            FuBenBaseUILogic.Instance.IsOpenDlg = true;
        }


        
    }

    /// <summary>
    /// 活动内容Bg开启后回调
    /// </summary>
    void ActivityContentBgCb()
    {
        // Shows and fades in the content, then marks the entry open so CloseItem will act.
        m_ActivityContent.SetActive(true);
        m_ActivityContent.GetComponent<TweenAlpha>().PlayForward();
        var tweenw = m_ActivityContentBg.GetComponent<TweenWidth>();
        OpenItem = true;
    }

    /// <summary>
    /// Refreshes depth, scale and alpha only for entries within 55 degrees of centre; entries
    /// farther out keep their last values.
    /// </summary>
    public void HandleItemState()
    {
        if (FuBenBaseUILogic.Instance != null)
        {
            int angel = GetDelta();
            if (angel > CenterAngle - 55 && angel < CenterAngle + 55)
            {
                SetPanelDepth(angel);
            }
        }
    }

    /// <summary>
    /// 关闭Panel
    /// </summary>
    public void CloseItem()
    {
        if (!OpenItem)
        {
            return;
        }
        // Runs OpenDlg backwards: the content hides at once and the widths rewind from end to
        // start, and when the background has shrunk it turns transparent, the collapsed background
        // returns and ActivityContent closes.
        m_ActivityContent.SetActive(false);
        var tweenw = m_ActivityContentBg.GetComponent<TweenWidth>();
        tweenw.ResetToEnd();
	    tweenw.PlayReverse();
	    EventDelegate.Add(tweenw.onFinished, ()=>
		{
			m_ActivityContentBg.alpha = 0f;
			m_bg.gameObject.SetActive(true);
			GetComponent<ActivityContent>().Close();
		}, true);
        tweenw = m_top.GetComponent<TweenWidth>();
        tweenw.ResetToEnd();
        tweenw.PlayReverse();
        tweenw = m_bottom.GetComponent<TweenWidth>();
        tweenw.ResetToEnd();
        tweenw.PlayReverse();
        // Both open flags are cleared right away, before the reverse tweens finish.
        OpenItem = false;
        if (FuBenBaseUILogic.Instance != null)
        {
            FuBenBaseUILogic.Instance.IsOpenDlg = false;
        }
    }

    /// <summary>
    /// Animation-event target that refreshes the image and labels by invalidation instead of
    /// changing their colour values.
    /// </summary>
    public void AnimationEventPanel()
    {
        m_Itemimage.Invalidate(false);
        BossName.Invalidate(false);
        Condition.Invalidate(true);
    }

    public void AnimationEventPanel2()
    {
        // Animation-event target that turns off clipping on the background panel.
        m_bg.GetComponent<UIPanel>().clipping = UIDrawCall.Clipping.None;
    }

    /// <summary>
    /// 根据角度设置层级、缩放和透明度
    /// </summary>
    /// <param name="delta">Item当前角度</param>
    void SetPanelDepth(int delta)
    {
        UIPanel p = m_bg.GetComponent<UIPanel>();
        if (delta == CenterAngle)
        {
            // The centred entry and its background sit above every off-centre entry.
            GetComponent<UIPanel>().depth = depth + 2;
            p.depth = depth + 1;
            gameObject.transform.localScale = Vector3.one;
            m_bottombar.alpha = 1;
            p.alpha = 1;

        }
        else
        {
            // Example for delta -70: difNum = 20/10 = 2, so the panel depth becomes depth-2, the
            // background depth-3, the scale 0.8 and the alpha 1 - 20/AlphaDelta.
            float difNum = Mathf.Abs(delta - CenterAngle) / 10f;
            GetComponent<UIPanel>().depth = (int)(depth - difNum);
            gameObject.transform.localScale = new Vector3(1 - difNum / 10f, 1 - difNum / 10f, 1 - difNum / 10f);
            p.depth = (int)(depth - 1 - difNum);
            float a = 1 - Mathf.Abs(delta - CenterAngle) / AlphaDelta;
            m_bottombar.alpha = a;
            p.alpha = a;
        }

        //这个方法是方式immediately被调用后造成的动画效果，但通过AnimationEventPanel中使用Invalidate更新，而不更改Color本身的alpha，速度更快。
        m_Itemimage.Invalidate(false);
        Condition.Invalidate(true);
    }

    void Update()
    {
        // While the start animation plays, the image is invalidated every frame so it is redrawn
        // with it.
        if (startAni.isPlaying)
        {
            m_Itemimage.Invalidate(false);
        }   
    }
    void OnDestroy()
    {
        // Disposes the start timer created in Start.
        if(aniTimer != null)
        {
            aniTimer.Dispose();
        }
    }
}
