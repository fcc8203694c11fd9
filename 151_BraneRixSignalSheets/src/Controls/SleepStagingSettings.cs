/*
 * A modal dialog for choosing one event group for sleep staging. The constructor fills a drop-down
 * with the application's event groups that have scoring events, then selects the group passed in,
 * or else the first entry. OnSelectedIndexChanged keeps _markerGroup in step with the drop-down,
 * and the caller reads the choice through MarkerGroup. The OK and Cancel buttons close the dialog
 * through their DialogResult values. F1 and the help link both lead to ShowHelp.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;

namespace BraneRix.SignalSheets.Controls
{
	/// <summary>
	/// Dialog for choosing the event group used for sleep staging.
	/// </summary>
	public class SleepStagingSettings : System.Windows.Forms.Form
	{
        /// <summary>
        /// The current choice. It is null when nothing is selected and there was no starting group.
        /// </summary>
        private Lorvitor.ComponentModel.IEventGroup _markerGroup;

		private IContainer components;
		private Button _cancelButton;
		private Button _okButton;
		private ComboBox _markerGroupCombo;
        private Label label1;
        private GroupBox groupBox1;
        private LinkLabel _helpButton;
        private FlowLayoutPanel flowLayoutPanel1;

		public SleepStagingSettings(Lorvitor.ComponentModel.IEventGroup currentGroup, Lorvitor.ApplicationModel.ISignalSheet signalSheet)
		{
			InitializeComponent();
            // Widens the form by 50 pixels beyond the size the designer resources set.
            this.Width += 50;
			
			// Populate the combo box
			foreach (Lorvitor.ComponentModel.IEventGroup eventGroup in ((Lorvitor.ApplicationModel.ISheet)signalSheet).Workspace.Application.Events.Groups)
			{
				if (eventGroup.HasScoringEvents)
				{
					_markerGroupCombo.Items.Add(eventGroup);
				}
			}

            // Setting SelectedItem fires OnSelectedIndexChanged, which overwrites _markerGroup. If
            // currentGroup is not in the list, the combo ends up with no selection.
            if (currentGroup != null)
            {
                _markerGroup = currentGroup;
                _markerGroupCombo.SelectedItem = _markerGroup;
            }

            // For example, with three listed groups and no match, index 0 is selected and the
            // event stores the first group. With zero groups, MarkerGroup keeps currentGroup, or
            // null.
            if (_markerGroupCombo.Items.Count != 0 && _markerGroupCombo.SelectedItem == null)
            {
                _markerGroupCombo.SelectedIndex = 0;
            }

            label1.Anchor = AnchorStyles.Left;
            _markerGroupCombo.Anchor = AnchorStyles.Left;
            // With the link hidden, F1 is the only way to reach help.
            _helpButton.Visible = false;
        }

		private void OnSelectedIndexChanged(object sender, EventArgs e)
		{
			object o = _markerGroupCombo.SelectedItem;
			if (o is IEventGroup)
			{
				_markerGroup = (IEventGroup)o;
			} 
			else
			{
				_markerGroup = null;
			}
		}

		/// <summary>
		/// Gets the selected marker group.
		/// </summary>
		public IEventGroup MarkerGroup
		{
			get
			{
				return _markerGroup;
			}
		}

        private void SleepStagingSettings_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // KeyPreview is set, so this fires even while the combo has focus.
            if (e.KeyCode == Keys.F1)
                ShowHelp(); 
        }

        private void _helpButton_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ShowHelp();
        }

        private void ShowHelp()
        {
            AppUtilities.ShowHelp(this);
        }

		#region " Windows Forms Designer generated code "

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SleepStagingSettings));
            this._cancelButton = new System.Windows.Forms.Button();
            this._okButton = new System.Windows.Forms.Button();
            this._markerGroupCombo = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this._helpButton = new System.Windows.Forms.LinkLabel();
            this.groupBox1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _cancelButton
            // 
            resources.ApplyResources(this._cancelButton, "_cancelButton");
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.UseVisualStyleBackColor = true;
            // 
            // _okButton
            // 
            resources.ApplyResources(this._okButton, "_okButton");
            this._okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._okButton.Name = "_okButton";
            this._okButton.UseVisualStyleBackColor = true;
            // 
            // _markerGroupCombo
            // 
            resources.ApplyResources(this._markerGroupCombo, "_markerGroupCombo");
            this._markerGroupCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._markerGroupCombo.FormattingEnabled = true;
            this._markerGroupCombo.Name = "_markerGroupCombo";
            this._markerGroupCombo.SelectedIndexChanged += new System.EventHandler(this.OnSelectedIndexChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.flowLayoutPanel1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this.label1);
            this.flowLayoutPanel1.Controls.Add(this._markerGroupCombo);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // _helpButton
            // 
            resources.ApplyResources(this._helpButton, "_helpButton");
            this._helpButton.Name = "_helpButton";
            this._helpButton.TabStop = true;
            this._helpButton.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._helpButton_LinkClicked);
            // 
            // SleepStagingSettings
            // 
            this.AcceptButton = this._okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._cancelButton;
            this.Controls.Add(this._helpButton);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this._okButton);
            this.Controls.Add(this._cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SleepStagingSettings";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SleepStagingSettings_KeyUp);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

		#endregion
	}
}
