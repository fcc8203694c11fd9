/*
 * Finds the time offset to apply to a device's signal by narrowing a static list of delay entries
 * by device id, connection type, firmware version and finally the channel. The list comes either
 * from an IData store through PopulateDevices or from the hard-coded table in
 * UseHardCodedKnownOffsets. When several entries survive the filtering, the first one in list
 * order wins, and zero is returned when nothing fits. ConstantOffsets holds further fixed offsets
 * as read-only properties.
 */
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using BraneRix.DataEngine.SignalDelays;
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.SystemUtilities.Extensions;

namespace BraneRix.DataEngine
{
    public class KnownDeviceTimeOffsets
    {
        /// <summary>
        /// Static list shared by all lookups; it is null until one of the loading methods has run.
        /// </summary>
        private static List<DeviceSignalDelay> _knownDelays;
        
        /// <summary>
        /// Defaults to time offset of zero seconds
        /// </summary>
        public static TimeSpan GetOffset(string deviceId, string firmwareVersion, ConnectionType connectionType, ChannelTemplate channelTemplate)
        {
            // Each call reloads the hard-coded table into the shared list, so the lookup below
            // works on that table.
            UseHardCodedKnownOffsets();

            if (_knownDelays == null || _knownDelays.Any() == false)
                return TimeSpan.Zero;

            // Only exact device id matches count; an unknown device gets zero.
            List<DeviceSignalDelay> devices = _knownDelays.Where(d => d.DeviceId == deviceId).ToList();
            if (devices.Any() == false)
                return TimeSpan.Zero;
            // If no entry matches the connection type, all of the device's entries are kept. For
            // example, TelmeTec.ResMedTxLink2 has only a wireless entry, so any other connection
            // type still gets its 0.307 s delay through this fallback.
            List<DeviceSignalDelay> connections = devices.Where(d => d.ConnectionType == connectionType).ToList();
            if (connections.Any() == false)
                connections = devices;

            // A blank firmware version, or one that no entry carries, keeps every entry; otherwise
            // only entries with that exact version remain. Both branches give a list built by this
            // call, so the removals below never touch the shared list.
            var firmwareSpecificDelays = 
                (firmwareVersion.IsNullOrWhiteSpace() || connections.All(d => d.FirmwareVersion != firmwareVersion)) 
                    ? connections 
                    : connections.Where(d => d.FirmwareVersion == firmwareVersion).ToList();
            
            //handle electric signal delays, which can't be type specific, they only apply to one channel
            var electricDelay = firmwareSpecificDelays.OfType<ElectricSensorSignalDelay>().FirstOrDefault();
            // Only the first electric entry is checked. If it covers the channel, its delay beats
            // every other entry (TelmeTec.T3SDevice electric channels get 0.024 s). If it does
            // not, it is dropped so that it cannot become the general fallback.
            if (electricDelay != null)
            {
                if (electricDelay.IncludesChannel(channelTemplate))
                    return electricDelay.Delay;
                firmwareSpecificDelays.Remove(electricDelay);
            }

            var typeSpecificDelay = firmwareSpecificDelays.OfType<TypeSpecificSignalDelay>().ToList();

            if (typeSpecificDelay.Any())
            {
                //check if any delays are specific to the channel's type
                if (channelTemplate != null)
                {
                    // The first type-specific entry that lists the channel's type wins. For
                    // TelmeTec.LorvitorC1ADC, a DifferentialPressure channel gets 0.261 s, while
                    // other channels fall through to the general 0.210 s entry.
                    var specificDelay = typeSpecificDelay.FirstOrDefault(d => d.SignalTypes.Contains(channelTemplate.Type));
                    if (specificDelay != null)
                        return specificDelay.Delay;
                }

                //if not, remove all type specific delays because they need a channel to apply to
                typeSpecificDelay.ForEach(dsd => firmwareSpecificDelays.Remove(dsd));
            }

            // If all entries were removed, for example on a TelmeTec.T3SDevice channel that is
            // neither electric nor raw pressure, the result is zero.
            return firmwareSpecificDelays.FirstOrDefault()?.Delay ?? TimeSpan.Zero;
            
        }

        /// <summary>
        /// A null store falls back to the hard-coded table and writes nothing.
        /// </summary>
        public static void PopulateDevices(IData data)
        {
            if (data == null)
            {
                UseHardCodedKnownOffsets();
                return;
            }

            // A non-empty store wins. An empty one is replaced by the hard-coded table, and that
            // table is then persisted.
            _knownDelays = data.All<DeviceSignalDelay>().ConvertTo<DeviceSignalDelay>().ToList();
            if (_knownDelays != null && _knownDelays.Any())
                return;

            UseHardCodedKnownOffsets();
            // Only plain entries are written back; type-specific and electric entries stay in
            // memory only.
            data.Write(_knownDelays.Where(d => d is TypeSpecificSignalDelay == false && d is ElectricSensorSignalDelay == false));
        }

        public static void UseHardCodedKnownOffsets()
        {
            // The three raw pressure types share one list, used by the type-specific entries of
            // the T3S, A1S and A1S online devices.
            var rawNonElectricTypes = new List<SignalType>
            {
                SignalTypes.RawPressure,
                SignalTypes.RawMaskPressure,
                SignalTypes.RawNasalPressure
            };

            // Delays are in seconds. Within each device, a firmware-specific entry is listed ahead
            // of that device's general entry, which matters because the lookup takes the first
            // remaining entry.
            _knownDelays = new List<DeviceSignalDelay>
            {
                new DeviceSignalDelay("TelmeTec.A1Device", "1.1.2.3956", TimeSpan.FromSeconds(0)),
                new DeviceSignalDelay("TelmeTec.A1Device", TimeSpan.FromSeconds(0)),

                new DeviceSignalDelay("TelmeTec.A1OnlineDevice", "1.1.6.5315", TimeSpan.FromSeconds(0.318)),
                new DeviceSignalDelay("TelmeTec.A1OnlineDevice", "1.1.2.3956", TimeSpan.FromSeconds(0.2)),
                new DeviceSignalDelay("TelmeTec.A1OnlineDevice", TimeSpan.FromSeconds(0.2)),

                new DeviceSignalDelay("TelmeTec.Elratro3150Oximeter", "27", TimeSpan.FromSeconds(0.450)),
                new DeviceSignalDelay("TelmeTec.Elratro3150Oximeter", TimeSpan.FromSeconds(0.450)),

                new DeviceSignalDelay("TelmeTec.Elratro3150BLEOximeter", TimeSpan.FromSeconds(1.347)),

                new DeviceSignalDelay("TelmeTec.LorvitorC1ADC", TimeSpan.FromSeconds(0.210)),
                new TypeSpecificSignalDelay("TelmeTec.LorvitorC1ADC", new List<SignalType> { SignalTypes.DifferentialPressure }, TimeSpan.FromSeconds(0.261)),

                new DeviceSignalDelay("TelmeTec.ResMedTxLink", TimeSpan.FromSeconds(0)),
                new DeviceSignalDelay("TelmeTec.ResMedTxLink2", ConnectionType.Wireless, TimeSpan.FromSeconds(0.307)),
                new DeviceSignalDelay("TelmeTec.ResMedS10", ConnectionType.Wireless, TimeSpan.FromSeconds(0.200)),
                new DeviceSignalDelay("TelmeTec.ResMedSerialAdapter", ConnectionType.Wireless, TimeSpan.FromSeconds(0.240)),

                new TypeSpecificSignalDelay("TelmeTec.T3SDevice", rawNonElectricTypes, TimeSpan.FromSeconds(0.080)),
                new ElectricSensorSignalDelay("TelmeTec.T3SDevice", TimeSpan.FromSeconds(0.024)),

                new TypeSpecificSignalDelay("TelmeTec.A1SDevice", rawNonElectricTypes, TimeSpan.FromSeconds(0.065)),
                new ElectricSensorSignalDelay("TelmeTec.A1SDevice", TimeSpan.FromSeconds(0.024)),

                new DeviceSignalDelay("TelmeTec.A1SOnlineDevice", TimeSpan.FromSeconds(0.282)),
                new TypeSpecificSignalDelay("TelmeTec.A1SOnlineDevice", rawNonElectricTypes, TimeSpan.FromSeconds(0.347)),
                new ElectricSensorSignalDelay("TelmeTec.A1SOnlineDevice", TimeSpan.FromSeconds(0.321)),

                new DeviceSignalDelay("Lifelines.NeuroR40", TimeSpan.FromSeconds(0.26)),
            };
        }
    }

    /// <summary>
    /// Each property builds a new TimeSpan from a fixed number of seconds; GetOffset does not read
    /// these values.
    /// </summary>
    public static class ConstantOffsets
    {
        public static TimeSpan ElratroNonBLEAmbulatoryOffset { get { return TimeSpan.FromSeconds(0.24); } }
        public static TimeSpan ElratroBLEAmbulatory2GenRecordingDeviceOffset { get { return TimeSpan.FromSeconds(1.029); } }
        public static TimeSpan ElratroBLEOnlineOffset { get { return TimeSpan.FromSeconds(1.379); } }

        public static TimeSpan T3OximeterSignalDelay { get { return TimeSpan.FromSeconds(0.315); } }
    }
}
