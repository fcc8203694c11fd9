/*
 * Editor contract whose write-only properties supply the derived signals, the input signals and
 * the epoch options; Initialize and Apply are its two operations.
 */
using System;

namespace BraneRix.ComponentModel
{
    public interface IDerivedSignalEditor
    {
        ISignal[] DerivedSignals { set; }

        ISignal[] InputSignals { set; }

        TimeSpan EpochDuration { set; }
        bool SynchronizeEpochs { set; }

        bool IsFixedEpochDuration { set; }

        void Initialize();
        void Apply();
    }
}
