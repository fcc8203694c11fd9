using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStyles;
using Lorvitor.ComponentModel;
using BraneRix.SignalSheets.Drawing;
using BraneRix.UI.Forms.Win32;

namespace BraneRix.SignalSheets.Core
{
    /// <summary>
    /// Background layer of a signal sheet. It owns the time axis view and the scoring view, draws
    /// the grid and epoch watermarks, and tracks the compare scoring rows shown under the scoring
    /// view.
    /// </summary>
    public class BackgroundLayer : BraneRix.SignalSheets.Drawing.Layer
    {
        #region Fields

        private readonly TimeAxisView _timeAxisView;
        private readonly ScoringView _scoringView;
        private CompareScoringView[] _compareScoringViews;

        #endregion

        #region Constructors

        public BackgroundLayer(TimeAxisView timeAxisView, ScoringView scoringView)
        {
            _timeAxisView = timeAxisView;
            _scoringView = scoringView;

            Views.Add(_timeAxisView);
            Views.Add(_scoringView);

            // Start without compare scoring views
            _compareScoringViews = new CompareScoringView[0];
        }

        #endregion

        #region Properties

        /// <summary>
        /// Zero while the scoring view is hidden. Otherwise one time-axis height for the main
        /// scoring row plus one for each compare row, so with a 20 px axis and two compare rows
        /// this is 60.
        /// </summary>
        public int ScoringViewHeight
        {
            get
            {
                int height = 0;

                if (_scoringView.Visible)
                {
                    int numScoringLayers = 1 + _compareScoringViews.Length;
                    height += _timeAxisView.Height*numScoringLayers;
                }

                return height;
            }
        }

        public CompareScoringView[] CompareScoringViews
        {
            get { return _compareScoringViews; }
            set
            {
                // save original background layer height
                var oldBackgroundLayerHeight = TraceCanvas.LayersStartPos;
                // The new array is stored directly, and any change to its contents later is not
                // picked up, because the shift below only runs when this setter runs.
                _compareScoringViews = value;
                // get difference of background layers height
                var diffLayersHeight = TraceCanvas.LayersStartPos - oldBackgroundLayerHeight;

                // update all signal layers view top position value by this diff background layers height
                TraceCanvas.Document.Workspace.ActionManager.SuspendRecording();
                // Signal views are moved by the same height difference so they keep their place
                // below the background rows. The loop runs over ToArray(), a copy, because
                // SetPositionHeight may change the Views collection while it is being walked.
                foreach (var view in TraceCanvas.SignalLayer.Views.ToArray())
                {
                    // Recording is suspended around this loop so that the moves made here are not
                    // recorded as user actions.
                    ((TimeView)view).SetPositionHeight(view.Bounds.Top + diffLayersHeight, view.Bounds.Height);
                }
                TraceCanvas.Document.Workspace.ActionManager.ResumeRecording();
                Redraw();
            }
        }

        public TimeAxisView TimeAxisView
        {
            get { return _timeAxisView; }
        }

        /// <summary>
        /// The two views are hidden while the base layer draws, so it skips them. This method then
        /// draws the time axis itself, with its own scroll offset and clipping.
        /// </summary>
        public override void Draw(DrawEventArgs args)
        {
            bool timeAxisVisible = _timeAxisView.Visible;
            bool scoringVisible = _scoringView.Visible;
            _timeAxisView.Visible = false;
            _scoringView.Visible = false;
            base.Draw(args);
            _timeAxisView.Visible = timeAxisVisible;
            _scoringView.Visible = scoringVisible;

            ISignalSheet doc = TraceCanvas.Document;

            // Draw time axis.
            Rectangle timeAxisViewArea = _timeAxisView.Bounds;
            // The time axis is moved down by the vertical scroll offset, which keeps it in the
            // same place on screen while the traces scroll.
            timeAxisViewArea.Y += args.ScrollOffsetY;
            Rectangle regionViewRect = timeAxisViewArea;

            if (_timeAxisView.Visible)
            {
                if (args.IsInDirtyArea(regionViewRect))
                {
                    try
                    {
                        // The transform is undone in the finally block, so a failed axis draw
                        // cannot leave later drawing shifted.
                        args.Canvas.TranslateTransform(0, args.ScrollOffsetY);
                        _timeAxisView.Draw(args);
                    }
                    finally
                    {
                        args.Canvas.TranslateTransform(0, -args.ScrollOffsetY);
                    }
                }

                // Exclude the clip area while drawing the scoring view.
                // If not excluded it will paint over the text on the scoring view
                // since the scoring view is drawn at a later time.
                args.Canvas.SetClip(regionViewRect, CombineMode.Exclude);

                // The region is also cut out at the GDI level through the device context, because
                // GDI+ clipping set with SetClip does not carry over to native drawing on the same
                // HDC. The HDC must be released before any more Graphics calls are made.
                IntPtr hdc = args.Canvas.GetHdc();
                // with the current implementation of ExcludeClipRect,
                // it's required to specify coordinate relative to args.DirtyBounds.Top
                // even if we already specified coordinate relative to control before calling this function and then calling args.Canvas.SetClip
                WindowsAPI.ExcludeClipRect(hdc, regionViewRect.X,
                    regionViewRect.Top - args.DirtyBounds.Top - args.ScrollOffsetY,
                    regionViewRect.Right,
                    regionViewRect.Bottom - args.DirtyBounds.Top - args.ScrollOffsetY);
                args.Canvas.ReleaseHdc(hdc);

                // The grid is only drawn when the document is not bordered. The height passed in
                // is the whole canvas height, so grid lines run through all the trace rows.
                if (!TraceCanvas.Document.IsBordered)
                {
                    DateTime maxTime = _timeAxisView.TimeAxis.Max;
                    // if playback mode is "playback to end" we need to set max time to be recording's stop time
                    // to completely prevent playback past this time
                    if (((IPlaybackSheet)TraceCanvas.Document).PlayBackMode == PlayBackMode.PlayBackToEnd)
                    {
                        maxTime = TraceCanvas.Document.Workspace.Recording.StopTime;
                    }
                    _timeAxisView.DrawGrid(args, Canvas.Bounds.Height, doc.Colors.MajorGridColor, doc.Colors.MinorGridColor, doc.DrawMajorGrid, doc.DrawMinorGrid, maxTime);
                }
            }

            // Draw watermark(s) if the settings are enabled
            // and when user is not viewing the whole recording
            if (!doc.LockToWholeRecording && doc.ShowWatermark)
            {
                // Watermarks are not drawn when the whole recording is shown, because epochs would
                // be too narrow for them.
                DrawWatermarks(args, doc.ShowScoringWatermark, doc.ShowEpochWatermark);
            }
        }

        public override View FindEnclosingView(Point location)
        {
            if (_timeAxisView != null)
            {
                if (_timeAxisView.Visible)
                {
                    Rectangle viewArea = _timeAxisView.Bounds;
                    viewArea.Y += Canvas.YLocation;
                    if (viewArea.Contains(location))
                    {
                        return _timeAxisView;
                    }
                }
            }

            return base.FindEnclosingView(location);
        }

        // font family used for the epoch and score watermarks
        private static readonly FontFamily _ffamily = new FontFamily("Arial");

        // draws the epoch and scoring watermarks on the traces
        private void DrawWatermarks(DrawEventArgs args, bool showScoringWatermark, bool showEpochWatermark)
        {
            // Alpha comes from a percentage opacity setting, so 40 gives 40*255/100 = 102. The
            // outline is 10 points more opaque and is capped at 255.
            var font = Fonts.Tahoma.Regular.Px10;
            var opacityLevel = Lorvitor.ComponentModel.Constants.Settings.WatermarkOpacity;
            var color = Color.FromArgb(opacityLevel * 255 / 100, Color.Black);
            var outlineColor = Color.FromArgb(Math.Min((opacityLevel + 10) * 255 / 100, 255), Color.Black);
            var watermarkLocation = Lorvitor.ComponentModel.Constants.Settings.WatermarkLocation;

            var w = TraceCanvas.Document.Workspace;
            var epochLow = w.DateToEpoch(TraceCanvas.TimeAxis.Low);
            var epochHigh = w.DateToEpoch(TraceCanvas.TimeAxis.High);
            var epochWidth = TraceCanvas.TimeAxis.TimeSpanToPixels(TraceCanvas.Document.Workspace.EpochSize);

            // Key: epoch, Value: scoring watermark
            var scoringWatermark = new Dictionary<int, string>();
            foreach (Marker marker in TraceCanvas.MarkerLayer.IntervalMarkers)
            {
                var type = w.Application.Events.Types[marker.Key.Type];
                if (type.IsScoring && !string.IsNullOrEmpty(type.Properties.ShortLabel))
                {
                    // If two scoring markers begin in the same epoch, the later one replaces the
                    // earlier. Only one label can be shown per epoch.
                    scoringWatermark[w.DateToEpoch(marker.Period.From)] = type.Properties.ShortLabel;
                }
            }
            // get the epoch number and scoring watermark text on respective epochs
            // and draw them inside the epoch
            var smoothingMode = args.Canvas.SmoothingMode;
            args.Canvas.SmoothingMode = SmoothingMode.AntiAlias;

            // Both end epochs are included, so an epoch that is only partly visible at either edge
            // still gets its watermark.
            for (int epoch = epochLow; epoch <= epochHigh; epoch++)
            {
                var x = TraceCanvas.TimeAxis.DateToPixel(w.EpochToDate(epoch)) - Canvas.XLocation; // left-most position of this epoch
                var epochWatermark = showEpochWatermark ? epoch.ToString() : string.Empty;
                var epochSize = args.Canvas.MeasureString(epochWatermark, font);

                var scoreWatermark = string.Empty;
                if (showScoringWatermark && scoringWatermark.ContainsKey(epoch))
                {
                    scoreWatermark = scoringWatermark[epoch];
                }
                var scoreSize = args.Canvas.MeasureString(scoreWatermark, font);
                // The score is measured at 1.5 times the size of the epoch number so it stands
                // out. This matches the 3/2 factor between the font sizes in
                // FindOptimalWatermarkSizeRatio.
                scoreSize.Width = scoreSize.Width * 3 / 2;  // Make sure the score watermark is noticeably larger than the epoch number watermark
                scoreSize.Height = scoreSize.Height * 3 / 2;

                var ratio = FindOptimalWatermarkSizeRatio(epochWidth, epochSize, scoreSize, showScoringWatermark, showEpochWatermark);
                // A ratio near zero means the watermarks do not fit in the epoch width, so nothing
                // is drawn for this epoch.
                if (ratio < 1.0e-3) continue;

                using (Brush brush = new SolidBrush(color))
                {
                    using (GraphicsPath path = new GraphicsPath())
                    {
                        using (StringFormat stringFormat = new StringFormat())
                        {
                            int xLocation, yLocation;
                            PointF[] plgPts;

                            if (showScoringWatermark && !string.IsNullOrEmpty(scoreWatermark))
                            {
                                // The space left over in the epoch is split evenly into gaps: one
                                // more gap than there are non-empty strings. For example, a 300 px
                                // epoch holding a 120 px score and a 60 px number leaves 120 px,
                                // which gives three gaps of 40 px, so the score starts at x+40.
                                xLocation = (int)(x + (epochWidth - scoreSize.Width  * ratio - epochSize.Width * ratio) / (Math.Sign(scoreSize.Width) + Math.Sign(epochSize.Width) + 1));
                                yLocation = SetVerticalLocation(watermarkLocation, ref scoreSize, ratio);

                                plgPts = new[] { PointF.Empty, new PointF(scoreSize.Width * ratio, 0), new PointF(0, scoreSize.Height * ratio) };
                                path.AddString(scoreWatermark, _ffamily, 0, font.Size, Point.Empty, stringFormat);
                                // The glyph path is stretched from its own bounds to the target
                                // box of width*ratio by height*ratio, so the outline fills that
                                // box exactly.
                                path.Transform(new Matrix(path.GetBounds(), plgPts));
                                args.Canvas.TranslateTransform(xLocation, yLocation);
                                args.Canvas.FillPath(brush, path);
                                args.Canvas.DrawPath(new Pen(outlineColor, 1.0f), path);
                                args.Canvas.TranslateTransform(-xLocation, -yLocation);
                                path.Reset();
                            }

                            if (showEpochWatermark)
                            {
                                var scoreMarkerWidth = (epochWidth - scoreSize.Width * ratio - epochSize.Width * ratio) / (Math.Sign(scoreSize.Width) + Math.Sign(epochSize.Width) + 1);
                                // The epoch number sits right-aligned, one gap in from the right
                                // edge of the epoch, using the same gap width as the score.
                                xLocation = (int)(x + epochWidth - scoreMarkerWidth - epochSize.Width * ratio);
                                yLocation = SetVerticalLocation(watermarkLocation, ref epochSize, ratio);

                                plgPts = new[] { PointF.Empty, new PointF(epochSize.Width * ratio, 0), new PointF(0, epochSize.Height * ratio) };
                                path.AddString(epochWatermark, _ffamily, 0, font.Size, Point.Empty, stringFormat);
                                path.Transform(new Matrix(path.GetBounds(), plgPts));
                                args.Canvas.TranslateTransform(xLocation, yLocation);
                                args.Canvas.FillPath(brush, path);
                                args.Canvas.DrawPath(new Pen(outlineColor, 1.0f), path);
                                args.Canvas.TranslateTransform(-xLocation, -yLocation);
                                path.Reset();
                            }
                        }
                    }
                }
            }
            font.Dispose();
            args.Canvas.SmoothingMode = smoothingMode;
        }

        // The top side of the watermark will always be at this Y location:
        private int SetVerticalLocation(WatermarkVerticalLocation watermarkLocation, ref SizeF size, float ratio)
        {
            int yLocation;
            switch (watermarkLocation)
            {
                case WatermarkVerticalLocation.Top: yLocation = TraceCanvas.LayersStartPos + 5; break;
                case WatermarkVerticalLocation.Bottom: yLocation = (int)(TraceCanvas.Bounds.Height - TraceCanvas.LayersStartPos - size.Height * ratio - 5); break;
                default: yLocation = (int)((TraceCanvas.Bounds.Height - TraceCanvas.LayersStartPos - size.Height * ratio) / 2); break;
            }

            return yLocation;
        }

        // We want the epoch and scoring watermarks to be as big as possible (rationale: better visibility),
        // yet we also need to make sure that both fit in the area available, and in the case of
        // the scoring watermark, its size cannot be bigger than the height of the traces (event range),
        // or the watermark will be drawn over the event marker window borders.
        // This function simply uses the value of the ratio we found using our normal font sizes and stretches the
        // height to either the available empty space (for epoch watermarks), or as close as we can from the height of the event range (for scores).
        private float FindOptimalWatermarkSizeRatio(int availableSpace, SizeF epochSize, SizeF scoringSize, bool showScoreMark, bool showEpochMark)
        {
            const int epochFontPx = 30;     // font size for normal epoch watermarks
            const int epochFontMaxPx = 140; // stretching to this point for big ones (when epoch watermarks are the only watermarks)
            const int serifFontPx = epochFontPx * 3 / 2;    // font size for normal scoring watermarks
            const int serifFontMaxPx = epochFontMaxPx * 3 / 2;  // stretching to this point for big ones (when scoring watermarks are showing too)
            const int space = 15;

            // This counts gaps, not glyphs: one more gap than the number of watermarks shown.
            var markers = 1 + (showScoreMark ? 1 : 0) + (showEpochMark ? 1 : 0);   // number of markers to be drawn inside the epoch
            var epochRatio = epochSize.Height > 0.01 ? epochFontPx / epochSize.Height : 0;     // ratio is the same for all epoch watermarks
            var scoringRatio = scoringSize.Height > 0.01 ? serifFontPx / scoringSize.Height : 0; // ratio is also the same for all scoring watermarks

            // First, we will see if we can show the two watermarks (height of epoch and scoring watermarks) inside every scored epoch.
            // This is the most common case (fitting both watermarks) and therefore we will check it first.
            var availableSpaceNeeded = space * markers + epochSize.Width * epochRatio + scoringSize.Width * scoringRatio;

            // In the first round, use the normal font sizes and make sure the epoch and scoring watermarks don't touch
            if (availableSpaceNeeded > availableSpace) return 0;

            // Then, if scoring watermarks are shown, we will make the watermarks as big as possible (within reason)
            if (scoringSize.Height > 0.01)
            {
                // The score is sized against a 45 px base height, scaled by how much spare width
                // there is and capped at 210 px. It is then divided by the measured height to give
                // the ratio. For example, 600 px available with 200 px needed gives min(135, 210)
                // = 135.
                return Math.Min(serifFontPx * availableSpace / availableSpaceNeeded, serifFontMaxPx) / scoringSize.Height;
            }

            // If only the epoch watermarks are shown, we will make them bigger to fit the available space
            if (epochSize.Height > 0.01)
            {
                // When there is no score, the epoch number grows from 30 px toward a cap of 140 px
                // in the same way.
                return Math.Min(epochFontPx * availableSpace / availableSpaceNeeded, epochFontMaxPx) / epochSize.Height;
            }
            return 0;
        }

        public ScoringView ScoringView
        {
            get { return _scoringView; }
        }

        public override void CanvasSizeChanged(Size diff)
        {
            base.CanvasSizeChanged(diff);

            bool resizable = true;
            ISignalSheet trace = TraceCanvas.Document;

            if (trace != null)
            {
                // The axis width is fixed while the sheet is locked to the whole recording or when
                // the document reports it cannot be resized.
                resizable = !trace.LockToWholeRecording;
                if (!trace.IsResizable())
                {
                    resizable = false;
                }
            }

            _timeAxisView.SetAxisWidth(Bounds.Width, resizable);
        }
        public SignalCanvas TraceCanvas
        {
            get { return (SignalCanvas) Canvas; }
        }

        public int TimeAxisHeight
        {
            get
            {
                return _timeAxisView.Visible ? _timeAxisView.DesiredHeight : 0;
            }
        }

        /// <summary>
        /// Returns the same array as CompareScoringViews, but is read-only.
        /// </summary>
        public CompareScoringView[] CompareScoringsView
        {
            get { return _compareScoringViews; }
        }

        #endregion
    }
}
