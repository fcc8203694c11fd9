/*
 * Turns a stream of finger-link status flags into timed warning markers. When a watched flag goes
 * from clear to set, a marker is built and raised through MarkerFound. AddTimeStamp must first
 * supply a time reference that pairs a clock time with a 16-bit counter; until then AddStatus
 * ignores its input and keeps no status. A marker's time is the reference time moved forward by
 * the counter distance divided by the configured counts per second. Reset clears both the status
 * and the reference, so no markers are raised until a new time stamp arrives.
 */
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using System;
using System.Collections.Generic;
namespace Lorvitor.FingerLinkDevice

{
    public class FingerLinkMarkerFoundEventArgs : EventArgs
    {
        private readonly Marker m_marker;

        public FingerLinkMarkerFoundEventArgs(Marker marker)
        {
            m_marker = marker;
        }

        public Marker Marker => m_marker;
    }

    public class LorvitorFingerLinkArtifactTracker
    {
        public event EventHandler<FingerLinkMarkerFoundEventArgs> MarkerFound;

        /// <summary>
        /// Maps each watched status flag to the factory that builds its marker; the constructor
        /// registers SensorOff only, so that is the only marker this tracker produces.
        /// </summary>
        private readonly Dictionary<LorvitorFingerLinkStatus, Func<DateTime, Marker>> m_markerFactories;

        private readonly double m_counterJumpPerSecond;
        private readonly SignalType m_signalType;
        private readonly string m_deviceName;
        private readonly string m_deviceTypeId;
        private readonly string m_deviceSerial;

        /// <summary>
        /// Status from the last accepted AddStatus call, used to detect flags that have just become
        /// set; it holds the enum default until then.
        /// </summary>
        private LorvitorFingerLinkStatus m_status;
        private DateTime? m_timeStamp;
        private ushort? m_counter;

        public LorvitorFingerLinkArtifactTracker(double counterJumpPerSecond, SignalType signalType, string deviceName, string deviceTypeId, string deviceSerial)
        {
            // The rate is later used as a divisor when converting counter distance to seconds, so
            // it must be positive.
            if (counterJumpPerSecond <= 0)
            {
                throw new ArgumentException("The counterJumpPerSecond must be greater than 0.", "counterJumpPerSecond");
            }

            if (signalType == null || deviceName == null || deviceTypeId == null || deviceSerial == null)
            {
                throw new ArgumentNullException("Neither signaltype, device name, device type id nor device serial can be null.");
            }

            m_counterJumpPerSecond = counterJumpPerSecond;
            m_signalType = signalType;
            m_deviceName = deviceName;
            m_deviceTypeId = deviceTypeId;
            m_deviceSerial = deviceSerial;

            m_markerFactories = new Dictionary<LorvitorFingerLinkStatus, Func<DateTime, Marker>>()
            {
                {LorvitorFingerLinkStatus.SensorOff, SensorOffMarkerFactory}
            };
        }

        public void AddStatus(LorvitorFingerLinkStatus currentStatus, ushort currentCounter)
        {
            // Without a time reference no marker time can be computed, so the status is dropped
            // and not stored.
            if (!m_timeStamp.HasValue)
            {
                return;
            }

            foreach (var kvp in m_markerFactories)
            {
                var expectedStatus = kvp.Key;
                var markerFactory = kvp.Value;

                // All bits of the watched flag must be missing before and present now. If
                // SensorOff was clear and is now set, one marker is raised; while it stays set, no
                // further markers follow until it clears and sets again.
                if ((m_status & expectedStatus) != expectedStatus && (currentStatus & expectedStatus) == expectedStatus)
                {
                    var markerTimeStamp = GetMarkerTimeStamp(currentCounter);
                    var marker = markerFactory(markerTimeStamp);

                    MarkerFound?.Invoke(this, new FingerLinkMarkerFoundEventArgs(marker));
                }
            }

            // Stored only after the markers are checked, so the next call compares against this
            // status.
            m_status = currentStatus;
        }

        private DateTime GetMarkerTimeStamp(ushort currentCounter)
        {
            if (!m_timeStamp.HasValue || !m_counter.HasValue)
            {
                throw new ArgumentNullException();
            }

            // The distance is measured on a circle of 65536 counts so the 16-bit counter can wrap.
            // With 64 counts per second, a distance of 128 places the marker 2 seconds after the
            // reference time.
            var distance = Utilities.GetCircularDistance(currentCounter, m_counter.Value, 65536);
            return m_timeStamp.Value.AddSeconds(distance / m_counterJumpPerSecond);
        }

        /// <summary>
        /// Time and counter are always set together, so each counter value is matched with the time
        /// it refers to.
        /// </summary>
        public void AddTimeStamp(DateTime timeStamp, ushort counter)
        {
            m_timeStamp = timeStamp;
            m_counter = counter;
        }

        public void Reset()
        {
            m_status = LorvitorFingerLinkStatus.None;
            m_timeStamp = null;
            m_counter = null;
        }

        private Marker CreateFingerLinkMarker(MarkerType markerType, DeviceEventType eventType, string description, DateTime markerTimeStamp)
        {
            // Every marker spans one second, starting at the computed time.
            var duration = TimeSpan.FromSeconds(1);

            // Besides the event type and description, each marker carries the device name, type
            // and serial given to the constructor.
            var markerProperties = new MarkerProperties
            {
                { DeviceMarkerProperties.DeviceEventType , eventType.ToString()},
                { DeviceMarkerProperties.Description , description},
                { DeviceMarkerProperties.DeviceName , Strings.DeviceName, m_deviceName},
                { DeviceMarkerProperties.DeviceType , Strings.DeviceType, m_deviceTypeId},
                { DeviceMarkerProperties.DeviceSerial , Strings.DeviceSerial, m_deviceSerial}
            };

            return new Marker(new Period(markerTimeStamp, duration), markerType, m_signalType, markerProperties);
        }

        private Marker CreateSensorOffMarker(DateTime markerTimeStamp)
        {
            return CreateFingerLinkMarker(FullTypes.Device.Warning, DeviceEventType.OximeterProbeNotOnFinger, Strings.ProbeNotOnFinger, markerTimeStamp);
        }

        private Marker SensorOffMarkerFactory(DateTime timeStamp)
        {
            return CreateSensorOffMarker(timeStamp);
        }
    }
}
