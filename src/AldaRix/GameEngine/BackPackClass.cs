/*
 * Builds a fixed-size grid of bag slots under an NGUI UIGrid and keeps a parallel list of
 * ItemClass records, each pairing a slot object with the goods and icon placed in it. The
 * constructor creates the slots once. SetGridGoods and AddOneGoodsIn fill slots by taking icons
 * from GoodIconManager, parenting them to the slot and removing the slot's BoxCollider;
 * DeleteGoods and ClearBackPack empty slots and add back a 78x78 collider. SetIconClick routes
 * each placed icon's clicks to the MingWenLogic window according to the GoodsOwnerTypes given when
 * it was placed. MySuitProp formats two property values per entry as display strings.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;
using Server.Data;

namespace AldaRix.GameEngine
{
    /// <summary>
    /// Slot index i in ListItemClass matches the i-th child created in the constructor; every
    /// method here walks that list rather than the grid's children.
    /// </summary>
    public class BackPackClass
    {
        // 背包列表 
 
        private UIGrid u_parentGrid;
        /// <summary>
        /// One entry per slot, created in the constructor with null goods; a slot counts as empty
        /// exactly when its goodsData is null.
        /// </summary>
        public List<ItemClass> ListItemClass = new List<ItemClass>();

        public bool isPiLiangState = true;
        /// <summary>
        /// The template's UIDragScrollView is pointed at the grid parent's UIScrollView before any
        /// cloning, so each slot created from it drags the same scroll view. Both the list and the
        /// grid are cleared first, so constructing again on the same grid gives exactly
        /// MaxBagGridNum slots; with 0 no slots are made and the fill methods place nothing.
        /// </summary>
        public BackPackClass(UIGrid parentGrid,int MaxBagGridNum, GameObject m_GoodIconItem)
        {
            u_parentGrid = parentGrid;
            m_GoodIconItem.GetComponent<UIDragScrollView>().scrollView = parentGrid.transform.parent.GetComponent<UIScrollView>();
            ListItemClass.Clear();
            parentGrid.Clear();
            //Add Bag Grid
            GameObject goodItem = null;
            for (int i = 0; i < MaxBagGridNum; i++)
            {
                goodItem = NGUITools.AddChild(parentGrid.gameObject, m_GoodIconItem);

                ItemClass ic = new ItemClass(goodItem, null, null);
                ListItemClass.Add(ic);

                goodItem.SetActive(true);
            }

            // Reposition lays out the new children, then the scroll view is reset so it starts at
            // the top of the fresh grid.
            parentGrid.Reposition();
            parentGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
        }

        /// <summary>
        /// Fills slots from the role's GoodsDataList, starting at slot 0 on each call and
        /// overwriting goodsData and goodsIcon of the slots it reaches. Returns early when global
        /// data, role data or the list is null.
        /// </summary>
        public void SetGridGoods(GoodsOwnerTypes goodsOwnerTypes)
        {
            if (Global.Data == null || Global.Data.roleData == null || Global.Data.roleData.GoodsDataList == null)
            {
                return;
            }

            int nowIndex = 0;
            for (int i = 0; i < Global.Data.roleData.GoodsDataList.Count; i++)
            {
                GoodsData goodsData = Global.Data.roleData.GoodsDataList[i];
                GoodVO goodVO = ConfigVO<GoodVO>.Instance.GetData(goodsData.GoodsID);
                // Only goods whose config category is 500 and whose Using is 0 are placed. The
                // nowIndex check stops placement once every slot is taken; the remaining goods are
                // skipped, not queued.
                if (goodVO.Categoriy == 500 && ListItemClass.Count > nowIndex && ListItemClass[nowIndex].backPackBG != null && goodsData.Using == 0)
                {
				    GoodsIcon goodsIcon = GoodIconManager.GetGoodsIcon();
				    goodsIcon.goodsData = goodsData;
				    goodsIcon.name = goodsData.GoodsID.ToString();

					goodsIcon.SetIconParent(ListItemClass[nowIndex].backPackBG.transform);
                    
                    ListItemClass[nowIndex].goodsData = goodsData;
                    ListItemClass[nowIndex].goodsIcon = goodsIcon;
                    // With the collider gone the empty-slot hit area is off while an icon sits
                    // here; DeleteGoods and ClearBackPack add it back.
                    UnityEngine.Object.Destroy(ListItemClass[nowIndex].backPackBG.GetComponent<BoxCollider>());
                    // nowIndex moves only when an item is placed, so the goods fill slots 0, 1, 2…
                    // with no gaps, whatever their position in GoodsDataList.
                    nowIndex++;

                    SetIconClick(goodsOwnerTypes, goodsData, goodsIcon);
                }
            }
        }

        /// <summary>
        /// 添加物品到背包
        /// </summary>
        /// <param name="goodsData">物品</param>
        public void AddOneGoodsIn(GoodsData goodsData, GoodsOwnerTypes goodsOwnerTypes)
        {
            // Places the goods in the first slot whose goodsData is null; if every slot is full
            // the loop ends and the goods are not shown.
            for (int i = 0; i < ListItemClass.Count; i++)
            {
                if (ListItemClass[i].goodsData == null)
                {
					GoodsIcon goodsIcon = GoodIconManager.GetGoodsIcon();
					goodsIcon.goodsData = goodsData;
					goodsIcon.name = goodsData.GoodsID.ToString();
					goodsIcon.SetIconParent(ListItemClass[i].backPackBG.transform);
                    UnityEngine.Object.Destroy(ListItemClass[i].backPackBG.GetComponent<BoxCollider>());
                    ListItemClass[i].goodsData = goodsData;
                    SetIconClick(goodsOwnerTypes, goodsData, goodsIcon);

                    break;
                }
            }
        }

        /// <summary>
        /// The lambdas capture goodsOwnerTypes, goodsData and goodsIcon, so each icon keeps the
        /// owner type it was placed with until its handlers are set again. Both handlers look up
        /// the MingWen window at click time rather than holding it.
        /// </summary>
        private void SetIconClick(GoodsOwnerTypes goodsOwnerTypes, GoodsData goodsData, GoodsIcon goodsIcon)
        {
			goodsIcon.OnMouseButtonUp = (GameObject s) =>
			{
                MingWenLogic mingWenLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(UIEngine.E_UIWindows_Type.E_UIWindows_MingWenUI) as MingWenLogic;

				switch (goodsOwnerTypes)
				{
					case GoodsOwnerTypes.MingWenHuiShouRight:
                        mingWenLogic.SetMingWenToHuiShou(goodsData);
						break;
					case GoodsOwnerTypes.MingWenHuiShouLeft:
						mingWenLogic.SetMingWenToBackPack(goodsData);
						break;
					case GoodsOwnerTypes.MingWenQiangHuaRight:
						// When the level is at max, an icon that is not selected cannot be
						// selected, but a selected one can still be toggled off.
						if (!goodsIcon.SelectSprite.gameObject.activeSelf && mingWenLogic.IsLvMax)
						{
                            Super.HintMainText(TMLocalization.Get("STR_DANGQIANQIANGHUADENGJI296"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
							return;
						}
						// The selection sprite is resized to 82x82 before toggling so the check
						// mark fits this icon.
						goodsIcon.SelectSprite.width = 82;
						goodsIcon.SelectSprite.height = 82;

                        // Toggling needs a current item to strengthen; without one the player gets
                        // a hint and the selection stays unchanged. After a toggle,
                        // SetVirualMingWenData is called so the window recomputes from the new
                        // selection.
                        if (mingWenLogic.nowQiangHuaItem != null)
                        {
                            goodsIcon.SetSelectSprite(!goodsIcon.SelectSprite.gameObject.activeSelf, GoodsIcon.GoodsIconSelectType.DuiGou);
                            mingWenLogic.SetVirualMingWenData();
                        }
                        else
                        {
                            Super.HintMainText(TMLocalization.Get("STR_MEIYOUXUANZHONGRENHE297"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                            return;
                        }
                        
						break;
					default:
                        mingWenLogic.m_MingWeiEffectGroup.SetActive(false);
						TMTools.ShowTip(goodsIcon, TipTypes.GoodsText, goodsOwnerTypes, goodsIcon.goodsData, true, null, false, true);
						break;
				}
			};

			// Long press shows the same tip as the default click case, whatever the owner type.
			goodsIcon.OnLongPress = (GameObject s) =>
			{
				GameUIFrameLogic gameUIFrameLogic = GameUIFrameLogic.GetInstance();
				MingWenLogic mingWenLogic = gameUIFrameLogic.GetUIInstanceByType(UIEngine.E_UIWindows_Type.E_UIWindows_MingWenUI) as MingWenLogic;
                mingWenLogic.m_MingWeiEffectGroup.SetActive(false);
				TMTools.ShowTip(goodsIcon, TipTypes.GoodsText, goodsOwnerTypes, goodsIcon.goodsData, true, null, false, true);
			};
		}  
                  
        /// <summary>
        /// 删除物品
        /// </summary>
        /// <param name="goodsData">物品</param>
        public void DeleteGoods(GoodsData goodsData)
        {
            // Matches by goodsData.Id, not by reference, and clears only the first matching slot;
            // a slot already empty is skipped.
            for (int i = 0; i < ListItemClass.Count; i++)
            {
                if (ListItemClass[i].goodsData == null)
                {
                    continue;
                }
                if (ListItemClass[i].goodsData.Id == goodsData.Id)
                {
                    ListItemClass[i].goodsData = null;
                    // Destroys the slot's first child as the goods icon, then adds a 78x78
                    // BoxCollider back, undoing what the fill methods did.
                    UnityEngine.Object.Destroy(ListItemClass[i].backPackBG.transform.GetChild(0).gameObject);

                    // 重新添加碰撞；
                    ListItemClass[i].backPackBG.AddComponent<BoxCollider>();
                    ListItemClass[i].backPackBG.GetComponent<BoxCollider>().size = new UnityEngine.Vector3(78, 78);

                    return;
                }
            }
        }

        /// <summary>
        /// 背包清空 
        /// </summary>
        public void ClearBackPack()
        {
            // Empties every filled slot the same way DeleteGoods empties one; empty slots are left
            // alone so no duplicate collider is added.
            for (int i = 0; i < ListItemClass.Count; i++)
            {
                if (ListItemClass[i].goodsData != null)
                {
                    ListItemClass[i].goodsData = null;
                    UnityEngine.Object.Destroy(ListItemClass[i].backPackBG.transform.GetChild(0).gameObject);
                    // 重新添加碰撞；
                    ListItemClass[i].backPackBG.AddComponent<BoxCollider>();
                    ListItemClass[i].backPackBG.GetComponent<BoxCollider>().size = new UnityEngine.Vector3(78, 78);
                }
            }
        }

        /// <summary>
        /// Sends only the bag reset request with the current role ID as a string; the local slots
        /// are not changed here. Nothing happens outside play or without a network object. The
        /// sound plays once the request is sent.
        /// </summary>
        public void ClearUp()
        {
            if (!Global.Data.PlayGame)
            {
                return;
            }

            if (GameUIFrameLogic.GetInstance().Net == null)
            {
                return;
            }
            string r = GameUIFrameLogic.GetInstance().Net.GetCurrentSession().RoleID.ToString();

            GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_RESETBAG,r);

            //音效
            TMAudio.TMAudioManager.Instance.PlaySound("HUD_Backpack_Clearup", 1f, 0f, false);
        }

        /// <summary>
        /// One bag slot: the slot's GameObject, the goods in it (null when empty) and the icon
        /// shown for it.
        /// </summary>
        public class ItemClass
        {
            public GameObject backPackBG;
            public GoodsData goodsData;
            public GoodsIcon goodsIcon;

            public ItemClass(GameObject backPackBG, GoodsData goodsData, GoodsIcon goodsIcon)
            {
                this.backPackBG = backPackBG;
                this.goodsData = goodsData;
                this.goodsIcon = goodsIcon;
            }
        }
    }

    /// <summary>
    /// Holds a saved and a NoSave property value side by side with a required count; the two Str
    /// fields are not set by the constructor and stay null until GetFormatValue fills them.
    /// </summary>
    public class MySuitProp
    {
        public int PropType;
        public int PropID;
        public double PropValue;
        public string StrPropValue;

        public int NeedNum;

        public int NoSavePropType;
        public int NoSavePropID;
        public double NoSavePropValue;
        public string StrNoSavePropValue;


        public MySuitProp(int propType, int propID, double propValue, int noSavePropType, int noSavePropID, double noSavePropValue, int needNum)
        {
            PropType = propType;
            PropID = propID;
            PropValue = propValue;
            
            NeedNum = needNum;

            NoSavePropType = noSavePropType;
            NoSavePropID = noSavePropID;
            NoSavePropValue = noSavePropValue;
        }

        /// <summary>
        /// Formats the argument in place and returns that same object, not this. PropType 3 reads
        /// the display type from EpigraphTipsVO, 2 from RoleTipVO; type 0 shows a percentage, type
        /// 1 the raw value, and any other type leaves the string unchanged. An ID of 0 or less
        /// skips that half.
        /// </summary>
        public MySuitProp GetFormatValue(MySuitProp mySuitProp)
        {
            int type = 0;
            if (mySuitProp.PropID > 0)
            {
                if (mySuitProp.PropType == 3)
                {
                    EpigraphTipsVO epigraphTipsVO = ConfigVO<EpigraphTipsVO>.Instance.GetData(mySuitProp.PropID);
                    type = epigraphTipsVO.Type;
                }
                else if (mySuitProp.PropType == 2)
                {
                    RoleTipVO roleTipVO = ConfigVO<RoleTipVO>.Instance.GetData(mySuitProp.PropID);
                    type = roleTipVO.Type;
                }

                if (type == 0)
                {
                    // Example: PropValue 0.25 gives 25 after multiplying by 100, then "25%";
                    // Convert.ToInt32 rounds to the nearest integer, ties to even.
                    mySuitProp.StrPropValue = (Convert.ToInt32(mySuitProp.PropValue * 100)).ToString() + "%";
                }
                else if (type == 1)
                {
                    mySuitProp.StrPropValue = mySuitProp.PropValue.ToString();
                }
            }
            
            

            // type is not reset here, so if NoSavePropType is neither 2 nor 3 the type found for
            // the saved half decides this format too.
            int noSavePropType = mySuitProp.NoSavePropType;
            int noSavePropID = mySuitProp.NoSavePropID;
            if (noSavePropID > 0)
            {
                if (noSavePropType == 3)
                {
                    EpigraphTipsVO epigraphTipsVO = ConfigVO<EpigraphTipsVO>.Instance.GetData(noSavePropID);
                    type = epigraphTipsVO.Type;
                }
                else if (noSavePropType == 2)
                {
                    RoleTipVO roleTipVO = ConfigVO<RoleTipVO>.Instance.GetData(noSavePropID);
                    type = roleTipVO.Type;
                }

                if (type == 0)
                {
                    mySuitProp.StrNoSavePropValue = (Convert.ToInt32(mySuitProp.NoSavePropValue * 100)).ToString() + "%";
                }
                else if (type == 1)
                {
                    mySuitProp.StrNoSavePropValue = mySuitProp.NoSavePropValue.ToString();
                }
            }

            return mySuitProp;
        }


    }
}
