/*
 * Lets the user pick one of eight processing modes for turning markers into values, plus a trim
 * option. OnApply writes both into the shared MarkerFormat. IsValid returns true, and the count
 * button starts checked.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using BraneRix.DataSpreadSheet.Resources;
using BraneRix.UI.Forms;

namespace BraneRix.DataSpreadSheet
{
	public class MarkerValuesWizardPage : WizardPage
	{
		IWorkspace _workspace;
		MarkerFormat _markerFormat;
		private IContainer components;
		private Label label1;
		private System.Windows.Forms.RadioButton _markerCountButton;
		private System.Windows.Forms.RadioButton _markerIndexButton;
		private System.Windows.Forms.RadioButton _markerDurationButton;
		private System.Windows.Forms.RadioButton _markerCoverageButton;
		private System.Windows.Forms.RadioButton _sdDurationButton;
		private System.Windows.Forms.RadioButton _maximumDurationButton;
		private System.Windows.Forms.RadioButton _minimumDurationButton;
		private System.Windows.Forms.RadioButton _averageDurationButton;
		private CheckBox _trimCheckBox;

		public MarkerValuesWizardPage( IWorkspace workspace, MarkerFormat markerFormat )
		{
			InitializeComponent();

			_workspace = workspace;
			_markerFormat = markerFormat;

			Title = Strings.EventValuesWizardPageTitle;
			Description = Strings.EventValuesWizardPageDescription;
		}

		public override void OnApply()
		{
			// Buttons are tested in order. If none were checked, Processing would keep its
			// previous value, while Trim is written every time.
			if( _markerCountButton.Checked )
				_markerFormat.Processing = MarkerProcessingMode.Count;
			else if( _markerIndexButton.Checked )
				_markerFormat.Processing = MarkerProcessingMode.Index;
			else if( _markerDurationButton.Checked )
				_markerFormat.Processing = MarkerProcessingMode.Duration;
			else if( _markerCoverageButton.Checked )
				_markerFormat.Processing = MarkerProcessingMode.Coverage;
			else if( _averageDurationButton.Checked )
				_markerFormat.Processing = MarkerProcessingMode.AverageDuration;
			else if( _minimumDurationButton.Checked )
				_markerFormat.Processing = MarkerProcessingMode.MinimumDuration;
			else if( _maximumDurationButton.Checked )
				_markerFormat.Processing = MarkerProcessingMode.MaximumDuration;
			else if( _sdDurationButton.Checked )
				_markerFormat.Processing = MarkerProcessingMode.SDDuration;
			_markerFormat.Trim = _trimCheckBox.Checked;
		}
		/// <summary>
		/// Activation and deactivation need no work on this page.
		/// </summary>
		public override void OnSetActive()
		{
		}
		public override void OnKillActive()
		{
		}
		public override bool IsValid
		{
			get { return true; }
		}
		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// No components container is created here, so components stays null and Dispose only calls
		/// the base.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MarkerValuesWizardPage));
            this.label1 = new System.Windows.Forms.Label();
            this._markerCountButton = new System.Windows.Forms.RadioButton();
            this._markerIndexButton = new System.Windows.Forms.RadioButton();
            this._markerDurationButton = new System.Windows.Forms.RadioButton();
            this._markerCoverageButton = new System.Windows.Forms.RadioButton();
            this._sdDurationButton = new System.Windows.Forms.RadioButton();
            this._maximumDurationButton = new System.Windows.Forms.RadioButton();
            this._minimumDurationButton = new System.Windows.Forms.RadioButton();
            this._averageDurationButton = new System.Windows.Forms.RadioButton();
            this._trimCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _markerCountButton
            // 
            resources.ApplyResources(this._markerCountButton, "_markerCountButton");
            this._markerCountButton.Checked = true;
            this._markerCountButton.Name = "_markerCountButton";
            this._markerCountButton.TabStop = true;
            this._markerCountButton.UseVisualStyleBackColor = true;
            // 
            // _markerIndexButton
            // 
            resources.ApplyResources(this._markerIndexButton, "_markerIndexButton");
            this._markerIndexButton.Name = "_markerIndexButton";
            this._markerIndexButton.UseVisualStyleBackColor = true;
            // 
            // _markerDurationButton
            // 
            resources.ApplyResources(this._markerDurationButton, "_markerDurationButton");
            this._markerDurationButton.Name = "_markerDurationButton";
            this._markerDurationButton.UseVisualStyleBackColor = true;
            // 
            // _markerCoverageButton
            // 
            resources.ApplyResources(this._markerCoverageButton, "_markerCoverageButton");
            this._markerCoverageButton.Name = "_markerCoverageButton";
            this._markerCoverageButton.UseVisualStyleBackColor = true;
            // 
            // _sdDurationButton
            // 
            resources.ApplyResources(this._sdDurationButton, "_sdDurationButton");
            this._sdDurationButton.Name = "_sdDurationButton";
            this._sdDurationButton.UseVisualStyleBackColor = true;
            // 
            // _maximumDurationButton
            // 
            resources.ApplyResources(this._maximumDurationButton, "_maximumDurationButton");
            this._maximumDurationButton.Name = "_maximumDurationButton";
            this._maximumDurationButton.UseVisualStyleBackColor = true;
            // 
            // _minimumDurationButton
            // 
            resources.ApplyResources(this._minimumDurationButton, "_minimumDurationButton");
            this._minimumDurationButton.Name = "_minimumDurationButton";
            this._minimumDurationButton.UseVisualStyleBackColor = true;
            // 
            // _averageDurationButton
            // 
            resources.ApplyResources(this._averageDurationButton, "_averageDurationButton");
            this._averageDurationButton.Name = "_averageDurationButton";
            this._averageDurationButton.UseVisualStyleBackColor = true;
            // 
            // _trimCheckBox
            // 
            resources.ApplyResources(this._trimCheckBox, "_trimCheckBox");
            this._trimCheckBox.Name = "_trimCheckBox";
            this._trimCheckBox.UseVisualStyleBackColor = true;
            // 
            // MarkerValuesWizardPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._trimCheckBox);
            this.Controls.Add(this._sdDurationButton);
            this.Controls.Add(this._maximumDurationButton);
            this.Controls.Add(this._minimumDurationButton);
            this.Controls.Add(this._averageDurationButton);
            this.Controls.Add(this._markerCoverageButton);
            this.Controls.Add(this._markerDurationButton);
            this.Controls.Add(this._markerIndexButton);
            this.Controls.Add(this._markerCountButton);
            this.Controls.Add(this.label1);
            this.Name = "MarkerValuesWizardPage";
            this.ResumeLayout(false);
            this.PerformLayout();

		}
	}
}
