/*
 * Target state of a transition, plus an optional action StateMachine runs before switching to that
 * state.
 */
using System;

namespace BraneRix.DataEngine.DeviceSupport.Common.StateMachine
{
    public class TransitionResult
    {
        public Action Action;

        public ProcessState State { get; private set; }

        public TransitionResult(ProcessState state, Action action = null)
        {
            State = state;
            Action = action;
        }
    }
}
