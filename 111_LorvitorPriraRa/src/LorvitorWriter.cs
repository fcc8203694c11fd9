/*
 * Writes a tagged binary file format: a short file signature at the start, followed by records
 * that each hold a short tag, a uint payload length and the payload. The bulk and session-header
 * methods write channel template data and session metadata at given positions. They return sizes
 * or stream positions so callers can reserve space or patch values later. Most writers finish with
 * VerifyFileHeader, which re-reads the first 100 bytes, logs them with the call stack when they
 * lack the expected signature, and leaves the stream at its end.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using Lorvitor.ComponentModel;
using Microsoft.Win32.SafeHandles;
using System.Data;
using System.Timers;
using Lorvitor.PriraRa.Intermediate;

using log4net;
using System.Runtime.CompilerServices;
using Lorvitor.ComponentModel.Extensions;

namespace Lorvitor.PriraRa
{
    internal static class LorvitorWriter
    {

        private static ILog _logger = LogManager.GetLogger(typeof(LorvitorWriter));

        #region Binaries
        internal static void WriteHeader(BinaryWriter writer)
        {
            writer.Seek(0, SeekOrigin.Begin);
            byte [] t = Encoding.ASCII.GetBytes("LORVITOR");
            // Writes only the first three ASCII bytes of the signature, followed by the byte 3.
            writer.Write(t, 0, 3);
            writer.Write((byte)3);

            VerifyFileHeader(writer);
        }

        internal static void Write(short id, DateTime time, BinaryWriter writer)
        {
            writer.Write(id);
            writer.Write(8u);
            writer.Write((short)time.Year);
            writer.Write((byte)time.Month);
            writer.Write((byte)time.Day);
            writer.Write((byte)time.Hour);
            writer.Write((byte)time.Minute);
            writer.Write((byte)time.Second);
            // The payload is 8 bytes: a two-byte year, five single bytes, then hundredths of a
            // second, e.g. 567 ms is stored as 56.
            writer.Write((byte)(time.Millisecond / 10));
        }

        internal static void Write(short id, string data, BinaryWriter writer)
        {
            // Null or empty text writes no record at all, not even a tag.
            if (string.IsNullOrEmpty(data))
            {
                return;
            }

            // Text is UTF-16 little-endian, so the length field counts bytes, two per character
            // for most text.
            byte[] dataBytes = Encoding.Unicode.GetBytes(data);

            writer.Write(id);
            writer.Write((uint)dataBytes.Length);
            writer.Write(dataBytes);
        }

        internal static void Write(short id, double data, BinaryWriter writer)
        {
            writer.Write(id);
            writer.Write(8u);
            writer.Write(data);
        }

        private static void Write(short id, uint data, BinaryWriter writer)
        {
            writer.Write(id);
            writer.Write(4u);
            writer.Write(data);
        }

        private static void Write(short id, byte[] array, BinaryWriter writer)
        {
            writer.Write(id);
            writer.Write((uint)array.Length);
            writer.Write(array);
        }

        internal static int WriteBulkDownload(BinaryWriter writer, ChannelTemplate channelTemplate, long position, int bulkSize)
        {
            writer.BaseStream.Seek(position, SeekOrigin.Begin);

            Write((short)1, channelTemplate.HASH, writer);

            Encoding encoding = Encoding.Unicode;

            string xml = channelTemplate.ToXML();
            byte[] xmlBytes = encoding.GetBytes(xml);
            byte[] fillBytes;

            // Without a bulk size, the buffer holds the XML plus 100 zero bytes of slack. With
            // one, the XML must fit or CopyTo throws, and the rest stays zero-filled.
            fillBytes = (bulkSize > 0) ? new byte[bulkSize] : new byte[xmlBytes.Length + 100];

            xmlBytes.CopyTo(fillBytes, 0);

            Write((short)0x0100, fillBytes, writer);

            VerifyFileHeader(writer);

            writer.BaseStream.Seek(0, SeekOrigin.End);

            // Returns the reserved payload length, not the XML length.
            return fillBytes.Length;
        }

        internal static int WriteBulkOnline(BinaryWriter writer, ChannelTemplate channelTemplate, long position, out long samplingRatePosition)
        {
            writer.BaseStream.Seek(position, SeekOrigin.Begin);

            Write((short)1, channelTemplate.HASH, writer);

            // Position of the sampling-rate record's tag, so the rate can later be rewritten in
            // place with the same 14-byte record.
            samplingRatePosition = writer.BaseStream.Position;
            Write((short)144, (double)channelTemplate.SamplingRate, writer);

            Encoding encoding = Encoding.Unicode;
            string xml = channelTemplate.ToXML();

            byte[] xmlBytes = encoding.GetBytes(xml);

            Write((short)0x0100, xmlBytes, writer);

            VerifyFileHeader(writer);

            writer.BaseStream.Seek(0, SeekOrigin.End);

            return xmlBytes.Length;
        }

        internal static long WriteSessionHeader(DateTime _startTime, double _samplingRate, BinaryWriter writer, bool writeChunk)
        {
            Write((short)0x0200, _startTime.ToCompactISOString(true), writer);
            Write((short)0x0202, _samplingRate, writer);

            if (writeChunk)
            {
                // The chunk length is written as a zero placeholder. The returned position points
                // at it so the caller can patch in the real size later, and -1 signals that no
                // chunk was opened.
                writer.Write((short)0x0201);
                long chunkStart = writer.BaseStream.Position;
                writer.Write((int)0);

                VerifyFileHeader(writer);

                return (chunkStart);
            }

            else
            {
                VerifyFileHeader(writer);
                return (-1);
            }
        }

        private static void VerifyFileHeader(BinaryWriter writer)
        {
            // Seeks to the start and then to the end, so callers cannot rely on the position they
            // had before this call.
            writer.Seek(0, SeekOrigin.Begin);
            BinaryReader r = new BinaryReader(writer.BaseStream);
            string s = Encoding.Default.GetString(r.ReadBytes(100));

            if (!s.StartsWith("LORVITOR") && !string.IsNullOrEmpty(s))
            {
                _logger.DebugFormat("After writing(first 100bytes): {0} ", s);

                var bts = new System.Diagnostics.StackTrace();
                var frames = bts.GetFrames();

                var sb = new StringBuilder();
                foreach (var cf in frames)
                {
                    sb.AppendLine(cf.GetMethod().Name);
                }

                _logger.DebugFormat("Call stack : {0}", sb.ToString());
            }

            writer.Seek(0, SeekOrigin.End);
        }
        #endregion
    }
}
