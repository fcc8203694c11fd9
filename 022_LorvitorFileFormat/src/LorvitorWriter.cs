/*
 * Writes tagged sections of a signal file through a BinaryWriter. The tag helpers emit a 16-bit
 * type, a 32-bit unsigned length and the payload, with strings stored as UTF-16. The template and
 * session writers position the stream, write their sections, then call VerifySignature.
 * VerifySignature rereads the first 100 bytes to log a debug trace when the signature is missing,
 * and always leaves the writer at the stream end so later writes append.
 */
using log4net;
using BraneRix.ComponentModel;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;

internal static class LorvitorWriter
{
	private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

	internal static void WriteFileHeader(BinaryWriter writer)
	{
		writer.Seek(0, SeekOrigin.Begin);
		byte[] bytes = Encoding.ASCII.GetBytes(EmbeddedStrings.Lookup(1315342024));
		writer.Write(bytes, 0, 3);
		writer.Write((byte)3);
		LorvitorWriter.VerifySignature(writer);
	}

	internal static void WriteDateTimeTag(short type, DateTime value, BinaryWriter writer)
	{
		writer.Write(type);
		// The length is fixed at 8 for the packed date: a 2-byte year, five single bytes, then
		// hundredths of a second. For example, 456 ms is stored as 45.
		writer.Write(8u);
		writer.Write((short)value.Year);
		writer.Write((byte)value.Month);
		writer.Write((byte)value.Day);
		writer.Write((byte)value.Hour);
		writer.Write((byte)value.Minute);
		writer.Write((byte)value.Second);
		writer.Write((byte)(value.Millisecond / 10));
	}

	internal static void WriteStringTag(short type, string value, BinaryWriter writer)
	{
		// Null or empty strings write nothing, not even the type. "Hi" writes a length of 4 bytes.
		if (!string.IsNullOrEmpty(value))
		{
			Encoding unicode = Encoding.Unicode;
			byte[] valueBytes = unicode.GetBytes(value);
			writer.Write(type);
			writer.Write((uint)valueBytes.Length);
			writer.Write(valueBytes);
		}
	}

	internal static void WriteDoubleTag(short type, double value, BinaryWriter writer)
	{
		writer.Write(type);
		writer.Write(8u);
		writer.Write(value);
	}

	private static void WriteBytesTag(short type, byte[] value, BinaryWriter writer)
	{
		writer.Write(type);
		writer.Write((uint)value.Length);
		writer.Write(value);
	}

	internal static int WriteChannelTemplate(BinaryWriter writer, ChannelTemplate template, long offset, int size)
	{
		LorvitorWriter.log.DebugFormat(EmbeddedStrings.Lookup(1315341730), new object[]
		{
			offset,
			(short)1,
			template.HASH,
			size
		});
		writer.BaseStream.Seek(offset, SeekOrigin.Begin);
		LorvitorWriter.WriteStringTag(1, template.HASH, writer);
		Encoding unicode = Encoding.Unicode;
		string xml = template.ToXML();
		byte[] xmlBytes = unicode.GetBytes(xml);
		byte[] slotBytes;
		// A fixed slot size lets the template be rewritten in place at the same offset. With size
		// 0 the slot is the XML length plus 100 spare bytes, so 400 XML bytes give a 500-byte
		// slot. The returned length is the size a later rewrite should pass. A size smaller than
		// the XML makes Array.Copy throw.
		if (size > 0)
		{
			slotBytes = new byte[size];
		}
		else
		{
			slotBytes = new byte[xmlBytes.Length + 100];
		}
		LorvitorWriter.log.DebugFormat(EmbeddedStrings.Lookup(1315341634), new object[]
		{
			slotBytes.Length
		});
		// Slot bytes past the XML stay zero.
		Array.Copy(xmlBytes, 0, slotBytes, 0, xmlBytes.Length);
		LorvitorWriter.WriteBytesTag(256, slotBytes, writer);
		LorvitorWriter.VerifySignature(writer);
		writer.BaseStream.Seek(0L, SeekOrigin.End);
		return slotBytes.Length;
	}

	internal static int WriteChannelTemplateOffset(BinaryWriter writer, ChannelTemplate template, long offset, out long xmlOffset)
	{
		LorvitorWriter.log.DebugFormat(EmbeddedStrings.Lookup(1315341593), new object[]
		{
			offset,
			(short)1,
			template.HASH
		});
		writer.BaseStream.Seek(offset, SeekOrigin.Begin);
		LorvitorWriter.WriteStringTag(1, template.HASH, writer);
		// xmlOffset records where the sampling-rate tag begins, directly after the hash string.
		xmlOffset = writer.BaseStream.Position;
		LorvitorWriter.log.DebugFormat(EmbeddedStrings.Lookup(1315341003), new object[]
		{
			xmlOffset
		});
		LorvitorWriter.WriteDoubleTag(144, template.SamplingRate, writer);
		Encoding unicode = Encoding.Unicode;
		string xml = template.ToXML();
		byte[] xmlBytes = unicode.GetBytes(xml);
		LorvitorWriter.log.DebugFormat(EmbeddedStrings.Lookup(1315341634), new object[]
		{
			xmlBytes.Length
		});
		LorvitorWriter.WriteBytesTag(256, xmlBytes, writer);
		LorvitorWriter.VerifySignature(writer);
		writer.BaseStream.Seek(0L, SeekOrigin.End);
		return xmlBytes.Length;
	}

	internal static long WriteSessionHeader(DateTime startTime, double samplingRate, BinaryWriter writer, bool writeCount)
	{
		LorvitorWriter.WriteStringTag(512, DateTimeExtensions.ToCompactISOString(startTime, true), writer);
		LorvitorWriter.WriteDoubleTag(514, samplingRate, writer);
		long result;
		if (writeCount)
		{
			writer.Write((short)513);
			long position = writer.BaseStream.Position;
			// Writes a zero placeholder for the count. The returned position points at it so a
			// value can be written there later; -1 means no such field was written.
			writer.Write(0);
			LorvitorWriter.VerifySignature(writer);
			result = position;
		}
		else
		{
			LorvitorWriter.VerifySignature(writer);
			result = -1L;
		}
		return result;
	}

	private static void VerifySignature(BinaryWriter writer)
	{
		// Encoding.Default decodes the first 100 bytes only so their start can be compared with
		// the signature. An empty read, as on a new file, logs nothing.
		writer.Seek(0, SeekOrigin.Begin);
		Stream baseStream = writer.BaseStream;
		BinaryReader stream = new BinaryReader(baseStream);
		string @string = Encoding.Default.GetString(stream.ReadBytes(100));
		if (!@string.StartsWith(EmbeddedStrings.Lookup(1315342024)) && !string.IsNullOrEmpty(@string))
		{
			LorvitorWriter.log.DebugFormat(EmbeddedStrings.Lookup(1315340958), new object[]
			{
				@string
			});
			StackTrace stackTrace = new StackTrace();
			StackFrame[] frames = stackTrace.GetFrames();
			StringBuilder stringBuilder = new StringBuilder();
			foreach (StackFrame stackFrame in frames)
			{
				stringBuilder.AppendLine(stackFrame.GetMethod().Name);
			}
			LorvitorWriter.log.DebugFormat(EmbeddedStrings.Lookup(1315340912), new object[]
			{
				stringBuilder.ToString()
			});
		}
		writer.Seek(0, SeekOrigin.End);
	}
}
