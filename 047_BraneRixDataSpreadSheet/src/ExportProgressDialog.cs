/*
 * Runs a sheet export on a BackgroundWorker while a marquee dialog is shown. Load first checks
 * spreadsheet-type targets for their column count and may close without exporting; otherwise the
 * worker calls DataSheet.Export off the UI thread, and its completion handler reports any error
 * and closes the dialog. The Cancel button only raises the Cancel event, so stopping the export is
 * left to its subscribers.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Lorvitor.SystemUI;
using BraneRix.DataSpreadSheet.Resources;

namespace BraneRix.DataSpreadSheet
{
    /// <summary>
    /// Displays progress to the user for export operation. Also allows the user to cancel the operation safely.
    /// </summary>
    public partial class ExportProgressDialog : Form
    {
        #region Private Fields

        string _exportFileName;
        DataSheet _sheet;

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ExportProgressDialog"/> class.
        /// </summary>
        /// <param name="exportFileName">Export File Name.</param>
        /// <param name="sheet">Sheet to export.</param>
        public ExportProgressDialog(string exportFileName, DataSheet sheet)
        {
            // Fields are set before SetLabel, which reads the file name.
            _exportFileName = exportFileName;
            _sheet = sheet;

            InitializeComponent();
            SetLabel();
        }

        #endregion Public Constructors

        #region Public Events

        /// <summary>
        /// This event gets fired when the cancel button occurs.
        /// </summary>
        public event EventHandler Cancel;

        #endregion Public Events

        #region Private Methods

        private void SetLabel()
        {
            // Only the file-name part of the path is shown, so a full path ending in run.xlsx
            // displays as run.xlsx.
            _exportingLabel.Text = string.Format(Strings.Exporting, Path.GetFileName(_exportFileName));
        }

        private void _cancelButton_Click(object sender, EventArgs e)
        {
            if (Cancel != null)
            {
                Cancel(this, EventArgs.Empty);
            }            
        }

        private void _exportWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            if (_sheet != null)
            {
                // Any exception thrown here is caught by the worker and arrives in e.Error in the
                // completion handler.
                _sheet.Export(_exportFileName);
            }
        }

        private void _exportWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                MessageBoxEx.Show(this, e.Error.Message, Strings.ExportWarning, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // The result is Cancel whether the export failed or succeeded.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void ExportProgressDialog_Load(object sender, EventArgs e)
        {
            var ext = Path.GetExtension(_exportFileName).ToLower();
            // Contains("xls") matches .xls, .xlsx and similar extensions; the warning appears only
            // for 256 or more columns, and the export still starts if the user picks OK.
            if(_sheet != null && ext.Contains("xls") && _sheet.GetColumnCount() > 255 && MessageBoxEx.Show(this, Strings.NumberOfColumnsExceed256, Strings.ExportWarning, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
            {
                Close();
                return;
            }

            _exportWorker.RunWorkerAsync();
        }
        #endregion Private Methods  
    }
}
