/*
 * Keeps the status bar in step with the workspace: which labels and the period drop-down are
 * shown, and what text and icons they carry. UpdateUI turns the group on or off by whether a
 * workspace is loaded, then UpdateStatusItems fills in start time, span and signal details from
 * the active signal sheet, or from the recording when no signal sheet is active. Switching
 * documents moves the active-signal subscription to the new signal sheet, so each selection change
 * refreshes the bar. Visibility changes go through one helper that also toggles the separator
 * after each item.
 */
namespace Lorvitor.Dalbevik.Commands
{
    using CommonImages;
    using CommonStrings;
    using ComponentModel;
    using Controls;
    using Lorvitor.Dalbevik.Resources;
    using BraneRix.Statistics;
    using BraneRix.UI.Core;
    using SystemUtilities;
    using SystemUtilities.Extensions;
    using SystemUI;
    using BraneRix.UI.Forms;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Threading.Tasks;
    using System.Linq;
    using System.Windows.Forms;
    using static ComponentModel.Extensions.DateTimeExtensions;
    using static ComponentModel.Extensions.DeviceExtensions;
    using ApplicationModel;

    public class UpdateSignalStatusBarCommand : Command
    {
        private readonly ToolStripStatusLabel _signalStartStatusItem;
        private readonly ToolStripStatusLabel _signalSpanStatusItem;
        private readonly ToolStripStatusLabel _signalStatusItem;
        private readonly ToolStripStatusLabel _status;
        private readonly ToolStripStatusLabel _deviceStatusLabel;
        private readonly ToolStripStatusLabel _editTagsStatusItem;
        /// <summary>
        /// The period drop-down receives the workspace in the constructor and loses it in Close.
        /// </summary>
        private readonly PeriodDropdownButton _periodDropDownButton;
        private readonly IWorkspace _workspace;

        public UpdateSignalStatusBarCommand(
            IWorkspace workspace,
            ToolStripStatusLabel deviceStatusLabel,
            ToolStripStatusLabel signalStatusLabel,
            ToolStripStatusLabel signalStatusItem,
            ToolStripStatusLabel signalStartItem,
            ToolStripStatusLabel signalSpanItem,
            PeriodDropdownButton periodDropDownButton,
            ToolStripStatusLabel editTagsStatusItem)
        {
            _status = signalStatusLabel;
            _workspace = workspace;
            _signalStatusItem = signalStatusItem;
            _signalStartStatusItem = signalStartItem;
            _signalSpanStatusItem = signalSpanItem;
            _deviceStatusLabel = deviceStatusLabel;
            _periodDropDownButton = periodDropDownButton;
            _editTagsStatusItem = editTagsStatusItem;
            _periodDropDownButton.Workspace = _workspace;
        }

        public override void Close()
        {
            _periodDropDownButton.Workspace = null;
        }

        protected override Task Execute(IWorkspace workspace)
        {
            return Task.CompletedTask;
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
            // When loaded, everything is shown first and UpdateStatusItems then narrows it down;
            // the early return skips the hide-all branch below.
            if (workspace.IsLoaded)
            {
                _signalStartStatusItem.Visible = true;
                _signalSpanStatusItem.Visible = true;
                _signalStatusItem.Visible = true;
                _status.Visible = true;
                _editTagsStatusItem.Visible = true;
                _periodDropDownButton.Visible = true;
                if (_workspace.ActiveSignalSheet == null)
                {
                    _signalStatusItem.Visible = false;
                }

                UpdateStatusItems();
                return;
            }

            // An unloaded workspace hides every item except the device label, whose visibility
            // only UpdateStatusItems sets.
            _signalStartStatusItem.Visible = false;
            _signalSpanStatusItem.Visible = false;
            _signalStatusItem.Visible = false;
            _status.Visible = false;
            _periodDropDownButton.Visible = false;
            _editTagsStatusItem.Visible = false;
        }

        public override void ActiveDocumentChanged(ISheet newSheet, ISheet oldSheet)
        {
            // Subscribing to the new sheet and unsubscribing from the old one means only the
            // active sheet's signal selection drives the bar; either sheet may be null or not a
            // signal sheet.
            var new_signal_sheet = newSheet as ISignalSheet;
            var old_signal_sheet = oldSheet as ISignalSheet;
            if (new_signal_sheet != null)
            {
                new_signal_sheet.ActiveSignalChanged += OnActiveSignalChanged;
            }

            if (old_signal_sheet != null)
            {
                old_signal_sheet.ActiveSignalChanged -= OnActiveSignalChanged;
            }

            // Refreshes at once rather than waiting for the next UpdateUI.
            UpdateStatusItems();
            base.ActiveDocumentChanged(newSheet, oldSheet);
        }

        private void OnActiveSignalChanged(object sender, SignalSelectionArgs e)
        {
            UpdateStatusItems();
        }

        /// <summary>
        /// Decides visibility and text in order: the device's recording state, the active sheet's
        /// category, then the active signal sheet or the recording. Later steps can override
        /// earlier ones; for example, with no signal sheet but a recording, the period drop-down is
        /// shown even when the category check hid it.
        /// </summary>
        private void UpdateStatusItems()
        {
            var sheet = _workspace.ActiveSignalSheet;
            SetToolStripItemVisible(_signalStartStatusItem, true);
            SetToolStripItemVisible(_signalSpanStatusItem, true);
            SetToolStripItemVisible(_status, true);
            _status.Text = "";
            // The device label appears only while the current device is recording.
            if (_workspace.CurrentDevice != null && _workspace.CurrentDevice.IsRecording())
            {
                _deviceStatusLabel.Text = CommonStrings.Strings.DeviceStatus;
                SetToolStripItemVisible(_deviceStatusLabel, true);
            }
            else
            {
                SetToolStripItemVisible(_deviceStatusLabel, false);
            }

            // The period drop-down belongs to graph, hypnogram, analysis and playback sheets,
            // excluding the start-page plugin.
            if (_workspace.ActiveSheet != null && (_workspace.ActiveSheet.Plugin.Category == SheetCategory.Graph ||
                                                   _workspace.ActiveSheet.Plugin.Category == SheetCategory.Hypnogram ||
                                                   _workspace.ActiveSheet.Plugin.Category == SheetCategory.Analysis ||
                                                   _workspace.ActiveSheet is IPlaybackSheet)
                                                  && _workspace.ActiveSheet.Plugin.ID != "BraneRix.LorvitorStartPage")
            {
                SetToolStripItemVisible(_periodDropDownButton, true);
            }
            else
            {
                SetToolStripItemVisible(_periodDropDownButton, false);
            }

            if (sheet != null)
            {
                if (sheet.ActiveSignal != null)
                {
                    SetToolStripItemVisible(_signalStatusItem, true);
                    SetToolStripItemVisible(_editTagsStatusItem, true);
                    var signalView = sheet.SignalCanvas.GetView(sheet.ActiveSignal);
                    if (signalView != null)
                    {
                        _signalStatusItem.Text = signalView.Label;
                    }
                    if (sheet.ActiveSignal.Sessions.Count > 0)
                    {
                        // The first session's sampling rate is rounded to two decimals and
                        // followed by the Hz resource text, and the result is added after a space.
                        // For example, 255.996 becomes 256 and 127.123 becomes 127.12.
                        var extraText = Math.Round(sheet.ActiveSignal.Sessions[0].SamplingRate, 2).ToString() + Resources.Strings.Hz;
                        _signalStatusItem.Text += " " + extraText;
                    }
                    _signalStartStatusItem.Text = sheet.ActiveSignal.StartTime.ToLongTimeString();
                    // The span is the active signal's stop time minus its start time, formatted by
                    // TimeSpanUtils.
                    _signalSpanStatusItem.Text = TimeSpanUtils.TimespanToFormatText(sheet.ActiveSignal.StopTime - sheet.ActiveSignal.StartTime, true);
                }
                else
                {
                    // With no active signal, the signal texts are cleared and, if the workspace is
                    // loaded, the recording's start and duration are shown instead.
                    _signalStatusItem.Text = string.Empty;
                    _signalStartStatusItem.Text = string.Empty;
                    _signalSpanStatusItem.Text = string.Empty;
                    SetToolStripItemVisible(_signalStatusItem, false);
                    if (sheet.Workspace.IsLoaded)
                    {
                        _signalStartStatusItem.Text = sheet.Workspace.Recording.StartTime.DateTimeToText(true);
                        _signalSpanStatusItem.Text = TimeSpanUtils.TimespanToFormatText(sheet.Workspace.Recording.Duration, true);
                    }
                }
            }
            else
            {
                // With no signal sheet, the bar describes the whole recording if there is one;
                // otherwise it hides the time items, the tags item and the period drop-down.
                SetToolStripItemVisible(_signalStatusItem, false);
                SetToolStripItemVisible(_signalStartStatusItem, false);
                SetToolStripItemVisible(_deviceStatusLabel, false);
                if (_workspace.Recording != null)
                {
                    _signalSpanStatusItem.Text = TimeSpanUtils.TimespanToFormatText(_workspace.Recording.Duration, true);
                    SetToolStripItemVisible(_signalSpanStatusItem, true);
                    SetToolStripItemVisible(_editTagsStatusItem, true);
                    SetToolStripItemVisible(_periodDropDownButton, true);
                    _signalStartStatusItem.Text = _workspace.Recording.StartTime.DateTimeToText(true);
                    SetToolStripItemVisible(_signalStartStatusItem, true);
                }
                else
                {
                    SetToolStripItemVisible(_signalSpanStatusItem, false);
                    SetToolStripItemVisible(_editTagsStatusItem, false);
                    SetToolStripItemVisible(_periodDropDownButton, false);
                    SetToolStripItemVisible(_signalStartStatusItem, false);
                }
            }
        }

        public override bool Visible
        {
            get => true;
            set
            {
            }
        }

        public override bool Checked
        {
            get => false;
            set
            {
            }
        }

        public override string Text
        {
            get => string.Empty;
            set
            {
            }
        }

        public override bool Enabled
        {
            get => true;
            set
            {
            }
        }

        /// <summary>
        /// Also shows or hides the separator directly after the item in its current parent, so a
        /// hidden item does not leave its trailing separator behind; an item with no parent gets
        /// only its own flag.
        /// </summary>
        private void SetToolStripItemVisible(ToolStripItem item, bool visible)
        {
            item.Visible = visible;
            ToolStrip parent = item.GetCurrentParent();
            if (parent != null)
            {
                var item_index = parent.Items.IndexOf(item);
                // The bounds check stops the strip's last item from indexing past the end.
                if ((item_index + 1) < parent.Items.Count
                    && parent.Items[item_index + 1] is ToolStripSeparator)
                {
                    ((ToolStripSeparator)parent.Items[item_index + 1]).Visible = visible;
                }
            }
        }

        /// <summary>
        /// Refreshes only the start and span from the active signal, leaving the label and
        /// visibility alone; does nothing without a sheet or an active signal.
        /// </summary>
        public void UpdateRecordingTime(ISignalSheet sheet)
        {
            if (sheet != null && sheet.ActiveSignal != null)
            {
                _signalStartStatusItem.Text = sheet.ActiveSignal.StartTime.ToLongTimeString();
                _signalSpanStatusItem.Text = TimeSpanUtils.TimespanToFormatText(sheet.ActiveSignal.StopTime - sheet.ActiveSignal.StartTime, true);
            }
        }

        public void UpdateDeviceStatus()
        {
            if (_workspace != null)
            {
                var rootDevice = _workspace.CurrentDevice as IRootDevice;
                if (rootDevice != null)
                {
                    // Icon priority: any Lost or Error device shows the warning, otherwise any
                    // Busy device shows the spinner, otherwise OK, so an empty list shows OK.
                    // Nothing changes unless the current device is an IRootDevice.
                    var onlineList = rootDevice.GetAllOnlineDevices();

                    if (onlineList.Any(a => a.Status == OnlineStatus.Lost || a.Status == OnlineStatus.Error))
                    {
                        _deviceStatusLabel.Image = Images.Warning;
                    }
                    else if (onlineList.Any(a => a.Status == OnlineStatus.Busy))
                    {
                        _deviceStatusLabel.Image = Images.MovingSpinner.ToImage();
                    }
                    else
                    {
                        _deviceStatusLabel.Image = Images.Ok;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Wraps the given menu item through MenuCommand; its own Execute and UpdateUI do not change
    /// the workspace or the item.
    /// </summary>
    public class VerticalSplitSheetCommand : MenuCommand
    {
        public VerticalSplitSheetCommand(ToolStripMenuItem menuItem)
            : base(menuItem)
        {
        }

        protected override Task Execute(IWorkspace workspace)
        {
            return Task.CompletedTask;
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
        }
    }
}
