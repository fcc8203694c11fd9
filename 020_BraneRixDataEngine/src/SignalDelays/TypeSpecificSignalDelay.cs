/*
 * A device signal delay limited to a given list of signal types, with no firmware version.
 */
using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine.SignalDelays
{
    public class TypeSpecificSignalDelay : DeviceSignalDelay
    {
        public List<SignalType> SignalTypes { get; }

        public TypeSpecificSignalDelay(string deviceId, List<SignalType> signalTypes, TimeSpan signalDelay) : base(deviceId, string.Empty, signalDelay)
        {
            // Keeps a reference to the caller's list, so later changes to that list are seen here.
            SignalTypes = signalTypes;
        }

        public TypeSpecificSignalDelay(string deviceId, ConnectionType connectionType, List<SignalType> signalTypes, TimeSpan signalDelay) : base(deviceId, connectionType, signalDelay)
        {
            SignalTypes = signalTypes;
        }
    }
}
