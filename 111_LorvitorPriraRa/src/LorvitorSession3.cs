/*
 * Reads and appends the samples of one recording session kept in a stream that may also hold other
 * sessions, converting between raw sample bytes and scaled doubles. The constructor works in one
 * of two modes. In write mode it appends a fresh session header at the stream's end and counts
 * from zero samples. In read mode it takes the data start and sample count from an existing
 * header. Every seek on baseStream happens under the syncRoot object handed in by the caller,
 * because the stream position is shared state. Writes advance the sample count and recompute the
 * stop time, and Close writes the data size back into the header before raising
 * WriteAccessChanged.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using log4net;
using Lorvitor.ComponentModel;
using Lorvitor.PriraRa.Audio;
using Lorvitor.PriraRa.Helpers;
using BraneRix.DataEngine;

namespace Lorvitor.PriraRa
{
  public class LorvitorSession3 : Session, IWritableSession, IScalableSession
  {

    private static readonly ILog log = LogManager.GetLogger(typeof(LorvitorSession3));
    /// <summary>
    /// Lock supplied by the caller and taken around each seek-then-read or seek-then-write, since a
    /// seek is only meaningful if no other thread moves the position before the following read or
    /// write.
    /// </summary>
    private readonly object syncRoot;
    private readonly LorvitorSessionHeader2 sessionHeader;
    private Stream baseStream;
    /// <summary>
    /// Offset returned by WriteSessionHeader where this session's byte length is stored;
    /// UpdateNumberOfSamples rewrites it on Close. Stays 0 in read mode.
    /// </summary>
    private readonly long dataSizePosition;
    /// <summary>
    /// Offset where this session's header begins; set only in write mode, and UpdateSessionHeader
    /// declines to rewrite when it is 0.
    /// </summary>
    private readonly long fileStart;
    /// <summary>
    /// Offset of the first sample byte: sample i lives at numSamplesPosition + i * nSampleSize.
    /// </summary>
    private readonly long numSamplesPosition;
    private long numberOfSamples;
    private readonly int nSampleSize;
    readonly bool isAudio;
    readonly bool isOnline;
    private readonly double offset;
    private readonly double scale;
    private DateTime stopTime;
    private bool isWriting;
    private readonly DataFormat format;

    /// <summary>
    /// Ratio of the rounded sampling rate to the actual one, e.g. 250.4 Sa/s gives 250 / 250.4 ≈
    /// 0.9984.
    /// </summary>
    private double timeMultipler = 1.0;
    EventHandler writeAccessChanged;
    /// <summary>
    /// End offset of the previous Write, or -1 before the first one; lets Write return to its own
    /// end after reads or header rewrites moved the stream.
    /// </summary>
    private long lastWritePosition = -1;

    internal LorvitorSession3(LorvitorSessionHeader2 sessionHeader, Stream baseStream, bool forWriting, object syncRoot, bool isOnline)
      : base(sessionHeader.StartTime, sessionHeader.SamplingRate, isOnline)
    {
      this.syncRoot = syncRoot;
      this.baseStream = baseStream;
      // Checked before any stream access so a read-only stream never reaches the header write.
      if (forWriting && !baseStream.CanWrite) throw new IOException("Base stream cannot write, cannot create a write session on this stream");
      this.sessionHeader = sessionHeader;
      fileStart = 0;
      numberOfSamples = this.sessionHeader.NumberOfSamples;
      nSampleSize = sessionHeader.BytesPerSample;
      // Derived from the sampling rate (above 90 Sa/s), independent of the isOnline argument,
      // which only goes to the base constructor.
      this.isOnline = (sessionHeader.SamplingRate > 90);
      isAudio = sessionHeader.IsAudio;
      offset = sessionHeader.Offset;
      scale = sessionHeader.Scale;
      format = sessionHeader.Format;
      // Sessions backed by a MemoryStream count as preview sessions.
      IsPreview = this.baseStream is MemoryStream;
      lock (this.syncRoot)
      {
        if (baseStream.CanWrite & forWriting)
        {
          isWriting = true;
          numberOfSamples = 0;
          // Seeking to the end first makes the new header land after all existing content; the
          // position after the header is where sample data begins.
          this.baseStream.Seek(0L, SeekOrigin.End);
          fileStart = this.baseStream.Position;
          dataSizePosition = LorvitorWriter.WriteSessionHeader(sessionHeader.StartTime, sessionHeader.SamplingRate, new BinaryWriter(this.baseStream), true);
          numSamplesPosition = this.baseStream.Position;
        }
        else numSamplesPosition = sessionHeader.FilePosition;
        CalculateStopTime();
      }
      SetupMultiplier();
    }

    void SetupMultiplier()
    {
      timeMultipler = Math.Round(SamplingRate) / SamplingRate;
      // A sampling rate of 0 gives 0 / 0 = NaN, so the multiplier falls back to 1.
      if (double.IsNaN(timeMultipler)) timeMultipler = 1.0;
    }

    /// <summary>
    /// Rewrites this session's header in place with the current start time and sampling rate.
    /// Leaves the stream just after the header, which is why Write tracks lastWritePosition; errors
    /// are logged rather than thrown.
    /// </summary>
    public void UpdateSessionHeader()
    {
      lock (syncRoot)
      {
        try
        {
          if (baseStream != null && baseStream.CanWrite && fileStart > 0)
          {
            baseStream.Seek(fileStart, SeekOrigin.Begin);
            var nLength = LorvitorWriter.WriteSessionHeader(StartTime, SamplingRate, new BinaryWriter(baseStream), false);
            baseStream.Flush();
          }
          else
          {
            log.InfoFormat("can't write to this session");
          }
        }
        catch (Exception es)
        {
          log.Error("can't write to this session", es);
        }
      }
    }

    /// <summary>
    /// Stretches the time elapsed since StartTime by timeMultipler; e.g. at 250.4 Sa/s a stamp 10 s
    /// after start becomes about 9.984 s after start. Stamps at or before StartTime are returned
    /// unchanged.
    /// </summary>
    public DateTime UpdateTimeStamp(DateTime timeStamp)
    {
      var deltaTime = timeStamp - this.StartTime;
      var diffSeconds = deltaTime.TotalSeconds;
      if (diffSeconds > 0)
      {
        return StartTime.AddSeconds(diffSeconds * timeMultipler);
      }
      return timeStamp;
    }

    public override void SetStartTime(DateTime startTime)
    {
      base.SetStartTime(startTime);
      // The stop time is derived from StartTime, so it must follow every start change.
      CalculateStopTime();
    }

    /// <summary>
    /// Rewrites the 4-byte size field just before the header's data position, using the sample
    /// count and sample size captured in the header at construction rather than numberOfSamples.
    /// </summary>
    public void UpdateSessions()
    {
      lock (syncRoot)
      {
        if (baseStream != null && baseStream.CanWrite)
        {
          BinaryWriter br = new BinaryWriter(baseStream);
          if (sessionHeader.FilePosition != 0)
            br.BaseStream.Seek(sessionHeader.FilePosition - 4, SeekOrigin.Begin);

          // write the size of the session again
          br.Write((uint)(sessionHeader.NumberOfSamples * sessionHeader.BytesPerSample));
        }
      }
    }

    public override long NumberOfSamples => numberOfSamples;


    public override double[] ReadSamples(long index, long length, ReadOptions options)
    {
      var nScale = sessionHeader.Scale;
      var nOffset = sessionHeader.Offset;
      return InternalReadSamples(index, length, options, nOffset, nScale);
    }

    /// <summary>
    /// Same read, but passes scale 1 and offset 0 to the decoder.
    /// </summary>
    public double[] ReadSamplesUnscaled(long index, long length, ReadOptions options)
    {
      return InternalReadSamples(index, length, options, 0.0, 1.0);
    }

    private double[] InternalReadSamples(long index, long length, ReadOptions options, double nOffset, double nScale)
    {
      if (baseStream == null)
        return new double[0];

      try
      {
        // Clamps the request to the stored samples; e.g. 100 samples, index 90, length 20 gives
        // endIndex 110 and 10 samples; index -5, length 10 starts at 0 and yields 5.
        var endIndex = index + length;
        index = Math.Max(0, Math.Min(index, numberOfSamples));
        var lengthOccupied = (int)(Math.Max(0, Math.Min(numberOfSamples, endIndex)) - index);
        if (lengthOccupied <= 0)
          return new double[0];

        byte[] bytes;
        lock (syncRoot)
        {
          var len = lengthOccupied * nSampleSize;
          bytes = new byte[len];
          baseStream.Seek(numSamplesPosition + index * nSampleSize, SeekOrigin.Begin);
          // A read near the stream's end can return fewer bytes than asked; the count is
          // recomputed from what was read, so a trailing partial sample is dropped.
          lengthOccupied = (baseStream.Read(bytes, 0, len)) / nSampleSize;
        }
        var samples = new double[lengthOccupied];
        LorvitorSessionReadHelper.ReadSamples(sessionHeader.Format, samples, bytes, nScale, nOffset);
        // The template's optional value function is applied after scaling.
        if (sessionHeader.Function != null)
          LorvitorSessionReadHelper.ApplyFunction(samples, sessionHeader.Function);
        return samples;
      }
      catch (IOException)
      {
        // I/O errors yield an empty array instead of propagating to the caller.
        return new double[0];
      }
    }

    /// <summary>
    /// With data present, the reported stop time is 1 ms before the computed end.
    /// </summary>
    public override DateTime StopTime =>
      NumberOfSamples > 0 ? stopTime.AddSeconds(-0.001) : stopTime;

    /// <summary>
    /// Appends size bytes starting at offset. Returns false unless size is a whole number of
    /// samples, e.g. with 2-byte samples size 7 is rejected and size 8 adds 4 samples.
    /// </summary>
    public bool Write(byte[] samples, int offset, int size)
    {
      // I want to write the sample
      // Am I in write mode
      if (size % nSampleSize != 0)
        return false;

      if (baseStream == null)
        throw new IOException("File not in write mode");

      lock (syncRoot)
      {
        var position = baseStream.Position;
        // If anything moved the stream since the last write, seek back: to the end of the stream
        // on the first write, otherwise to where the previous write ended.
        if (lastWritePosition != position)
        {
          if (lastWritePosition == -1)
          {
            baseStream.Seek(0L, SeekOrigin.End);
            position = baseStream.Position;
          }
          else
          {
            baseStream.Seek(lastWritePosition, SeekOrigin.Begin);
            position = lastWritePosition;
          }
        }

        baseStream.Write(samples, offset, size);
        numberOfSamples += size / nSampleSize;
        lastWritePosition = position + size;
        CalculateStopTime();
      }

      return true;
    }

    /// <summary>
    /// Write all given samples
    /// </summary>
    public bool Write(byte[] samples, int size)
    {
      return Write(samples, 0, size);
    }

    public bool Write(byte[] samples, DateTime timeStamp)
    {
      // Online sessions map the timestamp to a sample index, e.g. 10 s after start at 100 Sa/s
      // gives 1000. With 995 stored samples and a 10-sample block, 1000 < 1005, so the block is
      // written without its last sample; otherwise it is written whole.
      if (isOnline)
      {
        // calculate if there is a missing part of the wave.
        var index = (long)Math.Round((timeStamp - StartTime).TotalSeconds * SamplingRate);
        var numSamples = NumberOfSamples;
        if (index < numSamples + samples.Length / nSampleSize)
        {
          Write(samples, samples.Length - nSampleSize);
        }
        else
        {
          Write(samples);
        }
      }
      else
      {
        Write(samples);
      }
      // Reports true whatever the inner Write returned.
      return true;
    }

    /// <summary>
    /// Write all given samples
    /// </summary>
    public bool Write(byte[] samples)
    {
      return Write(samples, samples.Length);
    }

    /// <summary>
    /// Encodes each value into one buffer holding nSampleSize bytes per sample, then writes it as a
    /// single block; each encoding must be exactly nSampleSize bytes long to fill it.
    /// </summary>
    public bool Write(double[] samples)
    {
      var nPos = 0;
      var numberOfBytesInSample = nSampleSize;
      var nSampleBytes = new byte[samples.Length * numberOfBytesInSample];

      foreach (var sample in samples)
      {
        var bytes = DoubleToSampleBytes(sample);
        foreach (var b in bytes)
        {
          nSampleBytes[nPos] = b;
          ++nPos;
        }
      }
      return Write(nSampleBytes);
    }

    /// <summary>
    /// Inverts the read scaling: raw = (value - offset) / scale, truncated toward zero by the cast;
    /// e.g. offset 0, scale 0.5, value 3.7 gives 7.4 and Int16 7. Audio encodes one mu-law byte
    /// whatever the format, and Float and Double store the value unscaled.
    /// </summary>
    byte[] DoubleToSampleBytes(double value)
    {
      if (isAudio)
      {
        var byteData = LorvitorAudioSessionReader.LinearToMuLawSample((short)((value - offset) / scale));
        return new[] { byteData };
      }
      switch (format)
      {
        case DataFormat.UByte:
          var uByteData = (byte)((value - offset) / scale);
          return new[] { uByteData };
        case DataFormat.Byte:
          return new[] { (byte)(sbyte)((value - offset) / scale) };
        case DataFormat.Int16:
          return BitConverter.GetBytes((short)((value - offset) / scale));
        case DataFormat.UInt16:
          return BitConverter.GetBytes((ushort)((value - offset) / scale));
        case DataFormat.Int24:
        case DataFormat.UInt24:
          var int24Data = (int)((value - offset) / scale);
          // 24-bit values keep the low three bytes, least significant first; BitConverter cases
          // use the machine's byte order.
          return new[] { (byte)int24Data, (byte)(int24Data >> 8), (byte)(int24Data >> 16) };
        case DataFormat.Int32:
          return BitConverter.GetBytes((int)((value - offset) / scale));
        case DataFormat.UInt32:
          return BitConverter.GetBytes((uint)((value - offset) / scale));
        case DataFormat.Int64:
          return BitConverter.GetBytes((long)((value - offset) / scale));
        case DataFormat.Float:
          return BitConverter.GetBytes((float)value);
        case DataFormat.Double:
          return BitConverter.GetBytes(value);
        default:
          // Formats not listed here produce null.
          return null;
      }
    }

    public bool CanWrite
    {
      [SuppressMessage("ReSharper", "EmptyGeneralCatchClause")]
      get
      {
        lock (syncRoot)
        {

          bool returnValue = true;
          try
          {
            lock (syncRoot)
            {
              // True only while the stream exists, is writable, and the session was created for
              // writing and not yet closed.
              returnValue = (baseStream != null) && (baseStream.CanWrite) && isWriting;
            }
          }
          catch { }
          return returnValue;
        }
      }
    }

    /// <summary>
    /// Close the file and finish the session
    /// </summary>
    public void Close()
    {
      // Must run before isWriting is cleared, because UpdateNumberOfSamples checks CanWrite, which
      // turns false without isWriting.
      UpdateNumberOfSamples();
      isWriting = false;
      if (writeAccessChanged != null) writeAccessChanged(this, EventArgs.Empty);

      // Preview sessions drop their own MemoryStream here, while a file stream is left open for
      // the signal.
      if (baseStream is MemoryStream)
      {
        baseStream.Close();
        baseStream.Dispose();
        baseStream = null;
      }
    }

    private void UpdateNumberOfSamples()
    {
      if (baseStream != null && CanWrite)
      {
        lock (syncRoot)
        {
          baseStream.Seek(dataSizePosition, SeekOrigin.Begin);

          var writer = new BinaryWriter(baseStream);
          // Stores numberOfSamples * nSampleSize as a 4-byte int, e.g. 1000 samples of 2 bytes
          // give 2000.
          writer.Write((int)(this.numberOfSamples) * nSampleSize);
        }
      }
    }

    protected override void CalculateStopTime()
    {
      // Empty sessions or a zero rate end at StartTime; otherwise, e.g., 500 samples at 250 Sa/s
      // end 2 s after start.
      if (numberOfSamples <= 0 || SamplingRate == 0)
      {
        stopTime = StartTime;
        return;
      }
      stopTime = StartTime.AddSeconds(numberOfSamples / SamplingRate);
    }

    /// <summary>
    /// A session reports online exactly while it is writable.
    /// </summary>
    public override bool IsOnline => CanWrite;

    /// <summary>
    /// Points the session at a new stream; a MemoryStream being replaced is disposed, any other
    /// stream is left open.
    /// </summary>
    public void UpdatebaseStream(Stream stream)
    {
      if (baseStream is MemoryStream)
      {
        baseStream.Close();
        baseStream.Dispose();
      }
      baseStream = stream;
    }

    protected override void OnSamplingRateSet()
    {
      // Keeps timeMultipler in step with rate changes made through the base class.
      SetupMultiplier();
    }

    public event EventHandler WriteAccessChanged
    {
      // Lock-free subscribe and unsubscribe: builds the combined delegate and retries with
      // CompareExchange until no other thread changed the field in between.
      add { var original = writeAccessChanged; EventHandler assumed; do { assumed = original; EventHandler newEvent = (EventHandler)Delegate.Combine(assumed, value); original = System.Threading.Interlocked.CompareExchange(ref writeAccessChanged, newEvent, assumed); } while (original != assumed); }
      remove { var original = writeAccessChanged; EventHandler assumed; do { assumed = original; EventHandler newEvent = (EventHandler)Delegate.Remove(assumed, value); original = System.Threading.Interlocked.CompareExchange(ref writeAccessChanged, newEvent, assumed); } while (original != assumed); }
    }
  }
}
