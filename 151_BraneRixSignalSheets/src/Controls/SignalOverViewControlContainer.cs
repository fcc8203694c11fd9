/*
 * Hosts a vertical stack of overview views (signal, spectrogram and hypnogram controls) kept in
 * _controls, whose order is the top-to-bottom layout order, and draws a time axis for the current
 * _period. The right-click menu is rebuilt on every opening from the recording's signals, the
 * event groups and a spectrogram entry. Clicking an entry toggles a view in or out, and views
 * added from the menu go on top. While a recording runs, a one-second timer widens _period in
 * steps and makes the views take in new data. The Properties bag saves and restores the stack
 * through per-view ids.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Linq;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.CommonStrings;
using BraneRix.UI.Core;
using BraneRix.UI.Forms.Controls;
using Font = System.Drawing.Font;
using BraneRix.TrendViews;
using MenuDividerItem = BraneRix.UI.Forms.MenuDividerItem;

namespace BraneRix.SignalSheets.Controls
{
    public class SignalOverViewControlContainer : UserControl, IOverviewParent
    {
        /// <summary>
        /// Hosted views in top-to-bottom order: OnLayout stacks them in this order, and the menu
        /// code treats index 0 as the top. Each entry is also a child control, and every entry is
        /// cast to IOverviewControl when menus or Properties are built.
        /// </summary>
        private readonly List<Control> _controls = new List<Control>();
        private readonly ContextMenuStrip _contextMenu;
        private ISignalSheet _sheet;
        /// <summary>
        /// The view found under the cursor when the menu last opened; the colour and move items act
        /// on it.
        /// </summary>
        private Control _selectedControl;
        private Timer _timer;
        /// <summary>
        /// The time window shown on the axis and handed to the views; during recording,
        /// UpdatePeriod replaces it with a longer one.
        /// </summary>
        private Period _period;
        /// <summary>
        /// Window length in minutes, grown by UpdatePeriod; it starts at 5 to match the five-minute
        /// window set when a recording is active at construction.
        /// </summary>
        private int _screenLength = 5;

        public SignalOverViewControlContainer(ISignalSheet signalSheet)
        {
            SetStyle(ControlStyles.Selectable, false);
            SetStyle(ControlStyles.ResizeRedraw, true);
            DoubleBuffered = true;

            _sheet = signalSheet;
            Width = 250;

            _contextMenu = new ContextMenuStrip();
            _contextMenu.Opening += OnContextMenuOpening;
            ContextMenuStrip = _contextMenu;
            // A placeholder so the strip is not empty on the first right-click, because an empty
            // ContextMenuStrip raises Opening already cancelled. OnContextMenuOpening clears it
            // and builds the real items.
            _contextMenu.Items.Add("tmp");

            BackColor = Color.White;

            Text = Strings.SignalOverview;

            // A WinForms timer, so ticks run on the UI thread and can touch controls directly. It
            // is not started here; a recording status change or adding an online signal starts it.
            _timer = new Timer();
            _timer.Interval = 1000;
            _timer.Tick += _timer_Tick;

            if (_sheet != null)
            {
                // While recording, the window starts at the recording start and spans five
                // minutes. The workspace events are subscribed only in this case.
                if (_sheet.Workspace.Recording.Signals.IsRecording)
                {
                    _period = new Period(_sheet.Workspace.Recording.StartTime, _sheet.Workspace.Recording.StartTime.AddMinutes(5));
                    _sheet.Workspace.RecordingStatusChanged += Workspace_RecordingStatusChanged;
                    _sheet.Workspace.Closing += Workspace_Closing;
                }
                else _period = _sheet.Workspace.Periods.Active;
            }
        }

        /// <summary>
        /// Stops and releases the timer when the workspace closes, so no further ticks refresh
        /// views of the closing workspace.
        /// </summary>
        private void Workspace_Closing(object sender, WorkspaceArgs e)
        {
            if (_timer != null)
            {
                _timer.Stop();
                _timer.Dispose();
                _timer = null;
            }
        }

        /// <summary>
        /// Detaches the recording handler so the workspace no longer calls into this control once
        /// it is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_sheet != null && _sheet.Workspace != null)
                {
                    _sheet.Workspace.RecordingStatusChanged -= Workspace_RecordingStatusChanged;
                }
            }
            base.Dispose(disposing);
        }

        private void Workspace_RecordingStatusChanged(object sender, EventArgs e)
        {
            // While recording the timer is started, or kept running if it already runs; otherwise
            // it is stopped.
            if (_sheet != null && _sheet.Workspace != null && _sheet.Workspace.Recording != null && _sheet.Workspace.Recording.Signals != null && _sheet.Workspace.Recording.Signals.IsRecording)
            {
                _timer.Start();
            }
            else _timer.Stop();
        }

        private void _timer_Tick(object sender, EventArgs e)
        {
            UpdatePeriod();
            RefreshControls();
        }

        /// <summary>
        /// Signal views reload only the polygon cache parts flagged IsPartialPart and leave other
        /// parts as they are. Spectrogram and hypnogram views are just invalidated so they repaint.
        /// </summary>
        private void RefreshControls()
        {
            _controls.OfType<SignalViewControl>().ToList().ForEach(a =>
            {
                foreach (var c in a.PolygonCache.Parts)
                {
                    if (c.IsPartialPart) a.PolygonCache.UpdatePartWithNewData(c);
                }
            });
            _controls.OfType<SpectrogramViewControl>().ToList().ForEach(a => a.Invalidate());
            _controls.OfType<HypnogramControl>().ToList().ForEach(a => a.Invalidate());
        }

        /// <summary>
        /// Grows the window by one step once the time since its start exceeds the current length:
        /// by 5 minutes up to 60, then by 60. For example, after 5 minutes the length becomes 10;
        /// from 55 it becomes 60, then 120, then 180. Each call takes one step only, so a large gap
        /// is caught up over several ticks. The start never moves, and Invalidate lets OnPaint
        /// redraw the axis and pass the new window to the signal views.
        /// </summary>
        private void UpdatePeriod()
        {
            if ((DateTime.Now - _period.From).TotalMinutes > _screenLength)
            {
                if (_screenLength < 60) _screenLength += 5;
                else _screenLength += 60;
                _period = new Period(_period.From, _period.From.AddMinutes(_screenLength));
                Invalidate();
            }
        }

        private void OnContextMenuOpening(object sender, CancelEventArgs e)
        {
            // The last view under the cursor wins; if none is under it, the previous selection is
            // kept while it is still in the stack.
            if (_selectedControl != null && !_controls.Contains(_selectedControl)) _selectedControl = null;
            // Cursor.Position is in screen coordinates, so it is converted to each view's client
            // space. There is no break, so when views overlap the last one in list order wins.
            foreach (var c in _controls)
            {
                var rc = c.PointToClient(Cursor.Position);
                if (c.ClientRectangle.Contains(rc))
                {
                    _selectedControl = c;
                }
            }
            // All items are replaced, including the placeholder and any earlier build, and
            // handlers go onto the fresh items. Check marks are therefore recomputed on every
            // opening.
            _contextMenu.Items.Clear();

            var items = new List<ToolStripItem>();
            AddSignalsToMenu(items);
            AddMarkerGroupsToMenu(items);
            AddSpectogramItem(items);

            // With a selected view, its own commands go at the top level and the add/remove
            // entries move into a View submenu. Without one, the entries make up the whole menu.
            if (_selectedControl != null)
            {
                bool addColorPicker = false;

                // The picker is offered for a SignalViewControl, while OnPickerColorSelected
                // applies the colour only to a SignalOverviewControl.
                if (_selectedControl is SignalViewControl)
                {
                    var item = new ToolStripColorPicker1();
                    item.Text = Strings.SignalColor;
                    _contextMenu.Items.Add(item);
                    item.ColorSelected += OnPickerColorSelected;
                    addColorPicker = true;
                }

                // Move up is offered unless the view is already first, and move down unless it is
                // last. For example, with three views the one at index 0 gets only move down, and
                // the middle one gets both.
                if(_selectedControl != null && _controls.IndexOf(_selectedControl) > 0)
                {
                    var moveViewUp = new ToolStripMenuItem(Strings.MoveViewUp);
                    _contextMenu.Items.Add(moveViewUp);
                    moveViewUp.Click += OnMoveViewUp;
                }

                if (_selectedControl != null && _controls.IndexOf(_selectedControl) < _controls.Count - 1)
                {
                    var moveViewDown = new ToolStripMenuItem(Strings.MoveViewDown);
                    moveViewDown.Click += OnMoveViewDown;
                    _contextMenu.Items.Add(moveViewDown);
                }

                // The separator is added only when the picker was, and it sits after the move
                // items, before the View submenu.
                if (addColorPicker) _contextMenu.Items.Add(new ToolStripSeparator());

                var viewItem = new ToolStripMenuItem(Strings.View);
                viewItem.DropDownItems.AddRange(items.ToArray());

                _contextMenu.Items.Add(viewItem);
            }
            else
            {
                _contextMenu.Items.AddRange(items.ToArray());
            }
        }

        /// <summary>
        /// AddSpectogramControl toggles, so this click removes an existing spectrogram or adds one
        /// on top. PerformLayout then recomputes every view's height.
        /// </summary>
        private void OnAddSpectogramClick(object sender, EventArgs e)
        {
            AddSpectogramControl();
            PerformLayout();
        }

        private void OnAddHypnogramClick(object sender, EventArgs e)
        {
            AddHypnogramControl();
            PerformLayout();
        }

        /// <summary>
        /// Removing the view and re-inserting it at index - 1 swaps it with its upper neighbour:
        /// [A, B, C] with C selected becomes [A, B], then [A, C, B]. This needs index &gt; 0, which
        /// the menu ensures.
        /// </summary>
        private void OnMoveViewUp(object sender, EventArgs e)
        {
            var index = _controls.IndexOf(_selectedControl);

            _controls.Remove(_selectedControl);
            _controls.Insert(index - 1, _selectedControl);

            PerformLayout();
        }

        /// <summary>
        /// Mirrors move up: [A, B, C] with A selected becomes [B, C], then [B, A, C]. This needs
        /// the view not to be last, which the menu ensures.
        /// </summary>
        private void OnMoveViewDown(object sender, EventArgs e)
        {
            var index = _controls.IndexOf(_selectedControl);

            _controls.Remove(_selectedControl);
            _controls.Insert(index + 1, _selectedControl);

            PerformLayout();
        }

        /// <summary>
        /// Closes the whole menu once a colour is chosen. The colour then goes to the selected
        /// view, which Refresh repaints at once.
        /// </summary>
        private void OnPickerColorSelected(object sender, EventArgs e)
        {
            _contextMenu.Close();

            var picker = sender as ToolStripColorPicker1;

            if (_selectedControl != null && _selectedControl is SignalOverviewControl)
            {
                ((SignalOverviewControl)_selectedControl).SignalColor = picker.SelectedColor;
                _selectedControl.Refresh();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // With no views, a centred hint is drawn in the client area minus a 20-pixel strip at
            // the bottom.
            if (_controls.Count == 0)
            {
                var format = new StringFormat(StringFormat.GenericTypographic)
                {
                    Alignment = StringAlignment.Center,
                    LineAlignment = StringAlignment.Center
                };

                using (var font = new Font("Tahoma", 12, FontStyle.Bold))
                {
                    var rc = ClientRectangle;
                    rc.Height -= 20;
                    e.Graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
                    e.Graphics.DrawString(Strings.RightClickToAddSignal, font, SystemBrushes.GrayText, rc, format);
                }

                format.Dispose();
            }

            // The axis area starts 25 pixels in from the left. With views it ends at the last
            // view's bottom; without views it stops 20 pixels above the control's bottom.
            var crc = ClientRectangle;
            var trc = new Rectangle(crc.X + 25, 0, crc.Width - 25, crc.Bottom - 20);

            if (_controls.Count > 0)
            {
                trc.Height = _controls[_controls.Count - 1].Bottom - trc.Top;
            }

            using (var font = new Font("Tahoma", 6))
            {
                // Each paint pushes the current window into the signal views. This is how a window
                // widened by UpdatePeriod reaches them after Invalidate.
                _controls.OfType<SignalViewControl>().ToList().ForEach(a =>
                    {
                        a.Period = _period;
                    });

                // The axis range, start and span all come from the same window, so its ticks
                // follow _period.
                var axis = new TimeAxis();
                axis.SetMinMax(_period.From, _period.To);
                axis.SetAxisWidth(trc.Width, false);
                axis.Low = _period.From;
                axis.WindowSpan = _period.Duration;
                axis.DrawTicks(e.Graphics, trc, font, BackColor, false, true);

                if (_controls.Count == 0)
                {
                    e.Graphics.DrawLine(Pens.Gainsboro, trc.Left, trc.Bottom, trc.Right, trc.Bottom);
                    e.Graphics.DrawLine(Pens.Gainsboro, trc.Left, trc.Bottom, trc.Left, trc.Top);
                }
            }
        }

        /// <summary>
        /// Sorts the recording's signals into three menu sections by source type. Analysis,
        /// Ensemble and ReportSignal go under Signals, Signal goes under ParameterSignals, and
        /// Statistics, Dictionary and Derived go under DerivedSignals. Other source types get no
        /// entry, an empty section gets no header, and each section is ordered by label.
        /// </summary>
        private void AddSignalsToMenu(List<ToolStripItem> items)
        {
            var availableSignals = new List<ISignal>();
            var parameterSignals = new List<ISignal>();
            var calculatedSignals = new List<ISignal>();

            foreach (var signal in _sheet.Workspace.Recording.Signals)
            {
                switch (signal.Info.SourceType)
                {
                    case SourceType.Signal:
                        parameterSignals.Add(signal);
                        break;
                    case SourceType.Analysis:
                    case SourceType.Ensemble:
                    case SourceType.ReportSignal:
                        availableSignals.Add(signal);
                        break;
                    case SourceType.Statistics:
                    case SourceType.Dictionary:
                    case SourceType.Derived:
                        calculatedSignals.Add(signal);
                        break;
                }

            }

            if (availableSignals.Count > 0)
            {
                items.Add(new MenuDividerItem(Strings.Signals));

                foreach (var signal in availableSignals.OrderBy(a => a.Info.Label))
                {
                    AddSignalToMenu(items, signal);
                }
            }

            if (parameterSignals.Count > 0)
            {
                items.Add(new MenuDividerItem(Strings.ParameterSignals));

                foreach (var signal in parameterSignals.OrderBy(a => a.Info.Label))
                {
                    AddSignalToMenu(items, signal);
                }
            }

            if (calculatedSignals.Count > 0)
            {
                items.Add(new MenuDividerItem(Strings.DerivedSignals));

                foreach (var signal in calculatedSignals.OrderBy(a => a.Info.Label))
                {
                    AddSignalToMenu(items, signal);
                }
            }
        }

        /// <summary>
        /// The Event Groups header is added even when no group qualifies. Only groups with scoring
        /// events get an entry, labelled by Label or by Name when Label is empty. An entry is
        /// checked when a view's DataType equals the group's ToString text.
        /// </summary>
        private void AddMarkerGroupsToMenu(List<ToolStripItem> items)
        {
            items.Add(new MenuDividerItem("Event Groups"));

            foreach(var group in _sheet.Workspace.Application.Events.Groups)
            {
                if(group.HasScoringEvents)
                {
                    var label = group.Label;
                    if (string.IsNullOrEmpty(label)) label = group.Name;

                    var item = new ToolStripMenuItem(label, null)
                    {
                        Tag = group
                    };

                    item.Click += OnAddMarkerGroupControl;

                    foreach(var control in _controls)
                    {
                        if(((IOverviewControl)control).DataType == group.ToString())
                        {
                            item.Checked = true;
                            break;
                        }
                    }

                    items.Add(item);
                }
            }
        }

        /// <summary>
        /// A single Spectrogram entry, checked when any hosted view is a SpectrogramViewControl;
        /// clicking it toggles that view.
        /// </summary>
        private void AddSpectogramItem(List<ToolStripItem> items)
        {
            items.Add(new MenuDividerItem("Other"));

            ToolStripMenuItem item = new ToolStripMenuItem(Strings.Spectrogram);

            foreach (var control in _controls)
            {
                if ((IOverviewControl)control is SpectrogramViewControl)
                {
                    item.Checked = true;
                    break;
                }
            }

            item.Click += OnAddSpectogramClick;

            items.Add(item);
        }

        /// <summary>
        /// Makes the view a child and records it in _controls. An index outside 0..Count, such as
        /// -1 or Count + 1, appends; Count itself also puts the view last. A null view is ignored.
        /// </summary>
        private void InsertControl(Control control, int index)
        {
            if (control == null) return;

            control.Parent = this;

            if (index < 0 || index > _controls.Count) _controls.Add(control);
            else _controls.Insert(index, control);
        }

        /// <summary>
        /// Toggles by the entry's check mark. Unchecking removes and disposes the first
        /// HypnogramControl in the list; the break is needed because the list has just changed
        /// inside its own foreach. Checking adds a new hypnogram on top.
        /// </summary>
        private void OnAddMarkerGroupControl(object sender, EventArgs e)
        {
            var sm = sender as ToolStripMenuItem;

            if(sm != null)
            {
                if(sm.Checked)
                {
                    sm.Checked = false;

                    foreach (var control in _controls)
                    {
                        var yax = control as HypnogramControl;
                        if (yax != null)
                        {
                            _controls.Remove(yax);
                            yax.Parent = null;
                            yax.Dispose();
                            break;
                        }
                    }
                }
                else
                {
                    sm.Checked = true;
                    AddHypnogramControl();
                }

                PerformLayout();
            }
        }

        /// <summary>
        /// The new GUID tag is the id under which Properties saves this view. The view starts on
        /// the current window and gets no menu of its own, so a right-click on it reaches this
        /// container's menu, which hit-tests the views.
        /// </summary>
        private HypnogramControl CreateHypnogramControl()
        {
            HypnogramControl hypnogram = new HypnogramControl
            {
                Tag = Guid.NewGuid().ToString(),
                Padding = 2
            };

            hypnogram.Initialize(_sheet, true, false);
            hypnogram.ShowTimeAxis = false;
            hypnogram.Anchor = AnchorStyles.None;
            hypnogram.SetPeriod(_period.From, _period.To);
            hypnogram.OverviewParent = this;
            hypnogram.ContextMenuStrip = null;
            hypnogram.DrawNightIndicator = false;

            return hypnogram;
        }

        private HypnogramControl AddHypnogramControl()
        {
            HypnogramControl hypnogram = CreateHypnogramControl();

            InsertControl(hypnogram, 0);
            hypnogram.BringToFront();

            return hypnogram;
        }

        /// <summary>
        /// Set up like the hypnogram: a GUID id for Properties, the current window, and no border,
        /// axis or menu of its own.
        /// </summary>
        private SpectrogramViewControl CreateSpectogramControl()
        {
            var view = new SpectrogramViewControl();
            view.Initialize(_sheet);

            view.Tag = Guid.NewGuid().ToString();
            view.Padding = 2;
            view.DrawBorder = false;
            view.ShowTimeAxis = false;
            view.Anchor = AnchorStyles.None;
            view.OverviewParent = this;
            view.ContextMenuStrip = null;
            view.Period = _period;

            return view;
        }

        /// <summary>
        /// Toggles the spectrogram. An existing one is removed, detached and disposed, and null is
        /// returned at once, which also leaves the foreach right after the list changed. Otherwise
        /// a new one goes on top.
        /// </summary>
        private SpectrogramViewControl AddSpectogramControl()
        {
            foreach (var control in _controls)
            {
                if (control as SpectrogramViewControl != null)
                {
                    _controls.Remove(control);
                    control.Parent = null;
                    control.Dispose();
                    return null;
                }
            }

            var view = CreateSpectogramControl();

            InsertControl(view, 0);
            view.BringToFront();

            return view;
        }

        /// <summary>
        /// The entry is checked when a hosted view's DataType equals the ToString text of the
        /// signal's type. OnAddNewSignalToSheetFromMenu reads the signal back from Tag.
        /// </summary>
        private void AddSignalToMenu(List<ToolStripItem> items, ISignal signal)
        {
            var item = new ToolStripMenuItem(signal.Info.Label)
            {
                Text = signal.Info.Label,
                Image = null,
            };

            foreach (var control in _controls)
            {
                if (((IOverviewControl)control).DataType == signal.Info.Type.ToString())
                {
                    item.Checked = true;
                    break;
                }
            }

            item.Tag = signal;
            item.Click += OnAddNewSignalToSheetFromMenu;

            items.Add(item);
        }

        private void OnAddNewSignalToSheetFromMenu(object sender, EventArgs e)
        {
            var mi = sender as ToolStripMenuItem;

            if (mi != null)
            {
                var signal = mi.Tag as ISignal;

                if (signal != null)
                {
                    // Choosing an online signal starts the live refresh even when no recording
                    // status change has started it.
                    if(signal.IsOnline && !_timer.Enabled)
                    {
                        _timer.Start();
                    }

                    if (!mi.Checked) AddSignal(signal);
                    else
                    {
                        // Unchecking searches the signal views in list order, and each view
                        // visited gets the current window. The first view whose Signal matches
                        // drops the signal and is removed and disposed. Returning right away stops
                        // the foreach over the changed list.
                        foreach (var control in _controls)
                        {
                            var selectedControl = control as SignalOverviewControl;

                            if (selectedControl != null)
                            {
                                selectedControl.Period = _period;

                                if (selectedControl.Signal.IsMatch(signal))
                                {
                                    selectedControl.Remove(signal);

                                    _controls.Remove(selectedControl);
                                    selectedControl.Parent = null;
                                    selectedControl.Dispose();
                                    return;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gives every view the full width and an equal height, stacked from top 0. Height is
        /// (Height - 15) / Count - (Count - spacing) in integer arithmetic. For example, Height 415
        /// with 4 views gives 400 / 4 - 4 = 96, so the tops are 0, 96, 192 and 288, and the last
        /// view ends at 384.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);

            if (_controls.Count > 0)
            {
                var spacing = 0;
                var bottomControlSpace = 15;

                // Add some space to make last control visible
                var height = (Height - bottomControlSpace) / _controls.Count - (_controls.Count - spacing);
                var top = 0;

                foreach (var control in _controls)
                {
                    var rc = new Rectangle(0, top, Width, height);
                    control.Bounds = rc;

                    top += height + spacing;
                }
            }
        }
        /// <summary>
        /// Each signal view gets a GUID id for Properties and shows its content label and value
        /// grid but no x axis. OnLayout sets its bounds.
        /// </summary>
        private SignalOverviewControl CreateSignalControl()
        {
            var signalOverview = new SignalOverviewControl();
            signalOverview.Initialize(_sheet);

            signalOverview.Tag = Guid.NewGuid().ToString();
            signalOverview.OverviewParent = this;
            signalOverview.DrawBorder = false;
            signalOverview.ShowContentLabel = true;
            signalOverview.ShowValueAxisGrid = true;
            signalOverview.Padding = 2;
            signalOverview.ShowXAxis = false;
            signalOverview.Dock = _controls.Count == 0 ? DockStyle.Fill : DockStyle.Top;
            signalOverview.Anchor = AnchorStyles.None;

            return signalOverview;
        }
        private SignalOverviewControl AddSignal(ISignal signal)
        {
            SignalOverviewControl signalOverview = CreateSignalControl();

            InsertControl(signalOverview, 0);

            if (signal != null) signalOverview.Add(signal);

            PerformLayout();

            return signalOverview;
        }

        /// <summary>
        /// Switches to another sheet. Of the hosted views, only signal overview and hypnogram views
        /// are told; spectrograms keep their current sheet.
        /// </summary>
        public void SetSignalSheet(ISignalSheet sheet)
        {
            _sheet = sheet;

            foreach (var control in _controls)
            {
                var overviewControl = control as SignalOverviewControl;
                if (overviewControl != null) overviewControl.SetSignalSheet(sheet);

                var hypnogramControl = control as HypnogramControl;
                if (hypnogramControl != null) hypnogramControl.SetSignalSheet(sheet);
            }
        }

        /// <summary>
        /// Saves each view's own bag under the prefix Tag + "-", plus Ids (the tags joined with ';'
        /// in list order) and ViewCount. For example, views tagged g1 and g2 give Ids "g1;g2" and
        /// ViewCount "2".
        /// </summary>
        public PropertyBag Properties
        {
            get
            {
                var bag = new PropertyBag();
                var ids = string.Empty;

                foreach (var control in _controls)
                {
                    var overviewControl = (IOverviewControl)control;
                    bag.Add(control.Tag + "-", overviewControl.Properties);

                    if (ids.Length > 0) ids += ";";
                    ids += control.Tag;
                }

                bag["Ids"] = ids;
                bag["ViewCount"] = _controls.Count.ToString();
                return bag;
            }
            set
            {
                // A bag without ViewCount is ignored. Otherwise the first ViewCount ids are read,
                // so Ids needs at least that many entries. The value at id + "-Type" picks the
                // view type, and an unknown or missing type skips that id. Each view keeps the
                // saved id as its tag, so a later save reuses it. Views already present are kept.
                if (!value.ValueExists("ViewCount")) return;

                var ids = value["Ids"].ToString().Split(';');

                for (int i = int.Parse((string)value["ViewCount"]), x = 0; x < i; x++)
                {
                    var id = ids[x];
                    var name = id + "-Type";

                    if(value.ValueExists(name))
                    {
                        var tp = value[name].ToString();

                        switch(tp)
                        {
                            case "Spectogram":
                                var spectogram = CreateSpectogramControl();
                                spectogram.Tag = id;
                                InsertControl(spectogram, x);
                                spectogram.Properties = value.GetBag(id + "-");
                                break;
                            case "Hypnogram":
                                var hypnogram = CreateHypnogramControl();
                                hypnogram.Tag = id;
                                InsertControl(hypnogram, x);
                                hypnogram.Properties = value.GetBag(id + "-");
                                break;
                            case "Signal":
                                var signalOverview = CreateSignalControl();
                                signalOverview.Tag = id;
                                InsertControl(signalOverview, x);
                                signalOverview.Properties = value.GetBag(id + "-");
                                break;
                        }
                    }
                }

                PerformLayout();
            }
        }

        /// <summary>
        /// Builds the title from the views' texts joined by commas; for example, views titled A and
        /// B add " - A,B" after the SignalOverview text.
        /// </summary>
        public void NotifyTitleChanged()
        {
            var subTitle = string.Empty;

            foreach (var control in _controls)
            {
                subTitle += control.Text + ",";
            }

            Text = Strings.SignalOverview + " - " + subTitle.TrimEnd(',');
        }
    }
}
