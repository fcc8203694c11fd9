/*
 * A WinForms property page that edits a RodentSleepScoringSettings object through text boxes,
 * check boxes and a drop-down. Setting DataSource stores the object, and LoadSettings copies its
 * values into the controls. Apply parses the controls back into the object, converting display
 * units to stored units. Apply runs on text-box validation, on option check-box changes and
 * whenever DataSource is read. Edits raise DataSourceChanged so the host can react.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel.UI;

namespace BraneRix.RodentDetectors
{
	public class RodentSleepScoringPropertyPage : UserControl, ITaskControl, ITaskPaneActions
	{
		/// <summary>
		/// The object being edited. It is null until DataSource receives a
		/// RodentSleepScoringSettings; while it is null, LoadSettings and Apply do nothing.
		/// </summary>
		private RodentSleepScoringSettings settings;

		private IWorkspace workspace;

		private System.EventHandler dataSourceChanged;

		/// <summary>
		/// Cleared only while LoadSettings fills the controls. Setting a check box there can fire
		/// CheckedChanged, then OnOptionChanged, then Apply; this flag stops that Apply from
		/// writing back controls that are not loaded yet.
		/// </summary>
		private bool applyEnabled = true;

		private IContainer components;

		private System.Windows.Forms.GroupBox bandsGroupBox;

		private UI.Forms.Controls.NumericTextBox thetaHighTextBox;

		private UI.Forms.Controls.NumericTextBox thetaLowTextBox;

		private UI.Forms.Controls.NumericTextBox deltaHighTextBox;

		private System.Windows.Forms.Label thetaLabel;

		private UI.Forms.Controls.NumericTextBox deltaLowTextBox;

		private System.Windows.Forms.Label deltaLabel;

		private System.Windows.Forms.Label thetaUnitLabel;

		private System.Windows.Forms.Label deltaUnitLabel;

		private System.Windows.Forms.GroupBox ratiosGroupBox;

		private System.Windows.Forms.Label swsRatioLabel;

		private UI.Forms.Controls.NumericTextBox swsRatioTextBox;

		private System.Windows.Forms.Label deltaDashLabel;

		private System.Windows.Forms.Label thetaDashLabel;

		private System.Windows.Forms.GroupBox scoringGroupBox;

		private System.Windows.Forms.Label infoLabel;

		private System.Windows.Forms.CheckBox scoreOnlyWakeCheckBox;

		private System.Windows.Forms.GroupBox artifactGroupBox;

		private System.Windows.Forms.Label eegArtifactThresholdLabel;

		private System.Windows.Forms.Label emgArtifactUnitLabel;

		private UI.Forms.Controls.NumericTextBox emgArtifactThresholdTextBox;

		private System.Windows.Forms.Label eegArtifactUnitLabel;

		private UI.Forms.Controls.NumericTextBox eegArtifactThresholdTextBox;

		private System.Windows.Forms.Label emgArtifactThresholdLabel;

		private UI.Forms.Controls.NumericTextBox thetaRatioTextBox;

		private System.Windows.Forms.Label thetaRatioLabel;

		private System.Windows.Forms.Label emgLevelUnitLabel;

		private UI.Forms.Controls.NumericTextBox emgLevelTextBox;

		private System.Windows.Forms.Label emgLevelLabel;

		private System.Windows.Forms.CheckBox detectEmgArtifactCheckBox;

		private System.Windows.Forms.CheckBox detectEegArtifactCheckBox;

		private UI.Forms.Controls.NumericTextBox activityThresholdTextBox;

		private System.Windows.Forms.Label activityThresholdLabel;

		private System.Windows.Forms.CheckBox discriminateSwsCheckBox;

		private System.Windows.Forms.ComboBox favorSwsComboBox;

		private System.Windows.Forms.Label favorSwsLabel;

		public RodentSleepScoringPropertyPage()
		{
			InitializeComponent();
			// FavorSWS is stored as the combo's selected index, so these three items, in this
			// order, define the indexes 0 to 2.
			favorSwsComboBox.Items.Add(StringResolver.GetString(587983131));
			favorSwsComboBox.Items.Add(StringResolver.GetString(587983120));
			favorSwsComboBox.Items.Add(StringResolver.GetString(587983167));
		}

		private void LoadSettings()
		{
			if (settings != null)
			{
				applyEnabled = false;
				deltaLowTextBox.Text = settings.DeltaLow.ToString();
				deltaHighTextBox.Text = settings.DeltaHigh.ToString();
				thetaLowTextBox.Text = settings.ThetaLow.ToString();
				thetaHighTextBox.Text = settings.ThetaHigh.ToString();
				swsRatioTextBox.Text = settings.SWSRatio.ToString();
				thetaRatioTextBox.Text = settings.ThetaRatio.ToString();
				scoreOnlyWakeCheckBox.Checked = settings.ScoreOnlyWake;
				// The artifact thresholds are shown at 1000 times their stored value and the EMG
				// level at 1,000,000 times. For example, a stored 0.0005 appears as 0.5, and Apply
				// divides it back.
				eegArtifactThresholdTextBox.Text = (1000.0 * settings.EEGArtifactThreshold).ToString();
				emgArtifactThresholdTextBox.Text = (1000.0 * settings.EMGArtifactThreshold).ToString();
				emgLevelTextBox.Text = (1000000.0 * settings.EMGLevel).ToString();
				detectEegArtifactCheckBox.Checked = settings.DetectEEGArtifact;
				detectEmgArtifactCheckBox.Checked = settings.DetectEMGArtifact;
				activityThresholdTextBox.Text = settings.ActivityThreshold.ToString();
				discriminateSwsCheckBox.Checked = settings.DiscriminateSWS;
				// WinForms throws ArgumentOutOfRangeException if FavorSWS is outside -1 to 2.
				favorSwsComboBox.SelectedIndex = settings.FavorSWS;
				applyEnabled = true;
			}
		}

		public event EventHandler DataSourceChanged
		{
			add
			{
				// Adds the handler without a lock: read the field, combine, then CompareExchange.
				// If another thread replaced the field in between, the returned value differs from
				// the snapshot, so the loop retries with it.
				System.EventHandler current = dataSourceChanged;
				System.EventHandler previous;
				do
				{
					previous = current;
					System.EventHandler combined = (System.EventHandler) System.Delegate.Combine(previous, value);
					current = System.Threading.Interlocked.CompareExchange<System.EventHandler>(ref dataSourceChanged, combined, previous);
				}
				while (object.ReferenceEquals(current, previous) == false);
			}
			remove
			{
				// Removes the handler with the same compare-and-retry loop as add.
				System.EventHandler current = dataSourceChanged;
				System.EventHandler previous;
				do
				{
					previous = current;
					System.EventHandler combined = (System.EventHandler) System.Delegate.Remove(previous, value);
					current = System.Threading.Interlocked.CompareExchange<System.EventHandler>(ref dataSourceChanged, combined, previous);
				}
				while (object.ReferenceEquals(current, previous) == false);
			}
		}

		public bool Closing()
		{
			return true;
		}

		public void Apply()
		{
			System.Double parsed = 0E+000;
			// Each numeric field below is written only if its text parses. A box that fails to
			// parse leaves that setting at its previous value with no message.
			if (settings != null && Validate() && applyEnabled)
			{
				if (BraneRix.ComponentModel.Utilities.TryParseInvariant(deltaLowTextBox.Text, out parsed))
				{
					settings.DeltaLow = parsed;
				}
				if (BraneRix.ComponentModel.Utilities.TryParseInvariant(deltaHighTextBox.Text, out parsed))
				{
					settings.DeltaHigh = parsed;
				}
				if (BraneRix.ComponentModel.Utilities.TryParseInvariant(thetaLowTextBox.Text, out parsed))
				{
					settings.ThetaLow = parsed;
				}
				if (BraneRix.ComponentModel.Utilities.TryParseInvariant(thetaHighTextBox.Text, out parsed))
				{
					settings.ThetaHigh = parsed;
				}
				if (BraneRix.ComponentModel.Utilities.TryParseInvariant(swsRatioTextBox.Text, out parsed))
				{
					settings.SWSRatio = parsed;
				}
				if (BraneRix.ComponentModel.Utilities.TryParseInvariant(thetaRatioTextBox.Text, out parsed))
				{
					settings.ThetaRatio = parsed;
				}
				// The EMG level box holds millionths. For example, text "25" gives 25 × 1.0E-06 =
				// 2.5E-05.
				if (BraneRix.ComponentModel.Utilities.TryParseInvariant(emgLevelTextBox.Text, out parsed))
				{
					settings.EMGLevel = (1.0E-06 * parsed);
				}
				// Both artifact boxes hold thousandths. For example, text "500" stores 0.5.
				if (BraneRix.ComponentModel.Utilities.TryParseInvariant(eegArtifactThresholdTextBox.Text, out parsed))
				{
					settings.EEGArtifactThreshold = (parsed / 1000.0);
				}
				if (BraneRix.ComponentModel.Utilities.TryParseInvariant(emgArtifactThresholdTextBox.Text, out parsed))
				{
					settings.EMGArtifactThreshold = (parsed / 1000.0);
				}
				if (BraneRix.ComponentModel.Utilities.TryParseInvariant(activityThresholdTextBox.Text, out parsed))
				{
					settings.ActivityThreshold = parsed;
				}
				// Check boxes and the combo are copied every time, with no parsing step. An empty
				// combo selection stores -1 as FavorSWS.
				settings.ScoreOnlyWake = scoreOnlyWakeCheckBox.Checked;
				settings.DetectEEGArtifact = detectEegArtifactCheckBox.Checked;
				settings.DetectEMGArtifact = detectEmgArtifactCheckBox.Checked;
				settings.DiscriminateSWS = discriminateSwsCheckBox.Checked;
				settings.FavorSWS = favorSwsComboBox.SelectedIndex;
			}
		}

		public System.Object DataSource
		{
			get
			{
				// Reading the property first commits pending control edits through Apply, so the
				// getter changes settings.
				Apply();
				return settings;
			}
			set
			{
				// Compares by reference, so assigning the same object again does not reload it. A
				// value of another type sets settings to null, and LoadSettings then leaves the
				// controls as they were.
				if ((object) settings != value)
				{
					settings = (value as RodentSleepScoringSettings);
					LoadSettings();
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
			// Nothing is raised until a handler has subscribed.
			if (dataSourceChanged != null)
			{
				dataSourceChanged(this, System.EventArgs.Empty);
			}
		}

		public bool CanClose
		{
			get
			{
				return true;
			}
		}

		public bool ShowNumber { get { return true; } }
		public bool CanCollapse { get { return true; } }
		public bool HasInfo
		{
			get
			{
				return true;
			}
		}

		public int HelpID
		{
			get
			{
				return 1703;
			}
		}

		private void OnValueValidating(System.Object sender, CancelEventArgs e)
		{
			// Commits every field, then notifies. The activity threshold box has no Validating
			// hookup, so its value is written only when Apply runs from another trigger.
			Apply();
			RaiseDataSourceChangedEvent();
		}

		private void OnOptionChanged(System.Object sender, System.EventArgs e)
		{
			Apply();
			// The threshold boxes follow their detect check boxes, but only when a CheckedChanged
			// event reaches this handler.
			eegArtifactThresholdTextBox.Enabled = detectEegArtifactCheckBox.Checked;
			emgArtifactThresholdTextBox.Enabled = detectEmgArtifactCheckBox.Checked;
			RaiseDataSourceChangedEvent();
		}

		/// <summary>
		/// Notifies on every keystroke without applying, so settings still hold the old value until
		/// validation or another Apply.
		/// </summary>
		private void OnValueTextChanged(System.Object sender, System.EventArgs e)
		{
			RaiseDataSourceChangedEvent();
		}

		/// <summary>
		/// Does not call Apply, so DiscriminateSWS reaches settings on the next Apply. It only
		/// toggles whether the FavorSWS choice can be edited.
		/// </summary>
		private void OnDiscriminateSwsChanged(System.Object sender, System.EventArgs e)
		{
			RaiseDataSourceChangedEvent();
			favorSwsComboBox.Enabled = discriminateSwsCheckBox.Checked;
		}

		/// <summary>
		/// Notifies only; the new index is written by the next Apply.
		/// </summary>
		private void OnFavorSwsChanged(System.Object sender, System.EventArgs e)
		{
			RaiseDataSourceChangedEvent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the four group boxes and wires the events. Numeric boxes use OnValueTextChanged
		/// and, except the activity threshold box, OnValueValidating. The score-only-wake and
		/// detect check boxes use OnOptionChanged. Layout is suspended until every control is
		/// placed.
		/// </summary>
		private void InitializeComponent()
		{
			this.bandsGroupBox = new System.Windows.Forms.GroupBox();
			this.thetaDashLabel = new System.Windows.Forms.Label();
			this.deltaDashLabel = new System.Windows.Forms.Label();
			this.thetaUnitLabel = new System.Windows.Forms.Label();
			this.deltaUnitLabel = new System.Windows.Forms.Label();
			this.thetaHighTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
			this.thetaLowTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
			this.deltaHighTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
			this.thetaLabel = new System.Windows.Forms.Label();
			this.deltaLowTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
			this.deltaLabel = new System.Windows.Forms.Label();
			this.ratiosGroupBox = new System.Windows.Forms.GroupBox();
			this.activityThresholdTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
			this.activityThresholdLabel = new System.Windows.Forms.Label();
			this.emgLevelUnitLabel = new System.Windows.Forms.Label();
			this.emgLevelTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
			this.emgLevelLabel = new System.Windows.Forms.Label();
			this.thetaRatioTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
			this.thetaRatioLabel = new System.Windows.Forms.Label();
			this.swsRatioTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
			this.swsRatioLabel = new System.Windows.Forms.Label();
			this.scoringGroupBox = new System.Windows.Forms.GroupBox();
			this.favorSwsComboBox = new System.Windows.Forms.ComboBox();
			this.favorSwsLabel = new System.Windows.Forms.Label();
			this.discriminateSwsCheckBox = new System.Windows.Forms.CheckBox();
			this.scoreOnlyWakeCheckBox = new System.Windows.Forms.CheckBox();
			this.infoLabel = new System.Windows.Forms.Label();
			this.artifactGroupBox = new System.Windows.Forms.GroupBox();
			this.detectEmgArtifactCheckBox = new System.Windows.Forms.CheckBox();
			this.emgArtifactUnitLabel = new System.Windows.Forms.Label();
			this.emgArtifactThresholdTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
			this.eegArtifactUnitLabel = new System.Windows.Forms.Label();
			this.eegArtifactThresholdTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
			this.emgArtifactThresholdLabel = new System.Windows.Forms.Label();
			this.eegArtifactThresholdLabel = new System.Windows.Forms.Label();
			this.detectEegArtifactCheckBox = new System.Windows.Forms.CheckBox();
			this.bandsGroupBox.SuspendLayout();
			this.ratiosGroupBox.SuspendLayout();
			this.scoringGroupBox.SuspendLayout();
			this.artifactGroupBox.SuspendLayout();
			base.SuspendLayout();
			this.bandsGroupBox.Controls.Add(this.thetaDashLabel);
			this.bandsGroupBox.Controls.Add(this.deltaDashLabel);
			this.bandsGroupBox.Controls.Add(this.thetaUnitLabel);
			this.bandsGroupBox.Controls.Add(this.deltaUnitLabel);
			this.bandsGroupBox.Controls.Add(this.thetaHighTextBox);
			this.bandsGroupBox.Controls.Add(this.thetaLowTextBox);
			this.bandsGroupBox.Controls.Add(this.deltaHighTextBox);
			this.bandsGroupBox.Controls.Add(this.thetaLabel);
			this.bandsGroupBox.Controls.Add(this.deltaLowTextBox);
			this.bandsGroupBox.Controls.Add(this.deltaLabel);
			this.bandsGroupBox.Location = new System.Drawing.Point(14, 3);
			this.bandsGroupBox.Name = StringResolver.GetString(587974843);
			this.bandsGroupBox.Size = new System.Drawing.Size(247, 113);
			this.bandsGroupBox.TabIndex = 0;
			this.bandsGroupBox.TabStop = false;
			this.bandsGroupBox.Text = StringResolver.GetString(587983182);
			this.thetaDashLabel.AutoSize = true;
			this.thetaDashLabel.Location = new System.Drawing.Point(128, 49);
			this.thetaDashLabel.Name = StringResolver.GetString(587972940);
			this.thetaDashLabel.Size = new System.Drawing.Size(10, 13);
			this.thetaDashLabel.TabIndex = 7;
			this.thetaDashLabel.Text = StringResolver.GetString(587982941);
			this.deltaDashLabel.AutoSize = true;
			this.deltaDashLabel.Location = new System.Drawing.Point(128, 23);
			this.deltaDashLabel.Name = StringResolver.GetString(587979411);
			this.deltaDashLabel.Size = new System.Drawing.Size(10, 13);
			this.deltaDashLabel.TabIndex = 2;
			this.deltaDashLabel.Text = StringResolver.GetString(587982941);
			this.thetaUnitLabel.AutoSize = true;
			this.thetaUnitLabel.Location = new System.Drawing.Point(192, 49);
			this.thetaUnitLabel.Name = StringResolver.GetString(587974747);
			this.thetaUnitLabel.Size = new System.Drawing.Size(20, 13);
			this.thetaUnitLabel.TabIndex = 9;
			this.thetaUnitLabel.Text = StringResolver.GetString(587979565);
			this.deltaUnitLabel.AutoSize = true;
			this.deltaUnitLabel.Location = new System.Drawing.Point(192, 23);
			this.deltaUnitLabel.Name = StringResolver.GetString(587974710);
			this.deltaUnitLabel.Size = new System.Drawing.Size(20, 13);
			this.deltaUnitLabel.TabIndex = 4;
			this.deltaUnitLabel.Text = StringResolver.GetString(587979565);
			this.thetaHighTextBox.Location = new System.Drawing.Point(140, 46);
			this.thetaHighTextBox.Name = StringResolver.GetString(587983197);
			this.thetaHighTextBox.Size = new System.Drawing.Size(46, 20);
			this.thetaHighTextBox.TabIndex = 8;
			this.thetaHighTextBox.TextChanged += new System.EventHandler(this.OnValueTextChanged);
			this.thetaHighTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.OnValueValidating);
			this.thetaLowTextBox.Location = new System.Drawing.Point(80, 46);
			this.thetaLowTextBox.Name = StringResolver.GetString(587983205);
			this.thetaLowTextBox.Size = new System.Drawing.Size(46, 20);
			this.thetaLowTextBox.TabIndex = 6;
			this.thetaLowTextBox.TextChanged += new System.EventHandler(this.OnValueTextChanged);
			this.thetaLowTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.OnValueValidating);
			this.deltaHighTextBox.Location = new System.Drawing.Point(140, 20);
			this.deltaHighTextBox.Name = StringResolver.GetString(587983502);
			this.deltaHighTextBox.Size = new System.Drawing.Size(46, 20);
			this.deltaHighTextBox.TabIndex = 3;
			this.deltaHighTextBox.TextChanged += new System.EventHandler(this.OnValueTextChanged);
			this.deltaHighTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.OnValueValidating);
			this.thetaLabel.AutoSize = true;
			this.thetaLabel.Location = new System.Drawing.Point(8, 49);
			this.thetaLabel.Name = StringResolver.GetString(587975070);
			this.thetaLabel.Size = new System.Drawing.Size(66, 13);
			this.thetaLabel.TabIndex = 5;
			this.thetaLabel.Text = StringResolver.GetString(587983510);
			this.deltaLowTextBox.Location = new System.Drawing.Point(80, 20);
			this.deltaLowTextBox.Name = StringResolver.GetString(587983524);
			this.deltaLowTextBox.Size = new System.Drawing.Size(46, 20);
			this.deltaLowTextBox.TabIndex = 1;
			this.deltaLowTextBox.TextChanged += new System.EventHandler(this.OnValueTextChanged);
			this.deltaLowTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.OnValueValidating);
			this.deltaLabel.AutoSize = true;
			this.deltaLabel.Location = new System.Drawing.Point(11, 23);
			this.deltaLabel.Name = StringResolver.GetString(587974907);
			this.deltaLabel.Size = new System.Drawing.Size(63, 13);
			this.deltaLabel.TabIndex = 0;
			this.deltaLabel.Text = StringResolver.GetString(587983565);
			this.ratiosGroupBox.Controls.Add(this.activityThresholdTextBox);
			this.ratiosGroupBox.Controls.Add(this.activityThresholdLabel);
			this.ratiosGroupBox.Controls.Add(this.emgLevelUnitLabel);
			this.ratiosGroupBox.Controls.Add(this.emgLevelTextBox);
			this.ratiosGroupBox.Controls.Add(this.emgLevelLabel);
			this.ratiosGroupBox.Controls.Add(this.thetaRatioTextBox);
			this.ratiosGroupBox.Controls.Add(this.thetaRatioLabel);
			this.ratiosGroupBox.Controls.Add(this.swsRatioTextBox);
			this.ratiosGroupBox.Controls.Add(this.swsRatioLabel);
			this.ratiosGroupBox.Location = new System.Drawing.Point(14, 122);
			this.ratiosGroupBox.Name = StringResolver.GetString(587974676);
			this.ratiosGroupBox.Size = new System.Drawing.Size(247, 144);
			this.ratiosGroupBox.TabIndex = 2;
			this.ratiosGroupBox.TabStop = false;
			this.ratiosGroupBox.Text = StringResolver.GetString(587983579);
			this.activityThresholdTextBox.Location = new System.Drawing.Point(130, 98);
			this.activityThresholdTextBox.Name = StringResolver.GetString(587983594);
			this.activityThresholdTextBox.Size = new System.Drawing.Size(63, 20);
			this.activityThresholdTextBox.TabIndex = 9;
			this.activityThresholdTextBox.TextChanged += new System.EventHandler(this.OnValueTextChanged);
			this.activityThresholdLabel.AutoSize = true;
			this.activityThresholdLabel.Location = new System.Drawing.Point(30, 101);
			this.activityThresholdLabel.Name = StringResolver.GetString(587973408);
			this.activityThresholdLabel.Size = new System.Drawing.Size(94, 13);
			this.activityThresholdLabel.TabIndex = 8;
			this.activityThresholdLabel.Text = StringResolver.GetString(587983370);
			this.emgLevelUnitLabel.AutoSize = true;
			this.emgLevelUnitLabel.Location = new System.Drawing.Point(199, 75);
			this.emgLevelUnitLabel.Name = StringResolver.GetString(587979274);
			this.emgLevelUnitLabel.Size = new System.Drawing.Size(20, 13);
			this.emgLevelUnitLabel.TabIndex = 7;
			this.emgLevelUnitLabel.Text = StringResolver.GetString(587983376);
			this.emgLevelTextBox.Location = new System.Drawing.Point(130, 72);
			this.emgLevelTextBox.Name = StringResolver.GetString(587983399);
			this.emgLevelTextBox.Size = new System.Drawing.Size(63, 20);
			this.emgLevelTextBox.TabIndex = 6;
			this.emgLevelTextBox.TextChanged += new System.EventHandler(this.OnValueTextChanged);
			this.emgLevelTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.OnValueValidating);
			this.emgLevelLabel.AutoSize = true;
			this.emgLevelLabel.Location = new System.Drawing.Point(40, 75);
			this.emgLevelLabel.Name = StringResolver.GetString(587979328);
			this.emgLevelLabel.Size = new System.Drawing.Size(84, 13);
			this.emgLevelLabel.TabIndex = 5;
			this.emgLevelLabel.Text = StringResolver.GetString(587983408);
			this.thetaRatioTextBox.Location = new System.Drawing.Point(130, 46);
			this.thetaRatioTextBox.Name = StringResolver.GetString(587983451);
			this.thetaRatioTextBox.Size = new System.Drawing.Size(63, 20);
			this.thetaRatioTextBox.TabIndex = 4;
			this.thetaRatioTextBox.TextChanged += new System.EventHandler(this.OnValueTextChanged);
			this.thetaRatioTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.OnValueValidating);
			this.thetaRatioLabel.AutoSize = true;
			this.thetaRatioLabel.Location = new System.Drawing.Point(58, 49);
			this.thetaRatioLabel.Name = StringResolver.GetString(587979512);
			this.thetaRatioLabel.Size = new System.Drawing.Size(66, 13);
			this.thetaRatioLabel.TabIndex = 3;
			this.thetaRatioLabel.Text = StringResolver.GetString(587983458);
			this.swsRatioTextBox.Location = new System.Drawing.Point(130, 20);
			this.swsRatioTextBox.Name = StringResolver.GetString(587983759);
			this.swsRatioTextBox.Size = new System.Drawing.Size(63, 20);
			this.swsRatioTextBox.TabIndex = 1;
			this.swsRatioTextBox.TextChanged += new System.EventHandler(this.OnValueTextChanged);
			this.swsRatioTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.OnValueValidating);
			this.swsRatioLabel.AutoSize = true;
			this.swsRatioLabel.Location = new System.Drawing.Point(31, 23);
			this.swsRatioLabel.Name = StringResolver.GetString(587973764);
			this.swsRatioLabel.Size = new System.Drawing.Size(93, 13);
			this.swsRatioLabel.TabIndex = 0;
			this.swsRatioLabel.Text = StringResolver.GetString(587983791);
			this.scoringGroupBox.Controls.Add(this.favorSwsComboBox);
			this.scoringGroupBox.Controls.Add(this.favorSwsLabel);
			this.scoringGroupBox.Controls.Add(this.discriminateSwsCheckBox);
			this.scoringGroupBox.Controls.Add(this.scoreOnlyWakeCheckBox);
			this.scoringGroupBox.Controls.Add(this.infoLabel);
			this.scoringGroupBox.Location = new System.Drawing.Point(274, 122);
			this.scoringGroupBox.Name = StringResolver.GetString(587983800);
			this.scoringGroupBox.Size = new System.Drawing.Size(247, 144);
			this.scoringGroupBox.TabIndex = 3;
			this.scoringGroupBox.TabStop = false;
			this.scoringGroupBox.Text = StringResolver.GetString(587973535);
			this.favorSwsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.favorSwsComboBox.FormattingEnabled = true;
			this.favorSwsComboBox.Location = new System.Drawing.Point(6, 112);
			this.favorSwsComboBox.Name = StringResolver.GetString(587983816);
			this.favorSwsComboBox.Size = new System.Drawing.Size(235, 21);
			this.favorSwsComboBox.TabIndex = 4;
			this.favorSwsComboBox.SelectedIndexChanged += new System.EventHandler(this.OnFavorSwsChanged);
			this.favorSwsLabel.AutoSize = true;
			this.favorSwsLabel.Location = new System.Drawing.Point(6, 95);
			this.favorSwsLabel.Name = StringResolver.GetString(587973461);
			this.favorSwsLabel.Size = new System.Drawing.Size(37, 13);
			this.favorSwsLabel.TabIndex = 3;
			this.favorSwsLabel.Text = StringResolver.GetString(587983827);
			this.discriminateSwsCheckBox.Location = new System.Drawing.Point(6, 45);
			this.discriminateSwsCheckBox.Name = StringResolver.GetString(587974054);
			this.discriminateSwsCheckBox.Size = new System.Drawing.Size(235, 43);
			this.discriminateSwsCheckBox.TabIndex = 2;
			this.discriminateSwsCheckBox.Text = StringResolver.GetString(587974087);
			this.discriminateSwsCheckBox.UseVisualStyleBackColor = true;
			this.discriminateSwsCheckBox.CheckedChanged += new System.EventHandler(this.OnDiscriminateSwsChanged);
			this.scoreOnlyWakeCheckBox.AutoSize = true;
			this.scoreOnlyWakeCheckBox.Location = new System.Drawing.Point(6, 22);
			this.scoreOnlyWakeCheckBox.Name = StringResolver.GetString(587973960);
			this.scoreOnlyWakeCheckBox.Size = new System.Drawing.Size(158, 17);
			this.scoreOnlyWakeCheckBox.TabIndex = 1;
			this.scoreOnlyWakeCheckBox.Text = StringResolver.GetString(587973995);
			this.scoreOnlyWakeCheckBox.UseVisualStyleBackColor = true;
			this.scoreOnlyWakeCheckBox.CheckedChanged += new System.EventHandler(this.OnOptionChanged);
			this.infoLabel.AutoSize = true;
			this.infoLabel.Location = new System.Drawing.Point(7, 20);
			this.infoLabel.Name = StringResolver.GetString(587975057);
			this.infoLabel.Size = new System.Drawing.Size(0, 13);
			this.infoLabel.TabIndex = 0;
			this.artifactGroupBox.Controls.Add(this.detectEmgArtifactCheckBox);
			this.artifactGroupBox.Controls.Add(this.emgArtifactUnitLabel);
			this.artifactGroupBox.Controls.Add(this.emgArtifactThresholdTextBox);
			this.artifactGroupBox.Controls.Add(this.eegArtifactUnitLabel);
			this.artifactGroupBox.Controls.Add(this.eegArtifactThresholdTextBox);
			this.artifactGroupBox.Controls.Add(this.emgArtifactThresholdLabel);
			this.artifactGroupBox.Controls.Add(this.eegArtifactThresholdLabel);
			this.artifactGroupBox.Controls.Add(this.detectEegArtifactCheckBox);
			this.artifactGroupBox.Location = new System.Drawing.Point(274, 3);
			this.artifactGroupBox.Name = StringResolver.GetString(587983846);
			this.artifactGroupBox.Size = new System.Drawing.Size(247, 113);
			this.artifactGroupBox.TabIndex = 1;
			this.artifactGroupBox.TabStop = false;
			this.artifactGroupBox.Text = StringResolver.GetString(587983862);
			this.detectEmgArtifactCheckBox.AutoSize = true;
			this.detectEmgArtifactCheckBox.Location = new System.Drawing.Point(6, 63);
			this.detectEmgArtifactCheckBox.Name = StringResolver.GetString(587974307);
			this.detectEmgArtifactCheckBox.Size = new System.Drawing.Size(126, 17);
			this.detectEmgArtifactCheckBox.TabIndex = 8;
			this.detectEmgArtifactCheckBox.Text = StringResolver.GetString(587974346);
			this.detectEmgArtifactCheckBox.UseVisualStyleBackColor = true;
			this.detectEmgArtifactCheckBox.CheckedChanged += new System.EventHandler(this.OnOptionChanged);
			this.emgArtifactUnitLabel.AutoSize = true;
			this.emgArtifactUnitLabel.Location = new System.Drawing.Point(206, 88);
			this.emgArtifactUnitLabel.Name = StringResolver.GetString(587974383);
			this.emgArtifactUnitLabel.Size = new System.Drawing.Size(22, 13);
			this.emgArtifactUnitLabel.TabIndex = 6;
			this.emgArtifactUnitLabel.Text = StringResolver.GetString(587974369);
			this.emgArtifactThresholdTextBox.Location = new System.Drawing.Point(137, 81);
			this.emgArtifactThresholdTextBox.Name = StringResolver.GetString(587974558);
			this.emgArtifactThresholdTextBox.Size = new System.Drawing.Size(63, 20);
			this.emgArtifactThresholdTextBox.TabIndex = 5;
			this.emgArtifactThresholdTextBox.TextChanged += new System.EventHandler(this.OnValueTextChanged);
			this.emgArtifactThresholdTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.OnValueValidating);
			this.eegArtifactUnitLabel.AutoSize = true;
			this.eegArtifactUnitLabel.Location = new System.Drawing.Point(206, 40);
			this.eegArtifactUnitLabel.Name = StringResolver.GetString(587974392);
			this.eegArtifactUnitLabel.Size = new System.Drawing.Size(22, 13);
			this.eegArtifactUnitLabel.TabIndex = 4;
			this.eegArtifactUnitLabel.Text = StringResolver.GetString(587974369);
			this.eegArtifactThresholdTextBox.Location = new System.Drawing.Point(137, 37);
			this.eegArtifactThresholdTextBox.Name = StringResolver.GetString(587974587);
			this.eegArtifactThresholdTextBox.Size = new System.Drawing.Size(63, 20);
			this.eegArtifactThresholdTextBox.TabIndex = 3;
			this.eegArtifactThresholdTextBox.TextChanged += new System.EventHandler(this.OnValueTextChanged);
			this.eegArtifactThresholdTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.OnValueValidating);
			this.emgArtifactThresholdLabel.AutoSize = true;
			this.emgArtifactThresholdLabel.Location = new System.Drawing.Point(11, 84);
			this.emgArtifactThresholdLabel.Name = StringResolver.GetString(587974154);
			this.emgArtifactThresholdLabel.Size = new System.Drawing.Size(120, 13);
			this.emgArtifactThresholdLabel.TabIndex = 1;
			this.emgArtifactThresholdLabel.Text = StringResolver.GetString(587974172);
			this.eegArtifactThresholdLabel.AutoSize = true;
			this.eegArtifactThresholdLabel.Location = new System.Drawing.Point(13, 40);
			this.eegArtifactThresholdLabel.Name = StringResolver.GetString(587979401);
			this.eegArtifactThresholdLabel.Size = new System.Drawing.Size(118, 13);
			this.eegArtifactThresholdLabel.TabIndex = 0;
			this.eegArtifactThresholdLabel.Text = StringResolver.GetString(587974192);
			this.detectEegArtifactCheckBox.AutoSize = true;
			this.detectEegArtifactCheckBox.Location = new System.Drawing.Point(6, 19);
			this.detectEegArtifactCheckBox.Name = StringResolver.GetString(587974226);
			this.detectEegArtifactCheckBox.Size = new System.Drawing.Size(124, 17);
			this.detectEegArtifactCheckBox.TabIndex = 7;
			this.detectEegArtifactCheckBox.Text = StringResolver.GetString(587974265);
			this.detectEegArtifactCheckBox.UseVisualStyleBackColor = true;
			this.detectEegArtifactCheckBox.CheckedChanged += new System.EventHandler(this.OnOptionChanged);
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.Controls.Add(this.artifactGroupBox);
			base.Controls.Add(this.scoringGroupBox);
			base.Controls.Add(this.ratiosGroupBox);
			base.Controls.Add(this.bandsGroupBox);
			base.Name = StringResolver.GetString(587983622);
			base.Size = new System.Drawing.Size(525, 273);
			this.bandsGroupBox.ResumeLayout(false);
			this.bandsGroupBox.PerformLayout();
			this.ratiosGroupBox.ResumeLayout(false);
			this.ratiosGroupBox.PerformLayout();
			this.scoringGroupBox.ResumeLayout(false);
			this.scoringGroupBox.PerformLayout();
			this.artifactGroupBox.ResumeLayout(false);
			this.artifactGroupBox.PerformLayout();
			base.ResumeLayout(false);
		}
	}
}
