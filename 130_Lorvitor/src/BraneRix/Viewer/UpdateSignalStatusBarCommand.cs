/*
 * Keeps the status bar in step with the workspace. It shows the active signal's view label and its
 * first session's sampling rate, plus the signal's start time and duration. With no active signal,
 * it shows the recording's start and duration instead. A period drop-down appears only for certain
 * sheet kinds. UpdateUI shows or hides every item depending on whether the workspace is loaded;
 * UpdateStatusItems fills in the texts on active-document and active-signal changes. Execute does
 * nothing, and Visible, Enabled, Checked and Text are fixed.
 */
using System;
using System.Windows.Forms;

using BraneRix.ComponentModel;
using BraneRix.UI.Core;
using BraneRix.Viewer.Controls;

namespace BraneRix.Viewer
{
	/// <summary>
	/// Implements a command that updates the status bar.
	/// </summary>
    public class UpdateSignalStatusBarCommand : BraneRix.UI.Core.Command
	{
        ToolStripStatusLabel    _signalStartStatusItem;
        ToolStripStatusLabel    _signalSpanStatusItem;
        ToolStripStatusLabel    _signalStatusItem;
        ToolStripStatusLabel    _status;
        PeriodDropdownButton _periodDropDownButton;
        /// <summary>
        /// Workspace given at construction; UpdateStatusItems reads it because the event handlers
        /// that call it carry no workspace.
        /// </summary>
        IWorkspace _workspace;

		/// <summary>
		/// Initializes a new instance of the command class.
		/// </summary>
        public UpdateSignalStatusBarCommand(
            IWorkspace workspace,
            ToolStripStatusLabel signalStatusLabel,
            ToolStripStatusLabel signalStatusItem,
            ToolStripStatusLabel signalStartItem,
            ToolStripStatusLabel signalSpanItem,
            PeriodDropdownButton periodDropDownButton)
		{
            _status = signalStatusLabel;
            _workspace = workspace;
            _signalStatusItem = signalStatusItem;
			_signalStartStatusItem = signalStartItem;
			_signalSpanStatusItem = signalSpanItem;
            _periodDropDownButton = periodDropDownButton;
            // The period button gets the workspace here, and Close sets it back to null.
            _periodDropDownButton.Workspace = _workspace;
		}

        public override void Close()
        {
            _periodDropDownButton.Workspace = null;
        }

        protected override void Execute(IWorkspace workspace)
		{
		}

        protected override void UpdateUI(IWorkspace workspace)
        {
            if (workspace.IsLoaded == false)
            {
                _signalStartStatusItem.Visible = false;
                _signalSpanStatusItem.Visible = false;
                _signalStatusItem.Visible = false;
                _status.Visible = false;
                _periodDropDownButton.Visible = false;
                return;
            }
            else
            {
                _signalStartStatusItem.Visible = true;
                _signalSpanStatusItem.Visible = true;
                _signalStatusItem.Visible = true;
                _status.Visible = true;
                _periodDropDownButton.Visible = true;

                // With a loaded workspace but no active signal sheet, only the signal label is
                // hidden; the start, span, status and period items stay visible.
                if (_workspace.ActiveSignalSheet == null)
                {
                    _signalStatusItem.Visible = false;
                    return;
                }
            }
        }

        public override void ActiveDocumentChanged(ISheet newSheet, ISheet oldSheet)
        {
            ISignalSheet newSheet2 = newSheet as ISignalSheet;
            ISignalSheet oldSheet2 = oldSheet as ISignalSheet;
            if(newSheet2 != null)
			{
				// Signal selection changes on the active signal sheet re-run UpdateStatusItems.
				// The subscription moves with each active-document change.
				newSheet2.ActiveSignalChanged += new EventHandler<SignalSelectionArgs>(OnActiveSignalChanged);
			}
			if(oldSheet2 != null)
			{
				oldSheet2.ActiveSignalChanged -= new EventHandler<SignalSelectionArgs>(OnActiveSignalChanged);
			}
			UpdateStatusItems();
			base.ActiveDocumentChanged (newSheet, oldSheet);
        }

		private void OnActiveSignalChanged(object sender, SignalSelectionArgs e)
		{
			UpdateStatusItems();
		}

		private void UpdateStatusItems()
		{
			ISignalSheet layoutSheet = _workspace.ActiveSignalSheet;
            SetToolStripItemVisible(_signalStartStatusItem, true);
            SetToolStripItemVisible(_signalSpanStatusItem, true);
            SetToolStripItemVisible(_status, true);
            _status.Text = "";
            // The period drop-down shows for multiday review, graph view and recording view sheets
            // and for any playback sheet. Other sheets, and having no active sheet, hide it.
            if (_workspace.ActiveSheet != null && (_workspace.ActiveSheet.Plugin.Category == SheetCategory.MultidayReview ||
                _workspace.ActiveSheet.Plugin.Category == SheetCategory.GraphView ||
                _workspace.ActiveSheet.Plugin.Category == SheetCategory.RecordingView ||
                _workspace.ActiveSheet as IPlaybackSheet != null))
            {
                SetToolStripItemVisible(_periodDropDownButton, true);
            }
            else
            {
                SetToolStripItemVisible(_periodDropDownButton, false);
            }
			if(layoutSheet != null)
			{
				if(layoutSheet.ActiveSignal != null)
				{
                    SetToolStripItemVisible(_signalStatusItem, true);
                    if (layoutSheet is ISignalSheet)
                    {
                        ISignalSheet lsheet = (ISignalSheet)layoutSheet;
                        ISignalView view = lsheet.SignalCanvas.GetView(layoutSheet.ActiveSignal);
                        if (view != null)
                        {
                            _signalStatusItem.Text = view.Label;
                        }
                        if (layoutSheet.ActiveSignal.Sessions.Count > 0)
                        {
                            // Example: a first session sampled at 256.004 Hz rounds to 256, so
                            // "256" plus the Hz text is appended after the view label with a
                            // space. Only the first session is used.
                            string hz = Math.Round(layoutSheet.ActiveSignal.Sessions[0].SamplingRate, 2).ToString() + Viewer.Resources.Strings.Hz;
                            _signalStatusItem.Text += " " + hz;
                        }
                    }
					_signalStartStatusItem.Text = layoutSheet.ActiveSignal.StartTime.ToLongTimeString();
					// The span is the active signal's stop time minus its start time; e.g.
					// 08:00:00 to 09:30:00 gives one and a half hours in the utility's format.
					_signalSpanStatusItem.Text = Utilities.TimespanToFormatText(layoutSheet.ActiveSignal.StopTime - layoutSheet.ActiveSignal.StartTime, true);
                }
                else
                {
                    _signalStatusItem.Text = string.Empty;
                    _signalStartStatusItem.Text = string.Empty;
                    _signalSpanStatusItem.Text = string.Empty;

                    SetToolStripItemVisible(_signalStatusItem, false);
                    // With no active signal, the items fall back to the recording's start and
                    // duration, but only when the workspace is loaded; otherwise they stay empty.
                    if (layoutSheet.Workspace.IsLoaded)
                    {
                        _signalStartStatusItem.Text = Utilities.DateTimeToText(layoutSheet.Workspace.Recording.StartTime, true);
                        _signalSpanStatusItem.Text = Utilities.TimespanToFormatText(layoutSheet.Workspace.Recording.Duration, true);
                    }
				}
			}
			else
			{
                // No active signal sheet hides all three signal items together with their
                // preceding separators.
                SetToolStripItemVisible(_signalStatusItem, false);
                SetToolStripItemVisible(_signalStartStatusItem, false);
                SetToolStripItemVisible(_signalSpanStatusItem, false);
			}
		}

        /// <summary>
        /// Fixed values: this command drives no menu item, so setting these properties does
        /// nothing.
        /// </summary>
        public override bool Visible
        {
            get { return true; }
            set { }
        }
        
        public override bool Checked
        {
            get { return false; }
            set { }
        }

        public override string Text
        {
            get { return string.Empty; }
            set { }
        }

        public override bool Enabled
        {
            get { return true; }
            set { }
        }

        /// <summary>
        /// Sets the visible property on a toolstripitem as well as the separator
        /// before the item.
        /// </summary>
        /// <param name="item"></param>
        /// <param name="visible"></param>
        private void SetToolStripItemVisible(ToolStripItem item, bool visible)
        {
            // Hiding an item also hides a separator directly before it, so no stray separator
            // remains; a separator after the item is left unchanged.
            item.Visible = visible;
            ToolStrip parent = item.GetCurrentParent();
            int n = parent.Items.IndexOf(item);
            // At index 0, or when IndexOf returns -1 because the item is not in the list, n - 1 is
            // negative and no separator is touched.
            if (n - 1 >= 0 && parent.Items[n - 1] is ToolStripSeparator)
            {
                ((ToolStripSeparator)parent.Items[n - 1]).Visible = visible;
            }
        }

        /// <summary>
        /// Updates the recording time in the status bar, reacts on
        /// the RecordingChanged event in the workspace.
        /// </summary>
        /// <param name="sheet"></param>
        public void UpdateRecordingTime(ISignalSheet sheet)
        {
            // Rewrites only the start and span texts of the active signal, leaving the label and
            // visibility as they are. A null sheet or no active signal leaves the bar unchanged.
            if (sheet != null && sheet.ActiveSignal != null)
            {
                _signalStartStatusItem.Text = sheet.ActiveSignal.StartTime.ToLongTimeString();
                _signalSpanStatusItem.Text = Utilities.TimespanToFormatText(sheet.ActiveSignal.StopTime - sheet.ActiveSignal.StartTime, true);
            }
        }
    }
}
