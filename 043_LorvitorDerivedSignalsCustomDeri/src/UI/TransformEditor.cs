/*
 * Edits the arithmetic expression applied by TransformSignal derived signals. The user types into
 * a text box or double-clicks entries from function and operator lists to insert them at the
 * caret. ValueFunctionParser checks the text, and only a valid expression is copied into every
 * TransformSignal. On Load the lists are filled and Initialize restores the first signal's
 * expression, falling back to the identity function when it doesn't parse.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.DerivedSignals.CustomDerivedSignals.Resources;
using Lorvitor.ComponentModel;
using BraneRix.SignalProcessing.FunctionParsing;
using BraneRix.UI.Forms;

namespace Lorvitor.DerivedSignals.CustomDerivedSignals.UI
{
    [DesignTimeVisible(false)]
    public partial class TransformEditor : UserControl, IDerivedSignalEditor
    {
        private ISignal[] _derivedSignals;
        private readonly string _identityFunction = "x"; // identity function

        public TransformEditor()
        {
            InitializeComponent();
        }

        public void Apply()
        {
        }

        /// <summary>
        /// Only the derived signals matter here; the other settings are ignored.
        /// </summary>
        public ISignal[] DerivedSignals { set {_derivedSignals = value; } }
        public ISignal[] InputSignals { set {} }
        public TimeSpan EpochDuration { set {} }
        public bool IsFixedEpochDuration { set {} }

        /// <summary>
        /// The first signal is cast directly, so it must be a TransformSignal. The stored
        /// expression, or "x" if it is invalid, is then written back to all signals, so they end up
        /// sharing one valid expression.
        /// </summary>
        public void Initialize()
        {
            if (_derivedSignals != null && _derivedSignals.Length > 0)
            {
                string transform = ((TransformSignal)_derivedSignals[0]).Expression;
                // An empty stored expression leaves the box's existing text, which then faces the
                // same validity check.
                if (transform!=string.Empty)
                    _expressionTextBox.Text = transform;

                if (!IsValid)
                    _expressionTextBox.Text = _identityFunction;

                SetTransformSignalExpression();
            }
        }

        /// <summary>
        /// Fills the function and operator lists, then calls Initialize; the lists hold only text
        /// to insert and are never parsed.
        /// </summary>
        private void PowerlineFilterEditor_Load(object sender, EventArgs e)
        {
            _functionListBox.Items.Add("abs()");
            _functionListBox.Items.Add("acos()");
            _functionListBox.Items.Add("asin()");
            _functionListBox.Items.Add("cos()");
            _functionListBox.Items.Add("cosh()");
            _functionListBox.Items.Add("exp()");
            _functionListBox.Items.Add("exp10()");
            _functionListBox.Items.Add("exp2()");
            _functionListBox.Items.Add("ln()");
            _functionListBox.Items.Add("log()");
            _functionListBox.Items.Add("log10()");
            _functionListBox.Items.Add("sign()");
            _functionListBox.Items.Add("sin()");
            _functionListBox.Items.Add("sinh()");
            _functionListBox.Items.Add("sqrt()");
            _functionListBox.Items.Add("tan()");
            _functionListBox.Items.Add("tanh()");
            _functionListBox.Items.Add("u()");
            _functionListBox.Items.Add("pow(,)");
            _functionListBox.Items.Add("box()");
            _functionListBox.Items.Add("ramp()");
            _functionListBox.Items.Add("tri()");
            _functionListBox.Items.Add("floor()");
            _functionListBox.Items.Add("ceil()");
            _functionListBox.Items.Add("round()");
            _functionListBox.Items.Add("round(,)");
            _functionListBox.Items.Add("iif(,,)");
            _functionListBox.Items.Add("pi");
            _functionListBox.Items.Add("pi2");
            _functionListBox.Items.Add("eps");          
            _functionListBox.Items.Add("e");
            _functionListBox.Items.Add("nan");
            _functionListBox.Items.Add("mod(,)");

            _operatorsListBox.Items.Add("+");
            _operatorsListBox.Items.Add("-");
            _operatorsListBox.Items.Add("*");
            _operatorsListBox.Items.Add("/");

            Initialize();
        }

        /// <summary>
        /// Clears earlier errors first. An invalid expression cancels validation, which keeps focus
        /// in the box and leaves the signals unchanged.
        /// </summary>
        private void _expressionTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            _errorProvider.Clear();
            if (IsValid)
            {
                SetTransformSignalExpression();
            }
            else
            {
                _errorProvider.SetError(_expressionTextBox, Strings.InvalidTransform);
                e.Cancel = true;
            }
        }

        private void SetTransformSignalExpression()
        {
            if (_derivedSignals == null)
                return;

            foreach (ISignal ds in _derivedSignals)
            {
                TransformSignal signal = ds as TransformSignal;
                if (signal != null)
                    signal.Expression = _expressionTextBox.Text;
            }
        }

        /// <summary>
        /// Inserts the chosen entry at the caret without replacing any selected text. Setting Text
        /// resets the caret, so SelectionStart is set again afterwards.
        /// </summary>
        private void _functionListBox_DoubleClick(object sender, EventArgs e)
        {
            if (_functionListBox.SelectedItem != null)
            {
                string function = _functionListBox.SelectedItem.ToString();
                int cursorSelectionStart = _expressionTextBox.SelectionStart;
                int cursorMove = function.Length;
                // Puts the caret just after the opening parenthesis. For example, "pow(,)"
                // inserted at 5 has "(" at index 3, so the caret lands at 5+3+1=9, before the
                // comma. Names without "(" use their full length plus one.
                int argIndex = function.IndexOf("(");
                if (argIndex >= 0)
                    cursorMove = argIndex;
                _expressionTextBox.Text = _expressionTextBox.Text.Insert(cursorSelectionStart, function);
                _expressionTextBox.SelectionStart = cursorSelectionStart + cursorMove + 1;
                _expressionTextBox.Focus();
            }
        }

        /// <summary>
        /// Inserts the operator at the caret and places the caret directly after it.
        /// </summary>
        private void _operatorsListBox_DoubleClick(object sender, EventArgs e)
        {
            if (_operatorsListBox.SelectedItem != null)
            {
                string op = _operatorsListBox.SelectedItem.ToString();
                int cursorSelectionStart = _expressionTextBox.SelectionStart;
                _expressionTextBox.Text = _expressionTextBox.Text.Insert(cursorSelectionStart, op);
                _expressionTextBox.SelectionStart = cursorSelectionStart + op.Length;
                _expressionTextBox.Focus();
            }
        }

        /// <summary>
        /// Builds a new parser on each read and reports whether Init accepts the current text, so
        /// every call parses again.
        /// </summary>
        public bool IsValid
        {
            get
            {
                ValueFunctionParser valueFunctionParser = new ValueFunctionParser();
                return valueFunctionParser.Init(_expressionTextBox.Text);
            }
        }

        /// <summary>
        /// This editor ignores epoch synchronisation.
        /// </summary>
        public bool SynchronizeEpochs
        {
            set {}
        }
    }
}
