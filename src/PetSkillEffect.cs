/*
 * Moves a skill effect object toward a target over a flight time read from skill config, then
 * places it on the target and removes it. Init must run first, because ManualUpdate returns early
 * until it has. Each update re-reads the target's position, moves toward it by the share of the
 * remaining time that the frame covers, and turns to face the target.
 */
using UnityEngine;

public class PetSkillEffect : ManualUpdateBehaviour
{
    public AldaRix.GameEngine.GameCore.GSprite target;
    public Vector3 targetPos = Vector3.zero;
    private float mEndTime = 0f;
    private float mLastTime = 0f;

    private bool mIsInit;


    /// <summary>
    /// If magicCode is negative or any config lookup fails, mEndTime keeps its old value (0 on a
    /// fresh object), so the next update places the effect on the target at once.
    /// </summary>
    public void Init(int magicCode)
    {
        mIsInit = true;
        enabled = true;
        mLastTime = Time.time;
        // 获取目标位置
        if (target != null && target.HitPoint)
        {
            targetPos = target.HitPoint.position;
        }

        if (magicCode < 0)
        {
            return;
        }

        AldaRix.Common.ListView<SkillActionsVO> skillActionVoList = SkillActionsVO.GetSkillAction(magicCode);

        if (skillActionVoList == null)
        {
            return;
        }

        SkillActionsVO skillActionVo = skillActionVoList[0];

        MagicInfoVO magicInfoVo;

        if (!ConfigVO<MagicInfoVO>.Instance.GetData().TryGetValue(magicCode, out magicInfoVo))
        {
            return;
        }

        DecorationVO decorationVo;

        int decorationID = AldaRix.GameEngine.Logic.Global.GetMagicCode(magicInfoVo.FlyDecoration, null);

        if (!ConfigVO<DecorationVO>.Instance.GetData().TryGetValue(decorationID, out decorationVo))
        {
            return;
        }

        // Config start times are in milliseconds. For example, an action start of 800 and a
        // decoration start of 300 give 0.5 seconds of flight.
        var flyTime = (skillActionVo.StartTime - decorationVo.StartTime) * 0.001f;

        mEndTime = Time.time + flyTime;

    }

    protected override void OnDisable()
    {
        base.OnDisable();
        // Clearing the flag makes a reused object stay idle until Init runs again.
        mIsInit = false;
    }

    public override void ManualUpdate()
    {
        mLastTime = Time.time;
        if (!mIsInit)
        {
            return;
        }
        if (target != null && null != target.The3DGameObject)
        {
            targetPos = target.The3DGameObject.transform.position;
        }
        if (Time.time >= mEndTime)
        {
            transform.position = targetPos;
            ManagedObject.RemoveObject(gameObject);
            enabled = false;
            return;
        }
        // mLastTime was just set to now, so this is frame time over remaining time. With 0.02 s of
        // frame time and 0.5 s left, t is 0.04, which covers 4% of the remaining distance.
        var t = Time.deltaTime / (mEndTime - mLastTime);

        if (t > 1f)
        {
            t = 1f;
        }

        transform.position = Vector3.Lerp(transform.position, targetPos, t);
        // A zero direction has no defined look rotation, so the effect only turns while it is
        // still short of the target.
        if (targetPos != transform.position)
        {
            transform.rotation = Quaternion.LookRotation(targetPos - transform.position);
        }
    }
}
