/*
 * Lets the user choose which powerbands to display from a checkable, sorted list. The constructor
 * first lists the bands stored in the workspace's application settings, then checks each passed-in
 * description, adding any that are not already listed. The add, edit and remove buttons change the
 * rows, and each row's Tag holds its description. Descriptions returns the checked bands, and
 * GetAllDescriptions returns every row. The colour column is owner-drawn as a filled square.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.CommonImages;
using BraneRix.UI.Forms.Dialogs;

#endregion

namespace BraneRix.SignalSheets.Controls
{
	/// <summary>
	/// Dialog for picking the powerbands to display.
	/// </summary>
	public class PowerbandsPropertyDialog : Form
	{
		#region Private Fields

		/// <summary>
		/// May be null, in which case the constructor lists only the passed-in descriptions.
		/// </summary>
		private IWorkspace _workspace;

		private System.ComponentModel.IContainer components;
		private Button _cancelButton;
		private Button _okButton;
		private ListView _powerbands;
		private ColumnHeader _nameHeader;
		private ColumnHeader _rangeHeader;
		private ColumnHeader _colorHeader;
		private Button _removeBandButton;
		private Button _editBandButton;
		private Button _addBandButton;
		private LinkLabel _helpButton;
		private FlowLayoutPanel flowLayoutPanel1;

		#endregion

		#region Constructor

		public PowerbandsPropertyDialog(IWorkspace workspace, PowerbandDescription[] descriptions)
		{
			InitializeComponent();

			Width += 40;

			_addBandButton.AutoSize = true;
			_editBandButton.AutoSize = true;
			_removeBandButton.AutoSize = true;

			_workspace = workspace;

			if (_workspace != null)
			{
				foreach (PowerbandDescription description in _workspace.Application.Settings.Powerbands)
				{
					AddBand(description);
				}
			}

			// Matching uses CompareTo, so a passed-in band equal to a settings band checks the
			// existing row instead of adding a duplicate.
			foreach (PowerbandDescription description in descriptions)
			{
				ListViewItem lvi = FindFromTag(description);
				if (lvi != null)
				{
					lvi.Checked = true;
				}
				else
				{
					AddBand(description).Checked = true;
				}
			}

			// The link is hidden, but F1 still opens help through the form's KeyUp handler.
			_helpButton.Visible = false;
		}

		/// <summary>
		/// Returns the first row whose Tag compares equal to the description, or null when no row
		/// matches.
		/// </summary>
		private ListViewItem FindFromTag(PowerbandDescription description)
		{
			foreach (ListViewItem item in _powerbands.Items)
			{
				if (description.CompareTo(item.Tag as PowerbandDescription) == 0)
				{
					return item;
				}
			}

			return null;
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Gets the Picked Powerband Descriptions PropertyItems.
		/// </summary>
		public PowerbandDescription[] Descriptions
		{
			// The order follows the list's current rows, which are sorted ascending by name. The
			// array is empty when nothing is checked, and it holds the same objects stored in the
			// Tags.
			get
			{
				List<PowerbandDescription> descriptions = new List<PowerbandDescription>();

				foreach (ListViewItem item in _powerbands.Items)
				{
					if (item.Checked)
					{
						descriptions.Add(item.Tag as PowerbandDescription);
					}
				}

				return descriptions.ToArray();
			}
		}

		#endregion

		#region GetAllDescriptions

		/// <summary>
		/// Gets all powerband descriptions. 
		/// </summary>
		public PowerbandDescription[] GetAllDescriptions()
		{
			// Includes unchecked rows. The add dialog receives this full set.
			List<PowerbandDescription> descriptions = new List<PowerbandDescription>();

			foreach (ListViewItem item in _powerbands.Items)
			{
				descriptions.Add(item.Tag as PowerbandDescription);
			}

			return descriptions.ToArray();
		}
		#endregion

		#region Private Methods

		/// <summary>
		/// The row gets three columns: name, frequency range, and a blank third that the owner-draw
		/// handler fills with the colour swatch. Sorting places the row at its ordered position.
		/// </summary>
		private ListViewItem AddBand(PowerbandDescription description)
		{
			ListViewItem item = _powerbands.Items.Add(description.Name);
			item.Tag = description;
			item.Name = description.Name;

			string frequencyString = GetFrequencyString(description);
			item.SubItems.Add(frequencyString);
			item.SubItems.Add(string.Empty);

			return item;
		}

		private string GetFrequencyString(PowerbandDescription description)
		{
			// Each bound is formatted with up to seven significant digits, so bounds 8 and 12.5
			// give "8-12.5 Hz".
			return string.Format("{0:g7}-{1:g7} Hz", description.LowerBounds, description.UpperBounds);
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// In column 2 only the colour square is painted, with its side equal to the cell height
		/// minus 4, centred horizontally and 2 pixels from the top. For example, a 60x17 cell gives
		/// size 13 and offset (60-13)/2 = 23.
		/// </summary>
		private void _powerbands_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
		{
			if (e.ColumnIndex == 2)
			{
				PowerbandDescription description = e.Item.Tag as PowerbandDescription;

				if (description != null)
				{
					int size = e.Bounds.Height - 4;
					int offset = (e.Bounds.Width - size) / 2;

					Rectangle bounds = new Rectangle(e.Bounds.X + offset, e.Bounds.Y + 2, size, size);

					using (SolidBrush brush = new SolidBrush(description.ForeColor))
					{
						e.Graphics.FillRectangle(brush, bounds);
					}
				}
			}
			else
			{
				e.DrawDefault = true;
			}
		}

		/// <summary>
		/// OwnerDraw is on, so headers need this handler to fall back to default drawing.
		/// </summary>
		private void _powerbands_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
		{
			e.DrawDefault = true;
		}

		private void _powerbands_SelectedIndexChanged(object sender, EventArgs e)
		{
			// MultiSelect is off, so at most one row is selected, and edit and remove act on that
			// row.
			bool isEnabled = (_powerbands.SelectedItems.Count > 0);
			_removeBandButton.Enabled = isEnabled;
			_editBandButton.Enabled = isEnabled;
		}

		private void _addBandButton_Click(object sender, EventArgs e)
		{
			PowerbandDescription description = new PowerbandDescription();

			// The dialog gets every listed description plus a blank new one. On OK the result is
			// added as a checked row.
			using (PowerBandSettings propertiesDialog = new PowerBandSettings(GetAllDescriptions(), true))
			{
				propertiesDialog.Description = description;
				if (propertiesDialog.ShowDialog(this) == DialogResult.OK)
				{
					AddBand(propertiesDialog.Description).Checked = true;
				}
			}
		}

		private void UpdateDefaultBands(PowerbandDescription powerbandDescription)
		{
			if (_workspace != null)
			{
				List<PowerbandDescription> settingsBands = new List<PowerbandDescription>();
				settingsBands.AddRange(_workspace.Application.Settings.Powerbands);

				PowerbandDescription findDesc = settingsBands.Find(delegate(PowerbandDescription description)
				{ return string.Compare(powerbandDescription.Name, description.Name, StringComparison.CurrentCultureIgnoreCase) == 0; });

				if (findDesc == null)
				{
					settingsBands.Add(powerbandDescription);
				}
				else
				{
					findDesc.LowerBounds = powerbandDescription.LowerBounds;
					findDesc.UpperBounds = powerbandDescription.UpperBounds;
					findDesc.ForeColor = powerbandDescription.ForeColor;
				}

				_workspace.Application.Settings.Powerbands = settingsBands.ToArray();
			}
		}

		private void _editBandButton_Click(object sender, EventArgs e)
		{
			if (_powerbands.SelectedItems.Count > 0)
			{
				PowerbandDescription description = _powerbands.SelectedItems[0].Tag as PowerbandDescription;

				if (description != null)
				{
					// The dialog receives the row's existing description object. On OK the row's
					// text, range and Tag are refreshed from the dialog's Description.
					using (PowerBandSettings propertiesDialog = new PowerBandSettings())
					{
						propertiesDialog.Description = description;
						if (propertiesDialog.ShowDialog(this) == DialogResult.OK)
						{
							ListViewItem item = _powerbands.SelectedItems[0];

							item.Text = propertiesDialog.Description.Name;

							item.SubItems[1].Text = GetFrequencyString(propertiesDialog.Description);
							item.Tag = propertiesDialog.Description;
						}
					}
				}
			}
		}

		private void _removeBandButton_Click(object sender, EventArgs e)
		{
			if (_powerbands.SelectedItems.Count > 0)
			{
				// This removes only the list row. The application settings are left as they are.
				_powerbands.SelectedItems[0].Remove();
			}
		}

		/// <summary>
		/// KeyPreview is set, so F1 reaches the form even when a child control has focus.
		/// </summary>
		private void PowerbandsPropertyDialog_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F1)
			{
				ShowHelp();
			}
		}

		private void _helpButton_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			ShowHelp();
		}

		private void ShowHelp()
		{
			AppUtilities.ShowHelp(this);
		}

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Disposes the designer's component container only when called from Dispose rather than a
		/// finalizer.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Layout, texts and sizes come from the form's resources. The list is set up as checkable,
		/// single-select, owner-drawn and ascending-sorted, with its header hidden.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PowerbandsPropertyDialog));
			this._cancelButton = new Button();
			this._okButton = new Button();
			this._powerbands = new ListView();
			this._nameHeader = new ColumnHeader();
			this._rangeHeader = new ColumnHeader();
			this._colorHeader = new ColumnHeader();
			this._removeBandButton = new Button();
			this._editBandButton = new Button();
			this._addBandButton = new Button();
			this._helpButton = new LinkLabel();
			this.flowLayoutPanel1 = new FlowLayoutPanel();
			this.flowLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// _cancelButton
			// 
			resources.ApplyResources(this._cancelButton, "_cancelButton");
			this._cancelButton.DialogResult = DialogResult.Cancel;
			this._cancelButton.Name = "_cancelButton";
			this._cancelButton.UseVisualStyleBackColor = true;
			// 
			// _okButton
			// 
			resources.ApplyResources(this._okButton, "_okButton");
			this._okButton.DialogResult = DialogResult.OK;
			this._okButton.Name = "_okButton";
			this._okButton.UseVisualStyleBackColor = true;
			// 
			// _powerbands
			// 
			resources.ApplyResources(this._powerbands, "_powerbands");
			this._powerbands.CheckBoxes = true;
			this._powerbands.Columns.AddRange(new ColumnHeader[] {
				this._nameHeader,
				this._rangeHeader,
				this._colorHeader});
			this._powerbands.HeaderStyle = ColumnHeaderStyle.None;
			this._powerbands.MultiSelect = false;
			this._powerbands.Name = "_powerbands";
			this._powerbands.OwnerDraw = true;
			this._powerbands.Sorting = SortOrder.Ascending;
			this._powerbands.UseCompatibleStateImageBehavior = false;
			this._powerbands.View = View.Details;
			this._powerbands.DrawColumnHeader += new DrawListViewColumnHeaderEventHandler(this._powerbands_DrawColumnHeader);
			this._powerbands.SelectedIndexChanged += new EventHandler(this._powerbands_SelectedIndexChanged);
			this._powerbands.DrawSubItem += new DrawListViewSubItemEventHandler(this._powerbands_DrawSubItem);
			// 
			// _nameHeader
			// 
			resources.ApplyResources(this._nameHeader, "_nameHeader");
			// 
			// _rangeHeader
			// 
			resources.ApplyResources(this._rangeHeader, "_rangeHeader");
			// 
			// _colorHeader
			// 
			resources.ApplyResources(this._colorHeader, "_colorHeader");
			// 
			// _removeBandButton
			// 
			resources.ApplyResources(this._removeBandButton, "_removeBandButton");
			this._removeBandButton.Image = Images.Red_Delete_16;
			this._removeBandButton.Name = "_removeBandButton";
			this._removeBandButton.UseVisualStyleBackColor = true;
			this._removeBandButton.Click += new EventHandler(this._removeBandButton_Click);
			// 
			// _editBandButton
			// 
			resources.ApplyResources(this._editBandButton, "_editBandButton");
			this._editBandButton.Image = Images.Edit_16;
			this._editBandButton.Name = "_editBandButton";
			this._editBandButton.UseVisualStyleBackColor = true;
			this._editBandButton.Click += new EventHandler(this._editBandButton_Click);
			// 
			// _addBandButton
			// 
			this._addBandButton.Image = Images.Green_Plus;
			resources.ApplyResources(this._addBandButton, "_addBandButton");
			this._addBandButton.Name = "_addBandButton";
			this._addBandButton.UseVisualStyleBackColor = true;
			this._addBandButton.Click += new EventHandler(this._addBandButton_Click);
			// 
			// _helpButton
			// 
			resources.ApplyResources(this._helpButton, "_helpButton");
			this._helpButton.Name = "_helpButton";
			this._helpButton.TabStop = true;
			this._helpButton.LinkClicked += new LinkLabelLinkClickedEventHandler(this._helpButton_LinkClicked);
			// 
			// flowLayoutPanel1
			// 
			resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
			this.flowLayoutPanel1.Controls.Add(this._removeBandButton);
			this.flowLayoutPanel1.Controls.Add(this._editBandButton);
			this.flowLayoutPanel1.Controls.Add(this._addBandButton);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			// 
			// PowerbandsPropertyDialog
			// 
			this.AcceptButton = this._okButton;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this._cancelButton;
			this.Controls.Add(this.flowLayoutPanel1);
			this.Controls.Add(this._helpButton);
			this.Controls.Add(this._powerbands);
			this.Controls.Add(this._okButton);
			this.Controls.Add(this._cancelButton);
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.KeyPreview = true;
			this.Name = "PowerbandsPropertyDialog";
			this.ShowInTaskbar = false;
			this.KeyUp += new KeyEventHandler(this.PowerbandsPropertyDialog_KeyUp);
			this.flowLayoutPanel1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
