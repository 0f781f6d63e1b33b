using System.Collections;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// 角色模型加载完成
/// </summary>
public delegate void OnLoadRoleComplete(RoleLoaderData data, GameObject go);

/// <summary>
/// 界面角色模型加载: the body (Role/职业_性别) with the equipped weapons (Equip/资源名) and the
/// wing (Wing/翅膀ID) is put under the data's parent from the next frame on (as an asset bundle
/// arrives), made the modal's shown model, then handed to the callback. Stop before that and
/// nothing is put anywhere; a parent destroyed meanwhile stops it too.
/// </summary>
public class RoleResLoader
{
    private RoleLoaderData m_Data;
    private OnLoadRoleComplete m_OnComplete;
    private Coroutine m_Coroutine = null;
    private bool m_bStopped = false;
    private bool m_bFinished = false;
    private GameObject m_Body = null;

    public RoleResLoader(RoleLoaderData data, OnLoadRoleComplete onComplete)
    {
        m_Data = data;
        m_OnComplete = onComplete;
        if (data == null)
        {
            m_bFinished = true;
            return;
        }
        m_Coroutine = TMUIBaseManager.GetInstance().Runner.StartCoroutine(Load());
    }

    public RoleLoaderData Data
    {
        get { return m_Data; }
    }

    /// <summary>
    /// 加载好的身体, null before
    /// </summary>
    public GameObject Body
    {
        get { return m_Body; }
    }

    public bool IsFinished
    {
        get { return m_bFinished; }
    }

    /// <summary>
    /// 停止加载: a model not yet put is never put and the callback never comes.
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
        bool hadParent = m_Data.parent != null;
        yield return null;
        m_Coroutine = null;
        if (m_bStopped || (hadParent && m_Data.parent == null))
        {
            m_bStopped = true;
            yield break;
        }

        GameObject parent = m_Data.parent;
        string bodyPath = string.Format("Role/{0}_{1}", m_Data.Occupation, m_Data.RoleSex);
        GameObject body = UIHelper.LoadModel(bodyPath, parent, m_Data.scale);
        body.name = string.IsNullOrEmpty(m_Data.RoleName) ? bodyPath : m_Data.RoleName;
        body.transform.localPosition = m_Data.localPosition;
        body.transform.localEulerAngles = m_Data.localEulerAngles;
        NGUITools.AddMissingComponent<Animator>(body);
        NGUITools.AddMissingComponent<PlayRoleActions>(body);

        // 身上的武器
        if (m_Data.GoodsDataList != null)
        {
            for (int i = 0; i < m_Data.GoodsDataList.Count; i++)
            {
                GoodsData gd = m_Data.GoodsDataList[i];
                if (gd == null || gd.Using <= 0)
                {
                    continue;
                }
                GoodVO goodVO = ConfigVO<GoodVO>.Instance.GetData(gd.GoodsID);
                if (goodVO != null && !string.IsNullOrEmpty(goodVO.ResName))
                {
                    UIHelper.LoadModel("Equip/" + goodVO.ResName, body, 1f);
                }
            }
        }

        // 翅膀: the fashion wing first, else the worn one
        int wingID = m_Data.wingResID;
        if (wingID <= 0 && m_Data.MyWingData != null && m_Data.MyWingData.Using > 0)
        {
            wingID = m_Data.MyWingData.WingID;
        }
        if (wingID > 0)
        {
            UIHelper.LoadModel("Wing/" + wingID, body, 1f);
        }

        if (parent != null)
        {
            U3DUtils.ReplaceLayerInChildren(body, parent.layer);
        }
        UIHelper.SetModalTarget(m_Data.modal, body);
        m_Body = body;
        m_bFinished = true;
        if (m_OnComplete != null)
        {
            m_OnComplete(m_Data, body);
        }
    }
}
