/*
 * Manages one signal file holding a sequence of recording sessions for a channel: it opens or
 * creates the file, writes file and channel headers, and creates LorvitorSession3 objects that
 * read from or append to the same stream. One syncRoot is shared with the session list and each
 * session, so positioning on the stream is serialized. Writing usually goes through CreateSession,
 * which configures the stream and writes headers on first use, then through ActiveSession, with
 * NeedsNewSession deciding when a time gap needs a new session. In preview mode new sessions write
 * to their own memory streams, which are removed when preview ends. Sampling-rate and start-time
 * changes are written back into the stored headers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using log4net;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;
using BraneRix.DataEngine;


namespace Lorvitor.PriraRa
{
  public class LorvitorSignal3 : Signal, IWritableSignal, IDisposable
  {
    private static readonly ILog log = LogManager.GetLogger(typeof(LorvitorSignal3));
    readonly object syncRoot = new object();
    private readonly string fileName;
    /// <summary>
    /// Position passed to and returned by WriteBulkDownload; reused when the bulk header is
    /// rewritten on a rate change.
    /// </summary>
    private int nAudioSampleSizePosition;
    /// <summary>
    /// Offset of the stored sampling rate in an online recording; values of 4 or less are treated
    /// as unset by UpdateSamplingRate.
    /// </summary>
    private long nSampleRatePosition;
    /// <summary>
    /// Offset just after the file header, where channel data begins; 4 until Initialize records the
    /// real value.
    /// </summary>
    long dataPositionAudioSize = 4;

    private Stream baseStream;
    private IWritableSession activeSession;
    private readonly ChannelTemplate channel;
    private bool isOpenForWrite;
    bool isOnline;
    /// <summary>
    /// Volatile because CreateSession and the session constructor read it without taking the lock.
    /// </summary>
    private volatile bool previewMode;
    private TimeSpan maximumPreviewDuration;
    private bool isOnlineRecording;

    //------------------------------------------------------------------
    /// <summary>
    /// Constructor for a new signal that will be written to
    /// </summary>
    public LorvitorSignal3(string fileName, ChannelTemplate channel, bool isOnline)
      : base(channel)
    {
      // Creates an unopened signal: no stream exists until ConfigureWrite or Initialize runs.
      Sessions.SynchRoot = syncRoot;
      IsOnlineRecording = isOnline;
      channel.Name = "Original";
      this.fileName = fileName;
      baseStream = null;
      activeSession = null;
      isOpenForWrite = false;
      this.channel = channel;
      FixChannelName();
      MaximumPreviewDuration = TimeSpan.FromMinutes(10);
    }
    //------------------------------------------------------------------
    public LorvitorSignal3(string fileName, ChannelTemplate channel, IEnumerable<LorvitorSessionHeader2> sessions,
      long samplingRateposition, BinaryReader reader)
      : this(fileName, channel, samplingRateposition > 0)
    {
      // Wraps an existing file read by reader: online recording is inferred from a positive
      // sampling-rate position, the reader's stream is shared, and only stored sessions with
      // samples become read-mode sessions.
      nSampleRatePosition = samplingRateposition;
      // Marked open so Initialize will not write new headers into the existing file.
      isOpenForWrite = true;
      this.baseStream = reader.BaseStream;
      Sessions.SynchRoot = syncRoot;
      if (sessions != null)
        foreach (var session in sessions)
          if (session.NumberOfSamples > 0)
            Sessions.Add(new LorvitorSession3(session, this.baseStream, false, syncRoot, PreviewMode));
    }
    void FixChannelName()
    {
      // Case- and whitespace-insensitive, so " Original " also becomes "Unfiltered".
      if (channel != null && channel.Label != null && channel.Label.Trim().ToLower() == "original")
      {
        channel.Label = "Unfiltered";
      }
    }
    //------------------------------------------------------------------
    public override Version Version => new Version(2, 0, 0);
    //------------------------------------------------------------------
    public override bool IsOnline
    {
      get => isOnline;

      set
      {
        // Locked follows every assignment, even an unchanged one; going offline closes and drops
        // the active session before the change event is raised.
        Locked = value;
        if (isOnline != value)
        {
          isOnline = value;
          if (!value)
          {
            if (activeSession != null)
            {
              activeSession.Close();
              activeSession = null;
            }
          }
          RaiseOnlineStatusChanged();
        }
      }
    }
    //------------------------------------------------------------------
    public int BytesPerSample => channel.BytesPerSample;
    //------------------------------------------------------------------
    public ChannelTemplate Channel => channel;

    public override double SamplingRate // -- the estimated/overall sampling rate in Sa/s. 
    {
      get
      {
        // Once sessions exist the base class rate is used, before that the template's rate.
        if (Sessions.Count > 0)
          return base.SamplingRate;
        return channel.SamplingRate;
      }
    }

    //------------------------------------------------------------------
    public void Dispose()
    {
      // The active session is closed first so its size is written into the header before the file
      // stream is flushed and closed.
      if (activeSession != null)
        activeSession.Close();
      if (baseStream != null)
      {
        baseStream.Flush();
        baseStream.Close();
        baseStream.Dispose();
        baseStream = null;
      }
    }
    //------------------------------------------------------------------
    public bool Initialize()
    {
      // Returns true at once when already open; otherwise opens the stream and writes the file
      // header followed by an online or bulk-download channel header.
      if (isOpenForWrite) return true;
      if (channel != null)
      {
        ConfigureWrite();

        // If no writable stream could be obtained, nothing is written and false is returned.
        if (CanWrite)
        {
          lock (syncRoot)
          {
            var writer = new BinaryWriter(baseStream);
            LorvitorWriter.WriteHeader(writer);
            dataPositionAudioSize = baseStream.Position;      // data position                      
            // Online recordings remember the sampling-rate position so the rate can be overwritten
            // later.
            if (IsOnlineRecording)
              nAudioSampleSizePosition = LorvitorWriter.WriteBulkOnline(writer, channel, dataPositionAudioSize, out nSampleRatePosition);
            else
              nAudioSampleSizePosition = LorvitorWriter.WriteBulkDownload(writer, channel, dataPositionAudioSize, nAudioSampleSizePosition);
          }
          IsOnline = true;
          isOpenForWrite = true;
          return true;
        }
      }
      return false;
    }
    //------------------------------------------------------------------
    void ConfigureWrite()
    {
      lock (syncRoot)
      {
        // A read-only stream is discarded so a read/write one can replace it.
        if (baseStream != null && baseStream.CanWrite == false)
        {
          baseStream.Close();
          baseStream = null;
        }
        try
        {
          if (baseStream == null)
          {
            // FileShare.Read lets other readers open the file while it is being written.
            baseStream = new ThreadSafeFileStream(fileName, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read, 4096, FileOptions.RandomAccess);
            Locked = true;
          }
        }
        catch
        {
          // When the file cannot be opened, a reader's stream is used instead, and its CanWrite
          // then decides whether writing is possible; with no reader an exception is thrown.
          var reader = FileReader.GetFileReader(fileName, false);
          if (reader == null)
          {
            throw new InvalidOperationException($"error in write processing file {fileName}");
          }
          baseStream = reader.BaseStream;
        }

        // Existing sessions are repointed so their later reads and writes use the current stream.
        foreach (var writableSession in Sessions.Items.OfType<LorvitorSession3>())
        {
          writableSession.UpdatebaseStream(baseStream);
        }
      }
    }
    //------------------------------------------------------------------
    public bool CanWrite
    {
      get => baseStream != null && baseStream.CanWrite;
    }
    //------------------------------------------------------------------
    public void CreateSession(DateTime startTime)
    {
      // Obtains a writable stream and writes the headers if needed, then closes any active session
      // so only the new one writes. If no writable stream is available, the active session is
      // cleared.
      if (!CanWrite)
      {
        ConfigureWrite();
      }
      if (CanWrite)
      {
        if (!isOpenForWrite)
        {
          Initialize();
        }
        // make sure the last session is closed
        if (activeSession != null)
          activeSession.Close();
        Stream nstream = baseStream;
        // Preview sessions get their own MemoryStream that already holds a file header.
        if (PreviewMode)
          nstream = GetMemoryStream();
        // Header position 0 and sample count 0 put the session in write mode, where its
        // constructor appends its own header.
        LorvitorSession3 session = new LorvitorSession3(new LorvitorSessionHeader2(startTime, 0, channel, 0), nstream, true, syncRoot, PreviewMode);
        activeSession = session;
        try
        {
          // A failing Add is ignored; the session stays active and the creation event is still
          // raised.
          Sessions.Add(session);
        }
        catch { }
        RaiseSessionCreated(session);
      }
      else
      {
        activeSession = null;
      }
    }
    //------------------------------------------------------------------
    public IWritableSession ActiveSession
    {
      get => activeSession;
    }
    //------------------------------------------------------------------
    public void UpdateSamplingRate(double samplingRate)
    {
      // Does nothing without sessions. Otherwise updates the channel, rewrites the rate in the
      // file header, then updates each session's rate and header.
      if (Sessions == null || !(Sessions.Items?.Length > 0))
      {
        return;
      }

      double oldSRate = Sessions.Items.First().SamplingRate;
      channel.SamplingRate = samplingRate;

      var newfileopened = false;
      lock (syncRoot)
      {
        if (!CanWrite)
        {
          ConfigureWrite();
          newfileopened = true;
        }
        if (!CanWrite)
          return;
        var writer = new BinaryWriter(baseStream);

        // Online recordings overwrite the rate at its stored offset; bulk downloads rewrite the
        // whole bulk header.
        if (IsOnlineRecording)
        {
          if (!CanWrite || nSampleRatePosition <= 4)
            return;
          baseStream.Seek(nSampleRatePosition, SeekOrigin.Begin);
          LorvitorWriter.Write((short)144, samplingRate, writer);
        }
        else
        {
          LorvitorWriter.WriteBulkDownload(writer, channel, dataPositionAudioSize, nAudioSampleSizePosition);
        }
        if (Sessions.Count > 0)
        {
          foreach (var session in Sessions.Items)
          {
            if (session is LorvitorSession3)
            {
              ((LorvitorSession3)session).SetSamplingRate(samplingRate);
              ((LorvitorSession3)session).UpdateSessionHeader();
            }
          }
        }
        // A file opened only for this update is taken offline again, which also closes the active
        // session.
        if (newfileopened)
        {
          IsOnline = false;
        }
      }
      // The event carries the first session's rate from before the change.
      RaiseSamplingRateChanged(this, oldSRate, samplingRate);
    }
    //------------------------------------------------------------------
    public void UpdateSessionStartTime(ISession session, TimeSpan offset)
    {
      // The session must match an existing one by start time, otherwise an exception is thrown.
      if (Sessions.Count == 0)
      {
        throw new InvalidOperationException($"template {Info.Label} has no existing session");
      }
      if ((Sessions.Items.All(sp => sp.StartTime != session.StartTime)))
      {
        throw new InvalidOperationException($"{Info.Label} template has no session with start time {session.StartTime}");
      }
      LorvitorSession3 s1 = session as LorvitorSession3;
      if (s1 == null) return;

      // After offsetting and rewriting this session, earlier sessions are walked in reverse list
      // order and shifted so that each ends at least 1 ms before the next one starts.
      s1.TimeOffset = offset;
      s1.UpdateSessionHeader();

      var laterSession = s1;
      foreach (var s in Sessions.Items.Where(p => p.OriginalStartTime < s1.OriginalStartTime).Reverse().ToArray())
      {
        if (s.OriginalStartTime > laterSession.OriginalStartTime)
        {
          continue;
        }
        if (!(s is LorvitorSession3))
          break;
        var s2 = s as LorvitorSession3;
        // E.g. the later session starts 10:00:00.000 and this one stops 10:00:00.500, giving
        // -0.501 s, so this session moves back 0.501 s.
        var offsetTime = laterSession.StartTime - s2.StopTime.AddSeconds(0.001);
        // The walk stops at the first earlier session that does not overlap, or at the first one
        // that is not a LorvitorSession3.
        if (offsetTime.TotalSeconds > 0)  // the sessions should no overlap if the offset is positive
          break;
        s2.TimeOffset += offsetTime;
        s2.UpdateSessionHeader();
        laterSession = s2;
      }
    }
    //------------------------------------------------------------------
    public bool NeedsNewSession(DateTime timeStamp, int size)
    {
      // A new session is needed when none is active, or in the two cases below.
      if (ActiveSession == null)
      {
        return true;
      }
      var session = ActiveSession;
      var incomingTime = timeStamp;
      // A timestamp before the active session's start, when that session holds at most 30 seconds
      // of samples, drops that session from the list.
      if (session != null && timeStamp < session.StartTime && session.NumberOfSamples <= 30 * session.SamplingRate) // huge holes can be detected by time-based gaps!
      {
        log.DebugFormat($"existing file garbage ({timeStamp}:{session.StartTime}:{session.NumberOfSamples})");
        Sessions.Remove(session);
        return true;
      }
      // Otherwise a gap of more than 5 s after the stop time starts a new session, e.g. stop
      // 12:00:10, stamp 12:00:16.
      return (incomingTime - session.StopTime).TotalSeconds > 5;
    }
    //------------------------------------------------------------------
    public string Path => fileName;
    //------------------------------------------------------------------
    public TimeSpan MaximumPreviewDuration
    {
      get => maximumPreviewDuration;
      set => maximumPreviewDuration = value;
    }
    //------------------------------------------------------------------
    public bool PreviewMode
    {
      get => previewMode;
      set
      {
        // Switching either way closes the active session under the lock; switching off also
        // removes all in-memory preview sessions.
        if (value != previewMode)
        {
          lock (syncRoot)
          {
            if (activeSession != null)
            {
              activeSession.Close();
              activeSession = null;
            }
          }
          if (!value)
          {
            // remove the preview (in-memory) sessions.
            foreach (var p in (Sessions.Where(p => p.IsPreview)).ToArray())
            {
              Sessions.Remove(p);
            }
          }
          previewMode = value;
        }
      }
    }
    //------------------------------------------------------------------
    public void UpdateSessions()
    {
      // Reopens the stream writable if needed, then has each session rewrite its size field. One
      // session's failure is swallowed so the rest are still updated.
      ConfigureWrite();
      if (!CanWrite) return;
      foreach (var session in Sessions.Items.OfType<LorvitorSession3>())
      {
        try
        {
          session.UpdateSessions();
        }
        catch { }
      }
    }
    //------------------------------------------------------------------
    public bool IsOnlineRecording
    {
      get { return isOnlineRecording; }
      set { isOnlineRecording = value; }
    }
    //------------------------------------------------------------------
    MemoryStream GetMemoryStream()
    {
      // Builds a stream laid out like the start of a file: the file header and, for online
      // recordings, the online channel header. Its position is left after them so the session
      // header follows.
      MemoryStream ms = new MemoryStream();
      var writer = new BinaryWriter(ms);
      LorvitorWriter.WriteHeader(writer);
      if (IsOnlineRecording)
      {
        long npos;
        LorvitorWriter.WriteBulkOnline(writer, channel, dataPositionAudioSize, out npos);
      }
      return ms;
    }
  }
}
