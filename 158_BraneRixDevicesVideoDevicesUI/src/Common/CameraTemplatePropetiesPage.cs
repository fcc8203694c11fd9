using System;
using System.Drawing;
using System.Windows.Forms;
using BraneRix.CommonStrings;

using BraneRix.UI.Forms;

namespace BraneRix.Devices.VideoDevicesUI.Common
{
    internal partial class CameraTemplatePropetiesPage : WizardPage
    {
        private CameraPropertiesContext _context;

        //
        // Public Methods
        //
        public CameraTemplatePropetiesPage(CameraPropertiesContext cameraContext)
        {
            InitializeComponent();

            _context = cameraContext;

            Title = Strings.Template;
            Description = Strings.TemplateProperties;

            // image
            _cameraPictureBox.Image = _context.CameraImage;

            // description
            label3.Text = string.Format(Strings.CameraDescription, _context.CameraTitle);
        }

        /// <summary>
        /// Next is allowed for a non-empty name the callback accepts or that is the template's current
        /// name, and always allowed when the name box is read-only, whatever it holds.
        /// </summary>
        public override bool IsValid
        {
            get { return ((NameIsValid() || string.Equals(_nameTextBox.Text, _context.Template.Name)) && !string.IsNullOrEmpty(_nameTextBox.Text)) || _nameTextBox.ReadOnly; }
        }

        //
        // Private Methods
        //
        private bool NameIsValid()
        {
            // With no callback set, every name counts as valid; the callback gets the typed name
            // and the device ID.
            return (_context.ValidNameCallback == null) || _context.ValidNameCallback(_nameTextBox.Text, _context.DeviceID);
        }

        private void LorvitorT1TemplatePropetiesPage_Load(object sender, EventArgs e)
        {
            PopulateControls();

            if (!string.IsNullOrEmpty(_context.Template.Name))
            {
                _nameTextBox.BackColor = SystemColors.Window;
            }
        }

        public override void OnSetActive()
        {
        }

        public override void OnKillActive()
        {
            // Leaving the page writes the name and description into the shared template object,
            // even when the wizard is later cancelled.
            UpdateTemplate();
        }

        private void PopulateControls()
        {
            _deviceLabel.Text = _context.CameraTitle;

            _nameTextBox.Text = _context.Template.Name;
            _descriptionTextBox.Text = _context.Template.Description;
        }

        private void UpdateTemplate()
        {
            _context.Template.Name = _nameTextBox.Text;
            _context.Template.Description = _descriptionTextBox.Text;
        }

        private void UpdateErrorState(bool valid)
        {
            if (string.IsNullOrEmpty(_nameTextBox.Text))
            {
                _errorProvider.Clear();
                return;
            }

            if (valid)
            {
                _errorProvider.Clear();
            }
            else
            {
                _errorProvider.SetError(_nameTextBox, Strings.NameAlreadyExists);
            }
        }

        private void _nameTextBox_TextChanged(object sender, EventArgs e)
        {
            // An empty name shows no error here, though IsValid still rejects it. The template's
            // current name is not flagged even if the callback rejects it; IsValid accepts it too.
            if (string.IsNullOrEmpty(_nameTextBox.Text))
            {
                _errorProvider.Clear();
            }
            else if (NameIsValid() || string.Equals(_nameTextBox.Text, _context.Template.Name))
            {
                _errorProvider.Clear();
            }
            else
            {
                _errorProvider.SetError(_nameTextBox, Strings.NameAlreadyExists);
            }

            // Raised after every edit, whether or not the error state changed.
            RaiseStatusChanged();
        }
    }
}
