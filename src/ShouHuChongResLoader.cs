using AldaRix.GameEngine.Logic;
using UnityEngine;

/// <summary>
/// 守护宠模型加载完成
/// </summary>
public delegate void OnLoadShouHuChongComplete(ShouHuChongLoadData data, GameObject go);

/// <summary>
/// 守护宠(精灵)模型加载: the pet's 3D model (Equip/三维资源名 of its goods) at its scale, in its
/// parent's layer, with its effects off when game effects are hidden; the callback puts it
/// (without a callback it goes under the parent). A goods without a model gives null.
/// </summary>
public class ShouHuChongResLoader
{
    private GameObject m_Object = null;

    public ShouHuChongResLoader(ShouHuChongLoadData data, OnLoadShouHuChongComplete onComplete)
    {
        string resName = (data != null && data.data != null) ? GoodVOLogic.GetGoods3DResNameByID(data.data.GoodsID) : string.Empty;
        if (string.IsNullOrEmpty(resName))
        {
            if (onComplete != null)
            {
                onComplete(data, null);
            }
            return;
        }
        resName = resName.Replace(".unity3d", string.Empty);
        GameObject go = UIHelper.LoadModel("Equip/" + resName, onComplete == null ? data.parent : null, data.petScale);
        go.name = resName;
        NGUITools.AddMissingComponent<Animator>(go);
        if (data.parent != null)
        {
            U3DUtils.ReplaceLayerInChildren(go, data.parent.layer);
        }
        if (data.HideGameEffect)
        {
            ParticleSystem[] particles = go.GetComponentsInChildren<ParticleSystem>(true);
            for (int i = 0; i < particles.Length; i++)
            {
                particles[i].gameObject.SetActive(false);
            }
        }
        m_Object = go;
        if (onComplete != null)
        {
            onComplete(data, go);
        }
    }

    public GameObject PetObject
    {
        get { return m_Object; }
    }
}
