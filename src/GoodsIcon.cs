/*
 * Shows one goods item as an NGUI slot: its image, a quality frame, counts and level labels,
 * badges for binding, usability and value change, star rows and pooled quality particle effects.
 * Callers fill it through goodsData or SetGoodsIcon (full item data), GoodsId (config only) or
 * GoodImageName (image only); each of these first resets widgets through ClearGoodsIcon or
 * ClearQualityEffect. SetGoodsIcon is the main path: it looks up the GoodVO config, fills the
 * labels, picks the frame, attaches an effect, then runs the badge, pet and star helpers in a
 * fixed order. Quality effects are recycled through two static caches that every GoodsIcon
 * instance shares. Awake, OnDrag and Update together turn a held press into a long-press callback.
 */
using AldaRix.Common;
using System;
using System.Collections.Generic;
using Server.Data;
using UnityEngine;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Logic;

/// <summary>
/// Besides drawing the slot, the class serves item tips through IGoodTipSender: GoodData,
/// GoodTipType, GoodCanSell and TipOperationHandler only forward the goodsData, TipType,
/// ShowSallIcon and DPSelectedItem members.
/// </summary>
public class GoodsIcon : MonoBehaviour, IGoodTipSender
{
    /// <summary>
    /// These names are matched with string.Contains against effect object names, so instances whose
    /// names carry Unity's "(Clone)" suffix still match. The purple name is also a prefix of the
    /// purple PuTong name, which is why ClearQualityEffect moves PuTong effects out before it tests
    /// these.
    /// </summary>
    private const string QualityPurple = "zhuangbeipinzhi_zise";
    private const string QualityOrange = "zhuangbeipinzhi_cheng";
    private const string QualityPink = "zhuangbeipinzhi_hongse";

    /// <summary>
    /// Matched the same way by ClearQualityPuTongEffect; only the purple and orange entries are
    /// tested there, and the match is case-sensitive.
    /// </summary>
    private const string QualityPinkSuit = "zhuangbeipinzhi_HongSe_PuTong"; //非套装
    private const string QualityPurpleSuit = "zhuangbeipinzhi_zise_PuTong"; //非套装
    private const string QualityOrangeSuit = "zhuangbeipinzhi_cheng_PuTong"; //非套装

    public ShowNetImage GoodImg;
    public UISprite BackgroundSprite;                                       //背景
    public UISprite BindingSprite;                                          //绑定状态ICON
    public UISprite CanNotUseSprite;                                        //不可使用ICON
    public UISprite ZhanLiSprite;
    public UILabel EnhanceLevel;                                            //等级提升标签

    public UILabel GoodsNum;                                                //物品数量
    public Transform effectRoot;
    public UISprite SelectSprite;                                           //选择状态ICON

    public GameObject hasPet;
    public UIEventListener listener;
    public BoxCollider Collider;
    public IconType iconType;
    /// <summary>
    /// Backing value for the write-only ZheZhaoHandle property; ClearGoodsIcon sets it back to
    /// true.
    /// </summary>
    private bool zheZhaoHandle = true;
    public UISprite jianDing;
    public UILabel G_ZhuJiaTxt;
    public UILabel awakenText;
    public UISprite titleSp;
    public UISprite ZheZhao;
    /// <summary>
    /// When true, a long press also runs the stored click delegate right after OnLongPress.
    /// </summary>
    public bool LongPressDefaultIsRunClickAction = true;
    public UIGrid m_PetTable;
    public UILabel ziZhiLab;
    public UILabel petLevelLab;
    public GameObject petObj;
    public GameObject[] petStarObj;
    /// <summary>
    /// Prefabs for the effects, loaded from Resources the first time this icon needs one; each icon
    /// keeps its own references, while the spawned instances go into the shared static caches.
    /// </summary>
    private GameObject mEffectPurple;
    private GameObject mEffectOrange;
    private GameObject mEffectPink;
    private GameObject mPuTongEffectPurple;
    private GameObject mPuTongEffectOrange;
    private GameObject mPuTongEffectPink;
 
    /// <summary>
    /// Kept separately from listener.onClick because Update calls it directly when a long press
    /// fires.
    /// </summary>
    private UIEventListener.VoidDelegate mOnMouseButtonUp = null;
    /// <summary>
    /// Keyed by (int)GoodsQuality. Each list holds inactive effect instances parked under the UI
    /// camera, ready for any icon to take back; destroyed entries are pruned when the list is
    /// fetched.
    /// </summary>
    private static DictionaryView<int, List<GameObject>> CacheEffect = new DictionaryView<int, List<GameObject>>();  //cache
    private static DictionaryView<int, List<GameObject>> CachePuTongEffect = new DictionaryView<int, List<GameObject>>();  //cache
    private bool showRedPoint = false;

    /// <summary>
    /// Write-only switch for the ZheZhao overlay: true wires its click to the guide window and
    /// enables its collider, false removes the handler and disables the collider.
    /// </summary>
    public bool ZheZhaoHandle
    {
        set
        {
            zheZhaoHandle = value;
            if (ZheZhao != null)
            {
                if (zheZhaoHandle)
                {
                    UIEventListener.Get(ZheZhao.gameObject).onClick = (e) =>
                    {
                        // goodsData is read when the click happens, not when the handler is
                        // attached, so the overlay needs item data by the time it is clicked.
                        Super.ShowGuideWindow(goodsData.GoodsID);
                    };
                }
                else
                {
                    UIEventListener.Get(ZheZhao.gameObject).onClick = null;
                }

                // With the collider off, the overlay no longer catches clicks.
                BoxCollider zheZhaoCollider = ZheZhao.GetComponent<BoxCollider>();
                if (zheZhaoCollider != null)
                {
                    zheZhaoCollider.enabled = zheZhaoHandle;
                }
            }
        }
    }

    /// <summary>
    /// 非零选中是显示红点
    /// </summary>
    public bool ShowRedPoint
    {
        get
        {
            return showRedPoint;
        }
        set
        {
            // The red point is also moved to (25, 25) on every set, so any other placement is
            // overwritten.
            showRedPoint = value;
            if (m_redPoint != null)
            {
                m_redPoint.SetActive(showRedPoint);
                m_redPoint.transform.localPosition = new Vector3(25f, 25f, 0);
            }
        }
    }
    private bool showZhanLi = true;

    /// <summary>
    /// 是否显示战力变动
    /// </summary>
    public bool ShowZhanLi
    {
        get
        {
            return showZhanLi;
        }
        set
        {
            // Only the sprite's active state changes here; the sprite name and size are chosen by
            // SetZhanLiSprite.
            showZhanLi = value;
            if (ZhanLiSprite != null)
                ZhanLiSprite.gameObject.SetActive(showZhanLi);
        }
    }


    public GameObject m_redPoint;

#region 长按处理
    /// <summary>
    /// Set by the press handler from Awake and cleared by OnDrag, by Update once a long press
    /// fires, and by ClearGoodsIcon.
    /// </summary>
    public bool isPress = false;
    /// <summary>
    /// Seconds a press must be held before it counts as a long press; shared by all icons.
    /// </summary>
    private static float _longClickDuration = 1f;

    public UIEventListener.VoidDelegate OnMouseButtonUp
    {
        get
        {
            return mOnMouseButtonUp;
        }
        set
        {
            // listener must already be assigned, since this setter writes through it before
            // storing the delegate.
            listener.onClick = value;
            mOnMouseButtonUp = value;
        }
    }

    public UIEventListener.VoidDelegate OnLongPress;
    public DPSelectedItemEventHandler DPSelectedItem;
    /// <summary>
    /// Remaining hold time for this icon; counts down in Update and is reset on each press change,
    /// after each long press and whenever goodsData is set.
    /// </summary>
    private float longClickDuration = _longClickDuration;

    void Awake()
    {
        // The press flag is the only input to the long-press timer in Update. Each press and
        // release starts the remaining time again, so short taps do not add up to a long press.
        UIEventListener.Get(gameObject).onPress = (obj, state) =>
        {
            isPress = state;
            longClickDuration = _longClickDuration;
        };

        if (ZheZhao != null)
        {
            UIEventListener.Get(ZheZhao.gameObject).onClick = (e) =>
            {
                Super.ShowGuideWindow(goodsData.GoodsID);
            };
        }

        // ClearQualityEffect and the effect setters read effectRoot directly, so it has to be
        // found here when the inspector left it empty.
        if (!effectRoot)
        {
            effectRoot = this.transform.FindChild("effectRoot");
        }
    }

    /// <summary>
    /// NGUI sends drag events to the pressed object; a move of more than 2 units on either axis in
    /// a single event cancels the long press. For example a delta of (3, 0) cancels it, while (1.5,
    /// -1.5) does not.
    /// </summary>
    void OnDrag(Vector2 delta)
    {
        if (isPress)
        {
            if (delta.x > 2 || delta.x < -2)
            {
                isPress = false;
            }
            if (delta.y > 2 || delta.y < -2)
            {
                isPress = false;
            }
        }
    }

    /// <summary>
    /// Counts down only while the press flag is set. Once the remaining time drops below zero the
    /// callbacks run a single time, and the flag is cleared so a still-held press does not fire
    /// again.
    /// </summary>
    void Update()
    {
        if (isPress)
        {
            // At 60 frames per second deltaTime is about 0.0167, so the default one second runs
            // out after about 60 frames.
            longClickDuration -= Time.deltaTime;
            if (longClickDuration < 0)
            {
                if (OnLongPress != null)
                {
                    OnLongPress(gameObject);
                }

                if (LongPressDefaultIsRunClickAction && mOnMouseButtonUp != null)
                {
                    mOnMouseButtonUp(gameObject);
                }

                // Clearing the flag here is what stops the callbacks firing again on every later
                // frame of the same press.
                isPress = false;
                longClickDuration = _longClickDuration;
            }
        }
    }

#endregion

    /// <summary>
    /// Free slot for a caller's own value; this class never reads it.
    /// </summary>
    private object _Tag;
    public object Tag
    {
        get { return _Tag; }
        set { _Tag = value; }
    }

    /// <summary>
    /// Default size of 82 units; setting Width or Height resizes the texture, collider and
    /// background through UpdateSize.
    /// </summary>
    protected int _Width = 82;
    public int Width
    {
        get
        {
            return _Width;
        }
        set
        {
            _Width = value;
            UpdateSize();
        }
    }

    protected int _Height = 82;
    public int Height
    {
        get
        {
            return _Height;
        }
        set
        {
            _Height = value;
            UpdateSize();
        }
    }

    /// <summary>
    ///物品数据
    /// </summary>
    private GoodsData mGoodsData;

    /// <summary>
    /// A null value resets the whole slot through ClearGoodsIcon; any other value is drawn through
    /// SetGoodsIcon, which stores the data itself before it builds the labels.
    /// </summary>
    public GoodsData goodsData
    {
        get
        {
            return mGoodsData;
        }
        set
        {
            if (value == null)
            {
                ClearGoodsIcon();
            }
            else
            {
                SetGoodsIcon(value);
            }

            // Stored again here so the null case also clears the reference.
            mGoodsData = value;

            // Restarts the long-press countdown so a new item does not inherit time already spent
            // on the previous one.
            longClickDuration = _longClickDuration;
        }
    }

    private string _GoodImageName = string.Empty;

    public string GoodImageName
    {
        get
        {
            return _GoodImageName;
        }
        // Shows a bare image by name with no item data: the slot is cleared, the level label is
        // switched back on and the overlay is hidden. The URL is built as
        // NetImages/GameRes/MU2Images/Goods/<value>.png.
        set
        {
            ClearGoodsIcon();
            InitGoodsIcon();

            _GoodImageName = value;
            GoodImg.URL = string.Format("NetImages/GameRes/MU2Images/Goods/{0}.png", value);
            ZheZhao.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 物品ID
    /// </summary>
    private int _GoodsId;

    /// <summary>
    /// Draws an item from its config alone. If no config exists, the placeholder image -1.png is
    /// shown and the method returns before touching the frame, effects or pet badge.
    /// </summary>
    public int GoodsId
    {
        get { return _GoodsId; }
        set
        {
            _GoodsId = value;
            InitGoodsIcon();
            GoodVO good = ConfigVO<GoodVO>.Instance.GetData(_GoodsId);
            if (ZheZhao != null)
            {
                ZheZhao.gameObject.SetActive(false);
            }

            if (good != null)
                GoodImg.URL = string.Format("NetImages/GameRes/MU2Images/Goods/{0}.png", good.IconCode.ToString());
            else
            {
                GoodImg.URL = string.Format("NetImages/GameRes/MU2Images/Goods/-1.png");
                return;
            }
            // A GoodsData is created only when none exists; an existing one is kept as it is, so
            // the pet lookup below reads its GoodsID, which matches value only when the object was
            // created here.
            if (null == mGoodsData)
            {
                mGoodsData = new GoodsData();
                mGoodsData.GoodsID = value;
            }

            // Returns any current effect to the cache before a new one is attached at the end of
            // this setter.
            ClearQualityEffect();

            if (null != hasPet)
            {
                // The badge sprite is set for every item, and is then shown only for owned pets.
                NetAtlasManagerEx.SetAtlasAndSprite(hasPet, "local_Atlas", "YiYou");
            }

            if (good.Categoriy == (int)ItemCategories.Pet && null != hasPet)
            {
                // 宠物是否拥有
                int petID = PetStarVO.GetPetIDByGoodID(mGoodsData.GoodsID);
                hasPet.SetActive(PetDataController.GetPetDataByListAndID(Global.Data.allPet, petID) != null);
            }
            else if (null != hasPet)
            {
                hasPet.SetActive(false);
            }

            // && binds tighter than ||, so this reads as (category in 0..Pet-1) or mount
            // equipment. Those use the configured GoodsQuality numbers 1 to 5 directly; every
            // other number falls back to the plain frame.
            if (good.Categoriy >= 0 && good.Categoriy < (int)ItemCategories.Pet || (EquipManager.IsMountEquip(good)))//紫色兔的装备也按照装备品质显示背景品质
            {
                switch (good.GoodsQuality)
                {
                    case 2:
                        BackgroundSprite.spriteName = "WuPinKuang_Lan";
                        break;
                    case 3:
                        BackgroundSprite.spriteName = "WuPinKuang_Zi";
                        break;
                    case 4:
                        BackgroundSprite.spriteName = "WuPinKuang_Cheng";
                        break;
                    case 1:
                        BackgroundSprite.spriteName = "WuPinKuang_Lv";
                        break;
                    case 5:
                        BackgroundSprite.spriteName = "WuPinKuang_Hong";
                        break;
                    default:
                        BackgroundSprite.spriteName = "WuPinKuang_Di";
                        break;
                }
            }
            else
            {
                // Other categories ask Super.GetGoodsQuality, here with no config object passed
                // in.
                int quality = Super.GetGoodsQuality(_GoodsId, null);

                if (quality == (int)GoodsQuality.Green)
                {
                    BackgroundSprite.spriteName = "WuPinKuang_Lv";
                }
                else if (quality == (int)GoodsQuality.Blue)
                {
                    BackgroundSprite.spriteName = "WuPinKuang_Lan";
                }
                else if (quality == (int)GoodsQuality.Purple)
                {
                    BackgroundSprite.spriteName = "WuPinKuang_Zi";
                }
                else if (quality == (int)GoodsQuality.Orange)
                {
                    BackgroundSprite.spriteName = "WuPinKuang_Cheng";
                }
                else if (quality == (int)GoodsQuality.Red)
                {
                    BackgroundSprite.spriteName = "WuPinKuang_Hong";
                }
                else
                {
                    BackgroundSprite.spriteName = "WuPinKuang_Di";
                }
            }

            // Items with a suit group of zero or more and a non-empty suit name get the suit
            // effect; all others get the PuTong effect.
            if (good.SuitGroup >= 0 && string.IsNullOrEmpty(good.SuitName) == false)
            {
                SetQualityEffect((GoodsQuality)good.GoodsQuality);
            }
            else
            {
                SetPuTongQualityEffect((GoodsQuality)good.GoodsQuality);
            }
        }
    }

    private int _TipType = 0;

    /// <summary>
    /// Stored as an int and cast to TipTypes when read through GoodTipType.
    /// </summary>
    public int TipType
    {
        get { return _TipType; }
        set { _TipType = value; }
    }

    public GoodsData GoodData
    {
        get { return goodsData; }
    }

    public TipTypes GoodTipType
    {
        get { return (TipTypes)TipType; }
    }

    public bool GoodCanSell
    {
        get { return ShowSallIcon; }
    }

    public DPSelectedItemEventHandler TipOperationHandler
    {
        get { return DPSelectedItem; }
    }

    /// <summary>
    /// Read by tips through GoodCanSell.
    /// </summary>
    public bool ShowSallIcon = false;
    private bool isHidePet = false;

    /// <summary>
    /// 清空GoodsIcon
    /// </summary>
    public void ClearGoodsIcon()
    {
        if (null != hasPet)
        {
            hasPet.SetActive(false);
        }

        // Going through the property re-attaches the guide-window click and re-enables the overlay
        // collider.
        ZheZhaoHandle = true;
        // Only the backing field is set; the sprite itself is hidden a few lines below.
        showZhanLi = true;
        ShowRedPoint = false;
        GoodImg.gameObject.SetActive(true);
        BackgroundSprite.gameObject.SetActive(true);
        GoodImg.URL = string.Empty;
        ZheZhao.gameObject.SetActive(false);
        ZheZhao.spriteName = "Icon_JiaDaoJu";
        // The URL is emptied and the texture cleared, so the old picture does not stay on screen
        // until a new image loads.
        GoodImg.GetComponent<UITexture>().mainTexture = null;
        BackgroundSprite.spriteName = "WuPinKuang_Di";
        BindingSprite.gameObject.SetActive(false);
        CanNotUseSprite.gameObject.SetActive(false);
        ZhanLiSprite.gameObject.SetActive(false);
        ZhanLiSprite.width = 16;
        ZhanLiSprite.height =16;
        SelectSprite.spriteName = "WuPinKuang_Xuanzhong";
        SelectSprite.gameObject.SetActive(false);
        G_ZhuJiaTxt.gameObject.SetActive(false);
        // Goes through the setter, which hides the title sprite when the previous flag was not
        // None.
        flagType = GoodsFlagType.None;
        if (jianDing != null)
        {
            jianDing.gameObject.SetActive(false);
        }

        if (EnhanceLevel != null)
        {
            EnhanceLevel.gameObject.SetActive(false);
        }

        SelectSprite.alpha = 1f;
        EnhanceLevel.text = string.Empty;
        GoodsNum.text = string.Empty;
        // The same light color that NeedGoodsCount uses when enough items are owned; it undoes the
        // red shown when too few are owned.
        GoodsNum.color = DalbeNo.HexToColorEx(0xf0e5dc); // 默认白色
        // Only the stored copy used by the long-press path is cleared.
        mOnMouseButtonUp = null;
        ClearQualityEffect();
        OnLongPress = null;
        isPress = false;
        // Removes any UIDragScrollView that SetIconParent added, so a reused icon does not keep
        // forwarding drags to a previous scroll view. DestroyImmediate takes it off at once,
        // before a new parent is set.
        UIDragScrollView dragScrollView = this.gameObject.GetComponent<UIDragScrollView>();
        if (null != dragScrollView)
        {
            DestroyImmediate(dragScrollView);
        }
        ClearPet();
        if (null != awakenText)
        {
            awakenText.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Turns the level label back on after ClearGoodsIcon has hidden it; SetGoodsIcon calls this as
    /// its last step.
    /// </summary>
    private void InitGoodsIcon()
    {
        if (null != EnhanceLevel)
        {
            EnhanceLevel.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// True for categories between Weapon and Boots inclusive, except AskEquip, EquipGem and
    /// Decorations, which lie inside that range.
    /// </summary>
    private bool IsEquip(int equipCategory)
    {
        if (equipCategory >= (int)ItemCategories.Weapon && equipCategory <= (int)ItemCategories.Boots && equipCategory != (int)ItemCategories.AskEquip && equipCategory != (int)ItemCategories.EquipGem && equipCategory != (int)ItemCategories.Decorations)
            return true;
        return false;
    }

    /// <summary>
    /// Hides the pet row and stops the delayed show in ShowPet from reopening it; ClearPet clears
    /// the flag again.
    /// </summary>
    public void HidePet()
    {
        isHidePet = true;
        if (petObj != null)
            petObj.SetActive(false);
    }

    /// <summary>
    /// For ShiShi items, moves the texts SetGoodsIcon just wrote into EnhanceLevel and G_ZhuJiaTxt
    /// over to the pet row labels, then empties the originals, so it must run after those labels
    /// are filled.
    /// </summary>
    private void ShowShiPin(int type)
    {
        if (type == (int)ItemCategories.ShiShi)
        {
            petObj.SetActive(true);
            m_PetTable.gameObject.SetActive(false);
            // ziZhiLab shows the "+AppendPropLev" text and is hidden when that text is empty.
            ziZhiLab.text = EnhanceLevel.text;
            NGUITools.SetActive(ziZhiLab.gameObject, !string.IsNullOrEmpty(ziZhiLab.text));
            ziZhiLab.color = NGUIText.ParseColor("ffffff", 0);
            ziZhiLab.effectColor = NGUIText.ParseColor("ffffff", 0);
            EnhanceLevel.text = string.Empty;
            if (!string.IsNullOrEmpty(G_ZhuJiaTxt.text))
            {
                petLevelLab.text = G_ZhuJiaTxt.text;
                petLevelLab.gameObject.SetActive(true);
            }
            else
            {
                petLevelLab.gameObject.SetActive(false);
            }
            G_ZhuJiaTxt.text = string.Empty;

        }
    }

    //显示宠物培养等级
    private void ShowPet()
    {
        // Builds the pet row for AskEquip items held by the player: level label, ZiZhi label and
        // AppendPropLev stars. Entries with Id of zero or less, and items with no config, leave
        // the row untouched.
        GoodVO good = ConfigVO<GoodVO>.Instance.GetData(goodsData.GoodsID);

        //如果不是装备，就不需要显示等级标签了
        if (goodsData.Id <= 0 || good == null)
        {
            return;
        }
        // Any other category hides the row and resets the hide flag through ClearPet.
        if (good.Categoriy != (int)ItemCategories.AskEquip)
        {
            ClearPet();
            return;
        }

        // The row is opened 0.1 seconds later, and isHidePet is checked only then, so a HidePet
        // call inside that window still keeps the row closed.
        UIHelper.DelayInvoke(0.1f, (o, e) =>
        {
            if (petObj != null && !isHidePet)
            {
                petObj.SetActive(true);
            }
        });

        if (petLevelLab != null)
        {
            // Shown when the item is forged past level 1 or has an awaken level; SetGoodsIcon sets
            // AwakenLevel before calling this, so the value is current.
            petLevelLab.gameObject.SetActive((goodsData.Forge_level > 1 || AwakenLevel > 0));
            petLevelLab.text = Global.SetLevel(goodsData.Forge_level, true, false);
        }

        if (ziZhiLab != null)
        {
            ziZhiLab.text = PetDataController.GetPetZiZhiText(goodsData);

            //不显示标签文本
            NGUITools.SetActive(ziZhiLab.gameObject, (!string.IsNullOrEmpty(ziZhiLab.text)));
            if (goodsData == null)
            {
                PetDataController.SetZiZhiLabColor(ziZhiLab, 0);
            }
            else
            {
                // Passes the count of ExcellenceDic entries, or 0 when there is none, to choose
                // the label color.
                PetDataController.SetZiZhiLabColor(ziZhiLab, goodsData.ExcellenceDic != null ? goodsData.ExcellenceDic.Count : 0);
            }
        }

        if (m_PetTable != null)
        {
            bool istrue = false;
            int num = 0;
            m_PetTable.gameObject.SetActive(true);
            if (petStarObj != null)
            {
                if (petStarObj.Length > 0)
                {
                    for (int i = 0; i < petStarObj.Length; i++)
                    {
                        // The first AppendPropLev stars are lit. For example AppendPropLev 3 with
                        // five star objects lights stars 1 to 3, hides 4 and 5, and num ends at 3.
                        istrue = (i + 1) <= goodsData.AppendPropLev;
                        if (istrue)
                        {
                            num++;
                        }
                        petStarObj[i].SetActive(istrue);
                    }
                }
            }

            if (num > 0)
            {
                // The grid is laid out again only when at least one star is visible.
                m_PetTable.repositionNow = true;

            }
        }
    }

    //显示星级
    public void ShowStar()
    {
        // Draws a star row for the LingShiStar categories from Forge_Star. Entries with Id of zero
        // or less and items with no config are skipped, and Surface is excluded even when it falls
        // inside that range.
        GoodVO good = ConfigVO<GoodVO>.Instance.GetData(goodsData.GoodsID);
        //如果不是装备，就不需要显示等级标签了
        if (goodsData.Id <= 0 || good == null)
        {
            return;
        }

        if (good.Categoriy >= (int)ItemCategories.LingShiStar_Yellow && good.Categoriy <= (int)ItemCategories.LingShiStar_Prismatic && good.Categoriy != (int)ItemCategories.Surface)
        {
            petObj.SetActive(true);
            if (m_PetTable != null)
            {
                bool istrue = false;
                int num = 0;
                petObj.SetActive(true);
                m_PetTable.gameObject.SetActive(true);
                if (petStarObj != null)
                {
                    if (petStarObj.Length > 0)
                    {
                        for (int i = 0; i < petStarObj.Length; i++)
                        {
                            // Same lighting rule as ShowPet, but counted from Forge_Star; for
                            // example Forge_Star 2 lights the first two stars.
                            istrue = (i + 1) <= goodsData.Forge_Star;
                            if (istrue)
                            {
                                num++;
                            }
                            petStarObj[i].SetActive(istrue);
                        }
                    }
                }
                // The ZiZhi and level labels are hidden so only the stars show.
                ziZhiLab.gameObject.SetActive(false);
                petLevelLab.gameObject.SetActive(false);
                if (num > 0)
                {
                    m_PetTable.repositionNow = true;

                }
            }
        }
    }

    /// <summary>
    /// 强制刷新一次显示
    /// </summary>
    public void ForceShow()
    {
        // Switching the object off and on again makes Unity run OnDisable and OnEnable on its
        // components, which lets the NGUI widgets rebuild their display.
        gameObject.SetActive(false);
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Hides the pet row, clears its level text and ZiZhi label, and lets the next ShowPet open the
    /// row again.
    /// </summary>
    private void ClearPet()
    {
        if (petObj != null)
        {
            petObj.SetActive(false);
        }

        if (petLevelLab != null)
        {
            petLevelLab.text = string.Empty;
        }

        if (ziZhiLab != null)
        {
            NGUITools.SetActive(ziZhiLab.gameObject, false);
        }

        //宠物打开的时候要把隐藏宠物的功能关掉
        isHidePet = false;
    }

    /// <summary>
    /// 设置物品的信息
    /// </summary>
    /// <param name="data"></param>
    public void SetGoodsIcon(GoodsData data = null)
    {
        // The data is stored first, because NeedGoodsCount and the pet, star and ShiShi helpers
        // read goodsData while this method runs.
        mGoodsData = data;
        if (data != null)
        {
            // 获取物品配置数据
            GoodVO good = ConfigVO<GoodVO>.Instance.GetData(data.GoodsID);

            // With no config for the item, only flagType and the level label are updated below;
            // image, frame and labels are left as they were.
            if (null != good)
            {
                if (good.Categoriy == (int)ItemCategories.Pet && null != hasPet)
                {
                    int petID = PetStarVO.GetPetIDByGoodID(mGoodsData.GoodsID);
                    hasPet.SetActive(PetDataController.GetPetDataByListAndID(Global.Data.allPet, petID) != null);
                }
                else if (null != hasPet)
                {
                    hasPet.SetActive(false);
                }

                // A count of 1 or less hides the number, so a single item shows no count.
                GoodsNum.text = data.GCount <= 1 ? string.Empty : data.GCount.ToString();
                GoodsNum.gameObject.SetActive(data.GCount > 1);

                // NeedCount > 0 switches the label to "owned/needed", after the plain count above.
                if (data.NeedCount > 0)
                {
                    NeedGoodsCount = data.NeedCount;
                }

                // Set before ShowPet, which reads AwakenLevel to decide whether the pet level
                // label is shown.
                AwakenLevel = data.EquipAwakeLevel;

                int goodCategory = good.Categoriy;
                // Equipment, mount equipment and DunJiaMingWenShi show the forge level with a plus
                // sign, e.g. Forge_level 7 gives "+7" and 0 gives an empty label.
                if (IsEquip(goodCategory) || EquipManager.IsMountEquip(good) || goodCategory == (int)ItemCategories.DunJiaMingWenShi)
                {
                    EnhanceLevel.text = data.Forge_level <= 0 ? string.Empty : "+" + data.Forge_level.ToString();
                }
                else if (goodCategory >= (int)ItemCategories.xingzuophi_Pass && goodCategory <= (int)ItemCategories.baojizhongzi_Pass)
                {
                    // For "zh" the number comes before the STR_JI477 text; for other languages the
                    // text comes first, so Forge_level 3 shows 3 followed by the text in "zh" and
                    // the text followed by 3 otherwise.
                    EnhanceLevel.text = data.Forge_level <= 0 ? string.Empty : data.Forge_level.ToString() + TMLocalization.Get("STR_JI477");
                    if (TMLocalization.CurLanguage != "zh")
                    {
                        EnhanceLevel.text = data.Forge_level <= 0 ? string.Empty : TMLocalization.Get("STR_JI477") + data.Forge_level.ToString();
                    }
                }
                else if (goodCategory == (int)ItemCategories.ShiShi)
                {
                    // ShiShi items show "+AppendPropLev" here; ShowShiPin later moves this text to
                    // ziZhiLab.
                    EnhanceLevel.text = data.AppendPropLev <= 0 ? string.Empty : "+" + data.AppendPropLev;
                }
                else
                {
                    //强化加成
                    string val1 = string.Empty;
                    string val2 = string.Empty;
                    // ExecMagic is split as KEY(VALUE): "ADD_DJ(500)" gives val1 "ADD_DJ" and val2
                    // "500", so the case below puts "500" in the level label. Text without both
                    // brackets yields nulls and an empty label.
                    GetExecMagicKeyAndVal(good.ExecMagic, out val1, out val2);
                    if (val1 != null && val2 != null)
                    {
                        switch (val1)
                        {
                            case "NEW_ADD_YINLIANG":
                            case "NEW_ADD_MONEY":
                            case "ADD_DJ":
                            case "ADD_BINDYUANBAO":
                            case "ADD_XINGHUN":
                            case "NEW_PACK_JINGYUAN":
                            case "NEW_ADD_CHENGJIU":
                            case "ADD_SHENGWANG":
                            case "ADD_VIPEXP":
                            case "ADDYSFM":
                            case "ADD_LINGJING":
                            case "ADD_ZAIZAO":
                            case "ADD_BRAVEMONEY":
                            case "ADD_GODTREASURE_ELITE":
                                // Currency-style keys show the amount from the config text as
                                // written.
                                EnhanceLevel.text = val2;
                                break;
                            case "ADD_ORNAMENT_POWDER":
                                //如果是橙色饰品粉道具则不显示属性
                                int orgId = UIHelper.GetGoodIDByCurrencyType(MoneyTypes.PowderOfOrnament);
                                if (orgId == data.GoodsID)
                                {
                                    EnhanceLevel.text = data.GCount.ToString();
                                    GoodsNum.text = string.Empty;
                                }
                                else if (string.IsNullOrEmpty(val2) == false)
                                {
                                    // Parsing and printing the number again normalises it, so
                                    // "007" shows as "7"; int.Parse throws a FormatException if
                                    // the text is not a whole number.
                                    int iVal = int.Parse(val2);
                                    EnhanceLevel.text = iVal + string.Empty;
                                    if (data.GCount > 1)
                                    {
                                        GoodsNum.text = data.GCount.ToString();
                                    }
                                }
                                else
                                {
                                    GoodsNum.text = string.Empty;
                                }
                                break;
                            case "NEW_ADD_LINGJING":
                                // Goods IDs listed in the FairyRecycleShow system parameter are
                                // read as keys of the split dictionary; a match shows the owned
                                // count in place of the config amount.
                                Dictionary<int, int> orgIds = UIHelper.GetSplitDic(ConfigSystemParam.GetSystemParamByName("FairyRecycleShow", true), '|', ',');
                                if (orgIds.ContainsKey(data.GoodsID))
                                {
                                    EnhanceLevel.text = data.GCount.ToString();
                                    GoodsNum.text = string.Empty;
                                }
                                else if (string.IsNullOrEmpty(val2) == false)
                                {
                                    int iVal = int.Parse(val2);
                                    EnhanceLevel.text = iVal + string.Empty;
                                    if (data.GCount > 1)
                                    {
                                        GoodsNum.text = data.GCount.ToString();
                                    }
                                }
                                else
                                {
                                    GoodsNum.text = string.Empty;
                                }
                                break;
                            // The count goes to the level label only when more than one item is
                            // held; the count label set earlier keeps its value.
                            case "DYNAMIC_COUNT":
                                if (data.GCount > 1)
                                {
                                    EnhanceLevel.text = data.GCount.ToString();
                                }
                                break;
                            default:
                                EnhanceLevel.text = string.Empty;
                                break;
                        }
                    }
                    else
                    {
                        EnhanceLevel.text = string.Empty;
                    }
                }
                

                //是否绑定
                BindingSprite.gameObject.SetActive(data.Binding > 0);

                // The previous effect goes back to the cache before the frame and the new effect
                // are chosen.
                ClearQualityEffect();

                // Unlike the GoodsId setter, mount equipment is not tested here, so only
                // categories 0 to Pet-1 use GoodsQuality directly.
                if (goodCategory >= 0 && goodCategory < (int)ItemCategories.Pet)
                {
                    int quality = good.GoodsQuality;
                    switch (quality)
                    {
                        case (int)GoodsQuality.Blue:
                            BackgroundSprite.spriteName = "WuPinKuang_Lan";
                            break;
                        case (int)GoodsQuality.Purple:
                            BackgroundSprite.spriteName = "WuPinKuang_Zi";
                            break;
                        case (int)GoodsQuality.Orange:
                            BackgroundSprite.spriteName = "WuPinKuang_Cheng";
                            break;
                        case (int)GoodsQuality.Green:
                            BackgroundSprite.spriteName = "WuPinKuang_Lv";
                            break;
                        case (int)GoodsQuality.Red:
                            BackgroundSprite.spriteName = "WuPinKuang_Hong";
                            break;
                        default:
                            BackgroundSprite.spriteName = "WuPinKuang_Di";
                            break;
                    }
                }
                else
                {
                    // Other categories get their quality from Super.GetGoodsQuality, with the
                    // config object passed in.
                    int quality = Super.GetGoodsQuality(data.GoodsID, good);

                    if (quality == (int)GoodsQuality.Green)
                    {
                        BackgroundSprite.spriteName = "WuPinKuang_Lv";
                    }
                    else if (quality == (int)GoodsQuality.Blue)
                    {
                        BackgroundSprite.spriteName = "WuPinKuang_Lan";
                    }
                    else if (quality == (int)GoodsQuality.Purple)
                    {
                        BackgroundSprite.spriteName = "WuPinKuang_Zi";
                    }
                    else if (quality == (int)GoodsQuality.Orange)
                    {
                        BackgroundSprite.spriteName = "WuPinKuang_Cheng";
                    }
                    else if (quality == (int)GoodsQuality.Red)
                    {
                        BackgroundSprite.spriteName = "WuPinKuang_Hong";
                    }
                    else
                    {
                        BackgroundSprite.spriteName = "WuPinKuang_Di";
                    }
                }
                if (good.SuitGroup >= 0 && string.IsNullOrEmpty(good.SuitName) == false)
                {
                    SetQualityEffect((GoodsQuality)good.GoodsQuality);
                }
                else
                {
                    SetPuTongQualityEffect((GoodsQuality)good.GoodsQuality);
                }

                //是否可使用
                var canUse = GoodsManager.CanUseGoods(data.GoodsID, false, true, false, good);  // 等级  职业
                var canJueXingUse = EquipManager.IsCanUseJueXing(data); // 觉醒

                //物品可使用 且 达到觉醒条件的 如果满足则显示
                if (!canUse || !canJueXingUse)
                {
                    if (data.Id > 0)
                    {
                        CanNotUseSprite.gameObject.SetActive(true);
                    }
                }
                else if (!GoodsManager.CanUseGoodsAttr(data.GoodsID, false, good)) // 属性
                {
                    if (data.Id > 0)
                    {
                        CanNotUseSprite.gameObject.SetActive(true);
                    }
                }
                else
                {
                    CanNotUseSprite.gameObject.SetActive(false);
                }

                //多语言处理
                if (TMLocalization.LocalGoodsIdDic.ContainsKey(data.GoodsID.ToString()))
                {
                    MUDebug.Log("多语言处理=====" + data.GoodsID.ToString());
                    // Goods listed in LocalGoodsIdDic have IsLocal set on the image component; the
                    // URL is assigned after the flag.
                    GoodImg.IsLocal = true;
                }
                else
                {
                    GoodImg.IsLocal = false;
                }


                GoodImg.URL = string.Format("NetImages/GameRes/MU2Images/Goods/{0}.png", good.IconCode.ToString());

                // The value arrow is worked out only for items whose Using is 0.
                if (data.Using == 0)
                {
                    SetZhanLiSprite(data, good);
                }
                //时装覆灵是否为可用
                UpdateFashionFuLingState();
                // data is already known to be non-null in this branch; the check only guards the
                // label block.
                if (data != null)
                {
                    if (G_ZhuJiaTxt != null)
                    {
                        // Pets, gems and AskEquip show no extra text, ShiShi shows its bare forge
                        // level, LingShiStar items show "+forge level", and everything else shows
                        // the STR_ZHUI2644 text followed by AppendPropLev when it is above zero.
                        // The label is switched on even when its text is empty.
                        if (goodCategory == (int)ItemCategories.Pet || goodCategory == (int)ItemCategories.EquipGem || goodCategory == (int)ItemCategories.AskEquip)
                        {
                            G_ZhuJiaTxt.text = string.Empty;
                        }
                        else if (goodCategory == (int)ItemCategories.ShiShi)
                        {
                            G_ZhuJiaTxt.text = data.Forge_level <= 0 ? string.Empty : data.Forge_level.ToString();
                        }
                        else if (goodCategory >= (int)ItemCategories.LingShiStar_Yellow && goodCategory <= (int)ItemCategories.LingShiStar_Prismatic)
                        {
                            G_ZhuJiaTxt.text = data.Forge_level <= 0 ? string.Empty : "+" + data.Forge_level.ToString();
                        }
                        else
                            G_ZhuJiaTxt.text = data.AppendPropLev <= 0 ? string.Empty : TMLocalization.Get("STR_ZHUI2644") + data.AppendPropLev;
                        G_ZhuJiaTxt.gameObject.SetActive(true);
                    }
                }

                // Order matters: ShowPet hides the row for non-AskEquip items, ShowShiPin then
                // reopens it for ShiShi using the label texts filled above, and ShowStar draws
                // LingShiStar stars last.
                ShowPet();
                ShowShiPin(goodCategory);
                ShowStar();
            }
            // Set even when the item has no config, so the title badge follows the data's flag in
            // both cases.
            flagType = (GoodsFlagType)data.flagType;
        }
        else
        {
            // A null call shows the placeholder image and removes the title badge, but leaves the
            // other widgets unchanged.
            GoodImg.URL = string.Format("NetImages/GameRes/MU2Images/Goods/-1.png");
            flagType = GoodsFlagType.None;
        }

        InitGoodsIcon();
    }

    /// <summary>
    /// 更新时装覆灵是否为可用
    /// </summary>
    public void UpdateFashionFuLingState()
    {
        // Shows the jianDing badge on fashion items in the bag that have not received
        // SurfaceFuLing yet. It returns early for items that are not fashion, have no config, have
        // Id of zero or less, or belong to another occupation.
        var isFashion = GoodsManager.IsFashion(mGoodsData);
        if (!isFashion)
        {
            return;
        }

        var itemInfo = ConfigVO<GoodVO>.Instance.GetData(mGoodsData.GoodsID);
        if (itemInfo == null)
        {
            return;
        }

        //如果不是在背包里的就不用判断
        if (mGoodsData.Id <= 0)
        {
            return;
        }

        // A _ToOccupation of -1 or below means any occupation; otherwise the player's base
        // occupation must equal ToOccupation.
        if (itemInfo._ToOccupation > -1 && Global.CalcOriginalOccupationID(Global.Data.roleData.Occupation) != itemInfo.ToOccupation)
        {
            return;
        }

        var isSurfaceFuLingGongNengOpen = GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.Fashion);
        // The badge is touched only when the item is not Surface, the Fashion function is open and
        // not forbidden.
        if (itemInfo.Categoriy != (int)ItemCategories.Surface && isSurfaceFuLingGongNengOpen && !Global.IsForbidFun((int)ForbidFunID.Fashion))
        {
            bool isFuling = mGoodsData.SurfaceFuLing != null && mGoodsData.SurfaceFuLing.Count > 0;
            if (isFuling)
            {
                //时装已经覆灵则不显示显示可覆灵标签了
                jianDing.gameObject.SetActive(false);
            }
            else
            {
                jianDing.gameObject.SetActive(true);
                jianDing.spriteName = "JianDing";
                jianDing.width = 20;
                jianDing.height = 22;
                // The badge is placed at (33, -30). SetZhanLiSprite may already have used jianDing
                // at (35, 26) for unidentified gear, and this later call moves it.
                jianDing.transform.localPosition = new Vector3(33, -30, 0);
            }
        }
    }

    /// <summary>
    /// Rechecks usability with the default check arguments and can turn the cannot-use sprite on or
    /// off. It returns at once when there is no data, no sprite, or the sprite is already showing;
    /// unlike SetGoodsIcon it does not check Id.
    /// </summary>
    public void ForceShowUseSprite()
    {
        if (goodsData == null || CanNotUseSprite == null || CanNotUseSprite.gameObject.activeSelf)
        {
            return;
        }
        var canUse = GoodsManager.CanUseGoods(goodsData.GoodsID); // 等级  职业
        var canJueXingUse = EquipManager.IsCanUseJueXing(goodsData); // 觉醒

        //物品可使用 且 达到觉醒条件的 如果满足则显示
        if (!canUse || !canJueXingUse)
        {
            CanNotUseSprite.gameObject.SetActive(true);
        }
        else if (!GoodsManager.CanUseGoodsAttr(goodsData.GoodsID)) // 属性
        {
            CanNotUseSprite.gameObject.SetActive(true);
        }
        else
        {
            CanNotUseSprite.gameObject.SetActive(false);
        }    
    }

    /// <summary>
    /// 设置战力上升或下降：打开穿戴界面前 请调用一次，以生成数据
    /// </summary>
    /// <param name="data">要判断的物品</param>
    /// <param name="gVO">如果需要可传入，不传的话将会查表</param>
    public void SetZhanLiSprite(GoodsData data, GoodVO gVO = null)
    {
        // Chooses the badge next to the item: an unidentified mark, an up or down arrow from a
        // value comparison, or the GuiShu mark. A null data does nothing; a missing config object
        // is looked up here.
        if (data == null)
        {
            return;
        }

        if (gVO == null)
        {
            gVO = ConfigVO<GoodVO>.Instance.GetData(data.GoodsID);
        }

        // With no config, the category comes from GoodVOLogic instead.
        int equipCategory = gVO == null ? GoodVOLogic.GetCategoriyByGoodsID(data.GoodsID) : gVO.Categoriy;
        if (IsEquip(equipCategory))
        {
            //识别
            if (jianDing != null)
            {
                // Equipment with nIdentified equal to 0 shows the jianDing badge at (35, 26),
                // sized 20 by 22.
                if (data.nIdentified == 0)
                {
                    jianDing.gameObject.SetActive(true);
                    jianDing.spriteName = "JianDing";
                    jianDing.width = 20;
                    jianDing.height = 22;
                    jianDing.transform.localPosition = new Vector3(35, 26, 0);
                }
                else
                {
                    jianDing.gameObject.SetActive(false);
                }
            }
        }
       
        if (equipCategory == (int)ItemCategories.DunJiaMingWenShi)
        {
            // The arrow is shown as "up" before the comparison, so it stays up when no equipped
            // item of the same type is found.
            ShowZhanLi = true;
            ZhanLiSprite.spriteName = "up";
            if (Global.Data != null)
            {
                if (Global.Data.roleData != null)
                {
                    if (Global.Data.roleData.GoodsDataList != null)
                    {
                        // Every equipped item in the role's list with the same MWType is compared,
                        // and the last one that matches decides the arrow. For example a value of
                        // 120 against an equipped 100 shows "up", 80 shows "down", and equal
                        // values hide the arrow.
                        for (int i = 0; i < Global.Data.roleData.GoodsDataList.Count; i++)
                        {
                            GoodsData currentGoodData = Global.Data.roleData.GoodsDataList[i];
                            EpigraphVO currentMingWenStageVO = EpigraphVO.GetEpigraphVOWithGoodsID(currentGoodData.GoodsID);
                            EpigraphVO srcMingWeneStageVO = EpigraphVO.GetEpigraphVOWithGoodsID(data.GoodsID);
                            if (currentMingWenStageVO != null && srcMingWeneStageVO != null)
                            {
                                if (Global.Data.roleData.GoodsDataList[i].Using == (int)SlotType.SlotType_Use && currentMingWenStageVO.MWType == srcMingWeneStageVO.MWType)
                                {
                                    if (CombatforceCtr.GetMingWenZhanDouLi(data) > CombatforceCtr.GetMingWenZhanDouLi(currentGoodData))
                                    {
                                        ZhanLiSprite.spriteName = "up";
                                        ZhanLiSprite.gameObject.SetActive(true);
                                    }
                                    else if (CombatforceCtr.GetMingWenZhanDouLi(data) < CombatforceCtr.GetMingWenZhanDouLi(currentGoodData))
                                    {
                                        ZhanLiSprite.spriteName = "down";
                                        ZhanLiSprite.gameObject.SetActive(true);
                                    }
                                    else
                                    {
                                        ZhanLiSprite.gameObject.SetActive(false);
                                    }
                                }
                            }
                        }
                    }
                }
            }

        }
        else
        {
            //否则只做装备，和背包里的装备比较
            if (EquipManager.IsMountEquip(data))
            {
                double goodsZhanLi = GoodsManager.GetEquipZhanLi(data, true);
                double suitZhanLiAll = 0;
                // Only the first equipped mount item of the same category is used. If none is
                // found the baseline stays 0, so any positive value shows "up".
                foreach (var i in Super.GData.MountUsingGoodsDataList)
                {
                    GoodVO good = ConfigVO<GoodVO>.Instance.GetData(i.Value.GoodsID);
                    if (good.Categoriy == gVO.Categoriy)
                    {
                        suitZhanLiAll = GoodsManager.GetEquipZhanLi(i.Value, true);
                        break;
                    }
                }

                if (goodsZhanLi > suitZhanLiAll)
                {
                    ZhanLiSprite.spriteName = "up";
                    ZhanLiSprite.gameObject.SetActive(true);
                }
                else if (goodsZhanLi < suitZhanLiAll)
                {
                    ZhanLiSprite.spriteName = "down";
                    ZhanLiSprite.gameObject.SetActive(true);
                }
                else
                {
                    ZhanLiSprite.gameObject.SetActive(false);
                }
            }
            else
            {
                //计算物品战力
                double lastValue = GoodsManager.SetEquipGoodsZhanLiStat(null, data, true);
                // A positive return shows "up", a negative one "down", both at (28, -28) and 16
                // units square.
                if (lastValue > 0)
                {
                    ZhanLiSprite.gameObject.SetActive(true);
                    ZhanLiSprite.spriteName = "up";
                    ZhanLiSprite.width = 16;
                    ZhanLiSprite.height = 16;
                    ZhanLiSprite.transform.localPosition = new Vector3(28f, -28f, 0);
                }
                else if (lastValue < 0)
                {
                    ZhanLiSprite.gameObject.SetActive(true);
                    ZhanLiSprite.spriteName = "down";
                    ZhanLiSprite.width = 16;
                    ZhanLiSprite.height = 16;
                    ZhanLiSprite.transform.localPosition = new Vector3(28f, -28f, 0);
                }
                else
                {
                    // With no change in value, the GuiShu mark (24 units) is shown on items made
                    // for another occupation when they are gear outside the excluded categories,
                    // or fashion with a set occupation; otherwise the badge is hidden.
                    GoodVO good = ConfigVO<GoodVO>.Instance.GetData(goodsData.GoodsID);
                    int goodCategory = good == null ? 0 : good.Categoriy;
                    if (good != null && Global.CalcOriginalOccupationID(Global.Data.roleData.Occupation) != good.ToOccupation && goodCategory >= 0)
                    {
                        if ((goodCategory < (int)ItemCategories.Pet && goodCategory != (int)ItemCategories.AskEquip && goodCategory != (int)ItemCategories.EquipGem && goodCategory != (int)ItemCategories.Decorations && goodCategory != (int)ItemCategories.pingkunzhihuan) || ((int)good.ToOccupation >= 0 && GoodsManager.IsFashion((ItemCategories)goodCategory)))
                        {
                            ZhanLiSprite.gameObject.SetActive(true);
                            ZhanLiSprite.spriteName = "GuiShu";
                            ZhanLiSprite.width = 24;
                            ZhanLiSprite.height = 24;
                            ZhanLiSprite.transform.localPosition = new Vector3(28f, -28f, 0);
                        }
                        else
                        {
                            ZhanLiSprite.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        ZhanLiSprite.gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Result of the last NeedGoodsCount assignment; stays false until that setter runs.
    /// </summary>
    public bool _isNeedEnough;

    public bool IsNeedEnough
    {
        get { return _isNeedEnough; }
    }

    private int m_NeedGoodsCount = 0;

    /// <summary>
    /// 需要几个物品
    /// </summary>
    public int NeedGoodsCount
    {
        get
        {
            return m_NeedGoodsCount;
        }
        // Reads goodsData, so item data must be set first. The label shows total owned over
        // needed: owning 3 of 5 gives "3/5" in red, shows the ZheZhao overlay and sets
        // IsNeedEnough false; owning 5 or more gives the light color and hides the overlay.
        set
        {
            m_NeedGoodsCount = value;
            int total = GoodsManager.GetTotalGoodsCountByID(goodsData.GoodsID);
            GoodsNum.gameObject.SetActive(true);
            GoodsNum.text = string.Format("{0}/{1}", total, value);

            if (total >= value)
            {
                GoodsNum.color = DalbeNo.HexToColorEx(0xf0e5dc);
                _isNeedEnough = true;
                if (ZheZhao != null)
                {
                    ZheZhao.gameObject.SetActive(false);
                }
            }
            else
            {
                GoodsNum.color = DalbeNo.HexToColorEx(0xf94f4f);
                _isNeedEnough = false;  // 不够
                if (ZheZhao != null)
                {
                    ZheZhao.gameObject.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Queries the total again on every read; nothing is cached.
    /// </summary>
    public int GoodsTotalNum
    {
        get
        {
            return GoodsManager.GetTotalGoodsCountByID(goodsData.GoodsID);
        }
    }

    /// <summary>
    /// 设置icon标题
    /// </summary>
    private GoodsFlagType _flagType = GoodsFlagType.None;
    /// <summary>
    /// Write-only. The sprite is changed only when titleSp exists and the value differs from the
    /// stored one, so setting the same value twice does no work. The value is stored in every case.
    /// </summary>
    public GoodsFlagType flagType
    {
        set
        {
            if (titleSp && _flagType != value)
            {
                switch (value)
                {
                    case GoodsFlagType.None:
                        break;
                    case GoodsFlagType.ShouTong:
                        NetAtlasManagerEx.SetAtlasAndSprite(titleSp.gameObject, "local_Atlas", "ShouTong");
                        break;
                    case GoodsFlagType.GaoE:
                        NetAtlasManagerEx.SetAtlasAndSprite(titleSp.gameObject, "local_Atlas", "GaoE");
                        break;
                    case GoodsFlagType.ShouSheng:
                        NetAtlasManagerEx.SetAtlasAndSprite(titleSp.gameObject, "local_Atlas", "ShouSheng");
                        break;

                }
                // None hides the title sprite; each other value shows its own sprite from
                // local_Atlas.
                titleSp.gameObject.SetActive(value != GoodsFlagType.None);
            }
            _flagType = value;
        }
    }
    public enum GoodsFlagType
    {
        None = 0,
        ShouTong = 1,
        GaoE = 2,
        ShouSheng =3,
    }

    public enum GoodsIconSelectType
    {
        Kuang = 0, //边框
        DuiGou = 1, //对勾
    }



    private int _AwakenLevel = 0;
    /// <summary>
    /// A value above zero fills awakenText from the localized STR_GOODSICON_JUEXING format with the
    /// level; zero or less hides it. The value is stored even when there is no label.
    /// </summary>
    public int AwakenLevel
    {
        set
        {
            if (awakenText != null)
            {
                if (value > 0)
                {
                    awakenText.text = string.Format(DalbeNo.GetStringByLocalization("STR_GOODSICON_JUEXING"), value.ToString());
                    awakenText.gameObject.SetActive(true);
                }
                else
                    awakenText.gameObject.SetActive(false);
            }
            _AwakenLevel = value;
        }
        get { return _AwakenLevel; }
    }

    /// <summary>
    /// Parents the icon, then looks for a UIScrollView on the parent and its next three ancestors.
    /// If one is found, a UIDragScrollView is added so that dragging the icon scrolls that view.
    /// For example, with icon, then grid, then scroll view, the view is found on the second pass.
    /// </summary>
    public void SetIconParent(Transform parent)
    {
        SetPartent(parent);

        UIScrollView scrollView = null;
        Transform p = parent;
        // The search stops early once a view is found or the chain of parents runs out.
        for (int i = 0; i < 4; i++)
        {
            if (scrollView == null)
            {
                if (p != null)
                {
                    scrollView = p.GetComponent<UIScrollView>();
                    p = p.parent;
                }
            }
            else
            {
                break;
            }
        }
        if (scrollView != null)
        {

            UIDragScrollView dragScrollView = gameObject.AddMissingComponent<UIDragScrollView>();

            dragScrollView.scrollView = scrollView;
        }
    }
    #region 设定父控件外部调用このメソッド,及其他设置状态的属性的方法
    /// <summary>
    /// 设定父控件外部调用此方法
    /// </summary>
    /// <param name="parent"></param>
    public void SetPartent(Transform parent)
    {
        // Position is reset to the parent's origin and scale to one, so the caller lays the icon
        // out afterwards.
        this.transform.parent = parent;
        this.transform.localPosition = Vector3.zero;
        this.transform.localScale = Vector3.one;
        // Tells NGUI the parent changed so the widgets attach to the right panel.
        NGUITools.MarkParentAsChanged(gameObject);
        UIDragScrollView dragScrollView = this.gameObject.GetComponent<UIDragScrollView>();
        // An existing, enabled drag component is pointed at the nearest scroll view above the new
        // parent.
        if (dragScrollView && dragScrollView.isActiveAndEnabled)
        {
            dragScrollView.scrollView = NGUITools.FindInParents<UIScrollView>(transform);
        }
    }
    /// <summary>
    /// 设置选择状态
    /// </summary>
    /// <param name="select">true 选中</param>
    /// <param name="selectType">选择样式</param>
    public void SetSelectSprite(bool select, GoodsIconSelectType selectType = GoodsIconSelectType.Kuang)
    {
        // The type only picks the sprite; the frame or tick is shown or hidden by select in either
        // case.
        this.SelectSprite.gameObject.SetActive(select);
        switch (selectType)
        {
            case GoodsIconSelectType.Kuang:
                this.SelectSprite.spriteName = "WuPinKuang_Xuanzhong";
                break;
            case GoodsIconSelectType.DuiGou:
                this.SelectSprite.spriteName = "XuanZhongDuiGou";
                break;
        }
    }

    /// <summary>
    /// 设置背景图
    /// </summary>
    /// <param name="spriteName"></param>
    public void SetGoodsBackSprite(string spriteName)
    {
        this.BackgroundSprite.gameObject.SetActive(true);
        this.BackgroundSprite.spriteName = spriteName;
    }
    public void SetGoodIconValue(int type, int GCount)
    {
        // The number itself is used as the image name, so 1001 loads Goods/1001.png; GoodImageName
        // clears the slot first, and the count is shown only when above 1.
        GoodImageName = type + string.Empty;
        if (GCount > 1)
            GoodsNum.text = GCount + string.Empty;
        GoodsNum.gameObject.SetActive((GCount > 1));
    }


    /// <summary>
    /// Overrides the size UpdateSize gives the collider until Width or Height is set again.
    /// </summary>
    public void SetColliderSize(Vector3 newSize)
    {
        Collider.size = newSize;
    }
    #endregion

    #region 品质特效

    /// <summary>
    /// 清理所有特效
    /// </summary>
    public void ClearQualityEffect()
    {
        // PuTong effects are moved out first, because the purple suit test below would also match
        // purple PuTong names and put them into the wrong cache.
        ClearQualityPuTongEffect();

        //加入到cache
        int childCount = effectRoot.childCount;
        // Walks backwards because reparenting takes each child out of effectRoot and would shift
        // the lower indices.
        for (int i = childCount - 1; i >= 0; i--)
        {
            GameObject effect = effectRoot.GetChild(i).gameObject;

            GoodsQuality type;
            if (effect.name.Contains(QualityPurple))
            {
                type = GoodsQuality.Purple;
            }
            else if (effect.name.Contains(QualityOrange))
            {
                type = GoodsQuality.Orange;
            }
            else if (effect.name.Contains(QualityPink))
            {
                type = GoodsQuality.Red;
            }
            else
            {
                continue;
            }

            // Cached effects are moved under the UI camera, 2000 units below it, and switched off,
            // so they outlive this icon and stay out of view.
            effect.transform.parent = Global.UICamera.transform;

            effect.transform.localPosition = new Vector3(0, -2000, 0);

            List<GameObject> cacheList = GetCacheListByType(type);

            cacheList.Add(effect);

            effect.SetActive(false);
        }

        //销毁 不符合android要求的特效
        int newChildCount = effectRoot.childCount;
        // Whatever is still under effectRoot matched neither cache (pink PuTong instances among
        // them) and is destroyed instead of kept.
        for (int i = newChildCount - 1; i >= 0; i--)
        {
            GameObject effect = effectRoot.GetChild(i).gameObject;
            Destroy(effect);
        }
    }

    /// <summary>
    /// Moves purple and orange PuTong effects into their shared cache; other children are left in
    /// place for ClearQualityEffect to handle.
    /// </summary>
    public void ClearQualityPuTongEffect()
    {
        //加入到cache
        int childCount = effectRoot.childCount;
        for (int i = childCount - 1; i >= 0; i--)
        {
            GameObject effect = effectRoot.GetChild(i).gameObject;

            GoodsQuality type;

            if (effect.name.Contains(QualityPurpleSuit))
            {
                type = GoodsQuality.Purple;
            }
            else if (effect.name.Contains(QualityOrangeSuit))
            {
                type = GoodsQuality.Orange;
            }
            else
            {
                continue;
            }

            effect.transform.parent = Global.UICamera.transform;

            effect.transform.localPosition = new Vector3(0, -2000, 0);

            List<GameObject> cacheList = GetPuTongCacheListByType(type);

            cacheList.Add(effect);

            effect.SetActive(false);
        }
    }

    /// <summary>
    /// Attaches one suit effect for the given quality. A cached instance is reused when one exists,
    /// otherwise a new one is made; qualities other than purple, orange and red produce nothing.
    /// </summary>
    public void SetQualityEffect(GoodsQuality type)
    {
        List<GameObject> cacheList = GetCacheListByType(type);

        GameObject ge;
        if (cacheList.Count > 0)
        {
            // The list was just cleared of destroyed entries, so a null here is rare; it falls
            // back to a new instance.
            if (cacheList[cacheList.Count - 1] != null)
            {
                ge = cacheList[cacheList.Count - 1];
                cacheList.RemoveAt(cacheList.Count - 1);
            }
            else
            {
                ge = NewQualityEffect(type);
            }
        }
        else
        {
            ge = NewQualityEffect(type);
        }

        if (null != ge)
        {
            ge.gameObject.SetActive(true);

            // Reparented under effectRoot and reset to its origin, scale and rotation, so the
            // effect sits on the icon whatever the cache placement was.
            ge.transform.parent = effectRoot;

            ge.transform.localPosition = Vector3.zero;
            ge.transform.localScale = Vector3.one;
            ge.transform.localEulerAngles = Vector3.zero;
        }
    }


    /// <summary>
    /// Same reuse-or-create flow as SetQualityEffect, using the PuTong cache and prefabs.
    /// </summary>
    public void SetPuTongQualityEffect(GoodsQuality type)
    {
        List<GameObject> cacheList = GetPuTongCacheListByType(type);

        GameObject ge;
        if (cacheList.Count > 0)
        {
            if (cacheList[cacheList.Count - 1] != null)
            {
                ge = cacheList[cacheList.Count - 1];
                cacheList.RemoveAt(cacheList.Count - 1);
            }
            else
            {
                ge = NewQualityPuTongEffect(type);
            }
        }
        else
        {
            ge = NewQualityPuTongEffect(type);
        }

        if (null != ge)
        {
            ge.gameObject.SetActive(true);

            ge.transform.parent = effectRoot;

            ge.transform.localPosition = Vector3.zero;
            ge.transform.localScale = Vector3.one;
            ge.transform.localEulerAngles = Vector3.zero;
        }
    }

    /// <summary>
    /// Makes a new suit effect for purple, orange or red; any other quality returns null. Each new
    /// instance goes on the MUUI layer and has every Renderer set to draw in front of the NGUI
    /// widgets.
    /// </summary>
    private GameObject NewQualityEffect(GoodsQuality type)
    {

        GameObject ge = null;
        if (type == GoodsQuality.Purple)
        {
            if (null == mEffectPurple)
            {
                mEffectPurple = Resources.Load("UITeXiao/Prefabs_new/pinzhi/zhuangbeipinzhi_zise") as GameObject;
            }

            // Instantiate appends "(Clone)" to the name, which the Contains tests in
            // ClearQualityEffect still accept.
            ge = Instantiate(mEffectPurple);
        }
        else if (type == GoodsQuality.Orange)
        {
            if (null == mEffectOrange)
            {
                mEffectOrange = Resources.Load("UITeXiao/Prefabs_new/pinzhi/zhuangbeipinzhi_cheng") as GameObject;
            }
            ge = Instantiate(mEffectOrange);
        }
        else if (type == GoodsQuality.Red)
        {
            if (null == mEffectPink)
            {
                mEffectPink = Resources.Load("UITeXiao/Prefabs_new/pinzhi/zhuangbeipinzhi_hongse") as GameObject;
            }
            ge = Instantiate(mEffectPink);
        }


        if (null != ge)
        {
            U3DUtils.ReplaceLayerInChildren(ge, LayerMask.NameToLayer("MUUI"));

            Renderer[] rs = ge.GetComponentsInChildren<Renderer>();

            for (int i = 0; i < rs.Length; i++)
            {
                TMUIRendererWidget renderWidget = rs[i].gameObject.GetComponent<TMUIRendererWidget>();
                if (null == renderWidget)
                {
                    renderWidget = rs[i].gameObject.AddComponent<TMUIRendererWidget>();
                }
                // Adds the render widget where it is missing, so the particles are sorted with the
                // UI rather than drawn behind it.
                renderWidget.queue = TMUIRendererQueue.InFrontOfWidget;
            }
        }
        return ge;
    }


    /// <summary>
    /// PuTong version of NewQualityEffect; the red prefab here is the one whose name matches no
    /// PuTong cache test.
    /// </summary>
    private GameObject NewQualityPuTongEffect(GoodsQuality type)
    {

        GameObject ge = null;
        if (type == GoodsQuality.Purple)
        {
            if (null == mPuTongEffectPurple)
            {
                mPuTongEffectPurple = Resources.Load("UITeXiao/Prefabs_new/pinzhi/zhuangbeipinzhi_zise_PuTong") as GameObject;
            }

            ge = Instantiate(mPuTongEffectPurple);
        }
        else if (type == GoodsQuality.Orange)
        {
            if (null == mPuTongEffectOrange)
            {
                mPuTongEffectOrange = Resources.Load("UITeXiao/Prefabs_new/pinzhi/zhuangbeipinzhi_cheng_PuTong") as GameObject;
            }
            ge = Instantiate(mPuTongEffectOrange);
        }
        else if (type == GoodsQuality.Red)
        {
            if (null == mPuTongEffectPink)
            {
                mPuTongEffectPink = Resources.Load("UITeXiao/Prefabs_new/pinzhi/zhuangbeipinzhi_HongSe_PuTong") as GameObject;
            }
            ge = Instantiate(mPuTongEffectPink);
        }


        if (null != ge)
        {
            U3DUtils.ReplaceLayerInChildren(ge, LayerMask.NameToLayer("MUUI"));

            Renderer[] rs = ge.GetComponentsInChildren<Renderer>();

            for (int i = 0; i < rs.Length; i++)
            {
                TMUIRendererWidget renderWidget = rs[i].gameObject.GetComponent<TMUIRendererWidget>();
                if (null == renderWidget)
                {
                    renderWidget = rs[i].gameObject.AddComponent<TMUIRendererWidget>();
                }
                renderWidget.queue = TMUIRendererQueue.InFrontOfWidget;
            }
        }
        return ge;
    }

    /// <summary>
    /// Returns the shared PuTong list for a quality, creating it on first use or when a null list
    /// is stored.
    /// </summary>
    private List<GameObject> GetPuTongCacheListByType(GoodsQuality type)
    {
        List<GameObject> cacheList;
        if (CachePuTongEffect.TryGetValue((int)type, out cacheList))
        {
            if (cacheList == null)
            {
                cacheList = new List<GameObject>();
                CachePuTongEffect[(int)type] = cacheList;
            }
        }
        else
        {
            cacheList = new List<GameObject>();
            CachePuTongEffect.Add((int)type, cacheList);
        }

        // Unity objects destroyed elsewhere compare equal to null, so they are removed before the
        // list is handed out.
        for (int i = cacheList.Count - 1; i >= 0; i--)
        {
            if (null == cacheList[i])
            {
                cacheList.RemoveAt(i);
            }
        }

        return cacheList;
    }


    /// <summary>
    /// Same as GetPuTongCacheListByType, for the suit effect cache.
    /// </summary>
    private List<GameObject> GetCacheListByType(GoodsQuality type)
    {
        List<GameObject> cacheList;
        if (CacheEffect.TryGetValue((int)type, out cacheList))
        {
            if (cacheList == null)
            {
                cacheList = new List<GameObject>();
                CacheEffect[(int)type] = cacheList;
            }
        }
        else
        {
            cacheList = new List<GameObject>();
            CacheEffect.Add((int)type, cacheList);
        }

        for (int i = cacheList.Count - 1; i >= 0; i--)
        {
            if (null == cacheList[i])
            {
                cacheList.RemoveAt(i);
            }
        }

        return cacheList;
    }
    #endregion

    /// <summary>
    /// Splits "KEY(VALUE)" at the first "(" and the last ")". For example "A(1,2)" gives "A" and
    /// "1,2", and "A()" gives "A" and an empty string.
    /// </summary>
    private void GetExecMagicKeyAndVal(string execMagic, out string val1, out string val2)
    {
        int startIndex = execMagic.IndexOf("(");
        int endIndex = execMagic.LastIndexOf(")");
        if (startIndex != -1 && endIndex != -1)
        {
            val1 = execMagic.Substring(0, startIndex);
            val2 = execMagic.Substring(startIndex + 1, endIndex - startIndex - 1);
        }
        else
        {
            val1 = null;
            val2 = null;
        }
    }

    /// <summary>
    /// The texture follows Width and Height unless the image is set to pixel-perfect. The collider
    /// is 2 units larger and 1 deep, so the default 82 gives 84 by 84 by 1.
    /// </summary>
    private void UpdateSize()
    {
        if (!GoodImg.MakePixelPerfect)
        {
            UITexture uiTexture = GoodImg.GetComponent<UITexture>();
            if (uiTexture != null)
            {
                uiTexture.width = Width;
                uiTexture.height = Height;
            }
        }

        Collider.size = new Vector3(Width + 2, Height + 2, 1);

        BackgroundSprite.width = Width;
        BackgroundSprite.height = Height;
    }

    /// <summary>
    /// Shows or hides the frame only; its sprite name is kept.
    /// </summary>
    public void SetBackgroundSprite(bool visible)
    {
        BackgroundSprite.gameObject.SetActive(visible);
    }
}
