/*
 * Edits a subject's address, city, state, postal code, phone and email as a settings page.
 * InitializeSettings copies the subject's values into the text boxes, adds custom properties for
 * the subject and clears the dirty flag. Any typing sets the flag again. OnApply writes the box
 * texts back to the subject and clears it.
 */
using System;
using System.Drawing;
using System.Threading.Tasks;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;

namespace BraneRix.UI.Forms.Settings
{
    public partial class SubjectInfoAddressPage : SettingsPage
    {
        private readonly IWorkspace _workspace;
        private readonly ISubjectInfo _subjectInfo;

        public SubjectInfoAddressPage( IWorkspace workspace, ISubjectInfo subjectInfo )
        {
            _workspace = workspace;
            _subjectInfo = subjectInfo;

            InitializeComponent();

            // Set after InitializeComponent so these strings replace the designer's fixed label
            // text.
            _addressDivider.Label = Strings.PatientAddress;
            _cityDivider.Label = Strings.City;
            _stateDivider.Label = Strings.State;
            _postalCodeDivider.Label = Strings.PostalCode;
            _phoneDivider.Label = Strings.Phone;
            _emailDivider.Label = Strings.Email;
        }

        public override bool MatchesTabGroup( string tabGroup )
        {
            // Matches either the localized heading or the fixed tab group name "Address".
            return Heading == tabGroup || tabGroup == "Address";
        }

        public override string Heading
        {
            get { return Strings.PatientAddress; }
        }

        public override Task OnApply()
        {
            base.OnApply();

            _subjectInfo.Address = _addressTextBox.Text;
            _subjectInfo.City = _cityTextBox.Text;
            _subjectInfo.Phone = _phoneTextBox.Text;
            _subjectInfo.State = _stateTextBox.Text;
            _subjectInfo.PostalCode = _postalCodeTextBox.Text;
            _subjectInfo.Email = _emailTextBox.Text;

            // The subject now holds the box texts, so nothing is pending.
            IsDirty = false;

            return Task.CompletedTask;
        }


        public override Image Image
        {
            get { return Images.SubjectAddress; }
        }

        protected override Task InitializeSettings()
        {
            // Setting Text raises TextChanged and marks the page dirty, which is why IsDirty is
            // reset at the end.
            _addressTextBox.Text = _subjectInfo.Address;
            _cityTextBox.Text = _subjectInfo.City;
            _phoneTextBox.Text = _subjectInfo.Phone;
            _stateTextBox.Text = _subjectInfo.State;
            _postalCodeTextBox.Text = _subjectInfo.PostalCode;
            _emailTextBox.Text = _subjectInfo.Email;
            // Keeps the email box as wide as the address box.
            _emailTextBox.Width = _addressTextBox.Width;

            AddCustomProperties( _workspace, _subjectInfo.SubjectGuid );

            IsDirty = false;

            return Task.CompletedTask;
        }

        /// <summary>
        /// Shared by all six text boxes; any change, including one made in code, marks the page
        /// dirty.
        /// </summary>
        private void textBox_TextChanged( object sender, EventArgs e )
        {
            IsDirty = true;
        }
    }
}
