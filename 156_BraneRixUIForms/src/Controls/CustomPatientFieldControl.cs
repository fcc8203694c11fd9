/*
 * Builds a grid of editable custom patient fields, one row per template, and copies the edited
 * values back to a subject. Add records each template/field pair in Items and fills the matching
 * table row: a caption in column 0, an input in column 1 and an optional unit label in column 2.
 * It then updates the section divider caption. Apply later walks Items in the same order while one
 * cursor scans the table's child controls, so it depends on the controls having been added by Add
 * in item order. Category reports the first template's category.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;

namespace BraneRix.UI.Forms.Controls
{
    public class CustomPatientFieldControl : BaseUserControl
    {
        private System.ComponentModel.IContainer components;

		#region Fields

		private System.Windows.Forms.TableLayoutPanel _itemsPanel;
		private SectionDivider _divider;
		/// <summary>
		/// Item i occupies table row i. The field half of a pair is null when no stored value
		/// exists yet, in which case Apply creates a new field.
		/// </summary>
		private List<Pair<IPatientFieldTemplate, IPatientField>> _items = new List<Pair<IPatientFieldTemplate, IPatientField>>();
		/// <summary>
		/// Stays true until the first Large text or number field is added. From then on, Small and
		/// Medium fields no longer switch the input column back to AutoSize, so the stretched
		/// column is kept.
		/// </summary>
		private bool _autoSizeContentColumn = true;
		#endregion

		public CustomPatientFieldControl()
		{
			InitializeComponent();
		}

		
		/// <summary>
		/// Returns the live list, not a copy; adding to it directly creates no controls.
		/// </summary>
		public List<Pair<IPatientFieldTemplate, IPatientField>> Items
		{
			get { return _items; }
		}

		/// <summary>
		/// Appends the pair first and then builds its row, so the row index is _items.Count - 1.
		/// When entry is null, the template default fills the input. A type outside the four
		/// handled cases adds no controls, but it still counts as an item and uses up a row index.
		/// </summary>
		public void Add(IPatientFieldTemplate template, IPatientField entry)
		{
			_items.Add(new Pair<IPatientFieldTemplate, IPatientField>(template, entry));

			switch (template.Type)
			{
				case PatientFieldType.Text:
				case PatientFieldType.Number:
					Label label = new Label();
					label.AutoSize = true;
					label.Text = template.Label;
					label.Anchor = AnchorStyles.Left;
					label.AutoSize = true;

					Control inputControl;

					if (template.Type == PatientFieldType.Number)
					{
						inputControl = new NumericTextBox();
					}
					else
					{
						inputControl = new TextBox();
					}

					// This anchor stretches the input across column 1; the FieldSize switch below
					// may replace it with a fixed width or a Dock fill.
					inputControl.Anchor = AnchorStyles.Left | AnchorStyles.Right;
					if (entry != null)
						inputControl.Text = entry.Value;
					else
						inputControl.Text = template.DefaultValue;

					_itemsPanel.Controls.Add(label, 0, _items.Count - 1);
					_itemsPanel.Controls.Add(inputControl, 1, _items.Count - 1);

					Label unitLabel = null;

					if (!string.IsNullOrEmpty(template.UnitLabel))
					{
						unitLabel = new Label();
						unitLabel.AutoSize = true;
						// A 9-pixel top margin moves the unit text down within its cell.
						unitLabel.Margin = new Padding(0, 9, 0, 0);
						unitLabel.Text = template.UnitLabel;
						_itemsPanel.Controls.Add(unitLabel, 2, _items.Count - 1);
					}
					// Small gives a 50-pixel input and Medium a 220-pixel one, both left-anchored.
					// Large turns column 1 into the only percent column, so it takes all the width
					// the auto-sized caption and unit columns leave, and the input is docked to
					// fill it.
					switch (template.FieldSize)
					{
						case FieldSize.Small:
							if (_autoSizeContentColumn)
							{
								_itemsPanel.ColumnStyles[1].SizeType = SizeType.AutoSize;
							}
							inputControl.Anchor = AnchorStyles.Left;
							inputControl.Width = 50;
							break;
						case FieldSize.Medium:
							if (_autoSizeContentColumn)
							{
								_itemsPanel.ColumnStyles[1].SizeType = SizeType.AutoSize;
							}
							inputControl.Anchor = AnchorStyles.Left;
							inputControl.Width = 220;
							break;
						case FieldSize.Large:
							_autoSizeContentColumn = false;
							_itemsPanel.ColumnStyles[1].SizeType = SizeType.Percent;
							_itemsPanel.ColumnStyles[1].Width = 1;
							inputControl.Dock = DockStyle.Fill;
							break;

					}

					break;

				case PatientFieldType.Paragraph:
					Label largeTextlabel = new Label();
					largeTextlabel.AutoSize = true;
					largeTextlabel.Text = template.Label;
					largeTextlabel.Anchor = AnchorStyles.Left;
					largeTextlabel.AutoSize = true;

					TextBox largeTextBox = new TextBox();
					largeTextBox.Multiline = true;
					largeTextBox.Anchor = AnchorStyles.Left | AnchorStyles.Right;
					largeTextBox.AcceptsReturn = true;

					// The multiline box is 50, 70 or 120 pixels high; any other FieldSize leaves
					// the TextBox default height.
					switch (template.FieldSize)
					{
						case FieldSize.Small:
							largeTextBox.Height = 50;
							break;
						case FieldSize.Medium:
							largeTextBox.Height = 70;
							break;
						case FieldSize.Large:
							largeTextBox.Height = 120;
							break;
					}
					if (entry != null)
						largeTextBox.Text = entry.Value;
					else
						largeTextBox.Text = template.DefaultValue;

					_itemsPanel.Controls.Add(largeTextlabel, 0, _items.Count - 1);
					_itemsPanel.Controls.Add(largeTextBox, 1, _items.Count - 1);

					if (!string.IsNullOrEmpty(template.UnitLabel))
					{
						Label uLabel = new Label();
						uLabel.AutoSize = true;
						uLabel.Margin = new Padding(0, 9, 0, 0);
						uLabel.Text = template.UnitLabel;
						_itemsPanel.Controls.Add(uLabel, 2, _items.Count - 1);
					}
					largeTextBox.Dock = DockStyle.Fill;
					break;

				case PatientFieldType.MultipleChoice:
					
					Label radioChoiceLabel = new Label();
					radioChoiceLabel.AutoSize = true;
					radioChoiceLabel.Text = template.Label;
					radioChoiceLabel.Anchor = AnchorStyles.Left;
					radioChoiceLabel.AutoSize = true;
					// With the colon appended, the hide-repeats step below hides this caption only
					// if the divider text is exactly the label followed by a colon.
					radioChoiceLabel.Text += ":";

					FlowLayoutPanel panel = new FlowLayoutPanel();
            
					// Choices are separated by ';', so "Yes;No" yields two radio buttons. A stored
					// value is matched ignoring case, the default with exact case, and if nothing
					// matches no button is checked.
					string[] choices = template.Choices.Split(new char[] { ';' });

					foreach (string choice in choices)
					{
						RadioButton button = new RadioButton();
						panel.AutoSize = true;
						button.Text = choice;
						button.AutoSize =  true;

						if (entry != null)
						{
							if (string.Compare(entry.Value.ToString(), choice, true) == 0)
							{
								button.Checked = true;
							}
						}
						else
						{
							if (button.Text == template.DefaultValue)
							{
								button.Checked = true;
							}
						}
						panel.Controls.Add(button);
					}

					_itemsPanel.Controls.Add(radioChoiceLabel, 0, _items.Count - 1);
					_itemsPanel.Controls.Add(panel, 1, _items.Count - 1);
					break;

				case PatientFieldType.DropdownChoice:
					Label comboChoiceLabel = new Label();
					comboChoiceLabel.AutoSize = true;
					comboChoiceLabel.Text = template.Label;
					comboChoiceLabel.Anchor = AnchorStyles.Left;
					comboChoiceLabel.AutoSize =  true;
					comboChoiceLabel.Text += ":";

					ComboBox comboBox = new ComboBox();
					comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
					// The dropdown lists the same ';'-separated choices and preselects the stored
					// value, or the template default when there is no entry.
					string[] comboChoices = template.Choices.Split(new char[] {';'});
					comboBox.Items.AddRange(comboChoices);

					if (entry != null)
						comboBox.SelectedItem = entry.Value;
					else
						comboBox.SelectedItem = template.DefaultValue;

					_itemsPanel.Controls.Add(comboChoiceLabel, 0, _items.Count - 1);
					_itemsPanel.Controls.Add(comboBox, 1, _items.Count - 1);
					break;

				default:
					break;
			}

			// Set the divider label
			if (!String.IsNullOrEmpty(template.Category))
				_divider.Label = template.Category;
			else
				_divider.Label = template.Label;

			// Hide labels that repeat the divider label
			foreach (System.Windows.Forms.Control control in _itemsPanel.Controls)
			{
				// The divider now shows the last added template's category, or its label when the
				// category is empty. This loop runs over every label in the table, including those
				// of earlier rows, so each call re-shows or hides them all: a label is hidden when
				// its text equals the current divider text and shown otherwise. Labels with empty
				// text are left untouched.
				if (control is System.Windows.Forms.Label && control.Text != String.Empty)
				{
					if (control.Text != String.Empty && _divider.Label != control.Text)
					{
						control.Visible = true;
					}
					else
					{
						control.Visible = false;
					}
				}
			}
		}

		/// <summary>
		/// Empty when no items exist; otherwise the first template's category as stored, even if
		/// later items have a different one.
		/// </summary>
		public string Category
		{
			get
			{
				if (_items.Count == 0)
					return string.Empty;
				return _items[0].First.Category;
			}
		}

		/// <summary>
		/// Scans forward from idx and returns the first TextBox, leaving idx on it. When none
		/// remains, it returns null with idx at the control count. The caller moves idx past the
		/// match so the next search starts after it.
		/// </summary>
		private TextBox FindNextTextBox(ref int idx)
		{
			while(idx < _itemsPanel.Controls.Count)
			{
				if (_itemsPanel.Controls[idx] is TextBox)
				{
					return (TextBox)_itemsPanel.Controls[idx];
				}
				idx++;
			}
			return null;
		}

		/// <summary>
		/// Same forward scan as FindNextTextBox, but for a ComboBox.
		/// </summary>
		private ComboBox FindNextComboBox(ref int idx)
		{
			while(idx < _itemsPanel.Controls.Count)
			{
				if (_itemsPanel.Controls[idx] is ComboBox)
				{
					return (ComboBox)_itemsPanel.Controls[idx];
				}
				idx++;
			}
			return null;
		}


		/// <summary>
		/// Same forward scan as FindNextTextBox, but for the radio-button panel of a
		/// multiple-choice row.
		/// </summary>
		private FlowLayoutPanel FindNextFlowLayoutPanel(ref int idx)
		{
			while(idx < _itemsPanel.Controls.Count)
			{
				if (_itemsPanel.Controls[idx] is FlowLayoutPanel)
				{
					return (FlowLayoutPanel)_itemsPanel.Controls[idx];
				}
				idx++;
			}
			return null;
		}

		#region Custom Field Methods
		
		/// <summary>
		/// idx is a cursor into the table's child controls that is shared across all items. Each
		/// search skips captions and controls of other kinds, so every item reads the first
		/// matching control after the previous match. An item whose type is none of those handled
		/// here moves neither the cursor nor any value.
		/// </summary>
		public void Apply (ISubjectInfo subjectInfo)
		{
			int idx = 0;
			foreach(Pair<IPatientFieldTemplate, IPatientField> pair in _items)
			{
				IPatientField custom;
				// An existing field is updated in place; otherwise a new one is created from the
				// subject's collection.
				if (pair.Second != null)
					custom = pair.Second;
				else
					custom = subjectInfo.CustomFields.CreateField();
				
				if (pair.First.Type == PatientFieldType.Text || pair.First.Type == PatientFieldType.Number || pair.First.Type == PatientFieldType.Paragraph)
				{
					// get the next text box
					TextBox tb = FindNextTextBox(ref idx);
					if (tb != null)
					{
						idx++;
						custom.Value = tb.Text;
						custom.PatientGuid = subjectInfo.SubjectGuid;
						custom.PropertyID = pair.First.PropertyID;
					}
				}
				else if (pair.First.Type == PatientFieldType.DropdownChoice)
				{
					// get the next combo box
					ComboBox cb = this.FindNextComboBox(ref idx);
					if (cb != null)
					{
						idx++;
						custom.Value = cb.Text;
						custom.PatientGuid = subjectInfo.SubjectGuid;
						custom.PropertyID = pair.First.PropertyID;
					}
				}
				else if (pair.First.Type == PatientFieldType.MultipleChoice)
				{
					//get the radio buttons
					FlowLayoutPanel panel = this.FindNextFlowLayoutPanel(ref idx);
					if (panel != null)
					{
						idx++;
						foreach(object o in panel.Controls)
						{
							// Only a checked button sets Value and the identifiers; with none
							// checked, custom keeps whatever it already held.
							if (o is RadioButton == false)
								continue;

							RadioButton button = o as RadioButton;
							if (button.Checked)
							{
								custom.Value = button.Text;
								custom.PatientGuid = subjectInfo.SubjectGuid;
								custom.PropertyID = pair.First.PropertyID;
								break;
							}
						}
					}
				}

				// Only fields with a PropertyID are written back. The field is removed and then
				// added again together with its template.
				if (custom != null && custom.PropertyID != null)
				{
					subjectInfo.CustomFields.RemoveField(custom);
					subjectInfo.CustomFields.AddField(custom, pair.First);
				}
			}
		}
		
		#endregion

		#region IDisposeable Members

		/// <summary>
		/// Disposes components only on an explicit dispose and only when it exists, then calls the
		/// base Dispose.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();

			base.Dispose(disposing);
			
		}
		#endregion

		#region Layout
		/// <summary>
		/// Sets up a three-column table: columns 0 and 2 use the default column style for captions
		/// and units, and column 1 is a 100-percent column for the inputs. The table sits below an
		/// 18-pixel divider whose placeholder caption Add replaces.
		/// </summary>
		private void InitializeComponent()
		{
			this._itemsPanel = new System.Windows.Forms.TableLayoutPanel();
			this._divider = new SectionDivider();			
			this.SuspendLayout();
			// 
			// _itemsPanel
			// 
			this._itemsPanel.Anchor = System.Windows.Forms.AnchorStyles.Top
				| System.Windows.Forms.AnchorStyles.Left
				| System.Windows.Forms.AnchorStyles.Right;
			this._itemsPanel.AutoSize = true;
			this._itemsPanel.ColumnCount = 3;
			this._itemsPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._itemsPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent,
				100F));
			this._itemsPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._itemsPanel.Location = new System.Drawing.Point(3, 15);
			this._itemsPanel.Name = "_itemsPanel";
			this._itemsPanel.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this._itemsPanel.RowCount = 10;
			this._itemsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._itemsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._itemsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._itemsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._itemsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._itemsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._itemsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._itemsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._itemsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._itemsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._itemsPanel.Size = new System.Drawing.Size(509, 34);
			this._itemsPanel.TabIndex = 2;
			// 
			// _divider
			// 
			this._divider.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left
				| System.Windows.Forms.AnchorStyles.Right;
			this._divider.BackColor = System.Drawing.Color.Transparent;
			this._divider.Label = "XXX";
			this._divider.Location = new System.Drawing.Point(0, 0);
			this._divider.Name = "_divider";
			this._divider.Size = new System.Drawing.Size(512, 18);
			this._divider.TabIndex = 3;
			this._divider.TabStop = false;
			// 
			// CustomPatientFieldControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.Controls.Add(this._itemsPanel);
			this.Controls.Add(_divider);
			this.Font = new System.Drawing.Font("Segoe UI", 9f);
			this.Name = "CustomPatientFieldControl";
			this.Size = new System.Drawing.Size(515, 52);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
