/*
 * Draws a track with a highlighted inner range and two draggable marks, and keeps
 * RangeMinimum..RangeMaximum inside TotalMinimum..TotalMaximum. Every value setter goes through
 * Clamp, which also invalidates, so OnPaint only ever draws clamped values. ToPixel and ToValue
 * convert between values and positions along the axis, inset by half a mark at each end. A drag
 * has three steps: a press stores the nearer mark in dragged, each move updates that end and
 * raises RangeChanging, and the release clears dragged and raises RangeChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BraneRix.UI.Forms.Controls
{
    /// <summary>
    /// Written from its caller, the scoring-v2 page: a bar over TotalMinimum..TotalMaximum
    /// whose inner range RangeMinimum..RangeMaximum the user drags by its two marks; RangeChanging is raised while a mark
    /// moves, RangeChanged when it is let go. A scale of DivisionNum divisions is drawn above, below or on both sides.
    /// </summary>
    public class RangeBar : Control
    {
        public enum RangeBarOrientation { Horizontal, Vertical }
        public enum TopBottomOrientation { Top, Bottom, Both }
        public delegate void RangeChangedEventHandler(object sender, EventArgs e);

        public event RangeChangedEventHandler RangeChanged;
        public event RangeChangedEventHandler RangeChanging;

        private int totalMinimum, totalMaximum = 10, rangeMinimum, rangeMaximum = 10;
        /// <summary>
        /// -1 when no drag is under way, 0 while the minimum mark is dragged, 1 while the maximum
        /// mark is dragged.
        /// </summary>
        private int dragged = -1;

        public RangeBar()
        {
            // Double buffering with self-painting keeps drags from flickering, and ResizeRedraw
            // repaints on resize because every position scales with the control's size.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        }

        /// <summary>
        /// These appearance properties don't invalidate, so a change shows only at the next
        /// repaint.
        /// </summary>
        public int DivisionNum { get; set; } = 10;
        public int HeightOfBar { get; set; } = 8;
        public int HeightOfMark { get; set; } = 20;
        public int HeightOfTick { get; set; } = 2;
        public Color InnerColor { get; set; } = Color.RoyalBlue;
        public RangeBarOrientation Orientation { get; set; }
        public TopBottomOrientation ScaleOrientation { get; set; } = TopBottomOrientation.Bottom;

        public int TotalMinimum { get => totalMinimum; set { totalMinimum = value; Clamp(); } }
        public int TotalMaximum { get => totalMaximum; set { totalMaximum = value; Clamp(); } }
        /// <summary>
        /// Each setter clamps at once, so the order of assignments matters: from 0..10, setting
        /// RangeMaximum to 5 and then RangeMinimum to 8 leaves 8..8.
        /// </summary>
        public int RangeMinimum { get => rangeMinimum; set { rangeMinimum = value; Clamp(); } }
        public int RangeMaximum { get => rangeMaximum; set { rangeMaximum = value; Clamp(); } }

        private void Clamp()
        {
            // The minimum is pulled into the totals first, and the maximum is then kept between it
            // and TotalMaximum, so a minimum set above the maximum pushes the maximum up with it.
            rangeMinimum = Math.Max(totalMinimum, Math.Min(rangeMinimum, totalMaximum));
            rangeMaximum = Math.Max(rangeMinimum, Math.Min(rangeMaximum, totalMaximum));
            Invalidate();
        }

        private bool Vertical { get { return Orientation == RangeBarOrientation.Vertical; } }
        /// <summary>
        /// Pixels along the axis, less one mark height so that a mark centred on either end stays
        /// inside, and at least 1 so ToValue never divides by zero.
        /// </summary>
        private int Length { get { return Math.Max(1, (Vertical ? Height : Width) - HeightOfMark); } }
        private int ToPixel(int value)
        {
            // Width 220, HeightOfMark 20 and totals 0..10 give Length 200, so value 5 lands at 10
            // + 5*200/10 = 110. The long product avoids overflow, and the divisor of at least 1
            // covers equal totals.
            return HeightOfMark / 2 + (int)((long)(value - totalMinimum) * Length / Math.Max(1, totalMaximum - totalMinimum));
        }

        private int ToValue(int pixel)
        {
            // Inverse of ToPixel, rounded to the nearest value: pixel 121 gives (121-10)*10/200 =
            // 5.55, so 6. The result is not clamped; OnMouseMove does that.
            return totalMinimum + (int)Math.Round((double)(pixel - HeightOfMark / 2) * (totalMaximum - totalMinimum) / Length);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Centre of the cross axis. Span lays a rectangle along the axis from 'from' to 'to',
            // centred on this line with the given thickness and at least 1 pixel long.
            int across = (Vertical ? Width : Height) / 2;
            Rectangle Span(int from, int to, int thickness) => Vertical
                ? new Rectangle(across - thickness / 2, from, thickness, Math.Max(1, to - from))
                : new Rectangle(from, across - thickness / 2, Math.Max(1, to - from), thickness);
            e.Graphics.FillRectangle(SystemBrushes.ControlDark, Span(ToPixel(totalMinimum), ToPixel(totalMaximum), HeightOfBar));
            using (var inner = new SolidBrush(InnerColor))
                e.Graphics.FillRectangle(inner, Span(ToPixel(rangeMinimum), ToPixel(rangeMaximum), HeightOfBar));
            // Each mark is a 4-pixel block as tall as HeightOfMark, drawn after both bars so it
            // sits on top.
            foreach (int mark in new[] { rangeMinimum, rangeMaximum })
                e.Graphics.FillRectangle(SystemBrushes.ControlText, Span(ToPixel(mark) - 2, ToPixel(mark) + 2, HeightOfMark));
            // Draws DivisionNum + 1 ticks from end to end. A zero or negative DivisionNum draws
            // none, which also keeps the division below from dividing by zero.
            for (int i = 0; i <= DivisionNum && DivisionNum > 0; i++)
            {
                // This uses integer division: with ends at 10 and 210 and 3 divisions, tick 1
                // falls at 10 + 200*1/3 = 76.
                int at = ToPixel(totalMinimum) + (ToPixel(totalMaximum) - ToPixel(totalMinimum)) * i / DivisionNum;
                foreach (int side in ScaleOrientation == TopBottomOrientation.Both ? new[] { -1, 1 } : new[] { ScaleOrientation == TopBottomOrientation.Top ? -1 : 1 })
                {
                    // Side -1 is top or left and +1 is bottom or right. A tick starts at the
                    // mark's edge and runs HeightOfTick + 2 pixels outward.
                    int from = across + side * (HeightOfMark / 2), to = from + side * (HeightOfTick + 2);
                    if (Vertical) e.Graphics.DrawLine(SystemPens.ControlText, from, at, to, at);
                    else e.Graphics.DrawLine(SystemPens.ControlText, at, from, at, to);
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            int at = Vertical ? e.Y : e.X;
            // Any button pressed anywhere starts a drag of the nearer mark, and a tie goes to the
            // minimum mark.
            dragged = Math.Abs(at - ToPixel(rangeMinimum)) <= Math.Abs(at - ToPixel(rangeMaximum)) ? 0 : 1;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (dragged < 0)
                return;
            // The new value is clamped to the totals, and the dragged mark cannot pass the other
            // one.
            int value = Math.Max(totalMinimum, Math.Min(totalMaximum, ToValue(Vertical ? e.Y : e.X)));
            if (dragged == 0) RangeMinimum = Math.Min(value, rangeMaximum);
            else RangeMaximum = Math.Max(value, rangeMinimum);
            // Raised on every move during a drag, even when the value did not change.
            RangeChanging?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (dragged < 0)
                return;
            // Cleared before RangeChanged is raised, so handlers see no drag in progress.
            dragged = -1;
            RangeChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
