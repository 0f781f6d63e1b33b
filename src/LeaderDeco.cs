/*
 * Component on the guide decoration. In every LateUpdate it moves to just above the leader and
 * turns toward a target on the leader's height plane, and its first child effect shows or hides
 * depending on the leader's distance to that target. The target is the TargetPos that
 * LeaderDecoManager sets or, while the static LockedSpriteID is positive, the live position of
 * that sprite. When Radio is positive the effect hides inside that radius, and each visibility
 * flip is reported to LeaderDecoManager.InCircleStateChange, which can advance the wave.
 */
using UnityEngine;
using AldaRix.GameEngine.GameCore;
using AldaRix.GameEngine.Logic;
using System;

/// <summary>
/// 追踪敌人特效脚本。
/// </summary>
public class LeaderDeco : MonoBehaviour {

    /// <summary>
    /// 试炼锁敌ID；
    /// </summary>
    public static int LockedSpriteID = -1;

    /// <summary>
    /// 试炼锁敌对象目标；
    /// </summary>
    public GSprite LockedSprite
    {
        get
        {
            // Only positive ids are looked up; -1 and 0 mean no locked target.
            if (LockedSpriteID > 0)
            {
                return ObjectsManager.FindSprite(LockedSpriteID);
            }
            return null;
        }
    }
    public Vector3 TargetPos = Vector3.zero;
	private GameObject mEffObj;      
	public float Radio = -1 ;
	
    protected void LateUpdate()
    {
        try
        {
            if (Global.Data == null || Global.Data.roleData == null)
            {
                return;
            }
            if (mEffObj == null && this.transform.childCount > 0)
            {
                mEffObj = this.transform.GetChild(0).gameObject;
                mEffObj.GetComponent<FxPlayController>().onEnd = null;
            }
            if (mEffObj == null)
            {
                return;
            }
            transform.position = LeaderInfo.LeaderPos + new Vector3(0, 0.2f, 0);
            Vector3 dis = Vector3.zero;
            if (LockedSpriteID > 0)
            {//试炼锁怪
                if (null != LockedSprite)
                {    
                    TargetPos = LockedSprite.The3DGameObject.transform.position;
                    gameObject.SetActive(true);
                }
                else
                {
                    // A vanished locked target hides the arrow with zero scale and returns before
                    // the visibility and rotation steps.
                    this.transform.localScale = Vector3.zero;
                    return;
                }
            }
            // Flattening the target to the leader's height keeps the rotation horizontal.
            TargetPos.y = LeaderInfo.LeaderPos.y;
            dis = TargetPos - LeaderInfo.LeaderPos;
            if (Radio > 0)
                SetActive(mEffObj, Vector3.Distance(LeaderInfo.LeaderPos, TargetPos) >= Radio);
            else
                SetActive(mEffObj, true);
            
            // Within 1 unit of the target (squared length 1) the arrow collapses to zero scale,
            // which also keeps LookRotation away from a zero vector.
            if (dis.sqrMagnitude > 1f)
            {
                this.transform.localScale = Vector3.one;
                transform.rotation = Quaternion.LookRotation(dis, Vector3.up);
            }
            else
            {
                this.transform.localScale = Vector3.zero;
			}
		} 
        catch (Exception e)
        {
            MUDebug.LogException(e);
		}
	}

    void SetActive(GameObject go, bool active)
    {
        if (go == null)
            return;
        // Reports only real changes. The effect hides when the leader comes within the radius,
        // hence the negated flag.
        if (go.activeSelf != active)
        {
            LeaderDecoManager.Inst.InCircleStateChange(!active);
            go.SetActive(active);
        }
    }
	
}
