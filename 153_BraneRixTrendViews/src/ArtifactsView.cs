/*
 * Draws a signal-quality row in a trend view from two cached inputs, both refreshed by
 * UpdateResultValues: the qualities of the SpO2, cannula airflow, thorax and abdomen signals, and
 * the device events found for the time axis period. DrawResults shows the lowest available quality
 * as one coloured gel and writes it into the recording info. The hover tooltip shows all four gels
 * side by side. Relevant device events appear as red or green flags along the bottom edge.
 * Hovering the axis corner sets a flag that makes the result tooltip a time-stamped event log, and
 * ResultTooltipSize and OnResultTooltipDraw both read that flag.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.Statistics;
using BraneRix.TrendViews.Resources;
using BraneRix.TrendViews.Properties;
using Lorvitor.ScoringEngine.Core;

namespace BraneRix.TrendViews
{
    /// <summary>
    /// Per-signal qualities are NaN whenever the signal is absent or online, and NaN renders as an
    /// empty grey gel. _results is null until the first UpdateResultValues, and drawing the top
    /// layer and mouse hover skip their marker loops until then.
    /// </summary>
    public class ArtifactsView : GroupView
    {
        /// <summary>
        /// Written only by UpdateResultValues, which resets all four before refilling them, so a
        /// signal that disappears between updates falls back to the grey state.
        /// </summary>
        private double _airflowQualityValue;
        private double _spO2QualityValue;
        private double _abdomenQualityValue;
        private double _thoraxQualityValue;
        /// <summary>
        /// Device events from the last update; DrawAxis, DrawInTopLayer, MouseMove and GetEventLog
        /// all enumerate or count it.
        /// </summary>
        private IFindResult _results;
        /// <summary>
        /// True while the mouse is inside the corner square tested by AxisMouseMove; it switches
        /// the result tooltip between the event log and the four quality gels.
        /// </summary>
        private bool _mouseOverDeviceList;

        /// <summary>
        /// Result of IsDeviceEventRelevant: Red and Green pick the flag image and its vertical
        /// position, while NotRelevant events get no flag and no hover text.
        /// </summary>
        private enum FlagType
        { 
            Green,
            Red,
            NotRelevant
        }


        #region Constructor, Overrides and Properties 

        public ArtifactsView(SleepPlotInfo info)
            : base(info)
        {
            // Starting at NaN means a paint before any update treats every signal as unavailable
            // rather than as quality 0.
            _spO2QualityValue = double.NaN;
            _airflowQualityValue = double.NaN;
            _abdomenQualityValue = double.NaN;
            _thoraxQualityValue = double.NaN;
            AxisImage = Properties.Resources.alert;
            AxisLabel = "Quality";
            ArtifactsPeriodView view = new ArtifactsPeriodView(Info,6);
            view.YMargin += 18;
            AddChild(view);

        }



        /// <summary>
        /// Hit-tests a 13-by-13 pixel square just inside the top-left corner of LayoutBounds; the
        /// strict comparisons exclude its edges. Returns false only on the move that enters or
        /// leaves the square and flips _mouseOverDeviceList. Moves that keep the same state return
        /// true. Example: with bounds at (0,40), the first move to (5,45) sets the flag and returns
        /// false, and further moves inside return true.
        /// </summary>
        public override bool AxisMouseMove(Point pt) 
        {
            Rectangle bounds = this.LayoutBounds;
            if ((pt.X > bounds.X) && (pt.Y > bounds.Y) &&
              (pt.X < bounds.X + 13) && (pt.Y < bounds.Y + 13))
            {
                if (!_mouseOverDeviceList)
                {
                    _mouseOverDeviceList = true;
                    return false;
                }
            }
            else if (_mouseOverDeviceList)
            {
                _mouseOverDeviceList = false;
                return false;
            }

            return true;
        }          

        /// <summary>
        /// Draws one summary gel for the lowest available quality. The label is measured in Tahoma
        /// 7pt and gets a rectangle from below the 71x27 gel to 2 pixels above the bottom, centred
        /// in resultsWidth. The gel is centred over the label.
        /// </summary>
        public override void DrawResults(Graphics canvas, int resultsWidth, bool isPrinting)
        {
            base.DrawResults(canvas, resultsWidth, isPrinting);

            Rectangle bounds = LayoutBounds;
            bounds.Width = resultsWidth;

            String label = Strings.SignalQuality;
            Font font = new Font("Tahoma", 7f, FontStyle.Regular);
            Size labelSize = TextRenderer.MeasureText(label, font);
            font.Dispose();
            Rectangle signalQualityBounds = new Rectangle(0, bounds.Y + 1, 71, 27);
            Rectangle signalQualityText = new Rectangle(0, signalQualityBounds.Bottom, labelSize.Width, bounds.Bottom - signalQualityBounds.Bottom - 2);
            // Example: bounds.X 0, resultsWidth 200 and a label 80 wide give x = 60, so the label
            // spans 60 to 140. The gel X is 60 + 40 - 35 = 65.
            int x = bounds.X + bounds.Width / 2 - labelSize.Width / 2;
            signalQualityText.X += x;
            signalQualityBounds.X = signalQualityText.X + signalQualityText.Width / 2 - signalQualityBounds.Width / 2;

            string value = string.Empty;
            double airflowQuality = _airflowQualityValue;
            double spO2Quality = _spO2QualityValue;
            double thoraxQuality = _thoraxQualityValue;
            double abdomenQuality = _abdomenQualityValue;

            // NaN becomes double.MaxValue so it can never be the minimum. Math.Min returns NaN
            // when either argument is NaN, which would hide the real values of the other signals.
            if (double.IsNaN(_spO2QualityValue))
                spO2Quality = double.MaxValue;

            if (double.IsNaN(_airflowQualityValue))
                airflowQuality = double.MaxValue;

            if (double.IsNaN(_abdomenQualityValue))
                abdomenQuality = double.MaxValue;

            if (double.IsNaN(_thoraxQualityValue))
                thoraxQuality = double.MaxValue;

            // Example: SpO2 NaN, airflow 0.82, abdomen 0.95 and thorax NaN give 0.82. If all four
            // are NaN, the result stays at MaxValue.
            double minimumQuality = Math.Min(spO2Quality, airflowQuality);
            minimumQuality = Math.Min(minimumQuality, abdomenQuality);
            minimumQuality = Math.Min(minimumQuality, thoraxQuality);

            // Drawing also writes the summary into the recording info: NaN when no signal had a
            // value, otherwise the minimum.
            if (minimumQuality == double.MaxValue)
                Info.Workspace.Recording.Info.SignalQuality = double.NaN;
            else if ((!double.IsNaN(minimumQuality)) && (minimumQuality != double.MaxValue))
                Info.Workspace.Recording.Info.SignalQuality = minimumQuality;
            else
                Info.Workspace.Recording.Info.SignalQuality = 0;

            // With no value, the gel is light grey with empty text. Otherwise its colour comes
            // from GetSignalQualityColor at alpha 255 and its text is the percentage.
            Color color = Color.Empty;
            if (minimumQuality == double.MaxValue)
                color = Color.LightGray;
            else
            {
                color = BraneRix.ComponentModel.ReportFormat.GetSignalQualityColor(minimumQuality, 255);
                value = ReportFormat.Percentage(minimumQuality, false);
            }


            GelLabelRenderer.Draw(canvas, color, signalQualityBounds, value);
            DrawResultsLabel(canvas, label, signalQualityText, isPrinting);
        }

        /// <summary>
        /// Rebuilds all cached state from the workspace. A quality is read from GetQuality over
        /// Info.ReportPeriod.InAnalysis only when its signal exists and is not online. Device
        /// events are then collected for the axis period, and the base update runs last.
        /// </summary>
        public override void UpdateResultValues(Lorvitor.ComponentModel.IStatsInPeriod reportPeriod)
        {
            ISignal spO2Signal = SignalUtility.GetSaturationSignal(Info.Workspace);
            ISignal airflowSignal = SignalUtility.GetCannulaFlowSignal(Info.Workspace);
            ISignal thorxSignal = SignalUtility.GetThoraxSignal(Info.Workspace);
            ISignal abdomenSignal = SignalUtility.GetAbdomenSignal(Info.Workspace);
            
            // Resetting before the checks keeps a signal that is now missing or online from
            // holding a value from an earlier update.
            _spO2QualityValue = double.NaN;
            _airflowQualityValue = double.NaN;
            _thoraxQualityValue = double.NaN;
            _abdomenQualityValue = double.NaN;
            
            if (spO2Signal != null && !spO2Signal.IsOnline)
            {
                _spO2QualityValue = spO2Signal.GetQuality(Info.ReportPeriod.InAnalysis);
            }

            if (airflowSignal != null && !airflowSignal.IsOnline)
            {
                _airflowQualityValue = airflowSignal.GetQuality(Info.ReportPeriod.InAnalysis);
            }
            if (abdomenSignal != null && !abdomenSignal.IsOnline)
            {
                _abdomenQualityValue = abdomenSignal.GetQuality(Info.ReportPeriod.InAnalysis);
            }
            if (thorxSignal != null && !thorxSignal.IsOnline)
            {
                _thoraxQualityValue = thorxSignal.GetQuality(Info.ReportPeriod.InAnalysis);
            }

            // Stored even when empty. DrawAxis then sees Count 0, and the marker loops yield
            // nothing.
            _results = FinderExtensions.Find(Info.Workspace.Recording.Scorings.DeviceEvents, Info.TimeAxis.AxisPeriod);

            base.UpdateResultValues(reportPeriod);
        }

        /// <summary>
        /// Returns the same text over the whole layout bounds every time; OnResultTooltipDraw draws
        /// the visible content and ResultTooltipSize sizes it.
        /// </summary>
        public override BraneRix.ComponentModel.Pair<string, Rectangle> GetResultToolTip(Point location)
        {
            return new BraneRix.ComponentModel.Pair<string,Rectangle>(Strings.SignalQualityTooltip,LayoutBounds);
        }


        #endregion
        
        public override int Height
        {
            get
            {
                // Example: a base height of 30 reports 42, and a base height of 60 reports 60.
                return Math.Max(42, base.Height);
            }
        }
      
        #region Drawing
        /// <summary>
        /// Draws a red or green flag for each relevant device event at the bottom of the view.
        /// </summary>
        public override void DrawInTopLayer(Graphics canvas)
        {
            // The base layer is drawn first so the flags sit on top of it; before the first
            // UpdateResultValues nothing more is drawn.
            base.DrawInTopLayer(canvas);
            if (_results == null)
                return;
            Rectangle LayoutBounds = this.LayoutBounds;
            Image greenFlag = Properties.Resources.smallGreenFlag;
            Image redFlag = Properties.Resources.smallRedFlag;

            // Each marker's EventID property is parsed as a DeviceEventType name, and a missing
            // property leaves NotSet. Enum.Parse throws for a name that is not a member, and for a
            // non-string value, since "as string" then yields null.
            foreach (var no in _results.ToMarkers())
            {
                var data = PropertyBag.FromMarkerProperties(no.Properties);
                var eventID = DeviceEventType.NotSet; ;
                if(data.ValueExists("EventID"))
                    eventID = (DeviceEventType)Enum.Parse(typeof(DeviceEventType), data["EventID"] as string);
                // The flag is placed 5 pixels left of the event start's pixel. Red sits 15 pixels
                // above Bottom and green 16, inside the bottom strip that MouseMove tests for
                // hover.
                int x = (int)Info.TimeAxis.DateToPixel(no.Period.From);
                var text = Utilities.GetDeviceEventTypeLabel(eventID);
                var match = IsDeviceEventRelevant(eventID);

                if (match == FlagType.Red)
                    canvas.DrawImage(redFlag, new Point(x - 5, LayoutBounds.Bottom - 15));
                if (match == FlagType.Green)
                    canvas.DrawImage(greenFlag, new Point(x - 5, LayoutBounds.Bottom - 16));
            }

            
        }

        public override bool SupportsResultsToolTip
        {
            get
            {
                return true;
            }
        }

        public override void DrawAxis(Graphics canvas, int axisWidth, bool isPrinting)
        {
            base.DrawAxis(canvas, axisWidth, isPrinting);

            // Uses Bounds rather than LayoutBounds. The balloon appears only when at least one
            // event was found, in the top-left corner where AxisMouseMove detects hover.
            Rectangle axisBound = this.Bounds;
            axisBound.Width = axisWidth;


            if (_results != null && _results.Count > 0)
            {
                canvas.DrawImage(Properties.Resources.balloon_small, new Point(axisBound.Left + 1, axisBound.Top + 1));
            }
        }

        public override void OnResultTooltipDraw(DrawToolTipEventArgs e)
        {

            // The branch chosen here must match the one in ResultTooltipSize so the tooltip bounds
            // fit what is drawn.
            if (_mouseOverDeviceList)
            {
                if (_mouseOverDeviceList)
                {
                    // The outline rectangle is one pixel smaller so its right and bottom lines
                    // stay inside e.Bounds.
                    Rectangle rect = e.Bounds;
                    rect.Width -= 1;
                    rect.Height -= 1;
                    e.Graphics.FillRectangle(Brushes.White, e.Bounds);
                    e.Graphics.DrawRectangle(Pens.LightGray, rect);
                    string text = GetEventLog();
                    using (Font drawFont = new Font("Tahoma", 8))
                    {
                        Rectangle area = e.Bounds;
                        area.X += 3;
                        area.Y += 3;
                        e.Graphics.DrawString(text, drawFont, Brushes.Black, area);
                    }
                }
            }
            else
            {
                #region  Signal Quality Layout and Rectangle Positioning

                Rectangle bounds1 = e.Bounds;
                e.DrawBackground();
                e.Graphics.FillRectangle(Brushes.White, e.Bounds);
                e.Graphics.DrawRectangle(Pens.LightGray, 0, 0, e.Bounds.Width - 1, e.Bounds.Height - 1);
                // Moves all drawing 10 pixels down, undone at the end by the opposite translation.
                // TextRenderer only follows this shift because PreserveGraphicsTranslateTransform
                // is set below; without it the labels would sit 10 pixels above their gels.
                e.Graphics.TranslateTransform(0, 10);
                string label1 = Strings.SpO2Quality;
                string label2 = Strings.AirflowQualityTitle;
                string label3 = Strings.AbdomenQuality;
                string label4 = Strings.ThoraxQuality;
                Font font = new Font("Tahoma", 7f, FontStyle.Regular);
                Size labelSize1 = TextRenderer.MeasureText(label1, font);
                Size labelSize2 = TextRenderer.MeasureText(label2, font);
                Size labelSize3 = TextRenderer.MeasureText(label3, font);
                Size labelSize4 = TextRenderer.MeasureText(label4, font);
                // Four 63x25 gels, 5 pixels apart, start at X 10, giving X = 10, 78, 146 and 214.
                // Each label is centred 2 pixels below its gel.
                Rectangle signalQualityBounds1 = new Rectangle(10, bounds1.Y + 1, 63, 25);
                Rectangle signalQualityBounds2 = new Rectangle(signalQualityBounds1.Right + 5, bounds1.Y + 1, 63, 25);
                Rectangle signalQualityBounds3 = new Rectangle(signalQualityBounds2.Right + 5, bounds1.Y + 1, 63, 25);
                Rectangle signalQualityBounds4 = new Rectangle(signalQualityBounds3.Right + 5, bounds1.Y + 1, 63, 25);
                Rectangle signalQualityText1 = new Rectangle(Point.Empty, labelSize1);
                Rectangle signalQualityText2 = new Rectangle(Point.Empty, labelSize2);
                Rectangle signalQualityText3 = new Rectangle(Point.Empty, labelSize3);
                Rectangle signalQualityText4 = new Rectangle(Point.Empty, labelSize4);
                signalQualityText1.Location = new Point(signalQualityBounds1.X + signalQualityBounds1.Width / 2 - labelSize1.Width / 2, signalQualityBounds1.Bottom + 2);
                signalQualityText2.Location = new Point(signalQualityBounds2.X + signalQualityBounds2.Width / 2 - labelSize2.Width / 2, signalQualityBounds2.Bottom + 2);
                signalQualityText3.Location = new Point(signalQualityBounds3.X + signalQualityBounds3.Width / 2 - labelSize3.Width / 2, signalQualityBounds3.Bottom + 2);
                signalQualityText4.Location = new Point(signalQualityBounds4.X + signalQualityBounds4.Width / 2 - labelSize4.Width / 2, signalQualityBounds4.Bottom + 2);
                // Labels wider than a gel can overlap their neighbours. The largest overlap width
                // among adjacent pairs is applied cumulatively: gel 2 moves by offset, gel 3 by
                // twice and gel 4 by three times. Example: overlaps of 12, 7 and 0 give offset 12
                // and gels at 10, 90, 170 and 250.
                int offset = 0;
                if (signalQualityText1.IntersectsWith(signalQualityText2))
                    offset = Math.Max(offset, Rectangle.Intersect(signalQualityText1, signalQualityText2).Width);
                if (signalQualityText2.IntersectsWith(signalQualityText3))
                    offset = Math.Max(offset, Rectangle.Intersect(signalQualityText2, signalQualityText3).Width);
                if (signalQualityText3.IntersectsWith(signalQualityText4))
                    offset = Math.Max(offset, Rectangle.Intersect(signalQualityText4, signalQualityText3).Width);
                signalQualityBounds2.X += offset;
                signalQualityText2.X += offset;
                signalQualityBounds3.X += offset * 2;
                signalQualityText3.X += offset * 2;
                signalQualityBounds4.X += offset * 3;
                signalQualityText4.X += offset * 3;
                TextFormatFlags format = TextFormatFlags.HorizontalCenter | TextFormatFlags.WordBreak;
                format |= TextFormatFlags.PreserveGraphicsTranslateTransform;
                TextRenderer.DrawText(e.Graphics, label1, font, signalQualityText1, Color.Black, Color.Transparent, format);
                TextRenderer.DrawText(e.Graphics, label2, font, signalQualityText2, Color.Black, Color.Transparent, format);
                TextRenderer.DrawText(e.Graphics, label3, font, signalQualityText3, Color.Black, Color.Transparent, format);
                TextRenderer.DrawText(e.Graphics, label4, font, signalQualityText4, Color.Black, Color.Transparent, format);

                font.Dispose();
                #endregion

                #region Drawing Gels with values
                // Each gel stays light grey with empty text while its value is NaN; otherwise it
                // is coloured and labelled the same way as the summary gel in DrawResults.
                Color color1 = Color.LightGray;
                string val1 = "";
                if (!double.IsNaN(_spO2QualityValue))
                {
                    val1 = ReportFormat.Percentage(_spO2QualityValue, false);
                    color1 = BraneRix.ComponentModel.ReportFormat.GetSignalQualityColor(_spO2QualityValue, 255);
                }

                Color color2 = Color.LightGray;
                string val2 = "";
                if (!double.IsNaN(_airflowQualityValue))
                {
                    val2 = ReportFormat.Percentage(_airflowQualityValue, false);
                    color2 = BraneRix.ComponentModel.ReportFormat.GetSignalQualityColor(_airflowQualityValue, 255);
                }

                Color color3 = Color.LightGray;
                string val3 = "";
                if (!double.IsNaN(_abdomenQualityValue))
                {
                    val3 = ReportFormat.Percentage(_abdomenQualityValue, false);
                    color3 = BraneRix.ComponentModel.ReportFormat.GetSignalQualityColor(_abdomenQualityValue, 255);
                }

                Color color4 = Color.LightGray;
                string val4 = "";
                if (!double.IsNaN(_thoraxQualityValue))
                {
                    val4 = ReportFormat.Percentage(_thoraxQualityValue, false);
                    color4 = BraneRix.ComponentModel.ReportFormat.GetSignalQualityColor(_thoraxQualityValue, 255);
                }


                GelLabelRenderer.Draw(e.Graphics, color1, signalQualityBounds1, val1);
                GelLabelRenderer.Draw(e.Graphics, color2, signalQualityBounds2, val2);
                GelLabelRenderer.Draw(e.Graphics, color3, signalQualityBounds3, val3);
                GelLabelRenderer.Draw(e.Graphics, color4, signalQualityBounds4, val4);
                #endregion
                e.Graphics.TranslateTransform(0, -10);
            }

        }

        /// <summary>
        /// In event-log mode, the text is measured in Tahoma 8 on a temporary Graphics from the
        /// control, with 20 pixels added each way for the border and the 3-pixel text inset. In gel
        /// mode, the width is the four label widths plus 40 and the height is 60.
        /// </summary>
        public override Size ResultTooltipSize
        {
            get
            {
                if (_mouseOverDeviceList)
                {
                    Size size = Size.Empty;
                    Graphics g = this.Info.Control.CreateGraphics();
                    string text = GetEventLog();
                    using (Font drawFont = new Font("Tahoma", 8))
                    {
                        size = Size.Truncate(g.MeasureString(text, drawFont));
                        size.Width += 20;
                        size.Height += 20;
                    }
                    g.Dispose();
                    return size;
                }
                else
                {
                    string label1 = Strings.SpO2Quality;
                    string label2 = Strings.AirflowQualityTitle;
                    string label3 = Strings.AbdomenQuality;
                    string label4 = Strings.ThoraxQuality;
                    Font font = new Font("Tahoma", 7f, FontStyle.Regular);
                    Size labelSize1 = TextRenderer.MeasureText(label1, font);
                    Size labelSize2 = TextRenderer.MeasureText(label2, font);
                    Size labelSize3 = TextRenderer.MeasureText(label3, font);
                    Size labelSize4 = TextRenderer.MeasureText(label4, font);
                    font.Dispose();
                    return new Size(labelSize1.Width + labelSize2.Width + labelSize3.Width + labelSize4.Width + 40, 60);
                }
            }
        }

        /// <summary>
        /// Lists every found event whose label is non-empty, one line each as short time, three
        /// spaces, then the label; it does not filter by IsDeviceEventRelevant. Returns an empty
        /// string before the first update or when no event has a label.
        /// </summary>
        private string GetEventLog()
        {
            StringBuilder sb = new StringBuilder();
            if (_results == null)
                return sb.ToString();

            foreach (var no in _results.ToMarkers())
            {
                var data = PropertyBag.FromMarkerProperties(no.Properties);
                var eventID = DeviceEventType.NotSet; ;
                if (data.ValueExists("EventID"))
                    eventID = (DeviceEventType)Enum.Parse(typeof(DeviceEventType), data["EventID"] as string);
                var text = Utilities.GetDeviceEventTypeLabel(eventID);
                if (!String.IsNullOrEmpty(text))
                {
                    sb.AppendLine(no.Period.From.ToShortTimeString() + "   " + text);
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Builds a hover tip from relevant events that start within 20 pixels either side of the
        /// cursor, converted to times. It only matches while the cursor is in the bottom 15 pixels,
        /// where the flags are drawn. Lines use long time format and are joined by newlines.
        /// Info.ToolTip is set only when the text is non-empty and different, and this method never
        /// clears it.
        /// </summary>
        public override void MouseMove(Point pt)
        {
            base.MouseMove(pt);
            if (_results == null)
                return;
            Rectangle LayoutBounds = this.LayoutBounds;

            DateTime startTime = Info.TimeAxis.PixelToDate(pt.X - 20);
            DateTime endTime = Info.TimeAxis.PixelToDate(pt.X + 20);
            string resultTip = string.Empty;

            foreach (var no in _results.ToMarkers())
            {
                var data = PropertyBag.FromMarkerProperties(no.Properties);
                var eventID = DeviceEventType.NotSet; ;
                if (data.ValueExists("EventID"))
                    eventID = (DeviceEventType)Enum.Parse(typeof(DeviceEventType), data["EventID"] as string);
                var match = IsDeviceEventRelevant(eventID);
                var text = Utilities.GetDeviceEventTypeLabel(eventID);
                // Example: with the cursor at x 300, the window runs from the date at pixel 280 to
                // the date at pixel 320. An event starting at pixel 310 matches, while one at 325
                // does not.
                if (match != FlagType.NotRelevant && no.Period.From >= startTime && no.Period.From <= endTime && pt.Y > LayoutBounds.Bottom-15)
                {
                    if (resultTip != string.Empty)
                        resultTip += Environment.NewLine;
                    resultTip += no.Period.From.ToLongTimeString() + " " + text;
                }
            }
            if (resultTip != string.Empty && resultTip != this.Info.ToolTip)
                this.Info.ToolTip = resultTip;
        }
        #endregion


        /// <summary>
        /// NotSet and any type not listed fall to NotRelevant, so they get no flag and no hover
        /// text.
        /// </summary>
        private FlagType IsDeviceEventRelevant(DeviceEventType type)
        {
            switch(type)
            {
                case DeviceEventType.ApneaCentral:
                case DeviceEventType.ApneaObstructive:
                case DeviceEventType.ApneaMixed:
                case DeviceEventType.HypopneaCentral:
                case DeviceEventType.HypopneaObstructive:
                case DeviceEventType.HypopneaMixed:
                case DeviceEventType.RespiratoryEffortRelatedArousal:
                    return FlagType.Red;
                case DeviceEventType.Desaturation:
                case DeviceEventType.ArousalSpO2:
                case DeviceEventType.SnoreAndStopCondition:
                    return FlagType.Green;
                default:
                    return FlagType.NotRelevant;
            }
        }
    }
}
