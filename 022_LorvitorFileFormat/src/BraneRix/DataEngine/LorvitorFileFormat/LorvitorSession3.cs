/*
 * Gives access to one session of fixed-width samples in a stream. It either reads an existing
 * session from the header's file position or, when opened writable, appends a new session header
 * at the end of the stream and records samples after it. ReadSamples seeks to the wanted sample,
 * reads raw bytes under syncRoot and turns them into scaled doubles with a converter picked by the
 * header's DataFormat. The Write overloads append raw or encoded bytes and advance sampleCount and
 * stopTime. A writable session goes through the constructor, then Write calls, then Close, which
 * stores the final byte length.
 */
using System;
using System.Linq;
using System.Text;
using BraneRix.DataEngine.LorvitorFileFormat.Audio;
using BraneRix.ComponentModel;
using System.IO;

namespace BraneRix.DataEngine.LorvitorFileFormat {
   public class LorvitorSession3 : Session, IWritableSession {
      /// <summary>
      /// Lock object handed in by the caller rather than created here, so any other code holding
      /// the same object is serialized with this session's seeks, reads and writes on the stream.
      /// </summary>
      readonly object syncRoot;
      readonly LorvitorSessionHeader2 header;
      Stream baseStream;
      /// <summary>
      /// Stream offset returned by LorvitorWriter.WriteSessionHeader for the appended header;
      /// WriteDataLength later overwrites it with the data byte count. It stays 0 for read-only
      /// sessions.
      /// </summary>
      readonly long lengthPosition;
      /// <summary>
      /// Offset of sample 0: sample i starts at dataPosition + i * bytesPerSample, so with 3-byte
      /// samples sample 10 starts 30 bytes in.
      /// </summary>
      readonly long dataPosition;
      /// <summary>
      /// Where this session's header was appended; it stays 0 for read-only sessions, which is how
      /// UpdateSessionHeader skips them.
      /// </summary>
      readonly long headerPosition;
      /// <summary>
      /// Samples present: taken from the header when reading, reset to 0 for a new writable session
      /// and raised by each Write.
      /// </summary>
      long sampleCount;
      readonly int bytesPerSample;
      /// <summary>
      /// Set for rates above 90 samples per second; Write(byte[], DateTime) is its one reader.
      /// </summary>
      readonly bool isHighRate;
      readonly bool isAudio;
      readonly double sampleOffset;
      readonly double sampleScale;
      /// <summary>
      /// Time of the last sample, start time plus (sampleCount - 1) / rate seconds, kept in step by
      /// the constructor and by Write.
      /// </summary>
      DateTime stopTime;
      /// <summary>
      /// True from construction of a writable session until Close clears it.
      /// </summary>
      bool isWritable = false;
      readonly DataFormat format;
      /// <summary>
      /// End of the last block this session wrote, or -1 before the first write; it lets Write
      /// notice that a read or other code moved the stream position.
      /// </summary>
      long writePosition = -1;

      internal LorvitorSession3(LorvitorSessionHeader2 sh, Stream stream, bool writeable, object obj)
         : base(sh.StartTime, sh.SamplingRate) {
         syncRoot = obj;
         baseStream = stream;
         // Checked before any field is set, so a read-only stream never yields a writable session.
         if (writeable && !stream.CanWrite) {
            throw new IOException("The underlying stream does not allow writing. Cannot create a writable session.");
         }
         header = sh;
         headerPosition = 0;
         sampleCount = header.NumberOfSamples;
         bytesPerSample = sh.BytesPerSample;
         isHighRate = header.SamplingRate > 90;
         isAudio = header.IsAudio;
         sampleOffset = header.Offset;
         sampleScale = header.Scale;
         format = header.Format;
         lock(syncRoot){
            // A writable session starts empty and appends its header at the current end of the
            // stream; the header is written here with true, while UpdateSessionHeader rewrites it
            // with false.
            if (stream.CanWrite && writeable) {
               isWritable = true;
               sampleCount = 0;
               baseStream.Seek(0, SeekOrigin.End);
               headerPosition = baseStream.Position;
               lengthPosition = LorvitorWriter.WriteSessionHeader(header.StartTime, header.SamplingRate, new BinaryWriter(baseStream), true);
               // Samples follow directly after the header just written.
               dataPosition = baseStream.Position;
            }
            else {
               // Read-only sessions read from where the header says their data begins.
               dataPosition = sh.FilePosition;
            }
            // Example: 201 samples at 100 samples per second end 200 / 100 = 2 s after StartTime,
            // and the Math.Max keeps an empty session from ending before it starts.
            stopTime = this.StartTime.AddSeconds(Math.Max(0, sampleCount - 1) / _samplingRate);
         }
      }

      /// <summary>
      /// Rewrites an appended header in place at headerPosition with the current start time and
      /// rate; the 0 left in headerPosition by read-only sessions makes this do nothing.
      /// </summary>
      public void UpdateSessionHeader() {
         lock (syncRoot) {
            if (baseStream != null && baseStream.CanWrite && headerPosition > 0) {
               baseStream.Seek(headerPosition, SeekOrigin.Begin);
               LorvitorWriter.WriteSessionHeader(this.StartTime, this._samplingRate, new BinaryWriter(baseStream), false);
            }
         }
      }

      /// <summary>
      /// Writes header.NumberOfSamples * BytesPerSample as an unsigned 32-bit value into the 4
      /// bytes just before the header's FilePosition, so 1000 two-byte samples store 2000. The
      /// count comes from the header, not from sampleCount.
      /// </summary>
      public void UpdateSessions() {
         BinaryWriter writer;
         lock(syncRoot){
            if (baseStream != null && baseStream.CanWrite) {
               writer = new BinaryWriter(baseStream);
               writer.BaseStream.Seek(header.FilePosition - 4, SeekOrigin.Begin);
               writer.Write((UInt32)(header.NumberOfSamples * header.BytesPerSample));
            }
         }
      }

      public override long NumberOfSamples {
         get { return sampleCount; }
      }

      /// <summary>
      /// Clamps the request to the stored samples, reads the bytes under the lock and converts them
      /// outside it; an IOException from the stream yields an empty array instead of propagating.
      /// </summary>
      public override double[] ReadSamples(long index, long length, ReadOptions options) {
         double[] result;
         try {
            // Example: with 100 samples, index 95 and length 10 give last 100 and rest 5; an index
            // past the end becomes 100, a negative one 0, and a zero or negative length returns an
            // empty array.
            index = Math.Max(0, Math.Min(index, sampleCount));
            long last = Math.Min(sampleCount, index + length);
            int rest = (int)(last - index);
            if (rest <= 0) return new double[0];
            double scale = 0, offset = 0;
            int len, read;
            byte[] buf = null;
            lock(syncRoot){   
               len = rest * bytesPerSample;
               buf = new byte[len];
               baseStream.Seek(dataPosition + index * bytesPerSample, SeekOrigin.Begin);
               // A single Read may return fewer bytes than asked for, so rest is cut to the whole
               // samples actually read and the result array is sized to that; the converters stop
               // at its length.
               read = baseStream.Read(buf, 0, len);
               rest = read / bytesPerSample;
            }
            // Scale and offset are taken from the header on each call; the Float and Double paths
            // ignore them.
            scale = header.Scale;
            offset = header.Offset;
            result = new double[rest];

            // DataFormat.Short has no case of its own and goes through the default signed 16-bit
            // converter, as does any other format not listed.
            switch(header.Format) {
               case DataFormat.Byte:
                  SByteToDoubleConvert(result, buf, scale, offset);
                  break;
               case DataFormat.UByte:
                  UByteToDoubleConvert(result, buf, scale, offset);
                  break;
               case DataFormat.Bit:
                  BitToDoubleConvert(result, buf, scale, offset);
                  break;
               case DataFormat.UShort:
                  UnsignedPcmToDoubleConvert(result, buf, scale, offset);
                  break;
               case DataFormat.Int24:
                  Int24To32BitToDoubleConvert(result, buf, scale, offset);
                  break;
               case DataFormat.UInt24:
                  UInt24To32BitToDoubleConvert(result, buf, scale, offset);
                  break;
               case DataFormat.Integer:
                  IntegerToDoubleConvert(result, buf, scale, offset);
                  break;
               case DataFormat.UInteger:
                  UIntegerToDoubleConvert(result, buf, scale, offset);
                  break;
               case DataFormat.Long:
                  LongToDoubleConvert(result, buf, scale, offset);
                  break;
               case DataFormat.ULong:
                  ULongToDoubleConvert(result, buf, scale, offset);
                  break;
               case DataFormat.Float:
                  FloatToDoubleConvert(result, buf);
                  break;
               case DataFormat.Double:
                  DoubleToDoubleConvert(result, buf);
                  break;
               default:
                  SignedPcmToDoubleConvert(result, buf, scale, offset);
                  break;
            }
         } catch (IOException ) {
            return new double[0];
         }
         return result;
      }

      /// <summary>
      /// Every converter computes stored * scale + offset, stops at whichever of dest or source
      /// runs out first, and reads values in machine byte order.
      /// </summary>
      unsafe static void SignedPcmToDoubleConvert(double[] dest, byte[] source, double scale, double offset) {
         int count;
         if (source.Length <= 0) return;
         fixed (double* dptr = dest) {
         fixed (byte* sptr = source){  
            short* s = (short*)sptr;
            double* d = dptr;
            // Bytes are reinterpreted as 16-bit signed values; an odd trailing byte is ignored
            // because the count is source.Length / 2.
            for (count = Math.Min(dest.Length, source.Length / sizeof(short)); count > 0; count--) {
               *(d++) = *(s++) * scale + offset;
            }
         }}
      }

      unsafe static void UnsignedPcmToDoubleConvert(double[] dest, byte[] source, double scale, double offset) {
         int count;
         if (source.Length <= 0) return;
         fixed (double* dptr = dest) {
         fixed (byte* sptr = source) {  
            // Same as the signed path but read as unsigned, so a stored 0xFFFF becomes 65535 *
            // scale + offset.
            ushort* s = (ushort*)sptr;
            double* d = dptr;
            for (count = Math.Min(dest.Length, source.Length / sizeof(ushort)); count > 0; count--) {
               *(d++) = *(s++) * scale + offset;
            }
         }}
      }

      unsafe static void Int24To32BitToDoubleConvert(double[] dest, byte[] source, double scale, double offset) {
         int count;
         byte* s;
         int value;
         if (source.Length <= 0) return;
         fixed(double* dptr = dest){
         fixed (byte* sptr = source) {
            s = sptr;
            double* d = dptr;
            // Each 3-byte group is assembled low byte first, so bytes 0x10 0x20 0x30 give
            // 0x302010; a tail shorter than 3 bytes is not read.
            for (count = Math.Min(dest.Length, source.Length / 3); count > 0; count--) {
               value = (*(s++));
               value += (*(s++)) << 8;
               value += (*(s++)) << 16;
               // Sign-extends from bit 23: 0xFFFFFF becomes -1 and 0x800000 becomes -8388608, the
               // most negative 24-bit value.
               if ((value & 0x800000) != 0) value -= 0x1000000;
               *(d++) = value * scale + offset;
            }
         }
         }
      }

      unsafe static void UInt24To32BitToDoubleConvert(double[] dest, byte[] source, double scale, double offset) {
         int count;
         byte* s;
         uint value;
         if (source.Length <= 0) return;
         fixed (double* dptr = dest) {
         fixed (byte* sptr = source) {
            s = sptr;
            double* d = dptr;
            // Same assembly without sign extension, so 0xFFFFFF stays 16777215.
            for (count = Math.Min(dest.Length, source.Length / 3); count > 0; count--) {
               value = (*(s++));
               value += (uint)(*(s++)) << 8;
               value += (uint)(*(s++)) << 16;
               *(d++) = value * scale + offset;
            }
         }}
      }

      unsafe static void IntegerToDoubleConvert(double[] dest, byte[] source, double scale, double offset) {
         int count;
         if (source.Length <= 0) return;
         fixed (double* dptr = dest) {
         fixed (byte* sptr = source) {
            int* s = (int*)sptr;
            double* d = dptr;
            // Four-byte signed values; a tail shorter than 4 bytes is left out by the count.
            for (count = Math.Min(dest.Length, source.Length / sizeof(int)); count > 0; count--) {
               *(d++) = *(s++) * scale + offset;
            }
         }}
      }

      unsafe static void UIntegerToDoubleConvert(double[] dest, byte[] source, double scale, double offset) {
         int count;
         if (source.Length <= 0) return;
         fixed (double* dptr = dest) {
         fixed (byte* sptr = source) {  
            uint* s = (uint*)sptr;
            double* d = dptr;
            // Four-byte values read as unsigned, so 0xFFFFFFFF gives 4294967295 * scale + offset.
            for (count = Math.Min(dest.Length, source.Length / sizeof(uint)); count > 0; count--) {
               *(d++) = *(s++) * scale + offset;
            }
         }}
      }

      unsafe static void LongToDoubleConvert(double[] dest, byte[] source, double scale, double offset) {
         int count;
         if (source.Length <= 0) return;
         fixed (double* dptr = dest) {
         fixed (byte* sptr = source) {
            long* s = (long*)sptr;
            double* d = dptr;
            // The 64-bit value becomes a double, which holds 53 bits of precision, so magnitudes
            // above 2^53 lose low bits before scaling.
            for (count = Math.Min(dest.Length, source.Length / sizeof(long)); count > 0; count--) {
               *(d++) = *(s++) * scale + offset;
            }
         }}
      }

      unsafe static void ULongToDoubleConvert(double[] dest, byte[] source, double scale, double offset) {
         int count;
         if (source.Length <= 0) return;
         fixed (double* dptr = dest) {
         fixed (byte* sptr = source){
            ulong* s = (ulong*)sptr;
            double* d = dptr;
            // Same as the signed 64-bit path, with the value read as unsigned.
            for (count = Math.Min(dest.Length, source.Length / sizeof(ulong)); count > 0; count--) {
               *(d++) = *(s++) * scale + offset;
            }
         }}
      }

      unsafe static void FloatToDoubleConvert(double[] dest, byte[] source) {
         int count;
         if (source.Length <= 0) return;
         fixed (double* dptr = dest)
         fixed (byte* sptr = source) {
            float* s = (float*)sptr;
            double* d = dptr;
            // Floats widen to double exactly, with no scale or offset applied.
            for (count = Math.Min(dest.Length, source.Length / sizeof(float)); count > 0; count--) {
               *(d++) = *(s++);
            }
         }
      }

      unsafe static void DoubleToDoubleConvert(double[] dest, byte[] source) {
         int count;
         if (source.Length <= 0) return;
         fixed (double* dptr = dest)
         fixed (byte* sptr = source) {
            double* s = (double*)sptr;
            double* d = dptr;
            // Stored doubles are copied as they are, again without scale or offset.
            for (count = Math.Min(dest.Length, source.Length / sizeof(double)); count > 0; count--) {
               *(d++) = *(s++);
            }
         }
      }

      unsafe static void SByteToDoubleConvert(double[] dest, byte[] source, double scale, double offset) {
         int count;
         if (source.Length <= 0) return;
         fixed (double* dptr = dest)
         fixed (byte* sptr = source) {
            sbyte* s = (sbyte*)sptr;
            double* d = dptr;
            // Each byte is read as signed, so 0xFF gives -1 * scale + offset.
            for (count = Math.Min(dest.Length, source.Length); count > 0; count--) {
               *(d++) = *(s++) * scale + offset;
            }
         }
      }

      unsafe static void UByteToDoubleConvert(double[] dest, byte[] source, double scale, double offset) {
         int count;
         if (source.Length <= 0) return;
         fixed (double* dptr = dest)
         fixed (byte* sptr = source) {
            byte* s = (byte*)sptr;
            double* d = dptr;
            // Each byte is read as 0 to 255, so 0xFF gives 255 * scale + offset.
            for (count = Math.Min(dest.Length, source.Length); count > 0; count--) {
               *(d++) = (*(s++)) * scale + offset;
            }
         }
      }

      /// <summary>
      /// Reached for audio headers whose Byte format was turned into Bit; decoding goes to
      /// LorvitorAudioSessionReader.ConvertAudioSamples, and scale and offset are not passed on.
      /// </summary>
      static void BitToDoubleConvert(double[] dest, byte[] source, double scale, double offset) {
         if (source.Length <= 0) return;
         LorvitorAudioSessionReader.ConvertAudioSamples(source, dest);
      }

      public override DateTime StopTime {
         get {
            // A session with samples ends 1 ms before the last sample's computed time; an empty
            // one reports stopTime as is.
            if (sampleCount > 0) {
               return stopTime.AddSeconds(-.001);
            }
            return stopTime;
         }
      }

      /// <summary>
      /// Appends size bytes from samples starting at offset; a size that is not a whole number of
      /// samples, such as 5 bytes with 2-byte samples, is refused with false and nothing is
      /// written.
      /// </summary>
      public bool Write(byte[] samples, int offset, int size) {
         if (size % bytesPerSample != 0) {
            return false;
         }
         long pos;
         lock (syncRoot) {
            pos = baseStream.Position;
            // If the stream is not where this session last stopped writing, it is moved first: to
            // the end on the first write, otherwise back to writePosition, so ReadSamples calls in
            // between do not shift where samples land.
            if (writePosition != pos) {
               if (writePosition == -1) {//end of file
                  baseStream.Seek(0, SeekOrigin.End);
                  pos = baseStream.Position;
               }
               else {
                  baseStream.Seek(writePosition, SeekOrigin.Begin);
                  pos = writePosition;
               }
            }
            baseStream.Write(samples, offset, size);
            // Example: 6 bytes with 2-byte samples add 3 samples, and writePosition moves 6 bytes
            // past the start of the block.
            sampleCount += size / bytesPerSample;
            writePosition = pos + size;

            // Recomputed from _actualStartTime with the same (count - 1) / rate rule as the
            // constructor.
            stopTime = this._actualStartTime.AddSeconds( Math.Max(0, sampleCount - 1) / _samplingRate);
         }
         return true;
      }

      public bool Write(byte[] samples, int size) {
         return Write(samples, 0, size);
      }

      /// <summary>
      /// For rates above 90 per second, the timestamp is turned into a sample index. If that index
      /// is below the count this block would reach, the block's last sample is dropped. Example: at
      /// 100 per second a stamp 2 s after StartTime gives 200; with 195 stored and a 10-sample
      /// block, 200 &lt; 205, so 9 samples are written.
      /// </summary>
      public bool Write(byte[] samples, DateTime timeStamp) {
         if (isHighRate) {
            TimeSpan span = timeStamp - this.StartTime;
            Int64 cnt = (Int64)Math.Round(span.TotalSeconds * _samplingRate);
            long fcnt = this.NumberOfSamples;
            if (cnt < fcnt + samples.Length / bytesPerSample) {
               this.Write(samples, samples.Length - bytesPerSample);
            }
            else {
               this.Write(samples);
            }
         }
         else {
            this.Write(samples);
         }
         // The inner Write's result is not passed on; this overload returns true.
         return true;
      }

      public bool Write(byte[] samples) {
         return Write(samples, samples.Length);
      }

      /// <summary>
      /// Encodes every value with GetBytesForDouble into one buffer and writes it with a single
      /// call; the buffer size assumes each encoded value is exactly bytesPerSample bytes long.
      /// </summary>
      public bool Write(double[] samples) {
         int index = 0;
         byte[] buf = new byte[samples.Length * bytesPerSample];
         index = 0;
         foreach (double val in samples) {
            double v = val;
            byte[] smp = GetBytesForDouble(v);
            foreach (byte b in smp) {
               buf[index] = b;
               index++;
            }
         }
         return Write(buf);
      }

      /// <summary>
      /// Reverses the read-side scaling: the stored integer is (val - sampleOffset) / sampleScale
      /// truncated toward zero, so val 12 with offset 10 and scale 0.5 gives 4. Float and Double
      /// store the value itself.
      /// </summary>
      byte[] GetBytesForDouble(double val) {
         // Audio sessions always produce one byte: the value is scaled to 16-bit linear and passed
         // through LorvitorAudioSessionReader.LinearToMuLawSample, whatever format says.
         if (isAudio) {
            short v = (short)((val - sampleOffset) / sampleScale);
            byte smp = LorvitorAudioSessionReader.LinearToMuLawSample(v);
            return new byte[]{ smp };
         }
         switch (format) {
            case DataFormat.Byte: //S8
               byte smp = (byte)((val - sampleOffset) / sampleScale);
               return new byte[] { smp };
            case DataFormat.UByte:
               byte usmp = (byte)((val - sampleOffset) / sampleScale);
               return new byte[] { usmp };
            case DataFormat.Short: //S16
               short v16 = (short)((val - sampleOffset) / sampleScale);
               return BitConverter.GetBytes(v16);
            case DataFormat.UShort:
               ushort vu16 = (ushort)((val - sampleOffset) / sampleScale);
               return BitConverter.GetBytes(vu16);
            case DataFormat.Int24:
            case DataFormat.UInt24:
               // Both 24-bit formats keep the low three bytes, low byte first, matching the order
               // the read converters assemble; -1 is stored as 0xFF 0xFF 0xFF and reads back as -1
               // through the signed converter.
               int v24 = (int)((val - sampleOffset) / sampleScale);
               return new byte[] { (byte)v24, (byte)(v24 >> 8), (byte)(v24 >> 16) };
            case DataFormat.Integer:
               int v32 = (int)((val - sampleOffset) / sampleScale);
               return BitConverter.GetBytes(v32);
            case DataFormat.UInteger:
               uint vu32 = (uint)((val - sampleOffset) / sampleScale);
               return BitConverter.GetBytes(vu32);
            case DataFormat.Long:
               long v64 = (long)((val - sampleOffset) / sampleScale);
               return BitConverter.GetBytes(v64);
            case DataFormat.ULong:
               ulong vu64 = (ulong)((val - sampleOffset) / sampleScale);
               return BitConverter.GetBytes(vu64);
            case DataFormat.Float:
               float v32f = (float)(val);
               return BitConverter.GetBytes(v32f);
            case DataFormat.Double:
               double v64f = (val);
               return BitConverter.GetBytes(v64f);
            // Formats without a case here, such as Bit, give null.
            default:
               return null;
         }
      }

      /// <summary>
      /// Combines the stream's own CanWrite with isWritable; the inner lock on the same object does
      /// not deadlock because Monitor locks are re-entrant for the thread that holds them.
      /// </summary>
      public bool CanWrite {
         get {
            lock (syncRoot) {
               bool res = true;
               try {
                  lock (syncRoot)
                     res = baseStream.CanWrite && isWritable;
               }
               catch {
               }
               if (res) return true;
               return false;
            }
         }
      }

      /// <summary>
      /// The data length is written before isWritable is cleared, because WriteDataLength acts only
      /// while CanWrite is still true; subscribers to WriteAccessChanged then learn that write
      /// access ended.
      /// </summary>
      public void Close() {
         WriteDataLength();
         isWritable = false;
         if (WriteAccessChanged != null) {
            WriteAccessChanged(this, EventArgs.Empty);
         }
      }

      public event EventHandler WriteAccessChanged;

      /// <summary>
      /// Stores sampleCount * bytesPerSample as a 32-bit int at lengthPosition, so 500 two-byte
      /// samples give 1000; the stream is left just after that field.
      /// </summary>
      void WriteDataLength() {
         if (CanWrite) {
            lock (syncRoot) {
               baseStream.Seek(lengthPosition, SeekOrigin.Begin);
               BinaryWriter writer = new BinaryWriter(baseStream);
               writer.Write((int)sampleCount * bytesPerSample);
            }
         }
      }

      /// <summary>
      /// A session counts as online exactly while it can still be written.
      /// </summary>
      public override bool IsOnline {
         get { return CanWrite; }
      }

      /// <summary>
      /// Swaps the stream without taking the lock. headerPosition, lengthPosition, dataPosition and
      /// writePosition are kept, so the new stream must hold this session at the same offsets.
      /// </summary>
      public void UpdatebaseStream(Stream stream) {
         baseStream = stream;
      }
   }
}
