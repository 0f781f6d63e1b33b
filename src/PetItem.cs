/*
 * Shows a single pet slot: the icon and quality frame come from the goods config, the level label
 * shows the forge level, and two marker objects are toggled by the tag field. Awake gives the
 * markers fixed sprites, so the refresh methods only switch them on or off. RefreshPetInfo works
 * from petData, or from goodsId when petData is null. RefreshPetInfoDown also reads petVo and
 * petData. SetOpenCondition uses tag to pick the unlock level of the slot from a system parameter.
 */
using UnityEngine;
using Server.Data;
using AldaRix.GameEngine.Logic;
using AldaRix.Common;

public class PetItem : MonoBehaviour
{
    public GoodsData petData;
    public int tag;
    public ShowNetImage petIcon;
    public GameObject zhuObj;
    public GameObject zhanObj;
    public UILabel leveLab;
    public int goodsId = -1;

    public UISprite PingZhiKuang;
    const string MOGONG_IMAGE = "MoGong_small";
    const string WUGONG_IMAGE = "WuGong_small";
    const string FANGYU_IMAGE = "FangYu_small";
    const string SHENGMING_IMAGE = "ShengCun_small";

    /// <summary>
    /// This is null whenever Global.Data.allPet is empty; otherwise petData's GoodsID is used
    /// before goodsId.
    /// </summary>
    public PetVO petVo
    {
        get
        {
            if (Global.Data.allPet.Count <= 0)
                return null;

            if (petData != null)
                return PetVO.GetVOByID(petData.GoodsID);
            else
                return PetVO.GetVOByID(goodsId);
        }
    }

    void Awake()
    {
        NetAtlasManagerEx.SetAtlasAndSprite(zhuObj, "local_Atlas", "JingLing_FuZhu");
        NetAtlasManagerEx.SetAtlasAndSprite(zhanObj, "local_Atlas", "JingLing_ChuZhan");
    }

    public UILabel m_openTxt;
    public void Init()
    {
    }

    public void SetData()
    {
    }

    public void RefreshPetInfo(bool show = false)
    {
        if (petData != null)
        {
            petIcon.gameObject.SetActive(true);
            GoodVO godVo = ConfigVO<GoodVO>.Instance.GetData(petData.GoodsID);
            if (godVo != null)
            {
                // The icon path is built from IconCode, so IconCode 1203 gives
                // ".../Goods/1203.png"; a goods ID with no config entry falls back to "-1.png".
                petIcon.URL = string.Format("NetImages/GameRes/MU2Images/Goods/{0}.png", godVo.IconCode.ToString());
                if (show)
                {
                    PingZhiKuang.spriteName = GetPingZhiName(godVo.GoodsQuality);
                }
                else
                {
                    PingZhiKuang.gameObject.SetActive(false);
                }

            }
            else
            {
                    petIcon.URL = "NetImages/GameRes/MU2Images/Goods/-1.png";
            }
            
            if (zhuObj != null)
            {
                // Tag 1 shows only zhanObj, tag 0 or 2 and above shows only zhuObj, and a negative
                // tag shows neither.
                zhuObj.SetActive(tag != 1 && tag >= 0);
            }
            if (zhanObj != null)
            {
                zhanObj.SetActive(tag == 1);
            }
            // A forge level of zero or less leaves the label empty instead of showing "0".
            int tLevel = petData.Forge_level;
            if (tLevel > 0)
            {
                if (leveLab != null)
                    leveLab.text = tLevel.ToString();
            }
            else
            {
                if (leveLab != null)
                    leveLab.text = string.Empty;
            }
            // The icon is drawn in grayscale only when tag is -1 and show is false.
            if (tag == -1 && !show)
            {
                petIcon.GetComponent<UITexture>().GrayScale = true;
            }
            else
            {
                petIcon.GetComponent<UITexture>().GrayScale = false;
            }

        }
        else
        {
            if(zhuObj != null)
            {
                zhuObj.SetActive(false);
            }
            if (zhanObj != null)
            {
                zhanObj.SetActive(false);
            }
            if (leveLab != null)
            {
                leveLab.text = string.Empty;
            }
            // With no petData the icon is visible only for a positive goodsId, and its URL is left
            // as it was.
            if (goodsId > 0)
            {
                petIcon.gameObject.SetActive(true);
            }
            else
            {
                petIcon.gameObject.SetActive(false);
            }


        }
    }

    /// <summary>
    /// The parameter tag hides the field of the same name. The icon comes from petVo.ID, so allPet
    /// must be non-empty and petData non-null. Unlike RefreshPetInfo, a level of 0 is shown as "0",
    /// and both markers and the label are used without null checks.
    /// </summary>
    public void RefreshPetInfoDown(int tag = -1)
    {
        petIcon.gameObject.SetActive(true);
            GoodVO goodVo = ConfigVO<GoodVO>.Instance.GetData(petVo.ID);
        if (goodVo != null)
        {
            petIcon.URL = string.Format("NetImages/GameRes/MU2Images/Goods/{0}.png", goodVo.IconCode.ToString());
        }
        else
        {
            petIcon.URL = "NetImages/GameRes/MU2Images/Goods/-1.png";
        }


        // Tag 1 shows zhanObj, tag 2 and above shows zhuObj, and 0 or any negative value hides
        // both.
        if (tag > 0)
        {
            zhanObj.SetActive(tag == 1);
            zhuObj.SetActive(tag != 1);
        }
        else
        {
            zhuObj.SetActive(false);
            zhanObj.SetActive(false);
        }
        leveLab.text = (petData.Forge_level).ToString();
    }

    private void SetPetType()
    {
    }

    public void SetOpenCondition()
    {
        // The parameter is a comma-separated list of levels indexed by tag - 1, so tag must be at
        // least 1 and no larger than the entry count. For "10,30" with tag 2 the level is 30, and
        // the hint stays visible and filled while the role level is below 30.
        string openConStr = ConfigSystemParam.GetSystemParamByName("ZhuZhanKaiQi", true);
        string[] openCon = openConStr.Split(',');
        int level = int.Parse(openCon[tag - 1]);

        m_openTxt.gameObject.SetActive(Global.Data.roleData.Level < level);

        if (Global.Data.roleData.Level < level)
        {
            string st = string.Format(TMLocalization.Get("STR_KAIQI379"), Global.SetLevel(level, true, true));
            m_openTxt.text = st;
        }
        else
        {
            m_openTxt.text = string.Empty;
        }
    }


    /// <summary>
    /// Quality values 0 to 5 map to frame sprites; any other value returns null.
    /// </summary>
    private string GetPingZhiName(int PingZhiValue)
    {
        switch (PingZhiValue)
        {
            case 0:
                return "WuPinKuang_Di";
            case 1:
                return "WuPinKuang_Lv";
            case 2:
                return "WuPinKuang_Lan";
            case 3:
                return "WuPinKuang_Zi";
            case 4:
                return "WuPinKuang_Cheng";
            case 5:
                return "WuPinKuang_Hong";
            default:
                return null;
        }
    }

    /// <summary>
    /// This deactivates the level label's GameObject, which neither refresh method turns back on.
    /// </summary>
    public void ResetIconShow()
    {
        zhuObj.SetActive(false);
        zhanObj.SetActive(false);
        leveLab.gameObject.SetActive(false);
    }
}
