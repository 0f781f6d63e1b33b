/*
 * Component that moves a sprite's 3D object in a straight line to a target map point over a fixed
 * duration. It starts at half the average speed and accelerates, then snaps the sprite's logical
 * coordinate to the target. Init sets up and enables the move, Update integrates it each frame,
 * and StopMoveSkill ends it early. For role sprites, Global.Data.LeaderSkillMoving is set for the
 * move and cleared when it ends.
 */
using AldaRix.GameEngine.Logic;
using UnityEngine;
using AldaRix.GameEngine.GameCore;
using AldaRix.Drawing;

//谨慎使用此代码
public class LeaderMove : MonoBehaviour
{
    GSprite mLeader;

    Vector3 mTargetWorldPos;
    Vector3 mMoveDirection;     // 移动方向

    int mTargetX, mTargetY;

    // 即时运动的速度
    float mCurrentSpeed;
    float mAcceleration;

    float mTime;    // 运动时间
    float mStartTime;

    public void Init(GSprite leader, int targetX, int targetY, float duration, float delay = 0)
    {
        mStartTime = Time.time + delay;

        mTargetX = targetX;
        mTargetY = targetY;
        mLeader = leader;

        // Map coordinates are scaled by 0.01 to world units, and the height stays unchanged.
        // Example: target (500, 300) gives x 5, z 3.
        mTargetWorldPos = new Vector3(targetX * 0.01f, mLeader.The3DGameObject.transform.localPosition.y, targetY * 0.01f);

        if (mLeader.SpriteType == GSprite.A_ROLE)
        {
            Global.Data.LeaderSkillMoving = true;
        }

        // 计算运动路径
        // 设置以运动时间作为时间量的运动速度
        mMoveDirection = mTargetWorldPos - mLeader.The3DGameObject.transform.localPosition;
        float length = mMoveDirection.magnitude;
        // Normalizes only a nonzero length, so a zero offset stays a zero direction.
        if (!Mathf.Approximately(length, 0) && length != 0)
            mMoveDirection = mMoveDirection / length;

        mTime = duration;
        // Speed starts at v/2 and grows by a = v/T, reaching 1.5v at T, so the average is v and
        // the distance covered equals the length. Example: length 6 and duration 2 give v 3, start
        // speed 1.5, a 1.5 and end speed 4.5, covering (1.5+4.5)/2*2 = 6.
        float speed = length / mTime; // 恒定运动速度
        mCurrentSpeed = speed * 0.5f;

        // v= v0 + at
        mAcceleration = speed / mTime;

        enabled = true;
    }
    /// <summary>
    /// 终止移动技能
    /// </summary>
    public bool StopMoveSkill()
    {
        // Returns whether a move was running. It snaps to the target and clears the flag only
        // while time remains.
        if (enabled)
        {
            enabled = false;

            if (mTime > 0)
            {
                mTime = 0;
                mLeader.Coordinate = new Point(mTargetX, mTargetY);
                if (mLeader.SpriteType == GSprite.A_ROLE)
                {
                    Global.Data.LeaderSkillMoving = false;
                }
            }
            return true;
        }
        return false;
    }

    void Update()
    {
        // The delay counts from Init through mStartTime; the duration countdown starts only after
        // it.
        if (Time.time < mStartTime)
            return;
        mTime -= Time.deltaTime;
        if (mTime <= 0)
        {
            enabled = false;
            if (mLeader != null)
            {
                mLeader.Coordinate = new Point(mTargetX, mTargetY);
                if (mLeader.SpriteType == GSprite.A_ROLE)
                {
                    Global.Data.LeaderSkillMoving = false;
                }
            }
            return;
        }
        float newSpeed = mCurrentSpeed + mAcceleration * Time.deltaTime;

        if (mLeader != null && mLeader.The3DGameObject)
        {
            // Averaging the speeds at the start and end of the frame gives the exact distance
            // under constant acceleration.
            mLeader.The3DGameObject.transform.localPosition += mMoveDirection * (mCurrentSpeed + newSpeed) * 0.5f * Time.deltaTime;
        }

        mCurrentSpeed = newSpeed;
    }
}
