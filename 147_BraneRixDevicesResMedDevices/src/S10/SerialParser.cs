// The S10's serial framing, written from its callers.
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Linq;
using System.Text;

namespace BraneRix.Devices.ResMedDevices.S10
{
    /// <summary>
    /// Cuts the S10's serial bytes into frames and hands their packets to the output: data frames ('L') hold PMD samples
    /// (counter, mask pressure in 1/50 cmH2O, flow in signed 1/10 l/min, optionally leak in 1/10 l/min) or APN events
    /// (counter, type, duration in seconds), command responses ('R') a variable and its hex value. A frame whose CRC does not
    /// match, and error and busy frames, give no packet; bytes of a frame not yet complete wait for the next call.
    /// </summary>
    public class SerialParser
    {
        private readonly BlockingCollection<Packet> _output;
        private readonly StringBuilder _buffer = new StringBuilder();

        public SerialParser(BlockingCollection<Packet> output)
        {
            _output = output;
        }

        /// <summary>A command frame ('Q') holding the command's text.</summary>
        public static byte[] BuildCommand(string command)
        {
            return Frame((char)Constants.DESCRIPTOR_COMMAND, command);
        }

        /// <summary>A frame of the given descriptor and text, its length and CRC added.</summary>
        public static byte[] Frame(char descriptor, string text)
        {
            var head = (char)Constants.STARTBYTE + descriptor.ToString() + (text.Length + 9).ToString("X3") + text;
            var bytes = Encoding.ASCII.GetBytes(head);
            return Encoding.ASCII.GetBytes(head + ResMedUtilities.Crc(bytes, 0, bytes.Length).ToString("X4"));
        }

        public void Parse(byte[] data, int offset, int count, int packageId)
        {
            _buffer.Append(Encoding.ASCII.GetString(data, offset, count));
            while (true)
            {
                var text = _buffer.ToString();
                int start = text.IndexOf((char)Constants.STARTBYTE);
                if (start < 0)
                {
                    _buffer.Clear();
                    return;
                }
                int length;
                if (text.Length - start < 5)
                {
                    _buffer.Remove(0, start);
                    return;
                }
                if (!int.TryParse(text.Substring(start + 2, 3), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out length) || length < 9)
                {
                    _buffer.Remove(0, start + 1);
                    continue;
                }
                if (text.Length - start < length)
                {
                    _buffer.Remove(0, start);
                    return;
                }
                var frame = text.Substring(start, length);
                var bytes = Encoding.ASCII.GetBytes(frame);
                ushort crc;
                if (ushort.TryParse(frame.Substring(length - 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out crc)
                    && crc == ResMedUtilities.Crc(bytes, 0, length - 4))
                {
                    _buffer.Remove(0, start + length);
                    var packet = ToPacket(frame[1], frame.Substring(5, length - 9), packageId);
                    if (packet != null)
                    {
                        _output.Add(packet);
                    }
                }
                else
                {
                    _buffer.Remove(0, start + 1);
                }
            }
        }

        private static Packet ToPacket(char descriptor, string text, int packageId)
        {
            if (descriptor == Constants.DESCRIPTOR_DATA && text.StartsWith(Constants.SUBDESCRIPTOR_PMD) && (text.Length == 13 || text.Length == 17))
            {
                var counter = Hex(text, 3, 2);
                var maskPressure = Hex(text, 5, 4) / 50.0;
                var flow = (short)Hex(text, 9, 4) / 10.0;
                return text.Length == 17
                    ? new PmdPacket(packageId, counter, maskPressure, flow, Hex(text, 13, 4) / 10.0)
                    : new PmdPacket(packageId, counter, maskPressure, flow);
            }
            if (descriptor == Constants.DESCRIPTOR_DATA && text.StartsWith(Constants.SUBDESCRIPTOR_APN) && text.Length == 11)
            {
                return new ApneaPacket(packageId, Hex(text, 3, 2), Hex(text, 5, 2), Hex(text, 7, 4));
            }
            if (descriptor == Constants.DESCRIPTOR_COMMANDRESPONSE)
            {
                var words = text.Split(' ');
                int at = Array.FindIndex(words, w => w.StartsWith("#") || w.StartsWith("&"));
                if (at >= 0 && at + 1 < words.Length)
                {
                    return new CommandResponsePacket(packageId, words[at], words.Last(), text);
                }
            }
            return null;
        }

        private static int Hex(string text, int start, int length)
        {
            return int.Parse(text.Substring(start, length), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
        }
    }
}
