/*
 * Wizard page for the name and description of the T3 recording template held in the shared
 * DeviceUIContext. The fields are filled from the context on load and on every activation. They
 * are written back when the page is left, with the device type forced to the T3 value. The page is
 * valid when the name is non-empty and either the name box is read-only or the optional callback
 * accepts the name.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.DataManagementFW;
using BraneRix.UI.Forms;

namespace BraneRix.Devices.AlsaVia.T3
{
    public class LorvitorT3TemplatePropertiesPage : WizardPage
    {
        /// <summary>
        /// Device type written into the template and passed to the name callback.
        /// </summary>
        private const string T3DeviceType = "TelmeTec.T3Device";

        private readonly DeviceUIContext _context;
        private readonly Func<string, string, bool> _validateNameCallback;
        private IContainer components;
        private TableLayoutPanel tableLayoutPanel2;
        private Label label1;
        private Label label2;
        private TextBox _nameTextBox;
        private Label _deviceLabel;
        private Label label5;
        private TextBox _descriptionTextBox;
        private Label label3;
        private ErrorProvider _errorProvider;
        private PictureBox _devicePictureBox;

        public LorvitorT3TemplatePropertiesPage(DeviceUIContext context, Func<string, string, bool> validateName)
        {
            InitializeComponent();
            _validateNameCallback = validateName;

            _context = context;
            Title = Strings.Template;
            Description = Strings.TemplateProperties;
        }

        /// <summary>
        /// IsNameValid runs first even for an empty name, so the error icon is updated (cleared)
        /// before the empty check fails.
        /// </summary>
        public override bool IsValid => IsNameValid() && !string.IsNullOrEmpty(_nameTextBox.Text);

        private bool IsNameValid()
        {
            // A read-only name is accepted as it is, skipping the callback and the error state.
            if (_nameTextBox.ReadOnly)
            {
                return true;
            }
            bool valid = true;
            if (_validateNameCallback!=null)
            {
                // The callback gets the typed name and the T3 device type; true means the name is
                // acceptable.
                valid = _validateNameCallback(_nameTextBox.Text, T3DeviceType);
            }
            UpdateErrorState(valid);
            return valid;
        }

        private void LorvitorT3TemplatePropetiesPage_Load(object sender, EventArgs e)
        {
            PopulateControls();
        }

        public override void OnSetActive()
        {
            PopulateControls();
        }

        public override void OnKillActive()
        {
            UpdateTemplate();
        }

        private void PopulateControls()
        {
            if (_context == null)
            {
                return;
            }
            _deviceLabel.Text = Strings.LorvitorT3;

            _nameTextBox.Text = _context.RecordingTemplate.Name;
            _descriptionTextBox.Text = _context.RecordingTemplate.Description;
            // The NameReadOnly context property, default false, locks the name box.
            _nameTextBox.ReadOnly = _context.Properties.GetBool("NameReadOnly", false);
        }

        private void UpdateErrorState(bool valid)
        {
            // An empty name is invalid but shows no error icon; only a rejected non-empty name
            // does.
            if (!string.IsNullOrEmpty(_nameTextBox.Text) && !valid)
            {
                _errorProvider.SetError(_nameTextBox, Strings.ErrorNameAlreadyExists + @"!");
            }
            else
            {
                _errorProvider.Clear();
            }
        }

        private void UpdateTemplate()
        {
            if (_context==null)
            {
                return;
            }
            _context.RecordingTemplate.Name = _nameTextBox.Text;
            _context.RecordingTemplate.DeviceType = T3DeviceType;
            _context.RecordingTemplate.Description = _descriptionTextBox.Text;
        }

        private void _nameTextBox_TextChanged(object sender, EventArgs e)
        {
            RaiseStatusChanged();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LorvitorT3TemplatePropertiesPage));
            tableLayoutPanel2 = new TableLayoutPanel();
            label1 = new Label();
            label2 = new Label();
            _nameTextBox = new TextBox();
            _deviceLabel = new Label();
            label5 = new Label();
            _descriptionTextBox = new TextBox();
            label3 = new Label();
            _errorProvider = new ErrorProvider(components);
            _devicePictureBox = new PictureBox();
            tableLayoutPanel2.SuspendLayout();
            ((ISupportInitialize)_errorProvider).BeginInit();
            ((ISupportInitialize)_devicePictureBox).BeginInit();
            SuspendLayout();
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(tableLayoutPanel2, "tableLayoutPanel2");
            tableLayoutPanel2.BackColor = Color.White;
            tableLayoutPanel2.Controls.Add(label1, 0, 0);
            tableLayoutPanel2.Controls.Add(label2, 0, 1);
            tableLayoutPanel2.Controls.Add(_nameTextBox, 1, 0);
            tableLayoutPanel2.Controls.Add(_deviceLabel, 1, 1);
            tableLayoutPanel2.Controls.Add(label5, 0, 3);
            tableLayoutPanel2.Controls.Add(_descriptionTextBox, 1, 3);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            // 
            // _nameTextBox
            // 
            resources.ApplyResources(_nameTextBox, "_nameTextBox");
            _nameTextBox.Name = "_nameTextBox";
            _nameTextBox.TextChanged += _nameTextBox_TextChanged;
            // 
            // _deviceLabel
            // 
            resources.ApplyResources(_deviceLabel, "_deviceLabel");
            _deviceLabel.Name = "_deviceLabel";
            // 
            // label5
            // 
            resources.ApplyResources(label5, "label5");
            label5.Name = "label5";
            // 
            // _descriptionTextBox
            // 
            resources.ApplyResources(_descriptionTextBox, "_descriptionTextBox");
            _descriptionTextBox.Name = "_descriptionTextBox";
            // 
            // label3
            // 
            resources.ApplyResources(label3, "label3");
            label3.Name = "label3";
            // 
            // _errorProvider
            // 
            _errorProvider.ContainerControl = this;
            // 
            // _devicePictureBox
            // 
            _devicePictureBox.Image = Properties.Resources.lorvitor_T3_logo;
            resources.ApplyResources(_devicePictureBox, "_devicePictureBox");
            _devicePictureBox.Name = "_devicePictureBox";
            _devicePictureBox.TabStop = false;
            // 
            // LorvitorT3TemplatePropertiesPage
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            Controls.Add(_devicePictureBox);
            Controls.Add(label3);
            Controls.Add(tableLayoutPanel2);
            Name = "LorvitorT3TemplatePropertiesPage";
            Load += LorvitorT3TemplatePropetiesPage_Load;
            tableLayoutPanel2.ResumeLayout(false);
            tableLayoutPanel2.PerformLayout();
            ((ISupportInitialize)_errorProvider).EndInit();
            ((ISupportInitialize)_devicePictureBox).EndInit();
            ResumeLayout(false);
        }
    }
}
