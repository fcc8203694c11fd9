/*
 * Edits a single patient field template in a modal dialog. The constructor localizes captions,
 * fills the type, size and tab-group combos, copies the template into the controls through
 * UpdateValues, and only then attaches the change handlers, so loading values does not trigger the
 * identifier logic. While the template has no PropertyID, the identifier follows the label with
 * its spaces removed until the user types something different, and grey text marks an identifier
 * that still matches the label. OK stays disabled until the label, identifier and tab group are
 * all non-blank. Clicking OK writes every control back into the same template object through
 * SaveValues, and cancelling leaves it untouched.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ComponentModel;

namespace BraneRix.UI.Forms.Dialogs
{
	public class CustomPatientPropertyDialog : Form
	{
		/// <summary>
		/// The template being edited in place. SaveValues assigns to it directly, so the caller
		/// sees the changes once the dialog returns OK.
		/// </summary>
		private IPatientFieldTemplate _property;

		private IContainer components;

		private Button _okButton;

		private FlowLayoutPanel flowLayoutPanel1;

		private Button _cancelButton;

		private ComboBox _groupCombo;

		private TextBox _labelTextBox;

		private Label _seperateValuesWithInfoLabel;

		private TextBox _choicesTextBox;

		private GroupBox _fieldTypeBox;

		private GroupBox _labelGroupBox;

		private GroupBox _defaultValueBox;

		private TextBox _defaultValueTextBox;

		private TextBox _categoryTextBox;

		private Label valuesWithSameLabelAreGroupedLabbel;

		private TextBox _identifierTextBox;

		private Label _identifierLabel;

		private Label _fieldLabelLabel;

		private GroupBox _fieldSizeGroupBox;

		private ComboBox _fieldSizeCombo;

		private FlowLayoutPanel flowLayoutPanel3;

		private GroupBox _placementGroupBox;

		private Label _dividerlabelLabel;

		private Label _tabLabelLabel;

		private ComboBox _fieldTypeCombo;

		private GroupBox _optionsValueGroupBox;

		private Label _fieldTypeLabel;

		private Label _unitLabel;

		private TextBox _unitTextBox;

		/// <summary>
		/// The label text from the previous OnLabelTextChanged call. It starts empty, so an empty
		/// identifier counts as matching before the first label edit.
		/// </summary>
		private string _fieldLabelTxt = string.Empty;

		private string _fieldIDTxt = string.Empty;

		public CustomPatientPropertyDialog(IPatientFieldTemplate property, IEnumerable<IPatientFieldTemplate> customFields)
		{
			InitializeComponent();
			_okButton.Text = Lorvitor.CommonStrings.Strings.OK;
			_cancelButton.Text = Lorvitor.CommonStrings.Strings.Cancel;
			_fieldSizeGroupBox.Text = Lorvitor.CommonStrings.Strings.FieldSize;
			_defaultValueBox.Text = Lorvitor.CommonStrings.Strings.DefaultValue;
			_optionsValueGroupBox.Text = Lorvitor.CommonStrings.Strings.OptionValues;
			_seperateValuesWithInfoLabel.Text = Lorvitor.CommonStrings.Strings.SeperatorValuesWithSemiColon;
			_placementGroupBox.Text = Lorvitor.CommonStrings.Strings.Placement;
			_tabLabelLabel.Text = Lorvitor.CommonStrings.Strings.TabLabel;
			_dividerlabelLabel.Text = Lorvitor.CommonStrings.Strings.DividerLabel;
			valuesWithSameLabelAreGroupedLabbel.Text = Lorvitor.CommonStrings.Strings.ValuesWithSameNameAreGrouped;
			_fieldTypeBox.Text = Lorvitor.CommonStrings.Strings.Type;
			_fieldTypeLabel.Text = Lorvitor.CommonStrings.Strings.FieldType;
			_unitLabel.Text = Lorvitor.CommonStrings.Strings.UnitLabel;
			_labelGroupBox.Text = Lorvitor.CommonStrings.Strings.Field;
			_fieldLabelLabel.Text = Lorvitor.CommonStrings.Strings.Label;
			_identifierLabel.Text = Lorvitor.CommonStrings.Strings.Identifier;
			Text = Lorvitor.CommonStrings.Strings.CustomFieldProperty;
			_fieldTypeCombo.Items.Add(Lorvitor.CommonStrings.Strings.Text);
			_fieldTypeCombo.Items.Add(Lorvitor.CommonStrings.Strings.TypeNumber);
			_fieldTypeCombo.Items.Add(Lorvitor.CommonStrings.Strings.Paragraph);
			_fieldTypeCombo.Items.Add(Lorvitor.CommonStrings.Strings.FieldTypeDropdownChoice);
			_fieldTypeCombo.Items.Add(Lorvitor.CommonStrings.Strings.FieldTypeMultipleChoice);
			_fieldTypeCombo.Text = Lorvitor.CommonStrings.Strings.Text;
			_fieldSizeCombo.Items.Add(Lorvitor.CommonStrings.Strings.Small);
			_fieldSizeCombo.Items.Add(Lorvitor.CommonStrings.Strings.Medium);
			_fieldSizeCombo.Items.Add(Lorvitor.CommonStrings.Strings.Large);
			_property = property;
			// Removes the designer's untranslated items so that only the localized default group
			// names plus any custom groups are offered.
			_groupCombo.Items.Clear();
			_groupCombo.Items.Add(DefaultSettingsTabGroupNames.Patient);
			_groupCombo.Items.Add(DefaultSettingsTabGroupNames.Address);
			_groupCombo.Items.Add(DefaultSettingsTabGroupNames.Miscellaneous);
			_groupCombo.Items.Add(DefaultSettingsTabGroupNames.Recording);
			// Adds each distinct, non-empty tab group already used by other custom fields, so the
			// user can reuse a custom group.
			foreach (IPatientFieldTemplate customField in customFields)
			{
				if (!string.IsNullOrEmpty(customField.TabGroupLabel) && !_groupCombo.Items.Contains(customField.TabGroupLabel))
				{
					_groupCombo.Items.Add(customField.TabGroupLabel);
				}
			}
			// Sets the defaults for a new template. UpdateValues then overrides them where the
			// template has values.
			_groupCombo.Text = DefaultSettingsTabGroupNames.Patient;
			_fieldSizeCombo.Text = Lorvitor.CommonStrings.Strings.Large;
			_unitTextBox.Text = _property.UnitLabel;
			// Runs before the label, identifier and type handlers are attached. Because of that,
			// the identifier colour, the OK state and the visible boxes are set by the explicit
			// calls that follow.
			UpdateValues();
			StartListenToIdentifierChanged();
			_identifierTextBox.ForeColor = SystemColors.GrayText;
			_labelTextBox.TextChanged += OnLabelTextChanged;
			UpdateCanPressOk();
			_fieldTypeCombo.SelectedValueChanged += OnFieldTypeComboSelectedValueChanged;
			UpdateUIAfterFieldTypeChange();
		}

		private void OnFieldTypeComboSelectedValueChanged(object sender, EventArgs e)
		{
			UpdateUIAfterFieldTypeChange();
		}

		/// <summary>
		/// Text, Number and Paragraph show the size box. DropdownChoice and MultipleChoice show the
		/// option-values box instead.
		/// </summary>
		private void UpdateUIAfterFieldTypeChange()
		{
			PatientFieldType currentFieldType = GetCurrentFieldType();
			if (currentFieldType == PatientFieldType.Text || currentFieldType == PatientFieldType.Number || currentFieldType == PatientFieldType.Paragraph)
			{
				_fieldSizeGroupBox.Visible = true;
				_optionsValueGroupBox.Visible = false;
			}
			else
			{
				_fieldSizeGroupBox.Visible = false;
				_optionsValueGroupBox.Visible = true;
				_optionsValueGroupBox.Enabled = true;
			}
		}

		/// <summary>
		/// Maps the localized combo text back to the enum. Any text that matches none of the five
		/// strings falls back to Text.
		/// </summary>
		private PatientFieldType GetCurrentFieldType()
		{
			if (_fieldTypeCombo.Text == Lorvitor.CommonStrings.Strings.Text)
			{
				return PatientFieldType.Text;
			}
			if (_fieldTypeCombo.Text == Lorvitor.CommonStrings.Strings.Paragraph)
			{
				return PatientFieldType.Paragraph;
			}
			if (_fieldTypeCombo.Text == Lorvitor.CommonStrings.Strings.FieldTypeMultipleChoice)
			{
				return PatientFieldType.MultipleChoice;
			}
			if (_fieldTypeCombo.Text == Lorvitor.CommonStrings.Strings.FieldTypeDropdownChoice)
			{
				return PatientFieldType.DropdownChoice;
			}
			if (_fieldTypeCombo.Text == Lorvitor.CommonStrings.Strings.TypeNumber)
			{
				return PatientFieldType.Number;
			}
			return PatientFieldType.Text;
		}

		private void StartListenToIdentifierChanged()
		{
			_identifierTextBox.TextChanged += OnFieldIdentifierTextChanged;
		}

		private void StopListenToIdentifierChanged()
		{
			_identifierTextBox.TextChanged -= OnFieldIdentifierTextChanged;
		}

		/// <summary>
		/// Copies the template into the controls. Tab groups are stored as the fixed keys
		/// "Patient", "Address", "Miscellaneous" and "Recording" and shown through their localized
		/// names. Any other non-empty group is shown verbatim, and an empty group keeps the Patient
		/// default.
		/// </summary>
		private void UpdateValues()
		{
			_labelTextBox.Text = _property.Label;
			if (_property.TabGroupLabel == "Patient")
			{
				_groupCombo.Text = DefaultSettingsTabGroupNames.Patient;
			}
			else if (_property.TabGroupLabel == "Address")
			{
				_groupCombo.Text = DefaultSettingsTabGroupNames.Address;
			}
			else if (_property.TabGroupLabel == "Miscellaneous")
			{
				_groupCombo.Text = DefaultSettingsTabGroupNames.Miscellaneous;
			}
			else if (_property.TabGroupLabel == "Recording")
			{
				_groupCombo.Text = DefaultSettingsTabGroupNames.Recording;
			}
			else if (!string.IsNullOrEmpty(_property.TabGroupLabel))
			{
				_groupCombo.Text = _property.TabGroupLabel;
			}
			switch (_property.Type)
			{
			case PatientFieldType.Text:
				_fieldTypeCombo.Text = Lorvitor.CommonStrings.Strings.Text;
				break;
			case PatientFieldType.Paragraph:
				_fieldTypeCombo.Text = Lorvitor.CommonStrings.Strings.Paragraph;
				break;
			case PatientFieldType.DropdownChoice:
				_fieldTypeCombo.Text = Lorvitor.CommonStrings.Strings.FieldTypeDropdownChoice;
				break;
			case PatientFieldType.MultipleChoice:
				_fieldTypeCombo.Text = Lorvitor.CommonStrings.Strings.FieldTypeMultipleChoice;
				break;
			case PatientFieldType.Number:
				_fieldTypeCombo.Text = Lorvitor.CommonStrings.Strings.TypeNumber;
				break;
			}
			_categoryTextBox.Text = _property.Category;
			_choicesTextBox.Text = _property.Choices;
			_defaultValueTextBox.Text = _property.DefaultValue;
			_identifierTextBox.Text = _property.PropertyID;
			_unitTextBox.Text = _property.UnitLabel;
			switch (_property.FieldSize)
			{
			case FieldSize.Small:
				_fieldSizeCombo.Text = Lorvitor.CommonStrings.Strings.Small;
				break;
			case FieldSize.Medium:
				_fieldSizeCombo.Text = Lorvitor.CommonStrings.Strings.Medium;
				break;
			case FieldSize.Large:
				_fieldSizeCombo.Text = Lorvitor.CommonStrings.Strings.Large;
				break;
			}
		}

		/// <summary>
		/// Reverses the mapping in UpdateValues. Group text that matches no localized default name
		/// is stored verbatim as a custom group. Choices are stored as the raw text, without
		/// splitting on semicolons.
		/// </summary>
		private void SaveValues()
		{
			_property.Label = _labelTextBox.Text;
			if (_groupCombo.Text == DefaultSettingsTabGroupNames.Patient)
			{
				_property.TabGroupLabel = "Patient";
			}
			else if (_groupCombo.Text == DefaultSettingsTabGroupNames.Address)
			{
				_property.TabGroupLabel = "Address";
			}
			else if (_groupCombo.Text == DefaultSettingsTabGroupNames.Miscellaneous)
			{
				_property.TabGroupLabel = "Miscellaneous";
			}
			else if (_groupCombo.Text == DefaultSettingsTabGroupNames.Recording)
			{
				_property.TabGroupLabel = "Recording";
			}
			else
			{
				_property.TabGroupLabel = _groupCombo.Text;
			}
			_property.Type = GetCurrentFieldType();
			_property.Category = _categoryTextBox.Text;
			_property.Choices = _choicesTextBox.Text;
			_property.DefaultValue = _defaultValueTextBox.Text;
			_property.PropertyID = _identifierTextBox.Text;
			_property.UnitLabel = _unitTextBox.Text;
			// If the size combo text matches none of the three names, FieldSize keeps its previous
			// value.
			if (_fieldSizeCombo.Text == Lorvitor.CommonStrings.Strings.Small)
			{
				_property.FieldSize = FieldSize.Small;
			}
			if (_fieldSizeCombo.Text == Lorvitor.CommonStrings.Strings.Medium)
			{
				_property.FieldSize = FieldSize.Medium;
			}
			if (_fieldSizeCombo.Text == Lorvitor.CommonStrings.Strings.Large)
			{
				_property.FieldSize = FieldSize.Large;
			}
		}

		/// <summary>
		/// The OK button's DialogResult closes the dialog after this handler, so SaveValues commits
		/// the values just before the form closes.
		/// </summary>
		private void OnOkButtonClicked(object sender, EventArgs e)
		{
			SaveValues();
		}

		/// <summary>
		/// Example: the template has no ID, the previous label is "Blood Type" and the identifier
		/// is "BloodType". Typing "Blood Types" sets the identifier to "BloodTypes". If the user
		/// had changed the identifier to "BT", it no longer matches and stays as typed.
		/// </summary>
		private void OnLabelTextChanged(object sender, EventArgs e)
		{
			if (string.IsNullOrEmpty(_property.PropertyID) && _identifierTextBox.Text == _fieldLabelTxt.Replace(" ", ""))
			{
				_identifierTextBox.Text = _labelTextBox.Text.Replace(" ", "");
			}
			// This must run after the comparison above, because the comparison needs the label
			// from before this edit.
			_fieldLabelTxt = _labelTextBox.Text;
			UpdateCanPressOk();
		}

		/// <summary>
		/// Also fires when OnLabelTextChanged rewrites the identifier, which turns it grey again.
		/// Once the template has a PropertyID, any change turns the text black.
		/// </summary>
		private void OnFieldIdentifierTextChanged(object sender, EventArgs e)
		{
			if (string.IsNullOrEmpty(_property.PropertyID) && _labelTextBox.Text.Replace(" ", "") == _identifierTextBox.Text)
			{
				_identifierTextBox.ForeColor = SystemColors.GrayText;
			}
			else
			{
				_identifierTextBox.ForeColor = Color.Black;
			}
			UpdateCanPressOk();
		}

		/// <summary>
		/// Text made only of whitespace counts as blank. This is re-checked after every label,
		/// identifier or group change.
		/// </summary>
		private void UpdateCanPressOk()
		{
			if (!string.IsNullOrWhiteSpace(_labelTextBox.Text) && !string.IsNullOrWhiteSpace(_identifierTextBox.Text) && !string.IsNullOrWhiteSpace(_groupCombo.Text))
			{
				_okButton.Enabled = true;
			}
			else
			{
				_okButton.Enabled = false;
			}
		}

		/// <summary>
		/// Only refreshes the OK state and never cancels validation.
		/// </summary>
		private void OnGroupComboValidating(object sender, CancelEventArgs e)
		{
			UpdateCanPressOk();
		}

		private void OnGroupComboTextChanged(object sender, EventArgs e)
		{
			UpdateCanPressOk();
		}

		/// <summary>
		/// Puts the cursor in the label box, which is the first field a user fills in.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			_labelTextBox.Focus();
		}

		/// <summary>
		/// Disposes the designer container only during explicit disposal, not during finalization.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. OK starts disabled, and Enter and Escape are bound to OK and Cancel
		/// through AcceptButton and CancelButton. The English texts set here are replaced by
		/// localized strings in the constructor.
		/// </summary>
		private void InitializeComponent()
		{
			this._okButton = new System.Windows.Forms.Button();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this._cancelButton = new System.Windows.Forms.Button();
			this._groupCombo = new System.Windows.Forms.ComboBox();
			this._labelTextBox = new System.Windows.Forms.TextBox();
			this._seperateValuesWithInfoLabel = new System.Windows.Forms.Label();
			this._choicesTextBox = new System.Windows.Forms.TextBox();
			this._fieldTypeBox = new System.Windows.Forms.GroupBox();
			this._unitLabel = new System.Windows.Forms.Label();
			this._fieldTypeLabel = new System.Windows.Forms.Label();
			this._unitTextBox = new System.Windows.Forms.TextBox();
			this._fieldTypeCombo = new System.Windows.Forms.ComboBox();
			this._labelGroupBox = new System.Windows.Forms.GroupBox();
			this._identifierLabel = new System.Windows.Forms.Label();
			this._fieldLabelLabel = new System.Windows.Forms.Label();
			this._identifierTextBox = new System.Windows.Forms.TextBox();
			this._defaultValueBox = new System.Windows.Forms.GroupBox();
			this._defaultValueTextBox = new System.Windows.Forms.TextBox();
			this.valuesWithSameLabelAreGroupedLabbel = new System.Windows.Forms.Label();
			this._categoryTextBox = new System.Windows.Forms.TextBox();
			this._fieldSizeGroupBox = new System.Windows.Forms.GroupBox();
			this._fieldSizeCombo = new System.Windows.Forms.ComboBox();
			this.flowLayoutPanel3 = new System.Windows.Forms.FlowLayoutPanel();
			this._placementGroupBox = new System.Windows.Forms.GroupBox();
			this._dividerlabelLabel = new System.Windows.Forms.Label();
			this._tabLabelLabel = new System.Windows.Forms.Label();
			this._optionsValueGroupBox = new System.Windows.Forms.GroupBox();
			this.flowLayoutPanel1.SuspendLayout();
			this._fieldTypeBox.SuspendLayout();
			this._labelGroupBox.SuspendLayout();
			this._defaultValueBox.SuspendLayout();
			this._fieldSizeGroupBox.SuspendLayout();
			this.flowLayoutPanel3.SuspendLayout();
			this._placementGroupBox.SuspendLayout();
			this._optionsValueGroupBox.SuspendLayout();
			base.SuspendLayout();
			this._okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._okButton.Enabled = false;
			this._okButton.Location = new System.Drawing.Point(3, 3);
			this._okButton.Name = "_okButton";
			this._okButton.Size = new System.Drawing.Size(75, 23);
			this._okButton.TabIndex = 0;
			this._okButton.Text = "OK";
			this._okButton.UseVisualStyleBackColor = true;
			this._okButton.Click += new System.EventHandler(OnOkButtonClicked);
			this.flowLayoutPanel1.Anchor = System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Bottom;
			this.flowLayoutPanel1.AutoSize = true;
			this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.flowLayoutPanel1.Controls.Add(this._okButton);
			this.flowLayoutPanel1.Controls.Add(this._cancelButton);
			this.flowLayoutPanel1.Location = new System.Drawing.Point(302, 501);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			this.flowLayoutPanel1.Size = new System.Drawing.Size(162, 29);
			this.flowLayoutPanel1.TabIndex = 1;
			this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._cancelButton.Location = new System.Drawing.Point(84, 3);
			this._cancelButton.Name = "_cancelButton";
			this._cancelButton.Size = new System.Drawing.Size(75, 23);
			this._cancelButton.TabIndex = 1;
			this._cancelButton.Text = "Cancel";
			this._cancelButton.UseVisualStyleBackColor = true;
			this._groupCombo.Anchor = System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Top;
			this._groupCombo.FormattingEnabled = true;
			this._groupCombo.Items.AddRange(new object[4]
			{
				"Patient",
				"Recording",
				"Address",
				"Miscellaneous"
			});
			this._groupCombo.Location = new System.Drawing.Point(12, 39);
			this._groupCombo.Name = "_groupCombo";
			this._groupCombo.Size = new System.Drawing.Size(184, 25);
			this._groupCombo.TabIndex = 1;
			this._groupCombo.TextChanged += new System.EventHandler(OnGroupComboTextChanged);
			this._groupCombo.Validating += new System.ComponentModel.CancelEventHandler(OnGroupComboValidating);
			this._labelTextBox.Anchor = System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Top;
			this._labelTextBox.Location = new System.Drawing.Point(12, 39);
			this._labelTextBox.Name = "_labelTextBox";
			this._labelTextBox.Size = new System.Drawing.Size(192, 24);
			this._labelTextBox.TabIndex = 1;
			this._seperateValuesWithInfoLabel.Anchor = System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Top;
			this._seperateValuesWithInfoLabel.ForeColor = System.Drawing.SystemColors.GrayText;
			this._seperateValuesWithInfoLabel.Location = new System.Drawing.Point(165, 47);
			this._seperateValuesWithInfoLabel.Name = "_seperateValuesWithInfoLabel";
			this._seperateValuesWithInfoLabel.Size = new System.Drawing.Size(248, 27);
			this._seperateValuesWithInfoLabel.TabIndex = 1;
			this._seperateValuesWithInfoLabel.Text = "Seperate values with ;";
			this._seperateValuesWithInfoLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this._choicesTextBox.Anchor = System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Top;
			this._choicesTextBox.Location = new System.Drawing.Point(12, 20);
			this._choicesTextBox.Name = "_choicesTextBox";
			this._choicesTextBox.Size = new System.Drawing.Size(401, 24);
			this._choicesTextBox.TabIndex = 0;
			this._fieldTypeBox.Controls.Add(this._unitLabel);
			this._fieldTypeBox.Controls.Add(this._fieldTypeLabel);
			this._fieldTypeBox.Controls.Add(this._unitTextBox);
			this._fieldTypeBox.Controls.Add(this._fieldTypeCombo);
			this._fieldTypeBox.Location = new System.Drawing.Point(3, 87);
			this._fieldTypeBox.Name = "_fieldTypeBox";
			this._fieldTypeBox.Size = new System.Drawing.Size(438, 78);
			this._fieldTypeBox.TabIndex = 1;
			this._fieldTypeBox.TabStop = false;
			this._fieldTypeBox.Text = "Type";
			this._unitLabel.AutoSize = true;
			this._unitLabel.Location = new System.Drawing.Point(221, 20);
			this._unitLabel.Name = "_unitLabel";
			this._unitLabel.Size = new System.Drawing.Size(67, 17);
			this._unitLabel.TabIndex = 2;
			this._unitLabel.Text = "Unit Label";
			this._fieldTypeLabel.AutoSize = true;
			this._fieldTypeLabel.Location = new System.Drawing.Point(12, 20);
			this._fieldTypeLabel.Name = "_fieldTypeLabel";
			this._fieldTypeLabel.Size = new System.Drawing.Size(69, 17);
			this._fieldTypeLabel.TabIndex = 0;
			this._fieldTypeLabel.Text = "Property Type";
			this._unitTextBox.Anchor = System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Top;
			this._unitTextBox.Location = new System.Drawing.Point(221, 42);
			this._unitTextBox.Name = "_unitTextBox";
			this._unitTextBox.Size = new System.Drawing.Size(73, 24);
			this._unitTextBox.TabIndex = 3;
			this._fieldTypeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._fieldTypeCombo.FormattingEnabled = true;
			this._fieldTypeCombo.Location = new System.Drawing.Point(15, 42);
			this._fieldTypeCombo.Name = "_fieldTypeCombo";
			this._fieldTypeCombo.Size = new System.Drawing.Size(184, 25);
			this._fieldTypeCombo.TabIndex = 1;
			this._labelGroupBox.Anchor = System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Top;
			this._labelGroupBox.Controls.Add(this._identifierLabel);
			this._labelGroupBox.Controls.Add(this._fieldLabelLabel);
			this._labelGroupBox.Controls.Add(this._labelTextBox);
			this._labelGroupBox.Controls.Add(this._identifierTextBox);
			this._labelGroupBox.Location = new System.Drawing.Point(3, 3);
			this._labelGroupBox.Name = "_labelGroupBox";
			this._labelGroupBox.Size = new System.Drawing.Size(439, 78);
			this._labelGroupBox.TabIndex = 0;
			this._labelGroupBox.TabStop = false;
			this._labelGroupBox.Text = "Field";
			this._identifierLabel.AutoSize = true;
			this._identifierLabel.Location = new System.Drawing.Point(221, 19);
			this._identifierLabel.Name = "_identifierLabel";
			this._identifierLabel.Size = new System.Drawing.Size(65, 17);
			this._identifierLabel.TabIndex = 2;
			this._identifierLabel.Text = "Identifier:";
			this._fieldLabelLabel.AutoSize = true;
			this._fieldLabelLabel.Location = new System.Drawing.Point(12, 19);
			this._fieldLabelLabel.Name = "_fieldLabelLabel";
			this._fieldLabelLabel.Size = new System.Drawing.Size(44, 17);
			this._fieldLabelLabel.TabIndex = 0;
			this._fieldLabelLabel.Text = "Label:";
			this._identifierTextBox.Anchor = System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Top;
			this._identifierTextBox.Location = new System.Drawing.Point(221, 39);
			this._identifierTextBox.Name = "_identifierTextBox";
			this._identifierTextBox.Size = new System.Drawing.Size(192, 24);
			this._identifierTextBox.TabIndex = 3;
			this._defaultValueBox.Controls.Add(this._defaultValueTextBox);
			this._defaultValueBox.Location = new System.Drawing.Point(3, 367);
			this._defaultValueBox.Name = "_defaultValueBox";
			this._defaultValueBox.Size = new System.Drawing.Size(438, 54);
			this._defaultValueBox.TabIndex = 4;
			this._defaultValueBox.TabStop = false;
			this._defaultValueBox.Text = "Default Value";
			this._defaultValueTextBox.Anchor = System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Top;
			this._defaultValueTextBox.Location = new System.Drawing.Point(12, 20);
			this._defaultValueTextBox.Name = "_defaultValueTextBox";
			this._defaultValueTextBox.Size = new System.Drawing.Size(410, 24);
			this._defaultValueTextBox.TabIndex = 0;
			this.valuesWithSameLabelAreGroupedLabbel.Anchor = System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Top;
			this.valuesWithSameLabelAreGroupedLabbel.ForeColor = System.Drawing.SystemColors.GrayText;
			this.valuesWithSameLabelAreGroupedLabbel.Location = new System.Drawing.Point(134, 67);
			this.valuesWithSameLabelAreGroupedLabbel.Name = "valuesWithSameLabelAreGroupedLabbel";
			this.valuesWithSameLabelAreGroupedLabbel.Size = new System.Drawing.Size(279, 27);
			this.valuesWithSameLabelAreGroupedLabbel.TabIndex = 4;
			this.valuesWithSameLabelAreGroupedLabbel.Text = "Values with same label are grouped";
			this.valuesWithSameLabelAreGroupedLabbel.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this._categoryTextBox.Anchor = System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Top;
			this._categoryTextBox.Location = new System.Drawing.Point(221, 39);
			this._categoryTextBox.Name = "_categoryTextBox";
			this._categoryTextBox.Size = new System.Drawing.Size(192, 24);
			this._categoryTextBox.TabIndex = 3;
			this._fieldSizeGroupBox.Controls.Add(this._fieldSizeCombo);
			this._fieldSizeGroupBox.Location = new System.Drawing.Point(3, 427);
			this._fieldSizeGroupBox.Name = "_fieldSizeGroupBox";
			this._fieldSizeGroupBox.Size = new System.Drawing.Size(438, 56);
			this._fieldSizeGroupBox.TabIndex = 5;
			this._fieldSizeGroupBox.TabStop = false;
			this._fieldSizeGroupBox.Text = "Field Size";
			this._fieldSizeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._fieldSizeCombo.FormattingEnabled = true;
			this._fieldSizeCombo.Location = new System.Drawing.Point(12, 20);
			this._fieldSizeCombo.Name = "_fieldSizeCombo";
			this._fieldSizeCombo.Size = new System.Drawing.Size(121, 25);
			this._fieldSizeCombo.TabIndex = 0;
			this.flowLayoutPanel3.Controls.Add(this._labelGroupBox);
			this.flowLayoutPanel3.Controls.Add(this._fieldTypeBox);
			this.flowLayoutPanel3.Controls.Add(this._placementGroupBox);
			this.flowLayoutPanel3.Controls.Add(this._optionsValueGroupBox);
			this.flowLayoutPanel3.Controls.Add(this._defaultValueBox);
			this.flowLayoutPanel3.Controls.Add(this._fieldSizeGroupBox);
			this.flowLayoutPanel3.Location = new System.Drawing.Point(12, 12);
			this.flowLayoutPanel3.Name = "flowLayoutPanel3";
			this.flowLayoutPanel3.Size = new System.Drawing.Size(452, 483);
			this.flowLayoutPanel3.TabIndex = 0;
			this._placementGroupBox.Controls.Add(this.valuesWithSameLabelAreGroupedLabbel);
			this._placementGroupBox.Controls.Add(this._groupCombo);
			this._placementGroupBox.Controls.Add(this._categoryTextBox);
			this._placementGroupBox.Controls.Add(this._dividerlabelLabel);
			this._placementGroupBox.Controls.Add(this._tabLabelLabel);
			this._placementGroupBox.Location = new System.Drawing.Point(3, 171);
			this._placementGroupBox.Name = "_placementGroupBox";
			this._placementGroupBox.Size = new System.Drawing.Size(438, 102);
			this._placementGroupBox.TabIndex = 2;
			this._placementGroupBox.TabStop = false;
			this._placementGroupBox.Text = "Placement";
			this._dividerlabelLabel.AutoSize = true;
			this._dividerlabelLabel.Location = new System.Drawing.Point(221, 19);
			this._dividerlabelLabel.Name = "_dividerlabelLabel";
			this._dividerlabelLabel.Size = new System.Drawing.Size(85, 17);
			this._dividerlabelLabel.TabIndex = 2;
			this._dividerlabelLabel.Text = "Divider Label";
			this._tabLabelLabel.AutoSize = true;
			this._tabLabelLabel.Location = new System.Drawing.Point(15, 19);
			this._tabLabelLabel.Name = "_tabLabelLabel";
			this._tabLabelLabel.Size = new System.Drawing.Size(66, 17);
			this._tabLabelLabel.TabIndex = 0;
			this._tabLabelLabel.Text = "Tab Label";
			this._optionsValueGroupBox.Controls.Add(this._choicesTextBox);
			this._optionsValueGroupBox.Controls.Add(this._seperateValuesWithInfoLabel);
			this._optionsValueGroupBox.Location = new System.Drawing.Point(3, 279);
			this._optionsValueGroupBox.Name = "_optionsValueGroupBox";
			this._optionsValueGroupBox.Size = new System.Drawing.Size(438, 82);
			this._optionsValueGroupBox.TabIndex = 3;
			this._optionsValueGroupBox.TabStop = false;
			this._optionsValueGroupBox.Text = "Option Values";
			base.AcceptButton = this._okButton;
			base.AutoScaleDimensions = new System.Drawing.SizeF(8f, 17f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.CancelButton = this._cancelButton;
			base.ClientSize = new System.Drawing.Size(469, 539);
			base.Controls.Add(this.flowLayoutPanel3);
			base.Controls.Add(this.flowLayoutPanel1);
			this.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "CustomPatientPropertyDialog";
			base.ShowInTaskbar = false;
			base.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Recording Property Field";
			this.flowLayoutPanel1.ResumeLayout(false);
			this._fieldTypeBox.ResumeLayout(false);
			this._fieldTypeBox.PerformLayout();
			this._labelGroupBox.ResumeLayout(false);
			this._labelGroupBox.PerformLayout();
			this._defaultValueBox.ResumeLayout(false);
			this._defaultValueBox.PerformLayout();
			this._fieldSizeGroupBox.ResumeLayout(false);
			this.flowLayoutPanel3.ResumeLayout(false);
			this._placementGroupBox.ResumeLayout(false);
			this._placementGroupBox.PerformLayout();
			this._optionsValueGroupBox.ResumeLayout(false);
			this._optionsValueGroupBox.PerformLayout();
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
