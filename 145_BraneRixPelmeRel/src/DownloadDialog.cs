/*
 * Shows the progress of a recording download and its analysis, then a done or error panel. Device
 * download events and analysis progress events update only the shared progress record and a
 * pending flag, since they may arrive off the UI thread. A 200 ms UI timer polls that flag and
 * redraws the percentages and colors. Every finishing path goes through AllWorkDone, which moves
 * itself onto the UI thread and then shows either the success panel or the error text. The
 * constructor starts the timer, Initialize must then be called to subscribe to workspace and
 * device events, and OnClosed removes those subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BraneRix.UI.Forms;
using Lorvitor.ComponentModel;
using System.Threading;
using Lorvitor.ApplicationModel;
using System.Drawing;
using BraneRix.UI.Forms.Controls;
using BraneRix.PelmeRel.Resources;

namespace BraneRix.PelmeRel
{
   public class DownloadDialog : Form
   {
      /// <summary>
      /// Set to null in OnClosed, and Application_Idle treats a null workspace as already finished.
      /// </summary>
      private IWorkspace _workspace;
      /// <summary>
      /// Only assigned when the workspace has a current device; the cast throws if that device is
      /// not an IDownloadDevice.
      /// </summary>
      private IDownloadDevice _device;
      private bool _analysisDone;
      /// <summary>
      /// Starts true and is cleared only by a Failed download message, which selects the error
      /// branch in AllWorkDone.
      /// </summary>
      private bool _downloadSuccessful = true;
      /// <summary>
      /// Once set by the Yes button, a later call to Initialize returns without subscribing to
      /// anything.
      /// </summary>
      private bool _downloadCancelled = false;
      private System.Windows.Forms.Timer _timer;
      /// <summary>
      /// Volatile because event handlers set it while the UI timer reads and clears it.
      /// </summary>
      private volatile bool _progressUpdatePending = false;
      /// <summary>
      /// ValueToColor turns a progress fraction into a back color along these five colors, from
      /// light gray to dark sea green; the middle two are dark sea green with alpha 4 and 30.
      /// </summary>
      private readonly ColorMap _map = new ColorMap(new[] { Color.LightGray, Color.Gray, Color.FromArgb(4, Color.DarkSeaGreen), 
                                                            Color.FromArgb(30, Color.DarkSeaGreen), Color.DarkSeaGreen }, "");
      /// <summary>
      /// Written by download events and read by the timer without any lock.
      /// </summary>
      private readonly Progress _currentProgress = new Progress();
      /// <summary>
      /// When true, the first idle pass after Initialize calls AllWorkDone at once.
      /// </summary>
      private readonly bool _showErrorState;
      /// <summary>
      /// Decides whether an Analysing message waits for the analysis or ends the dialog straight
      /// away.
      /// </summary>
      private bool _hasAnalysisProtocol = false;
      /// <summary>
      /// Holds the CompletedDownloads of the latest event, so AllWorkDone can tell the Unlicensed
      /// case from other failures.
      /// </summary>
      private DownloadMessages _message;

      public DownloadDialog(IWorkspace workspace, bool showErrorState)
      {
         if (workspace == null)
         {
            throw new ArgumentNullException("workspace");
         }

         InitializeComponent();
         _showErrorState = showErrorState;
         _workspace = workspace;
         DialogResult = DialogResult.None;

         _cancelButton.AutoSize = false;
         // Left is taken from the old right edge so the widened link stays right-aligned with an 8
         // px margin: with Right at 400, Left becomes 92 and the new right edge is 392.
         _cancelButton.Left = _cancelButton.Right - 300 - 8;
         _cancelButton.Width = 300;
         _cancelButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

         // A Windows Forms timer ticks on the UI thread, so OnTimerTick can touch controls
         // directly.
         _timer = new System.Windows.Forms.Timer();
         _timer.Interval = 200;
         _timer.Enabled = true;
         _timer.Tick += OnTimerTick;
      }

      protected override void Dispose(bool disposing)
      {
         if (disposing)
         {
            if (components != null)
               components.Dispose();

            // Disabling the timer before disposing it stops any further ticks; exceptions here are
            // ignored so base.Dispose still runs.
            try
            {
               if (_timer != null)
               {
                  _timer.Enabled = false;
                  _timer.Dispose();
                  _timer = null;
               }
            }
            catch
            {
            }
         }

         base.Dispose(disposing);
      }

      #region Initialization

      /// <summary>
      /// Hooks up the device, workspace and analysis events, sets the texts, hides the audio column
      /// when needed, and finds out whether an analysis protocol exists for the recording.
      /// </summary>
      public void Initialize()
      {
         if (_downloadCancelled)
         {
            return;
         }

         var device = _workspace.CurrentDevice;
         if (device != null)
         {
            _device = (IDownloadDevice)device;
            _device.DownloadStatusChanged += DeviceDownloadStatusChanged;
         }
         _workspace.Closing += OnWorkspaceClosing;
         _workspace.Analysis.ProgressUpdate += OnAnalysisProgressUpdate;
         _workspace.Analysis.AnalysisEnded += OnWorkspaceAnalysisEnded;

         _successfullyLabel.Text = Properties.Resources.RecordingHasBeenSuccessfullyDownloaded;
         _doneButton.Text = Properties.Resources.DownloadDone;
         _cancelDownloadLabel.Text = Properties.Resources.AreYouSureYouWantToCancelDownload;
         _cancelDownloadYesButton.Text = Properties.Resources.AnswerYes;
         _cancelDownloadNoButton.Text = Properties.Resources.AnswerNo;
         _cancelPanel.Visible = false;
         _donePanel.Visible = false;
         _startWorkingLinkLabel.Visible = false;
         _calculatingDerivedSignalsLabel.Visible = false;
         _donePanel.SendToBack();
         _cancelPanel.SendToBack();

         _dataLabel.Font = new Font(_dataLabel.Font, System.Drawing.FontStyle.Bold);
         // Without audio, the form shrinks to the width of the progress table before the 30 px
         // padding is added.
         if (HideAudioProgress(device))
         {
            _audioLabel.Visible = false;
            _audioProgress.Visible = false;
            this.Width = _progressLayoutPanel.Width;
         }

         this.Width += 30;
         // A maximum height of 0 means no height limit, so captions wider than 130 px wrap onto
         // more lines.
         _dataLabel.MaximumSize = new System.Drawing.Size(130, 0);
         _analysingLabel.MaximumSize = new System.Drawing.Size(130, 0);
         _audioLabel.MaximumSize = new System.Drawing.Size(130, 0);

         // Replace removes every "..." in the caption, not only the one at the end.
         if (_analysingLabel.Text.EndsWith("..."))
         {
            _analysingLabel.Text = _analysingLabel.Text.Replace("...", "");
         }

         // Overrides the 0.15 edge set by the designer.
         _dataProgress.Edge = 0.05d;
         _audioProgress.Edge = 0.05d;
         _analysingProgress.Edge = 0.05d;

         //we do release application idle "hack" so as soon as application is idle
         //we show Download is done button.
         Application.Idle += Application_Idle;

         IAnalysisProtocol analysisProtocol = null;

         // Finds the protocol either by the recording type's analysis name or by the first study
         // type setting that matches case-insensitively; only whether one is found is kept.
         if (_workspace.Recording.Info.UsingRecordingType)
         {
            var recordingType = _workspace.Recording.Info.RecordingType;
            if (recordingType != null)
            {
               analysisProtocol = _workspace.Application.AnalysisProtocolManager.Protocols.Find(recordingType.AnalysisName);
            }
         }
         else
         {
            foreach (var sample in _workspace.Application.Settings.StudyTypes)
            {
               if (string.Equals(sample.StudyType, _workspace.Recording.Info.StudyType, StringComparison.OrdinalIgnoreCase))
               {
                  string name = sample.Analysis;
                  analysisProtocol = _workspace.Application.AnalysisProtocolManager.Protocols.Find(name);
                  break;
               }
            }
         }

         if (analysisProtocol != null)
         {
            _hasAnalysisProtocol = true;
         }
      }

      /// <summary>
      /// The dialog has no control box, so closing the workspace is one of the few ways it closes
      /// besides its own buttons.
      /// </summary>
      private void OnWorkspaceClosing(object sender, WorkspaceArgs e)
      {
         //when workspace is closed we close dialog as well
         Close();
      }

      /// <summary>
      /// Removes the subscriptions made in Initialize and nulls the workspace; _device keeps its
      /// reference but no longer delivers events here.
      /// </summary>
      protected override void OnClosed(EventArgs e)
      {
         if (_workspace != null)
         {
            //in here we do the required clean-up...
            _workspace.Analysis.ProgressUpdate -= OnAnalysisProgressUpdate;
            _workspace.Analysis.AnalysisEnded -= OnWorkspaceAnalysisEnded;
            _workspace.Closing -= OnWorkspaceClosing;
            _workspace = null;
         }

         if (_device != null)
         {
            _device.DownloadStatusChanged -= DeviceDownloadStatusChanged;
         }

         base.OnClosed(e);
      }

      /// <summary>
      /// Shows the same error display as the failure branch of AllWorkDone but takes the message as
      /// an argument; because it makes the done panel visible, a later successful AllWorkDone skips
      /// the database update.
      /// </summary>
      public void ShowError(DownloadMessages msg)
      {
         if (DownloadMessages.Unlicensed == msg)
         {
            _successfullyLabel.Text = Strings.UnlicensedDevice;
         }
         else
         {
            _successfullyLabel.Text = Strings.DownloadStudyError;
         }

         _successfullyLabel.ForeColor = Color.Red;
         _donePanel.Visible = true;
         _donePanel.BringToFront();
         _doneButton.Text = Lorvitor.CommonStrings.Strings.OK;
      }

      /// <summary>
      /// Unsubscribes on its first call, so it runs only once after Initialize.
      /// </summary>
      private void Application_Idle(object sender, EventArgs e)
      {
         Application.Idle -= Application_Idle;

         if (_workspace == null || _showErrorState)
         {
            AllWorkDone();
         }
      }

      #endregion

      #region downloading

      /// <summary>
      /// Checks the DownloadMessage flags in order: Failed ends at once, Analysing either shows the
      /// derived-signals label or finishes when there is no protocol, and Downloading updates each
      /// stream. A completed bit wins over the reported value. A change of 0.001 or less is stored
      /// without asking for a redraw: moving data from 0.5 to 0.5004 gives a delta of 0.0004.
      /// </summary>
      private void DeviceDownloadStatusChanged(object sender, DownloadEventArgs e)
      {
         double dataDelta = 0;
         double audioDelta = 0;

         // Stored before any branch so that a failure passes its CompletedDownloads on to the
         // Unlicensed check.
         _message = e.CompletedDownloads;

         if ((DownloadMessages.Failed) == (e.DownloadMessage & DownloadMessages.Failed))
         {
            _downloadSuccessful = false;
            AllWorkDone();
            return;
         }

         if ((DownloadMessages.Analysing) == (e.DownloadMessage & DownloadMessages.Analysing))
         {
            if (_hasAnalysisProtocol)
            {
               // Marshalled because this handler may run off the UI thread.
               _progressLayoutPanel.InvokeIfRequired(() =>
               {
                  _calculatingDerivedSignalsLabel.Visible = true;
               });
            }
            else
            {
               AllWorkDone();
               return;
            }
         }

         if ((DownloadMessages.Downloading) == (e.DownloadMessage & DownloadMessages.Downloading))
         {
            if ((DownloadMessages.Data) == (e.CompletedDownloads & DownloadMessages.Data))
            {
               dataDelta = Math.Abs(_currentProgress.DataProgress - 1.0d);
               _currentProgress.DataProgress = 1.0d;
            }
            else if ((DownloadMessages.Data) == (e.DownloadMessage & DownloadMessages.Data))
            {
               dataDelta = Math.Abs(_currentProgress.DataProgress - e.Progress);
               _currentProgress.DataProgress = e.Progress;
            }

            if ((DownloadMessages.Audio) == (e.CompletedDownloads & DownloadMessages.Audio))
            {
               audioDelta = Math.Abs(_currentProgress.AudioProgress - 1.0d);
               _currentProgress.AudioProgress = 1.0d;
            }
            else if ((DownloadMessages.Audio) == (e.DownloadMessage & DownloadMessages.Audio))
            {
               audioDelta = Math.Abs(_currentProgress.AudioProgress - e.Progress);
               _currentProgress.AudioProgress = e.Progress;
            }
         }

         if (dataDelta > 0.001 || audioDelta > 0.001)
         {
            _progressUpdatePending = true;
         }
      }

      /// <summary>
      /// Only flags a redraw; UpdateProgress reads the value later from the workspace analysis.
      /// </summary>
      private void OnAnalysisProgressUpdate(object sender, AnalysisEventArgs e)
      {
         _progressUpdatePending = true;
      }

      private void OnWorkspaceAnalysisEnded(object sender, AnalysisEventArgs e)
      {
         this.InvokeIfRequired(DoneAnalysing);
      }

      /// <summary>
      /// Sets the label to 100 here because UpdateProgress stops updating the analysis column at
      /// 0.99.
      /// </summary>
      private void DoneAnalysing()
      {
         _analysisDone = true;
         _cancelDownloadLayoutPanel.SendToBack();
         _analysingProgress.Label = "100" + Lorvitor.CommonStrings.Strings.Unit_Percent;

         AllWorkDone();
      }

      /// <summary>
      /// Does nothing before the handle exists or after disposal, and posts itself with BeginInvoke
      /// when called off the UI thread.
      /// </summary>
      private void AllWorkDone()
      {
         if (this.IsHandleCreated && !this.IsDisposed)
         {
            //invoke if required should not show call invoke if not required!
            if (this.InvokeRequired)
            {
               this.BeginInvoke(new Action(AllWorkDone));
               return;
            }

            if (_downloadSuccessful == false)
            {
               if (DownloadMessages.Unlicensed == _message)
               {
                  _successfullyLabel.Text = Strings.UnlicensedDevice;
               }
               else
               {
                  _successfullyLabel.Text = Strings.DownloadStudyError;
               }

               _successfullyLabel.ForeColor = Color.Red;
               _donePanel.Visible = true;
               _donePanel.BringToFront();
               _doneButton.Text = Lorvitor.CommonStrings.Strings.OK;
            }
            else
            {
               // The Visible check makes the success path run once, even though UpdateProgress
               // calls this on every redraw after the analysis is done.
               if (!_donePanel.Visible)
               {
                  _donePanel.Visible = true;
                  _donePanel.BringToFront();
                  // Null-conditional because the workspace is null once the dialog has closed.
                  _workspace?.UpdateRecordingDatabase(true);
               }
            }
         }
      }

      /// <summary>
      /// Runs from the timer tick, and any exception inside is swallowed.
      /// </summary>
      private void UpdateProgress()
      {
         //THIS METHOD HAS TO BE THREADSAFE
         try
         {
            // With DataProgress 0.456, Math.Round(45.6, 0) gives 46, and the percent unit is added
            // to it.
            _dataProgress.Label = string.Format("{0}" + Lorvitor.CommonStrings.Strings.Unit_Percent, Math.Round(_currentProgress.DataProgress * 100, 0));
            _dataProgress.BackColor = _map.ValueToColor(_currentProgress.DataProgress);
            // Bolds the caption only while the stream is in progress; nothing here sets it back to
            // regular.
            if (_currentProgress.DataProgress > 0.0 && _currentProgress.DataProgress < 0.999 && _dataLabel.Font.Style == FontStyle.Regular)
            {
               _dataLabel.Font = new Font(_dataLabel.Font, FontStyle.Bold);
            }

            if (!double.IsNaN(_currentProgress.AudioProgress))
            {
               if (_currentProgress.AudioProgress > 0.0 && _currentProgress.AudioProgress < 0.999 && _audioLabel.Font.Style == FontStyle.Regular)
               {
                  _audioLabel.Font = new Font(_audioLabel.Font, FontStyle.Bold);
               }

               _audioProgress.Label = string.Format("{0}" + Lorvitor.CommonStrings.Strings.Unit_Percent, Math.Round(_currentProgress.AudioProgress * 100, 0));
               _audioProgress.BackColor = _map.ValueToColor(_currentProgress.AudioProgress);
            }

            // When the analysis starts reporting progress, the derived-signals label is swapped
            // for the start-working link.
            if (_calculatingDerivedSignalsLabel.Visible && _workspace.Analysis.Progress > 0)
            {
               _progressLayoutPanel.InvokeIfRequired(() =>
               {
                  _calculatingDerivedSignalsLabel.Visible = false;
               });

               _cancelPanel.InvokeIfRequired(() =>
               {
                  _startWorkingLinkLabel.Visible = true;
               });
            }

            // Only values strictly between 0 and 0.99 are drawn; DoneAnalysing writes the final
            // 100.
            if (_workspace.Analysis.Progress > 0.0 && _workspace.Analysis.Progress < 0.99)
            {
               if (_analysingLabel.Font.Style == FontStyle.Regular)
               {
                  _analysingLabel.Font = new Font(_analysingLabel.Font, FontStyle.Bold);
               }

               _analysingProgress.Label = string.Format("{0}" + Lorvitor.CommonStrings.Strings.Unit_Percent, Math.Round(_workspace.Analysis.Progress * 100));
               _analysingProgress.BackColor = _map.ValueToColor(_workspace.Analysis.Progress);
            }

            // Finishes once the analysis is done and audio is either hidden or complete.
            if (_analysisDone)
            {
               if (!_audioLabel.Visible || _currentProgress.AudioProgress >= 1.0)
               {
                  AllWorkDone();
               }
            }
         }
         catch (Exception)
         {
         }
      }

      /// <summary>
      /// Shows the confirmation overlay above the progress area.
      /// </summary>
      private void CancelDownload(object sender, LinkLabelLinkClickedEventArgs e)
      {
         _cancelPanel.Visible = true;
         _cancelPanel.BringToFront();
      }

      /// <summary>
      /// Asks a download device to cancel and leaves the dialog open; with no such device, the
      /// dialog closes directly.
      /// </summary>
      private void YesCancelDownloadButtonClicked(object sender, EventArgs e)
      {
         _downloadCancelled = true;

         if (_workspace.CurrentDevice != null && _workspace.CurrentDevice is IDownloadDevice)
         {
            ((IDownloadDevice)_workspace.CurrentDevice).CancelDownload();
         }
         else
         {
            Close();
         }
      }

      private void NoCancelDownloadButtonClicked(object sender, EventArgs e)
      {
         // Only sends the overlay to the back; its Visible stays true.
         _cancelPanel.SendToBack();
      }

      private void _doneButton_Click(object sender, EventArgs e)
      {
         Close();
      }

      private void StartWorkingLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
      {
         Close();
      }

      #endregion

      private void OnTimerTick(object sender, System.EventArgs e)
      {
         try
         {
            // update the progress
            if (_progressUpdatePending)
            {
               // Clearing the flag before the redraw means an event that arrives during
               // UpdateProgress sets it again and causes another redraw on the next tick.
               _progressUpdatePending = false;
               UpdateProgress();
            }
         }
         catch
         {
         }
      }

      /// <summary>
      /// Fractions from 0 to 1 for the data and audio streams, both starting at 0.
      /// </summary>
      private class Progress
      {
         public double DataProgress;
         public double AudioProgress;

         public Progress()
         {
            DataProgress = 0.0d;
            AudioProgress = 0.0d;
         }
      }

      /// <summary>
      /// True when the recording has no audio signal or the device type is in the fixed list; with
      /// an audio signal and no device it is false.
      /// </summary>
      private bool HideAudioProgress(IDevice device)
      {
         if (_workspace.Recording.Signals[SignalTypes.Audio] == null)
         {
            return true;
         }

         if (null == device)
         {
            return false;
         }

         // List.Contains uses an exact, case-sensitive comparison of the type id.
         List<string> idswithnoaudiosensor = new List<string>() { "TelmeTec.T3SDevice", "TelmeTec.A1SDevice", "TelmeTec.A1Device" };
         return idswithnoaudiosensor.Contains(device.TypeID);
      }

      #region Windows Form Designer generated code

      private System.ComponentModel.IContainer components = null;
      private System.Windows.Forms.Label _dataLabel;
      private System.Windows.Forms.Label _audioLabel;
      private System.Windows.Forms.Label _analysingLabel;
      private GelLabel _dataProgress;
      private GelLabel _audioProgress;
      private GelLabel _analysingProgress;
      private System.Windows.Forms.LinkLabel _startWorkingLinkLabel;
      private System.Windows.Forms.TableLayoutPanel _progressLayoutPanel;
      private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
      private System.Windows.Forms.LinkLabel _cancelButton;
      private System.Windows.Forms.Panel _cancelPanel;
      private System.Windows.Forms.TableLayoutPanel _cancelDownloadLayoutPanel;
      private System.Windows.Forms.Button _cancelDownloadYesButton;
      private System.Windows.Forms.Button _cancelDownloadNoButton;
      private System.Windows.Forms.Label _cancelDownloadLabel;
      private System.Windows.Forms.Panel _donePanel;
      private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
      private System.Windows.Forms.Label _successfullyLabel;
      private System.Windows.Forms.Button _doneButton;
      private System.Windows.Forms.Label _calculatingDerivedSignalsLabel;

      /// <summary>
      /// Lays out the three progress labels in row 0, their captions in row 1, and the
      /// derived-signals label across all three columns in row 2; Initialize later replaces several
      /// texts and the edge values.
      /// </summary>
      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DownloadDialog));
         this._dataLabel = new System.Windows.Forms.Label();
         this._audioLabel = new System.Windows.Forms.Label();
         this._analysingLabel = new System.Windows.Forms.Label();
         this._startWorkingLinkLabel = new System.Windows.Forms.LinkLabel();
         this._progressLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
         this._dataProgress = new GelLabel();
         this._audioProgress = new GelLabel();
         this._analysingProgress = new GelLabel();
         this._calculatingDerivedSignalsLabel = new System.Windows.Forms.Label();
         this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
         this._cancelButton = new System.Windows.Forms.LinkLabel();
         this._cancelPanel = new System.Windows.Forms.Panel();
         this._cancelDownloadLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
         this._cancelDownloadYesButton = new System.Windows.Forms.Button();
         this._cancelDownloadNoButton = new System.Windows.Forms.Button();
         this._cancelDownloadLabel = new System.Windows.Forms.Label();
         this._donePanel = new System.Windows.Forms.Panel();
         this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
         this._successfullyLabel = new System.Windows.Forms.Label();
         this._doneButton = new System.Windows.Forms.Button();
         this._progressLayoutPanel.SuspendLayout();
         this.tableLayoutPanel2.SuspendLayout();
         this._cancelPanel.SuspendLayout();
         this._cancelDownloadLayoutPanel.SuspendLayout();
         this._donePanel.SuspendLayout();
         this.tableLayoutPanel1.SuspendLayout();
         this.SuspendLayout();
         // 
         // _dataLabel
         // 
         resources.ApplyResources(this._dataLabel, "_dataLabel");
         this._dataLabel.Name = "_dataLabel";
         // 
         // _audioLabel
         // 
         resources.ApplyResources(this._audioLabel, "_audioLabel");
         this._audioLabel.Name = "_audioLabel";
         // 
         // _analysingLabel
         // 
         resources.ApplyResources(this._analysingLabel, "_analysingLabel");
         this._analysingLabel.Name = "_analysingLabel";
         // 
         // _startWorkingLinkLabel
         // 
         resources.ApplyResources(this._startWorkingLinkLabel, "_startWorkingLinkLabel");
         this._startWorkingLinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
         this._startWorkingLinkLabel.LinkColor = System.Drawing.Color.RoyalBlue;
         this._startWorkingLinkLabel.Name = "_startWorkingLinkLabel";
         this._startWorkingLinkLabel.TabStop = true;
         this._startWorkingLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.StartWorkingLinkClicked);
         // 
         // _progressLayoutPanel
         // 
         resources.ApplyResources(this._progressLayoutPanel, "_progressLayoutPanel");
         this._progressLayoutPanel.Controls.Add(this._dataProgress, 0, 0);
         this._progressLayoutPanel.Controls.Add(this._audioProgress, 1, 0);
         this._progressLayoutPanel.Controls.Add(this._analysingProgress, 2, 0);
         this._progressLayoutPanel.Controls.Add(this._dataLabel, 0, 1);
         this._progressLayoutPanel.Controls.Add(this._analysingLabel, 2, 1);
         this._progressLayoutPanel.Controls.Add(this._audioLabel, 1, 1);
         this._progressLayoutPanel.Controls.Add(this._calculatingDerivedSignalsLabel, 0, 2);
         this._progressLayoutPanel.Name = "_progressLayoutPanel";
         // 
         // _dataProgress
         // 
         this._dataProgress.BackColor = System.Drawing.Color.LightGray;
         resources.ApplyResources(this._dataProgress, "_dataProgress");
         this._dataProgress.Edge = 0.15D;
         this._dataProgress.ForeColor = System.Drawing.Color.White;
         this._dataProgress.Label = "0%";
         this._dataProgress.Name = "_dataProgress";
         // 
         // _audioProgress
         // 
         this._audioProgress.BackColor = System.Drawing.Color.LightGray;
         resources.ApplyResources(this._audioProgress, "_audioProgress");
         this._audioProgress.Edge = 0.15D;
         this._audioProgress.ForeColor = System.Drawing.Color.White;
         this._audioProgress.Label = "0%";
         this._audioProgress.Name = "_audioProgress";
         // 
         // _analysingProgress
         // 
         this._analysingProgress.BackColor = System.Drawing.Color.LightGray;
         resources.ApplyResources(this._analysingProgress, "_analysingProgress");
         this._analysingProgress.Edge = 0.15D;
         this._analysingProgress.ForeColor = System.Drawing.Color.White;
         this._analysingProgress.Label = "0%";
         this._analysingProgress.Name = "_analysingProgress";
         // 
         // _calculatingDerivedSignalsLabel
         // 
         resources.ApplyResources(this._calculatingDerivedSignalsLabel, "_calculatingDerivedSignalsLabel");
         this._progressLayoutPanel.SetColumnSpan(this._calculatingDerivedSignalsLabel, 3);
         this._calculatingDerivedSignalsLabel.Name = "_calculatingDerivedSignalsLabel";
         // 
         // tableLayoutPanel2
         // 
         resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
         this.tableLayoutPanel2.Controls.Add(this._progressLayoutPanel, 0, 0);
         this.tableLayoutPanel2.Name = "tableLayoutPanel2";
         // 
         // _cancelButton
         // 
         resources.ApplyResources(this._cancelButton, "_cancelButton");
         this._cancelButton.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
         this._cancelButton.LinkColor = System.Drawing.Color.RoyalBlue;
         this._cancelButton.Name = "_cancelButton";
         this._cancelButton.TabStop = true;
         this._cancelButton.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.CancelDownload);
         // 
         // _cancelPanel
         // 
         this._cancelPanel.Controls.Add(this._cancelDownloadLayoutPanel);
         resources.ApplyResources(this._cancelPanel, "_cancelPanel");
         this._cancelPanel.Name = "_cancelPanel";
         // 
         // _cancelDownloadLayoutPanel
         // 
         resources.ApplyResources(this._cancelDownloadLayoutPanel, "_cancelDownloadLayoutPanel");
         this._cancelDownloadLayoutPanel.Controls.Add(this._cancelDownloadYesButton, 0, 1);
         this._cancelDownloadLayoutPanel.Controls.Add(this._cancelDownloadNoButton, 1, 1);
         this._cancelDownloadLayoutPanel.Controls.Add(this._cancelDownloadLabel, 0, 0);
         this._cancelDownloadLayoutPanel.Name = "_cancelDownloadLayoutPanel";
         // 
         // _cancelDownloadYesButton
         // 
         resources.ApplyResources(this._cancelDownloadYesButton, "_cancelDownloadYesButton");
         this._cancelDownloadYesButton.Name = "_cancelDownloadYesButton";
         this._cancelDownloadYesButton.UseVisualStyleBackColor = true;
         this._cancelDownloadYesButton.Click += new System.EventHandler(this.YesCancelDownloadButtonClicked);
         // 
         // _cancelDownloadNoButton
         // 
         resources.ApplyResources(this._cancelDownloadNoButton, "_cancelDownloadNoButton");
         this._cancelDownloadNoButton.Name = "_cancelDownloadNoButton";
         this._cancelDownloadNoButton.UseVisualStyleBackColor = true;
         this._cancelDownloadNoButton.Click += new System.EventHandler(this.NoCancelDownloadButtonClicked);
         // 
         // _cancelDownloadLabel
         // 
         resources.ApplyResources(this._cancelDownloadLabel, "_cancelDownloadLabel");
         this._cancelDownloadLayoutPanel.SetColumnSpan(this._cancelDownloadLabel, 2);
         this._cancelDownloadLabel.Name = "_cancelDownloadLabel";
         // 
         // _donePanel
         // 
         this._donePanel.Controls.Add(this.tableLayoutPanel1);
         resources.ApplyResources(this._donePanel, "_donePanel");
         this._donePanel.Name = "_donePanel";
         // 
         // tableLayoutPanel1
         // 
         resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
         this.tableLayoutPanel1.Controls.Add(this._successfullyLabel, 0, 0);
         this.tableLayoutPanel1.Controls.Add(this._doneButton, 0, 1);
         this.tableLayoutPanel1.Name = "tableLayoutPanel1";
         // 
         // _successfullyLabel
         // 
         resources.ApplyResources(this._successfullyLabel, "_successfullyLabel");
         this._successfullyLabel.Name = "_successfullyLabel";
         // 
         // _doneButton
         // 
         resources.ApplyResources(this._doneButton, "_doneButton");
         this._doneButton.Name = "_doneButton";
         this._doneButton.UseVisualStyleBackColor = true;
         this._doneButton.Click += new System.EventHandler(this._doneButton_Click);
         // 
         // DownloadDialog
         // 
         resources.ApplyResources(this, "$this");
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.BackColor = System.Drawing.Color.White;
         this.ControlBox = false;
         this.Controls.Add(this.tableLayoutPanel2);
         this.Controls.Add(this._startWorkingLinkLabel);
         this.Controls.Add(this._cancelButton);
         this.Controls.Add(this._cancelPanel);
         this.Controls.Add(this._donePanel);
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "DownloadDialog";
         this.ShowIcon = false;
         this.ShowInTaskbar = false;
         this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
         this._progressLayoutPanel.ResumeLayout(false);
         this._progressLayoutPanel.PerformLayout();
         this.tableLayoutPanel2.ResumeLayout(false);
         this.tableLayoutPanel2.PerformLayout();
         this._cancelPanel.ResumeLayout(false);
         this._cancelDownloadLayoutPanel.ResumeLayout(false);
         this._cancelDownloadLayoutPanel.PerformLayout();
         this._donePanel.ResumeLayout(false);
         this.tableLayoutPanel1.ResumeLayout(false);
         this.tableLayoutPanel1.PerformLayout();
         this.ResumeLayout(false);
         this.PerformLayout();
      }

      #endregion
   }
}
