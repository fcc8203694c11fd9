/*
 * Defines what every parameter manager exposes: identity, label, a combobox identifier pair, an
 * enable switch, and Calculate, which turns a SleepPlotInfo into a ParameterUpdateResult.
 * ParameterUpdateType names the possible outcomes.
 */
using BraneRix.PelmeRel.Resources;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;

namespace BraneRix.PelmeRel.ParameterManagers
{
    public enum ParameterUpdateType
    {
        AddOrUpdate,
        Remove,
        NoUpdateRequired,
        ExceptionWhileCalculating
    }

    public interface IParameterManager
    {
        string Identifier { get; }
        string Label { get; }
        (string, string) ComboboxIdentifier { get; }
        void SetEnabled(bool value);

        ParameterUpdateResult Calculate(SleepPlotInfo data);
    }
}
