/*
 * Shows a dialog with a marquee progress bar while the given sheet exports to a file on a
 * background thread. Loading the form starts the BackgroundWorker. Its DoWork calls
 * MarkerGridSheet.Export, and its completion handler shows any error and then closes the form.
 * Clicking Cancel only raises the public Cancel event for subscribers.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Lorvitor.SystemUI;

using BraneRix.MarkerGridSheet.Resources;

namespace BraneRix.MarkerGridSheet {
    public class ExportProgressDialog : Form {
        #region · Fields ·

        /// <summary>
        /// Full export path: its file name part is shown in the label and the whole path is passed
        /// to Export.
        /// </summary>
        private readonly string _exportFileName;
        private readonly MarkerGridSheet _sheet;

        private IContainer components;
        private ProgressBar _progressBar;
        private Label _exportingLabel;
        private Button _cancelButton;
        private BackgroundWorker _exportWorker;

        #endregion
        #region · Constructor ·
        public ExportProgressDialog(string exportFileName, MarkerGridSheet sheet) {
            _exportFileName = exportFileName;
            _sheet = sheet;

            // InitializeComponent must run before SetLabel, because the label control is created
            // there.
            InitializeComponent();
            SetLabel();
        }

        #endregion
        #region · Event handling ·

        public event EventHandler Cancel;
        private void SetLabel() {
            // Strings.Exporting is used as a format string whose {0} gets the bare file name, so
            // for example a path ending in "\out\grid.csv" is shown as "grid.csv".
            _exportingLabel.Text = string.Format(Strings.Exporting, Path.GetFileName(_exportFileName));
        }
        #endregion
        #region · Control Event Handling ·
        private void _cancelButton_Click(object sender, EventArgs e) {
            // Without subscribers the click raises nothing, though the button itself still carries
            // DialogResult.Cancel.
            if (null != Cancel) {
                Cancel(this, EventArgs.Empty);
            }
        }

        private void _exportWorker_DoWork(object sender, DoWorkEventArgs e) {
            // With a null sheet DoWork does nothing, so the worker completes at once without error
            // and the dialog closes.
            if (null != _sheet) {
                _sheet.Export(_exportFileName);
            }
        }

        private void _exportWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            // The dialog always closes with Cancel, so DialogResult does not indicate whether the
            // export succeeded; a failed export is reported first.
            if (e.Error != null) {
                MessageBoxEx.Show(this, e.Error.Message, Strings.ExportGridData, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void ExportProgressDialog_Load (object sender, EventArgs e) {
            // Starting the worker from Load means it runs only once the dialog is being shown, and
            // RunWorkerCompleted is raised back on the UI thread, where calling Close is allowed.
            _exportWorker.RunWorkerAsync();
        }
        #endregion
        #region · Designer ·

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The bar uses marquee style because the worker reports no progress, and ControlBox is
        /// off, so the dialog has no title-bar close box.
        /// </summary>
        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ExportProgressDialog));
            this._progressBar = new ProgressBar();
            this._exportingLabel = new Label();
            this._cancelButton = new Button();
            this._exportWorker = new BackgroundWorker();
            this.SuspendLayout();
            // 
            // _progressBar
            // 
            resources.ApplyResources(this._progressBar, "_progressBar");
            this._progressBar.Name = "_progressBar";
            this._progressBar.Style = ProgressBarStyle.Marquee;
            // 
            // _exportingLabel
            // 
            resources.ApplyResources(this._exportingLabel, "_exportingLabel");
            this._exportingLabel.Name = "_exportingLabel";
            // 
            // _cancelButton
            // 
            resources.ApplyResources(this._cancelButton, "_cancelButton");
            this._cancelButton.DialogResult = DialogResult.Cancel;
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.UseVisualStyleBackColor = true;
            this._cancelButton.Click += new EventHandler(this._cancelButton_Click);
            // 
            // _exportWorker
            // 
            this._exportWorker.DoWork += new DoWorkEventHandler(this._exportWorker_DoWork);
            this._exportWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this._exportWorker_RunWorkerCompleted);
            // 
            // ExportProgressDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this._cancelButton;
            this.ControlBox = false;
            this.Controls.Add(this._cancelButton);
            this.Controls.Add(this._exportingLabel);
            this.Controls.Add(this._progressBar);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportProgressDialog";
            this.ShowInTaskbar = false;
            this.Load += new EventHandler(this.ExportProgressDialog_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
