/*
 * Thrown by StateMachine when no transition matches the current state and command.
 */
using System;

namespace BraneRix.DataEngine.DeviceSupport.Common.StateMachine
{
    public class InvalidStateException : Exception
    {
        public InvalidStateException() : base()
        {
        }
    }
}
