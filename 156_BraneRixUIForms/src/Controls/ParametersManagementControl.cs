/*
 * A user control that lists the application's parameters in an embedded ParametersControl, shows
 * the selected parameter's description, and offers delete, new, edit and new-based-on commands as
 * link labels. Initialize must run first: it stores the application, fills the list and hooks the
 * list events that switch the commands on or off. Each command that changes the parameter set
 * disables the selection-dependent links and calls Populate to reload the list.
 */
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using Lorvitor.ParameterLibrary;
using Lorvitor.ParameterLibrary.Models;
using Lorvitor.SystemUI;
using BraneRix.UI.Forms.Properties;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BraneRix.UI.Forms.Dialogs;

namespace BraneRix.UI.Forms.Controls
{
	public class ParametersManagementControl : UserControl
	{
		private IApplication _application;
		private IContainer components;
		private ParametersControl _parametersControl;
		private GroupBox groupBox1;
		private LinkLabel _deleteFieldLink;
		private LinkLabel _newFieldLink;
		private LinkLabel _editFieldLink;
		private Label _descriptionTextBox;
		private LinkLabel _newBasedOnFieldLink;
		private FlowLayoutPanel _commandPanel;

		public ParametersManagementControl()
		{
			InitializeComponent();
		}

		public void Initialize(IApplication application)
		{
			_application = application;
			Populate();
			_parametersControl.ListUpdated += delegate
			{
				UpdateInfo("", selected: false, writeEnabled: false);
			};
			_parametersControl.ParameterSelected += OnParameterSelected;
			_newFieldLink.Visible = true;
			_newBasedOnFieldLink.Visible = true;
			_editFieldLink.Visible = true;
			_deleteFieldLink.Visible = true;
		}

		private void OnParameterSelected(object sender, ParametersControl.SelectedParameterEventArgs e)
		{
			// Only a CustomWorkspaceParameter enables any command; other parameter types just show
			// their description. A custom parameter whose CanWrite is false enables only
			// new-based-on.
			string description = ((e.Parameter != null) ? e.Parameter.Description : string.Empty);
			CustomWorkspaceParameter customWorkspaceParameter = e.Parameter as CustomWorkspaceParameter;
			bool selected = customWorkspaceParameter != null;
			bool writeEnabled = customWorkspaceParameter != null && ((ParameterBase)customWorkspaceParameter).CanWrite;
			UpdateInfo(description, selected, writeEnabled);
		}

		/// <summary>
		/// New-based-on needs only a custom selection, while edit and delete also need write
		/// access.
		/// </summary>
		private void UpdateInfo(string description, bool selected, bool writeEnabled)
		{
			_descriptionTextBox.Text = description;
			_editFieldLink.Enabled = writeEnabled;
			_newBasedOnFieldLink.Enabled = selected;
			_deleteFieldLink.Enabled = writeEnabled;
		}

		public ParametersControl ListControl => _parametersControl;

		private void Populate()
		{
			// With no application set, the null-conditional hands null to SetParameters instead of
			// throwing.
			_parametersControl.SetParameters(_application?.Parameters);
		}

		/// <summary>
		/// The dialog validates names through checkIfNameIsUnique and uninitializes and closes
		/// itself on RequestClose; callers act on the ShowDialog result.
		/// </summary>
		private EditParameterDialog CreateEditParameterDialog(CustomParameter parameter, Func<string, bool> checkIfNameIsUnique, bool inEditMode)
		{
			EditParameterDialog editParameterDialog = new EditParameterDialog();
			editParameterDialog.Initialize(_application.Events, _application.SignalTypes, _application.Parameters, _application.Parameters.Categories, parameter, checkIfNameIsUnique, inEditMode);
			editParameterDialog.RequestClose += delegate (object s, EventArgs args)
			{
				editParameterDialog.Uninitialize();
				editParameterDialog.Close();
			};
			editParameterDialog.StartPosition = FormStartPosition.CenterParent;
			return editParameterDialog;
		}

		private void OnDeleteFieldClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (MessageBoxEx.Show(Strings.AreYouSureYouWantToDeleteThisParameter, Strings.DeleteField, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
			{
				return;
			}
			// Every selected parameter is visited, but only custom workspace parameters are
			// removed; others are skipped without notice.
			foreach (IParameter selectedParameter in _parametersControl.SelectedParameters)
			{
				if (selectedParameter is CustomWorkspaceParameter)
				{
					_application.Parameters.Remove(selectedParameter);
					_editFieldLink.Enabled = false;
					_newBasedOnFieldLink.Enabled = false;
					_deleteFieldLink.Enabled = false;
				}
			}
			Populate();
		}

		private bool NameIsUnique(string name)
		{
			// A name counts as unique when the lookup finds no parameter with it.
			return _application.Parameters.GetByName(name) == null;
		}

		private void OnNewFieldClick(object sender, EventArgs e)
		{
			if (CreateEditParameterDialog(new CustomParameter(), NameIsUnique, inEditMode: false).ShowDialog() == DialogResult.OK)
			{
				_editFieldLink.Enabled = false;
				_newBasedOnFieldLink.Enabled = false;
				_deleteFieldLink.Enabled = false;
				Populate();
			}
		}

		private void OnEditFieldLinkClick(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// The cast assumes the first selection is a CustomWorkspaceParameter, the only case in
			// which UpdateInfo enables this link.
			CustomWorkspaceParameter selected = (CustomWorkspaceParameter)_parametersControl.SelectedParameters[0];
			// Accepting the parameter's own current name lets an edit keep it. For example,
			// editing "Speed" and leaving the name as "Speed" passes, though GetByName would find
			// it.
			if (CreateEditParameterDialog(selected.Parameter, (string name) => name == selected.Parameter.Name.Value || NameIsUnique(name), inEditMode: true).ShowDialog() == DialogResult.OK)
			{
				_editFieldLink.Enabled = false;
				_newBasedOnFieldLink.Enabled = false;
				_deleteFieldLink.Enabled = false;
				Populate();
			}
		}

		private void OnNewBasedOnFieldLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// The clone is opened as a new parameter with its Alias cleared and with inEditMode
			// false. Its name is checked against every existing parameter.
			CustomParameter customParameter = ((CustomWorkspaceParameter)_parametersControl.SelectedParameters[0]).Parameter.Clone(true);
			customParameter.Alias = "";
			if (CreateEditParameterDialog(customParameter, NameIsUnique, inEditMode: false).ShowDialog() == DialogResult.OK)
			{
				_editFieldLink.Enabled = false;
				_newBasedOnFieldLink.Enabled = false;
				_deleteFieldLink.Enabled = false;
				Populate();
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

		/// <summary>
		/// Designer layout. The command panel holds the links in the order delete, new, edit,
		/// new-based-on.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ParametersManagementControl));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this._descriptionTextBox = new System.Windows.Forms.Label();
			this._deleteFieldLink = new System.Windows.Forms.LinkLabel();
			this._newFieldLink = new System.Windows.Forms.LinkLabel();
			this._editFieldLink = new System.Windows.Forms.LinkLabel();
			this._newBasedOnFieldLink = new System.Windows.Forms.LinkLabel();
			this._parametersControl = new BraneRix.UI.Forms.Controls.ParametersControl();
			this._commandPanel = new System.Windows.Forms.FlowLayoutPanel();
			this.groupBox1.SuspendLayout();
			this._commandPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Controls.Add(this._descriptionTextBox);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// _descriptionTextBox
			// 
			resources.ApplyResources(this._descriptionTextBox, "_descriptionTextBox");
			this._descriptionTextBox.Name = "_descriptionTextBox";
			// 
			// _deleteFieldLink
			// 
			resources.ApplyResources(this._deleteFieldLink, "_deleteFieldLink");
			this._deleteFieldLink.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this._deleteFieldLink.LinkColor = System.Drawing.Color.RoyalBlue;
			this._deleteFieldLink.Name = "_deleteFieldLink";
			this._deleteFieldLink.TabStop = true;
			this._deleteFieldLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnDeleteFieldClicked);
			// 
			// _newFieldLink
			// 
			resources.ApplyResources(this._newFieldLink, "_newFieldLink");
			this._newFieldLink.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this._newFieldLink.LinkColor = System.Drawing.Color.RoyalBlue;
			this._newFieldLink.Name = "_newFieldLink";
			this._newFieldLink.TabStop = true;
			this._newFieldLink.Click += new System.EventHandler(this.OnNewFieldClick);
			// 
			// _editFieldLink
			// 
			resources.ApplyResources(this._editFieldLink, "_editFieldLink");
			this._editFieldLink.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this._editFieldLink.LinkColor = System.Drawing.Color.RoyalBlue;
			this._editFieldLink.Name = "_editFieldLink";
			this._editFieldLink.TabStop = true;
			this._editFieldLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnEditFieldLinkClick);
			// 
			// _newBasedOnFieldLink
			// 
			resources.ApplyResources(this._newBasedOnFieldLink, "_newBasedOnFieldLink");
			this._newBasedOnFieldLink.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this._newBasedOnFieldLink.LinkColor = System.Drawing.Color.RoyalBlue;
			this._newBasedOnFieldLink.Name = "_newBasedOnFieldLink";
			this._newBasedOnFieldLink.TabStop = true;
			this._newBasedOnFieldLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnNewBasedOnFieldLinkClicked);
			// 
			// _parametersControl
			// 
			resources.ApplyResources(this._parametersControl, "_parametersControl");
			this._parametersControl.CheckBoxes = false;
			this._parametersControl.Name = "_parametersControl";
			this._parametersControl.SelectedParameters = null;
			// 
			// _commandPanel
			// 
			resources.ApplyResources(this._commandPanel, "_commandPanel");
			this._commandPanel.Controls.Add(this._deleteFieldLink);
			this._commandPanel.Controls.Add(this._newFieldLink);
			this._commandPanel.Controls.Add(this._editFieldLink);
			this._commandPanel.Controls.Add(this._newBasedOnFieldLink);
			this._commandPanel.Name = "_commandPanel";
			// 
			// ParametersManagementControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this._commandPanel);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this._parametersControl);
			this.Name = "ParametersManagementControl";
			this.groupBox1.ResumeLayout(false);
			this._commandPanel.ResumeLayout(false);
			this._commandPanel.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
