/*
 * Runs one export and shows its progress in a modal dialog. Load builds an export from the
 * bridge's plugin, subscribes to its started, finished and error events, picks the progress bar
 * style and marker set from the plugin's Caps, and starts the export with the bridge's path, info,
 * signals and period. The event handlers switch to the UI thread, then close the dialog with OK on
 * finish or with Cancel after an error box. Any close, including the Cancel button or Esc, cancels
 * the export through FormClosing.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ScoringEngine.Core;
using BraneRix.UI.Core;

namespace BraneRix.UI.Forms.Dialogs
{
  public partial class ExportProgressDialog : Form
  {
    private IRecordingExport _export;
		private readonly ExportBridge _bridge;

    public ExportProgressDialog(ExportBridge bridge)
    {
      InitializeComponent();
			_bridge = bridge;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
          components.Dispose();
      }
      // Detaches this form's handlers from the export created in Load; _export is null when Load
      // never created one.
      if (_export != null)
      {
        _export.ExportStarted -= _export_ExportStarted;
        _export.ExportFinished -= _export_ExportFinished;
        _export.ExportError -= _export_ExportError;
      }
      base.Dispose(disposing);
    }

    private void _export_ExportStarted(object sender, ExportEventArgs e)
    {
      // Invoke reruns this handler on the UI thread with the same sender and arguments, because
      // the export may raise its events from another thread.
      if (InvokeRequired)
      {
        Invoke(new EventHandler<ExportEventArgs>(_export_ExportStarted), sender, e);
      }
      else
      {
        _progressBar.Value = 0;
        _progressLabel.Text = Strings.ExportStarting;
        _cancelButton.Enabled = true;
      }
    }

    private void _export_ExportFinished(object sender, ExportEventArgs e)
    {
      if (InvokeRequired)
      {
        Invoke(new EventHandler<ExportEventArgs>(_export_ExportFinished), sender, e);
        return;
      }
      _export?.Cancel();
      _cancelButton.Enabled = false;
      _progressLabel.Text = Strings.ExportFinished;
      DialogResult = DialogResult.OK;
      Close();
    }

    private void _export_ExportError(object sender, ExportEventArgs e)
    {
      if (InvokeRequired)
      {
        // Re-enters on the UI thread, as ExportFinished does.
        Invoke(new EventHandler<ExportEventArgs>(_export_ExportError), sender, e);
        return;
      }
        _export?.Cancel();
        _cancelButton.Enabled = false;
        _progressLabel.Text = Strings.ExportFinished;
        DialogUtils.ErrorBox(this, e.ErrorMessage);
        DialogResult = DialogResult.Cancel;
        Close();
    }

    private void ExportProgressDialog_Load(object sender, EventArgs e)
    {
      if (_bridge?.Export != null)
      {
        _export = _bridge.Export.CreateExport();

        if (_bridge.Workspace != null)
        {
          (_export as IWorkspaceProvider)?.SetWorkspace(_bridge.Workspace);
        }

        _export.ExportStarted += _export_ExportStarted;
        _export.ExportFinished += _export_ExportFinished;
        _export.ExportError += _export_ExportError;


        // The Progress object is passed to the export in every case, but it is wired to
        // UpdateProgress only when the plugin reports the Progress cap; otherwise the bar runs as
        // a marquee.
        var progress = new Progress<double>();
        if ((_bridge.Export.Caps & RecordingExportCaps.Progress) == RecordingExportCaps.Progress)
        {
          progress.ProgressChanged += (o, d) => UpdateProgress(d);
          _progressBar.Style = ProgressBarStyle.Continuous;
        }
        else
        {
          _progressBar.Style = ProgressBarStyle.Marquee;
        }

        Marker[] markers = null;

        // ScoringMarkers takes precedence and passes every active scoring marker, while
        // FilterTypes keeps only markers whose key type equals one of MarkerTypes. If neither
        // applies, or MarkerTypes is null or empty, markers stays null.
        if ((_bridge.Export.Caps & RecordingExportCaps.ScoringMarkers) == RecordingExportCaps.ScoringMarkers)
        {
          markers = _bridge.Recording.Scorings.Active.Find().ToMarkers();
        }
        else if ((_bridge.Export.Caps & RecordingExportCaps.FilterTypes) == RecordingExportCaps.FilterTypes && _bridge.MarkerTypes != null && _bridge.MarkerTypes.Any())
        {
          markers = _bridge.Recording.Scorings.Active.Find().ToMarkers().Where(
              marker => _bridge.MarkerTypes.Any(mt => Equals(marker.Key.Type, mt))).ToArray();
        }


        if (_bridge.Export.Caps.HasFlag(RecordingExportCaps.AsyncExport))
          _export.ExportAsync(
            _bridge.Path,
            _bridge.RecordingInfo,
            _bridge.Signals,
            markers,
            _bridge.Period,
            progress);
        else
          _export.Export(
            _bridge.Path,
            _bridge.RecordingInfo,
            _bridge.Signals,
            markers,
            _bridge.Period,
            progress);
      }
      else
      {
        // Without a bridge or plugin nothing is started, and the dialog closes with Cancel.
        DialogResult = DialogResult.Cancel;
        Close();
      }
    }

    private void UpdateProgress(double progress)
    {
      this.InvokeIfRequired(() =>
      {
        try
        {
          // Converts the fraction to a percent capped at 100: 0.456 rounds to 46 and 1.2 becomes
          // 100. Any exception from setting the bar or the label is swallowed.
          _progressBar.Value = Math.Min(100, (int)Math.Round(progress * 100));
          _progressLabel.Text = _progressBar.Value + Strings.Unit_Percent;
          _cancelButton.Enabled = true;
        }
        catch { }
      });
    }

    private void ExportProgressDialog_FormClosing(object sender, FormClosingEventArgs e)
    {
      _export?.Cancel();
    }

    private void _cancelButton_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.Cancel;
      Close();
    }
  }

}
