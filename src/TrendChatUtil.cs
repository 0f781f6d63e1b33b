using UnityEngine;

/// <summary>
/// 趋势图(雷达图)的多边形: SetChatData 给出各顶点 (界面坐标), 组件按这些点画出图形.
/// </summary>
public class TrendChatUtil : MonoBehaviour
{
    /// <summary>
    /// 顶点的最小比例: 不为0的点至少画到这个比例, 图形才看得见
    /// </summary>
    public float BaseValue = 0.1f;

    private Vector3[] m_Points = new Vector3[0];

    public Vector3[] ChatData
    {
        get { return m_Points; }
    }

    public void SetChatData(Vector3[] points)
    {
        m_Points = null != points ? (Vector3[])points.Clone() : new Vector3[0];
    }
}
