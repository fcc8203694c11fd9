/*
 * Typed views over a LoFloPacket's bytes, decoded in constructors. The base class reads the length
 * from index 1 and treats the last byte as the checksum. Waveform responses read a sync counter at
 * index 2 and measurements from fixed byte pairs. They also split the tail into a DPI byte and its
 * payload, and compute EtCO2 from it when the DPI is 2. The other subclasses read a single status
 * byte at index 2.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using log4net;
using QuadeZo.ZentevikDevices.Models;

namespace QuadeZo.ZentevikDevices.Models.Responses {
    public enum CapnostatZeroStatus {
        Started,
        NotReady,
        InProgress,
        AttemptedButBreathsDetected,
        Unknown
    }

    public interface ILoFloWaveformResponse {
        byte? Dpi { get; }
        byte[] Payload { get; }
        int Sync { get; }
        double? EtCo2 { get; }
    }

    public class LoFloResponseBase {
        private readonly LoFloConstants.Command command;
        private readonly DateTime timeStamp;
        private readonly IReadOnlyList<byte> data;

        internal LoFloResponseBase(LoFloPacket packet) {
            command = packet.Command;
            timeStamp = packet.TimeStamp;
            data = packet.Data;
        }

        public LoFloConstants.Command Command => command;

        public DateTime TimeStamp => timeStamp;

        public IReadOnlyList<byte> Data => data;

        /// <summary>
        /// This is the length byte as sent by the device. It is not checked against Data.Count.
        /// </summary>
        public int NumberOfBytes => Data[1];

        public byte CheckSum => Data.Last();

        /// <summary>
        /// Copies Data to a new array on every access.
        /// </summary>
        public bool IsValid => LoFloDeviceHelper.HasValidCheckSum(Data.ToArray());

        public override string ToString() {
            return $"{TimeStamp} - {Command} ({NumberOfBytes}-byte msg): {string.Join(" ", Data)} - {(IsValid ? "OK" : "NOK")}";
        }
    }

    public class LoFloWaveformResponseBase : LoFloResponseBase, ILoFloWaveformResponse {
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        private static readonly ILog log = LogManager.GetLogger(Main.LoggerName);
        private readonly byte? dpi;
        private readonly byte[] dpb;
        private readonly int sync;
        private readonly double? etCo2;

        /// <summary>
        /// offset is the index of the DPI byte, just after the fixed measurement bytes. GetEtCo2
        /// must run after GetData because it reads the Dpi and Payload set there.
        /// </summary>
        internal LoFloWaveformResponseBase(LoFloPacket packet, int offset) : base(packet) {
            sync = Data[2];
            (dpi, dpb) = this.GetData(offset);
            etCo2 = GetEtCo2(Dpi, Payload);
        }

        public byte? Dpi => dpi;
        public byte[] Payload => dpb;
        public int Sync => sync;
        public double? EtCo2 => etCo2;

        /// <summary>
        /// Takes the byte at i as the DPI, then the bytes after it up to but not including the
        /// final checksum. For a 9-byte CO2 packet with offset 5, the DPI is Data[5], the payload
        /// is Data[6] and Data[7], and Data[8] is the checksum. If i reaches the checksum position,
        /// there is no DPI and the payload is empty.
        /// </summary>
        private (byte? dpi, byte[] dpb) GetData(int i) {
            var dpb = new List<byte>();

            if (i >= Data.Count - 1) {
                return (null, dpb.ToArray());
            }

            var dpi = Data[i];
            i++;

            for (; i < Data.Count - 1; i++) {
                dpb.Add(Data[i]);
            }

            return (dpi, dpb.ToArray());
        }

        /// <summary>
        /// Only DPI 2 carries EtCO2, as two bytes with the first weighted by 128. Payload [3, 20]
        /// gives (128*3 + 20) / 10 = 40.4. Any other payload length is logged and gives null.
        /// </summary>
        private static double? GetEtCo2(byte? dpi, byte[] dpb) {
            if (dpi != 0b0000_0010) {
                return null;
            }
            if (dpb.Length == 2) {
                return (128 * dpb[0] + dpb[1]) / 10d;
            }
            log.Error($"Expected two byte for EtCO2, got {dpb.Length} instead. Can't determine EtCO2 value.");
            return null;
        }
    }

    public class LoFloCo2WaveformResponse : LoFloWaveformResponseBase {
        private readonly double co2;

        /// <summary>
        /// The CO2 bytes are at indexes 3 and 4, so the DPI starts at 5.
        /// </summary>
        public LoFloCo2WaveformResponse(LoFloPacket packet) : base(packet, 5) {
            var co2First = Data[3];
            var co2Second = Data[4];
            co2 = LoFloDeviceHelper.ConvertWaveformBytesToValue(co2First, co2Second);
        }

        public double Co2 => co2;

        public override string ToString() {
            return $"{TimeStamp} - {Command} ({NumberOfBytes}-byte msg): CO2: {Co2}% - {string.Join(" ", Data)} - {(IsValid ? "OK" : "NOK")}";
        }
    }

    public class LoFloCo2O2WaveformResponse : LoFloWaveformResponseBase {
        private readonly double co2;
        private readonly double o2;

        /// <summary>
        /// CO2 is at indexes 3 and 4 and O2 at 5 and 6, so the DPI starts at 7.
        /// </summary>
        public LoFloCo2O2WaveformResponse(LoFloPacket packet) : base(packet, 7) {
            var co2First = Data[3];
            var co2Second = Data[4];
            co2 = LoFloDeviceHelper.ConvertWaveformBytesToValue(co2First, co2Second);

            var o2First = Data[5];
            var o2Second = Data[6];
            o2 = LoFloDeviceHelper.ConvertWaveformBytesToValue(o2First, o2Second);
        }

        public double Co2 => co2;

        public double O2 => o2;

        public override string ToString() {
            return $"{TimeStamp} - {Command} ({NumberOfBytes}-byte msg): CO2: {Co2}% O2: {O2} - {string.Join(" ", Data)} - {(IsValid ? "OK" : "NOK")}";
        }
    }

    public class LoFloStopResponse : LoFloResponseBase {
        internal LoFloStopResponse(LoFloPacket packet) : base(packet) { }
    }

    public class LoFloNackResponse : LoFloResponseBase {
        private readonly byte commandErrorByte;

        public LoFloNackResponse(LoFloPacket packet) : base(packet) {
            commandErrorByte = Data[2];
        }

        public byte CommandErrorByte => commandErrorByte;
    }

    public class LoFloSettingResponse : LoFloResponseBase {
        internal LoFloSettingResponse(LoFloPacket packet) : base(packet) { }
    }

    public class LoFloCapnostatZeroResponse : LoFloResponseBase {
        private readonly byte zeroStatusByte;

        public LoFloCapnostatZeroResponse(LoFloPacket packet) : base(packet) {
            zeroStatusByte = Data[2];
        }

        public byte ZeroStatusByte => zeroStatusByte;

        /// <summary>
        /// Parses the byte's decimal text as an enum name or number, so 0 gives Started and 2 gives
        /// InProgress. Unknown is returned only when parsing fails.
        /// </summary>
        public CapnostatZeroStatus Status => Enum.TryParse(ZeroStatusByte.ToString(), out CapnostatZeroStatus status) ? status : CapnostatZeroStatus.Unknown;
    }
}
