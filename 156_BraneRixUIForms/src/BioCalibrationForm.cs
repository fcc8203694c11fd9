/*
 * Shows a tool window that walks the user through the steps of a bio-calibration procedure and
 * records each performed step as a marker in the active scorings of the workspace recording.
 * Procedures fill the combo box, and choosing one loads its steps into a stacked list of
 * BioCalItemControl rows. Each row is linked to an existing marker through the marker's "stepid"
 * property. The mark button, or a double-click on a row, scores the selected step or jumps to its
 * marker. Marker added and removed events from the workspace service keep the rows in step with
 * the scorings. BorderedTextBox is a text box that paints its own border onto its parent.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUI;
using Lorvitor.CommonImages;
using Lorvitor.ComponentModel.UI;

namespace BraneRix.UI.Forms
{
    public class BioCalibrationForm : Form
    {
        /// <summary>
        /// Set once in the constructor. Its ActiveSheetChanged and Closing events are subscribed
        /// there and released in Dispose.
        /// </summary>
        readonly IWorkspace _workspace;

        /// <summary>
        /// Mirrors _selectedItem.Step and is set by the SelectedItem setter. PerformSelectedStep
        /// does nothing while this is null.
        /// </summary>
        BioCalibrationStep _currentStep;
        BioCalibrationProcedure _activeProcedure;
        /// <summary>
        /// Steps of _activeProcedure in procedure order. UpdateStepListView adds them to _listItems
        /// in reverse.
        /// </summary>
        BioCalibrationStep[] _activeSteps;
        /// <summary>
        /// Overlay label that covers the whole form while no signal sheet is active. It is null
        /// whenever a sheet is active.
        /// </summary>
        Label _noSignalSheetLabel;
        BioCalItemControl _selectedItem;
        IMarkerChangedService _markerChangedService;

        private IContainer components;
        private FlowLayoutPanel _commandPanel;
        private Button _markEventButton;
        private Label label1;
        private Button _removeButton;
        private Label _expectedResultLabel;
        private DPanel _listItems;
        private Panel _divPanelBottom;
        private ComboBox _proceduresComboBox;
        private Panel _resultPanel;
        private PictureBox pictureBox1;

        #region Constructor/Dispostructor

        /// <summary>
        /// InitializeComponent must run first because the lines after it set text on the
        /// designer-created buttons. PopulateProcedures selects index 0, which raises
        /// SelectedIndexChanged and builds the step list during construction.
        /// </summary>
        public BioCalibrationForm(IWorkspace workspace)
        {
            InitializeComponent();

            _markEventButton.Text = Strings.ScoreMarker;
            _removeButton.Text = Strings.Undo;

            _workspace = workspace;
            _workspace.ActiveSheetChanged += OnWorkspaceActiveSheetChanged;
            CheckForRightContext();

            this.SetStyle(ControlStyles.ResizeRedraw, true);

            // The cast result is used without a check, so the workspace must supply this service
            // or the next line throws.
            _markerChangedService = (IMarkerChangedService)_workspace.GetService(typeof(IMarkerChangedService));
            _markerChangedService.MarkerRemoved += OnMarkerRemoved;
            _markerChangedService.MarkerAdded += OnMarkerAdded;

            this.PopulateProcedures();

            this.Text = Strings.BioCalibration;

            _workspace.Closing += this.OnWorkspaceClosing;
        }

        /// <summary>
        /// Disposing on workspace close also runs Dispose(bool), which detaches every handler this
        /// form attached.
        /// </summary>
        void OnWorkspaceClosing(object sender, WorkspaceArgs e)
        {
            this.Dispose();
        }

        void PopulateProcedures()
        {
            foreach(var procedure in _workspace.Application.BioCalibrationManager.LoadProcedures())
            {
                this._proceduresComboBox.Items.Add(procedure);
            }

            // Selecting the first procedure is what enables the mark button, through
            // OnBioProcedureSelectionChanged. With no procedures it stays disabled, as the
            // designer left it.
            if (this._proceduresComboBox.Items.Count > 0)
                this._proceduresComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// A row is reset when its marker compares equal to the removed one. Any number of rows can
        /// match.
        /// </summary>
        void OnMarkerRemoved(object sender, MarkerEventArgs e)
        {
            foreach (BioCalItemControl item in this._listItems.Controls)
            {
                if (item.ScoredMarker != null && 
                    item.ScoredMarker.CompareTo(e.Marker) == 0)
                {
                    item.IsPerformed = false;
                    item.ScoredMarker = null;
                }
            }
        }

        /// <summary>
        /// A row is marked performed when the new marker's "stepid" property equals the row's step
        /// ID. Markers without that property leave every row unchanged.
        /// </summary>
        void OnMarkerAdded(object sender, MarkerEventArgs e)
        {
            if (e.Marker.Properties != null)
            {
                foreach (BioCalItemControl item in this._listItems.Controls)
                {
                    MarkerProperty prop = e.Marker.Properties["stepid"];
                    if (prop != null &&
                        prop.Value == item.Step.ID)
                    {
                        item.IsPerformed = true;
                        item.ScoredMarker = e.Marker;
                    }

                }
            }

        }

        void OnWorkspaceActiveSheetChanged(object sender, SheetChangedArgs e)
        {
            CheckForRightContext();
        }

        /// <summary>
        /// Called at construction and on every sheet change. The label is created only once and
        /// disposed again as soon as a sheet becomes active.
        /// </summary>
        void CheckForRightContext()
        {
            if (_workspace.ActiveSignalSheet == null)
            {
                if (_noSignalSheetLabel == null)
                {
                    _noSignalSheetLabel = new Label();
                    _noSignalSheetLabel.AutoSize = false;
                    _noSignalSheetLabel.Text = Strings.BioCalibrationCheckForRightContext;
                    _noSignalSheetLabel.Dock = DockStyle.Fill;
                    _noSignalSheetLabel.TextAlign = ContentAlignment.MiddleCenter;
                    _noSignalSheetLabel.Font = new Font("Tahoma", 18f);
                    _noSignalSheetLabel.ForeColor = SystemColors.GrayText;
                    // Setting Parent adds the label to the form's controls. BringToFront puts it
                    // above the list and buttons, so the fill-docked label hides them.
                    _noSignalSheetLabel.Parent = this;
                    _noSignalSheetLabel.BringToFront();
                }
            }
            else
            {
                if (_noSignalSheetLabel != null)
                {
                    _noSignalSheetLabel.Dispose();
                    _noSignalSheetLabel = null;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);

            // These unsubscriptions keep the workspace and the marker service from calling into a
            // disposed form.
            _workspace.ActiveSheetChanged -= OnWorkspaceActiveSheetChanged;
            _workspace.Closing -= OnWorkspaceClosing;

            _markerChangedService.MarkerRemoved -= OnMarkerRemoved;
            _markerChangedService.MarkerAdded -= OnMarkerAdded;
            _markerChangedService = null;
        }

        /// <summary>
        /// For a step that is already performed, this stops synced playback and centres the active
        /// sheet on that step's marker, then selects it. Otherwise it adds a one-second bio-cal
        /// marker and moves on to the next step. It never sets IsPerformed itself; OnMarkerAdded
        /// does that when the service reports the new marker.
        /// </summary>
        void PerformSelectedStep()
        {
            if (_currentStep == null)
                return;

            if (_selectedItem.IsPerformed)
            {
                _workspace.SynchedPlaybackMode = PlayBackMode.Stopped;
                _workspace.ActiveSignalSheet.TimeAxis.Center = _selectedItem.ScoredMarker.Period.Center;
                _workspace.ActiveSignalSheet.SelectedMarker = _selectedItem.ScoredMarker;
                return;
            }

            // The marker starts at the time-axis centre during review. While the device is online
            // it starts at the current wall-clock time instead.
            DateTime sms = _workspace.ActiveSignalSheet.TimeAxis.Center;
            if (_workspace.DeviceStatus == DeviceStatus.Online)
                sms = DateTime.Now;

            Period cp = new Period(sms, TimeSpan.FromSeconds(1));
            Marker newMarker = new Marker(cp, FullTypes.Technician.BioCal);
            newMarker.Properties.Add("notes", _currentStep.Step);
            // The "stepid" property is the link that OnMarkerAdded and UpdateStepListView use to
            // tie markers back to rows.
            newMarker.Properties.Add("autosize", "");
            newMarker.Properties.Add("biocal", "");
            newMarker.Properties.Add("stepid", _currentStep.ID);

            // If another bio-cal marker is found in the relation to the one-second period, the
            // user is warned and nothing is added. The selection also stays on the current step.
            IFindResult result = _workspace.Recording.Scorings.Active.Find(cp, Period.Relation.LiesWithin, FullTypes.Technician.BioCal); 
            if (result.Count > 0)
            {
                MessageBoxEx.Show(Strings.AnotherBioCalibrationEventInPlace, Strings.BioCalibration, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            _workspace.Recording.Scorings.Active.Add(newMarker);

            this.SelectNextStep();
        }

        /// <summary>
        /// Rows are stored in reverse step order, so the next step sits at the previous control
        /// index. Example: with steps A, B, C, the controls are C=0, B=1, A=2. After A the index
        /// goes 2→1 (B), then 1→0 (C). At index 0 there is no next step, so the button switches to
        /// "go to event" and removal is enabled.
        /// </summary>
        void SelectNextStep()
        {
            int index = this._listItems.Controls.IndexOf(this._selectedItem);

            if (index > 0)
                this.SelectedItem = (BioCalItemControl)this._listItems.Controls[index - 1];
            else
            {
                this._markEventButton.Text = Strings.GoToEvent;
                this._removeButton.Enabled = true;
            }
        }

        #endregion

        #region Properties
        /// <summary>
        /// The setter repaints the old and new rows, moves focus to the new row, and shows the
        /// step's expected result. It also chooses the mark button's caption from the row's state.
        /// </summary>
        public BioCalItemControl SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                if (_selectedItem != value)
                {
                    if (_selectedItem != null)
                        _selectedItem.IsSelected = false;
                    _selectedItem = value;
                    if (_selectedItem != null)
                    {
                        _selectedItem.IsSelected = true;
                        SelectedItem.Focus();
                    }

                    BioCalibrationStep step = _selectedItem.Step;
                    _expectedResultLabel.Text = String.Format(Strings.ExpectedResultsWithArgument, step.Result);
                    _currentStep = step;

                    // Removal is allowed only for a row that has a marker attached.
                    _removeButton.Enabled = _selectedItem.ScoredMarker != null;
                    if (_selectedItem.IsPerformed)
                    {
                        _markEventButton.Text = Strings.GoToEvent;
                        return;
                    }
                    _markEventButton.Text = Strings.ScoreMarker;
                }
            }
        }
        #endregion

        #region Updaters
        /// <summary>
        /// Rebuilds every row for _activeSteps. Markers already in the active period are found
        /// once, and a row is marked performed when its step ID matches a marker's "stepid".
        /// </summary>
        void UpdateStepListView()
        {
            this._listItems.Controls.Clear();

            BioCalItemControl newSelectedItem = null;
            IFindResult result = _workspace.Recording.Scorings.Active.Find(_workspace.Periods.Active, Period.Relation.LiesWithin, FullTypes.Technician.BioCal);

            // With top docking, the control added last docks above the others. Adding steps in
            // reverse therefore shows the first step at the top.
            foreach (var step in Enumerable.Reverse(_activeSteps))
            {
                BioCalItemControl item = new BioCalItemControl(this, step);
                item.Dock = DockStyle.Top;
                item.Height = 50;
                _listItems.Controls.Add(item);
                item.DoubleClick += this.ListItemDoubleClick;
                foreach (Marker marker in result.ToMarkers())
                {
                    MarkerProperty prop = marker.Properties["stepid"];
                    if (prop != null &&
                        prop.Value == step.ID)
                    {
                        item.ScoredMarker = marker;
                        item.IsPerformed = true;
                    }
                }
                // After the loop this holds the last row added, which is the first step, so that
                // step starts selected.
                newSelectedItem = item;
            }


            if (newSelectedItem != null)
                this.SelectedItem = newSelectedItem;
        }
        #endregion

        #region Event Handlers
        void ListItemDoubleClick(object sender, EventArgs e)
        {
            this.PerformSelectedStep();
        }

        void _markEventButton_Click(object sender, EventArgs e)
        {
            this.PerformSelectedStep();
        }

        /// <summary>
        /// Draws a one-pixel light-grey separator along the top of the bottom divider panel.
        /// </summary>
        void OnDivPanelBottomPaint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawLine(Pens.LightGray, 0, 0, this.Width, 0);
        }

        /// <summary>
        /// Draws separators one pixel below and above the list panel, on the form's own surface
        /// around it.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.DrawLine(Pens.LightGray, 0, this._listItems.Bottom + 1, this.Width, this._listItems.Bottom + 1);
            e.Graphics.DrawLine(Pens.LightGray, 0, this._listItems.Top - 1, this.Width, this._listItems.Top - 1);
        }

        /// <summary>
        /// The orange line at x=35 continues the line that each row draws. This keeps the rule
        /// unbroken where the list has no rows.
        /// </summary>
        void OnListViewPaint(object sender, PaintEventArgs e)
        {
            Pen pen = new Pen(Color.FromArgb(210, Color.Orange));
            e.Graphics.DrawLine(pen, 35, 0, 35, this.Height);
            pen.Dispose();
        }

        /// <summary>
        /// Removes the selected row's marker from the active scorings. The remove button stays
        /// enabled unless ScoredMarker has already been cleared, as OnMarkerRemoved does, by the
        /// time the next line runs.
        /// </summary>
        void _undoButton_Click(object sender, EventArgs e)
        {
            _workspace.Recording.Scorings.Active.Remove(_selectedItem.ScoredMarker);
            this._removeButton.Enabled = _selectedItem.ScoredMarker != null;
            _markEventButton.Text = Strings.ScoreMarker;
        }

        /// <summary>
        /// When the selection is not a BioCalibrationProcedure, the previous steps and list are
        /// kept.
        /// </summary>
        void OnBioProcedureSelectionChanged(object sender, EventArgs e)
        {
            _activeProcedure = this._proceduresComboBox.SelectedItem as BioCalibrationProcedure;
            if (_activeProcedure != null)
            {
                _markEventButton.Enabled = true;
                _activeSteps = this._workspace.Application.BioCalibrationManager.GetStepsForProcedure(_activeProcedure);
                this.UpdateStepListView();
            }
        }

        /// <summary>
        /// Draws the same orange rule at x=35 so it runs on through the result panel. A 3-pixel
        /// WhiteSmoke line is then drawn two pixels above the panel's bottom edge.
        /// </summary>
        void OnPaintInExpectedResultPanel(object sender, PaintEventArgs e)
        {
            Pen pen = new Pen(Color.FromArgb(210, Color.Orange));
            e.Graphics.DrawLine(pen, 35, 0, 35, this.Height);
            pen.Color = Color.WhiteSmoke;
            pen.Width = 3;

            e.Graphics.DrawLine(pen, 0, _resultPanel.Height -2, _resultPanel.Width, _resultPanel.Height - 2);
            
            pen.Dispose();
        }
        #endregion

        #region Designer Code
        private void InitializeComponent()
        {
            this._commandPanel = new FlowLayoutPanel();
            this._removeButton = new Button();
            this._markEventButton = new Button();
            this.label1 = new Label();
            this._expectedResultLabel = new Label();
            this._listItems = new DPanel();
            this._divPanelBottom = new Panel();
            this._proceduresComboBox = new ComboBox();
            this._resultPanel = new Panel();
            this.pictureBox1 = new PictureBox();
            this._commandPanel.SuspendLayout();
            this._resultPanel.SuspendLayout();
            ((ISupportInitialize)this.pictureBox1).BeginInit();
            this.SuspendLayout();
            // 
            // _commandPanel
            // 
            this._commandPanel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this._commandPanel.Controls.Add(this._removeButton);
            this._commandPanel.Controls.Add(this._markEventButton);
            this._commandPanel.FlowDirection = FlowDirection.RightToLeft;
            this._commandPanel.Location = new Point(1, 520);
            this._commandPanel.Margin = new Padding(4);
            this._commandPanel.Name = "_commandPanel";
            this._commandPanel.Size = new Size(407, 34);
            this._commandPanel.TabIndex = 0;
            // 
            // _removeButton
            // 
            this._removeButton.AutoSize = true;
            this._removeButton.Enabled = false;
            this._removeButton.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this._removeButton.Location = new Point(306, 4);
            this._removeButton.Margin = new Padding(4);
            this._removeButton.Name = "_removeButton";
            this._removeButton.Size = new Size(97, 24);
            this._removeButton.TabIndex = 0;
            this._removeButton.Text = "Remove Event";
            this._removeButton.UseVisualStyleBackColor = true;
            this._removeButton.Click += new EventHandler(this._undoButton_Click);
            // 
            // _markEventButton
            // 
            this._markEventButton.AutoSize = true;
            this._markEventButton.Enabled = false;
            this._markEventButton.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this._markEventButton.Location = new Point(195, 4);
            this._markEventButton.Margin = new Padding(4);
            this._markEventButton.Name = "_markEventButton";
            this._markEventButton.Size = new Size(103, 24);
            this._markEventButton.TabIndex = 0;
            this._markEventButton.Text = "Mark Event";
            this._markEventButton.UseVisualStyleBackColor = true;
            this._markEventButton.Click += new EventHandler(this._markEventButton_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(515, 102);
            this.label1.Margin = new Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(172, 16);
            this.label1.TabIndex = 1;
            this.label1.Text = "Current Bio Calibration Step:";
            // 
            // _expectedResultLabel
            // 
            this._expectedResultLabel.AutoSize = true;
            this._expectedResultLabel.BackColor = Color.FromArgb(255, 255, 250);
            this._expectedResultLabel.Location = new Point(40, 11);
            this._expectedResultLabel.MaximumSize = new Size(300, 0);
            this._expectedResultLabel.Name = "_expectedResultLabel";
            this._expectedResultLabel.Size = new Size(42, 16);
            this._expectedResultLabel.TabIndex = 5;
            this._expectedResultLabel.Text = "label2";
            this._expectedResultLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _listItems
            // 
            this._listItems.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this._listItems.AutoScroll = true;
            this._listItems.Location = new Point(0, 32);
            this._listItems.Name = "_listItems";
            this._listItems.Size = new Size(431, 410);
            this._listItems.TabIndex = 6;
            this._listItems.Paint += new PaintEventHandler(this.OnListViewPaint);
            // 
            // _divPanelBottom
            // 
            this._divPanelBottom.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this._divPanelBottom.Location = new Point(0, 515);
            this._divPanelBottom.Name = "_divPanelBottom";
            this._divPanelBottom.Size = new Size(431, 1);
            this._divPanelBottom.TabIndex = 7;
            this._divPanelBottom.Paint += new PaintEventHandler(this.OnDivPanelBottomPaint);
            // 
            // _proceduresComboBox
            // 
            this._proceduresComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this._proceduresComboBox.BackColor = Color.White;
            this._proceduresComboBox.DisplayMember = "Name";
            this._proceduresComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this._proceduresComboBox.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this._proceduresComboBox.FormattingEnabled = true;
            this._proceduresComboBox.Location = new Point(3, 5);
            this._proceduresComboBox.Margin = new Padding(3, 2, 3, 2);
            this._proceduresComboBox.Name = "_proceduresComboBox";
            this._proceduresComboBox.Size = new Size(424, 22);
            this._proceduresComboBox.TabIndex = 5;
            this._proceduresComboBox.SelectedIndexChanged += new EventHandler(this.OnBioProcedureSelectionChanged);
            // 
            // _resultPanel
            // 
            this._resultPanel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this._resultPanel.AutoScroll = true;
            this._resultPanel.BackColor = Color.FromArgb(255, 255, 250);
            this._resultPanel.Controls.Add(this.pictureBox1);
            this._resultPanel.Controls.Add(this._expectedResultLabel);
            this._resultPanel.Location = new Point(0, 444);
            this._resultPanel.Name = "_resultPanel";
            this._resultPanel.Size = new Size(430, 76);
            this._resultPanel.TabIndex = 8;
            this._resultPanel.Paint += new PaintEventHandler(this.OnPaintInExpectedResultPanel);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = Images.Arrow_Right;
            this.pictureBox1.Location = new Point(3, 21);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(11, 16);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 6;
            this.pictureBox1.TabStop = false;
            // 
            // BioCalibrationForm
            // 
            this.AutoScaleDimensions = new SizeF(7F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(431, 553);
            this.Controls.Add(this._resultPanel);
            this.Controls.Add(this._proceduresComboBox);
            this.Controls.Add(this._divPanelBottom);
            this.Controls.Add(this._listItems);
            this.Controls.Add(this.label1);
            this.Controls.Add(this._commandPanel);
            this.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.Margin = new Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BioCalibrationForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Bio Calibration";
            this._commandPanel.ResumeLayout(false);
            this._commandPanel.PerformLayout();
            this._resultPanel.ResumeLayout(false);
            this._resultPanel.PerformLayout();
            ((ISupportInitialize)this.pictureBox1).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Panel that repaints fully on resize with double buffering, so the rule drawn by
        /// OnListViewPaint stays whole while the form is resized.
        /// </summary>
        private class DPanel : Panel
        {
            public DPanel()
            {
                this.SetStyle(ControlStyles.ResizeRedraw, true);
                this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            }
        }
        #endregion
    }
    #region Item Control
    /// <summary>
    /// One row of the step list. It draws the step text, a check image once the step is performed,
    /// and a highlight while it is selected. A mouse press on the row makes it the form's
    /// SelectedItem.
    /// </summary>
    public class BioCalItemControl : UserControl
    {
        readonly BioCalibrationForm _form;
        BioCalibrationStep _step;
        /// <summary>
        /// Marker that scored this step. The form sets it and clears it, and a null value means
        /// nothing is scored.
        /// </summary>
        Marker _scoredMarker;
        bool _isSelected;
        bool _isPerformed;
        private IContainer components;

        public BioCalItemControl(BioCalibrationForm form, BioCalibrationStep step)
        {
            _form = form;
            _step = step;

            InitializeComponent();
            this.Disposed += this.OnDisposed;
            this.DoubleBuffered = true;
            this.SetStyle(ControlStyles.ResizeRedraw, true);
        }

        void OnDisposed(object sender, EventArgs e)
        {
            _step = null;
        }

        public BioCalibrationStep Step
        {
            get { return _step; }
        }

        public Marker ScoredMarker
        {
            get { return _scoredMarker; }
            set { _scoredMarker = value; }
        }

        /// <summary>
        /// The Invalidate and Update calls repaint at once, so a change of selection shows without
        /// waiting for the message loop.
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                this.Invalidate();
                this.Update();
            }
        }

        public bool IsPerformed
        {
            get { return _isPerformed; }
            set
            {
                _isPerformed = value;
                this.Invalidate();
                this.Update();
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            _form.SelectedItem = this;
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Unselected, unperformed rows draw grey text. Performed or selected rows draw black text,
        /// and selection also tints the background with the Info colour.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Color backColor = Color.White;
            Color foreColor = SystemColors.GrayText;
            Color lineColor = Color.WhiteSmoke;

            if (_isSelected)
                backColor = Color.FromArgb(240, SystemColors.Info);
            if (_isPerformed || _isSelected)
                foreColor = Color.Black;

            using (Brush backBrush = new SolidBrush(backColor))
            {
                Rectangle rc = this.ClientRectangle;
                rc.Y += 1;
                rc.Height += 2;
                e.Graphics.FillRectangle(backBrush, rc);
            }

            if (_isPerformed)
                e.Graphics.DrawImage(Images.TaskSelected, new Point(5, 5));

            // Text begins at x=40, to the right of the orange rule at x=35. The check image sits
            // at (5,5) to the left of that rule.
            Rectangle textRect = new Rectangle(40, 3, this.Width - 40, this.Height - 3);
            TextFormatFlags flags = TextFormatFlags.WordBreak;
            TextRenderer.DrawText(e.Graphics, _step.Step, new Font("Segoe UI", 10f), textRect, foreColor, backColor, flags);
            using (Pen pen = new Pen(lineColor))
            {
                // Draw a bottom line
                e.Graphics.DrawLine(pen, 0, this.Height - 1, this.Width, this.Height - 1);

                // Draw a Line Marker
                pen.Color = Color.FromArgb(210, Color.Orange);
                e.Graphics.DrawLine(pen, 35, 0, 35, this.Height);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer Code
        private void InitializeComponent()
        {
            SuspendLayout();

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;

            this.Name = "BioCalItemControl";
            this.Size = new Size(361, 167);

            ResumeLayout(false);
        }
        #endregion
    }

    #endregion
    /// <summary>
    /// Text box with no native border. It draws a rectangle on its parent, 2 pixels outside its own
    /// bounds, in CornflowerBlue when focused and grey otherwise.
    /// </summary>
    public class BorderedTextBox : System.Windows.Forms.TextBox
    {
        public BorderedTextBox()
        {
            this.BorderStyle = BorderStyle.None;
        }

        /// <summary>
        /// Invalidating the parent on focus changes redraws the border in its new colour.
        /// </summary>
        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            this.Parent.Invalidate();
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            this.Parent.Invalidate();
        }

        /// <summary>
        /// The border is drawn by the parent's Paint event, so the handler is attached whenever the
        /// box gets a parent.
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
        {
            if (this.Parent != null)
            {
                this.Parent.Paint += OnParentPaint;
            }
        }

        void OnParentPaint(object sender, PaintEventArgs e)
        {
            // Puts BorderStyle back to None if it was changed, because the painted rectangle
            // stands in for the native border.
            if (this.BorderStyle != BorderStyle.None)
                this.BorderStyle = BorderStyle.None;

            Rectangle rect = new Rectangle(this.Left - 2, this.Top - 2, this.Width + 4, this.Height + 4);
            if (this.Focused)
            {
                using (Pen p = new Pen(Color.CornflowerBlue))
                {
                    e.Graphics.DrawRectangle(p, rect);
                }
            }
            else
            {
                using (Pen p = new Pen(Color.FromArgb(128, 128, 128)))
                {
                    e.Graphics.DrawRectangle(p, rect);
                }
            }
        }
    }

}
