/*
 * A chart control that plots one signal over the active period and shades the sheet's currently
 * visible time window on top of it. Initialize must run after construction: it subscribes to the
 * sheet's delayed time-axis change, sets up the context menu and sets the y-axis defaults. The
 * menu is rebuilt from the recording's signals each time it opens, and clicking an unchecked entry
 * adds that signal and resets the y-axis to its sampled range. A left click recentres the sheet's
 * time axis on the clicked date, and dragging on the y-axis scale stretches its low or high end.
 * The Properties bag saves the signal description and y-axis range so a later assignment can look
 * the signal up and restore the range.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel.Extensions;
using BraneRix.UI.Forms;
using BraneRix.UI.Forms.Controls;
using Strings = BraneRix.CommonStrings.Strings;
using BraneRix.UI.Core;

namespace BraneRix.SignalSheets.Controls
{

    public class SignalOverviewControl : SignalViewControl, IOverviewControl
    {
        #region Private Members
        /// <summary>
        /// The sheet whose time axis this control follows. SetSignalSheet swaps it and Dispose
        /// clears it.
        /// </summary>
        ISignalSheet _signalSheet;
        ContextMenuStrip _contextMenu;
        /// <summary>
        /// The selection rectangle from the last paint. OnDelayedAxisTimeChanged uses it to
        /// invalidate the area where the old selection was drawn.
        /// </summary>
        Rectangle _selectionBounds;
        /// <summary>
        /// The y-axis value under the pointer at mouse down. StretchAxis uses it as the fixed
        /// anchor while the mouse is captured.
        /// </summary>
        double _mouseYValue;
        /// <summary>
        /// The end of the y-axis a drag moves. A press in the lower half of the scale picks
        /// LowValue and a press in the upper half picks HighValue.
        /// </summary>
        EAxisPosition _axisPosition;
        PropertyBag _properties;
        #endregion
        #region Constructors
        public SignalOverviewControl()
        {
        }

        /// <summary>
        /// Hooks the control to the sheet; callers construct it first.
        /// </summary>
        public virtual void Initialize(ISignalSheet signalSheet)
        {
            AsynchMode = true;
            _properties = new PropertyBag();
            _signalSheet = signalSheet;
            _contextMenu = new ContextMenuStrip();

            //hook events
            _signalSheet.TimeAxis.DelayedAxisTimeChanged += new EventHandler<AxisTimeArgs>(OnDelayedAxisTimeChanged);
            _contextMenu.Opening += new System.ComponentModel.CancelEventHandler(ContextMenu_Opening);

            ContextMenuStrip = _contextMenu;
            // A drop-down with no items opens already cancelled, so this placeholder lets the
            // first Opening go through. ContextMenu_Opening then replaces it with the signal list.
            _contextMenu.Items.Add("...");

            //initialize axis and line
            YAxis.SetLowHigh(0, 130);
            YAxis.LockAxis = false;
            SignalColor = Color.LightSlateGray;
            Text = Strings.SignalOverview;
            BackColor = Color.White;
            // This period bounds the range that Add passes to GetSampledMinMax.
            Period = signalSheet.Workspace.Periods.Active;

        }
        #endregion
        #region Public Properties
        //overrides if no signal is present
        protected override string NoSignalString
        {
            get { return Strings.RightClickToAddSignal; }
        }

        //returns the selection bounds withint the client area
        public Rectangle SelectionBounds
        {
            get
            {
                Rectangle bounds = ViewBounds;

                // The sheet's Low and High are mapped to pixels measured from XAxis.Low, then
                // shifted by the view's left edge. For example, Low at 200 px, High at 260 px,
                // XAxis.Low at 0 px and bounds.X of 40 give x1 = 240 and x2 = 300.
                float x1 = XAxis.DateToPixel(_signalSheet.TimeAxis.Low) + bounds.X -
                    XAxis.DateToPixel(XAxis.Low),

                    x2 = XAxis.DateToPixel(_signalSheet.TimeAxis.High) + bounds.X -
                        XAxis.DateToPixel(XAxis.Low);

                // The rectangle reaches one pixel above and one pixel below the view.
                RectangleF rect = new RectangleF(x1, bounds.Y - 1, x2 - x1, bounds.Height + 2);

                // A window narrower than one pixel still draws as a one-pixel strip.
                rect.Width = Math.Max(1, rect.Width);

                return Rectangle.Truncate(rect);
            }
        }


        /// <summary>
        /// Gets or sets the properties
        /// </summary>
        public virtual PropertyBag Properties
        {
            get
            {
                // A new bag is built on every read. It stays empty while no signal is shown.
                PropertyBag bag = new PropertyBag();
                if (Signal != null)
                {
                    bag["Type"] = "Signal";
                    bag["Signal"] = Signal.GetDescription();
                    bag["YAxisLow"] = YAxis.Low;
                    bag["YAxisHigh"] = YAxis.High;
                }

                return bag;
            }
            set
            {
                // Without a "Signal" key the setter changes nothing, not even the y-axis range.
                if (value != null && value.ValueExists("Signal"))
                {
                    string name = (string)value["Signal"];
                    // If the stored name is not found, no signal is added, but the saved range
                    // below is still applied.
                    ISignal sig = _signalSheet.Workspace.Recording.Signals[name];

                    if (sig != null)
                        Add(sig);

                    // If an axis value is missing or is not a double, the cast throws and the
                    // exception is swallowed. The range that Add chose then stays in place.
                    try
                    {
                        double yl = (double)value["YAxisLow"];
                        double yh = (double)value["YAxisHigh"];

                        YAxis.SetLowHigh(yl, yh);
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Follows another sheet.
        /// </summary>
        public void SetSignalSheet(ISignalSheet signalSheet)
        {
            // a closing sheet hands its tool views none (the control keeps its sheet until disposed, which unhooks it)
            if (signalSheet == null || _signalSheet == null)
                return;
            // The handler is unhooked before the swap so the old sheet's time changes no longer
            // repaint this view.
            _signalSheet.TimeAxis.DelayedAxisTimeChanged -= OnDelayedAxisTimeChanged;
            _signalSheet = signalSheet;
            _signalSheet.TimeAxis.DelayedAxisTimeChanged += OnDelayedAxisTimeChanged;
            Period = signalSheet.Workspace.Periods.Active;
        }

        /// <summary>
        /// Set by the overview container, which stacks these views over one time axis.
        /// </summary>
        public bool IsPartOfOverview { get; set; }

        public IOverviewParent OverviewParent { get; set; }

        public bool ShowTimeAxis
        {
            get { return ShowXAxis; }
            set { ShowXAxis = value; }
        }

        /// <summary>
        /// The overview's data kind; the container matches it against a signal's type.
        /// </summary>
        public virtual string DataType
        {
            get { return Signal == null ? null : Signal.Info.Type.ToString(); }
        }

        #endregion

        #region Overrides

        protected override void Dispose(bool disposing)
        {
            // Removing a newly built delegate works because delegates for the same target and
            // method compare equal.
            _signalSheet.TimeAxis.DelayedAxisTimeChanged -= new EventHandler<AxisTimeArgs>(OnDelayedAxisTimeChanged);
            _signalSheet = null;
            base.Dispose(disposing);
        }
        
        //draw the selection on every repaint
        protected override void OnDrawContent(Graphics canvas, Rectangle bounds)
        {
            // The shading is painted before the base content so the signal line is drawn over it.
            DrawSelection(canvas);

            base.OnDrawContent(canvas, bounds);
        }

        /// <summary>
        /// Shades the sheet's visible time window.
        /// </summary>
        protected void DrawSelection(Graphics canvas)
        {
            Rectangle selection = SelectionBounds;

            // This rectangle is kept so the next time change can invalidate exactly the old area.
            _selectionBounds = selection;

            //paint the selection bounds (within the client autoscroll adjusted)
            using (Brush brush =
                new SolidBrush(Color.FromArgb(13, SystemColors.Highlight)))
            {
                // The fill uses alpha 13 of 255, so it is a faint tint. The dashed border uses
                // alpha 150.
                canvas.FillRectangle(brush, selection);

                using (Pen pen =
                    new Pen(Color.FromArgb(150, SystemColors.Highlight)))
                {
                    pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                    canvas.DrawRectangle(pen, selection);
                }
            }
        }

        #region Mouse Events
        protected override void OnMouseMove(MouseEventArgs e)
        {
            Rectangle bounds = XAxisBounds;
            Rectangle yb = YAxisBounds;

            // Capture is set in OnMouseDown only over an unlocked y-axis. While it holds, each
            // move stretches the axis from the anchor value to the value under the pointer.
            if (Capture)
            {
                // Translate due to CaptionScale.
                int mouseY = e.Y - yb.Y;
                double yv = YAxis.PixelToValues(mouseY);

                YAxis.StretchAxis(_mouseYValue, yv, _axisPosition);

                // Refresh repaints at once, so the stretch follows the pointer.
                Refresh();
                return;
            }
            // The cursor is reset to the arrow on each move. A hand cursor shows only over an
            // unlocked y-axis, south in its lower half and north in its upper half.
            Cursor = Cursors.Arrow; 
            // Hand cursor it we are over the scales.
            if (!YAxis.LockAxis)
            {
                if (yb.Contains(new Point(e.X, e.Y)))
                    if (e.Y > yb.Y + yb.Height/2f)
                        Cursor = AxisCursors.AxisHandS;
                    else Cursor = AxisCursors.AxisHandN;
            }
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (e.X > ViewBounds.X)
                {
                    // The date from PixelToDate is shifted by the distance from XAxis.Min to
                    // XAxis.Low before it becomes the sheet's centre.
                    DateTime dt = XAxis.PixelToDate(e.X - ViewBounds.X);
                     
                        dt += XAxis.Low - XAxis.Min;

                    _signalSheet.TimeAxis.Center = dt;
                } 
            }

            // Double clicks skip the axis-grab logic.
            if (e.Clicks != 2)
            {
                Rectangle xb = XAxisBounds;
                Rectangle yb = YAxisBounds;
                Point mousePt = new Point(e.X, e.Y);

                // Capture is cleared on every other press. Only a press on an unlocked y-axis
                // captures the mouse.
                Capture = false;
                if (yb.Contains(mousePt) && !YAxis.LockAxis)
                {
                    Capture = true;

                    int mouseY = e.Y - yb.Y;
                    _mouseYValue = YAxis.PixelToValues(mouseY);
                    if (e.Y > yb.Y + yb.Height/2f)
                    {
                        Cursor = AxisCursors.AxisGrabS;
                        _axisPosition = EAxisPosition.LowValue;
                    } else
                    {
                        Cursor = AxisCursors.AxisGrabN;
                        _axisPosition = EAxisPosition.HighValue;
                    } 
                }
            }

            base.OnMouseDown(e);
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // Releasing capture here and on mouse up stops further moves from stretching the axis.
            Capture = false;
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            Capture = false;
            base.OnMouseUp(e);
        }
        #endregion

        protected override void YAxisChanged()
        {
            InvalidateDrawing();
        }

        #endregion

        #region Event Handlers

        private void OnDelayedAxisTimeChanged(object sender, AxisTimeArgs e)
        {
            Rectangle selection = _selectionBounds;
            // The rectangle is inflated by one pixel so the dashed border's right and bottom edges
            // are repainted too.
            selection.Inflate(1, 1);
            Invalidate(selection);

            //invalidate the new selection bounds
            selection = SelectionBounds;
            selection.Inflate(1, 1);

                // The overview's x-axis is centred on the sheet's centre, so it scrolls to keep
                // the shaded window in view.
                XAxis.Center = _signalSheet.TimeAxis.Center;

            Invalidate();
            // Update paints the invalidated area immediately instead of waiting for the message
            // queue.
            Update();
        }

        #endregion

        #region ContextMenu Handlers
        void ContextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The menu is cleared on every opening so it reflects the recording's current signals
            // and the current check mark.
            _contextMenu.Items.Clear();
            LoadSignalsMenu();
       }

        void LoadSignalsMenu()
        {
            ISignal sig;
            List<ISignal> signals = new List<ISignal>();
            List<ISignal> derivedSignals = new List<ISignal>();
            List<ISignal> parameterSignals = new List<ISignal>();
            // Load signals menu
            foreach (ISignal item in _signalSheet.Workspace.Recording.Signals)
            {
                sig = item;
                // Signals are sorted into three groups by source type. A source type not listed
                // here does not appear in the menu.
                switch (sig.Info.SourceType)
                {
                    case SourceType.ParameterSignal:
                        parameterSignals.Add(sig);
                        break;
                    case SourceType.AcquiredAscii:
                    case SourceType.AcquiredBdf:
                    case SourceType.Raw:
                        signals.Add(sig);
                        break;
                    case SourceType.DervivedEvents:
                    case SourceType.DerivedNumberSet:
                    case SourceType.DervivedBursts:
                        derivedSignals.Add(sig);
                        break;
                }
            }

            //signals
            if (signals.Count > 0)
            {
                _contextMenu.Items.Add(new MenuDividerItem(Strings.Signals));

                foreach (ISignal sig1 in signals)
                    AddSignalMenuItem(sig1);
            }

            if (parameterSignals.Count > 0)
            {
                _contextMenu.Items.Add(new MenuDividerItem(Strings.ParameterSignals));

                foreach (ISignal sig1 in parameterSignals)
                    AddSignalMenuItem(sig1);
            }

            //derived signals
            if (derivedSignals.Count > 0)
            {
                _contextMenu.Items.Add(new MenuDividerItem(Strings.DerviedSignals));

                foreach (ISignal sig1 in derivedSignals)
                    AddSignalMenuItem(sig1);
            }

            _contextMenu.Items.Add(new ToolStripSeparator());

        }

        void AddSignalMenuItem(ISignal sig)
        {
            ToolStripMenuItem tsmi = new ToolStripMenuItem(sig.Info.Label, null);
            // The entry for the signal currently shown gets a check mark.
            if (Signal.CompareTo(sig)== 0)
                tsmi.Checked = true;

            // The Tag carries the signal to SignalMenuItem_Click.
            tsmi.Tag = sig;
            tsmi.Click += new EventHandler(SignalMenuItem_Click);

            _contextMenu.Items.Add(tsmi);
        } 

        void SignalMenuItem_Click(object sender, EventArgs e)
        {
            if (sender is ToolStripMenuItem)
            {
                ToolStripMenuItem tsmi = sender as ToolStripMenuItem;

                if (tsmi.Tag is ISignal)
                {
                    ISignal sig = tsmi.Tag as ISignal;

                    // An unchecked entry adds its signal and a checked entry removes it.
                    if (!tsmi.Checked)
                        Add(sig);
                    else
                        Remove(sig);
                }
            }
        }

        #endregion

        #region Helpers


        /// <summary>
        /// Adds a signal to the control.
        /// </summary>
        /// <param name="signal"></param>
        public virtual void Add(ISignal signal)
        {
            //determine the sampled range of the signal within the period
            double min = 0;
            double max = 0;
            // The minimum and maximum are sampled only within the active period's From..To range.
            signal.GetSampledMinMax(Period.From, Period.To, out min, out max);

            Signal = signal;

            // The y-axis is unlocked and switched to automatic magnitude and decimals before the
            // sampled range is applied.
            YAxis.LockAxis = false;
            YAxisLabel = signal.Info.Label;
            YAxisUnit = signal.Info.Unit;

            YAxis.AutoMagnitude = true;
            YAxis.AutoDecimals = true;

            YAxis.SetLowHigh(min, max);

            Text = Strings.SignalOverview + ": " + Signal.Info.Label;
        }

        public void Remove(ISignal signal)
        {
        }

        #endregion
    }
}
