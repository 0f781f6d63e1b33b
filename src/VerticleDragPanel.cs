/*
 * Turns vertical drags on a set of DragItem objects into rotation of a circle about its z axis,
 * then snaps it with a TweenRotation. The item callbacks only record a state and the latest delta,
 * and Update does the work each frame. A drag start stores the current angle, and each drag frame
 * eases toward that angle minus delta.y / rate, clamped to MinAngle..MaxAngle. A drag end starts
 * the snap tween toward a multiple of DragUnitAngel and reports its target through dragEndBack.
 * Init and Clear switch the items' colliders and callbacks on and off together.
 */
using System;
using UnityEngine;
public class VerticleDragPanel : MonoBehaviour
{
    /// <summary>
    /// Wires only the callbacks; unlike Init it does not enable the item's colliders.
    /// </summary>
    public void AddItem(DragItem item)
    {
        item.OnDragBack = DragingPanel;
        item.OnDragStartBack = DragStartPanel;
        item.OnDragEndBack = DragEndPanel;
    }
    public enum PanelState
    {
        None,
        DragStart,
        Draging,
        DragEnd
    }

    public Transform circle;
    public TweenRotation circlRota;

    /// <summary>
    /// Items wired by Init and unwired by Clear; null entries are skipped.
    /// </summary>
    public DragItem[] dragItem;
    public Transform centerTrans;

    public PanelState panelState = PanelState.None;
    /// <summary>
    /// Latest drag delta from an item, used once by the next Update in the Draging state and then
    /// zeroed.
    /// </summary>
    private Vector2 delta = Vector2.zero;

    public int DragUnitAngel = 25;
    public int MinAngle = 280;
    public int MaxAngle = 430;
    private Vector3 lastAngel = Vector3.zero;
    private Vector3 targetTweenRota = Vector3.zero;
    /// <summary>
    /// Degrees per second used for the snap tween's duration.
    /// </summary>
    private float moveSpeed = 50f;

    /// <summary>
    /// Drag distance per degree: a delta.y of 10 with rate 2 turns the circle 5 degrees.
    /// </summary>
    public float rate = 2.0f;

    public bool canDrag = true;

    private bool isDragStart = false;
    private bool isDragEnd = false;

    /// <summary>
    /// Receives the snap target when the snap tween starts, not when it finishes.
    /// </summary>
    public Action<Vector3> dragEndBack;

    private void Awake()
    {
        Init();
    }
    #region DragEvent

    private void DragStartPanel()
    {
        panelState = PanelState.DragStart;
        isDragStart = true;
        isDragEnd = false;
    }

    private void DragingPanel(Vector2 delta)
    {
        panelState = PanelState.Draging;
        this.delta = delta;
        isDragStart = false;
        isDragEnd = false;
    }

    private void DragEndPanel()
    {
        panelState = PanelState.DragEnd;
        isDragStart = false;
        isDragEnd = true;

    }



    #endregion

    #region Init

    public void Init()
    {
        if (dragItem != null)
        {
            for (int i = 0, max = dragItem.Length; i < max; i++)
            {
                DragItem item = dragItem[i];
                if (item != null)
                {
                    BoxCollider boxCol = item.GetComponent<BoxCollider>();
                    if (boxCol != null)
                        boxCol.enabled = true;
                    UIDragScrollView dragSCV = item.GetComponentInChildren<UIDragScrollView>();
                    if (dragSCV != null)
                    {
                        BoxCollider colChild = dragSCV.GetComponent<BoxCollider>();
                        if (colChild != null)
                            colChild.enabled = true;
                    }
                    item.OnDragBack = DragingPanel;
                    item.OnDragStartBack = DragStartPanel;
                    item.OnDragEndBack = DragEndPanel;
                }
            }
        }
    }

    public void Clear()
    {
        if (dragItem != null)
        {
            for (int i = 0, max = dragItem.Length; i < max; i++)
            {
                DragItem item = dragItem[i];
                if (item != null)
                {
                    BoxCollider boxCol = item.GetComponent<BoxCollider>();
                    if (boxCol != null)
                        boxCol.enabled = false;

                    UIDragScrollView dragSCV = item.GetComponentInChildren<UIDragScrollView>();
                    if (dragSCV != null)
                    {
                        BoxCollider colChild = dragSCV.GetComponent<BoxCollider>();
                        if (colChild != null)
                            colChild.enabled = false;
                    }
                    item.OnDragBack = null;
                    item.OnDragStartBack = null;
                    item.OnDragEndBack = null;
                }
            }
        }
    }
    #endregion

    #region 平移动画
    /// <summary>
    /// Tweens from the circle's current rotation to targetAngle; SetTarget below sets the angle at
    /// once with no tween.
    /// </summary>
    public void MoveToTarget(Vector3 targetAngle, float duration = 0.2f, EventDelegate.Callback callBack = null)
    {
        circlRota.from = circle.localRotation.eulerAngles;
        circlRota.to = targetAngle;
        circlRota.duration = duration;
        circlRota.enabled = true;
        // Each call adds a one-shot finished callback to the tween, removed once it has run.
        EventDelegate.Add(circlRota.onFinished, callBack, true);
        circlRota.PlayForward();
    }

    public void SetTarget(Vector3 targetAngle)
    {
        circle.localEulerAngles = targetAngle;
    }

    // Maps a euler z below MinAngle to z + 360 when that lies nearer the MinAngle..MaxAngle range.
    private float UnwrapAngle(float z)
    {
        // With MinAngle 280 and MaxAngle 430, a z of 30 gives 30 + 360 - 430 = -40, below 280 - 30
        // = 250, so it becomes 390; a z of 200 gives 130, not below 80, so it stays 200.
        return (z < MinAngle && z + 360f - MaxAngle < MinAngle - z) ? z + 360f : z;
    }
    #endregion

    private void Update()
    {     
        // While dragging is off, recorded states are not handled; a pending state waits until
        // canDrag is true again.
        if (canDrag==false)        
            return;
        switch (panelState)
        {
        case PanelState.None:
            break;

        case PanelState.DragStart:
            // Stopping the tween keeps a running snap from fighting the drag.
            circlRota.enabled = false;
            lastAngel = circle.localRotation.eulerAngles;
            break;

        case PanelState.Draging:
            circlRota.enabled = false;
            float deltaAngel = delta.y / rate;
            // Zeroing the delta means later Draging frames with no new drag event add no more
            // rotation; they only keep easing toward the stored angle.
            delta = Vector2.zero;

            lastAngel.z = UnwrapAngle(lastAngel.z);
            Vector3 targetAngel = lastAngel - new Vector3(0, 0, deltaAngel);

            Vector3 curAngl = circle.localEulerAngles;
            curAngl.z = UnwrapAngle(curAngl.z);
            // SpringLerp moves part of the way each frame, so the circle trails the finger
            // smoothly.
            Vector3 tarAngl = NGUIMath.SpringLerp(curAngl, targetAngel, 10, Time.deltaTime);
            // Clamping works on euler z unwrapped past 360, so a MaxAngle above
            // 360 can be reached here.
            tarAngl.z = (tarAngl.z < MinAngle) ? MinAngle : tarAngl.z;
            tarAngl.z = (tarAngl.z > MaxAngle) ? MaxAngle : tarAngl.z;
            circle.localEulerAngles = tarAngl;

            // The clamped result becomes the base for the next drag delta, so drags past a limit
            // don't build up hidden rotation.
            lastAngel = tarAngl;

            break;

        case PanelState.DragEnd:
            lastAngel = circle.localEulerAngles;
            lastAngel.z = UnwrapAngle(lastAngel.z);

            float restAngel = 0;
            // Snaps to the nearest multiple of DragUnitAngel not below MinAngle, for example 310 % 25 = 10, which is
            // at most 12 (integer half), so the wheel goes back to 300; at 315 the remainder 15
            // sends it on to 325.
            restAngel = lastAngel.z % DragUnitAngel;

            circlRota.from = lastAngel;
            // The second condition stops a snap below MinAngle; with MinAngle 280 a z of 281 has
            // remainder 6, and 281 - 6 = 275 is below 280, so the circle goes up to 300.
            if (restAngel > (DragUnitAngel / 2) || (restAngel > 0 && lastAngel.z - restAngel < MinAngle))
            {
                circlRota.to = lastAngel + new Vector3(0, 0, (DragUnitAngel - restAngel));
            }
            else if (restAngel > 0)
            {
                circlRota.to = lastAngel - new Vector3(0, 0, restAngel);
            }
            else if (restAngel < -(DragUnitAngel / 2))
            {
                circlRota.to = lastAngel - new Vector3(0, 0, (DragUnitAngel + restAngel));
            }
            else if (restAngel < 0)
            {
                circlRota.to = lastAngel + new Vector3(0, 0, -restAngel);
            }
            else
                circlRota.to = lastAngel;
            // The duration follows the snap distance in the upward case; a remainder of 10 gives
            // (25 - 10) / 50 = 0.3 seconds.
            circlRota.duration = (DragUnitAngel - restAngel) / moveSpeed;
            circlRota.enabled = true;
            circlRota.PlayForward();
            if (dragEndBack != null)
                dragEndBack(circlRota.to);
            // Going back to None makes the snap start only once per drag end.
            panelState = PanelState.None;

            break;
        default:
            break;
        }
    }

}
