/*
 * Hosts a spectrogram panel: a SpectogramView draws into the content area, while this control
 * supplies the time axis and a frequency Y axis. The title shows the visible frequency band.
 * Initialize must be called after construction: it builds the shared SleepPlotInfo, runs the base
 * initialization and then creates the view. Signal, drawing and mouse handling all depend on that
 * view. Y-axis changes are passed to the view's value axis, and redraw requests from the view are
 * moved to the UI thread before the control invalidates. Offscreen is a bitmap buffer with a
 * Graphics for drawing on it, and it only ever grows.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using BraneRix.UI.Core;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.UI.Core.Polygons;
using BraneRix.CommonStrings;
using BraneRix.UI.Forms;

namespace BraneRix.TrendViews
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class LavaViewControl : BraneRix.SignalSheets.Controls.SignalOverviewControl, IOverviewControl
    {
        private static class Schema
        {
            public const string Properties = "properties";
            public const string Info = "info";
            public const string Locked = "locked";
            public const string Scale = "scale";
        }

        #region Fields

        private bool _isPartOfOverview;
        private IOverviewParent _overviewParent;
        /// <summary>
        /// Shared plot context handed to the view; it holds this control, the sheet, the active
        /// statistics period and the time axis.
        /// </summary>
        private SleepPlotInfo _info;
        private SpectogramView _view; 

        /// <summary>
        /// Lets OnViewNeedsRedrawing post itself back onto the UI thread through BeginInvoke.
        /// </summary>
        delegate void OnViewNeedsRedrawingDelegate(object sender, EventArgs e);

        #endregion

        #region Constructor

        public LavaViewControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Axis display options are set before base.Initialize, and TimeAxis is taken from XAxis
        /// only after it. The view is created only after TimeAxis is set, so it receives a fully
        /// filled info object. The title is computed last, from whichever band was chosen.
        /// </summary>
        public override void Initialize(ISignalSheet signalSheet)
        {
            _info = new SleepPlotInfo();
            _info.Control = this;
            _info.ViewNeedsRedrawing += new EventHandler(OnViewNeedsRedrawing);
            _info.Sheet = signalSheet;
            _info.Fetcher = new PolygonFetcherF();
            _info.ReportPeriod = signalSheet.Workspace.Statistics.Active;
            YAxisWidth = 25;
            ShowYAxis = true;
            ShowYLabel = false;
            ShowXAxis = false;
            base.Initialize(signalSheet);
            _info.TimeAxis = XAxis;

            ShowContentLabel = true;
            _view = new SpectogramView(_info);

            // When a signal view and an active signal exist, the band starts at the view's low
            // value and ends at 25, and the axis limit is half the sampling rate, the Nyquist
            // frequency: a 256 Hz signal allows up to 128 Hz. Otherwise the band is 0 to 25 within
            // limits of 0 to 100.
            if (_view.SignalView != null && signalSheet != null && signalSheet.ActiveSignal != null)
            {
                this.YAxis.SetLowHigh(_view.SignalView.ValueAxis.Low, 25);
                this.YAxis.Max = signalSheet.ActiveSignal.Info.SamplingRate / 2;
                this.YAxis.Min = 0;

                // Both branches subscribe here so the title keeps following later band changes.
                YAxis.AxisLowHighChanged += new EventHandler(YAxis_AxisLowHighChanged);
            }
            else
            {
                this.YAxis.SetLowHigh(0, 25);
                this.YAxis.Max = 100;
                this.YAxis.Min = 0;

            YAxis.AxisLowHighChanged += new EventHandler(YAxis_AxisLowHighChanged);
            }

            this.Text = GetTitle();
        }

        private void YAxis_AxisLowHighChanged(object sender, EventArgs e)
        {
            this.Text = GetTitle();
        }

        /// <summary>
        /// When the high end is positive, the band is appended rounded to whole numbers: low 0.4
        /// and high 24.6 give " (0-25 HZ)". When the high end is zero or below, only the plain
        /// title is returned.
        /// </summary>
        private string GetTitle()
        {
            if (YAxis.High > 0)
            {
                return CommonStrings.Strings.Spectrogram + string.Format(" ({0}-{1} HZ)", Math.Round(YAxis.Low, 0), Math.Round(YAxis.High, 0)); ;
            }

            return CommonStrings.Strings.Spectrogram;
        }

        /// <summary>
        /// Hooks the axis when it is created, so every Y-axis change reaches OnYAxisChanged and
        /// from there the view's value axis.
        /// </summary>
        protected override ValueAxis CreateYAxis()
        {
            ValueAxis axis = base.CreateYAxis();
            axis.AxisChanged += new EventHandler(OnYAxisChanged);
            return axis;
        }

        private void OnYAxisChanged(object sender, EventArgs e)
        {
            // The null-conditional skips axis changes that arrive before Initialize has created
            // _view.
            _view?.SignalView.ValueAxis.SetLowHigh(YAxis.Low, YAxis.High);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Passes the click position to the view in control coordinates, after the base
            // handling has run.
            _view.MouseDown(new Point(e.X, e.Y), e.Button);
        }

        #endregion
        public override ISignal Signal
        {
            get
            {
                return _view.Signal;
            }
        }

        /// <summary>
        /// The view can raise this event off the UI thread. In that case the handler re-posts
        /// itself with BeginInvoke and returns, so Invalidate only runs on the UI thread.
        /// </summary>
        private void OnViewNeedsRedrawing(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new OnViewNeedsRedrawingDelegate(OnViewNeedsRedrawing), new object[] { this, e });
                return;
            }

            this.Invalidate();
        }
        
        protected override void OnDrawContent(Graphics canvas, Rectangle bounds)
        {
            Rectangle visibleBounds = bounds;
            // The bottom 5 pixels of the content area are kept out of the view's bounds.
            visibleBounds.Height -= 5;
            _view.Bounds = visibleBounds;

            _view.Render(canvas, false);

            DrawSelection(canvas);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            // _view is null until Initialize runs, so size changes before that point are ignored.
            if (_view != null)
            {
                _view.Bounds = ViewBounds;
            }
        }

        #region Properties

        /// <summary>
        /// Cuts the base label at the first '(', so "Name (x)" becomes "Name " with the trailing
        /// space kept. A label without '(' is returned unchanged.
        /// </summary>
        protected override string ContentLabel
        {
            get
            {
                string label = base.ContentLabel;
                int index = label.IndexOf('(');
                if (index != -1)
                {
                    label = label.Substring(0, index);
                }

                return label;
            }
        }

        #endregion
        #region Context menu

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion



        private void _scaleToFitMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void _lockToSignalMenuItem_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void informationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowInfoDialog();
        }

        private void propertiesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowProperties();
        }

        private void ShowProperties()
        {
        }

        private void _ribbon_ItemCheckChanged(object sender, RibbonItemEventArgs e)
        {
        }

        private void _ribbon_ItemClicked(object sender, RibbonItemEventArgs e)
        {
        }

        private void ShowInfoDialog()
        {
        }

        private void _ribbon_ItemHoover(object sender, RibbonItemEventArgs e)
        {
        }


        #endregion

        private void _fftContextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }

        internal void UpdateProperties()
        {
        }

        private void _spectralGraph_AxisChanged(object sender, EventArgs e)
        {
            UpdateProperties();
        }

        private void graphToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CopyToClipboard();
        }

        private void _spectralGraph_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                ShowHelp();
            }
        }

        #region Help

        private void helpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }

        private void ShowHelp()
        {
            AppUtilities.ShowHelp(this);
        }

        #endregion

        #region IOverviewControl Members

        /// <summary>
        /// The getter builds a new bag on every call, holding only the type name under "Type".
        /// </summary>
        public PropertyBag Properties
        {
            get
            {
                PropertyBag bag = new PropertyBag();
                bag["Type"] = "Spectogram";
                return bag;
            }
            set
            {

            }
        }

        public bool IsPartOfOverview
        {
            get
            {
                return _isPartOfOverview;
            }
            set
            {
                _isPartOfOverview = value;
            }
        }

        public bool ShowTimeAxis
        {
            get
            {
                return ShowXAxis;
            }
            set
            {
                ShowXAxis = value;
            }
        }

        public IOverviewParent OverviewParent
        {
            get
            {
                return _overviewParent;
            }
            set
            {
                _overviewParent = value;
            }
        }

        /// <summary>
        /// Same string that the Properties bag stores under "Type".
        /// </summary>
        public string DataType
        {
            get
            {
                return "Spectogram";
            }
        }

        #endregion
    }

    /// <summary>
    /// Holds a bitmap and a Graphics bound to it. Both stay null until the first Resize, so Canvas
    /// and Buffer return null before then.
    /// </summary>
    public class Offscreen : IDisposable
    {
        private Bitmap _offscreenBitmap;
        private Graphics _bufferCanvas;

        public Offscreen()
        {
        }

        public Graphics Canvas
        {
            get
            {
                return _bufferCanvas;
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Disposes the bitmap and clears both references; a later Resize then creates a fresh
        /// buffer because the bitmap reference is null.
        /// </summary>
        public void Dispose()
        {
            if (_offscreenBitmap != null)
            {
                _offscreenBitmap.Dispose();
            }

            _offscreenBitmap = null;
            _bufferCanvas = null;
        }

        #endregion

        public Bitmap Buffer
        {
            get
            {
                return _offscreenBitmap;
            }
        }


        /// <summary>
        /// A new bitmap is made only when none exists or the request is larger than the current
        /// size in either dimension, and each new dimension is the larger of old and requested.
        /// Example: with a 300x100 buffer, a request for 200x150 gives a new 300x150 buffer, and a
        /// later request for 250x120 reuses it.
        /// </summary>
        public void Resize(Size size)
        {
            if (_offscreenBitmap == null || (size.Width > _offscreenBitmap.Width || size.Height > _offscreenBitmap.Height))
            {
                if (_offscreenBitmap != null)
                {
                    size.Width = Math.Max(size.Width, _offscreenBitmap.Width);
                    size.Height = Math.Max(size.Height, _offscreenBitmap.Height);

                    _offscreenBitmap.Dispose();
                    _offscreenBitmap = null;
                    _bufferCanvas.Dispose();
                    _bufferCanvas = null;
                }

                _offscreenBitmap = new Bitmap(size.Width, size.Height, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
                _bufferCanvas = System.Drawing.Graphics.FromImage(_offscreenBitmap);
            }
        }
    }
}
