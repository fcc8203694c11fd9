/*
 * Shows the SubjectInfo of a RecordingConfig on a wizard page, lets the user edit it, and copies
 * the edits back. SetPatientInfo fills the controls from an ISubjectInfo, and StoreResults writes
 * the trimmed control values back into it. StoreResults also writes the page's tag list into the
 * config as one string. OnSetActive reloads only when a different SubjectInfo object is present,
 * while OnApply may reload once before storing. The page is valid as soon as a first name, last
 * name or ID is entered, and the edit link sends the data through a dialog and back.
 */
using BraneRix.UI.Forms;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using BraneRix.UI.Forms.Dialogs;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using IAppSettings = Lorvitor.ComponentModel.IAppSettings;

namespace BraneRix.Devices
{
	public class OnlineSubjectInfoWizardPage : WizardPage
	{

		#region Public

		/// <summary>
		/// The unit system is read as an int setting (default 0) and applied to _units before the
		/// unit labels are filled. OnSetActive then loads the controls, and _dataIsSet is reset
		/// afterwards so that OnApply still counts that load as not done.
		/// </summary>
		public OnlineSubjectInfoWizardPage( IAppSettings settings, RecordingConfig recordingConfig, IDialogs dialogs )
		{
			InitializeComponent();

			_recordingConfig	= recordingConfig;
			_dialogs			= dialogs;

			var unitSystem		= (SystemUnits.UnitSystem) settings.GetIntValue( "UnitSystem", 0 );
			
			_units.System		= unitSystem;
			_allowEditingOfId	= settings.GetBoolValue( "AllowEditingOfPatientID", false );

			_weightUnitLabel.Text	= _units.WeightUnit;
			_heightUnitLabel.Text	= _units.LengthUnit;
			
			// Right-aligns the hint 5 pixels from the page edge: with a page width of 400 and a
			// label width of 120, Left becomes 275.
			_beforeFinishingLabel.Left = this.Width - 5 - _beforeFinishingLabel.Width;

			OnSetActive();

			_dataIsSet				= false;

			_tagLinkLabel.Text		= Strings.ClickToEditTags;
			_tagLinkLabel.Click		+= OnTagLinkLabelClicked;
		}

        public string RecordingTags { get; set; }

		public override void OnApply()
		{
			// If no load has happened since the constructor reset and a DataExchange exists, the
			// controls are refilled from SubjectInfo before being stored back.
			if( ( false == _dataIsSet ) && ( _recordingConfig.DataExchange != null ) )
			{
				SetPatientInfo( _recordingConfig.SubjectInfo );
			}

			StoreResults( _recordingConfig.SubjectInfo );
		}

		public override void OnSetActive()
		{
			// This is a reference comparison, so an object whose fields change in place is not
			// reloaded. When SubjectInfo is null, it equals the initial null _oldSubjectInfo and
			// nothing loads.
			if( _recordingConfig.SubjectInfo != _oldSubjectInfo )
			{
				SetPatientInfo( _recordingConfig.SubjectInfo );

				_oldSubjectInfo = _recordingConfig.SubjectInfo;
			}
		}

		#endregion

		#region Implementation

		/// <summary>
		/// Text made only of whitespace does not count as set.
		/// </summary>
		private bool IsPatientSet()
		{
			return ( _firstNameTextBox.Text.Trim().Length > 0 ) || 
				   ( _lastNameTextBox.Text.Trim().Length > 0 ) || 
				   ( _idTextBox.Text.Trim().Length > 0 );
		}

		private void SetPatientInfo( ISubjectInfo info )
		{
			// A middle name is shown inside the first-name box, so "Ann" and "Marie" become "Ann
			// Marie". StoreResults clears MiddleName, which leaves it inside FirstName after a
			// round trip.
			if( string.IsNullOrEmpty( info.MiddleName ) )
			{
				_firstNameTextBox.Text = info.FirstName;
			}
			else
			{
				_firstNameTextBox.Text = info.FirstName + " " + info.MiddleName;
			}

			_lastNameTextBox.Text	= info.LastName;
			_idTextBox.Text			= info.ID;
			// The ID is locked only when the subject marks it read-only and the
			// AllowEditingOfPatientID setting is off.
			_idTextBox.ReadOnly		= ( info.IDIsReadOnly && ( _allowEditingOfId == false ) );
			_notes.Text				= info.Notes;

			// Notes that begin with an RTF header are turned into plain text through a temporary
			// RichTextBox, and StoreResults stores that plain text.
			if( info.Notes.StartsWith( @"{\rtf1" ) )
			{
				var rtf = new RichTextBox { Rtf = info.Notes };

				_notes.Text = rtf.Text;
			}
			else
			{
				_notes.Text = info.Notes;
			}


			if( info.IsWeightValid )
			{
				// Values are converted to display units and shown with one decimal, so 80 becomes
				// "80.0".
				_weightTextBox.Text = _units.ToWeight( info.Weight ).ToString( "F1" );					
			}
			else
			{
				_weightTextBox.Text = string.Empty;
			}

			if( info.IsHeightValid )
			{
				_heightTextBox.Text = _units.ToLength( info.Height ).ToString( "F1" );					
			}
			else
			{
				_heightTextBox.Text = string.Empty;
			}

			if( info.IsHeightValid && info.IsWeightValid )
			{
				_bmiLabelValue.Text = info.BMI.ToString();									
			}
			else
			{
				_bmiLabelValue.Text = "";
			}

			switch( info.Gender )
			{
				case GenderType.Male:
					_maleGender.Checked = true;
					break;
				case GenderType.Female:
					_femaleGender.Checked = true;
					break;
				// Any other gender leaves both radio buttons cleared.
				default:
					_maleGender.Checked = false;
					_femaleGender.Checked = false;
					break;
			}

			// Setting the picker raises ValueChanged when the value differs, and that handler
			// checks the date radio button. In the fallback branches the N/A button is checked
			// after the value is set, so the handler cannot override it. A date the picker rejects
			// also falls back.
			if ( info.DateOfBirth.HasValue )
			{
				try
				{
					_dateOfBirth.Value = info.DateOfBirth.Value;
				}
				catch
				{
					_dateOfBirth.Value = new DateTime( 1960, 1, 1 );
					_dateBirthNA.Checked = true;
				}
			}
			else
			{
				_dateOfBirth.Value = new DateTime( 1960, 1, 1 );
				_dateBirthNA.Checked = true;
			}

			_dataIsSet = true;
		}

		/// <summary>
		/// Does nothing when info is null. Height and weight are written only when their text
		/// parses in the current culture, so a blank box keeps the earlier value.
		/// </summary>
		private void StoreResults( ISubjectInfo info )
		{
			if( info == null )
			{
				return;
			}

			info.FirstName	= _firstNameTextBox.Text.Trim();
			info.LastName	= _lastNameTextBox.Text.Trim();
			info.MiddleName = string.Empty;
			info.ID			= _idTextBox.Text.Trim();
			info.Notes		= _notes.Text;

			if( _dateBirthNA.Checked )
			{
				info.DateOfBirth = null;
			}
			else
			{
				info.DateOfBirth = _dateOfBirth.Value;
			}

			if( _maleGender.Checked )
			{
				info.Gender = GenderType.Male;
			}
			else
			{
				if( _femaleGender.Checked )
				{
					info.Gender = GenderType.Female;
				}
				else
				{
					info.Gender = GenderType.NotSet;
				}
			}
		
		
			if( double.TryParse( _heightTextBox.Text, out double height ) )
			{
				info.Height = _units.FromLength( height );
			}
		    
			if( double.TryParse( _weightTextBox.Text, out double weight ) )
			{
				info.Weight = _units.FromWeight( weight );
			}

		    // An empty tag list clears RecordingTags instead of leaving an older value.
		    if (_tags.Any())
		    {
		        _recordingConfig.RecordingTags = TagListToString(_tags);
            }
		    else
		    {
		        _recordingConfig.RecordingTags = string.Empty;
            }
		}

		private void OnHeightTextChanged( object sender, EventArgs e )
		{
			UpdateBMIContent();
		}

		private void OnWeightTextChanged( object sender, EventArgs e )
		{
			UpdateBMIContent();
		}

		/// <summary>
		/// Both boxes are parsed and converted to internal units, then passed to
		/// SubjectInfo.CalculateBMI. A NaN result or a failed parse blanks the label.
		/// </summary>
		private void UpdateBMIContent()
		{
			if( double.TryParse( _heightTextBox.Text, out double heightValue ) && 
				double.TryParse( _weightTextBox.Text, out double weightValue ) )
			{
				heightValue		= _units.FromLength( heightValue );
				weightValue		= _units.FromWeight( weightValue );
				double bodyMassIndex	= _recordingConfig.SubjectInfo.CalculateBMI( heightValue, weightValue );
		
				if( double.IsNaN( bodyMassIndex ) == true )
				{
					_bmiLabelValue.Text = "";

					return;
				}

				_bmiLabelValue.Text = bodyMassIndex.ToString();
			}
			else
			{
				_bmiLabelValue.Text = string.Empty;
			}
		}

        #endregion

        #region event handlers

        /// <summary>
        /// Picking a date selects the date radio button, which clears N/A in the same group box.
        /// </summary>
        private void _dateOfBirth_ValueChanged( object sender, EventArgs e )
		{
			_dateOfBirthRadio.Checked = true;
		}

		public override bool IsValid
		{
			get { return IsPatientSet(); }
		}

        #endregion

        #region Private

        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }

            base.Dispose( disposing );
        }

        /// <summary>
        /// Creates and localizes the controls and wires their events. The male and N/A radio
        /// buttons start checked.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BraneRix.Devices.OnlineSubjectInfoWizardPage));
            System.Windows.Forms.Label label2;
            System.Windows.Forms.Label firstNameLabel;
            System.Windows.Forms.Label label4;
            this._heightTextBox = new System.Windows.Forms.TextBox();
            this._heightUnitLabel = new System.Windows.Forms.Label();
            this._weightTextBox = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this._bmiLabelValue = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._maleGender = new System.Windows.Forms.RadioButton();
            this._femaleGender = new System.Windows.Forms.RadioButton();
            this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._notes = new System.Windows.Forms.TextBox();
            this._notesGroupBox = new System.Windows.Forms.GroupBox();
            this._groupBox = new System.Windows.Forms.GroupBox();
            this._idTextBox = new System.Windows.Forms.TextBox();
            this._lastNameTextBox = new System.Windows.Forms.TextBox();
            this._firstNameTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this._dateOfBirthGroupBox = new System.Windows.Forms.GroupBox();
            this._dateBirthNA = new System.Windows.Forms.RadioButton();
            this._dateOfBirth = new System.Windows.Forms.DateTimePicker();
            this._dateOfBirthRadio = new System.Windows.Forms.RadioButton();
            this._bodyMetrics = new System.Windows.Forms.GroupBox();
            this._weightUnitLabel = new System.Windows.Forms.Label();
            this._beforeFinishingLabel = new System.Windows.Forms.Label();
            this._editInfo = new System.Windows.Forms.LinkLabel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this._tagLinkLabel = new System.Windows.Forms.LinkLabel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            label2 = new System.Windows.Forms.Label();
            firstNameLabel = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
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
            // firstNameLabel
            // 
            resources.ApplyResources(firstNameLabel, "firstNameLabel");
            firstNameLabel.Name = "firstNameLabel";
            // 
            // label4
            // 
            resources.ApplyResources(label4, "label4");
            label4.Name = "label4";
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
            this.groupBox1.Controls.Add(this._maleGender);
            this.groupBox1.Controls.Add(this._femaleGender);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // _maleGender
            // 
            resources.ApplyResources(this._maleGender, "_maleGender");
            this._maleGender.Checked = true;
            this._maleGender.Name = "_maleGender";
            this._maleGender.TabStop = true;
            this._maleGender.UseVisualStyleBackColor = true;
            // 
            // _femaleGender
            // 
            resources.ApplyResources(this._femaleGender, "_femaleGender");
            this._femaleGender.Name = "_femaleGender";
            this._femaleGender.UseVisualStyleBackColor = true;
            // 
            // _errorProvider
            // 
            this._errorProvider.ContainerControl = this;
            // 
            // _notes
            // 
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
            this._groupBox.Controls.Add(this._idTextBox);
            this._groupBox.Controls.Add(label2);
            this._groupBox.Controls.Add(firstNameLabel);
            this._groupBox.Controls.Add(this._lastNameTextBox);
            this._groupBox.Controls.Add(this._firstNameTextBox);
            resources.ApplyResources(this._groupBox, "_groupBox");
            this._groupBox.Name = "_groupBox";
            this._groupBox.TabStop = false;
            // 
            // _idTextBox
            // 
            resources.ApplyResources(this._idTextBox, "_idTextBox");
            this._idTextBox.Name = "_idTextBox";
            this._idTextBox.TextChanged += new System.EventHandler(this.PatientTextChanged);
            this._idTextBox.Validating += new System.ComponentModel.CancelEventHandler(this._idTextBox_Validating);
            // 
            // _lastNameTextBox
            // 
            resources.ApplyResources(this._lastNameTextBox, "_lastNameTextBox");
            this._lastNameTextBox.Name = "_lastNameTextBox";
            this._lastNameTextBox.TextChanged += new System.EventHandler(this.PatientTextChanged);
            // 
            // _firstNameTextBox
            // 
            resources.ApplyResources(this._firstNameTextBox, "_firstNameTextBox");
            this._firstNameTextBox.Name = "_firstNameTextBox";
            this._firstNameTextBox.TextChanged += new System.EventHandler(this.PatientTextChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _dateOfBirthGroupBox
            // 
            this._dateOfBirthGroupBox.Controls.Add(this._dateBirthNA);
            this._dateOfBirthGroupBox.Controls.Add(this._dateOfBirth);
            this._dateOfBirthGroupBox.Controls.Add(this._dateOfBirthRadio);
            resources.ApplyResources(this._dateOfBirthGroupBox, "_dateOfBirthGroupBox");
            this._dateOfBirthGroupBox.Name = "_dateOfBirthGroupBox";
            this._dateOfBirthGroupBox.TabStop = false;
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
            this._editInfo.LinkColor = Color.FromArgb(87, 171, 237);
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
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // OnlineSubjectInfoWizardPage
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
            this.Name = "OnlineSubjectInfoWizardPage";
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

        /// <summary>
        /// After a name or ID edit, the hint label is updated before RaiseStatusChanged is called.
        /// </summary>
        private void PatientTextChanged( object sender, EventArgs e )
		{
			EnableBeforeFinishing();

			RaiseStatusChanged();
		}

		private void EnableBeforeFinishing()
		{
			// The hint stays visible while IsPatientSet is false.
			_beforeFinishingLabel.Visible = false == IsPatientSet();
		}

		private void OnEditInfo( object sender, LinkLabelLinkClickedEventArgs e )
		{
			// Current edits are stored first so the dialog sees them, and the controls are
			// refilled only on OK. With no dialogs service the link does nothing.
			if( _dialogs != null )
			{
				StoreResults( _recordingConfig.SubjectInfo );

				var result = _dialogs.Show( DialogID.OnlineSubjectInfo, _recordingConfig.SubjectInfo );

				if( result == DialogResult.OK )
				{
					SetPatientInfo( _recordingConfig.SubjectInfo );
				}
			}
		}

		private void _dateBirthNA_CheckedChanged( object sender, EventArgs e )
		{
			// This handler runs when N/A becomes checked or unchecked, and enables the picker only
			// while the date button is chosen.
			_dateOfBirth.Enabled = _dateOfBirthRadio.Checked;
		}

		private void _dateOfBirthRadio_CheckedChanged( object sender, EventArgs e )
		{

		}

		private void _idTextBox_Validating( object sender, System.ComponentModel.CancelEventArgs e )
		{
			// Runs only while N/A is checked and the ID has at least six characters; the first six
			// are read as DDMMYY. Two-digit years below the current two-digit year plus one map to
			// the 2000s, others to the 1900s. With CenturyTest 25, YY 20 gives 2020 and YY 85
			// gives 1985. An unparsable part stays 0, DateTime throws, and the exception is
			// swallowed.
			if( ( ( _dateBirthNA.Checked ) && ( _idTextBox.Text.Length > 5 ) ) )
			{
				int Year, Month, Day;

				int.TryParse( _idTextBox.Text.Substring( 0, 2 ), out Day );
				int.TryParse( _idTextBox.Text.Substring( 2, 2 ), out Month );
				int.TryParse( _idTextBox.Text.Substring( 4, 2 ), out Year );

				try
				{
					int CenturyTest = ( DateTime.Now.Year % 100 ) + 1;
					int Century = 1900;

					if( CenturyTest > Year )
						Century = 2000;

					DateTime TestDate = new DateTime( Century + Year, Month, Day );

					if( ( TestDate.Year > 1900 ) && ( TestDate.Year < 2050 ) )
					{
						_dateOfBirth.Value = TestDate;
						_dateOfBirthRadio.Checked = true;
					}
				}
				catch
				{
				}
			}
		}

        #endregion

        #region private tag method

        /// <summary>
        /// The load lambda hands the editor the current _tags, and the store lambda replaces them,
        /// ignoring initialTags. The config receives them only in StoreResults.
        /// </summary>
        private void OnTagLinkLabelClicked(object sender, EventArgs e)
        {
            Func<Task<IEnumerable<string>>> loadStudies = () => { return LoadTags(); };
            Func<IEnumerable<string>, IEnumerable<string>, Task> storeStudies = (tags, initialTags) => { return StoreTags(tags); };
     
            using (var editor = new RecordingTagsEditorDialog(loadStudies, storeStudies))
            {
                editor.ShowDialog();
            }
        }

        private Task<IEnumerable<string>> LoadTags()
        {
            return Task.FromResult<IEnumerable<string>>(_tags);
        }

        private Task StoreTags(IEnumerable<string> tags)
        {
            _tags = tags.ToList();
            // The link shows the joined tags, or the prompt text when the list is empty.
            _tagLinkLabel.Text = _tags.Any() ? TagListToString(_tags) : Strings.ClickToEditTags;
            return Task.CompletedTask;
        }

        /// <summary>
        /// For example, ["a","b"] becomes "a;b".
        /// </summary>
        private string TagListToString(List<string> tags)
        {
            return string.Join(";", tags);
        }

        #endregion

        #region Fields

        private readonly bool _allowEditingOfId;
        /// <summary>
        /// The SubjectInfo reference last loaded by OnSetActive.
        /// </summary>
        private ISubjectInfo _oldSubjectInfo;
        /// <summary>
        /// Set by SetPatientInfo and cleared at the end of the constructor. OnApply reads it.
        /// </summary>
        private bool _dataIsSet;
        private readonly RecordingConfig _recordingConfig;
        private readonly IDialogs _dialogs;
        /// <summary>
        /// Converts between internal and display units, using the System set in the constructor.
        /// </summary>
        private readonly SystemUnits _units = new SystemUnits();
        /// <summary>
        /// Tags chosen in the editor dialog. The list starts empty and is replaced as a whole by
        /// StoreTags.
        /// </summary>
        private List<string> _tags = new List<string>();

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
        private System.Windows.Forms.TextBox _firstNameTextBox;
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
        private System.Windows.Forms.TextBox _lastNameTextBox;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.LinkLabel _tagLinkLabel;

        #endregion
        
    }
}
