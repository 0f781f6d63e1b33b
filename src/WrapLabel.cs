using UnityEngine;

/// <summary>
/// 两段文字: lb2 follows right after the text of lb1 on the same line (Execute after setting
/// the texts).
/// </summary>
public class WrapLabel : MonoBehaviour
{
    public UILabel lb1;
    public UILabel lb2;
    public float space = 4f;

    void Awake()
    {
        // 预制体里没有设好时, 用名为lb1, lb2的子物体上的标签
        if (lb1 == null)
        {
            lb1 = FindLabel("lb1");
        }
        if (lb2 == null)
        {
            lb2 = FindLabel("lb2");
        }
    }

    private UILabel FindLabel(string name)
    {
        Transform t = transform.Find(name);
        return t != null ? t.GetComponent<UILabel>() : null;
    }

    public void Execute()
    {
        if (lb1 == null || lb2 == null)
        {
            return;
        }
        Vector3 pos = lb1.transform.localPosition;
        lb2.transform.localPosition = new Vector3(pos.x + lb1.width + space, pos.y, pos.z);
    }
}
