/*
 * Holds one row of a ranking list. Init stores the entry and its rank and writes the rank into a
 * label, which is looked up by name under this object when it was not assigned beforehand. Reset
 * clears both and blanks the label.
 */
using UnityEngine;

/// <summary>
/// 魔能要塞排行榜的一行：名次
/// </summary>
public class MoNengRankItem : MonoBehaviour
{
    public UILabel rankLabel;

    /// <summary>
    /// 这一行的数据
    /// </summary>
    public AngelTempleRankMini Data;

    public int Rank;

    private void FindWidgets()
    {
        // The lookup runs only while the label is unset, so repeated Init calls reuse the found
        // label.
        if (rankLabel == null)
        {
            Transform t = transform.Find("Rank_Lbl");
            if (t != null)
            {
                rankLabel = t.GetComponent<UILabel>();
            }
        }
    }

    /// <summary>
    /// 显示第 rank 名(从 1 起)
    /// </summary>
    public void Init(AngelTempleRankMini data, int rank)
    {
        Data = data;
        Rank = rank;
        FindWidgets();
        if (rankLabel != null)
        {
            rankLabel.text = rank.ToString();
        }
    }

    /// <summary>
    /// 清掉这一行的数据(界面关闭时)
    /// </summary>
    public void Reset()
    {
        Data = null;
        Rank = 0;
        if (rankLabel != null)
        {
            rankLabel.text = string.Empty;
        }
    }
}
