/*
 * Fills one row of the luxury-only reward list: Init finds the child label under the given object
 * and shows the passed text.
 */
using UnityEngine;
using AldaRix.GameEngine.Logic;

/// <summary>
/// 豪华婚礼专属item
/// </summary>
public class WeddingPartyUIHaoHuaRewardItem
{
    #region UI
    protected const string n_desLabel = "desLabel";

    protected UILabel m_desLabel;
    #endregion
    public void Init(GameObject parentObj,string desStr)
    {
        m_desLabel = Global.GetLabel(parentObj, n_desLabel);
        m_desLabel.text = desStr; 
    }
}
