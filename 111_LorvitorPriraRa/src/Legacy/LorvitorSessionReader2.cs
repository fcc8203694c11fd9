/*
 * Indexes the data blocks of a file by id and reads 16-bit sample bytes back out of them. The
 * constructor scans the file once, starting at the header's DataOffset. For each block it records
 * the id, payload position, byte size and timestamp in per-id lists, keeping file order. The
 * reader stays open afterwards so GetRawData can seek to those recorded positions later.
 * GetRawData guards its seek-then-read on the shared reader with a lock, and Close releases the
 * reader at most once.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Lorvitor.PriraRa.Legacy
{
    public class LorvitorSessionReader2
    {
        private readonly BinaryReader _rd;
        private readonly LorvitorHeader _header;
        private bool _ownsStream = true;
        private readonly object _lock = new object();
        /// <summary>
        /// Blocks are grouped by id, and each list keeps the order in which its blocks appear in
        /// the stream.
        /// </summary>
        private readonly Dictionary<int, List<LorvitorDataMap>> _maps = new Dictionary<int, List<LorvitorDataMap>>();

        public LorvitorSessionReader2(BinaryReader reader, LorvitorHeader header)
        {
            _rd = reader;
            _header = header;
            // With a null reader or header nothing is indexed, and every id then maps to an empty
            // array.
            if (_rd != null && _header != null)
            {
                ReadData();
            }
        }

        private void ReadData()
        {
            _rd.BaseStream.Seek(_header.DataOffset, SeekOrigin.Begin);
            try
            {
                // Each block is a 14-byte head (Int16 marker, Int32 id, UInt32 timestamp, Int32
                // size) followed by size payload bytes. The loop stops at end of stream, at the
                // first head whose marker is not 0x100, or at any read or seek exception, and
                // keeps the blocks found so far.
                while (_rd.BaseStream.Position < _rd.BaseStream.Length)
                {
                    if (_rd.ReadInt16() != 0x100)
                    {
                        break;
                    }
                    int id = _rd.ReadInt32();
                    uint timestamp = _rd.ReadUInt32();
                    int size = _rd.ReadInt32();
                    if (!_maps.ContainsKey(id))
                    {
                        _maps.Add(id, new List<LorvitorDataMap>());
                    }
                    // Position is taken after the head, so it points at the first payload byte.
                    _maps[id].Add(new LorvitorDataMap(id, _rd.BaseStream.Position, size, timestamp));
                    _rd.BaseStream.Seek(size, SeekOrigin.Current);
                }
            }
            catch
            {
            }
        }

        public void Close()
        {
            if (_rd != null && _ownsStream)
            {
                // Cleared before closing, so a second Close does nothing.
                _ownsStream = false;
                _rd.Close();
            }
        }

        public int NumberOfSignals
        {
            get
            {
                return _header.Signals.Length;
            }
        }

        public LorvitorDataMap[] GetMapFor(int id)
        {
            if (!_maps.ContainsKey(id))
            {
                return new LorvitorDataMap[0];
            }
            return _maps[id].ToArray();
        }

        public byte[] GetRawData(LorvitorDataMap map, long startIndex, long size)
        {
            lock (_lock)
            {
                if (map == null)
                {
                    return new byte[0];
                }
                // startIndex and size count 2-byte samples, so a 1000-byte block holds 500. A
                // startIndex of 450 with size 100 yields 50 samples (100 bytes). A start past the
                // end yields zero bytes.
                long s = Math.Max(0L, Math.Min(size, map.Size / 2L - startIndex));
                _rd.BaseStream.Seek(map.Position + 2L * startIndex, SeekOrigin.Begin);
                return _rd.ReadBytes((int)s * 2);
            }
        }
    }
}
