using System;
using AldaRix.Common;
using UnityEngine;

/// <summary>
/// 副本圆盘: the dungeon items stand round the ring (waiHuan) angleStep apart; an item is in
/// front when the ring's z angle plus its ItemAngle is FuBenItem.CenterAngle. SetRotateAngle
/// turns the ring to bring an item to the front over rotateTime.
/// </summary>
public class RotateList : MonoBehaviour
{
    public static RotateList Instance = null;

    public Transform waiHuan;
    public float radius = 400f;
    public int angleStep = 30;
    public float rotateTime = 0.3f;

    /// <summary>
    /// 正在转动
    /// </summary>
    public bool isClickRotate = false;

    private float m_fFromAngle = 0f;
    private float m_fToAngle = 0f;
    private float m_fElapsed = 0f;
    private Action m_OnRotated = null;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    /// <summary>
    /// 摆放副本: item i at angle CenterAngle + i * angleStep, the ring turned so that item
    /// focusIndex is in front.
    /// </summary>
    public void SetItemPosition(ListView<GameObject> items, int focusIndex)
    {
        if (items == null || items.Count == 0)
        {
            return;
        }
        if (waiHuan == null && items[0] != null)
        {
            waiHuan = items[0].transform.parent;
        }
        for (int i = 0; i < items.Count; i++)
        {
            GameObject item = items[i];
            if (item == null)
            {
                continue;
            }
            int itemAngle = FuBenItem.CenterAngle + i * angleStep;
            float rad = itemAngle * Mathf.Deg2Rad;
            item.transform.localPosition = new Vector3(Mathf.Cos(rad) * radius, Mathf.Sin(rad) * radius, 0f);
            FuBenItem fubenItem = item.GetComponentInChildren<FuBenItem>();
            if (fubenItem != null)
            {
                fubenItem.ItemAngle = itemAngle;
            }
        }
        int focus = Mathf.Clamp(focusIndex, 0, items.Count - 1);
        isClickRotate = false;
        m_OnRotated = null;
        SetRingAngle(-focus * angleStep);
    }

    /// <summary>
    /// 转到前面: turns the ring until the item of itemAngle is in front, then calls onRotated.
    /// </summary>
    public void SetRotateAngle(int itemAngle, Action onRotated)
    {
        if (waiHuan == null)
        {
            if (onRotated != null)
            {
                onRotated();
            }
            return;
        }
        m_fFromAngle = NormalizeAngle(waiHuan.localEulerAngles.z);
        m_fToAngle = NormalizeAngle(FuBenItem.CenterAngle - itemAngle);
        m_fElapsed = 0f;
        m_OnRotated = onRotated;
        isClickRotate = true;
    }

    void Update()
    {
        if (!isClickRotate)
        {
            return;
        }
        m_fElapsed += Time.deltaTime;
        float t = rotateTime > 0f ? Mathf.Clamp01(m_fElapsed / rotateTime) : 1f;
        SetRingAngle(Mathf.Lerp(m_fFromAngle, m_fToAngle, t));
        if (t >= 1f)
        {
            isClickRotate = false;
            Action act = m_OnRotated;
            m_OnRotated = null;
            if (act != null)
            {
                act();
            }
        }
    }

    private void SetRingAngle(float angle)
    {
        if (waiHuan != null)
        {
            waiHuan.localEulerAngles = new Vector3(0f, 0f, angle);
        }
    }

    /// <summary>
    /// -180..180
    /// </summary>
    private static float NormalizeAngle(float angle)
    {
        angle = angle % 360f;
        if (angle > 180f)
        {
            angle -= 360f;
        }
        else if (angle < -180f)
        {
            angle += 360f;
        }
        return angle;
    }
}
