/*
 * A user control that shows a marker sheet's columns in a virtual grid, with a toolstrip for
 * adding, removing, reordering, configuring and exporting columns. Initialize subscribes to the
 * sheet's and its model's events, and OnLoad then asks the sheet to initialize its model and end
 * loading. When the sheet raises LoadComplete, the full-size loading overlay gives way to the
 * grid's cell callback and row count. Statistics are recomputed either on a BackgroundWorker
 * through InitializeModelAsync, with a small spinner, or on the UI thread by a 200 ms debounce
 * timer that InvalidateCache restarts. While the sheet is hidden, that request waits in the _dirty
 * flag until OnVisibleChange. Methods that touch controls repost themselves with BeginInvoke when
 * called off the UI thread.
 */
using log4net;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonImages;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BraneRix.MarkerGridSheet.Formats;
using BraneRix.UI.Core;
using BraneRix.UI.Forms;
using BraneRix.UI.Forms.GridControl;

namespace BraneRix.MarkerGridSheet
{
    public class MarkerGridSheetControl : UserControl, ILoadLogger
    {
        #region Constructor

        public MarkerGridSheetControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// One log4net logger shared by every instance of the control.
        /// </summary>
        private static ILog _logger = LogManager.GetLogger(typeof(MarkerGridSheetControl));

        #endregion

        #region Private Fields

        /// <summary>
        /// Set when a cache invalidation is requested while the sheet is hidden, so that
        /// OnVisibleChange can replay it later.
        /// </summary>
        private bool _dirty;
        /// <summary>
        /// Label that lists load actions during the initial workspace load; it is null when no load
        /// overlay is shown, and then LogAction only writes to the logger.
        /// </summary>
        private Label _loadLoggerTextBox;
        /// <summary>
        /// Full-size overlay shown while the workspace is still loading; StartLoadProgress creates
        /// it and EndLoadProgress removes it.
        /// </summary>
        private IndefiniteProgress _loadProgress;
        /// <summary>
        /// Set true briefly while toolbar states are changed. InitializeModelAsync also sets it to
        /// the sheet's loaded state, so the worker's completion skips ResetGrid when the sheet was
        /// already loaded.
        /// </summary>
        private bool _noUpdate;
        /// <summary>
        /// Small spinner over the grid; it is non-null only while a background statistics run is
        /// shown, and that null check keeps StartProgress from stacking spinners.
        /// </summary>
        private LightIndefiniteProgress _progress;
        private MarkerGridSheet _sheet;

        private System.ComponentModel.IContainer components;
        private BraneRix.UI.Forms.GridControl.Grid _signalGrid;
        private BraneRix.UI.Forms.ToolStripEx _signalGricToolStrip;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton _exportButton;
        private System.Windows.Forms.ToolStripButton _removeColumnToolStripButton;
        private System.Windows.Forms.ToolStripDropDownButton _newColumnButton;
        private System.Windows.Forms.ToolStripButton _propertiesToolStripButton;
        private System.Windows.Forms.ToolStripMenuItem markerDurationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem markerStartTimeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem markerEndTimeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem startEpochToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem endEpochToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton _addMarkersStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem labelToolStripMenuItem;
        private System.Windows.Forms.ToolStripLabel _markerLabelToolStripItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem markersToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem signalsToolStripMenuItem;
        private System.ComponentModel.BackgroundWorker _statisticsLoadWorker;
        private System.Windows.Forms.ToolStripMenuItem formulaToolStripMenuItem;
        private System.Windows.Forms.Label _processingLabel;
        private System.Windows.Forms.ToolStripMenuItem scoringToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton _reorderColumnsButton;
        private System.Windows.Forms.ToolStripLabel helpStripLabel;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.Timer _invalidateTimer;

        #endregion

        #region Public Methods

        /// <summary>
        /// Prepends each action, so the newest is on top: after "A" then "B" the label reads
        /// "B...", newline, "A...", newline.
        /// </summary>
        public void LogAction(string action)
        {
            _logger.DebugFormat("LogAction {0}", action);

            if (_loadLoggerTextBox != null)
            {
                _loadLoggerTextBox.Text = action + "..." + Environment.NewLine + _loadLoggerTextBox.Text;
            }
        }

        /// <summary>
        /// Clears all rows and disables the toolbar; reposts itself to the UI thread if needed.
        /// </summary>
        public void EmptyGrid()
        {
            _logger.Debug("EmptyGrid");

            if (InvokeRequired)
            {
                BeginInvoke(new Action(EmptyGrid));
                return;
            }

            _signalGrid.RowCount = 0;
            DisableControls();

            _signalGrid.Refresh();
        }

        /// <summary>
        /// Paints the grid into a white bitmap the size of the whole control, then scales it to the
        /// requested size. The caller owns the returned image, while the full-size bitmap and its
        /// Graphics are disposed here.
        /// </summary>
        public Image GetThumbnail(Size thumbnailSize)
        {
            var renderBounds = new Rectangle(Point.Empty, Size);

            Image thumbNail = new Bitmap(Size.Width, Size.Height);
            var g = Graphics.FromImage(thumbNail);
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.GammaCorrected;

            g.Clear(Color.White);
            _signalGrid.PaintGrid(new PaintEventArgs(g, renderBounds));

            var result = thumbNail.GetThumbnailImage(thumbnailSize.Width, thumbnailSize.Height, null, IntPtr.Zero);

            g.Dispose();
            thumbNail.Dispose();
            return result;
        }

        /// <summary>
        /// Initializes the control for a concrete workspace and a concrete <see cref="MarkerGridSheet"/>.
        /// </summary>
        /// <param name="workspace">The workspace to operate in.</param>
        /// <param name="sheet">The <see cref="MarkerGridSheet"/> where the control is situated.</param>
        public void Initialize(IWorkspace workspace, MarkerGridSheet sheet)
        {
            // The loading overlay appears only if the workspace has not finished loading yet.
            if (!workspace.IsLoaded)
            {
                StartLoadProgress();
            }

            // These subscriptions are undone in Dispose, apart from LoadComplete.
            _sheet = sheet;
            _sheet.ColumnAdded += _sheet_ColumnAdded;
            _sheet.ColumnRemoved += _sheet_ColumnRemoved;
            _sheet.Model.MarkerStatisticsChanged += Model_MarkerStatisticsChanged;
            _sheet.LoadComplete += OnSheetLoadComplete;

            _markerLabelToolStripItem.Text = Resources.Strings.NoEventSelected;
        }

        /// <summary>
        /// Debounces recalculation: each call restarts the 200 ms timer, so three calls 50 ms apart
        /// produce only one Tick. Nothing happens while the background worker is computing
        /// statistics.
        /// </summary>
        public void InvalidateCache()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(InvalidateCache));
                return;
            }

            if (_statisticsLoadWorker.IsBusy)
                return;

            if (_sheet.Model != null)
            {
                // A hidden sheet only records the request in _dirty; a visible one schedules the
                // recalculation and clears the flag.
                if (_sheet.IsVisible)
                {
                    _invalidateTimer.Stop();
                    _invalidateTimer.Start();
                    _dirty = false;
                }
                else
                {
                    _dirty = true;
                }
            }
            else
                _signalGrid.RowCount = 0;
        }

        /// <summary>
        /// Called when the page visibility changes
        /// </summary>
        public void OnVisibleChange()
        {
            // The flag is cleared before InvalidateCache, which sets it again if the sheet is
            // still hidden.
            _logger.Debug("OnVisibilityChange");

            // if data is dirty, invalidate cache
            if (!_dirty) return;

            _dirty = false;
            InvalidateCache();
        }

        /// <summary>
        /// Reload the entire grid.
        /// </summary>
        public void ResetGrid()
        {
            _logger.Debug("ResetGrid");

            if (InvokeRequired)
            {
                BeginInvoke(new Action(ResetGrid));
                return;
            }

            // Scrolls to the first row before the row count changes, then rebuilds the grid cache
            // and repaints synchronously.
            _signalGrid.TopRow = 0;
            UpdateRowCount();
            UpdateControlStatus();

            _signalGrid.InvalidateCache();
            _signalGrid.Refresh();
            Update();
        }

        private void StartProgress()
        {
            // Shows the small spinner centred on the grid; it does nothing if a spinner already
            // exists.
            _logger.Debug("StartProgress");

            if (InvokeRequired)
            {
                BeginInvoke(new Action(StartProgress));
                return;
            }

            if (_progress != null)
                return;

            _progress = new LightIndefiniteProgress();
            // _progress is assigned just before this call because UpdateProgressLocation returns
            // early when it is null.
            UpdateProgressLocation();
            _progress.Parent = this;
            _progress.BringToFront();
            _progress.Start();
            Refresh();
        }

        private void StopProgress()
        {
            // Removes the spinner and hides the "processing" label that UpdateProgressLocation
            // made visible.
            _logger.Debug("StopProgress");

            if (InvokeRequired)
            {
                BeginInvoke(new Action(StopProgress));
                return;
            }

            if (_progress != null)
            {
                _progress.Stop();
                _progress.Dispose();
                _progress = null;
                _processingLabel.Visible = false;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            // Initialize must have been called before the control loads, since _sheet is used here
            // without a null check.
            _logger.Debug("OnLoad");

            _sheet.InitializeModel();
            _sheet.EndLoad();
            base.OnLoad(e);
        }

        internal int GetColumnWidth(IColumn column)
        {
            // Finds the grid column that wraps the given column by reference; a column not in the
            // grid reports a width of 100.
            foreach (GridColumn col in _signalGrid.Columns)
            {
                if (col.Column == column)
                {
                    return col.Width;
                }
            }
            return 100;
        }

        internal void InitializeModelAsync(MarkerModel _model)
        {
            // Ignored while a run is in progress. Otherwise the model is passed as the worker
            // argument and its statistics are computed off the UI thread.
            _logger.Debug("InitializeModelAsync");

            if (!_statisticsLoadWorker.IsBusy)
            {
                // When the sheet is already loaded, the completion handler does not reset the
                // grid.
                _noUpdate = _sheet.IsLoaded;
                StartProgress();
                _statisticsLoadWorker.RunWorkerAsync(_model);
            }
        }

        internal void RefreshGrid()
        {
            _logger.Debug("RefreshGrid");

            // Schedules the debounced recalculation and repaints the grid at once with its current
            // data.
            InvalidateCache();
            _signalGrid.Invalidate();
        }

        internal void SetColumnWidth(IColumn column, int width)
        {
            // Sets the width on every grid column that wraps this column; nothing changes if none
            // does.
            foreach (GridColumn col in _signalGrid.Columns)
            {
                if (col.Column == column)
                {
                    col.Width = width;
                }
            }
        }

        #endregion

        #region Event Handlers

        private void _addMarkersStripButton_Click(object sender, EventArgs e)
        {
            _sheet.SelectMarkers();
        }

        private void _exportButton_Click(object sender, EventArgs e)
        {
            _sheet.ShowExportDialog();
        }

        private void _invalidateTimer_Tick(object sender, EventArgs e)
        {
            // Stopping first makes the timer fire once per burst of InvalidateCache calls.
            // Statistics are then recomputed synchronously on the UI thread before the row count
            // and cache are refreshed.
            _invalidateTimer.Stop();
            _sheet.Model.InitializeStatistics();
            UpdateRowCount();
            _signalGrid.InvalidateCache();
            if (_sheet.IsVisible)
            {
                _signalGrid.Invalidate();
            }
        }

        private void _propertiesToolStripButton_Click(object sender, EventArgs e)
        {
            // Enabling depends on any selected column, but the dialog opens for the grid's active
            // column.
            if (_signalGrid.SelectedColumns.Length > 0)
            {
                if (_sheet.Workspace.Dialogs.Show(DialogID.ColumnProperties, _signalGrid.ActiveColumn) == DialogResult.OK)
                {
                    _signalGrid.InvalidateCache();
                    _signalGrid.Refresh();
                    UpdateControlStatus();
                }
            }
        }

        private void _removeColumnToolStripButton_Click(object sender, EventArgs e)
        {
            // Removal goes through the sheet; the grid drops its own column only in
            // _sheet_ColumnRemoved, when the sheet raises that event.
            foreach (GridColumn col in _signalGrid.SelectedColumns)
            {
                _sheet.Remove(col.Column);
            }
        }

        private void _reorderColumnsButton_Click(object sender, EventArgs e)
        {
            // The grid reorders its columns first, and the model then receives the new order as an
            // array of the wrapped columns.
            _signalGrid.ReorderColumns();
            var cols = new System.Collections.Generic.List<IColumn>();
            foreach (GridColumn col in _signalGrid.Columns)
                cols.Add(col.Column);
            _sheet.Model.UpdateColumns(cols.ToArray());
        }

        private void _sheet_ColumnAdded(object sender, MarkerColumnArgs e)
        {
            // Adds one grid column per column in the event, then updates the toolbar so that
            // export and reorder become available.
            foreach (var col in e.Columns)
            {
                _signalGrid.AddColumn(col);
            }
            UpdateControlStatus();
        }

        private void _sheet_ColumnRemoved(object sender, MarkerColumnArgs e)
        {
            foreach (var col in e.Columns)
            {
                _signalGrid.RemoveColumn(col);
            }
        }

        private void _signalGrid_ActiveColumnChanged(object sender, EventArgs e)
        {
            UpdateControlStatus();
        }

        private void _signalGrid_ColumnFormatting(object sender, ColumnFormatArgs e)
        {
            // Only marker columns carrying a MarkerTextFormat override colour and alignment; any
            // other column keeps the grid's defaults.
            if (e.Column is MarkerColumn)
            {
                var column = e.Column as MarkerColumn;
                var format = column.GetFormat(typeof (MarkerTextFormat)) as MarkerTextFormat;
                if (format != null)
                {
                    e.TextColor = format.TextColor;
                    e.Alignment = format.Alignment;
                }
            }
        }

        private void _signalGrid_RemoveColumns(object sender, ColumnItemsArgs e)
        {
            if (_sheet != null)
            {
                foreach (IColumn col in e.Columns)
                {
                    _sheet.Remove(col);
                }
            }
        }

        private void _signalGrid_ShowProperties(object sender, ColumnItemsArgs e)
        {
            if (e.Columns.Length > 0)
            {
                if (_sheet.Workspace.Dialogs.Show(DialogID.ColumnProperties, e.Columns[0]) == DialogResult.OK)
                {
                    _signalGrid.InvalidateCache();
                    _signalGrid.Refresh();
                    UpdateControlStatus();
                }
            }
        }

        private void _signalGrid_TimeSyncChanged(object sender, GridSelectionArgs e)
        {
            if (_sheet == null)
                return;

            // Uses the first row of the selection; when it maps to a marker, the workspace sync
            // time becomes the centre of that marker's period, and with no marker nothing happens.
            var m = _sheet.Model.GetMarkerAt(e.StartRow);
            if (m != null)
                _sheet.Workspace.SetSyncTime(_sheet, m.Period.Center);
        }

        /// <summary>
        /// Runs on a worker thread; an argument that is not a MarkerModel does nothing.
        /// </summary>
        private void _statisticsLoadWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            if (e.Argument is MarkerModel)
                (e.Argument as MarkerModel).InitializeStatistics();
        }

        /// <summary>
        /// Raised back on the thread that started the worker. The grid is reset only when the
        /// completion is not suppressed by _noUpdate and the window handle exists.
        /// </summary>
        private void _statisticsLoadWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            StopProgress();
            if (!_noUpdate && IsHandleCreated)
            {
                ResetGrid();
            }
            UpdateControlStatus();
        }

        /// <summary>
        /// Leaves the add-markers button and the formula menu item enabled; only the five listed
        /// items are switched off.
        /// </summary>
        private void DisableControls()
        {
            _noUpdate = true;

            _newColumnButton.Enabled = false;
            _exportButton.Enabled = false;
            _removeColumnToolStripButton.Enabled = false;
            _propertiesToolStripButton.Enabled = false;
            _reorderColumnsButton.Enabled = false;

            _noUpdate = false;
        }

        private void endEpochToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _sheet.CreateEndEpochColumn();
        }

        /// <summary>
        /// The log label is disposed inside the same check because both are created together in
        /// StartLoadProgress.
        /// </summary>
        private void EndLoadProgress()
        {
            SuspendLayout();
            if (_loadProgress != null)
            {
                _loadProgress.Dispose();
                _loadProgress = null;
                _loadLoggerTextBox.Dispose();
                _loadLoggerTextBox = null;
            }
            ResumeLayout(true);
        }

        private void formulaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _sheet.CreateFormulaColumn();
        }

        private void helpStripLabel_Click(object sender, EventArgs e)
        {
            if (_sheet != null)
            {
                AppUtilities.ShowHelp(this);
            }
        }

        private void labelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _sheet.CreateLabelColumn();
        }

        private void markerDurationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _sheet.CreateDurationColumn();
        }

        private void markerEndTimeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _sheet.CreateEndTimeColumn();
        }

        private void markerStartTimeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _sheet.CreateStartTimeColumn();
        }

        private void markersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _sheet.CreateMarkersColumn();
        }

        /// <summary>
        /// Reposts itself with the original sender and arguments when raised off the UI thread.
        /// </summary>
        private void Model_MarkerStatisticsChanged(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(Model_MarkerStatisticsChanged), sender, e);
                return;
            }

            _signalGrid.RowCount = _sheet.Model.MarkerCount;

            // Builds the toolbar caption from the marker types. Types with labels "X" and "Y" give
            // "X, Y, ", trimmed to "X, Y", which makes "Events X, Y (click to edit)". A type
            // missing from the event type table is shown by its own string form.
            if (_sheet.Model.MarkerTypes != null && _sheet.Model.MarkerTypes.Length > 0)
            {
                string markerStr = string.Empty;
                UpdateRowCount();
                foreach (MarkerType type in _sheet.Model.MarkerTypes)
                {
                    var eventType = _sheet.Workspace.Application.Events.Types[type];
                    if (eventType != null)
                        markerStr += eventType.Properties.Label + ", ";
                    else
                        markerStr += type + ", ";
                }

                string _markerWord = Resources.Strings.Events;
                // Merged markers are captioned with the "bouts" word instead of "events".
                if (_sheet.Model.MergeMarkers)
                {
                    _markerWord = Resources.Strings.Bouts;
                }
                _markerLabelToolStripItem.Text = _markerWord + " " + markerStr.TrimEnd(new[] { ' ', ',' }) + " (" + Resources.Strings.ClickToEdit + ")";
            }
            else
            {
                _markerLabelToolStripItem.Text = Resources.Strings.NoEventSelected;
            }

            _signalGrid.InvalidateCache();
            _signalGrid.Invalidate();
        }

        /// <summary>
        /// Each column formats its own value for the requested row; the grid receives the strings
        /// for that cell.
        /// </summary>
        private static string[] OnGetCellData(IColumn column, int rowIdx)
        {
            return column.GetFormattedValues(rowIdx);
        }

        private void OnSheetLoadComplete(object sender, EventArgs e)
        {
            // Runs once the sheet has loaded: it removes the overlay, connects the cell callback,
            // sets the row count, and enables time sync for a single row.
            EndLoadProgress();
            _signalGrid.GetCellData += OnGetCellData;
            _signalGrid.RowCount = _sheet.Model.MarkerCount;
            _signalGrid.AllowTimeSync = true;
            _signalGrid.TimeSyncOnlyOneRow = true;
            _signalGrid.TimeSyncChanged += _signalGrid_TimeSyncChanged;
        }

        private void scoringToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _sheet.CreateScoringColumn();
        }

        private void signalsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _sheet.CreateSignalsColumn();
        }

        private void startEpochToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _sheet.CreateStartEpochColumn();
        }

        #endregion

        #region Non-public Methods

        private void StartLoadProgress()
        {
            // Builds the full-size overlay and the 300×350 log label anchored bottom-right, 10 px
            // from the right and 2 px from the bottom edge. For an 800×600 control, the label sits
            // at (490, 248).
            _loadProgress = new IndefiniteProgress();

            SuspendLayout();
            _loadProgress.Dock = DockStyle.Fill;
            _loadProgress.Parent = this;
            _loadProgress.BringToFront();
            _loadProgress.Text = Resources.Strings.LoadingData;
            _loadProgress.Start();
            // Both texts blend WhiteSmoke with the control's back colour, so they stay faint
            // against it.
            _loadProgress.ForeColor = ColorHelper.ColorCombine(Color.WhiteSmoke, BackColor);
            _loadLoggerTextBox = new Label();
            _loadLoggerTextBox.BackColor = Color.Transparent;
            _loadLoggerTextBox.ForeColor = ColorHelper.ColorCombine(Color.WhiteSmoke, BackColor);
            _loadLoggerTextBox.Font = new Font("Verdana", 8, FontStyle.Bold);
            _loadLoggerTextBox.TextAlign = ContentAlignment.BottomRight;
            _loadLoggerTextBox.AutoSize = false;
            _loadLoggerTextBox.Size = new Size(300, 350);
            _loadLoggerTextBox.Location = new Point(Width - _loadLoggerTextBox.Width - 10, Height - _loadLoggerTextBox.Height - 2);
            _loadLoggerTextBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _loadLoggerTextBox.Parent = this;
            _loadLoggerTextBox.BringToFront();

            ResumeLayout(false);
        }

        private void UpdateControlStatus()
        {
            // Toolbar rules: a new column needs a loaded workspace, while export, formula and
            // reorder need at least one column, and remove and properties need a selected column.
            if (InvokeRequired)
            {
                BeginInvoke(new Action(UpdateControlStatus));
                return;
            }

            _noUpdate = true;

            _newColumnButton.Enabled = _sheet.Workspace.IsLoaded;
            _exportButton.Enabled = _signalGrid.Columns.Length > 0;
            formulaToolStripMenuItem.Enabled = _signalGrid.Columns.Length > 0;
            _reorderColumnsButton.Enabled = _signalGrid.Columns.Length > 0;
            _removeColumnToolStripButton.Enabled = _signalGrid.SelectedColumns.Length > 0;
            _propertiesToolStripButton.Enabled = _signalGrid.SelectedColumns.Length > 0;

            _noUpdate = false;
        }

        /// <summary>
        /// Centres the 40×40 spinner on the grid, shifted right by the label font size in whole
        /// points, and puts the label 2 px below it. With grid bounds (0, 25, 400, 300) and an 8.25
        /// pt font, the spinner lands at (188, 155) and the label at y 197.
        /// </summary>
        private void UpdateProgressLocation()
        {
            if (_progress == null)
                return;

            var bounds = _signalGrid.Bounds;
            _progress.Size = new Size(40, 40);
            _progress.Location = new Point(bounds.X + (int)_processingLabel.Font.SizeInPoints + (bounds.Width - _progress.Width) / 2, bounds.Y + (bounds.Height - _progress.Height) / 2);
            _processingLabel.Location = new Point(_progress.Location.X + (_progress.Width - _processingLabel.Width) / 2, _progress.Location.Y + _progress.Height + 2);
            _processingLabel.Visible = true;
            _processingLabel.BringToFront();
        }

        /// <summary>
        /// Does nothing without a sheet; a missing model or an exception from MarkerCount leaves
        /// the grid with zero rows.
        /// </summary>
        private void UpdateRowCount()
        {
            if (_sheet != null)
            {
                if (_sheet.Model != null)
                {
                    try
                    {
                        _signalGrid.RowCount = _sheet.Model.MarkerCount;
                    }
                    catch
                    {
                        _signalGrid.RowCount = 0;
                    }
                }
                else
                    _signalGrid.RowCount = 0;
            }
        }

        #endregion

        #region Lifecycle

        protected override void Dispose(bool disposing)
        {
            // Detaches from the sheet and model and disposes both progress indicators.
            if (_sheet != null)
            {
                _sheet.ColumnAdded -= _sheet_ColumnAdded;
                _sheet.ColumnRemoved -= _sheet_ColumnRemoved;
                _sheet.Model.MarkerStatisticsChanged -= Model_MarkerStatisticsChanged;
            }
            if (_progress != null)
            {
                _progress.Stop();
                _progress.Dispose();
            }
            if (_loadProgress != null)
            {
                _loadProgress.Stop();
                _loadProgress.Dispose();
            }
            // CancelAsync only requests cancellation through CancellationPending; it does not stop
            // the work.
            if (_statisticsLoadWorker.IsBusy)
            {
                _statisticsLoadWorker.CancelAsync();
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Designer layout. The timer interval is 200 ms, the marker caption label shares the
        /// add-markers click handler, and time sync stays off until the sheet load completes.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(MarkerGridSheetControl));
            _signalGricToolStrip = new BraneRix.UI.Forms.ToolStripEx();
            _addMarkersStripButton = new System.Windows.Forms.ToolStripButton();
            _newColumnButton = new System.Windows.Forms.ToolStripDropDownButton();
            labelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            markerDurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            markerStartTimeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            markerEndTimeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            startEpochToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            endEpochToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            markersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            signalsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            formulaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            scoringToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            _removeColumnToolStripButton = new System.Windows.Forms.ToolStripButton();
            _propertiesToolStripButton = new System.Windows.Forms.ToolStripButton();
            _reorderColumnsButton = new System.Windows.Forms.ToolStripButton();
            toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            _exportButton = new System.Windows.Forms.ToolStripButton();
            toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            _markerLabelToolStripItem = new System.Windows.Forms.ToolStripLabel();
            helpStripLabel = new System.Windows.Forms.ToolStripLabel();
            _signalGrid = new BraneRix.UI.Forms.GridControl.Grid();
            _statisticsLoadWorker = new System.ComponentModel.BackgroundWorker();
            _processingLabel = new System.Windows.Forms.Label();
            _invalidateTimer = new System.Windows.Forms.Timer(this.components);
            _signalGricToolStrip.SuspendLayout();
            SuspendLayout();
            // 
            // _signalGricToolStrip
            // 
            resources.ApplyResources(this._signalGricToolStrip, "_signalGricToolStrip");
            this._signalGricToolStrip.ClickThrough = true;
            this._signalGricToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this._signalGricToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._addMarkersStripButton,
            this._newColumnButton,
            this.toolStripSeparator2,
            this._removeColumnToolStripButton,
            this._propertiesToolStripButton,
            this._reorderColumnsButton,
            this.toolStripSeparator3,
            this._exportButton,
            this.toolStripSeparator1,
            this._markerLabelToolStripItem,
            this.helpStripLabel});
            this._signalGricToolStrip.Name = "_signalGricToolStrip";
            // 
            // _addMarkersStripButton
            // 
            resources.ApplyResources(this._addMarkersStripButton, "_addMarkersStripButton");
            this._addMarkersStripButton.Name = "_addMarkersStripButton";
            this._addMarkersStripButton.Click += new System.EventHandler(this._addMarkersStripButton_Click);
            // 
            // _newColumnButton
            // 
            this._newColumnButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            labelToolStripMenuItem,
            markerDurationToolStripMenuItem,
            markerStartTimeToolStripMenuItem,
            markerEndTimeToolStripMenuItem,
            startEpochToolStripMenuItem,
            endEpochToolStripMenuItem,
            toolStripSeparator4,
            markersToolStripMenuItem,
            signalsToolStripMenuItem,
            formulaToolStripMenuItem,
            scoringToolStripMenuItem});
            this._newColumnButton.Image = global::Lorvitor.CommonImages.Images.Add_Database_Record_16;
            resources.ApplyResources(this._newColumnButton, "_newColumnButton");
            this._newColumnButton.Name = "_newColumnButton";
            // 
            // labelToolStripMenuItem
            // 
            labelToolStripMenuItem.Image = global::Lorvitor.CommonImages.Images.List_16;
            labelToolStripMenuItem.Name = "labelToolStripMenuItem";
            resources.ApplyResources(labelToolStripMenuItem, "labelToolStripMenuItem");
            labelToolStripMenuItem.Click += new System.EventHandler(this.labelToolStripMenuItem_Click);
            // 
            // markerDurationToolStripMenuItem
            // 
            markerDurationToolStripMenuItem.Image = global::Lorvitor.CommonImages.Images.Stopwatch;
            markerDurationToolStripMenuItem.Name = "markerDurationToolStripMenuItem";
            resources.ApplyResources(markerDurationToolStripMenuItem, "markerDurationToolStripMenuItem");
            markerDurationToolStripMenuItem.Click += new System.EventHandler(this.markerDurationToolStripMenuItem_Click);
            // 
            // markerStartTimeToolStripMenuItem
            // 
            markerStartTimeToolStripMenuItem.Image = global::Lorvitor.CommonImages.Images.Date_and_Time_16;
            markerStartTimeToolStripMenuItem.Name = "markerStartTimeToolStripMenuItem";
            resources.ApplyResources(markerStartTimeToolStripMenuItem, "markerStartTimeToolStripMenuItem");
            markerStartTimeToolStripMenuItem.Click += new System.EventHandler(this.markerStartTimeToolStripMenuItem_Click);
            // 
            // markerEndTimeToolStripMenuItem
            // 
            markerEndTimeToolStripMenuItem.Image = global::Lorvitor.CommonImages.Images.Date_and_Time_16;
            markerEndTimeToolStripMenuItem.Name = "markerEndTimeToolStripMenuItem";
            resources.ApplyResources(markerEndTimeToolStripMenuItem, "markerEndTimeToolStripMenuItem");
            markerEndTimeToolStripMenuItem.Click += new System.EventHandler(this.markerEndTimeToolStripMenuItem_Click);
            // 
            // startEpochToolStripMenuItem
            // 
            startEpochToolStripMenuItem.Image = global::Lorvitor.CommonImages.Images.Insert_Row_16;
            startEpochToolStripMenuItem.Name = "startEpochToolStripMenuItem";
            resources.ApplyResources(startEpochToolStripMenuItem, "startEpochToolStripMenuItem");
            startEpochToolStripMenuItem.Click += new System.EventHandler(this.startEpochToolStripMenuItem_Click);
            // 
            // endEpochToolStripMenuItem
            // 
            endEpochToolStripMenuItem.Image = global::Lorvitor.CommonImages.Images.Insert_Row_16;
            endEpochToolStripMenuItem.Name = "endEpochToolStripMenuItem";
            resources.ApplyResources(endEpochToolStripMenuItem, "endEpochToolStripMenuItem");
            endEpochToolStripMenuItem.Click += new System.EventHandler(this.endEpochToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(toolStripSeparator4, "toolStripSeparator4");
            // 
            // markersToolStripMenuItem
            // 
            markersToolStripMenuItem.Image = global::Lorvitor.CommonImages.Images.Gantt_Chart;
            markersToolStripMenuItem.Name = "markersToolStripMenuItem";
            resources.ApplyResources(markersToolStripMenuItem, "markersToolStripMenuItem");
            markersToolStripMenuItem.Click += new System.EventHandler(this.markersToolStripMenuItem_Click);
            // 
            // signalsToolStripMenuItem
            // 
            signalsToolStripMenuItem.Image = global::Lorvitor.CommonImages.Images.Line_Graph;
            signalsToolStripMenuItem.Name = "signalsToolStripMenuItem";
            resources.ApplyResources(signalsToolStripMenuItem, "signalsToolStripMenuItem");
            signalsToolStripMenuItem.Click += new System.EventHandler(this.signalsToolStripMenuItem_Click);
            // 
            // formulaToolStripMenuItem
            // 
            formulaToolStripMenuItem.Image = global::Lorvitor.CommonImages.Images.Cog;
            formulaToolStripMenuItem.Name = "formulaToolStripMenuItem";
            resources.ApplyResources(formulaToolStripMenuItem, "formulaToolStripMenuItem");
            formulaToolStripMenuItem.Click += new System.EventHandler(this.formulaToolStripMenuItem_Click);
            // 
            // scoringToolStripMenuItem
            // 
            scoringToolStripMenuItem.Image = global::Lorvitor.CommonImages.Images.Horizontal_Ruler_1_16;
            scoringToolStripMenuItem.Name = "scoringToolStripMenuItem";
            resources.ApplyResources(scoringToolStripMenuItem, "scoringToolStripMenuItem");
            scoringToolStripMenuItem.Click += new System.EventHandler(this.scoringToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(toolStripSeparator2, "toolStripSeparator2");
            // 
            // _removeColumnToolStripButton
            // 
            resources.ApplyResources(this._removeColumnToolStripButton, "_removeColumnToolStripButton");
            this._removeColumnToolStripButton.Name = "_removeColumnToolStripButton";
            this._removeColumnToolStripButton.Click += new System.EventHandler(this._removeColumnToolStripButton_Click);
            // 
            // _propertiesToolStripButton
            // 
            resources.ApplyResources(this._propertiesToolStripButton, "_propertiesToolStripButton");
            this._propertiesToolStripButton.Name = "_propertiesToolStripButton";
            this._propertiesToolStripButton.Click += new System.EventHandler(this._propertiesToolStripButton_Click);
            // 
            // _reorderColumnsButton
            // 
            this._reorderColumnsButton.Image = global::Lorvitor.CommonImages.Images.Refresh_Record_16;
            resources.ApplyResources(this._reorderColumnsButton, "_reorderColumnsButton");
            this._reorderColumnsButton.Name = "_reorderColumnsButton";
            this._reorderColumnsButton.Click += new System.EventHandler(this._reorderColumnsButton_Click);
            // 
            // toolStripSeparator3
            // 
            toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(toolStripSeparator3, "toolStripSeparator3");
            // 
            // _exportButton
            // 
            resources.ApplyResources(this._exportButton, "_exportButton");
            this._exportButton.Name = "_exportButton";
            this._exportButton.Click += new System.EventHandler(this._exportButton_Click);
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(toolStripSeparator1, "toolStripSeparator1");
            // 
            // _markerLabelToolStripItem
            // 
            this._markerLabelToolStripItem.Image = global::Lorvitor.CommonImages.Images.Info_Bubble_16;
            this._markerLabelToolStripItem.IsLink = true;
            this._markerLabelToolStripItem.Name = "_markerLabelToolStripItem";
            resources.ApplyResources(this._markerLabelToolStripItem, "_markerLabelToolStripItem");
            this._markerLabelToolStripItem.Click += new System.EventHandler(this._addMarkersStripButton_Click);
            // 
            // helpStripLabel
            // 
            this.helpStripLabel.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.helpStripLabel.IsLink = true;
            this.helpStripLabel.Name = "helpStripLabel";
            resources.ApplyResources(this.helpStripLabel, "helpStripLabel");
            this.helpStripLabel.Click += new System.EventHandler(this.helpStripLabel_Click);
            // 
            // _signalGrid
            // 
            this._signalGrid.ActiveColumn = null;
            this._signalGrid.AllowTimeSync = false;
            this._signalGrid.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this._signalGrid, "_signalGrid");
            this._signalGrid.HeaderFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this._signalGrid.MainColumnLabel = string.Empty;
            this._signalGrid.Name = "_signalGrid";
            this._signalGrid.RowCount = 0;
            this._signalGrid.RowFont = new System.Drawing.Font("Tahoma", 8F);
            this._signalGrid.TimeSyncOnlyOneRow = false;
            this._signalGrid.TopRow = 0;
            this._signalGrid.ActiveColumnChanged += new System.EventHandler(this._signalGrid_ActiveColumnChanged);
            this._signalGrid.ShowProperties += new System.EventHandler<BraneRix.UI.Forms.GridControl.ColumnItemsArgs>(this._signalGrid_ShowProperties);
            this._signalGrid.RemoveColumns += new System.EventHandler<BraneRix.UI.Forms.GridControl.ColumnItemsArgs>(this._signalGrid_RemoveColumns);
            this._signalGrid.ColumnFormatting += new System.EventHandler<BraneRix.UI.Forms.GridControl.ColumnFormatArgs>(this._signalGrid_ColumnFormatting);
            // 
            // _statisticsLoadWorker
            // 
            this._statisticsLoadWorker.WorkerSupportsCancellation = true;
            this._statisticsLoadWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this._statisticsLoadWorker_DoWork);
            this._statisticsLoadWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this._statisticsLoadWorker_RunWorkerCompleted);
            // 
            // _processingLabel
            // 
            resources.ApplyResources(this._processingLabel, "_processingLabel");
            this._processingLabel.BackColor = System.Drawing.Color.Transparent;
            this._processingLabel.FlatStyle = FlatStyle.System;
            this._processingLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this._processingLabel.Name = "_processingLabel";
            // 
            // _invalidateTimer
            // 
            this._invalidateTimer.Interval = 200;
            this._invalidateTimer.Tick += new System.EventHandler(this._invalidateTimer_Tick);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._processingLabel);
            this.Controls.Add(this._signalGrid);
            this.Controls.Add(this._signalGricToolStrip);
            this.Name = "MarkerGridSheetControl";
            this._signalGricToolStrip.ResumeLayout(false);
            this._signalGricToolStrip.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
        
        #endregion
    }
}
