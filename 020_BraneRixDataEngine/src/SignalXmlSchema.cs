/*
 * Names used in the XML description of input signals. The two constants in the Types region name
 * the kinds of signal, raw or derived, and the others name its parts.
 */
using System;

namespace BraneRix.DataEngine
{
    internal static class SignalXmlSchema
    {
        #region Constants

        internal const String InputSignals = "InputSignals";
        internal const String Signal = "Signal";
        internal const String Type = "Type";
        internal const String Label = "Label";
        #region Types
        internal const String RawSignal = "RawSignal";
        internal const String DerivedSignal = "DerivedSignal";
        #endregion

        internal const String ID = "ID";
        internal const String Properties = "Properties";

        #endregion

    }
}
