/*
 * Lazily created singleton that drives the dungeon guide arrow. CheckAndStart resets the wave
 * state, then either points the LeaderDeco at a locked trial monster or loads the first wave's
 * schedule for the current map. A schedule entry gives a target position, a radius and required
 * kill counts per monster id. OnMonsterDead tallies kills and InCircleStateChange reacts to the
 * leader reaching the radius; either can call MoveNext, which loads the next wave or hides the
 * arrow after the last one.
 */
using UnityEngine;
using AldaRix.GameEngine.GameCore;
using AldaRix.GameEngine.Decoration;
using AldaRix.GameEngine.Logic;
using System.Collections.Generic;
using System;

/// <summary>
/// 副本引导追踪管理器
/// </summary>
public class LeaderDecoManager
{
    static LeaderDecoManager()
    {
    }

    private static LeaderDecoManager m_Inst;
    public bool IsShow
    {
        get { return m_IsShow; }
    }

    private bool m_IsShow = false;

    /// <summary>
    /// 试炼锁敌ID；
    /// </summary>
    private int mLockedSpriteId = -1;

    public int LockedSpriteID
    {
        get { return mLockedSpriteId; }
        set { mLockedSpriteId = value; }
    }

    private LeaderDeco m_LeaderDeco = null;

    private int m_WaveNum = 1;
    private int m_WaveNumMax = 1;

    /// <summary>
    /// 解析出来的怪物死亡目标Vo;
    /// </summary>
    private FuBenScheduleVO m_CurLockVo = null;

    /// <summary>
    /// 每一波怪物的死亡Id集合。
    /// </summary>
    private Dictionary<int, int> m_DeadMonsterCounter = new Dictionary<int, int>();

    /// <summary>
    /// Created on first access and never torn down, so wave and lock state persist until Reset or
    /// CheckAndStart.
    /// </summary>
    public static LeaderDecoManager Inst
    {
        get
        {
            if (m_Inst == null)
                m_Inst = new LeaderDecoManager();
            return m_Inst;
        }
    }

    /// <summary>
    /// Reset runs first so counters from a previous run do not carry over. Lock mode skips the
    /// schedule lookup and copies the id into LeaderDeco's static field, which switches its
    /// LateUpdate to follow that sprite.
    /// </summary>
    public void CheckAndStart()
    {
        Reset();
        if (LockedSpriteID > 0)
        {//如果是试炼副本锁敌，则直接显示定位特效（直接指向敌人）
            Start();
            Show();
            LeaderDeco.LockedSpriteID = mLockedSpriteId;//设置跟踪目标为锁定的怪物对象
        }
        else
        {
            m_CurLockVo = FuBenScheduleVO.GetFuBenScheduleVOByFuBenID(Global.Data.roleData.MapCode, m_WaveNum);
            m_WaveNumMax = FuBenScheduleVO.GetMaxWaveNumByID(Global.Data.roleData.MapCode);
            if (m_CurLockVo != null)
            {
                Start();
                Show();
            }
            else
            {
                Hide();
            }
        }
    }

    /// <summary>
    /// 启动。
    /// </summary>
    private void Start()
    {
        m_IsShow = true;

        // 添加引导光柱
        if (m_LeaderDeco == null)
        {
            m_LeaderDeco = AddSpriteDeco(2, Global.Data.GameScene.Leader);
        }

        // 设置引导目标和死亡区域半径。
        if (m_CurLockVo != null)
        {
            m_LeaderDeco.TargetPos = m_CurLockVo.Pos;
            m_LeaderDeco.Radio = m_CurLockVo.Radio;
        }
    }

    /// <summary>
    /// 移除引导光柱。
    /// </summary>
    public void Remove()
    {
        // Clears m_IsShow, so a second call does nothing.
        if (m_IsShow)
        {
            m_IsShow = false;
            RemoveSpriteDeco(2);
        }
    }

    /// <summary>
    /// 切换下一波怪物。
    /// </summary>
    private void MoveNext()
    {
        if (m_WaveNum >= m_WaveNumMax)
        {
            Hide();
        }
        else
        {
            m_DeadMonsterCounter.Clear();
            m_WaveNum++;
            m_CurLockVo = FuBenScheduleVO.GetFuBenScheduleVOByFuBenID(Global.Data.roleData.MapCode, m_WaveNum);
            if (m_CurLockVo != null)
            {
                m_LeaderDeco.TargetPos = m_CurLockVo.Pos;
                m_LeaderDeco.Radio = m_CurLockVo.Radio;
            }
        }
    }

    public Vector3 GetTargetPos()
    {
        if (m_CurLockVo != null)
        {
            return m_CurLockVo.Pos;
        }
        // (-1,-1,-1) signals that no wave target is loaded.
        return new Vector3(-1, -1, -1);
    }

    /// <summary>
    /// 监听怪物死亡事件
    /// </summary>
    public void OnMonsterDead(int monsterId)
    {
        if (m_IsShow && m_CurLockVo != null)
        {
            if (m_DeadMonsterCounter.ContainsKey(monsterId))
            {
                m_DeadMonsterCounter[monsterId] += 1;
            }
            else
            {
                m_DeadMonsterCounter.Add(monsterId, 1);
            }

            bool isMoveNext = false;    // 是否切换下一波标识

            // 容器里没有怪物的特殊处理。
            if (m_CurLockVo.MonsterDeathCounter != null
                && m_CurLockVo.MonsterDeathCounter.Count > 0)
            {
                isMoveNext = true;

                // 判断是否满足到下一波的条件
                foreach (var item in m_CurLockVo.MonsterDeathCounter)
                {
                    if (m_DeadMonsterCounter.ContainsKey(item.Key))
                    {
                        if (m_DeadMonsterCounter[item.Key] < item.Value)
                        {
                            isMoveNext = false;
                            break;
                        }
                    }
                    else
                    {
                        isMoveNext = false;
                        break;
                    }
                }
            }

            if (isMoveNext)
                MoveNext();
        }
    }

    /// <summary>
    /// LeaderDeco passes true when the effect hides because the leader is within the radius. Only
    /// waves without kill requirements advance on arrival.
    /// </summary>
    public void InCircleStateChange(bool isInCircle)
    {
        if (isInCircle)
        {
            // 满足到下一波的条件
            if (m_CurLockVo != null && (m_CurLockVo.MonsterDeathCounter == null 
                || m_CurLockVo.MonsterDeathCounter.Count <= 0))
                MoveNext();
        }
    }

    /// <summary>
    /// Returns null when the config entry is missing or an object with that resource name already
    /// exists, so an existing decoration is never reused. Naming the decoration after the resource
    /// lets RemoveSpriteDeco find it again.
    /// </summary>
    public LeaderDeco AddSpriteDeco(int decoId, GSprite sprite)
    {
        DecorationVO vo = ConfigVO<DecorationVO>.Instance.GetData(decoId);
        if (vo == null)
            return null;
        string decoName = vo.ResName;
        GDecoration deco = ObjectsManager.FindObject(decoName) as GDecoration;
        if (deco == null)
        {
            deco = Global.GetDecoration(decoId, sprite.Coordinate);
            if (deco != null)
            {
                deco.Name = decoName;
               return deco.The3DGameObject.AddComponent<LeaderDeco>();
            }
        }
        return null;
    }

    public void RemoveSpriteDeco(int decoId)
    {
        DecorationVO vo = ConfigVO<DecorationVO>.Instance.GetData(decoId);
        if (vo == null)
            return;
        string decoName = vo.ResName;
        GDecoration deco = ObjectsManager.FindObject(decoName) as GDecoration;
        if (deco == null)
        {
            return;
        }
        ObjectsManager.Remove(deco);
    }

    /// <summary>
    /// Leaves the lock id, the visibility flag and the arrow reference unchanged.
    /// </summary>
    public void Reset()
    {
        m_WaveNum = 1;
        m_WaveNumMax = 1;
        m_CurLockVo = null;
        m_DeadMonsterCounter.Clear();
    }

    /// <summary>
    /// Requires the arrow to exist, which Start ensures when AddSpriteDeco succeeds.
    /// </summary>
    public void Show()
    {
        m_IsShow = true;
        m_LeaderDeco.gameObject.SetActive(true);
    }
    /// <summary>
    /// Tolerates a missing arrow.
    /// </summary>
    public void Hide()
    {
        m_IsShow = false;
        if (m_LeaderDeco != null)
            m_LeaderDeco.gameObject.SetActive(false);
    }
}
