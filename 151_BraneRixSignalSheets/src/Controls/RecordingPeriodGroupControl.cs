/*
 * Implements a WinForms control that draws one row of recording periods against a shared ITimeAxis
 * and lets the user select, move and resize them with the mouse and step through them with Tab.
 * Each period is mapped to pixels by GetPeriodBounds, which OnPaint uses for drawing and
 * HitTestPeriod uses to find the period and edge zone under the pointer. A drag starts in
 * OnMouseDown, which snapshots the selected period and captures the mouse; OnMouseMove then edits
 * the selected period relative to that snapshot until OnMouseUp releases capture. The strip left
 * of XStart shows the group name, and Tab and Shift+Tab hand focus to sibling groups in the
 * parent's Controls collection when they run past either end. Edits and selection changes raise
 * DataChanged, and group selection changes raise GroupSelected and GroupUnselected.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;

namespace BraneRix.SignalSheets.Controls
{
    /// <summary>
    /// Represents a loosely-coupled set of periods which can be used as a group for
    /// display and editing on a time axis.
    /// </summary>
    [DesignTimeVisible(false)]
    public class RecordingPeriodGroupControl : UserControl
    {
        /// <summary>
        /// Axis that converts between dates and pixels; it must be set before painting or hit
        /// testing, since GetPeriodBounds calls it for every period.
        /// </summary>
        private ITimeAxis _timeAxis;
        /// <summary>
        /// Periods in the order they were added; selection, Tab order and hit testing all follow
        /// this list order.
        /// </summary>
        private List<RecordingPeriod> _periods;
        /// <summary>
        /// The period under the pointer and the period being selected or edited; the selected one
        /// is edited in place by drags.
        /// </summary>
        private RecordingPeriod _hoverPeriod, _selectedPeriod;

        /// <summary>
        /// Zone found by the last hit test made without mouse capture; it stays fixed during a drag
        /// and decides whether the drag moves, resizes left or resizes right.
        /// </summary>
        private RecordingPeriodGroupControl.HitPos _currentHitPos;
        /// <summary>
        /// Pointer position when the drag began; drag offsets are measured from it, not from the
        /// previous move.
        /// </summary>
        private PointF _trackingLocation;
        /// <summary>
        /// Copy of the selected period taken at mouse down, so each move is computed from the start
        /// state rather than adding up changes step by step.
        /// </summary>
        private RecordingPeriod _trackingPeriod;

        /// <summary>
        /// Left pixel offset where the time area begins, and its width; the area left of XStart
        /// holds the group name.
        /// </summary>
        private int _xStart, _xWidth;

        private bool _isSelected;
        /// <summary>
        /// EditLock stops drags from starting; DeleteLock stops DeleteSelectedPeriod.
        /// </summary>
        private bool _editLock, _deleteLock;

        private IContainer components;

        /// <summary>
        /// Where a point falls on a period: in the body, or within the thin zone at its left or
        /// right edge.
        /// </summary>
        private enum HitPos : int
        {
            None,
            Content,
            ResizeLeft,
            ResizeRight,
        }


        /// <summary>
        /// DataChanged fires on every drag step and on every assignment to the private
        /// SelectedPeriod, even when the value does not change.
        /// </summary>
        public event EventHandler DataChanged;
        public event EventHandler GroupSelected;
        public event EventHandler GroupUnselected;

        public RecordingPeriodGroupControl()
        {
            _editLock = false;
            _deleteLock = false;
            _currentHitPos = RecordingPeriodGroupControl.HitPos.None;
            _periods = new List<RecordingPeriod>();
            // The list is created before InitializeComponent so paint and hit testing never see a
            // null list; TabStop lets the control take focus by Tab, and double buffering avoids
            // flicker because every Refresh repaints the whole control.
            InitializeComponent();

            TabStop = true;
            DoubleBuffered = true;
        }


        public ITimeAxis TimeAxis
        {
            get { return _timeAxis; }
            set { _timeAxis = value; }
        }

        public void SetGroupName(string name)
        {

        }


        public bool EditLock
        {
            get { return _editLock; }
            set { _editLock = value; }
        }

        public bool DeleteLock
        {
            get { return _deleteLock; }
            set { _deleteLock = value; }
        }

        public void ClearPeriods()
        {
            _periods.Clear();
        }

        public void AddPeriod(RecordingPeriod period)
        {
            // The result of Clone is stored, not the argument itself; the new period goes last in
            // Tab order.
            _periods.Add(period.Clone());
        }

        /// <summary>
        /// The periods which have been created in the control, in reverse order of addition.
        /// </summary>
        public RecordingPeriod[] Periods
        {
            get
            {
                // Builds a new array on each call, so reordering or replacing its entries does not
                // touch the internal list.
                var listRecordingPeriods = new List<RecordingPeriod>();
                listRecordingPeriods.AddRange(_periods);
                listRecordingPeriods.Reverse();
                return listRecordingPeriods.ToArray();
            }
        }

        public int PeriodsCount => _periods.Count;
        /// <summary>
        /// Exposes the same period that the private SelectedPeriod property sets.
        /// </summary>
        public RecordingPeriod ActivePeriod => _selectedPeriod;

        
        /// <summary>
        /// Selecting raises GroupSelected, then selects the first period if none is selected;
        /// unselecting clears the selected period first, which raises DataChanged, and only then
        /// raises GroupUnselected. Setting the current value does nothing.
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (value != _isSelected)
                {
                    if (value)
                    {
                        _isSelected = true;
                        if (GroupSelected != null)
                            GroupSelected(this, EventArgs.Empty);
                        if (_selectedPeriod == null && _periods != null && _periods.Count > 0)
                            SelectedPeriod = _periods[0];

                        Refresh();
                    }
                    else
                    {
                        _isSelected = false;
                        SelectedPeriod = null;
                        if (GroupUnselected != null)
                            GroupUnselected(this, EventArgs.Empty);
                        Refresh();
                    }                    
                }
            }
        }


        /// <summary>
        /// Gaining focus, whether by Tab, click or a Focus call, marks the whole group as selected.
        /// </summary>
        protected override void OnEnter(EventArgs e)
        {
            IsSelected = true;
        }



        public int XStart
        {
            get { return _xStart; }
            set { _xStart = value; }
        }

        public int XWidth
        {
            get { return _xWidth; }
            set { _xWidth = value; }
        }

        /// <summary>
        /// With more than one period, digits are trimmed from both ends of the first period's name,
        /// so "Sleep12" and "Sleep3" give "Sleep"; a single period keeps its full name; an empty
        /// group gives an empty string, and OnPaint then draws no name box.
        /// </summary>
        public string GroupName
        {
            get
            {
                if (_periods.Count > 0)
                {
                    if (_periods.Count > 1)
                    {
                        return _periods[0].Name.Trim('0', '1', '2', '3', '4', '5', '6', '7', '8', '9');
                    }
                    else
                    {
                        return _periods[0].Name;
                    }
                }
                else
                {
                    return string.Empty;
                }
            }
        }


        /// <summary>
        /// Marking Tab, Shift+Tab and Delete as input keys sends them to OnKeyDown instead of
        /// letting the form use them for focus moves.
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Tab:
                case Keys.Delete:
                case Keys.Shift | Keys.Tab:
                    return true;

                default:
                    return base.IsInputKey(keyData);
            }
        }

        /// <summary>
        /// Sets the field directly without Refresh or DataChanged; the caller focuses the control
        /// right after, and that focus triggers the repaint through selection.
        /// </summary>
        public void SelectLast()
        {
            if (_periods.Count > 0)
                _selectedPeriod = _periods[_periods.Count - 1];
        }

        public void SelectFirst()
        {
            if (_periods.Count > 0)
                _selectedPeriod = _periods[0];
        }

        /// <summary>
        /// Tab and Shift+Tab step the selection through the periods in list order. At the last or
        /// first period, focus passes to a neighbouring sibling control, which gets its first or
        /// last period selected. If no period matches the selection, nothing happens.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Tab:
                    if (e.Shift)
                    {
                        // The period equal to the selection is found by CompareTo, searching from
                        // the end.
                        for (int i = _periods.Count - 1; i >= 0; i--)
                        {
                            if (_periods[i].CompareTo(_selectedPeriod) == 0)
                            {
                                if (i == 0)
                                {
                                    // From the first period, Shift+Tab moves to the sibling one
                                    // index after this control, wrapping from the end back to
                                    // index 0.
                                    int idx = Parent.Controls.IndexOf(this);
                                    idx++;
                                    if (idx >= Parent.Controls.Count)
                                        idx = 0;
                                    if (idx < 0)
                                        idx = Parent.Controls.Count - 1;
                                    RecordingPeriodGroupControl next = Parent.Controls[idx] as RecordingPeriodGroupControl;
                                    next.SelectLast();
                                    Parent.Controls[idx].Focus();
                                }
                                else
                                {
                                    _selectedPeriod = _periods[i - 1];
                                    Refresh();
                                }
                                break;
                            }
                        }
                    }
                    else
                    {
                        // The index j is counted by hand so the period after the match can be read
                        // from the list.
                        int j = 0;
                        foreach (var period in _periods)
                        {
                            if (period.CompareTo(_selectedPeriod) == 0)
                            {
                                if ((j + 1) < _periods.Count)
                                {
                                    _selectedPeriod = _periods[j + 1];
                                    Refresh();
                                }
                                else
                                {
                                    // From the last period, Tab moves to the sibling one index
                                    // before this control, wrapping from index -1 to the last
                                    // control.
                                    int idx = Parent.Controls.IndexOf(this);
                                    idx--;
                                    if (idx >= Parent.Controls.Count)
                                        idx = 0;
                                    if (idx < 0)
                                        idx = Parent.Controls.Count - 1;
                                    RecordingPeriodGroupControl next = Parent.Controls[idx] as RecordingPeriodGroupControl;
                                    next.SelectFirst();
                                    Parent.Controls[idx].Focus();

                                }
                                break;
                            }
                            j++;
                        }
                    }
                    break;
                case Keys.Delete:
                    DeleteSelectedPeriod();
                    break;
            }
        }


        /// <summary>
        /// Unless DeleteLock is set, clears the group selection, which raises GroupUnselected, then
        /// disposes this control, then raises DataChanged.
        /// </summary>
        public void DeleteSelectedPeriod()
        {
            if (!_deleteLock)
            {
                IsSelected = false;
                Dispose();
                RaiseDataChanged();
            }
        
        }


        /// <summary>
        /// Removes only the first period that compares equal to inPeriod; no match leaves the list
        /// as it is.
        /// </summary>
        public void DeletePeriod(RecordingPeriod inPeriod)
        {

            var coll = _periods.Where(period => period.CompareTo(inPeriod) == 0);

            foreach (RecordingPeriod item in coll)
            {
                // The break right after Remove ends the enumeration of the lazy Where query before
                // the changed list is enumerated again, which would otherwise throw.
                _periods.Remove(item);
                break;
            }

            
        }

        /// <summary>
        /// Paints the white background, then each period as a filled box with a double-headed
        /// arrow, an outline, and its name and duration when they fit. The group name goes in the
        /// strip left of XStart, and light grey lines mark the divider and the bottom edge.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {            
            var boundsRect = new Rectangle(_xStart, 0, _xWidth, Height);
            e.Graphics.FillRectangle(Brushes.White, ClientRectangle);
            foreach (RecordingPeriod period in _periods)
            {
                RectangleF rc = GetPeriodBounds(period);                
                // The period drawn in bold is the one that compares equal to the selected period.
                bool selected = _selectedPeriod != null && _selectedPeriod.CompareTo(period) == 0;

                // When the group is selected every period gets a hatched fill; otherwise each gets
                // a faint solid tint of the highlight colour.
                if (_isSelected)
                {
                    using (HatchBrush hatch = new HatchBrush(HatchStyle.BackwardDiagonal, Color.FromArgb(90, Color.LightGray), Color.FromArgb(8, SystemColors.Highlight)))
                    {
                        e.Graphics.FillRectangle(hatch, rc);
                    }
                }
                else
                {
                    using (SolidBrush backBrush = new SolidBrush(Color.FromArgb(8, SystemColors.Highlight)))
                    {
                        e.Graphics.FillRectangle(backBrush, rc);
                    }
                }

                // Anti-aliasing is enabled only for the arrow line and reset afterwards, so the
                // outlines and text are drawn with the default mode.
                using (Pen arrowPen = new Pen(Color.CornflowerBlue))
                {
                    e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                    arrowPen.CustomEndCap = new System.Drawing.Drawing2D.AdjustableArrowCap(3, 3);
                    arrowPen.CustomStartCap = new System.Drawing.Drawing2D.AdjustableArrowCap(3, 3);
                    e.Graphics.DrawLine(arrowPen, rc.X, rc.Y + rc.Height / 2, rc.Right, rc.Y + rc.Height / 2);
                    e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
                }


                using (Pen p = new Pen(Color.FromArgb(190, Color.CornflowerBlue)))
                {
                    e.Graphics.DrawRectangle(p, rc.X, rc.Y, rc.Width, rc.Height);
                }

                var style = FontStyle.Regular;
                if (selected)
                    style = FontStyle.Bold;
                using (Font font = new Font("Tahoma", 8, style))
                {
                    string duration = TimeSpanUtils.TimeSpanToText(period.To - period.From);
                    SizeF sz = e.Graphics.MeasureString(duration, font);
                    using (StringFormat sf = new StringFormat())
                    {
                        sf.Alignment = StringAlignment.Center;
                        sf.LineAlignment = StringAlignment.Center;
                        // Both lines of text are drawn only if the duration text is narrower than
                        // 90 percent of the box: a 100-pixel box takes text up to 89 pixels wide,
                        // so 95-pixel text is left out. The name goes in the top half, the
                        // duration in the bottom half.
                        if (sz.Width < (0.9 * rc.Width))
                        {
                            RectangleF rcTxt = rc;
                            rcTxt.Y = rc.Y;
                            rcTxt.Height = rc.Height / 2;                            
                            e.Graphics.DrawString(period.Name, font, Brushes.Black, rcTxt, sf);

                            rcTxt.Y += rcTxt.Height;
                            e.Graphics.DrawString(duration, font, Brushes.Black, rcTxt, sf);
                            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SystemDefault;

                        }                        
                    }                     
                }

            }

            //the group name box.
            if (!string.IsNullOrEmpty(GroupName))
            {
                // The name is right-aligned against the divider, in bold, and underlined in blue
                // while the group is selected.
                using (StringFormat sf = new StringFormat())
                {
                    sf.Alignment = StringAlignment.Far;
                    sf.LineAlignment = StringAlignment.Center;

                    var rc = boundsRect;
                    // The name box spans from x = 0 to 5 pixels left of XStart; for XStart = 120
                    // it is 115 pixels wide.
                    rc.Width = boundsRect.X - 5;
                    rc.X = 0;

                    var fontStyle = FontStyle.Bold;
                    if (_isSelected)
                        fontStyle |= FontStyle.Underline;

                    using (Font font = new Font("Tahoma", 10f, fontStyle))
                    {
                        var brush = Brushes.Black;
                        if (_isSelected)
                            brush = Brushes.Blue;

                        e.Graphics.FillRectangle(Brushes.White, rc);
                        e.Graphics.DrawString(GroupName, font, brush, rc, sf);
                    }
                }


            }

            using (LinearGradientBrush br = new LinearGradientBrush(ClientRectangle, Color.FromArgb(40, Color.White), Color.Transparent, 90f))
            {
                br.SetSigmaBellShape(0.4f, 0.2f);

                RectangleF rc = ClientRectangle;
                rc.Height *= 0.3f;
            }

            // The divider sits 3 pixels left of XStart, inside the 5-pixel gap left by the name
            // box.
            e.Graphics.DrawLine(Pens.LightGray, boundsRect.X - 3, 0, boundsRect.X - 3, Height);
            e.Graphics.DrawLine(Pens.LightGray, 0, Height - 1, Width, Height - 1);
        }

        /// <summary>
        /// Stores a new hover period only when it differs by reference and by CompareTo, repainting
        /// each time; clearing it also resets the cursor.
        /// </summary>
        private RecordingPeriod HoverPeriod
        {
            get { return _hoverPeriod; }
            set
            {
                if (value != _hoverPeriod)
                {
                    if (_hoverPeriod == null || _hoverPeriod.CompareTo(value) != 0)
                    {
                        _hoverPeriod = value;
                        if (_hoverPeriod == null)
                            Cursor = Cursors.Default;
                        Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// Stores and repaints only when the new value differs by reference and by CompareTo, but
        /// raises DataChanged on every assignment.
        /// </summary>
        private RecordingPeriod SelectedPeriod
        {
            get { return _selectedPeriod; }
            set
            {
                if (value != _selectedPeriod)
                {
                    if (_selectedPeriod == null || _selectedPeriod.CompareTo(value) != 0)
                    {
                        _selectedPeriod = value;
                        Refresh();
                    }
                }
                // Raised outside the change test, so a click that hits the already selected period
                // still notifies listeners.
                RaiseDataChanged();
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            HoverPeriod = null;
        }

        /// <summary>
        /// Without capture, hit tests the pointer to update the hover period and cursor. With
        /// capture, applies the drag to the selected period according to the zone saved at mouse
        /// down.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            Point pt = new Point(e.X, e.Y);

            // _currentHitPos is updated only here, before a drag, so it stays fixed once the mouse
            // is captured.
            if (!Capture)
            {
                RecordingPeriod hover = null;
                _currentHitPos = HitTestPeriod(pt, out hover);
                HoverPeriod = hover;
                if (HoverPeriod != null)
                {
                    switch (_currentHitPos)
                    {
                        case RecordingPeriodGroupControl.HitPos.None:
                            break;

                        case RecordingPeriodGroupControl.HitPos.Content:
                            this.Cursor = Cursors.SizeAll;
                            break;

                        case RecordingPeriodGroupControl.HitPos.ResizeLeft:
                        case RecordingPeriodGroupControl.HitPos.ResizeRight:
                            this.Cursor = Cursors.SizeWE;
                            break;

                    }
                }
                else
                {
                    this.Cursor = Cursors.Default;
                }
            }
            else
            {
                if (_trackingPeriod != null)
                {
                    switch (_currentHitPos)
                    {
                        case RecordingPeriodGroupControl.HitPos.Content:
                            // The pixel offset from the drag start is turned into a time span and
                            // added to the snapshot's start, so the period keeps its length while
                            // moving.
                            var span = _timeAxis.PixelToTimeSpan(((int)(pt.X - _trackingLocation.X)));
                            DateTime newDate = _trackingPeriod.From + span;
                            if (newDate < _timeAxis.Min)
                                newDate = _timeAxis.Min;
                            // The start is clamped so the whole period stays within the axis
                            // range: it cannot start before Min or end after Max.
                            if ((newDate + SelectedPeriod.Duration) > _timeAxis.Max)
                                newDate = _timeAxis.Max - (SelectedPeriod.Duration);

                            SelectedPeriod.SetPeriod(newDate,_trackingPeriod.Duration);
                            Refresh();
                            break;
                        case RecordingPeriodGroupControl.HitPos.ResizeLeft:
                            // The offset is reversed here, so dragging left gives a positive delta
                            // and a longer period.
                            var delta = _timeAxis.PixelToTimeSpan(((int)(_trackingLocation.X - pt.X)));
                            TimeSpan newDuration = _trackingPeriod.Duration + delta;
                            // deltaDuration is the change relative to the current duration;
                            // subtracting it from From keeps To fixed. For example, from 10
                            // minutes dragged 5 minutes left, newDuration is 15, deltaDuration is
                            // 5 and From moves 5 minutes earlier.
                            var deltaDuration = newDuration - SelectedPeriod.Duration;
                            if ((SelectedPeriod.From - (deltaDuration)) < _timeAxis.Min)
                            {

                                // If the new start would fall before Min, the period is stretched
                                // only back to Min, with To unchanged.
                                newDuration = (SelectedPeriod.To - _timeAxis.Min);
                                deltaDuration = newDuration - SelectedPeriod.Duration;
                            }

                            // Periods are never made shorter than 2 minutes; this check runs after
                            // the Min clamp, so the 2-minute minimum takes priority.
                            if (newDuration < TimeSpan.FromMinutes(2))
                            {
                                newDuration = TimeSpan.FromMinutes(2);
                                deltaDuration = newDuration - SelectedPeriod.Duration;
                            }

                            SelectedPeriod.SetPeriod(SelectedPeriod.From - deltaDuration,newDuration);
                            
                            Refresh();
                            break;
                        case RecordingPeriodGroupControl.HitPos.ResizeRight:
                            // The right edge moves with the pointer while From stays at the
                            // snapshot's start; the result is clamped to end at Max and then
                            // raised to at least 2 minutes.
                            var duration = _trackingPeriod.Duration + _timeAxis.PixelToTimeSpan(((int)(pt.X - _trackingLocation.X)));
                            if ((_trackingPeriod.From + duration) > _timeAxis.Max)
                                duration = _timeAxis.Max - _trackingPeriod.From;
                            if (duration < TimeSpan.FromMinutes(2))
                                duration = TimeSpan.FromMinutes(2);

                            SelectedPeriod.Duration = duration;
                            

                            Refresh();
                            break;
                    }

                    // Raised on every captured move, even when clamping leaves the period
                    // unchanged.
                    RaiseDataChanged();
                }
            }
        }

        /// <summary>
        /// Ending capture ends the drag; the next move without capture hit tests again.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            Capture = false;
        }

        /// <summary>
        /// Clicks at or left of XStart, in the name strip, only focus the control. In the time
        /// area, the hit period, or null, becomes the selection, and a drag starts only when a
        /// period was hit and EditLock is off.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            this.Focus();
            Point pt = new Point(e.X,e.Y);
            if (e.X > _xStart)
            {
                RecordingPeriod hit = null;
                HitTestPeriod(pt, out hit);
                SelectedPeriod = hit;
                if (SelectedPeriod != null && !_editLock)
                {
                    _trackingLocation = pt;
                    // Snapshot used by OnMouseMove so drag math is relative to the state at mouse
                    // down.
                    _trackingPeriod = SelectedPeriod.Clone();
                    Capture = true;
                }
            }
        }

        /// <summary>
        /// Returns the zone of the last period in list order that contains the point, so where
        /// boxes overlap the later period wins.
        /// </summary>
        private HitPos HitTestPeriod(Point location, out RecordingPeriod result)
        {
            result = null;
            HitPos pos = HitPos.None;
            foreach (RecordingPeriod period in _periods)
            {                
                RectangleF rc = GetPeriodBounds(period);
                // Widening by 2 pixels each side makes edges easier to grab: the left zone runs
                // from 2 pixels outside to the original left edge, and likewise on the right.
                rc.Inflate(2, 0);

                if (rc.Contains(location))
                {
                    pos = HitPos.Content;
                    // In a box narrow enough for both zones to overlap, the right test runs
                    // second, so ResizeRight wins.
                    if (location.X <= (rc.X + 2))
                        pos = HitPos.ResizeLeft;
                    if (location.X >= (rc.Right - 2))
                        pos = HitPos.ResizeRight;
                    result = period;
                }
            }
            
            return pos;
        }

        /// <summary>
        /// Maps a period's dates to pixels on the axis, offset by XStart, with a 4-pixel top margin
        /// and a 6-pixel bottom margin. A zero-length period is drawn 8 pixels wide so it stays
        /// visible and can be grabbed.
        /// </summary>
        private RectangleF GetPeriodBounds(RecordingPeriod period)
        {
            var boundsRect = new Rectangle(_xStart, 0, _xWidth, Height);            
            float x1 = _timeAxis.DateToPixel(period.From);
            float x2 = _timeAxis.DateToPixel(period.To);
            if (x1 == x2)
                x2 = x1 + 8;
            
            RectangleF rc = ClientRectangle;
            rc.X = x1 + boundsRect.X;
            rc.Width = (x2 - x1);
            rc.Y = 4;
            rc.Height = Height - 8 - 2;

            return rc;
        }

        /// <summary>
        /// Raises DataChanged with no arguments; listeners read the new state from Periods or
        /// ActivePeriod.
        /// </summary>
        private void RaiseDataChanged()
        {
            if (DataChanged != null)
                DataChanged(this, EventArgs.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-generated layout setup; the constructor calls it after creating the period
        /// list.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // RecordingPeriodGroupControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "RecordingPeriodGroupControl";
            this.Size = new System.Drawing.Size(490, 221);
            this.ResumeLayout(false);

        }
    }
}
