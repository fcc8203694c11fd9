using System;
using System.ComponentModel;
using System.Windows.Forms;
using Lorvitor.SystemUI;
using BraneRix.DataSpreadSheet.Resources;
using BraneRix.SignalProcessing.FunctionParsing;

namespace BraneRix.DataSpreadSheet
{
    /// <summary>
    /// The control interface for formula editing
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class SignalGridFormulaEditorUI : UserControl
    {
        /// <summary>
        /// The editor
        /// </summary>
        private SignalGridFormulaEditor _editor;

        /// <summary>
        /// Has loaded
        /// </summary>
        private bool _hasLoaded;

        /// <summary>
        /// Initializes a new instance of the <see cref="SignalGridFormulaEditorUI" />
        /// class.
        /// </summary>
        /// <param name="editor">The editor.</param>
        public SignalGridFormulaEditorUI(SignalGridFormulaEditor editor)
        {
            InitializeComponent();
            _editor = editor;
        }

        /// <summary>
        /// Handles the Load event of the SignalGridFormulaEditorUI control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void SignalGridFormulaEditorUI_Load(object sender, EventArgs e)
        {
            UpdateProperties();
            
            // The active column is left out so the picker never inserts a reference to the column
            // being edited.
            foreach (Column column in _editor.ActiveColumn.Parent.Columns)
            {
                if (column != _editor.ActiveColumn)
                {
                    _insertColumnComboBox.Items.Add(column.Name);
                }
            }

            CalcQuick calc = new CalcQuick();
            foreach (string fName in calc.Engine.LibraryFunctions.Keys)
            {
                // Names are lowercased and get "()" so the function handler can put the caret
                // between the brackets, e.g. "SUM" becomes "sum()".
                _insertFunctionComboBox.Items.Add(fName.ToLower() + "()");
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

            // Set last. Until Load has filled the text box, ApplyChanges does nothing, so an
            // editor that was never shown cannot overwrite the formula.
            _hasLoaded = true;
        }

        /// <summary>
        /// Handles the TextUpdate event of the _insertColumnComboBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void _insertColumnComboBox_TextUpdate(object sender, EventArgs e)
        {
            // Wired to TextChanged. Resetting SelectedIndex to -1 below raises it again with empty
            // text, and this check ignores that.
            if (!String.IsNullOrEmpty(_insertColumnComboBox.Text))
            {
                // Column references are written in brackets, e.g. "HR" becomes "[HR]".
                string newText = "[" + _insertColumnComboBox.Text + "]";
                int pos = _formulaTextBox.SelectionStart;
                
                _formulaTextBox.Text = _formulaTextBox.Text.Insert(pos, newText);
                
                // Puts the caret right after the insert, e.g. inserting "[HR]" at 4 leaves it at
                // 8.
                _formulaTextBox.SelectionStart = pos + newText.Length;
                _insertColumnComboBox.SelectedIndex = -1;
                _formulaTextBox.Focus();
            }
        }

        /// <summary>
        /// Handles the TextUpdate event of the _insertFunctionComboBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void _insertFunctionComboBox_TextUpdate(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(_insertFunctionComboBox.Text))
            {
                string newText = _insertFunctionComboBox.Text;
                int pos = _formulaTextBox.SelectionStart;

                int selectPos = newText.Length;
                int parenPos = newText.IndexOf("(");
                if (parenPos >= 0)
                {
                    selectPos = parenPos;
                }
                
                _formulaTextBox.Text = _formulaTextBox.Text.Insert(pos, newText);
                
                // Puts the caret just after "(". For "sum()" inserted at 3: parenPos 3, caret 3 +
                // 3 + 1 = 7, between the brackets.
                _formulaTextBox.SelectionStart = pos + selectPos + 1;
                _insertFunctionComboBox.SelectedIndex = -1;
                _formulaTextBox.Focus();
            }
        }

        /// <summary>
        /// Handles the TextUpdate event of the _insertOperatorComboBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void _insertOperatorComboBox_TextUpdate(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(_insertOperatorComboBox.Text))
            {
                string newText = _insertOperatorComboBox.Text;
                int pos = _formulaTextBox.SelectionStart;
                
                _formulaTextBox.Text = _formulaTextBox.Text.Insert(pos, newText);
                
                _formulaTextBox.SelectionStart = pos + newText.Length;
                _insertOperatorComboBox.SelectedIndex = -1;
                _formulaTextBox.Focus();
            }
        }

        /// <summary>
        /// Updates the properties.
        /// </summary>
        private void UpdateProperties()
        {
            // Relies on the active column having a FormulaFormat. Setting the text starts the
            // validation timer through TextChanged.
            _formulaTextBox.Text = _editor.FormulaFormat.Formula;
        }

        /// <summary>
        /// Applies the changes.
        /// </summary>
        public void ApplyChanges()
        {
            if (_hasLoaded)
            {
                // An invalid formula is not stored. The user is warned and the previous formula
                // stays.
                if (IsValid)
                {
                    _editor.FormulaFormat.Formula = _formulaTextBox.Text;
                    _editor.FormulaFormat.RaisePropertyChanged();
                }
                else
                {
                    MessageBoxEx.Show(
                        this, 
                        Strings.InvalidFormula, 
                        Strings.FormulaCAption, 
                        MessageBoxButtons.OK, 
                        MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is valid.
        /// </summary>
        /// <value><c>true</c> if this instance is valid; otherwise, <c>false</c>.</value>
        private bool IsValid
        {
            get
            {
                // Empty text always counts as invalid.
                if (String.IsNullOrEmpty(_formulaTextBox.Text))
                {
                    return false;
                }

                CalcQuick calc = new CalcQuick();
                // Every named column is defined with value 0 so that column references resolve.
                // Only the names matter for the check. Unnamed columns are skipped.
                foreach (Column column in _editor.ActiveColumn.Parent.Columns)
                {
                    if (!String.IsNullOrEmpty(column.Name))
                    {
                        calc[column.Name] = 0.0.ToString();
                    }
                }

                try
                {
                    // The "=" prefix makes the text parse as a formula. Only a "#NAME?" result or
                    // an exception marks it invalid.
                    if (calc.ParseAndCompute("=" + _formulaTextBox.Text) == "#NAME?")
                    {
                        return false;
                    }
                }
                catch
                {
                    // Don't crash just because the expression won't compute
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Handles the TextChanged event of the _formulaTextBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void _formulaTextBox_TextChanged(object sender, EventArgs e)
        {
            // Debounce: each change hides the warning and restarts the 500 ms timer, so the check
            // runs only after typing pauses. Empty text is not checked.
            _validationTimer.Stop();
            _formulaValidLabel.Visible = false;
            _formulaValidPicture.Visible = false;

            if (!String.IsNullOrEmpty(_formulaTextBox.Text))
            {
                _validationTimer.Start();
            }
        }

        /// <summary>
        /// Validation timer..
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void _validationTimer_Tick(object sender, EventArgs e)
        {
            // Stopped so the check runs once per pause, not every 500 ms.
            _validationTimer.Stop();
            UpdateVAlidationText();
        }

        /// <summary>
        /// Updates the vAlidation text.
        /// </summary>
        private void UpdateVAlidationText()
        {
            // The warning label and picture are shown only while the formula is invalid.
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
    }
}
