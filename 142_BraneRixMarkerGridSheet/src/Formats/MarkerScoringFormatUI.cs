/*
 * Edits a column's scoring format. When a workspace is present, Load lists the application's event
 * groups that have scoring events and preselects the format's current group. It also copies the
 * show-as-numbers flag and the most-common-versus-first choice into the check box and radio
 * buttons. ApplyChanges, reached through MarkerScoringFormatEditor, copies the three control
 * values back to the format and then raises one property-changed notification, but only after a
 * Load that had a workspace.
 */
using System;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.MarkerGridSheet;
using Lorvitor.ComponentModel.Extensions;
using BraneRix.MarkerGridSheet.Resources;

namespace BraneRix.MarkerGridSheet.Formats
{
	public class MarkerScoringFormatUI : UserControl
	{
		#region Private Members
		private MarkerScoringFormatEditor _editor = null;
		private bool _hasLoaded = false;
		private IWorkspace _workspace = null;
		#endregion
		private System.ComponentModel.IContainer components;

		
		private System.Windows.Forms.RadioButton _showMostCommonSleepStageButton;
		private System.Windows.Forms.RadioButton _showFirstSleepStageButton;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.CheckBox _showAsNumbersCheckBox;
		private System.Windows.Forms.ComboBox _scoringGroupcomboBox;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		
		
		#region Construction
		public MarkerScoringFormatUI(MarkerScoringFormatEditor editor, IWorkspace workspace)
		{
			InitializeComponent();

            _workspace = workspace;
			_editor = editor;
		}
		#endregion

		#region Apply Change
		internal void ApplyChanges()
		{
			if (_hasLoaded)
			{
				// SelectedItem is null when no group was listed or chosen, and the as cast then
				// stores null as the group.
				_editor.ScoringFormat.Group = _scoringGroupcomboBox.SelectedItem as IEventGroup;
				_editor.ScoringFormat.ShowAsNumbers = _showAsNumbersCheckBox.Checked;
				// Only the most-common button is read. The first-stage button is its opposite
				// because the two radio buttons share one container.
				_editor.ScoringFormat.ShowMostCommonSleepStage = _showMostCommonSleepStageButton.Checked;
				_editor.ScoringFormat.RaisePropertyChanged();
			}
		}
		#endregion

		#region Control Event Handlers
        private void MarkerIdentityFormatUI_Load(object sender, EventArgs e)
        {
            // Without a workspace, the controls keep their designer defaults. _hasLoaded then stays
            // false below, so ApplyChanges does not write those defaults back.
            if (_workspace != null)
            {
                foreach (IEventGroup group in _workspace.Application.Events.Groups)
                {
                    if (group.HasScoringEvents)
                    {
                        // Save all scorable event types to the dropdown
                        _scoringGroupcomboBox.Items.Add(group);
                        // Interface operands compare by reference, so a group is preselected only
                        // if it is the very same object as the format's group.
                        if (group == _editor.ScoringFormat.Group)
                        {
                            _scoringGroupcomboBox.SelectedItem = group;
                        }
                    }
                }
            
            
                // Show As Numbers
                _showAsNumbersCheckBox.Checked = _editor.ScoringFormat.ShowAsNumbers;

                // Show Most Common
                _showMostCommonSleepStageButton.Checked = _editor.ScoringFormat.ShowMostCommonSleepStage;
                // Both buttons are set explicitly so that exactly one of the pair is checked,
                // matching the stored flag.
                _showFirstSleepStageButton.Checked = !_editor.ScoringFormat.ShowMostCommonSleepStage;
            }

            _hasLoaded = _workspace != null;
        }

        #endregion

        #region Dispose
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


		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MarkerScoringFormatUI));
			this._showMostCommonSleepStageButton = new System.Windows.Forms.RadioButton();
			this._showFirstSleepStageButton = new System.Windows.Forms.RadioButton();
			this.label2 = new System.Windows.Forms.Label();
			this._showAsNumbersCheckBox = new System.Windows.Forms.CheckBox();
			this._scoringGroupcomboBox = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// _showMostCommonSleepStageButton
			// 
			resources.ApplyResources(this._showMostCommonSleepStageButton, "_showMostCommonSleepStageButton");
			this._showMostCommonSleepStageButton.Name = "_showMostCommonSleepStageButton";
			this._showMostCommonSleepStageButton.TabStop = true;
			this._showMostCommonSleepStageButton.UseVisualStyleBackColor = true;
			// 
			// _showFirstSleepStageButton
			// 
			resources.ApplyResources(this._showFirstSleepStageButton, "_showFirstSleepStageButton");
			this._showFirstSleepStageButton.Name = "_showFirstSleepStageButton";
			this._showFirstSleepStageButton.TabStop = true;
			this._showFirstSleepStageButton.UseVisualStyleBackColor = true;
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// _showAsNumbersCheckBox
			// 
			resources.ApplyResources(this._showAsNumbersCheckBox, "_showAsNumbersCheckBox");
			this._showAsNumbersCheckBox.Name = "_showAsNumbersCheckBox";
			this._showAsNumbersCheckBox.UseVisualStyleBackColor = true;
			// 
			// _scoringGroupcomboBox
			// 
			resources.ApplyResources(this._scoringGroupcomboBox, "_scoringGroupcomboBox");
			this._scoringGroupcomboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._scoringGroupcomboBox.FormattingEnabled = true;
			this._scoringGroupcomboBox.Name = "_scoringGroupcomboBox";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this._scoringGroupcomboBox, 1, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// MarkerScoringFormatUI
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tableLayoutPanel1);
			this.Controls.Add(this._showMostCommonSleepStageButton);
			this.Controls.Add(this._showFirstSleepStageButton);
			this.Controls.Add(this.label2);
			this.Controls.Add(this._showAsNumbersCheckBox);
			this.Name = "MarkerScoringFormatUI";
			this.Load += new System.EventHandler(this.MarkerIdentityFormatUI_Load);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

        #endregion
	}
}
