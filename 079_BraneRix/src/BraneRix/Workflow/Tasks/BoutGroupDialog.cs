using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BraneRix.UI.Forms;
using BraneRix.ComponentModel;

namespace BraneRix.Workflow.Tasks
{
	/// <summary>
	/// The bout group dialog.
	/// </summary>
	public class BoutGroupDialog : Form
	{
		#region Private Fields

		/// <summary>
		/// The workspace.
		/// </summary>
		private IWorkspace _workspace;
		/// <summary>
		/// The group being edited.
		/// </summary>
		private BoutGroup _group;
		/// <summary>
		/// The components.
		/// </summary>
		private IContainer components;
		/// <summary>
		/// The OK button.
		/// </summary>
		private System.Windows.Forms.Button okButton;
		/// <summary>
		/// The cancel button.
		/// </summary>
		private System.Windows.Forms.Button cancelButton;
		/// <summary>
		/// The name text box.
		/// </summary>
		private System.Windows.Forms.TextBox nameTextBox;
		/// <summary>
		/// The name label.
		/// </summary>
		private Label nameLabel;
		/// <summary>
		/// The types label.
		/// </summary>
		private Label typesLabel;
		/// <summary>
		/// The types list view.
		/// </summary>
		private ListViewX typesListView;
		/// <summary>
		/// The type column header.
		/// </summary>
		private ColumnHeader typeColumnHeader;
		/// <summary>
		/// The error provider.
		/// </summary>
		private ErrorProvider errorProvider;

		#endregion

		#region Constructors

		#region BoutGroupDialog()

		/// <summary>
		/// Initializes a new instance of the <see cref="T:BoutGroupDialog"/> class.
		/// </summary>
		/// <param name="workspace">
		/// The workspace.
		/// </param>
		/// <param name="group">
		/// The group.
		/// </param>
		public BoutGroupDialog(IWorkspace workspace, BoutGroup group) : base()
		{
			_workspace = workspace;
			_group = group;

			// Fields are stored before InitializeComponent so they are already set when the Load
			// handler reads them to fill the list and show the group.
			InitializeComponent();
		}

		#endregion

		#endregion

		#region Public Properties

		#region GroupName

		/// <summary>
		/// Gets GroupName.
		/// </summary>
		public string GroupName
		{
			get
			{
				return nameTextBox.Text;
			}
		}

		#endregion

		#region MarkerTypes

		/// <summary>
		/// Gets MarkerTypes.
		/// </summary>
		public MarkerType[] MarkerTypes
		{
			get
			{
				List<MarkerType> types;
				MarkerType[] result;

				types = new List<MarkerType>();
				// Only checked items whose tag is a marker type info count, so the result can be
				// empty, and it follows list order rather than the order the group was saved in.
				foreach (ListViewItem item in typesListView.Items)
				{
					if (item.Checked && item.Tag != null && item.Tag is IMarkerTypeInfo)
					{
						types.Add(((IMarkerTypeInfo)item.Tag).Type);
					}
				}

				result = types.ToArray();

				return result;
			}
		}

		#endregion

		#endregion

		#region Events

		#region NameTextBox_TextChanged

		/// <summary>
		/// Enables the OK button when a name has been entered.
		/// </summary>
		/// <param name="sender">
		/// The sender.
		/// </param>
		/// <param name="e">
		/// The event arguments.
		/// </param>
		private void NameTextBox_TextChanged(object sender, EventArgs e)
		{
			// The OK button starts disabled and stays so until at least one character is typed, so
			// a group cannot be accepted without a name; a name of only spaces still passes.
			okButton.Enabled = nameTextBox.Text.Length > 0;
		}

		#endregion

		#region BoutGroupDialog_Load

		/// <summary>
		/// Fills the list with the scoring marker types and shows the group being edited.
		/// </summary>
		/// <param name="sender">
		/// The sender.
		/// </param>
		/// <param name="e">
		/// The event arguments.
		/// </param>
		private void BoutGroupDialog_Load(object sender, EventArgs e)
		{
			if (_workspace != null)
			{
				// Only scoring marker classes are offered. With no workspace the list stays empty
				// and a group's saved types have nothing to check.
				foreach (IMarkerClass markerClass in _workspace.Application.Events.Groups)
				{
					if (markerClass.HasScoringEvents)
					{
						AddMarkerClass(markerClass);
					}
				}
			}

			// The list must be filled first, because CheckTypes can only tick items that already
			// exist.
			if (_group != null)
			{
				nameTextBox.Text = _group.Name;
				CheckTypes(_group.Types);
			}
		}

		#endregion

		#endregion

		#region Private Methods

		#region CheckTypes

		/// <summary>
		/// Checks the list items of the given marker types.
		/// </summary>
		/// <param name="types">
		/// The types.
		/// </param>
		private void CheckTypes(MarkerType[] types)
		{
			// A saved type with no matching item in the list is skipped without notice, so it is
			// lost once the dialog's types are read back.
			foreach (MarkerType type in types)
			{
				foreach (ListViewItem item in typesListView.Items)
				{
					if (item.Tag != null && item.Tag is IMarkerTypeInfo)
					{
						IMarkerTypeInfo info = item.Tag as IMarkerTypeInfo;
						// The inner loop stops at the first match, so if a type appears twice in
						// the list only the first copy is ticked.
						if (info.Type.CompareTo(type) == 0)
						{
							item.Checked = true;
							break;
						}
					}
				}
			}
		}

		#endregion

		#region AddMarkerClass

		/// <summary>
		/// Adds the marker types of a marker class to the list.
		/// </summary>
		/// <param name="markerClass">
		/// The marker class.
		/// </param>
		private void AddMarkerClass(IMarkerClass markerClass)
		{
			if (markerClass != null)
			{
				ListViewItem item;
				foreach (IMarkerTypeInfo info in markerClass.Types)
				{
					item = new ListViewItem();
					item.Text = info.Properties.Label;
					item.Tag = info;
					// Every item goes into one shared group, which is made the first time it is
					// asked for.
					item.Group = GetDefaultGroup();
					typesListView.Items.Add(item);
				}
			}
		}

		#endregion

		#region GetDefaultGroup

		/// <summary>
		/// Gets the list view group, creating it if needed.
		/// </summary>
		/// <returns>
		/// The list view group.
		/// </returns>
		private ListViewGroup GetDefaultGroup()
		{
			ListViewGroup group;
			// The group is looked up by its key before adding, so repeated calls return the same
			// group instead of making another one per item.
			group = typesListView.Groups[StringTable.tz(2104461050)];
			if (group == null)
			{
				group = typesListView.Groups.Add(StringTable.tz(2104461050), StringTable.tz(2104461050));
			}

			return group;
		}

		#endregion

		#region Dispose

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		#endregion

		#region InitializeComponent

		/// <summary>
		/// The InitializeComponent
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();

			okButton = new System.Windows.Forms.Button();
			cancelButton = new System.Windows.Forms.Button();
			nameTextBox = new System.Windows.Forms.TextBox();
			nameLabel = new Label();
			typesLabel = new Label();
			typesListView = new ListViewX();
			typeColumnHeader = new ColumnHeader();
			errorProvider = new ErrorProvider(components);

			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
			SuspendLayout();

			okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			okButton.DialogResult = DialogResult.OK;
			okButton.Enabled = false;
			okButton.Location = new System.Drawing.Point(188, 258);
			okButton.Name = StringTable.tz(2104460932);
			okButton.Size = new System.Drawing.Size(75, 23);
			okButton.TabIndex = 2;
			okButton.Text = StringTable.tz(2104460948);
			okButton.UseVisualStyleBackColor = true;

			cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			cancelButton.DialogResult = DialogResult.Cancel;
			cancelButton.Location = new System.Drawing.Point(269, 258);
			cancelButton.Name = StringTable.tz(2104460974);
			cancelButton.Size = new System.Drawing.Size(75, 23);
			cancelButton.TabIndex = 3;
			cancelButton.Text = StringTable.tz(2104460986);
			cancelButton.UseVisualStyleBackColor = true;

			nameTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			nameTextBox.Location = new System.Drawing.Point(57, 17);
			nameTextBox.Name = StringTable.tz(2104460872);
			nameTextBox.Size = new System.Drawing.Size(264, 20);
			nameTextBox.TabIndex = 0;
			nameTextBox.TextChanged += new System.EventHandler(NameTextBox_TextChanged);

			nameLabel.AutoSize = true;
			nameLabel.Location = new System.Drawing.Point(13, 20);
			nameLabel.Name = StringTable.tz(2104460891);
			nameLabel.Size = new System.Drawing.Size(38, 13);
			nameLabel.TabIndex = 3;
			nameLabel.Text = StringTable.tz(2104460906);

			typesLabel.AutoSize = true;
			typesLabel.Location = new System.Drawing.Point(13, 54);
			typesLabel.Name = StringTable.tz(2104460926);
			typesLabel.Size = new System.Drawing.Size(84, 13);
			typesLabel.TabIndex = 4;
			typesLabel.Text = StringTable.tz(2104460813);

			typesListView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			typesListView.CheckBoxes = true;
			typesListView.Columns.AddRange(new ColumnHeader[] { typeColumnHeader });
			typesListView.Location = new System.Drawing.Point(12, 71);
			typesListView.Name = StringTable.tz(2104460824);
			typesListView.OwnerDraw = true;
			typesListView.Size = new System.Drawing.Size(332, 181);
			typesListView.TabIndex = 1;
			typesListView.UseCompatibleStateImageBehavior = false;
			typesListView.View = View.Details;

			typeColumnHeader.Text = StringTable.tz(2104461050);
			typeColumnHeader.Width = 311;

			errorProvider.ContainerControl = this;

			AcceptButton = okButton;
			AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = cancelButton;
			ClientSize = new System.Drawing.Size(356, 293);
			Controls.Add(typesListView);
			Controls.Add(typesLabel);
			Controls.Add(nameLabel);
			Controls.Add(nameTextBox);
			Controls.Add(cancelButton);
			Controls.Add(okButton);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			Name = StringTable.tz(2104460833);
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			Text = StringTable.tz(2104461263);
			TopMost = true;
			Load += new System.EventHandler(BoutGroupDialog_Load);

			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}

		#endregion

		#endregion
	}
}
