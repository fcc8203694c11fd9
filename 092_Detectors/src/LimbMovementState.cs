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

    // The members its callers use: the movements of every channel, the signal type the
    // series are scored on and where the scored markers go.
    public void Add(Period period, SignalType type, Action<Marker> output)
    {
        periods.Add(period);
        signalType = type;
        outputAction = output;
    }

    public List<Period> GetLimbMovements() => periods;

    public SignalType GetExclusionMarkers() => signalType;

    public Action<Marker> GetResultMarkers() => outputAction;
}
