/*
 * A skip control. In Start it hooks a click handler to the child named SkipBtnName or, if that
 * child is missing, to the object itself. Each click is reported through DPSelectedItem with
 * IDType 0.
 */
using AldaRix.GameFramework.Logic;
using UnityEngine;

/// <summary>
/// 跳过窗口(剧情动画上的"跳过")：点击时报告 IDType 0，由窗口的主人关闭窗口并销毁动画
/// </summary>
public class SkipPart : MonoBehaviour
{
    /// <summary>
    /// 预设里跳过按钮的名字
    /// </summary>
    public const string SkipBtnName = "SkipBtn";

    public DPSelectedItemEventHandler DPSelectedItem;

    private void Start()
    {
        GameObject btn = null;
        Transform t = transform.Find(SkipBtnName);
        if (t != null)
        {
            btn = t.gameObject;
        }
        else
        {
            // 没有预设时整块区域都可以点
            btn = gameObject;
            if (btn.GetComponent<Collider>() == null)
            {
                BoxCollider box = btn.AddComponent<BoxCollider>();
                // Without a collider the object would receive no clicks, so one is added with a
                // fixed 1334 by 750 size and zero depth.
                box.size = new Vector3(1334f, 750f, 0f);
            }
        }
        // Assigning onClick replaces any click handler already set on that listener.
        UIEventListener.Get(btn).onClick = OnSkipClick;
    }

    private void OnSkipClick(GameObject go)
    {
        // With no subscriber, a click does nothing.
        if (DPSelectedItem != null)
        {
            DPSelectedItemEventArgs e = new DPSelectedItemEventArgs();
            e.IDType = 0;
            DPSelectedItem(this, e);
        }
    }
}
