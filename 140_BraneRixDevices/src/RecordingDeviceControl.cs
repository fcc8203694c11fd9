/*
 * Builds one device tile for a recording setup: it shows the device name, up to three
 * description/value rows, the device image, an include checkbox and a drop-down of recording
 * templates. The constructor fills every control, selects the template whose id matches, then runs
 * the checkbox handler once so the enabled and filled look matches the included flag. Owners
 * subscribe to DeviceIncludedExcluded and DeviceTemplateChanged, then read DeviceIncluded and
 * SelectedRecordingTemplate back. On load the drop-down is widened to fit its longest item text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using BraneRix.Devices.Properties;
using BraneRix.UI.Forms.Controls.DeviceManager;
using BraneRix.UI.Forms.Controls;
using Lorvitor.CommonImages;
using Lorvitor.ComponentModel;

namespace BraneRix.Devices
{
    public class RecordingDeviceControl : RoundedCornerControl
    {
        /// <summary>
        /// Kept from the constructor and handed back unchanged through DeviceInformation; it stays
        /// null when only the parameterless constructor is used.
        /// </summary>
        private readonly DeviceInformation _deviceInformation;

        public delegate RecordingTemplate QuickEditRecordingTemplateHandler(RecordingTemplate orginalRecordingTemplate);

        public RecordingDeviceControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chains to the parameterless constructor so the designer controls exist before any of
        /// them are filled. deviceDescriptions and deviceImageBytes must not be null, and the bytes
        /// must decode as an image for Image.FromStream.
        /// </summary>
        public RecordingDeviceControl(DeviceInformation deviceInformation, List<RecordingTemplate> recordingTemplates, 
            string selectedRecordingTemplate,List<DeviceDescription> deviceDescriptions,
            byte[] deviceImageBytes, bool included) : this()
        {
            _deviceInformation = deviceInformation;

            _deviceNameLabel.Text = deviceInformation.Name;

            // Up to the first three descriptions are joined line by line, with names and a
            // trailing colon in one label and values in the other, so the rows line up; further
            // entries are left out. For example, the entries (Model, X) and (Port, 3) give
            // "Model:\nPort:" beside "X\n3".
            if (deviceDescriptions.Count > 0)
            {
                DescTextBox.Text = deviceDescriptions.First().Description + ":";
                ValuesTextBox.Text = deviceDescriptions.First().Value;
            }

            if (deviceDescriptions.Count > 1)
            {
                DescTextBox.Text += Environment.NewLine + deviceDescriptions.Skip(1).First().Description + ":";
                ValuesTextBox.Text += Environment.NewLine + deviceDescriptions.Skip(1).First().Value;
            }
            if (deviceDescriptions.Count > 2)
            {
                DescTextBox.Text += Environment.NewLine + deviceDescriptions.Skip(2).First().Description + ":";
                ValuesTextBox.Text += Environment.NewLine + deviceDescriptions.Skip(2).First().Value;
            }


            // load the device image
            using (var memoryStream = new MemoryStream(deviceImageBytes))
            using (var streamImage = Image.FromStream(memoryStream))
            {
                // Copying into a new Bitmap detaches the picture from the stream, because an image
                // from Image.FromStream needs its stream to stay open; the copy lets both usings
                // dispose them here.
                _deviceImagePictureBox.Image = new Bitmap(streamImage);
            }

            _includedCheckbox.Checked = included;

            foreach (var recordingTemplate in recordingTemplates)
            {
                _recordingTemplatesComboBox.Items.Add(recordingTemplate);
            }

            // Items are added before this call because the lookup only searches the combo's items;
            // when no id matches, nothing is selected.
            SelectRecordingTemplate(selectedRecordingTemplate);

            if (recordingTemplates.Count == 0)
            {
                _recordingTemplatePanel.Visible = false;
            }

            // Setting Checked above raises CheckedChanged only when the value changes, so with
            // included false the handler would not run; calling it here applies the look in every
            // case. No outside handler can be attached yet, so the event raised here reaches no
            // one.
            _includedCheckbox_CheckedChanged(this, EventArgs.Empty);
        }

        protected override void OnLoad(EventArgs e)
        {
            // The width is measured only when there are items, and a zero width is never applied,
            // which keeps the designer's drop-down width.
            if (_recordingTemplatesComboBox.Items.Count > 0)
            {
                var dropDownWidth = ComboBoxDropDownWidth(_recordingTemplatesComboBox);
                if (dropDownWidth > 0)
                {
                    _recordingTemplatesComboBox.DropDownWidth = dropDownWidth;
                }
            }

            base.OnLoad(e);
        }

        public DeviceInformation DeviceInformation => _deviceInformation;

        /// <summary>
        /// This is a linear search by TemplateID. The first match becomes the selection, which
        /// raises SelectedIndexChanged when the index changes. With no match, the current selection
        /// is left as it is.
        /// </summary>
        public void SelectRecordingTemplate(string recordingTemplateId)
        {
            foreach (var item in _recordingTemplatesComboBox.Items)
            {
                var recordingTemplate = (RecordingTemplate)item;
                if (recordingTemplate.TemplateID == recordingTemplateId)
                {
                    _recordingTemplatesComboBox.SelectedItem = recordingTemplate;

                    break;
                }
            }
        }

        /// <summary>
        /// Null when no template is selected.
        /// </summary>
        public RecordingTemplate SelectedRecordingTemplate => (RecordingTemplate)_recordingTemplatesComboBox.SelectedItem;

        public bool DeviceIncluded
        {
            get => _includedCheckbox.Checked;
            set => _includedCheckbox.Checked = value;
        }

        public event EventHandler DeviceIncludedExcluded;

        /// <summary>
        /// DeviceIncludedExcluded is raised before the look is updated, and handlers read the new
        /// state through DeviceIncluded. An excluded tile disables its name, panel and image, hides
        /// the edit picture and turns on FillRectangle.
        /// </summary>
        private void _includedCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            DeviceIncludedExcluded?.Invoke(this, EventArgs.Empty);

            var isChecked = _includedCheckbox.Checked;
            _deviceNameLabel.Enabled = isChecked;
            flowLayoutPanel1.Enabled = isChecked;
            _deviceImagePictureBox.Enabled = isChecked;
            _editTemplatePictureBox.Visible = isChecked;

            FillRectangle = !isChecked;
        }

        public event EventHandler DeviceTemplateChanged;

       
        /// <summary>
        /// The edit picture is enabled only while a template is selected, and its tooltip shows the
        /// selected template's Description.
        /// </summary>
        private void _recordingTemplatesComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            DeviceTemplateChanged?.Invoke(this, EventArgs.Empty);
            _editTemplatePictureBox.Enabled = _recordingTemplatesComboBox.SelectedItem != null;
            _infoToolTip.SetToolTip(_editTemplatePictureBox, SelectedRecordingTemplate.Description);
        }

       

        /// <summary>
        /// Returns the pixel width of the widest item ToString text in the combo's font, or 0 when
        /// there are no items.
        /// </summary>
        private int ComboBoxDropDownWidth(ComboBox myCombo)
        {
            int maxWidth = 0;
            foreach (var item in myCombo.Items)
            {
                int itemWidth = TextRenderer.MeasureText(item.ToString(), myCombo.Font).Width;
                if (itemWidth > maxWidth)
                {
                    maxWidth = itemWidth;
                }
            }

            return maxWidth;
        }

        /// <summary>
        /// components owns the tooltip, so the tooltip is released together with the control.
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
        /// Sizes, positions and texts come from the resource file through ApplyResources, and both
        /// event handlers are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecordingDeviceControl));
            this._deviceNameLabel = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this._recordingTemplatePanel = new System.Windows.Forms.Panel();
            this._editTemplatePictureBox = new System.Windows.Forms.PictureBox();
            this._recordingTemplatesComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this._info1Panel = new System.Windows.Forms.Panel();
            this.DescTextBox = new System.Windows.Forms.Label();
            this.ValuesTextBox = new System.Windows.Forms.Label();
            this._deviceImagePictureBox = new System.Windows.Forms.PictureBox();
            this._includedCheckbox = new System.Windows.Forms.CheckBox();
            this._infoToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.flowLayoutPanel1.SuspendLayout();
            this._recordingTemplatePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._editTemplatePictureBox)).BeginInit();
            this._info1Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._deviceImagePictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // _deviceNameLabel
            // 
            resources.ApplyResources(this._deviceNameLabel, "_deviceNameLabel");
            this._deviceNameLabel.Name = "_deviceNameLabel";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this._recordingTemplatePanel);
            this.flowLayoutPanel1.Controls.Add(this._info1Panel);
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // _recordingTemplatePanel
            // 
            this._recordingTemplatePanel.Controls.Add(this._editTemplatePictureBox);
            this._recordingTemplatePanel.Controls.Add(this._recordingTemplatesComboBox);
            this._recordingTemplatePanel.Controls.Add(this.label1);
            resources.ApplyResources(this._recordingTemplatePanel, "_recordingTemplatePanel");
            this._recordingTemplatePanel.Name = "_recordingTemplatePanel";
            // 
            // _editTemplatePictureBox
            // 
            this._editTemplatePictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this._editTemplatePictureBox.Image = Lorvitor.CommonImages.Images.Info;
            resources.ApplyResources(this._editTemplatePictureBox, "_editTemplatePictureBox");
            this._editTemplatePictureBox.Name = "_editTemplatePictureBox";
            this._editTemplatePictureBox.TabStop = false;
            // 
            // _recordingTemplatesComboBox
            // 
            this._recordingTemplatesComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._recordingTemplatesComboBox.FormattingEnabled = true;
            resources.ApplyResources(this._recordingTemplatesComboBox, "_recordingTemplatesComboBox");
            this._recordingTemplatesComboBox.Name = "_recordingTemplatesComboBox";
            this._recordingTemplatesComboBox.SelectedIndexChanged += new System.EventHandler(this._recordingTemplatesComboBox_SelectedIndexChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _info1Panel
            // 
            this._info1Panel.Controls.Add(this.DescTextBox);
            this._info1Panel.Controls.Add(this.ValuesTextBox);
            resources.ApplyResources(this._info1Panel, "_info1Panel");
            this._info1Panel.Name = "_info1Panel";
            // 
            // DescTextBox
            // 
            resources.ApplyResources(this.DescTextBox, "DescTextBox");
            this.DescTextBox.Name = "DescTextBox";
            // 
            // ValuesTextBox
            // 
            resources.ApplyResources(this.ValuesTextBox, "ValuesTextBox");
            this.ValuesTextBox.Name = "ValuesTextBox";
            // 
            // _deviceImagePictureBox
            // 
            resources.ApplyResources(this._deviceImagePictureBox, "_deviceImagePictureBox");
            this._deviceImagePictureBox.BackColor = System.Drawing.Color.Transparent;
            this._deviceImagePictureBox.Name = "_deviceImagePictureBox";
            this._deviceImagePictureBox.TabStop = false;
            // 
            // _includedCheckbox
            // 
            resources.ApplyResources(this._includedCheckbox, "_includedCheckbox");
            this._includedCheckbox.Name = "_includedCheckbox";
            this._includedCheckbox.UseVisualStyleBackColor = true;
            this._includedCheckbox.CheckedChanged += new System.EventHandler(this._includedCheckbox_CheckedChanged);
            // 
            // RecordingDeviceControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this._includedCheckbox);
            this.Controls.Add(this._deviceImagePictureBox);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this._deviceNameLabel);
            this.CornerRadius = 5;
            this.Name = "RecordingDeviceControl";
            this.flowLayoutPanel1.ResumeLayout(false);
            this._recordingTemplatePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._editTemplatePictureBox)).EndInit();
            this._info1Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._deviceImagePictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label _deviceNameLabel;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Panel _recordingTemplatePanel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox _recordingTemplatesComboBox;
        private System.Windows.Forms.Panel _info1Panel;
        protected System.Windows.Forms.PictureBox _deviceImagePictureBox;
        private System.Windows.Forms.CheckBox _includedCheckbox;
        private System.Windows.Forms.PictureBox _editTemplatePictureBox;
        private System.Windows.Forms.ToolTip _infoToolTip;
        private System.Windows.Forms.Label DescTextBox;
        private System.Windows.Forms.Label ValuesTextBox;
    }
}
