/*
 * Maps two controls onto the channel list of the shared recording template: a combo chooses the
 * pressure channels and a checkbox controls the "Audio" channel. UpdateTemplate reads the template
 * into the controls on Load and on each activation. A control change fires its handler, which
 * removes the matching channels and adds fresh ones from
 * LorvitorPSGDeviceUtilities.FindChannelByName. Hovering over the sensor labels shows a text in a
 * shared description label.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BraneRix.DataEngine.DeviceSupport;
using BraneRix.UI.Forms;
using BraneRix.CommonStrings;

namespace BraneRix.Devices.AlsaVia.PSG
{
    public class LorvitorPSGRespiratoryPage : WizardPage
    {
        /// <summary>
        /// The same context the other wizard pages hold; the handlers below change its
        /// RecordingTemplate in place.
        /// </summary>
        private readonly DeviceUIContext _context;

        private IContainer components;
        private ContextMenuStrip _sensorMenu;
        private PictureBox pictureBox1;
        private TableLayoutPanel tableLayoutPanel1;
        private Label label1;
        private Label label2;
        private TableLayoutPanel tableLayoutPanel2;
        private Label label3;
        private Label label4;
        private ComboBox _pressureChannelType;
        private CheckBox _enableTrueAudioCheckBox;
        private TableLayoutPanel tableLayoutPanel3;
        private Label label5;
        private Label label6;
        private Label _abdomenLabel;
        private Label _thoraxLabel;
        private Label _audioVolumeLabel;
        private Label _actigraphyLabel;
        private Label _positionLabel;
        private Label _bluetoothLabel;
        private Label _descriptionLabel;
        private Label _lightLabel;

        public LorvitorPSGRespiratoryPage(DeviceUIContext context)
        {
            InitializeComponent();

            _context = context;

            Title = Strings.Respiratory;
            Description = Strings.LorvitorA1_SelectRespiratory;
        }

        public override string Text
        {
            get
            {
                return Strings.Respiratory;
            }
        }

        /// <summary>
        /// Runs again on every activation because the other pages share this template and may have
        /// changed its channels.
        /// </summary>
        public override void OnSetActive()
        {
            UpdateTemplate();
        }

        /// <summary>
        /// Does nothing until the context has a template, so the controls keep their current state.
        /// </summary>
        private void UpdateTemplate()
        {
            if (_context.RecordingTemplate == null)
            {
                return;
            }

            // The online device never records audio, so the box is forced off and locked, and any
            // Audio channel is removed even when Checked was already false and no event fires.
            if (_context.DeviceID == "TelmeTec.A1OnlineDevice")
            {
                _enableTrueAudioCheckBox.Checked = false;
                _context.RecordingTemplate.Channels.RemoveByName("Audio");
                _enableTrueAudioCheckBox.Enabled = false;
            }
            else
            {
                // Checked raises CheckedChanged only when the value changes. The handler then
                // removes "Audio" and adds it again, so a template that already had Audio ends
                // with the channel that FindChannelByName returns.
                _enableTrueAudioCheckBox.Checked = _context.RecordingTemplate.Channels.FindByName("Audio") != null;
            }

            // The test for both channels must come first, because the AC-only test below would
            // also match a template that has both.
            if (_context.RecordingTemplate.Channels.FindByName("PressureAC") != null &&
                _context.RecordingTemplate.Channels.FindByName("PressureDC") != null)
            {
                // Combo indexes: 0 means no pressure channel, 1 AC, 2 DC, 3 both. A template
                // holding PressureAC and PressureDC selects 3.
                _pressureChannelType.SelectedIndex = 3;
            }
            else if (_context.RecordingTemplate.Channels.FindByName("PressureAC") != null)
            {
                _pressureChannelType.SelectedIndex = 1;
            }
            else if (_context.RecordingTemplate.Channels.FindByName("PressureDC") != null)
            {
                _pressureChannelType.SelectedIndex = 2;
            }
            else
            {
                _pressureChannelType.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// The Load handler also runs UpdateTemplate, so the controls match the template before the
        /// first activation.
        /// </summary>
        private void LorvitorT1HeadBoxPage_Load(object sender, EventArgs e)
        {
            UpdateTemplate();
        }

        /// <summary>
        /// Shared MouseEnter handler for the seven sensor labels wired in InitializeComponent.
        /// </summary>
        private void OnMouseEnter(object sender, EventArgs e)
        {
            _descriptionLabel.Text = GetDescriptionText(sender);
            _descriptionLabel.Visible = true;
        }

        /// <summary>
        /// Matches the sender by reference. Any other sender gets an empty string, which leaves the
        /// description label blank but visible.
        /// </summary>
        private string GetDescriptionText(object sender)
        {
            if (sender == _abdomenLabel)
            {
                return Strings.LorvitorA1_AbdomenLabel;
            }
            if (sender == _thoraxLabel)
            {
                return Strings.LorvitorA1_ThoraxLabel;
            }
            if (sender == _audioVolumeLabel)
            {
                return Strings.LorvitorA1_AudioVolume;
            }
            if (sender == _actigraphyLabel)
            {
                return Strings.LorvitorA1_Actigraphy;
            }
            if (sender == _positionLabel)
            {
                return Strings.LorvitorA1_Position;
            }
            if (sender == _bluetoothLabel)
            {
                return Strings.LorvitorA1_Bluetooth;
            }
            if (sender == _lightLabel)
            {
                return Strings.LorvitorA1_Light;
            }
            return string.Empty;
        }

        private void OnMouseLeave(object sender, EventArgs e)
        {
            _descriptionLabel.Text = string.Empty;
            _descriptionLabel.Visible = false;
        }

        /// <summary>
        /// Both pressure channels are removed first, so no old channel is left after a switch. For
        /// example, going from 3 to 1 removes both channels and adds back only PressureAC. Index 0
        /// leaves none.
        /// </summary>
        private void _pressureChannelType_SelectedIndexChanged(object sender, EventArgs e)
        {
            _context.RecordingTemplate.Channels.RemoveByName("PressureAC");
            _context.RecordingTemplate.Channels.RemoveByName("PressureDC");

            if (_pressureChannelType.SelectedIndex == 1)
            {
                _context.RecordingTemplate.Channels.Add(LorvitorPSGDeviceUtilities.FindChannelByName("PressureAC"));
            }
            else if (_pressureChannelType.SelectedIndex == 2)
            {
                _context.RecordingTemplate.Channels.Add(LorvitorPSGDeviceUtilities.FindChannelByName("PressureDC"));
            }
            else if (_pressureChannelType.SelectedIndex == 3)
            {
                _context.RecordingTemplate.Channels.Add(LorvitorPSGDeviceUtilities.FindChannelByName("PressureAC"));
                _context.RecordingTemplate.Channels.Add(LorvitorPSGDeviceUtilities.FindChannelByName("PressureDC"));
            }
        }

        /// <summary>
        /// Removing before adding keeps at most one Audio channel, even if this handler runs while
        /// the box is already checked.
        /// </summary>
        private void _enableTrueAudioCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            _context.RecordingTemplate.Channels.RemoveByName("Audio");

            if (_enableTrueAudioCheckBox.Checked)
            {
                _context.RecordingTemplate.Channels.Add(LorvitorPSGDeviceUtilities.FindChannelByName("Audio"));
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

        /// <summary>
        /// The four pressure items come from resources in the order that indexes 0 to 3 stand for.
        /// Cell indexes, not the order of the Add calls, place _lightLabel in row 7 above
        /// _bluetoothLabel in row 8.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LorvitorPSGRespiratoryPage));
            this._sensorMenu = new ContextMenuStrip(this.components);
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.label1 = new Label();
            this.label2 = new Label();
            this._pressureChannelType = new ComboBox();
            this.tableLayoutPanel2 = new TableLayoutPanel();
            this.label3 = new Label();
            this.label4 = new Label();
            this._enableTrueAudioCheckBox = new CheckBox();
            this.tableLayoutPanel3 = new TableLayoutPanel();
            this.label5 = new Label();
            this.label6 = new Label();
            this._abdomenLabel = new Label();
            this._thoraxLabel = new Label();
            this._audioVolumeLabel = new Label();
            this._actigraphyLabel = new Label();
            this._positionLabel = new Label();
            this._bluetoothLabel = new Label();
            this._descriptionLabel = new Label();
            this._lightLabel = new Label();
            this.pictureBox1 = new PictureBox();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // _sensorMenu
            // 
            this._sensorMenu.Name = "_sensorMenu";
            this._sensorMenu.ShowImageMargin = false;
            resources.ApplyResources(this._sensorMenu, "_sensorMenu");
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this._pressureChannelType, 0, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // _pressureChannelType
            // 
            resources.ApplyResources(this._pressureChannelType, "_pressureChannelType");
            this._pressureChannelType.DropDownStyle = ComboBoxStyle.DropDownList;
            this._pressureChannelType.FormattingEnabled = true;
            this._pressureChannelType.Items.AddRange(new object[] {
                resources.GetString("_pressureChannelType.Items"),
                resources.GetString("_pressureChannelType.Items1"),
                resources.GetString("_pressureChannelType.Items2"),
                resources.GetString("_pressureChannelType.Items3")});
            this._pressureChannelType.Name = "_pressureChannelType";
            this._pressureChannelType.SelectedIndexChanged += new EventHandler(this._pressureChannelType_SelectedIndexChanged);
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.label3, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.label4, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this._enableTrueAudioCheckBox, 0, 2);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // _enableTrueAudioCheckBox
            // 
            resources.ApplyResources(this._enableTrueAudioCheckBox, "_enableTrueAudioCheckBox");
            this._enableTrueAudioCheckBox.Name = "_enableTrueAudioCheckBox";
            this._enableTrueAudioCheckBox.UseVisualStyleBackColor = true;
            this._enableTrueAudioCheckBox.CheckedChanged += new EventHandler(this._enableTrueAudioCheckBox_CheckedChanged);
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.label5, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.label6, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this._abdomenLabel, 0, 2);
            this.tableLayoutPanel3.Controls.Add(this._thoraxLabel, 0, 3);
            this.tableLayoutPanel3.Controls.Add(this._audioVolumeLabel, 0, 4);
            this.tableLayoutPanel3.Controls.Add(this._actigraphyLabel, 0, 5);
            this.tableLayoutPanel3.Controls.Add(this._positionLabel, 0, 6);
            this.tableLayoutPanel3.Controls.Add(this._bluetoothLabel, 0, 8);
            this.tableLayoutPanel3.Controls.Add(this._descriptionLabel, 0, 9);
            this.tableLayoutPanel3.Controls.Add(this._lightLabel, 0, 7);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // _abdomenLabel
            // 
            resources.ApplyResources(this._abdomenLabel, "_abdomenLabel");
            this._abdomenLabel.Name = "_abdomenLabel";
            this._abdomenLabel.MouseEnter += new EventHandler(this.OnMouseEnter);
            this._abdomenLabel.MouseLeave += new EventHandler(this.OnMouseLeave);
            // 
            // _thoraxLabel
            // 
            resources.ApplyResources(this._thoraxLabel, "_thoraxLabel");
            this._thoraxLabel.Name = "_thoraxLabel";
            this._thoraxLabel.MouseEnter += new EventHandler(this.OnMouseEnter);
            this._thoraxLabel.MouseLeave += new EventHandler(this.OnMouseLeave);
            // 
            // _audioVolumeLabel
            // 
            resources.ApplyResources(this._audioVolumeLabel, "_audioVolumeLabel");
            this._audioVolumeLabel.Name = "_audioVolumeLabel";
            this._audioVolumeLabel.MouseEnter += new EventHandler(this.OnMouseEnter);
            this._audioVolumeLabel.MouseLeave += new EventHandler(this.OnMouseLeave);
            // 
            // _actigraphyLabel
            // 
            resources.ApplyResources(this._actigraphyLabel, "_actigraphyLabel");
            this._actigraphyLabel.Name = "_actigraphyLabel";
            this._actigraphyLabel.MouseEnter += new EventHandler(this.OnMouseEnter);
            this._actigraphyLabel.MouseLeave += new EventHandler(this.OnMouseLeave);
            // 
            // _positionLabel
            // 
            resources.ApplyResources(this._positionLabel, "_positionLabel");
            this._positionLabel.Name = "_positionLabel";
            this._positionLabel.MouseEnter += new EventHandler(this.OnMouseEnter);
            this._positionLabel.MouseLeave += new EventHandler(this.OnMouseLeave);
            // 
            // _bluetoothLabel
            // 
            resources.ApplyResources(this._bluetoothLabel, "_bluetoothLabel");
            this._bluetoothLabel.Name = "_bluetoothLabel";
            this._bluetoothLabel.MouseEnter += new EventHandler(this.OnMouseEnter);
            this._bluetoothLabel.MouseLeave += new EventHandler(this.OnMouseLeave);
            // 
            // _descriptionLabel
            // 
            resources.ApplyResources(this._descriptionLabel, "_descriptionLabel");
            this._descriptionLabel.Name = "_descriptionLabel";
            // 
            // _lightLabel
            // 
            resources.ApplyResources(this._lightLabel, "_lightLabel");
            this._lightLabel.Name = "_lightLabel";
            this._lightLabel.MouseEnter += new EventHandler(this.OnMouseEnter);
            this._lightLabel.MouseLeave += new EventHandler(this.OnMouseLeave);
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // LorvitorPSGRespiratoryPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.tableLayoutPanel3);
            this.Controls.Add(this.tableLayoutPanel2);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.pictureBox1);
            this.DoubleBuffered = true;
            this.Name = "LorvitorPSGRespiratoryPage";
            this.Load += new EventHandler(this.LorvitorT1HeadBoxPage_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
