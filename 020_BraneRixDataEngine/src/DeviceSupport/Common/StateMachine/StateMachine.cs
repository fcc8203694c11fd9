/*
 * Table-driven state machine: transitions are copied into a concurrent dictionary keyed by state
 * and command. MoveNext looks up the pair for the current state, runs its optional action, and
 * then adopts its target state.
 */
using log4net;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace BraneRix.DataEngine.DeviceSupport.Common.StateMachine
{
    /// <summary>
    /// A thread safe state machine class
    /// </summary>
    public class StateMachine
    {
        private static ILog _logger = LogManager.GetLogger(typeof(StateMachine));
        private ConcurrentDictionary<StateTransition, TransitionResult> _transitions;
        /// <summary>
        /// Volatile, so readers on other threads see the latest stored state without locking.
        /// </summary>
        private volatile ProcessState _currentState;

        public ProcessState CurrentState
        {
            get { return _currentState; }
        }

        public StateMachine(Dictionary<StateTransition, TransitionResult> transitions, ProcessState initialState)
        {
            _transitions = new ConcurrentDictionary<StateTransition, TransitionResult>();
            foreach (var keyValuePair in transitions)
            {
                _transitions.TryAdd(keyValuePair.Key, keyValuePair.Value);
            }
            _currentState = initialState;
        }

        public void MoveNext(QuadeZotateMachineCommand command)
        {
            _currentState = GetNext(command);
        }

        private ProcessState GetNext(QuadeZotateMachineCommand command)
        {
            var fromTo = new StateTransition(CurrentState, command);
            TransitionResult next = null;

            // An unknown pair is logged and throws InvalidStateException before any action runs,
            // leaving the state unchanged.
            if (!_transitions.TryGetValue(fromTo, out next))
            {
                _logger.ErrorFormat("Invalid state, throw exception. CurrentState : {0}, Command : {1}", CurrentState, command);
                throw new InvalidStateException();
            }

            if (next.Action != null)
            {
                // The action runs before the new state is stored, so if it throws, the machine
                // stays in its old state.
                next.Action();
            }
            return next.State;
        }
    }
}
