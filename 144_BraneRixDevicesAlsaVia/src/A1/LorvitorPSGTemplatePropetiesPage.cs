/*
 * Wizard page for the recording template's name and description, also showing the device name and
 * logo. PopulateControls fills the boxes from the context's recording template on load and on each
 * activation. UpdateTemplate writes the name, the description and the context's DeviceID back when
 * the page is left. Validity needs a non-empty name that the supplied callback accepts, unless the
 * context's NameReadOnly property has made the name box read-only. Each edit of the name raises a
 * status change so the wizard asks IsValid again, which also refreshes the error icon.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.DataManagementFW;
using BraneRix.Devices.AlsaVia.Properties;

namespace BraneRix.Devices.AlsaVia.A1
{
    public class LorvitorPSGTemplatePropetiesPage : BraneRix.UI.Forms.WizardPage
    {
        private readonly DeviceUIContext _context;
        /// <summary>
        /// Receives the name and a device key string and returns whether the name is allowed; when
        /// it is null, every name passes.
        /// </summary>
        private Func<string, string, bool> _validateNameCallback;
        private readonly bool _isAmbulatoryTemplate;

        private IContainer components;
        private TableLayoutPanel tableLayoutPanel2;
        private Label label1;
        private Label label2;
        private TextBox _nameTextBox;
        private Label _deviceLabel;
        private Label label5;
        private TextBox _descriptionTextBox;
        private Label _descriptionLabel;
        private ErrorProvider _errorProvider;
        private PictureBox _deviceLogoPictureBox;

        public LorvitorPSGTemplatePropetiesPage(DeviceUIContext context, Func<string, string, bool> validateName, bool isAmbulatoryTemplate, string description)
        {
            InitializeComponent();

            Title = Strings.Properties;
            Description = Strings.Properties;

            _descriptionLabel.Text = description;

            _validateNameCallback = validateName;
            this._isAmbulatoryTemplate = isAmbulatoryTemplate;

            this._context = context;
        }
        /// <summary>
        /// NameIsValid runs first on every call, so the error icon is refreshed even when the box
        /// is empty; the empty check then makes the page invalid anyway.
        /// </summary>
        public override bool IsValid
        {
            get { return NameIsValid() && !String.IsNullOrEmpty(_nameTextBox.Text); }
        }
        /// <summary>
        /// A read-only name is accepted without calling the callback. Otherwise the callback gets
        /// the text and a key chosen by the ambulatory flag.
        /// </summary>
        private bool NameIsValid()
        {
            if (_nameTextBox.ReadOnly)
            {
                return true;
            }
            bool nameIsValid = true;
            if (_validateNameCallback != null)
            {
                nameIsValid = _validateNameCallback(_nameTextBox.Text, _isAmbulatoryTemplate ? "TelmeTec.A1Device" : "TelmeTec.A1OnlineDevice");
            }
            UpdateErrorState(nameIsValid);
            return nameIsValid;
        }
        private void LorvitorT1TemplatePropetiesPage_Load(object sender, EventArgs e)
        {
            PopulateControls();
        }
        public override void OnSetActive()
        {
            PopulateControls();
        }

        private void PopulateControls()
        {
            if (_context == null)
            {
                return;
            }
            _deviceLabel.Text = Strings.LorvitorA1;
            _nameTextBox.Text = _context.RecordingTemplate.Name;
            _descriptionTextBox.Text = _context.RecordingTemplate.Description;

            // The read-only state is set on each fill, and it decides whether NameIsValid consults
            // the callback at all.
            _nameTextBox.ReadOnly = _context.Properties.GetBool("NameReadOnly", false);
        }

        /// <summary>
        /// An empty name shows no error icon, leaving that case to IsValid; a non-empty name the
        /// callback rejected shows the name-exists message.
        /// </summary>
        private void UpdateErrorState(bool valid)
        {
            if (String.IsNullOrEmpty(_nameTextBox.Text) || valid)
            {
                _errorProvider.Clear();
                return;
            }
            _errorProvider.SetError(_nameTextBox, Strings.ErrorNameAlreadyExists + "!");
        }

        /// <summary>
        /// Raising the status change lets the wizard re-query IsValid on every keystroke.
        /// </summary>
        void _nameTextBox_TextChanged(object sender, EventArgs e)
        {
            RaiseStatusChanged();
        }
        public override void OnKillActive()
        {
            UpdateTemplate();
        }
        /// <summary>
        /// Returns without change when no context was given; otherwise the device type is set from
        /// the context's DeviceID along with the name and description.
        /// </summary>
        private void UpdateTemplate()
        {
            if (_context == null)
            {
                return;
            }
            _context.RecordingTemplate.Name = _nameTextBox.Text;
            _context.RecordingTemplate.DeviceType = _context.DeviceID;
            _context.RecordingTemplate.Description = _descriptionTextBox.Text;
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
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LorvitorPSGTemplatePropetiesPage));
            this.tableLayoutPanel2 = new TableLayoutPanel();
            this.label1 = new Label();
            this.label2 = new Label();
            this._nameTextBox = new TextBox();
            this._deviceLabel = new Label();
            this.label5 = new Label();
            this._descriptionTextBox = new TextBox();
            this._descriptionLabel = new Label();
            this._errorProvider = new ErrorProvider(this.components);
            this._deviceLogoPictureBox = new PictureBox();
            this.tableLayoutPanel2.SuspendLayout();
            ((ISupportInitialize)(this._errorProvider)).BeginInit();
            ((ISupportInitialize)(this._deviceLogoPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanel2.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.label2, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this._nameTextBox, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this._deviceLabel, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.label5, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this._descriptionTextBox, 1, 3);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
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
            // _nameTextBox
            // 
            resources.ApplyResources(this._nameTextBox, "_nameTextBox");
            this._nameTextBox.Name = "_nameTextBox";
            this._nameTextBox.TextChanged += new EventHandler(this._nameTextBox_TextChanged);
            // 
            // _deviceLabel
            // 
            resources.ApplyResources(this._deviceLabel, "_deviceLabel");
            this._deviceLabel.Name = "_deviceLabel";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // _descriptionTextBox
            // 
            resources.ApplyResources(this._descriptionTextBox, "_descriptionTextBox");
            this._descriptionTextBox.Name = "_descriptionTextBox";
            // 
            // _descriptionLabel
            // 
            resources.ApplyResources(this._descriptionLabel, "_descriptionLabel");
            this._descriptionLabel.Name = "_descriptionLabel";
            // 
            // _errorProvider
            // 
            this._errorProvider.ContainerControl = this;
            // 
            // _deviceLogoPictureBox
            // 
            this._deviceLogoPictureBox.Image = Resources.lorvitor_A1_logo;
            resources.ApplyResources(this._deviceLogoPictureBox, "_deviceLogoPictureBox");
            this._deviceLogoPictureBox.Name = "_deviceLogoPictureBox";
            this._deviceLogoPictureBox.TabStop = false;
            // 
            // LorvitorPSGTemplatePropetiesPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this._deviceLogoPictureBox);
            this.Controls.Add(this._descriptionLabel);
            this.Controls.Add(this.tableLayoutPanel2);
            this.Name = "LorvitorPSGTemplatePropetiesPage";
            this.Load += new EventHandler(this.LorvitorT1TemplatePropetiesPage_Load);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            ((ISupportInitialize)(this._errorProvider)).EndInit();
            ((ISupportInitialize)(this._deviceLogoPictureBox)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
