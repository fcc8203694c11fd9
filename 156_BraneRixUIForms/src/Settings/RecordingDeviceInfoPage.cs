/*
 * Shows the recording's devices in a read-only grid and its device event log in a read-only text
 * box, and lets the user print or save both as plain text. InitializeSettings builds the grid rows
 * from one of two sources: the recording's device list, or the main device info plus its other
 * devices. It binds those rows, relabels the four generated columns by position, then formats each
 * device event marker as one log line. GetContent turns the grid and the log into one text block,
 * which both the print handler and the save handler use.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using log4net;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using Lorvitor.ScoringEngine.Core;
using Lorvitor.SystemUtilities;

namespace BraneRix.UI.Forms.Settings
{
    public class RecordingDeviceInfoPage : SettingsPage
    {
        #region Private Class Members

        private readonly IWorkspace _workspace;

        /// <summary>
        /// The logger is static, so all instances share it. It is used only to record printing
        /// failures.
        /// </summary>
        private static ILog _logger = LogManager.GetLogger(typeof(RecordingDeviceInfoPage));

        #endregion

        #region ctor

        public RecordingDeviceInfoPage(IWorkspace workspace)
        {
            _workspace = workspace;

            // This call is required by the Designer.
            InitializeComponent();

            // Make the grid look like a list instead of a grid.
            _deviceList.ReadOnly = true;
            _deviceList.Dock = DockStyle.Fill;
            _deviceList.RowHeadersVisible = false;
            _deviceList.BackgroundColor = Color.White;
            _deviceList.CellBorderStyle = DataGridViewCellBorderStyle.None;
            _deviceList.AllowUserToResizeRows = false;
            _deviceList.AllowUserToResizeColumns = true;
            _deviceList.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
            _deviceList.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;

            // Iniztialize labels
            _deviceLogGroupBox.Text = Strings.DeviceLog;
            // These localized texts replace the designer defaults. The save handler builds its
            // default file name from the group box text, so that name is localized too.
            _saveLinkLabel.Text = Strings.Save + "...";
            _printLinkLabel.Text = Strings.Print + "...";
        }

        #endregion


        #region Public properties

        public override System.Drawing.Image Image
        {
            get { return Images.T3Image; }
        }

        public override bool MatchesTabGroup(string tabGroup)
        {
            // Besides its own heading, the page also answers to the literal group "Recording".
            return tabGroup == Heading || tabGroup == "Recording";
        }

        public override string Heading
        {
            get { return Strings.Options_RecordingDevice; }
        }

        #endregion


        #region SettingsPage overrides

        protected override System.Threading.Tasks.Task InitializeSettings()
        {
            // With no workspace or no recording, the grid and the log stay empty.
            if (_workspace?.Recording == null) {return System.Threading.Tasks.Task.CompletedTask;}

            var info = _workspace.Recording.Info;

            // If number of devices in the multi-tuner and number of other devices is the same, 
            // check if the other devices are really different.
            bool onlyOneDevice =  info.Devices != null && info.Devices.Count() == info.DeviceInfo.OtherDevices.Length;
            if (onlyOneDevice)
            {
                foreach (var device in info.Devices)
                {
                    if (info.DeviceInfo.OtherDevices.All(x => (x.DeviceID != device.Id)))
                    {
                        onlyOneDevice = false;
                        break;
                    }
                }
            }

            // The recording's own device list is used only when it is non-empty and differs from
            // OtherDevices. Otherwise the main device and its other devices are listed.
            if (  info.Devices != null 
                && info.Devices.Any() 
                && ! onlyOneDevice )
            {
                List<object> devices = new List<object>();
                foreach (var device in info.Devices)
                {
                    var otherInfo = info.DeviceInfo.OtherDevices.FirstOrDefault((od) =>{return od.DeviceID == device.Id;});

                    // A device without a matching other-device entry shows its own Serial. A
                    // matched entry shows DeviceSerial, or DeviceBDA when DeviceSerial is blank,
                    // which is why the column header names both.
                    var serial     = (otherInfo == null) ? device.Serial : (string.IsNullOrWhiteSpace(otherInfo.DeviceSerial) ? otherInfo.DeviceBDA : otherInfo.DeviceSerial);
                    // Templates are looked up by the first-generation device ID when one exists,
                    // and by the device's own ID otherwise. The match ignores case.
                    var templateId = PluginUtilities.GetFirstGenDeviceId(device.Id) ?? device.Id;

                    // The four properties of this anonymous row become the grid's columns. The
                    // header assignments below address them by index 0 to 3, so renaming or
                    // reordering the properties changes which header each column gets.
                    var row = new 
                    { 
                        Device   = string.IsNullOrWhiteSpace(device.Name) ? GetDeviceNameFromDeviceId(device.Id) : device.Name, 
                        Serial   = serial,
                        Version  = device.FirmwareVersion,
                        Template = info.RecordingTemplates.FirstOrDefault(x => string.Equals(x.DeviceType, templateId, StringComparison.OrdinalIgnoreCase))
                    };

                    devices.Add(row);
                }
                _deviceList.DataSource = devices;
            }
            else
            {
                var devices = new List<object>();

                devices.Add( new
                { 
                    Device   = info.DeviceInfo.Name, 
                    Serial   = info.DeviceInfo.Serial,
                    Version  = info.DeviceInfo.FirmwareVersion,
                    Template = info.RecordingTemplates.FirstOrDefault(x => string.Equals(x.DeviceType, string.Empty, StringComparison.OrdinalIgnoreCase))
                });

                // OtherDevices is read here without a null check, even when Devices is null.
                foreach (var otherDevice in info.DeviceInfo.OtherDevices)
                {
                    var row = new 
                    { 
                        Device   = GetDeviceNameFromDeviceId(otherDevice.DeviceID), 
                        Serial   = string.IsNullOrWhiteSpace(otherDevice.DeviceSerial) ? otherDevice.DeviceBDA : otherDevice.DeviceSerial,
                        Version  = string.Empty,
                        Template = info.RecordingTemplates.FirstOrDefault(x => string.Equals(x.DeviceType, string.Empty, StringComparison.OrdinalIgnoreCase))
                    };

                    devices.Add(row);
                }
                _deviceList.DataSource = devices;
            }

            // These indices assume the bound rows produced at least four columns. Both branches
            // bind rows with exactly four properties.
            _deviceList.Columns[0].HeaderText = Strings.Device;
            _deviceList.Columns[1].HeaderText = Strings.Serial  +  " / " + Strings.BDA;
            _deviceList.Columns[2].HeaderText = Strings.Version;
            _deviceList.Columns[3].HeaderText = Strings.Template;


            var sb = new System.Text.StringBuilder();
            // Each device event marker becomes one line of the log, in the order Find returns
            // them.
            foreach (Marker m in _workspace.Recording.Scorings.DeviceEvents.Find().ToMarkers())
            {
                string comment = string.Empty;
                string eventType = string.Empty;

                PropertyBag bag = PropertyBag.FromMarkerProperties(m.Properties);
                DeviceEventType type;
                // An EventID that is missing, not a string, or not parseable as a DeviceEventType
                // name or number leaves eventType empty. That selects the comment-only line
                // format.
                if (bag.ValueExists("EventID") && Enum.TryParse((bag["EventID"] as string), out type ) )
                {
                    eventType = Lorvitor.ComponentModel.Utilities.GetDeviceEventTypeLabel(type);
                }

                if (bag.ValueExists("Comment"))
                {
                    // A Comment value that is not a string becomes null, which string.Format
                    // writes as nothing.
                    comment = bag["Comment"] as string;
                }

                if (string.IsNullOrEmpty(eventType))
                {
                    // The start time is left-aligned in a 10-character field. For example, "9:05
                    // AM" gets three trailing spaces so the comments line up.
                    sb.AppendLine(string.Format("{0,-10}{1}", (m.Period.From).ToShortTimeString(), comment));
                }
                else
                {
                    // The format arguments are reordered so the event label comes before the
                    // comment, giving "<time padded to 10><label>, <comment>".
                    sb.AppendLine(string.Format("{0,-10}{2}, {1}", (m.Period.From).ToShortTimeString(), comment, eventType));
                }
            }

            _deviceLogTextBox.Text = sb.ToString();


            return System.Threading.Tasks.Task.CompletedTask;
        }

        /// <summary>
        /// This falls back to the raw device ID when no device UI plugin is registered for it.
        /// </summary>
        private string GetDeviceNameFromDeviceId(string deviceId)
        {
            var plugin = AppUtilities.GetDeviceUiPlugin(deviceId);
            if (plugin == null)
            {
                return deviceId;
            }
            return plugin.Name;
        }

        private string GetContent()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            // The text block is laid out as a "Devices:" heading, one line per grid row, a blank
            // line, the log heading, then the log text.
            sb.AppendLine(string.Format("{0}:", Strings.Devices));

            foreach (DataGridViewRow row in _deviceList.Rows)
            {
                var line = "";
                foreach (DataGridViewCell cell in row.Cells)
                {
                    // Each cell's formatted value is followed by a tab, so every row line ends
                    // with a trailing tab. A null value contributes only the tab.
                    line += cell.FormattedValue?.ToString() + "\t";
                }

                sb.AppendLine(line);
            }

            sb.AppendLine();
            sb.AppendLine(string.Format("{0}:", Strings.DeviceLog));

            sb.AppendLine(_deviceLogTextBox.Text);
            
            return sb.ToString();
        }

        #endregion



        #region GUI Event Handlera

        private void _printLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                _printDocument.Text = GetContent();
                // A monospaced font keeps the 10-character time column of the log aligned on
                // paper.
                _printDocument.Font = new Font(FontFamily.GenericMonospace, 10);
                _printDocument.Print();
            }
            catch (Exception ex)
            {
                _logger.Error( "Caught exception while printing device log", ex);
                // Printing errors are logged with their stack trace and then shown to the user
                // with the exception message.
                MessageBox.Show(Strings.PrintingFailed + "\n" + ex.Message, Strings.PrintingFailedCaption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void _saveLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using (var sfd = new SaveFileDialog())
            {
                // The dialog starts in the recording's storage directory. The proposed name is the
                // log group box text plus ".txt", passed through GetValidFileName.
                string filename = Path.Combine(_workspace.Recording.Info.Storage.Directory, FileSystemUtils.GetValidFileName( _deviceLogGroupBox.Text + ".txt", ""));
                sfd.Filter = Strings.TextFilesFilter;
                sfd.FileName = filename;

                if (sfd.ShowDialog(this) == DialogResult.OK)
                {
                    try
                    {
                        File.WriteAllText(sfd.FileName, GetContent());
                    }
                    catch
                    {
                    }
                }
            }
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this._deviceLogGroupBox = new System.Windows.Forms.GroupBox();
            this._deviceLogTextBox = new System.Windows.Forms.TextBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._deviceList = new System.Windows.Forms.DataGridView();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this._printLinkLabel = new System.Windows.Forms.LinkLabel();
            this._saveLinkLabel = new System.Windows.Forms.LinkLabel();
            this._printDocument = new MultipadPrintDocument();
            this._deviceLogGroupBox.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._deviceList)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _deviceLogGroupBox
            // 
            this._deviceLogGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._deviceLogGroupBox.Controls.Add(this._deviceLogTextBox);
            this._deviceLogGroupBox.Location = new System.Drawing.Point(3, 205);
            this._deviceLogGroupBox.Name = "_deviceLogGroupBox";
            this._deviceLogGroupBox.Size = new System.Drawing.Size(487, 188);
            this._deviceLogGroupBox.TabIndex = 0;
            this._deviceLogGroupBox.TabStop = false;
            this._deviceLogGroupBox.Text = "Device Log";
            // 
            // _deviceLogTextBox
            // 
            this._deviceLogTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._deviceLogTextBox.BackColor = System.Drawing.SystemColors.Window;
            this._deviceLogTextBox.Location = new System.Drawing.Point(12, 19);
            this._deviceLogTextBox.Multiline = true;
            this._deviceLogTextBox.Name = "_deviceLogTextBox";
            this._deviceLogTextBox.ReadOnly = true;
            this._deviceLogTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this._deviceLogTextBox.Size = new System.Drawing.Size(462, 157);
            this._deviceLogTextBox.TabIndex = 0;
            this._deviceLogTextBox.TabStop = false;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this._deviceLogGroupBox, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.groupBox1, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.flowLayoutPanel1, 0, 2);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 3;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(493, 422);
            this.tableLayoutPanel2.TabIndex = 2;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBox1.Controls.Add(this._deviceList);
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.MinimumSize = new System.Drawing.Size(411, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(487, 196);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Device Properties";
            // 
            // _deviceList
            // 
            this._deviceList.AllowUserToAddRows = false;
            this._deviceList.AllowUserToDeleteRows = false;
            this._deviceList.AllowUserToResizeRows = false;
            this._deviceList.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this._deviceList.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._deviceList.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this._deviceList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this._deviceList.DefaultCellStyle = dataGridViewCellStyle1;
            this._deviceList.Location = new System.Drawing.Point(7, 20);
            this._deviceList.MultiSelect = false;
            this._deviceList.Name = "_deviceList";
            this._deviceList.ReadOnly = true;
            this._deviceList.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this._deviceList.RowHeadersVisible = false;
            this._deviceList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._deviceList.Size = new System.Drawing.Size(477, 170);
            this._deviceList.TabIndex = 0;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel1.Controls.Add(this._printLinkLabel);
            this.flowLayoutPanel1.Controls.Add(this._saveLinkLabel);
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(3, 399);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(487, 20);
            this.flowLayoutPanel1.TabIndex = 1;
            // 
            // _printLinkLabel
            // 
            this._printLinkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._printLinkLabel.AutoSize = true;
            this._printLinkLabel.Location = new System.Drawing.Point(447, 3);
            this._printLinkLabel.Margin = new System.Windows.Forms.Padding(3);
            this._printLinkLabel.Name = "_printLinkLabel";
            this._printLinkLabel.Size = new System.Drawing.Size(37, 13);
            this._printLinkLabel.TabIndex = 1;
            this._printLinkLabel.TabStop = true;
            this._printLinkLabel.Text = "Print...";
            this._printLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._printLinkLabel_LinkClicked);
            // 
            // _saveLinkLabel
            // 
            this._saveLinkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._saveLinkLabel.AutoSize = true;
            this._saveLinkLabel.Location = new System.Drawing.Point(400, 3);
            this._saveLinkLabel.Margin = new System.Windows.Forms.Padding(3);
            this._saveLinkLabel.Name = "_saveLinkLabel";
            this._saveLinkLabel.Size = new System.Drawing.Size(41, 13);
            this._saveLinkLabel.TabIndex = 1;
            this._saveLinkLabel.TabStop = true;
            this._saveLinkLabel.Text = "Save...";
            this._saveLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._saveLinkLabel_LinkClicked);
            // 
            // _printDocument
            // 
            this._printDocument.Font = null;
            this._printDocument.Text = "";
            // 
            // RecordingDeviceInfoPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel2);
            this.Name = "RecordingDeviceInfoPage";
            this.Size = new System.Drawing.Size(499, 428);
            this._deviceLogGroupBox.ResumeLayout(false);
            this._deviceLogGroupBox.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._deviceList)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        #region Private Class Members

        private System.ComponentModel.IContainer components;
        private GroupBox _deviceLogGroupBox;
        private TextBox _deviceLogTextBox;
        private TableLayoutPanel tableLayoutPanel2;
        private LinkLabel _printLinkLabel;
        private MultipadPrintDocument _printDocument;
        private FlowLayoutPanel flowLayoutPanel1;
        private LinkLabel _saveLinkLabel;
        private GroupBox groupBox1;
        private DataGridView _deviceList;

        #endregion
    }
}
