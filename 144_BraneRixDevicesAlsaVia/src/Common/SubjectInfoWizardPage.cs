/*
 * Builds a wizard page that lets the user review and edit a subject's details (name, ID, notes,
 * date of birth, gender, height, weight, recording tags) and an optional device PIN before a
 * recording. OnSetActive copies the context's current ISubjectInfo into the controls whenever that
 * object differs from the one last shown. Text-change handlers keep the BMI label, the "before
 * finishing" hint and the page's valid state current while the user types. OnApply writes the
 * controls back into the same object through StoreResults and adds the PIN to the recording
 * template. Tags and the PIN are held in fields until that apply step.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.DataManagementFW;
using BraneRix.UI.Forms;
using BraneRix.UI.Forms.Dialogs;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace BraneRix.Devices.AlsaVia.Common
{
    public class SubjectInfoWizardPage : WizardPage
    {
        readonly DeviceUIContext _context;
        readonly DeviceInformation _deviceInfo;
        /// <summary>
        /// Read once in the constructor from the "AllowEditingOfPatientID" setting; stays false
        /// when AppSettings is null.
        /// </summary>
        readonly bool _allowEditingOfID;
        /// <summary>
        /// Converts between the stored subject values and the weight and length units shown on
        /// screen, so every read and write of height or weight goes through it.
        /// </summary>
        readonly SystemUnits _units = new SystemUnits();
        /// <summary>
        /// Last subject object loaded into the controls; OnSetActive compares references against it
        /// so returning to the page does not overwrite edits made to the same object.
        /// </summary>
        ISubjectInfo _oldSubjectInfo;
        /// <summary>
        /// Set only when the PIN dialog returns OK; OnApply writes _newPinNumber to the template
        /// only when this is true.
        /// </summary>
        bool _pinNumberSet;
        string _newPinNumber = string.Empty;
        /// <summary>
        /// Working copy of the recording tags, filled from the template's ';'-separated string and
        /// written back by StoreResults.
        /// </summary>
        List<string> _tags = new List<string>();

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox _heightTextBox;
        private System.Windows.Forms.Label _heightUnitLabel;
        private System.Windows.Forms.TextBox _weightTextBox;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label _bmiLabelValue;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton _maleGender;
        private System.Windows.Forms.RadioButton _femaleGender;
        private System.Windows.Forms.ErrorProvider _errorProvider;
        private System.Windows.Forms.GroupBox _notesGroupBox;
        private System.Windows.Forms.TextBox _notes;
        private System.Windows.Forms.GroupBox _groupBox;
        private System.Windows.Forms.TextBox _idTextBox;
        private System.Windows.Forms.GroupBox _dateOfBirthGroupBox;
        private System.Windows.Forms.RadioButton _dateBirthNA;
        private System.Windows.Forms.DateTimePicker _dateOfBirth;
        private System.Windows.Forms.RadioButton _dateOfBirthRadio;
        private System.Windows.Forms.GroupBox _bodyMetrics;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label _weightUnitLabel;
        private System.Windows.Forms.Label _beforeFinishingLabel;
        private System.Windows.Forms.LinkLabel _editInfo;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.TextBox _lastNameTextBox;
        private System.Windows.Forms.TextBox _firstNameTextBox;
        private System.Windows.Forms.LinkLabel _changeDevicePinLinkLabel;
        private System.Windows.Forms.LinkLabel _tagLinkLabel;

        public SubjectInfoWizardPage(DeviceUIContext context, DeviceInformation deviceInfo)
        {
            this._context = context;
            this._deviceInfo = deviceInfo;

            InitializeComponent();

            // Without AppSettings the unit system keeps its default and the ID stays governed only
            // by info.IDIsReadOnly.
            if (_context.AppSettings != null)
            {
                SystemUnits.UnitSystem unit = (SystemUnits.UnitSystem)_context.AppSettings.GetIntValue("UnitSystem", 0);
                this._units.System = unit;
                _allowEditingOfID = _context.AppSettings.GetBoolValue("AllowEditingOfPatientID", false);
            }

            _weightUnitLabel.Text = this._units.WeightUnit;
            _heightUnitLabel.Text = this._units.LengthUnit;

            // Right-aligns the hint label with a 5-pixel margin, using the page width as it stands
            // after InitializeComponent.
            _beforeFinishingLabel.Left = this.Width - 5 - _beforeFinishingLabel.Width;

            if (_context.DeviceID == "TelmeTec.T3Device" || _context.DeviceID == "TelmeTec.T3SDevice")
            {
                _changeDevicePinLinkLabel.Visible = false;
            }

            _tagLinkLabel.Text = Strings.ClickToEditTags;
            // A template tag string of "a;b" becomes the list ["a","b"] and the link label text
            // "a;b".
            if (_context.RecordingTemplate != null && !string.IsNullOrEmpty(_context.RecordingTemplate.Tags))
                StoreTags(_context.RecordingTemplate.Tags.Split(';'));
            _tagLinkLabel.Click += new EventHandler(OnTagLinkLabelClicked);
        }

        public override void OnApply()
        {
            StoreResults(this._context.SubjectInfo);
            if (this._context.RecordingTemplate != null)
            {
                // The PIN is written only when there is a template to hold it, so a PIN chosen
                // without a template is dropped.
                if (this._pinNumberSet)
                {
                    this._context.RecordingTemplate.Properties["PinNumber"] = this._newPinNumber;
                }
            }
        }

        public override void OnSetActive()
        {
            if (_context.SubjectInfo != _oldSubjectInfo)
            {
                this.SetPatientInfo(this._context.SubjectInfo);
                _oldSubjectInfo = _context.SubjectInfo;
            }
        }

        /// <summary>
        /// Fills the controls from info. A middle name is appended to the first-name box, so the
        /// two are saved back together as the first name. RTF notes are shown as plain text by
        /// loading them into a throwaway RichTextBox. Height and weight are converted to display
        /// units with one decimal, and BMI is shown only when both are valid.
        /// </summary>
        private void SetPatientInfo(ISubjectInfo info)
        {
            if (String.IsNullOrEmpty(info.MiddleName))
            {
                this._firstNameTextBox.Text = info.FirstName.Trim();
            }
            else
            {
                string firstName = info.FirstName.Trim() + " " + info.MiddleName.Trim();
                this._firstNameTextBox.Text = firstName;
            }
            this._lastNameTextBox.Text = info.LastName.Trim();

            this._idTextBox.Text = info.ID;
            this._idTextBox.ReadOnly = info.IDIsReadOnly && !_allowEditingOfID;

            this._notes.Text = info.Notes;
            if (info.Notes.StartsWith(@"{\rtf1"))
            {
                var rtfBox = new RichTextBox();
                rtfBox.Rtf = info.Notes;
                this._notes.Text = rtfBox.Text;
            }
            else
            {
                this._notes.Text = info.Notes;
            }

            if (info.IsWeightValid)
                this._weightTextBox.Text = _units.ToWeight(info.Weight).ToString("F1");
            else
                this._weightTextBox.Text = String.Empty;
            if (info.IsHeightValid)
                this._heightTextBox.Text = _units.ToLength(info.Height).ToString("F1");
            else
                this._heightTextBox.Text = String.Empty;

            if (info.IsHeightValid && info.IsWeightValid)
            {
                this._bmiLabelValue.Text = info.BMI.ToString();
            }
            else
            {
                this._bmiLabelValue.Text = "";
            }

            if (info.Gender == GenderType.Male)
                this._maleGender.Checked = true;
            else if (info.Gender == GenderType.Female)
                this._femaleGender.Checked = true;
            else
            {
                this._femaleGender.Checked = false;
                this._maleGender.Checked = false;
            }

            // Setting the picker's Value raises ValueChanged when the value differs, which checks
            // the date radio through _dateOfBirth_ValueChanged. If the picker rejects the value,
            // it falls back to the fixed default and marks the date as not available.
            if (info.DateOfBirth.HasValue)
            {
                try
                {
                    this._dateOfBirth.Value = (DateTime)info.DateOfBirth;
                }
                catch
                {
                    this._dateOfBirth.Value = new DateTime(1960, 1, 1);
                    this._dateBirthNA.Checked = true;
                }
            }
            else
            {
                this._dateOfBirth.Value = new DateTime(1960, 1, 1);
                this._dateBirthNA.Checked = true;
            }
        }

        /// <summary>
        /// Does nothing for a null subject. Middle name is cleared because SetPatientInfo merged it
        /// into the first-name text.
        /// </summary>
        void StoreResults(ISubjectInfo info)
        {
            if (info == null)
                return;

            info.FirstName = this._firstNameTextBox.Text.Trim();
            info.LastName = this._lastNameTextBox.Text.Trim();
            info.MiddleName = String.Empty;
            info.ID = this._idTextBox.Text.Trim();
            info.Notes = this._notes.Text;

            if (this._dateBirthNA.Checked)
                info.DateOfBirth = null;
            else
                info.DateOfBirth = this._dateOfBirth.Value;

            if (this._maleGender.Checked)
                info.Gender = GenderType.Male;
            else if (this._femaleGender.Checked)
                info.Gender = GenderType.Female;
            else
                info.Gender = GenderType.Unspecified;

            // Height and weight are overwritten only when the box parses as a number; an empty or
            // invalid box leaves the subject's existing value in place.
            double n;
            if (Double.TryParse(this._heightTextBox.Text, out n))
                info.Height = _units.FromLength(n);
            double m;
            if (Double.TryParse(this._weightTextBox.Text, out m))
                info.Weight = _units.FromWeight(m);

            if (_context.RecordingTemplate != null)
                _context.RecordingTemplate.Tags = TagListToString(_tags);
        }

        void OnHeightTextChanged(object sender, EventArgs e)
        {
            UpdateBMIContent();
        }

        void OnWeightTextChanged(object sender, EventArgs e)
        {
            UpdateBMIContent();
        }

        /// <summary>
        /// Both boxes must parse. Values are converted back from display units before CalculateBMI,
        /// and a NaN result or a parse failure blanks the label.
        /// </summary>
        private void UpdateBMIContent()
        {
            double height;
            double weight;
            if (Double.TryParse(this._heightTextBox.Text, out height) && Double.TryParse(this._weightTextBox.Text, out weight))
            {
                height = _units.FromLength(height);
                weight = _units.FromWeight(weight);
                var bmi = _context.SubjectInfo.CalculateBMI(height, weight);

                if (double.IsNaN(bmi))
                {
                    this._bmiLabelValue.Text = "";
                    return;
                }
                else
                  this._bmiLabelValue.Text = bmi.ToString();
            }
            else
            {
                this._bmiLabelValue.Text = String.Empty;
            }
        }

        private void _dateOfBirth_ValueChanged(object sender, EventArgs e)
        {
            this._dateOfBirthRadio.Checked = true;
        }

        /// <summary>
        /// The page counts as complete when either the first name or the ID has any text; last name
        /// and the other fields are optional.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                if (_firstNameTextBox.Text.Length > 0 || _idTextBox.Text.Length > 0)
                    return true;

                return false;
            }
        }

        /// <summary>
        /// Hides the hint once either required field has text and notifies the wizard so it can
        /// re-query IsValid.
        /// </summary>
        private void OnIDTextChanged(object sender, EventArgs e)
        {
            if (_firstNameTextBox.Text.Length > 0 || _idTextBox.Text.Length > 0)
                _beforeFinishingLabel.Visible = false;
            else
                _beforeFinishingLabel.Visible = true;

            RaiseStatusChanged();
        }

        /// <summary>
        /// Swaps the workspace's subject for the page's own subject while the shared subject dialog
        /// runs. Current edits are stored first so the dialog sees them. On OK the controls are
        /// reloaded, and the workspace's original subject is restored whatever the result.
        /// </summary>
        private void OnEditInfo(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (this._context.Workspace == null)
                return;

            ISubjectInfo old = this._context.Workspace.SubjectInfo;
            this._context.Workspace.SubjectInfo = this._context.SubjectInfo;
            this.StoreResults(this._context.SubjectInfo);

            if (this._context.Workspace.Dialogs.Show(DialogID.SubjectInfo, this._context.SubjectInfo) == DialogResult.OK)
            {
                this._context.SubjectInfo = this._context.Workspace.SubjectInfo;
                this.SetPatientInfo(this._context.SubjectInfo);
            }
            this._context.Workspace.SubjectInfo = old;
        }

        private void _dateBirthNA_CheckedChanged(object sender, EventArgs e)
        {
            // Enables the picker only while the "has date" radio is checked; this handler runs on
            // either radio changing because the two share a group.
            this._dateOfBirth.Enabled = this._dateOfBirthRadio.Checked;
        }

        private void _dateOfBirthRadio_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Only runs when no date of birth is set and the ID has at least six characters. The first
        /// six are read as two-digit day, month and year. Two-digit years below the current
        /// two-digit year plus one map to 20xx, others to 19xx. A parse failure yields 0, so the
        /// DateTime constructor throws and the catch leaves the page unchanged. Results outside
        /// 1901–2049 are also ignored, and e.Cancel is never set, so focus is never held.
        /// </summary>
        private void _idTextBox_Validating(object sender, CancelEventArgs e)
        {
            if (this._dateBirthNA.Checked == false)
                return;

            if (this._idTextBox.Text.Length > 5)
            {
                int day;
                int.TryParse(this._idTextBox.Text.Substring(0, 2), out day);
                int month;
                int.TryParse(this._idTextBox.Text.Substring(2, 2), out month);
                int year;
                int.TryParse(this._idTextBox.Text.Substring(4, 2), out year);

                try
                {
                    int yearNow = (DateTime.Now.Year % 100) + 1;

                    if (year < yearNow)
                        year = year + 2000;
                    else
                        year = year + 1900;
                    
                    var dt = new DateTime(year, month, day);
                    if (dt.Year > 1900 && dt.Year < 2050)
                    {
                        this._dateOfBirth.Value = dt;
                        this._dateOfBirthRadio.Checked = true;
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Same check as OnIDTextChanged, so the hint and wizard status react to either required
        /// field.
        /// </summary>
        private void OnFirstNameTextChnaged(object sender, EventArgs e)
        {
            if (_firstNameTextBox.Text.Length > 0 || _idTextBox.Text.Length > 0)
                _beforeFinishingLabel.Visible = false;
            else
                _beforeFinishingLabel.Visible = true;

            RaiseStatusChanged();
        }

        /// <summary>
        /// Only records the entered PIN; it reaches the recording template later, in OnApply.
        /// </summary>
        private void _changeDevicePinLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using (SetDevicePinNumberDialog dialog = new SetDevicePinNumberDialog())
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    this._pinNumberSet = true;
                    this._newPinNumber = dialog.PinNumber;
                }
            }
        }

        /// <summary>
        /// The editor reads and writes the page's list through these delegates, and the store
        /// delegate ignores the initial tags argument. Changes stay in _tags until StoreResults
        /// copies them to the template.
        /// </summary>
        private void OnTagLinkLabelClicked(object sender, EventArgs e)
        {
            Func<Task<IEnumerable<string>>> loadTagsFunc = () => LoadTags();
            Func<IEnumerable<string>, IEnumerable<string>, Task> storeTagsFunc = (tags, initialTags) => StoreTags(tags);
            using (var dlg = new RecordingTagsEditorDialog(loadTagsFunc, storeTagsFunc))
            {
                dlg.ShowDialog();
            }
        }

        private Task<IEnumerable<string>> LoadTags()
        {
            return Task.FromResult((IEnumerable<string>)_tags);
        }

        /// <summary>
        /// Copies the tags into a new list and shows them joined by ';', or the edit prompt when
        /// the list is empty.
        /// </summary>
        private Task StoreTags(IEnumerable<string> tags)
        {
            _tags = tags.ToList();
            _tagLinkLabel.Text = _tags.Any() ? TagListToString(_tags) : Strings.ClickToEditTags;
            return Task.CompletedTask;
        }

        private string TagListToString(List<string> tags)
        {
            return string.Join(";", tags);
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
        /// Builds the controls from resources and wires the text-change, validating, date and link
        /// handlers. The male radio and the "date not available" radio start out checked until
        /// SetPatientInfo sets them.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SubjectInfoWizardPage));
            this._heightTextBox = new System.Windows.Forms.TextBox();
            this._heightUnitLabel = new System.Windows.Forms.Label();
            this._weightTextBox = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this._bmiLabelValue = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._femaleGender = new System.Windows.Forms.RadioButton();
            this._maleGender = new System.Windows.Forms.RadioButton();
            this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._notes = new System.Windows.Forms.TextBox();
            this._notesGroupBox = new System.Windows.Forms.GroupBox();
            this._groupBox = new System.Windows.Forms.GroupBox();
            this._lastNameTextBox = new System.Windows.Forms.TextBox();
            this._firstNameTextBox = new System.Windows.Forms.TextBox();
            this._idTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this._dateOfBirthGroupBox = new System.Windows.Forms.GroupBox();
            this._dateOfBirth = new System.Windows.Forms.DateTimePicker();
            this._dateOfBirthRadio = new System.Windows.Forms.RadioButton();
            this._dateBirthNA = new System.Windows.Forms.RadioButton();
            this._bodyMetrics = new System.Windows.Forms.GroupBox();
            this._weightUnitLabel = new System.Windows.Forms.Label();
            this._beforeFinishingLabel = new System.Windows.Forms.Label();
            this._editInfo = new System.Windows.Forms.LinkLabel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this._tagLinkLabel = new System.Windows.Forms.LinkLabel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this._changeDevicePinLinkLabel = new System.Windows.Forms.LinkLabel();
            System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label4 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label firstNameLabel = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
            this._notesGroupBox.SuspendLayout();
            this._groupBox.SuspendLayout();
            this._dateOfBirthGroupBox.SuspendLayout();
            this._bodyMetrics.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            // 
            // label4
            // 
            resources.ApplyResources(label4, "label4");
            label4.Name = "label4";
            // 
            // firstNameLabel
            // 
            resources.ApplyResources(firstNameLabel, "firstNameLabel");
            firstNameLabel.Name = "firstNameLabel";
            // 
            // _heightTextBox
            // 
            resources.ApplyResources(this._heightTextBox, "_heightTextBox");
            this._heightTextBox.Name = "_heightTextBox";
            this._heightTextBox.TextChanged += new System.EventHandler(this.OnHeightTextChanged);
            // 
            // _heightUnitLabel
            // 
            resources.ApplyResources(this._heightUnitLabel, "_heightUnitLabel");
            this._heightUnitLabel.Name = "_heightUnitLabel";
            // 
            // _weightTextBox
            // 
            resources.ApplyResources(this._weightTextBox, "_weightTextBox");
            this._weightTextBox.Name = "_weightTextBox";
            this._weightTextBox.TextChanged += new System.EventHandler(this.OnWeightTextChanged);
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // _bmiLabelValue
            // 
            resources.ApplyResources(this._bmiLabelValue, "_bmiLabelValue");
            this._bmiLabelValue.Name = "_bmiLabelValue";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this._femaleGender);
            this.groupBox1.Controls.Add(this._maleGender);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // _femaleGender
            // 
            resources.ApplyResources(this._femaleGender, "_femaleGender");
            this._femaleGender.Name = "_femaleGender";
            this._femaleGender.UseVisualStyleBackColor = true;
            // 
            // _maleGender
            // 
            resources.ApplyResources(this._maleGender, "_maleGender");
            this._maleGender.Checked = true;
            this._maleGender.Name = "_maleGender";
            this._maleGender.TabStop = true;
            this._maleGender.UseVisualStyleBackColor = true;
            // 
            // _errorProvider
            // 
            this._errorProvider.ContainerControl = this;
            // 
            // _notes
            // 
            this._notes.AcceptsReturn = true;
            this._notes.AcceptsTab = true;
            resources.ApplyResources(this._notes, "_notes");
            this._notes.Name = "_notes";
            // 
            // _notesGroupBox
            // 
            resources.ApplyResources(this._notesGroupBox, "_notesGroupBox");
            this._notesGroupBox.Controls.Add(this._notes);
            this._notesGroupBox.Name = "_notesGroupBox";
            this._notesGroupBox.TabStop = false;
            // 
            // _groupBox
            // 
            this._groupBox.Controls.Add(label4);
            this._groupBox.Controls.Add(firstNameLabel);
            this._groupBox.Controls.Add(this._lastNameTextBox);
            this._groupBox.Controls.Add(this._firstNameTextBox);
            this._groupBox.Controls.Add(this._idTextBox);
            this._groupBox.Controls.Add(label2);
            resources.ApplyResources(this._groupBox, "_groupBox");
            this._groupBox.Name = "_groupBox";
            this._groupBox.TabStop = false;
            // 
            // _lastNameTextBox
            // 
            resources.ApplyResources(this._lastNameTextBox, "_lastNameTextBox");
            this._lastNameTextBox.Name = "_lastNameTextBox";
            // 
            // _firstNameTextBox
            // 
            resources.ApplyResources(this._firstNameTextBox, "_firstNameTextBox");
            this._firstNameTextBox.Name = "_firstNameTextBox";
            this._firstNameTextBox.TextChanged += new System.EventHandler(this.OnFirstNameTextChnaged);
            // 
            // _idTextBox
            // 
            resources.ApplyResources(this._idTextBox, "_idTextBox");
            this._idTextBox.Name = "_idTextBox";
            this._idTextBox.TextChanged += new System.EventHandler(this.OnIDTextChanged);
            this._idTextBox.Validating += new System.ComponentModel.CancelEventHandler(this._idTextBox_Validating);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _dateOfBirthGroupBox
            // 
            this._dateOfBirthGroupBox.Controls.Add(this._dateOfBirth);
            this._dateOfBirthGroupBox.Controls.Add(this._dateOfBirthRadio);
            this._dateOfBirthGroupBox.Controls.Add(this._dateBirthNA);
            resources.ApplyResources(this._dateOfBirthGroupBox, "_dateOfBirthGroupBox");
            this._dateOfBirthGroupBox.Name = "_dateOfBirthGroupBox";
            this._dateOfBirthGroupBox.TabStop = false;
            // 
            // _dateOfBirth
            // 
            resources.ApplyResources(this._dateOfBirth, "_dateOfBirth");
            this._dateOfBirth.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this._dateOfBirth.Name = "_dateOfBirth";
            this._dateOfBirth.ValueChanged += new System.EventHandler(this._dateOfBirth_ValueChanged);
            // 
            // _dateOfBirthRadio
            // 
            resources.ApplyResources(this._dateOfBirthRadio, "_dateOfBirthRadio");
            this._dateOfBirthRadio.Name = "_dateOfBirthRadio";
            this._dateOfBirthRadio.UseVisualStyleBackColor = true;
            this._dateOfBirthRadio.CheckedChanged += new System.EventHandler(this._dateOfBirthRadio_CheckedChanged);
            // 
            // _dateBirthNA
            // 
            resources.ApplyResources(this._dateBirthNA, "_dateBirthNA");
            this._dateBirthNA.Checked = true;
            this._dateBirthNA.Name = "_dateBirthNA";
            this._dateBirthNA.TabStop = true;
            this._dateBirthNA.UseVisualStyleBackColor = true;
            this._dateBirthNA.CheckedChanged += new System.EventHandler(this._dateBirthNA_CheckedChanged);
            // 
            // _bodyMetrics
            // 
            this._bodyMetrics.Controls.Add(this.label1);
            this._bodyMetrics.Controls.Add(this._weightUnitLabel);
            this._bodyMetrics.Controls.Add(this._heightTextBox);
            this._bodyMetrics.Controls.Add(this._heightUnitLabel);
            this._bodyMetrics.Controls.Add(this._weightTextBox);
            this._bodyMetrics.Controls.Add(this.label8);
            this._bodyMetrics.Controls.Add(this.label9);
            this._bodyMetrics.Controls.Add(this._bmiLabelValue);
            resources.ApplyResources(this._bodyMetrics, "_bodyMetrics");
            this._bodyMetrics.Name = "_bodyMetrics";
            this._bodyMetrics.TabStop = false;
            // 
            // _weightUnitLabel
            // 
            resources.ApplyResources(this._weightUnitLabel, "_weightUnitLabel");
            this._weightUnitLabel.Name = "_weightUnitLabel";
            // 
            // _beforeFinishingLabel
            // 
            resources.ApplyResources(this._beforeFinishingLabel, "_beforeFinishingLabel");
            this._beforeFinishingLabel.BackColor = System.Drawing.SystemColors.Info;
            this._beforeFinishingLabel.ForeColor = System.Drawing.SystemColors.GrayText;
            this._beforeFinishingLabel.Name = "_beforeFinishingLabel";
            // 
            // _editInfo
            // 
            resources.ApplyResources(this._editInfo, "_editInfo");
            this._editInfo.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this._editInfo.LinkColor = System.Drawing.Color.FromArgb(87, 171, 237);
            this._editInfo.Name = "_editInfo";
            this._editInfo.TabStop = true;
            this._editInfo.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnEditInfo);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this._tagLinkLabel);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // _tagLinkLabel
            // 
            resources.ApplyResources(this._tagLinkLabel, "_tagLinkLabel");
            this._tagLinkLabel.LinkColor = System.Drawing.Color.Black;
            this._tagLinkLabel.Name = "_tagLinkLabel";
            this._tagLinkLabel.TabStop = true;
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this._editInfo);
            this.flowLayoutPanel1.Controls.Add(this._changeDevicePinLinkLabel);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // _changeDevicePinLinkLabel
            // 
            resources.ApplyResources(this._changeDevicePinLinkLabel, "_changeDevicePinLinkLabel");
            this._changeDevicePinLinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this._changeDevicePinLinkLabel.LinkColor = System.Drawing.Color.FromArgb(87, 171, 237);
            this._changeDevicePinLinkLabel.Name = "_changeDevicePinLinkLabel";
            this._changeDevicePinLinkLabel.TabStop = true;
            this._changeDevicePinLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._changeDevicePinLinkLabel_LinkClicked);
            // 
            // SubjectInfoWizardPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this._beforeFinishingLabel);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this._notesGroupBox);
            this.Controls.Add(this._groupBox);
            this.Controls.Add(this._dateOfBirthGroupBox);
            this.Controls.Add(this._bodyMetrics);
            this.Name = "SubjectInfoWizardPage";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
            this._notesGroupBox.ResumeLayout(false);
            this._notesGroupBox.PerformLayout();
            this._groupBox.ResumeLayout(false);
            this._groupBox.PerformLayout();
            this._dateOfBirthGroupBox.ResumeLayout(false);
            this._dateOfBirthGroupBox.PerformLayout();
            this._bodyMetrics.ResumeLayout(false);
            this._bodyMetrics.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
