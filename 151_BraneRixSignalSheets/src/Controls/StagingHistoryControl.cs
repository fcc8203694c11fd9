/*
 * Draws a horizontal strip of epoch boxes centred on the scoring caret, or on the time marker when
 * no caret is set. Each box is filled with the colour and label of the first scoring-type marker
 * found in its period, and clicking a box jumps the sheet to that epoch. The constructor stores
 * the sheet, builds the ribbon and subscribes to caret and time-axis changes, and each of those
 * handlers only invalidates so that all painting happens in Draw. Draw resolves the marker group
 * first and rebuilds _epochBounds, which the mouse handlers then hit-test, so hover and click
 * always use the last paint. The chosen group is saved as XML through the Properties bag under one
 * settings key, which the constructor reads and ShowProperties writes.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.UI.Forms;
using BraneRix.UI.Forms.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;

namespace BraneRix.SignalSheets.Controls
{
    [DesignTimeVisible(false)]
    public partial class StagingHistoryControl : UserControl
    {
        /// <summary>
        /// First non-negative epoch number drawn by the last Draw, or -1 if none was drawn;
        /// OnMouseDown adds the hovered box index to it.
        /// </summary>
        int _currentEpoch;
        /// <summary>
        /// Screen rectangles of the boxes from the last paint, in drawing order; every Draw clears
        /// and refills the list.
        /// </summary>
        readonly List<Rectangle> _epochBounds;
        ISignalSheet _sheet;
        /// <summary>
        /// Name of the current group; while it is an empty string, UpdateScoringGroup searches the
        /// active scoring for a group.
        /// </summary>
        string _scoringGroupID;
        IEventGroup _scoringGroup;
        /// <summary>
        /// Index of the hovered box, or -1 when the pointer is over no box.
        /// </summary>
        int _mouseOverIdx = -1;

        public StagingHistoryControl(ISignalSheet sheet)
        {
            DoubleBuffered = true;
            SetStyle(ControlStyles.ResizeRedraw, true);
            _epochBounds = new List<Rectangle>();
            _scoringGroupID = string.Empty;
            // The sheet is stored before the settings are read below, because that read and the
            // Properties setter both reach the workspace through _sheet.
            SetSignalSheet(sheet);
            InitializeComponent();
            _ribbon.Items.Add(new RibbonItem("properties", Lorvitor.CommonStrings.Strings.ChangeStagingHistoryProperties, false, Lorvitor.CommonImages.Images.Properties, null));
            _ribbon.Items.Add(new RibbonItem("info", string.Empty, false, Lorvitor.CommonImages.Images.Info_Round_Blue_16, null));
            _ribbon.ItemClicked += OnRibbonItemClick;
            // Each of these handlers only invalidates; OnDispose detaches all three.
            sheet.SignalCanvas.ScoringCaretChanged += OnScoringCaretChanged;
            sheet.TimeAxis.DelayedAxisTimeChanged += OnDelayedTimeAxisChanged;
            sheet.TimeAxis.TimeMarkerChanged += TimeAxis_TimeMarkerChanged;
            Disposed += OnDispose;
            UpdateTitle();
            // Restores the group saved by ShowProperties; an empty value leaves the group to be
            // found automatically on the first paint.
            var props = _sheet.Workspace.Application.Settings.GetStringValue("BraneRix.StagingHistory", string.Empty);
            if (!string.IsNullOrEmpty(props))
            {
                var bag = new Lorvitor.ComponentModel.PropertyBag();
                bag.ReadXml(props);
                Properties = bag;
            }
        }

        internal void SetSignalSheet(ISignalSheet sheet)
        {
            _sheet = sheet;
        }

        void OnRibbonItemClick(object sender, RibbonItemEventArgs e)
        {
            switch (e.Item.Name)
            {
                case "properties": ShowProperties(); break;
                case "info": ShowInformation(false); break;
            }
        }

        void ShowInformation(bool tooltip)
        {
            using (var info = new InfoDialog(GenerateInfoText(tooltip)))
            {
                info.Location = Cursor.Position;
                info.ShowDialog(this);
            }
        }
        

        /// <summary>
        /// The bag holds only MarkerGroup, the group name, and is empty when no group is set. The
        /// setter looks that name up in the application's event groups, and if the lookup gives
        /// null, SetScoringGroup ignores it.
        /// </summary>
        public Lorvitor.ComponentModel.PropertyBag Properties
        {
            get
            {
                var bag = new Lorvitor.ComponentModel.PropertyBag();
                if (_scoringGroup != null)
                    bag["MarkerGroup"] = _scoringGroup.Name;
                return bag;
            }
            set
            {
                if (value != null && value.ValueExists("MarkerGroup", typeof(string)))
                    SetScoringGroup(_sheet.Workspace.Application.Events.Groups[(string)value["MarkerGroup"]]);
            }
        }

        /// <summary>
        /// Hit-tests the pointer against the rectangles from the last paint; the first box that
        /// contains it wins and shows the hand cursor, otherwise the hover index resets to -1.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            Cursor = Cursors.Arrow;
            var point = new Point(e.X, e.Y);
            int index = 0;
            foreach (var rect in _epochBounds)
            {
                if (rect.Contains(point))
                {
                    Cursor = Cursors.Hand;
                    if (_mouseOverIdx != index)
                        MouseOverIdx = index;
                    return;
                }
                ++index;
            }
            MouseOverIdx = -1;
        }

        /// <summary>
        /// Setting a new value repaints at once with Refresh so the blue hover outline follows the
        /// pointer; setting the same value skips the repaint.
        /// </summary>
        int MouseOverIdx
        {
            get => _mouseOverIdx;
            set
            {
                if (_mouseOverIdx != value)
                {
                    _mouseOverIdx = value;
                    Refresh();
                }
            }
        }

        void OnDelayedTimeAxisChanged(object sender, AxisTimeArgs e)
        {
            Invalidate();
        }

        void TimeAxis_TimeMarkerChanged(object sender, EventArgs e)
        {
            Invalidate();
        }

        void OnDispose(object sender, EventArgs e)
        {
            _sheet.SignalCanvas.ScoringCaretChanged -= OnScoringCaretChanged;
            _sheet.TimeAxis.DelayedAxisTimeChanged -= OnDelayedTimeAxisChanged;
            _sheet.TimeAxis.TimeMarkerChanged -= TimeAxis_TimeMarkerChanged;
        }

        void OnScoringCaretChanged(object sender, EventArgs e)
        {
            Invalidate();
        }

        void UpdateTitle()
        {
            if (_scoringGroup == null)
                Text = Lorvitor.CommonStrings.Strings.SleepStagingHistory;
            else
                Text = Lorvitor.CommonStrings.Strings.SleepStagingHistory + " - " + _scoringGroup.Name;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Draw(e.Graphics, e.ClipRectangle);
        }

        /// <summary>
        /// Lays out boxes 35 by 25 pixels, one every 40 pixels and centred vertically, one per
        /// epoch, starting half the visible count before the centre time.
        /// </summary>
        void Draw(System.Drawing.Graphics graphics, Rectangle rectangle)
        {
            _epochBounds.Clear();
            var gf = new StringFormat();
            gf.Alignment = StringAlignment.Center;
            gf.LineAlignment = StringAlignment.Center;
            gf.FormatFlags |= StringFormatFlags.NoClip;
            // Resolving the group here picks one up on the first paint after scorings exist;
            // without a group nothing is drawn and _epochBounds stays empty, so clicks do nothing.
            UpdateScoringGroup();
            if (_scoringGroup == null) return;
            int margin = 5;
            var sc = _sheet.SignalCanvas.ScoringCaret;
            var epochRect = new Rectangle(margin, 0, 35, 25);
            // Each box takes 35 pixels plus the 5-pixel gap, about 40 per epoch. Example: Width
            // 400 gives Ceiling(10) - 1 = 9 boxes, and Width 410 gives Ceiling(10.25) - 1 = 10.
            int fitCount = (int)Math.Ceiling((Width / 40.0)) - 1;
            epochRect.Y = Height / 2 - epochRect.Height / 2;
            var size = _sheet.Workspace.EpochSize;
            // The time marker is an offset from the axis low end; the strip centres on it unless
            // the scoring caret is set, in which case it centres on the caret's centre.
            var time = _sheet.TimeAxis.Low + _sheet.TimeAxis.TimeMarker;
            var timeMarker = time;
            if (!sc.IsEmpty)
                time = sc.Center;
            // Steps back half the strip, then converts to an epoch number and back to a date, so
            // each box starts at the date the workspace gives for its epoch. Example: 30-second
            // epochs and 9 boxes step back 135 seconds.
            var date = _sheet.Workspace.EpochToDate(_sheet.Workspace.DateToEpoch(time - TimeSpan.FromSeconds(size.TotalSeconds * fitCount / 2.0)));
            // Taken from the time marker, not the caret, so the blue arrow and the blue number
            // mark the marker's epoch even when the strip follows the caret.
            int currentEpoch = _sheet.Workspace.DateToEpoch(timeMarker);
            _currentEpoch = -1;
            for (int i = 0; i < fitCount; ++i)
            {
                int epoch = _sheet.Workspace.DateToEpoch(date);
                // A date that maps to a negative epoch is skipped without drawing or moving the
                // box position, but it still uses up one of the fitCount iterations.
                if (epoch < 0)
                {
                    date += size;
                    continue;
                }
                if (_currentEpoch == -1) _currentEpoch = epoch;
                var period = new Lorvitor.ComponentModel.Period(date, date + size);
                // A red border marks the box whose period compares equal to the caret's period.
                bool selected = period.CompareTo(sc.Period) == 0;
                var finder = _sheet.Workspace.Recording.Scorings.Active.Find(period, Lorvitor.ComponentModel.Period.Relation.Overlaps, Lorvitor.ComponentModel.Types.Sleep);
                IEventType et = null;
                // Takes the first marker whose event type is a scoring type; if no marker
                // qualifies, et ends null and the box is filled white.
                foreach (var marker in finder.ToMarkers())
                {
                    et = _sheet.Workspace.Application.Events.Types[marker.Key.Type];
                    if (et != null && et.IsScoring)
                        break;
                    et = null;
                }
                if (et != null)
                {
                    var brush = new LinearGradientBrush(epochRect, Color.FromArgb(204, 223, 251), Color.FromArgb(100, et.Properties.CaptionColor), 90);
                    graphics.FillRectangle(brush, epochRect);
                    // Lays a fading white highlight over the top 30 percent of the box.
                    using (var bButtonExtra = new LinearGradientBrush(epochRect, Color.FromArgb(140, Color.White), Color.Transparent, 90))
                    {
                        bButtonExtra.SetSigmaBellShape(0.4f, 0.2f);
                        var realRect = (RectangleF)epochRect;
                        realRect.Height *= 0.3f;
                        graphics.FillRectangle(bButtonExtra, realRect);
                    }
                    brush.Dispose();
                    graphics.DrawString(et.Properties.Label, Font, Brushes.Black, epochRect, gf);
                }
                else
                    graphics.FillRectangle(Brushes.White, epochRect);
                _epochBounds.Add(epochRect);
                if (selected)
                {
                    using (var pen = new Pen(Color.Red, 2f))
                    {
                        graphics.DrawRectangle(pen, epochRect);
                    }
                }
                else
                    graphics.DrawRectangle(Pens.Gray, epochRect);
                // The hover outline sits 2 pixels outside the box on each side.
                if (i == _mouseOverIdx)
                {
                    var mouseOverRect = epochRect;
                    mouseOverRect.Inflate(2, 2);
                    graphics.DrawRectangle(Pens.Blue, mouseOverRect);
                }
                if (currentEpoch == epoch)
                {
                    using (var pen = new Pen(Color.Blue, 2))
                    {
                        // Draws a 10-pixel arrow below the box with its head at the top end,
                        // pointing up at the box, then resets smoothing and text hints for the
                        // rest of the pass.
                        graphics.SmoothingMode = SmoothingMode.AntiAlias;
                        pen.CustomStartCap = new AdjustableArrowCap(3, 3);
                        graphics.DrawLine(pen, epochRect.X + epochRect.Width / 2, epochRect.Bottom + 3, epochRect.X + epochRect.Width / 2, epochRect.Bottom + 13);
                        graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                        graphics.SmoothingMode = SmoothingMode.None;
                        graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SystemDefault;
                    }
                }
                // The epoch number sits in a 12-pixel band 13 pixels above the box, widened by 30
                // pixels on each side so numbers wider than the box still fit.
                var epochTextRect = epochRect;
                epochTextRect.Height = 12;
                epochTextRect.Y -= 13;
                using (var font = new Font("Tahoma", 7f))
                {
                    epochTextRect.Inflate(30, 0);
                    var textBrush = Brushes.Gray;
                    if (currentEpoch == epoch)
                        textBrush = Brushes.Blue;
                    graphics.DrawString("#" + epoch.ToString(), font, textBrush, epochTextRect, gf);
                }
                // Advances one box width plus gap and one epoch length together, keeping box
                // positions and dates in step.
                epochRect.X += epochRect.Width + margin;
                date += size;
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            MouseOverIdx = -1;
        }

        /// <summary>
        /// A null group is ignored, so any earlier group stays in place; a non-null group updates
        /// the title and repaints at once.
        /// </summary>
        public void SetScoringGroup(Lorvitor.ComponentModel.IEventGroup group)
        {
            if (group != null)
            {
                _scoringGroupID = group.Name;
                _scoringGroup = group;
                UpdateTitle();
                Refresh();
            }
        }

        /// <summary>
        /// Runs only while no group is set. With an empty stored name, it walks the active
        /// scoring's marker keys and, for each scoring-type event, takes the first group that
        /// contains that type. The break leaves only the group loop, so a later matching marker key
        /// replaces the choice.
        /// </summary>
        void UpdateScoringGroup()
        {
            if (_scoringGroup == null)
            {
                IEventGroup group = null;
                if (_scoringGroupID == string.Empty)
                {
                    foreach (var marker in _sheet.Workspace.Recording.Scorings.Active.MarkerKeys)
                    {
                        var et = _sheet.Workspace.Application.Events.Types[marker.Type];
                        if (et != null && et.IsScoring)
                            foreach (var eventGroup in _sheet.Workspace.Application.Events.Groups)
                                if (eventGroup.Contains(et.Type))
                                {
                                    group = eventGroup;
                                    break;
                                }
                    }

                }
                SetScoringGroup(group);
            }
        }

        /// <summary>
        /// Adds the hovered box index to the first drawn epoch to get the target. Example: if the
        /// boxes start at epoch 12, hovering the third box (index 2) jumps to epoch 14.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (_mouseOverIdx != -1)
            {
                var epoch = _mouseOverIdx + _currentEpoch;
                _sheet.JumpToEpoch(epoch);
            }
        }

        /// <summary>
        /// Settings are written only when the dialog returns OK; if the dialog's MarkerGroup is
        /// null, the current group is kept but the settings are still written.
        /// </summary>
        void ShowProperties()
        {
            var form = new SleepStagingSettings(_scoringGroup, _sheet);
            form.Location = Cursor.Position;
            Lorvitor.ApplicationModel.AppUtilities.CorrectWindowLocation(form);
            if (form.ShowDialog(this) == DialogResult.OK)
            {
                if (form.MarkerGroup != null)
                    SetScoringGroup(form.MarkerGroup);
                _sheet.Workspace.Application.Settings.SetStringValue("BraneRix.StagingHistory", Properties.ToXml());
                Refresh();
            }
            form.Dispose();
            UpdateTitle();
        }

        /// <summary>
        /// Builds the info tooltip each time the pointer hovers the ribbon item, so it reflects the
        /// current group.
        /// </summary>
        void _ribbon_ItemHoover(object sender, RibbonItemEventArgs e)
        {
            if (e.Item.Name == "info")
                e.Item.TooltipText = GenerateInfoText(tooltip: true);
        }

        /// <summary>
        /// With tooltip true, the header line and the blank line after it are left out; the rest
        /// lists the group label and one line per event type, giving its label and type. Returns an
        /// empty string when no group is set, and Trim drops the final line break.
        /// </summary>
        string GenerateInfoText(bool tooltip)
        {
            var sb = new StringBuilder();
            if (_scoringGroup != null)
            {
                if (!tooltip)
                {
                    sb.AppendLine(string.Format(Lorvitor.CommonStrings.Strings.HypnogramInfo, (_scoringGroup != null ? _scoringGroup.Label : Lorvitor.CommonStrings.Strings.NA)));
                    sb.AppendLine();
                }
                if (_scoringGroup != null)
                {
                    sb.AppendLine(string.Format("{0}: {1}", Lorvitor.CommonStrings.Strings.MarkerGroup, _scoringGroup.Label));
                    foreach (var type in _scoringGroup.Types)
                        sb.AppendLine(string.Format("{0} ({1})", type.Properties.Label, type.Type.ToString()));
                }
            }
            return sb.ToString().Trim();
        }

        void propertiesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowProperties();
        }

        void informationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowInformation(false);
        }

        void copyGraphToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The bitmap has the control's height and its width less the ribbon's width;
            // DrawToBitmap renders the client area into it before it goes to the clipboard.
            var image = new Bitmap(Width - _ribbon.Width, Height);
            DrawToBitmap(image, ClientRectangle);
            Clipboard.SetImage(image);
            image.Dispose();
        }

        void StagingHistoryControl_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
                ShowHelp();
        }

        void helpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }

        void ShowHelp()
        {
            AppUtilities.ShowHelp(this);
        }
    }

    /// <summary>
    /// Menu item painted as a header: bold gray text centred on a WhiteSmoke fill, with a light
    /// gray line along the top.
    /// </summary>
    class ToolStripMenuHeaderItem : ToolStripMenuItem
    {
        public ToolStripMenuHeaderItem(string label)
            : base(label)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var iconRect = Bounds;
            e.Graphics.FillRectangle(Brushes.WhiteSmoke, e.ClipRectangle);
            var format = new StringFormat(StringFormat.GenericTypographic);
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Center;
            var rect = iconRect;
            // Bounds is in the owner's coordinates while painting is relative to the item, so the
            // text rectangle is moved to the top.
            rect.Y = 0;
            using (var font = new Font(Font, FontStyle.Bold))
            {
                e.Graphics.DrawString(Text, font, Brushes.Gray, rect, format);
            }
            e.Graphics.DrawLine(Pens.LightGray, iconRect.X, 0, iconRect.Right, 0);
        }
    }
}
