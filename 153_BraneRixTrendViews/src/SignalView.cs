/*
 * Draws a signal as a polyline inside a trend view, taking the line segments from a PolygonCacheF
 * that maps the signal onto the shared time axis and this view's value axis. Draw first resizes
 * the value axis to the current bounds. GetPolygonParts then requests the parts for the visible
 * pixel range, and DrawPolygonParts draws those that are ready. The cache reports changed parts
 * back through UpdatePart, which asks for a redraw, and UpdateWithNewData refreshes partial parts
 * while the signal is still recording.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Lorvitor.ComponentModel;
using BraneRix.UI.Core;
using BraneRix.UI.Core.Polygons;
using IWorkDone = Lorvitor.ComponentModel.UI.IWorkDone;
using INotifyAsynchWorkDone = Lorvitor.ComponentModel.UI.INotifyAsynchWorkDone;

using Drawing=System.Drawing;


namespace BraneRix.TrendViews
{
    public class SignalView : ResultView, IPolygonCacheOwnerF, INotifyAsynchWorkDone
    {
        private PolygonCacheF _cache;
        private Color _penColor;
        private ISignal _signal;
        private ValueAxis _valueAxis=null;

        /// <summary>
        /// Set once the signal has gone offline and one last refresh has been made; after that,
        /// UpdateWithNewData returns early.
        /// </summary>
        private bool _finalUpdate;

        public SignalView(Color color, ISignal signal, SleepPlotInfo info, int height)
            : base(info, height)
        {
            _penColor = color;
            _signal = signal;

            _valueAxis=new ValueAxis();
            _valueAxis.Height = height;

            // The cache is created with this view as owner, so it calls back into UpdatePart and
            // uses NotifyAsynchWorkDone.
            _cache = new PolygonCacheF(this, Info.TimeAxis, ValueAxis, signal, info.Fetcher);
            _cache.CalculateInBackground = true;
        }

        protected override void Draw(Graphics canvas, bool isPrinting)
        {
            // Background calculation is turned off when printing, and nothing in this class turns
            // it back on for later screen draws.
            if (isPrinting)
                _cache.CalculateInBackground = false;
            
            canvas.SetClip(LayoutBounds);

            Rectangle bounds = Bounds;
            // set if it isnt set totheheight
            _valueAxis.Height = bounds.Height;

            DrawSignal(canvas, bounds);
            base.Draw(canvas, isPrinting);
        }

        protected virtual void DrawSignal(Graphics canvas, Rectangle bounds)
        {
            if (Signal != null)
            {
                IEnumerable<PolygonPartF> partsToDraw = GetPolygonParts(bounds);
                DrawPolygonParts(canvas, partsToDraw, bounds);
            }
        }

        public override void Dispose()
        {
        }

        public override void Clear()
        {
            _cache.Clear();
        }

        public ValueAxis ValueAxis
        {
            get
            {
                return _valueAxis;
            }
        }

        public ISignal Signal
        {
            get
            {
                return _signal;
            }
        }

        protected PolygonCacheF Cache
        {
            get { return _cache; }
        }

        public Color PenColor
        {
            get
            {
                return _penColor;
            }
        }

        protected IEnumerable<PolygonPartF> GetPolygonParts(Rectangle bounds)
        {
            // Both calls use the pixel range from 0 to the view width, so parts are addressed in
            // view-local x coordinates.
            _cache.SetScreenRange(new Range(0, bounds.Width), null);
            return _cache.GetPolygon(new Range(0, bounds.Width));
        }

        protected void DrawPolygonParts(Graphics graphics, IEnumerable<PolygonPartF> partsToDraw, Rectangle bounds)
        {
            try
            {
                Rectangle clip = bounds;
                clip.Y += 5;
                clip.Height -= 5;

                graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

                // Moves the origin to the view's corner and then to each part's start pixel, so
                // point coordinates are relative to their part; every translation is undone in
                // reverse.
                graphics.TranslateTransform(bounds.X, bounds.Y);
                
                using (Pen pen = new Pen(_penColor, -1))
                {
                    foreach (PolygonPartF part in partsToDraw)
                    {
                        // Parts still being computed or without points are skipped here and drawn
                        // on a later redraw.
                        if (!part.IsReady || part.IsEmpty)
                            continue;

                        graphics.TranslateTransform(part.Range.Start, 0);
                        
                        // Connects consecutive points, so a part with n points gives n - 1
                        // segments and a single point draws nothing.
                        for (int x = 1; x < part.Points.Length; x++)
                            graphics.DrawLine(pen, part.Points[x - 1], part.Points[x]);

                        graphics.TranslateTransform(-part.Range.Start, 0);
                    }
                }

                graphics.TranslateTransform(-bounds.X, -bounds.Y);
                graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
            }
            catch
            {
            }
        }

        public override void UpdateWithNewData()
        {
            base.UpdateWithNewData();

            if (_signal != null)
            {
                bool isOnline = _signal.IsOnline;

                if (!isOnline && _finalUpdate)
                    return;

                if (!isOnline)
                    _finalUpdate = true;

                IEnumerable<PolygonPartF> parts = _cache.Parts;
                DateTime signalStopTime = _signal.StopTime;

                // Only partial parts are refreshed, and the loop stops at the first one whose
                // start pixel maps to a time at or after the signal's stop time.
                foreach (PolygonPartF part in parts)
                {
                    if (part.IsPartialPart)
                    {
                        if (Info.TimeAxis.PixelToDate(part.Range.Start) >= signalStopTime)
                            break;

                        _cache.UpdatePartWithNewData(part, null);
                    }
                }
            }
        }

        #region IPolygonCacheOwnerF Members

        public void UpdatePart(PolygonPartF part)
        {
            // The cache calls this when a part changes; empty parts do not trigger a redraw.
            if (part.IsEmpty == false)
                Info.RaiseViewNeedsRedraw(this);
        }

        public INotifyAsynchWorkDone NotifyAsynchWorkDone
        {
            get { return this; }
        }
        #endregion

        #region INotifyAsynchWorkDone Members

        public void NotifyWorkDone(IWorkDone receiver, object workItem)
        {
            // Hands the finished work item straight back to the receiver on the calling thread.
            receiver.WorkDone(workItem);
        }

        #endregion
    }
}
