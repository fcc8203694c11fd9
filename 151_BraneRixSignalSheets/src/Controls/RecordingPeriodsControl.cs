/*
 * Hosts a sheet for editing a recording's periods: each group of periods sharing a GroupId becomes
 * a RecordingPeriodGroupControl row, docked at the top of _contentPanel and drawn against one
 * shared TimeAxis that spans the recording's start and stop. Assigning Workspace builds the rows.
 * Selecting a row drives the name box and the From/To pickers, and their change handlers write
 * back into the row's active period. The _inUpdate flag keeps the pickers' and name box's handlers
 * from reacting while code sets their values. Every edit marks the sheet dirty, which copies
 * Periods into the sheet and enables OK.
 */
using BraneRix.UI.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using BraneRix.SignalSheets.Core;
using Lorvitor.ApplicationModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUI;
using Lorvitor.CommonStrings;
using BraneRix.UI.Forms.Dialogs;

namespace BraneRix.SignalSheets.Controls
{
    /// <summary>
    /// Editor control owned by a RecordingPeriodsSheet; it subscribes to the sheet's DirtyChanged
    /// in the constructor and unsubscribes on disposal.
    /// </summary>
    [DesignTimeVisible(false)]
    public class RecordingPeriodsControl : UserControl
    {
        /// <summary>
        /// One axis object shared by every group row and all three paint handlers so their pixel
        /// positions agree; this control disposes it.
        /// </summary>
        private TimeAxis _timeAxis;
        private RecordingPeriodsSheet _sheet;
        /// <summary>
        /// True while code is writing to the pickers or name box, so OnFromTimeChanged,
        /// OnStopTimeChanged and OnPeriodNameChanged ignore the resulting change events.
        /// </summary>
        private bool _inUpdate;
        private IContainer components;
        private ResizePanel panel1;
        private Button _deleteSelectedGroup;
        private Button _cancelButton;
        private Button _okButton;
        private ResizePanel _timeAxisPanel;
        private ResizePanel _contentPanel;
        private Button button3;
        private ResizePanel _signalPanel;
        private Button _restoreDefaultsButton;
        private Button _newPeriodRuleButton;
        private Panel _formattingPanel;
        private TextBox _periodNameTextBox;
        private DateTimePicker _toDateTimePicker;
        private Label label3;
        private DateTimePicker _fromDateTimePicker;
        private Label label2;
        private Label label1;
        private Button _splitGroupButton;
        private Button _deleteNoDataPeriodsButton;
        private FlowLayoutPanel flowLayoutPanel2;

        /// <summary>
        /// InitializeComponent must run before the designer fields such as _signalPanel and
        /// _periodNameTextBox are touched. The name box starts disabled until a group is selected.
        /// </summary>
        public RecordingPeriodsControl(RecordingPeriodsSheet sheet)
        {
            _inUpdate = false;
            _sheet = sheet;
            InitializeComponent();

            _timeAxis = new TimeAxis();
            BackColor = Color.FromArgb(253, 253, 253);
            DoubleBuffered = true;

            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            _signalPanel.BackColor = Color.White;
            _sheet.DirtyChanged += new EventHandler(OnSheetDirtyChanged);
            _periodNameTextBox.Enabled = false;
        }

        /// <summary>
        /// Called from Dispose(true); removes the sheet subscription so the sheet no longer holds
        /// this control through the delegate.
        /// </summary>
        protected void OnDisposing()
        {
            _timeAxis.Dispose();
            _sheet.DirtyChanged -= new EventHandler(OnSheetDirtyChanged);
        }

        /// <summary>
        /// Only reacts when the sheet reports dirty: it enables OK and pushes the current row
        /// contents into the sheet, so the sheet's Periods follow the UI rather than being read
        /// back at save time.
        /// </summary>
        private void OnSheetDirtyChanged(object sender, EventArgs e)
        {
            if (_sheet.IsDirty)
            {
                _okButton.Enabled = true;
                _sheet.Periods = Periods;
            }
        }

        private IWorkspace _workspace = null;
        /// <summary>
        /// Setting the workspace immediately builds the rows; a null value leaves the control
        /// empty.
        /// </summary>
        public IWorkspace Workspace
        {
            get
            {
                return _workspace;
            }

            set
            {
                _workspace = value;
                InitializePeriodControls();
            }
        }

        /// <summary>
        /// Sets the axis range and current window to the recording's start and stop, adds rows for
        /// the workspace's fixed periods and selects the last row created. Existing rows are not
        /// removed here, so callers that rebuild must clear _contentPanel first. The picker limits
        /// are set under _inUpdate because changing MinDate or MaxDate can move a picker's Value
        /// and raise ValueChanged.
        /// </summary>
        private void InitializePeriodControls()
        {
            if (_workspace == null)
            {
                return;
            }

            _timeAxis.SetMinMax(_workspace.Recording.StartTime, _workspace.Recording.StopTime);
            _timeAxis.Low = _workspace.Recording.StartTime;
            _timeAxis.High = _workspace.Recording.StopTime;

            SyncPeriods(_workspace.Periods.FixedPeriods, true);

            _inUpdate = true;
            _fromDateTimePicker.MinDate = _workspace.Recording.StartTime;
            _fromDateTimePicker.MaxDate = _workspace.Recording.StopTime;

            _toDateTimePicker.MinDate = _workspace.Recording.StartTime;
            _toDateTimePicker.MaxDate = _workspace.Recording.StopTime;
            _inUpdate = false;
            Refresh();
        }

        /// <summary>
        /// Every row gets these four handlers; UnwireGroupControl removes the same four and must be
        /// called before a row is disposed deliberately.
        /// </summary>
        private void WireGroupControl(RecordingPeriodGroupControl groupControl)
        {
            groupControl.DataChanged += new EventHandler(OnGroupControlDataChanged);
            groupControl.GroupSelected += new EventHandler(OnGroupSeleced);
            groupControl.GroupUnselected += new EventHandler(OnGroupUnselected);
            groupControl.Disposed += new EventHandler(groupControl_Disposed);
        }

        /// <summary>
        /// When a row goes away, another row is selected if none remains selected.
        /// </summary>
        private void groupControl_Disposed(object sender, EventArgs e)
        {
            MakeSureGroupIsSelected();
        }

        private void UnwireGroupControl(RecordingPeriodGroupControl groupControl)
        {
            groupControl.DataChanged -= new EventHandler(OnGroupControlDataChanged);
            groupControl.GroupSelected -= new EventHandler(OnGroupSeleced);
            groupControl.GroupUnselected -= new EventHandler(OnGroupUnselected);
            groupControl.Disposed -= new EventHandler(groupControl_Disposed);
        }

        /// <summary>
        /// Controls[0] is the row most recently brought to front, which SyncPeriods makes the
        /// newest row; nothing happens if a row is still selected or there are no rows.
        /// </summary>
        private void MakeSureGroupIsSelected()
        {
            if (SelectedGroup == null && _contentPanel.Controls.Count > 0)
            {
                var first = (RecordingPeriodGroupControl)_contentPanel.Controls[0];
                first.IsSelected = true;
            }
        }

        /// <summary>
        /// Creates one row per GroupId run. Members of a group must directly follow its first
        /// period, because the outer index advances once per match. For example, with periods A1,
        /// A2, B1 where A1 and A2 share a GroupId, index 0 collects A1 and A2 and ends at 1, then
        /// index 2 makes a row for B1. When select is true, only the last row created is selected.
        /// </summary>
        private void SyncPeriods(RecordingPeriod[] periods, bool select)
        {
            RecordingPeriodGroupControl groupControl = null;

            for (int index = 0; index < periods.Length; index++)
            {
                groupControl = new RecordingPeriodGroupControl();
                WireGroupControl(groupControl);
                groupControl.AddPeriod(periods[index]);
                for (int subordinate = index + 1; subordinate < periods.Length; subordinate++)
                {
                    if (periods[subordinate].GroupId == periods[index].GroupId)
                    {
                        groupControl.AddPeriod(periods[subordinate]);
                        index++;
                    }
                }

                // periods[index] is the group's last member here; a row whose period covers the
                // whole recording gets DeleteLock.
                if (periods[index].From == _workspace.Recording.StartTime && periods[index].To == _workspace.Recording.StopTime)
                {
                    groupControl.DeleteLock = true;
                }

                // Multi-period rows get EditLock, which UpdateTrackers uses to disable the time
                // pickers.
                if (groupControl.Periods.Length > 1)
                {
                    groupControl.EditLock = true;
                }

                groupControl.BackColor = Color.White;
                // Rows take the same horizontal axis bounds as the panels, so their bars line up
                // with the tick marks.
                groupControl.XStart = TimeAxisBounds.X;
                groupControl.XWidth = TimeAxisBounds.Width;
                groupControl.TimeAxis = _timeAxis;
                groupControl.Height = 50;
                groupControl.Dock = DockStyle.Top;
                groupControl.Parent = _contentPanel;
                // BringToFront moves the new row to index 0 of _contentPanel.Controls, which is
                // the order that SelectedGroup, MakeSureGroupIsSelected and Periods rely on.
                groupControl.BringToFront();
            }

            if (select && groupControl != null)
            {

                groupControl.IsSelected = true;
            }
        }

        private void OnGroupUnselected(object sender, EventArgs e)
        {
            _splitGroupButton.Enabled = false;
            _deleteSelectedGroup.Enabled = false;
            _periodNameTextBox.Enabled = false;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
        }

        /// <summary>
        /// Keeps a single selection by clearing every other row. Split is enabled only for a
        /// selected row with more than one period.
        /// </summary>
        private void OnGroupSeleced(object sender, EventArgs e)
        {
            foreach (RecordingPeriodGroupControl group in _contentPanel.Controls)
            {
                if (group != sender)
                {
                    group.IsSelected = false;
                }
            }
            _deleteSelectedGroup.Enabled = true;
            if (SelectedGroup != null && SelectedGroup.PeriodsCount > 1) { _splitGroupButton.Enabled = true; }

            _periodNameTextBox.Enabled = true;
        }

        /// <summary>
        /// Any change inside a row marks the sheet dirty and then reloads the pickers and name from
        /// the selected row.
        /// </summary>
        private void OnGroupControlDataChanged(object sender, EventArgs e)
        {
            _sheet.MarkDirty();
            UpdateTrackers();
        }

        /// <summary>
        /// Axis column shared by all drawing: a 150-pixel label gutter on the left and a 30-pixel
        /// right margin. For example, with Width 800 the axis runs from x=150 for 620 pixels.
        /// Height is 1 because callers set their own height.
        /// </summary>
        private Rectangle TimeAxisBounds
        {
            get
            {
                Rectangle bounds = _timeAxisPanel.ClientRectangle;
                bounds.X = 150;
                bounds.Width = Width - bounds.X - 30;
                bounds.Height = 1;
                return bounds;
            }
        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawLine(Pens.LightGray, 0, 1, Width, 1);
        }

        /// <summary>
        /// Recomputes the axis width on every paint so resizing rescales the ticks. Ticks are
        /// clipped to the axis column at full panel height, then a separator is drawn at y=30.
        /// </summary>
        private void _timeAxisPanel_Paint(object sender, PaintEventArgs e)
        {
            using (Font darkFont = new Font("Tahoma", 12.0f, FontStyle.Regular))
            {
                e.Graphics.FillRectangle(Brushes.White, ClientRectangle);
                Rectangle bounds = TimeAxisBounds;
                _timeAxis.SetAxisWidth(bounds.Width, false);

                Rectangle clipBounds = bounds;
                clipBounds.Height = _timeAxisPanel.Height;

                // Vertical separator three pixels left of the axis column, repeated by the other
                // panels so it reads as one line.
                e.Graphics.DrawLine(Pens.LightGray, bounds.X - 3, 0, bounds.X - 3, Height);

                e.Graphics.SetClip(clipBounds);
                _timeAxis.DrawTicks(e.Graphics, bounds, darkFont, Color.Transparent, false, false);
                e.Graphics.ResetClip();

                e.Graphics.DrawLine(Pens.LightGray, 0, 30, Width, 30);
            }
        }

        /// <summary>
        /// Draws the signal summary row: a right-aligned caption in the gutter, and for each
        /// non-plugin signal that has sessions, a translucent bar per session inside a rounded
        /// header band. All signals draw into the same band, so overlapping sessions stack their
        /// 20-alpha fills into a darker shade.
        /// </summary>
        private void _signalPanelPaint(object sender, PaintEventArgs e)
        {
            if (_workspace != null)
            {
                Rectangle bounds = TimeAxisBounds;

                e.Graphics.DrawLine(Pens.LightGray, bounds.X - 3, 0, bounds.X - 3, Height);

                _timeAxis.SetAxisWidth(bounds.Width, false);
                Graphics graphics = e.Graphics;

                bounds.Height = Height;
                ISignals signals = _workspace.Recording.Signals;

                Rectangle headerRect = new Rectangle(0, 10, Width, 30);
                headerRect.X = bounds.X;
                headerRect.Width = bounds.Width;

                using (Font font = new Font("Tahoma", 10.0f, FontStyle.Bold))
                {
                    using (StringFormat format = new StringFormat())
                    {
                        format.Alignment = StringAlignment.Far;
                        format.LineAlignment = StringAlignment.Center;
                        Rectangle strRect = headerRect;
                        strRect.X = 0;
                        // The caption box ends 10 pixels before the axis column, so right
                        // alignment leaves a gap before the band.
                        strRect.Width = bounds.X - 10;

                        graphics.DrawString(Strings.SignalData,
                        font, Brushes.Black, strRect, format);

                        foreach (ISignal signal in signals)
                        {
                            if (signal.Sessions.Count > 0)
                            {
                                if (signal.Info.SourceType == SourceType.Plugin)
                                {
                                    continue;
                                }

                                RoundedRectangle rrect = new RoundedRectangle(headerRect, 0.1);
                                GraphicsPath path = rrect.ToGraphicsPath();
                                graphics.SetClip(path);
                                // The session at the last index gets an extra gloss on its top 30
                                // percent.
                                ISession latest = signal.Sessions[signal.Sessions.Count - 1];

                                using (SolidBrush fillBrush = new SolidBrush(Color.FromArgb(20, Color.YellowGreen)))
                                {
                                    foreach (ISession session in signal.Sessions.Items)
                                    {
                                        float x1 = _timeAxis.DateToPixel(session.StartTime);
                                        float x2 = _timeAxis.DateToPixel(session.StopTime);

                                        // Sessions whose start maps left of the axis origin are
                                        // skipped entirely, not clipped.
                                        if (x1 < 0)
                                        {
                                            continue;
                                        }

                                        RectangleF sessionRect = new RectangleF(headerRect.X + x1, headerRect.Top, x2 - x1, headerRect.Height - 2);

                                        // Zero-length sessions are widened to one pixel so they
                                        // remain visible.
                                        if (sessionRect.Width == 0)
                                        {
                                            sessionRect.Width = 1;
                                        }

                                        graphics.FillRectangle(fillBrush, sessionRect);
                                        if (latest == session)
                                        {
                                            using (LinearGradientBrush shineBrush = new LinearGradientBrush(sessionRect, Color.FromArgb(40, Color.White), Color.Transparent, 90.0f))
                                            {
                                                shineBrush.SetSigmaBellShape(0.4f, 0.2f);
                                                RectangleF shineRect = sessionRect; shineRect.Height *= 0.3f;
                                                graphics.FillRectangle(shineBrush, shineRect);
                                            }
                                        }
                                    }
                                }
                                graphics.ResetClip();

                                graphics.SmoothingMode = SmoothingMode.AntiAlias;
                                graphics.DrawPath(Pens.Gray, path);
                                graphics.SmoothingMode = SmoothingMode.Default;
                                path.Dispose();
                            }
                        }
                    }
                }
            }

            // Repainting the signal panel also forces every row in _contentPanel to redraw.
            _contentPanel.Refresh();
            e.Graphics.DrawLine(Pens.Gainsboro, 0, _signalPanel.Height - 1, Width, _signalPanel.Height - 1);
        }

        /// <summary>
        /// A period has data when any session of any non-plugin signal overlaps it; plugin sources
        /// are ignored here just as in the signal panel drawing.
        /// </summary>
        private bool DoesPeriodContainData(RecordingPeriod period)
        {
            foreach (ISignal signal in _workspace.Recording.Signals)
            {
                if (signal.Info.SourceType != SourceType.Plugin)
                {
                    foreach (ISession session in signal.Sessions.Items)
                    {
                        Period _period = new Period(session.StartTime, session.StopTime);
                        if (_period.Overlaps(new Period(period.From, period.To)))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        private void _contentPanel_Paint(object sender, PaintEventArgs e)
        {
            Rectangle bounds = TimeAxisBounds;

            e.Graphics.DrawLine(Pens.LightGray, bounds.X - 3, 0, bounds.X - 3, Height);
        }

        /// <summary>
        /// Handler for the restore-defaults button: after confirmation, it drops every row and
        /// rebuilds from the workspace's fixed periods.
        /// </summary>
        private void _clearPeriodsButton_Click(object sender, EventArgs e)
        {
            if (MessageBoxEx.Show(Strings.OverrideCurrentPeriodSettings, Strings.Confirmation, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                _contentPanel.Controls.Clear();
                _sheet.MarkDirty();
                InitializePeriodControls();
            }
        }

        /// <summary>
        /// Closes without calling Save, so edits pushed into the sheet through OnSheetDirtyChanged
        /// are not saved here.
        /// </summary>
        private void _cancelButton_Click(object sender, EventArgs e)
        {
            _workspace.Sheets.Close(_sheet);
        }

        /// <summary>
        /// Saves the sheet before closing it; the sheet already holds the latest Periods from
        /// OnSheetDirtyChanged.
        /// </summary>
        private void _okButton_Click(object sender, EventArgs e)
        {
            _sheet.Save();
            _workspace.Sheets.Close(_sheet);
        }

        private void OnClickDeleteButton(object sender, EventArgs e)
        {
            DeleteSelected();
        }

        /// <summary>
        /// First selected row in Controls order, or null if none.
        /// </summary>
        private RecordingPeriodGroupControl SelectedGroup
        {
            get
            {
                foreach (RecordingPeriodGroupControl group in _contentPanel.Controls)
                {
                    if (group.IsSelected)
                    {
                        return group;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Handlers are removed before Dispose, which also removes the row from _contentPanel. The
        /// sheet is marked dirty even when nothing was selected.
        /// </summary>
        private void DeleteSelected()
        {
            RecordingPeriodGroupControl group = SelectedGroup;
            if (group != null)
            {
                UnwireGroupControl(group);
                group.Dispose();
            }

            _sheet.MarkDirty();
        }

        /// <summary>
        /// Concatenates the rows in Controls order, newest row first, then reverses the whole list.
        /// Example: row G1 [a, b] added before row G2 [c] gives Controls [G2, G1], then [c, a, b],
        /// then the returned list [b, a, c].
        /// </summary>
        public RecordingPeriod[] Periods
        {
            get
            {
                List<RecordingPeriod> result = new List<RecordingPeriod>();
                foreach (RecordingPeriodGroupControl group in _contentPanel.Controls)
                {
                    result.AddRange(group.Periods);
                }
                result.Reverse();
                return result.ToArray();
            }
        }

        /// <summary>
        /// Existing row names are passed to the dialog as reserved names. Returned periods are
        /// added and the last new row is selected. The sheet is marked dirty even if the dialog is
        /// cancelled.
        /// </summary>
        private void OnNewPeriodRule(object sender, EventArgs e)
        {
            List<string> reserved = new List<string>();
            foreach (RecordingPeriodGroupControl group in _contentPanel.Controls)
            {
                reserved.Add(group.GroupName);
            }

            using (NewPeriodDialog dlg = new NewPeriodDialog(_workspace))
            {
                dlg.ReservedNames = reserved.ToArray();
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    SyncPeriods(dlg.GetPeriods(true), true);
                }
            }

            _sheet.MarkDirty();
        }

        /// <summary>
        /// Adds a one-period row spanning the recording's GetPeriod(), with a name made unique by
        /// ValidatePeriodName.
        /// </summary>
        private void OnNewPeriod(object sender, EventArgs e)
        {
            RecordingPeriod period = new RecordingPeriod(_workspace.Recording.GetPeriod(), Strings.NewPeriod);
            period.Name = ValidatePeriodName(period.Name, true);
            SyncPeriods(new RecordingPeriod[1] { period }, true);
        }

        private void panel2_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawLine(Pens.LightGray, 0, 1, Width, 1);
        }

        /// <summary>
        /// Active period of the selected row, or null when no row is selected.
        /// </summary>
        private RecordingPeriod ActivePeriod
        {
            get
            {
                var group = SelectedGroup;
                if (group != null)
                {
                    return group.ActivePeriod;
                }
                return null;
            }
        }

        /// <summary>
        /// Loads the selected row's active period into the pickers and its group name into the text
        /// box. The text is written only when it differs, to avoid a redundant TextChanged. On exit
        /// _inUpdate is always false, including after a caller had set it. The catch handles a
        /// failed assignment, such as a Value outside MinDate and MaxDate, by only clearing the
        /// flag.
        /// </summary>
        private void UpdateTrackers()
        {
            try
            {
                RecordingPeriod period = ActivePeriod;
                
                if (period != null)
                {
                    _inUpdate = true;
                    _fromDateTimePicker.Value = period.From;
                    _toDateTimePicker.Value = period.To;
                    if (SelectedGroup.EditLock) {
                        _fromDateTimePicker.Enabled = false;
                        _toDateTimePicker.Enabled = false; 
                    } else {
                        _fromDateTimePicker.Enabled = true;
                        _toDateTimePicker.Enabled = true;
                    }

                    if (_periodNameTextBox.Text.CompareTo(SelectedGroup.GroupName) != 0)
                    {
                        _periodNameTextBox.Text = SelectedGroup.GroupName;
                    }
                    _inUpdate = false;
                }
                else
                {
                    _fromDateTimePicker.Enabled = false;
                    _toDateTimePicker.Enabled = false;

                    if (SelectedGroup == null)
                    {
                        _periodNameTextBox.Text = string.Empty;
                        _periodNameTextBox.Enabled = false;
                    }
                    else
                    {
                        // This branch does not set _inUpdate, so assigning the text raises
                        // OnPeriodNameChanged, which reapplies the name to the row's periods.
                        _periodNameTextBox.Text = SelectedGroup.GroupName;
                    }
                }
            }
            catch
            {
                _inUpdate = false;
            }
        }

        /// <summary>
        /// Renames every period in the selected row from the text box. An empty or blank entry
        /// becomes Strings.Untitled. In a multi-period row the periods are numbered downward:
        /// typing "Night" for three periods gives "Night 3", "Night 2" and "Night 1". The name is
        /// then made unique and written again.
        /// </summary>
        private void OnPeriodNameChanged(object sender, EventArgs e)
        {
            if (!_inUpdate)
            {
                var group = SelectedGroup;
                if (group != null)
                {
                    bool isMultiple = group.Periods.Length > 1;
                    var groupName = _periodNameTextBox.Text.Trim();
                    if (groupName == string.Empty)
                    {
                        groupName = Strings.Untitled;
                    }
                    int number = group.Periods.Length;
                    foreach (var period in group.Periods)
                    {
                        period.Name = groupName;
                        if (isMultiple)
                        {
                            period.Name = period.Name + " " + number.ToString();
                        }
                        number--;
                    }

                    if (isMultiple)
                    {
                        // Digits are trimmed from both ends, so "Night 2" becomes "Night ", and
                        // ValidatePeriodName then trims the trailing space.
                        groupName = groupName.Trim(new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' });
                        // isNewName is false, so one match of the row's own current name is not
                        // counted as a conflict.
                        groupName = ValidatePeriodName(groupName, false);
                    }
                    else
                    {
                        groupName = ValidatePeriodName(groupName.Trim(), false);
                    }

                    number = group.Periods.Length;
                    foreach (var period in group.Periods)
                    {
                        period.Name = groupName;
                        if (isMultiple)
                        {
                            period.Name = period.Name + " " + number.ToString();
                        }
                        number--;
                    }

                    group.Refresh();
                }
            }
        }

        /// <summary>
        /// Moves the active period to the new start while keeping its length. If the end would
        /// reach or pass the recording stop, the period is shifted back to end exactly at the stop.
        /// For example, a 2-hour period with a stop of 18:00 and a start set to 17:00 ends up as
        /// 16:00 to 18:00. The period then lasts at least one minute.
        /// </summary>
        private void OnFromTimeChanged(object sender, EventArgs e)
        {
            if (!_inUpdate)
            {
                _inUpdate = true;
                var group = SelectedGroup;
                if (group != null)
                {
                    RecordingPeriod period = group.ActivePeriod;
                    if (period != null)
                    {
                        TimeSpan duration = period.Duration;
                        period.SetPeriod(_fromDateTimePicker.Value, duration);
                        if (period.To >= _workspace.Recording.StopTime)
                        {
                            period.SetPeriod(_workspace.Recording.StopTime - duration, duration);
                            // UpdateTrackers writes the corrected values into the pickers and
                            // clears _inUpdate before this handler finishes.
                            UpdateTrackers();
                        }

                        if (period.Duration < TimeSpan.FromMinutes(1))
                        {
                            period.Duration = TimeSpan.FromMinutes(1);
                            UpdateTrackers();
                        }

                        group.Refresh();
                    }
                }
                _inUpdate = false;
            }
        }

        /// <summary>
        /// Sets the active period's end from the picker and holds it to at least 30 minutes. An end
        /// placed before the start gives a negative duration, which also falls under this minimum.
        /// </summary>
        private void OnStopTimeChanged(object sender, EventArgs e)
        {
            if (!_inUpdate)
            {
                _inUpdate = true;
                var group = SelectedGroup;
                if (group != null)
                {
                    RecordingPeriod period = group.ActivePeriod;
                    if (period != null)
                    {
                        period.SetPeriod(period.From, _toDateTimePicker.Value);

                        if (period.Duration < TimeSpan.FromMinutes(30))
                        {
                            period.Duration = TimeSpan.FromMinutes(30);
                            UpdateTrackers();
                        }
                        group.Refresh();
                    }
                }
                _inUpdate = false;
            }
        }

       
        /// <summary>
        /// Counts rows whose trimmed group name equals the given name, ignoring case.
        /// </summary>
        private int CountNameInstances(string name)
        {
            int count = 0;

            foreach (var control in _contentPanel.Controls)
            {
                string name2 = ((RecordingPeriodGroupControl)control).GroupName.Trim();
                if (String.Compare(name, name2, true) == 0)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Appends capital I's until the name is free. For example, if "Sleep" exists once, a new
        /// "Sleep" becomes "Sleep I", then "Sleep II" if that also exists. A name already ending in
        /// "I" gets the letter appended with no space. When renaming (isNewName false), the
        /// unchanged candidate is not counted against itself, so a count of 0 or -1 means it is
        /// free.
        /// </summary>
        private string ValidatePeriodName(string newName, bool isNewName)
        {
            newName = newName.Trim();
            var validateName = newName;

            while (true)
            {
                int instanceCount = CountNameInstances(validateName);
                if ((isNewName == false) && validateName == newName)
                {     
                    instanceCount -= 1;       
                }
                if (instanceCount == 0 || instanceCount == -1)
                {
                    break;
                }
                if (validateName.EndsWith("I") == false)
                {
                    validateName = validateName + " ";
                }
                validateName = validateName + "I";
            }
            validateName = validateName.TrimEnd(new char[] { ' ' });
            return validateName;
        }


        /// <summary>
        /// Replaces the selected row with one single-period row per member, giving each period a
        /// new Guid. Because every SyncPeriods call gets one period, each member becomes its own
        /// row. Members are added from the last index back to the first, and each new row is
        /// selected in turn, so the row for the first member ends up selected.
        /// </summary>
        private void OnSplitGroupsButtonClick(object sender, EventArgs e)
        {
            RecordingPeriodGroupControl group = SelectedGroup;
            if (group != null)
            {
                RecordingPeriod[] groupPeriods = group.Periods;
                UnwireGroupControl(group);
                group.Dispose();

                for (int i = groupPeriods.Length - 1; i >= 0; i--)
                {
                    RecordingPeriod period = groupPeriods[i];
                    SyncPeriods(new RecordingPeriod[] { new RecordingPeriod(period, period.Name, Guid.NewGuid()) }, true);
                }

                _sheet.MarkDirty();
            }
        }

        /// <summary>
        /// Removes from every row each period that overlaps no non-plugin session.
        /// </summary>
        private void OnDeleteNoDataPeriodsButtonClick(object sender, EventArgs e)
        {
            var removedGroups = new List<RecordingPeriodGroupControl>();

            foreach (RecordingPeriodGroupControl group in _contentPanel.Controls)
            {
                // The query's source array is taken from group.Periods here, so DeletePeriod
                // inside the loop does not change the sequence being enumerated.
                var removeList =
                    from period in @group.Periods
                    where DoesPeriodContainData(period) == false
                    select period;

                foreach (RecordingPeriod period in removeList)
                {
                    group.DeletePeriod(period);
                    if (group.PeriodsCount == 0)
                    {
                        // Emptied rows are only collected here, because disposing them inside the
                        // loop would change _contentPanel.Controls while it is being enumerated.
                        removedGroups.Add(group);
                    }
                    group.Refresh();
                }
            }

            foreach (RecordingPeriodGroupControl group in removedGroups)
            {
                UnwireGroupControl(group);
                group.Dispose();
            }

            _sheet.MarkDirty();
        }

        /// <summary>
        /// Disposes designer components, then releases the time axis and the sheet subscription
        /// through OnDisposing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                OnDisposing();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-style setup: layout comes from the resource file and each button and picker is
        /// bound to its handler. The restore-defaults button runs _clearPeriodsButton_Click, and
        /// button3 runs OnNewPeriod.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RecordingPeriodsControl));
            _formattingPanel = new Panel();
            _periodNameTextBox = new TextBox();
            _toDateTimePicker = new DateTimePicker();
            label3 = new Label();
            _fromDateTimePicker = new DateTimePicker();
            label2 = new Label();
            label1 = new Label();
            _contentPanel = new ResizePanel();
            _signalPanel = new ResizePanel();
            panel1 = new ResizePanel();
            flowLayoutPanel2 = new FlowLayoutPanel();
            button3 = new Button();
            _newPeriodRuleButton = new Button();
            _deleteSelectedGroup = new Button();
            _splitGroupButton = new Button();
            _deleteNoDataPeriodsButton = new Button();
            _restoreDefaultsButton = new Button();
            _cancelButton = new Button();
            _okButton = new Button();
            _timeAxisPanel = new ResizePanel();
            _formattingPanel.SuspendLayout();
            panel1.SuspendLayout();
      
            flowLayoutPanel2.SuspendLayout();
            SuspendLayout();
            _formattingPanel.BackColor = Color.FromArgb(252, 252, 252);
            _formattingPanel.Controls.Add(_periodNameTextBox);
            _formattingPanel.Controls.Add(_toDateTimePicker);
            _formattingPanel.Controls.Add(label3);
            _formattingPanel.Controls.Add(_fromDateTimePicker);
            _formattingPanel.Controls.Add(label2);
            _formattingPanel.Controls.Add(label1);
            resources.ApplyResources(_formattingPanel, "_formattingPanel");
            _formattingPanel.Name = "_formattingPanel";
            _formattingPanel.Paint += panel2_Paint;
            resources.ApplyResources(_periodNameTextBox, "_periodNameTextBox");
            _periodNameTextBox.Name = "_periodNameTextBox";
            _periodNameTextBox.TextChanged += OnPeriodNameChanged;
            resources.ApplyResources(_toDateTimePicker, "_toDateTimePicker");
            _toDateTimePicker.Format = DateTimePickerFormat.Custom;
            _toDateTimePicker.Name = "_toDateTimePicker";
            _toDateTimePicker.ShowUpDown = true;
            _toDateTimePicker.ValueChanged += OnStopTimeChanged;
            resources.ApplyResources(label3, "label3");
            label3.Name = "label3";
            resources.ApplyResources(_fromDateTimePicker, "_fromDateTimePicker");
            _fromDateTimePicker.Format = DateTimePickerFormat.Custom;
            _fromDateTimePicker.Name = "_fromDateTimePicker";
            _fromDateTimePicker.ShowUpDown = true;
            _fromDateTimePicker.ValueChanged += OnFromTimeChanged;
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            resources.ApplyResources(_contentPanel, "_contentPanel");
            _contentPanel.BackColor = Color.FromArgb(253, 253, 253);
            _contentPanel.Name = "_contentPanel";
            _contentPanel.TabStop = true;
            _contentPanel.Paint += _contentPanel_Paint;
            _signalPanel.BackColor = Color.FromArgb(253, 253, 253);
            resources.ApplyResources(_signalPanel, "_signalPanel");
            _signalPanel.Name = "_signalPanel";
            _signalPanel.Paint += _signalPanelPaint;
            panel1.BackColor = Color.FromArgb(252, 252, 252);
            panel1.Controls.Add(_okButton);
            panel1.Controls.Add(_cancelButton);
            panel1.Controls.Add(flowLayoutPanel2);
            resources.ApplyResources(panel1, "panel1");
            panel1.Name = "panel1";
            panel1.Paint += panel1_Paint;
            resources.ApplyResources(flowLayoutPanel2, "flowLayoutPanel2");
            flowLayoutPanel2.Controls.Add(button3);
            flowLayoutPanel2.Controls.Add(_newPeriodRuleButton);
            flowLayoutPanel2.Controls.Add(_deleteSelectedGroup);
            flowLayoutPanel2.Controls.Add(_splitGroupButton);
            flowLayoutPanel2.Controls.Add(_deleteNoDataPeriodsButton);
            flowLayoutPanel2.Controls.Add(_restoreDefaultsButton);
            flowLayoutPanel2.Name = "flowLayoutPanel2";
            resources.ApplyResources(button3, "button3");
            button3.Name = "button3";
            button3.UseVisualStyleBackColor = true;
            button3.Click += OnNewPeriod;
            resources.ApplyResources(_newPeriodRuleButton, "_newPeriodRuleButton");
            _newPeriodRuleButton.Name = "_newPeriodRuleButton";
            _newPeriodRuleButton.UseVisualStyleBackColor = true;
            _newPeriodRuleButton.Click += OnNewPeriodRule;
            resources.ApplyResources(_deleteSelectedGroup, "_deleteSelectedGroup");
            _deleteSelectedGroup.Name = "_deleteSelectedGroup";
            _deleteSelectedGroup.UseVisualStyleBackColor = true;
            _deleteSelectedGroup.Click += OnClickDeleteButton;
            resources.ApplyResources(_splitGroupButton, "_splitGroupButton");
            _splitGroupButton.Name = "_splitGroupButton";
            _splitGroupButton.UseVisualStyleBackColor = true;
            _splitGroupButton.Click += OnSplitGroupsButtonClick;
            resources.ApplyResources(_deleteNoDataPeriodsButton, "_deleteNoDataPeriodsButton");
            _deleteNoDataPeriodsButton.Name = "_deleteNoDataPeriodsButton";
            _deleteNoDataPeriodsButton.UseVisualStyleBackColor = true;
            _deleteNoDataPeriodsButton.Click += OnDeleteNoDataPeriodsButtonClick;
            resources.ApplyResources(_restoreDefaultsButton, "_restoreDefaultsButton");
            _restoreDefaultsButton.Name = "_restoreDefaultsButton";
            _restoreDefaultsButton.UseVisualStyleBackColor = true;
            _restoreDefaultsButton.Click += _clearPeriodsButton_Click;
            resources.ApplyResources(_cancelButton, "_cancelButton");
            _cancelButton.Name = "_cancelButton";
            _cancelButton.UseVisualStyleBackColor = true;
            _cancelButton.Click += _cancelButton_Click;
            resources.ApplyResources(_okButton, "_okButton");
            _okButton.Name = "_okButton";
            _okButton.UseVisualStyleBackColor = true;
            _okButton.Click += _okButton_Click;
            resources.ApplyResources(_timeAxisPanel, "_timeAxisPanel");
            _timeAxisPanel.Name = "_timeAxisPanel";
            _timeAxisPanel.Paint += _timeAxisPanel_Paint;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.WhiteSmoke;
            Controls.Add(_contentPanel);
            Controls.Add(_signalPanel);
            Controls.Add(_formattingPanel);
            Controls.Add(panel1);
            Controls.Add(_timeAxisPanel);
            Name = "RecordingPeriodsControl";
            _formattingPanel.ResumeLayout(false);
            _formattingPanel.PerformLayout();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            flowLayoutPanel2.ResumeLayout(false);
            flowLayoutPanel2.PerformLayout();
            ResumeLayout(false);
        }
    }
}
