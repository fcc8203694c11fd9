/*
 * Builds one video device tile: the device name, two optional description rows, the device image,
 * an include checkbox and a drop-down bound to the device's media profiles. The constructor stamps
 * each profile with the device serial, binds the profiles, selects the one whose id matches and
 * hides any row left empty, then replays the checkbox handler to apply the included look. Each
 * selection change raises DeviceTemplateChanged and rebuilds a tooltip describing the profile's
 * video stream, audio stream and estimated file size per hour. Owners read DeviceIncluded and
 * SelectedMediaProfile back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using BraneRix.Devices.Properties;
using BraneRix.UI.Forms.Controls.DeviceManager;
using BraneRix.UI.Forms.Controls;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;

namespace BraneRix.Devices
{
    public class RecordingVideoDeviceControl : RoundedCornerControl
    {
        /// <summary>
        /// Kept from the constructor and handed back unchanged through DeviceInformation; it stays
        /// null when only the parameterless constructor is used.
        /// </summary>
        private readonly DeviceInformation _deviceInformation;

        public RecordingVideoDeviceControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The profiles passed in are changed in place, because each one gets DeviceSerial from
        /// deviceInformation.Serial. deviceDescriptions and deviceImageBytes must not be null, and
        /// the bytes must decode as an image.
        /// </summary>
        public RecordingVideoDeviceControl(DeviceInformation deviceInformation, ICollection<MediaProfile> mediaProfiles, string selectedRecordingTemplate,ICollection<DeviceDescription> deviceDescriptions, byte[] deviceImageBytes, bool included) : this()
        {
            _deviceInformation = deviceInformation;

            _deviceNameLabel.Text = deviceInformation.Name;

            // Only the first two descriptions are shown, each in its own label pair with a colon
            // after the name; later entries are left out.
            if (deviceDescriptions.Count > 0)
            {
                _infoLabel1.Text = deviceDescriptions.First().Description + ":";
                _infoLabel1Value.Text = deviceDescriptions.First().Value;
            }

            if (deviceDescriptions.Count > 1)
            {
                _infoLabel2.Text = deviceDescriptions.Skip(1).First().Description + ":";
                _infoLabel2Value.Text = deviceDescriptions.Skip(1).First().Value;
            }

            // load the device image
            using (var memoryStream = new MemoryStream(deviceImageBytes))
            using (var streamImage = Image.FromStream(memoryStream))
            {
                // Copying into a new Bitmap frees the picture from the stream, which an
                // Image.FromStream image needs kept open, so both can be disposed here.
                _deviceImagePictureBox.Image = new Bitmap(streamImage);
            }

            _includedCheckbox.Checked = included;

            foreach (var mediaProfile in mediaProfiles)
            {
                // Stamping happens before binding, so every profile in the drop-down already
                // carries this device's serial.
                mediaProfile.DeviceSerial = deviceInformation.Serial;
            }

            _recordingTemplatesComboBox.DataSource = mediaProfiles;
            // The drop-down shows each profile's DisplayName, while SelectRecordingTemplate
            // matches by Id.
            _recordingTemplatesComboBox.DisplayMember = "DisplayName";
            // When no id matches, whatever selection the binding left stays in place.
            SelectRecordingTemplate(selectedRecordingTemplate);

            // With no profiles, the whole template row is hidden.
            if (!mediaProfiles.Any())
            {
                _recordingTemplatePanel.Visible = false;
            }

            // Each info panel is hidden when its name label has no text.
            if (string.IsNullOrEmpty(_infoLabel1.Text))
            {
                _info1Panel.Visible = false;
            }

            if (string.IsNullOrEmpty(_infoLabel2.Text))
            {
                _info2Panel.Visible = false;
            }
             
            // Setting Checked above raises CheckedChanged only when the value changes, so the
            // handler is called here to apply the look in every case. No outside subscriber exists
            // yet.
            _includedCheckbox_CheckedChanged(this, EventArgs.Empty);
        }

        protected override void OnLoad(EventArgs e)
        {
            // The drop-down is widened to the widest measured item text only when profiles are
            // present.
            if (_recordingTemplatesComboBox.Items.Count > 0)
            {
                _recordingTemplatesComboBox.DropDownWidth = ComboBoxDropDownWidth(_recordingTemplatesComboBox);
            }

            base.OnLoad(e);
        }

        public DeviceInformation DeviceInformation => _deviceInformation;

        /// <summary>
        /// This is a linear search by profile Id. The first match becomes the selection; with no
        /// match, the selection is left unchanged.
        /// </summary>
        public void SelectRecordingTemplate(string recordingTemplateId)
        {
            foreach (var item in _recordingTemplatesComboBox.Items)
            {
                var profile = (MediaProfile)item;
                if (profile.Id == recordingTemplateId)
                {
                    _recordingTemplatesComboBox.SelectedItem = profile;

                    break;
                }
            }
        }

       /// <summary>
       /// Null when nothing is selected.
       /// </summary>
       public MediaProfile SelectedMediaProfile => (MediaProfile)_recordingTemplatesComboBox.SelectedItem;
     

        public bool DeviceIncluded
        {
            get => _includedCheckbox.Checked;
            set => _includedCheckbox.Checked = value;
        }

        public event EventHandler DeviceIncludedExcluded;

        /// <summary>
        /// DeviceIncludedExcluded is raised first. Then an excluded tile disables its name, panel
        /// and image, hides the edit picture and turns on FillRectangle.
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
        /// The event is raised first, and then the edit picture's tooltip is rebuilt for the new
        /// selection, becoming empty text when nothing is selected.
        /// </summary>
        private void _recordingTemplatesComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            DeviceTemplateChanged?.Invoke(this, EventArgs.Empty);
            _infoToolTip.SetToolTip(_editTemplatePictureBox, GetTooltipText());
        }

        /// <summary>
        /// Returns empty text unless the selection is a MediaProfile. Otherwise the text is built
        /// in a fixed order: the video block, the audio block, then the size line. A stream that is
        /// missing or of another type yields null from the as cast, and its block is skipped.
        /// </summary>
        private string GetTooltipText()
        {
            if (!(_recordingTemplatesComboBox.SelectedItem is MediaProfile templateGroup))
            {
                return string.Empty;
            }

            var strBuilder = new StringBuilder();

            UpdateVideoInfo(templateGroup.GetStream(MediaStream.StreamType.Video) as MediaVideoStream, strBuilder);
            UpdateAudoiInfo(templateGroup.GetStream(MediaStream.StreamType.Audio) as MediaAudioStream, strBuilder);
            UpdateSizeInfo(templateGroup, strBuilder);

            return strBuilder.ToString();
        }

        /// <summary>
        /// Returns the pixel width of the widest item ToString text in the combo's font, or 0 for
        /// no items.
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
        /// Appends the audio block: a heading, the channel count through the AudioChannelNumber
        /// format, samples per second with the Hz unit, the compression and its info, then a blank
        /// line before the next block. Nothing is written for a null stream.
        /// </summary>
        private void UpdateAudoiInfo(MediaAudioStream audioStream, StringBuilder builder)
        {
            if (audioStream == null)
            {
                return;
            }

            builder.AppendLine(Strings.Label_Audio + ":");
            builder.AppendLine(Strings.Channel_ + " " + string.Format(Strings.AudioChannelNumber, audioStream.NumberOfChannels));
            builder.AppendLine(Strings.Bit_rate_ + " "  + $"{audioStream.SamplesPerSecond} {Strings.Hz}");
            builder.AppendLine(Strings.Compression_ + " " + audioStream.GetCompression());
            builder.AppendLine(Strings.Info_ + "  " +  audioStream.GetCompressionInfo());
            builder.AppendLine();
        }

        /// <summary>
        /// Appends the video block; nothing is written for a null stream.
        /// </summary>
        private void UpdateVideoInfo(MediaVideoStream videoStream, StringBuilder builder)
        {
            if (videoStream == null)
            {
                return;
            }

            builder.AppendLine(Strings.Video_);
            // A zero width or height is shown as the Camera_Resolution text instead of dimensions;
            // otherwise the line reads width x height, for example 1280x720.
            if (videoStream.BiHeight == 0 || videoStream.BiWidth == 0)
            {
                builder.AppendLine(Strings.Resolution_ + " " + Strings.Camera_Resolution);
            }
            else
            {
                builder.AppendLine(Strings.Resolution_ + " " + $"{videoStream.BiWidth}x{videoStream.BiHeight}");
            }

            builder.AppendLine(Strings.FrameRate_ + " " + $"{videoStream.FramesPerSecond} fps");
            // VBREnabled decides all three rate lines: when set, the quality percentage comes from
            // VBRQuality; when not set, the constant DWBitRate is shown in bps.
            builder.AppendLine(Strings.Compression_ + " " + (videoStream.VBREnabled ? Strings.Variable_bit_rate : Strings.Constant_bit_rate));
            builder.AppendLine(Strings.Info_ + " "+ (videoStream.VBREnabled ? Strings.Quality_ : Strings.Bit_rate_));
            builder.AppendLine(Strings.Bit_rate_ + " " + (videoStream.VBREnabled ? $"{videoStream.VBRQuality} %" : $"{videoStream.DWBitRate} bps"));
        }

        /// <summary>
        /// Appends an estimated size per hour, treating the rates as bits per second: 3600 seconds
        /// times the rate, divided by 8 for bytes and by 1,000,000 for megabytes. For a rate of
        /// 4,000,000 that gives 3600 × 4,000,000 / 8,000,000 = 1800. Nothing is added when the rate
        /// is 0 or less.
        /// </summary>
        private void UpdateSizeInfo(MediaProfile entry, StringBuilder builder)
        {
            var bitRate = entry.GetBitRate();
            var maxBitRate = entry.GetMaxBitRate();

            if (bitRate > 0)
            {
                // A range through VideoFileSize2 is shown only when the maximum rate exceeds the
                // base rate; otherwise a single value goes through VideoFileSize1.
                if (bitRate > 0 && maxBitRate > bitRate)
                {
                    builder.AppendLine(string.Format(Strings.VideoFileSize2, 3600.0 * bitRate / (8 * 1000 * 1000.0), 3600.0 * maxBitRate / (8 * 1000 * 1000.0)));
                }
                else
                {
                    builder.AppendLine(string.Format(Strings.VideoFileSize1, 3600.0 * bitRate / (8 * 1000 * 1000.0)));
                }
            }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecordingVideoDeviceControl));
            this._deviceNameLabel = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this._recordingTemplatePanel = new System.Windows.Forms.Panel();
            this._recordingTemplatesComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this._info1Panel = new System.Windows.Forms.Panel();
            this._infoLabel1Value = new System.Windows.Forms.Label();
            this._infoLabel1 = new System.Windows.Forms.Label();
            this._info2Panel = new System.Windows.Forms.Panel();
            this._infoLabel2Value = new System.Windows.Forms.Label();
            this._infoLabel2 = new System.Windows.Forms.Label();
            this._deviceImagePictureBox = new System.Windows.Forms.PictureBox();
            this._includedCheckbox = new System.Windows.Forms.CheckBox();
            this._editTemplatePictureBox = new System.Windows.Forms.PictureBox();
            this._infoToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.flowLayoutPanel1.SuspendLayout();
            this._recordingTemplatePanel.SuspendLayout();
            this._info1Panel.SuspendLayout();
            this._info2Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._deviceImagePictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._editTemplatePictureBox)).BeginInit();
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
            this.flowLayoutPanel1.Controls.Add(this._info2Panel);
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
            this._info1Panel.Controls.Add(this._infoLabel1Value);
            this._info1Panel.Controls.Add(this._infoLabel1);
            resources.ApplyResources(this._info1Panel, "_info1Panel");
            this._info1Panel.Name = "_info1Panel";
            // 
            // _infoLabel1Value
            // 
            resources.ApplyResources(this._infoLabel1Value, "_infoLabel1Value");
            this._infoLabel1Value.Name = "_infoLabel1Value";
            // 
            // _infoLabel1
            // 
            resources.ApplyResources(this._infoLabel1, "_infoLabel1");
            this._infoLabel1.Name = "_infoLabel1";
            // 
            // _info2Panel
            // 
            this._info2Panel.Controls.Add(this._infoLabel2Value);
            this._info2Panel.Controls.Add(this._infoLabel2);
            resources.ApplyResources(this._info2Panel, "_info2Panel");
            this._info2Panel.Name = "_info2Panel";
            // 
            // _infoLabel2Value
            // 
            resources.ApplyResources(this._infoLabel2Value, "_infoLabel2Value");
            this._infoLabel2Value.Name = "_infoLabel2Value";
            // 
            // _infoLabel2
            // 
            resources.ApplyResources(this._infoLabel2, "_infoLabel2");
            this._infoLabel2.Name = "_infoLabel2";
            // 
            // _deviceImagePictureBox
            // 
            this._deviceImagePictureBox.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this._deviceImagePictureBox, "_deviceImagePictureBox");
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
            // _editTemplatePictureBox
            // 
            this._editTemplatePictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this._editTemplatePictureBox.Image = Lorvitor.CommonImages.Images.Info;
            resources.ApplyResources(this._editTemplatePictureBox, "_editTemplatePictureBox");
            this._editTemplatePictureBox.Name = "_editTemplatePictureBox";
            this._editTemplatePictureBox.TabStop = false;
            // 
            // RecordingVideoDeviceControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this._includedCheckbox);
            this.Controls.Add(this._deviceImagePictureBox);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this._deviceNameLabel);
            this.CornerRadius = 5;
            this.Name = "RecordingVideoDeviceControl";
            this.flowLayoutPanel1.ResumeLayout(false);
            this._recordingTemplatePanel.ResumeLayout(false);
            this._info1Panel.ResumeLayout(false);
            this._info2Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._deviceImagePictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._editTemplatePictureBox)).EndInit();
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
        private System.Windows.Forms.Label _infoLabel1;
        private System.Windows.Forms.Label _infoLabel1Value;
        private System.Windows.Forms.Panel _info2Panel;
        private System.Windows.Forms.Label _infoLabel2Value;
        private System.Windows.Forms.Label _infoLabel2;
        protected System.Windows.Forms.PictureBox _deviceImagePictureBox;
        private System.Windows.Forms.CheckBox _includedCheckbox;
        private System.Windows.Forms.PictureBox _editTemplatePictureBox;
        private System.Windows.Forms.ToolTip _infoToolTip;
    }
}
