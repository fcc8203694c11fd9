/*
 * Keeps the status bar in line with the active sheet: labels for the active signal (label with
 * sampling rate, start time and span), a status label, and a period drop-down button. Execute and
 * UpdateUI do nothing. Instead, ActiveDocumentChanged moves an ActiveSignalChanged subscription
 * from the old signal sheet to the new one, and both that method and the event call
 * UpdateStatusItems. The period button receives the workspace in the constructor and has it
 * cleared in Close. The command properties are fixed and ignore writes.
 */
using System.Windows.Forms;
using BraneRix.UI.Core;
using BraneRix.UI.Data;
using BraneRix.UI.Forms;
using BraneRix.ComponentModel;
using BraneRix.DataEngine;
using log4net;
using CommandManager = BraneRix.UI.Core.CommandManager;
using Command = BraneRix.UI.Core.Command;
using BraneRix.Viewer.Controls;
using BraneRix.Viewer.Resources;
using System;

namespace BraneRix.Viewer
{
    public class UpdateSignalStatusBarCommand : BraneRix.UI.Core.Command
    {
        ToolStripStatusLabel _signalStartStatusItem;
        ToolStripStatusLabel _signalSpanStatusItem;
        ToolStripStatusLabel _signalStatusItem;
        ToolStripStatusLabel _status;
        PeriodDropdownButton _periodDropDownButton;
        /// <summary>
        /// Workspace captured at construction. UpdateStatusItems reads the active sheets from it,
        /// not from the sheets passed to ActiveDocumentChanged.
        /// </summary>
        IWorkspace _workspace;

        public UpdateSignalStatusBarCommand(IWorkspace workspace, ToolStripStatusLabel signalStatusLabel, 
            ToolStripStatusLabel signalStatusItem, ToolStripStatusLabel signalStartItem,
            ToolStripStatusLabel signalSpanItem, PeriodDropdownButton periodDropDownButton)
        {
            _status = signalStatusLabel;
            _workspace = workspace;
            _signalStatusItem = signalStatusItem;
            _signalStartStatusItem = signalStartItem;
            _signalSpanStatusItem = signalSpanItem;
            _periodDropDownButton = periodDropDownButton;
            // The period button gets the same workspace, and Close sets it back to null.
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
        }

        public override void ActiveDocumentChanged(ISheet newSheet, ISheet oldSheet)
        {
            // The as casts give null for sheets that are not signal sheets, so those sheets are
            // neither subscribed nor unsubscribed.
            ISignalSheet newSignalSheet = newSheet as ISignalSheet;
            ISignalSheet oldSignalSheet = oldSheet as ISignalSheet;

            if (newSignalSheet != null)
            {
                newSignalSheet.ActiveSignalChanged += new EventHandler<SignalSelectionArgs>(OnActiveSignalChanged);
            }
            if (oldSignalSheet != null)
            {
                oldSignalSheet.ActiveSignalChanged -= new EventHandler<SignalSelectionArgs>(OnActiveSignalChanged);
            }

            // The status items are refreshed before the base handler runs.
            UpdateStatusItems();
            
            base.ActiveDocumentChanged(newSheet, oldSheet);
        }

        private void OnActiveSignalChanged(object sender, SignalSelectionArgs e)
        {
            UpdateStatusItems();
        }

        private void UpdateStatusItems()
        {
            ISignalSheet sheet = _workspace.ActiveSignalSheet;

            // The start, span and status labels are first made visible and the status text is
            // cleared. The branches below hide items again where needed, so each call starts from
            // the same state.
            SetToolStripItemVisible(_signalStartStatusItem, true);
            SetToolStripItemVisible(_signalSpanStatusItem, true);
            SetToolStripItemVisible(_status, true);            
            _status.Text = "";

            if (_workspace.ActiveSheet != null)
            {
                // The period button shows for hypnogram, event-groups and event-details sheets and
                // for any IPlaybackSheet. It is hidden for other sheets and when no sheet is
                // active.
                if(_workspace.ActiveSheet.Plugin.Category == SheetCategory.Hypnogram ||
                    _workspace.ActiveSheet.Plugin.Category == SheetCategory.EventGroups ||
                    _workspace.ActiveSheet.Plugin.Category == SheetCategory.EventDetails ||
                    _workspace.ActiveSheet is IPlaybackSheet)
                {
                    SetToolStripItemVisible(_periodDropDownButton, true);
                }
                else
                {
                    SetToolStripItemVisible(_periodDropDownButton, false);
                }
            }
            else
            {
                SetToolStripItemVisible(_periodDropDownButton, false);
            }

            if (sheet != null)
            {
                // Active Signal Frequency
                if (sheet.ActiveSignal != null)
                {
                    SetToolStripItemVisible(_signalStatusItem, true);
                    if (sheet != null)
                    {
                        ISignalSheet ss = sheet;
                        ISignalView view = ss.SignalCanvas.GetView(sheet.ActiveSignal);
                        if (view != null)
                            _signalStatusItem.Text = view.Label;

                        if (sheet.ActiveSignal.Sessions.Count > 0)
                        {
                            // Uses the sampling rate of the first session only, rounded to two
                            // decimals and followed by the Hz resource string. For example,
                            // 256.1234 gives 256.12, and 499.996 rounds to 500.
                            string str = Math.Round(sheet.ActiveSignal.Sessions[0].SamplingRate, 2).ToString() + Strings.Hz;
                            _signalStatusItem.Text += " " + str;
                        }
                    }
                    // The start is shown as a short date plus a long time in the current culture.
                    // The span is StopTime minus StartTime, formatted by Utilities.
                    _signalStartStatusItem.Text = sheet.ActiveSignal.StartTime.ToShortDateString() + " " + sheet.ActiveSignal.StartTime.ToLongTimeString();
                    _signalSpanStatusItem.Text = Utilities.TimespanToFormatText(sheet.ActiveSignal.StopTime - sheet.ActiveSignal.StartTime, true);
                }
                else
                {
                    // With no active signal, the signal label is cleared and hidden. Start and
                    // span fall back to the recording's start time and duration when the workspace
                    // is loaded, and otherwise stay empty.
                    _signalStatusItem.Text = string.Empty;
                    _signalStartStatusItem.Text = string.Empty;
                    _signalSpanStatusItem.Text = string.Empty;

                    SetToolStripItemVisible(_signalStatusItem, false);
                    
                    if (sheet.Workspace.IsLoaded)
                    {
                        _signalStartStatusItem.Text = Utilities.DateTimeToText(sheet.Workspace.Recording.StartTime, true);
                        _signalSpanStatusItem.Text = Utilities.TimespanToFormatText(sheet.Workspace.Recording.Duration, true);
                    }
                        
                }
                
            }
            else
            {
                // With no signal sheet, the three signal labels are hidden, while the status label
                // stays visible with empty text.
                SetToolStripItemVisible(_signalStatusItem, false);
                SetToolStripItemVisible(_signalStartStatusItem, false);
                SetToolStripItemVisible(_signalSpanStatusItem, false);
            }
                
            
        }

        /// <summary>
        /// The four command properties return fixed values and discard any assignment.
        /// </summary>
        public override bool Visible
        {
            get
            {
                return true;
            }
            set
            {
            }
        }
        public override bool Checked
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

        public override string Text
        {
            get
            {
                return string.Empty;
            }
            set
            {
            }
        }
        
        public override bool Enabled
        {
            get
            {
                return true;
            }
            set
            {
            }
        }

        /// <summary>
        /// Visibility is also applied to a separator that sits immediately before the item in its
        /// parent strip, so hiding an item does not leave a lone separator. For example, with items
        /// [separator, label], hiding the label also hides the separator at index 0. The item must
        /// currently be on a strip, because GetCurrentParent returns null otherwise.
        /// </summary>
        private void SetToolStripItemVisible(ToolStripItem item, bool visible)
        {
            item.Visible = visible;

            int index = item.GetCurrentParent().Items.IndexOf(item);
            if (index - 1 >= 0 && item.GetCurrentParent().Items[index - 1] is ToolStripSeparator)
            {
                ((ToolStripSeparator)item.GetCurrentParent().Items[index - 1]).Visible = visible;
            }
        }
    }
}
