/*
 * Lets the user edit a column's formula text and checks it while they type. Load copies the
 * current formula into the text box and fills three drop-downs with the other column names, the
 * calculator's library functions and a set of operators. Choosing an entry splices it into the
 * text at the caret. Each text change restarts a 500 ms timer, and its tick runs a trial parse
 * against zero-valued columns and shows or hides a warning icon and label. ApplyChanges, called
 * through MarkerFormulaEditor, writes the text back to the format only after Load has run and only
 * if the same trial parse succeeds.
 */
using System;
using System.Windows.Forms;
using System.Linq;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.SystemUI;
using BraneRix.SignalProcessing.FunctionParsing;
using BraneRix.MarkerGridSheet.Resources;

namespace BraneRix.MarkerGridSheet.Formats
{
	public class MarkerFormulaEditorUI : UserControl
	{
		#region Private Members
		/// <summary>
		/// Source of the active column and its formula format; every read and write of the formula
		/// goes through it.
		/// </summary>
		private readonly MarkerFormulaEditor _editor = null;
		/// <summary>
		/// Set at the end of Load. Until then ApplyChanges does nothing, so a panel that was never
		/// shown cannot overwrite the formula with an empty text box.
		/// </summary>
		private bool _hasLoaded = false;
		#endregion
		private System.ComponentModel.IContainer components;

		
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox _formulaTextBox;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox _insertOperatorComboBox;
		private System.Windows.Forms.ComboBox _insertFunctionComboBox;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox _insertColumnComboBox;
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// Debounces validation: it is restarted on each edit and fires 500 ms after the last one.
		/// </summary>
		private System.Windows.Forms.Timer _validationTimer;
        private PictureBox _formulaValidPicture;
        private Label _formulaValidLabel;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;

		#region Construction
		public MarkerFormulaEditorUI(MarkerFormulaEditor editor)
		{
			InitializeComponent();
			
			_editor = editor;
		}
		#endregion

		#region Control Event Handlers
		private void SignalGridFormulaEditorUI_Load(object sender, EventArgs e)
		{
			// Setting the text box here raises TextChanged, so a non-empty stored formula is
			// checked once the timer fires.
			UpdateProperties();
						
			foreach (MarkerColumn column in _editor.ActiveColumn.Model.Columns)
			{
				// The column being edited is left out of the list of columns to insert.
				if (column != _editor.ActiveColumn)
				{
					_insertColumnComboBox.Items.Add(column.Name);
				}
			}
			
			CalcQuick calc = new CalcQuick();
			foreach (string function in calc.Engine.LibraryFunctions.Keys)
			{
                // Names are lower-cased and given "()" so the function handler can place the caret
                // between the parentheses; the combo box sorts them.
                _insertFunctionComboBox.Items.Add(function.ToLower() + "()");
			}

			_insertOperatorComboBox.Items.Add("+");
			_insertOperatorComboBox.Items.Add("-");
			_insertOperatorComboBox.Items.Add("*");
			_insertOperatorComboBox.Items.Add("/");
			_insertOperatorComboBox.Items.Add("=");
			_insertOperatorComboBox.Items.Add(">");
			_insertOperatorComboBox.Items.Add("<");
			_insertOperatorComboBox.Items.Add(">=");
			_insertOperatorComboBox.Items.Add("<=");

			_hasLoaded = true;
		}

		private void _insertColumnComboBox_TextUpdate(object sender, EventArgs e)
		{
			// Choosing an item in the DropDownList combo box raises TextChanged. The SelectedIndex
			// = -1 reset below raises it again with empty text, and this check skips that second
			// call.
			if (!string.IsNullOrEmpty(_insertColumnComboBox.Text))
			{
				string columnText = "[" + _insertColumnComboBox.Text + "]";

				int position = _formulaTextBox.SelectionStart;
				
				_formulaTextBox.Text = _formulaTextBox.Text.Insert(position, columnText);
				
				// The caret goes after the closing bracket. Example: text "a+", caret 2 and column
				// Rate give "a+[Rate]" with the caret at 2 + 6 = 8.
				_formulaTextBox.SelectionStart = position + columnText.Length;

				// Clear the text.
				_insertColumnComboBox.SelectedIndex = -1;
				
				_formulaTextBox.Focus();
			}
		}

		private void _insertFunctionComboBox_TextUpdate(object sender, EventArgs e)
		{
			if (!string.IsNullOrEmpty(_insertFunctionComboBox.Text))
			{
				string functionText = _insertFunctionComboBox.Text;

				int position = _formulaTextBox.SelectionStart;

				int cursorOffset = functionText.Length;
				int parenth = functionText.IndexOf("(");
				if (parenth >= 0)
					cursorOffset = parenth;
				
				_formulaTextBox.Text = _formulaTextBox.Text.Insert(position, functionText);
				
				// Puts the caret just inside the parentheses. Example: with the caret at 5 and
				// "abs()", the parenthesis is at index 3, so the caret lands at 5 + 3 + 1 = 9,
				// between "(" and ")".
				_formulaTextBox.SelectionStart = position + cursorOffset + 1;

				// Clear the text.
				_insertFunctionComboBox.SelectedIndex = -1;
				
				_formulaTextBox.Focus();
			}
		}

		private void _insertOperatorComboBox_TextUpdate(object sender, EventArgs e)
		{
			if (!string.IsNullOrEmpty(_insertOperatorComboBox.Text))
			{
				string operatorText = _insertOperatorComboBox.Text;

				int position = _formulaTextBox.SelectionStart;
				
				_formulaTextBox.Text = _formulaTextBox.Text.Insert(position, operatorText);
				
				_formulaTextBox.SelectionStart = position + operatorText.Length;
				
				// Clear the text.
				_insertOperatorComboBox.SelectedIndex = -1;
				
				_formulaTextBox.Focus();
			}
		}
		#endregion

		#region Private Methods
		private void UpdateProperties()
		{
			_formulaTextBox.Text = _editor.FormulaFormat.Formula;
		}
		#endregion

		#region Public Methods
		public void ApplyChanges()
		{
			if (_hasLoaded)
			{
				// The text is written back only when the trial parse in IsValid succeeds;
				// otherwise the message box is shown and the format keeps its old formula.
				if (IsValid)
				{
					_editor.FormulaFormat.Formula = _formulaTextBox.Text;
				}
				else
				{
					MessageBoxEx.Show(this, Strings.InvalidFormula, Strings.FormulaCAption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
		}
		#endregion

		#region Formula Evaluation and Help
		private bool IsValid
		{
			get
			{
				CalcQuick calc = new CalcQuick();
                // Every column with a non-empty name, including the one being edited, is defined
                // as "0" so that column references in the formula resolve during the trial parse.
                foreach (MarkerColumn column in _editor.ActiveColumn.Model.Columns.Cast<MarkerColumn>().Where(column => !string.IsNullOrEmpty(column.Name)))
	            {
	                calc[column.Name] = (0.0).ToString();
	            }

				try
				{
					// An "=" is put in front of the text before parsing. A "#NAME?" result or any
					// exception counts as invalid, and any other result counts as valid.
					if (calc.ParseAndCompute("=" + _formulaTextBox.Text) == "#NAME?")
				    {
				        return false;
				    }
				}
				catch
				{
					return false;
			    }
				return true;
			}
		}
		
		private void _formulaTextBox_TextChanged(object sender, EventArgs e)
		{
			// Each edit hides the warning and restarts the timer. Empty text leaves the timer
			// stopped, so an empty formula never shows the warning.
			_validationTimer.Stop();
			_formulaValidLabel.Visible = false;
            _formulaValidPicture.Visible = false;
			
			if (!string.IsNullOrEmpty(_formulaTextBox.Text))
			{
				_validationTimer.Start();
			}
		}

		private void _validationTimer_Tick(object sender, EventArgs e)
		{
			// The timer is stopped first so the check runs once per pause in typing rather than
			// every 500 ms.
			_validationTimer.Stop();
			UpdateVAlidationText();
		}

		private void UpdateVAlidationText()
		{
            // The warning icon and label are shown together, and only while the formula fails
            // IsValid.
            if (IsValid)
            {
                _formulaValidLabel.Visible = false;
                _formulaValidPicture.Visible = false;
            }
            else
            {
                _formulaValidLabel.Visible = true;
                _formulaValidPicture.Visible = true;
            }
		}

        #endregion
        #region Dispose
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}


		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MarkerFormulaEditorUI));
			this.label1 = new System.Windows.Forms.Label();
			this._formulaTextBox = new System.Windows.Forms.TextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label4 = new System.Windows.Forms.Label();
			this._insertOperatorComboBox = new System.Windows.Forms.ComboBox();
			this._insertFunctionComboBox = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this._insertColumnComboBox = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this._validationTimer = new System.Windows.Forms.Timer(this.components);
			this._formulaValidPicture = new System.Windows.Forms.PictureBox();
			this._formulaValidLabel = new System.Windows.Forms.Label();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._formulaValidPicture)).BeginInit();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// _formulaTextBox
			// 
			this._formulaTextBox.BackColor = System.Drawing.SystemColors.Window;
			resources.ApplyResources(this._formulaTextBox, "_formulaTextBox");
			this._formulaTextBox.Name = "_formulaTextBox";
			this._formulaTextBox.TextChanged += new System.EventHandler(this._formulaTextBox_TextChanged);
			// 
			// groupBox1
			// 
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Controls.Add(this.tableLayoutPanel1);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// _insertOperatorComboBox
			// 
			resources.ApplyResources(this._insertOperatorComboBox, "_insertOperatorComboBox");
			this._insertOperatorComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._insertOperatorComboBox.FormattingEnabled = true;
			this._insertOperatorComboBox.Name = "_insertOperatorComboBox";
			this._insertOperatorComboBox.TextChanged += new System.EventHandler(this._insertOperatorComboBox_TextUpdate);
			// 
			// _insertFunctionComboBox
			// 
			resources.ApplyResources(this._insertFunctionComboBox, "_insertFunctionComboBox");
			this._insertFunctionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._insertFunctionComboBox.FormattingEnabled = true;
			this._insertFunctionComboBox.Name = "_insertFunctionComboBox";
			this._insertFunctionComboBox.Sorted = true;
			this._insertFunctionComboBox.TextChanged += new System.EventHandler(this._insertFunctionComboBox_TextUpdate);
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// _insertColumnComboBox
			// 
			resources.ApplyResources(this._insertColumnComboBox, "_insertColumnComboBox");
			this._insertColumnComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._insertColumnComboBox.FormattingEnabled = true;
			this._insertColumnComboBox.Name = "_insertColumnComboBox";
			this._insertColumnComboBox.Sorted = true;
			this._insertColumnComboBox.TextChanged += new System.EventHandler(this._insertColumnComboBox_TextUpdate);
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// _validationTimer
			// 
			this._validationTimer.Interval = 500;
			this._validationTimer.Tick += new System.EventHandler(this._validationTimer_Tick);
			// 
			// _formulaValidPicture
			// 
			this._formulaValidPicture.Image = global::Lorvitor.CommonImages.Images.Warning_Dark;
			resources.ApplyResources(this._formulaValidPicture, "_formulaValidPicture");
			this._formulaValidPicture.Name = "_formulaValidPicture";
			this._formulaValidPicture.TabStop = false;
			// 
			// _formulaValidLabel
			// 
			resources.ApplyResources(this._formulaValidLabel, "_formulaValidLabel");
			this._formulaValidLabel.Name = "_formulaValidLabel";
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this._insertOperatorComboBox, 1, 2);
			this.tableLayoutPanel1.Controls.Add(this.label4, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.label2, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this._insertColumnComboBox, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this._insertFunctionComboBox, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this.label3, 0, 1);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// MarkerFormulaEditorUI
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._formulaValidLabel);
			this.Controls.Add(this._formulaValidPicture);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this._formulaTextBox);
			this.Controls.Add(this.label1);
			this.Name = "MarkerFormulaEditorUI";
			this.Load += new System.EventHandler(this.SignalGridFormulaEditorUI_Load);
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._formulaValidPicture)).EndInit();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		#endregion

	}
}
