/*
 * Reads a recording stored as a single data file and presents it as a scan result. RecordingLoader
 * parses the file header once and derives the recording times, subject details and up to twelve
 * lead signals from it. Every signal built in one load shares one SampleReader over one open
 * stream. Each signal wraps a RecordingSession that forwards reads for its own lead index to that
 * reader. Disposing any signal disposes its session, which closes the shared reader for all of
 * them.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Lorvitor.ComponentModel;
using BraneRix.DataEngine;

/// <summary>
/// All metadata comes from the parsed header, so the constructor throws ArgumentException when the
/// header could not be read.
/// </summary>
internal sealed class RecordingLoader : ScanResult
{
    private FileHeader header;

    public RecordingLoader(string directory, string recordingName, string fileName)
        : base((IRecordingStorage)new RecordingStorage(directory, recordingName))
    {
        AddFile(fileName);
        LoadHeader(Info.Storage);
        if (header == null)
        {
            throw new System.ArgumentException();
        }
    }

    /// <summary>
    /// Any exception from opening or parsing is swallowed, so header keeps its previous value (null
    /// on the first call), and the finally block closes the stream either way.
    /// </summary>
    private void LoadHeader(IRecordingStorage storage)
    {
        string path = GetDataFilePath(storage);
        System.IO.FileStream stream = null;
        try
        {
            stream = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            header = FileHeaderReader.ReadHeader(stream);
        }
        catch
        {
        }
        finally
        {
            if (stream != null)
            {
                stream.Close();
            }
        }
    }

    public override bool IsFolderBased
    {
        get { return false; }
    }

    /// <summary>
    /// The path is the storage directory plus the recording name plus a resolved suffix; the
    /// fileName given to the constructor is only passed to AddFile.
    /// </summary>
    private string GetDataFilePath(IRecordingStorage storage)
    {
        return System.IO.Path.Combine(storage.Directory, storage.RecordingName + StringResolver.GetString(1924112150));
    }

    protected override string Type
    {
        // Returns the same resolved string that OnLoadRecordingInfo assigns to info.Type.
        get { return StringResolver.GetString(1924112123); }
    }

    public override bool IsNativeFormat
    {
        get { return false; }
    }

    public override System.Version Version
    {
        get { return new System.Version(1, 0, 0); }
    }

    protected override void OnLoadSignals(ref TemporaryScorings scorings, ref ISignals signals)
    {
        int lead;
        System.IO.FileStream stream = null;
        try
        {
            if (header == null)
            {
                LoadHeader(Info.Storage);
            }
            stream = new System.IO.FileStream(GetDataFilePath(Info.Storage), System.IO.FileMode.Open, System.IO.FileAccess.Read);
            short leadType;
            ISignal signal;
            // One stream and one reader serve every lead added below, and the stream stays open
            // after success because the reader keeps reading from it.
            SampleReader reader = new SampleReader(stream, header);
            // Twelve header slots are checked, and a lead is kept only when its eu() entry lies in
            // 0..19.
            for (lead = 0; lead < 12; lead++)
            {
                leadType = header.eu()[lead];
                if (leadType >= 0 && leadType < 20)
                {
                    signal = CreateSignal(reader, header, lead);
                    if (signal != null)
                    {
                        signals.Add(signal);
                    }
                }
            }
        }
        catch
        {
            // On failure the stream is closed, but signals already added stay in the collection.
            if (stream != null)
            {
                stream.Close();
            }
        }
    }

    private ISignal CreateSignal(SampleReader reader, FileHeader fileHeader, int lead)
    {
        return new RecordingSignal(reader, fileHeader, Info.RecordingStart.Value, lead);
    }

    protected override System.Threading.Tasks.Task OnLoadMarkers(TemporaryScorings scorings, ISignals signals, System.Threading.CancellationToken cancellationToken)
    {
        return System.Threading.Tasks.Task.CompletedTask;
    }

    protected override async System.Threading.Tasks.Task<SubjectInfo> OnLoadSubjectInfo()
    {
        SubjectInfo subject = null;
        // Without a header the task completes with a null subject.
        if (header != null)
        {
            subject = new SubjectInfo();
            subject.FirstName = header.ew();
            subject.LastName = header.fb();
            subject.ID = header.ff();
            subject.DateOfBirth = header.et();
            subject.Gender = ToGender(header.ex());
            subject.Notes = BuildNotes(header);
            return subject;
        }
        return await Task.FromResult<SubjectInfo>(subject);
    }

    private string BuildNotes(FileHeader fileHeader)
    {
        System.Text.StringBuilder notes = new System.Text.StringBuilder();
        // Each section is written only when its value is non-empty, as a label line followed by
        // the value line, so the result is empty when all three values are empty.
        if (!System.String.IsNullOrEmpty(fileHeader.fi()))
        {
            notes.AppendLine(StringResolver.GetString(1924111948));
            notes.AppendLine(fileHeader.fi());
        }
        if (!System.String.IsNullOrEmpty(fileHeader.fj()))
        {
            notes.AppendLine(StringResolver.GetString(1924111965));
            notes.AppendLine(fileHeader.fj());
        }
        if (!System.String.IsNullOrEmpty(fileHeader.cy()))
        {
            notes.AppendLine(StringResolver.GetString(1924111910));
            notes.AppendLine(fileHeader.cy());
        }
        return notes.ToString();
    }

    private Lorvitor.ComponentModel.GenderType ToGender(short sex)
    {
        Lorvitor.ComponentModel.GenderType gender = Lorvitor.ComponentModel.GenderType.Unspecified;
        // Code 1 maps to Male and 2 to Female; any other code, such as 0 or 9, stays Unspecified.
        switch (sex)
        {
            case 1:
                gender = Lorvitor.ComponentModel.GenderType.Male;
                break;
            case 2:
                gender = Lorvitor.ComponentModel.GenderType.Female;
                break;
        }
        return gender;
    }

    protected override RecordingInfo OnLoadRecordingInfo(IRecordingStorage storage)
    {
        LoadHeader(storage);
        var info = new RecordingInfo(storage);
        info.Type = StringResolver.GetString(1924112123);
        if (header != null)
        {
            // The date comes from ey() and the time of day from fg(), with no time zone attached.
            System.DateTime start = new System.DateTime(header.ey().Year, header.ey().Month, header.ey().Day, header.fg().Hour, header.fg().Minute, header.fg().Second, System.DateTimeKind.Unspecified);
            info.RecordingStart = start;
            // The duration is ct()/cx() seconds; for example, 2000 and 200 give a stop time 10
            // seconds after the start.
            info.RecordingStop = start.AddSeconds(header.ct() * (1d / header.cx()));
        }
        return info;
    }
}

/// <summary>
/// Samples of all leads are interleaved frame by frame as 16-bit values, and the lock serialises
/// seek-and-read on the stream that every session shares.
/// </summary>
internal sealed class SampleReader
{
    private FileHeader header;
    private System.IO.FileStream stream;
    private int dataOffset;
    private int skipBytes;
    private object syncRoot = new object();

    public SampleReader(System.IO.FileStream stream, FileHeader header)
    {
        this.stream = stream;
        this.header = header;
        dataOffset = this.header.cv();
        // With fh() = 12 this is 22 bytes, which jumps from one lead's value to the same lead in
        // the next 24-byte frame.
        skipBytes = (this.header.fh() - 1) * 2;
    }

    public double[] ReadSamples(int lead, int offset, int count)
    {
        if (stream == null || header == null)
        {
            return new double[0];
        }
        int index, available;
        short raw;
        double[] samples;
        byte[] buffer;
        lock (syncRoot)
        {
            // The request is clamped to the samples left after offset; for example, count 100 with
            // ct() 1000 and offset 950 yields 50, and an offset past the end yields an empty
            // array.
            available = System.Math.Max(0, System.Math.Min(count, header.ct() - offset));
            if (available <= 0)
            {
                return new double[0];
            }
            samples = new double[available];
            // For example, with dataOffset 512, fh() 12, lead 3 and offset 10, the position is 512
            // + (3 + 120) * 2 = 758.
            long position = dataOffset + (lead + (long)offset * header.fh()) * 2;
            stream.Seek(position, System.IO.SeekOrigin.Begin);
            buffer = new byte[2];
            // The per-lead factor is multiplied by 1e-9, so a factor of 2500 gives 2.5e-6 per raw
            // count.
            double scale = header.fe()[lead] * 0.000000001;
            for (index = 0; index < available; index++)
            {
                stream.Read(buffer, 0, 2);
                raw = System.BitConverter.ToInt16(buffer, 0);
                // The raw value -32768 (0x8000) is read as 0 rather than scaled.
                if ((ushort)raw == 32768)
                {
                    raw = 0;
                }
                samples[index] = raw * scale;
                stream.Seek(skipBytes, System.IO.SeekOrigin.Current);
            }
        }
        return samples;
    }

    internal void Close()
    {
        // Setting stream to null makes repeated calls harmless, and later ReadSamples calls return
        // empty arrays.
        lock (syncRoot)
        {
            if (stream != null)
            {
                stream.Close();
                stream = null;
            }
        }
    }
}

/// <summary>
/// Serves one lead of the shared reader and takes its start time and header cx() value in the base
/// constructor.
/// </summary>
internal sealed class RecordingSession : Session, System.IDisposable
{
    private int lead;
    private SampleReader reader;
    private FileHeader header;
    private object syncRoot = new object();

    internal RecordingSession(SampleReader reader, FileHeader header, System.DateTime startTime, int lead)
        : base(startTime, (double)header.cx(), false)
    {
        this.lead = lead;
        this.reader = reader;
        this.header = header;
    }

    public override System.DateTime StopTime
    {
        // Uses the same ct()/cx() duration as the loader's RecordingStop.
        get { return StartTime.AddSeconds(header.ct() * (1d / header.cx())); }
    }

    public override double[] ReadSamples(long offset, long count, ReadOptions options)
    {
        lock (syncRoot)
        {
            if (reader != null)
            {
                // Offset and count are narrowed to int before they reach the reader.
                return reader.ReadSamples(lead, (int)offset, (int)count);
            }
            return new double[0];
        }
    }

    public override long NumberOfSamples
    {
        get { return header.ct(); }
    }

    public void Dispose()
    {
        // Closes the reader that every other session from the same load also uses.
        reader.Close();
    }
}

internal sealed class RecordingSignal : Signal, System.IDisposable
{
    public RecordingSignal(SampleReader reader, FileHeader header, System.DateTime startTime, int lead)
        : base(FileHeaderReader.CreateChannelTemplate(header, lead))
    {
        // Each signal holds exactly one session, for the lead it was built with.
        Sessions.Add((ISession)new RecordingSession(reader, header, startTime, lead));
    }

    void System.IDisposable.Dispose()
    {
        foreach (ISession session in Sessions.Items)
        {
            ((System.IDisposable)session).Dispose();
        }
    }
}
