/*
 * Fills one attribute row that compares a current MoHunVO level with an optional next one: the
 * attribute name, its current value and, when a next level exists, the gain and an up-indicator.
 * RoleTipVO decides whether an attribute is a single value or a min–max pair, and whether it shows
 * as an integer or a percentage.
 */
using UnityEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework;
using AldaRix.GameFramework.Logic;

public class MoHunItem : MonoBehaviour {

    private MoHunVO curMoHun;
    private MoHunVO nextMoHun;
    private int id;

    /// <summary>
    /// 当前属性名
    /// </summary>
    public UILabel m_shuXingName;
    /// <summary>
    /// 当前属性值
    /// </summary>
    public UILabel m_shuXingValue;
    /// <summary>
    /// 升级所获得的属性值
    /// </summary>
    public UILabel m_shuXingAddValue;
    /// <summary>
    /// 升级提示spr
    /// </summary>
    public GameObject m_shuXingAddSprite;

    /// <summary>
    /// 刷新item
    /// </summary>
    public void RefreshUI(int id, MoHunVO vo1, MoHunVO vo2)
    {
        curMoHun = vo1;
        nextMoHun = vo2;
        this.id = id;
        m_shuXingName.text = "[677880]" + curMoHun.showShuXing[id] + " :[-]";

        // A negative child ID marks a single-value attribute. Otherwise the row shows a range
        // built from two child IDs.
        int childID = RoleTipVO.GetChildIdByParent(id);
        int childID2 = -1;

        // With no next level the indicator is hidden, and the gain label keeps whatever text it
        // had.
        if(nextMoHun == null)
        {
            m_shuXingAddSprite.SetActive(false);
        }

        if(childID < 0) //没有子属性的属性
        {
            float value = curMoHun.shuXingDir[id];
            float addValue = 0f;
            // A zero or negative value shows an inactive hint from MoHunVO.GetMinAttarById in the
            // form "a:b". It prints b × 100 as a percent and a / 10 with integer division, so
            // "35:0.05" gives 5% and 3.
            if (value <= 0)
            {
                string[] dec = MoHunVO.GetMinAttarById(id).Split(':');
                m_shuXingValue.text = "[878787]" + (int)(float.Parse(dec[1]) *100) + "%(" + (int.Parse(dec[0])/10)+ DalbeNo.GetStringByLocalization("STR_MOHUN_JIHUO") + ")[-]";
                m_shuXingAddSprite.SetActive(false);
            }
            else
            {
                bool isInt = RoleTipVO.IsInt(id);

                // Percent attributes are stored as fractions and truncated after scaling, so 0.125
                // shows as 12%.
                int shownValue = (int)value;
                if(!isInt)
                {
                    shownValue = (int)(value*100);
                }
                m_shuXingValue.text = isInt ? "[677880]" + shownValue + "[-]" : "[677880]" + shownValue + "%[-]";

                //升级野获得多少属性
                if (nextMoHun != null)
                {
                    // The indicator appears only when the next level's value is strictly larger.
                    m_shuXingAddSprite.gameObject.SetActive(nextMoHun.shuXingDir[id] > value);
                    if (isInt)
                    {
                        int temp = (int)(nextMoHun.shuXingDir[id] - value);
                        m_shuXingAddValue.text = "[3EB431]" + temp + "[-]";
                    }
                    else
                    {
                        // The f0 format rounds the percentage gain, whereas the int cast above
                        // truncates the current value.
                        string temp = ((nextMoHun.shuXingDir[id] - value) * 100).ToString("f0") + "%";
                        m_shuXingAddValue.text = "[3EB431]" + temp + "[-]";
                    }
                }
            }
        }
        else
        {
            childID2 = RoleTipVO.GetChildIdByParent(id, false);
            m_shuXingValue.text = "[677880]" + (int)curMoHun.shuXingDir[childID] + "-" + (int)curMoHun.shuXingDir[childID2] + "[-]";

            //升级野获得多少属性
            if (nextMoHun != null)
            {
                // For ranges, only the upper bound (childID2) is compared and reported as the
                // gain.
                m_shuXingAddSprite.gameObject.SetActive(nextMoHun.shuXingDir[childID2] > curMoHun.shuXingDir[childID2]);
                int temp = (int)(nextMoHun.shuXingDir[childID2] - curMoHun.shuXingDir[childID2]);
                m_shuXingAddValue.text = "[3EB431]" + temp + "[-]";

            }
        }
    }

    /// <summary>
    /// 隐藏 增加属性那个模块
    /// </summary>
    public void HideAddObj()
    {
        m_shuXingAddSprite.SetActive(false);
    }

    public void Reset()
    {
        curMoHun = null;
        nextMoHun = null;
        // Destroys the whole row object, not only this component.
        Destroy(this.gameObject);
    }
}
