/*
 * Runs a quantity picker for using a bag item in bulk. InitPartSize binds the child buttons once,
 * takes the item's stack count as the upper limit and resets the choice to 1. After that the
 * buttons keep UseNum within 1..MaxNum, and UseBtn sends the use request. Results go back to the
 * owner through the two event delegates it assigns.
 */
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using Server.Data;
using UnityEngine;

/// <summary>
/// 物品提示旁的批量使用：选数量(减、加、最大)后使用背包里的物品 DBID。
/// 使用或关闭后报告 DPSelectedItem(ID 0)，关闭按钮报告 DPCloseTipsPart。
/// 预设子节点：Num_Lbl、SubBtn、AddBtn、MaxBtn、UseBtn、CloseBtn。
/// </summary>
public class PiliangUsePart : MonoBehaviour
{
    /// <summary>
    /// 要使用的物品
    /// </summary>
    public long DBID;

    /// <summary>
    /// 打开它的提示的按钮种类
    /// </summary>
    public TipUserBtnType MBtnType;

    public DPSelectedItemEventHandler DPSelectedItem;

    public DPSelectedItemEventHandler DPCloseTipsPart;

    /// <summary>
    /// 深度跟随提示窗口的子面板
    /// </summary>
    public TMUIModulePanel.UIPanelaItem[] m_allChildUIPanel = new TMUIModulePanel.UIPanelaItem[0];

    /// <summary>
    /// 选的数量(1..MaxNum)
    /// </summary>
    public int UseNum = 1;

    /// <summary>
    /// Upper bound for UseNum; it is at least 1 even when the item is missing or its count is 0.
    /// </summary>
    public int MaxNum = 1;

    private UILabel m_NumLabel;
    /// <summary>
    /// Makes the child lookups and listener setup in BindButtons run only once per component.
    /// </summary>
    private bool m_Bound = false;

    /// <summary>
    /// 按物品的数量设好选择范围(数量回到 1)
    /// </summary>
    public void InitPartSize()
    {
        BindButtons();
        GoodsData goods = GoodsManager.GetGoodsDataByDbID(DBID, null);
        // A stack of 25 gives MaxNum 25, while a missing item or a count of 0 gives 1, so the
        // picker never offers 0.
        MaxNum = goods != null ? Mathf.Max(1, goods.GCount) : 1;
        UseNum = 1;
        RefreshNum();
    }

    /// <summary>
    /// 播放出现的动画(节点上的 UITweener)
    /// </summary>
    public void PlayTween()
    {
        UITweener[] tweens = GetComponentsInChildren<UITweener>(true);
        for (int i = 0; i < tweens.Length; i++)
        {
            // Rewinding first makes each call replay the tween from the start instead of
            // continuing one that has finished.
            tweens[i].ResetToBeginning();
            tweens[i].PlayForward();
        }
    }

    private void BindButtons()
    {
        if (m_Bound)
        {
            return;
        }
        m_Bound = true;
        Transform num = transform.Find("Num_Lbl");
        m_NumLabel = num != null ? num.GetComponent<UILabel>() : null;
        Bind("SubBtn", () => { UseNum = Mathf.Max(1, UseNum - 1); RefreshNum(); });
        Bind("AddBtn", () => { UseNum = Mathf.Min(MaxNum, UseNum + 1); RefreshNum(); });
        Bind("MaxBtn", () => { UseNum = MaxNum; RefreshNum(); });
        Bind("UseBtn", OnUse);
        Bind("CloseBtn", () =>
        {
            if (DPCloseTipsPart != null)
            {
                DPCloseTipsPart(this, new DPSelectedItemEventArgs());
            }
        });
    }

    private void Bind(string name, System.Action action)
    {
        Transform t = transform.Find(name);
        if (t != null)
        {
            // Assigning onClick replaces any earlier handler, and a missing child is skipped
            // without error.
            UIEventListener.Get(t.gameObject).onClick = delegate (GameObject go) { action(); };
        }
    }

    private void RefreshNum()
    {
        if (m_NumLabel != null)
        {
            m_NumLabel.text = UseNum.ToString();
        }
    }

    private void OnUse()
    {
        GoodsData goods = GoodsManager.GetGoodsDataByDbID(DBID, null);
        if (goods != null && UseNum > 0)
        {
            // Clamps again to the current count in case the stack shrank after InitPartSize; the
            // selection event fires even when no use request was sent.
            GameInstance.Game.SpriteUseGoods(DBID, goods.GoodsID, Mathf.Min(UseNum, goods.GCount));
        }
        if (DPSelectedItem != null)
        {
            DPSelectedItemEventArgs e = new DPSelectedItemEventArgs();
            e.ID = 0;
            DPSelectedItem(this, e);
        }
    }
}
