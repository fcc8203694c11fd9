/*
 * Holds an abstract node in a tree of plot rows, where each view keeps its own rectangle and a
 * list of child views. Most operations recurse from a view into its children: drawing, the
 * left-hand axis column, mouse routing and data updates. Setting Bounds lays out the children, and
 * LayoutBounds (the union of a view's own and all descendants' rectangles) is used for clipping
 * and mouse hit-testing. Visibility changes and signal lookups both go through the shared
 * SleepPlotInfo object.
 */
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;
using Lorvitor.CommonStyles;
using static Lorvitor.CommonStyles.Colors;
using static Lorvitor.CommonStyles.Fonts;
using Lorvitor.CommonImages.Images16x16;
using Lorvitor.ParameterLibrary;
using BraneRix.UI.Core;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Linq;
using System.Windows.Forms;
using Size = System.Drawing.Size;

namespace BraneRix.PelmeRel
{
    public abstract class ResultView
    {
        /// <summary>
        /// The height given here is returned by Height unless a subclass overrides it. A new view
        /// starts visible, with zero margin, an empty label and centred label alignment.
        /// </summary>
        protected ResultView(SleepPlotInfo info, int height)
        {
            _children = new List<ResultView>();
            _axisLabel = String.Empty;
            Info = info;
            _height = height;
            _yMargin = 0;
            _isVisible = true;
            _axisLabelAlignment = StringAlignment.Center;
        }

        public abstract void Dispose();

        public abstract void Clear();

        /// <summary>
        /// Clipping to LayoutBounds rather than Bounds lets children that extend past this view's
        /// own rectangle still paint, while anything outside the whole subtree is cut off.
        /// </summary>
        public void Render(Graphics canvas, bool isPrinting)
        {
            canvas.TextRenderingHint = TextRenderingHint.AntiAlias;
            canvas.SetClip(LayoutBounds);
            Draw(canvas, isPrinting);
        }

        /// <summary>
        /// The base implementation only recurses into the children. Subclasses draw their own
        /// content and then call this, so children paint over the parent.
        /// </summary>
        protected virtual void Draw(Graphics canvas, bool isPrinting)
        {
            Rectangle bounds = LayoutBounds;
            bounds.Height += 1;

            foreach (var child in Children)
                child.Draw(canvas,isPrinting);
        }

        /// <summary>
        /// A separate pass for overlay drawing; the base implementation just forwards it to each
        /// child.
        /// </summary>
        public virtual void DrawInTopLayer(Graphics canvas)
        {
            foreach (var child in Children)
                child.DrawInTopLayer(canvas);
        }

        public virtual bool AxisMouseMove(Point pt)
        {
            return true;
        }

        /// <summary>
        /// When true, the parent's Bounds setter stacks this view below the previous auto-arranged
        /// sibling. When false, the view is placed at the parent's top, offset by its own YMargin,
        /// and may overlap siblings.
        /// </summary>
        public bool AutoArrange { get; set; }=true;

        /// <summary>
        /// Draws the axis column of width axisWidth at the left of Bounds. It draws an optional
        /// image with the label beside it, or a centred label, then tick labels, then recurses into
        /// the children.
        /// </summary>
        public void DrawAxis(Graphics canvas, int axisWidth, bool isPrinting)
        {
            Rectangle r = Bounds;
            r.Width = axisWidth;

            Font font = Fonts.Tahoma.Regular.Px12;
            Rectangle labelRect = r;

            Size labelSz = Size.Empty;
			if (!String.IsNullOrEmpty(_axisLabel))
				labelSz = TextRenderer.MeasureText(_axisLabel, font);

            PointF textLoc = new PointF(r.X, r.Top + r.Height / 2 - labelSz.Height / 2);

            if (_image != null)
            {
                var sz = _image.Size;
                // The image is fitted into a 24×24 box while keeping its aspect ratio. For
                // example, a 48×32 image gives min(0.5, 0.75) = 0.5 and is drawn at 24×16, and a
                // 16×16 image is scaled up by 1.5 to 24×24.
                float scale = Math.Min(24.0f / sz.Width, 24.0f / sz.Height);
                labelRect.Width = (int)(sz.Width * scale);
                labelRect.Height = (int)(sz.Height * scale);

                labelRect.X = 2 + r.X;
                labelRect.Y = r.Y + (r.Height / 2 - labelRect.Height / 2);


                canvas.DrawImage(_image, labelRect);

                // With an image, the label text starts 8 px right of the image and is vertically
                // centred using its measured height; tick placement later reuses this X.
                textLoc = new PointF(labelRect.X + labelRect.Width + 8, r.Y + (r.Height / 2 - labelSz.Height / 2));
                if (!String.IsNullOrEmpty(_axisLabel))
                {
                    // Printing draws with GDI+ DrawString; the screen path draws with TextRenderer
                    // at the truncated integer point.
                    if (isPrinting)
                        canvas.DrawString(AxisLabel, font, Brushes.Black, textLoc);
                    else
                        TextRenderer.DrawText(canvas, AxisLabel, font, Point.Truncate(textLoc), Color.Black, Color.Transparent);
                }
            }
            else if (!String.IsNullOrEmpty(_axisLabel))
            {
                // Without an image, the label is centred in the axis column. textLoc is still
                // computed because the tick rectangles below start from textLoc.X.
                textLoc = new PointF(r.X + r.Width / 2 - labelSz.Width / 2, r.Top + r.Height / 2 - labelSz.Height / 2); 
                if (_axisLabelAlignment == StringAlignment.Far)
                    textLoc.X = labelRect.Width - 1 - labelSz.Width / 2;

                if (isPrinting)
                {
                    StringFormat fmt = new StringFormat(StringFormat.GenericTypographic);
                    fmt.Alignment = StringAlignment.Center;
                    fmt.LineAlignment = StringAlignment.Center;
                    fmt.FormatFlags |= StringFormatFlags.NoClip;

                    canvas.DrawString(AxisLabel, font, Brushes.Black, r, fmt);
                }
                else
                {
                    const TextFormatFlags flags = TextFormatFlags.HorizontalCenter |
                                                        TextFormatFlags.NoClipping |
                                                        TextFormatFlags.VerticalCenter |
                                                        TextFormatFlags.WordBreak;

                    TextRenderer.DrawText(canvas, AxisLabel, font, r, Color.Black, Color.Transparent, flags);
                }
            }
            font.Dispose();

            // Each tick is a (text, fraction) pair. Fraction 0 maps to the top of Bounds, 1 to the
            // bottom, and values in between are linear; half the text height is then subtracted to
            // centre it. For example, with Top 100, Bottom 200 and value 0.25, the tick centre is
            // at y = 125.
            if (AxisTicks != null)
            {
                var axisBounds = Bounds;
                axisBounds.Width = axisWidth;
                var sf = new StringFormat();
                sf.Alignment = StringAlignment.Far;
                sf.FormatFlags = StringFormatFlags.NoClip;
                sf.LineAlignment = StringAlignment.Center;
                using (var tickFont = Fonts.Tahoma.Regular.Tiny)
                using (var brush = new SolidBrush(Colors.Black.SixtyPercent))
                {
                    foreach (var (tick, val) in AxisTicks)
                    {
                        var szT = canvas.MeasureString(tick, tickFont);
                        var posT = (float)((1 - val) * axisBounds.Top + val * axisBounds.Bottom) - szT.Height / 2f;
                        // The tick rectangle starts after the label's width and is right-aligned
                        // by sf. With no label, labelSz is empty, so the rectangle has zero height
                        // and the text shows only because of NoClip.
                        var rectT = new RectangleF(textLoc.X + labelSz.Width, posT, axisBounds.Width - labelSz.Width - textLoc.X, labelSz.Height);
                        canvas.DrawString(tick, tickFont, brush, rectT, sf);
                    }
                }
            }

            foreach (var child in Children)
                child.DrawAxis(canvas,axisWidth,isPrinting);
        }

        public virtual void DrawResults(ParametersPanel resultsPanel)
        {

        }

        public virtual void HideResults(ParametersPanel resultsPanel)
        {

        }

        /// <summary>
        /// The event goes only to the first child, in list order, whose LayoutBounds grown by 1 px
        /// contains the point, and that child's result is returned. It returns false when no child
        /// is hit.
        /// </summary>
        public virtual bool MouseDown(Point pt, MouseButtons whichButton)
        {
            bool result=false;

            foreach (var child in Children)
            {
                Rectangle r = child.LayoutBounds;
                r.Inflate(1, 1);

                if (r.Contains(pt))
                {
                    result = child.MouseDown(pt, whichButton);
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Unlike MouseDown, this forwards to every child whose grown bounds contain the point, so
        /// overlapping children all receive the move.
        /// </summary>
        public virtual void MouseMove(Point pt)
        {
            foreach (var child in Children)
            {
                Rectangle r = child.LayoutBounds;
                r.Inflate(1, 1);

                if (r.Contains(pt))
                    child.MouseMove(pt);
            }
        }

        public virtual void MouseLeave()
        {

        }

        public virtual bool Visible
        {
            get => _isVisible;
            // Info is notified only on an actual change, so setting the same value repeatedly
            // raises nothing.
            set
            {
                if (_isVisible!=value)
                {
                    _isVisible = value;
                    Info.RaiseVisibleChanged(this);
                }
            }
        }

        private readonly int _height;
        public virtual int Height => _height;

        private Image _image;
        public Image AxisImage
        {
            get => _image;
            set => _image = value;
        }

        public string AxisLabel
        {
            get => _axisLabel;
            set => _axisLabel = value;
        }

        /// <summary>
        /// Returns a copy, so callers may add children while iterating it; each access allocates a
        /// new array.
        /// </summary>
        public ResultView[] Children => _children.ToArray();

        /// <summary>
        /// Adding a child does not lay it out. It gets its rectangle the next time this view's
        /// Bounds is assigned.
        /// </summary>
        public void AddChild(ResultView view)
        {
            view.Parent = this;
            _children.Add(view);
        }


        private int _yMargin;
        public int YMargin
        {
            get => _yMargin;
            set => _yMargin=value;
        }

        public virtual Rectangle LayoutBounds
        {
            get
            {
                Rectangle result = _bounds;

                foreach (var child in Children)
                    result = Rectangle.Union(result, child.LayoutBounds);

                return result;
            }
        }

        private Rectangle _bounds;
        public Rectangle Bounds
        {
            get => _bounds;
            // Assigning each child's Bounds recurses, so the whole subtree is laid out from one
            // assignment. For example, with the parent at Y 0: auto child A (height 20, margin 0)
            // gets Y 0–20, auto child B (height 30, margin 5) gets Y 25–55, and non-auto child C
            // (height 10, margin 3) gets Y 3–13, overlapping A. All children take the parent's X
            // and width.
            set
            {
                _bounds = value;
                var r = Bounds;
                var rNext = r;
                foreach (var view in Children)
                {
                    if (!view.AutoArrange)
                    {
                        var box = r;
                        box.Y += view.YMargin;
                        box.Height = view.Height;
                        view.Bounds = box;
                    }
                    else
                    {
                        rNext.Height = view.Height;
                        rNext.Y += view.YMargin;
                        view.Bounds = rNext;
                        rNext.Y = rNext.Bottom;
                    }
                }
            }
        }

        public ResultView Parent { get; set; }

        internal SleepPlotInfo Info { get; }

        /// <summary>
        /// Returns the recording's signal of this type if there is one. Otherwise it finds the
        /// first configured group that contains the type and returns the first other member present
        /// in the recording. It returns null when a required object is missing, no group contains
        /// the type, or no member is recorded.
        /// </summary>
        protected ISignal CreateSignal(SignalType signalType)
        {
            if (Info?.Workspace?.Recording?.Signals == null)
                return null;

            var sig = Info.Workspace.Recording.Signals[signalType];
            if (sig != null)
                return sig;

            if (Info?.Workspace?.Application?.SignalTypes?.Groups == null)
                return null;

            foreach (var group in Info.Workspace.Application.SignalTypes.Groups)
            {
                if (group.Contains(signalType))
                {
                    foreach (var groupMemberSigType in group)
                    {
                        if (!groupMemberSigType.IsMatch(signalType))
                        {
                            sig = Info.Workspace.Recording.Signals[groupMemberSigType];
                            if (sig != null)
                                return sig;
                        }
                    }
                    return null;
                }
            }

            return sig;
        }

        /// <summary>
        /// Forwards the new interpreter, parameters and period statistics down the tree; subclasses
        /// override this to refresh their own values.
        /// </summary>
        public virtual void UpdateResultValues(IInterpreter interpreter, IParameters parameters, IStatsInPeriod stats)
        {
            foreach (var child in Children)
                child.UpdateResultValues(interpreter, parameters, stats);
        }

        /// <summary>
        /// The default means no tooltip: an empty string and an empty rectangle.
        /// </summary>
        public virtual Pair<string, Rectangle> GetResultToolTip(Point location)
        {
            return new Pair<string, Rectangle>(String.Empty, Rectangle.Empty);
        }

        /// <summary>
        /// These two iterate the live list rather than the Children copy, so adding a child during
        /// the call would throw from the enumerator.
        /// </summary>
        public virtual void UpdateWithNewData()
        {
            foreach (var child in _children)
                child.UpdateWithNewData();
        }

        public virtual void NewSignalAdded(ISignal signal)
        {
            foreach (var child in _children)
                child.NewSignalAdded(signal);
        }

        public virtual void OnSizeChanged()
        {
            foreach (var child in Children)
                child.OnSizeChanged();
        }

        /// <summary>
        /// Routed like MouseDown: only the first child hit, using 1 px grown bounds, receives the
        /// click.
        /// </summary>
        public virtual void ResultViewMouseDown(Point location)
        {
            foreach (var child in Children)
            {
                Rectangle r = child.LayoutBounds;
                r.Inflate(1, 1);

                if (r.Contains(location))
                {
                    child.ResultViewMouseDown(location);
                    break;
                }
            }
        }

        /// <summary>
        /// The first child hit decides the answer; it is false when the point is outside every
        /// child.
        /// </summary>
        public virtual bool CanClickResultsTooltip(Point location)
        {
            foreach (var child in Children)
            {
                Rectangle r = child.LayoutBounds;
                r.Inflate(1, 1);

                if (r.Contains(location))
                {
                    return child.CanClickResultsTooltip(location);
                }
            }

            return false;
        }

        /// <summary>
        /// Tick labels paired with their position fraction (0 = top, 1 = bottom), read by DrawAxis;
        /// null draws no ticks.
        /// </summary>
        public List<(string, double)> AxisTicks { get; set; }

        private readonly List<ResultView> _children;
        private string _axisLabel;
        private readonly StringAlignment _axisLabelAlignment;
        private bool _isVisible;

        /// <summary>
        /// Draws a label centred horizontally at the top of the given bounds, using a 7-point
        /// Tahoma created and disposed on each call. Printing uses DrawString; the screen uses
        /// TextRenderer with word wrapping.
        /// </summary>
        protected void DrawResultsLabel(Graphics canvas, string label, Rectangle bounds, bool isPrinting)
        {
            using (var font = new Font("Tahoma", 7))
            {
                if (isPrinting)
                {
                    StringFormat fmt = new StringFormat(StringFormat.GenericTypographic);
                    fmt.Alignment = StringAlignment.Center;
                    fmt.LineAlignment = StringAlignment.Near;

                    canvas.DrawString(label, font, Brushes.Black, bounds, fmt);
                }
                else
                {
                    const TextFormatFlags flags = TextFormatFlags.HorizontalCenter |
                                                        TextFormatFlags.NoClipping |
                                                        TextFormatFlags.WordBreak;

                    TextRenderer.DrawText(canvas, label, font, bounds, Color.Black, Color.Transparent, flags);
                }
            }
        }
    }
}
