/*
 * Generates a report on a worker thread and covers the editor with a grey progress overlay until
 * it finishes. The worker calls the sheet's Run to produce the document bytes. It hands the bytes,
 * or the exception it caught, to SetReportDocument on the UI thread through BeginInvoke. On
 * success the bytes are loaded with AddBinaryText and the overlay is removed. On failure a warning
 * is shown, and the overlay stays visible with a retry button that asks the sheet to regenerate.
 * The thread field is non-null only while a run is pending, and the spinner field is non-null only
 * while the spinner is shown; StartProgress and StopProgress keep both in step.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

using log4net;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUI;
using BraneRix.TXReportingSheets.Charts;
using BraneRix.UI.Forms;

namespace BraneRix.TXReportingSheets
{
    public class WordReportEditorControl1 : WordReportEditorControl, ILoadLogger
    {
        // Logging
        private static readonly ILog _logger = LogManager.GetLogger(typeof(WordReportEditorControl1));

        /// <summary>
        /// Set when a run starts and cleared by SetReportDocument or Dispose; while it is set,
        /// GenerateReportInBackground does nothing.
        /// </summary>
        private Thread _generateReportThread;
        /// <summary>
        /// Non-null exactly while the spinner runs; SheetActivated reads null as "generation
        /// finished" and hides the overlay.
        /// </summary>
        private LightIndefiniteProgress _progress;
        private readonly Panel _progressPanel;
        private readonly Label _progressLabel = new Label();
        private readonly Button _retryButton = new Button();

        /// <summary>
        /// The retry button is created before the panel, but it is hidden at first. The panel is
        /// then brought to front, so it covers the editor until StopProgress hides it.
        /// </summary>
        internal WordReportEditorControl1(TXCharts charts)
        {
            Initialize(charts);

            // Retry button
            _retryButton.Font = new Font("Tahoma", 12f, FontStyle.Regular);
            _retryButton.Text = Strings.GenerateReportAgain;
            _retryButton.BackColor = Color.Transparent;
            _retryButton.FlatStyle = FlatStyle.Flat;
            _retryButton.AutoSize = true;
            _retryButton.Visible = false;
            _retryButton.Parent = this;
            _retryButton.Click += OnRetryButtonClick;
            _retryButton.BringToFront();
            // Centred using the sizes at construction time; the error path centres it again
            // because the control may have been resized by then.
            PositionRetryButton();

            // Progress panel
            _progressPanel = new Panel
            {
                Dock = DockStyle.Fill,
                BackColor = Color.LightGray,
                Parent = this
            };

            // Progress label
            _progressLabel.Text = Strings.GeneratingReport;
            _progressLabel.Visible = false;
            _progressLabel.Parent = _progressPanel;
            _progressLabel.AutoSize = true;
            _progressLabel.ForeColor = Color.Black;
            _progressLabel.Font = new Font("Tahoma", 12f);
            _progressLabel.BackColor = System.Drawing.SystemColors.AppWorkspace;

            _progressPanel.BringToFront();

            // The SystemColors value set above is overwritten with the panel's LightGray, so the
            // label blends into the overlay.
            _progressLabel.BackColor = _progressPanel.BackColor;
        }

        /// <summary>
        /// Calls made while a run is pending are ignored, so two generations never overlap.
        /// </summary>
        public void GenerateReportInBackground()
        {
            if (_generateReportThread == null)
            {
                StartProgress();
                _logger.Debug("Starting thread");
                // The worker's UI culture follows the application language, so strings built
                // during Run use it. As a background thread it does not keep the process alive.
                _generateReportThread = new Thread(OnGenerateReport) { CurrentUICulture = new CultureInfo(AppUtilities.GetLanguageID()), IsBackground = true, Priority = ThreadPriority.BelowNormal };
                _generateReportThread.Start();
            }
        }

        public override void SheetActivated()
        {
            base.SheetActivated();

            // If no longer generating the report
            if (_progress == null)
            {
                // The spinner may already be gone while the panel is still up; StopProgress hides
                // the panel in that case too.
                StopProgress();
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (_progress != null)
            {
                _progress.Stop();
                _progress.Dispose();
            }

            // The sheet is asked to cancel before the join. Join gives up after 3000 ms, and the
            // field is cleared whether or not the thread has ended.
            if (_generateReportThread != null)
            {
                // Cancel worker thread
                if (Sheet is TXReportEditorSheet sheet)
                    sheet.Cancel();

                _generateReportThread.Join(3000);
                _generateReportThread = null;
            }
        }

        public override void AddRichText(string rtf, bool replaceCurrentText, bool replaceImagesWithCharts, bool pasting)
        {
            // Any incoming rich text removes the overlay first, so loaded content is never hidden
            // behind it.
            StopProgress();

            base.AddRichText(rtf, replaceCurrentText, replaceImagesWithCharts, pasting);
        }

        protected override void UpdateEditMode()
        {
            base.UpdateEditMode();

            // The tab colour and group follow the edit mode: Edit gives the light tint and the
            // Template group, any other mode gives the darker tint and the Document group.
            bool isEditable = _textControl.EditMode == TXTextControl.EditMode.Edit;

            if (Sheet is TXReportEditorSheet sheet)
            {
                if (isEditable)
                {
                    sheet.SheetTabColor = Color.FromArgb(241, 248, 247);
                    sheet.SetGroupCategory((int)SheetGroupCategory.Template);
                }
                else
                {
                    sheet.SheetTabColor = Color.FromArgb(221, 218, 207);
                    sheet.SetGroupCategory((int)SheetGroupCategory.Document);
                }
            }
        }

        /// <summary>
        /// Runs on the worker thread. Every exception is caught, so the result always reaches the
        /// UI thread as a pair of exception and bytes.
        /// </summary>
        private void OnGenerateReport()
        {
            // Error state
            Exception exception = null;
            // An empty array rather than null, so the failure path still passes a non-null
            // document.
            byte[] generatedDoc = Array.Empty<byte>();

            // Name of report - for logging purposes
            string reportName = "";

            try
            {
                // Generate report from sheet
                TXReportEditorSheet sheet = (TXReportEditorSheet)Sheet;

                // The name is read before Run so that a failure log names the report; if the cast
                // above fails, the name stays empty.
                reportName = Sheet.Name;
                generatedDoc = sheet.Run();
            }
            catch (Exception e)
            {
                _logger.Error("Error while generating report " + reportName + "!", e);
                exception = e;
            }

            // Send report to main thread
            if (!Disposing && IsHandleCreated)
                BeginInvoke(new Action<Exception, byte[]>(SetReportDocument), exception, generatedDoc);
        }

        /// <summary>
        /// Runs on the UI thread through BeginInvoke. Clearing the thread field first lets a retry
        /// start a new run.
        /// </summary>
        private void SetReportDocument(Exception exception, byte[] generatedDoc)
        {
            // Controller done generating report
            _generateReportThread = null;

            // StopProgress hides the panel, so the panel is shown again afterwards to hold the
            // retry button over the editor.
            if (exception != null)
            {
                StopProgress();

                PositionRetryButton();

                // Show retry button
                _progressPanel.Visible = true;
                _retryButton.Visible = true;
                _retryButton.BringToFront();

                // Error - notify the user
                MessageBoxEx.Show(this, Strings.RetryReportGeneration, Strings.ErrorInCreatingReport, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                return;
            }

            try
            {
                // Get sheet
                TXReportEditorSheet sheet = (TXReportEditorSheet)Sheet;

                // Determine how we should view the report
                if (ReportEditMode == ReportEditMode.NotSet)
                {
                    if (sheet.Action == EditAction.Edit || sheet.Action == EditAction.Recreate)
                        ReportEditMode = ReportEditMode.EditTemplate;

                    if (sheet.Action == EditAction.View)
                        ReportEditMode = ReportEditMode.ViewReport;
                }

                // Fill word document (No fields in result, replace protection)
                AddBinaryText(generatedDoc, true, ReportEditMode == ReportEditMode.EditTemplate, false);
            }
            catch (Exception e)
            {
                _logger.Error("Error encountered loading report fields", e);
            }

            // Done (also catches exception thrown)
            StopProgress();
        }

        private void OnRetryButtonClick(object sender, EventArgs e)
        {
            // Only the button is hidden here; the progress overlay comes back only if the sheet's
            // Regenerate starts a new run.
            TXReportEditorSheet sheet = (TXReportEditorSheet)Sheet;
            _retryButton.Visible = false;
            sheet.Regenerate();
        }

        private void PositionRetryButton()
        {
            // Centres the button on the control. For example, a 400x300 control with a 120x30
            // button gives (140,135).
            _retryButton.Location = Point.Truncate(new PointF(-_retryButton.Width / 2f + Width / 2f, -_retryButton.Height / 2f + Height / 2f));
        }

        private void UpdateProgressLocation()
        {
            if (_progress == null)
                return;

            var cr = ClientRectangle;
            _progress.Size = new Size(40, 40);
            // The spinner is fixed at 40x40 and centred, then shifted right by the label font's
            // point size. For a 400x300 client area at (0,0) with 12pt text, that gives (192,130),
            // and the label sits 2px below it, starting at y=172.
            _progress.Location = new Point(cr.X + (int)_progressLabel.Font.SizeInPoints + (cr.Width - _progress.Width) / 2, cr.Y + (cr.Height - _progress.Height) / 2);
            _progressLabel.Location = new Point(_progress.Location.X + (_progress.Width - _progressLabel.Width) / 2, _progress.Location.Y + _progress.Height + 2);
            _progressLabel.Visible = true;
            _progressPanel.Visible = true;
            _progressLabel.BringToFront();
            _progressPanel.BringToFront();
        }

        public void StartProgress()
        {
            if (_progress == null)
            {
                // Guarded so that only one spinner exists. Positioning also makes the label and
                // panel visible.
                _progress = new LightIndefiniteProgress
                {
                    BackColor = System.Drawing.SystemColors.AppWorkspace
                };

                UpdateProgressLocation();

                _progress.Parent = this;
                _progress.BringToFront();
                _progress.Start();

                _progress.BackColor = _progressPanel.BackColor;
            }
        }

        /// <summary>
        /// The second block also hides the panel when no spinner exists, for example after the
        /// error path has shown it for the retry button.
        /// </summary>
        public void StopProgress()
        {
            if (_progress != null)
            {
                _progress.Stop();
                _progress.Dispose();
                _progress = null;
                _progressLabel.Visible = false;
                _progressPanel.Visible = false;
            }
            if (_progressPanel != null)
            {
                _progressLabel.Visible = false;
                _progressPanel.Visible = false;
            }
        }

        /// <summary>
        /// Member of ILoadLogger; its body is empty, so the action is discarded.
        /// </summary>
        public void LogAction(string action)
        {
        }

        protected override void SaveAs()
        {
            ShowSaveNameDialog();
        }

        /// <summary>
        /// On OK the template is renamed with the chosen name and category. If the dialog is closed
        /// any other way, the sheet is marked dirty instead.
        /// </summary>
        private void ShowSaveNameDialog()
        {
            var sheet = (TXReportEditorSheet)Sheet;
            using (var saveDialog = new EditReportNameDialog(sheet.Name, sheet.Category, ((AppSheet)sheet).Workspace.Application.ReportManager))
            {
                if (saveDialog.ShowDialog(this) == DialogResult.OK)
                {
                    sheet.RenameTemplate(saveDialog.ReportName, saveDialog.ReportCategory);
                    return;
                }
            }
            sheet.MarkDirty();
        }
    }
}
