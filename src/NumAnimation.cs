/*
 * Animates one rolling value: a vertical strip is tweened so that value n sits at y = n × 31, and
 * y 310 (ten steps) marks a full turn back to 0. SetTarget starts a roll, or queues the value
 * while one is running. Update feeds queued values one at a time after each roll ends.
 * OnRollCompleted, registered on the tween's finish event in Awake, records the reached value and
 * handles the wrap-around.
 */
using AldaRix.GameEngine.Network;
using UnityEngine;
using System.Collections.Generic;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework;
using System;
public class NumAnimation : MonoBehaviour
{
    public Vector3 origin = new Vector3(-70, 0, 0);
    public Vector3 destination = new Vector3(-70, 310, 0);
    private TweenPosition tweenPosition;
    private Transform myTrans;
    private long targetNum;
    private long curNum;
    private Vector3 target;
    private bool isAnim = false;

    private int[] testArra = new int[]
    {
        5,3,7,8,4,8,
    };
    /// <summary>
    /// Seconds per 31-unit step, so rolling from 2 to 5 takes 0.3 s.
    /// </summary>
    private float duration = 0.1f;
    /// <summary>
    /// Values waiting for the current roll to finish, which Update takes from the front.
    /// </summary>
    private List<long> nums = new List<long>();

    void Awake()
    {
        InitAnimConponent();
    }

    void Update()
    {
        if (!isAnim && nums != null && nums.Count > 0)
        {
            long num = nums[0];
            SetTarget(num);
            nums.RemoveAt(0);
        }
    }

    void InitAnimConponent()
    {
        if (tweenPosition == null)
        {
            tweenPosition = this.GetComponent<TweenPosition>();
        }

        if (nums == null)
        {
            nums = new List<long>();
        }
        else
        {
            nums.Clear();
        }
        isAnim = false;
        myTrans = this.transform;
        curNum = 0;
        targetNum = 0;
        target = origin;
        // Both numbers are 0 here, so the initial duration is 0.
        tweenPosition.duration = duration * (targetNum - curNum);
        // The finish callback is bound by method name and receives this GameObject as its
        // argument. Awake adds it once.
        EventDelegate ed = new EventDelegate(this, "OnRollCompleted");
        ed.parameters[0] = new EventDelegate.Parameter();
        ed.parameters[0].obj = gameObject;
        tweenPosition.onFinished.Add(ed);
    }

    void OnRollCompleted(UnityEngine.Object obj)
    {
        // The reached value comes from the target, not the actual position, so 310 / 31 gives 10
        // after a wrap.
        curNum = (int)(target.y / 31f);

        // Reaching the top of the strip means a lower or equal target was requested, so the strip
        // snaps back to origin and rolls up from 0 to targetNum. Example: going from 7 to 3 first
        // rolls 217→310 in 0.3 s, then 0→93 in 0.3 s, ending at 3.
        if (myTrans.localPosition.y >= 310f)
        {
            myTrans.transform.localPosition = origin;
            curNum = 0;
            target = new Vector3(origin.x, targetNum * 31, 0);
            tweenPosition.ResetToBeginning();
            tweenPosition.enabled = true;
            tweenPosition.from = new Vector3(origin.x, curNum * 31, 0);
            tweenPosition.to = target;
            tweenPosition.duration = duration * (targetNum - curNum);
            tweenPosition.PlayForward();
        }

        isAnim = false;
    }

    public void SetTarget(long num, bool forceUpdate = false)
    {
        // While a roll runs, new values go to the queue instead of interrupting the tween.
        if (isAnim)
        {
            // A value equal to the last pending one is dropped, so a repeat cannot queue twice in a row.
            if (nums.Count == 0 || nums[nums.Count - 1] != num)
            {
                nums.Add(num);
            }
            return;
        }

        // With forceUpdate an equal value plays a full ten-step turn, because the equal case takes
        // the wrap path below.
        if(curNum == num && !forceUpdate)
        {
            return;
        }

        isAnim = true;
        
        targetNum = num;
        // A lower or equal target cannot roll downward, so the strip first rolls up to the
        // destination and OnRollCompleted finishes the trip from 0.
        if(targetNum <= curNum)
        {
            target = destination;
        }
        else
        {
            target = new Vector3(origin.x, num*31, 0);
        }
        tweenPosition.ResetToBeginning();
        tweenPosition.from = new Vector3(origin.x, curNum * 31, 0);
        tweenPosition.to = target;
        // Duration is 0.1 s per step: targetNum − curNum steps when rolling up, 10 − curNum when
        // wrapping.
        tweenPosition.duration = duration * (target.y / 31f - curNum);
        tweenPosition.enabled = true;
        tweenPosition.PlayForward();
    }

}
