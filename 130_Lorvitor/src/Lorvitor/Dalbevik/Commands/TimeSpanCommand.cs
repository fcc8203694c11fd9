/*
 * Keeps a toolbar combo box of window time spans in step with the active signal sheet's time axis,
 * and applies spans the user picks or types. The constructor fills the combo from
 * Constants.Settings.WindowTimeSpans and hooks selection, key and focus events of the inner
 * ComboBox. A selection or Enter converts the text to a TimeSpan, with the axis's current window
 * span as the second argument, and writes it to the axis. Losing focus restores the text from the
 * axis. ActiveDocumentChanged follows LoadComplete and AxisSpanChanged of the current sheet, so
 * UpdateUI rewrites the text when the sheet or axis changes. Execute does nothing.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Constants = Lorvitor.ComponentModel.Constants;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.Dalbevik.Resources;
using Lorvitor.SystemUtilities;
using BraneRix.UI.Core;

namespace Lorvitor.Dalbevik.Commands
{
    public class TimeSpanCommand : Command
    {
        /// <summary>
        /// These are the combo, its caption label and the separator next to them. UpdateUI shows or
        /// hides all three together.
        /// </summary>
        private ToolStripComboBox _comboItem;
        private ToolStripLabel _label;
        private ToolStripSeparator _dividerItem;
        public TimeSpanCommand(ToolStripComboBox comboItem, ToolStripLabel label, ToolStripSeparator dividerItem)
        {
            _comboItem = comboItem;
            _label = label;
            _dividerItem = dividerItem;

            // BeginUpdate and EndUpdate suspend redrawing while the list is rebuilt. Each span is
            // added both as an item and to the autocomplete source.
            comboItem.BeginUpdate();
            comboItem.Items.Clear();

            foreach (var ts in Constants.Settings.WindowTimeSpans)
            {
                comboItem.Items.Add(ts);
                comboItem.AutoCompleteCustomSource.Add(ts);
            }

            comboItem.EndUpdate();

            // The events are hooked only when the hosted ComboBox exists.
            if (_comboItem.ComboBox != null)
            {
                _comboItem.ComboBox.SelectedValueChanged += OnTimeComboSelectionChanged;
                _comboItem.ComboBox.KeyDown += OnTimeComboKeyDown;
                _comboItem.ComboBox.LostFocus += OnComboLostFocus;
            }
        }

        /// <summary>
        /// Typed text that was never applied is discarded on leaving the box. Example: typing "abc"
        /// and tabbing away puts the axis's current span text back.
        /// </summary>
        private void OnComboLostFocus(object sender, EventArgs e)
        {
            var signalSheet = Manager.Workspace.ActiveSignalSheet;

            if (signalSheet != null)
            {
                var span = TimeSpanUtils.TimeSpanToText(signalSheet.TimeAxis.WindowSpan);
                _comboItem.Text = span;
            }
        }

        public override void Close()
        {
            _comboItem.ComboBox.SelectedValueChanged -= OnTimeComboSelectionChanged;
            _comboItem.ComboBox.KeyDown -= OnTimeComboKeyDown;
            _comboItem.ComboBox.LostFocus -= OnComboLostFocus;
        }

        private void OnTimeSpanChanged(TimeSpan span)
        {
            UpdateUI();
        }

        public override void ActiveDocumentChanged(ISheet newDocument, ISheet oldDocument)
        {
            var newsheet = newDocument as ISignalSheet;
            var oldsheet = oldDocument as ISignalSheet;

            // The old sheet's handlers are removed only when it is loaded and has a time axis.
            if (oldsheet != null && oldsheet.IsLoaded && oldsheet.TimeAxis != null)
            {
                oldsheet.TimeAxis.AxisSpanChanged -= OnTimeAxisSpanChanged;
                oldsheet.LoadComplete -= OnSheetLoadComplete;
            }

            if (newsheet != null)
            {
                // LoadComplete is always hooked. AxisSpanChanged is hooked only if the time axis
                // already exists.
                newsheet.LoadComplete += OnSheetLoadComplete;
                if (newsheet.TimeAxis != null)
                {
                    newsheet.TimeAxis.AxisSpanChanged += OnTimeAxisSpanChanged;
                }
            }

            UpdateUI();
        }

        private void OnSheetLoadComplete(object sender, SignalSheetArgs args)
        {
            UpdateUI();
        }

        private void OnTimeAxisSpanChanged(object sender, AxisSpanArgs e)
        {
            UpdateUI();
        }

        private void OnTimeComboSelectionChanged(object sender, EventArgs args)
        {
            // The handler returns at once while InUpdate is set.
            if (InUpdate) return;

            // The handler detaches itself while it applies the span and rewrites SelectedText and
            // Text below, because setting a ComboBox's text can raise SelectedValueChanged again.
            // It is reattached at the end on every path.
            _comboItem.ComboBox.SelectedValueChanged -= OnTimeComboSelectionChanged;

            if (!Manager.Workspace.IsClosing && Manager.Workspace.IsLoaded)
            {
                var signalSheet = Manager.Workspace.ActiveSignalSheet;

                if (signalSheet != null)
                {
                    TimeSpan span = TimeSpanUtils.TextToTimeSpan(_comboItem.Text, signalSheet.TimeAxis.WindowSpan);

                    // When recording, the window must not reach back before the recording start.
                    // Example: the recording starts at 10:00:00, Max is 10:00:20 and 30 s is
                    // picked. Since 10:00:20 − 30 s = 09:59:50, which is before the start, the
                    // axis is set to 10:00:00–10:00:30.
                    if (Manager.Workspace.CurrentDevice.IsRecording())
                    {
                        if (signalSheet.TimeAxis.Max - span < Manager.Workspace.Recording.StartTime)
                        {
                            signalSheet.TimeAxis.SetMinMax(Manager.Workspace.Recording.StartTime,
                                Manager.Workspace.Recording.StartTime + span);
                        }

                        signalSheet.TimeAxis.WindowSpan = span;
                    }
                    else
                    {
                        // Outside recording, the center is saved and restored, so the window grows
                        // or shrinks around the same point.
                        var center = signalSheet.TimeAxis.Center;
                        signalSheet.TimeAxis.WindowSpan = span;
                        signalSheet.TimeAxis.Center = center;
                    }

                    signalSheet.SignalCanvas.Focus();

                    // The box is rewritten from the span the axis actually holds, which can differ
                    // from the typed text.
                    var timespan = TimeSpanUtils.TimeSpanToText(signalSheet.TimeAxis.WindowSpan);
                    _comboItem.SelectedText = timespan;
                    _comboItem.Text = timespan;
                }
            }

            _comboItem.ComboBox.SelectedValueChanged += OnTimeComboSelectionChanged;
        }

        private void OnTimeComboKeyDown(object sneder, KeyEventArgs e)
        {
            if (!InUpdate)
            {
                // Only Return applies typed text. It activates the sheet and keeps the center, and
                // it does not apply the recording-start clamp.
                if (e.KeyCode == Keys.Return)
                {
                    var signalSheet = Manager.Workspace.ActiveSignalSheet;

                    if (signalSheet != null)
                    {
                        var span = TimeSpanUtils.TextToTimeSpan(_comboItem.ComboBox.Text,
                            signalSheet.TimeAxis.WindowSpan);

                        signalSheet.Activated();
                        var center = signalSheet.TimeAxis.Center;
                        signalSheet.TimeAxis.WindowSpan = span;
                        signalSheet.TimeAxis.Center = center;
                        signalSheet.SignalCanvas.Focus();
                    }
                }
            }
        }

        protected override Task Execute(IWorkspace workspace)
        {
            return Task.CompletedTask;
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
            var signalSheet = workspace.ActiveSignalSheet;

            // The combo, label and divider are shown only while a signal sheet is active.
            _comboItem.Visible = signalSheet != null;
            _label.Visible = signalSheet != null;
            _dividerItem.Visible = signalSheet != null;

            // An absent or unloaded sheet disables the combo and shows the Thirtyseconds resource
            // string.
            if (signalSheet == null || !signalSheet.IsLoaded)
            {
                Enabled = false;

                _comboItem.Text = Lorvitor.Dalbevik.Resources.Strings.Thirtyseconds;

                return;
            }

            // With LockToWholeRecording set, the combo is disabled and its text is left unchanged.
            if (signalSheet.LockToWholeRecording)
            {
                Enabled = false;
                return;
            }

            Enabled = true;
            
            var span = TimeSpanUtils.TimeSpanToText(signalSheet.TimeAxis.WindowSpan);
            // The text is written only when it differs, which avoids redundant change events.
            if (_comboItem.Text != span)
            {
                _comboItem.Text = span;
            }
        }

        public override string Text
        {
            get => _comboItem.Text; set => _comboItem.Text = value;
        }

        public override bool Visible { get => _comboItem.Visible; set => _comboItem.Visible = value; }

        public override bool Enabled { get => _comboItem.Enabled; set => _comboItem.Enabled = value; }
        /// <summary>
        /// This command is never checked, and writes to Checked are ignored.
        /// </summary>
        public override bool Checked { get => false; set {;} }
    }
}
