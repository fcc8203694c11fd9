/*
 * Lets the user review and edit a subject's details on a device wizard page, moving them between
 * the context's ISubjectInfo and the form. OnSetActive loads the context's subject into the
 * controls through SetPatientInfo, and OnApply writes them back through StoreResults, together
 * with any PIN chosen in the PIN dialog. Height and weight are shown in the unit system read from
 * settings and converted back before they are stored or used for BMI. The page counts as valid,
 * and its hint label hides, once a first name or an ID has been entered.
 */
using System;
using System.Windows.Forms;
using BraneRix.UI.Forms;
using BraneRix.ComponentModel;
using BraneRix.DataEngine.DeviceSupport;
using BraneRix.UI.Forms.Dialogs;

namespace BraneRix.Devices.AlsaVia
{
    public partial class SubjectInfoWizardPage : WizardPage
    {
        private DeviceUIContext _context = null;
        private bool _dataSet = false;
        /// <summary>
        /// Display unit system; it stays at its default unless application settings supply another.
        /// </summary>
        private SystemUnits _units = new SystemUnits();
        private bool _allowEditingOfID = false;
        /// <summary>
        /// Last subject loaded into the controls, so returning to the page does not overwrite edits
        /// made to the same subject.
        /// </summary>
        private ISubjectInfo _oldSubjectInfo = null;
        /// <summary>
        /// Holds the PIN picked in the PIN dialog; it is applied in OnApply only when _pinNumberSet
        /// is true.
        /// </summary>
        private string _newPinNumber = String.Empty;
        private bool _pinNumberSet = false;

        public SubjectInfoWizardPage(DeviceUIContext context)
        {
            _context = context;
            this.InitializeComponent();

            // Swaps one particular localized title text for a shorter one; any other title is left
            // as it is.
            if (this.Title == "INFORMATIONS RELATIVES AU PATIENT")
            {
                this.Title = "Information sur le patient";
            }

            // Read properties from Settings
            if (_context.Application  != null)
            {
                SystemUnits.UnitSystem units = (SystemUnits.UnitSystem)_context.Application.Settings.GetIntValue("UnitSystem", 0);
                _units.System = units;

                _allowEditingOfID = _context.Application.Settings.GetBoolValue("AllowEditingOfPatientID", false);
            }

            this._weightUnitLabel.Text = _units.WeightUnit;
            this._heightUnitLabel.Text = _units.LengthUnit;

            // Adjust UI elements.
            this._beforeFinishingLabel.Left = Width - 5 - this._beforeFinishingLabel.Width;

            int nVersion = LorvitorDeviceUtilities.GetVersionFromDevice(_context.Device);

            // The next statement hides the attach-files link whatever the device version is.
            this._addFilesLinkLabel.Visible = (nVersion > 2);

            this._addFilesLinkLabel.Visible = false;
            // The PIN link is hidden for one specific device ID.
            if (_context.DeviceID == "TelmeTec.T3Device")
            {
                this._changeDevicePinLinkLabel.Visible = false;
            }
        }

        /// <summary>
        /// Copies the form into the context's subject. The new PIN goes into the recording template
        /// only if the dialog changed it and a template exists.
        /// </summary>
        public override void OnApply()
        {
            this.StoreResults(_context.SubjectInfo);
            if (_context.RecordingTemplate != null)
            {
                if (_pinNumberSet)
                {
                    _context.RecordingTemplate.Properties["PinNumber"] = _newPinNumber;
                }
            }
        }

        public override void OnSetActive()
        {
            // Reference comparison, so a new subject object reloads the form while the same object
            // keeps the user's unsaved edits.
            if (_context.SubjectInfo != _oldSubjectInfo)
            {
                this.SetPatientInfo(_context.SubjectInfo);
                _oldSubjectInfo = _context.SubjectInfo;
            }
        }

        /// <summary>
        /// The middle name is merged into the first-name box, which is why StoreResults clears
        /// MiddleName when saving.
        /// </summary>
        private void SetPatientInfo(ISubjectInfo info)
        {
            if (string.IsNullOrEmpty(info.MiddleName))
            {
                this._firstNameTextBox.Text = info.FirstName.Trim();
            }
            else
            {
                this._firstNameTextBox.Text = info.FirstName.Trim() + " " + info.MiddleName.Trim();
            }

            this._lastNameTextBox.Text = info.LastName.Trim();
            this._idTextBox.Text = info.ID;
            // The ID can be edited if the subject allows it or if the AllowEditingOfPatientID
            // setting is on.
            this._idTextBox.ReadOnly = info.IDIsReadOnly && !_allowEditingOfID;

            this._notes.Text = info.Notes;
            // Notes kept as RTF are turned into plain text by loading them into a temporary
            // RichTextBox.
            if (info.Notes.StartsWith("{\\rtf1"))
            {
                RichTextBox tb = new RichTextBox();
                tb.Rtf = info.Notes;
                this._notes.Text = tb.Text;
            }
            else
            {
                this._notes.Text = info.Notes;
            }

            if (info.IsWeightValid)
            {
                // Stored values are converted into display units and shown with one decimal place.
                this._weightTextBox.Text = _units.ToWeight(info.Weight).ToString("F1");
            }
            else
            {
                this._weightTextBox.Text = String.Empty;
            }

            if (info.IsHeightValid)
            {
                this._heightTextBox.Text = _units.ToLength(info.Height).ToString("F1");
            }
            else
            {
                this._heightTextBox.Text = String.Empty;
            }

            if (info.IsHeightValid && info.IsWeightValid)
            {
                this._bmiLabelValue.Text = info.BMI.ToString();
            }
            else
            {
                this._bmiLabelValue.Text = "";
            }

            if (info.Gender == GenderType.Male)
            {
                this._maleGender.Checked = true;
            }
            else if (info.Gender == GenderType.Female)
            {
                this._femaleGender.Checked = true;
            }
            else
            {
                // An undefined gender clears both radio buttons, so StoreResults reads it back as
                // Undefined.
                this._maleGender.Checked = false;
                this._femaleGender.Checked = false;
            }

            if (info.DateOfBirth != null)
            {
                try
                {
                    // Setting the picker raises ValueChanged, which checks the date radio. The
                    // catch branch covers values the picker rejects and falls back to the
                    // not-available choice.
                    this._dateOfBirth.Value = info.DateOfBirth.Value;
                }
                catch
                {
                    this._dateOfBirth.Value = new DateTime(1960, 1, 1);
                    this._dateBirthNA.Checked = true;
                }
            }
            else
            {
                // The default date is set before checking the not-available radio, so the
                // ValueChanged handler cannot leave the date radio selected.
                this._dateOfBirth.Value = new DateTime(1960, 1, 1);
                this._dateBirthNA.Checked = true;
            }

            this._tagsTextBox.Text = this._context.RecordingTemplate.Tags;
        }

        /// <summary>
        /// Does nothing on a null subject. Height and weight are written only when their text
        /// parses, so a blank or invalid box keeps the subject's previous value.
        /// </summary>
        private void StoreResults(ISubjectInfo info)
        {
            if (info == null)
            {
                return;
            }

            info.FirstName = this._firstNameTextBox.Text;
            info.LastName = this._lastNameTextBox.Text;
            info.MiddleName = String.Empty;
            info.ID = this._idTextBox.Text;
            info.Notes = this._notes.Text;

            if (this._dateBirthNA.Checked)
            {
                info.DateOfBirth = null;
            }
            else
            {
                info.DateOfBirth = this._dateOfBirth.Value;
            }

            if (this._maleGender.Checked)
            {
                info.Gender = GenderType.Male;
            }
            else if (this._femaleGender.Checked)
            {
                info.Gender = GenderType.Female;
            }
            else
            {
                info.Gender = GenderType.Undefined;
            }

            double heightFt = 0;
            if (double.TryParse(this._heightTextBox.Text, out heightFt))
            {
                // The box holds display units, so the value is converted back to the subject's own
                // units.
                info.Height = this._units.FromLength(heightFt);
            }

            double weightLbs = 0;
            if (double.TryParse(this._weightTextBox.Text, out weightLbs))
            {
                info.Weight = _units.FromWeight(weightLbs);
            }


            // Tags are stored on the recording template, not on the subject.
            this._context.RecordingTemplate.Tags = this._tagsTextBox.Text;
        }

        private void OnHeightTextChanged(object sender, EventArgs e)
        {
            this.UpdateBMIContent();
        }

        private void OnWeightTextChanged(object sender, EventArgs e)
        {
            this.UpdateBMIContent();
        }

        /// <summary>
        /// Both boxes must parse. The values are converted to the subject's units before
        /// CalculateBMI is called, and a NaN result or a parse failure blanks the label.
        /// </summary>
        private void UpdateBMIContent()
        {
            double heightFt = 0;
            double weightLbs = 0;

            if (double.TryParse(this._heightTextBox.Text, out heightFt) && double.TryParse(this._weightTextBox.Text, out weightLbs))
            {
                heightFt = _units.FromLength(heightFt);
                weightLbs = this._units.FromWeight(weightLbs);

                double bmi = _context.SubjectInfo.CalculateBMI(heightFt, weightLbs);
                if (double.IsNaN(bmi))
                {
                    this._bmiLabelValue.Text = "";
                }
                else
                {
                    this._bmiLabelValue.Text = bmi.ToString();
                }
            }
            else
            {
                this._bmiLabelValue.Text = String.Empty;
            }
        }

        private void _dateOfBirth_ValueChanged(object sender, EventArgs e)
        {
            // Picking a date is taken to mean the date is known.
            this._dateOfBirthRadio.Checked = true;
        }

        public override bool IsValid
        {
            get
            {
                // The wizard accepts the page once either the first name or the ID is non-empty.
                if (this._firstNameTextBox.Text.Length > 0 || this._idTextBox.Text.Length > 0)
                {
                    return true;
                }
                return false;
            }
        }

        private void OnIDTextChanged(object sender, EventArgs e)
        {
            if (this._firstNameTextBox.Text.Length > 0 || this._idTextBox.Text.Length > 0)
            {
                this._beforeFinishingLabel.Visible = false;
            }
            else
            {
                this._beforeFinishingLabel.Visible = true;
            }
            // Lets the wizard query IsValid again after the required fields change.
            this.RaiseStatusChanged();
        }

        /// <summary>
        /// Points the workspace at this page's subject and saves the current edits first, so the
        /// dialog opens with them. The workspace's own subject is put back whatever the dialog
        /// returns.
        /// </summary>
        private void OnEditInfo(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (_context.Workspace != null)
            {
                ISubjectInfo oldInfo = _context.Workspace.SubjectInfo;
                _context.Workspace.SubjectInfo = _context.SubjectInfo;
                this.StoreResults(_context.SubjectInfo);
                if (_context.Workspace.Dialogs.Show(DialogID.RecordingPatientInformation) == DialogResult.OK)
                {
                    // The dialog may have replaced the workspace subject, so the context takes it
                    // and the form reloads.
                    _context.SubjectInfo = _context.Workspace.SubjectInfo;
                    this.SetPatientInfo(_context.SubjectInfo);
                }
                _context.Workspace.SubjectInfo = oldInfo;
            }
        }

        private void _dateBirthNA_CheckedChanged(object sender, EventArgs e)
        {
            // Both radios share a group box, so this runs whenever the choice flips; the picker is
            // enabled only while the date radio is checked.
            this._dateOfBirth.Enabled = this._dateOfBirthRadio.Checked;
        }

        private void _dateOfBirthRadio_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void _addFilesLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using (AttachFilesDialog dlg = new AttachFilesDialog(_context.RecordingTemplate.Files))
            {
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    // On OK the template's file list is replaced entirely by the dialog's
                    // selection.
                    _context.RecordingTemplate.Files.Clear();
                    foreach (string fileName in dlg.FileNames)
                    {
                        _context.RecordingTemplate.Files.Add(fileName);
                    }
                }
            }
        }

        /// <summary>
        /// While the birth date is marked as not available, an ID of at least six characters is
        /// read as two-digit day, month and year. Parse failures leave -1, which makes the DateTime
        /// constructor throw, and the empty catch then ignores the ID.
        /// </summary>
        private void _idTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (_dateBirthNA.Checked)
            {
                if (_idTextBox.Text.Length > 5)
                {
                    int day = -1;
                    int month = -1;
                    int year = -1;

                    int.TryParse(this._idTextBox.Text.Substring(0, 2), out day);
                    int.TryParse(this._idTextBox.Text.Substring(2, 2), out month);
                    int.TryParse(this._idTextBox.Text.Substring(4, 2), out year);
                    try
                    {
                        // Two-digit years below the current year's last two digits plus one fall
                        // in the 2000s, others in the 1900s. With a current value of 25, a year
                        // field of 03 gives 2003 and 90 gives 1990.
                        int nYear = DateTime.Now.Year % 100;
                        nYear++;
                        int century = 1900;
                        if (nYear > year)
                        {
                            century = 2000;
                        }
                        DateTime dob = new DateTime(century + year, month, day);
                        // A date outside the years 1901 to 2049 is ignored; an accepted one fills
                        // the picker and selects the date radio.
                        if (dob.Year > 1900 && dob.Year < 2050)
                        {
                            this._dateOfBirth.Value = dob;
                            this._dateOfBirthRadio.Checked = true;
                        }
                    }
                    catch { }
                }
            }
        }

        private void OnFirstNameTextChnaged(object sender, EventArgs e)
        {
            // Same rule as OnIDTextChanged, because either field can satisfy IsValid.
            if (this._firstNameTextBox.Text.Length > 0 || this._idTextBox.Text.Length > 0)
            {
                this._beforeFinishingLabel.Visible = false;
            }
            else
            {
                this._beforeFinishingLabel.Visible = true;
            }
            this.RaiseStatusChanged();
        }

        private void _changeDevicePinLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string currPinNumber = _context.Device.Properties.GetString("PinNumber", String.Empty);

            using (SetDevicePinNumberDialog dlg = new SetDevicePinNumberDialog(currPinNumber))
            {
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    // Only a changed PIN is recorded; the device is not updated until OnApply
                    // writes it into the recording template.
                    if (currPinNumber != dlg.PinNumber)
                    {
                        _pinNumberSet = true;
                        _newPinNumber = dlg.PinNumber;
                    }
                }
            }
        }
    }
}
