/*
 * Writes one subject's channel samples into a directory of ".ddd" waveform files through a
 * WaveformFileWriter. It splits the data into a new file as the estimated size or time span nears
 * its limit. OpenDataset must run first, or every public call throws. The first SetCurrentTime
 * reopens a suitable existing file or creates one. Most Put calls then check both limits and may
 * call CreateNextFile, which copies every channel's settings into a fresh writer and file.
 */
using System;
using System.IO;
using System.Linq;
using log4net;

namespace Garrezo.WaveformFile;

public class WaveformSubjectWriter : IDisposable
{
    #region Constructors

    public WaveformSubjectWriter()
    {
        // Defaults are 100 MiB and one day. A zero or negative value turns that check off.
        FileSizeLimit = 100 * 1024 * 1024;
        FileTimeLimit = new TimeSpan(1, 0, 0, 0);
    }

    #endregion

    #region Data Members

    private static ILog log = LogManager.GetLogger(typeof(WaveformSubjectWriter));
    /// <summary>
    /// Null before OpenDataset and after Dispose. It is replaced by a new writer at each split.
    /// </summary>
    private WaveformFileWriter m_wfile;

    #endregion

    #region Properties

    public string WaveformFileExtension
    {
        // Used both to find existing files in CreateFile and to name new ones.
        get { return ".ddd"; }
    }

    public string ExperimentName { get; private set; }

    public string CurrentDirectory { get; private set; }

    public long FileSizeLimit { get; set; }

    public TimeSpan FileTimeLimit { get; set; }

    public long SubjectId { get; private set; }

    public string SubjectName { get; private set; }

    public string TimeZoneId { get; private set; }

    #endregion

    #region Public Methods

    public void OpenDataset(string path, string experimentName, long subjectId, string subjectName,
        string curTimeZoneId = "")
    {
        if (!Directory.Exists(path))
            throw new Exception("Path doesn't exist: " + path);

        CurrentDirectory = path;
        ExperimentName = experimentName;
        SubjectId = subjectId;
        SubjectName = subjectName;
        // TimeZoneId falls back to the local zone. The first writer gets curTimeZoneId as passed,
        // while writers made at a split get TimeZoneId.
        TimeZoneId = curTimeZoneId == string.Empty ? TimeZoneInfo.Local.Id : curTimeZoneId;
        m_wfile = new WaveformFileWriter(curTimeZoneId);
    }

    public void CreateChannel(long channelId)
    {
        if (m_wfile == null)
            throw new Exception("Dataset not open!");
        m_wfile.CreateChannel(channelId);
    }

    public bool IsChannelEnabled(long channelId)
    {
        if (m_wfile == null)
            throw new Exception("Dataset not open!");
        return m_wfile.IsChannelCreated(channelId);
    }

    public void SetChannelTicksPerSample(long channelId, TimeSpan ticksPerSample)
    {
        if (m_wfile == null)
            throw new Exception("Dataset not open!");
        m_wfile.SetChannelTicksPerSample(channelId, ticksPerSample);
    }

    public void SetChannelAdRange(long channelId, short adLow, short adHigh)
    {
        if (m_wfile == null)
            throw new Exception("Dataset not open!");
        m_wfile.SetChannelAdRange(channelId, adLow, adHigh);
    }

    public void SetChannelScalingInfo(long channelId, float lowScale, float highScale)
    {
        if (m_wfile == null)
            throw new Exception("Dataset not open!");
        m_wfile.SetChannelScalingInfo(channelId, lowScale, highScale);
    }

    public Tuple<short, short> GetChannelAdRange(long channelId)
    {
        if (m_wfile == null)
            throw new Exception("Dataset not open!");
        return m_wfile.GetChannelAdRange(channelId);
    }

    public Tuple<float, float> GetChannelScalingInfo(long channelId)
    {
        if (m_wfile == null)
            throw new Exception("Dataset not open!");
        return m_wfile.GetChannelScalingInfo(channelId);
    }

    public void ApplyChannelDefinitionChanges()
    {
        if (m_wfile == null)
            throw new Exception("Dataset not open!");
        m_wfile.ApplyChannelDefinitionChanges();
    }

    public void SetCurrentTime(DateTime time)
    {
        if (m_wfile == null)
            throw new Exception("Dataset not open!");

        // An unopened writer means this is the first time. The file is chosen or created here
        // instead of the writer just moving its time.
        if (!m_wfile.IsOpen)
        {
            CreateFile(time);
        }
        else
        {
            m_wfile.CurrentTime = time;

            // MaxValue means the file holds no data yet, so there is no start to measure the time
            // limit from.
            if (m_wfile.GetEarliestFileTime() == DateTime.MaxValue)
                return;

            if (FileTimeLimit.Ticks > 0)
            {
                // Splits one minute early. For example, with a one-day limit and earliest time T,
                // the split happens at T + 23 h 59 min.
                var timeLimit = m_wfile.GetEarliestFileTime() + FileTimeLimit - new TimeSpan(0, 0, 1, 0);
                if (time >= timeLimit) CreateNextFile(time);
            }
        }
    }

    public void PartialAcqFlush()
    {
        if (m_wfile == null)
            throw new Exception("Dataset not open!");
        // The split checks run only when the flush reports that it did something.
        if (!m_wfile.PartialAcqFlush())
            return;

        EstimateFileSizeAndSplitIfNeeded();
        EstimateTimeLimitAndSplitIfNeeded();
    }

    public void PutShort(long channelId, short sample)
    {
        if (m_wfile == null)
            throw new Exception("Dataset not open!");

        m_wfile.PutShort(channelId, sample);

        EstimateFileSizeAndSplitIfNeeded();
        EstimateTimeLimitAndSplitIfNeeded();
    }

    public void PutShorts(long channelId, short[] samples)
    {
        if (m_wfile == null)
            throw new Exception("Dataset not open!");
        m_wfile.PutShorts(channelId, samples);
        EstimateFileSizeAndSplitIfNeeded();
        EstimateTimeLimitAndSplitIfNeeded();
    }

    public void PutFloat(long channelId, float sample)
    {
        if (m_wfile == null)
            throw new Exception("Dataset not open!");
        m_wfile.PutFloat(channelId, sample);

        EstimateFileSizeAndSplitIfNeeded();
        EstimateTimeLimitAndSplitIfNeeded();
    }

    public void PutFloats(long channelId, float[] data)
    {
        if (m_wfile == null)
            throw new Exception("Dataset not open!");
        m_wfile.PutFloats(channelId, data);
        EstimateFileSizeAndSplitIfNeeded();
        EstimateTimeLimitAndSplitIfNeeded();
    }

    public void PutFloats(long channelId, IntPtr samples, int count)
    {
        if (m_wfile == null)
            throw new Exception("Dataset not open!");
        // This overload writes without running either split check.
        m_wfile.PutFloats(channelId, samples, count);
    }

    public float[] PutFloatsAndRescale(long channelId, float[] data)
    {
        if (m_wfile == null)
            throw new Exception("Dataset not open!");
        // Here the checks run before writing, so the data lands in the file chosen after any
        // split.
        EstimateFileSizeAndSplitIfNeeded();
        EstimateTimeLimitAndSplitIfNeeded();
        return m_wfile.PutFloatsAndRescale(channelId, data);
    }

    private void CreateFile(DateTime time)
    {
        // Reuses the first existing file that belongs to this subject, has exactly one
        // acquisition, holds data, is under 95% of the size limit and is inside the time limit.
        // Directory.GetFiles gives no fixed order.
        var files = Directory.GetFiles(CurrentDirectory, $"*{WaveformFileExtension}");
        foreach (var file in files)
            try
            {
                DateTime startTime;
                using (var f = new WaveformFileReader())
                {
                    if (!f.OpenWaveformFile(file))
                        continue;
                    if (f.SubjectId != SubjectId || f.GetAcquisitionCount() != 1)
                        continue;

                    startTime = f.EarliestFileTime;
                    if (DateTime.MaxValue == startTime)
                    {
                        log.ErrorFormat("WaveformFileWriter::createWaveformFile: Existing file '{0}' is empty.", file);
                        continue;
                    }
                }


                if (FileSizeLimit > 0)
                {
                    // With the 100 MiB default, files of 99,614,720 bytes or more are skipped.
                    var sizeLimit = (long)(FileSizeLimit * 0.95);
                    if (sizeLimit <= new FileInfo(file).Length)
                        continue;
                }

                if (FileTimeLimit.Ticks > 0)
                {
                    // Uses the full time limit, unlike the one-minute margin in SetCurrentTime.
                    DateTime timeLimit = startTime + FileTimeLimit;
                    if (time >= timeLimit)
                        continue;
                }

                m_wfile.OpenWaveformFile(file, true);
                m_wfile.CurrentTime = time;
                return;
            }
            catch (Exception ex)
            {
                // Any failure reading or reopening a file only skips that file. The scan goes on.
                log.ErrorFormat("WaveformFileWriter::createWaveformFile: Failed to open file '{0}': {1}", file, ex);
                continue;
            }

        // If no file qualifies, a new one is named from the given time.
        m_wfile.CreateWaveformFile(Path.Combine(CurrentDirectory, Filename(time)), SubjectId, SubjectName);
        m_wfile.CurrentTime = time;
    }

    private void CreateNextFile(DateTime? time)
    {
        var startTime = DateTime.MaxValue;

        var newWFile = new WaveformFileWriter(TimeZoneId);
        foreach (var channelId in m_wfile.ChannelIds)
        {
            newWFile.CreateChannel(channelId);

            // When no time is given, each channel keeps its own buffer time. The earliest of these
            // names the new file.
            var first = time.HasValue ? time.Value : m_wfile.GetChannelBufferTime(channelId);
            newWFile.SetChannelBufferTime(channelId, first);
            if (first < startTime)
                startTime = first;

            newWFile.SetChannelTicksPerSample(channelId, m_wfile.GetChannelTicksPerSample(channelId));
            // The same value is copied on every pass. With no channels it is never copied, and
            // startTime stays MaxValue for the file name.
            newWFile.CustomFileAccess = m_wfile.CustomFileAccess;
            var adInfo = m_wfile.GetChannelAdRange(channelId);
            var scaleInfo = m_wfile.GetChannelScalingInfo(channelId);
            newWFile.SetChannelAdRange(channelId, adInfo.Item1, adInfo.Item2);
            newWFile.SetChannelScalingInfo(channelId, scaleInfo.Item1, scaleInfo.Item2);
        }

        var filePath = Path.Combine(CurrentDirectory, Filename(startTime));
        newWFile.CreateWaveformFile(filePath, SubjectId, SubjectName);
        // The old writer is disposed only after the new file exists. If creation throws, m_wfile
        // stays the old writer.
        m_wfile.Dispose();
        m_wfile = newWFile;
    }

    private void EstimateFileSizeAndSplitIfNeeded()
    {
        if (m_wfile == null)
            return;

        if (FileSizeLimit <= 0)
            return;

        var warningFilesize = (long)(FileSizeLimit * 0.99);
        // With the 100 MiB default, the warning point is 103,809,024 bytes and the forced split
        // comes at 104,333,312 bytes.
        var maxFilesize = (long)(FileSizeLimit * 0.995);

        var estimateFilesize = m_wfile.EstimateCurrentFileSize();

        if (estimateFilesize < warningFilesize)
            return;

        // Check if channels are 'close' to each other
        if (estimateFilesize >= maxFilesize || IsCloseToEachOtherInTimeline())
        {
            CreateNextFile(null);
        }
    }

    private void EstimateTimeLimitAndSplitIfNeeded()
    {
        if (m_wfile == null)
            return;

        if (FileTimeLimit.Ticks <= 0)
            return;

        if (m_wfile.GetEarliestFileTime() == DateTime.MaxValue)
            return;

        var maxTime = DateTime.MinValue;

        foreach (var channelId in m_wfile.ChannelIds)
        {
            // maxTime ends as the latest buffer time of any channel.
            if (m_wfile.GetChannelBufferTime(channelId) > maxTime)
                maxTime = m_wfile.GetChannelBufferTime(channelId);
        }

        // 10 sec from split time limit
        var warningTimeLimit = m_wfile.GetEarliestFileTime() + FileTimeLimit - new TimeSpan(0, 0, 1, 0);
        // Between the one-minute warning and this point, a split waits until the channels line up.
        // For example, with a one-day limit and earliest time T, the window runs from T + 23:59:00
        // to T + 23:59:50.
        var maxTimeLimit = m_wfile.GetEarliestFileTime() + FileTimeLimit - new TimeSpan(0, 0, 0, 10);
        if (maxTime < warningTimeLimit)
            return;

        if (maxTime >= maxTimeLimit || IsCloseToEachOtherInTimeline())
        {
            CreateNextFile(null);
        }
    }

    private bool IsCloseToEachOtherInTimeline()
    {
        // With no channels, Max throws InvalidOperationException.
        var channelFileTimes = m_wfile.ChannelIds.Select(ch => m_wfile.GetChannelBufferTime(ch)).ToList();

        var maxTime = channelFileTimes.Max();
        var deltas = channelFileTimes.Select(t => maxTime - t);

        // Channels 30 s or more behind the latest are left out. True only if every other channel
        // is exactly at the latest time. For example, buffer times T, T and T - 60 s give true,
        // but T - 10 s gives false.
        var deltasWidth = deltas.Where(t => t < new TimeSpan(0, 0, 0, 30));
        var negativeDelta = deltasWidth.Where(t => t.Ticks > 0);

        return !negativeDelta.Any();
    }

    public float ScaleShort(long channelId, short sample)
    {
        if (m_wfile == null)
            throw new Exception("Dataset not open!");
        return m_wfile.ScaleShort(channelId, sample);
    }

    #endregion

    #region IDisposable Members

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    private void Dispose(bool disposing)
    {
        // With disposing false, nothing is released.
        if (!disposing)
            return;

        if (m_wfile != null)
            m_wfile.Dispose();

        // After this, every public method throws "Dataset not open!".
        m_wfile = null;
    }

    #endregion

    #region Private Methods

    private string Filename(DateTime time)
    {
        var timeText = time.ToString("yyyy-MM-dd-HHmmss");
        // Gives Experiment_Subject_yyyy-MM-dd-HHmmss followed by "_" and then the extension.
        return string.Concat(ExperimentName, "_", SubjectName, "_", timeText, "_", WaveformFileExtension);
    }

    #endregion
}
