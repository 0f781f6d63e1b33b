/*
 * Adapts the shared rank window to the ShengWang list and shows a shield model for the selected
 * role in place of the character and wing models. The role's "level|star" ShieldData goes into a
 * ShieldData object, which starts an asynchronous ShieldResLoader. Its callback then parents,
 * registers and places the loaded object. Close clears that model and fires a one-shot OnClosed
 * handler.
 */
using System;
using Server.Data;
using UnityEngine;
using AldaRix.GameEngine.Logic;

public class RankShengWangUILogic : RankUILogic
{
    /// <summary>
    /// Called once from Close and then cleared, so a handler fires at most once per assignment.
    /// </summary>
    public System.Action OnClosed;
    /// <summary>
    /// The loaded shield and all of its children are moved onto this layer.
    /// </summary>
    private string _DefaultLayerName = "UIRole";
    public RankShengWangUILogic()
    {
    }

    public override AldaRix.UIEngine.E_UIWindows_Type UIWinowsType()
    {
        return AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_RankShengWang;
    }

    protected override void RefreshShowModel(RoleData4Selector _data)
    {


        renWuModalShow.gameObject.SetActive(false);
        chiBangModalShow.gameObject.SetActive(false);
        shengHuiModalShow.gameObject.SetActive(true);

        if (null != shengHuiModalShow)
        {
            shengHuiModalShow.ClearAllChildren();

            // len keeps the original count while i counts down, so len - i visits 0, 1, 2 for
            // three children. Unity defers Destroy, so the indices stay valid during the loop.
            for (int i = shengHuiModalShow.transform.childCount, len = i; i > 0; i--)
            {
                GameObject.Destroy(shengHuiModalShow.transform.GetChild(len - i).gameObject);
            }
            ShieldLoaderData shieldLoaderData = new ShieldLoaderData();
            ShieldData shieldData = new ShieldData();
            if (_data.ShieldData != null && _data.ShieldData != string.Empty)
            {
                // For "5|3", Level becomes 5 and Star becomes 3. With fewer than two parts both
                // keep their defaults, and a part that fails to parse sets its field to 0.
                string[] shieldSplitArray = _data.ShieldData.Split(new char[] { '|' });
                if (null != shieldSplitArray && shieldSplitArray.Length > 1)
                {
                    Int32.TryParse(shieldSplitArray[0], out shieldData.Level);
                    Int32.TryParse(shieldSplitArray[1], out shieldData.Star);
                }
            }
            shieldData.IsEquip = true;
            shieldData.IsOpen = true;
            // The loader is created only if InitLoaderData accepts the data.
            if (shieldLoaderData.InitLoaderData(shieldData))
            {
                shieldLoaderData.parent = shengHuiModalShow.gameObject;
                // The object is not stored; the result arrives through
                // OnShiekdLoadCompleteCurrent.
                new ShieldResLoader(shieldLoaderData, OnShiekdLoadCompleteCurrent);
            }
             
        }
    }

    private void OnShiekdLoadCompleteCurrent(ShieldLoaderData data, GameObject go)
    {
        // A null or destroyed object from the loader is ignored.
        if (!go)
        {
            return;
        }
        if (data != null && shengHuiModalShow)
        {
            U3DUtils.AddChild(UISceneManager.Instance.SceneRoot, go, false, false);

            UISceneManager.Instance.RoleModel = go;
            // Adding it to ChildGameObjectList lets ClearAllChildren remove it on the next refresh
            // or on Close.
            shengHuiModalShow.ChildGameObjectList.Add(go);
            shengHuiModalShow._Target = go;
        }
        else
        {
            // If there is no loader data or the display has gone, the object is destroyed.
            NGUITools.Destroy(go);
            return;
        }
        U3DUtils.ReplaceLayerInChildren(go, LayerMask.NameToLayer(_DefaultLayerName), null);
        // The object is placed at a fixed position, scaled by five and turned 180 degrees about Y.
        go.transform.localPosition = new Vector3(-2.5F, 6.0F, -14.4F);
        go.transform.localScale = new Vector3(5F, 5F, 5F);
        go.transform.localRotation = Quaternion.Euler(new Vector3(0f, 180f, 0f));
       
    }

    protected override string GetRefreshRuleStr()
    {
        return TMLocalization.Get("STR_SHENGHUIPAIXINGBANGSHI6617");
    }

    protected override string GetItemContentTitle(Server.Data.PaiHangItemData data)
    {
        return TMLocalization.Get("STR_SHENGHUI6618");
    }

    protected override string GetItemContent(PaiHangItemData data)
    {
        if (data.ShieldData != null && data.ShieldData != string.Empty)
        {
            // This is the same split as in RefreshShowModel. "5|3" passes the strings "5" and "3"
            // to the format; otherwise Val1 is shown.
            string[] shieldSplitArray = data.ShieldData.Split(new char[] { '|' });
            if (null != shieldSplitArray && shieldSplitArray.Length > 1)
            {
                return string.Format(TMLocalization.Get("STR_JIEXING5634"), shieldSplitArray[0], shieldSplitArray[1]);
            }
        }
        return data.Val1.ToString();
    }

    protected override void RequestRankData()
    {
        ITopListUI.instance.GetRankListByType(ITopListUI.RankType.ShengWang);
    }

    protected override void SortListItem(PaiHangData data)
    {

    }

    public override void Close()
    {
        // The base close runs first, then the handler, then the shield model is cleared.
        base.Close();
        if (null != OnClosed)
        {
            OnClosed();
        }
        shengHuiModalShow.ClearAllChildren();
        OnClosed = null;
    }
}
