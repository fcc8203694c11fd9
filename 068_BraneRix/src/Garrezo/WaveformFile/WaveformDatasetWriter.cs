using System;
using System.Collections.Generic;

namespace Garrezo.WaveformFile
{
  /// <summary>
  /// Writes waveform data for a dataset, keeping one writer per subject.
  /// </summary>
  public class WaveformDatasetWriter : IDisposable
  {
    #region Public Members

    /// <summary>
    /// Set only by OpenDataset; new subjects are opened in this directory, so OpenDataset must come
    /// before CreateSubject.
    /// </summary>
    public string CurrentDirectory { get; private set; }

    public string ExperimentName { get; private set; }

    public string TimeZoneId { get; private set; }

    /// <summary>
    /// Holds the last value given to SetCurrentTime; subjects created later do not receive it.
    /// </summary>
    public DateTime CurrentTime { get; private set; }

    /// <summary>
    /// The number of bytes at which a file may no longer grow; passed on
    /// to every subject writer.
    /// </summary>
    public Int64 FileSizeLimit
    {
      get { return this._fileSizeLimit; }
      set
      {
        // The new limit is pushed to subjects that already exist; subjects created afterwards copy
        // it in CreateSubject.
        this._fileSizeLimit = value;
        foreach (var s in this._subjects.Values)
        {
          s.FileSizeLimit = value;
        }
      }
    }

    /// <summary>
    /// This will change for how long we can write data to a single file.
    /// Set to one day by default; passed on to every subject writer.
    /// </summary>
    public TimeSpan FileTimeLimit
    {
      get { return this._fileTimeLimit; }
      set
      {
        // Like FileSizeLimit, this reaches existing subject writers at once and later ones when
        // they are created.
        this._fileTimeLimit = value;
        foreach (var s in this._subjects.Values)
        {
          s.FileTimeLimit = value;
        }
      }
    }

    public string WaveformFileExtension
    {
      get { return ResourceStrings.WaveformFileExtension; }
    }

    /// <summary>
    /// Open the dataset path.
    /// </summary>
    /// <param name="path"></param>
    /// <param name="experimentName"></param>
    /// <param name="curTimeZoneId"></param>
    public void OpenDataset(string path, string experimentName, string curTimeZoneId)
    {
      // Checked before any state changes, so a missing directory leaves the previous path, name
      // and time zone as they were.
      if (!System.IO.Directory.Exists(path))
      {
        throw new Exception(ResourceStrings.DirectoryStart + path + ResourceStrings.DirNotExistsEnd);
      }
      this.CurrentDirectory = path;
      this.ExperimentName = experimentName;
      // A null or empty id falls back to the machine's local time zone, so every subject writer
      // always gets a non-empty id.
      this.TimeZoneId = String.IsNullOrEmpty(curTimeZoneId)
        ? TimeZoneInfo.Local.Id : curTimeZoneId;
    }

    /// <summary>
    /// Call this to cause the acq blocks in the open files, if any, to end and resynch
    /// into new ones without closing and reopening the files.
    /// </summary>
    /// <param name="subjectId"></param>
    public void PartialAcqFlush(Int64 subjectId)
    {
      this.CheckSubjectId(subjectId, ResourceStrings.SubjectDoesNotExist);
      this._subjects[subjectId].PartialAcqFlush();
    }

    /// <summary>
    /// Returns true if the subject id has been previously created and is valid;
    /// returns false otherwise; does not change state.
    /// </summary>
    /// <param name="subjectId">The subject id to check.</param>
    /// <returns></returns>
    public bool DoesSubjectExist(Int64 subjectId)
    {
      return this._subjects.ContainsKey(subjectId);
    }

    /// <summary>
    /// Call this to determine if a request to create a given channel has already been made.
    /// </summary>
    /// <param name="subjectId">The subject id of interest.</param>
    /// <param name="channelId">The channel id of interest.</param>
    /// <returns></returns>
    public bool IsChannelCreated(long subjectId, long channelId)
    {
      this.CheckSubjectId(subjectId, ResourceStrings.IsChannelCreatedNoSubject);
      return this._subjects[subjectId].IsChannelEnabled(channelId);
    }

    /// <summary>
    /// Call this to create a header entry for a Subject; this needs to be called
    /// before any channel creation occurs.
    /// </summary>
    /// <param name="subjectId"></param>
    /// <param name="subjectName"></param>
    public void CreateSubject(Int64 subjectId, string subjectName)
    {
      // A duplicate id throws instead of replacing the writer, which would leave the old writer's
      // files open.
      if (this._subjects.ContainsKey(subjectId)) { throw new Exception(ResourceStrings.SubjectExists); }
      // The limits are copied before OpenDataset so the subject's first file is opened with the
      // dataset's current limits.
      this._subjects[subjectId] = new WaveformSubjectWriter
      {
        FileSizeLimit = this.FileSizeLimit,
        FileTimeLimit = this.FileTimeLimit
      };
      // Uses the directory, experiment name and time zone stored by OpenDataset; if that was never
      // called these are still null.
      this._subjects[subjectId].OpenDataset(this.CurrentDirectory, this.ExperimentName, subjectId, subjectName, this.TimeZoneId);
    }

    /// <summary>
    /// Creates a channel with the given id for the subject.
    /// </summary>
    /// <param name="subjectId"></param>
    /// <param name="channelId"></param>
    public void CreateChannel(Int64 subjectId, Int64 channelId)
    {
      this.CheckSubjectId(subjectId, ResourceStrings.CreateChannelNoSubject);
      this._subjects[subjectId].CreateChannel(channelId);
    }

    /// <summary>
    /// Sets the time between samples of a channel.
    /// </summary>
    /// <param name="subjectId"></param>
    /// <param name="channelId"></param>
    /// <param name="ticksPerSample"></param>
    public void SetChannelTicksPerSample(Int64 subjectId, Int64 channelId, TimeSpan ticksPerSample)
    {
      this.CheckSubjectId(subjectId, ResourceStrings.SetTicksPerSampleNoSubject);
      this._subjects[subjectId].SetChannelTicksPerSample(channelId, ticksPerSample);
    }

    /// <summary>
    /// Sets the AD range (low, high) of a channel.
    /// </summary>
    /// <param name="subjectId"></param>
    /// <param name="channelId"></param>
    /// <param name="adLow"></param>
    /// <param name="adHigh"></param>
    public void SetChannelAdRange(Int64 subjectId, Int64 channelId, Int16 adLow, Int16 adHigh)
    {
      this.CheckSubjectId(subjectId, ResourceStrings.SetAdRangeNoSubject);
      this._subjects[subjectId].SetChannelAdRange(channelId, adLow, adHigh);
    }

    /// <summary>
    /// Sets the scaling info (low, high) of a channel.
    /// </summary>
    /// <param name="subjectId"></param>
    /// <param name="channelId"></param>
    /// <param name="lowScale"></param>
    /// <param name="highScale"></param>
    public void SetChannelScalingInfo(Int64 subjectId, Int64 channelId, Single lowScale, Single highScale)
    {
      this.CheckSubjectId(subjectId, ResourceStrings.SetScalingInfoNoSubject);
      this._subjects[subjectId].SetChannelScalingInfo(channelId, lowScale, highScale);
    }

    /// <summary>
    /// Get the extant (caller may have purposefully set or modified these)
    /// values for the ad range (high, low) for a specific channel.
    /// </summary>
    /// <param name="subjectId"></param>
    /// <param name="channelId"></param>
    /// <returns></returns>
    public Tuple<Int16, Int16> GetChannelAdRange(Int64 subjectId, Int64 channelId)
    {
      this.CheckSubjectId(subjectId, ResourceStrings.GetAdRangeNoSubject);
      return this._subjects[subjectId].GetChannelAdRange(channelId);
    }

    /// <summary>
    /// Get the extant (caller may have purposefully set or modified these)
    /// values for the scaling info (high, low) for a specific channel.
    /// </summary>
    /// <param name="subjectId"></param>
    /// <param name="channelId"></param>
    /// <returns></returns>
    public Tuple<Single, Single> GetChannelScalingInfo(Int64 subjectId, Int64 channelId)
    {
      this.CheckSubjectId(subjectId, ResourceStrings.GetScalingInfoNoSubject);
      return this._subjects[subjectId].GetChannelScalingInfo(channelId);
    }

    /// <summary>
    /// Update the channel(s) meta information after calling SetChannel... methods.
    /// </summary>
    /// <param name="subjectId"></param>
    public void ApplyChannelDefinitionChanges(Int64 subjectId)
    {
      this.CheckSubjectId(subjectId, ResourceStrings.ApplyChangesNoSubject);
      this._subjects[subjectId].ApplyChannelDefinitionChanges();
    }

    /// <summary>
    /// Scales a raw short sample of a channel.
    /// </summary>
    /// <param name="subjectId"></param>
    /// <param name="channelId"></param>
    /// <param name="sample"></param>
    /// <returns></returns>
    public Single ScaleShort(Int64 subjectId, Int64 channelId, Int16 sample)
    {
      this.CheckSubjectId(subjectId, ResourceStrings.ScaleShortNoSubject);
      return this._subjects[subjectId].ScaleShort(channelId, sample);
    }

    /// <summary>
    /// Call this to set the current time for the waveform file; it's passed on
    /// to every subject writer.
    /// </summary>
    /// <param name="time"></param>
    public void SetCurrentTime(DateTime time)
    {
      // Subjects receive the time before CurrentTime is updated, so if a subject throws part way,
      // CurrentTime keeps its old value.
      foreach (var s in this._subjects.Values)
      {
        s.SetCurrentTime(time);
      }
      this.CurrentTime = time;
    }

    /// <summary>
    /// Send a single raw, unscaled short sample
    /// </summary>
    /// <param name="subjectId"></param>
    /// <param name="channelId"></param>
    /// <param name="sample"></param>
    public void PutShort(Int64 subjectId, Int64 channelId, short sample)
    {
      this.CheckSubjectId(subjectId, ResourceStrings.SubjectDoesNotExist);
      this._subjects[subjectId].PutShort(channelId,sample);
    }

    /// <summary>
    /// Send an array of raw, unscaled, short samples
    /// </summary>
    /// <param name="subjectId"></param>
    /// <param name="channelId"></param>
    /// <param name="samples"></param>
    public void PutShorts(Int64 subjectId, Int64 channelId, Int16[] samples)
    {
      this.CheckSubjectId(subjectId, ResourceStrings.SubjectDoesNotExist);
      this._subjects[subjectId].PutShorts(channelId, samples);
    }

    /// <summary>
    /// Send a single float sample.
    /// </summary>
    /// <param name="subjectId"></param>
    /// <param name="channelId"></param>
    /// <param name="sample"></param>
    public void PutFloat(Int64 subjectId, Int64 channelId, Single sample)
    {
      this.CheckSubjectId(subjectId, ResourceStrings.SubjectDoesNotExist);
      this._subjects[subjectId].PutFloat(channelId, sample);
    }

    /// <summary>
    /// Send an array of float samples.
    /// </summary>
    /// <param name="subjectId"></param>
    /// <param name="channelId"></param>
    /// <param name="data"></param>
    public void PutFloats(Int64 subjectId, Int64 channelId, Single[] data)
    {
      this.CheckSubjectId(subjectId, ResourceStrings.SubjectDoesNotExist);
      this._subjects[subjectId].PutFloats(channelId, data);
    }

    /// <summary>
    /// Send a number of float samples from unmanaged memory.
    /// </summary>
    /// <param name="subjectId"></param>
    /// <param name="channelId"></param>
    /// <param name="samples"></param>
    /// <param name="count"></param>
    public void PutFloats(Int64 subjectId, Int64 channelId, IntPtr samples, Int32 count)
    {
      this.CheckSubjectId(subjectId, ResourceStrings.SubjectDoesNotExist);
      this._subjects[subjectId].PutFloats(channelId, samples, count);
    }

    /// <summary>
    /// Sends float samples to the subject's writer and returns the samples it gives back.
    /// </summary>
    /// <param name="subjectId">What subject the values belong to.</param>
    /// <param name="channelId">The channel id of interest.</param>
    /// <param name="data">The sample data in floating point.</param>
    /// <returns></returns>
    public Single[] PutFloatsAndRescale(Int64 subjectId, Int64 channelId, Single[] data)
    {
      this.CheckSubjectId(subjectId, ResourceStrings.SubjectDoesNotExist);
      return this._subjects[subjectId].PutFloatsAndRescale(channelId, data);
    }

    /// <summary>
    /// Closes all subject writers; throws if any of them failed with an IO error.
    /// </summary>
    public void CloseDataset()
    {
      var errorCount = 0;
      // Each subject is disposed even when an earlier one failed with an IO error; other exception
      // types stop the loop and skip Clear.
      foreach (var s in this._subjects.Values)
      {
        try
        {
          s.Dispose();
        }
        catch (System.IO.IOException)
        {
          errorCount++;
        }
      }
      // Clearing makes a second close a no-op, so Dispose after CloseDataset does not dispose the
      // subjects twice.
      this._subjects.Clear();

      // The error is raised only after every subject has been tried and the dictionary emptied.
      if (errorCount > 0)
      {
        var msg = String.Format(
          "The dataset was closed but {0} subject file(s) were already closed due to IO errors.",
          errorCount);
        throw new Exception(msg);
      }
    }

    #endregion 

    #region Implementation of IDisposable

    public void Dispose()
    {
      this.Dispose(true);
      System.GC.SuppressFinalize(this);
    }

    /// <param name="isDisposing">Whether the method has been called directly or from within Dispose()</param>
    private void Dispose(Boolean isDisposing)
    {
      // There is no finalizer, so only the direct call path does any work.
      if (false == isDisposing) { return; }

      // Dispose can throw, since CloseDataset reports subject IO errors as an exception.
      this.CloseDataset();
    }
    #endregion

    #region Private Members

    private readonly Dictionary<Int64, WaveformSubjectWriter> _subjects = new Dictionary<Int64, WaveformSubjectWriter>();

    /// <summary>
    /// 100 MB by default.
    /// </summary>
    private Int64 _fileSizeLimit = 100 * 1024 * 1024L;
    /// <summary>
    /// One day by default.
    /// </summary>
    private TimeSpan _fileTimeLimit = new TimeSpan(1,0,0,0);

    private void CheckSubjectId(Int64 subjectId, string message)
    {
      // Every per-subject call checks first so a missing id throws the caller's specific message
      // instead of KeyNotFoundException.
      if (!this._subjects.ContainsKey(subjectId)) { throw new Exception(message); }
    }

    #endregion

  }
}
