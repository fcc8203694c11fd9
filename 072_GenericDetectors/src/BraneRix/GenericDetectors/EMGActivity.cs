/*
 * Builds an EMG activity detector together with its plugin entry, a WinForms property page and a
 * persisted settings object. The plugin hands out a new detector, settings object or page on each
 * call. The host gives the page a settings object through DataSource, which copies its values into
 * the text boxes and checkbox. Edits flow back into that same object through Apply, which runs
 * when a text box validates and whenever DataSource is read, and DataSourceChanged tells the host
 * that something changed. The settings object saves and restores its four values under fixed keys,
 * and the detector runs a single analysis phase built from it.
 */
using BraneRix.UI.Forms.Controls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel.UI;
using Lorvitor.SystemUtilities;
using System.Text;

namespace BraneRix.GenericDetectors
{
    public class EMGActivityDetector : DetectorBase<EMGActivitySettings>, IDisposable
    {

        public EMGActivityDetector()
        {
        }

        public void Dispose()
        {
        }

        protected override void Initialize()
        {
            // The only phase this detector adds, built from the detector's Settings object.
            AddPhase(new EmgActivityAnalysis(Settings));
        }

    }


    public sealed class EMGActivityDetectorPlugin : AppDetectorPlugin
    {

        public EMGActivityDetectorPlugin()
        {
        }

        public override string Category { get { return ResourceStrings.GetResourceString02(); } }

        /// <summary>
        /// Returns a new detector on each call, and CreateSettings and CreateUI likewise return new
        /// objects, so these factory methods share no state.
        /// </summary>
        public override IDetector CreateDetector()
        {
            return new EMGActivityDetector();
        }

        public override int HelpID
        {
            get { return 1702; }
        }

        public Image Image
        {
            get { return ResourceStrings.GetResourceBitmap(); }
        }

        public override DetectorSettings CreateSettings()
        {
            return new EMGActivitySettings();
        }

        public override Control CreateUI()
        {
            return new EMGActivityPropertyPage();
        }

        public override string ID
        {
            get { return "70C65455-A809-426b-BA73-07B54D504C07"; }
        }

        public override string Name
        {
            get { return ResourceStrings.GetResourceString05(); }
        }


        public override Version Version
        {
            get { return new Version(2, 0, 0); }
        }

        public override string Description { get { return ResourceStrings.GetResourceString04(); } }

    }



    /// <summary>
    /// Edits an EMGActivitySettings object in place: the page keeps the host's reference rather
    /// than a copy, so Apply changes the very object the host holds.
    /// </summary>
    public class EMGActivityPropertyPage : UserControl, ITaskControl, ITaskPaneActions
    {

        EMGActivitySettings settings;
        IWorkspace workspace;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox activityGroupBox;
        private NumericTextBox activityAmplitudeTextBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private NumericTextBox joinIntervalBox;
        private System.Windows.Forms.Label label4;
        private NumericTextBox minActivityDurationBox;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.CheckBox activityChannelHighpassCheckBox;

        public EMGActivityPropertyPage()
        {
            InitializeComponent();
        }


        public event EventHandler DataSourceChanged;

        public bool Closing()
        {
            return true;
        }

        /// <summary>
        /// Parses each box with invariant culture. A box that fails to parse leaves its setting
        /// unchanged, and nothing happens while settings is null. The amplitude box holds μV and is
        /// scaled to the stored unit, so typing 20 stores 20 * 1E-6 = 2E-05, which is the default.
        /// </summary>
        public void Apply()
        {
            double value;

            if (settings != null)
            {
                if (DoubleUtils.TryParseInvariant(this.minActivityDurationBox.Text, out value))
                    settings.MinimumDuration = value;

                if (DoubleUtils.TryParseInvariant(this.joinIntervalBox.Text, out value))
                    settings.JoinInterval = value;

                if (DoubleUtils.TryParseInvariant(this.activityAmplitudeTextBox.Text, out value))
                    settings.ActivityAmplitude = value * 1E-6;

                settings.HighpassFilterData = this.activityChannelHighpassCheckBox.Checked;
            }
        }

        /// <summary>
        /// Reading runs Apply first, so the returned object matches the screen even if no box has
        /// validated yet. Setting a different reference refills the controls. A value that is not
        /// an EMGActivitySettings leaves settings null and the controls unchanged.
        /// </summary>
        public object DataSource
        {
            get
            {
                Apply();
                return settings;
            }
            set
            {
                if (settings != value)
                {
                    settings = value as EMGActivitySettings;
                    InitializeUI();
                }
            }
        }

        public IWorkspace Workspace
        {
            get
            {
                return workspace;
            }
            set
            {
                workspace = value;
            }

        }

        public void RaiseDataSourceChangedEvent()
        {
            if (DataSourceChanged != null)
                DataSourceChanged(this, EventArgs.Empty);
        }

        public bool CanClose { get { return true; } }
        public bool HasInfo { get { return true; } }
        public bool ShowNumber { get { return true; } }
        public bool CanCollapse { get { return true; } }
        public int HelpID { get { return 1702; } }

        /// <summary>
        /// Shows the stored amplitude in μV, so the default 2E-05 appears as 20, while both
        /// durations are shown unscaled.
        /// </summary>
        void InitializeUI()
        {
            if (settings != null)
            {
                minActivityDurationBox.Text = settings.MinimumDuration.ToString();
                joinIntervalBox.Text = settings.JoinInterval.ToString();
                activityAmplitudeTextBox.Text = (settings.ActivityAmplitude * 1E6).ToString();
                activityChannelHighpassCheckBox.Checked = settings.HighpassFilterData;
            }

        }

        void settingsChanged(object sender, EventArgs e)
        {
            Apply();
            RaiseDataSourceChangedEvent();
        }

        /// <summary>
        /// Validating handler: applies the boxes before notifying, so listeners read updated
        /// settings.
        /// </summary>
        void settingsChanged(object sender, CancelEventArgs e)
        {
            Apply();
            RaiseDataSourceChangedEvent();
        }

        /// <summary>
        /// Text edits only notify; the typed value reaches settings when the box validates or when
        /// DataSource is read.
        /// </summary>
        private void settingsTouched(object sender, EventArgs e)
        {
            RaiseDataSourceChangedEvent();
        }

        /// <summary>
        /// The checkbox state is not copied here; it reaches settings on the next Apply.
        /// </summary>
        private void highpassTouched(object sender, EventArgs e)
        {
            RaiseDataSourceChangedEvent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each numeric box wires TextChanged to settingsTouched and Validating to settingsChanged,
        /// while the checkbox wires only CheckedChanged to highpassTouched.
        /// </summary>
        private void InitializeComponent()
        {
            activityGroupBox = new System.Windows.Forms.GroupBox();
            label8 = new System.Windows.Forms.Label();
            activityAmplitudeTextBox = new NumericTextBox();
            label3 = new System.Windows.Forms.Label();
            groupBox1 = new System.Windows.Forms.GroupBox();
            label2 = new System.Windows.Forms.Label();
            label1 = new System.Windows.Forms.Label();
            joinIntervalBox = new NumericTextBox();
            label4 = new System.Windows.Forms.Label();
            label6 = new System.Windows.Forms.Label();
            minActivityDurationBox = new NumericTextBox();
            activityChannelHighpassCheckBox = new System.Windows.Forms.CheckBox();
            activityGroupBox.SuspendLayout();
            groupBox1.SuspendLayout();
            SuspendLayout();
            // 
            // activityGroupBox
            // 
            activityGroupBox.Controls.Add(activityChannelHighpassCheckBox);
            activityGroupBox.Controls.Add(label8);
            activityGroupBox.Controls.Add(activityAmplitudeTextBox);
            activityGroupBox.Controls.Add(label3);
            activityGroupBox.Location = new System.Drawing.Point(14, 14);
            activityGroupBox.Name = "activityGroupBox";
            activityGroupBox.Size = new System.Drawing.Size(247, 74);
            activityGroupBox.TabIndex = 1;
            activityGroupBox.TabStop = false;
            activityGroupBox.Text = "Activity";
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Location = new System.Drawing.Point(193, 20);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(20, 13);
            label8.TabIndex = 5;
            label8.Text = "μV";
            // 
            // activityAmplitudeTextBox
            // 
            activityAmplitudeTextBox.Location = new System.Drawing.Point(120, 17);
            activityAmplitudeTextBox.Name = "activityAmplitudeTextBox";
            activityAmplitudeTextBox.Size = new System.Drawing.Size(67, 20);
            activityAmplitudeTextBox.TabIndex = 1;
            activityAmplitudeTextBox.TextChanged += new EventHandler(settingsTouched);
            activityAmplitudeTextBox.Validating += new CancelEventHandler(settingsChanged);
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(13, 20);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(101, 13);
            label3.TabIndex = 0;
            label3.Text = "Minimum Amplitude";
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(label2);
            groupBox1.Controls.Add(label1);
            groupBox1.Controls.Add(joinIntervalBox);
            groupBox1.Controls.Add(label4);
            groupBox1.Controls.Add(label6);
            groupBox1.Controls.Add(minActivityDurationBox);
            groupBox1.Location = new System.Drawing.Point(287, 14);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(247, 74);
            groupBox1.TabIndex = 2;
            groupBox1.TabStop = false;
            groupBox1.Text = "Epoch properties";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(185, 46);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(47, 13);
            label2.TabIndex = 7;
            label2.Text = "seconds";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(39, 46);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(67, 13);
            label1.TabIndex = 5;
            label1.Text = "Join intervals";
            // 
            // joinIntervalBox
            // 
            joinIntervalBox.Location = new System.Drawing.Point(112, 43);
            joinIntervalBox.Name = "joinIntervalBox";
            joinIntervalBox.Size = new System.Drawing.Size(67, 20);
            joinIntervalBox.TabIndex = 6;
            joinIntervalBox.TextChanged += new EventHandler(settingsTouched);
            joinIntervalBox.Validating += new CancelEventHandler(settingsChanged);
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(185, 20);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(47, 13);
            label4.TabIndex = 4;
            label4.Text = "seconds";
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new System.Drawing.Point(12, 20);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(94, 13);
            label6.TabIndex = 0;
            label6.Text = "Minimum duration";
            // 
            // minActivityDurationBox
            // 
            minActivityDurationBox.Location = new System.Drawing.Point(112, 17);
            minActivityDurationBox.Name = "minActivityDurationBox";
            minActivityDurationBox.Size = new System.Drawing.Size(67, 20);
            minActivityDurationBox.TabIndex = 3;
            minActivityDurationBox.TextChanged += new EventHandler(settingsTouched);
            minActivityDurationBox.Validating += new CancelEventHandler(settingsChanged);
            // 
            // activityChannelHighpassCheckBox
            // 
            activityChannelHighpassCheckBox.AutoSize = true;
            activityChannelHighpassCheckBox.Location = new System.Drawing.Point(16, 46);
            activityChannelHighpassCheckBox.Name = "activityChannelHighpassCheckBox";
            activityChannelHighpassCheckBox.Size = new System.Drawing.Size(156, 17);
            activityChannelHighpassCheckBox.TabIndex = 6;
            activityChannelHighpassCheckBox.Text = "Location channel highpass";
            activityChannelHighpassCheckBox.UseVisualStyleBackColor = true;
            activityChannelHighpassCheckBox.CheckedChanged += new EventHandler(highpassTouched);
            // 
            // EMGActivityPropertyPage
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(groupBox1);
            Controls.Add(activityGroupBox);
            Name = "EMGActivityPropertyPage";
            Size = new System.Drawing.Size(554, 98);
            activityGroupBox.ResumeLayout(false);
            activityGroupBox.PerformLayout();
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ResumeLayout(false);
        }

    }

    /// <summary>
    /// Amplitude is kept in the unit the page divides μV into, so 2E-05 is 20 μV. The two durations
    /// are stored as entered, in seconds per the page labels.
    /// </summary>
    public class EMGActivitySettings : AppDetectorSettings
    {

        const double DEFAULT_ACTIVITY_AMPLITUDE = 2E-05;
        const double DEFAULT_ACTIVITY_DURATION = 1;
        const double DEFAULT_JOIN_INTERVAL = 20;

        /// <summary>
        /// Field start values are the DEFAULT constants, so a new instance and Load agree.
        /// </summary>
        double activityAmplitude = DEFAULT_ACTIVITY_AMPLITUDE;
        double minActivityDuration = DEFAULT_ACTIVITY_DURATION;
        double joinInterval = DEFAULT_JOIN_INTERVAL;
        bool highpassFilterData = true;

        public EMGActivitySettings()
        {
        }

        public double ActivityAmplitude
        {
            get { return activityAmplitude; }
            set { activityAmplitude = value; }
        }

        public double MinimumDuration
        {
            get { return minActivityDuration; }
            set { minActivityDuration = value; }
        }
        public double JoinInterval
        {
            get { return joinInterval; }
            set { joinInterval = value; }
        }

        public bool HighpassFilterData
        {
            get { return highpassFilterData; }
            set { highpassFilterData = value; }
        }

        /// <summary>
        /// Each key falls back to the same default as the field initializers when it is absent. The
        /// keys must match those written by GetDetectorSpecificSettings for values to survive a
        /// save and load.
        /// </summary>
        protected override void ApplyDetectorSpecificSettings(DetectorSettingsDescription settingsDescription)
        {
            activityAmplitude = settingsDescription.LoadIfExists("ActivityAmplitude", DEFAULT_ACTIVITY_AMPLITUDE);
            minActivityDuration = settingsDescription.LoadIfExists("MinActivityDuration", DEFAULT_ACTIVITY_DURATION);
            joinInterval = settingsDescription.LoadIfExists("JoinInterval", DEFAULT_JOIN_INTERVAL);
            highpassFilterData = settingsDescription.LoadIfExists("HighpassFilterData", true);
        }

        protected override void GetDetectorSpecificSettings(DetectorSettingsDescription settingsDescription)
        {
            settingsDescription.Add("ActivityAmplitude", activityAmplitude);
            settingsDescription.Add("MinActivityDuration", minActivityDuration);
            settingsDescription.Add("JoinInterval", joinInterval);
            settingsDescription.Add("HighpassFilterData", highpassFilterData);
        }

        /// <summary>
        /// The first line shows the amplitude scaled back to μV; the second shows minimum duration
        /// and join interval, both through looked-up format strings.
        /// </summary>
        protected override string GetSettingsSummary()
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendLine(string.Format(StringLookup.DecodeString(-289112995), ActivityAmplitude * 1E6));
            builder.Append(string.Format(StringLookup.DecodeString(-289112967), MinimumDuration, JoinInterval));
            return builder.ToString();
        }

        protected override void CreateMarkerDescriptions()
        {

            // Declares one marker kind, Activity.Movement, labelled "Activity", drawn yellow with
            // a one-second TimeSpan.
            base.AddMarkerDescription(FullTypes.Activity.Movement, "Activity", Color.Yellow, TimeSpan.FromSeconds(1.0), false, false);
        }


        protected override void CreateInputSources()
        {
            // Declares ChannelVariance as the only input source.
            base.AddInputSource(Lorvitor.ComponentModel.KnownInputs.Describe("ChannelVariance", true), 60.0);
        }
    }
}
