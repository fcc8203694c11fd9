using System;
using System.Text;

namespace BraneRix.DataEngine.DeviceSupport.Common.Packets
{
    /// <summary>
    /// Lorvitor packet with device managment information
    /// </summary>
    public class LorvitorPacketDeviceState : LorvitorPacket
    {
        /// <summary>
        /// devices friendly name (user defined device label)
        /// </summary>
        private const int FriendlyNameLength = 25;

        /// <summary>
        /// Mimimum payload size
        /// </summary>
        public const int PacketPayloadSize =
             4     // Device state (Sampling, recording)
            + 8     // Device time
            + 1     // Device battery level (percentage 0-100)
            + 1     // Number of sessions
            + 8     // Start time of last session
            + 1     // Impedance level (percentage 0-100)
            + 26    // Friendly name
            + 1;    // Recording sessions

        /// <summary>
        /// State of device
        /// </summary>
        private readonly uint _state;

        /// <summary>
        /// Timestamp (sampling begun)
        /// </summary>
        private readonly ulong _deviceTime;

        /// <summary>
        /// Battery level
        /// </summary>
        private readonly uint _batteryLevel;

        /// <summary>
        /// Sessions
        /// </summary>
        private readonly uint _sessions;

        /// <summary>
        /// LastSessionStart
        /// </summary>
        private readonly ulong _lastSessionStart;

        /// <summary>
        /// Impedance level
        /// </summary>
        private readonly uint _impedanceLevel;

        /// <summary>
        /// devices friendly name (user defined device label)
        /// </summary>
        private readonly string _friendlyName;

        /// <summary>
        /// Recording sessions
        /// </summary>
        private readonly uint _recordingSessions;

        /// <summary>
        /// State of device
        /// </summary>
        public uint State
        {
            get { return _state; }
        }

        /// <summary>
        /// Timestamp (sampling begun)
        /// </summary>
        public ulong DeviceTime
        {
            get { return _deviceTime; }
        }

        /// <summary>
        /// Battery level
        /// </summary>
        public uint BatteryLevel
        {
            get { return _batteryLevel; }
        }

        /// <summary>
        /// Sessions
        /// </summary>
        public uint Sessions
        {
            get { return _sessions; }
        }

        /// <summary>
        /// LastSessionStart
        /// </summary>
        public ulong LastSessionStart
        {
            get { return _lastSessionStart; }
        }

        /// <summary>
        /// Impedance level
        /// </summary>
        public uint ImpedanceLevel
        {
            get { return _impedanceLevel; }
        }

        /// <summary>
        /// devices friendly name (user defined device label)
        /// </summary>
        public string FriendlyName
        {
            get { return _friendlyName; }
        }

        /// <summary>
        /// Recording sessions
        /// </summary>
        public uint RecordingSessions
        {
            get { return _recordingSessions; }
        }

        /// <summary>
        /// Create packet from stream data
        /// </summary>
        public LorvitorPacketDeviceState(LorvitorRawDataContainer data) :
            base(243, data.PayloadSize)
        {
            _state = data.ReadUnsignedInt();
            _deviceTime = data.ReadUnsignedLong();
            _batteryLevel = data.ReadUnsignedByte();
            _sessions = data.ReadUnsignedByte();
            _lastSessionStart = data.ReadUnsignedLong();
            _impedanceLevel = data.ReadUnsignedByte();
            // The friendly name takes a fixed field of 26 bytes: 25 characters and a terminator.
            _friendlyName = data.ReadFixedLengthString(FriendlyNameLength + 1);
            _recordingSessions = data.ReadUnsignedByte();
        }

        /// <summary>
        /// Construct the packet - used when setting up second gen mock devices
        /// </summary>
        public LorvitorPacketDeviceState(uint state, 
                                    ulong deviceTime,
                                    uint batteryLevel,
                                    uint sessions,
                                    ulong lastSessionStart,
                                    uint impedanceLevel,
                                    string friendlyName,
                                    uint recordingSessions) :
            base(243, PacketPayloadSize)
        {
            _state = state;
            _deviceTime = deviceTime;
            _batteryLevel = batteryLevel;
            _sessions = sessions;
            _lastSessionStart = lastSessionStart;
            _impedanceLevel = impedanceLevel;
            _friendlyName = friendlyName;
            _recordingSessions = recordingSessions;
        }

        /// <summary>
        /// Serialize the packet to byte[]
        /// </summary>
        /// <returns>the packet; as byte[]</returns>
        public override byte[] GetSerializedPacket()
        {
            var data = CreateSerializedData();
            data.WriteLeInt((int)_state);
            data.WriteLeLong((long)_deviceTime);
            data.WriteByte((byte)_batteryLevel);
            data.WriteByte((byte)_sessions);
            data.WriteLeLong((long)_lastSessionStart);
            data.WriteByte((byte)_impedanceLevel);

            // The name is written as UTF-8 and then padded with skipped bytes to the 26-byte
            // field, so recording sessions always sits at the same offset. A name longer than the
            // field gives a negative skip.
            int readPointerPreWrite = data.PointerPos;
            data.WriteString(_friendlyName, Encoding.UTF8);
            var writtenStringLegnth = data.PointerPos - readPointerPreWrite;
            data.SkipBytes((FriendlyNameLength + 1) - (int)writtenStringLegnth);

            // Note - always write FriendlyNameLength and skip len
            data.WriteByte((byte)_recordingSessions);
            return data.GeneratePacket();
        }

        /// <summary>
        /// Bit 0 of the state means recording and bit 1 means streaming.
        /// </summary>
        public override string ToString()
        {
            return string.Format("State {0}, IsRecording {1}, IsStreaming {2}", State, (State & 1) != 0, (State & 2) != 0);
        }

        /// <summary>
        /// Compares every field, so two packets are equal only when the whole device state is the
        /// same.
        /// </summary>
        protected bool Equals(LorvitorPacketDeviceState other)
        {
            return _state == other._state
                && _deviceTime == other._deviceTime
                && _batteryLevel == other._batteryLevel
                && _sessions == other._sessions
                && _lastSessionStart == other._lastSessionStart
                && _impedanceLevel == other._impedanceLevel
                && string.Equals(_friendlyName, other._friendlyName)
                && _recordingSessions == other._recordingSessions;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((LorvitorPacketDeviceState) obj);
        }

        /// <summary>
        /// The multiply-and-xor mix uses the same fields as Equals, so equal packets always hash
        /// alike.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = (int) _state;
                hashCode = (hashCode*397) ^ _deviceTime.GetHashCode();
                hashCode = (hashCode*397) ^ (int) _batteryLevel;
                hashCode = (hashCode*397) ^ (int) _sessions;
                hashCode = (hashCode*397) ^ _lastSessionStart.GetHashCode();
                hashCode = (hashCode*397) ^ (int) _impedanceLevel;
                hashCode = (hashCode*397) ^ (_friendlyName != null ? _friendlyName.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (int) _recordingSessions;
                return hashCode;
            }
        }

        /// <summary>
        /// Preview means streaming without recording: bit 1 set and bit 0 clear.
        /// </summary>
        public bool InPreviewMode()
        {
            return ((State & 1) == 0) && ((State & 2) != 0);
        }
    }
}
