/*
 * Assembles one device frame from bytes fed in one at a time. Bytes are ignored until a high-bit
 * byte that parses as a command arrives; it is kept as the first byte, stamps the frame's time and
 * starts a stopwatch. The next byte gives the count of bytes that follow it, and the frame is
 * complete once command, count and that many bytes are held. GetPacket returns a packet only for a
 * complete frame that arrived within the packet timeout and passes the checksum.
 */
namespace QuadeZo.ZentevikDevices
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using Models;

    public class LoFloPacketBuilder
    {
        private readonly List<byte> _data = new List<byte>();

        private readonly Stopwatch _stopwatch = new Stopwatch();
        
        [SuppressMessage("ReSharper", "CollectionNeverUpdated.Global")]
        public IReadOnlyList<byte> Data => _data.AsReadOnly();

        public DateTime TimeStamp { get; private set; }

        public LoFloConstants.Command? Command { get; private set; }

        public int NumberOfBytes { get; private set; }

        public bool IsComplete { get; private set; }

        /// <summary>
        /// The stopwatch stops on completion, so a complete frame keeps the time it took; before
        /// any command it reads zero.
        /// </summary>
        public bool HasTimedOut => _stopwatch.Elapsed.TotalMilliseconds > LoFloConstants.PacketTimeout.TotalMilliseconds;

        public bool IsValid => !HasTimedOut && IsComplete && Command.HasValue && LoFloDeviceHelper.HasValidCheckSum(Data.ToArray());

        public override string ToString()
        {
            return $"{nameof(TimeStamp)}: {TimeStamp}; " +
                   $"{nameof(Command)}: {Command}; " +
                   $"{nameof(Data)}: {string.Join(", ", Data)}; " +
                   $"{nameof(IsValid)}: {IsValid}; " +
                   $"{nameof(IsComplete)}: {IsComplete}; " +
                   $"{nameof(HasTimedOut)}: {HasTimedOut}";
        }

        public bool IsInitialized => Command.HasValue;

        public LoFloPacket GetPacket()
        {
            return!IsValid || !Command.HasValue
                       ? null
                       : new LoFloPacket(Command.Value, Data, TimeStamp);
        }

        public void Add(byte data, DateTime timeStamp)
        {
            if (!TryToAddData(data, timeStamp))
            {
                return;
            }

            // The byte after the command is the count: a count of 3 completes the frame at five
            // bytes (command, count, two payload bytes, checksum).
            if (_data.Count == 1)
            {
                NumberOfBytes = data;
            }

            _data.Add(data);

            // A count of zero never completes the frame.
            if (NumberOfBytes <= 0 || _data.Count != NumberOfBytes + 2)
            {
                return;
            }

            _stopwatch.Stop();
            IsComplete = true;
        }

        private bool TryToAddData(byte data, DateTime timeStamp)
        {
            if (_data.Any())

            {
                return true;
            }

            return Command.HasValue || TryToAddDataIfNoCommand(data, timeStamp);
        }

        private bool TryToAddDataIfNoCommand(byte data, DateTime timeStamp)
        {
            if (!LoFloDeviceHelper.IsCommandByte(data))
            {
                return false;
            }

            if (!Enum.TryParse(data.ToString(), out LoFloConstants.Command command))
            {
                return false;
            }

            _stopwatch.Restart();
            TimeStamp = timeStamp;
            Command = command;

            return true;
        }
    }
}
