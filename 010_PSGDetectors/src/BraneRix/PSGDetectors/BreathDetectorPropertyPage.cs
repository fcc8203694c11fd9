/*
 * Shows a breath detector settings object as three numeric text boxes and copies values between
 * them. Setting DataSource fills the boxes from the settings. Apply parses the box texts back into
 * the settings, and reading DataSource runs Apply first. Every text change raises
 * DataSourceChanged so listeners can refresh.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.UI.Forms.Controls;

namespace BraneRix.PSGDetectors
{
    /// <summary>
    /// Implements a task panel for the breath detector.
    /// </summary>
    public class BreathDetectorPropertyPage: UserControl, ITaskControl, ITaskPaneActions
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public BreathDetectorPropertyPage()
        {
            // Creates the three boxes and hooks their TextChanged events, so it must run before
            // DataSource is set, because BindUserInterface writes into those boxes.
            InitializeComponent();
        }

        #region Events

        /// <summary>
        /// Occurs when the object logically belongs to a different data source.  Parts of the user
        /// interface that may be affected by changes to the object should refresh.
        /// </summary>
        public event EventHandler DataSourceChanged;

        /// <summary>
        /// This method allows the property page to close.
        /// </summary>
        public bool Closing()
        {
            return true;
        }
        #endregion


        #region Public Methods
        /// <summary>
        /// Override of ITaskControl method that occurs when OK button is pressed.
        /// </summary>
        /// <remarks>Apply the data entry from the UI to the target object.</remarks>
        public void Apply()
        {
            // Nothing is written when no settings are bound, which includes a DataSource value
            // that was not a BreathDetectorSettings.
            if (settings == null) return;

            double d;
            // Apply to the object settings
            if (Utilities.TryParseInvariant(shortestDurationNumericTextBox.Text, out d))
                settings.ShortestDuration = d;
            // Each box is parsed on its own, and a box whose text fails to parse keeps the old
            // value. For example, an empty join interval box leaves JoinInterval at 1 while the
            // other two values are still applied.
            if (Utilities.TryParseInvariant(longestDurationNumericTextBox.Text, out d))
                settings.LongestDuration = d;
            if (Utilities.TryParseInvariant(joinIntervalNumericTextBox.Text, out d))
                settings.JoinInterval = d;
        }

        /// <summary>
        /// Replacement for PropertyGrid.SelectedObject
        /// </summary>
        public object DataSource
        {
            // Reading flushes pending edits, so callers get settings that match the current text,
            // or null if none are bound.
            get { Apply(); return settings;}
            // The as cast turns an object of any other type into null, and BindUserInterface then
            // leaves the boxes as they were.
            set { settings = value as BreathDetectorSettings; BindUserInterface();}
        }


        /// <summary>
        /// Workspace in which this detector has been opened
        /// </summary>
        public IWorkspace Workspace
        {
            get { return workspace; }
            set { workspace = value; }
        }


        /// <summary>
        /// Called by clients or other UI classes to notify listeners that the
        /// settings object has changed
        /// </summary>
        public void RaiseDataSourceChangedEvent()
        {
            if (DataSourceChanged != null)
                DataSourceChanged(this, EventArgs.Empty);
        }
        #endregion

        #region Private Members

        /// <summary>
        /// The one object that both Apply and BindUserInterface read and write; it stays null until
        /// a BreathDetectorSettings is assigned.
        /// </summary>
        BreathDetectorSettings settings;
        IWorkspace workspace;

        /// <summary>
        /// Binds current settings to the UI
        /// </summary>
        void BindUserInterface()
        {
            if (settings == null) return;
            // Each Text assignment fires TextChanged, so binding raises DataSourceChanged once for
            // each box.
            shortestDurationNumericTextBox.Text = settings.ShortestDuration.ToString();
            longestDurationNumericTextBox.Text = settings.LongestDuration.ToString();
            joinIntervalNumericTextBox.Text = settings.JoinInterval.ToString();
        }

        /// <summary>
        /// Shared TextChanged handler for all three boxes. It only notifies listeners and does not
        /// call Apply, so the settings change only when Apply runs.
        /// </summary>
        void ApplyUserInterface(object sender, EventArgs e)
        {
            if (DataSourceChanged != null)
                DataSourceChanged(this, EventArgs.Empty);
        }

        #region Properties

        /// <summary>
        /// Fixed answers to the task pane host: the page can always close, collapse and show its
        /// number, and has help ID 0.
        /// </summary>
        public bool CanClose { get { return true; } }

        public bool HasInfo { get { return true; } }

        public int HelpID { get { return 0; } }

        public bool ShowNumber { get { return true; } }

        public bool CanCollapse { get { return true; } }

        #endregion

        #endregion

        #region Component Designer generated code

        private IContainer components;
        private ErrorProvider errorProvider;
        private GroupBox groupBox;
        private Label joinIntervalUnitsLabel;
        private NumericTextBox joinIntervalNumericTextBox;
        private Label joinIntervalLabel;
        private Label shortestDurationUnitsLabel;
        private NumericTextBox shortestDurationNumericTextBox;
        private Label shortestDurationLabel;
        private Label longestDurationUnitsLabel;
        private NumericTextBox longestDurationNumericTextBox;
        private Label longestDurationLabel;
        private TableLayoutPanel tableLayoutPanel;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container holds the ErrorProvider; child controls are released by the base
            // Dispose.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(BreathDetectorPropertyPage));
            errorProvider = new ErrorProvider(components);
            groupBox = new GroupBox();
            tableLayoutPanel = new TableLayoutPanel();
            longestDurationUnitsLabel = new Label();
            shortestDurationLabel = new Label();
            longestDurationNumericTextBox = new NumericTextBox();
            shortestDurationNumericTextBox = new NumericTextBox();
            longestDurationLabel = new Label();
            shortestDurationUnitsLabel = new Label();
            joinIntervalUnitsLabel = new Label();
            joinIntervalLabel = new Label();
            joinIntervalNumericTextBox = new NumericTextBox();
            ((ISupportInitialize)errorProvider).BeginInit();
            groupBox.SuspendLayout();
            tableLayoutPanel.SuspendLayout();
            SuspendLayout();
            //
            // errorProvider
            //
            errorProvider.ContainerControl = this;
            //
            // groupBox
            //
            groupBox.Controls.Add(tableLayoutPanel);
            resources.ApplyResources(groupBox, StringResolver.DecryptString(-1696396642));
            groupBox.Name = StringResolver.DecryptString(-1696396642);
            groupBox.TabStop = false;
            //
            // tableLayoutPanel
            //
            resources.ApplyResources(tableLayoutPanel, StringResolver.DecryptString(-1696396626));
            tableLayoutPanel.Controls.Add(longestDurationUnitsLabel, 2, 1);
            tableLayoutPanel.Controls.Add(shortestDurationLabel, 0, 0);
            tableLayoutPanel.Controls.Add(longestDurationNumericTextBox, 1, 1);
            tableLayoutPanel.Controls.Add(shortestDurationNumericTextBox, 1, 0);
            tableLayoutPanel.Controls.Add(longestDurationLabel, 0, 1);
            tableLayoutPanel.Controls.Add(shortestDurationUnitsLabel, 2, 0);
            tableLayoutPanel.Controls.Add(joinIntervalUnitsLabel, 5, 0);
            tableLayoutPanel.Controls.Add(joinIntervalLabel, 3, 0);
            tableLayoutPanel.Controls.Add(joinIntervalNumericTextBox, 4, 0);
            tableLayoutPanel.Name = StringResolver.DecryptString(-1696396626);
            //
            // longestDurationUnitsLabel
            //
            resources.ApplyResources(longestDurationUnitsLabel, StringResolver.DecryptString(-1696396720));
            longestDurationUnitsLabel.Name = StringResolver.DecryptString(-1696396720);
            //
            // shortestDurationLabel
            //
            resources.ApplyResources(shortestDurationLabel, StringResolver.DecryptString(-1696396573));
            shortestDurationLabel.Name = StringResolver.DecryptString(-1696396573);
            //
            // longestDurationNumericTextBox
            //
            resources.ApplyResources(longestDurationNumericTextBox, StringResolver.DecryptString(-1696397193));
            longestDurationNumericTextBox.Name = StringResolver.DecryptString(-1696397193);
            longestDurationNumericTextBox.TextChanged += new EventHandler(ApplyUserInterface);
            //
            // shortestDurationNumericTextBox
            //
            resources.ApplyResources(shortestDurationNumericTextBox, StringResolver.DecryptString(-1696397264));
            shortestDurationNumericTextBox.Name = StringResolver.DecryptString(-1696397264);
            shortestDurationNumericTextBox.TextChanged += new EventHandler(ApplyUserInterface);
            //
            // longestDurationLabel
            //
            resources.ApplyResources(longestDurationLabel, StringResolver.DecryptString(-1696396659));
            longestDurationLabel.Name = StringResolver.DecryptString(-1696396659);
            //
            // shortestDurationUnitsLabel
            //
            resources.ApplyResources(shortestDurationUnitsLabel, StringResolver.DecryptString(-1696396522));
            shortestDurationUnitsLabel.Name = StringResolver.DecryptString(-1696396522);
            //
            // joinIntervalUnitsLabel
            //
            resources.ApplyResources(joinIntervalUnitsLabel, StringResolver.DecryptString(-1696396562));
            joinIntervalUnitsLabel.Name = StringResolver.DecryptString(-1696396562);
            //
            // joinIntervalLabel
            //
            resources.ApplyResources(joinIntervalLabel, StringResolver.DecryptString(-1696396618));
            joinIntervalLabel.Name = StringResolver.DecryptString(-1696396618);
            //
            // joinIntervalNumericTextBox
            //
            resources.ApplyResources(joinIntervalNumericTextBox, StringResolver.DecryptString(-1696398715));
            joinIntervalNumericTextBox.Name = StringResolver.DecryptString(-1696398715);
            joinIntervalNumericTextBox.TextChanged += new EventHandler(ApplyUserInterface);
            //
            // BreathDetectorPropertyPage
            //
            resources.ApplyResources(this, StringResolver.DecryptString(-1696396494));
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(groupBox);
            Name = StringResolver.DecryptString(-1696398676);
            ((ISupportInitialize)errorProvider).EndInit();
            groupBox.ResumeLayout(false);
            groupBox.PerformLayout();
            tableLayoutPanel.ResumeLayout(false);
            tableLayoutPanel.PerformLayout();
            ResumeLayout(false);
        }

        #endregion
    }
}
