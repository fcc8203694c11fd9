/*
 * Shows a recording's start date and subject name, a status drop-down and view/print report
 * buttons for the workspace assigned through the Workspace property. Assigning a workspace
 * subscribes to its loading and recording-info events, and both events refresh the label, the
 * title and the status drop-down. Both report buttons go through RunReport. It resolves a report
 * name from the recording type or the matching default study type, picks a report entry and opens
 * it in a report sheet. Printing builds the sheet without activating it, prints it through a
 * dialog and closes it from the SheetPrinted handler. In cloud mode the buttons and the drop-down
 * are hidden and the status is never synced.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using BraneRix.UI.Forms.Controls;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUI;
using Images = Lorvitor.CommonImages.Images;
using CommonStyles = Lorvitor.CommonStyles.Colors;

namespace BraneRix.PelmeRel
{
    using CommonStrings = Lorvitor.CommonStrings.Strings;
    public class RecordingInfoPanel : UserControl
    {
        private IWorkspace _workspace;
        /// <summary>
        /// Set while UpdateRecordingStatusComboBox changes SelectedIndex, so
        /// OnRecordingStatusSelectedIndexChanged does not write that value back into the recording.
        /// </summary>
        private bool _statusIsChanging;
        private bool inCloudMode;

        private IContainer components;
        private FlowLayoutPanel _recordingInfoFlowLayoutPanel;
        private Label _recordingDateLabel;
        private InfoPanel _infoPanel;
        private Panel _dateTimePanel;
        private FlowLayoutPanel flowLayoutPanel1;
        private LorvitorComboBox _recordingStatusComboBox;
        private LorvitorButton _viewReportButton;
        private FlowLayoutPanel flowLayoutPanel2;
        private LorvitorButton _printReportButton;

        public RecordingInfoPanel()
        {
            // Computed before InitializeCustomControls because that method reads it to hide the
            // report buttons and the status drop-down.
            inCloudMode = (int)Lorvitor.ComponentModel.Constants.Settings.CloudMode != 0;
            InitializeComponent();
            // Must follow InitializeComponent, since the controls are created there; these values
            // replace the designer's Color.Empty and literal-text settings.
            InitializeCustomControls();
        }

        private void InitializeCustomControls()
        {
            _recordingStatusComboBox.Caption = CommonStrings.Status;
            _recordingStatusComboBox.BorderColor = CommonStyles.Black.TenPercent;
            _recordingStatusComboBox.ForeColor = CommonStyles.Black.Text;
            _recordingStatusComboBox.BackColor = Color.White;
            _recordingStatusComboBox.ClickBorderColor = CommonStyles.Blue.Primary;
            _recordingStatusComboBox.ClickForeColor = CommonStyles.LorvitorBlue.Text;
            _recordingStatusComboBox.ClickBackColor = CommonStyles.Blue.TenPercent;
            _recordingStatusComboBox.HoverBorderColor = CommonStyles.Blue.FortyPercent;
            _recordingStatusComboBox.HoverForeColor = CommonStyles.LorvitorBlue.Text;
            _recordingStatusComboBox.HoverBackColor = CommonStyles.Blue.TenPercent;
            _recordingStatusComboBox.SelectedItemBackColor = CommonStyles.ComboBoxItemHoverBlue;
            _recordingStatusComboBox.SelectedItemForeColor = Color.White;
            _recordingStatusComboBox.Caption = CommonStrings.Status;
            _recordingStatusComboBox.MinimumSize = new Size(136, 26);
            // The item index is cast to and from the recording status enum, so these six entries
            // must stay in the enum's numeric order.
            _recordingStatusComboBox.Items.AddRange(new object[] { CommonStrings.New, CommonStrings.Invalid, CommonStrings.Scored, CommonStrings.Reviewed, CommonStrings.Interpreted, CommonStrings.Done });

			_printReportButton.BorderColor = CommonStyles.Black.TenPercent;
            _printReportButton.ForeColor = CommonStyles.Black.Text;
            _printReportButton.BackColor = Color.White;
            _printReportButton.ClickBorderColor = CommonStyles.Blue.Primary;
            _printReportButton.ClickForeColor = CommonStyles.LorvitorBlue.Text;
            _printReportButton.ClickBackColor = CommonStyles.Blue.TenPercent;
            _printReportButton.HoverBorderColor = CommonStyles.Blue.FortyPercent;
            _printReportButton.HoverForeColor = CommonStyles.LorvitorBlue.Text;
            _printReportButton.HoverBackColor = CommonStyles.Blue.TenPercent;
            _printReportButton.Image = Images.Print;
            _printReportButton.Text = CommonStrings.PrintReport;

            _viewReportButton.BorderColor = CommonStyles.Black.TenPercent;
            _viewReportButton.ForeColor = CommonStyles.Black.Text;
            _viewReportButton.BackColor = Color.White;
            _viewReportButton.ClickBorderColor = CommonStyles.Blue.Primary;
            _viewReportButton.ClickForeColor = CommonStyles.LorvitorBlue.Text;
            _viewReportButton.ClickBackColor = CommonStyles.Blue.TenPercent;
            _viewReportButton.HoverBorderColor = CommonStyles.Blue.FortyPercent;
            _viewReportButton.HoverForeColor = CommonStyles.LorvitorBlue.Text;
            _viewReportButton.HoverBackColor = CommonStyles.Blue.TenPercent;
            _viewReportButton.Image = Images.Document;
            _viewReportButton.Text = CommonStrings.ViewReport;

            if (inCloudMode)
            {
                _viewReportButton.Visible = false;
                _printReportButton.Visible = false;
                _recordingStatusComboBox.Visible = false;
            }
            // Limits the title to the panel's inner width; for example, a width of 236 with 10
            // pixels of padding on each side gives 216.
            _infoPanel.MaxTitleWidth = _infoPanel.Width - _infoPanel.Padding.Left - _infoPanel.Padding.Right;
        }

        public IWorkspace Workspace
        {
            get
            {
                return _workspace;
            }
            // Detaches the handlers from the previous workspace first, so it no longer drives this
            // panel. A loaded workspace is shown at once and its InfoChanged is hooked here.
            // LoadingFinished is always hooked so that a later load refreshes the panel too.
            set
            {
                if (_workspace != null)
                {
                    _workspace.LoadingFinished -= OnWorkspaceLoadingFinished;
                    if (_workspace.Recording != null)
                    {
                        _workspace.Recording.Info.InfoChanged -= OnRecordingInfoChanged;
                    }
                }
                _workspace = value;
                if (_workspace != null)
                {
                    if (_workspace.IsLoaded) 
                    {
                        UpdateFields();
                        _workspace.Recording.Info.InfoChanged += OnRecordingInfoChanged;
                    }
                    _workspace.LoadingFinished += OnWorkspaceLoadingFinished;
                }
               
                // Runs even when value is null. The drop-down method then returns early and leaves
                // the previous selection in place.
                UpdateRecordingStatusComboBox();
            }
        }
        public LorvitorStartPageSheet Sheet { get; set; }

        private void OnWorkspaceLoadingFinished(object sender, RecordingArgs e)
        {
            UpdateFields();
            UpdateRecordingStatusComboBox();
            // InfoChanged is hooked only after loading, because Recording is dereferenced here.
            _workspace.Recording.Info.InfoChanged += OnRecordingInfoChanged;
        }

        private void OnRecordingInfoChanged(object sender, EventArgs e)
        {
            // The event may come from another thread. Invoke re-enters this method synchronously
            // on the control's UI thread before any control is touched.
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(OnRecordingInfoChanged), new object[] { sender, e });
            }
            else
            {
                UpdateFields();
                UpdateRecordingStatusComboBox();
            }
        }

        private void UpdateFields()
        {
            // Does nothing while there is no start date, so the label and title keep their
            // previous text.
            if (_workspace?.Recording?.Info?.RecordingStart != null)
            {
                _recordingDateLabel.Text = _workspace.Recording.Info.RecordingStart.Value.ToLongDateString();
                // Falls back to the generic recording caption when the subject or its full name is
                // null or empty.
                _infoPanel.Title = String.IsNullOrEmpty(_workspace.Recording.Info.SubjectInfo?.FullName) ? 
                    CommonStrings.Recording : _workspace.Recording.Info.SubjectInfo.FullName;
            }
        }

        private void UpdateRecordingStatusComboBox() 
        {
            // Skipped in cloud mode because the drop-down is hidden there.
            if (_workspace?.Recording?.Info == null || inCloudMode)
                return;
            var status = _workspace.Recording.Info.Status;
            _statusIsChanging = true;
            // For example, a status whose numeric value is 2 selects the third item, Scored.
            _recordingStatusComboBox.SelectedIndex = (int)_workspace.Recording.Info.Status;
            _recordingStatusComboBox.Invalidate();
            _statusIsChanging = false;
        }

        /// <summary>
        /// Ignores changes made by UpdateRecordingStatusComboBox. Only a user selection is stored,
        /// as the status whose numeric value is the selected index.
        /// </summary>
        private void OnRecordingStatusSelectedIndexChanged(Object sender, EventArgs e)
        {
            if(!_statusIsChanging)
                _workspace.Recording.Info.Status = (Lorvitor.ComponentModel.Status.RecordingStatus)_recordingStatusComboBox.SelectedIndex;
        }

        private void OnViewReportLinkClick(object sender, EventArgs e)
        {
            // The workspace's active period is passed on. A null period still goes through report
            // lookup, but RunReport then returns null.
            ViewReport(_workspace.Periods.Active);
        }

        private void OnPrintReportLinkClick(object sender, EventArgs e)
        {
            PrintReport(_workspace.Periods.Active);
        }

        /// <summary>
        /// Shows the report for the specified recording period
        /// </summary>
        private void ViewReport(RecordingPeriod recordingPeriod)
        {
            RunReport(true, recordingPeriod);
        }

        /// <summary>
        /// Executes the report of the recording's type for the specified period
        /// </summary>
        private ISheet RunReport(bool activate, RecordingPeriod period)
        {
            // The recording's own type takes priority over the default study type. If neither is
            // found, the name stays the empty string.
            var report = "";
            var recordingType = GetRecordingType();
            if (recordingType != null)
            {
                report = recordingType.ReportName;
            }
            else
            {
                var defaultRecordingType = GetDefaultRecordingType();
                if (defaultRecordingType != null)
                {
                    report = defaultRecordingType.Report;
                }
            }
            return RunReport(report, activate, period);
        }

        /// <summary>
        /// Resolves reportName through the report manager. Several matches let the user choose in a
        /// dialog, and cancelling returns null. One match is used directly, and no match shows a
        /// message box and returns null. A sheet is built only with a template, a non-null period,
        /// a loaded workspace and the report editor sheet plugin. It is then set to print the
        /// template for the period, and it is added and activated only when activate is true.
        /// </summary>
        private ISheet RunReport(string reportName, bool activate, RecordingPeriod period)
        {
            IReportDescription selectedReportDescription = null;

            var reportEntries = _workspace.Application.ReportManager.FindReportEntries(reportName);
            if (reportEntries.Count > 1)
            {
                using (var dialog = new SelectReportToRunDialog(reportEntries))
                {
                    dialog.ShowDialog();
                    if (dialog.DialogResult == DialogResult.OK && dialog.SelectedReport != null)
                        selectedReportDescription = _workspace.Application.ReportManager.
                            GetReportTemplate(dialog.SelectedReport);
                    else
                        return null;
                }
            }
            else if (reportEntries.Count == 1)
            {
                selectedReportDescription = _workspace.Application.ReportManager.
                    GetReportTemplate(reportEntries.Single());
            }
            else
            {
                MessageBoxEx.Show(string.Format(Lorvitor.CommonStrings.Strings.NoReportExists, reportName), Lorvitor.CommonStrings.Strings.ReportNotFound,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return null;
            }

            // When a template is found but any later condition fails, the result is null, and no
            // message is shown.
            if (selectedReportDescription != null && period != null)
            {
                if (_workspace.IsLoaded)
                {
                    var plugin = _workspace.Application.SheetPlugins.FindSheet("BraneRix.TXReportEditorSheet");
                    if (plugin != null)
                    {
                        var sheet = plugin.CreateSheet(_workspace);
                        // CreateUI is called before the report properties are assigned.
                        sheet.CreateUI();
                        var reportSheet = sheet as IReportSheet;
                        if (sheet != null)
                        {
                            reportSheet.Action = EditAction.Print;
                            reportSheet.ReportDescription = selectedReportDescription;
                            reportSheet.RecordingPeriod = period;
                            // ViewReport passes true so the sheet appears in the workspace.
                            // PrintReport passes false and only uses the returned sheet.
                            if (activate)
                                _workspace.Sheets.Add(sheet, true);

                            return sheet;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Runs the report and sends it to the printer
        /// </summary>
        private void PrintReport(RecordingPeriod recordingPeriod)
        {
            // Proceeds only when RunReport returned a sheet that also implements IReportSheet.
            var reportSheet = RunReport(false, recordingPeriod) as IReportSheet;
            if (reportSheet != null)
            {
                using (var reportDialog = new RunReportDialog())
                {
                    reportDialog.ReportSheet = reportSheet;
                    // Start is called before the modal dialog is shown, and ReportContent is read
                    // after the dialog closes.
                    reportDialog.Start();
                    reportDialog.ShowDialog();

                    try
                    {
                        // Subscribed before Print so that OnReportSheetPrinted sees the
                        // SheetPrinted event raised for this print.
                        reportSheet.SheetPrinted += OnReportSheetPrinted;
                        reportSheet.Print(reportDialog.ReportContent);
                    }
                    catch
                    {
                    }
                }
            }
        }
        /// <summary>
        /// Detaches itself so it runs once per printed sheet. It then blocks the calling thread for
        /// five seconds before closing the sheet in the workspace.
        /// </summary>
        private void OnReportSheetPrinted(object sender, EventArgs e)
        {
            var printableSheet = sender as IPrintableSheet;
            if (printableSheet == null)
                return;

            printableSheet.SheetPrinted -= OnReportSheetPrinted;
            System.Threading.Thread.Sleep(5000);
            _workspace.Sheets.Close(printableSheet as ISheet);
        }

        private RecordingType GetRecordingType()
        {
            // Reads the type straight from the recording info. RunReport calls it first and falls
            // back to the default study type only when this returns null.
            return _workspace.Recording.Info.RecordingType;
        }

        private StudyTypeAndDefaults GetDefaultRecordingType()
        {
            // Returns the first configured study type whose name matches the recording's study
            // type, ignoring case, or null when none match.
            return _workspace.Application.Settings.StudyTypes.FirstOrDefault(
                studyType => String.Equals(studyType.StudyType, _workspace.Recording.Info.StudyType, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Disposes the components container when present, then lets the base class dispose the
        /// child controls.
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
        /// The info panel fills the control at 236 by 204. The top-down flow panel sits at y=32
        /// over it and stacks the date, the row of report buttons, an empty flow panel and the
        /// status drop-down.
        /// </summary>
        private void InitializeComponent()
        {
            _recordingInfoFlowLayoutPanel = new FlowLayoutPanel();
            _dateTimePanel = new Panel();
            _recordingDateLabel = new Label();
            flowLayoutPanel2 = new FlowLayoutPanel();
            flowLayoutPanel1 = new FlowLayoutPanel();
            _viewReportButton = new LorvitorButton();
            _printReportButton = new LorvitorButton();
            _recordingStatusComboBox = new LorvitorComboBox();
            _infoPanel = new InfoPanel();
            _recordingInfoFlowLayoutPanel.SuspendLayout();
            _dateTimePanel.SuspendLayout();
            flowLayoutPanel2.SuspendLayout();
            SuspendLayout();

            // _recordingInfoFlowLayoutPanel
            _recordingInfoFlowLayoutPanel.AutoSize = true;
            _recordingInfoFlowLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _recordingInfoFlowLayoutPanel.Controls.Add(_dateTimePanel);
            _recordingInfoFlowLayoutPanel.Controls.Add(flowLayoutPanel2);
            _recordingInfoFlowLayoutPanel.Controls.Add(flowLayoutPanel1);
            _recordingInfoFlowLayoutPanel.Controls.Add(_recordingStatusComboBox);
            _recordingInfoFlowLayoutPanel.FlowDirection = FlowDirection.TopDown;
            _recordingInfoFlowLayoutPanel.Location = new Point(0, 32);
            _recordingInfoFlowLayoutPanel.MinimumSize = new Size(236, 172);
            _recordingInfoFlowLayoutPanel.Name = "_recordingInfoFlowLayoutPanel";
            _recordingInfoFlowLayoutPanel.Size = new Size(236, 172);
            _recordingInfoFlowLayoutPanel.TabIndex = 1;

            // _dateTimePanel
            _dateTimePanel.Controls.Add(_recordingDateLabel);
            _dateTimePanel.Font = new Font("Tahoma", 12F, FontStyle.Regular, GraphicsUnit.Pixel, 0);
            _dateTimePanel.Location = new Point(3, 0);
            _dateTimePanel.Margin = new Padding(3, 0, 0, 0);
            _dateTimePanel.Name = "_dateTimePanel";
            _dateTimePanel.Size = new Size(227, 28);
            _dateTimePanel.TabIndex = 6;

            // _recordingDateLabel
            _recordingDateLabel.AutoSize = true;
            _recordingDateLabel.Location = new Point(0, 0);
            _recordingDateLabel.Margin = new Padding(0);
            _recordingDateLabel.Name = "_recordingDateLabel";
            _recordingDateLabel.Size = new Size(33, 14);
            _recordingDateLabel.TabIndex = 0;
            _recordingDateLabel.Text = "Date";

            // flowLayoutPanel2
            flowLayoutPanel2.AutoSize = true;
            flowLayoutPanel2.Controls.Add(_viewReportButton);
            flowLayoutPanel2.Controls.Add(_printReportButton);
            flowLayoutPanel2.Dock = DockStyle.Left;
            flowLayoutPanel2.Location = new Point(0, 28);
            flowLayoutPanel2.Margin = new Padding(0);
            flowLayoutPanel2.Name = "flowLayoutPanel2";
            flowLayoutPanel2.Size = new Size(208, 34);
            flowLayoutPanel2.TabIndex = 12;
            flowLayoutPanel2.WrapContents = false;

            // flowLayoutPanel1
            flowLayoutPanel1.AutoSize = true;
            flowLayoutPanel1.Location = new Point(0, 62);
            flowLayoutPanel1.Margin = new Padding(0);
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            flowLayoutPanel1.Size = new Size(0, 0);
            flowLayoutPanel1.TabIndex = 11;

            // _viewReportButton
            _viewReportButton.AutoSize = true;
            _viewReportButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _viewReportButton.BorderColor = Color.LightGray;
            _viewReportButton.BorderWidth = 1F;
            _viewReportButton.ClickBackColor = Color.Empty;
            _viewReportButton.ClickBorderColor = Color.Empty;
            _viewReportButton.ClickForeColor = Color.Empty;
            _viewReportButton.CornerRadius = 4;
            _viewReportButton.Font = new Font("Tahoma", 12F, FontStyle.Regular, GraphicsUnit.Pixel, 0);
            _viewReportButton.HoverBackColor = Color.Empty;
            _viewReportButton.HoverBorderColor = Color.Empty;
            _viewReportButton.HoverForeColor = Color.Empty;
            _viewReportButton.ImageAlign = ContentAlignment.MiddleLeft;
            _viewReportButton.ImageHeight = 0;
            _viewReportButton.ImageTextPadding = 1;
            _viewReportButton.ImageWidth = 0;
            _viewReportButton.Location = new Point(4, 4);
            _viewReportButton.Margin = new Padding(4);
            _viewReportButton.MinimumSize = new Size(96, 26);
            _viewReportButton.Name = "_viewReportButton";
            _viewReportButton.Padding = new Padding(3, 0, 3, 0);
            _viewReportButton.Size = new Size(96, 26);
            _viewReportButton.TabIndex = 12;
            _viewReportButton.Text = "View Report";
            _viewReportButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            _viewReportButton.UseVisualStyleBackColor = false;
            _viewReportButton.Click += OnViewReportLinkClick;

            // _printReportButton
            _printReportButton.AutoSize = true;
            _printReportButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _printReportButton.BorderColor = Color.Silver;
            _printReportButton.BorderWidth = 1F;
            _printReportButton.ClickBackColor = Color.Empty;
            _printReportButton.ClickBorderColor = Color.Empty;
            _printReportButton.ClickForeColor = Color.Empty;
            _printReportButton.CornerRadius = 4;
            _printReportButton.Font = new Font("Tahoma", 12F, FontStyle.Regular, GraphicsUnit.Pixel, 0);
            _printReportButton.HoverBackColor = Color.Empty;
            _printReportButton.HoverBorderColor = Color.Empty;
            _printReportButton.HoverForeColor = Color.Empty;
            _printReportButton.ImageAlign = ContentAlignment.MiddleLeft;
            _printReportButton.ImageHeight = 0;
            _printReportButton.ImageTextPadding = 1;
            _printReportButton.ImageWidth = 0;
            _printReportButton.Location = new Point(108, 4);
            _printReportButton.Margin = new Padding(4);
            _printReportButton.MinimumSize = new Size(96, 26);
            _printReportButton.Name = "_printReportButton";
            _printReportButton.Padding = new Padding(3, 0, 3, 0);
            _printReportButton.Size = new Size(96, 26);
            _printReportButton.TabIndex = 13;
            _printReportButton.Text = "Print Report";
            _printReportButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            _printReportButton.UseVisualStyleBackColor = true;
            _printReportButton.Click += OnPrintReportLinkClick;

            // _recordingStatusComboBox
            _recordingStatusComboBox.BorderColor = SystemColors.ActiveBorder;
            _recordingStatusComboBox.BorderWidth = 1F;
            _recordingStatusComboBox.Caption = "Status";
            _recordingStatusComboBox.ChevronHeight = 5;
            _recordingStatusComboBox.ChevronWidth = 8;
            _recordingStatusComboBox.ClickBackColor = Color.Empty;
            _recordingStatusComboBox.ClickBorderColor = Color.Empty;
            _recordingStatusComboBox.ClickForeColor = Color.Empty;
            _recordingStatusComboBox.CornerRadius = 4;
            _recordingStatusComboBox.DrawMode = DrawMode.OwnerDrawFixed;
            _recordingStatusComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            _recordingStatusComboBox.FlatStyle = FlatStyle.System;
            _recordingStatusComboBox.Font = new Font("Tahoma", 12F, FontStyle.Regular, GraphicsUnit.Pixel, 0);
            _recordingStatusComboBox.FormattingEnabled = true;
            _recordingStatusComboBox.HoverBackColor = Color.Empty;
            _recordingStatusComboBox.HoverBorderColor = Color.Empty;
            _recordingStatusComboBox.HoverForeColor = Color.Empty;
            _recordingStatusComboBox.Location = new Point(4, 66);
            _recordingStatusComboBox.Margin = new Padding(4, 4, 4, 0);
            _recordingStatusComboBox.MinimumSize = new Size(136, 0);
            _recordingStatusComboBox.Name = "_recordingStatusComboBox";
            _recordingStatusComboBox.SelectedItemBackColor = Color.Empty;
            _recordingStatusComboBox.SelectedItemForeColor = Color.Empty;
            _recordingStatusComboBox.Size = new Size(136, 23);
            _recordingStatusComboBox.TabIndex = 8;
            _recordingStatusComboBox.SelectedIndexChanged += OnRecordingStatusSelectedIndexChanged;

            // _infoPanel
            _infoPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _infoPanel.AutoSize = true;
            _infoPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _infoPanel.BackColor = Color.Transparent;
            _infoPanel.Location = new Point(0, 0);
            _infoPanel.Margin = new Padding(0);
            _infoPanel.MaxTitleWidth = 0;
            _infoPanel.MinimumSize = new Size(236, 204);
            _infoPanel.Name = "_infoPanel";
            _infoPanel.Size = new Size(236, 204);
            _infoPanel.TabIndex = 0;
            _infoPanel.Title = "Recording";

            // RecordingInfoPanel
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            Controls.Add(_recordingInfoFlowLayoutPanel);
            Controls.Add(_infoPanel);
            Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            Name = "RecordingInfoPanel";
            Size = new Size(236, 204);
            _recordingInfoFlowLayoutPanel.ResumeLayout(false);
            _recordingInfoFlowLayoutPanel.PerformLayout();
            _dateTimePanel.ResumeLayout(false);
            _dateTimePanel.PerformLayout();
            flowLayoutPanel2.ResumeLayout(false);
            flowLayoutPanel2.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
