using AldaRix.GameEngine.Logic;
using UnityEngine;

/// <summary>
/// 盾牌模型加载完成
/// </summary>
public delegate void OnLoadShieldComplete(ShieldLoaderData data, GameObject go);

/// <summary>
/// 盾牌(圣徽)模型加载: the model of the data's asset, in its parent's layer, handed to the
/// callback, which puts it (without a callback it goes under the parent).
/// </summary>
public class ShieldResLoader
{
    private ShieldLoaderData m_Data;
    private GameObject m_Object = null;

    public ShieldResLoader(ShieldLoaderData data, OnLoadShieldComplete onComplete)
    {
        m_Data = data;
        if (data == null || string.IsNullOrEmpty(data.assetName))
        {
            if (onComplete != null)
            {
                onComplete(data, null);
            }
            return;
        }
        GameObject go = UIHelper.LoadModel(data.assetName, onComplete == null ? data.parent : null, 1f);
        go.name = data.assetName.Substring(data.assetName.LastIndexOf('/') + 1);
        if (data.parent != null)
        {
            U3DUtils.ReplaceLayerInChildren(go, data.parent.layer);
        }
        m_Object = go;
        if (onComplete != null)
        {
            onComplete(data, go);
        }
    }

    public GameObject ShieldObject
    {
        get { return m_Object; }
    }
}
