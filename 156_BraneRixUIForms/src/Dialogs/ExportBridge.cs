/*
 * Carries the export settings that the wizard pages and ExportProgressDialog share. The
 * subject-info page sets RecordingInfo and the period page sets Period in their OnApply, and the
 * progress dialog reads every value in its Load to start the export. The period page subscribes to
 * PathChanged to recheck free disk space.
 */
using System;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;

namespace BraneRix.UI.Forms.Dialogs
{
  public sealed class ExportBridge
  {
    private IWorkspace _workspace;
    private ISignal[] _signals;
    private MarkerType[] _markerTypes;
    private IRecordingExportPlugin _export;
    private string _path;
    private IRecording _recording;
    private IRecordingInfo _recordingInfo;
    private RecordingPeriod _period;
    private bool _mayOverwrite;

    public IWorkspace Workspace
    {
      get => _workspace;
      set => _workspace = value;
    }

    public IRecording Recording
    {
      get => _recording;
      set => _recording = value;
    }

    public event EventHandler PathChanged;
    public bool MayOverwrite { get => _mayOverwrite; set => _mayOverwrite = value; }

    public ISignal[] Signals
    {
      get => _signals;
      set => _signals = value;
    }
    public MarkerType[] MarkerTypes
    {
      get => _markerTypes;
      set => _markerTypes = value;
    }
    public IRecordingExportPlugin Export
    {
      get => _export;
      set => _export = value;
    }

    public string Path
    {
      // Each read of Path raises PathChanged before the value is returned, so subscribers rerun on
      // every read; assigning Path raises nothing.
      get
      {
        PathChanged?.Invoke(this, EventArgs.Empty);
        return _path;
      }
      set => _path = value;
    }

    public IRecordingInfo RecordingInfo
    {
      get => _recordingInfo;
      set => _recordingInfo = value;
    }

    public RecordingPeriod Period
    {

      get => _period;
      set => _period = value;
    }
  }
}
