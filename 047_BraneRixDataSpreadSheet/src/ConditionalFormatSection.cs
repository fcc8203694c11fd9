/*
 * A user control for editing one conditional-format rule: a comparison type, low and high bounds,
 * and either a text colour or replacement text. The constructor copies the given condition into
 * the boxes. On Load the combo boxes are filled and the selected item becomes the condition being
 * edited. Every edit calls RaiseChangeEvent, which writes the boxes back into that condition and
 * raises ConditionChanged so the owner can read Condition.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BraneRix.DataSpreadSheet.Conditions;
using BraneRix.DataSpreadSheet.Resources;

namespace BraneRix.DataSpreadSheet 
{
    public partial class ConditionalFormatSection : UserControl
    {
        public event EventHandler ConditionChanged;
        int _number = 0;
        /// <summary>
        /// The condition being edited; it stays null until one is passed in or a comparison is
        /// selected on Load.
        /// </summary>
        ConditionBase _condition = null;

        public ConditionalFormatSection(ConditionBase condition)
        {
            InitializeComponent();

            if (condition != null)
            {
                // Edits go to the result of Clone, not to the instance the caller passed.
                _condition = condition.Clone();

                // NaN marks an unset bound and is shown as an empty box; RaiseChangeEvent maps an
                // empty box back to NaN.
                if (!double.IsNaN(_condition.LowValue))
                {
                    _lowValue.Text = _condition.LowValue.ToString();
                }
                else
                {
                    _lowValue.Text = string.Empty;
                }

                if (!double.IsNaN(_condition.HighValue))
                {
                    _highValue.Text = _condition.HighValue.ToString();
                }
                else
                {
                    _highValue.Text = string.Empty;
                }

                _displayTextBox.Text = _condition.Text;

                _textColorButton.SelectedColor = _condition.Color;
            }
        }

        #region Properties
        public int ConditionIndex
        {
            get
            {
                return _number;
            }
            set
            {
                _number = value;
                groupBox1.Text = Strings.Condition + " " + _number.ToString();
            }
        }

        public ConditionBase Condition
        {
            // Hands out a clone rather than the instance the section edits.
            get { return _condition.Clone(); }
        }
        #endregion Properties

        #region Overrides
        public override string ToString()
        {
            return groupBox1.Text;
        }
        #endregion // Overrides

        #region Form Handlers
        private void ConditionalFormatSection_Load(object sender, EventArgs e)
        {
            groupBox1.Text = Strings.Condition + " " + _number.ToString();

            // Adds one new instance per comparison; the first is the default when no condition was
            // given.
            _conditionComboBox.Items.Add(new BetweenCondition());
            _conditionComboBox.Items.Add(new NotBetweenCondition());
            _conditionComboBox.Items.Add(new EqualToCondition());
            _conditionComboBox.Items.Add(new NotEqualToCondition());
            _conditionComboBox.Items.Add(new GreaterThanCondition());
            _conditionComboBox.Items.Add(new LessThanCondition());
            _conditionComboBox.Items.Add(new GreaterThanOrEqualToCondition());
            _conditionComboBox.Items.Add(new LessThanOrEqualToCondition());

            if (_condition == null)
            {
                // Selecting raises SelectedIndexChanged, which makes that new instance the edited
                // condition.
                _conditionComboBox.SelectedIndex = 0;
            }
            else
            {
                // IndexOf relies on ConditionBase equality to find the entry for the passed
                // condition. The edited instance replaces that entry, so its bounds, text and
                // colour stay with the selection.
                int index = _conditionComboBox.Items.IndexOf(_condition);
                if (index >= 0)
                {
                    _conditionComboBox.Items[index] = _condition;
                }
                _conditionComboBox.SelectedItem = _condition;
            }

            _changeComboBox.Items.Add(Strings.ChangeTextColor);
            _changeComboBox.Items.Add(Strings.ChangeTextVAlue);
            // Existing replacement text selects "change text value" (index 1), otherwise "change
            // text colour" (index 0); the handler then shows the matching input.
            _changeComboBox.SelectedIndex = _displayTextBox.Text.Length > 0 ? 1 : 0;
        }

        private void _conditionComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_conditionComboBox.SelectedItem != null)
            {
                // From here on _condition is the list's own instance.
                _condition = _conditionComboBox.SelectedItem as ConditionBase;
                if (_condition != null)
                {
                    // When the condition reports no high value, the high box and its label are
                    // hidden.
                    _highValue.Visible = _condition.HighValueVisible;
                    label2.Visible = _condition.HighValueVisible;
                }
            }
            RaiseChangeEvent();
        }

        private void _changeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_changeComboBox.SelectedIndex >= 0)
            {
                // Index 0 edits the colour and index 1 the replacement text; only one of the two
                // inputs is visible at a time.
                if (_changeComboBox.SelectedIndex == 0)
                {
                    _displayTextBox.Visible = false;
                    _textColorButton.Visible = true;
                }
                else
                {
                    _displayTextBox.Visible = true;
                    _textColorButton.Visible = false;
                }
            }

            RaiseChangeEvent();
        }

        private void OnTextChanged(object sender, EventArgs e)
        {
            RaiseChangeEvent();
        }
        #endregion // Form Handlers

        #region Private Implementation

        private void RaiseChangeEvent()
        {
            // the typed bounds and the chosen change go into the condition (text only when its value is to change), once the
            // section is shown (while the constructor fills the boxes, the condition already holds them)
            if (_condition != null && IsHandleCreated)
            {
                double value;
                // Parses in the current culture: "12.5" gives 12.5 where the decimal separator is
                // a point, and an empty or unparsable box gives NaN.
                _condition.LowValue = double.TryParse(_lowValue.Text, out value) ? value : double.NaN;
                _condition.HighValue = double.TryParse(_highValue.Text, out value) ? value : double.NaN;
                _condition.Text = _changeComboBox.SelectedIndex == 0 ? string.Empty : _displayTextBox.Text;
                _condition.Color = _textColorButton.SelectedColor;
            }
            // Listeners are notified even when nothing was written back, for example while Load
            // fills the combo boxes.
            if (ConditionChanged != null)
            {
                ConditionChanged(this, EventArgs.Empty);
            }
        }
        #endregion Private Implementation
       
    }
}
