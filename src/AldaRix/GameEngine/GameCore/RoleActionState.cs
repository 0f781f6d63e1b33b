/*
 * Holds a role's current action state, starting at Idle, and raises StateChanged with the old and
 * new state only when the state actually changes. SetSpriteState folds the many sprite actions
 * into fewer states and then goes through ForceSetSpriteState, so both paths share the same change
 * check.
 */
using System;
using AldaRix.GameEngine.Logic;

namespace AldaRix.GameEngine.GameCore
{
    /// <summary>
    /// 角色的动作状态机: 当前状态和切换
    /// </summary>
    public class RoleActionState
    {
        private ActionState m_State = ActionState.Idle;

        /// <summary>
        /// Handlers receive (old, new) and are not called when a state is set to the value it
        /// already has.
        /// </summary>
        public event Action<ActionState, ActionState> StateChanged;

        public ActionState GetCurrentState()
        {
            return m_State;
        }

        /// <summary>
        /// 按精灵的动作切换状态
        /// </summary>
        public void SetSpriteState(GActions action)
        {
            // Any action not listed below maps to Idle; Walk and Run both map to Move, so
            // switching from Walk to Run raises no event.
            ActionState state = ActionState.Idle;
            switch (action)
            {
                case GActions.Walk:
                case GActions.Run:
                    state = ActionState.Move;
                    break;
                case GActions.Attack:
                case GActions.Magic:
                    state = ActionState.Attack;
                    break;
                case GActions.Injured:
                    state = ActionState.Injured;
                    break;
                case GActions.Death:
                    state = ActionState.Death;
                    break;
                case GActions.Sit:
                    state = ActionState.Sit;
                    break;
                case GActions.Collect:
                    state = ActionState.Collect;
                    break;
                case GActions.ChuanGong:
                    state = ActionState.ChuanGong;
                    break;
            }
            ForceSetSpriteState(state);
        }

        /// <summary>
        /// 直接切换到某个状态
        /// </summary>
        public void ForceSetSpriteState(ActionState state)
        {
            ActionState old = m_State;
            m_State = state;
            // Comparing against the saved old value keeps repeated calls with the same state
            // silent.
            if (old != state && null != StateChanged)
            {
                StateChanged(old, state);
            }
        }
    }
}
