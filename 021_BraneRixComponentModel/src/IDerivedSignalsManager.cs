/*
 * Declares the contract for derived signals: a catalogue of derived-signal plugins, lookup by id,
 * and factory methods that build a new ISignal from one or more source signals.
 */
namespace BraneRix.ComponentModel
{
    public interface IDerivedSignalsManager
    {
        IDerivedSignalPlugin[] DerivedSignals { get; }

        IDerivedSignalPlugin FindSignal(string id);

        ISignal CreateSignal(string id, PropertyBag properties, ISignal source);
        ISignal CreateSignal(IDerivedSignalPlugin info, PropertyBag properties, ISignal source);

        ISignal CreateBaselineSignal( string newSignalType, string newLabel, params ISignal[] signals );
        ISignal CreateRereferencesSignal(string newLabel, bool strictSignalTypes, ISignal source, ISignal reference);
    }
}
