/*
 * Keeps a fixed set of item objects and maps them onto a window of the data list: item i shows
 * data[StepOffset + i] and is hidden past the end. Init must run first, since it collects the
 * items, stores the data and jumps to the start index. OffsetStep either jumps at once or starts
 * an animation that Update moves forward every frame; the items are refilled only when the
 * animation ends. While a move is running, further OffsetStep calls are ignored.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 循环展示: a few item objects (the children of its Items child, else its own children other
/// than PointGroup) show the data from StepOffset on, one step apart along Arrow. OffsetStep
/// moves the shown data by steps, optionally over moveTime; after each move updateItemDelegate
/// refills the items and NotifyUpdateAction is called.
/// </summary>
public class WrapComponent : MonoBehaviour
{
    public enum Arrow
    {
        X,
        Y,
    }

    public Action<GameObject, object> updateItemDelegate;
    public Action<bool> MovingStateChange;
    public Action NotifyUpdateAction;
    public Camera UICamera;

    private Arrow m_Arrow = Arrow.Y;
    private List<object> m_Data = new List<object>();
    private List<GameObject> m_Items = new List<GameObject>();
    private float m_fSpace = 50f;
    private float m_fMoveTime = 0.6f;
    private int m_nStepOffset = 0;
    private bool m_bMoving = false;
    private float m_fMoveElapsed = 0f;
    private int m_nMoveFrom = 0;

    public int StepOffset
    {
        get { return m_nStepOffset; }
    }

    public bool MovingState
    {
        get { return m_bMoving; }
    }

    public bool IsMax
    {
        // With empty data, Count - 1 is -1, so IsMax and IsMin are both true.
        get { return m_nStepOffset >= m_Data.Count - 1; }
    }

    public bool IsMin
    {
        get { return m_nStepOffset <= 0; }
    }

    public void Init(Arrow arrow, List<object> data, float space, float moveTime, int startIndex)
    {
        m_Arrow = arrow;
        // Null data becomes an empty list, so later lookups never see null.
        m_Data = data != null ? data : new List<object>();
        m_fSpace = space;
        m_fMoveTime = moveTime;
        m_Items.Clear();
        Transform root = transform.Find("Items");
        Transform parent = root != null ? root : transform;
        // Items follow the child order; item i is placed at i times space.
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if (child.name != "PointGroup")
            {
                m_Items.Add(child.gameObject);
            }
        }
        m_bMoving = false;
        // This jumps straight to the clamped start index and refills the items without animation.
        SetOffsetStep(startIndex);
    }

    public object GetDataByIdx(int index)
    {
        if (index < 0 || index >= m_Data.Count)
        {
            return null;
        }
        return m_Data[index];
    }

    /// <summary>
    /// 直接显示到 index
    /// </summary>
    public void SetOffsetStep(int index)
    {
        // For example, with 5 data entries, index 9 becomes 4 and index -2 becomes 0.
        m_nStepOffset = ClampIndex(index);
        Refresh(0f);
    }

    /// <summary>
    /// 移动 step 步 (negative: back); with animate the move takes moveTime.
    /// </summary>
    public void OffsetStep(int step, bool animate = true)
    {
        if (m_bMoving)
        {
            return;
        }
        // At either end, a step that points further out clamps to the current offset and returns
        // without any callback.
        int target = ClampIndex(m_nStepOffset + step);
        if (target == m_nStepOffset)
        {
            return;
        }
        // A moveTime of zero or less jumps at once, which also avoids dividing by zero in Update.
        if (!animate || m_fMoveTime <= 0f)
        {
            m_nStepOffset = target;
            Refresh(0f);
            return;
        }
        // StepOffset already reports the target during the animation; m_nMoveFrom keeps the old
        // offset for the slide.
        m_nMoveFrom = m_nStepOffset;
        m_nStepOffset = target;
        m_fMoveElapsed = 0f;
        m_bMoving = true;
        if (MovingStateChange != null)
        {
            MovingStateChange(true);
        }
    }

    void Update()
    {
        if (!m_bMoving)
        {
            return;
        }
        m_fMoveElapsed += Time.deltaTime;
        // Moving from offset 2 to 3 with space 50: t = 0 gives shift 1, so item 0 sits at 50; t =
        // 0.5 gives 25; t = 1 gives 0.
        float t = Mathf.Clamp01(m_fMoveElapsed / m_fMoveTime);
        // 移动中: the items slide from the old offset toward the new one
        PlaceItems((m_nStepOffset - m_nMoveFrom) * (1f - t));
        if (t >= 1f)
        {
            // Refresh refills the items for the new offset and calls NotifyUpdateAction, and only
            // then is MovingStateChange(false) raised.
            m_bMoving = false;
            Refresh(0f);
            if (MovingStateChange != null)
            {
                MovingStateChange(false);
            }
        }
    }

    private int ClampIndex(int index)
    {
        // Empty data clamps every index to 0.
        if (m_Data.Count == 0)
        {
            return 0;
        }
        return Mathf.Clamp(index, 0, m_Data.Count - 1);
    }

    private void Refresh(float shift)
    {
        PlaceItems(shift);
        for (int i = 0; i < m_Items.Count; i++)
        {
            // With 3 items, 5 data entries and offset 4, item 0 shows data[4], and items 1 and 2
            // are hidden.
            object data = GetDataByIdx(m_nStepOffset + i);
            m_Items[i].SetActive(data != null);
            // The delegate runs only for visible items; without a delegate, their content is left
            // as it was.
            if (data != null && updateItemDelegate != null)
            {
                updateItemDelegate(m_Items[i], data);
            }
        }
        if (NotifyUpdateAction != null)
        {
            NotifyUpdateAction();
        }
    }

    private void PlaceItems(float shift)
    {
        for (int i = 0; i < m_Items.Count; i++)
        {
            // With i = 2, shift 0 and space 50, the offset is 100 on the chosen axis; the other
            // two axes, z included, are set to 0.
            float offset = (i + shift) * m_fSpace;
            m_Items[i].transform.localPosition = m_Arrow == Arrow.X ? new Vector3(offset, 0f, 0f) : new Vector3(0f, offset, 0f);
        }
    }
}
