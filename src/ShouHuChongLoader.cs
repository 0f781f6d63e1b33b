/*
 * Loads the 3D model for the ShouHuChongGoodsData item and hands it to Complete. Start runs
 * StartDownload as a coroutine and passes CoroutineException alongside it; that method reports
 * null to Complete and removes this component. When there is no item, the item's Using is 0 or
 * less, or no 3D resource name is found, Complete gets null at once. Otherwise the asset manager
 * receives Complete as its callback for the instantiated object, and the component removes itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AldaRix.GameEngine.Logic;

using System;

/// <summary>
/// 守护宠loader
/// </summary>
public class ShouHuChongLoader : TTMonoBehaviour
{
    const bool OpenOrCloseCache = false;
    public bool isCache;
    public AldaRix.GameEngine.Logic.ItemCategories Categoriy = AldaRix.GameEngine.Logic.ItemCategories.ChongWu;
    public int ToLayer = -1;
    public Server.Data.GoodsData ShouHuChongGoodsData;
    public float Scale = 1.0f;
    public AldaRix.GameEngine.Logic.ItemCategories ItemCategories = AldaRix.GameEngine.Logic.ItemCategories.ShouHuChong;
    
    public string EmptyName;
    public int Occupation;


    public Action<UnityEngine.GameObject> Complete;
    public AssetbundleLoaderComplete SpecialGameObjectsComplete;

    /// <summary>
    /// 是否替换子节点
    /// </summary>
    public bool ReplaceChildLayer;
    public bool HideGameEffect;

    public string LoaderURL
    {
        get
        {
            string loaderURL = string.Empty;
            // This follows the same rule as StartDownload: without an item in use the URL is
            // empty. For example, an item in use with ResName "X" gives WebPath("Equip/X").
            if (null == ShouHuChongGoodsData || ShouHuChongGoodsData.Using <= 0)
            {
                return loaderURL;
            }
            string name = string.Empty;
            GoodVO equipXmlNode = ConfigGoods.GetGoodsXmlNodeByID(ShouHuChongGoodsData.GoodsID);
            if (equipXmlNode != null)
            {
                name = equipXmlNode.ResName;
            }
            if (!string.IsNullOrEmpty(name))
            {
                loaderURL = AldaRix.GameEngine.Logic.PathUtils.WebPath(string.Format("Equip/{0}", name));
            }
            return loaderURL;
        }
    }


    private void CoroutineException()
    {
        if (null != Complete)
        {
            Complete(null);
        }
        // Destroy(this) removes only this loader component, and the GameObject stays.
        Destroy(this);
    }

    private void Start()
    {
        this.StartCoroutine<bool>(StartDownload(), CoroutineException);
    }

    System.Collections.IEnumerator StartDownload()
    {
        isCache = false;
        GameObject go = null;

        if (null == ShouHuChongGoodsData || ShouHuChongGoodsData.Using <= 0)
        {
            if (null != Complete)
            {
                Complete(go);
            }
            yield break;
        }
        string resName = GoodVOLogic.GetGoods3DResNameByID(ShouHuChongGoodsData.GoodsID);
        if (string.IsNullOrEmpty(resName))
        {
            if (null != Complete)
            {
                Complete(go);
            }
            yield break;
        }
        string assetID = MuAssetManager.GetBundleID("Equip", resName);

        // Complete is handed straight to the asset manager, so the instantiated object reaches the
        // caller through that callback and not through go.
        MuAssetManager.Instance.BeginInstantiate(assetID, Complete, CacheType.NotCache, CacheType.CacheAutoRelease,CacheType.NotCache);


        // go is never assigned here, so this block does not run.
        if (go != null)
        {
            if (ReplaceChildLayer)
            {
                U3DUtils.ReplaceLayerInChildren(go, ToLayer, null);
            }
        }
        if (null != Complete && go != null)
        {
            Complete(go);
        }
        // The loader removes itself right after starting the instantiate, without waiting for
        // Complete to run.
        Destroy(this);
    }

}
