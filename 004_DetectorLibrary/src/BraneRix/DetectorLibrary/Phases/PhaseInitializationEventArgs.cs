/*
 * Event data reporting whether a phase initialized successfully; the flag is fixed at
 * construction.
 */
using System;

namespace BraneRix.DetectorLibrary.Phases
{
    public class PhaseInitializationEventArgs : EventArgs
    {
        public PhaseInitializationEventArgs(bool success)
        {
            Success = success;
        }

        public bool Success { get; private set; }
    }
}
