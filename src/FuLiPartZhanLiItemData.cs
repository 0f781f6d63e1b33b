/*
 * Holds one entry's config ID and gain state and sorts entries: Gained entries go last, other
 * states go in ascending enum order, and equal states are ordered by the needZhanli of their
 * FuLiZhanLiVO config rows.
 */
using UnityEngine;
using AldaRix.UIEngine;

public class FuLiPartZhanLiItemData : System.IComparable
{
    /// <summary>
    /// -1 marks no ID; GetStaticData with no argument then looks up ID -1.
    /// </summary>
    public int ID = -1;

    public FuLiPartZhanLiGainState mZhanLiItemGainStates = FuLiPartZhanLiGainState.CanNotGain;

    public FuLiPartZhanLiItemData() { }

    /// <summary>
    /// Passing an ID other than -1 also stores it in ID, so the lookup doubles as assignment; -1
    /// reads the stored ID.
    /// </summary>
    public FuLiZhanLiVO GetStaticData(int id = -1)
    {
        if (id == -1)
            id = ID;
        else
            ID = id;
        return ConfigVO<FuLiZhanLiVO>.Instance.GetData(id);
    }
    public int CompareTo(object obj)
    {
        FuLiPartZhanLiItemData p = obj as FuLiPartZhanLiItemData;
        FuLiZhanLiVO pInfo = GetStaticData();
        FuLiZhanLiVO objInfo = p.GetStaticData();

        // Example: this entry CanNotGain against another that is Gained returns -1, so the Gained
        // one sorts after.
        if (mZhanLiItemGainStates > p.mZhanLiItemGainStates)
        {
            if (p.mZhanLiItemGainStates == FuLiPartZhanLiGainState.Gained)
                return -1;
            return 1;
        }
        else if (mZhanLiItemGainStates < p.mZhanLiItemGainStates)
        {
            if (p.mZhanLiItemGainStates == FuLiPartZhanLiGainState.Gained)
                return -1;
            else if (mZhanLiItemGainStates == FuLiPartZhanLiGainState.Gained)
                return 1;
            else
                return -1;
        }

        // A tie in needZhanli compares as equal.
        if (pInfo.needZhanli < objInfo.needZhanli)
            return -1;
        else if (pInfo.needZhanli > objInfo.needZhanli)
            return 1;
        else
            return 0;
    }
}
