using System.Collections;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 坐骑模型加载完成
/// </summary>
public delegate void OnLoadHorseComplete(HorseLoadData data, GameObject go);

/// <summary>
/// 坐骑模型加载: the mount (Mount/坐骑ID) arrives on the next frame, in the rider's layer, and is
/// handed to the callback, which puts it and seats the rider. Stop before that and nothing comes;
/// a rider destroyed meanwhile stops it too.
/// </summary>
public class HorseResLoader
{
    private HorseLoadData m_Data;
    private OnLoadHorseComplete m_OnComplete;
    private Coroutine m_Coroutine = null;
    private bool m_bStopped = false;
    private bool m_bFinished = false;

    public HorseResLoader(HorseLoadData data, OnLoadHorseComplete onComplete)
    {
        m_Data = data;
        m_OnComplete = onComplete;
        if (data == null || data.ShowMountID <= 0)
        {
            m_bFinished = true;
            return;
        }
        m_Coroutine = TMUIBaseManager.GetInstance().Runner.StartCoroutine(Load());
    }

    public bool IsFinished
    {
        get { return m_bFinished; }
    }

    /// <summary>
    /// 停止加载: the mount not yet loaded never comes.
    /// </summary>
    public void Stop()
    {
        if (m_bFinished || m_bStopped)
        {
            return;
        }
        m_bStopped = true;
        if (m_Coroutine != null)
        {
            TMUIBaseManager.GetInstance().Runner.StopCoroutine(m_Coroutine);
            m_Coroutine = null;
        }
    }

    private IEnumerator Load()
    {
        bool hadLeader = m_Data.leader != null;
        yield return null;
        m_Coroutine = null;
        if (m_bStopped || (hadLeader && m_Data.leader == null))
        {
            m_bStopped = true;
            yield break;
        }
        GameObject go = UIHelper.LoadModel("Mount/" + m_Data.ShowMountID, null, 1f);
        go.name = "Mount_" + m_Data.ShowMountID;
        NGUITools.AddMissingComponent<Animator>(go);
        if (m_Data.leader != null)
        {
            U3DUtils.ReplaceLayerInChildren(go, m_Data.leader.layer);
        }
        m_bFinished = true;
        if (m_OnComplete != null)
        {
            m_OnComplete(m_Data, go);
        }
    }
}
