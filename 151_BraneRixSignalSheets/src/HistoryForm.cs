/*
 * The designer half of the revision history dialog. It builds the OK and Cancel buttons and a
 * three-column, single-selection, full-row details list, and loads layout and texts from the
 * form's resources.
 */
using System.ComponentModel;
using System.Windows.Forms;
using BraneRix.CommonStrings;

namespace BraneRix.SignalSheets
{
    partial class HistoryForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Components is disposed only on explicit disposal, not during finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HistoryForm));
            this._okButton = new System.Windows.Forms.Button();
            this._cancelButton = new System.Windows.Forms.Button();
            this._columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this._listView = new System.Windows.Forms.ListView();
            this._columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            //
            // _okButton
            //
            resources.ApplyResources(this._okButton, "_okButton");
            this._okButton.Name = "_okButton";
            this._okButton.UseVisualStyleBackColor = true;
            this._okButton.Click += new System.EventHandler(this._okButton_Click);
            //
            // _cancelButton
            //
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this._cancelButton, "_cancelButton");
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.UseVisualStyleBackColor = true;
            //
            // _columnHeader1
            //
            resources.ApplyResources(this._columnHeader1, "_columnHeader1");
            //
            // _listView
            //
            this._listView.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this._listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._columnHeader2,
            this.columnHeader1,
            this.columnHeader2});
            this._listView.FullRowSelect = true;
            this._listView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this._listView.HideSelection = false;
            resources.ApplyResources(this._listView, "_listView");
            this._listView.MultiSelect = false;
            this._listView.Name = "_listView";
            this._listView.ShowGroups = false;
            this._listView.UseCompatibleStateImageBehavior = false;
            this._listView.View = System.Windows.Forms.View.Details;
            this._listView.SelectedIndexChanged += new System.EventHandler(this._listView_SelectedIndexChanged);
            this._listView.DoubleClick += new System.EventHandler(this._listView_DoubleClick);
            //
            // _columnHeader2
            //
            resources.ApplyResources(this._columnHeader2, "_columnHeader2");
            //
            // columnHeader1
            //
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            //
            // columnHeader2
            //
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            //
            // HistoryForm
            //
            this.AcceptButton = this._okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._cancelButton;
            this.Controls.Add(this._listView);
            this.Controls.Add(this._cancelButton);
            this.Controls.Add(this._okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "HistoryForm";
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// OK is the AcceptButton. Its click and a list double-click both call revertRevision.
        /// </summary>
        private Button _okButton;
        /// <summary>
        /// Cancel returns DialogResult.Cancel and also serves as the form's CancelButton.
        /// </summary>
        private Button _cancelButton;
        private ColumnHeader _columnHeader1;
        private ListView _listView;
        private ColumnHeader _columnHeader2;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
    }
}
