/*
 * Modal dialog that shows a set of selected marker parameters and asks for a name for their group.
 * Populate fills the list, storing each parameter in its item's Tag, and proposes a default name
 * by joining the labels with the localized concatenation string. After the dialog closes,
 * GroupName and GroupParameters read the results back. The OK button is enabled only while the
 * name box is not empty, and the OK and Cancel buttons set DialogResult and close the form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace BraneRix.Workflow.Tasks
{
    public class GroupMarkersDialog : Form
    {
        private System.ComponentModel.IContainer components;
        private Button okButton;
        private Button cancelButton;
        private TextBox textBoxGroupName;
        private Label labelGroupName;
        private Label label1;
        private UI.Forms.ListViewX markersList;
        private ColumnHeader columnHeader1;

        public GroupMarkersDialog()
        {
            InitializeComponent();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            base.DialogResult = DialogResult.Cancel;
            base.Close();
        }

        /// <summary>
        /// Populates the group with the selected markers.
        /// </summary>
        /// <param name="parameters">The selected markers.</param>
        /// <param name="workspace">The workspace associated with the parameters.</param>
        public void Populate(BraneRix.ComponentModel.IWorkspaceParameter[] parameters, BraneRix.ComponentModel.IWorkspace workspace)
        {
            // For labels "A" and "B" the proposed name is "A", the concatenation string, then "B".
            // An empty parameters array leaves both the list and the name box empty, so OK stays
            // disabled.
            StringBuilder sb = new StringBuilder();

            // BeginUpdate and EndUpdate suspend redrawing while the list is rebuilt.
            this.markersList.BeginUpdate();
            this.markersList.Items.Clear();
            foreach(BraneRix.ComponentModel.IWorkspaceParameter p in parameters)
            {
                ListViewItem item = new ListViewItem(new string[] { p.Label});
                item.Tag = p;
                this.markersList.Items.Add(item);

                if (sb.Length == 0)
                    sb.Append(p.Label);
                else
                    sb.Append(String.Format("{0}{1}", LabelStrings.GroupByMarkers_Concatenate(), p.Label));
            }
            this.markersList.EndUpdate();

            // Setting the text raises TextChanged, which enables OK when the proposed name is not
            // empty.
            this.textBoxGroupName.Text = sb.ToString();
        }

        #region Properties
        /// <summary>
        /// Gets the name of the Group of markers.
        /// </summary>
        public string GroupName
        {
            get { return textBoxGroupName.Text; }
        }

        /// <summary>
        /// Gets the grouped markers.
        /// </summary>
        public BraneRix.ComponentModel.IWorkspaceParameter[] GroupParameters
        {
            // Returns the parameters from the item Tags in list order, building a new array on
            // each call.
            get
            {
                List<BraneRix.ComponentModel.IWorkspaceParameter> parameters = new List<BraneRix.ComponentModel.IWorkspaceParameter>();

                foreach (ListViewItem item in this.markersList.Items)
                {
                    parameters.Add((BraneRix.ComponentModel.IWorkspaceParameter)item.Tag);
                }

                return parameters.ToArray();
            }
        }

        #endregion

        private void okButton_Click(object sender, EventArgs e)
        {
            base.DialogResult = DialogResult.OK;
            base.Close();
        }

        #region Event Processing
        /// <summary>
        /// Wired to textBoxGroupName.TextChanged in InitializeComponent.
        /// </summary>
        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            okButton.Enabled = textBoxGroupName.Text.Length > 0;
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.textBoxGroupName = new TextBox();
            this.labelGroupName = new Label();
            this.label1 = new Label();
            this.markersList = new UI.Forms.ListViewX();
            this.columnHeader1 = new ColumnHeader();
            base.SuspendLayout();
            this.okButton.Enabled = false;
            this.okButton.Location = new Point(13, 231);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(75, 23);
            this.okButton.TabIndex = 2;
            this.okButton.Text = LabelStrings.OkButton_Text();
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new EventHandler(this.okButton_Click);
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(94, 231);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(75, 23);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = LabelStrings.CancelButton_Text();
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
            this.textBoxGroupName.Location = new Point(57, 17);
            this.textBoxGroupName.Name = "textBoxGroupName";
            this.textBoxGroupName.Size = new Size(209, 20);
            this.textBoxGroupName.TabIndex = 0;
            this.textBoxGroupName.TextChanged += new EventHandler(this.textBox1_TextChanged);
            this.labelGroupName.AutoSize = true;
            this.labelGroupName.Location = new Point(13, 20);
            this.labelGroupName.Name = "labelGroupName";
            this.labelGroupName.Size = new Size(38, 13);
            this.labelGroupName.TabIndex = 3;
            this.labelGroupName.Text = LabelStrings.GroupName_Caption();
            this.label1.AutoSize = true;
            this.label1.Location = new Point(13, 54);
            this.label1.Name = "label1";
            this.label1.Size = new Size(84, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = LabelStrings.GroupByMarkers_SelectedMarkers();
            this.markersList.Anchor = ((AnchorStyles) (((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.markersList.Columns.AddRange(new ColumnHeader[] { this.columnHeader1 });
            this.markersList.Location = new Point(16, 71);
            this.markersList.Name = "markersList";
            this.markersList.OwnerDraw = true;
            this.markersList.Size = new Size(250, 154);
            this.markersList.TabIndex = 1;
            this.markersList.UseCompatibleStateImageBehavior = false;
            this.markersList.View = View.Details;
            this.columnHeader1.Text = LabelStrings.Marker_Column_Label();
            this.columnHeader1.Width = 243;
            base.AcceptButton = this.okButton;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.cancelButton;
            base.ClientSize = new Size(292, 266);
            base.Controls.Add(this.markersList);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.labelGroupName);
            base.Controls.Add(this.textBoxGroupName);
            base.Controls.Add(this.cancelButton);
            base.Controls.Add(this.okButton);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.Name = "GroupMarkersDialog";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = LabelStrings.GroupByMarkers_Text();
            base.TopMost = true;
            base.ResumeLayout(false);
            base.PerformLayout();
        }
        #endregion
  }
}
