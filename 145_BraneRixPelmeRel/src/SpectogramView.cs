/*
 * Shows a spectrogram of an EEG channel as a 3D signal view inside a report plot group, with
 * frequency captions on the axis and an arousal index box in the results column. SetSignal picks
 * or replaces the channel: it creates the child view once and afterwards only swaps its signal,
 * and the child count decides whether the group can be shown at all. A right click offers bipolar
 * EEG channels and color maps, and one click handler serves both by checking each item's Tag.
 * UpdateResultValues sets the arousal index text and color that DrawResults paints.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using BraneRix.CommonStrings;
using BraneRix.ComponentModel;
using BraneRix.ComponentModel.ParameterLibrary;
using BraneRix.DataEngine;
using BraneRix.Statistics;

namespace BraneRix.PelmeRel
{
    internal class SpectogramView : GroupView
    {
        /// <summary>
        /// Represents a view of the spectrogram
        /// </summary>
        private Signal3DView _signalView;
        
        /// <summary>
        /// Spectrogram cannot be display on recordings without EEG signal, we need to check if it can be displayed
        /// </summary>
        private bool _canBeVisible;

        #region Arousal Index
        /// <summary>
        /// Arousal index state filled by UpdateResultValues; NaN, empty text and light gray mean no
        /// value is available.
        /// </summary>
        private double _aiValue = double.NaN;
        private string _aiValueAsString = string.Empty;
        private Color _aiValueColor = Color.LightGray;
        private string _aiDescription = string.Empty;
        private Rectangle _aiBounds;
        #endregion
        public SpectogramView(SleepPlotInfo info)
            : base(info)
        {
            // Searches the recording for a default EEG channel at construction; with none found,
            // the group stays hidden.
            SetSignal(null);
        }

        public override void NewSignalAdded(ISignal signal)
        {
            // Retries the default search only while no channel is shown, so a channel the user
            // picked is not replaced when signals are added.
            if (_signalView == null || _signalView.Signal == null)
            {
                SetSignal(null);
            }
        }
        /// <summary>
        /// Overrides the visibility and monitor what signal we have in the recording,
        /// if no EEG, hide spectrogram
        /// </summary>
        public virtual bool Visible
        {
            get
            {
                // While no spectrogram child exists, the group reports itself hidden whatever the
                // base says.
                if (!_canBeVisible)
                {
                    return false;
                }
                return base.Visible;
            }
            set
            {
                // Setting true has no effect until a spectrogram view exists; false is stored
                // instead.
                if (_canBeVisible)
                {
                    base.Visible = value;
                }
                else
                {
                    base.Visible = false;
                }
            }
        }
        /// <summary>
        /// Sets the specified signal as signal for the spectrogram, if null is specified, we try search for
        /// EEG_C4_A1 then EEG_C4_M1
        /// </summary>
        /// <param name="eegSignal"></param>
        private void SetSignal(ISignal eegSignal)
        {
            // Null means use the defaults: C4-A1 first, and C4-M1 only when C4-A1 is absent.
            if (eegSignal == null)
            {
                eegSignal = Info.Workspace.Recording.Signals[SignalTypes.EEG_C4_A1];
                if (eegSignal == null)
                {
                    eegSignal = Info.Workspace.Recording.Signals[SignalTypes.EEG_C4_M1];
                }
            }

            if (eegSignal != null)
            {
                // Every chosen channel, default or picked, is wrapped in a display filter with 0.3
                // and 35 before it reaches the view.
                eegSignal = new SignalDisplayFilter(eegSignal, 0.3, 35);
                // The 3D view is created on the first channel and reused afterwards; later calls
                // only swap its signal, update the axis label and request a redraw.
                if (_signalView == null)
                {
                    _signalView = new Signal3DView(Color.FromArgb(93, 96, 153), eegSignal, Info, 60);
                    _signalView.YMargin += 6;
                    AxisLabel = Strings.Spectrogram + " (" + eegSignal.Label + ")";
                    this.AddChild(_signalView);
                }else
                {
                    AxisLabel = Strings.Spectrogram + " (" + eegSignal.Label + ")";
                    _signalView.SetSignal(eegSignal);
                    Info.RaiseViewNeedsRedraw(this);
                }
            }

            // Visibility follows the child count, not this call's search: once the view exists, a
            // later call that finds no channel leaves the group visible with its previous signal.
            if (this.Children.Length == 0)
            {
                _canBeVisible = false;
                this.Visible = false;
                return;
            }
            else
            {
                _canBeVisible = true;
                Visible = true;
            }
        }

        public override bool MouseDown(Point pt, MouseButtons whichButton)
        {
            // A right click builds a fresh menu each time and consumes the click; other buttons go
            // to the base.
            if (whichButton == MouseButtons.Right)
            {
                var menu = new ContextMenu();
                MenuItem item;
                //Add bipolar signals for selection
                foreach (ISignal s in Info.Workspace.Recording.Signals.FindByMainType("EEG"))
                {
                    if (s.IsBiPolar)
                    {
                        item = new MenuItem(s.Label);
                        item.Tag = s;
                        menu.MenuItems.Add(item);
                        // Checks the channel whose type equals the view's current source signal.
                        if (_signalView.SourceSignal.Type == s.Type)
                        {
                            item.Checked = true;
                        }
                        item.Click += new EventHandler(OnColorMapMenuItemClick);
                    }
                }
                //add line seperator
                menu.MenuItems.Add("-");
                foreach (ColorMap colormap in ColorMap.PeriodogramMaps)
                {
                    item = new MenuItem(colormap.Label);
                    item.Tag = colormap;
                    menu.MenuItems.Add(item);
                    // A color map is checked by comparing its label with the cached map label.
                    if (_signalView.Cache.ColorMapLabel == item.Text)
                    {
                        item.Checked = true;
                    }
                    item.Click += new EventHandler(OnColorMapMenuItemClick);
                }
                menu.Show(Info.Control, pt);
                return true;
            }
            return base.MouseDown(pt, whichButton);
        }
        private void OnColorMapMenuItemClick(object sender, EventArgs e)
        {
            var item = sender as MenuItem;
            // Items are told apart by Tag type: a ColorMap changes the colors and redraws here,
            // while a signal goes through SetSignal, which requests its own redraw.
            if (item.Tag is ColorMap)
            {
                var colormap = (ColorMap)item.Tag;
                _signalView.SetColorMap(colormap);
                Info.RaiseViewNeedsRedraw(this);
            }
            if (item.Tag is ISignal)
            {
                ISignal sig = item.Tag as ISignal;
                SetSignal(sig);
            }
        }
        public override void DrawResults(Graphics canvas, int resultsWidth, bool isPrinting)
        {
            base.DrawResults(canvas, resultsWidth,isPrinting);

            #region Draw Arousal Index
            Rectangle layoutBounds = LayoutBounds;
            layoutBounds.Width = resultsWidth;
            string aiLabel = Strings.Parameter_ArousalIndex;
            Font f = new Font("Tahoma", 7f, FontStyle.Regular);
            Size textSize = TextRenderer.MeasureText(aiLabel, f);
            f.Dispose();

            // The 71 by 27 box is centered vertically in the layout; with a layout height of 60 it
            // moves down 30 - 13 = 17 pixels.
            _aiBounds = new Rectangle(0, layoutBounds.Y,71, 27);
            _aiBounds.Y += layoutBounds.Height / 2 - _aiBounds.Height / 2;
            // The caption sits under the box, as wide as the measured text and centered in the
            // results column; the box is then centered over the caption.
            Rectangle labelBounds = new Rectangle(0, _aiBounds.Bottom, textSize.Width, layoutBounds.Bottom - _aiBounds.Bottom - 2);
            int deltaX = layoutBounds.X + layoutBounds.Width / 2 - textSize.Width / 2;
            labelBounds.X = labelBounds.X + deltaX;
            DrawResultsLabel(canvas, aiLabel, labelBounds, isPrinting);

            _aiBounds.X = labelBounds.X + labelBounds.Width / 2 - _aiBounds.Width / 2;
            GelLabelRenderer.Draw(canvas,_aiValueColor, _aiBounds, _aiValueAsString);
            #endregion
        }

        public override void UpdateResultValues(IInterpreter interpreter, IParameters parameters, StatsInPeriod stats)
        {
            // A missing ArousalIndex parameter, or one of another type, gives NaN, which is shown
            // as an empty light gray box.
            var PHRi = parameters.Get("ArousalIndex") as CustomWorkspaceParameter;
            if (PHRi == null)
            {
                _aiValue = double.NaN;
                _aiDescription = "";
            }
            else
            {
                _aiValue = (double)PHRi.GetValue(interpreter);
                _aiDescription = PHRi.Description;
            }

            if (double.IsNaN(_aiValue))
            {
                _aiValueColor = Color.LightGray;
                _aiValueAsString = string.Empty;
            }
            else
            {
                _aiValueAsString = PHRi.GetValueAsString(interpreter);
                _aiValueColor = ReportFormat.GetArousalIndexColor(_aiValue);
            }
        }

        public override Pair<string, Rectangle> GetResultToolTip(Point location)
        {
            // No result tooltip here: every location returns empty text and an empty rectangle.
            return new Pair<string, Rectangle>(string.Empty, Rectangle.Empty);
        }

        public override void DrawAxis(Graphics canvas, int axisWidth, bool isPrinting)
        {
            // To be in left column under EEG
            // draw the scales of the spectrogram 
            if (_signalView == null)
            {
                return;
            }
            base.DrawAxis(canvas, axisWidth,isPrinting);
            Rectangle bounds =  _signalView.Bounds;
            bounds.Width = axisWidth;
            // Captions show the Z axis low and high values with the Hz suffix.
            string low = _signalView.ZAxis.GetValueAsString(_signalView.ZAxis.Low, true) + Strings.Hz;
            string high = _signalView.ZAxis.GetValueAsString(_signalView.ZAxis.High, true) + Strings.Hz;
            Font f = new Font("Tahoma", 6f, FontStyle.Regular);

            SizeF lowSz = canvas.MeasureString(low, f);
            SizeF incSz = canvas.MeasureString(high, f);

            float offset = (incSz.Height/2f);
            // The high caption is centered on the top edge and the low one sits near the bottom,
            // raised 4 more pixels; both are right-aligned one pixel from the axis edge.
            canvas.DrawString(high, f, Brushes.Gray, new PointF(bounds.Right - incSz.Width-1, bounds.Top - offset));
            canvas.DrawString(low, f, Brushes.Gray, new PointF(bounds.Right - lowSz.Width-1, bounds.Bottom - offset-4));

            // Two-pixel ticks at the top row and the last row of the view.
            canvas.DrawLine(Pens.Gray, new PointF(bounds.Right, bounds.Top), new PointF(bounds.Right - 2, bounds.Top));
            canvas.DrawLine(Pens.Gray, new PointF(bounds.Right, bounds.Bottom - 1), new PointF(bounds.Right - 2, bounds.Bottom - 1));
            f.Dispose();
        }
    }
}
