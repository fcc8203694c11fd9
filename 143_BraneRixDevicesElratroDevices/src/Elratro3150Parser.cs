/*
 * Turns a raw byte stream, delivered in chunks of any size, into complete oximeter packets.
 * Incoming bytes fill a five-byte ring buffer. Each full window must pass a checksum; when it
 * fails, the window slides by one byte until the stream is aligned again. Valid windows become
 * frames. A sync frame starts a new packet, later frames are added to it, and full, valid packets
 * are returned. Frames and partial windows carry over between Parse calls, so one instance must
 * serve one stream.
 */
using System;
using System.Collections.Generic;
using log4net;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.SystemUtilities;

namespace BraneRix.Devices.ElratroDevices
{
    public class Elratro3150Parser
    {
        

        private static readonly ILog log = LogManager.GetLogger(typeof (Elratro3150Parser));

        /// <summary>
        /// The packet being filled; it is null until a sync frame arrives, and again after a packet
        /// is emitted or dropped.
        /// </summary>
        private Elratro3150Packet mPacket;

        /// <summary>
        /// Ring buffer of the current window. mTempIndex is the next slot to write, and mTempCount
        /// is how many bytes of the window are filled.
        /// </summary>
        private byte[] mTempData = new byte[5];
        private int mTempIndex;
        private int mTempCount;

        /// <summary>
        /// Counts frames passed over while no packet was open; it is handed to the next packet and
        /// then cleared.
        /// </summary>
        private int mFramesBeforePacket;

        public int FramesInCurrentPacket
        {
            get{ return mPacket?.FrameCount ?? 0; }
        }

        /// <summary>
        /// Parses the given data, returns captures packets
        /// </summary>
        /// <param name="inData">The raw byte data to parse from</param>
        /// <param name="len">The length of the raw data to parse</param>
        /// <returns>A list of parsed packets</returns>
        public List<Elratro3150Packet> Parse(byte[] inData, int len)
        {
            var output = new List<Elratro3150Packet>();
            if (inData == null || inData.Length < len)
            {
                return output;
            }
            if (len < 1)
            {
                return output;
            }
            var position = 0;

            try
            {
                while (position < len)
                {
                    
                    var availableInFrame = mTempData.Length - mTempIndex;
                    var needForFrame = 5 - mTempCount;
                    // Reads no more than the stream has left and the window still needs: after a
                    // slide, mTempCount is 4, so only one byte is read.
                    var toRead = Math.Min(len - position, Math.Min(availableInFrame, needForFrame));
                    Buffer.BlockCopy(inData, position, mTempData, mTempIndex, toRead);
                    position += toRead;
                    mTempCount += toRead;
                    mTempIndex += toRead;
                    // Wrapping the index keeps writes inside the five slots; once the window is
                    // full, it points at the oldest byte.
                    mTempIndex = Lorvitor.SystemUtilities.Utilities.PositiveMod(mTempIndex, 5);

                    if (mTempCount != 5)
                    {
                        continue;
                    }

                    if (!AssertCheckSum())
                    {
                        log.DebugFormat("Index {0}: Failed CheckSum. Sliding window ({1})", position, len);
                        // Dropping one from the count makes the next pass read a single byte, so
                        // the window moves forward one byte rather than discarding five.
                        mTempCount--;
                        // The frames a dropped packet had counted before it started are added
                        // back, so that count is kept.
                        mFramesBeforePacket += mPacket?.FramesBeforePacket ?? 0;
                        mPacket = null;
                        continue;
                    }

                    // retrieve data frame from parsed buffer
                    var rawFrame = mTempData.ExtractCircularBuffer(mTempIndex);

                    mTempCount = 0;
                    Elratro3150PacketFrame frame;
                    try
                    {
                        frame = new Elratro3150PacketFrame(rawFrame);
                    }
                    catch (Elratro3150PacketFrame.BadFrameException e)
                    {
                        log.Debug("Failed Frame sanity check", e);
                        Reset();
                        continue;
                    }

                    // A sync frame always opens a new packet, and any partly filled one is
                    // discarded.
                    if (frame.IsSyncFrame)
                    {
                        if (mPacket != null)
                        {
                            log.DebugFormat("Got next packet before {0} frames of last.", mPacket.FrameCount);
                        }
                        mPacket = new Elratro3150Packet(mFramesBeforePacket);
                        mFramesBeforePacket = 0;
                    }

                    // Frames that arrive before the first sync frame cannot belong to a packet and
                    // are only counted.
                    if (mPacket == null)
                    {
                        mFramesBeforePacket++;
                        continue;
                    }

                    try
                    {
                        mPacket.AddFrame(frame);
                    }
                    catch (Elratro3150Packet.BadPacketException e)
                    {
                        log.Debug("Bad Packet Exception", e);
                        Reset();
                        continue;
                    }
                    // A reset skips to the next frame, so mPacket is not null here.
                    if (mPacket.IsFull && mPacket.IsValid)
                    {
                        output.Add(mPacket);
                        mPacket = null;
                    }
                }
            }
            catch (Exception e)
            {
                // The packets gathered before the failure are still returned.
                log.Error("General Exception parsing.", e);
                log.Debug("Clearing Buffers due to crash...");
                Array.Clear(mTempData, 0, 5);
                mTempIndex = 0;
            }

            return output;
        }

        /// <summary>
        /// Drops the window, the open packet and the skipped-frame count, so parsing starts from
        /// scratch with the next byte.
        /// </summary>
        public void Reset()
        {
            mTempCount = 0;
            mPacket = null;
            mTempData = new byte[5];
            mTempIndex = 0;
            mFramesBeforePacket = 0;
        }

        /// <summary>
        /// The four oldest bytes of the window are summed modulo 256 and compared with the newest
        /// byte. With mTempIndex 2, slots 2, 3, 4 and 0 are summed and slot 1 is the checksum.
        /// </summary>
        private bool AssertCheckSum()
        {
            var sum = 0;
            for (int i = 0; i < 4; i++)
            {
                sum += mTempData[Lorvitor.SystemUtilities.Utilities.PositiveMod(mTempIndex - 5 + i, 5)];
            }
            return sum%256 == mTempData[Lorvitor.SystemUtilities.Utilities.PositiveMod(mTempIndex - 1, 5)];
        }
    }
}
