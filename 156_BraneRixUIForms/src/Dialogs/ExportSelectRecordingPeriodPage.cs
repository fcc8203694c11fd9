/*
 * Wizard page that chooses whether the active period or the whole recording is exported and checks
 * that the export fits on the target drive. The radio buttons recompute _period from the workspace
 * and refresh the free-space and size labels, which also set _isValid. OnApply writes _period back
 * to the bridge. The drive root comes from the bridge path in OnSetActive, and the same size check
 * reruns whenever the bridge raises PathChanged.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;

namespace BraneRix.UI.Forms.Dialogs
{
  public partial class ExportSelectRecordingPeriodPage : WizardPage
  {
    private readonly ExportBridge _bridge;
    private readonly IWorkspace _workspace;
    /// <summary>
    /// Starts false, so the page stays invalid until a free-space query succeeds and the export
    /// size fits.
    /// </summary>
    private bool _isValid; // isValid computed in UpdateFreeSpaceLabels.
    private RecordingPeriod _period;
    /// <summary>
    /// Win32 call that returns the free and total bytes for the directory or root named in
    /// lpDirectoryName; false means the query failed.
    /// </summary>
    [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
    private static extern bool GetDiskFreeSpaceEx(string lpDirectoryName,
      out ulong lpFreeBytesAvailable,
      out ulong lpTotalNumberOfBytes,
      out ulong lpTotalNumberOfFreeBytes);

    public ExportSelectRecordingPeriodPage(IWorkspace workspace, ExportBridge bridge)
    {
      InitializeComponent();

      _period = bridge.Period;
      _bridge = bridge;
      _bridge.PathChanged += _bridge_PathChanged;
      _workspace = workspace;

      Title = Strings.ExportSelectPeriod;
      Description = Strings.ExportSelectPeriodDescription;
    }

    private void _bridge_PathChanged(object sender, EventArgs e)
    {
      // Uses the drive root currently shown in _driveLetterLabel; a failed query marks the page
      // invalid.
      if (GetDiskFreeSpaceEx(_driveLetterLabel.Text, out var freeSpace, out var _, out var _))
      {
        var size = _bridge.Export.GetExportedSize(_bridge.Signals, _period);

        if (size > freeSpace)
          _isValid = false;
        else
          _isValid = true;
      }
      else
      {
        _isValid = false;
      }
    }

    public override bool IsValid => _isValid;

    public override void OnSetActive()
    {
      // The network-drive placeholders are shown only when the bridge or its plugin is missing; a
      // path that is not rooted leaves the labels unchanged.
      if (_bridge != null && (_bridge.Export != null))
      {
        if (Path.IsPathRooted(_bridge.Path))
        {
          _driveLetterLabel.Text = Path.GetPathRoot(_bridge.Path);

          // query the free space on the specified drive
          UpdateFreeSpaceLabels();
        }
      }
      else
      {
        _driveLetterLabel.Text = Strings.NetworkDrive;
        _diskSpaceLabel.Text = "-";
        _exportCapacityLabel.Text = "-";
      }
    }

    private void UpdateFreeSpaceLabels()
    {
      // When the query fails, the labels, the error marker and _isValid keep their previous
      // values.
      if (GetDiskFreeSpaceEx(_driveLetterLabel.Text, out var freeSpace, out var totalNumberOfBytes, out var _))
      {
        _diskSpaceLabel.Text = FormatSize(freeSpace);

        var size = _bridge.Export.GetExportedSize(_bridge.Signals, _period);
        if (size > freeSpace)
        {
          _isValid = false;
          _errorProvider.SetError(_exportCapacityLabel, Strings.NoDriveSpace);
        }
        else
        {
          _isValid = true;
          _errorProvider.Clear();
        }

        if (size > 0)
          _exportCapacityLabel.Text = FormatSize(size);
        else
          _exportCapacityLabel.Text = "-";
      }
    }

    private void ExportSelectRecordingPeriodPage_Load(object sender, EventArgs e)
    {
      if (_workspace != null)
      {
        _activePeriodLabel.Text = string.Format(Strings.FromTo, _workspace.Periods.Active, _workspace.Periods.Active.From, _workspace.Periods.Active.To);
        _wholeRecordingPeriodLabel.Text = string.Format(Strings.WholeRecordingFromTo, _workspace.Recording.StartTime, _workspace.Recording.StopTime);
      }
    }

    private String FormatSize(UInt64 dwFileSize)
    {
      var str = String.Empty;
      // Uses binary units and three significant digits: 512 gives "512 B", 1536 gives "1.5 KB",
      // and 5000000 gives "4.77 MB".
      if (dwFileSize < 1024)
      {
        str = dwFileSize.ToString() + " B";
      }
      else
      {
        const Int32 unit_KB = 1024;
        const Int32 unit_MB = unit_KB * unit_KB;
        const Int32 unit_GB = unit_KB * unit_KB * unit_KB;
        if (dwFileSize < unit_MB)
        {
          double d = (double)dwFileSize / unit_KB;
          str = String.Format("{0:G3} KB", d);
        }
        else if (dwFileSize < unit_GB)
        {
          double d = (double)dwFileSize / unit_MB;
          str = String.Format("{0:G3} MB", d);
        }
        else if (dwFileSize >= unit_GB)
        {
          double d = (double)dwFileSize / unit_GB;
          str = String.Format("{0:G3} GB", d);
        }
      }

      return str;
    }

    private void _exportActivePeriodButton_CheckedChanged(object sender, EventArgs e)
    {
      // Switching options fires CheckedChanged on both buttons, so the period and the labels are
      // recomputed twice with the same result.
      UpdatePeriod();
      UpdateFreeSpaceLabels();
    }

    private void UpdatePeriod()
    {
      // Without a loaded workspace, _period keeps the value taken from the bridge in the
      // constructor.
      if (_workspace != null && _workspace.IsLoaded)
      {
        if (_wholeRecordingExportButton.Checked)
          _period = new RecordingPeriod(_workspace.Recording.GetPeriod(), Strings.WholeRecording);
        else
          _period = _workspace.Periods.Active;
      }
    }

    private void _wholeRecordingExportButton_CheckedChanged(object sender, EventArgs e)
    {
      UpdatePeriod();
      UpdateFreeSpaceLabels();
    }

    public override void OnApply()
    {
      _bridge.Period = _period;
    }
  }
}
