using log4net;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.SystemUtilities;
using Utilities = Lorvitor.SystemUtilities.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuadeZo.QuadeZo.C1.Adc
{
    /// <summary>
    /// Reassembles 40-byte ADC frames from a byte stream whose chunks may split or misalign frames.
    /// Partial frame state is kept between calls, so one instance must serve only one stream.
    /// </summary>
    public class AdcParser
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(AdcParser));

        /// <summary>
        /// Frame layout: 2 header bytes, a 2-byte little-endian checksum, then 36 content bytes
        /// (8-byte counter and 14 samples of 2 bytes each).
        /// </summary>
        private const int PacketLength = 40;
        private const int PacketContentLength = 36;
        private const byte PacketHeader1 = 222;
        private const byte PacketHeader2 = 186;

        private readonly byte[] buffer = new byte[PacketLength];
        /// <summary>
        /// Write position in the circular buffer. It only grows, and PositiveMod maps it into
        /// 0..39.
        /// </summary>
        private int i;
        /// <summary>
        /// Number of bytes currently held toward a frame, from 0 to 40.
        /// </summary>
        private int Total;

        public AdcParser() { }

        public List<AdcPacket> Parse(byte[] input, int len)
        {
            // Extract the packets contained in the input
            // - if there is more than one packet, they will be ordered by the counter
            List<AdcPacket> packets = new List<AdcPacket>();

            if (input == null)
                return packets;

            if (input.Length < len)
                return packets;

            if (len < 1)
                return packets;

            int bytesProcessed = 0;
            try
            {
                while (bytesProcessed < len)
                {
                    // Remaining bytes in the input
                    int remainingBytes = len - bytesProcessed;

                    // Copy as many bytes from the input as we can (as many as will fit in our circular buffer), and blindly push it in there
                    int dest = Utilities.PositiveMod(i, buffer.Length);
                    // Copying stops at the buffer's physical end and never goes past a full frame,
                    // so each pass is evaluated as soon as 40 bytes are held.
                    int count = Math.Min(remainingBytes, Math.Min(buffer.Length - dest, PacketLength - Total)); // Only copy up to the expected range to a maximum of a packet.

                    Buffer.BlockCopy(input, bytesProcessed, buffer, dest, count);
                    bytesProcessed += count;
                    Total += count;
                    i += count;  // We never allow this value to go "negative", because Utilities.PositiveMod will handle any event where it may overflow.
                    

                    if (Total == PacketLength)
                    {
                        // We have as many bytes as are required for a complete packet. do we have a valid packet?
                        AdcPacket input_packet = extractFromBuffer(buffer.ExtractCircularBuffer(Utilities.PositiveMod(i, buffer.Length)));

                        if (input_packet != null)
                        {
                            packets.Add(input_packet);
                            Total = 0;
                        }
                        else
                        {
                            log.Debug("no valid packet found");
                            // No packet was complete. Decrement the Total so we can accept one more packet.
                            Total--;
                        }
                    }
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                // swallow abort exception thrown at debugging
            }
            catch (Exception e)
            {
                log.Error("Failed to parse package from the loop buffer. Ignoring the buffer", e);
                // The third value logged is the circular write position, not a sum of lengths.
                log.ErrorFormat("input {{ len: {0}, given: {1}, sum: {2} }}", input.Length, len, i);
                log.Info("Resetting loop buffer and counter");
                Array.Clear(buffer, 0, PacketLength);
                i = 0;
                Total = 0;
            }
            // The result is sorted by device counter, because frames within one chunk are not
            // assumed to arrive in order.
            return packets.OrderBy(packet => packet.Counter).ToList();
        }

        /// <summary>
        /// If the data is complete and corresponds to a valid ADC packet, 
        /// extract and return a AdcPacket containing the data. Otherwise 
        /// return null.
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private static AdcPacket extractFromBuffer(byte[] data)
        {
            if (data.Length < PacketLength)
            {
                return null;
            }

            if (data[0] != PacketHeader1)
            {
                return null;
            }

            if (data[1] != PacketHeader2)
            {
                return null;
            }

            short packetChecksum = 0;
            packetChecksum += data[2];
            // The checksum is little-endian: low byte first, then high byte.
            packetChecksum += (short)(data[3] << 8);

            byte[] content = new byte[PacketContentLength];

            for (int i = 0; i < PacketContentLength; i++)
            {
                content[i] = data[i + 4];
            }

            short checksum = ComputeChecksum(content);

            if (packetChecksum != checksum)
            {
                return null;
            }

            return ExtractPacketFromContent(content);
        }

        private static AdcPacket ExtractPacketFromContent(byte[] content)
        {
            short[] data = new short[AdcConstants.NumberOfChannels];

            // The counter takes content bytes 0 to 7. Samples start at byte 8, little-endian, so
            // channel 13 occupies bytes 34 and 35.
            long counter = (long)ByteUtilities.ReadUnsignedLong(content, 0);

            for (int i = 0; i < AdcConstants.NumberOfChannels; i++)
            {
                short temp = content[8 + (i * 2)];
                temp += (short)(content[8 + (i * 2) + 1] << 8);

                data[i] = temp;
            }

            return new AdcPacket(counter, data);
        }

        private static short ComputeChecksum(byte[] dataSegment)
        {
            // The checksum must match the device's calculation, seeded with 161. Summing with
            // short wraps on overflow, on both sides of the comparison.
            short checksum = 161; // Magic number. Do not change.

            foreach (byte b in dataSegment)
            {
                checksum += b;
            }

            return checksum;
        }

        /// <summary>
        /// After occassional use, we need to manually reset this status of the packet queue.
        /// </summary>
        public void ClearBuffer()
        {
            // The write position is not reset here. This does no harm, because only relative
            // positions modulo 40 matter once Total is 0.
            Array.Clear(buffer, 0, buffer.Length);
            Total = 0;
        }
    }

}
