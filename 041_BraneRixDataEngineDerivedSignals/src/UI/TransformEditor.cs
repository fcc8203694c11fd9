/*
 * Edits transform signals, whose value comes from a typed expression. When the control loads, it
 * fills one list with function and constant snippets and another with the four arithmetic
 * operators, then shows the expression of the first derived signal. Double-clicking a list entry
 * inserts its text at the caret of the expression box. When the expression box validates, IsValid
 * parses the text with a new ValueFunctionParser. If parsing succeeds, the text is written to
 * every TransformSignal among the derived signals. If it fails, an error icon is shown and no
 * signal changes. DerivedSignals must be set before Load for anything to appear; the other
 * interface setters ignore their values.
 */
using System;
using System.Windows.Forms;
using BraneRix.DataEngine.DerivedSignals.Properties;

using BraneRix.ComponentModel;
using BraneRix.SignalProcessing.FunctionParsing;
using BraneRix.DataEngine.DerivedSignals.Resources;

namespace BraneRix.DataEngine.DerivedSignals.UI
{
    [global::System.ComponentModel.DesignTimeVisible(false)]
    public partial class TransformEditor : UserControl, IDerivedSignalEditor
    {
        #region Private members

        /// <summary>
        /// Initialize reads only element 0 of this array, while a valid edit is written to every
        /// TransformSignal entry in it.
        /// </summary>
        private ISignal[] _derivedSignals;

        #endregion Private members

        #region Constructors & Initializaitons

        /// <summary>
        /// Default constructor
        /// </summary>
        public TransformEditor( )
            : base( )
        {
            InitializeComponent();
        }
        #endregion Constructors & Initializaitons

        #region Properties
        /// <summary>
        /// Gets or sets the signal input
        /// </summary>
        public ISignal[] DerivedSignals
        {
            set
            {
                // This only stores the reference; the text box is filled later by Initialize,
                // which the Load handler calls.
                _derivedSignals = value;
            }
        }

        /// <summary>
        /// Gets or sets the signals associated with this editor.
        /// </summary>
        public ISignal[] InputSignals
        {
            set { /* Not applicable */ }
        }

        /// <summary>
        /// Gets or sets the epoch(s) duration
        /// </summary>
        public TimeSpan EpochDuration
        {
            set { /* Not applicable */ }
        }

        /// <summary>
        /// Gets or sets whether the fixed epoch duration should be used.
        /// </summary>
        public bool IsFixedEpochDuration
        {
            set { /* Not applicable */ }
        }

        /// <summary>
        /// Gets or sets whether the epochs should get synchronized
        /// </summary>
        public bool SynchronizeEpochs
        {
            set { /* Not applicable */ }
        }
        #endregion Properties

        #region Public methods

        /// <summary>
        /// Applies the editor
        /// </summary>
        public void Apply()
        {
        }

        /// <summary>
        /// Initializes the associated UI with the current property values.
        /// </summary>
        public void Initialize()
        {
            if (_derivedSignals != null && _derivedSignals.Length > 0)
            {
                // The cast assumes element 0 is a TransformSignal; any other ISignal type throws
                // InvalidCastException here.
                _expressionTextBox.Text = ((TransformSignal)_derivedSignals[0]).Expression;
            }
        }
        #endregion Public methods

        #region Private methods

        /// <summary>
        /// Handles the load event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PowerlineFilterEditor_Load(object sender, System.EventArgs e)
        {
            // Each entry is the literal text that gets inserted into the expression; for entries
            // containing "(", the caret is placed just inside the parenthesis.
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

            // This runs after both lists are filled, so signals assigned before Load are shown as
            // soon as the control appears.
            Initialize();
        }

        private void _expressionTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Each read of IsValid builds and runs a fresh parser, so the check always uses the
            // current text.
            if (IsValid)
            {
                _errorProvider.Clear();
                if (_derivedSignals != null)
                {
                    foreach (ISignal signal in _derivedSignals)
                    {
                        // Entries that are not TransformSignal are skipped and keep their own
                        // state.
                        if (signal is TransformSignal)
                        {
                            ((TransformSignal)signal).Expression = _expressionTextBox.Text;
                        }
                    }
                }
            }
            else
            {
                // On failure every signal keeps its previous expression; only the error icon marks
                // the text as rejected.
                _errorProvider.SetError(_expressionTextBox, Strings.InvalidTransform);
            }
        }

        private void _functionListBox_DoubleClick(object sender, EventArgs e)
        {
            if (_functionListBox.SelectedItem != null)
            {
                string str = _functionListBox.SelectedItem.ToString();

                // insert at the cursor position
                int position = _expressionTextBox.SelectionStart;

                int lengthToSelect = str.Length;

                // For example, if "pow(,)" is inserted at caret 5, pos is 3 and the caret ends at
                // 5 + 3 + 1 = 9, which is just after "(".
                int pos = str.IndexOf("(");
                if (pos >= 0)
                {
                    lengthToSelect = pos;
                }

                // Assigning Text replaces the whole content and resets the selection, which is why
                // SelectionStart is set again after the insert.
                _expressionTextBox.Text = _expressionTextBox.Text.Insert(position, str);
                _expressionTextBox.SelectionStart = position + lengthToSelect + 1;
                // Focus returns to the expression box so the user can keep typing where the caret
                // was placed.
                _expressionTextBox.Focus();
            }
        }

        private void _operatorsListBox_DoubleClick(object sender, EventArgs e)
        {
            if (_operatorsListBox.SelectedItem != null)
            {
                string str = _operatorsListBox.SelectedItem.ToString();

                // insert at the cursor position
                int position = _expressionTextBox.SelectionStart;

                _expressionTextBox.Text = _expressionTextBox.Text.Insert(position, str);
                // For example, inserting "*" at caret 4 moves the caret to 5, directly after the
                // operator.
                _expressionTextBox.SelectionStart = position + str.Length;
                _expressionTextBox.Focus();
            }
        }

        #endregion Private methods

       
        public bool IsValid
        {
            get
            {
                // Only the boolean returned by Init is used; the parser itself is discarded once
                // the check is done.
                ValueFunctionParser parser = new ValueFunctionParser();
                return parser.Init(_expressionTextBox.Text);
            }
        }
    }
}
