/*
 * Keyboard playback control, the playback scroll timer, the data-refresh timers and several
 * recording and cloud dialogs for the workspace window. StartPlaybackTimer builds a WinForms timer
 * and starts audio from the workspace sync time. Each tick of that timer, in OnScrollTimerTick,
 * moves the sync time forward by the real time elapsed, five times faster in fast mode.
 * StopPlaybackTimer tears the timer, stopwatch and audio down, but only once no playback sheet is
 * still playing. The scroll timer, stopwatch, last-tick time and interval are fields shared by
 * these methods. Methods that may be called off the UI thread re-post themselves with BeginInvoke.
 */
using DataLocation = BraneRix.ComponentModel.DataLocation;
using System;
using Constants = Lorvitor.ComponentModel.Constants;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Lorvitor.ApplicationModel;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.ComponentModel.Mode;
using Lorvitor.ComponentModel.RecordingLibrary;
using Lorvitor.ComponentModel.UI;
using Lorvitor.SystemUI;

using BraneRix.UI.Core;
using BraneRix.UI.Forms;
using BraneRix.UI.Forms.Dialogs;
using BraneRix.UI.Forms.Controls;

namespace Lorvitor.Dalbevik
{
    public partial class WorkspaceWindow : BaseForm, IAppService, IRecordingBrowser, INotifyAsynchWorkDone, IMenuService, IMarkerChangedService, IPlaybackTimerService, ILoadLogger, IRecordingLibraryUIServices, IDispatcher
    {
        /// <summary>
        /// Escape stops playback but still falls through to the base handler, so the key is not
        /// consumed. Space toggles pause and consumes the key, but only when focus is inside the
        /// active playback sheet's control.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            
            if (_workspace?.ActiveSheet != null && _workspace.IsLoaded && _workspace.ActiveSheet.IsVisible
                && _workspace.ActiveSheet is IPlaybackSheet)
            {

                var playBackSheet = (IPlaybackSheet)_workspace.ActiveSheet;
                if (playBackSheet != null)
                {
                    if (keyData == Keys.Escape)
                    {
                        // A time-synched sheet is stopped through the workspace-wide synched mode
                        // instead of its own PlayBackMode.
                        if (playBackSheet.IsTimeSynched)
                            playBackSheet.Workspace.SynchedPlaybackMode = PlayBackMode.Stopped;
                        else
                            playBackSheet.PlayBackMode = PlayBackMode.Stopped;
                    }

                    if (keyData == Keys.Space)
                    {
                        // Without this focus check, Space typed into controls outside the sheet
                        // would toggle playback instead of reaching them.
                        if (_workspace.ActiveSheet != null && _workspace.ActiveSheet.Control != null)
                            if (_workspace.ActiveSheet.Control.ContainsFocus)
                            {
                                playBackSheet.TogglePlaybackPause();
                                return true;
                            }
                    }
                }
            }

            return base.ProcessDialogKey(keyData);
        }

        public int PlaybackInterval
        {
            get
            {
                return _scrollTimerInterval;
            }
            set
            {
                // On a single-core machine the interval is doubled plus 10 ms, e.g. 40 becomes 90,
                // and the getter returns that adjusted value. A running timer keeps its old
                // interval until StartPlaybackTimer runs again.
                if (Environment.ProcessorCount <= 1)
                    _scrollTimerInterval = (value * 2) + 10; 
                else
                    _scrollTimerInterval = value;
            }
        }      

        public void StopPlaybackTimer()
        {
            if (_scrollTimer == null)
                return;

            // The stop is queued to the UI thread and happens after this call returns.
            if (InvokeRequired)
            {
                BeginInvoke((Action)StopPlaybackTimer);
                return;
            }

            // The timer is kept while any playback sheet is not Stopped, so callers must set sheet
            // modes to Stopped before calling.
            if (_workspace.Sheets.Any(s => s is IPlaybackSheet playBackSheet  &&  playBackSheet.PlayBackMode != PlayBackMode.Stopped))
                return;

            if (_scrollTimer != null)
            {
                _scrollTimer.Tick -= OnScrollTimerTick;
                _scrollTimer.Stop();
                _scrollTimer.Dispose();
                _scrollTimer = null;
            }

            // Clearing the stopwatch makes the first tick after a restart re-anchor timing instead
            // of adding the time spent stopped.
            if (_scrollingDiffStopwatch != null)
            {
                _scrollingDiffStopwatch.Stop();
                _scrollingDiffStopwatch = null;
            }

            _soundPlayerContainer?.SoundPlayer?.Stop();
        }

        /// <summary>
        /// The first tick creates the stopwatch and re-applies the current sync time without
        /// advancing it. Each later tick adds the elapsed time since the previous tick. For
        /// example, elapsed 500 ms with last tick at 460 ms adds 40 ms, or 200 ms in PlayFast.
        /// </summary>
        private void OnScrollTimerTick(object sender, EventArgs args)
        {
            var realTimeDiff = TimeSpan.Zero;
            if (_scrollingDiffStopwatch == null)
            {
                _scrollingDiffStopwatch = new Stopwatch();
                _scrollingDiffStopwatch.Start();                
                _workspace.UpdatePlaybackScrolling(Workspace.SyncTime);
            }
            else
            {
                var syncedPlaybackMode = _workspace.SynchedPlaybackMode;

                realTimeDiff = _scrollingDiffStopwatch.Elapsed;
                var actualTimeDiff = realTimeDiff - _lastScrollTime;
                if (syncedPlaybackMode == PlayBackMode.PlayFast)
                    actualTimeDiff = TimeSpan.FromMilliseconds(actualTimeDiff.TotalMilliseconds * 5);// 5x Speed for fast forward status

                var nextTime = _workspace.SyncTime + actualTimeDiff;
                _workspace.UpdatePlaybackScrolling(nextTime);
            }
            // Stores the cumulative stopwatch time, not a delta; on the first tick this is zero.
            _lastScrollTime = realTimeDiff;
        }

        public bool MoveRecordings(List<RecordingEntry> recordings, DataLocation location)
        {
            // Shows a modal progress dialog for the move, using an array copy of the list.
            ArchiveMoveProgressDialog dlg = new ArchiveMoveProgressDialog(this.Workspace.Application, recordings.ToArray(), location,
                                                                                                            false, true, false, false, "[folder]", "");
            // Only an OK result counts as a completed move; cancel or any other result returns
            // false.
            if (dlg.ShowDialog() == DialogResult.OK)
                return true;
            return false;
        }

        public bool AskUserWhetherToMoveRecordingsToLocation(StudyLibrarySet location)
        {
            TaskButton yesButton = new TaskButton(Images.Folder_Import, Strings.YesMoveRecordingsToThisLocation,
                                                                        Strings.MoveTheRecordingsBeweenLocations);
            TaskButton noButton = TaskButton.Cancel;
            noButton.ExplanationText = Strings.NoDontMoveTheRecordingsBetweenLocations;

            // The no button is both default and cancel button. A null result, as when the dialog
            // is dismissed, is treated like no.
            TaskButton result = TaskDialog.Show(this, null, Strings.MoveTheRecordingsQuestion, null, Strings.AreYouSureYouWantToMoveToThisnLocations, new TaskButton[] { yesButton, noButton }, noButton, noButton);
            if (result == noButton || result == null)
                return false;
            return true;
        }

        public void StartPlaybackTimer(IPlaybackSheet sheet)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke((Action<IPlaybackSheet>)StartPlaybackTimer, sheet);
                return;
            }

            // Any existing timer is unhooked and disposed first, so a second call never leaves two
            // timers ticking.
            if (_scrollTimer != null)
            {
                _scrollTimer.Tick -= OnScrollTimerTick;
                _scrollTimer.Stop();
                _scrollTimer.Dispose();
                _scrollTimer = null;
            }

            _scrollTimer = new Timer();
            _scrollTimer.Interval = _scrollTimerInterval;
            _scrollTimer.Start();
            _scrollTimer.Tick += OnScrollTimerTick;
            
            if (_workspace != null && _soundPlayerContainer != null)
            {
                // A new SoundPlayer over the recording's signals is built only when the current
                // player is not a SoundPlayer and no device is recording. The old player is
                // stopped and disposed first.
                if (!(_soundPlayerContainer.SoundPlayer is SoundPlayer))
                {
                    if (_workspace.CurrentDevice == null || !_workspace.CurrentDevice.IsRecording())
                    {
                        _soundPlayerContainer.SoundPlayer?.Stop();
                        _soundPlayerContainer.SoundPlayer?.Dispose();
                        _soundPlayerContainer.SoundPlayer = new SoundPlayer(_workspace.Recording.Signals);
                    }
                }
            }

            if (_workspace == null)
                return;

            // Audio starts at the current sync time so it lines up with the scroll position.
            _soundPlayerContainer?.SoundPlayer?.PlayFromTime(_workspace.SyncTime);
        }

        public void StartUpdateDataTimer()
        {
            if (_updateDataInfoTimer == null)
            {
                _updateNewDataTimer = new Timer();

                // The new-data interval comes from the active playback sheet, or 300 ms when the
                // active sheet is not one.
                var playBackSheet = _workspace.ActiveSheet as IPlaybackSheet;    
                if (playBackSheet != null)
                    _updateNewDataTimer.Interval = playBackSheet.NewDataTimerInterval;
                else
                    _updateNewDataTimer.Interval = 300;
                _updateNewDataTimer.Tick += OnUpdateNewDataTimerTick;
                _updateNewDataTimer.Enabled = true;
            }

            if (_updateDataInfoTimer == null)
            {
                // The data-info timer ticks once per second.
                _updateDataInfoTimer = new Timer();
                _updateDataInfoTimer.Interval = 1000;
                _updateDataInfoTimer.Tick += OnUpdateDataInfoTimerTick;
                _updateDataInfoTimer.Enabled = true;
            }
        }

        /// <summary>
        /// Stopping the new-data timer also asks StopPlaybackTimer to stop playback. That call does
        /// nothing while any sheet is still playing.
        /// </summary>
        public void StopUpdateDataTimer()
        {
            if (_updateNewDataTimer != null)
            {
                _updateNewDataTimer.Tick -= OnUpdateNewDataTimerTick;
                _updateNewDataTimer.Enabled = false;
                _updateNewDataTimer.Dispose();
                _updateNewDataTimer = null;

                this.StopPlaybackTimer();
            }

            if (_updateDataInfoTimer != null)
            {
                _updateDataInfoTimer.Tick -= OnUpdateDataInfoTimerTick;
                _updateDataInfoTimer.Enabled = false;
                _updateDataInfoTimer.Dispose();
                _updateDataInfoTimer = null;
            }
        }

        public bool AskUserIfWantsToDeleteRecordingsFromDisk()
        {
            DialogResult result = MessageBoxEx.Show(this, Strings.AreYouSureYouWantToDeleteRecordings, Strings.DeleteRecordingsQuestion, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            // Only Yes returns true; closing the box counts as no.
            return result == DialogResult.Yes;
        }

        public IRecordingIndexer Indexer
        {
            get
            {
                // Read on every access from the application, not cached in this window.
                return _application.RecordingIndexer;
            }
        }

        /// <summary>
        /// With allSheets true, every playback sheet is refreshed; otherwise only visible ones are.
        /// Sheets that are not playback sheets are always skipped.
        /// </summary>
        private void UpdateSheetsWithNewData(bool allSheets)
        {
            if (_workspace != null)
            {
                foreach (ISheet sheet in _workspace.Sheets)
                {
                    IPlaybackSheet playBackSheet = sheet as IPlaybackSheet;
                    if (!allSheets)
                    {
                        if (sheet.IsVisible)
                        {
                            if (playBackSheet != null)
                            {
                                playBackSheet.UpdateWithNewData();
                            }
                        }
                    }
                    else
                    {
                        if (playBackSheet != null)
                        {
                            playBackSheet.UpdateWithNewData();
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Get the top level toolstripdropdown button for the sleep scoring buttons (i.e. the Score top-level button)
        /// </summary>
        public ToolStripDropDownButton SingleClickScoringButton
        {
            get
            {
                return _singleClickScoringButton;
            }
        }

        private void OnDeviceStatusLabel_Click(object sender, EventArgs e)
        {
            // The dialog is created lazily and reused until it has been disposed, as when the user
            // closes it.
            if(_deviceConnectionStatusDialog == null || _deviceConnectionStatusDialog.IsDisposed)
            {
                _deviceConnectionStatusDialog = new BraneRix.UI.Forms.Dialogs.DeviceConnectionStatusDialog(Workspace.CurrentDevice as IRootDevice);
                // Placed 30 px in from the window's bottom-right corner, based on the window
                // position at creation time.
                _deviceConnectionStatusDialog.Location = new Point(this.Location.X + this.Width - _deviceConnectionStatusDialog.Width - 30, this.Location.Y + this.Height - _deviceConnectionStatusDialog.Height - 30);
            }

            // Shown modeless with this window as owner; a click while it is already visible does
            // nothing.
            if(!_deviceConnectionStatusDialog.Visible)
                _deviceConnectionStatusDialog.Show(this);
        }

        private void SetCloudConnectionInformationManager()
        {
            // With cloud mode None, no manager is created and no cloud controls are ever added.
            if (Constants.Settings.CloudMode == CloudMode.None)
                return;

            _cloudConnectionInformationManager = new CloudInformationManager(toolStripContainer1.ContentPanel);
            // The manager raises OnAddControl when it has a control to show in the content panel.
            _cloudConnectionInformationManager.OnAddControl += AddCloudInformationControl;
        }

        private void AddCloudInformationControl(CloudInformationControl control)
        {
            // The event can arrive off the UI thread, so the add is re-posted there before
            // touching the panel's controls.
            if (InvokeRequired)
            {
                BeginInvoke((Action)(() => 
                {
                    AddCloudInformationControl(control);
                }));
                return;
            }

            toolStripContainer1.ContentPanel.Controls.Add(control);
            // BringToFront keeps the new control above the existing content of the panel.
            control.BringToFront();
        }

        public void OpenCloudConnectionMessages()
        {
            // The alert log task is disposed as soon as DisplayAlertLog returns.
            using (Task_AlertLog tsk = new Task_AlertLog())
                tsk.DisplayAlertLog(this, this.Workspace);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer-created components are disposed only on an explicit dispose, not from
            // finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
