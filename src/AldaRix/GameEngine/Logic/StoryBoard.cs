/*
 * Moves a sprite along a list of points at Speed map units per second, keeping at most one
 * movement per role in a static map keyed by role ID. Start replaces the role's current movement
 * and runs a per-frame coroutine on MainGame._current. Clearing the running flag stops that
 * coroutine without any further effect. A normal finish removes the map entry, sets Stand unless
 * NoAction is set, and raises Completed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AldaRix.Drawing;
using AldaRix.GameEngine.GameCore;
using UnityEngine;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 精灵沿一条路线的移动(每个角色至多一个): 按速度每帧移动Coordinate, 到终点后去掉并通知Completed.
    /// NoAction的移动(被击飞等)不切换走路动作, 死亡时也不打断
    /// </summary>
    public class StoryBoard
    {
        private static Dictionary<int, StoryBoard> s_StoryBoards = new Dictionary<int, StoryBoard>();

        public static StoryBoard FindStoryBoard(int roleID)
        {
            StoryBoard sb = null;
            s_StoryBoards.TryGetValue(roleID, out sb);
            return sb;
        }

        public static bool ContainStoryBoard(int roleID)
        {
            return s_StoryBoards.ContainsKey(roleID);
        }

        /// <summary>
        /// 停止并去掉角色的移动
        /// </summary>
        public static void RemoveStoryBoard(int roleID)
        {
            StoryBoard sb;
            if (s_StoryBoards.TryGetValue(roleID, out sb))
            {
                s_StoryBoards.Remove(roleID);
                // The coroutine sees the cleared flag on its next frame and exits without setting
                // Stand or raising Completed.
                sb.m_Running = false;
            }
        }

        /// <summary>
        /// 去掉所有移动(离开场景时)
        /// </summary>
        public static void ClearStoryBoards()
        {
            foreach (KeyValuePair<int, StoryBoard> pair in s_StoryBoards)
            {
                pair.Value.m_Running = false;
            }
            s_StoryBoards.Clear();
        }

        private GSprite m_Sprite;
        private List<Point> m_Path = new List<Point>();
        private bool m_Running = false;

        public int RoleID;

        /// <summary>
        /// 不播放走路动作(击飞, 冲锋)
        /// </summary>
        public bool NoAction = false;

        /// <summary>
        /// 每秒移动的地图坐标
        /// </summary>
        public double Speed = 500;

        /// <summary>
        /// 走到终点时
        /// </summary>
        public event EventHandler Completed;

        public StoryBoard(GSprite sprite, List<Point> path, double speed, bool noAction = false)
        {
            m_Sprite = sprite;
            RoleID = (null != sprite) ? sprite.RoleID : 0;
            if (null != path)
            {
                // The points are copied, so later edits to the caller's list do not change this
                // path.
                m_Path.AddRange(path);
            }
            Speed = speed;
            NoAction = noAction;
        }

        public List<Point> Path
        {
            get { return m_Path; }
        }

        public bool IsRunning
        {
            get { return m_Running; }
        }

        /// <summary>
        /// 开始移动(同一角色原来的移动被替换)
        /// </summary>
        public void Start()
        {
            RemoveStoryBoard(RoleID);
            // The old movement was already removed, so an empty path or a null sprite leaves the
            // role with no movement at all.
            if (null == m_Sprite || m_Path.Count <= 0)
            {
                return;
            }
            s_StoryBoards[RoleID] = this;
            m_Running = true;
            if (!NoAction)
            {
                m_Sprite.Action = GActions.Run;
            }
            // Without MainGame._current the board stays registered and marked running, but it
            // never moves or completes.
            if (null != MainGame._current)
            {
                MainGame._current.StartCoroutine(Run());
            }
        }

        private IEnumerator Run()
        {
            int next = 0;
            while (m_Running && next < m_Path.Count)
            {
                Point from = m_Sprite.Coordinate;
                Point to = m_Path[next];
                double distance = MovingUtils.GetTwoPointDistance(from, to);
                // The step is Speed times the frame time; at speed 500 and 0.02 seconds per frame
                // it is 10 units.
                double step = Speed * Time.deltaTime;
                // A point within one step is snapped to exactly, and the next point is taken on
                // the following frame, so the sprite never overshoots; the zero check covers
                // repeated points.
                if (distance <= step || distance <= 0)
                {
                    m_Sprite.Coordinate = to;
                    next++;
                }
                else
                {
                    // k is the share of the remaining segment covered this frame; from (0,0) to
                    // (100,0) with a step of 10, k is 0.1 and X becomes 10.
                    double k = step / distance;
                    m_Sprite.Coordinate = new Point(from.X + (int)((to.X - from.X) * k), from.Y + (int)((to.Y - from.Y) * k));
                    m_Sprite.Direction = MovingUtils.GetDirectionByAspect(from.X, from.Y, to.X, to.Y);
                }
                yield return null;
            }
            if (!m_Running)
            {
                yield break;
            }
            m_Running = false;
            // The entry is removed only if it still refers to this board, so a newer movement of
            // the same role stays registered.
            if (FindStoryBoard(RoleID) == this)
            {
                s_StoryBoards.Remove(RoleID);
            }
            if (!NoAction)
            {
                m_Sprite.Action = GActions.Stand;
            }
            EventHandler handler = Completed;
            if (null != handler)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
