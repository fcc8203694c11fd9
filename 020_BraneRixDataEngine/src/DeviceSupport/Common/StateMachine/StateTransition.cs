/*
 * Key for the transition table: a pair of state and command compared by value, so two instances
 * made from the same pair find the same dictionary entry.
 */
namespace BraneRix.DataEngine.DeviceSupport.Common.StateMachine
{
    public class StateTransition
    {
        private readonly ProcessState CurrentState;

        private readonly QuadeZotateMachineCommand _quadeZotateMachineCommand;

        public StateTransition(ProcessState currentState, 
            QuadeZotateMachineCommand quadeZotateMachineCommand)
        {
            CurrentState = currentState;
            _quadeZotateMachineCommand = quadeZotateMachineCommand;
        }

        public override int GetHashCode()
        {
            // Uses only the two fields Equals compares, which keeps hashing consistent with
            // equality.
            return 17 + 31 * CurrentState.GetHashCode() + 31 * _quadeZotateMachineCommand.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            var other = obj as StateTransition;
            return other != null && CurrentState == other.CurrentState &&
                    _quadeZotateMachineCommand == other._quadeZotateMachineCommand;
        }
    }
}
