/*
 * Drives one pet slot in a grid of slots. RefreshUI first clears the slot with Reset, then stores
 * the pet data and either shows a reused goods icon with a remove button or, when the level
 * allows, an add button. It rebuilds the click handlers on every call, and those handlers capture
 * the callbacks passed in. The add path hands curTag to addEquipBack, and the other paths hand the
 * slot itself to callBack. Clear hides and unhooks the icon and then destroys the slot, and IsLock
 * reads the lock state that RefreshUI sets near its end.
 */
using UnityEngine;
using Server.Data;
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Network;
public class FairyIconBg : MonoBehaviour {

	private const string Zhan_Name  = "JingLing_ChuZhan";
	private const string Fu_Name  = "JingLing_FuZhu";
    public Transform IconParent;
    public UISprite status;
    public GameObject selectGo;
    public GameObject lockObj;
    public UILabel OpenLv;
    public GameObject newObj;
    public UISprite flagSprite;
    public GameObject redPoint;
    public GameObject bg1;
    public GameObject AddBtn;
    public TMButton RemoveBtn;
    public UILabel AddBtnLb;
    public UISprite AddBtnSp;

    public GoodsData petData;
    /// <summary>
    /// These default to -1 until RefreshUI runs, and dbId is assigned only when a pet is shown.
    /// </summary>
    public int bagIndex = -1;
    public long dbId = -1;
    public int goodsId = -1;
    private const string zhan = "JingLing_IconZhan";
    private const string fu = "JingLing_IconZhu";

    /// <summary>
    /// Stores RefreshUI's index argument, which is passed to addEquipBack when the add button is
    /// clicked.
    /// </summary>
    private int curTag = -1;

    /// <summary>
    /// Fetched from GoodIconManager on first use and reused on later refreshes; when the slot is
    /// empty it is only hidden.
    /// </summary>
    GoodsIcon icon;

    /// <summary>
    /// level 等级开启
    /// data == null ，没有宠物
    /// </summary>
    public void RefreshUI(GoodsData data, System.Action<FairyIconBg> callBack = null, int level = -1, int bagIndex = -1, bool isShowNewIcon = false, bool showRedPoint = false, int equipTag = -1, System.Action<int> addEquipBack = null, int index = -1)
    {
        // Runs first so the lock and status start hidden and petData is cleared before the new
        // state is applied.
        Reset();
        petData = data;
        this.bagIndex = bagIndex;
        curTag = index;
		RemoveBtn.gameObject.SetActive(data != null);
        AddBtnLb.gameObject.SetActive(index >= 0);
        // Index 0 gets the first text and sprite, and any other index gets the second, though the
        // label is hidden when the index is negative.
        if (index == 0)
        {
            AddBtnLb.text = TMLocalization.Get("STR_CHUZHANWEI386");
            if (AddBtnSp)
            {
                AddBtnSp.spriteName = "JingLing_ChuZhanJiaHao";
            }
        }
        else
        {
            AddBtnLb.text = TMLocalization.Get("STR_FUZHUWEI387");
            if (AddBtnSp)
            {
                AddBtnSp.spriteName = "JingLing_FuZhuJiaHao";
            }
        }
        if (petData != null)
        {
            dbId = petData.Id;
            if (icon == null)
            {
                icon = GoodIconManager.GetGoodsIcon();
            }

            icon.gameObject.SetActive(true);

            icon.goodsData = data;
            if (!icon.gameObject.GetComponent<UIDragScrollView>())
            {
                icon.gameObject.AddComponent<UIDragScrollView>();
            }
            icon.SetPartent(IconParent);
            icon.transform.localPosition = Vector3.zero;
            enabled = false;
            enabled = true;
            if (isShowNewIcon)
            {
                // If the list is null or empty, newObj is not touched here and keeps its earlier
                // state, which the later check reads.
                List<long> tempList = PetDataController.GetNewGetPetList();
                if (tempList != null && tempList.Count > 0)
                {
                    newObj.SetActive(tempList.Contains(petData.Id));
                }
            }
            else
            {
                newObj.SetActive(false);
            }
            bg1.SetActive(false);
            AddBtn.SetActive(false);
			// Reassigned on each refresh. It refuses when no pet is selected or the bag is full,
			// and on confirmation sends SpriteModGoods with 3 when BagIndex is nonzero, otherwise
			// 2.
			RemoveBtn.MouseLeftButtonUp = delegate(GameObject s)
			{
				if (petData == null)
				{
					Super.HintMainText(TMLocalization.Get("STR_WEIXUANZHONGJINGLINGWU6230"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
					return;
				}
				string name = string.Empty;
				GoodVO good = ConfigVO<GoodVO>.Instance.GetData(petData.GoodsID);
				if (good != null)
				{
					name = good.Title;
				}
				if (GoodsManager.IsBagFull())
				{
					Super.HintMainText(TMLocalization.Get("STR_BEIBAOYIMANWUFA6231"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
					return;
				}
				DalbeNo.MessageBox(string.Format(TMLocalization.Get("STR_SHIFOUQUERENFENGYIN6232"), name), new UIEventListener.VoidDelegate(
						(GameObject e) =>
						{
                            GameInstance.Game.SpriteModGoods(petData.BagIndex != 0 ? 3 : 2, petData.Id, petData.GoodsID, 0,0, petData.GCount, petData.BagIndex, string.Empty);
						}
					), null, string.Empty, string.Empty, true, -1, null, null, true);
			};
        }
        else
        {
            if (icon != null)
            {
                icon.gameObject.SetActive(false);
            }
            // A negative level means no level requirement. With level 30 and role level 25 the add
            // button is not switched on here.
            if (level < 0 || level <= Global.Data.roleData.Level)
            {
                bg1.SetActive(false);
                AddBtn.SetActive(true);
            }
        }

        if (bagIndex >= 0)
        {
            // At click time an active add button wins, then a locked slot only shows a hint, and
            // otherwise callBack receives this slot.
            UIEventListener.Get(this.gameObject).onClick = delegate(GameObject s)
            {
                if (AddBtn.activeSelf)
                {
                    if (addEquipBack != null)
                    {
                        addEquipBack(curTag);
                    }
                    return;
                }

                if (IsLock())
                {
                    Super.HintMainText(TMLocalization.Get("STR_DANGQIANCAOWEIWEIJIE6260"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                    return;
                }
                if (callBack != null)
                {
                    callBack(this);
                }
            };
        }
        else if (AddBtn.activeSelf)
        {
            UIEventListener.Get(this.gameObject).onClick = delegate(GameObject s)
            {
                if (petData == null)
                {
                    if (addEquipBack != null)
                    {
                        addEquipBack(curTag);
                    }
                }

            };

        }
        if (icon != null)
        {
            // Clicking the icon clears the pet's new mark before forwarding the slot to callBack.
            icon.OnMouseButtonUp = delegate(GameObject g)
            {
                if (petData != null)
                {
                    PetDataController.RemoveNewPet(petData.Id);
                    newObj.gameObject.SetActive(false);
                }

                if (callBack != null)
                {
                    callBack(this);
                }
            };
        }
        redPoint.SetActive(showRedPoint);
        selectGo.SetActive(false);
        status.gameObject.SetActive(data != null && PetDataController.IsEquipPet(data.Id) != null);
        if (isShowNewIcon)
        {
            // The new mark stays on only if it was turned on above and a pet is shown.
            newObj.SetActive(petData != null && newObj.activeSelf);
        }
        else
        {
            newObj.SetActive(false);
        }
        if (data != null)
        {
            // Uses Zhan_Name when IsZhuZhanPet returns true and Fu_Name otherwise, and depth 150
            // draws the status sprite above the slot's other sprites.
            NetAtlasManagerEx.SetAtlasAndSprite(status.gameObject, "local_Atlas", PetDataController.IsZhuZhanPet(data.Id) ? Zhan_Name : Fu_Name);
            status.depth = 150;
        }
        // Level 30 with role level 25 locks the slot, while level -1 never locks it.
        lockObj.SetActive(level >= 0 && level > Global.Data.roleData.Level);
        OpenLv.text = string.Format(TMLocalization.Get("STR_KAIQI388"), Global.SetLevel(level, true, true));
        // The flag appears only on an empty slot with a bag index whose level requirement is met
        // or absent.
        flagSprite.gameObject.SetActive(petData == null && bagIndex >= 0 && ((level >= 0 && level <= Global.Data.roleData.Level) || level < 0));

        // Bag index 0 uses the zhan sprite and every other index uses fu.
        NetAtlasManagerEx.SetAtlasAndSprite(flagSprite.gameObject, "local_Atlas", bagIndex == 0 ? zhan : fu);

        NetAtlasManagerEx.SetAtlasAndSprite(newObj, "local_Atlas", "New2");

        UISprite newSprite = newObj.GetComponent<UISprite>();
        if (newSprite != null)
        {
            // Resizes the sprite to its native size after the sprite swap.
            newSprite.MakePixelPerfect();
        }
    }

    public void RefreshRedPoint()
    {
        // Without a pet the red point keeps whatever state it had.
        if (petData == null)
        {
            return;
        }
        // Shown when the pet can either level up or star up.
        redPoint.SetActive(PetDataController.CanLevelUp(petData) || PetDataController.CanStarUp(petData));
    }

    /// <summary>
    /// 放弃或者是卸载宠物的时候刷新界面，清除宠物的信息
    /// </summary>
    public void Reset()
    {

        lockObj.SetActive(false);
        status.gameObject.SetActive(false);

        petData = null;
    }

    /// <summary>
    /// 宠物卸载后清除界面，然后销毁该格子
    /// </summary>
    public void Clear()
    {
        Reset();
        if (icon != null)
        {
            icon.gameObject.SetActive(false);
            icon.OnMouseButtonUp = null;
        }
        // The icon is hidden and unhooked but not destroyed; only this slot's GameObject is
        // removed.
        GameObject.Destroy(this.gameObject);
    }
    public void SetSelect(bool show)
    {
        selectGo.SetActive(show);
    }

    public bool IsLock()
    {
        // Reflects lockObj as last set by RefreshUI, and Reset turns it off.
        return lockObj.activeSelf;
    }
}
