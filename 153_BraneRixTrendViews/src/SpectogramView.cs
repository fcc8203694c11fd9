/*
 * Shows a spectrogram of an EEG derivation with an arousal index result beside it. The constructor
 * picks the first standard EEG derivation present in the recording, wraps it in a display filter
 * and hosts it in a Signal3DView; with no such signal the group has no children and is hidden. A
 * right-click menu lets the user switch to another bipolar EEG signal, pick a periodogram colour
 * map or rescale the selected map. Each choice pushes the new signal or map into the child view
 * and requests a redraw. UpdateResultValues stores the arousal count per hour, which DrawResults
 * paints as a coloured gel label.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Concurrent;
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using BraneRix.UI.Core;
using BraneRix.DataEngine;
using Lorvitor.ApplicationModel;
using BraneRix.Statistics;
using Strings = Lorvitor.CommonStrings.Strings;

namespace BraneRix.TrendViews
{
    public class SpectogramView : GroupView
    {
        private Signal3DView _signalView;
        private Rectangle _aiBounds;

        /// <summary>
        /// double.MaxValue marks "no value", set initially and for a NaN rate; DrawResults then
        /// shows an empty grey label.
        /// </summary>
        private double _aiValue = double.MaxValue;
        /// <summary>
        /// This is the colour map the scaling menu items act on; while it is null those items do
        /// nothing.
        /// </summary>
        private ColorMap _selectedColorMap;

        public SpectogramView(SleepPlotInfo info)
            : base(info)
        {
            ISignal eegSignal = GetAvailableEEG();
            SetSignal(eegSignal);

            if (Children.Length == 0)
                Visible = false;

            // Preselects the map whose label matches the one the child view's cache currently
            // uses; with no match, or no view, it stays null.
            List<ColorMap> periodogramMaps = ColorMap.PeriodogramMaps.ToList();
            periodogramMaps.ForEach(a =>
                                        {
                                            if (_signalView != null)
                                                if (a.Label == _signalView.Cache.ColorMapLabel)
                                                    _selectedColorMap = a;
                                        });
        }

        private ISignal GetAvailableEEG()
        {
            // The order of the standard derivations decides which EEG is chosen; derivations
            // absent from the recording are passed over, and null is returned if none is present.
            foreach (SignalType st in SignalTypeUtilities.GetStandardReferenceDerivations())
            {
                if (String.Equals(st.MainType, "EEG", StringComparison.OrdinalIgnoreCase))
                {
                    // Return first available
                    ISignal signal = Info.Workspace.Recording.Signals[st];
                    if (signal != null)
                        return signal;
                }
            }
            return null;
        }

        private void SetSignal(ISignal eegSignal)
        {
            if (eegSignal != null)
            {
                // Try to find plugin
                IDerivedSignalPlugin plugin = null;
                // A failed plugin lookup is swallowed, leaving plugin null, and that null is
                // passed on to the view as is.
                try
                {
                    plugin = (IDerivedSignalPlugin)Info.Workspace.Application.Plugins.Find("BraneRix.Periodogram");
                }
                catch (Exception)
                {
                }

                // The raw signal is wrapped in a display filter with fixed parameters; the view
                // and the axis label then use the wrapper.
                eegSignal = new SignalDisplayFilter(eegSignal, 0.3, 35, false, false, false, false);
                // The first call creates and adds the child view; later calls, from the signal
                // menu, reuse it and request a redraw.
                if (_signalView == null)
                {
                    // The last argument is half the sampling rate, e.g. 256 Hz gives 128.
                    _signalView = new Signal3DView(
                        eegSignal, Info.TimeAxis, Info, plugin, 60, eegSignal.Info.SamplingRate / 2);
                    _signalView.YMargin += 6;
                    
                    AxisLabel = Strings.Spectrogram + " (" + eegSignal.Info.Label + ")";
                    AddChild(_signalView);
                }
                else
                {
                    AxisLabel = Strings.Spectrogram + " (" + eegSignal.Info.Label + ")";
                    _signalView.SetSignal(eegSignal, plugin);
                    Info.RaiseViewNeedsRedraw(this);
                }
            }

        }

        public Signal3DView SignalView
        {
            get { return _signalView; }
        }

        public ISignal Signal
        {
            get
            {
                if (_signalView == null)
                    return null;
                return _signalView.Signal;
            }
        }

        protected override void ParentSizeChanged()
        {
            // Keeps the spectrogram child as tall as the group.
            _signalView.Height = Height;
            base.ParentSizeChanged();
        }

        protected override void NotifySizeChanged()
        {
            base.NotifySizeChanged();
        }

        public override bool MouseDown(Point pt, MouseButtons whichButton)
        {
            // A right-click builds a fresh context menu each time: EEG signals, a separator,
            // colour maps, another separator, then the scaling commands.
            if (whichButton == MouseButtons.Right)
            {
                ContextMenu menu = new ContextMenu();

                // Add possible eeg signals
                foreach (ISignal signal in Info.Workspace.Recording.Signals.FindByMainType("EEG"))
                {
                    // Only bipolar EEG signals are listed, and the one whose type matches the
                    // current source signal is checked.
                    if (signal.Info.IsBipolar)
                    {
                        MenuItem menu2 = new MenuItem(signal.Info.Label);
                        menu2.Tag = signal;
                        menu.MenuItems.Add(menu2);
                        
                        if (_signalView != null
                            && _signalView.SourceSignal.Info.Type == signal.Info.Type)
                            menu2.Checked = true;
                        
                        // Signal items share the colour map handler, which tells the two kinds
                        // apart by the type of Tag.
                        menu2.Click += OnColorMapMenuItemClick;
                    }
                }
                menu.MenuItems.Add("-");

                // Add color maps
                foreach (ColorMap colorMap in ColorMap.PeriodogramMaps)
                {
                    MenuItem colorItem = new MenuItem(colorMap.Label);
                    colorItem.Tag = colorMap;
                    menu.MenuItems.Add(colorItem);
                    
                    if (_signalView != null
                        && _signalView.Cache.ColorMapLabel == (string)colorItem.Text)
                        colorItem.Checked = true;
                    
                    colorItem.Click += OnColorMapMenuItemClick;
                }                
                
                menu.MenuItems.Add("-");
                // COLORMAP SCALING CONTROLS
                MenuItem autoScaleItem = new MenuItem(Strings.AutoScaleReset);
                menu.MenuItems.Add(autoScaleItem);
                autoScaleItem.Click += autoScaleItem_Click;
                
                MenuItem increaseItem = new MenuItem(Strings.IncreaseScale);
                menu.MenuItems.Add(increaseItem);
                increaseItem.Click += increaseItem_Click;

                MenuItem decreaseItem = new MenuItem(Strings.DescreaseScale);
                menu.MenuItems.Add(decreaseItem);
                decreaseItem.Click += decreaseItem_Click;

                menu.Show(Info.Control, pt);
                // Returning true marks the click as handled so the base handler does not run.
                return true;
            }

            return base.MouseDown(pt, whichButton);
        }



     
        void autoScaleItem_Click(object sender, EventArgs e)
        {
            if (_selectedColorMap != null)
            {
                _selectedColorMap.CalculateStepSize();
                _signalView.SetColorMap(_selectedColorMap);
                Info.RaiseViewNeedsRedraw(this);
            }
        }

        void increaseItem_Click(object sender, EventArgs e)
        {
            if (_selectedColorMap != null)
            {
                // Scales the step size by 10%, e.g. 2.0 becomes 2.2; the decrease item divides by
                // 1.1, so one step of each returns to 2.0. The map is then reapplied to the view.
                _selectedColorMap.StepSize *= 1.1;
                _signalView.SetColorMap(_selectedColorMap);
                Info.RaiseViewNeedsRedraw(this);
            }
        }

        void decreaseItem_Click(object sender, EventArgs e)
        {
            if (_selectedColorMap != null)
            {
                _selectedColorMap.StepSize /= 1.1;
                _signalView.SetColorMap(_selectedColorMap);
                Info.RaiseViewNeedsRedraw(this);
            }
        }

        private void OnColorMapMenuItemClick(object sender, EventArgs e)
        {
            MenuItem menuItem = sender as MenuItem;
            // Tag holds either a ColorMap or an ISignal, set when the menu was built; a chosen map
            // also becomes the target of later scaling.
            if (menuItem.Tag is ColorMap)
            {
                ColorMap colorMap = (ColorMap)menuItem.Tag;
                _selectedColorMap = colorMap;
                _signalView.SetColorMap(colorMap);
                Info.RaiseViewNeedsRedraw(this);
            }
            if (menuItem.Tag is ISignal)
            {
                ISignal signal = menuItem.Tag as ISignal;
                SetSignal(signal);
            }
        }

        public override void  DrawResults(Graphics canvas, int resultsWidth, bool isPrinting)
        {
            base.DrawResults(canvas, resultsWidth, isPrinting);

            Rectangle bounds = LayoutBounds;
            bounds.Width = resultsWidth;

            string label = "Arousal Index";

            Font font = new Font("Tahoma", 7, FontStyle.Regular);
            Size textSize = TextRenderer.MeasureText(label, font);
            font.Dispose();

            // A 71 by 27 box is centred vertically in the results area; its x is set once the
            // caption position is known.
            _aiBounds = new Rectangle(0, bounds.Y, 71, 27);
            _aiBounds.Y += bounds.Height / 2 - _aiBounds.Height / 2;

            // The caption is as wide as its measured text and centred in the column, e.g. a width
            // of 120 and a text width of 60 give x = bounds.X + 30; it runs from below the box to
            // 2 pixels above the bottom.
            Rectangle textArea = new Rectangle(0, _aiBounds.Bottom, textSize.Width, bounds.Bottom - _aiBounds.Bottom - 2);
            int center = bounds.X + bounds.Width / 2 - textSize.Width / 2;
            textArea.X += center;
            DrawResultsLabel(canvas, label, textArea, isPrinting);

            // Centres the gel box horizontally over the caption.
            _aiBounds.X = textArea.X + textArea.Width / 2 - _aiBounds.Width / 2;
            string text = string.Empty;
            Color color = Color.Empty;
            if (_aiValue == double.MaxValue)
            {
                color = Color.LightGray;
            }
            else
            {
                color = BraneRix.ComponentModel.ReportFormat.GetArousalIndexColor(_aiValue, 255);
                text = ReportFormat.Index(_aiValue);
            }
            GelLabelRenderer.Draw(canvas, color, _aiBounds, text);
        }

        public override void UpdateResultValues(Lorvitor.ComponentModel.IStatsInPeriod reportPeriod)
        {
            IStatistics statistics = reportPeriod.InBed;

            // Arousal marker periods per hour in bed; a NaN result is replaced by the sentinel.
            _aiValue = statistics.Markers[Types.Arousal].Periods.CountPerHour;

            if (double.IsNaN(_aiValue))
                _aiValue = double.MaxValue;
        }

        public override BraneRix.ComponentModel.Pair<string, Rectangle> GetResultToolTip(Point location)
        {
            // No result tooltip is offered for this view.
            return new BraneRix.ComponentModel.Pair<string, Rectangle>(string.Empty, Rectangle.Empty);
        }

        public override void DrawAxis(Graphics canvas, int axisWidth, bool isPrinting)
        {
            base.DrawAxis(canvas, axisWidth, isPrinting);

            Rectangle bounds = _signalView.Bounds;
            bounds.Width = axisWidth;

            // The labels show the Z axis low and high values in Hz. The high value is vertically
            // centred on the top edge, and the low one is centred near the bottom edge, raised 4
            // more pixels.
            string label1 = _signalView.ZAxis.GetValueAsString(_signalView.ZAxis.Low, true) + Strings.Hz;
            string label2 = _signalView.ZAxis.GetValueAsString(_signalView.ZAxis.High, true) + Strings.Hz;

            Font axisFont = new Font("Tahoma", 6, FontStyle.Regular);

            SizeF labelSize1 = canvas.MeasureString(label1, axisFont);
            SizeF labelSize2 = canvas.MeasureString(label2, axisFont);
            float halfTextHeight = labelSize2.Height / 2;

            canvas.DrawString(label2, axisFont, Brushes.Gray, new PointF(bounds.Right - labelSize2.Width - 1, bounds.Top - halfTextHeight));
            canvas.DrawString(label1, axisFont, Brushes.Gray, new PointF(bounds.Right - labelSize1.Width - 1, bounds.Bottom - halfTextHeight - 4));
            

            // 2-pixel ticks mark the top and bottom of the frequency range.
            canvas.DrawLine(Pens.Gray, new PointF(bounds.Right, bounds.Top), new PointF(bounds.Right - 2, bounds.Top));
            canvas.DrawLine(Pens.Gray, new PointF(bounds.Right, bounds.Bottom - 1), new PointF(bounds.Right - 2, bounds.Bottom - 1));

            axisFont.Dispose();
        }
    }
}
