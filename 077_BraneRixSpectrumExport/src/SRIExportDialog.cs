/*
 * Dialog that lists the raw signals of the workspace recording and collects a window type and an
 * epoch duration for a spectrum export. OnLoad fills the window list, preselects an entry and
 * seeds the duration from the workspace epoch size. Selecting any signal enables the export
 * button. Clicking it runs every child Validating handler, and only if all pass does it show a
 * save-file dialog whose default name is the recording's subject ID.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using BraneRix.ComponentModel;
using BraneRix.SignalProcessing.Windowing;

namespace BraneRix.SpectrumExport
{
    public class SRIExportDialog : Form 
    {
        /// <summary>
        /// Source of the epoch size, the signal list and the subject ID, read on load and again on
        /// export.
        /// </summary>
        private IWorkspace _workspace; 

        private IContainer components;
        private Button button1;
        private Label label1;
        private Label label2;
        private TextBox textBoxEpochDuration;
        private ComboBox comboBoxWindowType;
        private Label label3;
        private ListView listViewSignals;
        private ColumnHeader columnTitle;
        private ColumnHeader columnSource;
        private ColumnHeader columnUnits;
        private ColumnHeader columnChannel;
        private Button buttonExecute;
        private ErrorProvider errorProvider1;

        public SRIExportDialog(IWorkspace workspace)
        {
            _workspace = workspace;
            
            InitializeComponent();
        }

        private void OnLoad(object sender, EventArgs e)
        {
            comboBoxWindowType.Items.Add(WindowType.Hamming);
            comboBoxWindowType.Items.Add(WindowType.Hanning);
            comboBoxWindowType.Items.Add(WindowType.Blackman);
            comboBoxWindowType.Items.Add(WindowType.Rectangular);
            // Index 2 is the third item added, Blackman.
            comboBoxWindowType.SelectedIndex = 2;

            // Starts from the workspace epoch length; for example, a 30-second epoch shows 30.
            textBoxEpochDuration.Text = _workspace.EpochSize.TotalSeconds.ToString();

            //
            // Add Sensor Signals
            //
            foreach (ISignal signal in _workspace.Recording.Signals)
            {
                // Only signals whose source type is Raw are listed; all others are skipped.
                if (signal.Info.SourceType == SourceType.Raw)
                {
                    ListViewItem item = new ListViewItem(signal.Info.Label);
                    item.SubItems.Add(signal.Info.Type.ToString());
                    item.SubItems.Add(signal.Info.Unit);
                    item.SubItems.Add(signal.Info.ChannelNumber.ToString());
                    // The row keeps the signal object, so a selected row can be traced back to its
                    // signal.
                    item.Tag = signal;

                    listViewSignals.Items.Add(item);
                }
            }
        }

        private void OnItemSelected(object sender, EventArgs e)
        {
            // The button follows the selection: enabled while one or more rows are selected and
            // disabled when none are.
            buttonExecute.Enabled = listViewSignals.SelectedItems.Count > 0;
        }

        private void OnExportClick(object sender, EventArgs e)
        {
            // ValidateChildren runs ValidateEpochDuration, and a bad duration stops the save
            // dialog from opening. The Cancel button has CausesValidation turned off, so it can
            // close the form without passing validation.
            if (ValidateChildren())
            {
                SaveFileDialog dialog = new SaveFileDialog();
                try
                {
                    dialog.Filter = Strings.SRIFileFilter;
                    dialog.DefaultExt = Strings.SRIExt;

                    // The default file name is the subject ID, and DefaultExt supplies the
                    // extension.
                    dialog.FileName = _workspace.Recording.Info.SubjectInfo.ID;

                    dialog.ShowDialog(this);
                }
                finally
                {
                    // Disposed in finally so the dialog is released even if showing it throws.
                    dialog.Dispose();
                }
            }
        }

        /// <summary>
        /// Uses the same accepted range as the wizard page: above 0 and at most 600 seconds.
        /// </summary>
        private void ValidateEpochDuration(object sender, CancelEventArgs e)
        {
            double value;
            if (!Utilities.TryParseInvariant(textBoxEpochDuration.Text, out value))
            {
                errorProvider1.SetError(textBoxEpochDuration, Strings.InvalidEpochDuration);
                e.Cancel = true;
            }
            else if (value <= 0 || value > 600)
            {
                errorProvider1.SetError(textBoxEpochDuration, Strings.OutOfRangeEpochDuration);
                e.Cancel = true;
            }
            else
            {
                errorProvider1.Clear();
                e.Cancel = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer Generated Code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.button1 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxEpochDuration = new System.Windows.Forms.TextBox();
            this.comboBoxWindowType = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.listViewSignals = new System.Windows.Forms.ListView();
            this.columnTitle = new System.Windows.Forms.ColumnHeader();
            this.columnSource = new System.Windows.Forms.ColumnHeader();
            this.columnUnits = new System.Windows.Forms.ColumnHeader();
            this.columnChannel = new System.Windows.Forms.ColumnHeader();
            this.buttonExecute = new System.Windows.Forms.Button();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.CausesValidation = false;
            this.button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button1.Location = new System.Drawing.Point(304, 321);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 0;
            this.button1.Text = "Cancel";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(28, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(81, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Window Type:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(25, 47);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(84, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Epoch Duration:";
            // 
            // textBoxEpochDuration
            // 
            this.textBoxEpochDuration.Location = new System.Drawing.Point(115, 44);
            this.textBoxEpochDuration.Name = "textBoxEpochDuration";
            this.textBoxEpochDuration.Size = new System.Drawing.Size(47, 20);
            this.textBoxEpochDuration.TabIndex = 5;
            this.textBoxEpochDuration.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textBoxEpochDuration.Validating += new System.ComponentModel.CancelEventHandler(this.ValidateEpochDuration);
            // 
            // comboBoxWindowType
            // 
            this.comboBoxWindowType.FormattingEnabled = true;
            this.comboBoxWindowType.Location = new System.Drawing.Point(115, 17);
            this.comboBoxWindowType.Name = "comboBoxWindowType";
            this.comboBoxWindowType.Size = new System.Drawing.Size(121, 21);
            this.comboBoxWindowType.TabIndex = 6;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(168, 47);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(47, 13);
            this.label3.TabIndex = 7;
            this.label3.Text = "seconds";
            // 
            // listViewSignals
            // 
            this.listViewSignals.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewSignals.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnTitle,
            this.columnSource,
            this.columnUnits,
            this.columnChannel});
            this.listViewSignals.Location = new System.Drawing.Point(13, 78);
            this.listViewSignals.Name = "listViewSignals";
            this.listViewSignals.Size = new System.Drawing.Size(366, 191);
            this.listViewSignals.TabIndex = 8;
            this.listViewSignals.UseCompatibleStateImageBehavior = false;
            this.listViewSignals.View = System.Windows.Forms.View.Details;
            this.listViewSignals.SelectedIndexChanged += new System.EventHandler(this.OnItemSelected);
            // 
            // columnTitle
            // 
            this.columnTitle.Text = "Title";
            this.columnTitle.Width = 112;
            // 
            // columnSource
            // 
            this.columnSource.Text = "Type";
            this.columnSource.Width = 121;
            // 
            // columnUnits
            // 
            this.columnUnits.Text = "Units";
            this.columnUnits.Width = 43;
            // 
            // columnChannel
            // 
            this.columnChannel.Text = "Channel";
            this.columnChannel.Width = 67;
            // 
            // buttonExecute
            // 
            this.buttonExecute.Enabled = false;
            this.buttonExecute.Location = new System.Drawing.Point(229, 275);
            this.buttonExecute.Name = "buttonExecute";
            this.buttonExecute.Size = new System.Drawing.Size(150, 23);
            this.buttonExecute.TabIndex = 9;
            this.buttonExecute.Text = "Export Selected...";
            this.buttonExecute.UseVisualStyleBackColor = true;
            this.buttonExecute.Click += new System.EventHandler(this.OnExportClick);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // SRIExportDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button1;
            this.ClientSize = new System.Drawing.Size(391, 356);
            this.Controls.Add(this.buttonExecute);
            this.Controls.Add(this.listViewSignals);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.comboBoxWindowType);
            this.Controls.Add(this.textBoxEpochDuration);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SRIExportDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Export Spectrum";
            this.Load += new System.EventHandler(this.OnLoad);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
