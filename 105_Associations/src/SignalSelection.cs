/*
 * Holds a fixed PLMAssociationManager and a replaceable array of selected signals for
 * SignalRunPage to run.
 */
using System;
using Associations.Engine;
using Lorvitor.ComponentModel;

internal sealed class SignalSelection
{
    private ISignal[] signals;
    private readonly PLMAssociationManager manager;

    public SignalSelection(PLMAssociationManager manager)
    {
        this.manager = manager;
        // Starts with an empty array, so GetSignals returns a non-null value before any selection.
        SetSignals(Array.Empty<ISignal>());
    }

    public PLMToolSettings GetSettings()
    {
        return GetManager().Settings;
    }

    public ISignal[] GetSignals()
    {
        return signals;
    }

    public void SetSignals(ISignal[] value)
    {
        signals = value;
    }

    public PLMAssociationManager GetManager()
    {
        return manager;
    }
}
