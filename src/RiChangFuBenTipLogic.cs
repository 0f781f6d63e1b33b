/*
 * Shows a tip window for an instance: the boss name sprite, the difficulty text and the reward
 * item icons. Each reward is marked as new or repeated by comparing it with the rewards of lower
 * difficulties. Callers run InitData before Open. Open then parses the rewards, collects the
 * lower-difficulty rewards and records in PlayerPrefs that this difficulty's tip was shown, and
 * the static CanShow reads that same key. Close clears mapVo, so InitData has to run again before
 * the next open.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Server;
using Server.Data;
using ProtoBuf;


using AldaRix.Common;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Scene;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;

using UnityEngine;

using AldaRix.GameFramework;
using AldaRix.GameFramework.Logic;

public class RiChangFuBenTipLogic : TMUIBase
{
    #region data
    private const string KuLouWang = "KuLouWang";
    private const string binghou = "binghou";
    private const string follownvwang = "follownvwang";

    private const string nameSprite = "nameSprite";
    private const string nandu = "nandu";
    private const string AwardGrid = "AwardGrid";
    private const string diaoobj = "diaoobj";
    private const string newobj = "newobj";
    private const string bg = "bg";

    private UISprite m_nameSprite;
    private UILabel m_nandu;
    private UIGrid m_AwardGrid;
    private GameObject m_diaoobj;
    private GameObject m_newobj;

    private GameObject m_bg;

    private FuBenVO mapVo;
    private GeRenBossVO geRenVo;
    private string[] goodsIds;
    List<int> lastGoodsIds;
    #endregion
    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_FuBenTip;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_MsgBox;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = true;
        if(isOpen())
        {
            // Close calls Reset, which sets mapVo to null. The value from InitData is saved and
            // restored so that LoadStaticInfo can still use it.
            FuBenVO openVo = mapVo;
            Close();
            mapVo = openVo;
        }
        base.Open();
        // LoadStaticInfo fills goodsIds and lastGoodsIds, which RefreshStaticUI reads to build the
        // icons.
        LoadStaticInfo();
        OpenForm();
    }

    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        GetComponent();
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        RefreshStaticUI();
    }

    public override void Close()
    {
        Reset();
        base.Close();
    }

    private void GetComponent()
    {
        m_bg = GetGameObject(bg);
        m_diaoobj = GetGameObject(diaoobj);
        m_newobj = GetGameObject(newobj);
        m_nameSprite = GetSprite(nameSprite);
        m_nandu = GetLabel(nandu);
        m_AwardGrid = GetGrid(AwardGrid);
        // A click on the bg object is handed to DalbeNo.UI for this same window type.
        UIEventListener.Get(m_bg).onClick = delegate (GameObject s)
        {
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_FuBenTip, false, false, true, true, null);
        };
    }

    private void RefreshStaticUI()
    {
        m_nandu.text = TMLocalization.Get("STR_JIESUONANDU6005") + geRenVo.DifficultyTypeText;

        string nameText = string.Empty;
        // Fixed ID ranges choose the name sprite. For example, ID 101103 falls in 101101–101104
        // and gets follownvwang. IDs outside all three ranges set an empty sprite name.
        if (geRenVo.ID >= 100101 && geRenVo.ID <= 100104)
        {
            nameText = KuLouWang;
        }
        else if (geRenVo.ID >= 101101 && geRenVo.ID <= 101104)
        {
            nameText = follownvwang;
        }
        else if (geRenVo.ID >= 102101 && geRenVo.ID <= 102104)
        {
            nameText = binghou;
        }
        m_nameSprite.spriteName = nameText;

        // The grid is cleared before the early return, so an instance with no reward goods shows
        // no icons left over from an earlier open.
        m_AwardGrid.ClearListBox();
        if (goodsIds == null || goodsIds.Length <= 0) return;
        for (int i = 0; i < goodsIds.Length; i++)
        {
            GoodsIcon gicon = AddGoodsObj(int.Parse(goodsIds[i]));
            // Badges are added only when lower difficulties gave at least one reward. Otherwise
            // every icon stays plain.
            if (lastGoodsIds != null && lastGoodsIds.Count > 0)
            {
                GameObject obj = null;
                // For example, if lower difficulties gave 1001 and 1002 and this one gives 1002
                // and 1003, then 1003 gets the newobj badge at offset (26,17) and 1002 gets the
                // diaoobj badge at the icon's centre.
                if (!lastGoodsIds.Contains(int.Parse(goodsIds[i])))
                {
                    obj = UnityEngine.Object.Instantiate(m_newobj, Vector3.zero, Quaternion.identity);
                    obj.transform.parent = gicon.transform;
                    obj.transform.localPosition = new Vector3(26f, 17f, 0f);
                }
                else
                {
                    obj = UnityEngine.Object.Instantiate(m_diaoobj, Vector3.zero, Quaternion.identity);
                    obj.transform.parent = gicon.transform;
                    obj.transform.localPosition = Vector3.zero;
                }
                // Scale is reset after the badge is parented to the icon, so it shows at its own
                // size.
                obj.transform.localScale = Vector3.one;
                obj.SetActive(true);
            }
        }
        m_AwardGrid.Reposition();
    }

    private GoodsIcon AddGoodsObj(int goodId)
    {
        // Each icon's GoodsData carries only the GoodsID. A tap shows its tip as goods owned by
        // another role.
        GoodsIcon gObj = U3DUtils.NEW<GoodsIcon>("MU2Prefabs/UI/BackPack/GoodIcon");
        gObj.SetIconParent(m_AwardGrid.transform);
        GoodsData gd = new GoodsData();
        gd.GoodsID = goodId;
        gObj.goodsData = gd;
        gObj.OnMouseButtonUp = delegate (GameObject s) {
            TMTools.ShowTip(gObj, TipTypes.GoodsText, GoodsOwnerTypes.OtherRole, gd, true);
        };
        return gObj;
    }

    private void Reset()
    {
        mapVo = null;
    }

    private void LoadStaticInfo()
    {
        if (mapVo == null) return;
        // RewardGoods is a list of integer ids separated by "|". An entry that is not an integer
        // makes int.Parse throw later.
        goodsIds = mapVo.RewardGoods.Split('|');
        lastGoodsIds = new List<int>();
        DictionaryView<int, GeRenBossVO> diff = GeRenBossVO.GetBossDifficultyCopy(mapVo.ID);
        int diffType = GeRenBossVO.GetBossData(mapVo.ID).DifficultyType;

        // Stores 1 under "RoleID|instanceID|difficulty", for example "5|100102|2". CanShow builds
        // the same key and returns false once this flag is set.
        PlayerPrefs.SetInt(Global.Data.RoleID + "|" + mapVo.ID + "|" + diffType, 1);
        foreach (var item in diff)
        {
            // Only difficulties whose key is below the current difficulty contribute, and their
            // rewards are added once each to lastGoodsIds.
            if (item.Key < diffType)
            {
                FuBenVO vo = FuBenVO.GetFuBenVOById(item.Value.FuBenID);
                if (vo != null)
                {
                    string[] goods = vo.RewardGoods.Split('|');
                    foreach (var gd in goods)
                    {
                        int id = int.Parse(gd);
                        if (!lastGoodsIds.Contains(id))
                        {
                            lastGoodsIds.Add(id);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sets both records from the same id. Reset clears only mapVo, so geRenVo keeps its value
    /// until this method runs again.
    /// </summary>
    public void InitData(int copyId)
    {
        mapVo = FuBenVO.GetFuBenVOById(copyId);
        geRenVo = GeRenBossVO.GetBossData(copyId);
    }

    public static bool CanShow(int fubenId,int difficulty)
    {
        string key = Global.Data.RoleID + "|" + fubenId + "|" + difficulty;
        int hasShow = PlayerPrefs.GetInt(key, 0);
        return hasShow == 0 ? true : false;
    }
}
