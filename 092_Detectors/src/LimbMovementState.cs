using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;

internal sealed class LimbMovementState
{
    /// <summary>
    /// Created once and never replaced, because the field is readonly.
    /// </summary>
    private readonly List<Period> periods = new List<Period>();
    private Action<Marker> outputAction;
    private SignalType signalType;
}
