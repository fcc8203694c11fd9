/*
 * A wizard page that shows and edits the name and description of the recording template held in a
 * shared DeviceUIContext. The controls are filled from the context when the page loads and each
 * time it becomes active. Edits are written back only when the page is left through OnKillActive.
 * Validity comes from IsValid: a read-only name always passes, otherwise the supplied callback
 * decides, and checking also sets or clears the error marker next to the name box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.DataManagementFW;
using Lorvitor.DataManagementFW.UIExtensions;
using BraneRix.UI.Forms;

namespace BraneRix.Devices.AlsaVia.C1
{
    public class LorvitorC1ADCTemplatePropetiesPage : WizardPage
    {
        /// <summary>
        /// Shared with the other wizard pages; when null, PopulateControls and UpdateTemplate do
        /// nothing and the controls keep their designer values.
        /// </summary>
        private readonly DeviceUIContext _context;
        /// <summary>
        /// Receives the typed name and a fixed type key and returns false to reject the name; when
        /// null, every non-empty name passes.
        /// </summary>
        private Func<string, string, bool> _validateNameCallback;

        private System.ComponentModel.IContainer components;
        private TableLayoutPanel tableLayoutPanel2;
        private Label label1;
        private Label label2;
        private TextBox _nameTextBox;
        private Label _deviceLabel;
        private Label label5;
        private TextBox _descriptionTextBox;
        private Label label3;
        private ErrorProvider _errorProvider;

        public LorvitorC1ADCTemplatePropetiesPage(DeviceUIContext context, Func<string, string, bool> validateName)
        {
            InitializeComponent();
            Title = Strings.Template;
            Description = Strings.TemplateProperties;
            _validateNameCallback = validateName;
            _context = context;
        }

        /// <summary>
        /// NameIsValid is evaluated first, so the error marker is refreshed even when the name is
        /// empty; an empty name then fails through the second test without showing a marker.
        /// </summary>
        public override bool IsValid => NameIsValid() && !string.IsNullOrEmpty(_nameTextBox.Text);

        private bool NameIsValid()
        {
            // A read-only name comes from the template itself, so it is not checked against the
            // callback again.
            if (_nameTextBox.ReadOnly)
            {
                return true;
            }

            var valid = true;
            if (_validateNameCallback != null)
            {
                valid = _validateNameCallback(_nameTextBox.Text, "TelmeTec.T3Device");
            }

            UpdateErrorState(valid);
            return valid;
        }

        private void LorvitorT1TemplatePropetiesPage_Load(object sender, EventArgs e)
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

            _deviceLabel.Text = Strings.LorvitorC1;
            _nameTextBox.Text = _context.RecordingTemplate.Name;
            _descriptionTextBox.Text = _context.RecordingTemplate.Description;
            // The flag is put into the context properties by the wizard that creates this page,
            // from the template's IsTemporary value.
            _nameTextBox.ReadOnly = _context.Properties.GetBool("NameReadOnly");
        }

        private void UpdateTemplate()
        {
            if (_context == null)
            {
                return;
            }

            _context.RecordingTemplate.Name = _nameTextBox.Text;
            // The device type is stamped from the context on every page exit, so it always matches
            // the wizard's device ID.
            _context.RecordingTemplate.DeviceType = _context.DeviceID;
            _context.RecordingTemplate.Description = _descriptionTextBox.Text;
        }

        private void UpdateErrorState(bool valid)
        {
            // Example: an empty name with valid false still clears the marker; only a non-empty,
            // rejected name gets the error.
            if (string.IsNullOrEmpty(_nameTextBox.Text) || valid)
            {
                _errorProvider.Clear();
                return;
            }

            _errorProvider.SetError(_nameTextBox, Strings.ErrorNameAlreadyExists + "!");
        }

        private void _nameTextBox_TextChanged(object sender, EventArgs e)
        {
            // Every keystroke signals a status change, so validity is re-checked while the user
            // types.
            RaiseStatusChanged();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(LorvitorC1ADCTemplatePropetiesPage));
            tableLayoutPanel2 = new TableLayoutPanel();
            label1 = new Label();
            label2 = new Label();
            _nameTextBox = new TextBox();
            _deviceLabel = new Label();
            label5 = new Label();
            _descriptionTextBox = new TextBox();
            label3 = new Label();
            _errorProvider = new ErrorProvider(components);
            tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)_errorProvider).BeginInit();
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
            tableLayoutPanel2.Controls.Add(label5, 0, 2);
            tableLayoutPanel2.Controls.Add(_descriptionTextBox, 1, 2);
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
            // LorvitorC1ADCTemplatePropetiesPage
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            Controls.Add(label3);
            Controls.Add(tableLayoutPanel2);
            Name = "LorvitorC1ADCTemplatePropetiesPage";
            Load += LorvitorT1TemplatePropetiesPage_Load;
            tableLayoutPanel2.ResumeLayout(false);
            tableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)_errorProvider).EndInit();
            ResumeLayout(false);
        }
    }
}
