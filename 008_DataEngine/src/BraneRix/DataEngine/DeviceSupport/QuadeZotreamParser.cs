/*
 * Rebuilds framed packets from bytes that arrive in arbitrary chunks. ProcessStream appends each
 * chunk to a FragmentedStream and searches for a 6-byte header whose first byte checks the other
 * five. It then waits until the whole payload has arrived and verifies it with a second checksum.
 * Verified packets are created per type through packageCreators and queued for GetPackage.
 * headerFound and currentPackage carry a half-read packet across calls, so a payload split over
 * several chunks is completed later.
 */
using System;
using System.Collections.Generic;
using System.IO;

using BraneRix.ComponentModel;
using BraneRix.DataEngine;

namespace BraneRix.DataEngine.DeviceSupport
{
	public class QuadeZotreamParser
	{
        public delegate DataPackage CreatePackageType();

        /// <summary>
        /// Header layout: byte 0 checks bytes 1-5, bytes 1-2 hold the payload checksum, byte 3 the
        /// type, and bytes 4-5 the payload size; both words are read by BitConverter in machine
        /// byte order.
        /// </summary>
        private const int HeaderSize = 6;
        private const int PayloadChecksumStart = 3;
        private const ushort HeaderChecksumSeed = 90;
        private const ushort PayloadChecksumSeed = 165;
        /// <summary>
        /// When failed header checks have moved more than this many bytes past the last accepted
        /// header, ProcessStream stops for the current call.
        /// </summary>
        private const long MaxPacketSize = 1000000L;

        private Queue<DataPackage> packageQueue = new Queue<DataPackage>();
        private FragmentedStream stream = new FragmentedStream();

        private DataPackage currentPackage;
        private long packetStartPosition = -1L;
        private bool headerFound;
        private byte[] buffer = new byte[0x7fff];

        // Valid message payload size will be verified against this dictionary
        private Dictionary<uint, uint> maxPayloadSizes = new Dictionary<uint, uint>()
                                                        {
                                                            { 250, 512 },
                                                            { 255, 570 },
                                                            { 254, 512 },
                                                            { 253, 2 },
                                                            { 252, 2 },
                                                            { 90, 60 },
                                                            { 165, 8 },
                                                            { 249, 1024 },
                                                            { 251, 12 },
                                                            { 246, 1024 },
                                                            { 248, 1024 },
                                                            { 247, 100 },
                                                            { 243, 50 },
                                                            { 242, 100 },
                                                            { 241, 10 },
                                                            { 240, 40 },
                                                            { 244, 40 },
                                                            { 238, 400 },
                                                            { 239, 100 },
                                                            { 237, 200 }
                                                        };

        /// <summary>
        /// Key 0 is the fallback creator; types 253/252 and 240/239 share creators.
        /// </summary>
        private Dictionary<uint, CreatePackageType> packageCreators = new Dictionary<uint, CreatePackageType>();

        public QuadeZotreamParser()
        {
            packageCreators.Add(0, DataPackage.CreatePackage);
            packageCreators.Add(250, ChannelQualityPackage.CreatePackage);
            packageCreators.Add(255, ChannelDataPackage.CreatePackage);
            packageCreators.Add(254, ChannelInfoPackage.CreatePackage);
            packageCreators.Add(253, ConnectPackage.CreatePackage);
            packageCreators.Add(252, ConnectPackage.CreatePackage);
            packageCreators.Add(90, RecProtocolPackage.CreatePackage);
            packageCreators.Add(165, KeyFramePackage.CreatePackage);
            packageCreators.Add(249, StudyQualityPackage.CreatePackage);
            packageCreators.Add(251, TimestampPackage.CreatePackage);
            packageCreators.Add(246, FileChunkPackage.CreatePackage);
            packageCreators.Add(247, RecordIDPackage.CreatePackage);
            packageCreators.Add(248, EventPackage.CreatePackage);
            packageCreators.Add(243, DeviceStatePackage.CreatePackage);
            packageCreators.Add(242, SerialPortInfoPackage.CreatePackage);
            packageCreators.Add(241, LoginPromptPackage.CreatePackage);
            packageCreators.Add(240, LoginChallengePackage.CreatePackage);
            packageCreators.Add(244, CommandResultPackage.CreatePackage);
            packageCreators.Add(238, LargeBinaryObjectPackage.CreatePackage);
            packageCreators.Add(239, LoginChallengePackage.CreatePackage);
            packageCreators.Add(237, ChannelReferencesPackage.CreatePackage);
        }

        /// <summary>
        /// Returns when fewer than six bytes are left for a header, when a payload is incomplete,
        /// or past the garbage limit; unread bytes stay in the stream for the next call.
        /// </summary>
        public void ProcessStream(byte[] data, int length)
        {
            stream.Write(data, 0, length);
            while (stream.Position <= stream.Length)
            {
                if (!this.headerFound)
                {
                    int read = stream.Read(buffer, 0, HeaderSize);
                    if (read == HeaderSize)
                    {
                        if (!ReadHeader())
                        {
                            long size = stream.Position - packetStartPosition;
                            if (size > MaxPacketSize)
                                return;
                        }
                        else
                        {
                            // Possible start of valid packet found!
                            packetStartPosition = stream.Position;
                        }
                    }
                    else
                    {
                        // Not enough data, revert to original stream position
                        stream.Seek((long)(-read), SeekOrigin.Current);
                        return;
                    }
                }
                else
                {
                    if (!ReadPayload())
                        return;
                }
            }
        }

        /// <summary>
        /// Returns false to wait for more bytes. Otherwise it reads the payload behind the header
        /// and queues the package only if its checksum matches, dropping mismatches silently;
        /// header searching resumes either way.
        /// </summary>
        private bool ReadPayload()
        {
            int remaining = (int)(stream.Length - stream.Position);
            if (remaining >= currentPackage.Size)
            {
                // Process full packet found
                int length = stream.Read(buffer, HeaderSize, (int)currentPackage.Size);
                if (length == currentPackage.Size)
                {
                    // The sum covers type, size and payload. For type 251, size 12 and twelve zero
                    // payload bytes: 251+12+0+165 = 428 = 0x01AC, so header bytes 1-2 must be
                    // 0xAC, 0x01 on a little-endian machine.
                    ushort checkSum = ComputeChecksum(buffer, PayloadChecksumStart, (int)(currentPackage.Size + HeaderSize), PayloadChecksumSeed);
                    if (checkSum == currentPackage.Checksum)
                    {
                        byte[] payloadData = new byte[(int)currentPackage.Size];
                        Buffer.BlockCopy(buffer, HeaderSize, payloadData, 0, (int)currentPackage.Size);
                        currentPackage.Payload = payloadData;

                        // Add parsed package to queue for consuming
                        packageQueue.Enqueue(currentPackage);
                    }
                    stream.Flush();
                    headerFound = false;
                }
                return true;
            }
            else
            {
                // Need more data, reached end of stream
                return false;
            }
        }

        /// <summary>
        /// Adds each byte from start up to, but not including, end onto the seed in a ushort,
        /// wrapping past 65535. The do-while reads at least one byte, so end must exceed start, as
        /// it does in both calls here.
        /// </summary>
        private unsafe ushort ComputeChecksum(byte[] data, int start, int end, ushort seed)
        {
            fixed (byte* p = data)
            {
                byte* byteData = p + start;
                byte* last = p + end;

                do
                {
                    seed += *byteData++;
                } while (byteData != last);
                return seed;
            }
        }

        /// <summary>
        /// Returns false after moving the window one byte forward, since it seeks back 5 after a
        /// 6-byte read. Returns true whenever the header checksum holds, even if the type or size
        /// is then rejected.
        /// </summary>
        private bool ReadHeader()
        {
            // For bytes 14, 0xAC, 0x01, 251, 12, 0: 172+1+251+12+0+90 = 526, and 526 & 255 = 14
            // matches byte 0; size 12 is within type 251's limit of 12.
            if (buffer[0] != (ComputeChecksum(buffer, 1, HeaderSize, HeaderChecksumSeed) & 255))
            {
                stream.Seek(-5, SeekOrigin.Current);
                return false;
            }
            else
            {
                ushort checksum, size;
                byte type;
                checksum = BitConverter.ToUInt16(buffer, 1);
                type = buffer[3];
                size = BitConverter.ToUInt16(buffer, 4);
                if (maxPayloadSizes.ContainsKey(type) && size <= maxPayloadSizes[type])
                {
                    currentPackage = CreatePackage(type);
                    currentPackage.Checksum = checksum;
                    currentPackage.PacketType = type;
                    currentPackage.Size = size;
                    headerFound = true;
                }
                else
                {
                    // For an unlisted type or an oversize payload, the declared payload is skipped
                    // and headerFound stays false, so the next read starts after it.
                    stream.Seek(size, SeekOrigin.Current);
                }
                return true;
            }
        }

        /// <summary>
        /// A type with no registered creator gets the key 0 creator, a plain DataPackage.
        /// </summary>
        private DataPackage CreatePackage(byte packageType)
        {
            CreatePackageType creator = null;
            
            if (packageCreators.TryGetValue(packageType, out creator))
            {
                return creator();
            }

            return packageCreators[0]();
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException for a type that is already registered. A new
        /// type is parsed only if maxPayloadSizes lists it.
        /// </summary>
        public void AddPackageCreator(uint packageType, CreatePackageType creator)
        {
            packageCreators.Add(packageType, creator);
        }

        /// <summary>
        /// Returns packages first in, first out, and null when the queue is empty.
        /// </summary>
        public DataPackage GetPackage()
        {
            if (packageQueue.Count > 0)
                return packageQueue.Dequeue();

            return null;
        }
	}
}
